/*
 * Handles the main panel's menu and toolbar events: it opens cases, saves them, edits case
 * properties and toggles the docked side bars. Most click handlers check a license module through
 * sm_license and then a user right before they open a modal dialog or hand off to another handler.
 * Failures are written to DebugLogbook and shown in a message box rather than rethrown. The
 * DropDownOpening handlers set each item's Enabled and Checked state just before a menu is shown,
 * reading the work area, the logged-in user and which connectors are available. Handlers that open
 * large modal dialogs save sm_propertyWindow.sm_break, set it to true while the dialog is open,
 * and restore the saved value in finally.
 */
namespace SocialMap.SocialMapPerspective2.Controls.Maincontrols
{
    using System;
    using System.Windows.Forms;
    using CALDARIX.Controls.DotNetBar;
    using CALDARIX.Helpers;
    using CALDARIX.Interfaces;
    using SocialMap.Core.Controls.Dialogs;
    using SocialMap.Core.Functions;
    using SocialMap.SocialMapPerspective2.Controls.Commands;
    using SocialMap.SocialMapPerspective2.Controls.Dialogs;
    using SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts;
    using SocialMap.SocialMapPerspective2.Exporter;
    using SocialMap.SocialMapPerspective2.Interfaces;
    /// <summary>
    /// Hauptfenster, das die drei grossen Bedienbereiche Symbolleiste, Arbeitsfläche und Statusleiste zusammenführt.
    /// </summary>
    /// <seealso cref="SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts.SM_ControlDraft" />
    /// <seealso cref="CALDARIX.Interfaces.IClipboardHandler" />
    /// <seealso cref="CALDARIX.Interfaces.ISelectable" />
    /// <seealso cref="CALDARIX.Interfaces.IPasteable" />
    /// <seealso cref="SocialMap.SocialMapPerspective2.Interfaces.IxSocialMapPerspectiveData" />
    public partial class SM_SocialMapMainPanel : SM_ControlDraft, IClipboardHandler, ISelectable, IPasteable, IPlugin, IxSocialMapPerspectiveData, IxSocialMapPerspective
    {
        #region Fields
        /// <summary>
        /// Delegate, um ein Ereignis an einen Empfänger zu liefern, kann auch Rückgabewerte verarbeiten
        /// </summary>
        public event EventHandler<System.ComponentModel.CancelEventArgs> sm_clickedDelete;
        #region Eventhandler
        /// <summary>
        /// Raises the <see cref="E:sm_clickedDelete" /> event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <returns></returns>
        protected bool sm_onCklickedDelete(IClipboardHandler sender)
        {
            // The event is raised only when there is at least one subscriber and a non-null
            // sender. Otherwise the method falls through to return true, so a missing listener
            // never blocks the delete.
            if (sm_clickedDelete != null && sender != null)
            {
                // A fresh CancelEventArgs starts with Cancel false. Every subscriber receives this
                // same instance, so the value returned is whatever Cancel holds after the last
                // subscriber has run.
                System.ComponentModel.CancelEventArgs e = new System.ComponentModel.CancelEventArgs();
                this.sm_clickedDelete(sender, e);
                // The result is the inverse of Cancel: true means the delete may go ahead. For
                // example, a subscriber that sets Cancel to true makes this return false.
                return !e.Cancel;
            }
            // A null sender or an event with no subscribers counts as no objection.
            return true;
        }
        #endregion
        #endregion
        #region Eventhandler
        #region Anzeigen
        /// <summary>
        /// Eventhandler zum Anzeigen des Objektexplorer_Ereignis, tritt auf wenn Objektexplorer angezeigt wird
        /// </summary>
        /// <param name="sender">Sendende Methode</param>
        /// <param name="e">EventArgument</param>
        private void EventHandler_ToolStripMenuItem_Objektexplorer_Click(System.Object sender, System.EventArgs e)
        {
            // This toggles the bar by passing the negation of its current Visible value, with true
            // as the second argument; the full-screen handler passes false there instead.
            sm_showObjektExplorer(!_barObjectExplorer.Visible, true);
        }
        /// <summary>
        /// Eventhandler zum Anzeigen des PropertyWindow_Ereignis, tritt auf wenn PropertyWindow angezeigt wird
        /// </summary>
        /// <param name="sender">Sendende Methode</param>
        /// <param name="e">EventArgument</param>
        private void EventHandler_ToolStripMenuItem_PropertyWindow_Click(System.Object sender, System.EventArgs e)
        {
            // This uses the same toggle pattern as the object explorer, but it reads the
            // visibility of _barPropertyWindow.
            this.sm_showPropertyWindow(!this._barPropertyWindow.Visible, true);
        }
        /// <summary>
        /// Eventhandler zum Anzeigen des PropertyWindow_Ereignis, tritt auf wenn PropertyWindow angezeigt wird
        /// </summary>
        /// <param name="sender">Sendende Methode</param>
        /// <param name="e">EventArgument</param>
        private void EventHandler_ToolStripMenuItem_View_FullScreen_Click(System.Object sender, System.EventArgs e)
        {
            // There is no catch block here, so an exception from either show call reaches the
            // caller. The finally block still resets both flags.
            try
            {
                // If either bar is visible, value is false and both bars are hidden; only when
                // both are already hidden are both shown again. For example, explorer visible and
                // property window hidden gives value false, which hides the explorer and leaves
                // the property window hidden.
                bool value = !(this._barObjectExplorer.Visible || this._barPropertyWindow.Visible);
                // The wait cursor and layout-wait flags are set before both show calls, so the two
                // bar changes run under a single wait state.
                this.sm_useWaitCursor = true;
                this.sm_waitOnLayout = true;
                this.sm_showObjektExplorer(value, false);
                this.sm_showPropertyWindow(value, false);
            }
            finally
            {
                // These are reset in finally so that a throwing show call cannot leave the wait
                // cursor or the layout flag switched on.
                this.sm_useWaitCursor = false;
                this.sm_waitOnLayout = false;
            }
        }
        #region IxSocialMapPerspective
        /// <summary>
        /// Eventhandler zum Anzeigen des toolStripButton_Action_Click_Ereignis, tritt auf wenn toolStripButton_Action_Click angezeigt wird
        /// </summary>
        /// <param name="sender">Sendende Methode</param>
        /// <param name="e">EventArgument</param>
        private void EventHandler_workStateChangend(System.Object sender, System.EventArgs e)
        {
            // This keeps the two toolbar action buttons in line with the work area's current
            // state. In the move branch, Couple is unchecked and enabled, while Move's Enabled
            // value is left as it was.
            if (sm_workArea.sm_workState == SM_WorkStates.move)
            {
                _ToolStripButton_Action_Move.Checked = true;
                _ToolStripButton_Action_Couple.Checked = false;
                _ToolStripButton_Action_Couple.Enabled = true;
            }
            else if (sm_workArea.sm_workState == SM_WorkStates.couple)
            {

                // In couple mode, both buttons are enabled and only Couple is checked.
                _ToolStripButton_Action_Couple.Checked = true;
                _ToolStripButton_Action_Couple.Enabled = true;
                _ToolStripButton_Action_Move.Checked = false;
                _ToolStripButton_Action_Move.Enabled = true;
            }
            else if (sm_workArea.sm_workState == SM_WorkStates.anheften || sm_workArea.sm_workState == SM_WorkStates.none)
            {
                // For anheften or none, both buttons are unchecked and disabled. A work state that
                // matches none of these branches leaves the buttons unchanged.
                _ToolStripButton_Action_Couple.Checked = false;
                _ToolStripButton_Action_Couple.Enabled = false;
                _ToolStripButton_Action_Move.Checked = false;
                _ToolStripButton_Action_Move.Enabled = false;
            }
        }
        #endregion
        #region Menüeinträge->Projekte
        /// <summary>
        /// Eventhandler zum Anzeigen des ToolStripMenuItem_Hypothesenverwaltung_Click_Ereignis, tritt auf wenn ToolStripMenuItem_Hypothesenverwaltung_Click angezeigt wird
        /// </summary>
        /// <param name="sender">Sendende Methode</param>
        /// <param name="e">EventArgument</param>
        private void EventHandler_ToolStripMenuItem_Case_ApplicationClose_Click(System.Object sender, System.EventArgs e)
        {
            ((Form)sm_window).Close();
        }
        /// <summary>
        /// Eventhandler zum Anzeigen des ToolStripMenuItem_Hypothesenverwaltung_Click_Ereignis, tritt auf wenn ToolStripMenuItem_Hypothesenverwaltung_Click angezeigt wird
        /// </summary>
        /// <param name="sender">Sendende Methode</param>
        /// <param name="e">EventArgument</param>
        private void EventHandler_ToolStripMenuItem_Case_Close_Click(System.Object sender, System.EventArgs e)
        {
            // The method writes to the logbook on entry and again in finally, so both log lines
            // appear even when closing fails.
            DebugLogbook.write(LogbookActions.MethodContent);
            try
            {
                // The case is closed through the case data store, using the work area's current
                // case and history GUIDs; the work area supplies both values.
                sm_perspectiveData.sm_caseData.sm_close(this.sm_workArea.sm_caseGuid, this.sm_workArea.sm_historyGuid);
            }
            catch (Exception ex)
            {
                // The error is logged and shown to the user but not rethrown, so the menu click
                // itself always completes.
                DebugLogbook.write(ex);
                SocialMap.Core.Functions.SM_MessageBoxFunctions.showMessageBox(ex);
            }
            finally
            {
                DebugLogbook.write(LogbookActions.MethodContent);
            }
        }
        /// <summary>
        /// Eventhandler zum Anzeigen des ToolStripMenuItem_Hypothesenverwaltung_Click_Ereignis, tritt auf wenn ToolStripMenuItem_Hypothesenverwaltung_Click angezeigt wird
        /// </summary>
        /// <param name="sender">Sendende Methode</param>
        /// <param name="e">EventArgument</param>
        private void EventHandler_ToolStripMenuItem_Case_New_Click(System.Object sender, System.EventArgs e)
        {
            // The license module is checked before the user right. An unlicensed install therefore
            // shows the numbered license message and never reaches the rights check.
            if (!sm_license.IsModuleRegistered("NewWindow"))
            {
                CALDARIX.Functions.MessageBoxFunctions.showMessageBox(98);
                return;
            }
            // The right is identified by a fixed GUID string, and the current user must hold it to
            // create a case.
            if (!this.sm_perspectiveData.sm_userData.sm_currentUser.sm_existsRight("C6E86166-DA30-4F09-BDF4-CF36F370F6CB"))
            {
                CALDARIX.Functions.MessageBoxFunctions.showMessageBox("socialmap.messages.missingrights.createcase", CALDARIX.Functions.MessageBoxenTypes.WarningOk);
                return;
            }
            // The new-case window opens only after both the license check and the rights check
            // have passed.
            this.sm_showNewCaseWindow();
        }
        /// <summary>
        /// Eventhandler zum Anzeigen des ToolStripMenuItem_Hypothesenverwaltung_Click_Ereignis, tritt auf wenn ToolStripMenuItem_Hypothesenverwaltung_Click angezeigt wird
        /// </summary>
        /// <param name="sender">Sendende Methode</param>
        /// <param name="e">EventArgument</param>
        private void EventHandler_ToolStripMenuItem_Edit_Connections_Click(System.Object sender, System.EventArgs e)
        {
            // When the module is not licensed, no message is shown. Instead the clicked menu item
            // is hidden and disabled so it is not offered again; any other kind of sender simply
            // returns.
            if (!sm_license.IsModuleRegistered("manage_datasource"))
            {
                if (sender is ToolStripMenuItem)
                    (sender as ToolStripMenuItem).Visible = (sender as ToolStripMenuItem).Enabled = false;
                return;
            }
            // Managing data sources needs its own right, held by the current user, which is
            // checked after the license.
            if (!sm_perspectiveData.sm_userData.sm_currentUser.sm_existsRight("EBE51CAC-16B9-427E-9B11-5832CA55F1B6"))
            {
                CALDARIX.Functions.MessageBoxFunctions.showMessageBox("socialmap.messages.missingrights.managedatasources", CALDARIX.Functions.MessageBoxenTypes.WarningOk);
                return;
            }
            // The data-source dialog is opened by the window, not by this panel.
            this.sm_window.sm_showDataSourceDialog();
        }
        /// <summary>
        /// Eventhandler zum Anzeigen des ToolStripMenuItem_Hypothesenverwaltung_Click_Ereignis, tritt auf wenn ToolStripMenuItem_Hypothesenverwaltung_Click angezeigt wird
        /// </summary>
        /// <param name="sender">Sendende Methode</param>
        /// <param name="e">EventArgument</param>
        private void EventHandler_ToolStripMenuItem_View_Hypothesis_Click(System.Object sender, System.EventArgs e)
        {
            try
            {
                // The using block disposes the dialog on every path, including when the command
                // below throws.
                using (SM_DialogCaseHypothesis hypothesendialog = new SM_DialogCaseHypothesis())
                {
                    hypothesendialog.sm_caseGuid = this.sm_workArea.sm_caseGuid;
                    hypothesendialog.sm_historyGuid = this.sm_workArea.sm_historyGuid;
                    hypothesendialog.sm_window = this.sm_window;
                    // This is a chained assignment. The stored hypothesis text for the current
                    // history is put into the dialog and also kept as oldText, so the original
                    // value stays available after the user edits it.
                    string oldText = hypothesendialog.sm_richtextboxText = this.sm_perspectiveData.sm_caseHypothesis.sm_get(this.sm_workArea.sm_historyGuid);
                    // The dialog is modal and owned by the main window. Any result other than OK
                    // discards the user's edits without changing anything.
                    if (((Form)hypothesendialog).ShowDialog((IWin32Window)this.sm_window) == System.Windows.Forms.DialogResult.OK)
                    {
                        // The change is not written directly. It goes through a command that
                        // receives both the new text and the oldText captured before the dialog
                        // opened, and the command manager runs it and records it.
                        SM_CaseHypothesisChangeCommand command = new SM_CaseHypothesisChangeCommand(this.sm_perspectiveData, this.sm_workArea.sm_historyGuid);
                        command.sm_setParameter(hypothesendialog.sm_richtextboxText, oldText);
                        base.sm_commandManager.executeAndAdd(command);
                    }
                }
            }
            catch (Exception ex)
            {
                DebugLogbook.write(ex);
                SocialMap.Core.Functions.SM_MessageBoxFunctions.showMessageBox(ex);
            }
        }
        /// <summary>
        /// Eventhandler zum Anzeigen des Tool_Button_Aussehen_Ereignis, tritt auf wenn Tool_Button_Aussehen angezeigt wird
        /// </summary>
        /// <param name="sender">Sendende Methode</param>
        /// <param name="e">EventArgument</param>
        private void EventHandler_ToolStripMenuItem_MausModus_Click(System.Object sender, System.EventArgs e)
        {
            try
            {
                // The sender is a DotNetBar item whose Tag carries the SM_WorkStates value for
                // that mode. Items without a Tag are ignored.
                DevComponents.DotNetBar.BaseItem tsi = sender as DevComponents.DotNetBar.BaseItem;
                if (tsi != null && tsi.Tag != null)
                    this.sm_workArea.sm_workState = (SM_WorkStates)tsi.Tag;
                tsi = null;
            }
            catch (Exception ex)
            {
                DebugLogbook.write(ex);
                SocialMap.Core.Functions.SM_MessageBoxFunctions.showMessageBox(ex);
            }
        }
        /// <summary>
        /// Raises the <see cref="E:ToolStripMenuItem_Export_DropDownOpening" /> event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void EventHandler_ToolStripMenuItem_Export_DropDownOpening(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Eventhandler zum Anzeigen des ToolStripMenuItem_View_Click_Ereignis, tritt auf wenn ToolStripMenuItem_View_Click angezeigt wird
        /// </summary>
        /// <param name="sender">Sendende Methode</param>
        /// <param name="e">EventArgument</param>
        private void EventHandler_ToolStripMenuItem_View_DropDownOpening(System.Object sender, System.EventArgs e)
        {
            // This chained assignment gives all seven View items the same Enabled value: they are
            // enabled only while a case is open in the work area.
            this._ToolStripMenuItem_View_PropertyWindow.Enabled
                 = this._ToolStripMenuItem_View_ObjectExplorer.Enabled
                 = this._ToolStripMenuItem_View_HypothesisWindow.Enabled
                 = this._ToolStripMenuItem_View_CollectorWindow.Enabled
                 = this._ToolStripMenuItem_View_FullSreen.Enabled
                 = this._ToolStripMenuItem_View_Genogram.Enabled
                 = this._ToolStripMenuItem_View_ShowCaseObjekts.Enabled
                 = this.sm_workArea.sm_isCaseOpen;
            // The Checked marks mirror the bars' visibility at the moment the menu opens, because
            // toggling a bar elsewhere does not update these items.
            this._ToolStripMenuItem_View_ObjectExplorer.Checked = this._barObjectExplorer.Visible;
            this._ToolStripMenuItem_View_PropertyWindow.Checked = this._barPropertyWindow.Visible;
            // The genogram item's state is refreshed every time the View menu opens.
            this.sm_checkAutoGenogram();
            // Full screen shows as checked only when the item is enabled and neither the explorer
            // nor the property window is visible. With no open case the item is disabled, so it is
            // never checked.
            this._ToolStripMenuItem_View_FullSreen.Checked = this._ToolStripMenuItem_View_FullSreen.Enabled && (!this.sm_objektExplorer.sm_visible && !this.sm_propertyWindow.sm_visible);
        }
        /// <summary>
        /// Eventhandler zum Anzeigen des Edit_DropDownOpening_Ereignis, tritt auf wenn Edit_DropDownOpening angezeigt wird
        /// </summary>
        /// <param name="sender">Sendende Methode</param>
        /// <param name="e">EventArgument</param>
        private void Eventhandler_ToolStripMenuItem_Modi_DropDownOpening(System.Object sender, System.EventArgs e)
        {
            // The mode items are enabled only while a case is open. Their Checked state follows
            // the work area's current state, so at most one of the two is checked.
            this._ToolStripMenuItem_Action_Move.Enabled = this.sm_workArea.sm_isCaseOpen;
            this._ToolStripMenuItem_Action_Move.Checked = (this.sm_workArea.sm_workState == SM_WorkStates.move);
            this._ToolStripMenuItem_Action_Couple.Enabled = this.sm_workArea.sm_isCaseOpen;
            this._ToolStripMenuItem_Action_Couple.Checked = (this.sm_workArea.sm_workState == SM_WorkStates.couple);
        }
        /// <summary>
        /// Handles the DropDownOpening event of the ToolStripMenuItem_Case control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void EventHandler_ToolStripMenuItem_Case_DropDownOpening(System.Object sender, System.EventArgs e)
        {
            // Item states differ depending on whether a user is logged in through the
            // perspective's user data.
            if (this.sm_perspectiveData.sm_userData.SM_UserAngemeldet())
            {
                // Rename, print, close, export and save all share one Enabled value, taken from
                // sm_showSurface.
                this._ToolStripMenuItem_Project_CurrentProject_Rename.Enabled
                   = this._ToolStripMenuItem_Project_Print.Enabled
                   = this._ToolStripMenuItem_Project_Close.Enabled
                   = this._ToolStripMenuItem_Project_ImportExport_Export.Enabled
                   = this._ToolStripMenuItem_Project_Save.Enabled
                   = this.sm_showSurface;

                // The page-setup item is both shown and enabled only when extended printing is not
                // available, so with extended printing it disappears completely.
                this._ToolStripMenuItem_Project_PageSetup.Visible
                   = this._ToolStripMenuItem_Project_PageSetup.Enabled
                   = !sm_isExtendPrintingAvaiable;
            }
            else
            {
                // With no logged-in user, the sender is treated as a ToolStripMenuItem and its
                // drop-down items are disabled.
                ToolStripMenuItem tsmi = sender as ToolStripMenuItem;
                // The loop stops before the last item, so that item keeps its current state. For
                // example, with 5 items, indexes 0 to 3 are disabled and index 4 is not touched.
                for (int i = 0; i < tsmi.DropDownItems.Count - 1; i++)
                {
                    tsmi.DropDownItems[i].Enabled = false;
                }
            }
        }
        /// <summary>
        /// Handles the DropDownOpening event of the ToolStripMenuItem_Case_Save control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void EventHandler_ToolStripMenuItem_Case_Save_DropDownOpening(object sender, EventArgs e)
        {
            // Each save target needs the parent button to be enabled and its connector to be
            // available. For example, with the parent enabled, a flat-file connector present and
            // no database connector, Network is off and Local is on.
            this._ToolStripMenuItem_Case_Save_Network.Enabled = (sender as MenuButtonItemCALDARIX).Enabled && this.sm_perspectiveData.sm_connectorData.sm_isAvailableDatabaseConnector;
            this._ToolStripMenuItem_Case_Save_Local.Enabled = (sender as MenuButtonItemCALDARIX).Enabled && this.sm_perspectiveData.sm_connectorData.sm_isAvailableFlatFileConnector;
            // This line must come after the Local line, because Save-As-Local simply copies the
            // Enabled value just computed for Local.
            this._ToolStripMenuItem_Case_Save_LocalUnder.Enabled = (sender as MenuButtonItemCALDARIX).Enabled && this._ToolStripMenuItem_Case_Save_Local.Enabled;
        }
        /// <summary>
        /// Raises the <see cref="E:ToolStripMenuItem_Case_Open_DropDownOpening" /> event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void EventHandler_ToolStripMenuItem_Case_Open_DropDownOpening(object sender, EventArgs e)
        {
            // The open targets follow the same rule as the save targets: the parent must be
            // enabled and the matching connector must be available.
            this._ToolStripMenuItem_Case_Open_Local.Enabled = (sender as MenuButtonItemCALDARIX).Enabled && this.sm_perspectiveData.sm_connectorData.sm_isAvailableFlatFileConnector;
            this._ToolStripMenuItem_Case_Open_Network.Enabled = (sender as MenuButtonItemCALDARIX).Enabled && this.sm_perspectiveData.sm_connectorData.sm_isAvailableDatabaseConnector;
        }
        #endregion
        #region Menüeinträge->Ansicht
        /// <summary>
        /// Eventhandler zum Anzeigen des ToolStripMenuItem_VGDaten_Click_Ereignis, tritt auf wenn ToolStripMenuItem_VGDaten_Click angezeigt wird
        /// </summary>
        /// <param name="sender">Sendende Methode</param>
        /// <param name="e">EventArgument</param>
        private void EventHandler_ToolStripMenuItem_View_DataCollector_Click(System.Object sender, System.EventArgs e)
        {
            // Update forces pending repaints of the panel and the window before the long-running
            // modal dialog takes over the message loop.
            this.Update();
            ((System.Windows.Forms.Control)this.sm_window).Update();
            // The wait cursor stays on for the whole life of the dialog and is cleared in finally.
            this.sm_useWaitCursor = true;
            // The current break flag is saved so that finally can restore exactly this value,
            // whatever happens in between.
            bool breakingYet = this.sm_propertyWindow.sm_break;
            try
            {
                using (SM_DialogDataCollector dialog = new SM_DialogDataCollector())
                {
                    // The dialog takes the DotNetBar manager's color scheme, so it matches the
                    // main window's look.
                    dialog.colorScheme = _dotNetBarManager.ColorScheme;
                    dialog.sm_caseGuid = this.sm_workArea.sm_caseGuid;
                    dialog.sm_historyGuid = this.sm_workArea.sm_historyGuid;
                    dialog.sm_window = this.sm_window;
                    dialog.sm_socialmapPerspective = this.sm_socialmapPerspective;
                    // Each of these four tab pages appears only when the matching dimension point
                    // is enabled on both containers and objects. For example, data shown on
                    // containers but not on objects hides the data tab.
                    dialog.SM_ShowDataTabPage = this.sm_workArea.sm_showDataDimensionPointOnContainer && this.sm_workArea.sm_showDataDimensionPointOnObjekts;
                    dialog.SM_ShowEventTabPage = this.sm_workArea.sm_showEventsDimensionPointOnContainer && this.sm_workArea.sm_showEventsDimensionPointOnObjekts;
                    dialog.SM_ShowResultTabPage = this.sm_workArea.sm_showResultsDimensionPointOnContainer && this.sm_workArea.sm_showResultsDimensionPointOnObjekts;
                    dialog.SM_ShowHypothesisForObjectsTabPage = this.sm_workArea.sm_showHypothesisDimensionPointOnContainer && this.sm_workArea.sm_showHypothesisDimensionPointOnObjekts;
                    // The person-data, relation-hypothesis and new-data tabs are shown in every
                    // case.
                    dialog.sm_showPersonDataTabPage = true;
                    dialog.SM_ShowHypothesisForRelationTabPage = true;
                    dialog.SM_ShowNewDataTabPage = true;
                    // The property window's break flag is held at true for as long as the dialog
                    // is open.
                    this.sm_propertyWindow.sm_break = true;
                    // The dialog is shown modally without an explicit owner, unlike the hypothesis
                    // dialog, which passes the window.
                    dialog.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                DebugLogbook.write(ex);
                SocialMap.Core.Functions.SM_MessageBoxFunctions.showMessageBox(ex);
            }
            finally
            {
                // The saved break flag is restored in finally, so an exception from the dialog
                // cannot leave the property window stuck in break mode.
                this.sm_propertyWindow.sm_break = breakingYet;
                this.sm_useWaitCursor = false;
            }
        }
        /// <summary>
        /// Eventhandler zum Anzeigen des EigenschaftenFenster_CloseEventHandler_Ereignis, tritt auf wenn EigenschaftenFenster.CloseEventHandler angezeigt wird
        /// </summary>
        /// <param name="sender">Sendende Methode</param>
        /// <param name="e">EventArgument</param>
        private void EventHandler_EigenschaftenFenster_CloseEventHandler(System.Object sender, System.EventArgs e)
        {
            // Closing the property window reuses the menu toggle. Because the bar is still visible
            // at that point, the toggle hides it.
            this.EventHandler_ToolStripMenuItem_PropertyWindow_Click(sender, e);
        }
        /// <summary>
        /// Eventhandler zum Anzeigen des ObjektExplorer_CloseEventHandler_Ereignis, tritt auf wenn ObjektExplorer.CloseEventHandler angezeigt wird
        /// </summary>
        /// <param name="sender">Sendende Methode</param>
        /// <param name="e">EventArgument</param>
        private void EventHandler_ObjektExplorer_CloseEventHandler(System.Object sender, System.EventArgs e)
        {
            // For the object explorer, the toggle reads the explorer control's own sm_visible
            // value rather than the bar's Visible value.
            sm_showObjektExplorer(!this.sm_objektExplorer.sm_visible, true);
        }
        #endregion
        #region Menüeinträge->Werkzeuge
        /// <summary>
        /// Eventhandler zum Anzeigen des Optionen_Click_Ereignis, tritt auf wenn Optionen_Click angezeigt wird
        /// </summary>
        /// <param name="sender">Sendende Methode</param>
        /// <param name="e">EventArgument</param>
        private void EventHandler_ToolStripMenuItem_Edit_Settings_Options_Click(System.Object sender, System.EventArgs e)
        {
            try
            {
                // The options dialog is modal and disposed by the using block. Its only input is
                // the window.
                using (SM_DialogOptions es = new SM_DialogOptions())
                {
                    // The dialog receives the main window, which is all the context it is given.
                    es.sm_window = sm_window;
                    es.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                DebugLogbook.write(ex);
                SocialMap.Core.Functions.SM_MessageBoxFunctions.showMessageBox(ex);
            }
        }
        /// <summary>
        /// Eventhandler zum Anzeigen des Optionen_Click_Ereignis, tritt auf wenn Optionen_Click angezeigt wird
        /// </summary>
        /// <param name="sender">Sendende Methode</param>
        /// <param name="e">EventArgument</param>
        private void EventHandler_ToolStripMenuItem_Edit_UserData_Click(object sender, EventArgs e)
        {
            // Showing the user-data dialog is left entirely to the window, with no license or
            // rights check here.
            sm_window.sm_showUserDataDialog();
        }
        /// <summary>
        /// Raises the <see cref="E:ToolStripMenuItem_Case_Properties_Click" /> event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void EventHandler_ToolStripMenuItem_Case_Properties_Click(object sender, EventArgs e)
        {
            try
            {
                // All persistence happens inside the OK branch, so cancelling the dialog changes
                // neither the models nor storage.
                using (SocialMap.SocialMapPerspective2.Controls.Dialogs.SM_DialogCaseProperties dialog = new SocialMap.SocialMapPerspective2.Controls.Dialogs.SM_DialogCaseProperties())
                {
                    // The dialog edits a clone of the case model, so the live model changes only
                    // through the explicit copies below. The history model, by contrast, is passed
                    // in directly.
                    dialog.sm_caseController = this.sm_caseModel.sm_clone();
                    dialog.sm_historyController = this.sm_historyModel;
                    dialog.sm_socialmapPerspective = this.sm_socialmapPerspective;
                    dialog.sm_window = this.sm_window;
                    dialog.colorScheme = this._dotNetBarManager.ColorScheme;
                    // Everything below runs only when the user confirms with OK.
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        this.sm_useWaitCursor = true;
                        // The progress bar is started with a count of 6 under the key
                        // "caseproperties". The six step calls are at the start, after the
                        // history, after opening the connector, after the header, after the rights
                        // and in finally, followed by end.
                        sm_window.sm_progressBar.start(6, "caseproperties");
                        sm_window.sm_progressBar.step("caseproperties");
                        // A history change is saved only if the user holds the required right on
                        // this case. Without it, only a warning is logged and the user is not
                        // told.
                        if (dialog.sm_isHistoryDataChanged)
                        {
                            if (sm_caseModel.sm_existsRight(sm_perspectiveData.sm_userData.sm_currentUser, "DBE91B23-2D2B-47CE-BD96-9FBC0D488A4B"))
                            {
                                sm_perspectiveData.sm_historyData.sm_update(dialog.sm_historyController);
                            }
                            else
                            {
                                DebugLogbook.write(LogbookActions.MethodContent, LogbookStates.Warning, "can't change historydata by user, missing the right \n\t user = {0} \n\t right = {1}", sm_perspectiveData.sm_userData.sm_currentUser.sm_guid, "DBE91B23-2D2B-47CE-BD96-9FBC0D488A4B");
                            }
                        }
                        sm_window.sm_progressBar.step("caseproperties");
                        try
                        {
                            // The last used connector is opened and put into write mode only when
                            // case data or rights changed and the case has already been saved. The
                            // finally block checks the same condition to close it again, so each
                            // open is paired with a close.
                            if (dialog.sm_isCaseDataChanged || dialog.sm_isCaseRightsChanged)
                            {
                                if (sm_caseModel.sm_isSaved)
                                {
                                    sm_perspectiveData.sm_connectorData.sm_lastUsedConnector.sm_open();
                                    sm_perspectiveData.sm_connectorData.sm_lastUsedConnector.sm_startWrite();
                                }
                            }
                            sm_window.sm_progressBar.step("caseproperties");
                            //Case Header
                            if (dialog.sm_isCaseDataChanged)
                            {
                                // A header change needs its own right on the case. Without it, a
                                // warning is logged and the dialog's name and record key are
                                // dropped.
                                if (sm_caseModel.sm_existsRight(sm_perspectiveData.sm_userData.sm_currentUser, "96AF79DC-BBD8-480D-B189-A8A399056C92"))
                                {
                                    // Name and record key are copied from the clone into the live
                                    // model before the update.
                                    sm_caseModel.sm_name = dialog.sm_caseController.sm_name;
                                    sm_caseModel.sm_recordKey = dialog.sm_caseController.sm_recordKey;
                                    // The connector is passed only for a saved case. An unsaved
                                    // case gets null, because no connector was opened for it
                                    // above.
                                    sm_perspectiveData.sm_caseData.sm_update(dialog.sm_caseController, sm_caseModel.sm_isSaved ? sm_perspectiveData.sm_connectorData.sm_lastUsedConnector : null);
                                }
                                else
                                {
                                    DebugLogbook.write(LogbookActions.MethodContent, LogbookStates.Warning, "can't change CaseHeader by user, missing the right \n\t user = {0} \n\t right = {1}", sm_perspectiveData.sm_userData.sm_currentUser.sm_guid, "96AF79DC-BBD8-480D-B189-A8A399056C92");
                                }
                            }
                            sm_window.sm_progressBar.step("caseproperties");

                            if (dialog.sm_isCaseRightsChanged)
                            {
                                // The live access list is cleared and refilled in place from the
                                // clone, so any other reference to this list sees the new entries.
                                sm_caseModel.sm_accessControlList.Clear();
                                sm_caseModel.sm_accessControlList.AddRange(dialog.sm_caseController.sm_accessControlList);
                                // The rights update is always given the last used connector.
                                sm_perspectiveData.sm_caseData.sm_update(sm_caseModel, sm_caseModel.sm_accessControlList, sm_perspectiveData.sm_connectorData.sm_lastUsedConnector);
                            }
                            sm_window.sm_progressBar.step("caseproperties");
                        }
                        finally
                        {
                            // The connector is released here, in finally, so it is closed even
                            // when one of the updates throws. The exception still goes on to the
                            // outer catch.
                            if (dialog.sm_isCaseDataChanged || dialog.sm_isCaseRightsChanged)
                            {
                                if (sm_caseModel.sm_isSaved)
                                {
                                    sm_perspectiveData.sm_connectorData.sm_lastUsedConnector.sm_endWrite();
                                    sm_perspectiveData.sm_connectorData.sm_lastUsedConnector.sm_close();
                                }
                            }
                            // The last step and end call complete the count of 6 started above,
                            // and the wait cursor is cleared on every path.
                            sm_window.sm_progressBar.step("caseproperties");
                            sm_window.sm_progressBar.end("caseproperties");
                            this.sm_useWaitCursor = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors anywhere in the dialog or the updates are logged and shown but not
                // rethrown.
                DebugLogbook.write(ex);
                SM_MessageBoxFunctions.showMessageBox(ex);
            }
        }
        /// <summary>
        /// Eventhandler zum Anzeigen des ToolStripMenuItem_Anonym_Click_Ereignis, tritt auf wenn ToolStripMenuItem_Anonym_Click angezeigt wird
        /// </summary>
        /// <param name="sender">Sendende Methode</param>
        /// <param name="e">EventArgument</param>
        private void EventHandler_ToolStripMenuItem_View_Anonym_Click(System.Object sender, System.EventArgs e)
        {
            try
            {
                // This sets the Control UseWaitCursor property directly, not sm_useWaitCursor as
                // other handlers do, and resets it in finally.
                base.UseWaitCursor = true;
                // The view-state toggle is the only work done here; any failure is logged and
                // shown.
                this.sm_toggleViewState();
            }
            catch (Exception ex)
            {
                DebugLogbook.write(ex);
                SM_MessageBoxFunctions.showMessageBox(ex);
            }
            finally
            {
                base.UseWaitCursor = false;
            }
        }
        #endregion
        #region Menüeinträge->Importieren
        /// <summary>
        /// Raises the <see cref="E:SocialMap.SocialMapPerspective2.Controls.Maincontrols.SM_SocialMapMainPanel.Eventhadler_ToolStripMenuItem_Import_Click" /> event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void EventHandler_ToolStripMenuItem_Import_Click(object sender, EventArgs e)
        {
        }
        #endregion
        #region Menüeinträge->Exportieren
        /// <summary>
        /// Raises the <see cref="E:SocialMap.SocialMapPerspective2.Controls.Maincontrols.SM_SocialMapMainPanel.Eventhadler_ToolStripMenuItem_Export_Click" /> event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void EventHandler_ToolStripMenuItem_Export_Click(object sender, EventArgs e)
        {
            try
            {
                // The wizard's language file is registered before the wizard is created, so the
                // wizard pages can look up their texts.
                base.sm_addLanguageFile("SocialMap.SocialMapPerspective2.Exporter.Wizard.lang.xml");
                using (SocialMap.Core.Controls.Dialogs.SM_Wizard dialog = new SocialMap.Core.Controls.Dialogs.SM_Wizard())
                {
                    dialog.sm_window = this.sm_window;
                    // The translation key and namespace choose which texts the generic wizard
                    // shows.
                    dialog.translationKey = "export";
                    dialog.translationNameSpace = "socialmap.dialogwizard";
                    // The wizard starts on the export page, which supplies the rest of the flow.
                    dialog.sm_currentPage = new SM_ExportWizardPage();
                    dialog.ShowDialog();
                }
                // The progress bar is ended without a key after the wizard closes. This line is
                // skipped if the dialog throws.
                sm_window.sm_progressBar.end();
            }
            catch (Exception ex)
            {
                DebugLogbook.write(ex);
                SM_MessageBoxFunctions.showMessageBox(ex);
            }
        }
        #endregion
        #region Menüeinträge->Drucken
        /// <summary>
        /// Raises the <see cref="E:SocialMap.SocialMapPerspective2.Controls.Maincontrols.SM_SocialMapMainPanel.Eventhandler_ToolStripMenuItem_SeiteEinrichten_Click" /> event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void EventHandler_ToolStripMenuItem_SeiteEinrichten_Click(object sender, EventArgs e)
        {
            try
            {
                // The page-setup dialog is shown only when at least one printer is installed.
                // Otherwise a numbered message is shown instead.
                if (System.Drawing.Printing.PrinterSettings.InstalledPrinters != null && System.Drawing.Printing.PrinterSettings.InstalledPrinters.Count > 0)
                {
                    this.SM_PageSetupDialog.ShowDialog();
                }
                else
                {
                    CALDARIX.Functions.MessageBoxFunctions.showMessageBox(77);
                }
            }
            catch (Exception ex)
            {
                DebugLogbook.write(ex);
                SM_MessageBoxFunctions.showMessageBox(ex);
            }
        }
        #endregion
        #region Toolbar->Datei
        /// <summary>
        /// Raises the <see cref="E:ToolStripMenuItem_Case_Open_Click" /> event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void EventHandler_ToolStripButton_Case_Open_Click(object sender, EventArgs e)
        {
            // The toolbar open button prefers the database connector and uses the flat-file
            // connector only when no database connector exists. With neither available, the click
            // does nothing.
            if (this.sm_perspectiveData.sm_connectorData.sm_isAvailableDatabaseConnector)
            {
                this.EventHandler_ToolStripMenuItem_Case_Open_Network_Click(sender, e);
            }
            else if (this.sm_perspectiveData.sm_connectorData.sm_isAvailableFlatFileConnector)
            {
                this.EventHandler_ToolStripMenuItem_Case_Open_Local_Click(sender, e);
            }
        }
        /// <summary>
        /// Eventhandler zum Anzeigen des ToolStripMenuItem_Case_Open_Network_Click_Ereignis, tritt auf wenn ToolStripMenuItem_Case_Open_Network_Click angezeigt wird
        /// </summary>
        /// <param name="sender">Sendende Methode</param>
        /// <param name="e">EventArgument</param>
        private void EventHandler_ToolStripMenuItem_Case_Open_Network_Click(System.Object sender, System.EventArgs e)
        {
            try
            {
                // The network open path checks the same license module and right as the local open
                // path.
                if (!sm_license.IsModuleRegistered("OpenWindow"))
                {
                    CALDARIX.Functions.MessageBoxFunctions.showMessageBox(98);
                    return;
                }
                if (!this.sm_perspectiveData.sm_userData.sm_currentUser.sm_existsRight("EF33700B-02A6-402F-A2DE-486943D57571"))
                {
                    CALDARIX.Functions.MessageBoxFunctions.showMessageBox("socialmap.messages.missingrights.caseopen", CALDARIX.Functions.MessageBoxenTypes.WarningOk);
                    return;
                }
                // The database connector is checked again here because this handler can also be
                // reached from the menu. Without it, a NotSupportedException is thrown and then
                // shown by the catch below.
                if (!sm_perspectiveData.sm_connectorData.sm_isAvailableDatabaseConnector)
                {
                    throw new NotSupportedException("no SQL connection open");
                }
                // The database open-case dialog is shown once every check has passed.
                this.sm_showDataBaseOpenCaseDialog(true);
            }
            catch (Exception ex)
            {
                DebugLogbook.write(ex);
                SM_MessageBoxFunctions.showMessageBox(ex);
            }
        }
        /// <summary>
        /// Eventhandler zum Anzeigen des ToolStripMenuItem_Project_From_Click_Ereignis, tritt auf wenn ToolStripMenuItem_Project_From_Click angezeigt wird
        /// </summary>
        /// <param name="sender">Sendende Methode</param>
        /// <param name="e">EventArgument</param>
        public void EventHandler_ToolStripMenuItem_Case_Open_Local_Click(System.Object sender, System.EventArgs e)
        {
            // This handler is public. It performs the same license and rights checks as the
            // network path, but no connector check.
            try
            {
                if (!sm_license.IsModuleRegistered("OpenWindow"))
                {
                    CALDARIX.Functions.MessageBoxFunctions.showMessageBox(98);
                    return;
                }
                if (!this.sm_perspectiveData.sm_userData.sm_currentUser.sm_existsRight("EF33700B-02A6-402F-A2DE-486943D57571"))
                {
                    CALDARIX.Functions.MessageBoxFunctions.showMessageBox("socialmap.messages.missingrights.caseopen", CALDARIX.Functions.MessageBoxenTypes.WarningOk);
                    return;
                }
                // The file-based open dialog is shown once both checks pass.
                this.sm_showFileOpenCaseDialog();
            }
            catch (Exception ex)
            {
                DebugLogbook.write(ex);
                SM_MessageBoxFunctions.showMessageBox(ex);
            }
        }
        /// <summary>
        /// Eventhandler zum Anzeigen des ToolStripMenuItem_Case_Save_Network_Click_Ereignis, tritt auf wenn ToolStripMenuItem_Case_Save_Network_Click angezeigt wird
        /// </summary>
        /// <param name="sender">Sendende Methode</param>
        /// <param name="e">EventArgument</param>
        private void EventHandler_ToolStripMenuItem_Case_Save_Network_Click(System.Object sender, System.EventArgs e)
        {
            try
            {
                // The method is logged on entry and again in finally, so both lines appear even
                // after an early return.
                DebugLogbook.write(LogbookActions.MethodContent, LogbookStates.Information);
                // Saving needs the "SaveWindow" license module, which is checked before the case
                // right.
                if (!sm_license.IsModuleRegistered("SaveWindow"))
                {
                    CALDARIX.Functions.MessageBoxFunctions.showMessageBox(98);
                    return;
                }
                // The right is checked against this case for sm_currentUser. It is the same right
                // that the properties dialog requires for changing history data.
                if (!this.sm_caseModel.sm_existsRight(this.sm_currentUser, "DBE91B23-2D2B-47CE-BD96-9FBC0D488A4B"))
                {
                    CALDARIX.Functions.MessageBoxFunctions.showMessageBox("socialmap.messages.missingrights.create_history", CALDARIX.Functions.MessageBoxenTypes.WarningOk);
                    return;
                }
                // The save window is opened with the database connector type.
                this.sm_showSaveWindow(SocialMap.Core.Interfaces.Connector.SM_DataConnectorType.Database);
            }
            catch (Exception ex)
            {
                DebugLogbook.write(ex);
                SM_MessageBoxFunctions.showMessageBox(ex);
            }
            finally
            {
                DebugLogbook.write(LogbookActions.MethodContent, LogbookStates.Information);
            }
        }
        /// <summary>
        /// Eventhandler zum Anzeigen des ToolStripMenuItem_Case_Save_Local_Click_Ereignis, tritt auf wenn ToolStripMenuItem_Case_Save_Local_Click angezeigt wird
        /// </summary>
        /// <param name="sender">Sendende Methode</param>
        /// <param name="e">EventArgument</param>
        private void EventHandler_ToolStripButton_Case_Save_Click(System.Object sender, System.EventArgs e)
        {
            // The toolbar save acts only while the work area is visible. It then dispatches on the
            // type of the last used connector, and any other connector type does nothing.
            if (this.sm_workArea.sm_visible)
            {
                if (this.sm_perspectiveData.sm_connectorData.sm_lastUsedConnector.sm_connectorType == SocialMap.Core.Interfaces.Connector.SM_DataConnectorType.Database)
                {
                    this.EventHandler_ToolStripMenuItem_Case_Save_Network_Click(sender, e);
                }
                else if (this.sm_perspectiveData.sm_connectorData.sm_lastUsedConnector.sm_connectorType == SocialMap.Core.Interfaces.Connector.SM_DataConnectorType.File)
                {
                    // For a file connector, the work is handed to the local save handler.
                    this.EventHandler_ToolStripMenuItem_Case_Save_Local_Click(sender, e);
                }
            }
        }
        #endregion
        /// <summary>
        /// Eventhandler zum Anzeigen des ToolStripMenuItem_View_ShowCaseObjekts_Click_Ereignis, tritt auf wenn ToolStripMenuItem_View_ShowCaseObjekts_Click angezeigt wird
        /// </summary>
        /// <param name="sender">Sendende Methode</param>
        /// <param name="e">EventArgument</param>
        private void EventHandler_ToolStripMenuItem_View_ShowCaseObjekts_Click(System.Object sender, System.EventArgs e)
        {
            // breakState starts as true, so if anything throws before the real value is read,
            // finally sets the break flag to true.
            bool breakState = true;
            try
            {
                DebugLogbook.write(LogbookActions.MethodContent, LogbookStates.Information);
                // The current break flag is saved so that finally can restore it after the dialog.
                breakState = this.sm_propertyWindow.sm_break;
                ((Control)this.sm_window).Update();
                // The pending repaints of the window and the panel are flushed before the modal
                // dialog opens.
                this.Update();
                using (SM_DialogCaseObjekts objektDialog = new SM_DialogCaseObjekts())
                {
                    objektDialog.sm_socialmapPerspective = this.sm_socialmapPerspective;
                    // This dialog takes the panel's own case and history GUIDs, not the work
                    // area's.
                    objektDialog.sm_caseGuid = this.sm_caseGuid;
                    objektDialog.sm_historyGuid = this.sm_historyGuid;
                    objektDialog.sm_window = this.sm_window;
                    // The property window is kept in break mode while the object dialog is open.
                    this.sm_propertyWindow.sm_break = true;
                    // The dialog is modal and owned by the main window.
                    objektDialog.ShowDialog((IWin32Window)this.sm_window);
                }
            }
            catch (Exception ex)
            {
                DebugLogbook.write(ex);
                SM_MessageBoxFunctions.showMessageBox(ex);
            }
            finally
            {
                // The saved break flag is restored, UseWaitCursor is reset and the exit is logged
                // on every path.
                this.sm_propertyWindow.sm_break = breakState;
                this.UseWaitCursor = false;
                DebugLogbook.write(LogbookActions.MethodContent, LogbookStates.Information);
            }
        }
        #endregion
        #endregion
    }
}
