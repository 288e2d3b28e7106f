/*
 * Exercises the XML connector end to end: logging in with a right and a wrong password, writing a
 * hand-built case to a file and reading it back, and reading a file in an old schema. Login
 * repeats the logon dialog's steps, and Start adds the start-up loads that provide rights, the
 * version and the element schema. The case test writes through SM_CaseWriterController and the
 * File connector, then lists and reads the case with the same connector and
 * SM_CaseReaderController. The old-file test writes a DataSet with old tables and columns and
 * checks that each read returns current columns and ids. xUnit creates a new instance for each
 * fact, so every fact gets its own _file, which Dispose deletes.
 */
using System;
using System.Data;
using System.IO;
using CALDARIX.Helpers;
using SocialMap.Connector.Xml;
using SocialMap.Core.Data;
using SocialMap.Core.Functions;
using SocialMap.Core.Interfaces.Connector;
using SocialMap.Core.Models;
using SocialMap.SocialMapPerspective2.Controllers;
using Xunit;

namespace SocialMap.Tests.Program
{
    /// <summary>
    /// The XML station: logon, start-up data, a case saved to a file and opened again, an old file.
    /// </summary>
    public class XmlConnectorTests : IDisposable
    {
        const string ADMIN = "b59f14f9-ced1-4a1c-95ad-f4a5649132b3";
        const string OWNER_ROLE = "8C7D2D2A-EBF5-46C5-951D-3C65399D6B08";
        /// <summary>
        /// Guid.NewGuid makes the file name unique to each test instance, so facts running side by
        /// side do not share a file.
        /// </summary>
        readonly string _file = Path.Combine(Path.GetTempPath(), "socialmap-xmlconnector-" + Guid.NewGuid() + ".xml");

        /// <summary>
        /// xUnit calls Dispose after each fact. File.Delete does nothing when the file was never
        /// written, as in the logon fact.
        /// </summary>
        public void Dispose()
        {
            File.Delete(_file);
        }

        /// <summary>
        /// Logs in at the XML station as the logon dialog does: aspects from the login screen data,
        /// then SM_Data.SM_Login.
        /// </summary>
        static SM_Data Login(string user, string password, out SM_LoginResultViewModel result)
        {
            // as the main window before the logon: the language; the program's assembly, where the
            // plug-in loader finds the connector, is loaded
            Language.Instance(SM_Enviroment.getFolderLanguage(), SM_Enviroment.getLanguageString(), false);
            Assert.NotNull(typeof(SM_XMLConnector).Assembly);
            ConnectionFileArgument station = new ConnectionFileArgument();
            station.serverType = "SM_XMLConnector";
            SM_LoginCheckViewModel login = new SM_LoginCheckViewModel();
            login.sm_station = station;
            login.sm_userName = user;
            login.sm_userPassword = password;
            login.sm_aspects = SM_Data.sm_getLoginScreenData(station, null).sm_aspects;
            // On a refused logon SM_Login returns null and reports the outcome through result, so
            // the caller asserts on both.
            return SM_Data.SM_Login(login, out result);
        }

        static SM_Data Start()
        {
            SM_LoginResultViewModel result;
            SM_Data data = Login("admin", "socialmap", out result);
            // The rights, the version name and the element schema the facts read come from these
            // loads, so they run right after the logon.
            data.sm_loadData();
            return data;
        }

        [Fact]
        public void TheAdministratorLogsInWithHisPasswordAndAWrongPasswordIsRefused()
        {
            SM_LoginResultViewModel result;
            SM_Data data = Login("admin", "socialmap", out result);

            Assert.NotNull(data);
            Assert.True(result.sm_accessGranted);
            Assert.Equal(ADMIN, data.sm_userData.SM_UserGuid);
            Assert.IsType<SM_XMLConnector>(data.sm_connectorData.sm_loginConnector);
            Assert.Equal("E211EE93-A479-4420-B9DB-79A67F0B528A", data.sm_currentAspect.sm_guid);

            // Passwords are compared case-sensitively: "Socialmap" with a capital S is refused.
            // Login returns null, and result shows a plain refusal with no error flag and no
            // exception.
            Assert.Null(Login("admin", "Socialmap", out result));
            Assert.False(result.sm_accessGranted);
            Assert.False(result.sm_error);
            Assert.Null(result.sm_exception);
        }

        [Fact]
        public void ACaseWrittenToAFileIsReadBack()
        {
            SM_Data data = Start();
            // the master data came through the loaders
            Assert.True(data.sm_userData.sm_currentUser.sm_existsRight("EF33700B-02A6-402F-A2DE-486943D57571"));
            Assert.Equal("2.3.4.30", data.sm_currentSocialMapVersion.sm_name);
            // Setting sm_flatFile to the temp path makes the File connector fetched below write to
            // and read from that file.
            data.sm_connectorData.sm_flatFile = _file;

            string caseGuid = Guid.NewGuid().ToString(), historyGuid = Guid.NewGuid().ToString();
            string mother = Guid.NewGuid().ToString(), father = Guid.NewGuid().ToString(), line = Guid.NewGuid().ToString();
            // DataSet.Clone copies the schema without rows, so every case table starts empty. Only
            // the socialmap rows are merged in, so the fk_socialmap values set below point at a
            // row present in the set.
            DataSet caseData = data.sm_elementData.Clone();
            caseData.Tables["socialmap"].Merge(data.sm_elementData.Tables["socialmap"]);
            // Rows.Add with values fills the columns in schema order, so these values must stay in
            // the order of the cases_base columns.
            caseData.Tables["cases_base"].Rows.Add(caseGuid, "Familie Muster", "A-17", data.sm_currentAspect.sm_guid, ADMIN, ADMIN, false, DateTime.Now, DateTime.Now);
            // The cases row is keyed by fk_cases_base, the case's guid, which is why the read-back
            // check finds it with Rows.Find(caseGuid).
            DataRow cases = caseData.Tables["cases"].NewRow();
            cases["fk_cases_base"] = caseGuid;
            cases["somapuser"] = ADMIN;
            cases["ts_cases"] = DateTime.Now;
            cases["fk_socialmap"] = data.sm_currentVersionGuid;
            caseData.Tables["cases"].Rows.Add(cases);
            // This role row links the administrator to the case as owner, and it is the role that
            // is expected back after the read.
            DataRow role = caseData.Tables["cases_base_user_roles"].NewRow();
            role["guid"] = Guid.NewGuid().ToString();
            role["fk_cases_base"] = caseGuid;
            role["fk_caseroles"] = OWNER_ROLE;
            role["fk_users"] = ADMIN;
            caseData.Tables["cases_base_user_roles"].Rows.Add(role);
            // A single history row ties the case together: every objects_case and lines_case row
            // below carries its guid in fk_history.
            DataRow history = caseData.Tables["history"].NewRow();
            history["guid"] = historyGuid;
            history["fk_cases"] = caseGuid;
            history["ts_history"] = DateTime.Now;
            history["fk_socialmap"] = data.sm_currentVersionGuid;
            caseData.Tables["history"].Rows.Add(history);
            // Each array holds the object's row guid, its object type guid and a name. For each
            // one the loop adds an objects_case row at position (100, 200) and a name row in
            // objects_anamnesis that points to it through fk_objectscase.
            foreach (string[] o in new[] { new[] { mother, "deda166b-9e38-437b-8850-80dbe13c703f", "Anna" }, new[] { father, "1650e302-173f-4e7a-8810-7000d09b2980", "Bernd" } })
            {
                DataRow objekt = caseData.Tables["objects_case"].NewRow();
                objekt["guid"] = o[0];
                objekt["fk_history"] = historyGuid;
                objekt["fk_objects"] = o[1];
                objekt["position_x"] = 100;
                objekt["position_y"] = 200;
                objekt["visible"] = true;
                objekt["saving_ignore"] = false;
                caseData.Tables["objects_case"].Rows.Add(objekt);
                DataRow name = caseData.Tables["objects_anamnesis"].NewRow();
                name["guid"] = Guid.NewGuid().ToString();
                name["fk_objectscase"] = o[0];
                // This property window guid is the one the perspective test finds as the second
                // control of the person group.
                name["fk_propertywindow"] = "1f57cd62-630e-4748-8664-85503f18807b";
                name["value"] = o[2];
                caseData.Tables["objects_anamnesis"].Rows.Add(name);
            }
            // One line runs from the mother's object to the father's. Its relation type is stored
            // separately in the mapping table below.
            DataRow lines = caseData.Tables["lines_case"].NewRow();
            lines["guid"] = line;
            lines["fk_startobjectscase"] = mother;
            lines["fk_endobjectscase"] = father;
            lines["fk_history"] = historyGuid;
            lines["viewstyle"] = (short)1;
            lines["visible"] = true;
            lines["saving_ignore"] = false;
            caseData.Tables["lines_case"].Rows.Add(lines);
            DataRow relation = caseData.Tables["linescase_realationtypes_mapping"].NewRow();
            relation["guid"] = Guid.NewGuid().ToString();
            relation["fk_linescase"] = line;
            relation["fk_relationstypes"] = "BE876BEC-7401-48CE-B1A0-B5165DEF6AE0";
            caseData.Tables["linescase_realationtypes_mapping"].Rows.Add(relation);

            // The writer gets the case, history, user, aspect and version guids plus the filled
            // DataSet. sm_exec returns true on success, and the file must exist afterwards.
            SM_CaseWriterController writer = new SM_CaseWriterController();
            writer.sm_caseGuid = caseGuid;
            writer.sm_historyGuid = historyGuid;
            writer.sm_userGuid = ADMIN;
            writer.sm_aspectGuid = data.sm_currentAspect.sm_guid;
            writer.sm_socialMapGuid = data.sm_currentVersionGuid;
            writer.sm_connector = data.sm_connectorData.sm_getConnector(SM_DataConnectorType.File);
            writer.sm_caseData = caseData;
            Assert.True(writer.sm_exec());
            Assert.True(File.Exists(_file));

            // the open dialog's list of the file, then the case read into an empty copy of the schema
            IDataConnector connector = data.sm_connectorData.sm_getConnector(SM_DataConnectorType.File);
            connector.sm_open();
            // The list query returns columns named table.column, hence the keys "history.fk_cases"
            // and "history.guid" on its first row.
            DataTable list = connector.sm_read(SM_ReadCommands.BV_AlleCasesVonUser, ADMIN);
            connector.sm_close();
            Assert.Equal(caseGuid, list.Rows[0]["history.fk_cases"]);
            Assert.Equal(historyGuid, list.Rows[0]["history.guid"]);

            SM_CaseReaderController reader = new SM_CaseReaderController();
            reader.sm_caseGuid = caseGuid;
            reader.sm_historyGuid = historyGuid;
            reader.sm_userGuid = ADMIN;
            reader.sm_connector = connector;
            // The reader fills a fresh empty clone of the element schema, so every row found
            // afterwards came from the file.
            reader.sm_caseData = data.sm_elementData.Clone();
            Assert.True(reader.sm_exec());

            DataSet read = reader.sm_caseData;
            // Rows.Find needs primary keys: cases_base is keyed by its guid and cases by
            // fk_cases_base, so caseGuid finds the row in both tables.
            Assert.Equal("Familie Muster", read.Tables["cases_base"].Rows.Find(caseGuid)["case_name"]);
            Assert.Equal(ADMIN, read.Tables["cases"].Rows.Find(caseGuid)["somapuser"]);
            Assert.Equal(OWNER_ROLE, read.Tables["cases_base_user_roles"].Rows[0]["fk_caseroles"]);
            Assert.Equal(2, read.Tables["objects_case"].Rows.Count);
            // The expected value is the int 200 and the actual is a boxed object, so the
            // comparison only passes if position_y comes back typed as Int32.
            Assert.Equal(200, read.Tables["objects_case"].Rows.Find(father)["position_y"]);
            // Select filters objects_anamnesis by the father's object guid, which is quoted as a
            // string literal inside the filter expression.
            Assert.Equal("Bernd", read.Tables["objects_anamnesis"].Select("fk_objectscase = '" + father + "'")[0]["value"]);
            Assert.Equal(father, read.Tables["lines_case"].Rows.Find(line)["fk_endobjectscase"]);
            Assert.Equal("BE876BEC-7401-48CE-B1A0-B5165DEF6AE0", read.Tables["linescase_realationtypes_mapping"].Rows[0]["fk_relationstypes"]);
        }

        [Fact]
        public void AFileOfAnOldVersionIsBroughtUpToDateWhenItIsRead()
        {
            SM_Data data = Start();
            string caseGuid = Guid.NewGuid().ToString(), historyGuid = Guid.NewGuid().ToString(), objekt = Guid.NewGuid().ToString(), line = Guid.NewGuid().ToString();

            // a file of 1.2: no socialmap table, no record key, old column names and ids
            DataSet old = new DataSet("SocialMap");
            DataTable cases = old.Tables.Add("cases");
            // Columns without a type are strings. ts_cases, the scale factors and the trackbar
            // value get explicit types, so WriteXml records those types in the schema.
            cases.Columns.Add("guid"); cases.Columns.Add("description"); cases.Columns.Add("ts_cases", typeof(DateTime));
            cases.Rows.Add(caseGuid, "Familie Alt", new DateTime(2008, 5, 1));
            DataTable history = old.Tables.Add("history");
            history.Columns.Add("guid"); history.Columns.Add("fk_cases"); history.Columns.Add("ts_history", typeof(DateTime)); history.Columns.Add("total_scalefactor", typeof(float));
            history.Rows.Add(historyGuid, caseGuid, new DateTime(2008, 5, 1), 1f);
            DataTable objects = old.Tables.Add("objects_case");
            objects.Columns.Add("guid"); objects.Columns.Add("fk_history"); objects.Columns.Add("fk_objects"); objects.Columns.Add("fk_container"); objects.Columns.Add("scale_factor", typeof(float));
            // The object is written with a type id that the read must turn into a different one,
            // checked further below.
            objects.Rows.Add(objekt, historyGuid, "536f65e6-ff1c-4959-9496-aa09da010159", "", 1f);
            DataTable anamnesis = old.Tables.Add("objects_anamnesis");
            anamnesis.Columns.Add("guid"); anamnesis.Columns.Add("fk_objectscase"); anamnesis.Columns.Add("fk_propertywindow"); anamnesis.Columns.Add("value"); anamnesis.Columns.Add("tst_savesm", typeof(DateTime));
            // The value is an XML fragment whose root is value with an age attribute. After the
            // read it is expected to be wrapped in an agetextbox element.
            anamnesis.Rows.Add(Guid.NewGuid().ToString(), objekt, "7cbeaedf-33d9-45b2-b558-bcd272f06bd1", "<?xml version=\"1.0\" encoding=\"utf-16\"?><value age=\"4\">Kita</value>", new DateTime(2008, 5, 2));
            DataTable lines = old.Tables.Add("lines_case");
            lines.Columns.Add("guid"); lines.Columns.Add("fk_startobjectscase"); lines.Columns.Add("fk_endobjectscase"); lines.Columns.Add("scalefactor", typeof(float));
            lines.Rows.Add(line, objekt, objekt, 1f);
            DataTable linesAnamnesis = old.Tables.Add("lines_anamnesis");
            linesAnamnesis.Columns.Add("guid"); linesAnamnesis.Columns.Add("fk_linescase"); linesAnamnesis.Columns.Add("fk_propertywindow"); linesAnamnesis.Columns.Add("value"); linesAnamnesis.Columns.Add("ts_savedb", typeof(DateTime));
            // This row holds the line's relation label. After the read it no longer appears as a
            // line anamnesis row but as relation type rows of the line.
            linesAnamnesis.Rows.Add(Guid.NewGuid().ToString(), line, "04aac730-86cb-4219-a416-5336b84ec2dd", "verheiratet", new DateTime(2008, 5, 3));
            DataTable trackbars = old.Tables.Add("trackbars_objectscase");
            trackbars.Columns.Add("guid"); trackbars.Columns.Add("fk_objectscase"); trackbars.Columns.Add("fk_trackbarproperties"); trackbars.Columns.Add("value", typeof(int));
            trackbars.Rows.Add(Guid.NewGuid().ToString(), objekt, "caed2248-4e7c-45f0-abf3-bf9bdfa7b1d7", 70);
            // WriteSchema stores the inline schema with the data, so the column types set above
            // survive in the file.
            old.WriteXml(_file, XmlWriteMode.WriteSchema);
            // The hand-built set carries no version information, so sm_getFileVersion reports 0.0
            // and the conversions checked below are all due.
            Assert.Equal(new Version(0, 0), SM_XMLConnector.sm_getFileVersion(old));

            data.sm_connectorData.sm_flatFile = _file;
            IDataConnector connector = data.sm_connectorData.sm_getConnector(SM_DataConnectorType.File);
            connector.sm_open();
            // try/finally closes the connector even when an assertion throws.
            try
            {
                // 2.3.4.4: the case base comes from the case, the case keeps its guid as fk_cases_base
                DataTable casesBase = connector.sm_read(SM_ReadCommands.OpenCasesBase, new[] { caseGuid, ADMIN });
                Assert.Equal("Familie Alt", casesBase.Rows[0]["case_name"]);
                // Comparing the bool false with a boxed object only passes if is_closed comes back
                // as a Boolean, not as a string.
                Assert.Equal(false, casesBase.Rows[0]["is_closed"]);
                // 2.3.4.0: the aspect of youth counselling; 2.0.0.0: the data version
                DataTable readCases = connector.sm_read(SM_ReadCommands.OpenCase, new[] { caseGuid, historyGuid, ADMIN });
                Assert.Equal("E211EE93-A479-4420-B9DB-79A67F0B528A", readCases.Rows[0]["fk_aspects"]);
                // The data version is the one loaded at start-up, not a value taken from the file.
                Assert.Equal(data.sm_currentVersionGuid, readCases.Rows[0]["fk_socialmap"]);
                // 1.3.0.0: the phase "Sonstiges" and the import flag
                DataTable readHistory = connector.sm_read(SM_ReadCommands.OpenHistory, new[] { historyGuid, caseGuid });
                Assert.Equal("8FF3538B-C494-4B81-836A-5986C3D89D7D", readHistory.Rows[0]["fk_historyphases"]);
                Assert.Equal(false, readHistory.Rows[0]["imported"]);
                // 2.0.0.0: the new problem object
                Assert.Equal("821aaae5-0894-40f2-82e0-982ba19db722", connector.sm_read(SM_ReadCommands.OpenObjectsCase, historyGuid).Rows[0]["fk_objects"]);
                // 1.3.0.0 renamed the time stamp, 2.3.4.1 wrapped the age value
                DataTable readAnamnesis = connector.sm_read(SM_ReadCommands.OpenObjects_Anamnesis, objekt);
                // The old column tst_savesm comes back as t_save, with its date unchanged.
                Assert.Equal(new DateTime(2008, 5, 2), readAnamnesis.Rows[0]["t_save"]);
                Assert.StartsWith("<?xml version=\"1.0\" encoding=\"utf-16\"?><agetextbox><value age=\"4\">", readAnamnesis.Rows[0]["value"].ToString());
                // 2.0.0.0 turned the relation label into the relation types of the line
                DataTable relations = connector.sm_read(SM_ReadCommands.OpenLinescaseRelationTypesMapping, line);
                // The old label yields two relation type rows for the line, exactly one of them
                // with the guid checked next. The line's anamnesis table then reads empty.
                Assert.Equal(2, relations.Rows.Count);
                Assert.Single(relations.Select("fk_relationstypes = 'BE876BEC-7401-48CE-B1A0-B5165DEF6AE0'"));
                Assert.Empty(connector.sm_read(SM_ReadCommands.OpenLines_Anamnesis, line).Rows);
                // 2.2.0.0: the trackbar column and its new id
                Assert.Equal("51FBCC6F-F7B3-4C6E-89E0-310ED46E4C0C", connector.sm_read(SM_ReadCommands.OpenTrackbarsObjectsCase, objekt).Rows[0]["fk_trackbarmapping"]);
            }
            finally
            {
                connector.sm_close();
            }
        }
    }
}
