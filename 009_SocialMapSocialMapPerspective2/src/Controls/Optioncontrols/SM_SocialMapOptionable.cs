/*
 * Supplies the options dialog with the social map perspective's settings: a tree of four page
 * nodes and four option panels, with node Name values matching the panel class names. The tree and
 * the panels are built lazily and kept in fields, so repeated calls return the same instances
 * until sm_destroyOptionPanels clears them. sm_window must be assigned before the panels are
 * built, because its setter looks up the perspective that each panel receives. sm_save builds any
 * missing panels and then saves each one in turn.
 */
using System;
using System.Windows.Forms;

using SocialMap.Core.Interfaces;
using SocialMap.Core.Controls.Dialogs;


namespace SocialMap.SocialMapPerspective2.Controls.Optioncontrols
{
    class SM_SocialMapOptionable : IOptionable, SocialMapPerspective2.Interfaces.IxSocialMapPerspective
    {
        private SM_FontOption sm_fontOption;
        private SM_ObjektOption sm_objektOption;
        private SM_MainOption sm_mainOption;
        private SM_RelationOption sm_relationOption;

        private CALDARIX.Controls.Forms.TreeNodeCALDARIX _sm_treeNode;
        private SocialMap.Core.Controls.Window.SM_Window _sm_window;

        /// <summary>
        /// This generates the TreeNodes for the options dialog.
        /// </summary>
        /// <returns>Returns a list with nodes for the options</returns>
        public CALDARIX.Controls.Forms.TreeNodeCALDARIX sm_getOptionTreeNodes()
        {
            //Add a tree node for options.
            if (_sm_treeNode == null)
            {
                // This is built only on the first call; later calls return this same root with its
                // four children.
                _sm_treeNode = new CALDARIX.Controls.Forms.TreeNodeCALDARIX("socialmap", "socialmap.options.treeview");
                _sm_treeNode.Name = "SM_MainOption";
                CALDARIX.Controls.Forms.TreeNodeCALDARIX treeNode1 = new CALDARIX.Controls.Forms.TreeNodeCALDARIX("main", "socialmap.options.treeview");
                treeNode1.Name = "SM_MainOption";
                _sm_treeNode.Nodes.Add(treeNode1);
                treeNode1 = new CALDARIX.Controls.Forms.TreeNodeCALDARIX("fonts", "socialmap.options.treeview");
                treeNode1.Name = "SM_FontOption";
                _sm_treeNode.Nodes.Add(treeNode1);
                treeNode1 = new CALDARIX.Controls.Forms.TreeNodeCALDARIX("objekts", "socialmap.options.treeview");
                treeNode1.Name = "SM_ObjektOption";
                _sm_treeNode.Nodes.Add(treeNode1);
                treeNode1 = new CALDARIX.Controls.Forms.TreeNodeCALDARIX("relations", "socialmap.options.treeview");
                treeNode1.Name = "SM_RelationOption";
                _sm_treeNode.Nodes.Add(treeNode1);
                treeNode1 = null;
            }

            //Return the treenodes that this class generates.
            return _sm_treeNode;
        }

        /// <summary>
        /// This generates the option panels.
        /// </summary>
        /// <returns>Returns a list with panels that are needed for the options</returns>
        public SM_OptionsPanel[] sm_getOptionPanels()
        {
            //Create the font option panel.
            if (sm_fontOption == null)
            {
                // Each panel gets the tooltip in its constructor, then the window, the perspective
                // and this optionable, and only then sm_create. For the font panel, sm_create
                // reads the perspective's work area, so this order matters.
                sm_fontOption = new Controls.Optioncontrols.SM_FontOption(sm_tooltip);
                sm_fontOption.sm_window = sm_window;
                sm_fontOption.sm_socialmapPerspective = sm_socialmapPerspective;
                sm_fontOption.sm_iOptionable = this;
                sm_fontOption.sm_create();
            }

            //Create the objekt option panel.
            if (sm_objektOption == null)
            {
                sm_objektOption = new Controls.Optioncontrols.SM_ObjektOption(sm_tooltip);
                sm_objektOption.sm_window = sm_window;
                sm_objektOption.sm_socialmapPerspective = sm_socialmapPerspective;
                sm_objektOption.sm_iOptionable = this;
                sm_objektOption.sm_create();
            }

            //Create the relation option panel.
            if (sm_relationOption == null)
            {
                sm_relationOption = new Controls.Optioncontrols.SM_RelationOption(sm_tooltip);
                sm_relationOption.sm_window = sm_window;
                sm_relationOption.sm_socialmapPerspective = sm_socialmapPerspective;
                sm_relationOption.sm_iOptionable = this;
                sm_relationOption.sm_create();
            }

            //Create the main option panel.
            if (sm_mainOption == null)
            {
                sm_mainOption = new Controls.Optioncontrols.SM_MainOption(sm_tooltip);
                sm_mainOption.sm_window = sm_window;
                sm_mainOption.sm_socialmapPerspective = sm_socialmapPerspective;
                sm_mainOption.sm_iOptionable = this;
                sm_mainOption.sm_create();
            }

            //Return the option panels that this class generates.
            return new SM_OptionsPanel[] { 
                                            sm_fontOption, 
                                            sm_objektOption,
                                            sm_mainOption,
                                            sm_relationOption
                                         };
        }

        public void sm_destroyOptionPanels()
        {
            //Destroy the font option panel.
            if (sm_fontOption != null)
            {
                // The window reference is cleared before Dispose, and the field is nulled
                // afterwards, so the next sm_getOptionPanels call builds a fresh panel.
                sm_fontOption.sm_window = null;
                sm_fontOption.Dispose();
            }
            sm_fontOption = null;

            //Destroy the objekt option panel.
            if (sm_objektOption != null)
            {
                sm_objektOption.sm_window = null;
                sm_objektOption.Dispose();
            }
            sm_objektOption = null;
        }

        public void Dispose()
        {
            // Setting sm_window to null skips the lookup in its setter, so sm_socialmapPerspective
            // keeps its last value.
            sm_destroyOptionPanels();
            sm_window = null;
            sm_tooltip = null;
        }

        public SocialMap.SocialMapPerspective2.SM_SocialMapPerspective2 sm_socialmapPerspective
        {
            get;
            set;
        }

        public Core.Controls.Window.SM_Window sm_window
        {
            get
            {
                return _sm_window;
            }
            set
            {
                _sm_window = value;
                if (sm_window != null)
                {
                    // The perspective is looked up by type from the window. If the result is not
                    // an SM_SocialMapPerspective2, the as cast stores null.
                    sm_socialmapPerspective = sm_window.sm_getPerspective(typeof(SocialMapPerspective2.SM_SocialMapPerspective2)) as SocialMap.SocialMapPerspective2.SM_SocialMapPerspective2;
                }
            }
        }

        public CALDARIX.Helpers.Language sm_language
        {
            get
            {
                if (sm_window != null)
                {
                    // Both the language and the data are null while no window is set.
                    return sm_window.sm_data.sm_language;
                }
                else
                {
                    return null;
                }
            }
        }

        public Core.Data.SM_Data sm_data
        {
            get
            {
                if (sm_window != null)
                {
                    return sm_window.sm_data;
                }
                return null;
            }
            // Assignments are ignored, so the data is always read through the window.
            set
            {
            }
        }

        public Version minimumCoreVersion
        {
            get
            {
                // A new Version object is created on each read.
                return new Version(2, 3, 12, 2300);
            }
        }

        public string name
        {
            get
            {
                // This formats to socialmapperspective_options.
                return String.Format("{0}_options", "socialmapperspective");
            }
        }

        public CALDARIX.Interfaces.IPlugin sm_ownerPlugin
        {
            get
            {
                // The owning plugin is the perspective resolved through sm_window, so it is null
                // until a window holding that perspective has been set.
                return this.sm_socialmapPerspective;
            }
        }

        public ToolTip sm_tooltip
        {
            get;
            set;
        }

        /// <summary>
        /// When the options need to be saved this method is called.
        /// </summary>
        /// <returns>true when succesful</returns>
        public bool sm_save()
        {
            //Save all option panels.
            bool isSaveFault = false;
            // Going through sm_getOptionPanels creates any panel that has not been built yet, so
            // every panel is saved even if it did not exist before this call.
            foreach (SM_OptionsPanel optionPanel in sm_getOptionPanels())
            {
                // A failing panel does not stop the loop. The remaining panels are still saved,
                // and the method then returns false.
                if (!optionPanel.sm_save())
                {
                    isSaveFault = true;
                }
            }

            return !isSaveFault;
        }

        /// <summary>
        /// Defines the priority in which the optionables get called when the options need to be saved.
        /// </summary>
        public byte sm_priority
        {
            get
            {
                return 10;
            }
        }
    }
}
