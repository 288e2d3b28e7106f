/*
 * Serves the connector's read and write commands from XML files instead of a database. Master
 * tables are loaded once per process from the assembly resources and kept in a locked static
 * DataSet. User changes and login history live in a per-user settings file, and a case lives in
 * one flat file named by the data object. Reads go through static command-to-table maps first,
 * then a switch for users, logins and joined case views, and they hand out copies or filtered
 * clones rather than the cached tables. Case writes run as sm_startWrite, any number of sm_write
 * calls, then sm_endWrite: rows are buffered in memory and the file is replaced or merged in one
 * step, while settings writes go to disk at once. A case file is read once per path, upgraded in
 * memory by version-ordered updater plugins, and cached until close or the next finished write.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.IO;
using CALDARIX.Functions;
using CALDARIX.Helpers;
using SocialMap.Core.Controls.Window;
using SocialMap.Core.Data;
using SocialMap.Core.Functions;
using SocialMap.Core.Interfaces.Connector;
using SocialMap.Core.Interfaces.Connector.XMLConnector.Interfaces;

namespace SocialMap.Connector.Xml
{
    /// <summary>
    /// Der Datei-Connector (Station "SM_XMLConnector", SM_Variablen.BaseConnectionArgs): arbeitet ohne
    /// Datenbank. Die Stammdaten, Benutzer, Gruppen und Rechte kommen aus den Ressourcen (je Tabelle ein
    /// DataTable-XML mit Schema), Benutzereinstellungen und letzte Anmeldungen stehen in einer Datei im
    /// Einstellungsordner des Benutzers, ein Fall steht in einer Datei (sm_connectorData.sm_flatFile).
    /// Ältere Falldateien werden beim Lesen von den IXMLFileUpdater-Plugins auf den Stand gebracht.
    /// </summary>
    public class SM_XMLConnector : IDataConnector, IDataConnectorFile
    {
        #region constants

        /// <summary>
        /// Die Endung der Falldateien (ohne Punkt), die auch der Standard-Öffner
        /// (SM_SocialMapDefaultOpener) der Perspektive öffnet.
        /// </summary>
        private const string FILE_EXTENSION = "socialmap";

        /// <summary>
        /// Die Datei der Benutzereinstellungen und letzten Anmeldungen im Einstellungsordner.
        /// </summary>
        private const string LOCAL_FILE = "SM_XMLConnector.xml";

        /// <summary>
        /// Die Spalte mit dem MD5-Hash des Passworts in der Tabelle users der Ressourcen.
        /// </summary>
        private const string PASSWORD_COLUMN = "password";

        /// <summary>
        /// Die Benutzergruppe der Administratoren.
        /// </summary>
        private const string ADMINISTRATORS_GROUP = "73b8b84a-1a09-43ee-931b-9682d245267b";

        /// <summary>
        /// Lesebefehle der Stammdaten: Tabelle der Ressourcen.
        /// </summary>
        private static readonly Dictionary<SM_ReadCommands, SM_DataTables> MASTER_READS = new Dictionary<SM_ReadCommands, SM_DataTables>
        {
            { SM_ReadCommands.LoadSocialMap, SM_DataTables.socialmap },
            { SM_ReadCommands.LoadAspect, SM_DataTables.aspects },
            { SM_ReadCommands.LoadObjects, SM_DataTables.objects },
            { SM_ReadCommands.LoadShapes, SM_DataTables.shapes },
            { SM_ReadCommands.LoadGenerations, SM_DataTables.generations },
            { SM_ReadCommands.LoadObjectsGroups, SM_DataTables.objectsgroups },
            { SM_ReadCommands.LoadTrackbars, SM_DataTables.trackbars },
            { SM_ReadCommands.LoadTrackbarGroups, SM_DataTables.trackbar_groups },
            { SM_ReadCommands.LoadTrackBarColors, SM_DataTables.trackbar_colors },
            { SM_ReadCommands.LoadTrackbarsTrackbarGroupsMapping, SM_DataTables.trackbars_trackbargroups_mapping },
            { SM_ReadCommands.LoadTrackbarGroupsElementsMapping, SM_DataTables.trackbargroups_elements_mapping },
            { SM_ReadCommands.LoadIndicatorGroups, SM_DataTables.indicator_groups },
            { SM_ReadCommands.LoadIndicators, SM_DataTables.indicators },
            { SM_ReadCommands.LoadIndicatorsIndicatorGroupsMapping, SM_DataTables.indicators_indicatorgroups_mapping },
            { SM_ReadCommands.LoadIndicatorGroupsElementsMapping, SM_DataTables.indicatorgroups_elements_mapping },
            { SM_ReadCommands.LoadPrintForms, SM_DataTables.print_forms },
            { SM_ReadCommands.LoadPrintFormGroups, SM_DataTables.print_form_groups },
            { SM_ReadCommands.LoadPrintFormGroupsMapping, SM_DataTables.print_form_groups_mapping },
            { SM_ReadCommands.LoadRelationTypes, SM_DataTables.relation_types },
            { SM_ReadCommands.LoadHistoryPhases, SM_DataTables.historyphases },
            { SM_ReadCommands.LoadPropertyWindowGroups, SM_DataTables.property_window_groups },
            { SM_ReadCommands.LoadPropertyWindow, SM_DataTables.property_window },
            { SM_ReadCommands.LoadPropertyWindowMapping, SM_DataTables.property_window_mapping },
            { SM_ReadCommands.LoadRights, SM_DataTables.rights },
            { SM_ReadCommands.LoadUserGroups, SM_DataTables.user_groups },
            { SM_ReadCommands.LoadUserGroupRightsMapping, SM_DataTables.user_groups_rights_mapping },
            { SM_ReadCommands.LoadCaseRoles, SM_DataTables.case_roles },
            { SM_ReadCommands.LoadCaseRolesRightsMapping, SM_DataTables.case_roles_rights_mapping },
            { SM_ReadCommands.LoadCaseRoleCreators, SM_DataTables.cases_base_roles_creators },
            { SM_ReadCommands.LoadUserDefinedDiseases, SM_DataTables.diseases },
        };

        /// <summary>
        /// Lesebefehle eines Falles: Tabelle der Falldatei und die Spalten, von denen eine einen Wert
        /// des Parameters tragen muss (keine Spalte: alle Zeilen).
        /// </summary>
        private static readonly Dictionary<SM_ReadCommands, KeyValuePair<SM_DataTables, string[]>> CASE_READS = new Dictionary<SM_ReadCommands, KeyValuePair<SM_DataTables, string[]>>
        {
            { SM_ReadCommands.OpenCasesBase, sm_caseRead(SM_DataTables.cases_base, "pk_cases_base") },
            { SM_ReadCommands.OpenCase, sm_caseRead(SM_DataTables.cases, "fk_cases_base") },
            { SM_ReadCommands.OpenCaseUserRoles, sm_caseRead(SM_DataTables.cases_base_user_roles, "fk_cases_base") },
            { SM_ReadCommands.OpenHistory, sm_caseRead(SM_DataTables.history, "guid") },
            { SM_ReadCommands.OpenCaseHypothesis, sm_caseRead(SM_DataTables.case_hypothesis, "fk_history") },
            { SM_ReadCommands.OpenObjectsGroupsCase, sm_caseRead(SM_DataTables.objectsgroups_case, "fk_history") },
            { SM_ReadCommands.OpenObjectsCase, sm_caseRead(SM_DataTables.objects_case, "fk_history") },
            { SM_ReadCommands.OpenDocuments, sm_caseRead(SM_DataTables.documents, "fk_history") },
            { SM_ReadCommands.OpenGenerationsCase, sm_caseRead(SM_DataTables.generations_case, "fk_history") },
            { SM_ReadCommands.OpenObjects_Anamnesis, sm_caseRead(SM_DataTables.objects_anamnesis, "fk_objectscase") },
            { SM_ReadCommands.OpenSymptoms, sm_caseRead(SM_DataTables.symptoms, "fk_objectscase") },
            { SM_ReadCommands.OpenObjectsGroupsMapping, sm_caseRead(SM_DataTables.objectscase_objectsgroupscase_mapping, "fk_objectscase") },
            { SM_ReadCommands.OpenTrackbarsObjectsCase, sm_caseRead(SM_DataTables.trackbars_objectscase, "fk_objectscase") },
            { SM_ReadCommands.OpenLinesCase, sm_caseRead(SM_DataTables.lines_case, "fk_startobjectscase", "fk_endobjectscase") },
            { SM_ReadCommands.OpenLines_Anamnesis, sm_caseRead(SM_DataTables.lines_anamnesis, "fk_linescase") },
            { SM_ReadCommands.OpenLinescaseRelationTypesMapping, sm_caseRead(SM_DataTables.linescase_realationtypes_mapping, "fk_linescase") },
            { SM_ReadCommands.OpenTrackbarsLinesCase, sm_caseRead(SM_DataTables.trackbars_linescase, "fk_linescase") },
            { SM_ReadCommands.OpenIndicatorCase, sm_caseRead(SM_DataTables.indicator_case, "fk_objectscase", "fk_linescase") },
            { SM_ReadCommands.OpenCaseDefinedDiseases, sm_caseRead(SM_DataTables.diseases) },
        };

        /// <summary>
        /// Schreibbefehle eines Falles: Tabelle der Falldatei.
        /// </summary>
        private static readonly Dictionary<SM_WriteCommands, SM_DataTables> CASE_WRITES = new Dictionary<SM_WriteCommands, SM_DataTables>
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
        };

        /// <summary>
        /// Schreibbefehle der Benutzer und Anmeldungen: Tabelle der Einstellungsdatei.
        /// </summary>
        private static readonly Dictionary<SM_WriteCommands, SM_DataTables> LOCAL_WRITES = new Dictionary<SM_WriteCommands, SM_DataTables>
        {
            { SM_WriteCommands.WriteUserConfig, SM_DataTables.user_config },
            { SM_WriteCommands.InsertConnected, SM_DataTables.last_connected },
            { SM_WriteCommands.WriteUser, SM_DataTables.users },
            { SM_WriteCommands.WriteUserGroupMapping, SM_DataTables.user_groups_mapping },
        };

        /// <summary>
        /// Pairs a case table with the columns whose values select its rows. Called with no
        /// columns, the params array is empty, which sm_select treats as taking every row, as for
        /// the diseases entry.
        /// </summary>
        private static KeyValuePair<SM_DataTables, string[]> sm_caseRead(SM_DataTables table, params string[] columns)
        {
            return new KeyValuePair<SM_DataTables, string[]>(table, columns);
        }

        #endregion

        #region static

        /// <summary>
        /// Guards the lazy load of the static master data, so concurrent first accesses from
        /// several connector instances read the resources only once.
        /// </summary>
        private static readonly object _sm_masterLock = new object();
        /// <summary>
        /// Shared by all instances for the life of the process; sm_close and Dispose leave it
        /// loaded.
        /// </summary>
        private static DataSet _sm_masterData;

        /// <summary>
        /// Die Stammdaten der Ressourcen, beim ersten Zugriff gelesen.
        /// </summary>
        private static DataSet sm_masterData
        {
            get
            {
                // The whole check-and-load runs inside the lock. If reading a resource throws, the
                // field stays null and the next access tries the load again.
                lock (_sm_masterLock)
                {
                    if (_sm_masterData == null)
                    {
                        DataSet master = new DataSet("SocialMap");
                        // Each entry of the invariant-culture resource set becomes one table,
                        // named by its resource key rather than by any name inside the XML. Every
                        // value must be a string holding a DataTable with inline schema, otherwise
                        // the cast or ReadXml throws.
                        foreach (System.Collections.DictionaryEntry entry in Properties.Resources.ResourceManager.GetResourceSet(System.Globalization.CultureInfo.InvariantCulture, true, true))
                        {
                            DataTable table = new DataTable();
                            table.ReadXml(new StringReader((string)entry.Value));
                            table.TableName = (string)entry.Key;
                            master.Tables.Add(table);
                        }
                        // Published only after every table has been added, so a failure midway
                        // never leaves a half-filled set in the cache.
                        _sm_masterData = master;
                    }
                    return _sm_masterData;
                }
            }
        }

        /// <summary>
        /// Das Schema der Elementdaten (SocialMap.Core), aus dem leere Tabellen gebildet werden.
        /// </summary>
        private static DataTable sm_schemaTable(SM_DataTables table)
        {
            DataSet schema = new DataSet();
            // The schema text is parsed again on each call. The requested table must exist in it,
            // or Tables returns null and the Clone call throws NullReferenceException.
            schema.ReadXmlSchema(new StringReader(SocialMap.Core.Properties.Resources.DatenSchemaSocialMap));
            // Clone copies columns and constraints but no rows, giving an empty table shaped for
            // the settings file.
            return schema.Tables[table.ToString()].Clone();
        }

        #endregion

        #region fields

        private bool _sm_isOpen;
        private DateTime _sm_connectionStamp;
        private Exception _sm_lastException;
        private DataSet _sm_caseData;
        private string _sm_caseFile;
        private DataSet _sm_writeData;
        private DataSet _sm_localData;
        private SM_ConnectorConfig _sm_configControl;

        #endregion

        #region ctor

        /// <summary>
        /// Konstruktor; der PluginLoader erzeugt den Connector.
        /// </summary>
        public SM_XMLConnector()
        {
            // A new connector starts Empty and closed; sm_open must run before sm_startRead
            // reports success.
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
            get { return "xmlconnector"; }
        }

        /// <summary>
        /// Das Hauptfenster.
        /// </summary>
        public SM_Window sm_window { get; set; }

        /// <summary>
        /// Das Datenobjekt des angemeldeten Benutzers; es nennt die Falldatei (sm_connectorData.sm_flatFile).
        /// </summary>
        public SM_Data sm_data { get; set; }

        /// <summary>
        /// Der Name des Connectors, wie ihn die Station nennt.
        /// </summary>
        public override string ToString()
        {
            // Without a language instance the plain plugin name is shown. Otherwise the
            // connector's language file is loaded on every call before the text is looked up.
            if (Language.Instance() == null)
            {
                return name;
            }
            Language.Instance().sm_loadFile("SocialMap.Core.Interfaces.Connector.XMLConnector.lang.xml");
            return Language.GetText("connector.xmlconnector.name");
        }

        #endregion

        #region IDataConnectorFile

        /// <summary>
        /// Der Dateifilter der Falldateien.
        /// </summary>
        public string sm_flatFileExtensionFilter
        {
            // Uses the extension in both the description and the pattern, e.g. "SocialMap
            // (*.socialmap)|*.socialmap".
            get { return string.Format("SocialMap (*.{0})|*.{0}", FILE_EXTENSION); }
        }

        /// <summary>
        /// Die Endung der Falldateien.
        /// </summary>
        public string sm_flatFileExtension
        {
            get { return FILE_EXTENSION; }
        }

        #endregion

        #region IDataConnector properties

        /// <summary>
        /// Die Station; der XML-Connector braucht keine ihrer Angaben.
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
        /// Dateien haben kein Berichtsverzeichnis.
        /// </summary>
        public string sm_reportDirectory
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Die Version der Stammdaten: die höchste dbversion der Tabelle socialmap.
        /// </summary>
        public Version sm_dataSourceVersion
        {
            get
            {
                Version result = new Version(0, 0);
                // Throws NullReferenceException if the resources hold no socialmap table;
                // sm_readValue catches it and returns null.
                foreach (DataRow row in sm_masterData.Tables[SM_DataTables.socialmap.ToString()].Rows)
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
        /// Die Konfigurationsseite: der XML-Connector hat keine Einstellungen, die Seite bleibt leer.
        /// </summary>
        public SM_ConnectorConfig sm_configControl
        {
            get
            {
                // Created lazily on first use and released in Dispose.
                if (_sm_configControl == null)
                {
                    _sm_configControl = new SM_ConnectorConfig();
                }
                return _sm_configControl;
            }
        }

        /// <summary>
        /// Ein Datei-Connector.
        /// </summary>
        public SM_DataConnectorType sm_connectorType
        {
            get { return SM_DataConnectorType.File; }
        }

        /// <summary>
        /// Ob der Connector geöffnet ist.
        /// </summary>
        public bool sm_isOpen
        {
            get { return _sm_isOpen; }
        }

        /// <summary>
        /// Der Zeitpunkt des Öffnens.
        /// </summary>
        public DateTime sm_connectionStamp
        {
            get { return _sm_connectionStamp; }
        }

        /// <summary>
        /// Die Falldatei, mit der gearbeitet wird.
        /// </summary>
        public object sm_connectionID
        {
            // The case file path serves as the connection identity; it is empty while no data
            // object is set.
            get { return sm_flatFile; }
        }

        /// <summary>
        /// Der Zustand (Schließen, Speichern).
        /// </summary>
        public SM_DataConnectorStates sm_connectorState { get; set; }

        /// <summary>
        /// Die Falldatei des Datenobjekts, leer ohne Datenobjekt.
        /// </summary>
        private string sm_flatFile
        {
            // Reads the path from the data object on every access, so pointing sm_data at another
            // file switches the case that sm_getCaseData loads next.
            get { return sm_data == null ? string.Empty : sm_data.sm_connectorData.sm_flatFile; }
        }

        #endregion

        #region open and close

        /// <summary>
        /// Öffnet den Connector: die Stammdaten der Ressourcen müssen lesbar sein.
        /// </summary>
        public void sm_open()
        {
            try
            {
                // This is the only place the last exception is cleared, so sm_endRead reports
                // success again only after a reopen.
                _sm_lastException = null;
                // Touching sm_masterData forces the resource load. A load failure and an empty
                // resource set both end in the catch below, with the connector left closed.
                if (sm_masterData.Tables.Count == 0)
                {
                    throw new InvalidDataException("the XML connector has no master data");
                }
                _sm_connectionStamp = DateTime.Now;
                _sm_isOpen = true;
            }
            catch (Exception ex)
            {
                // The failure is recorded rather than thrown; callers see it through sm_isOpen and
                // sm_lastException.
                DebugLogbook.write(ex);
                _sm_lastException = ex;
                _sm_isOpen = false;
            }
        }

        /// <summary>
        /// Schließt den Connector; die gelesene Falldatei wird beim nächsten Lesen neu gelesen,
        /// nicht abgeschlossenes Schreiben wird verworfen.
        /// </summary>
        public void sm_close()
        {
            // Dropping the cached case data forces a fresh read and update of the file on the next
            // access. Buffered write rows are discarded unwritten. The static master data and this
            // instance's settings data are kept.
            _sm_isOpen = false;
            _sm_caseData = null;
            _sm_writeData = null;
        }

        /// <summary>
        /// Öffnet den Connector neu.
        /// </summary>
        public bool sm_reNewConnection()
        {
            // Closes first, so the cached case and the write buffer are gone before reopening. The
            // result is whatever state sm_open left.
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
            // The config page is disposed and the field cleared, so a later access to
            // sm_configControl builds a new one.
            if (_sm_configControl != null)
            {
                _sm_configControl.Dispose();
                _sm_configControl = null;
            }
        }

        #endregion

        #region read

        /// <summary>
        /// Beginnt das Lesen.
        /// </summary>
        public bool sm_startRead()
        {
            // Reading needs no preparation beyond an open connector.
            return sm_isOpen;
        }

        /// <summary>
        /// Beendet das Lesen.
        /// </summary>
        public bool sm_endRead()
        {
            // Reports whether any failure was recorded since the last sm_open, not only during
            // this read pass.
            return _sm_lastException == null;
        }

        /// <summary>
        /// Liest eine Tabelle: Stammdaten aus den Ressourcen, Benutzer und Einstellungen, Teile des
        /// Falles aus der Falldatei.
        /// </summary>
        /// <returns>null, wenn es zu dem Befehl nichts gibt oder ein Fehler auftrat (sm_lastException)</returns>
        public DataTable sm_read(SM_ReadCommands readcase, object parameter)
        {
            try
            {
                SM_DataTables table;
                KeyValuePair<SM_DataTables, string[]> caseRead;
                // Master commands are checked first. They ignore the parameter and return a full
                // copy, so a caller's changes never reach the shared cache.
                if (MASTER_READS.TryGetValue(readcase, out table))
                {
                    return sm_masterData.Tables[table.ToString()].Copy();
                }
                // Parsed only after the master check, because only case, user and join reads use
                // it.
                List<string> values = sm_parameterValues(parameter);
                // Case reads filter the cached case file. A StringCollection passes all its
                // values; any other parameter passes only its first, so a string[] of several keys
                // filters by its first key alone. With columns but no values nothing matches, and
                // null means no case file or no such table.
                if (CASE_READS.TryGetValue(readcase, out caseRead))
                {
                    // of several texts (case, history, user) the first one is the key
                    return sm_select(sm_getCaseData(), caseRead.Key, caseRead.Value, parameter is StringCollection ? values : values.GetRange(0, Math.Min(1, values.Count)));
                }

                // The first value is the user key for LoadUsers and GetJoinOfCaseAndHistory; for a
                // null or empty parameter it is null.
                string userGuid = values.Count > 0 ? values[0] : null;
                switch (readcase)
                {
                    case SM_ReadCommands.LoadUsers:
                        // Without a user key every merged user is returned; with one, the rows
                        // whose guid equals any of the values. The password column is dropped from
                        // this filtered clone only, so the merged source is unchanged.
                        return sm_withoutPassword(sm_select(sm_getUsers(), userGuid == null ? new string[0] : new string[] { "guid" }, values));
                    case SM_ReadCommands.LoadUserGroupMapping:
                        return sm_getUserGroupMapping();
                    case SM_ReadCommands.LoadUserGroupMappingForUser:
                        // Returns the mapping rows whose fk_users matches any of the parameter
                        // values.
                        return sm_select(sm_getUserGroupMapping(), new string[] { "fk_users" }, values);
                    case SM_ReadCommands.LoadUserSettingsForUser:
                        // Expects a string array of user and optional application. Any other
                        // parameter type makes the cast throw, and the catch turns that into null.
                        return sm_getUserSettings((string[])parameter);
                    case SM_ReadCommands.LoadCaseUsersRolesDefault:
                        // Copied from the master user-role table and renamed to the defaults table
                        // name, so the stored case roles and these defaults carry different names.
                        DataTable defaults = sm_masterData.Tables[SM_DataTables.cases_base_user_roles.ToString()].Copy();
                        defaults.TableName = SM_DataTables.cases_base_user_roles_default.ToString();
                        return defaults;
                    case SM_ReadCommands.UserLogin:
                        // Expects a string array holding the user name and the password hash.
                        return sm_login((string[])parameter);
                    case SM_ReadCommands.GetLastConnectedUserNames:
                        return sm_getLastConnectedUserNames((string[])parameter);
                    case SM_ReadCommands.BV_AlleCasesVonUser:
                    case SM_ReadCommands.LadeActualCases:
                        // Both commands list every history of the case file with no user filter,
                        // using the library's separator between table and column names.
                        return sm_getCasesAndHistories(DataTableFunctions.tableColumnCombinerOnJoin, null);
                    case SM_ReadCommands.GetJoinOfCaseAndHistory:
                        // Uses "_" as the separator, so columns read like history_guid or
                        // cases_guid, and keeps only histories where the user holds a role.
                        return sm_getCasesAndHistories("_", userGuid);
                    default:
                        // Unknown commands give null without recording an exception, so sm_endRead
                        // still reports success.
                        return null;
                }
            }
            catch (Exception ex)
            {
                // Logs the command name with the exception; the connector stays open.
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
                // A missing value becomes null, so commands that need a key compare against null
                // instead of failing on an index.
                string first = values.Count > 0 ? values[0] : null;
                string second = values.Count > 1 ? values[1] : null;
                switch (readcase)
                {
                    case SM_ReadValueCommands.ExistsDatabase:
                        // the "database" of the XML connector are its resources
                        return sm_masterData.Tables.Count > 0 ? 1 : 0;
                    case SM_ReadValueCommands.LoadDBVersion:
                        return sm_dataSourceVersion.ToString();
                    case SM_ReadValueCommands.IsUserAdmin:
                        // Counts the mapping rows that pair the user with the administrator group,
                        // so a non-zero result means admin. The user key is quote-escaped for the
                        // Select filter; the group constant is inserted as is.
                        return sm_getUserGroupMapping().Select(string.Format("fk_users = '{0}' AND fk_usergroups = '{1}'", sm_escape(first), ADMINISTRATORS_GROUP)).Length;
                    case SM_ReadValueCommands.CountCaseWithThisGUID:
                        // Counts in the cached case file only, so every count is 0 without a case
                        // file. A column missing from the table throws into the catch, giving
                        // null.
                        return sm_count(SM_DataTables.cases_base, "pk_cases_base", first, null, null);
                    case SM_ReadValueCommands.HistoryCountGuid:
                        return sm_count(SM_DataTables.history, "guid", first, null, null);
                    case SM_ReadValueCommands.TS_History:
                        return sm_count(SM_DataTables.history, "fk_cases", first, null, null);
                    case SM_ReadValueCommands.CountCasesWithThisName:
                        // The second value excludes one case from the count. E.g. name "A" on
                        // cases X and Y, with second = X, counts 1, so a case being renamed is not
                        // counted against itself.
                        return sm_count(SM_DataTables.cases_base, "case_name", first, "pk_cases_base", second);
                    case SM_ReadValueCommands.CountCaseWithThisRecordKey:
                        return sm_count(SM_DataTables.cases_base, "record_key", first, "pk_cases_base", second);
                    case SM_ReadValueCommands.LastHistoryGuid:
                        return sm_getLastHistoryGuid(first);
                    default:
                        // The remaining commands ask for a table's change time. The table name
                        // comes from the shared helper, and an empty name gives null.
                        string table = SM_ConnectorFunctions.getTableForCommand(readcase);
                        if (string.IsNullOrEmpty(table))
                        {
                            return null;
                        }
                        // the master data changes with the program, users and mappings with the settings file
                        string file = LOCAL_WRITES.ContainsValue((SM_DataTables)Enum.Parse(typeof(SM_DataTables), table)) && File.Exists(sm_localFile) ? sm_localFile : typeof(SM_XMLConnector).Assembly.Location;
                        // The result is a boxed DateTime: the last write time of the chosen file.
                        return File.GetLastWriteTime(file);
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
            // StringCollection is tested first. A string[] also passes the object[] test through
            // array covariance, so each element goes through ToString and null elements stay null.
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
                // Any other non-null object becomes a single value; null gives an empty list.
                values.Add(parameter.ToString());
            }
            return values;
        }

        /// <summary>
        /// Die Zeilen einer Tabelle, bei denen eine der Spalten einen der Werte trägt; ohne Spalten alle
        /// Zeilen.
        /// </summary>
        private static DataTable sm_select(DataSet data, SM_DataTables table, string[] columns, List<string> values)
        {
            // A missing set or table yields null, which the read methods pass on as nothing to
            // read.
            if (data == null || !data.Tables.Contains(table.ToString()))
            {
                return null;
            }
            return sm_select(data.Tables[table.ToString()], columns, values);
        }

        private static DataTable sm_select(DataTable source, string[] columns, List<string> values)
        {
            // Clone keeps columns and constraints without rows, so the result has the source
            // schema even when nothing matches.
            DataTable result = source.Clone();
            foreach (DataRow row in source.Rows)
            {
                // An empty column list matches every row. Otherwise a row matches if any listed
                // column equals any value, an OR over both columns and values.
                bool match = columns.Length == 0;
                foreach (string column in columns)
                {
                    // Columns the source lacks are skipped rather than read, so such a column
                    // never matches and never throws.
                    if (source.Columns.Contains(column) && values.Exists(value => StringFunctions.isEqual(value, row[column].ToString())))
                    {
                        match = true;
                    }
                }
                if (match)
                {
                    // ImportRow copies the values and the row state and leaves the source table
                    // untouched.
                    result.ImportRow(row);
                }
            }
            return result;
        }

        /// <summary>
        /// Zählt die Zeilen der Falldatei mit dem Wert, ohne die Zeile des ausgenommenen Schlüssels.
        /// </summary>
        private int sm_count(SM_DataTables table, string column, string value, string exceptColumn, string exceptValue)
        {
            DataSet caseData = sm_getCaseData();
            if (caseData == null || !caseData.Tables.Contains(table.ToString()))
            {
                return 0;
            }
            int count = 0;
            foreach (DataRow row in caseData.Tables[table.ToString()].Rows)
            {
                // A null exceptValue turns the exclusion off; exceptColumn is read only when
                // exceptValue is set.
                if (StringFunctions.isEqual(row[column].ToString(), value) && (exceptValue == null || !StringFunctions.isEqual(row[exceptColumn].ToString(), exceptValue)))
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Die jüngste History des Falles in der Falldatei.
        /// </summary>
        private string sm_getLastHistoryGuid(string caseGuid)
        {
            // Selects the histories of one case by fk_cases.
            DataTable history = sm_select(sm_getCaseData(), SM_DataTables.history, new string[] { "fk_cases" }, new List<string> { caseGuid });
            if (history == null || history.Rows.Count == 0)
            {
                return null;
            }
            // An empty filter with the sort "ts_history DESC" puts the newest history first; its
            // guid is returned.
            DataRow[] rows = history.Select(string.Empty, "ts_history DESC");
            return rows[0]["guid"].ToString();
        }

        /// <summary>
        /// Fälle und Histories der Falldatei: je History eine Zeile mit den Spalten der History, des
        /// Falles (cases_base, cases) und, mit Benutzer, seinen Rollen im Fall (cases_base_user_roles).
        /// Die Spalten heißen Tabelle + Trenner + Spalte.
        /// </summary>
        private DataTable sm_getCasesAndHistories(string separator, string userGuid)
        {
            // The join needs the history table; without a case file or without history it returns
            // null.
            DataSet caseData = sm_getCaseData();
            if (caseData == null || !caseData.Tables.Contains(SM_DataTables.history.ToString()))
            {
                return null;
            }
            // The result's column order follows this list: case base, case, history and, with a
            // user, the roles.
            List<SM_DataTables> tables = new List<SM_DataTables> { SM_DataTables.cases_base, SM_DataTables.cases, SM_DataTables.history };
            if (userGuid != null)
            {
                tables.Add(SM_DataTables.cases_base_user_roles);
            }
            DataTable result = new DataTable(SM_DataTables.history.ToString());
            foreach (SM_DataTables table in tables)
            {
                if (caseData.Tables.Contains(table.ToString()))
                {
                    foreach (DataColumn column in caseData.Tables[table.ToString()].Columns)
                    {
                        // Each column name is the enum name, the separator and the source column,
                        // and keeps the source type. E.g. with "_", the history column guid
                        // becomes history_guid.
                        result.Columns.Add(table + separator + column.ColumnName, column.DataType);
                    }
                }
            }
            // the case column that GetJoinOfCaseAndHistory names "cases_guid" is the case of the history
            if (!result.Columns.Contains(SM_DataTables.cases + separator + "guid"))
            {
                // Added as a string column when the cases table has no guid column, so the
                // assignment below always finds it.
                result.Columns.Add(SM_DataTables.cases + separator + "guid", typeof(string));
            }

            // One pass per history row. Its fk_cases links it to cases_base by pk_cases_base and
            // to cases by fk_cases_base.
            foreach (DataRow history in caseData.Tables[SM_DataTables.history.ToString()].Rows)
            {
                string caseGuid = history["fk_cases"].ToString();
                List<DataRow> roles = new List<DataRow>();
                // With a user, only histories of cases where that user holds a role survive. Each
                // role gives its own row, so two roles give two rows for the same history.
                if (userGuid != null && caseData.Tables.Contains(SM_DataTables.cases_base_user_roles.ToString()))
                {
                    // Finds the role rows for this case and user, with both keys escaped for the
                    // filter.
                    roles.AddRange(caseData.Tables[SM_DataTables.cases_base_user_roles.ToString()].Select(string.Format("fk_cases_base = '{0}' AND fk_users = '{1}'", sm_escape(caseGuid), sm_escape(userGuid))));
                    if (roles.Count == 0)
                    {
                        continue;
                    }
                }
                if (roles.Count == 0)
                {
                    // A single null placeholder makes the loop below run once without a user;
                    // sm_copyPrefixed ignores the null role.
                    roles.Add(null);
                }
                foreach (DataRow role in roles)
                {
                    DataRow row = result.NewRow();
                    sm_copyPrefixed(row, history, SM_DataTables.history + separator);
                    // The case base and case rows are looked up per history; a missing one leaves
                    // its columns DBNull.
                    sm_copyPrefixed(row, sm_findRow(caseData, SM_DataTables.cases_base, "pk_cases_base", caseGuid), SM_DataTables.cases_base + separator);
                    sm_copyPrefixed(row, sm_findRow(caseData, SM_DataTables.cases, "fk_cases_base", caseGuid), SM_DataTables.cases + separator);
                    sm_copyPrefixed(row, role, SM_DataTables.cases_base_user_roles + separator);
                    // Set last, so it overrides any cases guid copied above with the history's
                    // fk_cases.
                    row[SM_DataTables.cases + separator + "guid"] = caseGuid;
                    result.Rows.Add(row);
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the first row whose column equals the escaped value, or null when the table or
        /// the row is missing. The column name is used as given.
        /// </summary>
        private static DataRow sm_findRow(DataSet data, SM_DataTables table, string column, string value)
        {
            if (!data.Tables.Contains(table.ToString()))
            {
                return null;
            }
            DataRow[] rows = data.Tables[table.ToString()].Select(string.Format("{0} = '{1}'", column, sm_escape(value)));
            return rows.Length > 0 ? rows[0] : null;
        }

        /// <summary>
        /// The target must have a column named prefix plus each source column, which the result
        /// built above provides. A null source leaves those cells DBNull.
        /// </summary>
        private static void sm_copyPrefixed(DataRow target, DataRow source, string prefix)
        {
            if (source == null)
            {
                return;
            }
            foreach (DataColumn column in source.Table.Columns)
            {
                target[prefix + column.ColumnName] = source[column];
            }
        }

        private static string sm_escape(string value)
        {
            // Doubles single quotes so a value can sit inside a quoted DataTable.Select literal,
            // e.g. it's becomes it''s; null becomes an empty string.
            return (value ?? string.Empty).Replace("'", "''");
        }

        #endregion

        #region users and settings

        /// <summary>
        /// Die Datei der Benutzereinstellungen und letzten Anmeldungen.
        /// </summary>
        private static string sm_localFile
        {
            // The settings directory is resolved on every access.
            get { return Path.Combine(SM_Enviroment.getUserSettingsDirectory(), LOCAL_FILE); }
        }

        /// <summary>
        /// Die Tabellen der Einstellungsdatei (user_config, last_connected, geänderte users und
        /// user_groups_mapping), beim ersten Zugriff gelesen.
        /// </summary>
        private DataSet sm_localData
        {
            get
            {
                // Loaded once per connector instance and without locking. A missing file gives a
                // set with only the two tables added below.
                if (_sm_localData == null)
                {
                    DataSet local = new DataSet("SocialMap");
                    if (File.Exists(sm_localFile))
                    {
                        // ReadSchema restores the tables and column types that sm_writeLocal wrote
                        // with WriteSchema.
                        local.ReadXml(sm_localFile, XmlReadMode.ReadSchema);
                    }
                    // The two tables that settings and login-history lookups index directly are
                    // created empty when absent. users and user_groups_mapping appear only after
                    // their first write.
                    if (!local.Tables.Contains(SM_DataTables.user_config.ToString()))
                    {
                        local.Tables.Add(sm_schemaTable(SM_DataTables.user_config));
                    }
                    if (!local.Tables.Contains(SM_DataTables.last_connected.ToString()))
                    {
                        local.Tables.Add(sm_schemaTable(SM_DataTables.last_connected));
                    }
                    _sm_localData = local;
                }
                return _sm_localData;
            }
        }

        /// <summary>
        /// Die Benutzer der Ressourcen mit den geänderten der Einstellungsdatei.
        /// </summary>
        private DataTable sm_getUsers()
        {
            // Copies the master users and lays every settings-file row over them by guid: a
            // changed user replaces the shared columns and a new user is appended.
            DataTable users = sm_masterData.Tables[SM_DataTables.users.ToString()].Copy();
            if (sm_localData.Tables.Contains(SM_DataTables.users.ToString()))
            {
                foreach (DataRow row in sm_localData.Tables[SM_DataTables.users.ToString()].Rows)
                {
                    sm_upsert(users, row);
                }
            }
            return users;
        }

        /// <summary>
        /// Die Gruppenzuordnungen der Ressourcen mit den geänderten der Einstellungsdatei.
        /// </summary>
        private DataTable sm_getUserGroupMapping()
        {
            // Applies the same overlay to the group mappings, keyed by guid.
            DataTable mapping = sm_masterData.Tables[SM_DataTables.user_groups_mapping.ToString()].Copy();
            if (sm_localData.Tables.Contains(SM_DataTables.user_groups_mapping.ToString()))
            {
                foreach (DataRow row in sm_localData.Tables[SM_DataTables.user_groups_mapping.ToString()].Rows)
                {
                    sm_upsert(mapping, row);
                }
            }
            return mapping;
        }

        private static DataTable sm_withoutPassword(DataTable users)
        {
            // Login reads the hash from sm_getUsers directly, so removing the column here affects
            // only the rows handed to callers.
            if (users != null && users.Columns.Contains(PASSWORD_COLUMN))
            {
                users.Columns.Remove(PASSWORD_COLUMN);
            }
            return users;
        }

        /// <summary>
        /// Die Einstellungen eines Benutzers in einer Anwendung (Parameter: Benutzer, Anwendung).
        /// </summary>
        private DataTable sm_getUserSettings(string[] parameter)
        {
            // Indexed directly because sm_localData always creates user_config.
            DataTable settings = sm_localData.Tables[SM_DataTables.user_config.ToString()];
            DataTable result = settings.Clone();
            foreach (DataRow row in settings.Rows)
            {
                // The user is matched with StringFunctions.isEqual and the application with exact
                // ordinal ==. With only one parameter, every application of the user is returned.
                if (StringFunctions.isEqual(row["fk_users"].ToString(), parameter[0]) && (parameter.Length < 2 || row["application"].ToString() == parameter[1]))
                {
                    result.ImportRow(row);
                }
            }
            return result;
        }

        /// <summary>
        /// Die Anmeldung (Parameter: Benutzername, MD5-Hash des Passworts): je Gruppe des Benutzers
        /// eine Zeile mit guid, disabled und usergoupguid; keine Zeile bei falschem Namen oder
        /// Passwort.
        /// </summary>
        private DataTable sm_login(string[] parameter)
        {
            // Builds a new table with three columns filled below.
            DataTable result = new DataTable(SM_DataTables.users.ToString());
            result.Columns.Add("guid", typeof(string));
            result.Columns.Add("disabled", typeof(bool));
            result.Columns.Add("usergoupguid", typeof(string));

            DataTable mapping = sm_getUserGroupMapping();
            foreach (DataRow user in sm_getUsers().Rows)
            {
                // Both the name and the hash are compared ignoring case, so an upper-case hex hash
                // matches a lower-case one.
                if (string.Equals(user["username"].ToString(), parameter[0], StringComparison.OrdinalIgnoreCase)
                    && string.Equals(user[PASSWORD_COLUMN].ToString(), parameter[1], StringComparison.OrdinalIgnoreCase))
                {
                    // A DBNull disabled flag counts as enabled. The flag is only reported here;
                    // the caller decides what it means.
                    bool disabled = !user.IsNull("disabled") && (bool)user["disabled"];
                    // Adds one row per group mapping of the user. A user with correct credentials
                    // but no group gets no row, the same result as a failed login.
                    foreach (DataRow group in mapping.Select(string.Format("fk_users = '{0}'", sm_escape(user["guid"].ToString()))))
                    {
                        result.Rows.Add(user["guid"], disabled, group["fk_usergroups"]);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Die Benutzernamen der letzten Anmeldungen an diesem Rechner (Parameter: Rechnername,
        /// Windows-Benutzer), die jüngste zuerst.
        /// </summary>
        private DataTable sm_getLastConnectedUserNames(string[] parameter)
        {
            DataTable result = new DataTable(SM_DataTables.last_connected.ToString());
            result.Columns.Add("username", typeof(string));
            DataTable users = sm_getUsers();
            DataTable connected = sm_localData.Tables[SM_DataTables.last_connected.ToString()];
            // Walks backwards because sm_writeLocal removes a user's earlier entries and appends
            // the new one last, so the newest login comes first.
            for (int i = connected.Rows.Count - 1; i >= 0; i--)
            {
                DataRow row = connected.Rows[i];
                // The machine and the Windows user must match exactly, ordinal and case-sensitive.
                if (row["maschinename"].ToString() == parameter[0] && row["windowsuser"].ToString() == parameter[1])
                {
                    // Find searches by the primary key that Copy carries over from the master
                    // users table and throws MissingPrimaryKeyException without one. Entries for
                    // users no longer known are skipped.
                    DataRow user = users.Rows.Find(row["fk_users"]);
                    if (user != null)
                    {
                        result.Rows.Add(user["username"]);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Schreibt Zeilen in die Einstellungsdatei.
        /// </summary>
        private void sm_writeLocal(SM_DataTables table, DataTable dataTab)
        {
            DataSet local = sm_localData;
            if (!local.Tables.Contains(table.ToString()))
            {
                // A users table takes the master schema, password column included, because local
                // users are laid over master rows. Other tables take the element schema.
                DataTable added = table == SM_DataTables.users ? sm_masterData.Tables[table.ToString()].Clone() : sm_schemaTable(table);
                added.TableName = table.ToString();
                local.Tables.Add(added);
            }
            DataTable target = local.Tables[table.ToString()];
            foreach (DataRow row in dataTab.Rows)
            {
                // Deleted incoming rows skip this step; sm_upsert handles them as removals.
                if (table == SM_DataTables.last_connected && row.RowState != DataRowState.Deleted)
                {
                    // one row per user at this computer: the newest one
                    foreach (DataRow old in target.Select(string.Format("fk_users = '{0}' AND maschinename = '{1}' AND windowsuser = '{2}'", sm_escape(row["fk_users"].ToString()), sm_escape(row["maschinename"].ToString()), sm_escape(row["windowsuser"].ToString()))))
                    {
                        // Removing the older entries before the upsert keeps one entry per user,
                        // machine and Windows user, now at the end of the table.
                        target.Rows.Remove(old);
                    }
                }
                // A users row with an empty password keeps the stored hash. The row is copied so
                // the caller's table stays unchanged, and a user not yet known gets DBNull.
                if (table == SM_DataTables.users && row.RowState != DataRowState.Deleted && dataTab.Columns.Contains(PASSWORD_COLUMN) && string.IsNullOrEmpty(row[PASSWORD_COLUMN].ToString()))
                {
                    // no new password: the one the user has
                    DataRow current = sm_getUsers().Rows.Find(row["guid"]);
                    DataRow copy = dataTab.NewRow();
                    copy.ItemArray = row.ItemArray;
                    copy[PASSWORD_COLUMN] = current == null ? DBNull.Value : current[PASSWORD_COLUMN];
                    sm_upsert(target, copy);
                    continue;
                }
                sm_upsert(target, row);
            }
            // Commits the target's row states so later upserts see plain rows. The whole settings
            // set, every table, is then written with its schema.
            target.AcceptChanges();
            local.WriteXml(sm_localFile, XmlWriteMode.WriteSchema);
        }

        #endregion

        #region case file

        /// <summary>
        /// Die Falldatei des Datenobjekts, gelesen und auf den Stand dieses Programms gebracht; null ohne
        /// Falldatei. Sie bleibt bis zum Schließen gelesen.
        /// </summary>
        private DataSet sm_getCaseData()
        {
            // Returns null when there is no data object or no file, which the read and count
            // helpers turn into null tables or 0.
            string file = sm_flatFile;
            if (string.IsNullOrEmpty(file) || !File.Exists(file))
            {
                return null;
            }
            // Reloads only when nothing is cached or the data object names another file. sm_close
            // and sm_endWrite clear the cache to force a reload.
            if (_sm_caseData == null || _sm_caseFile != file)
            {
                DataSet data = new DataSet();
                // ReadSchema restores the tables and column types from the inline schema that
                // sm_endWrite writes.
                data.ReadXml(file, XmlReadMode.ReadSchema);
                // The upgraded set is what gets cached. The file itself is not rewritten until the
                // next finished write.
                _sm_caseData = sm_update(data);
                _sm_caseFile = file;
            }
            return _sm_caseData;
        }

        /// <summary>
        /// Die Version einer Falldatei: die höchste dbversion ihrer Tabelle socialmap (jede gespeicherte
        /// Datei hat sie seit 2.0.0.0); ältere Dateien mit der Spalte recordkey (1.3.0.0) sind 1.3.0.0,
        /// noch ältere 0.0.
        /// </summary>
        public static Version sm_getFileVersion(DataSet data)
        {
            // Starting at 0.0 lets rows whose dbversion does not parse drop out.
            Version result = new Version(0, 0);
            DataTable socialmap = data.Tables[SM_DataTables.socialmap.ToString()];
            if (socialmap != null && socialmap.Columns.Contains("dbversion"))
            {
                foreach (DataRow row in socialmap.Rows)
                {
                    Version version;
                    if (Version.TryParse(row["dbversion"].ToString(), out version) && version > result)
                    {
                        result = version;
                    }
                }
                if (result > new Version(0, 0))
                {
                    return result;
                }
                return new Version(2, 0, 0, 0);
            }
            // Without dbversion, a recordkey column in cases means 1.3.0.0. A file with neither
            // stays 0.0, so every updater applies to it.
            DataTable cases = data.Tables[SM_DataTables.cases.ToString()];
            if (cases != null && cases.Columns.Contains("recordkey"))
            {
                return new Version(1, 3, 0, 0);
            }
            return result;
        }

        /// <summary>
        /// Bringt eine Falldatei mit den IXMLFileUpdater-Plugins, die neuer als die Datei sind, in der
        /// Reihenfolge ihrer Versionen auf den Stand; gearbeitet wird auf einer Kopie.
        /// </summary>
        /// <returns>die aktualisierte Kopie, oder die Daten selbst, wenn keine Aktualisierung nötig ist</returns>
        public DataSet sm_update(DataSet data)
        {
            Version fileVersion = sm_getFileVersion(data);
            List<IXMLFileUpdater> updaters = new List<IXMLFileUpdater>();
            // Instantiates each updater plugin type. Only updaters whose version is strictly above
            // the file's are kept; the rest are disposed at once, so an updater of equal version
            // does not run.
            foreach (Type type in PluginLoader.instance().getPlugins(typeof(IXMLFileUpdater)))
            {
                IXMLFileUpdater updater = PluginLoader.instance().initialize(type) as IXMLFileUpdater;
                if (updater != null)
                {
                    if (updater.sm_version > fileVersion)
                    {
                        updaters.Add(updater);
                    }
                    else
                    {
                        updater.Dispose();
                    }
                }
            }
            // With nothing to do, the same set is returned without making a copy.
            if (updaters.Count == 0)
            {
                return data;
            }

            updaters.Sort((a, b) => a.sm_version.CompareTo(b.sm_version));
            // The updaters change this copy in place, so the set read from the file stays as it
            // was if one of them throws. The exception reaches the caller.
            DataSet copy = data.Copy();
            foreach (IXMLFileUpdater updater in updaters)
            {
                // using disposes each updater after its run.
                using (updater)
                {
                    DebugLogbook.write(LogbookActions.MethodContent, LogbookStates.Information, "{0}: {1} -> {2}", sm_flatFile, fileVersion, updater.sm_version);
                    // The updater receives the current data object before it changes the copy.
                    updater.sm_core = sm_data;
                    updater.sm_update(copy);
                }
            }
            return copy;
        }

        #endregion

        #region write

        /// <summary>
        /// Beginnt das Schreiben eines Falles: die Falldatei wird mit den folgenden Zeilen neu
        /// geschrieben.
        /// </summary>
        public void sm_startWrite()
        {
            // A fresh buffer discards any rows left from an unfinished write.
            _sm_writeData = new DataSet("SocialMap");
        }

        /// <summary>
        /// Schreibt Zeilen: Teile eines Falles bis sm_endWrite in den Puffer, Einstellungen und
        /// Anmeldungen gleich in die Einstellungsdatei. Anmelden und Abmelden merkt sich eine Datei
        /// nicht.
        /// </summary>
        /// <returns>false bei einem Fehler (sm_lastException)</returns>
        public bool sm_write(SM_WriteCommands writeCase, DataTable dataTab)
        {
            try
            {
                SM_DataTables table;
                // Settings commands bypass the buffer and reach the disk at once, whether or not
                // sm_endWrite follows.
                if (LOCAL_WRITES.TryGetValue(writeCase, out table))
                {
                    sm_writeLocal(table, dataTab);
                    return true;
                }
                if (!CASE_WRITES.TryGetValue(writeCase, out table))
                {
                    // Login and logout are accepted as no-ops. Any other unmapped command returns
                    // false without recording an exception.
                    return writeCase == SM_WriteCommands.WriteUserLogin || writeCase == SM_WriteCommands.WriteUserLogout;
                }

                // A write without sm_startWrite starts a buffer implicitly.
                if (_sm_writeData == null)
                {
                    sm_startWrite();
                }
                // The first write of a table fixes its buffered schema from the caller's table;
                // later writes of that table only add or merge rows.
                if (!_sm_writeData.Tables.Contains(table.ToString()))
                {
                    DataTable added = dataTab.Clone();
                    added.TableName = table.ToString();
                    // columns that are not stored (saving_ignore, live controls) stay out of the file
                    for (int i = added.Columns.Count - 1; i >= 0; i--)
                    {
                        // Hidden columns are dropped. Since sm_upsert copies only the columns the
                        // target has, their values never reach the file.
                        if (added.Columns[i].ColumnMapping == MappingType.Hidden)
                        {
                            added.Columns.RemoveAt(i);
                        }
                    }
                    _sm_writeData.Tables.Add(added);
                }
                foreach (DataRow row in dataTab.Rows)
                {
                    // Rows are merged by key, so writing the same row twice keeps one copy, and a
                    // deleted row removes its earlier buffered copy.
                    sm_upsert(_sm_writeData.Tables[table.ToString()], row);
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
        /// Beendet das Schreiben: die geschriebenen Teile des Falles werden die Falldatei. Ohne einen
        /// Verlauf (die Eigenschaften, die Zugriffsrechte des gespeicherten Falles) ersetzen die
        /// geschriebenen Tabellen nur die gleichen des Falles in der Datei.
        /// </summary>
        /// <returns>false ohne Falldatei oder bei einem Fehler (sm_lastException)</returns>
        public bool sm_endWrite()
        {
            try
            {
                // An empty or missing buffer counts as success and leaves the file alone.
                if (_sm_writeData == null || _sm_writeData.Tables.Count == 0)
                {
                    return true;
                }
                string file = sm_flatFile;
                if (string.IsNullOrEmpty(file))
                {
                    // An empty case file name is an error. A named file that does not exist yet is
                    // fine, because writing creates it.
                    throw new InvalidOperationException("no case file to write");
                }
                // A buffer with history is a full case and replaces the whole file with the
                // buffered tables only. Otherwise the buffer is merged into a copy of the current
                // case data; with no file yet, saved is null and the buffer alone is written.
                DataSet saved = _sm_writeData.Tables.Contains(SM_DataTables.history.ToString()) ? null : sm_getCaseData();
                if (saved != null)
                {
                    saved = saved.Copy();
                    foreach (DataTable table in _sm_writeData.Tables)
                    {
                        if (!saved.Tables.Contains(table.TableName))
                        {
                            saved.Tables.Add(table.Clone());
                        }
                        // Each buffered table replaces its counterpart completely: the old rows
                        // are cleared before the new ones are upserted. Tables not written stay as
                        // stored.
                        saved.Tables[table.TableName].Clear();
                        foreach (DataRow row in table.Rows)
                        {
                            sm_upsert(saved.Tables[table.TableName], row);
                        }
                    }
                    // The merged copy becomes what is written, and the cached case data stays
                    // unchanged.
                    _sm_writeData = saved;
                }
                // Commits all row states so the rows are written as plain current data.
                _sm_writeData.AcceptChanges();
                _sm_writeData.WriteXml(file, XmlWriteMode.WriteSchema);
                // Dropping the cache makes the next read load the written file and run the
                // updaters on it again.
                _sm_caseData = null;
                return true;
            }
            catch (Exception ex)
            {
                DebugLogbook.write(ex);
                _sm_lastException = ex;
                return false;
            }
            finally
            {
                // The buffer is cleared whether the write succeeded or failed, so after a failure
                // every row must be written again.
                _sm_writeData = null;
            }
        }

        /// <summary>
        /// Übernimmt eine Zeile in die Tabelle über ihren Schlüssel (cases_base: pk_cases_base, cases:
        /// fk_cases_base, sonst guid): eine gelöschte Zeile wird entfernt, eine vorhandene überschrieben,
        /// eine neue angefügt. Spalten, die die Tabelle nicht hat, bleiben weg.
        /// </summary>
        private static void sm_upsert(DataTable target, DataRow row)
        {
            // The key column depends on the target table name. Both the source row and the target
            // must have it, or the indexer throws ArgumentException.
            string key = target.TableName == SM_DataTables.cases_base.ToString() ? "pk_cases_base" : target.TableName == SM_DataTables.cases.ToString() ? "fk_cases_base" : "guid";
            // A deleted row only has its original values, so its key is read from the Original
            // version.
            DataRowVersion version = row.RowState == DataRowState.Deleted ? DataRowVersion.Original : DataRowVersion.Current;
            string keyValue = row[key, version].ToString();
            DataRow existing = null;
            // A linear search that skips rows already marked Deleted; the first key match wins.
            foreach (DataRow candidate in target.Rows)
            {
                if (candidate.RowState != DataRowState.Deleted && StringFunctions.isEqual(candidate[key].ToString(), keyValue))
                {
                    existing = candidate;
                    break;
                }
            }
            // A deleted source row removes the matching target row outright rather than marking
            // it, and does nothing when there is no match.
            if (row.RowState == DataRowState.Deleted)
            {
                if (existing != null)
                {
                    target.Rows.Remove(existing);
                }
                return;
            }
            DataRow targetRow = existing ?? target.NewRow();
            // Only the columns both tables share are copied. Target columns the source lacks keep
            // their old values on an update and their defaults on an insert.
            foreach (DataColumn column in row.Table.Columns)
            {
                if (target.Columns.Contains(column.ColumnName))
                {
                    targetRow[column.ColumnName] = row[column];
                }
            }
            // New rows are appended at the end, which gives sm_getLastConnectedUserNames its
            // newest-last order.
            if (existing == null)
            {
                target.Rows.Add(targetRow);
            }
        }

        #endregion
    }
}
