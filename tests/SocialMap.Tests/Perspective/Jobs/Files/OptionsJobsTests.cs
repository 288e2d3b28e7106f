using System;
using System.Windows.Forms;
using SocialMap.Core.Controls.Dialogs;
using SocialMap.SocialMapPerspective2.Functions;
using Xunit;

namespace SocialMap.Tests.Perspective.Jobs.Files
{
    /// <summary>
    /// Edit → Settings → Options: the options dialog of the core shows the perspective's pages
    /// (main, fonts, objects, relations) and saves them for the user.
    /// </summary>
    public class OptionsJobsTests
    {
        [Fact]
        public void OptionsShowThePerspectivesPagesAndSaveAChangedSetting()
        {
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                session.NewCase("Familie Muster", "A-1");
                // The setting before the change; the test flips it, whichever value it had.
                bool before = session.sm_workArea.sm_allowContainerInContainer;
                string[] pages = null;
                session.Answer<SM_DialogOptions>(dialog =>
                {
                    TreeView tree = PerspectiveSession.Field<TreeView>(dialog, "_treeViewOptions");
                    // searchAllChildren false: only the top-level nodes are searched.
                    TreeNode socialmap = tree.Nodes.Find("SM_MainOption", false)[0];
                    pages = new string[socialmap.Nodes.Count];
                    for (int i = 0; i < pages.Length; i++)
                    {
                        // each node shows the page of its name
                        tree.SelectedNode = socialmap.Nodes[i];
                        // Each page panel is named like its tree node.
                        Control panel = PerspectiveSession.Field<Panel>(dialog, "_panelOptions").Controls[socialmap.Nodes[i].Name];
                        Assert.True(panel.Visible);
                        pages[i] = panel.GetType().Name;
                    }
                    // The main page is selected again before its box is toggled.
                    tree.SelectedNode = socialmap.Nodes[0];
                    CheckBox container = PerspectiveSession.Field<CheckBox>(PerspectiveSession.Field<Panel>(dialog, "_panelOptions").Controls["SM_MainOption"], "_CheckBoxAllowContainerInContainer");
                    // The box is flipped rather than set, so the test works with either stored
                    // setting.
                    container.Checked = !container.Checked;
                    PerspectiveSession.Ok(dialog);
                    return DialogResult.None;
                });
                session.Click("_ToolStripMenuItem_Edit_Settings_Options");
                session.AssertNoUnexpectedDialogs();
                // The perspective's pages appear in this order.
                Assert.Equal(new[] { "SM_MainOption", "SM_FontOption", "SM_ObjektOption", "SM_RelationOption" }, pages);

                bool saved;
                // sm_getAsBool returns whether the setting was found. The value it gives back is
                // the flipped one.
                Assert.True(session.sm_data.sm_userData.sm_getAsBool(SM_SocialMapSettings.UseContainerInContainer.ToString(), session.sm_perspective, out saved));
                Assert.Equal(!before, saved);
                // OK also applies the setting to the open work area.
                Assert.Equal(!before, session.sm_workArea.sm_allowContainerInContainer);
            }
        }
    }
}
