/*
 * Tests assorted core helpers in isolation. GUID regeneration renews every key of a small case
 * while keeping the references between rows. The double buffer releases its bitmap on resize, the
 * convex hull keeps only corner points, and start arguments are parsed into login, station and
 * debug-state settings. Login rows are evaluated into a result model, and the grid control
 * round-trips its table through XML. The debug-state test changes a static setting and restores it
 * in a finally block, so tests that run later see the original value.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CALDARIX.Helpers;
using SocialMap.Core.Controls.Drawing;
using SocialMap.Core.Controls.Subcontrols;
using SocialMap.Core.Data.Load;
using SocialMap.Core.Functions;
using SocialMap.Core.Functions.GuidReGeneration;
using SocialMap.Core.Helpers;
using SocialMap.Core.Models;
using Xunit;

namespace SocialMap.Tests.Core
{
    public class CoreFunctionTests
    {
        [Fact]
        public void GuidReGenerationRenewsTheKeysAndKeepsTheReferences()
        {
            DataSet data = new DataSet();
            SM_LoadSchema loader = new SM_LoadSchema();
            // SM_LoadSchema fills the empty data set given to it with the case tables (history,
            // objects_case, lines_case, objects_anamnesis and others) before any rows are added.
            loader.sm_elementData = data;
            loader.sm_load();
            // The single value lands in the first column, which the later read of "guid" on row 0
            // shows is the history key.
            data.Tables["history"].Rows.Add("h1");
            DataRow start = data.Tables["objects_case"].NewRow(); start["guid"] = "o1"; start["fk_history"] = "h1"; data.Tables["objects_case"].Rows.Add(start);
            DataRow end = data.Tables["objects_case"].NewRow(); end["guid"] = "o2"; end["fk_history"] = "h1"; data.Tables["objects_case"].Rows.Add(end);
            // A line from o1 to o2 plus an anamnesis row on o2 form a chain of foreign keys.
            // Regeneration must rewrite all of them to the same new values.
            DataRow line = data.Tables["lines_case"].NewRow(); line["guid"] = "l1"; line["fk_startobjectscase"] = "o1"; line["fk_endobjectscase"] = "o2"; line["fk_history"] = "h1";
            data.Tables["lines_case"].Rows.Add(line);
            DataRow anamnesis = data.Tables["objects_anamnesis"].NewRow(); anamnesis["guid"] = "a1"; anamnesis["fk_objectscase"] = "o2"; data.Tables["objects_anamnesis"].Rows.Add(anamnesis);

            using (SM_GuidReGenerationTemplate template = new SM_GuidReGenerationTemplate())
            {
                // sm_generate returns a separate data set with fresh keys; the template keeps
                // old-to-new maps such as sm_matrixHistoryGuid.
                DataSet renewed = template.sm_generate(data);

                string history = renewed.Tables["history"].Rows[0]["guid"].ToString();
                Assert.NotEqual("h1", history);
                Assert.Equal(history, template.sm_getNewGuidFrom(template.sm_matrixHistoryGuid, "h1"));
                // A key that was never mapped looks up as null rather than throwing.
                Assert.Null(template.sm_getNewGuidFrom(template.sm_matrixHistoryGuid, "unknown"));

                // An empty filter selects every row; sorting by position_x only fixes an order,
                // which the assertions do not depend on.
                DataRow[] objects = renewed.Tables["objects_case"].Select("", "position_x");
                Assert.All(objects, row => Assert.Equal(history, row["fk_history"]));
                Assert.DoesNotContain(objects, row => row["guid"].ToString() == "o1" || row["guid"].ToString() == "o2");

                DataRow renewedLine = renewed.Tables["lines_case"].Rows[0];
                Assert.NotEqual("l1", renewedLine["guid"]);
                Assert.Equal(history, renewedLine["fk_history"]);
                Assert.Contains(objects, row => row["guid"].Equals(renewedLine["fk_startobjectscase"]));
                Assert.Contains(objects, row => row["guid"].Equals(renewedLine["fk_endobjectscase"]));
                // The anamnesis row followed o2, the line's end object, so it must now hold the
                // same new key as the line's end reference.
                Assert.Equal(renewedLine["fk_endobjectscase"], renewed.Tables["objects_anamnesis"].Rows[0]["fk_objectscase"]);

                // the caller's data set keeps its keys
                Assert.Equal("h1", data.Tables["history"].Rows[0]["guid"]);
            }
        }

        [Fact]
        public void DoubleBufferReleasesItsBitmapOnResizeAndClearsToTheGivenColour()
        {
            using (SM_DoubleBufferdGraphics buffer = new SM_DoubleBufferdGraphics())
            {
                buffer.CreateDoubleBuffer(10, 10);
                Bitmap first = buffer.GetBmp();
                buffer.CreateDoubleBuffer(20, 10);
                // Reading a property of a disposed GDI+ Bitmap throws ArgumentException, which
                // shows the resize released the first bitmap.
                Assert.Throws<ArgumentException>(() => first.Width);

                buffer.Clear(Color.Red);
                // The pixel at (5,5) lies inside the 20 by 10 buffer, so the check shows Clear
                // painted the whole surface.
                Assert.Equal(Color.Red.ToArgb(), buffer.GetBmp().GetPixel(5, 5).ToArgb());
            }
        }

        [Fact]
        public void ConvexHullKeepsOnlyTheCorners()
        {
            // Of these nine points, (5,0) and (0,5) lie on edges between corners, and (5,5), (3,7)
            // and (8,2) are inside the square. Only the four corners should remain.
            Point[] points =
            {
                new Point(5, 5), new Point(0, 0), new Point(10, 0), new Point(3, 7), new Point(10, 10),
                new Point(0, 10), new Point(5, 0), new Point(0, 5), new Point(8, 2)
            };

            Point[] hull = SM_Convexhull.convexhull(points);

            Assert.Equal(4, hull.Length);
            // Sorting by X then Y makes the check independent of the order in which the hull lists
            // its vertices.
            Assert.Equal(new[] { new Point(0, 0), new Point(0, 10), new Point(10, 0), new Point(10, 10) },
                hull.OrderBy(p => p.X).ThenBy(p => p.Y).ToArray());
            // one point is its own hull
            Assert.Single(SM_Convexhull.convexhull(new[] { new Point(1, 2) }));
        }

        [Fact]
        public void StartArgumentsGiveLoginStationAndWindow()
        {
            // Both a short key (/u:) and a long key (/password:) are given, so both forms must be
            // recognised.
            SM_StartArgumentHandler arguments = new SM_StartArgumentHandler(new[] { "/u:mmuster", "/password:geheim", "/a:jugendhilfe", "/s:Lokal", "/w:Maximized" });

            Assert.True(arguments.sm_containsUserName);
            Assert.Equal("mmuster", arguments.sm_userName);
            Assert.True(arguments.sm_containsPassword);
            Assert.Equal("geheim", arguments.sm_password);
            Assert.Equal("jugendhilfe", arguments.sm_aspect);
            Assert.True(arguments.sm_containsStation);
            Assert.False(arguments.ShowOnlyInfo);

            // a password without a user name is dropped
            Assert.False(new SM_StartArgumentHandler(new[] { "/p:geheim" }).sm_containsPassword);
            // "/?" alone switches the handler to showing only the information.
            Assert.True(new SM_StartArgumentHandler(new[] { "/?" }).ShowOnlyInfo);
        }

        [Fact]
        public void DebugStatesWithAnUnknownNameStillStartAndKeepTheKnownStates()
        {
            // LOGSTATES is static and shared by all tests, so it is saved here and restored in the
            // finally block.
            LogbookStates states = DebugLogbook.LOGSTATES;
            try
            {
                DebugLogbook.LOGSTATES = LogbookStates.Error;
                SM_StartArgumentHandler arguments = new SM_StartArgumentHandler(new[] { "/u:mmuster", "/ds:Warning,Info" });

                Assert.Equal("mmuster", arguments.sm_userName);
                // The test expects Error to be kept and Warning added. It also expects
                // Configuration, while the name Info, which is not in this set, does not stop the
                // user name from being read.
                Assert.Equal(LogbookStates.Error | LogbookStates.Warning | LogbookStates.Configuration, DebugLogbook.LOGSTATES);
            }
            finally
            {
                DebugLogbook.LOGSTATES = states;
            }
        }

        /// <summary>
        /// The columns are guid, disabled, usergoupguid and logged_in in this order; each object
        /// array fills them by position.
        /// </summary>
        static DataTable LoginTable(params object[][] rows)
        {
            DataTable table = new DataTable();
            table.Columns.Add("guid", typeof(string));
            table.Columns.Add("disabled", typeof(bool));
            table.Columns.Add("usergoupguid", typeof(string));
            table.Columns.Add("logged_in", typeof(int));
            foreach (object[] row in rows)
            {
                table.Rows.Add(row);
            }
            return table;
        }

        [Fact]
        public void LoginTableGrantsOnlyEnabledUsersWithGroups()
        {
            const string user = "5b0e8e0c-3f4f-4b35-9ed4-0f0c6f1a2b3c";
            SM_LoginResultViewModel result = new SM_LoginResultViewModel();
            // Two rows for the same user with different groups grant access once and collect both
            // group keys in row order.
            SM_Functions.sm_evaluateLoginTable(LoginTable(new object[] { user, false, "g1", 0 }, new object[] { user, false, "g2", 0 }), ref result);
            Assert.True(result.sm_accessGranted);
            Assert.Equal(user, result.sm_userGuid);
            Assert.Equal(new[] { "g1", "g2" }, result.sm_userGroupGuids.ToArray());

            result = new SM_LoginResultViewModel();
            // No rows means no access, but this is not an error.
            SM_Functions.sm_evaluateLoginTable(LoginTable(), ref result);
            Assert.False(result.sm_accessGranted);
            Assert.False(result.sm_error);

            result = new SM_LoginResultViewModel();
            // The disabled column is false here, yet a row carrying this particular group value is
            // reported as a disabled user.
            SM_Functions.sm_evaluateLoginTable(LoginTable(new object[] { user, false, "bb7d01e4-dc04-4680-921a-67b92e966bbe", 0 }), ref result);
            Assert.True(result.sm_userDisabled);
            Assert.False(result.sm_accessGranted);

            result = new SM_LoginResultViewModel();
            SM_Functions.sm_evaluateLoginTable(LoginTable(new object[] { user, false, "g1", 1 }), ref result);
            Assert.True(result.sm_allreadyLoggedIn);
            Assert.False(result.sm_accessGranted);

            result = new SM_LoginResultViewModel();
            // A guid value that is not in GUID form is reported as an error, which is why the
            // other rows use a well-formed GUID string.
            SM_Functions.sm_evaluateLoginTable(LoginTable(new object[] { "no guid", false, "g1", 0 }), ref result);
            Assert.True(result.sm_error);
            Assert.False(result.sm_accessGranted);

            result = new SM_LoginResultViewModel();
            // A table without the expected columns is caught: the exception is stored in the
            // result instead of escaping the call.
            SM_Functions.sm_evaluateLoginTable(new DataTable(), ref result);
            Assert.NotNull(result.sm_exception);
            Assert.False(result.sm_accessGranted);
        }

        [Fact]
        public void DataGridViewKeepsItsTableAsXml()
        {
            // The schema describes a "values" data set with a "row" table of a string "name"
            // column and an int "count" column.
            const string schema = "<?xml version=\"1.0\" encoding=\"utf-16\"?>" +
                "<xs:schema id=\"values\" xmlns=\"\" xmlns:xs=\"http://www.w3.org/2001/XMLSchema\" xmlns:msdata=\"urn:schemas-microsoft-com:xml-msdata\">" +
                "<xs:element name=\"values\" msdata:IsDataSet=\"true\"><xs:complexType><xs:choice minOccurs=\"0\" maxOccurs=\"unbounded\">" +
                "<xs:element name=\"row\"><xs:complexType><xs:sequence>" +
                "<xs:element name=\"name\" type=\"xs:string\" minOccurs=\"0\" /><xs:element name=\"count\" type=\"xs:int\" minOccurs=\"0\" />" +
                "</xs:sequence></xs:complexType></xs:element></xs:choice></xs:complexType></xs:element></xs:schema>";
            using (SM_DataGridView grid = new SM_DataGridView())
            {
                int changes = 0;
                grid.sm_dataChanged += (sender, e) => changes++;
                grid.sm_setSchema(schema, "<values><row><name>a</name><count>1</count></row></values>");
                // The schema drives the column types, so "count" is an int rather than text.
                Assert.Equal(typeof(int), grid.sm_dataTable.Columns["count"].DataType);
                Assert.Single(grid.sm_dataTable.Rows);

                grid.sm_dataTable.Rows.Add("b", 2);
                string content = grid.sm_getXmlContent();

                grid.sm_setGridData(content);
                Assert.Equal(2, grid.sm_dataTable.Rows.Count);
                // The XML written by sm_getXmlContent and read back by sm_setGridData keeps the
                // added row and its int type.
                Assert.Equal(2, grid.sm_dataTable.Rows[1]["count"]);
                // None of the loads done in code raised sm_dataChanged.
                Assert.Equal(0, changes);
            }
        }
    }
}
