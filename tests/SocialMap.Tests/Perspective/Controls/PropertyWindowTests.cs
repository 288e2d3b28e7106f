/*
 * Builds one property group from in-memory tables with the columns of the group and property
 * definitions. It holds two checkbox properties, "alive" and "caregiver". The group goes into an
 * SM_PropertyWindow docked in a shown form. The test checks that sm_setControls yields a title,
 * one group label and one control per property, each placed below the one before. It also checks
 * that sm_clearControls empties the window's inner container.
 */
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using CALDARIX.Helpers;
using CALDARIX.Interfaces;
using SocialMap.Core.Functions;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols;
using SocialMap.SocialMapPerspective2.Controls.Propertywindow;
using SocialMap.SocialMapPerspective2.Controls.Propertywindow.Drafts;
using SocialMap.SocialMapPerspective2.Models;
using Xunit;

namespace SocialMap.Tests.Perspective.Controls
{
    /// <summary>
    /// The property window builds its entries from the property definitions: a title, a header
    /// per group and one control per property, laid out one below the other.
    /// </summary>
    public class PropertyWindowTests
    {
        public PropertyWindowTests()
        {
            Language.Instance(SM_Enviroment.getFolderLanguage(), SM_Enviroment.getLanguageString(), false);
        }

        static SM_PropertyWindowGroupData Group()
        {
            // The group row is added with five values, so "icon" stays DBNull.
            DataTable groups = new DataTable("property_window_groups");
            foreach (string column in new[] { "guid", "groupname", "elementtyp" })
            {
                groups.Columns.Add(column);
            }
            groups.Columns.Add("groupdisplayorder", typeof(int));
            groups.Columns.Add("headervisible", typeof(bool));
            groups.Columns.Add("icon");
            SM_PropertyWindowGroupData group = new SM_PropertyWindowGroupData();
            // Rows.Add returns the new row, which is passed straight to sm_loadData.
            group.sm_loadData(groups.Rows.Add("pg1", "personal", "objekt", 1, true));

            DataTable properties = new DataTable("property_window");
            foreach (string column in new[] { "guid", "fk_propertywindowgroups", "elementproperty", "controltyp", "controlformat", "schema", "schema_value" })
            {
                properties.Columns.Add(column);
            }
            // Each property row sets only guid, group key, property name and control type; access,
            // the view flags and the display orders stay DBNull.
            properties.Columns.Add("access", typeof(byte));
            foreach (string column in new[] { "socialmap", "genogram", "socialmap_anamnesis", "genogram_anamnesis", "clientmangament" })
            {
                properties.Columns.Add(column, typeof(bool));
            }
            properties.Columns.Add("socialmap_displayorder", typeof(int));
            properties.Columns.Add("genogram_displayorder", typeof(int));
            // sm_loadData chooses from this list the control for the row's controltyp; only a
            // checkbox is offered here.
            List<IPlugin> controls = new List<IPlugin> { new SM_PropertyWindowCheckBox() };
            foreach (string name in new[] { "alive", "caregiver" })
            {
                DataRow row = properties.Rows.Add(name + "-guid", "pg1", name, "checkbox");
                SM_PropertyWindowModel model = group.sm_createControl();
                // sm_loadData must succeed for both rows, or the group would be built with fewer
                // controls than the test expects.
                Assert.True(model.sm_loadData(row, controls));
                group.sm_addControl(model);
            }
            return group;
        }

        [Fact]
        public void TheWindowListsTitleGroupHeaderAndOneEntryPerPropertyBelowEachOther()
        {
            using (Form host = new Form())
            using (SM_PropertyWindow window = new SM_PropertyWindow())
            {
                host.ShowInTaskbar = false;
                window.Dock = DockStyle.Fill;
                // With anamnesis switched off, the group label is built without its anamnesis
                // button, as checked below.
                window.sm_disableAnamnesis = true;
                host.Controls.Add(window);
                host.Show();

                window.sm_setControls(new List<SM_PropertyWindowGroupData> { Group() }, "Max Muster");

                List<SM_PropertyWindowControlDraftb> entries = window.sm_controls;
                Assert.Equal(4, entries.Count);
                Assert.IsType<SM_PropertyWindowTitleLabel>(entries[0]);
                Assert.Equal("Max Muster", window.sm_titleLabel.sm_text);
                Assert.IsType<SM_PropertyWindowGroupLabel>(entries[1]);
                Assert.False(((SM_PropertyWindowGroupLabel)entries[1]).sm_showAnamnesisButton);
                // Each property control is named with its property's guid, which is how the two
                // entries are told apart.
                Assert.Equal("alive-guid", Assert.IsType<SM_PropertyWindowCheckBox>(entries[2]).Name);
                Assert.Equal("caregiver-guid", entries[3].Name);
                for (int i = 1; i < entries.Count; i++)
                {
                    // Each entry's top must be at or below the previous entry's bottom, so no two
                    // entries overlap.
                    Assert.True(entries[i].Top >= entries[i - 1].Bottom, "entry " + i + " overlaps the one above");
                }

                window.sm_clearControls();
                // The entries are held in the window's first child control, and clearing the
                // window empties that container.
                Assert.Empty(window.Controls[0].Controls);
            }
        }
    }
}
