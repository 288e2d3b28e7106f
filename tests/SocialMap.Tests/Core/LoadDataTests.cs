/*
 * Runs SM_Data.sm_loadData against an in-memory connector instead of a database. TableConnector
 * answers each read command with a copy of a prepared table and logs every open, close, read and
 * write. Any read or write while it is closed fails the test. The first test checks that the
 * loaders fill user, rights, settings and version data between one open and one close, in a set
 * order. The second checks that an unknown user ends the core with UserNotValid and leaves the
 * connector closed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CALDARIX.Helpers;
using SocialMap.Core.Controls.Window;
using SocialMap.Core.Data;
using SocialMap.Core.Functions;
using SocialMap.Core.Interfaces.Connector;
using Xunit;

namespace SocialMap.Tests.Core
{
    public class LoadDataTests
    {
        /// <summary>
        /// A connector that serves the reads of the start-up loaders from tables and records what is
        /// written. It has no parameterless constructor, so PluginLoader does not hand it out.
        /// </summary>
        sealed class TableConnector : IDataConnector
        {
            /// <summary>
            /// Tables keyed by read command; a command without an entry reads as null.
            /// </summary>
            readonly Dictionary<SM_ReadCommands, DataTable> _tables;
            /// <summary>
            /// Ordered call log; a write records its command and row count, for example write
            /// InsertConnected 1.
            /// </summary>
            public readonly List<string> calls = new List<string>();
            bool _open;

            public TableConnector(Dictionary<SM_ReadCommands, DataTable> tables) { _tables = tables; }

            public DataTable sm_read(SM_ReadCommands readcase, object parameter)
            {
                // Asserting here makes a loader that reads outside the open/close span fail at
                // that call.
                Assert.True(_open, "read on a closed connector: " + readcase);
                calls.Add("read " + readcase);
                DataTable table;
                // A copy is returned so a loader that merges or edits the table cannot change the
                // prepared one or a later read of it.
                return _tables.TryGetValue(readcase, out table) ? table.Copy() : null;
            }

            public bool sm_write(SM_WriteCommands writeCase, DataTable dataTab)
            {
                Assert.True(_open, "write on a closed connector: " + writeCase);
                calls.Add("write " + writeCase + " " + dataTab.Rows.Count);
                return true;
            }

            public void sm_open() { _open = true; calls.Add("open"); }
            public void sm_close() { _open = false; calls.Add("close"); }
            public bool sm_isOpen { get { return _open; } }
            public ConnectionFileArgument sm_connectionArguments { get; set; }
            public Exception sm_lastException { get { return null; } }
            public string sm_reportDirectory { get { return null; } }
            /// <summary>
            /// Reports SM_Data.SM_DBVersion, the same value the newer socialmap row carries.
            /// </summary>
            public Version sm_dataSourceVersion { get { return SM_Data.SM_DBVersion; } }
            public SM_ConnectorConfig sm_configControl { get { return null; } }
            public SM_DataConnectorType sm_connectorType { get { return SM_DataConnectorType.Database; } }
            public DateTime sm_connectionStamp { get { return DateTime.Now; } }
            public object sm_connectionID { get { return null; } }
            public SM_DataConnectorStates sm_connectorState { get; set; }
            public bool sm_reNewConnection() { return true; }
            public void sm_startWrite() { }
            public bool sm_endWrite() { return true; }
            public bool sm_startRead() { return true; }
            public object sm_readValue(SM_ReadValueCommands readcase, object parameter) { return null; }
            public bool sm_endRead() { return true; }
            public Version minimumCoreVersion { get { return new Version(2, 0); } }
            public string name { get { return "tableconnector"; } }
            public SM_Window sm_window { get; set; }
            public SM_Data sm_data { get; set; }
            public void Dispose() { }
        }

        /// <summary>
        /// Builds a table from column specs written as name or name:Type, where Type is a System
        /// type name. For example, disabled:Boolean gives a bool column and guid gives a string
        /// column. Each params array is one row in column order.
        /// </summary>
        static DataTable Table(string name, string[] columns, params object[][] rows)
        {
            DataTable table = new DataTable(name);
            foreach (string column in columns)
            {
                string[] parts = column.Split(':');
                // The System. prefix lets short names such as Boolean and DateTime resolve to
                // their core types.
                table.Columns.Add(parts[0], parts.Length > 1 ? Type.GetType("System." + parts[1]) : typeof(string));
            }
            foreach (object[] row in rows)
            {
                table.Rows.Add(row);
            }
            return table;
        }

        /// <summary>
        /// Prepares one user in one group that grants one right, a width setting of 640, and two
        /// socialmap version rows. userGuid ties the user, mapping and setting rows to the
        /// logged-in user.
        /// </summary>
        static TableConnector Connector(string userGuid)
        {
            // The second socialmap row's dbversion equals SM_Data.SM_DBVersion, while the first
            // row's differs.
            return new TableConnector(new Dictionary<SM_ReadCommands, DataTable>
            {
                { SM_ReadCommands.LoadUsers, Table("users", new[] { "guid", "username", "vorname", "nachname", "disabled:Boolean" }, new object[] { userGuid, "mmuster", "Max", "Muster", false }) },
                { SM_ReadCommands.LoadUserGroups, Table("user_groups", new[] { "guid", "groupname" }, new object[] { "g1", "administrators" }) },
                { SM_ReadCommands.LoadUserGroupMappingForUser, Table("user_groups_mapping", new[] { "guid", "fk_users", "fk_usergroups" }, new object[] { "m1", userGuid, "g1" }) },
                { SM_ReadCommands.LoadUserGroupRightsMapping, Table("user_groups_rights_mapping", new[] { "guid", "fk_usergroups", "fk_rights" }, new object[] { "m2", "g1", "r1" }) },
                { SM_ReadCommands.LoadRights, Table("rights", new[] { "guid", "rightname" }, new object[] { "r1", "manageusers" }) },
                { SM_ReadCommands.LoadUserSettingsForUser, Table("user_config", new[] { "guid", "fk_users", "application", "plugin", "name", "value" }, new object[] { "s1", userGuid, "SocialMap", "", "width", "640" }) },
                { SM_ReadCommands.LoadSocialMap, Table("socialmap", new[] { "guid", "version", "date:DateTime", "dbversion" },
                    new object[] { "v1", "2.3.0.0", new DateTime(2010, 1, 1), "2.3.0.0" }, new object[] { "v2", "2.3.4.0", new DateTime(2012, 1, 1), SM_Data.SM_DBVersion.ToString() }) },
            });
        }

        [Fact]
        public void LoadDataRunsTheLoadersInTheirOrderThroughTheLoginConnector()
        {
            // as the program's start: the language first, which the plug-ins' loaders use
            Language.Instance(SM_Enviroment.getFolderLanguage(), SM_Enviroment.getLanguageString(), false);
            SM_Data data = new SM_Data();
            TableConnector connector = Connector("u1");
            // The login connector is the one sm_loadData opens, reads through and closes in this
            // test.
            data.sm_connectorData.sm_loginConnector = connector;
            // This guid matches the users row; the second test shows what happens when it does
            // not.
            data.sm_userData.SM_UserGuid = "u1";

            data.sm_loadData();

            // the schema came first, so the user has his display text, groups, rights and settings
            Assert.True(data.sm_userData.SM_UserAngemeldet());
            // The loader adds a display column that joins last name, first name and the user name
            // in parentheses.
            Assert.Equal("Muster, Max (mmuster)", data.sm_elementData.Tables["users"].Rows[0]["display"]);
            Assert.True(data.sm_userData.sm_currentUser.sm_existsRight("r1"));
            // The setting value 640 is stored as text and read back as an int; 0 is the fallback.
            Assert.Equal(640, data.sm_userData.sm_getAsInt("width", null, 0));
            Assert.Equal("v2", data.sm_currentVersionGuid);
            // Versions are looked up by guid, and sm_name holds the version text of that row.
            Assert.Equal("2.3.0.0", data.sm_getSocialMapVersion("v1").sm_name);

            // The whole load runs inside a single open and close of the connector.
            Assert.Equal("open", connector.calls[0]);
            Assert.Equal("close", connector.calls[connector.calls.Count - 1]);
            // Users are read before InsertConnected writes one row, and the socialmap versions are
            // read only after that write.
            Assert.True(connector.calls.IndexOf("read LoadUsers") < connector.calls.IndexOf("write InsertConnected 1"));
            Assert.True(connector.calls.IndexOf("write InsertConnected 1") < connector.calls.IndexOf("read LoadSocialMap"));
        }

        [Fact]
        public void LoadDataEndsTheCoreWhenTheUserIsNotInTheUserData()
        {
            SM_Data data = new SM_Data();
            data.sm_connectorData.sm_loginConnector = Connector("u1");
            // No users row has this guid, so the user cannot be validated.
            data.sm_userData.SM_UserGuid = "someone else";
            List<Enum_CoreExitReasons> reasons = new List<Enum_CoreExitReasons>();
            data.sm_eventHandler_CoreExit += reason => reasons.Add(reason);

            // The load throws, and CoreExit is raised exactly once with UserNotValid.
            Assert.ThrowsAny<Exception>(() => data.sm_loadData());

            Assert.Equal(new[] { Enum_CoreExitReasons.UserNotValid }, reasons.ToArray());
            // Even on this failure the connector is left closed.
            Assert.False(data.sm_connectorData.sm_loginConnector.sm_isOpen);
        }
    }
}
