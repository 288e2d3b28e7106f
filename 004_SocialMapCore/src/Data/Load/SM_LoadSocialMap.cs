using SocialMap.Core.Interfaces;
using System;
using System.Data;
using CALDARIX.Interfaces;
using SocialMap.Core.Interfaces.Connector;
using CALDARIX.Functions;

namespace SocialMap.Core.Data.Load
{
    /// <summary>
    /// Bildet einen Ladeprozess für die SocialMapDaten ab
    /// </summary>
    public class SM_LoadSocialMap : IProgramDataLoad
    {

        /// <summary>
        /// Die Priorität in welchen das PlugIn geladen werden soll
        /// </summary>
        public ushort sm_priotity
        {
            // The loader sorts ascending by this value, so a lower number loads earlier than this
            // plugin.
            get { return 100; }
        }

        /// <summary>
        /// Das PlugIn steht auf true wenn es ausgeführt werden soll oder false wenn nicht
        /// </summary>
        public bool sm_isLoadable
        {
            get { return true; }
        }

        /// <summary>
        /// Legt fest ob die Daten in vollem Umfang geladen werden sollen
        /// </summary>
        public bool sm_fullLoading { get; set; }

        /// <summary>
        /// Wird die Liste mit den geladenenen Daten übergeben
        /// </summary>
        public DataSet sm_elementData
        {
            get;
            set;
        }

        /// <summary>
        /// Liefert die gerade verwendete Benutzer Guid
        /// </summary>
        public string sm_userGuid
        {
            get;
            set;
        }

        /// <summary>
        /// Liefert die gerade verwendete Aspekt Guid
        /// </summary>
        public string sm_aspectGuid
        {
            get;
            set;
        }

        /// <summary>
        /// Der Connector zur Datenbank
        /// </summary>
        public IDataConnector sm_connector
        {
            get;
            set;
        }

        /// <summary>
        /// Laden der Schnittstelleninstanz
        /// </summary>
        public void sm_load()
        {
            // die SocialMap Daten holen
            DataTableFunctions.addDataTable(sm_elementData, sm_connector.sm_read(SM_ReadCommands.LoadSocialMap, null), SM_DataTables.socialmap.ToString());
            // sm_elementData and sm_connector must already be assigned before this call.
            // Controllers are only built on a full load and only when sm_data is set; otherwise
            // just the table is added.
            if (sm_fullLoading && sm_data != null)
            {
                sm_data.sm_createControllerSocialMaps();
            }
            // This is set only when nothing above threw, so a failed load leaves it false.
            sm_isLoaded = true;
        }

        /// <summary>
        /// Der Übersetzungsschlüssel der Beschreibung in der Übersetzungdatei
        /// </summary>
        public string sm_translationKey
        {
            // There is no description key; callers get null.
            get { return null; }
        }

        /// <summary>
        /// steht auf true wenn es schon einmal geladen wurde
        /// </summary>
        public bool sm_isLoaded
        {
            get;
            private set;
        }

        /// <summary>
        /// Liefert die minimale Kernelversion unter der das PlugIn läuft
        /// </summary>
        public System.Version minimumCoreVersion
        {
            // A new instance is built on every access.
            get { return new Version("2.3.0.0"); }
        }

        /// <summary>
        /// Liefert den Namen des Window PlugIns
        /// </summary>
        public string name
        {
            // This is also used as ToString() and as the plugin name in the loader's log and error
            // messages.
            get { return "socialmapinitializer"; }
        }

        /// <summary>
        /// Verweist auf die Socialmap
        /// </summary>
        public SM_Data sm_data
        {
            get;
            set;
        }

        /// <summary>
        /// liefert die stringrepräsentation dieses Objektes
        /// </summary>
        /// <returns>Die stringrepräsentation dieses Objektes</returns>
        public override string ToString()
        {
            return name;
        }

        /// <summary>
        /// Default Destruktor
        /// </summary>
        ~SM_LoadSocialMap()
        {
            // Dispose() suppresses finalization, so an explicit Dispose() keeps this from running
            // again.
            Dispose();
        }

        /// <summary>
        /// Gibt alle verwendeten Resourcen frei
        /// </summary>
        public void Dispose()
        {
            sm_elementData = null;
            sm_data = null;
            sm_connector = null;
            // Dispose only drops references; the connector and data set it held are not disposed
            // here.
            GC.SuppressFinalize(this);
        }
    }
}
