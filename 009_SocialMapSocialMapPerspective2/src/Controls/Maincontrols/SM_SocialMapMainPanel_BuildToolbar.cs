/*
 * Builds the social map main panel's toolbar buttons and its two help-document menu entries, and
 * keeps the automatic-genogram button's caption key in step with the map's objects.
 * sm_createToolStripItems creates each button once, sets its caption key and click handler, and
 * gathers the buttons in sm_toolStripItems in display order, adding a debug button only in debug
 * mode. Enabled and Visible states come either from a one-time copy of sm_showSurface or from data
 * bindings to sm_showSurface on the panel and sm_showActionMenuItems on sm_workArea.
 * sm_canAutoGenerateGenogram decides whether an automatic genogram would be new, and
 * sm_checkAutoGenogram turns that into a create or update caption on both the menu item and the
 * toolbar button. sm_menuDocumentItems builds the manual entries on first access, each holding its
 * PDF path in Tag.
 */
#region

using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using CALDARIX.Controls.DotNetBar;
using CALDARIX.Functions;
using CALDARIX.Helpers;
using CALDARIX.Properties;
using SocialMap.Core.Functions;
using SocialMap.Core.Interfaces;

#endregion

namespace SocialMap.SocialMapPerspective2.Controls.Maincontrols
{
    public partial class SM_SocialMapMainPanel
    {
        /// <summary>
        /// Fills sm_toolStripItems with the toolbar buttons in display order: project buttons (new,
        /// open, save, print), then the mouse-mode actions (move, couple), then the view buttons
        /// (hypothesis, anonym, genogram, automatic genogram), then a debug button in debug mode.
        /// Each button field is created at most once, so a repeat call after the list was cleared
        /// reuses the existing buttons and does not attach their click handlers a second time.
        /// </summary>
        internal void sm_createToolStripItems()
        {
            // The list is built only when it is missing or empty; once it holds items, the call
            // returns without touching it, so buttons added or removed from it elsewhere stay as
            // they are.
            if (sm_toolStripItems == null || sm_toolStripItems.Count == 0)
            {
                #region _ToolStripButton_New

                // The null check keeps the button and its Click subscription unique; creating it
                // again would leave the old instance wired to the same handler.
                if (_ToolStripButton_New == null)
                {
                    _ToolStripButton_New = new MenuButtonItemCALDARIX();
                    _ToolStripButton_New.Image = SocialMap.Core.Properties.Resources.res_Bitmap_NewDocument16x16;
                    _ToolStripButton_New.ImageFixedSize = sm_menuImageSize;
                    _ToolStripButton_New.GlobalItem = true;
                    // With GlobalItem set, DotNetBar uses GlobalName to keep items with the same
                    // global name in step, so the perspective name is put in front of each suffix;
                    // for a perspective named "A" this button's global name becomes "A_new".
                    _ToolStripButton_New.GlobalName = $"{sm_socialmapPerspective.sm_perspectiveName}_new";
                    _ToolStripButton_New.Name = "_ToolStripButton_New";
                    // translationKey and translationNameSpace together select the caption text,
                    // here key "new" in the project menu namespace shared by the four project
                    // buttons.
                    _ToolStripButton_New.translationKey = "new";
                    _ToolStripButton_New.translationNameSpace = "socialmap.mainmenu.project";
                    _ToolStripButton_New.Click += EventHandler_ToolStripMenuItem_Case_New_Click;
                    _ToolStripButton_New.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
                    _ToolStripButton_New.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.None;
                }

                #endregion

                #region _ToolStripButton_Open

                if (_ToolStripButton_Open == null)
                {
                    _ToolStripButton_Open = new MenuButtonItemCALDARIX();
                    _ToolStripButton_Open.Image = Resources.res_Bitmap_openFolder16x16;
                    _ToolStripButton_Open.ImageFixedSize = sm_menuImageSize;
                    _ToolStripButton_Open.GlobalItem = true;
                    _ToolStripButton_Open.GlobalName = $"{sm_socialmapPerspective.sm_perspectiveName}_open";
                    _ToolStripButton_Open.Name = "_ToolStripButton_Open";
                    _ToolStripButton_Open.translationKey = "open";
                    _ToolStripButton_Open.translationNameSpace = "socialmap.mainmenu.project";
                    _ToolStripButton_Open.Click += EventHandler_ToolStripButton_Case_Open_Click;
                    _ToolStripButton_Open.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
                    _ToolStripButton_Open.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.None;
                }

                #endregion

                #region _ToolStripButton_Save

                if (_ToolStripButton_Save == null)
                {
                    _ToolStripButton_Save = new MenuButtonItemCALDARIX();
                    _ToolStripButton_Save.Image = Resources.res_Bitmap_save16x16;
                    _ToolStripButton_Save.Name = "_ToolStripButton_Save";
                    _ToolStripButton_Save.GlobalItem = true;
                    _ToolStripButton_Save.GlobalName = $"{sm_socialmapPerspective.sm_perspectiveName}_save";
                    _ToolStripButton_Save.ImageFixedSize = sm_menuImageSize;
                    // Save, like Print below, copies sm_showSurface once at creation, so its
                    // Enabled state does not follow later changes of sm_showSurface unless it is
                    // set again elsewhere.
                    _ToolStripButton_Save.Enabled = sm_showSurface;
                    _ToolStripButton_Save.translationKey = "save";
                    _ToolStripButton_Save.translationNameSpace = "socialmap.mainmenu.project";
                    _ToolStripButton_Save.Click += EventHandler_ToolStripButton_Case_Save_Click;
                    _ToolStripButton_Save.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
                    _ToolStripButton_Save.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.None;
                }

                #endregion

                #region _ToolStripButton_Print

                if (_ToolStripButton_Print == null)
                {
                    _ToolStripButton_Print = new MenuButtonItemCALDARIX();
                    _ToolStripButton_Print.Image = SocialMap.Core.Properties.Resources.res_Bitmap_Printer16x16;
                    _ToolStripButton_Print.Name = "_ToolStripButton_Print";
                    _ToolStripButton_Print.GlobalItem = true;
                    _ToolStripButton_Print.GlobalName = $"{sm_socialmapPerspective.sm_perspectiveName}_print";
                    _ToolStripButton_Print.ImageFixedSize = sm_menuImageSize;
                    _ToolStripButton_Print.translationKey = "print";
                    _ToolStripButton_Print.Enabled = sm_showSurface;
                    _ToolStripButton_Print.translationNameSpace = "socialmap.mainmenu.project";
                    _ToolStripButton_Print.Click += EventHandler_ToolStripMenuItem_Case_Print_Click;
                    _ToolStripButton_Print.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
                    _ToolStripButton_Print.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.None;
                }

                #endregion

                #region _ToolStripButton_Action_Move

                if (_ToolStripButton_Action_Move == null)
                {
                    _ToolStripButton_Action_Move = new MenuButtonItemCALDARIX();
                    // BeginGroup starts a new visual group, separating the action buttons from the
                    // project buttons before them.
                    _ToolStripButton_Action_Move.BeginGroup = true;
                    // Unlike Save and Print, Enabled is bound to the panel's sm_showSurface
                    // property; ReadValue pulls the current value into the button at once, so it
                    // starts in the right state instead of waiting for the first change.
                    _ToolStripButton_Action_Move.DataBindings.Add("Enabled", this, "sm_showSurface").ReadValue();
                    // Visibility follows sm_showActionMenuItems on sm_workArea, so sm_workArea
                    // must already exist when this method runs, or the binding cannot be set up.
                    _ToolStripButton_Action_Move.DataBindings.Add("Visible", sm_workArea, "sm_showActionMenuItems").ReadValue();
                    _ToolStripButton_Action_Move.Image = SocialMap.Core.Properties.Resources.res_Bitmap_Move16x16;
                    _ToolStripButton_Action_Move.Name = "_ToolStripButton_Action_Move";
                    _ToolStripButton_Action_Move.GlobalItem = true;
                    _ToolStripButton_Action_Move.GlobalName = $"{sm_socialmapPerspective.sm_perspectiveName}_move";
                    _ToolStripButton_Action_Move.ImageFixedSize = sm_menuImageSize;
                    _ToolStripButton_Action_Move.translationKey = "move";
                    _ToolStripButton_Action_Move.translationNameSpace = "socialmap.mainmenu.action";
                    // Tag carries the mouse mode this button selects; Move and Couple share one
                    // click handler, which tells them apart only by this SM_WorkStates value.
                    _ToolStripButton_Action_Move.Tag = SM_WorkStates.move;
                    // The same handler is attached to the Couple button, so changes to it affect
                    // both mouse-mode buttons.
                    _ToolStripButton_Action_Move.Click += EventHandler_ToolStripMenuItem_MausModus_Click;
                    _ToolStripButton_Action_Move.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
                    _ToolStripButton_Action_Move.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.None;
                }

                #endregion

                #region _ToolStripButton_Action_Couple

                if (_ToolStripButton_Action_Couple == null)
                {
                    _ToolStripButton_Action_Couple = new MenuButtonItemCALDARIX();
                    _ToolStripButton_Action_Couple.Image = SocialMap.Core.Properties.Resources.res_Bitmap_Connect16x16;
                    _ToolStripButton_Action_Couple.DataBindings.Add("Enabled", this, "sm_showSurface").ReadValue();
                    _ToolStripButton_Action_Couple.DataBindings.Add("Visible", sm_workArea, "sm_showActionMenuItems").ReadValue();
                    _ToolStripButton_Action_Couple.GlobalItem = true;
                    _ToolStripButton_Action_Couple.GlobalName = $"{sm_socialmapPerspective.sm_perspectiveName}_couple";
                    _ToolStripButton_Action_Couple.ImageFixedSize = sm_menuImageSize;
                    _ToolStripButton_Action_Couple.Name = "_ToolStripButton_Action_Couple";
                    _ToolStripButton_Action_Couple.translationKey = "couple";
                    _ToolStripButton_Action_Couple.translationNameSpace = "socialmap.mainmenu.action";
                    _ToolStripButton_Action_Couple.Tag = SM_WorkStates.couple;
                    _ToolStripButton_Action_Couple.Click += EventHandler_ToolStripMenuItem_MausModus_Click;
                    _ToolStripButton_Action_Couple.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
                    _ToolStripButton_Action_Couple.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.None;
                }

                #endregion

                #region _ToolStripButton_CaseHypothesis

                if (_ToolStripButton_CaseHypothesis == null)
                {
                    _ToolStripButton_CaseHypothesis = new MenuButtonItemCALDARIX();
                    // ImageAndText shows the caption beside the icon, as do the other view buttons
                    // below, while the project and action buttons use the default style.
                    _ToolStripButton_CaseHypothesis.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
                    // Starts the view group, separating it from the two action buttons.
                    _ToolStripButton_CaseHypothesis.BeginGroup = true;
                    _ToolStripButton_CaseHypothesis.DataBindings.Add("Enabled", this, "sm_showSurface").ReadValue();
                    _ToolStripButton_CaseHypothesis.GlobalItem = true;
                    _ToolStripButton_CaseHypothesis.GlobalName = $"{sm_socialmapPerspective.sm_perspectiveName}_casehypothesis";
                    _ToolStripButton_CaseHypothesis.ImageFixedSize = sm_menuImageSize;
                    _ToolStripButton_CaseHypothesis.Image = SocialMap.Core.Properties.Resources.res_Bitmap_Edit2_16x16;
                    // Name differs from the field name, so any lookup of this button by Name has
                    // to use "SM_ToolStripButton_FallHypothese".
                    _ToolStripButton_CaseHypothesis.Name = "SM_ToolStripButton_FallHypothese";
                    _ToolStripButton_CaseHypothesis.translationKey = "showhypothesiswindow";
                    _ToolStripButton_CaseHypothesis.translationNameSpace = "socialmap.mainmenu.view";
                    _ToolStripButton_CaseHypothesis.Click += EventHandler_ToolStripMenuItem_View_Hypothesis_Click;
                    _ToolStripButton_CaseHypothesis.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
                    _ToolStripButton_CaseHypothesis.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.None;
                }

                #endregion

                #region _ToolStripButton_View_Anonym

                // The anonym button has neither an Enabled binding nor a copied Enabled value, so
                // it stays enabled whether or not the surface is shown.
                if (_ToolStripButton_View_Anonym == null)
                {
                    _ToolStripButton_View_Anonym = new MenuButtonItemCALDARIX();
                    _ToolStripButton_View_Anonym.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
                    _ToolStripButton_View_Anonym.Image = SocialMap.Core.Properties.Resources.res_Bitmap_ProtectClose16x16;
                    _ToolStripButton_View_Anonym.Name = "_ToolStripMenuItem_View_Anonym";
                    _ToolStripButton_View_Anonym.GlobalItem = true;
                    _ToolStripButton_View_Anonym.GlobalName = $"{sm_socialmapPerspective.sm_perspectiveName}_anonym";
                    _ToolStripButton_View_Anonym.ImageFixedSize = sm_menuImageSize;
                    _ToolStripButton_View_Anonym.translationKey = "anonym";
                    _ToolStripButton_View_Anonym.translationNameSpace = "socialmap.mainmenu.view";
                    _ToolStripButton_View_Anonym.Click += EventHandler_ToolStripMenuItem_View_Anonym_Click;
                    _ToolStripButton_View_Anonym.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
                    _ToolStripButton_View_Anonym.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.None;
                }

                #endregion

                #region _ToolStripButton_View_Genogram

                if (_ToolStripButton_View_Genogram == null)
                {
                    _ToolStripButton_View_Genogram = new MenuButtonItemCALDARIX();
                    _ToolStripButton_View_Genogram.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
                    // Bound like the action buttons, so the genogram view button is enabled only
                    // while sm_showSurface is true.
                    _ToolStripButton_View_Genogram.DataBindings.Add("Enabled", this, "sm_showSurface").ReadValue(); 
                    _ToolStripButton_View_Genogram.Image = SocialMap.Core.Properties.Resources.res_Bitmap_Genogramm24x24;
                    _ToolStripButton_View_Genogram.Name = "_ToolStripButton_View_Genogram";
                    _ToolStripButton_View_Genogram.GlobalItem = true;
                    // The global name uses the suffix "_viewstyle" rather than the caption key
                    // "genogram"; other code that refers to this item by global name has to use
                    // that suffix.
                    _ToolStripButton_View_Genogram.GlobalName = $"{sm_socialmapPerspective.sm_perspectiveName}_viewstyle";
                    _ToolStripButton_View_Genogram.ImageFixedSize = sm_menuImageSize;
                    _ToolStripButton_View_Genogram.translationKey = "genogram";
                    _ToolStripButton_View_Genogram.translationNameSpace = "socialmap.mainmenu.view";
                    _ToolStripButton_View_Genogram.Click += EventHandler_ToolStripMenuItem_View_Genogram_Click;
                    _ToolStripButton_View_Genogram.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
                    _ToolStripButton_View_Genogram.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.None;
                }

                #endregion

                #region _ToolStripButton_View_GenogramAutomatic

                // The automatic-genogram button starts with the "createautogenogram" key;
                // sm_checkAutoGenogram later switches it between create and update.
                if (_ToolStripButton_View_GenogramAutomatic == null)
                {
                    _ToolStripButton_View_GenogramAutomatic = new MenuButtonItemCALDARIX();
                    _ToolStripButton_View_GenogramAutomatic.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
                    _ToolStripButton_View_GenogramAutomatic.Image = SocialMap.Core.Properties.Resources.res_Bitmap_GenogramAutomatic24x24;
                    _ToolStripButton_View_GenogramAutomatic.Name = "_ToolStripButton_View_GenogramAutomatic";
                    _ToolStripButton_View_GenogramAutomatic.GlobalItem = true;
                    _ToolStripButton_View_GenogramAutomatic.GlobalName = $"{sm_socialmapPerspective.sm_perspectiveName}_createautogenogram";
                    _ToolStripButton_View_GenogramAutomatic.ImageFixedSize = sm_menuImageSize;
                    _ToolStripButton_View_GenogramAutomatic.translationKey = "createautogenogram";
                    _ToolStripButton_View_GenogramAutomatic.translationNameSpace = "socialmap.mainmenu.view";
                    _ToolStripButton_View_GenogramAutomatic.Click += EventHandler_ToolStripMenuItem_View_AutoGenogram_Click;
                    _ToolStripButton_View_GenogramAutomatic.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
                    // The button starts hidden and has no Visible binding, so it appears only when
                    // other code sets Visible to true.
                    _ToolStripButton_View_GenogramAutomatic.Visible = false;
                    _ToolStripButton_View_GenogramAutomatic.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.None;
                }

                #endregion

                #region sm_toolStripItems

                // Capacity 11 covers the ten fixed buttons plus the optional debug button.
                sm_toolStripItems = new List<MenuButtonItemCALDARIX>(11);

                // The order of the Add calls is the order the buttons take in the toolbar, and
                // BeginGroup on Move and CaseHypothesis draws the group breaks at those positions.
                sm_toolStripItems.Add(this._ToolStripButton_New);
                sm_toolStripItems.Add(this._ToolStripButton_Open);
                sm_toolStripItems.Add(this._ToolStripButton_Save);
                sm_toolStripItems.Add(this._ToolStripButton_Print);

                // Added even while their Visible binding is false, so the list always holds all
                // ten fixed buttons whether or not they are shown.
                sm_toolStripItems.Add(this._ToolStripButton_Action_Move);
                sm_toolStripItems.Add(this._ToolStripButton_Action_Couple);

                sm_toolStripItems.Add(this._ToolStripButton_CaseHypothesis);
                sm_toolStripItems.Add(this._ToolStripButton_View_Anonym);
                sm_toolStripItems.Add(this._ToolStripButton_View_Genogram);
                sm_toolStripItems.Add(this._ToolStripButton_View_GenogramAutomatic);

                #endregion

                #region Debug

                // In debug mode an eleventh entry is added; outside it the list ends with the
                // automatic-genogram button.
                if (sm_perspectiveData.sm_isDebug)
                {
                    // The debug button is made anew each time the list is rebuilt and is not kept
                    // in a field, unlike the other buttons.
                    MenuButtonItemCALDARIX debugtest = new MenuButtonItemCALDARIX("DebugTest");
                    debugtest.BeginGroup = true;
                    debugtest.ImageFixedSize = sm_menuImageSize;
                    // Red text and its own group make the debug button stand apart from the normal
                    // toolbar.
                    debugtest.ForeColor = Color.Red;
                    debugtest.Click += this.debug_Click;
                    sm_toolStripItems.Add(debugtest);
                }

                #endregion
            }
        }

        /// <summary>
        /// True when an automatic genogram would be created rather than updated: the surface must
        /// be shown and no matching genogram object may exist yet.
        /// </summary>
        public bool sm_canAutoGenerateGenogram
        {
            get
            {
                // With no surface shown the getter returns false, so sm_checkAutoGenogram then
                // selects the "updateautogenogram" key.
                if (sm_showSurface)
                {
                    // An object counts as an existing genogram only when it is alive, has the
                    // Genogram view style and is not excluded from saving. Example: with only a
                    // dead genogram object and a living genogram object whose sm_savingIgnoreState
                    // is true, nothing matches, Exists returns false and the getter returns true;
                    // add one living, saved genogram object and it returns false.
                    return
                        !sm_perspectiveData.sm_objektsData.sm_objekts.Exists(match => !match.sm_isDead && match.sm_viewStyle == SM_ViewStyles.Genogram &&
                                                                                      match.sm_savingIgnoreState == false);
                }

                // Reached only when sm_showSurface is false.
                return false;
            }
        }

        /// <summary>
        /// Sets the caption key of the automatic-genogram entries from sm_canAutoGenerateGenogram:
        /// "createautogenogram" when no matching genogram exists yet, otherwise
        /// "updateautogenogram". Both the menu item and the toolbar button are written, so both
        /// fields must already be created before this is called, or the assignment throws
        /// NullReferenceException.
        /// </summary>
        private void sm_checkAutoGenogram()
        {
            if (this.sm_canAutoGenerateGenogram)
            {
                // The menu item and the toolbar button always get the same key, so the menu and
                // the toolbar show the same caption.
                this._ToolStripMenuItem_View_GenogramAutomatic.translationKey = "createautogenogram";
                this._ToolStripButton_View_GenogramAutomatic.translationKey = "createautogenogram";
            }
            else
            {
                // Also chosen when the surface is not shown, since sm_canAutoGenerateGenogram is
                // false then.
                this._ToolStripMenuItem_View_GenogramAutomatic.translationKey = "updateautogenogram";
                this._ToolStripButton_View_GenogramAutomatic.translationKey = "updateautogenogram";
            }
        }

        /// <summary>
        /// Returns the help-document menu entries, creating each one on first access and reusing it
        /// afterwards; every get builds a new array around the same item instances, so callers may
        /// keep or change the array without affecting the panel.
        /// </summary>
        internal MenuButtonItemCALDARIX[] sm_menuDocumentItems
        {
            get
            {
                // Capacity 2 matches the two manual entries.
                List<MenuButtonItemCALDARIX> list = new List<MenuButtonItemCALDARIX>(2);

                #region Dokumente

                // Creating the item only when the field is null keeps the click handler from being
                // attached again on later reads of this property.
                if (this._ToolStripMenuItem_Info_UserManuel == null)
                {
                    this._ToolStripMenuItem_Info_UserManuel = new MenuButtonItemCALDARIX();
                    this._ToolStripMenuItem_Info_UserManuel.Name = "_ToolStripMenuItem_Info_UserManuel";
                    this._ToolStripMenuItem_Info_UserManuel.translationNameSpace = "socialmap.mainmenu.info.documents";
                    this._ToolStripMenuItem_Info_UserManuel.translationKey = "usermanuel";
                    // Tag holds the full path of the manual under the directory from
                    // SM_Enviroment.getManuelsDirectory; both the icon lookup and the click
                    // handler read the path from here.
                    this._ToolStripMenuItem_Info_UserManuel.Tag = Path.Combine(SM_Enviroment.getManuelsDirectory(), "SocialMap Handbuch.pdf");
                    // Enabled reflects whether the PDF exists when the item is first built; it is
                    // not refreshed on later reads of the property.
                    this._ToolStripMenuItem_Info_UserManuel.Enabled = File.Exists(this._ToolStripMenuItem_Info_UserManuel.Tag.ToString());
                    this._ToolStripMenuItem_Info_UserManuel.ImageFixedSize = this.sm_menuImageSize;
                    this._ToolStripMenuItem_Info_UserManuel.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
                    this._ToolStripMenuItem_Info_UserManuel.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.None;

                    // The icon comes from SystemFunctions.getFileIconFor for the manual's path;
                    // when it returns null the item keeps no image.
                    Icon icon = SystemFunctions.getFileIconFor(this._ToolStripMenuItem_Info_UserManuel.Tag.ToString(), true);

                    if (icon != null)
                    {
                        // ToBitmap turns the icon into a Bitmap, the form the Image property
                        // takes.
                        this._ToolStripMenuItem_Info_UserManuel.Image = icon.ToBitmap();
                    }

                    icon = null;

                    // The handler reads Tag again when clicked instead of capturing the path, so a
                    // changed Tag is used on the next click.
                    this._ToolStripMenuItem_Info_UserManuel.Click +=
                        (sender, e) =>
                        {
                            try
                            {
                                // The file is checked again at click time because it may have been
                                // removed or added after the item was built; if it is missing the
                                // click does nothing.
                                if (this._ToolStripMenuItem_Info_UserManuel.Tag != null && File.Exists(this._ToolStripMenuItem_Info_UserManuel.Tag.ToString()))
                                {
                                    SystemFunctions.startProcessAsync(this._ToolStripMenuItem_Info_UserManuel.Tag.ToString());
                                }
                            }
                            catch (Exception exception)
                            {
                                // Any failure from starting the document is logged and then shown
                                // to the user, so it does not leave the click handler.
                                DebugLogbook.write(exception);
                                SM_MessageBoxFunctions.showMessageBox(exception);
                            }
                        };
                }

                if (this._ToolStripMenuItem_Info_UserManuel != null)
                {
                    list.Add(this._ToolStripMenuItem_Info_UserManuel);
                }

                // Built the same way as the user manual entry, with its own PDF path and false
                // passed as the second argument of getFileIconFor.
                if (_ToolStripMenuItem_Info_AdminManuel == null)
                {
                    _ToolStripMenuItem_Info_AdminManuel = new MenuButtonItemCALDARIX();
                    _ToolStripMenuItem_Info_AdminManuel.Name = "_ToolStripMenuItem_Info_UserManuel";
                    _ToolStripMenuItem_Info_AdminManuel.translationNameSpace = "socialmap.mainmenu.info.documents";
                    _ToolStripMenuItem_Info_AdminManuel.translationKey = "adminmanuel";
                    // Tag again holds the full PDF path; it decides both the initial Enabled state
                    // and what the click handler opens.
                    _ToolStripMenuItem_Info_AdminManuel.Tag = Path.Combine(SM_Enviroment.getManuelsDirectory(), "SocialMap Administrationshandbuch.pdf");
                    _ToolStripMenuItem_Info_AdminManuel.Enabled = File.Exists(_ToolStripMenuItem_Info_AdminManuel.Tag.ToString());
                    _ToolStripMenuItem_Info_AdminManuel.ImageFixedSize = this.sm_menuImageSize;
                    _ToolStripMenuItem_Info_AdminManuel.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
                    _ToolStripMenuItem_Info_AdminManuel.PopupAnimation = DevComponents.DotNetBar.ePopupAnimation.None;

                    // Only the second argument differs from the user manual's icon lookup.
                    Icon icon = SystemFunctions.getFileIconFor(_ToolStripMenuItem_Info_AdminManuel.Tag.ToString(), false);

                    if (icon != null)
                    {
                        _ToolStripMenuItem_Info_AdminManuel.Image = icon.ToBitmap();
                    }

                    icon = null;

                    _ToolStripMenuItem_Info_AdminManuel.Click +=
                        (sender, e) =>
                        {
                            try
                            {
                                // Checks again at click time, so a manual missing at that moment
                                // is skipped without an error message.
                                if (_ToolStripMenuItem_Info_AdminManuel.Tag != null && File.Exists(_ToolStripMenuItem_Info_AdminManuel.Tag.ToString()))
                                {
                                    SystemFunctions.startProcessAsync(_ToolStripMenuItem_Info_AdminManuel.Tag.ToString());
                                }
                            }
                            catch (Exception exception)
                            {
                                // Errors are handled the same way as for the user manual: written
                                // to DebugLogbook, then shown in a message box.
                                DebugLogbook.write(exception);
                                SM_MessageBoxFunctions.showMessageBox(exception);
                            }
                        };
                }

                if (_ToolStripMenuItem_Info_AdminManuel != null)
                {
                    list.Add(_ToolStripMenuItem_Info_AdminManuel);
                }

                #endregion

                // The array holds the user manual first and the admin manual second, the order in
                // which they were added.
                return list.ToArray();
            }
        }
    }
}
