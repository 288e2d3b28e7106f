using System;
using System.Data;
using CALDARIX.Interfaces;
using SM = SocialMap.Core.Controls.Window;
using SocialMap.Core.Interfaces.Connector;
using CALDARIX.Helpers;

namespace SocialMap.Core.Interfaces.Connector
{
    /// <summary>
    /// Interface für Datensourcen 
    /// </summary>
    public interface IDataConnector : IDisposable , IUpdateablePlugin , CALDARIX.Interfaces.IPlugin, ICoreData, IWindow, ICore
    {
           /// <summary>
         /// Setzt und Gibt die Ladeparameter der Datei
         /// </summary>
        ConnectionFileArgument sm_connectionArguments
        {
            get;
            // Set the arguments before sm_open, since they tell the connector which source to
            // open.
            set;
        }
       /// <summary>
         /// Sollte eine Ausnahme aufgetreten sein so muss die Letzte Exception hier verfügbar sein
         /// </summary> 
        Exception sm_lastException { get; }
        /// <summary>
        /// Der Verzeichnisname für die Reporting Services
        /// </summary>
        string sm_reportDirectory { get; }
        /// <summary>
        /// Gibt die Version der Datenbaken zurück
        /// </summary>
        Version sm_dataSourceVersion { get; }
        /// <summary>
        /// Je nachdem ob der Type File bzw Dtabase gesetzt ist muss diese Methode 
        /// den passenden Konfigurationscantroller zurückgeben
        /// </summary>
        SM_ConnectorConfig sm_configControl { get; }
        /// <summary>
         /// Der Typ des Connectors 
         /// </summary>
        SM_DataConnectorType sm_connectorType { get; }
        /// <summary>
        /// Die Datei verbindung besteht 
        /// </summary> 
        bool sm_isOpen { get; }
        /// <summary>
        /// Zeitstempel der Datei zum letzendlichen Schreiben des Falles
        /// </summary>
        DateTime sm_connectionStamp { get; }
        /// <summary>
        /// Dutzendfache wird die Id auf DB zugriff benötigt. um auf connection object zugreifen zu können
        /// </summary>
        object sm_connectionID { get; }
        /// <summary>
        /// Settable so callers can mark steps such as TryClosing or TrySaveCase while a close or a
        /// save is under way.
        /// </summary>
        SM_DataConnectorStates sm_connectorState { get; set; }
        /// <summary>
        /// Funktion mit welchem Datenquelle geöffnet wird..
        /// </summary>
        void sm_open();
        /// <summary>
        /// Funktion mit welchem Datenquelle geschlossen wird..
        /// </summary>
        void sm_close();
        /// <summary>
        /// Opens the link to the data source again; the result reports whether the new connection
        /// came up.
        /// </summary>
        bool sm_reNewConnection();
        /// <summary>
        /// Vor Schreiboperationen muss diese Methode ausgeführt werden
        /// Sie soll für Thread Locking zuständig sein..
        /// </summary>
        void sm_startWrite();
        /// <summary>
        /// Führt eine Schreiboperation durch
        /// </summary>
        /// <param name="writeCase">Fall</param>
        /// <param name="dataTab">DataTable</param>
        /// <returns>True für erfolgreiche Operation</returns>
        bool sm_write(SM_WriteCommands writeCase, DataTable dataTab);
        /// <summary>
        /// Nach Schreiboperationen muss diese Methode ausgeführt werden
        /// Sie soll für Thread Locking zuständig sein..
        /// </summary>
        /// <returns>True für erfolgreiche Operation</returns>
        bool sm_endWrite();
        /// <summary>
        /// Vor Leseoperationen muss diese Methode ausgeführt werden
        /// Sie soll für Thread Locking zuständig sein..
        /// </summary>
        bool sm_startRead();
        /// <summary>
        /// Führt eine Leseoperation durch
        /// </summary>
        /// <param name="readcase">ReadCase</param>
        /// <param name="parameter">WhereParameter Typ abhängig Bspw. GUID bei speziellen Fällen übergebe zwei String getrennt mir ;</param>
        /// <returns></returns>
        DataTable sm_read(SM_ReadCommands readcase, object parameter);
        /// <summary>
        /// Führt eine Leseoperation durch
        /// </summary>
        /// <param name="readcase">ReadCase</param>
        /// <param name="parameter">WhereParameter Typ abhängig Bspw. GUID bei speziellen Fällen übergebe zwei String getrennt mir ;</param>
        /// <returns></returns>
        object sm_readValue(SM_ReadValueCommands readcase, object parameter);
        /// <summary>
        /// Nach Leseoperationen muss diese Methode ausgeführt werden
        /// Sie soll für Thread Locking zuständig sein..
        /// </summary>
        bool sm_endRead();
    }

    /// <summary>
    /// Zustand der Connection
    /// </summary>
    public enum SM_DataConnectorStates : sbyte
    {
        /// <summary>
        /// Initial
        /// </summary>
        Empty,
        /// <summary>
        /// Jemand will die Connection beenden
        /// </summary>
        TryClosing,
        /// <summary>
        /// Connection ist geschlossen.
        /// </summary>
        Closed,
        /// <summary>
        /// Versuche einen Fall zu speichern
        /// </summary>
        TrySaveCase,
        /// <summary>
        /// Habe einen Fall gespeichert
        /// </summary>
        SavedCase,

    }
    /// <summary>
    /// Task Types
    /// </summary>
    public enum SM_DataTasks
    {
        /// <summary>
        /// Write as a new row.
        /// </summary>
        insert,
        /// <summary>
        /// update
        /// </summary>
        update,
        /// <summary>
        /// nothing 
        /// </summary>
        auto
    }
    /// <summary>
    /// Der Interne Typ der Connection..
    /// </summary>
    public enum SM_DataConnectorType
    {
        /// <summary>
        /// Flatfiles wie xml oder txt bzw 
        /// </summary>
        File,
        /// <summary>
        /// Datenbankfile
        /// </summary>
        Database
    }
}
