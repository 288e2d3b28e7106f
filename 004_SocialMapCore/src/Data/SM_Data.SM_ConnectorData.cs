using System.Data;
using CALDARIX.Functions;
using CALDARIX.Helpers;
using SocialMap.Core.Functions;
using SocialMap.Core.Interfaces.Connector;

namespace SocialMap.Core.Data
{
    public partial class SM_Data
    {
        /// <summary>
        /// Die Connectoren des angemeldeten Benutzers: der Anmelde-Connector, der Datei-Connector
        /// (XML) für Falldateien und der zuletzt zum Öffnen oder Speichern benutzte.
        /// </summary>
        public class SM_ConnectorData
        {
            /// <summary>
            /// Servertyp (Klassenname) des XML-Connectors.
            /// </summary>
            public const string XMLCONNECTOR_TYPE = "SM_XMLConnector";

            private readonly SM_Data _sm_data;
            private IDataConnector _sm_flatFileConnector;
            private string _sm_flatFile = string.Empty;

            /// <summary>
            /// Konstruktor
            /// </summary>
            /// <param name="data">das Datenobjekt, das die Connectoren erhalten</param>
            public SM_ConnectorData(SM_Data data)
            {
                _sm_data = data;
            }

            /// <summary>
            /// Der Connector, über den angemeldet wurde.
            /// </summary>
            public IDataConnector sm_loginConnector { get; set; }

            /// <summary>
            /// Der zuletzt zum Öffnen oder Speichern eines Falles benutzte Connector.
            /// </summary>
            public IDataConnector sm_lastUsedConnector { get; set; }

            /// <summary>
            /// Macht den Anmelde-Connector zum zuletzt benutzten.
            /// </summary>
            public void sm_setLoginConnectorAsLastConnector()
            {
                sm_lastUsedConnector = sm_loginConnector;
            }

            /// <summary>
            /// Der Connector dieses Typs: der Anmelde-Connector, wenn er diesen Typ hat, für Dateien
            /// sonst der Datei-Connector.
            /// </summary>
            /// <returns>null, wenn es keinen gibt</returns>
            public IDataConnector sm_getConnector(SM_DataConnectorType type)
            {
                if (sm_loginConnector != null && sm_loginConnector.sm_connectorType == type)
                {
                    return sm_loginConnector;
                }
                if (_sm_flatFileConnector != null && _sm_flatFileConnector.sm_connectorType == type)
                {
                    return _sm_flatFileConnector;
                }
                return null;
            }

            /// <summary>
            /// Ob über eine Datenbank angemeldet wurde.
            /// </summary>
            public bool sm_isAvailableDatabaseConnector
            {
                get { return sm_getConnector(SM_DataConnectorType.Database) != null; }
            }

            /// <summary>
            /// Ob ein Connector für Falldateien bereitsteht.
            /// </summary>
            public bool sm_isAvailableFlatFileConnector
            {
                get { return sm_getConnector(SM_DataConnectorType.File) != null; }
            }

            /// <summary>
            /// Die Falldatei, die der Datei-Connector liest und schreibt.
            /// </summary>
            public string sm_flatFile
            {
                get { return _sm_flatFile; }
                set { _sm_flatFile = value ?? string.Empty; }
            }

            /// <summary>
            /// Die Dateiendung der Falldateien, leer ohne Datei-Connector.
            /// </summary>
            public string sm_flatFileExtension
            {
                get
                {
                    IDataConnectorFile file = sm_getConnector(SM_DataConnectorType.File) as IDataConnectorFile;
                    return file == null ? string.Empty : file.sm_flatFileExtension;
                }
            }

            /// <summary>
            /// Der Dateifilter der Falldateien, leer ohne Datei-Connector.
            /// </summary>
            public string sm_flatFileExtensionFilter
            {
                get
                {
                    IDataConnectorFile file = sm_getConnector(SM_DataConnectorType.File) as IDataConnectorFile;
                    return file == null ? string.Empty : file.sm_flatFileExtensionFilter;
                }
            }

            /// <summary>
            /// Richtet den XML-Connector als Datei-Connector ein, mit der XML-Station der
            /// Verbindungsdatei.
            /// </summary>
            public void sm_initXMLConnector()
            {
                ConnectionFileArgument station = sm_connectionFileHandler.get(XMLCONNECTOR_TYPE, true, false) ?? SM_Variablen.BaseConnectionArgs;
                IDataConnector connector = sm_createConnector(station);
                if (connector == null)
                {
                    DebugLogbook.write(LogbookActions.MethodContent, LogbookStates.Warning, "no connector {0}", XMLCONNECTOR_TYPE);
                    return;
                }
                connector.sm_data = _sm_data;
                connector.sm_window = _sm_data.sm_window;
                _sm_flatFileConnector = connector;
            }

            /// <summary>
            /// Liest über den Anmelde-Connector und übernimmt das Ergebnis in die Tabelle der
            /// Elementdaten.
            /// </summary>
            public void sm_readData(string table, SM_ReadCommands command, object parameter)
            {
                if (sm_loginConnector == null)
                {
                    return;
                }
                bool opened = false;
                try
                {
                    if (!sm_loginConnector.sm_isOpen)
                    {
                        sm_loginConnector.sm_open();
                        opened = true;
                    }
                    DataTable result = sm_loginConnector.sm_read(command, parameter);
                    DataTableFunctions.addDataTable(_sm_data.sm_elementData, result, table);
                }
                finally
                {
                    if (opened)
                    {
                        sm_loginConnector.sm_close();
                    }
                }
            }
        }
    }
}
