/*
 * Tests SM_Data and its user data on a DataSet shaped by SM_LoadSchema, without any connector.
 * LoadSchema fills a DataSet with tables, keys, relations and runtime columns. NewData does the
 * same for a new SM_Data and sets the logged-in user guid, which the settings and rights tests
 * rely on. The tests cover the schema and merging connector-style tables into it, typed user
 * settings, and the order of the exit events. They also cover users' groups and rights, and access
 * rights by view state.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using SocialMap.Core.Data;
using SocialMap.Core.Data.Load;
using SocialMap.Core.Models;
using Xunit;

namespace SocialMap.Tests.Core
{
    public class SchemaAndDataTests
    {
        static void LoadSchema(DataSet data)
        {
            SM_LoadSchema loader = new SM_LoadSchema();
            loader.sm_elementData = data;
            // Requests the full schema; the tests below need tables such as users, rights and
            // property_window.
            loader.sm_fullLoading = true;
            loader.sm_load();
        }

        static SM_Data NewData(string userGuid)
        {
            SM_Data data = new SM_Data();
            LoadSchema(data.sm_elementData);
            // Settings and the current user are looked up by this guid.
            data.sm_userData.SM_UserGuid = userGuid;
            return data;
        }

        [Fact]
        public void SchemaGivesTheTablesKeysAndRelationsTheReadersUse()
        {
            DataSet data = new DataSet();
            LoadSchema(data);

            foreach (SM_DataTables table in new[] { SM_DataTables.cases, SM_DataTables.cases_base, SM_DataTables.history, SM_DataTables.objects_case,
                SM_DataTables.lines_case, SM_DataTables.objects_anamnesis, SM_DataTables.trackbars_objectscase, SM_DataTables.users, SM_DataTables.user_config,
                SM_DataTables.last_connected, SM_DataTables.socialmap, SM_DataTables.property_window, SM_DataTables.documents, SM_DataTables.combobox_elements })
            {
                Assert.NotNull(data.Tables[table.ToString()]);
            }

            // cases is keyed by its reference to cases_base, so no two case rows can point to the
            // same base row.
            Assert.Equal("fk_cases_base", data.Tables["cases"].PrimaryKey[0].ColumnName);
            Assert.Equal("pk_cases_base", data.Tables["cases_base"].PrimaryKey[0].ColumnName);
            Assert.Equal("guid", data.Tables["objects"].PrimaryKey[0].ColumnName);
            Assert.Equal(typeof(bool), data.Tables["objects_case"].Columns["visible"].DataType);
            Assert.Equal(typeof(short), data.Tables["lines_case"].Columns["viewstyle"].DataType);
            Assert.Equal(typeof(float), data.Tables["trackbars_linescase"].Columns["value"].DataType);

            // the loader hides the columns that are not written and adds the runtime columns
            Assert.Equal(MappingType.Hidden, data.Tables["objects_case"].Columns["saving_ignore"].ColumnMapping);
            Assert.Equal(typeof(short), data.Tables["objects_case"].Columns["creation_order_on_open"].DataType);
            Assert.True(data.Tables["documents"].Columns.Contains("control"));

            // Relation names have the form parent table.column:child table.column, the name
            // GetParentRow uses below.
            foreach (string relation in new[] { "objects.guid:objects_case.fk_objects", "objects_case.guid:objects_anamnesis.fk_objectscase",
                "objects_case.guid:symptoms.fk_symptom_objectscase", "objectsgroups_case.guid:objectscase_objectsgroupscase_mapping.fk_objectsgroupscase",
                "property_window_groups.guid:property_window.fk_propertywindowgroups" })
            {
                Assert.True(data.Relations.Contains(relation), relation);
            }

            // a case table read by a connector joins the schema'd table
            DataTable objects = new DataTable("objects");
            objects.Columns.Add("guid", typeof(string));
            objects.Columns.Add("role", typeof(string));
            objects.Rows.Add("o1", "objekt");
            DataTable objectsCase = new DataTable("objects_case");
            objectsCase.Columns.Add("guid", typeof(string));
            objectsCase.Columns.Add("fk_objects", typeof(string));
            objectsCase.Rows.Add("c1", "o1");
            // With MissingSchemaAction.Ignore, columns the schema lacks are dropped rather than
            // added, and rows join the schema's tables.
            data.Merge(objects, true, MissingSchemaAction.Ignore);
            data.Merge(objectsCase, true, MissingSchemaAction.Ignore);
            // Find works because objects_case has a primary key on guid, and the relation leads
            // from c1 back to the objects row o1.
            DataRow parent = data.Tables["objects_case"].Rows.Find("c1").GetParentRow("objects.guid:objects_case.fk_objects");
            Assert.Equal("objekt", parent["role"]);
        }

        [Fact]
        public void UserSettingsAreReadBackThroughTheTypedGetters()
        {
            SM_Data data = NewData("u1");
            SM_Data.SM_UserData user = data.sm_userData;
            List<string> changed = new List<string>();
            // The event passes the setting name and plugin; only the name is recorded, to count
            // the changes.
            user.sm_userSettingsChanged += (name, plugin) => changed.Add(name);

            // Each set returns true, and each value is read back below through the getter for its
            // type.
            Assert.True(user.SM_Set("width", 812));
            Assert.True(user.SM_Set("state", FormWindowState.Maximized));
            Assert.True(user.SM_Set("scale", 1.5f));
            Assert.True(user.SM_Set("grid", true));
            // A combination of flags comes back as the same combination.
            Assert.True(user.SM_Set("font", FontStyle.Bold | FontStyle.Italic));
            Assert.True(user.SM_Set("dock", DockStyle.Left));

            int width;
            Assert.True(user.sm_getAsInt("width", null, out width));
            Assert.Equal(812, width);
            FormWindowState state;
            Assert.True(user.sm_getAsWindowState("state", null, out state));
            Assert.Equal(FormWindowState.Maximized, state);
            float scale;
            Assert.True(user.sm_getAsFloat("scale", null, out scale));
            Assert.Equal(1.5f, scale);
            Assert.True(user.sm_getAsBool("grid", null, false));
            FontStyle font;
            Assert.True(user.sm_getAsFontStyle("font", null, out font));
            Assert.Equal(FontStyle.Bold | FontStyle.Italic, font);
            // Some getters return the value with a fallback instead of a bool plus an out
            // parameter.
            Assert.Equal(DockStyle.Left, user.sm_getAsDockStyle("dock", null, DockStyle.None));

            // setting the same value again is no change
            user.SM_Set("width", 812);
            // Six distinct sets raise six events; setting width to 812 again adds none.
            Assert.Equal(new[] { "width", "state", "scale", "grid", "font", "dock" }, changed.ToArray());
        }

        [Fact]
        public void SettingsBelongToTheirUserAndPluginAndFallBackWhenMissingOrInvalid()
        {
            SM_Data data = NewData("u1");
            SM_Data.SM_UserData user = data.sm_userData;
            SocialMap.Core.Functions.SM_Functions plugin = new SocialMap.Core.Functions.SM_Functions();

            // A setting stored with a plugin is kept apart from the same name stored without one,
            // so 5 and 7 coexist.
            user.SM_Set("size", 5, plugin, false);
            user.SM_Set("size", 7);
            user.SM_Set("text", "abc");

            int size;
            Assert.True(user.sm_getAsInt("size", plugin, out size));
            Assert.Equal(5, size);
            Assert.Equal(7, user.sm_getAsInt("size", null, 0));
            // abc is not an int, so the out getter reports false. The getters with a fallback
            // return their default, as they also do for a missing name.
            Assert.False(user.sm_getAsInt("text", null, out size));
            Assert.Equal(3, user.sm_getAsInt("missing", null, 3));
            Assert.Equal(Orientation.Vertical, user.sm_getAsOrentation("text", null, Orientation.Vertical));
            string path;
            // sm_getAsPath also refuses abc.
            Assert.False(user.sm_getAsPath("text", null, out path));

            // another user does not see them
            user.SM_UserGuid = "u2";
            // Settings are keyed by user guid, so after switching to u2 the settings of u1 are not
            // found.
            Assert.False(user.sm_getAsInt("size", null, out size));
        }

        [Fact]
        public void DisposeRaisesCoreExitingThenCoreExitOnce()
        {
            SM_Data data = new SM_Data();
            List<string> calls = new List<string>();
            data.sm_eventHandler_CoreExiting += reason => calls.Add("exiting " + reason);
            // The handler disposes again from inside CoreExit; neither that nested call nor the
            // later one may add events.
            data.sm_eventHandler_CoreExit += reason =>
            {
                calls.Add("exit " + reason);
                // the window closes on CoreExit and disposes again
                data.sm_dispose(Enum_CoreExitReasons.ProgramExit);
            };

            data.sm_dispose(Enum_CoreExitReasons.StartCanceled);
            data.sm_dispose(Enum_CoreExitReasons.ProgramExit);

            Assert.True(data.sm_isDisposing);
            // Only the first dispose raises events: CoreExiting, then CoreExit, both with its
            // reason StartCanceled.
            Assert.Equal(new[] { "exiting StartCanceled", "exit StartCanceled" }, calls.ToArray());
        }

        [Fact]
        public void UsersGetTheirGroupsAndRightsFromTheTables()
        {
            SM_Data data = NewData("u1");
            DataSet tables = data.sm_elementData;
            // Rows are added in schema column order; in users the two nulls sit between the user
            // name and the first name.
            tables.Tables["rights"].Rows.Add("r1", "manageusers");
            tables.Tables["user_groups"].Rows.Add("g1", "administrators");
            tables.Tables["user_groups_rights_mapping"].Rows.Add("m1", "g1", "r1");
            tables.Tables["users"].Rows.Add("u1", "mmuster", null, null, "Max", "Muster");
            tables.Tables["users"].Rows.Add("u2", "other", null, null, "Eva", "Other");
            tables.Tables["user_groups_mapping"].Rows.Add("gm1", "u1", "g1");

            SM_Data.SM_UserData user = data.sm_userData;
            // The rights, group and user controllers are built in this order from the filled
            // tables.
            user.sm_createRightsController();
            user.sm_createControllerUserGroups();
            user.sm_createControllerUsers();

            Assert.True(user.SM_UserAngemeldet());
            // SM_UserDescription is last name, a comma and first name, without the user name that
            // the loader's display column adds.
            Assert.Equal("Muster, Max", user.SM_UserDescription);
            // Rights match regardless of case, so R1 finds r1.
            Assert.True(user.sm_currentUser.sm_existsRight("R1"));
            // u2 has no group mapping, so it has no rights.
            Assert.False(user.sm_getUser("u2").sm_existsRight("r1"));

            // the groups of a user are written back to the mapping table
            user.sm_getUser("u2").sm_usergroups.Add(user.sm_getDisabledUserGroup());
            user.sm_setUserGroupsControllerToTable(user.sm_getUser("u2"));
            // Writing u2's groups back adds exactly one mapping row with the disabled group's
            // guid.
            Assert.Single(tables.Tables["user_groups_mapping"].Select("fk_users = 'u2' AND fk_usergroups = '" + SM_Data.SM_UserData.DISABLED_USERGROUP_GUID + "'"));
        }

        [Fact]
        public void AccessRightsFollowThePropertyAccessAndTheViewState()
        {
            SM_Data data = NewData("u1");
            DataTable properties = data.sm_elementData.Tables["property_window"];
            // Access values are stored as bytes; each row needs only its guid and access.
            DataRow row = properties.NewRow(); row["guid"] = "p0"; row["access"] = (byte)0; properties.Rows.Add(row);
            row = properties.NewRow(); row["guid"] = "p1"; row["access"] = (byte)1; properties.Rows.Add(row);
            row = properties.NewRow(); row["guid"] = "p6"; row["access"] = (byte)6; properties.Rows.Add(row);
            row = properties.NewRow(); row["guid"] = "p7"; row["access"] = (byte)7; properties.Rows.Add(row);
            List<SM_ViewStates> states = new List<SM_ViewStates>();
            data.sm_viewStateChanged += state => states.Add(state);

            // In the default view, access 0 allows changes and 1 allows reading only, while 7 does
            // not allow reading.
            Assert.True(data.sm_getAccessRights("p0").Change);
            Assert.False(data.sm_getAccessRights("p1").Change);
            Assert.True(data.sm_getAccessRights("p1").Read);
            Assert.False(data.sm_getAccessRights("p7").Read);

            // In the anonymous view, access 0 is marked Anonym and is not readable, while 6 is
            // readable.
            data.sm_setViewStateToAnonym();
            Assert.True(data.sm_getAccessRights("p0").Anonym);
            Assert.False(data.sm_getAccessRights("p0").Read);
            Assert.True(data.sm_getAccessRights("p6").Read);

            data.sm_setViewStateToFull();
            data.sm_setViewStateToFull();
            // sm_setViewStateToFull reports Public, and its second call changes nothing, so only
            // two events arrive.
            Assert.Equal(new[] { SM_ViewStates.Anonym, SM_ViewStates.Public }, states.ToArray());
        }
    }
}
