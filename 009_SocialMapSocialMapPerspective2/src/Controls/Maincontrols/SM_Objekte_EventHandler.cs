/*
 * Context-menu and trackbar event handlers for an SM_Objekte element on a social-map tab page.
 * Most menu actions work on the work area's list of currently activated elements rather than only
 * on the clicked object, and they pass the actual changes to the perspective data services
 * (groups, attachment, visibility, genogram, delete commands). The trackbar handlers keep a
 * symptom object in step with a track-data result: the symptom is created next to the object and
 * attached to it when its value is shown, recoloured on colour changes, and removed again when
 * hidden. A symptom then owns the track data until it is removed, at which point the data is
 * handed back to the parent.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using System.Drawing;
using CALDARIX.Helpers;
using CALDARIX.Functions;
using SocialMap.Core.Functions;
using SocialMap.Core.Interfaces;
using SocialMap.SocialMapPerspective2.Data;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts;
using SocialMap.SocialMapPerspective2.Models;


namespace SocialMap.SocialMapPerspective2.Controls.Maincontrols
{
    public partial class SM_Objekte : Drafts.SM_SocialMapElementDraft, IGenogram
    {        
        #region Methods-ImplementsIContextMenu
        /// <summary>
        /// Rebuilds the "add to group" submenu from the perspective's group results, offering only
        /// groups that have no tab page or belong to this object's tab page. With exactly one
        /// activated element the entry is checked when this object is a member. With several, it
        /// becomes indeterminate if any activated object is a member. With none, or one that is not
        /// a member, it is unchecked.
        /// </summary>
        private void sm_fillAddToGroupItems()
        {
            try
            {

                // The submenu is cleared first because the loop reuses each group result's own
                // menu item instead of creating new ones, so they would otherwise be added again
                // on every rebuild.
                _ToolStripMenuItem_AddToGroup.DropDownItems.Clear();
                ToolStripMenuItem item;

                for (int i = 0; i < sm_perspectiveData.sm_objectsGroupsData.sm_objekteGroupResults.Count; i++)
                {
                    if (sm_perspectiveData.sm_objectsGroupsData.sm_objekteGroupResults[i].sm_parentTabpage == null ||
                        sm_perspectiveData.sm_objectsGroupsData.sm_objekteGroupResults[i].sm_parentTabpage == this.sm_parentTabpage)
                    {

                        item = sm_perspectiveData.sm_objectsGroupsData.sm_objekteGroupResults[i].sm_toolStripMenuItem;
                        if (sm_workArea.sm_currentActivatedElements.Count == 1 &&
                            sm_perspectiveData.sm_objectsGroupsData.sm_objekteGroupResults[i].sm_objekte.Contains(this))
                        {
                            item.Checked = true;
                        }
                        else if (sm_workArea.sm_currentActivatedElements.Count > 1)
                        {
                            // There is no early exit, so one matching activated object is enough
                            // to mark the group indeterminate. If no activated object matches, the
                            // item keeps the state it had before.
                            for (int i2 = 0; i2 < sm_workArea.sm_currentActivatedElements.Count; i2++)
                            {
                                if (sm_workArea.sm_currentActivatedElements[i2] is SM_Objekte &&
                                    sm_perspectiveData.sm_objectsGroupsData.sm_objekteGroupResults[i].sm_objekte.Contains(sm_workArea.sm_currentActivatedElements[i2] as SM_Objekte))
                                {

                                    item.CheckState = CheckState.Indeterminate;
                                }
                            }
                        }
                        else
                        {
                            item.CheckState = CheckState.Unchecked;
                        }

                        _ToolStripMenuItem_AddToGroup.DropDownItems.Add(item);
                    }
                }

                item = null;
            }
            catch (Exception ex)
            {
                DebugLogbook.write(ex);
                SM_MessageBoxFunctions.showMessageBox(ex);
            }
        }
        /// <summary>
        /// Adds one entry per group definition to the "create group from" submenu without clearing
        /// it first. ContainsKey looks items up by their Name, so a definition whose guid already
        /// names an item is skipped, and repeated calls add nothing twice.
        /// </summary>
        private void sm_fillCreateGroupFromDraftItems()
        {

            for (int i = 0; i < sm_perspectiveData.sm_objectsGroupsData.sm_objektsGroupsDefinitions.Count; i++)
            {
                if (!_ToolStripMenuItem_CreateGroupFrom.DropDownItems.ContainsKey(
                    sm_perspectiveData.sm_objectsGroupsData.sm_objektsGroupsDefinitions[i].sm_guid))
                {

                    _ToolStripMenuItem_CreateGroupFrom.DropDownItems.Add(
                        sm_perspectiveData.sm_objectsGroupsData.sm_objektsGroupsDefinitions[i].sm_toolStripMenuItem);
                }
            }
        }

        /// <summary>
        /// Removes every activated SM_Objekte from the group carried in the clicked item's Tag;
        /// activated objects that are not members are left alone.
        /// </summary>
        private void EventHandler_ToolStripMenuItem_RemoveFromGroup_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                if (!(e.ClickedItem is ToolStripMenuItem))
                    return;

                if (!((e.ClickedItem as ToolStripMenuItem).Tag is SM_ObjekteGroupResult))
                    return;

                SM_ObjekteGroupResult itemGroupResult = (e.ClickedItem as ToolStripMenuItem).Tag as SM_ObjekteGroupResult;

                // Layout is suspended while several objects are removed from the group, and the
                // wait cursor is shown.
                this.sm_useWaitCursor = true;
                this.SuspendLayout();

                for (int i = 0; i < sm_workArea.sm_currentActivatedElements.Count; i++)
                {
                    if (sm_workArea.sm_currentActivatedElements[i] is SM_Objekte && itemGroupResult.sm_objekte.Contains(sm_workArea.sm_currentActivatedElements[i] as SM_Objekte))
                    {
                        sm_perspectiveData.sm_objectsGroupsData.sm_removeObjekt(itemGroupResult, sm_workArea.sm_currentActivatedElements[i] as SM_Objekte, true);
                    }
                }

                // The work area's activated-element removal runs only when more than one element
                // was activated; a single activated element is left as it is.
                if (sm_workArea.sm_currentActivatedElements.Count > 1)
                {
                    sm_workArea.sm_removeActivatedElement();
                }

                this.sm_useWaitCursor = false;
                this.ResumeLayout(true);

            }
            catch (Exception ex)
            {
                DebugLogbook.write(ex);
                SM_MessageBoxFunctions.showMessageBox(ex);
            }
        }
        /// <summary>
        /// Attaches this object to the object in the clicked item's Tag, after first undoing any
        /// existing link to a current parent.
        /// </summary>
        private void EventHandler_ToolStripMenuItem_AttachTo_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem == null)
                return;

            if (e.ClickedItem.Tag == null || !(e.ClickedItem.Tag is SM_Objekte))
                return;

            SM_Objekte parent = sm_perspectiveData.sm_attached.sm_getParentObjekt(this);
            if (parent != null)
            {
                // When the new target is a schwangerschaft element, the old link is undone by
                // clearing the expecting flag on the current parent instead of by detaching.
                if ((e.ClickedItem.Tag as SM_Objekte).sm_elementType == SM_ElementTypes.schwangerschaft)
                {
                    sm_perspectiveData.sm_objektsData.sm_setExpecting(parent, false);
                }
                else
                {
                    sm_perspectiveData.sm_attached.sm_detach(parent, this);
                }
            }
            // A schwangerschaft element dropped on a plain objekt is not attached directly: the
            // target is marked as expecting, with sm_attachingObjekt set to this for the duration
            // of that call. Every other combination uses a normal attach.
            if (this.sm_elementType == SM_ElementTypes.schwangerschaft && (e.ClickedItem.Tag as SM_Objekte).sm_elementType == SM_ElementTypes.objekt)
            {
                sm_workArea.sm_attachingObjekt = this;
                sm_perspectiveData.sm_objektsData.sm_setExpecting(e.ClickedItem.Tag as SM_Objekte, true);
            }
            else
            {
                sm_perspectiveData.sm_attached.sm_attach(e.ClickedItem.Tag as SM_Objekte, this);
            }
            // sm_attachingObjekt is reset on both branches so it only ever holds a value during
            // the expecting call above.
            sm_workArea.sm_attachingObjekt = null;
        }
        /// <summary>
        /// Hides the activated elements. A single element is hidden directly if it is alive and not
        /// a symptom; several are hidden only after a yes/no confirmation.
        /// </summary>
        private void EventHandler_ToolStripMenuItem_Invisible_Click(object sender, EventArgs e)
        {
            if (sm_workArea.sm_currentActivatedElements.Count == 1)
            {
                if (!sm_isAlive(sm_workArea.sm_currentActivatedElements[0]))
                {
                    return;
                }
                if (sm_workArea.sm_currentActivatedElements[0].sm_elementType == SM_ElementTypes.symptom)
                {
                    return;
                }
                sm_perspectiveData.sm_objektsData.sm_setVisiblity((sm_workArea.sm_currentActivatedElements[0] as SM_Objekte), false, true);
            }
            else if (sm_workArea.sm_currentActivatedElements.Count > 1)
            {
                // The confirmation text depends on whether hiding stands in for deleting in this
                // work area.
                string messageText = sm_workArea.sm_allowedDeleteOption == SM_AllowedDeleteOptions.HideAsDelete ? "socialmap.objekte.messages.deletequestion.many" : "socialmap.objekt.messages.hidequestion.many";
                if (MessageBoxFunctions.showMessageBox(messageText, MessageBoxenTypes.QuestionYesNo) == DialogResult.Yes)
                {
                    for (int i = 0; i < sm_workArea.sm_currentActivatedElements.Count; i++)
                    {
                        // Elements that are no longer alive are dropped from the activated list,
                        // and the index is stepped back so the next element is not skipped.
                        if (!sm_isAlive(sm_workArea.sm_currentActivatedElements[i]))
                        {
                            sm_workArea.sm_currentActivatedElements.RemoveAt(i);
                            i--;
                            continue;
                        }
                        // Only elements whose exact type is SM_Objekte are hidden; subclasses and
                        // other element kinds are passed over. The index is stepped back after
                        // hiding, the same way as after RemoveAt above, so the loop expects the
                        // hidden element to leave the activated list.
                        if (sm_workArea.sm_currentActivatedElements[i].GetType() == typeof(SM_Objekte))
                        {
                            sm_perspectiveData.sm_objektsData.sm_setVisiblity(sm_workArea.sm_currentActivatedElements[i] as SM_Objekte, false, false);
                            i--;
                        }
                    }

                    sm_workArea.sm_removeActivatedElement();
                }
            }
        }
        /// <summary>
        /// The clicked item's Tag is either a group definition, which creates a new group result
        /// for this object's history guid, or an existing group result. All activated elements are
        /// then added to it.
        /// </summary>
        private void EventHandler_ToolStripMenuItem_AddToGroup_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                if (!(e.ClickedItem is System.Windows.Forms.ToolStripMenuItem))
                    return;

                if ((e.ClickedItem as ToolStripMenuItem).Tag == null)
                    return;


                SM_ObjekteGroupResult itemGroupResult = null;
                // The type checks compare exact types, so a Tag of a derived type matches neither
                // branch and nothing is added.
                if ((e.ClickedItem as ToolStripMenuItem).Tag.GetType() == typeof(SM_ObjekteGroupDefinitionModel))
                {
                    itemGroupResult = sm_perspectiveData.sm_objectsGroupsData.sm_createGroupResult((e.ClickedItem as ToolStripMenuItem).Tag as SM_ObjekteGroupDefinitionModel, sm_historyGuid);
                }
                else if ((e.ClickedItem as ToolStripMenuItem).Tag.GetType() == typeof(SM_ObjekteGroupResult))
                {
                    itemGroupResult = (e.ClickedItem as ToolStripMenuItem).Tag as SM_ObjekteGroupResult;
                }

                if (itemGroupResult != null)
                {
                    sm_perspectiveData.sm_objectsGroupsData.sm_addObjekts(itemGroupResult, sm_workArea.sm_currentActivatedElements);
                }
            }
            catch (Exception ex)
            {
                DebugLogbook.write(ex);
                SM_MessageBoxFunctions.showMessageBox(ex);
            }
        }
        /// <summary>
        /// Switches the work area to the tab page in the clicked item's Tag, but only if that page
        /// is visible. Raising mouse-down on the first activated object afterwards re-selects it on
        /// the new page.
        /// </summary>
        private void EventHandler_ToolStripMenuItem_GoToClone_Click(object sender, EventArgs e)
        {
            if (sender != null && sender is ToolStripItem &&
                (sender as ToolStripItem).Tag is SM_SocialMapTabPageDraft)
            {
                SM_SocialMapTabPageDraft itemTabPage = (sender as ToolStripItem).Tag as SM_SocialMapTabPageDraft;
                if (itemTabPage != null && itemTabPage.Visible)
                {
                    sm_workArea.sm_currentTabPage = itemTabPage;
                    if (sm_workArea.sm_currentActivatedElements.Count > 0 && sm_workArea.sm_currentActivatedElements[0] is SM_Objekte)
                    {
                        (sm_workArea.sm_currentActivatedElements[0] as SM_Objekte).sm_raiseMouseDown();
                    }
                }
            }
        }
        /// <summary>
        /// Creates a new group result from the clicked definition with all activated elements as
        /// its members.
        /// </summary>
        private void EventHandler_ToolStripMenuItem_CreateGroupFrom_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                if (!(e.ClickedItem is ToolStripMenuItem))
                    return;

                if ((e.ClickedItem as ToolStripMenuItem).Tag == null)
                    return;


                if ((e.ClickedItem as ToolStripMenuItem).Tag.GetType() == typeof(SM_ObjekteGroupDefinitionModel))
                {
                    // The activated list is copied so the group gets a fixed snapshot of the
                    // current selection, not the live list the work area keeps changing.
                    sm_perspectiveData.sm_objectsGroupsData.sm_createGroupResult(
                        (e.ClickedItem as ToolStripMenuItem).Tag as SM_ObjekteGroupDefinitionModel,
                        new List<SM_SocialMapElementDraft>(sm_workArea.sm_currentActivatedElements),
                        sm_historyGuid
                        );
                }
            }
            catch (Exception ex)
            {
                DebugLogbook.write(ex);
                SM_MessageBoxFunctions.showMessageBox(ex);
            }
        }
        /// <summary>
        /// With one activated element this object cuts itself; with several the parent tab page
        /// cuts the whole selection. With none nothing happens. Copy and paste below follow the
        /// same rule.
        /// </summary>
        private void EventHandler_ToolStripMenuItem_Objekte_Cut_Click(object sender, EventArgs e)
        {
            if (sm_workArea.sm_currentActivatedElements.Count == 1)
            {
                Cut();
            }
            else if (sm_workArea.sm_currentActivatedElements.Count > 1)
            {
                sm_parentTabpage.Cut();
            }
        }
        private void EventHandler_ToolStripMenuItem_Objekte_Copy_Click(object sender, EventArgs e)
        {
            if (sm_workArea.sm_currentActivatedElements.Count == 1)
            {
                Copy();
            }
            else if (sm_workArea.sm_currentActivatedElements.Count > 1)
            {
                sm_parentTabpage.Copy();
            }
        }
        private void EventHandler_ToolStripMenuItem_Objekte_Paste_Click(object sender, EventArgs e)
        {
            if (sm_workArea.sm_currentActivatedElements.Count == 1)
            {
                Paste();
            }
            else if (sm_workArea.sm_currentActivatedElements.Count > 1)
            {
                sm_parentTabpage.Paste();
            }
        }
        /// <summary>
        /// Writes the base image to a fixed file in WMF format and then redraws the control.
        /// </summary>
        private void EventHandler_ToolStripMenuItem_Debug_Refresh_Click(object sender, EventArgs e)
        {
            sm_imageBase.Save("d:\\test.wmf", System.Drawing.Imaging.ImageFormat.Wmf);


            this.Refresh();
        }
        /// <summary>
        /// Toggles the care-giver property. A missing value counts as false, so the first click
        /// sets it to true. The new value is passed both as value and as display value.
        /// </summary>
        private void EventHandler_ToolStripMenuItem_IsCareGiver_Click(object sender, EventArgs e)
        {
            Nullable<bool> oldValue = sm_perspectiveData.sm_objektsData.sm_getValueAsBool(this, sm_perspectiveData.sm_propertyData.sm_objektCareGiver);
            if (!oldValue.HasValue) oldValue = false;
            sm_perspectiveData.sm_objektsData.sm_setValue(this, new SM_PropertyWindowValueData(sm_perspectiveData.sm_propertyData.sm_objektCareGiver, !oldValue, !oldValue, false));
        }
        /// <summary>
        /// Creates the generation chosen in the clicked item's Tag, looks up its generation line,
        /// and places this object on that line at its current Left position.
        /// </summary>
        private void EventHandler_ToolStripMenuItem_Objekte_Helplines_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                #region check
                if (e.ClickedItem.Tag == null)
                    return;

                if (!(e.ClickedItem.Tag is SM_GenerationModel))
                    return;
                #endregion

                sm_perspectiveData.sm_genogram.sm_createGeneration(e.ClickedItem.Tag as SM_GenerationModel, sm_historyGuid);
                SM_GenerationLine item = sm_perspectiveData.sm_genogram.sm_getGenerationLine(e.ClickedItem.Tag as SM_GenerationModel);
                sm_perspectiveData.sm_genogram.sm_addObjektToGeneration(item, this, Left);
            }
            catch (Exception ex)
            {
                DebugLogbook.write(ex);
                SM_MessageBoxFunctions.showMessageBox(ex);
            }
        }

        /// <summary>
        /// Lets other code start a delete as if the menu item had been clicked, with a null sender.
        /// </summary>
        public override void sm_raiseRemoveClick()
        {
            EventHandler_ToolStripMenuItem_Remove_Click(null, EventArgs.Empty);
        }
        private void EventHandler_ToolStripMenuItem_Remove_Click(object sender, EventArgs e)
        {
            try
            {
                #region check
                // Nothing is removed when the object reports that it cannot be deleted.
                if (!CanDelete)
                    return;
                #endregion


                // In hide-as-delete mode, removal is handled by the hide handler, which includes
                // its confirmation for several elements.
                if (sm_workArea.sm_allowedDeleteOption == SM_AllowedDeleteOptions.HideAsDelete)
                {
                    EventHandler_ToolStripMenuItem_Invisible_Click(sender, e);
                    return;
                }

                // Only non-null activated SM_Objekte on this object's own tab page are collected.
                // Elements on other tab pages stay untouched even if they are activated.
                List<SM_Objekte> items = new List<SM_Objekte>();
                for (int i = 0; i < sm_workArea.sm_currentActivatedElements.Count; i++)
                {
                    if (sm_workArea.sm_currentActivatedElements[i] != null)
                    {
                        if (sm_workArea.sm_currentActivatedElements[i].sm_parentTabpage == this.sm_parentTabpage)
                        {
                            if (sm_workArea.sm_currentActivatedElements[i] is SM_Objekte)
                            {
                                items.Add(sm_workArea.sm_currentActivatedElements[i] as SM_Objekte);
                            }
                        }
                    }
                }

                if (items.Count > 0)
                {
                    // Deletion goes through a command executed and recorded by the perspective's
                    // command manager. The activated elements are cleared only when that call
                    // reports success.
                    Controls.Commands.SM_ObjektDeleteCommand command = new Controls.Commands.SM_ObjektDeleteCommand(items);
                    if (sm_currentPerspective.sm_commandManager.executeAndAdd(command))
                    {
                        sm_workArea.sm_removeActivatedElement();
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
        /// Makes sure the genogram tab page exists before cloning this object in genogram style.
        /// The clone is created there at the same Location the object has on its current page.
        /// </summary>
        private void EventHandler_ToolStripMenuItem_AddToGenogram_Click(object sender, EventArgs e)
        {
            try
            {
                sm_workArea.sm_createTabPageGenogram();
                SM_Objekte copy = sm_clone(SM_ViewStyles.Genogram);
                copy.sm_create(this.Location, sm_workArea.sm_genoGramTabPage);
                copy.sm_waitOnLayout = false;
                copy = null;
            }
            catch (Exception ex)
            {
                DebugLogbook.write(ex);
                SM_MessageBoxFunctions.showMessageBox(ex);
            }
        }

        /// <summary>
        /// Each activated element of exact type SM_Objekte clones its original, not itself, onto
        /// the tab page in the clicked item's Tag. So cloning from a copy produces another copy of
        /// the same original.
        /// </summary>
        private void EventHandler_ToolStripMenuItem_CloneTo_Click(object sender, EventArgs e)
        {
            if (!(sender is ToolStripMenuItem) || !((sender as ToolStripMenuItem).Tag is SM_SocialMapTabPageDraft))
                return;


            sm_workArea.sm_currentActivatedElements.ForEach(delegate(SM_SocialMapElementDraft element)
            {
                if (element!=null && element.GetType()==typeof(SM_Objekte))
                    (element as SM_Objekte).sm_original.sm_cloneTo((sender as ToolStripMenuItem).Tag as SM_SocialMapTabPageDraft);
            });
        }

        /// <summary>
        /// Re-parents every activated element to the target tab page. Elements that are not
        /// SM_Objekte are passed on as null by the as-cast.
        /// </summary>
        private void EventHandler_ToolStripMenuItem_MoveTo_Click(object sender, EventArgs e)
        {
            if (!(sender is ToolStripMenuItem) || !((sender as ToolStripMenuItem).Tag is SM_SocialMapTabPageDraft))
                return;


            sm_workArea.sm_currentActivatedElements.ForEach(delegate(SM_SocialMapElementDraft element)
            {
                sm_perspectiveData.sm_objektsData.sm_setParent(element as SM_Objekte, (sender as ToolStripMenuItem).Tag as SM_SocialMapTabPageDraft);
            });
        }
        #endregion
        #region Methods-Symptoms
        /// <summary>
        /// Copies share their original's track-data result list, so results added through a copy
        /// also appear on the original.
        /// </summary>
        public override List<SM_TrackDataResultModel> sm_trackDataResults
        {
            get
            {
                if (sm_isCopy) return this.sm_original.sm_trackDataResults;
                return base.sm_trackDataResults;
            }
        }
        /// <summary>
        /// Built once from all group definitions and then cached. Later changes to
        /// sm_trackDataGroupsDefinitions, such as a symptom gaining a parent, do not update the
        /// cached list.
        /// </summary>
        public override List<SM_TrackDataDefinition> sm_defaultTrackDataDefinitions
        {
            get
            {
                if (_sm_defaultTrackDataDefinitions == null)
                {
                    _sm_defaultTrackDataDefinitions = new List<SM_TrackDataDefinition>();
                    for (int i = 0; i < this.sm_trackDataGroupsDefinitions.Count; i++)
                    {
                        _sm_defaultTrackDataDefinitions.AddRange(this.sm_trackDataGroupsDefinitions[i].sm_defaultTrackDataDefinitions);
                    }
                }
                return _sm_defaultTrackDataDefinitions;
            }
        }
        public override List<SM_TrackDataGroupsDefinition> sm_trackDataGroupsDefinitions
        {
            get
            {
                // A symptom attached to a parent uses the parent's track-data groups; any other
                // object uses those from its drawing data.
                if (this.sm_elementType == SM_ElementTypes.symptom && sm_attachedParent != null)
                {
                    return sm_attachedParent.sm_trackDataGroupsDefinitions;
                }
                return sm_objectDrawingData.sm_trackDataGroupDefinition;
            }
        }

        /// <summary>
        /// Reacts only to track data assigned to this object. When the object does not yet hold
        /// matching data, the result is recorded (without duplicates) and a symptom is created for
        /// it.
        /// </summary>
        protected override void EventHandler_trackbarManagement_trackDataAdded(SM_TrackDataResultModel trackdata)
        {
            try
            {
                if (trackdata.sm_element != this)
                    return;
                if (this.sm_isMyTrackData(trackdata) == null)
                {
                    if (!sm_trackDataResults.Contains(trackdata))
                        sm_trackDataResults.Add(trackdata);
                    sm_createSymptom(trackdata);
                }
            }
            catch (Exception ex)
            {
                DebugLogbook.write(ex);
                SM_MessageBoxFunctions.showMessageBox(ex);
            }
        }
        /// <summary>
        /// Redraws when the changed track data belongs to a symptom that shares this object's
        /// original, so every copy shows the new description.
        /// </summary>
        protected override void EventHandler_trackbarManagement_trackDataDescriptionChanged(SM_TrackDataResultModel trackdata)
        {
            try
            {
                if (trackdata.sm_element.sm_elementType == SM_ElementTypes.symptom &&
                    (((trackdata.sm_element as SM_Objekte).sm_original == this.sm_original)))
                {
                    this.Refresh();
                }
            }
            catch (Exception ex)
            {
                DebugLogbook.write(ex);
                SM_MessageBoxFunctions.showMessageBox(ex);
            }
        }

        /// <summary>
        /// Creates a symptom for a track-data result only when this object is alive, is not itself
        /// a symptom, the result's value is to be shown, and no matching symptom is attached yet.
        /// Repeated calls therefore create at most one symptom per definition.
        /// </summary>
        void sm_createSymptom(SM_TrackDataResultModel trackdata)
        {
            if (!this.sm_isalive)
                return;
            if (this.sm_elementType == SM_ElementTypes.symptom)
                return;
            if (!trackdata.sm_showValueChange)
                return;

            SM_Objekte symptom = sm_findSymptom(trackdata);

            if (symptom != null)
                return;

            symptom = new SM_Objekte(
                "821aaae5-0894-40f2-82e0-982ba19db722",
                sm_socialmapPerspective,
                sm_viewStyle);

            // The symptom is placed at this control's top-right corner (its Right and Top) on the
            // same tab page. It is coloured with the result's current colour and its label sits to
            // the right.
            symptom.sm_textLabelPosition = System.Windows.Forms.AnchorStyles.Right;
            symptom.BackColor = trackdata.sm_currentColor;
            symptom.sm_create(new Point(
                Right,
                Top),
                sm_parentTabpage);

            // The track data is handed to the symptom before the symptom is attached. From then
            // on, change events for this data are routed to the symptom rather than to this
            // object.
            trackdata.sm_element = symptom;

            this.sm_perspectiveData.sm_attached.sm_attach(this, symptom);

            symptom.Refresh();
        }
        /// <summary>
        /// Only colour-changing track data is applied. A symptom recolours itself; any other object
        /// recolours its matching attached symptom, if there is one.
        /// </summary>
        void sm_setColorToSymptom(SM_TrackDataResultModel trackdata)
        {
            if (trackdata.sm_changeMethod != SM_TrackbarChangeMethods.ChangeColor)
                return;

            SM_Objekte symptom;
            if (sm_elementType == SM_ElementTypes.symptom)
            {
                symptom = this;
            }
            else
            {
                symptom = sm_findSymptom(trackdata);
            }

            if (symptom == null)
                return;

            sm_perspectiveData.sm_objektsData.sm_setBackColor(symptom, trackdata.sm_currentColor);
        }

        /// <summary>
        /// A symptom that holds a result with the same definition guid is its own symptom.
        /// Otherwise the symptom is the first attached symptom that holds exactly one result with
        /// that definition guid.
        /// </summary>
        SM_Objekte sm_findSymptom(SM_TrackDataResultModel trackdata)
        {
            bool isParent = sm_trackDataResults.Exists(match => StringFunctions.isEqual(trackdata.sm_trackDataDefinition.sm_guid, match.sm_trackDataDefinition.sm_guid));
            if (isParent && sm_elementType == SM_ElementTypes.symptom)
                return this;

            return sm_attachedObjekts.Find(attached => attached.sm_elementType == SM_ElementTypes.symptom && attached.sm_trackDataResults.Count == 1 &&
                StringFunctions.isEqual(attached.sm_trackDataResults[0].sm_trackDataDefinition.sm_guid, trackdata.sm_trackDataDefinition.sm_guid));
        }
        /// <summary>
        /// Before the symptom is removed, the track data is handed back to the symptom's parent so
        /// it keeps an owner. The parent then re-lays out its remaining attached objects.
        /// </summary>
        void sm_removeSymptom(SM_TrackDataResultModel trackdata)
        {
            SM_Objekte symptom = sm_findSymptom(trackdata);
            if (symptom != null)
            {
                SM_Objekte parent = symptom.sm_attachedParent;

                trackdata.sm_element = symptom.sm_attachedParent;
                this.sm_perspectiveData.sm_objektsData.sm_remove(symptom, false);

                if (parent != null)
                {
                    parent.sm_moveAttached();
                }
            }
        }
        /// <summary>
        /// Colour updates are applied only for track data assigned to this object that it
        /// recognises as its own and that changes colour.
        /// </summary>
        protected override void EventHandler_trackbarManagement_trackDataValueChanged(SM_TrackDataResultModel trackdata)
        {
            try
            {
                if (trackdata.sm_element != this)
                    return;

                if (this.sm_isMyTrackData(trackdata) != null && trackdata.sm_changeMethod == SM_TrackbarChangeMethods.ChangeColor)
                {
                    sm_setColorToSymptom(trackdata);
                }
            }
            catch (Exception ex)
            {
                DebugLogbook.write(ex);
                SM_MessageBoxFunctions.showMessageBox(ex);
            }
        }
        /// <summary>
        /// Returning false vetoes the show-state change. Switching a value to shown is always
        /// allowed because it creates no further symptom. Hiding is refused unless this object is
        /// the original of the data's element; in that case the user is asked to confirm removing
        /// the symptom. An exception also counts as a veto.
        /// </summary>
        protected override bool EventHandler_trackbarManagement_trackDataShowItChanging(SM_TrackDataResultModel trackdata)
        {
            try
            {
                //alles anzeigen wird kein weiteres Symbol erzeugt
                if (trackdata.sm_showValueChange)
                    return true;

                //sind wir nicht das original bzw das Symbol?
                if (((trackdata.sm_element as SM_Objekte).sm_original != this))
                    return false;

                return sm_showRemoveSymptomMessageBox();
            }
            catch (Exception ex)
            {
                DebugLogbook.write(ex);
                SM_MessageBoxFunctions.showMessageBox(ex);
            }
            return false;
        }
        protected override void EventHandler_trackbarManagement_trackDataShowItChanged(SM_TrackDataResultModel trackdata)
        {
            try
            {
                if (!(trackdata.sm_element is SM_Objekte))
                    return;
                // When the data belongs to a symptom attached to this original, the symptom
                // handles the change itself and this object does nothing.
                if (trackdata.sm_element.sm_elementType == SM_ElementTypes.symptom && (trackdata.sm_element as SM_Objekte).sm_attachedParent != null &&
                    (trackdata.sm_element as SM_Objekte).sm_attachedParent.sm_original == this)
                {
                    return;
                }
                //nicht richtiger viewstyle
                if (this.sm_viewStyle != SM_ViewStyles.EcoMap)
                    return;
                if (this.sm_isMyTrackData(trackdata) != null)
                {
                    // Showing creates the symptom and then applies the current colour; hiding
                    // removes the symptom.
                    if (trackdata.sm_showValueChange)
                    {
                        sm_createSymptom(trackdata);
                        sm_setColorToSymptom(trackdata);
                    }
                    else
                    {
                        sm_removeSymptom(trackdata);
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
        /// A dead object answers yes without asking, so removal proceeds without a dialog.
        /// </summary>
        bool sm_showRemoveSymptomMessageBox()
        {
            if (!this.sm_isalive)
                return true;

            string messageText = "removesymptom";
            string captionText = "socialmap.objekt.trackbar";

            return MessageBoxFunctions.showMessageBox(messageText, captionText, MessageBoxenTypes.QuestionYesNo) == DialogResult.Yes;
        }
        /// <summary>
        /// Records track data that has just been moved to this object, provided it is not already
        /// held and not already recognised as this object's own.
        /// </summary>
        protected override void EventHandler_trackbarManagement_trackDataElementChanged(SM_TrackDataResultModel trackdata)
        {
            try
            {
                if (!this.sm_isalive)
                    return;
                if (!(trackdata.sm_element is SM_Objekte))
                    return;

                //für markieren aller geänderten elements
                if (trackdata.sm_element == this && !sm_containsTrackDataresult(trackdata) && this.sm_isMyTrackData(trackdata) == null)
                {
                    sm_trackDataResults.Add(trackdata);
                }
            }
            catch (Exception ex)
            {
                DebugLogbook.write(ex);
                SM_MessageBoxFunctions.showMessageBox(ex);
            }
        }
        /// <summary>
        /// Removing track data from a symptom needs the user's confirmation; for every other
        /// object, and after an exception, removal is allowed.
        /// </summary>
        protected override bool EventHandler_trackbarManagement_trackDataRemoving(SM_TrackDataResultModel trackdata)
        {
            try
            {
                if (this.sm_elementType == SM_ElementTypes.symptom)
                {
                    return sm_showRemoveSymptomMessageBox();
                }
            }
            catch (Exception ex)
            {
                DebugLogbook.write(ex);
                SM_MessageBoxFunctions.showMessageBox(ex);
            }
            return true;
        }
        #endregion
    }
}
