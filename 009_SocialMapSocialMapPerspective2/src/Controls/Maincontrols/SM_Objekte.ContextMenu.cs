/*
 * Builds the right-click menu for a map object and handles its keyboard and programmatic moves.
 * sm_contextMenuItems picks one builder by element type when exactly one element is active in the
 * work area, and a shared selection menu otherwise. Each builder assembles a list by calling the
 * sm_add… helpers, which append prebuilt menu item fields and refresh their Enabled, Checked,
 * Image or dropdown contents on every build. Arrow keys nudge every selected object through the
 * work area. sm_moveMe applies axis locks and an optional relation-distance check, then runs a
 * move command while the parent tab page is held in a wait state.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CALDARIX.Helpers;
using CALDARIX.Tools;
using SocialMap.Core.Functions;
using SocialMap.Core.Interfaces;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts;
using SocialMap.SocialMapPerspective2.Data;
using SocialMap.SocialMapPerspective2.Models;
using Point = System.Drawing.Point;

namespace SocialMap.SocialMapPerspective2.Controls.Maincontrols
{
    /// <summary>
    /// MainControlsでのObjekte 
    /// </summary>
    public partial class SM_Objekte : SM_SocialMapElementDraft, IGenogram, IOverlay, IImageable, IContextMenu
    {
        /// <summary>
        /// Moves this object to the given point unless both axes are locked or the distance check
        /// rejects it. Point is a struct, so the clamping below changes only the local copy, never
        /// the caller's value.
        /// </summary>
        private void sm_moveMe(Point CheckableTargetLocation)
        {
            if (!sm_horizontalMove && !sm_verticalmove)
                return;
            // The locked axes are clamped before the distance check, so that check sees the
            // target the object will really reach. If vertical movement is off, a target of
            // (120, 80) on an object at (100, 50) becomes (120, 50).
            if (!sm_verticalmove)
                CheckableTargetLocation.Y = Location.Y;
            if (!sm_horizontalMove)
                CheckableTargetLocation.X = Location.X;

            // The relation-distance check runs only when the global flag is on, and a false result
            // cancels the whole move; the object is never moved partway.
            if (SM_Variablen.LINE_DISTANCE_CHECK)
                if (!sm_checkRelationsDistance(CheckableTargetLocation))
                    return;

            try
            {
                // Layout waiting and the wait cursor are switched on before the command runs and
                // switched off after the try/catch, so they are reset whether the command succeeds
                // or throws.
                this.sm_parentTabpage.sm_waitOnLayout = true;
                this.sm_parentTabpage.sm_useWaitCursor = true;

                // The move is not made by setting Location here; it is wrapped in a location-move
                // command that the perspective's command manager both executes and adds.
                var Command = new Controls.Commands.SM_ObjektLocationMoveCommand(this);
                Command.sm_setParameter(CheckableTargetLocation);
                this.sm_currentPerspective.sm_commandManager.executeAndAdd(Command);

            }
            catch (Exception exc)
            {
                // Any exception is shown to the user and written to the debug log, and the method
                // then carries on to reset the wait flags.
                SM_MessageBoxFunctions.showMessageBox(exc);
                DebugLogbook.write(exc);
            }
            this.sm_parentTabpage.sm_waitOnLayout = false;
            this.sm_parentTabpage.sm_useWaitCursor = false;
        }

        /// <summary>
        /// Only key-down and system-key-down messages trigger moves. Arrow keys move all selected
        /// objects in the work area, not just this one, by 1 pixel or by 5 with Shift; for example
        /// Shift+Left calls sm_moveSelectedObjekts(-5, 0). The message is always passed on to the
        /// base, whose result is returned.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (msg.Msg == (int)WindowsMessages.WM_KEYDOWN || msg.Msg == (int)WindowsMessages.WM_SYSKEYDOWN)
            {
                var WithShift = (keyData & Keys.Shift) != 0;
                // Masking with KeyCode strips the modifier bits, so Shift+Down still matches
                // Keys.Down.
                switch (keyData & Keys.KeyCode)
                {
                    case Keys.Down: sm_workArea.sm_moveSelectedObjekts(0, WithShift ? 5 : 1); break;
                    case Keys.Up: sm_workArea.sm_moveSelectedObjekts(0, WithShift ? -5 : -1); break;
                    case Keys.Left: sm_workArea.sm_moveSelectedObjekts(WithShift ? -5 : -1, 0); break;
                    case Keys.Right: sm_workArea.sm_moveSelectedObjekts(WithShift ? 5 : 1, 0); break;
                    // Escape marks the dragged silhouette as aborted by the user before hiding it.
                    case Keys.Escape: sm_workArea.sm_objektSilhouette.sm_userAbort = true; sm_workArea.sm_hideObjektSilhouette(); break;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        #region SM_NewDrawedEventStuff

        public event SM_NewDrawed SM_NewDrawedEventHandler;

        /// <summary>
        /// Raises the new-drawn event with this object as sender and empty arguments; nothing
        /// happens when there are no subscribers.
        /// </summary>
        protected virtual void OnNewDrawedEventHandler()
        {
            if (SM_NewDrawedEventHandler != null)
                SM_NewDrawedEventHandler(this, EventArgs.Empty);
        }
        #endregion

        /// <summary>
        /// Created on first access with this object as owner, and the same instance is returned
        /// after that.
        /// </summary>
        public SM_MenuItems sm_menuItems
        {
            get
            {
                if (this._sm_menuItems == null)
                    this._sm_menuItems = new SM_MenuItems(this);
                return this._sm_menuItems;
            }
        }

        #region ContextMenus

        /// <summary>
        /// The count checked is that of the work area's active elements, not whether this object is
        /// among them. With exactly one element the menu depends on this object's type; with zero
        /// or several, for example two objects selected, the selection menu is used whatever the
        /// type.
        /// </summary>
        public ToolStripItem[] sm_contextMenuItems
        {
            get
            {
                if (this.sm_workArea.sm_currentActivatedElements.Count == 1)
                {
                    switch (sm_elementType)
                    {
                        case SM_ElementTypes.container: return sm_contextmenuForContainer();
                        case SM_ElementTypes.helfer: return sm_contextmenuForHelper();
                        case SM_ElementTypes.schwangerschaft: return sm_contextmenuForExpecting();
                        case SM_ElementTypes.todgeburt: return sm_contextmenuForDeathbirth();
                        case SM_ElementTypes.symptom: return sm_contextmenuForSymptom();
                        case SM_ElementTypes.sign: return sm_contextmenuForSigns();
                        default: return sm_contextmenuForObjekt();
                    }
                }
                else return sm_contextmenuForSelection();
            }
        }

        /// <summary>
        /// Returns the stored field as is; this property does not compute the location.
        /// </summary>
        public Point sm_contextMenuLocation
        {
            get { return _sm_contextMenuLocation; }
        }
        /// <summary>
        /// Always false, so the top-level menu gets no check margin; the object menu turns the
        /// margin on only for the Properties dropdown.
        /// </summary>
        public bool sm_contextMenuCheckMargin
        {
            get { return false; }
        }

        /// <summary>
        /// Signs get only group, hide, delete and debug entries; no clone, move or clipboard items.
        /// </summary>
        private ToolStripItem[] sm_contextmenuForSigns()
        {
            List<ToolStripItem> Result = new List<ToolStripItem>();

            sm_addGroupsItemToContextMenu(Result);
            Result.Add(new ToolStripSeparator());
            sm_addHideItemsToContextMenu(Result);
            sm_addDeleteItemsToContextMenu(Result);
            sm_addDebugItemsToContextMenu(Result);

            return Result.ToArray();
        }

        /// <summary>
        /// Symptoms get the anamnesis entry, if their type needs one, followed by hide, delete and
        /// debug entries.
        /// </summary>
        private ToolStripItem[] sm_contextmenuForSymptom()
        {
            List<ToolStripItem> Result = new List<ToolStripItem>();

            sm_addAnmanesisToContextMenu(Result);
            Result.Add(new ToolStripSeparator());
            sm_addHideItemsToContextMenu(Result);
            sm_addDeleteItemsToContextMenu(Result);
            sm_addDebugItemsToContextMenu(Result);

            return Result.ToArray();
        }

        /// <summary>
        /// Used for multi-selection and empty selection. It has no debug or anamnesis entries, and
        /// the clone and move helpers pass a null base object because more than one element is
        /// active.
        /// </summary>
        private ToolStripItem[] sm_contextmenuForSelection()
        {
            List<ToolStripItem> Result = new List<ToolStripItem>();

            sm_addCloneItemsToContextMenu(Result);
            sm_addMoveItemsToContextMenu(Result);
            sm_addGroupsItemToContextMenu(Result);
            sm_addAddToGenerationLineToContextMenu(Result);
            Result.Add(new ToolStripSeparator());

            sm_addCopyCutPasteToContextMenu(Result);
            Result.Add(new ToolStripSeparator());
            sm_addHideItemsToContextMenu(Result);
            sm_addDeleteItemsToContextMenu(Result);

            return Result.ToArray();
        }

        /// <summary>
        /// Same layout as the expecting menu: it starts with the attach entry. The go-to-clone item
        /// is added directly when this is a copy, without the clone count that
        /// sm_addGoToCloneToContextMenu writes into its text.
        /// </summary>
        private ToolStripItem[] sm_contextmenuForDeathbirth()
        {
            List<ToolStripItem> Result = new List<ToolStripItem>();

            sm_addAttachItemToContextMenu(Result);
            Result.Add(new ToolStripSeparator());
            sm_addCloneItemsToContextMenu(Result);
            sm_addMoveItemsToContextMenu(Result);
            sm_addGroupsItemToContextMenu(Result);
            Result.Add(new ToolStripSeparator());
            sm_addAddToGenerationLineToContextMenu(Result);
            if (this.sm_isCopy)
                Result.Add(this._ToolStripMenuItem_Objekte_GoToClone);
            sm_addAddToGenogramItemToContextMenu(Result);
            sm_addAnmanesisToContextMenu(Result);
            Result.Add(new ToolStripSeparator());
            sm_addHideItemsToContextMenu(Result);
            sm_addDeleteItemsToContextMenu(Result);
            sm_addDebugItemsToContextMenu(Result);

            return Result.ToArray();
        }


        /// <summary>
        /// Pregnancy objects start with the attach entry, whose candidates are limited to female
        /// objects.
        /// </summary>
        private ToolStripItem[] sm_contextmenuForExpecting()
        {
            List<ToolStripItem> Result = new List<ToolStripItem>();

            sm_addAttachItemToContextMenu(Result);
            Result.Add(new ToolStripSeparator());

            sm_addCloneItemsToContextMenu(Result);
            sm_addMoveItemsToContextMenu(Result);
            sm_addGroupsItemToContextMenu(Result);
            Result.Add(new ToolStripSeparator());

            sm_addAddToGenerationLineToContextMenu(Result);
            if (this.sm_isCopy)
                Result.Add(this._ToolStripMenuItem_Objekte_GoToClone);
            sm_addAddToGenogramItemToContextMenu(Result);
            sm_addAnmanesisToContextMenu(Result);
            Result.Add(new ToolStripSeparator());

            sm_addHideItemsToContextMenu(Result);
            sm_addDeleteItemsToContextMenu(Result);
            sm_addDebugItemsToContextMenu(Result);

            return Result.ToArray();
        }

        /// <summary>
        /// Move and group entries are optional here, and the separator is added only if one of them
        /// was, so the menu never starts with a separator. With both switched off the first entry
        /// is Show Content.
        /// </summary>
        private ToolStripItem[] sm_contextmenuForContainer()
        {
            List<ToolStripItem> Result = new List<ToolStripItem>();

            if (this.sm_workArea.sm_allowContainerInContainer)
                sm_addMoveItemsToContextMenu(Result);
            if (Core.Functions.SM_Variablen.DEFAULT_ALLOW_CONTAINER_IN_OBJEKTSGROUPS)
                sm_addGroupsItemToContextMenu(Result);
            if (Result.Count > 0)
                Result.Add(new ToolStripSeparator());

            Result.Add(this._ToolStripMenuItem_Container_ShowContent);
            sm_addAnmanesisToContextMenu(Result);
            Result.Add(new ToolStripSeparator());

            sm_addCopyCutPasteToContextMenu(Result);
            Result.Add(new ToolStripSeparator());
            sm_addHideItemsToContextMenu(Result);
            sm_addDeleteItemsToContextMenu(Result);
            sm_addDebugItemsToContextMenu(Result);

            return Result.ToArray();
        }

        /// <summary>
        /// Default menu for ordinary objects. The view style decides the middle section: Genogram
        /// adds the generation-line entry and then a separator, EcoMap adds a separator and then
        /// the add-to-genogram entry, and other styles add neither.
        /// </summary>
        private ToolStripItem[] sm_contextmenuForObjekt()
        {
            List<ToolStripItem> Result = new List<ToolStripItem>();

            sm_addCloneItemsToContextMenu(Result);
            sm_addMoveItemsToContextMenu(Result);
            sm_addGroupsItemToContextMenu(Result);
            sm_addGoToCloneToContextMenu(Result);

            switch (sm_viewStyle)
            {
                case SM_ViewStyles.Genogram:
                    sm_addAddToGenerationLineToContextMenu(Result);
                    Result.Add(new ToolStripSeparator());
                    break;
                case SM_ViewStyles.EcoMap:
                    Result.Add(new ToolStripSeparator());
                    sm_addAddToGenogramItemToContextMenu(Result);
                    break;
            }


            (this._ToolStripMenuItem_Properties.DropDown as ToolStripDropDownMenu).ShowCheckMargin = true;
            // When a caregiver property is defined, its item is enabled if the caregiver can be
            // drawn, shows its image and is checked if this object's icons contain it. Otherwise
            // the item is hidden, and this method never sets it visible again.
            if (this.sm_perspectiveData.sm_propertyData.sm_objektCareGiver != null)
            {
                this._ToolStripMenuItem_IsCareGiver.Enabled = this.sm_perspectiveData.sm_propertyData.sm_objektCareGiver.sm_isDrawable;
                this._ToolStripMenuItem_IsCareGiver.Image = this.sm_perspectiveData.sm_propertyData.sm_objektCareGiver.sm_objektDrawingData.sm_image;
                this._ToolStripMenuItem_IsCareGiver.Checked = this.sm_iconData.sm_contains(sm_perspectiveData.sm_propertyData.sm_objektCareGiver);
            }
            else
            {
                this._ToolStripMenuItem_IsCareGiver.Visible = false;
            }
            Result.Add(this._ToolStripMenuItem_Properties);

            sm_addAnmanesisToContextMenu(Result);
            Result.Add(new ToolStripSeparator());
            sm_addCopyCutPasteToContextMenu(Result);
            Result.Add(new ToolStripSeparator());
            sm_addHideItemsToContextMenu(Result);
            sm_addDeleteItemsToContextMenu(Result);
            sm_addDebugItemsToContextMenu(Result);

            return Result.ToArray();
        }

        /// <summary>
        /// Helpers get clone, move and group entries; the go-to-clone item appears only when this
        /// object is a copy.
        /// </summary>
        private ToolStripItem[] sm_contextmenuForHelper()
        {
            List<ToolStripItem> Result = new List<ToolStripItem>();

            sm_addCloneItemsToContextMenu(Result);
            sm_addMoveItemsToContextMenu(Result);
            sm_addGroupsItemToContextMenu(Result);
            Result.Add(new ToolStripSeparator());

            if (this.sm_isCopy)
                Result.Add(this._ToolStripMenuItem_Objekte_GoToClone);
            sm_addAnmanesisToContextMenu(Result);
            Result.Add(new ToolStripSeparator());
            sm_addCopyCutPasteToContextMenu(Result);
            Result.Add(new ToolStripSeparator());
            sm_addHideItemsToContextMenu(Result);
            sm_addDeleteItemsToContextMenu(Result);
            sm_addDebugItemsToContextMenu(Result);

            return Result.ToArray();
        }

        /// <summary>
        /// Adds the anamnesis entry only when the perspective data says this element type needs
        /// one.
        /// </summary>
        private void sm_addAnmanesisToContextMenu(List<ToolStripItem> items)
        {
            if (this.sm_perspectiveData.SM_NeedAnamneseButton(this.sm_elementType))
                items.Add(this._ToolStripMenuItem_Objekte_ShowAnamnesis);
        }

        /// <summary>
        /// Works only in Genogram view for objects that can dock there. The generation dropdown is
        /// filled from the genogram's generation data only while it is empty, so later builds reuse
        /// the first set of entries.
        /// </summary>
        private void sm_addAddToGenerationLineToContextMenu(List<ToolStripItem> items)
        {
            if (this.sm_viewStyle == SM_ViewStyles.Genogram && this.sm_isDockableInGenogram)
            {
                items.Add(this._ToolStripMenuItem_Objekte_Helplines);
                if (this._ToolStripMenuItem_Objekte_Helplines.DropDownItems.Count == 0)
                    for (int i = 0; i < this.sm_perspectiveData.sm_genogram.sm_generationData.Count; i++)
                        this._ToolStripMenuItem_Objekte_Helplines.DropDownItems.Add(this.sm_perspectiveData.sm_genogram.sm_generationData[i].sm_toolStripMenuItem);

                // With no generation line for this object the method returns early, leaving the
                // check marks as the previous build set them.
                var GL = this.sm_perspectiveData.sm_genogram.sm_getGenerationLine(this);
                if (GL == null)
                    return;

                // Exactly the entry whose Name equals the guid of this object's generation data is
                // checked, and all others are cleared. The cast assumes every dropdown entry is a
                // ToolStripMenuItem, which holds for the generation items added above.
                for (int i = 0; i < this._ToolStripMenuItem_Objekte_Helplines.DropDownItems.Count; i++)
                    (this._ToolStripMenuItem_Objekte_Helplines.DropDownItems[i] as ToolStripMenuItem).Checked = this._ToolStripMenuItem_Objekte_Helplines.DropDownItems[i].Name == GL.sm_generationResult.sm_generationData.sm_guid;
            }
        }

        /// <summary>
        /// The entry is added when the view is EcoMap or the object cannot be copied to the
        /// genogram. It is disabled when a genogram copy of this object already exists.
        /// </summary>
        public void sm_addAddToGenogramItemToContextMenu(List<ToolStripItem> items)
        {
            if (this.sm_viewStyle == SM_ViewStyles.EcoMap
            || !this.sm_canCopyToGenogram)
            {
                this._ToolStripMenuItem_Objekte_AddToGenogram.Enabled = !this.sm_perspectiveData.sm_genogram.sm_existsGenogramCopyOf(this);
                items.Add(this._ToolStripMenuItem_Objekte_AddToGenogram);
            }
        }

        /// <summary>
        /// Adds the helplines entry in Genogram view without filling its dropdown or setting any
        /// check marks.
        /// </summary>
        private void sm_addHelplinesItemToContextMenu(List<ToolStripItem> items)
        {
            if (this.sm_viewStyle == SM_ViewStyles.Genogram)
            {
                items.Add(this._ToolStripMenuItem_Objekte_Helplines);
            }
        }

        /// <summary>
        /// In debug mode a separator and the debug entry are appended; otherwise nothing is added.
        /// </summary>
        private void sm_addDebugItemsToContextMenu(List<ToolStripItem> items)
        {
            if (sm_perspectiveData.sm_data.sm_isDebug)
            {
                items.Add(new ToolStripSeparator());
                items.Add(this._ToolStripMenuItem_Debug);
            }
        }

        /// <summary>
        /// The remove entry appears for Delete, DeleteAndHide and HideAsDelete, and its enabled
        /// state follows CanDelete.
        /// </summary>
        private void sm_addDeleteItemsToContextMenu(List<ToolStripItem> items)
        {
            if (this.sm_workArea.sm_allowedDeleteOption == SM_AllowedDeleteOptions.Delete
                || this.sm_workArea.sm_allowedDeleteOption == SM_AllowedDeleteOptions.DeleteAndHide
                || this.sm_workArea.sm_allowedDeleteOption == SM_AllowedDeleteOptions.HideAsDelete
                )
            {
                items.Add(this._ToolStripMenuItem_Objekte_Remove);
                this._ToolStripMenuItem_Objekte_Remove.Enabled = this.CanDelete;
            }

        }

        /// <summary>
        /// Cut, Copy and Paste are always added. With more than one active element their enabled
        /// state comes from the parent tab page; otherwise it comes from this object.
        /// </summary>
        private void sm_addCopyCutPasteToContextMenu(List<ToolStripItem> items)
        {

            items.Add(this._ToolStripMenuItem_Objekte_Cut);
            items.Add(this._ToolStripMenuItem_Objekte_Copy);
            items.Add(this._ToolStripMenuItem_Objekte_Paste);
            if (this.sm_workArea.sm_currentActivatedElements.Count > 1)
            {
                this._ToolStripMenuItem_Objekte_Cut.Enabled = sm_parentTabpage.CanCut;
                this._ToolStripMenuItem_Objekte_Copy.Enabled = sm_parentTabpage.CanCopy;
                this._ToolStripMenuItem_Objekte_Paste.Enabled = sm_parentTabpage.CanPaste;
            }
            else
            {
                this._ToolStripMenuItem_Objekte_Cut.Enabled = CanCut;
                this._ToolStripMenuItem_Objekte_Copy.Enabled = CanCopy;
                this._ToolStripMenuItem_Objekte_Paste.Enabled = CanPaste;
            }
        }

        /// <summary>
        /// The hide entry appears for Hide and DeleteAndHide, so with DeleteAndHide both the remove
        /// and hide entries are shown. Its enabled state comes from the object's deleteable
        /// directive.
        /// </summary>
        private void sm_addHideItemsToContextMenu(List<ToolStripItem> items)
        {
            if (this.sm_workArea.sm_allowedDeleteOption == SM_AllowedDeleteOptions.Hide
                || this.sm_workArea.sm_allowedDeleteOption == SM_AllowedDeleteOptions.DeleteAndHide)
            {
                items.Add(this._ToolStripMenuItem_Objekte_Invisible);
                this._ToolStripMenuItem_Objekte_Invisible.Enabled = sm_directives.sm_deleteable;
            }
        }

        /// <summary>
        /// No clone entry is offered when this object or its original is attached to a parent.
        /// Otherwise the work area fills the clone-to item from tab pages, using the options below.
        /// </summary>
        private void sm_addCloneItemsToContextMenu(List<ToolStripItem> items)
        {
            if (this.sm_attachedParent != null)
                return;
            if (this.sm_original.sm_attachedParent != null)
                return;

            items.Add(this._ToolStripMenuItem_Objekte_CloneTo);

            SM_ControllerExtendsMenuItemsAddTabPage MenuItemAdder = new SM_ControllerExtendsMenuItemsAddTabPage();
            MenuItemAdder.sm_parentTabPage = this.sm_parentTabpage;
            MenuItemAdder.sm_eventHandler = this.EventHandler_ToolStripMenuItem_CloneTo_Click;
            MenuItemAdder.sm_baseObjekt = this.sm_workArea.sm_currentActivatedElements.Count == 1 ? this : null;
            MenuItemAdder.sm_baseItem = this._ToolStripMenuItem_Objekte_CloneTo;
            MenuItemAdder.sm_includeGenogramObjekts = false;
            MenuItemAdder.sm_includeInVisibleObjekts = false;
            MenuItemAdder.sm_showInVisibleTabPages = true;
            MenuItemAdder.sm_includeMainAreaObjekts = true;

            this.sm_workArea.sm_extendsMenuItemAddTabpage(MenuItemAdder);
        }

        /// <summary>
        /// Move-to is offered only in EcoMap view and only for objects not attached to a parent; it
        /// uses the same tab-page filler as clone-to.
        /// </summary>
        private void sm_addMoveItemsToContextMenu(List<ToolStripItem> items)
        {
            if (this.sm_attachedParent != null)
                return;

            if (this.sm_viewStyle == SM_ViewStyles.EcoMap)
            {
                items.Add(this._ToolStripMenuItem_Objekte_MoveTo);

                SM_ControllerExtendsMenuItemsAddTabPage MenuItemAdder = new SM_ControllerExtendsMenuItemsAddTabPage();
                MenuItemAdder.sm_parentTabPage = this.sm_parentTabpage;
                MenuItemAdder.sm_eventHandler = this.EventHandler_ToolStripMenuItem_MoveTo_Click;
                MenuItemAdder.sm_baseObjekt = this.sm_workArea.sm_currentActivatedElements.Count == 1 ? this : null;
                MenuItemAdder.sm_baseItem = this._ToolStripMenuItem_Objekte_MoveTo;
                MenuItemAdder.sm_includeGenogramObjekts = false;
                MenuItemAdder.sm_includeInVisibleObjekts = false;
                MenuItemAdder.sm_showInVisibleTabPages = true;
                MenuItemAdder.sm_includeMainAreaObjekts = true;
                
                this.sm_workArea.sm_extendsMenuItemAddTabpage(MenuItemAdder);
            }
        }

        /// <summary>
        /// Runs only when this object has copies. Unlike clone and move, genogram objects are
        /// included, and entries are enabled where a copy exists. The filler's return value decides
        /// whether the item is shown; for example a result of 2 is written into the item's text and
        /// the item is added and enabled, while 0 leaves it out.
        /// </summary>
        private void sm_addGoToCloneToContextMenu(List<ToolStripItem> items)
        {
            if (this.sm_copies.Count > 0)
            {
                SM_ControllerExtendsMenuItemsAddTabPage MenuItemAdder = new SM_ControllerExtendsMenuItemsAddTabPage();
                MenuItemAdder.sm_parentTabPage = this.sm_parentTabpage;
                MenuItemAdder.sm_eventHandler = this.EventHandler_ToolStripMenuItem_GoToClone_Click;
                MenuItemAdder.sm_baseObjekt = this.sm_workArea.sm_currentActivatedElements.Count == 1 ? this : null;
                MenuItemAdder.sm_baseItem = this._ToolStripMenuItem_Objekte_GoToClone;
                MenuItemAdder.sm_includeGenogramObjekts = true;
                MenuItemAdder.sm_includeInVisibleObjekts = false;
                MenuItemAdder.sm_showInVisibleTabPages = true;
                MenuItemAdder.sm_includeMainAreaObjekts = true;
                MenuItemAdder.sm_enableOnExistsCopy = true;

                int restult = this.sm_workArea.sm_extendsMenuItemAddTabpage(MenuItemAdder);
                if (restult > 0)
                {
                    this._ToolStripMenuItem_Objekte_GoToClone.formatText(restult.ToString());
                    items.Add(this._ToolStripMenuItem_Objekte_GoToClone);
                    this._ToolStripMenuItem_Objekte_GoToClone.Image = CALDARIX.Properties.Resources.res_Bitmap_GoForward24x24;
                    this._ToolStripMenuItem_Objekte_GoToClone.Enabled = true;
                }
            }
        }

        /// <summary>
        /// The groups entry is always added. Each of its three submenus is refilled and then
        /// disabled if it ends up empty.
        /// </summary>
        private void sm_addGroupsItemToContextMenu(List<ToolStripItem> items)
        {
            items.Add(this._ToolStripMenuItem_Groups);

            this.sm_fillRemoveFromGroupItems();
            this._ToolStripMenuItem_RemoveFromGroup.Enabled = this._ToolStripMenuItem_RemoveFromGroup.DropDownItems.Count > 0;

            this.sm_fillAddToGroupItems();
            this._ToolStripMenuItem_AddToGroup.Enabled = this._ToolStripMenuItem_AddToGroup.DropDownItems.Count > 0;

            this.sm_fillCreateGroupFromDraftItems();
            this._ToolStripMenuItem_CreateGroupFrom.Enabled = this._ToolStripMenuItem_CreateGroupFrom.DropDownItems.Count > 0;
        }

        /// <summary>
        /// The attach dropdown is cleared and rebuilt on each call. Candidates must be on the same
        /// tab page, must not be attachable themselves and must not be copies. For pregnancy and
        /// stillbirth objects they must also be plain objects with gender "w". The entry is always
        /// added, but disabled when no candidate qualifies.
        /// </summary>
        private void sm_addAttachItemToContextMenu(List<ToolStripItem> items)
        {
            this._ToolStripMenuItem_AttachTo.DropDownItems.Clear();

            for (int i = 0; i < this.sm_perspectiveData.sm_objektsData.sm_objekts.Count; i++)
            {
                if (this.sm_perspectiveData.sm_objektsData.sm_objekts[i].sm_parentTabpage == this.sm_parentTabpage)
                {
                    if (!this.sm_perspectiveData.sm_objektsData.sm_objekts[i].sm_isAttachable)
                    {
                        if (!this.sm_perspectiveData.sm_objektsData.sm_objekts[i].sm_isCopy)
                        {
                            if (this.sm_elementType == SM_ElementTypes.schwangerschaft || this.sm_elementType == SM_ElementTypes.todgeburt)
                            {
                                if (this.sm_perspectiveData.sm_objektsData.sm_objekts[i].sm_elementType != SM_ElementTypes.objekt || this.sm_perspectiveData.sm_objektsData.sm_objekts[i].sm_gender != "w")
                                    continue;
                            }
                            this._ToolStripMenuItem_AttachTo.DropDownItems.Add(this.sm_perspectiveData.sm_objektsData.sm_objekts[i].sm_toolStripMenuItem);
                        }
                    }
                }
            }
            this._ToolStripMenuItem_AttachTo.Enabled = this._ToolStripMenuItem_AttachTo.DropDownItems.Count > 0;
            items.Add(this._ToolStripMenuItem_AttachTo);
        }

        /// <summary>
        /// With one active element the list is this object's own group results. With several, it is
        /// the union of the group results of every selected SM_Objekte, without duplicates; for
        /// example A in g1 and g2 plus B in g2 gives g1 and g2. With none selected the dropdown
        /// stays empty.
        /// </summary>
        private void sm_fillRemoveFromGroupItems()
        {
            List<SM_ObjekteGroupResult> GroupResults = null;

            this._ToolStripMenuItem_RemoveFromGroup.DropDownItems.Clear();
            if (this.sm_workArea.sm_currentActivatedElements.Count == 1)
            {
                // Returning after the Clear above leaves the dropdown empty, so the caller
                // disables the remove-from-group item.
                if (this.sm_objekteGroupResult.Count == 0)
                    return;

                GroupResults = sm_objekteGroupResult;
            }
            else if (this.sm_workArea.sm_currentActivatedElements.Count > 1)
            {
                GroupResults = new List<SM_ObjekteGroupResult>();
                for (int j = 0; j < this.sm_workArea.sm_currentActivatedElements.Count; j++)
                {
                    if (this.sm_workArea.sm_currentActivatedElements[j] is SM_Objekte)
                    {
                        for (int i = 0; i < (this.sm_workArea.sm_currentActivatedElements[j] as SM_Objekte).sm_objekteGroupResult.Count; i++)
                        {
                            if (!GroupResults.Contains((this.sm_workArea.sm_currentActivatedElements[j] as SM_Objekte).sm_objekteGroupResult[i]))
                                GroupResults.Add((this.sm_workArea.sm_currentActivatedElements[j] as SM_Objekte).sm_objekteGroupResult[i]);
                        }
                    }
                }
            }
            if (GroupResults != null && GroupResults.Count > 0)
            {
                for (int i = 0; i < GroupResults.Count; i++)
                    this._ToolStripMenuItem_RemoveFromGroup.DropDownItems.Add(GroupResults[i].sm_toolStripMenuItem);
                GroupResults = null;
            }
        }
        #endregion
    }
}
