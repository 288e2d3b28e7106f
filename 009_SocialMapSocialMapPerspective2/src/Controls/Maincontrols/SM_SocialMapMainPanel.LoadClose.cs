/*
 * Builds the panel's Action menu, runs its loading sequence and handles its closing. The Action
 * menu is created once and then reused. Loading fills in the designer controls and hands the
 * shared bar manager, command manager and perspective to the work area, property window and object
 * explorer. It then hooks the work area tab events and restores the docking layout from user data,
 * falling back to a fixed layout definition. Closing writes the current layout back under the same
 * user-data key and may let the user cancel. If not cancelled, it closes every importer and writes
 * the disease data to the connector.
 */
#region Using directives

using System;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using CALDARIX.Controls.DotNetBar;
using CALDARIX.Helpers;
using CALDARIX.Interfaces;
using SocialMap.Core.Functions;
using SocialMap.Core.Interfaces;
using SocialMap.SocialMapPerspective2.Data;
using SocialMap.SocialMapPerspective2.Interfaces;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts;

#endregion

namespace SocialMap.SocialMapPerspective2.Controls.Maincontrols
{
    public partial class SM_SocialMapMainPanel : SM_ControlDraft, IClipboardHandler, ISelectable, IPasteable, IPlugin, IxSocialMapPerspectiveData, IxSocialMapPerspective
    {
        #region Methoden

        /// <summary>
        /// Builds the Action menu and its Move and Couple children only on the first call, guarded
        /// by the null check; later calls return the same instance, so handlers and the data
        /// binding are attached only once. It reads sm_workArea and sm_socialmapPerspective, so
        /// both must already be set when it is first called.
        /// </summary>
        internal MenuButtonItemCALDARIX sm_createMenuItemAction()
        {
            if (_ToolStripMenuItem_Action == null)
            {
                _ToolStripMenuItem_Action = new MenuButtonItemCALDARIX();
                _ToolStripMenuItem_Action_Move = new MenuButtonItemCALDARIX();
                _ToolStripMenuItem_Action_Couple = new MenuButtonItemCALDARIX();
                _ToolStripMenuItem_Action.Name = "_ToolStripMenuItem_Action";
                _ToolStripMenuItem_Action.translationNameSpace = "socialmap.mainmenu";
                _ToolStripMenuItem_Action.translationKey = "action";
                // Visible is copied once and then bound to sm_showActionMenuItems, so the parent
                // item follows later changes; the two child items below get only the value at
                // creation time and no binding.
                _ToolStripMenuItem_Action.Visible = sm_workArea.sm_showActionMenuItems;
                _ToolStripMenuItem_Action.DataBindings.Add("Visible", sm_workArea, "sm_showActionMenuItems");
                // Opening the Action popup runs the same handler as the Modi drop-down.
                _ToolStripMenuItem_Action.PopupOpen += Eventhandler_ToolStripMenuItem_Modi_DropDownOpening;
                _ToolStripMenuItem_Action.Style = eDotNetBarStyle.Office2010;
                _ToolStripMenuItem_Action.PopupAnimation = ePopupAnimation.None;

                _ToolStripMenuItem_Action_Move.Name = "_ToolStripMenuItem_Action_Move";
                _ToolStripMenuItem_Action_Move.translationKey = "move";
                _ToolStripMenuItem_Action_Move.ImageFixedSize = sm_menuImageSize;
                _ToolStripMenuItem_Action_Move.GlobalItem = true;
                // The global name is prefixed with the perspective name; for a perspective named
                // "A" it becomes "A_move", and the Couple item gets "A_couple".
                _ToolStripMenuItem_Action_Move.GlobalName = string.Format("{0}_move",
                                                                          sm_socialmapPerspective.sm_perspectiveName);
                _ToolStripMenuItem_Action_Move.translationNameSpace = "socialmap.mainmenu.action";
                // The Tag holds the work state this item selects; Couple uses the same click
                // handler but carries SM_WorkStates.couple instead.
                _ToolStripMenuItem_Action_Move.Tag = SM_WorkStates.move;
                _ToolStripMenuItem_Action_Move.Click += EventHandler_ToolStripMenuItem_MausModus_Click;
                _ToolStripMenuItem_Action_Move.Visible = sm_workArea.sm_showActionMenuItems;
                _ToolStripMenuItem_Action_Move.Style = eDotNetBarStyle.Office2010;
                _ToolStripMenuItem_Action_Move.PopupAnimation = ePopupAnimation.None;

                _ToolStripMenuItem_Action_Couple.Name = "_ToolStripMenuItem_Action_Couple";
                _ToolStripMenuItem_Action_Couple.ImageFixedSize = sm_menuImageSize;
                _ToolStripMenuItem_Action_Couple.GlobalItem = true;
                _ToolStripMenuItem_Action_Couple.GlobalName = string.Format("{0}_couple",
                                                                            sm_socialmapPerspective.sm_perspectiveName);
                _ToolStripMenuItem_Action_Couple.translationKey = "couple";
                _ToolStripMenuItem_Action_Couple.translationNameSpace = "socialmap.mainmenu.action";
                _ToolStripMenuItem_Action_Couple.Tag = SM_WorkStates.couple;
                _ToolStripMenuItem_Action_Couple.Click += EventHandler_ToolStripMenuItem_MausModus_Click;
                _ToolStripMenuItem_Action_Couple.Visible = sm_workArea.sm_showActionMenuItems;
                _ToolStripMenuItem_Action_Couple.Style = eDotNetBarStyle.Office2010;
                _ToolStripMenuItem_Action_Couple.PopupAnimation = ePopupAnimation.None;

                // The children are added only after both are fully configured, in the order Move,
                // then Couple.
                _ToolStripMenuItem_Action.DropDownItems.AddRange(new BaseItem[]
                                                                 {
                                                                     _ToolStripMenuItem_Action_Move,
                                                                     _ToolStripMenuItem_Action_Couple
                                                                 }
                    );
            }
            return _ToolStripMenuItem_Action;
        }

        internal void sm_createBaseControl()
        {
        }

        /// <summary>
        /// Main loading sequence; the finally block clears the layout-wait and wait-cursor flags
        /// even if any step throws, while the exception itself still propagates to the caller.
        /// </summary>
        internal void sm_loadMainComponents()
        {
            try
            {
                sm_useWaitCursor = true;
                sm_waitOnLayout = true;

                // Creates the designer controls; every following line touches _dotNetBarManager or
                // the sub-controls, so this must run first.
                InitializeComponent();

                _dotNetBarManager.Style = eDotNetBarStyle.Office2010;

                // Objekt für die Initialisierung gesetzt werden
                sm_propertyWindow.sm_socialmapPerspective = sm_socialmapPerspective;


                // The cast throws if sm_window is not a Form, which aborts loading after
                // InitializeComponent but still resets the flags in finally.
                sm_dotNetBarManager.ParentForm = (Form)sm_window;
                // The work area shares this panel's bar manager, command manager and perspective
                // rather than receiving its own.
                sm_workArea.sm_dotNetBarManager = sm_dotNetBarManager;
                sm_workArea.sm_commandManager = sm_commandManager;
                sm_workArea.sm_socialmapPerspective = sm_socialmapPerspective;

                // The perspective is assigned before sm_loadComponents so the explorer has it
                // while loading.
                sm_objektExplorer.sm_socialmapPerspective = sm_socialmapPerspective;
                sm_objektExplorer.sm_loadComponents();

                // The panel takes the size of the control it is placed into on the window.
                Size = sm_window.sm_perspectivePutInControl.Size;
                // A tab click refreshes the property window with the work area only when the work
                // area tab page is the current page; clicks on other pages leave it unchanged.
                _sm_workArea.sm_tabControlClick += (sender, e) =>
                {
                    if (sm_workArea.sm_workAreaTabPage == sm_workArea.sm_currentTabPage)
                        sm_propertyWindow.sm_setControls(sm_workArea);
                };
                // Switching to the genogram page sets the Genogram view; any other page, including
                // a null new page, sets EcoMap.
                _sm_workArea.sm_tabPageChanged += (sender, e) =>
                {
                    if (e.sm_newTabPage == sm_workArea.sm_genoGramTabPage)
                        sm_workView = SM_ViewStyles.Genogram;
                    else
                        sm_workView = SM_ViewStyles.EcoMap;
                };

                try
                {
                    string desearializeString;

                    // The stored layout is used only when the lookup succeeds and returns a
                    // non-empty string; sm_close writes it under the same DotNetBarManager key.
                    if (sm_perspectiveData.sm_userData.sm_getAsString(SM_SystemVars.DotNetBarManager.ToString(), this,
                                                                      out desearializeString)
                        && !string.IsNullOrEmpty(desearializeString))
                    {
                        _dotNetBarManager.LayoutDefinition = desearializeString;
                    }
                    else
                    {
                        // The fixed layout used on first start or when nothing is stored; it names
                        // the object explorer, property window and work area bars, and the same
                        // text appears again in the catch block below.
                        _dotNetBarManager.LayoutDefinition =
                            "<dotnetbarlayout version=\"6\" zorder=\"3,9,4,2\"><docksite size=\"0\" dockingside=\"Top\" " +
                            "originaldocksitesize=\"0\" /><docksite size=\"0\" dockingside=\"Bottom\" " +
                            "originaldocksitesize=\"0\" /><docksite size=\"293\" dockingside=\"Left\" " +
                            "originaldocksitesize=\"0\"><dockcontainer orientation=\"1\" w=\"0\" h=\"0\">" +
                            "<barcontainer w=\"290\" h=\"459\"><bar name=\"_barObjectExplorer\" dockline=\"-1\" " +
                            "layout=\"2\" dockoffset=\"0\" state=\"2\" dockside=\"1\" visible=\"true\"><items>" +
                            "<item name=\"_dockContainerItemObjectExplorer\" origBar=\"\" origPos=\"-1\" " +
                            "pos=\"0\" /></items></bar></barcontainer><barcontainer w=\"290\" h=\"464\">" +
                            "<bar name=\"_barPropertyWindow\" dockline=\"0\" layout=\"2\" dockoffset=\"1\" " +
                            "state=\"2\" dockside=\"1\" visible=\"true\"><items><item " +
                            "name=\"_dockContainerItemPropertyWindow\" origBar=\"\" origPos=\"-1\" pos=\"0\" " +
                            "/></items></bar></barcontainer></dockcontainer></docksite>" +
                            "<docksite size=\"0\" dockingside=\"Right\" originaldocksitesize=\"0\" />" +
                            "<documents><dockcontainer orientation=\"0\" w=\"0\" h=\"0\"><barcontainer w=\"987\" " +
                            "h=\"926\"><bar name=\"_barWorkArea\" dockline=\"0\" layout=\"0\" dockoffset=\"0\" " +
                            "state=\"2\" dockside=\"5\" visible=\"true\" /></barcontainer></dockcontainer></documents><bars /></dotnetbarlayout>"
                            ;
                    }
                }
                catch (Exception ex1)
                {
                    // If applying the stored layout throws, the fixed layout is applied unless it
                    // is already the current definition. An error in this recovery is logged and
                    // shown, and then the first error is reported as well; loading continues
                    // either way.
                    try
                    {
                        if (_dotNetBarManager.LayoutDefinition !=
                            "<dotnetbarlayout version=\"6\" zorder=\"3,9,4,2\"><docksite size=\"0\" dockingside=\"Top\" " +
                            "originaldocksitesize=\"0\" /><docksite size=\"0\" dockingside=\"Bottom\" " +
                            "originaldocksitesize=\"0\" /><docksite size=\"293\" dockingside=\"Left\" " +
                            "originaldocksitesize=\"0\"><dockcontainer orientation=\"1\" w=\"0\" h=\"0\">" +
                            "<barcontainer w=\"290\" h=\"459\"><bar name=\"_barObjectExplorer\" dockline=\"-1\" " +
                            "layout=\"2\" dockoffset=\"0\" state=\"2\" dockside=\"1\" visible=\"true\"><items>" +
                            "<item name=\"_dockContainerItemObjectExplorer\" origBar=\"\" origPos=\"-1\" " +
                            "pos=\"0\" /></items></bar></barcontainer><barcontainer w=\"290\" h=\"464\">" +
                            "<bar name=\"_barPropertyWindow\" dockline=\"0\" layout=\"2\" dockoffset=\"1\" " +
                            "state=\"2\" dockside=\"1\" visible=\"true\"><items><item " +
                            "name=\"_dockContainerItemPropertyWindow\" origBar=\"\" origPos=\"-1\" pos=\"0\" " +
                            "/></items></bar></barcontainer></dockcontainer></docksite>" +
                            "<docksite size=\"0\" dockingside=\"Right\" originaldocksitesize=\"0\" />" +
                            "<documents><dockcontainer orientation=\"0\" w=\"0\" h=\"0\"><barcontainer w=\"987\" " +
                            "h=\"926\"><bar name=\"_barWorkArea\" dockline=\"0\" layout=\"0\" dockoffset=\"0\" " +
                            "state=\"2\" dockside=\"5\" visible=\"true\" /></barcontainer></dockcontainer></documents><bars /></dotnetbarlayout>")
                        {
                            _dotNetBarManager.LayoutDefinition =
                                "<dotnetbarlayout version=\"6\" zorder=\"3,9,4,2\"><docksite size=\"0\" dockingside=\"Top\" " +
                                "originaldocksitesize=\"0\" /><docksite size=\"0\" dockingside=\"Bottom\" " +
                                "originaldocksitesize=\"0\" /><docksite size=\"293\" dockingside=\"Left\" " +
                                "originaldocksitesize=\"0\"><dockcontainer orientation=\"1\" w=\"0\" h=\"0\">" +
                                "<barcontainer w=\"290\" h=\"459\"><bar name=\"_barObjectExplorer\" dockline=\"-1\" " +
                                "layout=\"2\" dockoffset=\"0\" state=\"2\" dockside=\"1\" visible=\"true\"><items>" +
                                "<item name=\"_dockContainerItemObjectExplorer\" origBar=\"\" origPos=\"-1\" " +
                                "pos=\"0\" /></items></bar></barcontainer><barcontainer w=\"290\" h=\"464\">" +
                                "<bar name=\"_barPropertyWindow\" dockline=\"0\" layout=\"2\" dockoffset=\"1\" " +
                                "state=\"2\" dockside=\"1\" visible=\"true\"><items><item " +
                                "name=\"_dockContainerItemPropertyWindow\" origBar=\"\" origPos=\"-1\" pos=\"0\" " +
                                "/></items></bar></barcontainer></dockcontainer></docksite>" +
                                "<docksite size=\"0\" dockingside=\"Right\" originaldocksitesize=\"0\" />" +
                                "<documents><dockcontainer orientation=\"0\" w=\"0\" h=\"0\"><barcontainer w=\"987\" " +
                                "h=\"926\"><bar name=\"_barWorkArea\" dockline=\"0\" layout=\"0\" dockoffset=\"0\" " +
                                "state=\"2\" dockside=\"5\" visible=\"true\" /></barcontainer></dockcontainer></documents><bars /></dotnetbarlayout>"
                                ;
                        }
                    }
                    catch (Exception ex)
                    {
                        DebugLogbook.write(ex);
                        SM_MessageBoxFunctions.showMessageBox(ex, true);
                    }

                    // The original exception is reported after the recovery attempt, whether or
                    // not that attempt succeeded.
                    DebugLogbook.write(ex1);
                    SM_MessageBoxFunctions.showMessageBox(ex1, true);
                }

                // User-defined settings load only after the layout is in place; the surface is
                // then hidden and the core events are subscribed last.
                sm_loadUserDefinedObjektSettings();

                sm_showSurface = false;

                sm_addCoreEvents();
            }
            finally
            {
                sm_waitOnLayout = false;
                sm_useWaitCursor = false;
            }
        }


        /// <summary>
        /// Returns false only when the user cancels the save check; in that case the importers stay
        /// open and no disease data is written, although the layout has already been stored.
        /// </summary>
        internal bool sm_close()
        {
            // An empty layout is not written, so the previously stored value under this key stays
            // as it was for the next load.
            if (!string.IsNullOrEmpty(sm_layoutDefinition))
            {
                sm_perspectiveData.sm_userData.SM_Set(SM_SystemVars.DotNetBarManager.ToString(), sm_layoutDefinition, this);
            }

            if (sm_workArea != null)
            {
                // With autosave on close enabled, no prompt is shown and closing continues.
                if (!sm_autoSaveOnClose)
                {

                    DialogResult saveNeeded = sm_closeCheck();

                    // Only Cancel aborts closing; any other result from sm_closeCheck continues.
                    if (saveNeeded == DialogResult.Cancel)
                    {
                        return false;
                    }
                }
            }

            // Each importer is closed in list order; a null list is skipped.
            if (_sm_importerList != null)
                for (int iLoop = 0; iLoop < _sm_importerList.Count; iLoop++)
                {
                    _sm_importerList[iLoop].sm_close();
                }

            if (sm_perspectiveData != null)
            {
                // Disease data is written to the connector as the last step, after the importers
                // are closed, and only if perspective data exists.
                sm_perspectiveData.sm_save.sm_writeDiseasesToConnector();
            }

            return true;
        }

        #endregion Methoden
    }
}
