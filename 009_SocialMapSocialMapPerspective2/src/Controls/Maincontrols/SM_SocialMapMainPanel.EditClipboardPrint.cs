/*
 * Builds the panel's Edit menu and routes its commands to other objects, and also handles case
 * printing. The menu is built once by sm_createMenuItemsEdit and cached in
 * _ToolStripMenuItem_Edit. Opening the menu sets each clipboard item's Enabled from CanCut,
 * CanCopy, CanPaste, CanDelete and CanSelectAll, and closing it turns them all on again. Each
 * clipboard action first finds a target through sm_getCurrentControl, which is the focused control
 * or else the current tab page, and forwards the call there, never back to the panel. Undo and
 * redo go to sm_commandManager. Printing checks a right, then uses either an extended-printing
 * plug-in or a print dialog whose pages are written by a SM_SocialMapPrintExporter between its
 * sm_begin and sm_end.
 */
using System;
using System.Windows.Forms;

using CALDARIX.Functions;
using CALDARIX.Helpers;
using CALDARIX.Interfaces;
using CALDARIX.Controls.DotNetBar;

using SocialMap.Core.Functions;
using SocialMap.Core.Interfaces.Connector;

using SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts;
using SocialMap.SocialMapPerspective2.Exporter;
using SocialMap.SocialMapPerspective2.Interfaces;

namespace SocialMap.SocialMapPerspective2.Controls.Maincontrols
{
    /// <summary>
    /// SM_SocialMap Perspective 2 MainPanel Control
    /// </summary>
    public partial class SM_SocialMapMainPanel : SM_ControlDraft, IClipboardHandler, ISelectable, IPasteable, IPlugin, IxSocialMapPerspectiveData, IxSocialMapPerspective
    {

        /// <summary>
        /// Returns the Edit menu, building it and its whole item tree only on the first call; later
        /// calls return the same instance. Each item gets the shared image size, a translation
        /// namespace and key for its caption, and StyleManagerControlled style with no popup
        /// animation.
        /// </summary>
        internal MenuButtonItemCALDARIX sm_createMenuItemsEdit()
        {
            // The null check is what makes the build happen once, so handlers are attached only
            // once and repeated calls do not add duplicate items.
            if (_ToolStripMenuItem_Edit == null)
            {
                _ToolStripMenuItem_Edit = new MenuButtonItemCALDARIX();

                _ToolStripMenuItem_Edit.Name = "_ToolStripMenuItem_Edit";
                _ToolStripMenuItem_Edit.ImageFixedSize = sm_menuImageSize;
                _ToolStripMenuItem_Edit.translationNameSpace = "socialmap.mainmenu";
                _ToolStripMenuItem_Edit.translationKey = "edit";

                // Opening and closing the popup drive the Enabled state of the clipboard items
                // (see the two DropDown handlers below).
                _ToolStripMenuItem_Edit.PopupOpen += new DevComponents.DotNetBar.DotNetBarManager.PopupOpenEventHandler(EventHandler_ToolStripMenuItem_Edit_DropDownOpening);
                _ToolStripMenuItem_Edit.PopupClose += new EventHandler(EventHandler_ToolStripMenuItem_Edit_DropDownClosed);
                _ToolStripMenuItem_Edit.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
                _ToolStripMenuItem_Edit.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.None;

                // Undo and Redo start disabled, and no code shown here ever enables them, so their
                // Ctrl+Z and Ctrl+Y clicks depend on other code changing Enabled.
                _ToolStripMenuItem_Edit_Undo = new MenuButtonItemCALDARIX();
                _ToolStripMenuItem_Edit_Undo.Enabled = false;
                _ToolStripMenuItem_Edit_Undo.Name = "_ToolStripMenuItem_Edit_Undo";
                _ToolStripMenuItem_Edit_Undo.ImageFixedSize = sm_menuImageSize;
                _ToolStripMenuItem_Edit_Undo.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlZ);
                _ToolStripMenuItem_Edit_Undo.Image = CALDARIX.Properties.Resources.res_Bitmap_undo16x16;
                _ToolStripMenuItem_Edit_Undo.translationKey = "undo";
                _ToolStripMenuItem_Edit_Undo.translationNameSpace = "socialmap.mainmenu.edit";
                _ToolStripMenuItem_Edit_Undo.Click += new EventHandler(EventHandler_ToolStripMenuItem_Edit_Undo_Click);
                _ToolStripMenuItem_Edit_Undo.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
                _ToolStripMenuItem_Edit_Undo.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.None;

                _ToolStripMenuItem_Edit_Redo = new MenuButtonItemCALDARIX();
                _ToolStripMenuItem_Edit_Redo.Enabled = false;
                _ToolStripMenuItem_Edit_Redo.ImageFixedSize = sm_menuImageSize;
                _ToolStripMenuItem_Edit_Redo.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlY);
                _ToolStripMenuItem_Edit_Redo.Name = "_ToolStripMenuItem_Edit_Redo";
                _ToolStripMenuItem_Edit_Redo.Image = CALDARIX.Properties.Resources.res_Bitmap_redo16x16;
                _ToolStripMenuItem_Edit_Redo.translationKey = "redo";
                _ToolStripMenuItem_Edit_Redo.translationNameSpace = "socialmap.mainmenu.edit";
                _ToolStripMenuItem_Edit_Redo.Click += new EventHandler(EventHandler_ToolStripMenuItem_Edit_Redo_Click);
                _ToolStripMenuItem_Edit_Redo.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
                _ToolStripMenuItem_Edit_Redo.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.None;


                _ToolStripMenuItem_Edit_Cut = new MenuButtonItemCALDARIX();
                // BeginGroup draws a separator before Cut, which sets the clipboard group apart
                // from Undo and Redo.
                _ToolStripMenuItem_Edit_Cut.BeginGroup = true;
                _ToolStripMenuItem_Edit_Cut.Enabled = true;
                _ToolStripMenuItem_Edit_Cut.ImageFixedSize = sm_menuImageSize;
                _ToolStripMenuItem_Edit_Cut.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlX);
                _ToolStripMenuItem_Edit_Cut.Name = "_ToolStripMenuItem_Edit_Cut";
                _ToolStripMenuItem_Edit_Cut.Image = CALDARIX.Properties.Resources.res_Bitmap_Cut;
                _ToolStripMenuItem_Edit_Cut.translationKey = "cut";
                _ToolStripMenuItem_Edit_Cut.Click += new EventHandler(EventHandler_ToolStripMenuItem_Edit_Cut_Click);
                _ToolStripMenuItem_Edit_Cut.translationNameSpace = "socialmap.mainmenu.edit";
                _ToolStripMenuItem_Edit_Cut.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
                _ToolStripMenuItem_Edit_Cut.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.None;

                _ToolStripMenuItem_Edit_Copy = new MenuButtonItemCALDARIX();
                _ToolStripMenuItem_Edit_Copy.Enabled = true;
                _ToolStripMenuItem_Edit_Copy.ImageFixedSize = sm_menuImageSize;
                _ToolStripMenuItem_Edit_Copy.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlC);
                _ToolStripMenuItem_Edit_Copy.Name = "_ToolStripMenuItem_Edit_Copy";
                _ToolStripMenuItem_Edit_Copy.Image = CALDARIX.Properties.Resources.res_Bitmap_Copy;
                _ToolStripMenuItem_Edit_Copy.translationKey = "copy";
                _ToolStripMenuItem_Edit_Copy.Click += new EventHandler(EventHandler_ToolStripMenuItem_Edit_Copy_Click);
                _ToolStripMenuItem_Edit_Copy.translationNameSpace = "socialmap.mainmenu.edit";
                _ToolStripMenuItem_Edit_Copy.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
                _ToolStripMenuItem_Edit_Copy.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.None;

                _ToolStripMenuItem_Edit_Paste = new MenuButtonItemCALDARIX();
                _ToolStripMenuItem_Edit_Paste.Enabled = true;
                _ToolStripMenuItem_Edit_Paste.ImageFixedSize = sm_menuImageSize;
                _ToolStripMenuItem_Edit_Paste.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlV);
                _ToolStripMenuItem_Edit_Paste.Name = "_ToolStripMenuItem_Edit_Paste";
                _ToolStripMenuItem_Edit_Paste.Image = CALDARIX.Properties.Resources.res_Bitmap_Paste16x16;
                _ToolStripMenuItem_Edit_Paste.translationKey = "Paste";
                _ToolStripMenuItem_Edit_Paste.translationNameSpace = "socialmap.mainmenu.edit";
                _ToolStripMenuItem_Edit_Paste.Click += new EventHandler(EventHandler_ToolStripMenuItem_Edit_Paste_Click);
                _ToolStripMenuItem_Edit_Paste.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
                _ToolStripMenuItem_Edit_Paste.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.None;

                _ToolStripMenuItem_Edit_Delete = new MenuButtonItemCALDARIX();
                _ToolStripMenuItem_Edit_Delete.Enabled = true;
                _ToolStripMenuItem_Edit_Delete.ImageFixedSize = sm_menuImageSize;
                _ToolStripMenuItem_Edit_Delete.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.Del);
                _ToolStripMenuItem_Edit_Delete.Image = CALDARIX.Properties.Resources.res_Bitmap_deleteBlack16x16;
                _ToolStripMenuItem_Edit_Delete.Name = "_ToolStripMenuItem_Edit_Delete";
                _ToolStripMenuItem_Edit_Delete.translationKey = "delete";
                _ToolStripMenuItem_Edit_Delete.translationNameSpace = "socialmap.mainmenu.edit";
                _ToolStripMenuItem_Edit_Delete.Click += new EventHandler(EventHandler_ToolStripMenuItem_Edit_Delete_Click);
                _ToolStripMenuItem_Edit_Delete.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
                _ToolStripMenuItem_Edit_Delete.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.None;

                _ToolStripMenuItem_Edit_SelectAll = new MenuButtonItemCALDARIX();
                // Select All starts disabled, unlike the other clipboard items; its real state is
                // first set when the menu opens.
                _ToolStripMenuItem_Edit_SelectAll.Enabled = false;
                _ToolStripMenuItem_Edit_SelectAll.BeginGroup = true;
                _ToolStripMenuItem_Edit_SelectAll.Name = "_ToolStripMenuItem_Edit_SelectAll";
                _ToolStripMenuItem_Edit_SelectAll.translationKey = "selectall";
                _ToolStripMenuItem_Edit_SelectAll.translationNameSpace = "socialmap.mainmenu.edit";
                _ToolStripMenuItem_Edit_SelectAll.Click += new EventHandler(EventHandler_ToolStripMenuItem_Edit_SelectAll_Click);
                _ToolStripMenuItem_Edit_SelectAll.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
                _ToolStripMenuItem_Edit_SelectAll.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.None;

                // The Settings submenu is created before its children are configured, because the
                // AddRange below needs the child instances to exist.
                _ToolStripMenuItem_Edit_Settings = new MenuButtonItemCALDARIX();
                _ToolStripMenuItem_Edit_Settings_DataSource = new MenuButtonItemCALDARIX();
                _ToolStripMenuItem_Edit_Settings_Userdata = new MenuButtonItemCALDARIX();
                _ToolStripMenuItem_Edit_Settings_Options = new MenuButtonItemCALDARIX();

                // Submenu order is Options, DataSource, Userdata, whatever order the children are
                // configured in below.
                _ToolStripMenuItem_Edit_Settings.DropDownItems.AddRange(new MenuButtonItemCALDARIX[] { _ToolStripMenuItem_Edit_Settings_Options, _ToolStripMenuItem_Edit_Settings_DataSource, _ToolStripMenuItem_Edit_Settings_Userdata});
                _ToolStripMenuItem_Edit_Settings.BeginGroup = true;
                _ToolStripMenuItem_Edit_Settings.Name = "_ToolStripMenuItem_Edit_Settings";
                _ToolStripMenuItem_Edit_Settings.ImageFixedSize = sm_menuImageSize;
                _ToolStripMenuItem_Edit_Settings.translationKey = "properties";
                _ToolStripMenuItem_Edit_Settings.translationNameSpace = "socialmap.mainmenu.edit";
                _ToolStripMenuItem_Edit_Settings.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
                _ToolStripMenuItem_Edit_Settings.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.None;


                _ToolStripMenuItem_Edit_Settings_DataSource.BeginGroup = true;
                _ToolStripMenuItem_Edit_Settings_DataSource.Name = "_ToolStripMenuItem_Edit_Settings_DataSource";
                _ToolStripMenuItem_Edit_Settings_DataSource.Image = SocialMap.Core.Properties.Resources.res_Bitmap_NetworkGroup16x16;
                _ToolStripMenuItem_Edit_Settings_DataSource.ImageFixedSize = sm_menuImageSize;
                _ToolStripMenuItem_Edit_Settings_DataSource.translationKey = "connetcion";
                _ToolStripMenuItem_Edit_Settings_DataSource.translationNameSpace = "socialmap.mainmenu.edit.properties";
                _ToolStripMenuItem_Edit_Settings_DataSource.Click += new EventHandler(EventHandler_ToolStripMenuItem_Edit_Connections_Click);
                _ToolStripMenuItem_Edit_Settings_DataSource.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
                _ToolStripMenuItem_Edit_Settings_DataSource.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.None;

                _ToolStripMenuItem_Edit_Settings_Userdata.Name = "_ToolStripMenuItem_Edit_Userdata";
                _ToolStripMenuItem_Edit_Settings_Userdata.ImageFixedSize = sm_menuImageSize;
                // The Userdata icon is picked once, when the menu is built: the multi-user icon
                // when a database connector is available, otherwise the single-user bitmap. A
                // later change of connector does not update it.
                if (sm_perspectiveData.sm_connectorData.sm_isAvailableDatabaseConnector)
                {
                    _ToolStripMenuItem_Edit_Settings_Userdata.Image = CALDARIX.Properties.Resources.res_IconUsers16x16.ToBitmap();
                }
                else
                {
                    _ToolStripMenuItem_Edit_Settings_Userdata.Image = CALDARIX.Properties.Resources.res_BitmapUser16x16;
                }
                _ToolStripMenuItem_Edit_Settings_Userdata.translationKey = "userdata";
                _ToolStripMenuItem_Edit_Settings_Userdata.translationNameSpace = "socialmap.mainmenu.edit.properties";
                _ToolStripMenuItem_Edit_Settings_Userdata.Click += new EventHandler(EventHandler_ToolStripMenuItem_Edit_UserData_Click);
                _ToolStripMenuItem_Edit_Settings_Userdata.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
                _ToolStripMenuItem_Edit_Settings_Userdata.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.None;

                _ToolStripMenuItem_Edit_Settings_Options.ImageFixedSize = sm_menuImageSize;
                _ToolStripMenuItem_Edit_Settings_Options.Name = "_ToolStripMenuItem_Edit_Settings_Options";
                _ToolStripMenuItem_Edit_Settings_Options.Image = Properties.Resources.res_Icon_repair.ToBitmap();
                _ToolStripMenuItem_Edit_Settings_Options.translationKey = "options";
                _ToolStripMenuItem_Edit_Settings_Options.translationNameSpace = "socialmap.mainmenu.edit.properties";
                _ToolStripMenuItem_Edit_Settings_Options.Click += new EventHandler(EventHandler_ToolStripMenuItem_Edit_Settings_Options_Click);
                _ToolStripMenuItem_Edit_Settings_Options.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
                _ToolStripMenuItem_Edit_Settings_Options.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.None;

                // This array fixes the top-level order. The BeginGroup flags above split it into
                // three groups: Undo/Redo, then Cut through Delete, then Select All and Settings.
                _ToolStripMenuItem_Edit.DropDownItems.AddRange(new MenuButtonItemCALDARIX[] {
            _ToolStripMenuItem_Edit_Undo,
            _ToolStripMenuItem_Edit_Redo,
            _ToolStripMenuItem_Edit_Cut,
            _ToolStripMenuItem_Edit_Copy,
            _ToolStripMenuItem_Edit_Paste,
            _ToolStripMenuItem_Edit_Delete,
            _ToolStripMenuItem_Edit_SelectAll,
            _ToolStripMenuItem_Edit_Settings});
            }

            // On repeat calls the cached menu comes back unchanged, including the Enabled states
            // left by the last open or close.
            return _ToolStripMenuItem_Edit;
        }

        /// <summary>
        /// The click handlers for Copy, Cut, Select All, Paste and Delete call the public actions.
        /// Each action checks its own sm_canX again, so a click or shortcut while the item looks
        /// enabled still does nothing when no target accepts it.
        /// </summary>
        private void EventHandler_ToolStripMenuItem_Edit_Copy_Click(object sender, EventArgs e)
        {
            Copy();
        }

        private void EventHandler_ToolStripMenuItem_Edit_Cut_Click(object sender, EventArgs e)
        {
            Cut();
        }

        private void EventHandler_ToolStripMenuItem_Edit_SelectAll_Click(object sender, EventArgs e)
        {
            SelectAll();
        }

        private void EventHandler_ToolStripMenuItem_Edit_Paste_Click(object sender, EventArgs e)
        {
            Paste();
        }

        /// <summary>
        /// When the popup closes, all five clipboard items are enabled again, so the narrowed state
        /// set on opening does not stay on them. This is acceptable because every action below
        /// checks its target again before it acts.
        /// </summary>
        private void EventHandler_ToolStripMenuItem_Edit_DropDownClosed(object sender, EventArgs e)
        {
            _ToolStripMenuItem_Edit_Cut.Enabled = true;
            _ToolStripMenuItem_Edit_Copy.Enabled = true;
            _ToolStripMenuItem_Edit_Paste.Enabled = true;
            _ToolStripMenuItem_Edit_Delete.Enabled = true;
            _ToolStripMenuItem_Edit_SelectAll.Enabled = true;
        }

        /// <summary>
        /// Each Can property is read once per opening. Each read calls sm_getCurrentControl again,
        /// so the focused control at the moment of opening decides the state.
        /// </summary>
        private void EventHandler_ToolStripMenuItem_Edit_DropDownOpening(object sender, EventArgs e)
        {
            try
            {
                _ToolStripMenuItem_Edit_Cut.Enabled = CanCut;
                _ToolStripMenuItem_Edit_Copy.Enabled = CanCopy;
                _ToolStripMenuItem_Edit_Paste.Enabled = CanPaste;
                _ToolStripMenuItem_Edit_Delete.Enabled = CanDelete;
                _ToolStripMenuItem_Edit_SelectAll.Enabled = CanSelectAll;
            }
            catch(Exception ex)
            {
                // A failure in any Can property stops the remaining assignments. It is logged and
                // shown, and the items that were not reached keep their previous Enabled value.
                DebugLogbook.write(ex);
                SM_MessageBoxFunctions.showMessageBox(ex, true);
            }
        }


        private void EventHandler_ToolStripMenuItem_Edit_Delete_Click(object sender, EventArgs e)
        {
            Delete();
        }

        /// <summary>
        /// Redo and Undo pass straight to sm_commandManager; no enabled-state check happens here.
        /// </summary>
        public void EventHandler_ToolStripMenuItem_Edit_Redo_Click(object sender, EventArgs e)
        {
            sm_commandManager.redoLastCommand();
        }

        public void EventHandler_ToolStripMenuItem_Edit_Undo_Click(object sender, EventArgs e)
        {
            sm_commandManager.undoLastCommand();
        }

        #region IPlugin Members

        public Version minimumCoreVersion
        {
            // Passes through the minimum core version of the perspective; none while the panel
            // has no perspective (the plug-in loader creates it on its own).
            get { return sm_socialmapPerspective != null ? sm_socialmapPerspective.minimumCoreVersion : null; }
        }

     

        /// <summary>
        /// A fixed identifier reported through IPlugin, independent of the connected perspective.
        /// </summary>
        public string name
        {
            get
            {
                return "socialmapperspective";
            }
        }

        #endregion

        #region IxExportable Members

        /// <summary>
        /// The export settings are constants: border, watermark, user name and generation lines are
        /// on, and the save-window export checkbox is off.
        /// </summary>
        public bool sm_showBorderOnExports
        {
            get { return true; }
        }

        public bool sm_showExportCheckboxInSaveWindow
        {
            get { return false; }
        }

        public bool sm_showWaterMarkOnExports
        {
            get { return true; }
        }

        public bool sm_showUserNameOnExports
        {
            get { return true; }
        }

        public bool sm_showGenerationLinesOnExport
        {
            get { return true; }
        }

        /// <summary>
        /// A fixed tension of 0.1 reported to exporters.
        /// </summary>
        public float sm_tensionOnExport { get { return 0.1f; } }

        #endregion

        #region Printing

        /// <summary>
        /// Prints the open case. A database-backed case needs the user to hold the right with the
        /// given id. Otherwise the extended-printing plug-in is used when one is available, or else
        /// the standard Windows print dialog. Every exception, including an invalid printer, is
        /// logged and shown by the catch at the end.
        /// </summary>
        private void EventHandler_ToolStripMenuItem_Case_Print_Click(object sender, EventArgs e)
        {
            try
            {

                // The right is checked only when the last used connector is a database; with any
                // other connector printing goes ahead without it.
                if (sm_perspectiveData.sm_connectorData.sm_lastUsedConnector.sm_connectorType == SM_DataConnectorType.Database &&
                    !sm_caseModel.sm_existsRight(sm_currentUser, "DBE91B23-2D2B-47CE-BD96-9FBC0D488A4B"))
                {
                    MessageBoxFunctions.showMessageBox("socialmap.messages.missingrights.caseprint", MessageBoxenTypes.OK);
                    return;
                }
                else
                {
                    // Extended printing bypasses the standard dialog and the exporter completely;
                    // the plug-in gets the context and shows its own dialog.
                    if (sm_isExtendPrintingAvaiable)
                    {
                        if (_sm_extendPrintingInstance == null)
                        {
                            // The plug-in is created from the first list entry on first use and
                            // then kept in _sm_extendPrintingInstance, so later prints reuse the
                            // same instance.
                            _sm_extendPrintingInstance = PluginLoader.instance().initialize(_sm_extendedPrintingPlugins[0]) as IExtendedPrinting;
                        }
                        // When the entry cannot be created or does not implement
                        // IExtendedPrinting, the list is cleared and the handler runs again with
                        // the same arguments, so the choice between extended and standard printing
                        // is made once more.
                        if (_sm_extendPrintingInstance == null)
                        {
                            _sm_extendedPrintingPlugins.Clear();
                            EventHandler_ToolStripMenuItem_Case_Print_Click(sender, e);
                            return;
                        }
                        // The plug-in receives the window, perspective, case and history ids again
                        // before each dialog, so a reused instance sees the current case.
                        _sm_extendPrintingInstance.sm_window = sm_window;
                        _sm_extendPrintingInstance.sm_socialmapPerspective = sm_socialmapPerspective;

                        _sm_extendPrintingInstance.sm_caseGuid = sm_caseGuid;
                        _sm_extendPrintingInstance.sm_historyGuid = sm_historyGuid;

                        _sm_extendPrintingInstance.sm_showDialog();
                    }
                    else
                    {
                        // A missing printer only triggers message 77; the dialog still opens
                        // afterwards.
                        if (System.Drawing.Printing.PrinterSettings.InstalledPrinters == null || System.Drawing.Printing.PrinterSettings.InstalledPrinters.Count == 0)
                        {
                            MessageBoxFunctions.showMessageBox(77);
                        }
                        // UseEXDialog false selects the older style of print dialog.
                        SM_PrintDialog.UseEXDialog = false;
                        if (SM_PrintDialog.ShowDialog() == DialogResult.OK)
                        {
                            // Invalid printer settings after OK raise an exception, which the
                            // catch below logs and shows; nothing is printed.
                            if (!SM_PrintDialog.PrinterSettings.IsValid)
                            {
                                throw new Exception("the printer is invalid");
                            }
                            // A new exporter is made for each print job and stored in
                            // _PrintExporter, where the PrintPage and EndPrint handlers find it.
                            // sm_begin runs before Print, so the exporter is ready when pages are
                            // requested.
                            _PrintExporter = new SM_SocialMapPrintExporter();
                            _PrintExporter.sm_window = sm_window;
                            _PrintExporter.sm_begin();
                            // Print raises PrintPage for each page and EndPrint at the end, which
                            // lets the two handlers below finish the job.
                            SM_PrintDocument.Print();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DebugLogbook.write(ex);
                SM_MessageBoxFunctions.showMessageBox(ex);
            }
        }

        /// <summary>
        /// Writes one printed page. It repaints the panel and the window first, then hands the
        /// page's event args to the exporter and calls sm_save.
        /// </summary>
        private void EventHandler_PrintDocument_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            try
            {
                // Update forces pending paints of this panel and of sm_window to finish before the
                // exporter reads them.
                Update();
                ((Control)sm_window).Update();

                // HasMorePages is not set here, so whether more pages follow is left to what the
                // exporter does with e. A failure is logged and shown for that page only.
                _PrintExporter.sm_data = e;
                _PrintExporter.sm_save();
            }
            catch (Exception ex)
            {
                DebugLogbook.write(ex);
                SM_MessageBoxFunctions.showMessageBox(ex);
            }
        }

        /// <summary>
        /// Ends the export begun in the Print handler, after the last page. It uses the same
        /// _PrintExporter instance that was set there.
        /// </summary>
        private void EventHandler_PrintDocument_EndPrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            _PrintExporter.sm_end();
        }

        #endregion

        #region IClipboard Members

        /// <summary>
        /// Each Can property and its action use the matching private sm_canX, which finds the
        /// target and tests it in one step; the property throws the target away.
        /// </summary>
        public bool CanCut
        {
            get {
                IClipboardHandler handler;
                return sm_canCut(out handler);
            }
        }

        /// <summary>
        /// The result is false when no target is found, and false when the target is this panel, so
        /// there is no recursion. Otherwise the target's own CanCut decides.
        /// </summary>
        private bool sm_canCut(out IClipboardHandler handler)
        {
            handler = sm_getCurrentControl();
            return handler != null ? (handler == this ? false : handler.CanCut) : false;
        }

        /// <summary>
        /// The target that was checked is the one that gets the call, so the check and the action
        /// cannot reach different controls.
        /// </summary>
        public void Cut()
        {
            IClipboardHandler handler;
            if (sm_canCut(out handler))
                handler.Cut();
        }

        public bool CanCopy
        {
            get
            {
                IClipboardHandler handler;
                return sm_canCopy(out handler);
            }
        }

        private bool sm_canCopy(out IClipboardHandler handler)
        {
            handler = sm_getCurrentControl();
            return handler != null ? (handler == this ? false : handler.CanCopy) : false;
        }

        public void Copy()
        {
            IClipboardHandler handler;
            if (sm_canCopy(out handler))
                handler.Copy();
        }

        public bool CanPaste
        {
            get {
                IClipboardHandler handler;
                return sm_canPaste(out handler);
            }
        }

        /// <summary>
        /// Unlike cut, copy and delete, paste is read through IPasteable. The cast requires the
        /// resolved handler to implement it too; a handler that does not throws
        /// InvalidCastException, which the menu-opening handler catches.
        /// </summary>
        private bool sm_canPaste(out IClipboardHandler handler)
        {
            handler = sm_getCurrentControl();
            // Example: focus in a text box that implements both interfaces gives that box's
            // CanPaste; with no case open the handler is null and the result is false.
            return handler != null ? (handler == this ? false : ((IPasteable)handler).CanPaste) : false;
        }

        public void Paste()
        {
            IClipboardHandler handler;
            if (sm_canPaste(out handler))
                ((IPasteable)handler).Paste();
        }

        public bool CanSelectAll
        {
            get
            {
                IClipboardHandler handler;
                return sm_canSelectAll(out handler);
            }
        }

        private bool sm_canSelectAll(out IClipboardHandler handler)
        {
            handler = sm_getCurrentControl();
            // Like the other actions, it returns false when the handler is the panel itself, so
            // the panel never forwards a call back to itself.
            return handler != null ? (handler == this ? false : ((ISelectable)handler).CanSelectAll) : false;
        }

        /// <summary>
        /// Select All forwards through ISelectable under the same cast rule as paste.
        /// </summary>
        public void SelectAll()
        {
            IClipboardHandler handler;
            if (sm_canSelectAll(out handler))
                ((ISelectable)handler).SelectAll();
        }


        /// <summary>
        /// Finds the object that should receive clipboard commands. It returns null when no case is
        /// open or when an error occurs, and all Can properties then report false.
        /// </summary>
        public IClipboardHandler sm_getCurrentControl()
        {
            try
            {
                // Without an open case there is no tab page to fall back to, so the focused
                // control is not checked.
                if (sm_workArea.sm_isCaseOpen)
                {
                    Control control = CALDARIX.Functions.SystemFunctions.getCurrentFocusedControl();
                    // A map element draft, no focused control, or a focused control that is not an
                    // IClipboardHandler all send commands to the current tab page. Only a focused
                    // control that is a clipboard handler and not an element draft receives them
                    // directly. Example: focus on a node draft leads to the tab page.
                    return (control is SM_SocialMapElementDraft || control == null || !(control is IClipboardHandler)) ? sm_workArea.sm_currentTabPage : (control as IClipboardHandler);
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged here, not shown, since this runs on every menu opening
                // and shortcut.
                DebugLogbook.write(ex);
            }

            return null;
        }

        public bool CanDelete
        {
            get
            {
                IClipboardHandler handler;
                return sm_canDelete(out handler);
            }
        }

        /// <summary>
        /// Delete follows the same rule: null or this panel means false, otherwise the target's
        /// CanDelete decides.
        /// </summary>
        private bool sm_canDelete(out IClipboardHandler handler)
        {
            handler = sm_getCurrentControl();
            return handler != null ? (handler == this ? false : handler.CanDelete) : false;
        }

        /// <summary>
        /// The delete goes to the same handler whose CanDelete was just checked.
        /// </summary>
        public void Delete()
        {
            IClipboardHandler handler;
            if (sm_canDelete(out handler))
                handler.Delete();
        }
        #endregion
    }
}
