using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using CALDARIX.Functions;
using CALDARIX.Helpers;
using CALDARIX.Helpers.SQL;
using SocialMap.Connector.MsSql.Controller;
using SocialMap.Connector.MsSql.Controls.Maincontrols;
using SocialMap.Connector.MsSql.Controls.Optioncontrols;
using SocialMap.Connector.MsSql.Functions;
using SocialMap.Connector.MsSql.Helper;
using SocialMap.Connector.MsSql.Properties;
using SocialMap.Core.Controls.Window;
using SocialMap.Core.Data;
using SocialMap.Core.Functions;
using SocialMap.Core.Interfaces.Connector;

namespace SocialMap.Connector.MsSql
{
    /// <summary>
    /// Der Connector der SQL Server-Stationen (Servertyp "SM_MSSQLConnector", im Datenquellen-Dialog
    /// mit SM_MsSqlConfig eingerichtet). Die Datenbank hat die Tabellen des Elementschemas
    /// (Resources/CreateDatabase.sql); eine leere Datenbank erhält beim ersten Öffnen diese Tabellen und
    /// die Stammdaten des XML-Connectors. Die Befehle lesen und schreiben dieselben Tabellen wie beim
    /// XML-Connector, hier aber alle in der Datenbank: Stammdaten, Benutzer, Einstellungen und Fälle.
    /// Werte gehen nur als Parameter in die Befehle.
    /// </summary>
    public class SM_MSSQLConnector : IDataConnector
    {
        #region constants

        /// <summary>
        /// Die Spalte mit dem MD5-Hash des Passworts in der Tabelle users.
        /// </summary>
        private const string PASSWORD_COLUMN = "password";

        /// <summary>
        /// Die Benutzergruppe der Administratoren.
        /// </summary>
        private const string ADMINISTRATORS_GROUP = "73b8b84a-1a09-43ee-931b-9682d245267b";

        /// <summary>
        /// Die Stammdaten des XML-Connectors (001, src/Connector/Xml/Resources), die das Projekt hier
        /// unter diesem Namen je Tabelle einbettet.
        /// </summary>
        private const string DEFAULT_DATA = "SocialMap.Connector.MsSql.DefaultData.";

        /// <summary>
        /// Lesebefehle einer Tabelle: die Tabelle und die Spalten, von denen eine einen Wert des
        /// Parameters tragen muss (keine Spalte: alle Zeilen).
        /// </summary>
        private static readonly Dictionary<SM_ReadCommands, KeyValuePair<SM_DataTables, string[]>> READS = new Dictionary<SM_ReadCommands, KeyValuePair<SM_DataTables, string[]>>
        {
            { SM_ReadCommands.LoadSocialMap, sm_tableRead(SM_DataTables.socialmap) },
            { SM_ReadCommands.LoadAspect, sm_tableRead(SM_DataTables.aspects) },
            { SM_ReadCommands.LoadObjects, sm_tableRead(SM_DataTables.objects) },
            { SM_ReadCommands.LoadShapes, sm_tableRead(SM_DataTables.shapes) },
            { SM_ReadCommands.LoadGenerations, sm_tableRead(SM_DataTables.generations) },
            { SM_ReadCommands.LoadObjectsGroups, sm_tableRead(SM_DataTables.objectsgroups) },
            { SM_ReadCommands.LoadTrackbars, sm_tableRead(SM_DataTables.trackbars) },
            { SM_ReadCommands.LoadTrackbarGroups, sm_tableRead(SM_DataTables.trackbar_groups) },
            { SM_ReadCommands.LoadTrackBarColors, sm_tableRead(SM_DataTables.trackbar_colors) },
            { SM_ReadCommands.LoadTrackbarsTrackbarGroupsMapping, sm_tableRead(SM_DataTables.trackbars_trackbargroups_mapping) },
            { SM_ReadCommands.LoadTrackbarGroupsElementsMapping, sm_tableRead(SM_DataTables.trackbargroups_elements_mapping) },
            { SM_ReadCommands.LoadIndicatorGroups, sm_tableRead(SM_DataTables.indicator_groups) },
            { SM_ReadCommands.LoadIndicators, sm_tableRead(SM_DataTables.indicators) },
            { SM_ReadCommands.LoadIndicatorsIndicatorGroupsMapping, sm_tableRead(SM_DataTables.indicators_indicatorgroups_mapping) },
            { SM_ReadCommands.LoadIndicatorGroupsElementsMapping, sm_tableRead(SM_DataTables.indicatorgroups_elements_mapping) },
            { SM_ReadCommands.LoadPrintForms, sm_tableRead(SM_DataTables.print_forms) },
            { SM_ReadCommands.LoadPrintFormGroups, sm_tableRead(SM_DataTables.print_form_groups) },
            { SM_ReadCommands.LoadPrintFormGroupsMapping, sm_tableRead(SM_DataTables.print_form_groups_mapping) },
            { SM_ReadCommands.LoadRelationTypes, sm_tableRead(SM_DataTables.relation_types) },
            { SM_ReadCommands.LoadHistoryPhases, sm_tableRead(SM_DataTables.historyphases) },
            { SM_ReadCommands.LoadPropertyWindowGroups, sm_tableRead(SM_DataTables.property_window_groups) },
            { SM_ReadCommands.LoadPropertyWindow, sm_tableRead(SM_DataTables.property_window) },
            { SM_ReadCommands.LoadPropertyWindowMapping, sm_tableRead(SM_DataTables.property_window_mapping) },
            { SM_ReadCommands.LoadRights, sm_tableRead(SM_DataTables.rights) },
            { SM_ReadCommands.LoadUserGroups, sm_tableRead(SM_DataTables.user_groups) },
            { SM_ReadCommands.LoadUserGroupRightsMapping, sm_tableRead(SM_DataTables.user_groups_rights_mapping) },
            { SM_ReadCommands.LoadCaseRoles, sm_tableRead(SM_DataTables.case_roles) },
            { SM_ReadCommands.LoadCaseRolesRightsMapping, sm_tableRead(SM_DataTables.case_roles_rights_mapping) },
            { SM_ReadCommands.LoadCaseRoleCreators, sm_tableRead(SM_DataTables.cases_base_roles_creators) },
            { SM_ReadCommands.LoadCaseUsersRolesDefault, sm_tableRead(SM_DataTables.cases_base_user_roles_default) },
            { SM_ReadCommands.LoadUserDefinedDiseases, sm_tableRead(SM_DataTables.diseases) },
            { SM_ReadCommands.LoadUserGroupMapping, sm_tableRead(SM_DataTables.user_groups_mapping) },
            { SM_ReadCommands.LoadUserGroupMappingForUser, sm_tableRead(SM_DataTables.user_groups_mapping, "fk_users") },
            { SM_ReadCommands.OpenCasesBase, sm_tableRead(SM_DataTables.cases_base, "pk_cases_base") },
            { SM_ReadCommands.OpenCase, sm_tableRead(SM_DataTables.cases, "fk_cases_base") },
            { SM_ReadCommands.OpenCaseUserRoles, sm_tableRead(SM_DataTables.cases_base_user_roles, "fk_cases_base") },
            { SM_ReadCommands.OpenHistory, sm_tableRead(SM_DataTables.history, "guid") },
            { SM_ReadCommands.OpenCaseHypothesis, sm_tableRead(SM_DataTables.case_hypothesis, "fk_history") },
            { SM_ReadCommands.OpenObjectsGroupsCase, sm_tableRead(SM_DataTables.objectsgroups_case, "fk_history") },
            { SM_ReadCommands.OpenObjectsCase, sm_tableRead(SM_DataTables.objects_case, "fk_history") },
            { SM_ReadCommands.OpenDocuments, sm_tableRead(SM_DataTables.documents, "fk_history") },
            { SM_ReadCommands.OpenGenerationsCase, sm_tableRead(SM_DataTables.generations_case, "fk_history") },
            { SM_ReadCommands.OpenObjects_Anamnesis, sm_tableRead(SM_DataTables.objects_anamnesis, "fk_objectscase") },
            { SM_ReadCommands.OpenSymptoms, sm_tableRead(SM_DataTables.symptoms, "fk_objectscase") },
            { SM_ReadCommands.OpenObjectsGroupsMapping, sm_tableRead(SM_DataTables.objectscase_objectsgroupscase_mapping, "fk_objectscase") },
            { SM_ReadCommands.OpenTrackbarsObjectsCase, sm_tableRead(SM_DataTables.trackbars_objectscase, "fk_objectscase") },
            { SM_ReadCommands.OpenLinesCase, sm_tableRead(SM_DataTables.lines_case, "fk_startobjectscase", "fk_endobjectscase") },
            { SM_ReadCommands.OpenLines_Anamnesis, sm_tableRead(SM_DataTables.lines_anamnesis, "fk_linescase") },
            { SM_ReadCommands.OpenLinescaseRelationTypesMapping, sm_tableRead(SM_DataTables.linescase_realationtypes_mapping, "fk_linescase") },
            { SM_ReadCommands.OpenTrackbarsLinesCase, sm_tableRead(SM_DataTables.trackbars_linescase, "fk_linescase") },
            { SM_ReadCommands.OpenIndicatorCase, sm_tableRead(SM_DataTables.indicator_case, "fk_objectscase", "fk_linescase") },
            { SM_ReadCommands.OpenCaseDefinedDiseases, sm_tableRead(SM_DataTables.diseases) },
        };

        /// <summary>
        /// Zählbefehle: Tabelle, gezählte Spalte und die Schlüsselspalte der ausgenommenen Zeile.
        /// </summary>
        private static readonly Dictionary<SM_ReadValueCommands, string[]> COUNTS = new Dictionary<SM_ReadValueCommands, string[]>
        {
            { SM_ReadValueCommands.CountCaseWithThisGUID, new string[] { "cases_base", "pk_cases_base", null } },
            { SM_ReadValueCommands.HistoryCountGuid, new string[] { "history", "guid", null } },
            { SM_ReadValueCommands.TS_History, new string[] { "history", "fk_cases", null } },
            { SM_ReadValueCommands.CountCasesWithThisName, new string[] { "cases_base", "case_name", "pk_cases_base" } },
            { SM_ReadValueCommands.CountCaseWithThisRecordKey, new string[] { "cases_base", "record_key", "pk_cases_base" } },
        };

        /// <summary>
        /// Schreibbefehle: die Tabelle, in die die Zeilen gehen.
        /// </summary>
        private static readonly Dictionary<SM_WriteCommands, SM_DataTables> WRITES = new Dictionary<SM_WriteCommands, SM_DataTables>
        {
            { SM_WriteCommands.WriteCasesBase, SM_DataTables.cases_base },
            { SM_WriteCommands.WriteCase, SM_DataTables.cases },
            { SM_WriteCommands.WriteAccessControl, SM_DataTables.cases_base_user_roles },
            { SM_WriteCommands.InsertSocialMap, SM_DataTables.socialmap },
            { SM_WriteCommands.InsertAspect, SM_DataTables.aspects },
            { SM_WriteCommands.InsertHistory, SM_DataTables.history },
            { SM_WriteCommands.InsertCaseHypothesis, SM_DataTables.case_hypothesis },
            { SM_WriteCommands.InsertObjectsGroupCase, SM_DataTables.objectsgroups_case },
            { SM_WriteCommands.InsertGenerationCase, SM_DataTables.generations_case },
            { SM_WriteCommands.InsertDocuments, SM_DataTables.documents },
            { SM_WriteCommands.InsertObjectsCase, SM_DataTables.objects_case },
            { SM_WriteCommands.InsertObjectsAnamnesis, SM_DataTables.objects_anamnesis },
            { SM_WriteCommands.InsertSymptoms, SM_DataTables.symptoms },
            { SM_WriteCommands.InsertObjectsGroupsMapping, SM_DataTables.objectscase_objectsgroupscase_mapping },
            { SM_WriteCommands.InsertTrackbarObjectsCase, SM_DataTables.trackbars_objectscase },
            { SM_WriteCommands.InsertIndicatorCase, SM_DataTables.indicator_case },
            { SM_WriteCommands.InsertLinesCase, SM_DataTables.lines_case },
            { SM_WriteCommands.InsertLinesAnamnesis, SM_DataTables.lines_anamnesis },
            { SM_WriteCommands.InsertRelationtypeMappings, SM_DataTables.linescase_realationtypes_mapping },
            { SM_WriteCommands.InsertTrackbarLinesCase, SM_DataTables.trackbars_linescase },
            { SM_WriteCommands.WriteDiseases, SM_DataTables.diseases },
            { SM_WriteCommands.WriteUserConfig, SM_DataTables.user_config },
            { SM_WriteCommands.InsertConnected, SM_DataTables.last_connected },
            { SM_WriteCommands.WriteUser, SM_DataTables.users },
            { SM_WriteCommands.WriteUserGroupMapping, SM_DataTables.user_groups_mapping },
        };

        private static KeyValuePair<SM_DataTables, string[]> sm_tableRead(SM_DataTables table, params string[] columns)
        {
            return new KeyValuePair<SM_DataTables, string[]>(table, columns);
        }

        #endregion

        #region static

        private static DataSet _sm_schema;

        /// <summary>
        /// Das Elementschema (SocialMap.Core), nach dem die Datenbank angelegt ist: seine Spalten werden
        /// geschrieben, seine Primärschlüssel sind die Schlüssel der Zeilen.
        /// </summary>
        private static DataSet sm_schema
        {
            get
            {
                if (_sm_schema == null)
                {
                    DataSet schema = new DataSet();
                    schema.ReadXmlSchema(new StringReader(SocialMap.Core.Properties.Resources.DatenSchemaSocialMap));
                    _sm_schema = schema;
                }
                return _sm_schema;
            }
        }

        #endregion

        #region fields

        private readonly MsSqlConnectorBase _sm_sql = new MsSqlConnectorBase();
        private bool _sm_isSetUp;
        private bool _sm_inTransaction;
        private DateTime _sm_connectionStamp;
        private Exception _sm_lastException;
        private SM_MsSqlConfig _sm_configControl;

        #endregion

        #region ctor

        /// <summary>
        /// Konstruktor; der PluginLoader erzeugt den Connector.
        /// </summary>
        public SM_MSSQLConnector()
        {
            sm_connectorState = SM_DataConnectorStates.Empty;
        }

        #endregion

        #region IPlugin, IWindow, ICore

        /// <summary>
        /// Die Mindestversion des Kerns.
        /// </summary>
        public Version minimumCoreVersion
        {
            get { return new Version(2, 3, 0, 2300); }
        }

        /// <summary>
        /// Der Name des Plugins.
        /// </summary>
        public string name
        {
            get { return "mssqlconnector"; }
        }

        /// <summary>
        /// Das Hauptfenster.
        /// </summary>
        public SM_Window sm_window { get; set; }

        /// <summary>
        /// Das Datenobjekt des angemeldeten Benutzers.
        /// </summary>
        public SM_Data sm_data { get; set; }

        /// <summary>
        /// Der Name des Connectors, wie ihn der Datenquellen-Dialog anbietet.
        /// </summary>
        public override string ToString()
        {
            if (Language.Instance() == null)
            {
                return name;
            }
            Language.Instance().sm_loadFile("SocialMap.Connector.MsSql.Connector.lang.xml");
            return Language.GetText("connector.mssqlconnector.name");
        }

        #endregion

        #region IDataConnector properties

        /// <summary>
        /// Die Station: Server, Datenbank, Anmeldung (SM_MsSQLConnectionFileArgument).
        /// </summary>
        public ConnectionFileArgument sm_connectionArguments { get; set; }

        /// <summary>
        /// Die letzte Ausnahme.
        /// </summary>
        public Exception sm_lastException
        {
            get { return _sm_lastException; }
        }

        /// <summary>
        /// Das Berichtsverzeichnis, das der Benutzer in den Optionen (MS SQL / Berichte) gewählt hat.
        /// </summary>
        public string sm_reportDirectory
        {
            get
            {
                string directory;
                using (SM_MsSqlOptionable options = new SM_MsSqlOptionable())
                {
                    return sm_data != null && sm_data.sm_userData.sm_getAsPath(SM_MsSqlSettings.MsSqlReportDirectory.ToString(), options, out directory) ? directory : string.Empty;
                }
            }
        }

        /// <summary>
        /// Die Version der Datenbank: die höchste dbversion der Tabelle socialmap.
        /// </summary>
        public Version sm_dataSourceVersion
        {
            get
            {
                Version result = new Version(0, 0);
                foreach (DataRow row in sm_select(sm_statement(SM_LogActions.Select, "SELECT [dbversion] FROM [socialmap]"), SM_DataTables.socialmap).Rows)
                {
                    Version version;
                    if (Version.TryParse(row["dbversion"].ToString(), out version) && version > result)
                    {
                        result = version;
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Die Konfigurationsseite der Station im Datenquellen-Dialog.
        /// </summary>
        public SM_ConnectorConfig sm_configControl
        {
            get
            {
                if (_sm_configControl == null)
                {
                    _sm_configControl = new SM_MsSqlConfig();
                }
                return _sm_configControl;
            }
        }

        /// <summary>
        /// Ein Datenbank-Connector: er bietet das Speichern und Öffnen im Netz und die Benutzerverwaltung.
        /// </summary>
        public SM_DataConnectorType sm_connectorType
        {
            get { return SM_DataConnectorType.Database; }
        }

        /// <summary>
        /// Ob die Verbindung offen ist.
        /// </summary>
        public bool sm_isOpen
        {
            get { return _sm_sql.isOpen; }
        }

        /// <summary>
        /// Der Zeitpunkt des Öffnens.
        /// </summary>
        public DateTime sm_connectionStamp
        {
            get { return _sm_connectionStamp; }
        }

        /// <summary>
        /// Die Verbindung zum Server.
        /// </summary>
        public object sm_connectionID
        {
            get { return _sm_sql.sqlConnection; }
        }

        /// <summary>
        /// Der Zustand (Schließen, Speichern).
        /// </summary>
        public SM_DataConnectorStates sm_connectorState { get; set; }

        #endregion

        #region open and close

        /// <summary>
        /// Öffnet die Verbindung mit den Angaben der Station. Eine Datenbank ohne Tabellen erhält beim
        /// ersten Öffnen die Tabellen des Erstellungsskripts, eine ohne Stammdaten die Stammdaten des
        /// XML-Connectors, mit dem Administrator admin / socialmap.
        /// </summary>
        public void sm_open()
        {
            try
            {
                _sm_lastException = null;
                if (sm_isOpen)
                {
                    return;
                }
                SM_MsSQLConnectionFileArgument station = new SM_MsSQLConnectionFileArgument(sm_connectionArguments);
                MsSqlAuthentificationController login = _sm_sql.authentificationData;
                login.serverAddress = station.serverAddress;
                login.dataBaseName = station.dataBaseName;
                login.useSystemAuthentification = station.useWindowsAuthentification;
                login.userId = station.userId;
                login.password = station.password;
                login.crypted = station.useEncrypted;
                login.applicationName = SM_Application.Name;
                _sm_sql.open();
                _sm_connectionStamp = DateTime.Now;
                if (!_sm_isSetUp && !string.IsNullOrEmpty(station.dataBaseName))
                {
                    sm_setUpDatabase();
                    _sm_isSetUp = true;
                }
            }
            catch (Exception ex)
            {
                DebugLogbook.write(ex);
                _sm_lastException = ex;
                _sm_sql.close();
            }
        }

        /// <summary>
        /// Legt in einer leeren Datenbank die Tabellen an (Resources.CreateDatabase) und schreibt in
        /// Tabellen ohne Stammdaten die des XML-Connectors; die Zeile der Tabelle socialmap trägt die
        /// Datenbankversion. Alles in einer Transaktion.
        /// </summary>
        private void sm_setUpDatabase()
        {
            sql_startTransaction("sm_setup");
            try
            {
                if (sm_value(sm_statement(SM_LogActions.Select, "SELECT OBJECT_ID(@p0)", SM_DataTables.socialmap.ToString())) == null)
                {
                    sql_executeNonQuery(Resources.CreateDatabase);
                }
                if ((int)sm_value(sm_statement(SM_LogActions.Select, "SELECT COUNT(*) FROM [socialmap]")) == 0)
                {
                    foreach (string resource in typeof(SM_MSSQLConnector).Assembly.GetManifestResourceNames())
                    {
                        if (resource.StartsWith(DEFAULT_DATA))
                        {
                            sm_writeDefaultData(resource);
                        }
                    }
                }
                sql_commitTransaction();
            }
            catch
            {
                sql_rollbackTransaction();
                throw;
            }
        }

        /// <summary>
        /// Schreibt eine Tabelle der Stammdaten des XML-Connectors (ein DataTable-XML mit Schema). Die
        /// Fallrollen, die der XML-Connector als Vorgabe liest (cases_base_user_roles), sind in der
        /// Datenbank die Tabelle cases_base_user_roles_default.
        /// </summary>
        private void sm_writeDefaultData(string resource)
        {
            string table = resource.Substring(DEFAULT_DATA.Length);
            if (table == SM_DataTables.cases_base_user_roles.ToString())
            {
                table = SM_DataTables.cases_base_user_roles_default.ToString();
            }
            DataTable data = new DataTable();
            using (Stream stream = typeof(SM_MSSQLConnector).Assembly.GetManifestResourceStream(resource))
            {
                data.ReadXml(stream);
            }
            foreach (DataRow row in data.Rows)
            {
                sm_execute(sm_getRowData(table, row, SQL_Tasks.Insert));
            }
        }

        /// <summary>
        /// Schließt die Verbindung; eine offene Transaktion wird zurückgenommen.
        /// </summary>
        public void sm_close()
        {
            try
            {
                if (_sm_inTransaction && sm_isOpen)
                {
                    sql_rollbackTransaction();
                }
            }
            catch (Exception ex)
            {
                DebugLogbook.write(ex);
            }
            _sm_inTransaction = false;
            _sm_sql.close();
        }

        /// <summary>
        /// Öffnet die Verbindung neu.
        /// </summary>
        public bool sm_reNewConnection()
        {
            sm_close();
            sm_open();
            return sm_isOpen;
        }

        /// <summary>
        /// Gibt alles frei.
        /// </summary>
        public void Dispose()
        {
            sm_close();
            _sm_sql.Dispose();
            if (_sm_configControl != null)
            {
                _sm_configControl.Dispose();
                _sm_configControl = null;
            }
        }

        #endregion

        #region transactions

        /// <summary>
        /// Beginnt eine Transaktion auf der Verbindung; die folgenden Befehle laufen in ihr bis zum
        /// Bestätigen oder Zurücknehmen.
        /// </summary>
        public void sql_startTransaction(string transactionName)
        {
            DebugLogbook.write(LogbookActions.MethodContent, LogbookStates.Information, "BEGIN TRANSACTION {0}", transactionName);
            sql_executeNonQuery("BEGIN TRANSACTION");
            _sm_inTransaction = true;
        }

        /// <summary>
        /// Führt einen Befehl ohne Werte aus (das Erstellungsskript, die Aktualisierungsskripte).
        /// </summary>
        /// <returns>die Anzahl der betroffenen Zeilen</returns>
        public int sql_executeNonQuery(string command)
        {
            SM_DataTableConvertData data = new SM_DataTableConvertData();
            data.sm_command = command;
            return sm_execute(data);
        }

        /// <summary>
        /// Bestätigt die Transaktion.
        /// </summary>
        public void sql_commitTransaction()
        {
            sql_executeNonQuery("COMMIT TRANSACTION");
            _sm_inTransaction = false;
        }

        /// <summary>
        /// Nimmt die Transaktion zurück.
        /// </summary>
        public void sql_rollbackTransaction()
        {
            _sm_inTransaction = false;
            sql_executeNonQuery("IF @@TRANCOUNT > 0 ROLLBACK TRANSACTION");
        }

        #endregion

        #region read

        /// <summary>
        /// Beginnt das Lesen.
        /// </summary>
        public bool sm_startRead()
        {
            return sm_isOpen;
        }

        /// <summary>
        /// Beendet das Lesen.
        /// </summary>
        public bool sm_endRead()
        {
            return _sm_lastException == null;
        }

        /// <summary>
        /// Liest eine Tabelle: Stammdaten, Benutzer, Einstellungen und Teile eines Falles.
        /// </summary>
        /// <returns>null, wenn es zu dem Befehl nichts gibt oder ein Fehler auftrat (sm_lastException)</returns>
        public DataTable sm_read(SM_ReadCommands readcase, object parameter)
        {
            try
            {
                List<string> values = sm_parameterValues(parameter);
                string first = values.Count > 0 ? values[0] : null;
                KeyValuePair<SM_DataTables, string[]> read;
                if (READS.TryGetValue(readcase, out read))
                {
                    // of several texts (case, history, user) the first one is the key
                    return sm_select(sm_getSelectData(read.Key, read.Value, parameter is StringCollection ? values : values.GetRange(0, Math.Min(1, values.Count))), read.Key);
                }
                switch (readcase)
                {
                    case SM_ReadCommands.LoadUsers:
                        DataTable users = sm_select(sm_getSelectData(SM_DataTables.users, first == null ? new string[0] : new string[] { "guid" }, values), SM_DataTables.users);
                        users.Columns.Remove(PASSWORD_COLUMN);
                        return users;
                    case SM_ReadCommands.LoadUserSettingsForUser:
                        return sm_select(sm_statement(SM_LogActions.Select, "SELECT * FROM [user_config] WHERE [fk_users] = @p0" + (values.Count > 1 ? " AND [application] = @p1" : string.Empty), values.ToArray()), SM_DataTables.user_config);
                    case SM_ReadCommands.UserLogin:
                        // je Gruppe des Benutzers eine Zeile; keine bei falschem Namen oder Passwort
                        return sm_select(sm_statement(SM_LogActions.LoginTry, "SELECT [users].[guid], ISNULL([users].[disabled], 0) AS [disabled], [user_groups_mapping].[fk_usergroups] AS [usergoupguid] FROM [users] JOIN [user_groups_mapping] ON [user_groups_mapping].[fk_users] = [users].[guid] WHERE [users].[username] = @p0 AND [users].[password] = @p1", values.ToArray()), SM_DataTables.users);
                    case SM_ReadCommands.GetLastConnectedUserNames:
                        return sm_select(sm_statement(SM_LogActions.Select, "SELECT DISTINCT [users].[username] FROM [last_connected] JOIN [users] ON [users].[guid] = [last_connected].[fk_users] WHERE [last_connected].[maschinename] = @p0 AND [last_connected].[windowsuser] = @p1", values.ToArray()), SM_DataTables.last_connected);
                    case SM_ReadCommands.BV_AlleCasesVonUser:
                    case SM_ReadCommands.LadeActualCases:
                        return sm_select(sm_getCasesAndHistoriesData(DataTableFunctions.tableColumnCombinerOnJoin, null), SM_DataTables.history);
                    case SM_ReadCommands.GetJoinOfCaseAndHistory:
                        return sm_select(sm_getCasesAndHistoriesData("_", first), SM_DataTables.history);
                    default:
                        return null;
                }
            }
            catch (Exception ex)
            {
                DebugLogbook.write(ex, readcase.ToString());
                _sm_lastException = ex;
                return null;
            }
        }

        /// <summary>
        /// Liest einen Wert.
        /// </summary>
        /// <returns>null, wenn es zu dem Befehl nichts gibt oder ein Fehler auftrat (sm_lastException)</returns>
        public object sm_readValue(SM_ReadValueCommands readcase, object parameter)
        {
            try
            {
                List<string> values = sm_parameterValues(parameter);
                string first = values.Count > 0 ? values[0] : null;
                string second = values.Count > 1 ? values[1] : null;
                string[] count;
                if (COUNTS.TryGetValue(readcase, out count))
                {
                    // without the row of the given key, e.g. the case being renamed
                    return sm_value(sm_statement(SM_LogActions.Select, string.Format("SELECT COUNT(*) FROM [{0}] WHERE [{1}] = @p0", count[0], count[1]) + (count[2] != null && second != null ? string.Format(" AND [{0}] <> @p1", count[2]) : string.Empty), first, second));
                }
                switch (readcase)
                {
                    case SM_ReadValueCommands.ExistsDatabase:
                        return sm_value(sm_statement(SM_LogActions.Select, "SELECT COUNT(*) FROM sys.databases WHERE [name] = @p0", first));
                    case SM_ReadValueCommands.LoadDBVersion:
                        return sm_dataSourceVersion.ToString();
                    case SM_ReadValueCommands.IsUserAdmin:
                        return sm_value(sm_statement(SM_LogActions.Select, "SELECT COUNT(*) FROM [user_groups_mapping] WHERE [fk_users] = @p0 AND [fk_usergroups] = @p1", first, ADMINISTRATORS_GROUP));
                    case SM_ReadValueCommands.LastHistoryGuid:
                        return sm_value(sm_statement(SM_LogActions.Select, "SELECT TOP 1 [guid] FROM [history] WHERE [fk_cases] = @p0 ORDER BY [ts_history] DESC", first));
                    default:
                        string table = SM_ConnectorFunctions.getTableForCommand(readcase);
                        if (string.IsNullOrEmpty(table))
                        {
                            return null;
                        }
                        // the last change the server knows of since its start
                        return sm_value(sm_statement(SM_LogActions.Select, "SELECT MAX([last_user_update]) FROM sys.dm_db_index_usage_stats WHERE [database_id] = DB_ID() AND [object_id] = OBJECT_ID(@p0)", table));
                }
            }
            catch (Exception ex)
            {
                DebugLogbook.write(ex, readcase.ToString());
                _sm_lastException = ex;
                return null;
            }
        }

        /// <summary>
        /// Die Werte eines Parameters: ein Text, ein Feld von Texten oder eine StringCollection.
        /// </summary>
        private static List<string> sm_parameterValues(object parameter)
        {
            List<string> values = new List<string>();
            if (parameter is StringCollection)
            {
                foreach (string value in (StringCollection)parameter)
                {
                    values.Add(value);
                }
            }
            else if (parameter is object[])
            {
                foreach (object value in (object[])parameter)
                {
                    values.Add(value == null ? null : value.ToString());
                }
            }
            else if (parameter != null)
            {
                values.Add(parameter.ToString());
            }
            return values;
        }

        #endregion

        #region write

        /// <summary>
        /// Beginnt das Schreiben eines Falles: eine Transaktion bis sm_endWrite.
        /// </summary>
        public void sm_startWrite()
        {
            sql_startTransaction("sm_write");
        }

        /// <summary>
        /// Schreibt die Zeilen in ihre Tabelle: eine gelöschte Zeile wird gelöscht, jede andere
        /// geändert oder, wenn ihr Schlüssel fehlt, eingefügt. An- und Abmeldung kommen nur ins
        /// Logbuch.
        /// </summary>
        /// <returns>false bei einem Fehler (sm_lastException)</returns>
        public bool sm_write(SM_WriteCommands writeCase, DataTable dataTab)
        {
            try
            {
                List<SM_DataTableConvertData> statements = sm_getWriteData(writeCase, dataTab);
                if (statements == null)
                {
                    DebugLogbook.write(LogbookActions.MethodContent, LogbookStates.Information, "{0}", writeCase == SM_WriteCommands.WriteUserLogin ? SM_LogActions.LoginSuccess : SM_LogActions.Logout);
                    return writeCase == SM_WriteCommands.WriteUserLogin || writeCase == SM_WriteCommands.WriteUserLogout;
                }
                foreach (SM_DataTableConvertData statement in statements)
                {
                    sm_execute(statement);
                }
                return true;
            }
            catch (Exception ex)
            {
                DebugLogbook.write(ex, writeCase.ToString());
                _sm_lastException = ex;
                return false;
            }
        }

        /// <summary>
        /// Beendet das Schreiben: die Transaktion wird bestätigt.
        /// </summary>
        /// <returns>false bei einem Fehler (sm_lastException)</returns>
        public bool sm_endWrite()
        {
            try
            {
                if (_sm_inTransaction)
                {
                    sql_commitTransaction();
                }
                return true;
            }
            catch (Exception ex)
            {
                DebugLogbook.write(ex);
                _sm_lastException = ex;
                return false;
            }
        }

        #endregion

        #region statements

        /// <summary>
        /// Die Befehle eines Schreibbefehls, je Zeile einer; null für An- und Abmeldung.
        /// </summary>
        internal List<SM_DataTableConvertData> sm_getWriteData(SM_WriteCommands writeCase, DataTable dataTab)
        {
            SM_DataTables table;
            if (!WRITES.TryGetValue(writeCase, out table))
            {
                return null;
            }
            List<SM_DataTableConvertData> statements = new List<SM_DataTableConvertData>();
            foreach (DataRow row in dataTab.Rows)
            {
                SM_DataTableConvertData data = sm_getRowData(table.ToString(), row, row.RowState == DataRowState.Deleted ? SQL_Tasks.Delete : SQL_Tasks.InsertUpdate);
                if (table == SM_DataTables.last_connected && row.RowState != DataRowState.Deleted)
                {
                    // one row per user at this computer: the newest one
                    data.sm_command = "DELETE FROM [last_connected] WHERE [fk_users] = @fk_users AND [maschinename] = @maschinename AND [windowsuser] = @windowsuser\n" + data.sm_command;
                }
                statements.Add(data);
            }
            return statements;
        }

        /// <summary>
        /// Der Befehl für eine Zeile: Einfügen, Löschen (über den ursprünglichen Schlüssel) oder Ändern
        /// und, wenn keine Zeile den Schlüssel hat, Einfügen. Geschrieben werden die Spalten, die die
        /// Tabelle hat; ein leeres Passwort eines Benutzers bleibt, wie es ist.
        /// </summary>
        private static SM_DataTableConvertData sm_getRowData(string table, DataRow row, SQL_Tasks task)
        {
            SM_DataTableConvertData data = new SM_DataTableConvertData();
            data.sm_logDescription = string.Format("{0} {1}", task, table);
            if (task == SQL_Tasks.Delete)
            {
                SM_PrimaryKey key = sm_getPrimaryKey(table);
                data.sm_addParameter("@" + key.value, row[key.value, DataRowVersion.Original]);
                data.sm_command = string.Format("DELETE FROM [{0}] WHERE [{1}] = @{1}", table, key.value);
                return data;
            }
            List<string> columns = new List<string>();
            List<string> assignments = new List<string>();
            DataTable schema = sm_schema.Tables[table];
            foreach (DataColumn column in row.Table.Columns)
            {
                string name = column.ColumnName;
                bool stored = schema == null || schema.Columns.Contains(name) || (name == PASSWORD_COLUMN && table == SM_DataTables.users.ToString() && !string.IsNullOrEmpty(row[column].ToString()));
                if (stored && column.ColumnMapping != MappingType.Hidden)
                {
                    columns.Add(name);
                    assignments.Add(string.Format("[{0}] = @{0}", name));
                    data.sm_addParameter("@" + name, row[column]);
                }
            }
            string insert = string.Format("INSERT INTO [{0}] ([{1}]) VALUES (@{2})", table, string.Join("], [", columns), string.Join(", @", columns));
            data.sm_command = task == SQL_Tasks.Insert ? insert : string.Format("UPDATE [{0}] SET {1} WHERE [{2}] = @{2}\nIF @@ROWCOUNT = 0\n{3}", table, string.Join(", ", assignments), sm_getPrimaryKey(table).value, insert);
            return data;
        }

        /// <summary>
        /// Der Schlüssel der Tabelle im Elementschema.
        /// </summary>
        private static SM_PrimaryKey sm_getPrimaryKey(string table)
        {
            DataColumn key = sm_schema.Tables[table].PrimaryKey[0];
            return new SM_PrimaryKey(key.DataType, key.ColumnName);
        }

        /// <summary>
        /// SELECT einer Tabelle: die Zeilen, bei denen eine der Spalten einen der Werte trägt; ohne
        /// Spalten alle Zeilen, mit Spalten, aber ohne Werte keine.
        /// </summary>
        private static SM_DataTableConvertData sm_getSelectData(SM_DataTables table, string[] columns, List<string> values)
        {
            if (columns.Length == 0)
            {
                return sm_statement(SM_LogActions.Select, string.Format("SELECT * FROM [{0}]", table));
            }
            List<string> names = new List<string>();
            for (int i = 0; i < values.Count; i++)
            {
                names.Add("@p" + i);
            }
            List<string> conditions = new List<string>();
            foreach (string column in columns)
            {
                conditions.Add(string.Format("[{0}] IN ({1})", column, string.Join(", ", names)));
            }
            return sm_statement(SM_LogActions.Select, string.Format("SELECT * FROM [{0}] WHERE {1}", table, values.Count == 0 ? "1 = 0" : string.Join(" OR ", conditions)), values.ToArray());
        }

        /// <summary>
        /// Fälle und Histories: je History eine Zeile mit den Spalten der History, des Falles
        /// (cases_base, cases) und, mit Benutzer, seinen Rollen im Fall (cases_base_user_roles). Die
        /// Spalten heißen Tabelle + Trenner + Spalte; cases + Trenner + guid ist der Fall der History.
        /// </summary>
        private static SM_DataTableConvertData sm_getCasesAndHistoriesData(string separator, string userGuid)
        {
            List<SM_DataTables> tables = new List<SM_DataTables> { SM_DataTables.cases_base, SM_DataTables.cases, SM_DataTables.history };
            if (userGuid != null)
            {
                tables.Add(SM_DataTables.cases_base_user_roles);
            }
            List<string> columns = new List<string> { string.Format("[history].[fk_cases] AS [cases{0}guid]", separator) };
            foreach (SM_DataTables table in tables)
            {
                foreach (DataColumn column in sm_schema.Tables[table.ToString()].Columns)
                {
                    if (table != SM_DataTables.cases || column.ColumnName != "guid")
                    {
                        columns.Add(string.Format("[{0}].[{1}] AS [{0}{2}{1}]", table, column.ColumnName, separator));
                    }
                }
            }
            StringBuilder command = new StringBuilder("SELECT ").Append(string.Join(", ", columns));
            command.Append(" FROM [history] LEFT JOIN [cases_base] ON [cases_base].[pk_cases_base] = [history].[fk_cases] LEFT JOIN [cases] ON [cases].[fk_cases_base] = [history].[fk_cases]");
            if (userGuid != null)
            {
                command.Append(" JOIN [cases_base_user_roles] ON [cases_base_user_roles].[fk_cases_base] = [history].[fk_cases] AND [cases_base_user_roles].[fk_users] = @p0");
            }
            // grouped by case, the older histories before the newer ones (as SM_CaseData reads them)
            command.Append(" ORDER BY [history].[fk_cases], [history].[ts_history]");
            return sm_statement(SM_LogActions.Select, command.ToString(), userGuid);
        }

        /// <summary>
        /// Ein Befehl mit den Werten als Parameter @p0, @p1, ...
        /// </summary>
        private static SM_DataTableConvertData sm_statement(SM_LogActions action, string command, params object[] values)
        {
            SM_DataTableConvertData data = new SM_DataTableConvertData();
            data.sm_logDescription = action.ToString();
            data.sm_command = command;
            for (int i = 0; values != null && i < values.Length; i++)
            {
                data.sm_addParameter("@p" + i, values[i] ?? DBNull.Value);
            }
            return data;
        }

        #endregion

        #region execute

        /// <summary>
        /// Liest die Zeilen eines Befehls.
        /// </summary>
        private DataTable sm_select(SM_DataTableConvertData data, SM_DataTables table)
        {
            DataTable result = sm_run(data, () => _sm_sql.select(data.sm_completeCommand, data.sm_getParameter()));
            result.TableName = table.ToString();
            return result;
        }

        /// <summary>
        /// Liest den ersten Wert eines Befehls; null ohne Wert.
        /// </summary>
        private object sm_value(SM_DataTableConvertData data)
        {
            object result = sm_run(data, () => _sm_sql.selectOneValue(data.sm_completeCommand, data.sm_getParameter()));
            return result == DBNull.Value ? null : result;
        }

        /// <summary>
        /// Führt einen Befehl aus.
        /// </summary>
        private int sm_execute(SM_DataTableConvertData data)
        {
            return sm_run(data, () => _sm_sql.execute(data.sm_completeCommand, data.sm_getParameter()));
        }

        /// <summary>
        /// Führt einen Befehl aus und schreibt ihn ins Logbuch; ein Fehler des Servers kommt als
        /// SM_SqlException mit dem Befehl.
        /// </summary>
        private static T sm_run<T>(SM_DataTableConvertData data, Func<T> run)
        {
            DebugLogbook.write(LogbookActions.MethodContent, LogbookStates.Information, "{0}: {1}", data.sm_logDescription, data.sm_completeCommand);
            try
            {
                return run();
            }
            catch (SqlException ex)
            {
                throw new SM_SqlException(ex.Message, data.sm_completeCommand, data.sm_sqlParameter.Count, ex);
            }
        }

        #endregion
    }
}
