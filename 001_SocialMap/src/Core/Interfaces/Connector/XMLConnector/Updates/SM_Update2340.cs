/*
 * Gives every stored case that has no aspect a fixed aspect guid, and adds the fk_aspects column
 * to the cases table when it is missing. sm_update changes nothing when sm_core or its current
 * aspect is null, when the DataSet is null or when there is no cases table. The current aspect is
 * only used as this check; its value is not written.
 */
using CALDARIX.Helpers;
using CALDARIX.Interfaces;
using SocialMap.Core.Data;
using SocialMap.Core.Interfaces.Connector.XMLConnector.Interfaces;
using System;
using System.Data;

namespace SocialMap.Core.Interfaces.Connector.XMLConnector.Updates
{
    /// <summary>
    /// This class should determine where to save information
    /// about the available inputfrom. (Youth counseling) in current SocialMaps
    /// </summary>
    class SM_Update2340 : IXMLFileUpdater
    {
        public const string ASPECT_YOUTH_COUNSELUNG_GUID = "E211EE93-A479-4420-B9DB-79A67F0B528A";
        public const string ASPECT_COLUMN_NAME = "fk_aspects";

        #region IXMLFileUpdater Members
        public Version sm_version { get { return new Version(2, 3, 4, 0); } }

        private SM_Data _sm_core;
        public SM_Data sm_core { get { return _sm_core; } set { _sm_core = value; } } 

        /// <summary>
        /// Methode je datei update aufzurufen.
        /// DataSet-Container ist eine temporäre Kopie
        /// </summary>
        /// <param name="daten">Dataset welches aktualisert werden soll</param>
        public void sm_update(DataSet daten)
        {
            DebugLogbook.write(LogbookActions.MethodStart);
            if (this.sm_core == null || this.sm_core.sm_currentAspect == null)
            {
                return;
            }
            if(daten == null)
            {
                return;
            }
            if (!daten.Tables.Contains(SM_DataTables.cases.ToString()))
            {
                return;
            }
            // A newly added column is DBNull in every row, so all existing cases then receive the
            // guid; cases that already have a value keep it.
            if (!daten.Tables[SM_DataTables.cases.ToString()].Columns.Contains(ASPECT_COLUMN_NAME))
            {
                daten.Tables[SM_DataTables.cases.ToString()].Columns.Add(ASPECT_COLUMN_NAME, typeof(string));
            }
            foreach (DataRow row in daten.Tables[SM_DataTables.cases.ToString()].Rows)
            {
                if (row.IsNull(ASPECT_COLUMN_NAME))
                {
                    row[ASPECT_COLUMN_NAME] = ASPECT_YOUTH_COUNSELUNG_GUID;
                }
            }
            DebugLogbook.write(LogbookActions.MethodEnd);
        }

        #endregion

        #region IDisposable Members

        ~SM_Update2340()
        {
            this.Dispose();
        }
        /// <summary>
        /// Nothing is held that needs releasing; Dispose only suppresses finalization, and the
        /// finalizer above just calls Dispose.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        

        #endregion
        #region IPlugin Members

        /// <summary>
        /// Lowest core version this updater declares it needs.
        /// </summary>
        public Version minimumCoreVersion
        {
            get { return new Version(2, 0, 0, 1465); }
        }

        public string name
        {
            get { return "xml-connector-update-2.3.4.0"; }
        }
        #endregion
    }
}
