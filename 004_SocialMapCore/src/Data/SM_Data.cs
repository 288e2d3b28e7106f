using System;
using System.Collections.Generic;
using System.Data;
using CALDARIX.Functions;
using CALDARIX.Helpers;
using CALDARIX.Interfaces;
using SocialMap.Core.Controls.Window;
using SocialMap.Core.Functions;
using SocialMap.Core.Functions.Registration;
using SocialMap.Core.Helpers;
using SocialMap.Core.Interfaces;
using SocialMap.Core.Interfaces.Connector;
using SocialMap.Core.Models;

namespace SocialMap.Core.Data
{
    /// <summary>
    /// Das zentrale Datenobjekt: entsteht bei der Anmeldung (SM_Login) und hält den Anmelde-Connector,
    /// den angemeldeten Benutzer mit seinen Einstellungen, das DataSet der Elementdaten, die
    /// Erweiterungen der Plugins und die Ansicht.
    /// </summary>
    public partial class SM_Data
    {
        #region constants

        /// <summary>
        /// Schlüssel der Verbindungsdatei (connection2.xml). Platzhalter: Dateien, die mit einem anderen
        /// Schlüssel geschrieben wurden, lassen sich damit nicht lesen.
        /// </summary>
        private const string CONNECTIONFILE_KEY = "KEY_PLACEHOLDER_CONNECTION_FILE0";

        /// <summary>
        /// Aufbau der Zugriffswerte (Spalte access) des Eigenschaftsfensters, so wie sie die
        /// Perspektive als SM_PropertyWindowAccessRights führt.
        /// </summary>
        private const byte ACCESS_READWRITECREATE = 0;
        private const byte ACCESS_READ = 1;
        private const byte ACCESS_ANONYMREAD = 6;
        private const byte ACCESS_NONE = 7;

        #endregion

        #region static

        private static ConnectionFileHandler _sm_connectionFileHandler;
        private static readonly object _connectionFileLock = new object();

        /// <summary>
        /// Die Datenbankversion, die dieses Programm erwartet. Connectoren mit älterer Datenquelle
        /// bringen sie auf diesen Stand; gespeichert werden nur SocialMap-Zeilen dieser Version.
        /// </summary>
        public static Version SM_DBVersion
        {
            get { return new Version(2, 3, 4, 30); }
        }

        /// <summary>
        /// Die Stationen der Verbindungsdatei. Beim ersten Zugriff wird die Datei geladen; enthält sie
        /// keine Station, wird die Station des XML-Connectors angelegt.
        /// </summary>
        public static ConnectionFileHandler sm_connectionFileHandler
        {
            get
            {
                lock (_connectionFileLock)
                {
                    if (_sm_connectionFileHandler == null)
                    {
                        _sm_connectionFileHandler = ConnectionFileHandler.createInstance(SM_Enviroment.getConnectionFilePath(), CONNECTIONFILE_KEY);
                        if (_sm_connectionFileHandler.connectionArgs.Count == 0)
                        {
                            _sm_connectionFileHandler.add(SM_Variablen.BaseConnectionArgs);
                        }
                    }
                    return _sm_connectionFileHandler;
                }
            }
        }

        /// <summary>
        /// Liefert alle Stationen der Verbindungsdatei.
        /// </summary>
        public static List<ConnectionFileArgument> sm_getConnectionDataAsDataTable()
        {
            return sm_connectionFileHandler.connectionArgs;
        }

        /// <summary>
        /// Richtet den PluginLoader ein: Plugin-Verzeichnis und die Version dieses Kerns, gegen die
        /// die minimumCoreVersion der Plugins geprüft wird.
        /// </summary>
        public static void sm_initPluginLoader()
        {
            PluginLoader.createInstance(SM_Enviroment.getPluginDirectory(), typeof(SM_Data).Assembly.GetName().Version);
        }

        /// <summary>
        /// Liefert je eine Instanz aller Connector-Plugins.
        /// </summary>
        public static List<IDataConnector> sm_getConnectors()
        {
            List<IPlugin> plugins = PluginLoader.instance().getInitializedClasses(typeof(IDataConnector));
            List<IDataConnector> connectors = new List<IDataConnector>(plugins.Count);
            for (int i = 0; i < plugins.Count; i++)
            {
                if (plugins[i] is IDataConnector)
                {
                    connectors.Add(plugins[i] as IDataConnector);
                }
            }
            return connectors;
        }

        /// <summary>
        /// Erzeugt einen neuen Connector für die Station: den Connector, dessen Klassenname im
        /// Servertyp der Station steht (so wie SM_DialogDataSources2 ihn vergleicht).
        /// </summary>
        /// <returns>null, wenn kein Connector-Plugin passt</returns>
        public static IDataConnector sm_createConnector(ConnectionFileArgument station)
        {
            if (station == null || string.IsNullOrEmpty(station.serverType))
            {
                return null;
            }
            foreach (Type type in PluginLoader.instance().getPlugins(typeof(IDataConnector)))
            {
                if (type.Name == station.serverType || type.ToString() == station.serverType || station.serverType.Contains(type.Name))
                {
                    IDataConnector connector = PluginLoader.instance().initialize(type) as IDataConnector;
                    if (connector != null)
                    {
                        connector.sm_connectionArguments = station;
                        return connector;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Liest die Aspekte und die zuletzt angemeldeten Benutzernamen einer Station für die Anmeldung.
        /// </summary>
        /// <returns>null, wenn der Connector fehlt oder nicht lesen kann</returns>
        public static SM_LoginScreenViewModel sm_getLoginScreenData(ConnectionFileArgument station, SM_Window window)
        {
            IDataConnector connector = sm_createConnector(station);
            if (connector == null)
            {
                DebugLogbook.write(LogbookActions.MethodContent, LogbookStates.Warning, "no connector for station {0}", station);
                return null;
            }
            try
            {
                connector.sm_window = window;
                connector.sm_open();
                if (!connector.sm_isOpen)
                {
                    if (connector.sm_lastException != null)
                    {
                        DebugLogbook.write(connector.sm_lastException);
                    }
                    return null;
                }

                SM_LoginScreenViewModel screenData = new SM_LoginScreenViewModel();
                screenData.sm_aspects = SM_ControllerAspect.sm_convertFrom(connector.sm_read(SM_ReadCommands.LoadAspect, null));
                if (screenData.sm_aspects == null)
                {
                    screenData.sm_aspects = new List<SM_ControllerAspect>();
                }

                // die zuletzt an diesem Rechner angemeldeten Benutzer
                DataTable names = connector.sm_read(SM_ReadCommands.GetLastConnectedUserNames, new string[] { Environment.MachineName, Environment.UserName });
                List<string> userNames = new List<string>();
                if (names != null && names.Columns.Contains("username"))
                {
                    foreach (DataRow row in names.Rows)
                    {
                        string name = row["username"].ToString();
                        if (!string.IsNullOrEmpty(name) && !userNames.Contains(name))
                        {
                            userNames.Add(name);
                        }
                    }
                }
                screenData.sm_userNames = userNames.ToArray();
                return screenData;
            }
            catch (Exception ex)
            {
                DebugLogbook.write(ex);
                return null;
            }
            finally
            {
                connector.sm_close();
                connector.Dispose();
            }
        }

        /// <summary>
        /// Meldet einen Benutzer an der Station an. Der Connector prüft Benutzername und Passwort
        /// (das Passwort als MD5-Hash) und liefert je Benutzergruppe eine Zeile, die
        /// SM_Functions.sm_evaluateLoginTable auswertet.
        /// </summary>
        /// <returns>das Datenobjekt des angemeldeten Benutzers, null wenn die Anmeldung abgewiesen wurde</returns>
        public static SM_Data SM_Login(SM_LoginCheckViewModel loginData, out SM_LoginResultViewModel loginResult)
        {
            loginResult = new SM_LoginResultViewModel();
            if (loginData == null || !loginData.sm_existsUserName || !loginData.sm_existsPassword)
            {
                return null;
            }

            IDataConnector connector = sm_createConnector(loginData.sm_station);
            if (connector == null)
            {
                loginResult.sm_error = true;
                loginResult.sm_exception = new NotSupportedException("no connector for station " + loginData.sm_station);
                return null;
            }

            bool granted = false;
            try
            {
                connector.sm_open();
                if (!connector.sm_isOpen)
                {
                    loginResult.sm_error = true;
                    loginResult.sm_exception = connector.sm_lastException;
                    return null;
                }

                DataTable loginTable = connector.sm_read(SM_ReadCommands.UserLogin, sm_getLoginParameter(loginData.sm_userName, loginData.sm_userPassword));
                SM_Functions.sm_evaluateLoginTable(loginTable, ref loginResult);
                if (!loginResult.sm_accessGranted)
                {
                    return null;
                }

                SM_Data data = new SM_Data();
                data.sm_connectorData.sm_loginConnector = connector;
                data.sm_connectorData.sm_lastUsedConnector = connector;
                connector.sm_data = data;
                data.sm_userData.SM_UserGuid = loginResult.sm_userGuid;
                data.sm_userData.SM_Username = loginData.sm_userName;
                data.sm_aspects = loginData.sm_aspects ?? new List<SM_ControllerAspect>();
                data.sm_currentAspect = loginData.sm_currentAspect;
                if (data.sm_currentAspect == null && data.sm_aspects.Count > 0)
                {
                    data.sm_currentAspect = data.sm_aspects[0];
                }

                connector.sm_write(SM_WriteCommands.WriteUserLogin, data.sm_userData.sm_getUserTable());

                // Die Station ist nun die zuletzt benutzte; kann die Verbindungsdatei nicht
                // geschrieben werden, gilt die Anmeldung trotzdem.
                try
                {
                    sm_connectionFileHandler.setDate(loginData.sm_station);
                    sm_connectionFileHandler.writeToFile();
                }
                catch (Exception ex)
                {
                    DebugLogbook.write(ex);
                }

                granted = true;
                return data;
            }
            catch (Exception ex)
            {
                DebugLogbook.write(ex);
                loginResult.sm_error = true;
                loginResult.sm_exception = ex;
                loginResult.sm_accessGranted = false;
                return null;
            }
            finally
            {
                connector.sm_close();
                if (!granted)
                {
                    connector.Dispose();
                }
            }
        }

        /// <summary>
        /// Der Parameter des Lesebefehls UserLogin: Benutzername und MD5-Hash des Passworts.
        /// </summary>
        internal static string[] sm_getLoginParameter(string userName, string password)
        {
            return new string[] { userName, CryptFunctions.getMd5Hash(password) };
        }

        #endregion

        #region fields

        private SM_Window _sm_window;
        private Language _sm_language;
        private SM_ViewStates _sm_currentViewState = SM_ViewStates.Public;
        private SM_ControllerSocialMapDataVersion _sm_currentSocialMapVersion;

        #endregion

        #region ctor

        /// <summary>
        /// Legt ein leeres Datenobjekt an; SM_Login füllt es mit dem angemeldeten Benutzer.
        /// </summary>
        public SM_Data()
        {
            sm_elementData = new DataSet("SocialMap");
            sm_userData = new SM_UserData(this);
            sm_connectorData = new SM_ConnectorData(this);
            sm_extensionData = new SM_ExtensionData(this);
            sm_aspects = new List<SM_ControllerAspect>();
            sm_socialMapVersions = new List<SM_ControllerSocialMapDataVersion>();
        }

        #endregion

        #region events

        /// <summary>
        /// Wird ausgelöst, bevor der Kern beendet wird.
        /// </summary>
        public event sm_coreExiting sm_eventHandler_CoreExiting;

        /// <summary>
        /// Wird ausgelöst, wenn der Kern beendet wird.
        /// </summary>
        public event sm_coreExited sm_eventHandler_CoreExit;

        /// <summary>
        /// Wird ausgelöst, wenn sich die Ansicht (anonym, pseudonym, öffentlich ...) ändert.
        /// </summary>
        public event SM_ViewStateChanged sm_viewStateChanged;

        #endregion

        #region properties

        /// <summary>
        /// Das Hauptfenster.
        /// </summary>
        public SM_Window sm_window
        {
            get { return _sm_window; }
            set
            {
                _sm_window = value;
                if (sm_connectorData.sm_loginConnector != null)
                {
                    sm_connectorData.sm_loginConnector.sm_window = value;
                }
            }
        }

        /// <summary>
        /// Die Startargumente des Programms.
        /// </summary>
        public SM_StartArgumentHandler sm_startArguments { get; set; }

        /// <summary>
        /// Die Sprachverwaltung; ohne eigene die aktuelle Instanz.
        /// </summary>
        public Language sm_language
        {
            get { return _sm_language ?? Language.Instance(); }
            set { _sm_language = value; }
        }

        /// <summary>
        /// Die Lizenzverwaltung.
        /// </summary>
        public LicenseHandler sm_license
        {
            get { return LicenseHandler.getInstance; }
        }

        /// <summary>
        /// Benutzer, Benutzerverwaltung und Benutzereinstellungen.
        /// </summary>
        public SM_UserData sm_userData { get; private set; }

        /// <summary>
        /// Die Connectoren (Anmeldung, Dateien).
        /// </summary>
        public SM_ConnectorData sm_connectorData { get; private set; }

        /// <summary>
        /// Die Erweiterungen der Plugins (ICoreDataExtension).
        /// </summary>
        public SM_ExtensionData sm_extensionData { get; private set; }

        /// <summary>
        /// Das DataSet der Elementdaten; sein Schema lädt SM_LoadSchema.
        /// </summary>
        public DataSet sm_elementData { get; private set; }

        /// <summary>
        /// Liefert das DataSet der Elementdaten.
        /// </summary>
        public DataSet SM_GetElementDaten()
        {
            return sm_elementData;
        }

        /// <summary>
        /// Die Tabelle der Krankheiten, null solange sie nicht geladen ist.
        /// </summary>
        public DataTable SM_GetKrankheiten
        {
            get { return sm_elementData.Tables[SM_DataTables.diseases.ToString()]; }
        }

        /// <summary>
        /// Die Aspekte der Station.
        /// </summary>
        public List<SM_ControllerAspect> sm_aspects { get; private set; }

        /// <summary>
        /// Der Aspekt, unter dem angemeldet wurde.
        /// </summary>
        public SM_ControllerAspect sm_currentAspect { get; set; }

        /// <summary>
        /// Liefert den Aspekt zur Guid, null wenn es ihn nicht gibt.
        /// </summary>
        public SM_ControllerAspect sm_getAspect(string aspectGuid)
        {
            return sm_aspects.Find(match => StringFunctions.isEqual(match.sm_guid, aspectGuid));
        }

        /// <summary>
        /// Ob das Programm mit Debug-Log läuft.
        /// </summary>
        public bool sm_isDebug
        {
            get { return DebugLogbook.useLog; }
        }

        /// <summary>
        /// true, sobald sm_dispose aufgerufen wurde.
        /// </summary>
        public bool sm_isDisposing { get; private set; }

        #endregion

        #region view state

        /// <summary>
        /// Die aktuelle Ansicht; eine Änderung löst sm_viewStateChanged aus.
        /// </summary>
        public SM_ViewStates sm_currentViewState
        {
            get { return _sm_currentViewState; }
            set
            {
                if (_sm_currentViewState == value)
                {
                    return;
                }
                _sm_currentViewState = value;
                if (sm_viewStateChanged != null)
                {
                    sm_viewStateChanged(value);
                }
            }
        }

        /// <summary>
        /// Schaltet in die anonyme Ansicht.
        /// </summary>
        public void sm_setViewStateToAnonym()
        {
            sm_currentViewState = SM_ViewStates.Anonym;
        }

        /// <summary>
        /// Schaltet in die vollständige (öffentliche) Ansicht.
        /// </summary>
        public void sm_setViewStateToFull()
        {
            sm_currentViewState = SM_ViewStates.Public;
        }

        /// <summary>
        /// Die Zugriffsrechte auf eine Eigenschaft des Eigenschaftsfensters in der aktuellen Ansicht:
        /// aus dem Zugriffswert (Spalte access) der Eigenschaft. Anonym lesbare Eigenschaften bleiben
        /// in jeder Ansicht zugänglich, die übrigen werden in der anonymen und pseudonymen Ansicht
        /// verborgen.
        /// </summary>
        public SM_AccessRightViewModel sm_getAccessRights(string propertyWindowGuid)
        {
            byte access = ACCESS_READWRITECREATE;
            DataTable table = sm_elementData.Tables[SM_DataTables.property_window.ToString()];
            if (table != null && table.PrimaryKey.Length == 1 && !string.IsNullOrEmpty(propertyWindowGuid))
            {
                DataRow row = table.Rows.Find(propertyWindowGuid);
                if (row != null && table.Columns.Contains("access") && !row.IsNull("access"))
                {
                    access = Convert.ToByte(row["access"]);
                }
            }

            if (access == ACCESS_NONE)
            {
                return SM_AccessRightViewModel.AccessNone;
            }
            if (access == ACCESS_ANONYMREAD)
            {
                return SM_AccessRightViewModel.AccessFull;
            }
            if (sm_currentViewState == SM_ViewStates.Anonym)
            {
                return SM_AccessRightViewModel.AccessAnonym;
            }
            if (sm_currentViewState == SM_ViewStates.Pseudo)
            {
                return SM_AccessRightViewModel.AccessPseudo;
            }
            if (access == ACCESS_READ)
            {
                return SM_AccessRightViewModel.AccessReadonly;
            }
            return SM_AccessRightViewModel.AccessFull;
        }

        #endregion

        #region socialmap versions

        /// <summary>
        /// Die Versionen der SocialMap-Daten (Tabelle socialmap).
        /// </summary>
        public List<SM_ControllerSocialMapDataVersion> sm_socialMapVersions { get; private set; }

        /// <summary>
        /// Die Version, mit der dieses Programm speichert: die der erwarteten Datenbankversion, sonst
        /// die neueste.
        /// </summary>
        public SM_ControllerSocialMapDataVersion sm_currentSocialMapVersion
        {
            get
            {
                if (_sm_currentSocialMapVersion == null)
                {
                    return SM_ControllerSocialMapDataVersion.sm_unknown;
                }
                return _sm_currentSocialMapVersion;
            }
        }

        /// <summary>
        /// Die Guid der aktuellen Version.
        /// </summary>
        public string sm_currentVersionGuid
        {
            get { return sm_currentSocialMapVersion.sm_guid; }
        }

        /// <summary>
        /// Liefert die Version zur Guid, die unbekannte Version, wenn es sie nicht gibt.
        /// </summary>
        public SM_ControllerSocialMapDataVersion sm_getSocialMapVersion(string guid)
        {
            SM_ControllerSocialMapDataVersion version = sm_socialMapVersions.Find(match => StringFunctions.isEqual(match.sm_guid, guid));
            return version ?? SM_ControllerSocialMapDataVersion.sm_unknown;
        }

        /// <summary>
        /// Erstellt die Versionen aus der Tabelle socialmap.
        /// </summary>
        public void sm_createControllerSocialMaps()
        {
            sm_socialMapVersions.Clear();
            _sm_currentSocialMapVersion = null;
            DataTable table = sm_elementData.Tables[SM_DataTables.socialmap.ToString()];
            if (table == null)
            {
                return;
            }

            foreach (DataRow row in table.Rows)
            {
                if (row.RowState == DataRowState.Deleted)
                {
                    continue;
                }
                SM_ControllerSocialMapDataVersion version = new SM_ControllerSocialMapDataVersion();
                version.sm_guid = row["guid"].ToString();
                version.sm_name = row["version"].ToString();
                if (!row.IsNull("date"))
                {
                    version.sm_date = (DateTime)row["date"];
                }
                sm_socialMapVersions.Add(version);

                if (row["dbversion"].ToString() == SM_DBVersion.ToString())
                {
                    _sm_currentSocialMapVersion = version;
                }
            }

            if (_sm_currentSocialMapVersion == null)
            {
                foreach (SM_ControllerSocialMapDataVersion version in sm_socialMapVersions)
                {
                    if (_sm_currentSocialMapVersion == null || _sm_currentSocialMapVersion.sm_version < version.sm_version)
                    {
                        _sm_currentSocialMapVersion = version;
                    }
                }
            }
        }

        #endregion

        #region load and dispose

        /// <summary>
        /// Lädt die Programmdaten: meldet die Erweiterungen der Plugins an und führt die
        /// IProgramDataLoad-Plugins in der Reihenfolge ihrer Priorität über den Anmelde-Connector aus.
        /// </summary>
        public void sm_loadData()
        {
            sm_loadExtensions();

            IDataConnector connector = sm_connectorData.sm_loginConnector;
            SM_IProgramDataLoader loader = new SM_IProgramDataLoader();
            loader.sm_data = this;
            loader.sm_window = sm_window;
            loader.sm_elementData = sm_elementData;
            loader.sm_userGuid = sm_userData.SM_UserGuid;
            loader.sm_aspectGuid = sm_currentAspect != null ? sm_currentAspect.sm_guid : null;
            loader.sm_connector = connector;
            loader.sm_fullLoading = true;

            // Die Lader lesen und schreiben ohne selbst zu öffnen.
            bool opened = false;
            try
            {
                if (connector != null && !connector.sm_isOpen)
                {
                    connector.sm_open();
                    opened = true;
                }
                loader.sm_start();
            }
            finally
            {
                if (opened)
                {
                    connector.sm_close();
                }
            }
        }

        /// <summary>
        /// Meldet die ladbaren ICoreDataExtension-Plugins an.
        /// </summary>
        private void sm_loadExtensions()
        {
            List<IPlugin> plugins = PluginLoader.instance().getInitializedClasses(typeof(ICoreDataExtension));
            for (int i = 0; i < plugins.Count; i++)
            {
                ICoreDataExtension extension = plugins[i] as ICoreDataExtension;
                if (extension != null && extension.sm_loadable)
                {
                    sm_extensionData.sm_add(extension);
                }
            }
        }

        /// <summary>
        /// Beendet den Kern: löst sm_eventHandler_CoreExiting und danach sm_eventHandler_CoreExit aus.
        /// Ein weiterer Aufruf tut nichts mehr.
        /// </summary>
        public void sm_dispose(Enum_CoreExitReasons reason)
        {
            if (sm_isDisposing)
            {
                return;
            }
            sm_isDisposing = true;
            DebugLogbook.write(LogbookActions.MethodContent, LogbookStates.Information, "CoreExit = {0}", reason);

            if (sm_eventHandler_CoreExiting != null)
            {
                sm_eventHandler_CoreExiting(reason);
            }
            if (sm_eventHandler_CoreExit != null)
            {
                sm_eventHandler_CoreExit(reason);
            }
        }

        #endregion
    }
}
