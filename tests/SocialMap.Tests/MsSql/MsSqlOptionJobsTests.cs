/*
 * Drives the core's options dialog through a PerspectiveSession that has a case open. In the first
 * pass it selects the first child of the SQL Server plug-in's node and sets the page's folder
 * chooser to a temporary directory. It then confirms the dialog and checks that the user data
 * returns that directory as a path under the report-directory key. A second pass cancels and only
 * reads the chooser's initial directory, which shows that the saved value is offered again. Each
 * test instance creates its own folder and deletes it, with its contents, on Dispose.
 */
using System;
using System.IO;
using System.Windows.Forms;
using CALDARIX.Controls.Forms;
using SocialMap.Connector.MsSql.Controls.Optioncontrols;
using SocialMap.Connector.MsSql.Functions;
using SocialMap.Core.Controls.Dialogs;
using SocialMap.Tests.Perspective.Jobs;
using Xunit;

namespace SocialMap.Tests.MsSql
{
    /// <summary>
    /// Edit → Settings → Options → "MS SQL / Berichte": the options dialog of the core shows the
    /// SQL Server plug-in's page and saves the report directory for the user.
    /// </summary>
    public class MsSqlOptionJobsTests : IDisposable
    {
        /// <summary>
        /// The GUID in the name gives every test instance its own folder, and the constructor
        /// creates it so the chosen path exists when the dialog saves it.
        /// </summary>
        readonly string _folder = Path.Combine(Path.GetTempPath(), "socialmap-mssql-" + Guid.NewGuid());

        public MsSqlOptionJobsTests()
        {
            Directory.CreateDirectory(_folder);
            // the plug-in's assembly loaded, as the plug-in loader loads it from bin/Plugins
            Assert.NotNull(typeof(SM_MsSqlOption).Assembly);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void TheReportsPageSavesTheReportDirectoryAndStartsFromItNextTime()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                session.NewCase("Familie Muster", "A-1");
                string shown = null;
                SM_OptionsPanel page = null;
                // The handler is registered before the menu click that opens the dialog. It
                // confirms through PerspectiveSession.Ok itself and returns None rather than an
                // answer of its own.
                session.Answer<SM_DialogOptions>(dialog =>
                {
                    // Find with false searches only the top-level nodes, and [0] throws if the
                    // plug-in node is missing, which fails the test at this point.
                    TreeNode mssql = PerspectiveSession.Field<TreeView>(dialog, "_treeViewOptions").Nodes.Find("SM_MsSqlOption", false)[0];
                    shown = mssql.Text + " / " + mssql.Nodes[0].Text;
                    // Selecting the child node is what brings the plug-in's page up in the options
                    // panel; the Visible check that follows depends on it.
                    mssql.TreeView.SelectedNode = mssql.Nodes[0];
                    page = (SM_OptionsPanel)PerspectiveSession.Field<Panel>(dialog, "_panelOptions").Controls["SM_MsSqlOption"];
                    Assert.True(page.Visible);
                    PerspectiveSession.Field<FileSelectBoxCALDARIX>(page, "_fileSelectBoxCALDARIX").selectedFileName = _folder;
                    PerspectiveSession.Ok(dialog);
                    return DialogResult.None;
                });
                session.Click("_ToolStripMenuItem_Edit_Settings_Options");
                session.AssertNoUnexpectedDialogs();
                Assert.Equal("MS SQL / Berichte", shown);

                string saved;
                // Reads the value back with the same key and the same sm_iOptionable that the page
                // holds.
                Assert.True(session.sm_data.sm_userData.sm_getAsPath(SM_MsSqlSettings.MsSqlReportDirectory.ToString(), page.sm_iOptionable, out saved));
                Assert.Equal(_folder, saved);

                // opened again, the page's folder choice starts in the saved directory
                string initial = null;
                session.Answer<SM_DialogOptions>(dialog =>
                {
                    Control again = PerspectiveSession.Field<Panel>(dialog, "_panelOptions").Controls["SM_MsSqlOption"];
                    initial = PerspectiveSession.Field<FileSelectBoxCALDARIX>(again, "_fileSelectBoxCALDARIX").initialDirectory;
                    // Cancel closes the second dialog without saving, so the directory stays as
                    // the first pass left it.
                    return DialogResult.Cancel;
                });
                session.Click("_ToolStripMenuItem_Edit_Settings_Options");
                session.AssertNoUnexpectedDialogs();
                Assert.Equal(_folder, initial);
            }
        }
    }
}
