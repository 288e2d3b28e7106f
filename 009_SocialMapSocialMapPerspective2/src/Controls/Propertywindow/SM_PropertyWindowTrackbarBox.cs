/*
 * Shows the tracked values of one social map element as a column of SM_Trackbar controls inside a
 * property window box, and exports them to a data grid. sm_loadComponents resolves the element for
 * sm_baseData, following copies to their original, and takes over its SM_TrackbarManagement.
 * sm_showListingContent then builds the bars: it uses the element's and its attached objects'
 * results first, and falls back to the default definitions when none exist. Every bar added or
 * removed changes the box Height by that bar's size, and the box shrinks back to 24 when cleared.
 * The selection dialog rewrites the element's result list and then rebuilds the bars from it.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using SocialMap.Core.Controls.Subcontrols;
using SocialMap.SocialMapPerspective2.Controls.Propertywindow.Drafts;
using SocialMap.SocialMapPerspective2.Controls.Dialogs;
using SocialMap.SocialMapPerspective2.Data;
using SocialMap.SocialMapPerspective2.Models;
using SocialMap.SocialMapPerspective2.Interfaces;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts;
using SocialMap.SocialMapPerspective2.Maincontrols;
using SocialMap.Core.Functions;



using CALDARIX.Interfaces;
using CALDARIX.Helpers;




namespace SocialMap.SocialMapPerspective2.Controls.Propertywindow
{
	public class SM_PropertyWindowTrackbarBox : SM_PropertyWindowListingBoxDraft, IPropertyWindowLoader, IPlugin, IDisposable
	{
		private IContainer components = null;


		public SM_PropertyWindowTrackbarBox()
		{
			
		}

      #region new vars

		/// <summary>
		/// Source of the show-value notifications; it is replaced with the element's own management
		/// whenever a different element is loaded.
		/// </summary>
		public SM_TrackbarManagement sm_trackbarManagement { get; set; }


		#endregion




		/// <summary>
		/// InitializeComponent runs after base initialisation and configures the inherited button,
		/// label and panels. The white background is applied only when debug logging is off.
		/// </summary>
		public override void sm_init()
		{
			Language.LoadFile( "SocialMap.Core.Controls.Subcontrols.SM_PropertyWindowTrackbarBox.lang.xml", false);
			base.sm_init();
			
			this.InitializeComponent();
			if( ! DebugLogbook.useLog ){
				this.BackColor = Color.White;
				this._panelControls.BackColor = this.BackColor;
			}
			return;
		}

		/// <summary>
		/// Loads content first so the text reflects the current element, then writes one
		/// tab-indented bullet line per trackbar after the translated heading. It uses the
		/// description label text instead when the panel is empty.
		/// </summary>
		public override string ToString()
		{
			this.sm_raiseContentNeeded();
			StringBuilder sb = new StringBuilder();
			sb.Append( sm_language.SM_GetText("trackbars", "words.relation" ) );
			sb.Append(": ");
			if( this._panelControls.Controls.Count > 0 ) {
				for( int c = 0; c < this._panelControls.Controls.Count; c++ ) {
					if(this._panelControls.Controls[c] is SM_Trackbar){
						sb.Append(Environment.NewLine);
						sb.Append("\t• ");
						sb.Append((this._panelControls.Controls[c] as SM_Trackbar).ToString());
					}
				}
			}else {
				sb.Append(this.SM_LabelDescription.Text);
			}
			return sb.ToString();
		}

		/// <summary>
		/// Disposing a control removes it from its parent's Controls collection, so index 0 always
		/// points at the next bar and the loop ends once the panel is empty. Afterwards the box
		/// returns to its collapsed height of 24.
		/// </summary>
		private void sm_clearTrackbars()
		{
			if (this._panelControls == null){
				return;	
			}
			int i = 0;
			while(i < _panelControls.Controls.Count){
				sm_removeTrackbarEvents(_panelControls.Controls[i] as SM_Trackbar);
				_panelControls.Controls[i].Dispose();
			}
             
             if( sm_showButton ){
             	this.Height = 24;
             }else{
             	Height = 24 - this._PanelLabels2.Height;
             	if( Height < 24) {
             		Height = 24;
             	}
             }
		}
		
		/// <summary>
		/// The handler is removed before it is added so that repeated calls leave exactly one
		/// subscription on the management.
		/// </summary>
		protected override void sm_showListingContent()
		{
			if( sm_trackbarManagement == null ){
				return;
			}
			_panelControls.SuspendLayout();
			SuspendLayout();
			
			
			sm_trackbarManagement.sm_trackDataShowItChanged -= new SM_TrackDataShowItChanged(EventHandler_SM_Data_trackDataShowItChanged);
			sm_trackbarManagement.sm_trackDataShowItChanged +=new SM_TrackDataShowItChanged(EventHandler_SM_Data_trackDataShowItChanged);
			
			// sm_createUserTrackbars returns false only when no bar was created, and only then are
			// default results generated.
			if( ! sm_createUserTrackbars()){
				sm_createDefaultTrackbars();
			}
			
			_panelControls.ResumeLayout( true );
			ResumeLayout( true );
			
			SM_MoveDown();
		}

		/// <summary>
		/// Removing a bar disposes it, which shifts the following controls down one index, so i is
		/// stepped back to re-check the same position.
		/// </summary>
		private void sm_updateList()
		{
			int i;
			for(i = 0; i < _panelControls.Controls.Count; i++ ){
				if( ! _element.sm_trackDataResults.Exists( res => (res.sm_guid == _panelControls.Controls[i].Name))) {
					sm_removeTrackBar(_panelControls.Controls[i] as SM_Trackbar );
					i--;
				}
			}
			foreach(var item in _element.sm_trackDataResults){
				if( ! _panelControls.Controls.ContainsKey(item.sm_guid) && item != null ){
					sm_createTrackbar( item );
				}
			}
			
			SM_MoveDown();
		}
		
		/// <summary>
		/// The definitions are counted across all groups. For example, groups with 3 and 4
		/// definitions give 7, and with 5 results the text receives "5" and "7". Zero definitions
		/// disables the box instead.
		/// </summary>
		protected override void sm_showListingInformation()
		{
			base.sm_showListingInformation();
			
			
			if( ! sm_showButton ){
				this.SM_LabelDescription.Text = this.sm_language.sm_getText2("socialmap.propertywindowtrackbarbox.trackbars");
			}else{
				int trackbarDefinitions = 0;
				for ( int c = 0 ; c < _element.sm_trackDataGroupsDefinitions.Count ; c ++) {
					trackbarDefinitions += _element.sm_trackDataGroupsDefinitions[c].sm_trackDataDefinitions.Count;
				}
				
				if( trackbarDefinitions == 0 ){
					sm_disable();
					return;
				}
				int trackbarResults = _element.sm_trackDataResults.Count;
				this.SM_LabelDescription.useTranslation = false;
				this.SM_LabelDescription.Text = this.sm_language.sm_getText2(
					"socialmap.propertywindowtrackbarbox.availabletrackbars",
					new string[]{
						trackbarResults.ToString(),
						trackbarDefinitions.ToString()
					}
				);
				this.SM_LabelDescription.Enabled = this._buttonShowWindow.Enabled = true;
			}
		}
		
		/// <summary>
		/// Shows the no-trackbars text and disables both the label and the dialog button.
		/// </summary>
		private void sm_disable() {
			this.SM_LabelDescription.useTranslation = false;
			this.SM_LabelDescription.Text = this.sm_language.sm_getText2("socialmap.propertywindowtrackbarbox.notrackbars");
			this.SM_LabelDescription.Enabled = this._buttonShowWindow.Enabled = false;
		}

		
		
		/// <summary>
		/// Shrinks the box by the bar's height plus its vertical padding and margins before
		/// disposing it, which also detaches it from the panel.
		/// </summary>
		private void sm_removeTrackBar(SM_Trackbar bar ) {
			if( bar == null ) {
				return;
			}
			sm_removeTrackbarEvents( bar );
			this.Height = this.Height - ( bar.Height + bar.Padding.Top + bar.Padding.Bottom + bar.Margin.Bottom + bar.Margin.Top);
			bar.Dispose();
		}



		/// <summary>
		/// The element is looked up again only when none is loaded or its guid differs from
		/// sm_baseData. Relation lines synchronised as copies and all objects are replaced by their
		/// original, so bars always edit the source element.
		/// </summary>
		public override void sm_loadComponents(){
			base.sm_loadComponents();
			if( _element == null || _element.sm_guid != sm_baseData.ToString() ){
				if( sm_elementType == SM_ElementTypes.linie){
					this._element = sm_perspectiveData.sm_relationLineData.sm_get( sm_baseData.ToString() );
					
					if( _element is SM_RelationLine &&  (_element as SM_RelationLine).sm_synchronizeWithOriginal &&  (_element as SM_RelationLine).sm_isCopy ){
						_element = (_element as SM_RelationLine).sm_original;
					}
					
				}else if( sm_elementType == SM_ElementTypes.objects_results || sm_elementType == SM_ElementTypes.container_results  ){
					_element = sm_perspectiveData.sm_objektsData.sm_getAsObjekt( sm_baseData.ToString() );
					if( _element != null && _element is SM_Objekte ){
						_element = (_element as SM_Objekte).sm_original;
					}
				}else if( sm_elementType == SM_ElementTypes.symptom){
					_element = sm_perspectiveData.sm_objektsData.sm_getAsObjekt( sm_baseData.ToString() );
					if( _element != null && _element is SM_Objekte ){
						_element = (_element as SM_Objekte).sm_original;
					}
				}
				
				
				
				// An unknown guid leaves the previous management and any existing bars untouched.
				if( _element == null ){
					return;
				}
				
				// Unsubscribes from the old management before switching, so a previous element no
				// longer reaches this box.
				if (sm_trackbarManagement != null) {
					sm_trackbarManagement.sm_trackDataShowItChanged -= new SM_TrackDataShowItChanged(EventHandler_SM_Data_trackDataShowItChanged);
				}
				sm_trackbarManagement = _element.sm_trackbarManagement;
			}
			
			// Building controls must happen on the UI thread, so calls from other threads are
			// marshalled with Invoke.
			if( this.InvokeRequired ){
				this.Invoke((MethodInvoker)delegate {
					sm_showListingContent();
	        		sm_showListingInformation();
				});
			}else{
				sm_showListingContent();
        		sm_showListingInformation();
			}
		}
		
		/// <summary>
		/// In the designer nothing is loaded. Otherwise the bars are cleared and rebuilt only when
		/// the shown element no longer matches sm_baseData.
		/// </summary>
		public override void sm_raiseContentNeeded(){
			if( ! sm_isDesigneMode ) {
				if( _element == null || _element.sm_guid != sm_baseData.ToString() ) {
					sm_clearTrackbars();
					sm_loadComponents();
				}
			}
		}
		
		

		/// <summary>
		/// Mirrors a result's show-value flag onto the bar whose Name matches the result guid.
		/// Results without a bar are ignored. A call after disposal throws with the plugin name and
		/// element type.
		/// </summary>
		void EventHandler_SM_Data_trackDataShowItChanged( SM_TrackDataResultModel trackdata )
		{
			
			if(  IsDisposed || Disposing ){
				throw new NullReferenceException("this is already dead, guid=" + ((IPlugin)this).name + ", type=" + sm_elementType.ToString());
			}
			if( _panelControls.Controls.ContainsKey( trackdata.sm_guid)){
				(_panelControls.Controls[trackdata.sm_guid] as SM_Trackbar).sm_showValueChange = trackdata.sm_showValueChange;
			}
		}

		
		
		/// <summary>
		/// Each default definition becomes a new result that is registered with the element's
		/// management before its bar is created.
		/// </summary>
		private void sm_createDefaultTrackbars(){
			SM_TrackDataResultModel result;
			
			for( int t = 0; t < _element.sm_defaultTrackDataDefinitions.Count; t ++){
				result = new SM_TrackDataResultModel( _element.sm_defaultTrackDataDefinitions[t], _element );
				_element.sm_trackbarManagement.sm_add( result );
				sm_createTrackbar( result );
			}
			result = null;
		}
		
		/// <summary>
		/// The bar is sized to the panel width minus its own horizontal margins. Adding it grows
		/// the box by height plus vertical margins, so a bar of 30 with margins 3 and 3 adds 36.
		/// </summary>
		private SM_Trackbar sm_createTrackbar( SM_TrackDataResultModel result ){
			SM_Trackbar bar = new SM_Trackbar(); 
			bar.sm_trackDataResult = result;
			if( sm_showButton ){
				bar.Margin = INSERTION_PADDING;
			}
			bar.Width = _panelControls.Width - bar.Margin.Left - bar.Margin.Right;
			sm_addTrackbarEvents( bar );
			bar.sm_descriptionEditable = sm_descriptionEditable;
			bar.sm_allowShowValueChange = sm_showItCheckBoxEnable;
	
			_panelControls.Controls.Add( bar );
			
			
			int MARGIN = bar.Height + bar.Margin.Bottom + bar.Margin.Top;
			this.Height += MARGIN;

			return bar;
		}

		/// <summary>
		/// Mouse-enter tracking is attached only when sm_visualisation is set;
		/// sm_removeTrackbarEvents checks the same flag.
		/// </summary>
		private void sm_addTrackbarEvents( SM_Trackbar trackbar ){
			if(trackbar == null ){
				return;
			}
			if( ! sm_visualisation ){
				return;
			}
			trackbar.MouseEnter += EventHandler_Trackbar_MouseEnter;
			return;
		}
		/// <summary>
		/// For a living symptom element, highlights on the work area the instance that lies on the
		/// current tab. That is the original when its tab is shown, otherwise the matching copy,
		/// and with several matching copies the last one wins.
		/// </summary>
		public void EventHandler_Trackbar_MouseEnter( object sender, EventArgs e )
		{
			SM_Trackbar bar = sender as SM_Trackbar;
			if( !(sender is SM_Trackbar) ){
				return;
			}
			if( bar.sm_trackDataResult.sm_element == null ){
				return;
			}
			SM_Objekte symtptomElement = bar.sm_trackDataResult.sm_element as SM_Objekte;
			
			
			if( SM_SocialMapElementDraft.sm_isAlive( symtptomElement) ){
				if( symtptomElement.sm_elementType == SM_ElementTypes.symptom ){
					if ( symtptomElement.sm_workArea.sm_currentTabPage == symtptomElement.sm_parentTabpage ){
						 symtptomElement.sm_workArea.sm_currentOverflowElement = symtptomElement;
					}else{
						for (int i = 0; i < symtptomElement.sm_copies.Count ; i ++){
							if( symtptomElement.sm_workArea.sm_currentTabPage == symtptomElement.sm_copies[i].sm_parentTabpage ){
								symtptomElement.sm_workArea.sm_currentOverflowElement = symtptomElement.sm_copies[i];
							}
						}
					}
				}
			}
		}

		private void sm_removeTrackbarEvents( SM_Trackbar trackbar ){
			if(trackbar == null ){
				return;
			}
			if( ! sm_visualisation ){
				return;
			}
			trackbar.MouseEnter -= EventHandler_Trackbar_MouseEnter;
			return;
		}


		private bool _sm_showButtonValue = true;

		/// <summary>
		/// Setting this also shows or hides the dialog button and enables it, and it decides the
		/// bar margins and the collapsed height.
		/// </summary>
		public bool sm_showButton
		{
			get{ return _sm_showButtonValue; }
			set{ _sm_showButtonValue = _buttonShowWindow.Visible = _buttonShowWindow.Enabled = value; }
		}
		
		public bool sm_descriptionEditable{ get; set; }
		public bool sm_showItCheckBoxEnable{ get; set; }
		
		
		
		void EventHandler_Trackbar_descriptionChanged( object sender, EventArgs e )
		{
			
		}
		
		void EventHandler_Trackbar_ShowItChanged( object sender, EventArgs e )
		{
			
		}
		
		void EventHandler_Trackbar_ValueChanged( object sender, EventArgs e )
		{
			 
		}
      		
		
		

		/// <summary>
		/// Results from living attached objects come first, then the element's own. The
		/// StringCollection of guids keeps a result shared by several sources from getting a second
		/// bar. The return value reports whether the panel holds any control.
		/// </summary>
		private bool sm_createUserTrackbars(){
			
			StringCollection trackbarsIDs = new StringCollection();
			
			if(_element != null && ( _element as SM_Objekte) != null) {
				foreach(SM_Objekte item in (_element as SM_Objekte).sm_attachedObjekts) {
					if( ! SM_SocialMapElementDraft.sm_isAlive( item ) ) {
						continue;
					}
					foreach(SM_TrackDataResultModel trackData in item.sm_trackDataResults) {
						if( ! trackbarsIDs.Contains(trackData.sm_guid)){
							sm_createTrackbar(trackData);
							trackbarsIDs.Add(trackData.sm_guid);
						}
					}
				}
				
			}
			
			for(int i = 0; i < _element.sm_trackDataResults.Count; i++){
				if( ! trackbarsIDs.Contains( _element.sm_trackDataResults[i].sm_guid ) ){
					sm_createTrackbar( _element.sm_trackDataResults[i] );
					trackbarsIDs.Add( _element.sm_trackDataResults[i].sm_guid );
				}
			}
			return _panelControls.Controls.Count > 0;
		}
		
		
		/// <summary>
		/// Keeps, in list order, each result whose definition guid appears among the element's
		/// group definitions. A result is added once for every matching definition.
		/// </summary>
		[Obsolete( "frühere version")]
		private List<SM_TrackDataResultModel> sm_getTrackDataForObjectsAims(List<SM_TrackDataResultModel> list )
		{
			List<SM_TrackDataResultModel> ret = new List<SM_TrackDataResultModel>();
			for (int c = 0; c < list.Count;c++){
				for(int i = 0; i< _element.sm_trackDataGroupsDefinitions.Count; i++){
					for(int t = 0; t < _element.sm_trackDataGroupsDefinitions[i].sm_trackDataDefinitions.Count ; t++){
						if( _element.sm_trackDataGroupsDefinitions[i].sm_trackDataDefinitions[t].sm_guid == list[c].sm_trackDataDefinition.sm_guid ){
							ret.Add(list[c]);
						}
					}
				}
			}
			return ret;
	    }

		 
		/// <summary>
		/// The panel stays disabled while the modal dialog is open. It is re-enabled after the try
		/// block, whether the dialog was cancelled or an exception was shown and logged.
		/// </summary>
		protected override void sm_onButtonClick()
		{
			try{
				using(SM_DialogTrackbar dialog = new SM_DialogTrackbar()){
					
					
					
					dialog.sm_element = _element;
					dialog.sm_window = this.sm_window;
					dialog.sm_caseGuid = this.sm_caseGuid;
					dialog.sm_historyGuid = this.sm_historyGuid;
					dialog.sm_socialmapPerspective = this.sm_socialmapPerspective;
					
					
					this._panelControls.Enabled = false;
					if( dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK ){
	             		int j;
						
	             		// remove the trackbars that are no longer selected
	             		for( j = 0; j < _element.sm_trackDataResults.Count ; j ++ ){
	             			// j is decremented after a removal because the following results shift
	             			// down one index.
	             			if( ! (dialog.sm_selectedItems as List<SM_TrackDataResultModel>).Exists( aft => ( _element.sm_trackDataResults[j].sm_guid == aft.sm_guid ) ) ){
								// the element's removed-handler may already take it out of the list
								SM_TrackDataResultModel removed = _element.sm_trackDataResults[j];
								sm_trackbarManagement.sm_remove( removed );
	             				_element.sm_trackDataResults.Remove( removed );
	             				
	             				j --;
	             			}
	             		}
	             		// now add all one
	             		SM_TrackDataResultModel current =null;
	             		for( j = 0; j < ( dialog.sm_selectedItems as List<SM_TrackDataResultModel>).Count ; j ++ ){
	             			
	             			// A selected result that already exists is merged into the existing
	             			// object so its identity is kept. A new selection is registered with
	             			// the management. Both are flagged to synchronise with the core.
	             			current = _element.sm_trackDataResults.Find( prev => (dialog.sm_selectedItems as List<SM_TrackDataResultModel>)[j].sm_guid == prev.sm_guid );
	             			if( current != null ){
	             				current.sm_synchroniseWithCore = true;
	             				current.sm_mergeValues( (dialog.sm_selectedItems as List<SM_TrackDataResultModel>)[j] );
	             			}else{
	             				(dialog.sm_selectedItems as List<SM_TrackDataResultModel>)[j].sm_synchroniseWithCore = true;
	             				sm_trackbarManagement.sm_add( (dialog.sm_selectedItems as List<SM_TrackDataResultModel>)[j] );
	             			}
	             			
	             		}
	             		this._panelControls.Enabled = true;
	             		// The label counts are refreshed first, then every bar is rebuilt from the
	             		// updated results.
	             		this.sm_showListingInformation();
	             		this.sm_clearTrackbars();
	             		this.sm_createUserTrackbars();
	             	}
				}
			}catch(Exception e){
				SM_MessageBoxFunctions.showMessageBox(e);
				DebugLogbook.write(e);
			}
			this._panelControls.Enabled = true;
		}

      #region IPlugin implementation

		/// <summary>
		/// The required core version is fixed and does not depend on this instance.
		/// </summary>
		Version IPlugin.minimumCoreVersion
		{
			get{
				return new Version(2, 0, 0, 1465);
			}
		}
		string IPlugin.name{
         get{
            // With sm_propName this yields "propertywindowcontrol_+trackbarpanel".
            return "propertywindowcontrol_+" + this.sm_propName;
         }
      }
		#region IPropertyWindowLoader implementation
		public string sm_propName{
			get{
				return "trackbarpanel";
			}
		}

      #endregion
		#region IDisposable Support

		/// <summary>
		/// Managed cleanup runs only when disposing is true: the management subscription is removed
		/// and the bars are disposed. The finalizer passes false and skips it.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				if (sm_trackbarManagement != null) {
					sm_trackbarManagement.sm_trackDataShowItChanged -= new SM_TrackDataShowItChanged(EventHandler_SM_Data_trackDataShowItChanged);
				}
				
				this.sm_clearTrackbars();
				
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		void IDisposable.Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		~SM_PropertyWindowTrackbarBox()
		{
			Dispose(false);
		}
		#endregion

      #endregion


      #region export things as excel, pdf..
      
		/// <summary>
		/// If the panel is empty, components are loaded first. One read-only, non-wrapping column
		/// is then added per trackbar, keyed by the definition guid and headed by the definition
		/// text. Existing columns are skipped, and the column is added through dgv.Invoke on the
		/// grid's thread.
		/// </summary>
		public override void sm_createColumnInDataGridView( SM_DataGridView dgv ){
			if( dgv == null || dgv.Disposing || dgv.IsDisposed ){
				return;
			}
			if(this._panelControls.Controls.Count == 0){
				this.sm_loadComponents();
			}
			for(int i = 0; i < this._panelControls.Controls.Count; i++){
				SM_Trackbar bar = (this._panelControls.Controls[i] as SM_Trackbar);
				if( bar != null ){
					if( ! dgv.Columns.Contains( bar.sm_trackDataResult.sm_trackDataDefinition.sm_guid ) ){
						
						SM_DataGridViewTextBoxColumn col;
						col = new SM_DataGridViewTextBoxColumn();
						col.useTranslation = false;
						col.Name = bar.sm_trackDataResult.sm_trackDataDefinition.sm_guid;
						col.HeaderText = bar.sm_trackDataResult.sm_trackDataDefinition.sm_text;
						col.DefaultCellStyle.WrapMode = DataGridViewTriState.False;
						col.ReadOnly = true;
						
						dgv.Invoke(new MethodInvoker(delegate(){
		          				dgv.Columns.Add( col );
						}));
						
					}
				}
			}
			
			
		}
		
		/// <summary>
		/// Writes each bar's value with a percent suffix into the given row, for example 40 becomes
		/// "40 %". Bars whose definition has no column are skipped.
		/// </summary>
		public override void sm_fillToDataGridView( SM_DataGridView dgv, int row ){
			if(this._panelControls.Controls.Count == 0){
				this.sm_loadComponents();
			}
			for(int i = 0; i < this._panelControls.Controls.Count; i++){
				SM_Trackbar bar = (this._panelControls.Controls[i] as SM_Trackbar);
				if( dgv.Columns.Contains( bar.sm_trackDataResult.sm_trackDataDefinition.sm_guid )) {
					dgv.Invoke(new MethodInvoker(delegate(){
						dgv.Rows[ row ].Cells[bar.sm_trackDataResult.sm_trackDataDefinition.sm_guid].Value = bar.sm_value + " %";
						dgv.Rows[ row ].Cells[bar.sm_trackDataResult.sm_trackDataDefinition.sm_guid].ReadOnly = true;
					}));
				}
			}
		}
		
		public override void sm_removeColumnFromDataGridView( SM_DataGridView dgv ){
		}
		
		#endregion
      
      

      #region 
		
		
		/// <summary>
		/// The box starts at a height of 24, the same collapsed height that sm_clearTrackbars
		/// restores.
		/// </summary>
		private void InitializeComponent()
		{
         _PanelLabels2.SuspendLayout();
         this.SuspendLayout();
         
         // SM_PropertyWindowTrackbarBox
         // 
         this._buttonShowWindow.FlatAppearance.BorderColor = System.Drawing.Color.Black;
         this._buttonShowWindow.FlatAppearance.BorderSize = 0;
         this._buttonShowWindow.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
         this._buttonShowWindow.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
         this._buttonShowWindow.Location = new System.Drawing.Point(184, 0);
         this._buttonShowWindow.Size = new System.Drawing.Size(20, 25);

         this._PanelControlBase3.Size = new System.Drawing.Size(186, 0);
         this.SM_LabelDescription.Size = new System.Drawing.Size(184, 25);
         this.SM_LabelDescription.useTranslation = false;
         this._PanelLabels2.Size = new System.Drawing.Size(204, 25);
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.Name = "SM_PropertyWindowTrackbarBox";
         this.Size = new System.Drawing.Size(204, 24);
		   _PanelLabels2.ResumeLayout(false);
         this.ResumeLayout(false);
		}
      #endregion
	}
}
