/*
 * Wraps an object tree view and keeps it in step with the perspective's data. Setting sm_window
 * subscribes to case creation, which restores the stored picture size. Setting sm_synchronised to
 * Bit.True subscribes six data events whose handlers update node images or texts in the tree.
 * sm_loadComponents hands objects, drawing data and users to the tree and builds its nodes, so it
 * must run once perspective data is available. The context menu items carry sizes as Tag strings,
 * used both for the largest node image size and for choosing the picture size.
 */
#region using
using System;
using System.ComponentModel;
using System.Windows.Forms;

using CALDARIX.Functions;
using CALDARIX.Interfaces;

using SocialMap.Core.Controls.Window;
using SocialMap.SocialMapPerspective2.Interfaces;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts;
using SocialMap.SocialMapPerspective2.Data;
using SocialMap.SocialMapPerspective2.Models;
using SocialMap.Core.Data;
using SocialMap.Core.Interfaces;
using SocialMap.Core.Models;
#endregion

namespace SocialMap.SocialMapPerspective2.Controls.Maincontrols
{
    public partial class SM_ObjectExplorer : SM_ControlDraft, IPlugin, IxPropertyWindow
    {
        #region fields
        /// <summary>
        /// Starts as Bit.Empty, so the first assignment of either Bit.True or Bit.False counts as a
        /// change and runs the setter body.
        /// </summary>
        private Bit _sm_synchronised = Bit.Empty;
        private bool _sm_ecoMapView = false;
        private bool _sm_genoGramView = false;
        /// <summary>
        /// -1 means the value is not computed yet; the sm_maxNodeImageSize getter fills it from the
        /// menu Tags on first read.
        /// </summary>
        private int _sm_maxNodeImageSize = -1;
        #endregion

        #region properties
        /// <summary>
        /// Becomes true only at the end of sm_loadComponents, after the tree nodes were created; it
        /// stays false when perspective data is null.
        /// </summary>
        public bool sm_created { get; protected set; }
        public bool sm_showLines { get { return _TreeView.sm_showLines; } set { _TreeView.sm_showLines = value; } }
        [Category("SocialMap"), Browsable(true)]
        public SM_PropertyWindow sm_propertyWindow { get; set; }
        /// <summary>
        /// Assigning a different data source rebuilds all tree nodes, while assigning the current
        /// one does nothing and so causes no rebuild.
        /// </summary>
        public SM_ObjectTreeViewDataSource sm_dataSource
        {
            get { return _TreeView.sm_dataSource; }
            set
            {
                if (_TreeView.sm_dataSource != value)
                {
                    _TreeView.sm_dataSource = value;
                    _TreeView.sm_createNodes();
                }
            }
        }

        [Category("SocialMap"), Browsable(true)]
        public Bit sm_synchronised
        {
            get { return _sm_synchronised; }
            // Every real change first removes all six data event subscriptions and adds them back
            // only for Bit.True, so a handler is never registered twice and Bit.False or Bit.Empty
            // leave the explorer unsubscribed. In design mode the value is stored but no event is
            // touched.
            set
            {
                if (_sm_synchronised != value)
                {
                    _sm_synchronised = value;
                    if (sm_isDesigneMode)
                    { return; }
                    sm_removeCoreEvents();
                    if (_sm_synchronised == Bit.True)
                    {
                        sm_perspectiveData.sm_objektsData.sm_objektAdded += new SM_ObjektAdded(EventHandler_SM_Daten_ObjectAdded);
                        sm_perspectiveData.sm_objektsData.sm_objektRemoved += new SM_ObjektRemoved(EventHandler_SM_Daten_objectsRemoved);
                        sm_perspectiveData.sm_relationLineData.sm_relationLineVisibilityChanged += new SM_RelationLineVisibilityChanged(EventHandler_SM_Daten_relationLineVisibilityChanged);
                        sm_perspectiveData.sm_objektsData.sm_objektVisibilityChanged += new SM_objektVisibilityChanged(EventHandler_SM_Daten_objektVisibilityChanged);
                        sm_perspectiveData.sm_data.sm_viewStateChanged += new SM_ViewStateChanged(EventHandler_SM_Data_viewStateChanged);
                        sm_perspectiveData.sm_objektsData.sm_objektContentChanged += new SM_ObjektContentChanged(EventHandler_SM_Daten_contentChanged);
                    }
                }
            }
        }
        public int sm_maxNodeImageSize
        {
            get
            {
                // Computed once by scanning the menu items and keeping the largest Tag parsed as
                // int; with Tags "50", "40" and "30" the result is 50. Items without a Tag are
                // skipped, and if no item has one the value stays -1 and the scan repeats on every
                // read.
                if (_sm_maxNodeImageSize < 0)
                { 
                    for (int a = 0; a < _ContextMenuStrip.Items.Count; a++)
                    {
                        if (_ContextMenuStrip.Items[a].Tag != null
                            && _sm_maxNodeImageSize < int.Parse(_ContextMenuStrip.Items[a].Tag.ToString()))
                        {
                            _sm_maxNodeImageSize = int.Parse(_ContextMenuStrip.Items[a].Tag.ToString());
                        }
                    }
                }
                return _sm_maxNodeImageSize;
            }
        }

        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Always)]
        public override string sm_historyGuid
        {
            get
            {
                // Outside design mode and with a work area, the work area's guid wins, so a value
                // set here is only returned without a work area.
                if (this.sm_workArea != null && !sm_isDesigneMode)
                {
                    return this.sm_workArea.sm_historyGuid;
                }
                return base.sm_historyGuid;
            }
            set { base.sm_historyGuid = value; }
        }
        [Browsable(true), Category("SocialMap")]
        public override SM_Window sm_window
        {
            get
            {
                return base.sm_window;
            }
            set
            {
                // Reassigning the same window returns early; each different window calls
                // sm_addCoreEvents to subscribe to case creation.
                if (base.sm_window == value)
                {
                    return;
                }
                base.sm_window = value;
                sm_addCoreEvents();
            }
        }
        [DefaultValue(50), Browsable(true), Category("SocialMap")]
        public int sm_pictureSize
        {
            // Not stored here; the tree view holds the picture size.
            get { return _TreeView.sm_pictureSize; }
            set
            {
                _TreeView.sm_pictureSize = value;
            }
        }
        [Category("SocialMap"), DefaultValue(false), Browsable(true)]
        public bool sm_ecoMapView
        {
            get
            {
                return _sm_ecoMapView;
            }
            set
            {
                // Turning eco map on at runtime disables adding new tree nodes, switches the tree
                // to the plain Objects source, detaches the data events through Bit.False and
                // rebuilds the nodes. The source is set on the tree directly, so no rebuild
                // happens until sm_createNodes. Turning it off only flips the flags, which leaves
                // the genogram flag true without reconfiguring the tree.
                if (_sm_ecoMapView != value)
                {
                    if (!sm_isDesigneMode && value)
                    {
                        _TreeView.sm_addNewTreeNode = false;
                        _TreeView.sm_dataSource = SM_ObjectTreeViewDataSource.Objects;
                        this.sm_synchronised = Bit.False;
                        _TreeView.sm_createNodes();
                    }
                    _sm_ecoMapView = value;
                    _sm_genoGramView = !value;
                }
            }
        }
        [Browsable(true), DefaultValue(false), Category("SocialMap")]
        public bool sm_genoGramView
        {
            get { return _sm_genoGramView; }
            set
            {
                // Turning genogram on uses the genogram case source and Bit.True, so data events
                // keep updating the nodes; both flags are opposite after any change here or in
                // sm_ecoMapView.
                if (_sm_genoGramView != value)
                {
                    if (!sm_isDesigneMode && value)
                    {
                        _TreeView.sm_addNewTreeNode = false;
                        _TreeView.sm_dataSource = SM_ObjectTreeViewDataSource.ObjectsCaseForGenogramm;
                        this.sm_synchronised = Bit.True;
                        _TreeView.sm_createNodes();
                    }
                    _sm_ecoMapView = !value;
                    _sm_genoGramView = value;
                }
            }
        }
        public Version minimumCoreVersion
        {
            get { return new Version(2, 3, 12, 2250); }
        }
        public string name
        {
            get { return "socialmap.objectexplorer"; }
        }
        #endregion

        #region extended properties
        [Browsable(true), DefaultValue(true), Category("SocialMap")]
        public bool sm_visible
        {
            // Reads Enabled, so a control hidden by other means still reports true; the setter
            // changes both Enabled and visibility.
            get
            { return this.Enabled; }
            set
            {
                this.Enabled = value;
                if (value)
                { this.Show(); }
                else
                { this.Hide(); }
            }
        }
        private void sm_removeCoreEvents()
        {
            // Removal with new delegate instances still detaches the handlers added in
            // sm_synchronised, because delegates are matched by target and method. Without
            // perspective data nothing is removed.
            if (sm_perspectiveData != null)
            {
                sm_perspectiveData.sm_relationLineData.sm_relationLineVisibilityChanged -= new SM_RelationLineVisibilityChanged(EventHandler_SM_Daten_relationLineVisibilityChanged);
                sm_perspectiveData.sm_objektsData.sm_objektAdded -= new SM_ObjektAdded(EventHandler_SM_Daten_ObjectAdded);
                sm_perspectiveData.sm_objektsData.sm_objektRemoved -= new SM_ObjektRemoved(EventHandler_SM_Daten_objectsRemoved);
                sm_perspectiveData.sm_objektsData.sm_objektVisibilityChanged -= new SM_objektVisibilityChanged(EventHandler_SM_Daten_objektVisibilityChanged);
                sm_perspectiveData.sm_data.sm_viewStateChanged -= new SM_ViewStateChanged(EventHandler_SM_Data_viewStateChanged);
                sm_perspectiveData.sm_objektsData.sm_objektContentChanged -= new SM_ObjektContentChanged(EventHandler_SM_Daten_contentChanged);
            }
        }
        private void sm_addCoreEvents()
        {
            // Only the case-created event is subscribed here; the data events depend on
            // sm_synchronised.
            if (sm_isDesigneMode)
            { return; }
            if (sm_perspectiveData != null)
            {
                sm_perspectiveData.sm_caseData.sm_caseCreated += new EventHandler<SM_CaseEventArgs>(EventHandler_SM_Data_caseCreated);
            }
        }
        #endregion

        #region constructor / destructor
        public SM_ObjectExplorer():base()
        {
            // InitializeComponent must run first, because sm_maxNodeImageSize reads the Tags of
            // the menu items it creates; with the designer Tags the tree gets 50.
            this.InitializeComponent();
            this.sm_addLanguageFile("SocialMap.Core.Controls.Maincontrols.SM_ObjectExplorer.lang.xml");
            this._TreeView.sm_maxNodeImageSize = this.sm_maxNodeImageSize;
        }
        #endregion

        #region event handler
        private void EventHandler_SM_Data_caseCreated(object sender, SM_CaseEventArgs e)
        {
            int i = 0;
            // Reads the stored image size for the current perspective; if no int can be read, the
            // size falls back to 50, the same rule as in sm_loadComponents.
            if (sm_perspectiveData.sm_userData.sm_getAsInt(Data.SM_SystemVars.ObjektExplorer_ImageSize.ToString()
                , sm_window.sm_currentPerspective ,out i))
            {
                this.sm_pictureSize = i;
            }
            else
            {
                this.sm_pictureSize = 50;
            }
        }
        private void EventHandler_SM_Daten_contentChanged(SM_Objekte sender, SM_ObjektContentChangedEventArgs e)
        {
            // Acts only when synchronised, when the sender is alive and when the tree shows one of
            // the two case sources.
            if (sm_synchronised != Bit.True)
            { return; }
            if (!SM_SocialMapElementDraft.sm_isAlive(sender))
            { return; }
            if(_TreeView.sm_dataSource != SM_ObjectTreeViewDataSource.ObjectsCaseForGenogramm 
                && _TreeView.sm_dataSource != SM_ObjectTreeViewDataSource.ObjectsCase)
            {return;}
            // Gender, back color, index and death date changes redraw the node image; other, last
            // name, object name and notation changes redraw the node text; any other identifier is
            // ignored.
            if (e.sm_contentIdentifier == SM_ContentIdentifierForGUIChanges.Gender
                    || e.sm_contentIdentifier == SM_ContentIdentifierForGUIChanges.BackColor
                    || e.sm_contentIdentifier == SM_ContentIdentifierForGUIChanges.Index
                    || e.sm_contentIdentifier == SM_ContentIdentifierForGUIChanges.Deathdate)
            {
                _TreeView.sm_setTreeNodeImage(sender);
            }
            else if (e.sm_contentIdentifier == SM_ContentIdentifierForGUIChanges.Other
                || e.sm_contentIdentifier == SM_ContentIdentifierForGUIChanges.Lastname
                || e.sm_contentIdentifier == SM_ContentIdentifierForGUIChanges.Objectname
                || e.sm_contentIdentifier == SM_ContentIdentifierForGUIChanges.Notation)
            {
                _TreeView.sm_setTreeNodeText(sender);
            }
        }
        private void EventHandler_SM_Daten_objectsRemoved(SM_Objekte sender)
        {
            if (sm_synchronised != Bit.True)
            { return; }
            if (!SM_SocialMapElementDraft.sm_isAlive(sender))
            { return; }
            // Unlike the added handler, this uses "or": a genogram object updates its original's
            // node under any source, and any object updates it under the genogram source. The
            // third argument passes whether the original is invisible.
            if (sender.sm_viewStyle == SM_ViewStyles.Genogram
                || this.sm_dataSource == SM_ObjectTreeViewDataSource.ObjectsCaseForGenogramm)
            {
                _TreeView.sm_setTreeNodeImage(sender.sm_original.sm_guid, false, !sender.sm_original.sm_visible);
            }
        }
        private void EventHandler_SM_Daten_relationLineVisibilityChanged(SM_RelationLine RelationLine, SM_VisibilityChangedEventArgs e)
        {
            if (sm_synchronised != Bit.True)
            { return; }
            if (!SM_SocialMapElementDraft.sm_isAlive(RelationLine))
            { return; }
            // True when the line became invisible, passed as the third argument for the line's
            // node.
            bool _lucky = !e.sm_visibility;
            _TreeView.sm_setTreeNodeImage(RelationLine.sm_guid, false, _lucky);
        }
        private void EventHandler_SM_Daten_objektVisibilityChanged(SM_Objekte sender, SM_VisibilityChangedEventArgs e)
        {
            if (sm_synchronised != Bit.True)
            { return; }
            if (!SM_SocialMapElementDraft.sm_isAlive(sender))
            { return; }
            // The second argument is the negated saving-ignore state of the sender, the third
            // whether its original is invisible.
            bool _isHeute = sm_perspectiveData.sm_objektsData.sm_getSavingIgnoreState(sender);
            _TreeView.sm_setTreeNodeImage(sender.sm_original.sm_guid, !_isHeute, !sender.sm_original.sm_visible);
        }
        private void EventHandler_SM_Daten_ObjectAdded(SM_Objekte sender)
        {
            if (sm_synchronised != Bit.True)
            { return; }
            if (!SM_SocialMapElementDraft.sm_isAlive(sender))
            { return; }
            // Both conditions must hold here, and true is passed as the second argument where the
            // removed handler passes false.
            if (sender.sm_viewStyle == SM_ViewStyles.Genogram && this.sm_dataSource == SM_ObjectTreeViewDataSource.ObjectsCaseForGenogramm)
            {
                _TreeView.sm_setTreeNodeImage(sender.sm_original.sm_guid, true, !sender.sm_original.sm_visible);
            }
        }
        private void EventHandler_SM_Data_viewStateChanged(SM_ViewStates NewViewState)
        {
            // Reloads all node texts only when the tree shows the genogram source; other sources
            // ignore view state changes.
            if (sm_dataSource == SM_ObjectTreeViewDataSource.ObjectsCaseForGenogramm)
            {
                this._TreeView.sm_reloadTreeNodesText();
            }
        }
        private void EventHandler_ToolStripMenuItem_ContextMenu_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem sMI = sender as ToolStripMenuItem;
            int i = 0;
            // The Tag string becomes the picture size, so the "medium" item with Tag "40" sets 40;
            // a sender that is not a menu item or a Tag that is not numeric leaves the size
            // unchanged.
            if (sMI != null && int.TryParse(sMI.Tag.ToString(), out i))
            {
                sm_pictureSize = i;
            }
            sMI = null;
        }
        private void EventHandler_ContextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            // Checks the item whose Tag equals the current picture size and unchecks the rest; a
            // size matching no Tag, such as 45, leaves every item unchecked.
            int selectedSize = this.sm_pictureSize;
            for (int i = 0; i < _ContextMenuStrip.Items.Count; i++)
            {
                if (_ContextMenuStrip.Items[i] is ToolStripMenuItem)
                {
                    if (int.Parse(_ContextMenuStrip.Items[i].Tag.ToString()) == selectedSize)
                    {
                        ((_ContextMenuStrip.Items[i] as ToolStripMenuItem)).Checked = true;
                    }
                    else
                    {
                        ((_ContextMenuStrip.Items[i] as ToolStripMenuItem)).Checked = false;
                    }
                }
            }
        }
        #endregion

        #region methods
        public override void sm_loadComponents()
        {
            base.sm_loadComponents();
            // Design mode stops after the base load, so no language text or data reaches the tree.
            if(sm_isDesigneMode){return;}
            if (sm_language != null)
            {
                this.Text = sm_language.SM_GetText("text", "objectexplorer");
            }
            if (!sm_isDesigneMode && sm_perspectiveData != null)
            {
                int i = 0;
                // Same lookup and fallback to 50 as on case creation, applied when the components
                // load.
                if (sm_perspectiveData.sm_userData.sm_getAsInt(Data.SM_SystemVars.ObjektExplorer_ImageSize.ToString()
                    ,sm_window.sm_currentPerspective, out i))
                {
                    this.sm_pictureSize = i;
                }
                else
                {
                    this.sm_pictureSize = 50;
                }
			}
			// Without perspective data the tree gets no data and sm_created stays false.
			if (sm_perspectiveData == null)
			{ return; }
			// The objects, drawing data and users must be set before sm_createNodes, which builds
			// the nodes from them.
			_TreeView.sm_objekts = sm_perspectiveData.sm_objektsData.sm_objekts;
			_TreeView.sm_objectsDrawingData = sm_perspectiveData.sm_objektDrawingDatas;
			_TreeView.sm_users = this.sm_perspectiveData.sm_userData.sm_users;
			_TreeView.sm_showUsers = true;
			// Lets the tree ask for a fresh user list through
			// EventHandler_TreeView_userNodeRefresh.
			_TreeView.sm_userNodeRefresh += new EventHandler(this.EventHandler_TreeView_userNodeRefresh);
			_TreeView.sm_createNodes();
			sm_created = true;
		}
		private void EventHandler_TreeView_userNodeRefresh(object sender, EventArgs e)
		{
			try
			{
				// Open sits inside try so the finally block closes the login connector even if
				// opening, loading or creating controller users throws; the exception still
				// propagates and the tree keeps its old user list.
				sm_perspectiveData.sm_connectorData.sm_loginConnector.sm_open();
				sm_perspectiveData.sm_userData.sm_loadUsers();
				sm_perspectiveData.sm_userData.sm_createControllerUsers();
				_TreeView.sm_users = sm_perspectiveData.sm_userData.sm_users;
			}
			finally
			{
				sm_perspectiveData.sm_connectorData.sm_loginConnector.sm_close();
			}
		}
		#endregion
	}
}
