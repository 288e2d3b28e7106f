/*
 * Builds a complete case in a DataSet loaded with the program's schema. It writes the case with
 * SM_CaseWriterController through an SM_XMLConnector whose flat file is a temporary path, then
 * reads it back with SM_CaseReaderController into an empty clone of the schema. Writer and reader
 * share the connector and the same case, history and user GUIDs. The tests check that the
 * connector is closed after every run and that the person flagged saving_ignore is dropped with
 * its values. They also check that a re-saved case keeps its contents and that a case without its
 * history row throws on both sides and leaves no file.
 */
using System;
using System.Data;
using System.IO;
using SocialMap.Connector.Xml;
using SocialMap.Core.Data;
using SocialMap.Core.Data.Load;
using SocialMap.Core.Interfaces.Connector;
using SocialMap.SocialMapPerspective2.Controllers;
using Xunit;

namespace SocialMap.Tests.Perspective
{
    /// <summary>
    /// The case writer and reader through the XML station's connector, into a case file
    /// </summary>
    public class CaseWriteReadTests : IDisposable
    {
        /// <summary>
        /// Fixed GUIDs let rows refer to one another and let the writer, the reader and the asserts
        /// all name the same case, history and user.
        /// </summary>
        const string CASE = "c0000000-0000-0000-0000-000000000001";
        const string HISTORY = "a0000000-0000-0000-0000-000000000001";
        const string USER = "b0000000-0000-0000-0000-000000000001";
        const string ASPECT = "d0000000-0000-0000-0000-000000000001";
        const string VERSION = "e0000000-0000-0000-0000-000000000001";
        const string MOTHER = "10000000-0000-0000-0000-000000000001";
        const string CHILD = "10000000-0000-0000-0000-000000000002";
        /// <summary>
        /// The person written with saving_ignore true; a line to it is also built so the tests can
        /// see what survives of that line.
        /// </summary>
        const string IGNORED = "10000000-0000-0000-0000-000000000003";
        const string LINE = "20000000-0000-0000-0000-000000000001";
        const string LINE_TO_IGNORED = "20000000-0000-0000-0000-000000000002";
        const string GROUP = "30000000-0000-0000-0000-000000000001";
        /// <summary>
        /// Used as the property key of every anamnesis value below, for persons and lines alike.
        /// </summary>
        const string NAME = "2a155d76-87e5-44aa-b11d-85aa9c147b32";

        /// <summary>
        /// Each test instance writes its own file. File.Delete does not throw when the file is
        /// missing, so Dispose also works for the test that never writes one.
        /// </summary>
        readonly string _file = Path.Combine(Path.GetTempPath(), "socialmap-perspective-" + Guid.NewGuid() + ".xml");
        readonly SM_XMLConnector _connector = new SM_XMLConnector();

        public CaseWriteReadTests()
        {
            // The flat file path is kept in the connector's data object, so that object has to be
            // assigned before the path is set.
            _connector.sm_data = new SM_Data();
            _connector.sm_data.sm_connectorData.sm_flatFile = _file;
        }

        public void Dispose()
        {
            File.Delete(_file);
        }

        /// <summary>
        /// Fills a fresh, named DataSet with the program's tables through SM_LoadSchema. Case
        /// builds on it, and Read clones it.
        /// </summary>
        static DataSet Schema()
        {
            DataSet data = new DataSet("SocialMap");
            SM_LoadSchema loader = new SM_LoadSchema();
            loader.sm_elementData = data;
            loader.sm_fullLoading = true;
            loader.sm_load();
            return data;
        }

        /// <summary>
        /// Takes alternating column names and values; for example ("guid", X, "value", "Anna") sets
        /// two columns. An odd count makes the last name read past the end of the array and throw.
        /// Columns that are not named keep their defaults.
        /// </summary>
        static void Add(DataSet data, SM_DataTables table, params object[] columnsAndValues)
        {
            DataRow row = data.Tables[table.ToString()].NewRow();
            for (int i = 0; i < columnsAndValues.Length; i += 2)
            {
                row[(string)columnsAndValues[i]] = columnsAndValues[i + 1];
            }
            data.Tables[table.ToString()].Rows.Add(row);
        }

        /// <summary>
        /// All persons hang on the one history and sit at (10, 20); only the saving_ignore flag
        /// differs between them.
        /// </summary>
        static void AddObject(DataSet data, string guid, bool ignore)
        {
            Add(data, SM_DataTables.objects_case, "guid", guid, "fk_history", HISTORY, "fk_objects", "deda166b-9e38-437b-8850-80dbe13c703f",
                "fk_container", "00000000-0000-0000-0000-000000000000", "position_x", 10, "position_y", 20, "visible", true, "saving_ignore", ignore);
        }

        /// <summary>
        /// Every line also gets one anamnesis value, "seit 2001", so the read-back can show which
        /// lines kept their values.
        /// </summary>
        static void AddLine(DataSet data, string guid, string start, string end)
        {
            Add(data, SM_DataTables.lines_case, "guid", guid, "fk_startobjectscase", start, "fk_endobjectscase", end, "viewstyle", (short)1,
                "visible", true, "fk_history", HISTORY, "saving_ignore", false);
            Add(data, SM_DataTables.lines_anamnesis, "guid", Guid.NewGuid().ToString(), "fk_linescase", guid, "fk_propertywindow", NAME, "value", "seit 2001");
        }

        /// <summary>
        /// A case with a mother and a child on a line, a third person the user hid from saving and a
        /// line to it, a group of the two and their values
        /// </summary>
        static DataSet Case()
        {
            // The case rows below point at VERSION, USER, ASPECT and HISTORY, the same GUIDs that
            // Write hands to the writer.
            DataSet data = Schema();
            // the program's version rows, as the start-up loads leave them in the data
            Add(data, SM_DataTables.socialmap, "guid", VERSION, "version", "2.3.4.30", "dbversion", SM_Data.SM_DBVersion.ToString());
            Add(data, SM_DataTables.cases_base, "pk_cases_base", CASE, "case_name", "Familie M.", "record_key", "4711", "fk_aspects", ASPECT, "is_closed", false);
            Add(data, SM_DataTables.cases, "fk_cases_base", CASE, "fk_socialmap", VERSION, "somapuser", USER, "ts_cases", new DateTime(2020, 1, 2));
            Add(data, SM_DataTables.cases_base_user_roles, "guid", Guid.NewGuid().ToString(), "fk_cases_base", CASE, "fk_users", USER,
                "fk_caseroles", "8c7d2d2a-ebf5-46c5-951d-3c65399d6b08");
            // This history row must carry HISTORY. The last test changes its guid to make the
            // writer find no history for the case.
            Add(data, SM_DataTables.history, "guid", HISTORY, "fk_cases", CASE, "somapuser", USER, "ts_history", new DateTime(2020, 1, 2), "visiblehistory", true);
            AddObject(data, MOTHER, false);
            AddObject(data, CHILD, false);
            AddObject(data, IGNORED, true);
            Add(data, SM_DataTables.objects_anamnesis, "guid", Guid.NewGuid().ToString(), "fk_objectscase", MOTHER, "fk_propertywindow", NAME, "value", "Anna");
            // The value of the ignored person, which must not come back after reading.
            Add(data, SM_DataTables.objects_anamnesis, "guid", Guid.NewGuid().ToString(), "fk_objectscase", IGNORED, "fk_propertywindow", NAME, "value", "Otto");
            Add(data, SM_DataTables.trackbars_objectscase, "guid", Guid.NewGuid().ToString(), "fk_objectscase", CHILD, "fk_trackbarmapping", "t1", "value", 40f);
            AddLine(data, LINE, MOTHER, CHILD);
            // A line from a saved person to the ignored one.
            AddLine(data, LINE_TO_IGNORED, MOTHER, IGNORED);
            Add(data, SM_DataTables.linescase_realationtypes_mapping, "guid", Guid.NewGuid().ToString(), "fk_linescase", LINE, "fk_relationstypes", "r1",
                "relationdescription", "Mutter");
            // One group holding both saved persons, so two mapping rows are expected after
            // reading.
            Add(data, SM_DataTables.objectsgroups_case, "guid", GROUP, "fk_history", HISTORY, "fk_objectsgroups", "og1", "grouporder", (short)1);
            Add(data, SM_DataTables.objectscase_objectsgroupscase_mapping, "guid", Guid.NewGuid().ToString(), "fk_objectscase", MOTHER, "fk_objectsgroupscase", GROUP);
            Add(data, SM_DataTables.objectscase_objectsgroupscase_mapping, "guid", Guid.NewGuid().ToString(), "fk_objectscase", CHILD, "fk_objectsgroupscase", GROUP);
            return data;
        }

        /// <summary>
        /// Hands the writer every GUID of the case together with the connector and the data, and
        /// returns what sm_exec reports. Disposing the controller ends the run.
        /// </summary>
        bool Write(DataSet data)
        {
            using (SM_CaseWriterController writer = new SM_CaseWriterController())
            {
                writer.sm_caseGuid = CASE;
                writer.sm_historyGuid = HISTORY;
                writer.sm_userGuid = USER;
                writer.sm_aspectGuid = ASPECT;
                writer.sm_socialMapGuid = VERSION;
                writer.sm_connector = _connector;
                writer.sm_caseData = data;
                return writer.sm_exec();
            }
        }

        /// <summary>
        /// Clone copies only the tables, without rows. Switching off EnforceConstraints lets the
        /// reader add rows without constraint checks. The reader is given no aspect or version
        /// GUID.
        /// </summary>
        DataSet Read(out bool result)
        {
            DataSet read = Schema().Clone();
            read.EnforceConstraints = false;
            using (SM_CaseReaderController reader = new SM_CaseReaderController())
            {
                reader.sm_caseGuid = CASE;
                reader.sm_historyGuid = HISTORY;
                reader.sm_userGuid = USER;
                reader.sm_connector = _connector;
                reader.sm_caseData = read;
                result = reader.sm_exec();
            }
            return read;
        }

        /// <summary>
        /// An empty filter selects every row. Sorting ordinally keeps the asserts free of the order
        /// in which rows were read; for example MOTHER ("…0001") sorts before CHILD ("…0002").
        /// </summary>
        static string[] Values(DataSet data, SM_DataTables table, string column, string filter)
        {
            string[] values = Array.ConvertAll(data.Tables[table.ToString()].Select(filter), row => row[column].ToString());
            Array.Sort(values, StringComparer.Ordinal);
            return values;
        }

        [Fact]
        public void ACaseWrittenAndReadBackKeepsItsPersonsLinesGroupsAndValues()
        {
            Assert.True(Write(Case()));
            // The writer leaves the connector closed after its run, and the reader is checked the
            // same way below.
            Assert.False(_connector.sm_isOpen);

            bool result;
            DataSet read = Read(out result);

            Assert.True(result);
            Assert.False(_connector.sm_isOpen);
            Assert.Equal("Familie M.", read.Tables["cases_base"].Rows[0]["case_name"]);
            Assert.Equal(USER, read.Tables["cases"].Rows[0]["somapuser"]);
            Assert.Single(read.Tables["cases_base_user_roles"].Rows);
            Assert.Single(read.Tables["history"].Rows);
            // the persons without the one hidden from saving, with their values and slider
            Assert.Equal(new[] { MOTHER, CHILD }, Values(read, SM_DataTables.objects_case, "guid", ""));
            Assert.Equal(new[] { "Anna" }, Values(read, SM_DataTables.objects_anamnesis, "value", ""));
            // The slider value written as 40f comes back and turns into the string "40".
            Assert.Equal(new[] { "40" }, Values(read, SM_DataTables.trackbars_objectscase, "value", "fk_objectscase = '" + CHILD + "'"));
            // both lines touch a saved person, but only the line between two saved persons keeps
            // its value and its relation type
            Assert.Equal(new[] { LINE, LINE_TO_IGNORED }, Values(read, SM_DataTables.lines_case, "guid", ""));
            Assert.Equal(new[] { "seit 2001" }, Values(read, SM_DataTables.lines_anamnesis, "value", "fk_linescase = '" + LINE + "'"));
            // The line to the ignored person is kept, but its value is not.
            Assert.Empty(read.Tables["lines_anamnesis"].Select("fk_linescase = '" + LINE_TO_IGNORED + "'"));
            Assert.Equal(new[] { "Mutter" }, Values(read, SM_DataTables.linescase_realationtypes_mapping, "relationdescription", ""));
            Assert.Single(read.Tables["objectsgroups_case"].Rows);
            Assert.Equal(2, read.Tables["objectscase_objectsgroupscase_mapping"].Select("fk_objectsgroupscase = '" + GROUP + "'").Length);
        }

        [Fact]
        public void AnOpenedCaseIsSavedAgainWithItsPersonsAndLines()
        {
            Assert.True(Write(Case()));
            bool result;
            DataSet opened = Read(out result);
            Assert.True(result);
            // the program's data set holds the socialmap version rows from the start-up load
            opened.Tables["socialmap"].Merge(Case().Tables["socialmap"]);

            // the file does not store saving_ignore: what was opened is saved again
            Assert.True(Write(opened));
            DataSet read = Read(out result);

            Assert.True(result);
            // The ignored person's absence in the first file carries over, and the second save
            // brings back the same persons.
            Assert.Equal(new[] { MOTHER, CHILD }, Values(read, SM_DataTables.objects_case, "guid", ""));
            Assert.Equal(new[] { "Anna" }, Values(read, SM_DataTables.objects_anamnesis, "value", ""));
            Assert.Equal(new[] { LINE, LINE_TO_IGNORED }, Values(read, SM_DataTables.lines_case, "guid", ""));
            Assert.Equal(2, read.Tables["objectscase_objectsgroupscase_mapping"].Rows.Count);
        }

        [Fact]
        public void ACaseWithoutItsHistoryIsNeitherWrittenNorReadAndTheConnectorIsClosed()
        {
            DataSet data = Case();
            // After this change no history row carries HISTORY, the GUID that the writer and the
            // reader are given.
            data.Tables["history"].Rows[0]["guid"] = "a0000000-0000-0000-0000-000000000009";

            // the writer finds no history row of the case and stops before the objects
            Assert.Throws<NotSupportedException>(() => Write(data));
            Assert.False(_connector.sm_isOpen);
            // No file exists, because the writer stops before anything is written.
            Assert.False(File.Exists(_file));

            bool result = true;
            // Reading with no file written throws NoNullAllowedException, and the connector is
            // still closed afterwards.
            Assert.Throws<NoNullAllowedException>(() => Read(out result));
            Assert.False(_connector.sm_isOpen);
        }
    }
}
