using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;


using CALDARIX.Functions;
using CALDARIX.Interfaces;

using SocialMap.Core.Controls.Drawing;
using SocialMap.Core.Interfaces;
using SocialMap.Core.Models;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts;
using SocialMap.SocialMapPerspective2.Data;
using SocialMap.SocialMapPerspective2.Models;

namespace SocialMap.SocialMapPerspective2.Controls.Maincontrols
{
	public partial class SM_Objekte : SM_SocialMapElementDraft, IGenogram, IOverlay, IImageable, IContextMenu, IDisposable, IClipboardHandler, ISelectable, IPasteable
	{
		#region Eventhandler für die PerspectiveData

		#region Eventhandler_objektPerspectiveData_dimensionPointContentChanged
		
		/// <summary>
		/// ändert das Bild wenn ein DimensionPunkt Inhalt bekommt/entfernt wird
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void EventHandler_Element_dimensionPointContentChanged(SM_DimensionPoint sender, bool ContainsContent)
		{
			
			if(!sm_isAlive(sender))return;
			if(sender.sm_parentObjekt == sm_original ){
				_sm_imageRawWithoutText = null;
			}
		}
		#endregion
		#region EventHandler_SM_Data_objektsGroupAdded
		void EventHandler_SM_Data_objektsGroupAdded(SM_ObjekteGroupResult group)
		{
			if(_sm_objekteGroupResult.Contains(group))return;
			
			// An empty or missing member list cannot include this element, so nothing is joined.
			if(group.sm_objekte == null || group.sm_objekte.Count == 0)return;
			
			if(group.sm_objekte.Contains(this))sm_addToGroup(group);
		}		
		#endregion
		#region EventHandler_SM_Data_objektsGroupObjektRemoved
		void EventHandler_SM_Data_objektsGroupObjektRemoved(SM_ObjekteGroupResult group, SM_Objekte objekt){
			if(this != objekt)return;
			
			// Groups are matched by sm_guid rather than by reference, so a different instance of
			// the same group is still removed.
			SM_ObjekteGroupResult remove = _sm_objekteGroupResult.Find(delegate (SM_ObjekteGroupResult gruppe){return group.sm_guid == gruppe.sm_guid;});
			
			if(remove != null)_sm_objekteGroupResult.Remove(remove);
			
			if(sm_viewStyle == SM_ViewStyles.EcoMap){
				// Only the multiple group types draw group lines between members, so only those
				// lines need a redraw when membership changes in the Relation view.
				if(group.sm_objekteGroupDefinition.sm_groupTypes == SM_ObjekteGroupDefinitionModel.SM_GroupTypes.Multiples || group.sm_objekteGroupDefinition.sm_groupTypes == SM_ObjekteGroupDefinitionModel.SM_GroupTypes.IdenticalMultiples)
				{
					this.sm_relationLines.FindAll(delegate(SM_RelationLine line){return line.sm_viewStyle == SM_ViewStyles.EcoMap;}).ForEach(delegate(SM_RelationLine line){line.Refresh(true);});
				}
			}
		}
		#endregion
		#region EventHandler_SM_Data_objektsGroupObjektAdded
		void EventHandler_SM_Data_objektsGroupObjektAdded(SM_ObjekteGroupResult group, SM_Objekte objekt)
		{
			if(this != objekt)return;
			
			// The Contains check keeps a group from being added twice when both the group-added
			// and the member-added events arrive.
			if(!_sm_objekteGroupResult.Contains(group))sm_addToGroup(group);
			
			if(sm_viewStyle == SM_ViewStyles.EcoMap){
				if(group.sm_objekteGroupDefinition.sm_groupTypes == SM_ObjekteGroupDefinitionModel.SM_GroupTypes.Multiples || group.sm_objekteGroupDefinition.sm_groupTypes == SM_ObjekteGroupDefinitionModel.SM_GroupTypes.IdenticalMultiples)
				{
					this.sm_relationLines.FindAll(delegate(SM_RelationLine line){return line.sm_viewStyle == SM_ViewStyles.EcoMap;}).ForEach(delegate(SM_RelationLine line){line.Refresh(true);});
				}
			}
		}
		#endregion
		#region EventHandler_SM_Data_objektLocationChanged
		
		/// <summary>
		/// setzt die angehängten Objekte neu zu Objekt (sender) wenn dieses bewegt wurde
		/// </summary>
		/// <param name="sender"></param>
		void EventHandler_SM_Data_objektLocationChanged(SM_Objekte sender){
			if(sender == this)
				sm_moveAttached();
		}
		
		#endregion
		#region EventHandler_SM_Data_objektBaseDrawingDataChanged
		void EventHandler_SM_Data_objektBaseDrawingDataChanged(SM_Objekte sender,SM_ObjektDrawingModel basedata){
			// Drawing data belongs to the original, so every copy sharing the same original takes
			// over the new data.
			if(sm_original != sender.sm_original)return;
			sm_changeObjectsDrawingData(basedata);
		}
		#endregion
		#region EventHandler_SM_Data_recordClosed
		void EventHandler_SM_Data_caseClosed(string CaseGuid, string HistoryGuid){
			
			// When a case closes, each element removes itself from the objects data; false is
			// passed on to that call unchanged.
			sm_perspectiveData.sm_objektsData.sm_remove(this,false);
		}		
		#endregion

		#region EventHandler_SM_Data_ContentChanging
		void EventHandler_SM_Data_ContentChanging(SM_Objekte sender, SM_ObjektContentChangingEventArgs e){

			// Only the original element decides on the expecting change; copies leave the args
			// untouched.
			if(sender != sm_original)return;
			
			if(e.sm_contentIdentifier == SM_ContentIdentifierForGUIChanges.Expecting &&  sm_isExpecting)
			{
				if(e.sm_newValue != null && e.sm_newValue.ToString().ToLower() == "true") e.sm_cancel = true;
				else e.sm_cancel = !sm_removeExpecting();
			}
		}
		#endregion
		#region EventHandler_SM_Daten_ContentChanged
		
		/// <summary>
		/// setzt den neuen Anzeigenamen wenn das EreignisObjekt verändert wurde
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void EventHandler_SM_Daten_contentChanged(SM_Objekte sender, SM_ObjektContentChangedEventArgs e){
			
			// ist die eingehende Instanz nicht JE dieses Objektes so kann das Ereignis ignoriert werden
			if(sender.sm_original != sm_original)return;
			
			bool refresh = false;
			
			#region Adapt IconContent Data
			if(e.sm_propertyWindowData.sm_isDrawable)
			{
				if(e.sm_newValue.sm_showIcon == true)
				{
					//ist notwendig da das EventHandling sonst zweimal das Bild anlegt
					refresh = sm_iconData.sm_add(e.sm_propertyWindowData, false);
				}else
				{
					refresh = sm_iconData.sm_remove(e.sm_propertyWindowData, false);
				}
			}
			#endregion
			
			if(e.sm_contentIdentifier == SM_ContentIdentifierForGUIChanges.Expecting){
				
				sm_makeExpecting();
				
			}else if(e.sm_contentIdentifier == SM_ContentIdentifierForGUIChanges.Gender)
			{
				sm_refreshImageOnChange();
			}else if(e.sm_contentIdentifier == SM_ContentIdentifierForGUIChanges.Deathdate)
			{
				
				// Clearing the cached death date and the raw image forces both to be rebuilt on
				// the next paint, because the death marking is part of the picture.
				_sm_deathdate = null;
				if(_sm_imageRawWithoutText != null)_sm_imageRawWithoutText.Dispose();
				_sm_imageRawWithoutText = null;
				refresh = true;
			}else if(e.sm_contentIdentifier == SM_ContentIdentifierForGUIChanges.Index)
			{
				// The index appears in the small icon as well as in the raw image, so both caches
				// are dropped.
				if(_sm_iconSmall != null)_sm_iconSmall.Dispose();
				_sm_iconSmall = null;
				if(_sm_imageRawWithoutText != null)_sm_imageRawWithoutText.Dispose();
				_sm_imageRawWithoutText = null;
				
				refresh = true;
			}else if(e.sm_contentIdentifier == SM_ContentIdentifierForGUIChanges.Intervention)
			{
				// Writing back the element's current drawing data makes the data layer raise its
				// drawing-data change, which redraws this element and its copies.
				sm_perspectiveData.sm_objektsData.sm_setObjectsDrawingData(this,sm_perspectiveData.sm_objektsData.sm_getObjectsDrawingData(this));
			}else if(e.sm_contentIdentifier == SM_ContentIdentifierForGUIChanges.Birthdate)
			{
				// Only the cached birth date is cleared; the raw image stays valid.
				_sm_birthdate = null;
				//hier kann der Text unverändert bleiben
				refresh = true;
			}else if(e.sm_contentIdentifier == SM_ContentIdentifierForGUIChanges.Notation ||
			         e.sm_contentIdentifier == SM_ContentIdentifierForGUIChanges.Objectname ||
			         e.sm_contentIdentifier == SM_ContentIdentifierForGUIChanges.Other ||
			         e.sm_contentIdentifier == SM_ContentIdentifierForGUIChanges.Lastname
			        )
			{
				refresh = true;
				// Name and notation changes alter the text only, so the cached raw image without
				// text is kept.
				sm_onTextChanged();

			}
			else if(e.sm_contentIdentifier == SM_ContentIdentifierForGUIChanges.BackColor){

				// The raw image holds the background color, so it is disposed before the new
				// BackColor is set.
				if(_sm_imageRawWithoutText != null)_sm_imageRawWithoutText.Dispose();
				_sm_imageRawWithoutText = null;
				BackColor = sm_backColor;
			}
			
			// A single Refresh at the end covers every branch that set the flag, so nothing is
			// painted twice.
			if(refresh)Refresh();
		}

		#endregion
		#region EventHandler_SM_Data_detachedObjekt
		
		/// <summary>
		/// entfernt ein Object aus dem eigenen Objekt wenn dieses gelöscht wor
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void EventHandler_SM_Data_detachedObjekt(SM_Objekte ParentObjekt, SM_Objekte DetachingObjekt){
			
			if(ParentObjekt.sm_original != sm_original)return;
			
			sm_detachObjekt(DetachingObjekt);
			
			//trenn das mit diesen Objekt verknüpfte Original
			if(ParentObjekt == sm_original && sm_isCopy){
				
				//finde passendes angehangenes Objekt
				SM_Objekte result = _sm_attachedObjekts.Find(delegate(SM_Objekte attached){
				                                             	// Only a copy shown in another view holds its own
				                                             	// clones of attached objects; the clone that mirrors
				                                             	// the detaching original is found through its
				                                             	// sm_original reference, since the clone itself is a
				                                             	// different instance.
				                                             	return attached.sm_isCopy && attached.sm_original == DetachingObjekt;
				                                             }
				                                            );
				if(result != null)
					sm_detachObjekt(result);
				
				result = null;
			}
		}
		#endregion
		#region EventHandler_SM_Data_detachingObjekt
		
		/// <summary>
		/// fragt nach, ob ein Objekt (DetachingObjekt) von diesem Objekt getrennt werden darf
		/// </summary>
		/// <param name="ParentObjekt"></param>
		/// <param name="DetachingObjekt"></param>
		bool EventHandler_SM_Data_detachingObjekt(SM_Objekte ParentObjekt, SM_Objekte DetachingObjekt){
			
			// Every element receives this query, so all but the parent answer false here; the
			// caller is expected to act on the parent's answer.
			if(ParentObjekt != this)return false;
			
			// Copies and pregnancies detach without a prompt; any other item needs the user to
			// confirm with Yes.
			if(sm_isCopy)return true;
			
			if(DetachingObjekt.sm_elementType == SM_ElementTypes.schwangerschaft)return true;
			
			return CALDARIX.Functions.MessageBoxFunctions.showMessageBox("socialmap.objekte.messages.detaching", MessageBoxenTypes.QuestionYesNo, new string[]{DetachingObjekt.Text, ParentObjekt.Text}) == DialogResult.Yes;
		}
		#endregion
		#region sm_raiseRemoving
		public bool sm_raiseRemoving(){
			
			SM_RemovingEventArgs e = new SM_RemovingEventArgs();
			// The removing handler is called directly with this element as sender, so the same
			// confirmation runs without a data event.
			EventHandler_SM_Data_objectsRemoving(this,e);
			
			return !e.sm_cancel;
		}
		#endregion
		#region EventHandler_SM_Data_objectsRemoving
		void EventHandler_SM_Data_objectsRemoving(SM_Objekte sender, SM_RemovingEventArgs e)
		{
			if(sender != this)return;
			
			// A symptom with track data results is removed without the delete question.
			if(sm_elementType == SM_ElementTypes.symptom && sm_trackDataResults.Count>0)
			{
				#region Raise DX Value change
				sm_trackDataResults[0].sm_showValueChange = false;
				e.sm_cancel = sm_trackDataResults[0].sm_showValueChange;
				#endregion
				return;
			}
			
			string message = sm_getRemovingOrHidingMessage("delete", SM_AllowedDeleteOptions.Delete).Trim();
			string cap = sm_language.sm_getTooltipText2("socialmap.objekt.messages.deletequestion.one");
			
			// Answering No cancels the removal; any other result lets it go ahead.
			e.sm_cancel = (CALDARIX.Functions.MessageBoxFunctions.showMessageBoxA(message, cap , MessageBoxenTypes.QuestionYesNo) == DialogResult.No);
		}
		#endregion
		#region EventHandler_SM_Data_ChangedViewState
		
		/// <summary>
		/// beim Ändern des ViewStyles muss dieses Objekt neu gezeichnet werden, das Bild kann
		/// erhalten bleiben
		/// </summary>
		/// <param name="NewViewState"></param>
		void EventHandler_SM_Data_ChangedViewState(SM_ViewStates NewViewState)
		{
			Refresh();
		}
		#endregion

		#region EventHandler_SM_Data_attachObjekt
		
		/// <summary>
		/// fügt das zu hinzuzufügende Objekt dem aktuellen Objekt an und setzt beide aufeinander ab
		/// </summary>
		/// <param name="ParentObjekt"></param>
		/// <param name="AttachingObjekt"></param>
		void EventHandler_SM_Data_attachObjekt(SM_Objekte ParentObjekt, SM_Objekte AttachingObjekt){
				
			if(ParentObjekt == this){
				sm_attachObjekt(AttachingObjekt);
			}else
				if(ParentObjekt == sm_original	&& sm_isCopy && sm_viewStyle == SM_ViewStyles.EcoMap){
				//kopiere das angehängte Objekt mit allen Eigenschaften (aber identischer Guid)
				SM_Objekte copied = AttachingObjekt.sm_clone();
				// The clone sits at this element's right edge, for example X = Location.X + Width,
				// so sm_moveAttached can then stack it with the others.
				copied.sm_create(new System.Drawing.Point(this.Location.X+this.Width,this.Location.Y),sm_parentTabpage);
				sm_attachObjekt(copied);
			}
		}
		#endregion

		#region EventHandler_sm_Data_ObjectsRemoved
		
		/// <summary>
		/// beim endgültigen entfernen eines Objektes wird dieses auch aus der Ansicht entfernt
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void EventHandler_SM_Data_objectsRemoved(SM_Objekte sender){
			// If the original is removed, this copy drops its link and GUID so it no longer
			// follows a removed element.
			if(sender == sm_original){
				_sm_original = null;
				sm_originalGuid = null;
			}
			
			if(sender == this){
				sm_dispose();
			}
		}
		#endregion
		#endregion

		#region Functionen
		
		#region sm_attachedParent
		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.Category("SocialMap")]
		public SM_Objekte sm_attachedParent{
			get{
				// Only attachable elements can have a parent; the lookup goes through the
				// perspective data, not through the local lists.
				if(this.sm_isAttachable)
					return this.sm_perspectiveData.sm_attached.sm_getParentObjekt(this);
				else
					return null;
			}
		}
		#endregion

		#region sm_attachedObjekts
		public List<SM_Objekte> sm_attachedObjekts{get{return _sm_attachedObjekts;}}
		
		public void sm_loadAttachParent()
		{
			if(sm_attachedParent != null)
			{
				// The parent is restored from the data on load, and a pregnancy is also stored as
				// the parent's expecting object.
				sm_attachedParent.sm_attachObjekt(this);
				 if(sm_elementType == SM_ElementTypes.schwangerschaft){
				 	sm_attachedParent._sm_expectingObjekt = this;
				 }
			}
		}

		#region sm_detachObjekt
		
		/// <summary>
		/// trennt ein Objekt (detachingObjekt) vom aktuellen Objekt
		/// </summary>
		/// <param name="detachingObjekt"></param>
		public void sm_detachObjekt(SM_Objekte detachingObjekt){
			
			if(sm_isAlive(detachingObjekt)){
				
				// Removing the pregnancy clears the expecting flag in the data only while the data
				// layer still records it as attached to this element.
				if(detachingObjekt == sm_expectingObjekt && sm_perspectiveData.sm_attached.sm_isAttached(this, sm_expectingObjekt))
				{
					sm_perspectiveData.sm_objektsData.sm_setExpecting(this,false);
				}
				
				detachingObjekt.sm_showSubText = true;
				detachingObjekt.Location.Offset(30,0);
				detachingObjekt.Refresh();
				_sm_attachedObjekts.Remove(detachingObjekt);
				
			}
		}

		#endregion

		#endregion
		
		#region sm_moveAttached
		
		/// <summary>
		/// Aktionsmethode der Bewegt alle hinzugefügten Objekt mit diesem Objekt mit
		/// Regel 1: normales hinzugefügtes Objekt folgt dem hinzufügenden
		/// Regel 2: hinzugefügte Objekte des angehangenem Objekts folgen dem angehangenem Objekt
		/// Regel 3: hinzugefügte Objekte können Vertikal, Horizontal oder an beiden Bewegungsanweisungen folgen
		/// </summary>
		public void sm_moveAttached(){
			if(sm_attachedObjekts == null || sm_attachedObjekts.Count == 0)return;
			
			if(sm_viewStyle != SM_ViewStyles.EcoMap) return;
			
			// An attached element does not carry its own attachments along, so only a top-level
			// element moves anything.
			if(this.sm_isAttachable) return;//sekundäre Veränderungen werden nicht behandelt
			
			if(!sm_horizontalMove && !sm_verticalmove)return;
			
			Point p = this.sm_getLocation(true);
			// Attached objects form one column at the right edge of this element, starting level
			// with its top.
			Point newLocation = new Point((int)(p.X + this.sm_size.Width),p.Y);

			for (int i = 0; i < sm_attachedObjekts.Count; i++) {
				
				if(sm_isAlive(sm_attachedObjekts[i])){
					// Elements with zero height take no slot in the column and are not moved.
					if(sm_attachedObjekts[i].sm_size.Height == 0.0F)
						continue;
					
					//stelle sicher das alle Objekt auf der gleichen Ebene sind
					if(sm_attachedObjekts[i].Parent != this.Parent)sm_attachedObjekts[i].Parent = this.Parent;
					
					//setzt die neue position für das jeweilige angehangene Objekt
					sm_attachedObjekts[i].sm_setLocation(newLocation, true);
					
					//aktualisiere das Objekt
					sm_attachedObjekts[i].Update();
					
					//in vertikaler Linie weiter Zählen
					newLocation.Y += (int)sm_attachedObjekts[i].sm_size.Height + 5;

					// Raising the object after it is placed keeps the column in front of the
					// element it hangs on.
					sm_attachedObjekts[i].BringToFront();
				}
			}
		}
		#endregion

		#region sm_detachMe
		
		/// <summary>
		/// löst diese Objekt aus seinem ParentObjekt
		/// </summary>
		public void sm_detachMe(){
			if(sm_attachedParent != null)
			{
				sm_attachedParent.sm_detachObjekt(this);
			}
		}
		#endregion

		#endregion

		#region sm_attachObjekt
		
		/// <summary>
		/// methode zum anhängen von Kindobjekten
		/// </summary>
		/// <param name="attachingObjekt"></param>
		void sm_attachObjekt(SM_Objekte attachingObjekt)
		{
			if(!sm_isAlive(attachingObjekt))return;

			if(!attachingObjekt.sm_isAttachable) return;
			
			//Originalinstanz kann keine weiteren Objekte anhängen
			if(this.sm_isAttachable) return;

			// Attachment is refused for dead objects, for objects that are not attachable, and for
			// a parent that is attachable itself, so the nesting is one level deep.
			if(attachingObjekt.sm_elementType == SM_ElementTypes.schwangerschaft ||
			   this.sm_elementType == SM_ElementTypes.todgeburt){
				// A pregnancy can only be attached to an element whose sm_gender is "w", and an
				// element of type todgeburt only accepts attachments under the same rule.
				if(this.sm_gender != "w") return;
			}
			
			//verhindert das doppelte Anhängen
			if(this.sm_attachedObjekts.Contains(attachingObjekt)) return;
			
			// Symptoms show their sub-text and cannot be moved on their own (sm_moveAttached still
			// places them beside the parent), while every other attachment hides its sub-text.
			if(attachingObjekt.sm_elementType == SM_ElementTypes.symptom)
			{
				attachingObjekt.sm_showSubText = true;
				attachingObjekt.sm_verticalmove = false;
				attachingObjekt.sm_horizontalMove = false;
			}else
			{
				attachingObjekt.sm_showSubText = false;
			}
			
			attachingObjekt.Refresh();
			
			// The local list is filled before the perspective data is told, and the move runs last
			// so the new object is already counted in the column.
			this.sm_attachedObjekts.Add(attachingObjekt);
			
			// Passing false here, as with the icon data calls, is taken to keep the data layer
			// from firing a second round of events back into this element.
			sm_perspectiveData.sm_attached.sm_attach(this,attachingObjekt,false);
			
			//aktualisiere die Position
			sm_moveAttached();
		}

		#endregion
		
		#region Drawing

		#region Interface Member IImageable

		#region sm_image
		Image IImageable.sm_image {
			get {
				return SM_GetImage(SM_QualityStates.MiddleQuality, true);
			}
		}
		#endregion
		#region sm_imageLocation
		Point IImageable.sm_imageLocation {
			get {
				return sm_getLocation(SM_LocationPoint.ControlStartLocation | SM_LocationPoint.ImageStartLocation);
			}
		}
		#endregion
		#region sm_imageDrawOrder
		int IImageable.sm_imageDrawOrder {
			get {
				// Draw order 3 places elements among the other imageable layers when the map is
				// exported as one picture.
				return 3;
			}
		}
		#endregion
		#region sm_imageDrawIt
		bool IImageable.sm_imageDrawIt {
			get {
				return sm_visible;
			}
		}
		#endregion
		#region sm_imageableMethod
		/// <summary>
		/// Delayed means the picture is taken from sm_image, so sm_directDraw has nothing to paint.
		/// </summary>
		public SM_ImageableMethod sm_imageableMethod { get { return SM_ImageableMethod.GetImage;} }
		#endregion
		#region sm_directDraw
		public void sm_directDraw(Graphics g)
		{
			
		}
		#endregion

		#endregion

		#endregion

	}
}
