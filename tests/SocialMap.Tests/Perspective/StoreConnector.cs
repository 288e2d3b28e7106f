using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using CALDARIX.Helpers;
using SocialMap.Core.Controls.Window;
using SocialMap.Core.Data;
using SocialMap.Core.Interfaces.Connector;
using Xunit;

namespace SocialMap.Tests.Perspective
{
    /// <summary>
    /// A connector for the tests: it serves fixed tables for the start-up reads, keeps what the
    /// case writer writes and gives it back to the case reader (filtered as the reader asks). It has
    /// no parameterless constructor, so PluginLoader does not hand it out.
    /// </summary>
    sealed class StoreConnector : IDataConnector
    {
        static readonly Dictionary<SM_WriteCommands, SM_DataTables> WRITES = new Dictionary<SM_WriteCommands, SM_DataTables>
        {
            { SM_WriteCommands.WriteCasesBase, SM_DataTables.cases_base }, { SM_WriteCommands.WriteCase, SM_DataTables.cases },
            { SM_WriteCommands.WriteAccessControl, SM_DataTables.cases_base_user_roles }, { SM_WriteCommands.InsertSocialMap, SM_DataTables.socialmap },
            { SM_WriteCommands.InsertAspect, SM_DataTables.aspects }, { SM_WriteCommands.InsertHistory, SM_DataTables.history },
            { SM_WriteCommands.InsertObjectsGroupCase, SM_DataTables.objectsgroups_case }, { SM_WriteCommands.InsertGenerationCase, SM_DataTables.generations_case },
            { SM_WriteCommands.InsertDocuments, SM_DataTables.documents }, { SM_WriteCommands.InsertCaseHypothesis, SM_DataTables.case_hypothesis },
            { SM_WriteCommands.InsertObjectsCase, SM_DataTables.objects_case }, { SM_WriteCommands.InsertObjectsAnamnesis, SM_DataTables.objects_anamnesis },
            { SM_WriteCommands.InsertSymptoms, SM_DataTables.symptoms }, { SM_WriteCommands.InsertObjectsGroupsMapping, SM_DataTables.objectscase_objectsgroupscase_mapping },
            { SM_WriteCommands.InsertTrackbarObjectsCase, SM_DataTables.trackbars_objectscase }, { SM_WriteCommands.InsertIndicatorCase, SM_DataTables.indicator_case },
            { SM_WriteCommands.InsertLinesCase, SM_DataTables.lines_case }, { SM_WriteCommands.InsertLinesAnamnesis, SM_DataTables.lines_anamnesis },
            { SM_WriteCommands.InsertRelationtypeMappings, SM_DataTables.linescase_realationtypes_mapping }, { SM_WriteCommands.InsertTrackbarLinesCase, SM_DataTables.trackbars_linescase },
            { SM_WriteCommands.WriteDiseases, SM_DataTables.diseases },
        };

        // the case reads: table and the columns of which one must hold a value of the parameter
        static readonly Dictionary<SM_ReadCommands, KeyValuePair<SM_DataTables, string[]>> READS = new Dictionary<SM_ReadCommands, KeyValuePair<SM_DataTables, string[]>>
        {
            { SM_ReadCommands.OpenCasesBase, Read(SM_DataTables.cases_base, "pk_cases_base") }, { SM_ReadCommands.OpenCase, Read(SM_DataTables.cases, "fk_cases_base") },
            { SM_ReadCommands.OpenCaseUserRoles, Read(SM_DataTables.cases_base_user_roles, "fk_cases_base") }, { SM_ReadCommands.OpenHistory, Read(SM_DataTables.history, "guid") },
            { SM_ReadCommands.OpenCaseHypothesis, Read(SM_DataTables.case_hypothesis, "fk_history") }, { SM_ReadCommands.OpenObjectsGroupsCase, Read(SM_DataTables.objectsgroups_case, "fk_history") },
            { SM_ReadCommands.OpenObjectsCase, Read(SM_DataTables.objects_case, "fk_history") }, { SM_ReadCommands.OpenDocuments, Read(SM_DataTables.documents, "fk_history") },
            { SM_ReadCommands.OpenGenerationsCase, Read(SM_DataTables.generations_case, "fk_history") }, { SM_ReadCommands.OpenObjects_Anamnesis, Read(SM_DataTables.objects_anamnesis, "fk_objectscase") },
            { SM_ReadCommands.OpenSymptoms, Read(SM_DataTables.symptoms, "fk_objectscase") }, { SM_ReadCommands.OpenObjectsGroupsMapping, Read(SM_DataTables.objectscase_objectsgroupscase_mapping, "fk_objectscase") },
            { SM_ReadCommands.OpenTrackbarsObjectsCase, Read(SM_DataTables.trackbars_objectscase, "fk_objectscase") }, { SM_ReadCommands.OpenLinesCase, Read(SM_DataTables.lines_case, "fk_startobjectscase", "fk_endobjectscase") },
            { SM_ReadCommands.OpenLines_Anamnesis, Read(SM_DataTables.lines_anamnesis, "fk_linescase") }, { SM_ReadCommands.OpenLinescaseRelationTypesMapping, Read(SM_DataTables.linescase_realationtypes_mapping, "fk_linescase") },
            { SM_ReadCommands.OpenTrackbarsLinesCase, Read(SM_DataTables.trackbars_linescase, "fk_linescase") }, { SM_ReadCommands.OpenIndicatorCase, Read(SM_DataTables.indicator_case, "fk_objectscase", "fk_linescase") },
            { SM_ReadCommands.OpenCaseDefinedDiseases, Read(SM_DataTables.diseases) },
        };

        static KeyValuePair<SM_DataTables, string[]> Read(SM_DataTables table, params string[] columns)
        {
            return new KeyValuePair<SM_DataTables, string[]>(table, columns);
        }

        readonly Dictionary<SM_ReadCommands, DataTable> _definitions;
        bool _open;

        /// <summary>
        /// What was written, one table per SM_DataTables name
        /// </summary>
        public readonly DataSet store = new DataSet("store");

        public readonly List<string> calls = new List<string>();

        public StoreConnector(Dictionary<SM_ReadCommands, DataTable> definitions)
        {
            _definitions = definitions ?? new Dictionary<SM_ReadCommands, DataTable>();
        }

        public DataTable sm_read(SM_ReadCommands readcase, object parameter)
        {
            Assert.True(_open, "read on a closed connector: " + readcase);
            calls.Add("read " + readcase);
            DataTable table;
            if (_definitions.TryGetValue(readcase, out table))
            {
                return table.Copy();
            }
            KeyValuePair<SM_DataTables, string[]> read;
            if (!READS.TryGetValue(readcase, out read) || !store.Tables.Contains(read.Key.ToString()))
            {
                return null;
            }
            List<string> values = new List<string>();
            if (parameter is StringCollection)
            {
                foreach (string value in (StringCollection)parameter) { values.Add(value); }
            }
            else if (parameter is string[])
            {
                values.Add(((string[])parameter)[0]);
            }
            else if (parameter != null)
            {
                values.Add(parameter.ToString());
            }
            DataTable source = store.Tables[read.Key.ToString()];
            DataTable result = source.Clone();
            foreach (DataRow row in source.Rows)
            {
                if (read.Value.Length == 0 || Array.Exists(read.Value, column => values.Contains(row[column].ToString())))
                {
                    result.ImportRow(row);
                }
            }
            return result;
        }

        public bool sm_write(SM_WriteCommands writeCase, DataTable dataTab)
        {
            Assert.True(_open, "write on a closed connector: " + writeCase);
            calls.Add("write " + writeCase + " " + dataTab.Rows.Count);
            SM_DataTables target;
            if (!WRITES.TryGetValue(writeCase, out target))
            {
                return true;
            }
            string name = target.ToString();
            if (!store.Tables.Contains(name))
            {
                DataTable table = dataTab.Clone();
                table.TableName = name;
                store.Tables.Add(table);
            }
            foreach (DataRow row in dataTab.Rows)
            {
                store.Tables[name].ImportRow(row);
            }
            return true;
        }

        public void sm_open() { _open = true; }
        public void sm_close() { _open = false; }
        public bool sm_isOpen { get { return _open; } }
        public bool sm_startRead() { calls.Add("startread"); return true; }
        public bool sm_endRead() { calls.Add("endread"); return true; }
        public void sm_startWrite() { calls.Add("startwrite"); }
        public bool sm_endWrite() { calls.Add("endwrite"); return true; }
        public ConnectionFileArgument sm_connectionArguments { get; set; }
        public Exception sm_lastException { get { return null; } }
        public string sm_reportDirectory { get { return null; } }
        public Version sm_dataSourceVersion { get { return SM_Data.SM_DBVersion; } }
        public SM_ConnectorConfig sm_configControl { get { return null; } }
        public SM_DataConnectorType sm_connectorType { get { return SM_DataConnectorType.Database; } }
        public DateTime sm_connectionStamp { get { return DateTime.Now; } }
        public object sm_connectionID { get { return null; } }
        public SM_DataConnectorStates sm_connectorState { get; set; }
        public bool sm_reNewConnection() { return true; }
        public object sm_readValue(SM_ReadValueCommands readcase, object parameter) { return null; }
        public Version minimumCoreVersion { get { return new Version(2, 0); } }
        public string name { get { return "storeconnector"; } }
        public SM_Window sm_window { get; set; }
        public SM_Data sm_data { get; set; }
        public void Dispose() { }

        /// <summary>
        /// A table with columns "name" or "name:Type" (a System type) and rows
        /// </summary>
        public static DataTable Table(string name, string[] columns, params object[][] rows)
        {
            DataTable table = new DataTable(name);
            foreach (string column in columns)
            {
                string[] parts = column.Split(':');
                table.Columns.Add(parts[0], parts.Length > 1 ? Type.GetType("System." + parts[1]) : typeof(string));
            }
            foreach (object[] row in rows)
            {
                table.Rows.Add(row);
            }
            return table;
        }
    }
}
