/*
 * Shows the objects of the current case in a tree on the left and the chosen element's properties
 * on the right. sm_onLoad fills the tree from the perspective's data and hooks node clicks. A left
 * click loads the element, or the work area, into the property window. A right click builds a
 * one-item context menu that changes an object's or relation line's visibility through the
 * perspective data. The case GUID, history GUID and window are passed on to the property window,
 * and sm_socialmapPerspective must be set before loading, because sm_workArea and
 * sm_perspectiveData are both read through it.
 */
using System;
using System.Windows.Forms;
using CALDARIX.Helpers;
using SocialMap.Core.Controls.Dialogs.Drafts;
using SocialMap.Core.Controls.Window;
using CALDARIX.Controls.Forms;
using SocialMap.SocialMapPerspective2.Data;
using SocialMap.SocialMapPerspective2.Interfaces;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts;

namespace SocialMap.SocialMapPerspective2.Controls.Dialogs
{
    /// <summary>
    /// Dialog ,the collection of Objekts of Case can be changed
    /// </summary>
    public partial class SM_DialogCaseObjekts : SM_DialogDraft, IxWorkArea, IxSocialMapPerspective, IxSocialMapPerspectiveData
    {
        #region constructor
        public SM_DialogCaseObjekts()
        {
            // The language file is registered before InitializeComponent runs, so it is in place
            // when the designer code gives the controls their translation keys.
            sm_addLanguageFile("SocialMap.Core.Controls.Dialogs.SM_DialogCaseObjekts.lang.xml");
            InitializeComponent();
        }
        #endregion

        #region public Propertys
        /// <summary>
        /// the current socialmapPerspective
        /// </summary>
        public SM_SocialMapPerspective2 sm_socialmapPerspective
        {
            // Plain auto-property; while it is null, sm_perspectiveData and sm_workArea also
            // return null.
            get;
            set;
        }

        /// <summary>
        /// PerspectiveData from SocialMapPerspective
        /// </summary>
        public SM_SocialMapPerspectiveData sm_perspectiveData
        {
            get
            {
                if (sm_socialmapPerspective != null)
                    return sm_socialmapPerspective.sm_perspectiveData;
                return null;
            }
        }

        public override SM_Window sm_window
        {
            get
            {
                return base.sm_window;
            }
            set
            {
                // The value is stored in the base first, and then the same value goes to the
                // property window, so both always use one window; the getter reads only the base.
                _propertyWindow.sm_window = base.sm_window = value;
            }
        }

        /// <summary>
        /// Guid of current displayed Case
        /// </summary>
        public override string sm_caseGuid
        {
            get
            {
                return base.sm_caseGuid;
            }
            set
            {
                // The case GUID is passed on to the property window as well as the base, so the
                // window's controls refer to the case the dialog shows.
                _propertyWindow.sm_caseGuid =
                _propertyWindow.sm_caseGuid =
                base.sm_caseGuid = value;
            }
        }

        /// <summary>
        /// Guid of current displayed history
        /// </summary>
        public override string sm_historyGuid
        {
            get
            {
                return base.sm_historyGuid;
            }
            set
            {
                _propertyWindow.sm_historyGuid =
                _propertyWindow.sm_historyGuid =
                base.sm_historyGuid = value;
            }
        }

        /// <summary>
        /// WorkArea of current SocialMapPerspective
        /// </summary>
        public SM_WorkArea sm_workArea
        {
            get
            {
                if (sm_socialmapPerspective != null)
                    return sm_socialmapPerspective.sm_workArea;
                return null;
            }
        }
        #endregion

        #region protected Method

        /// <summary>
        /// Requires sm_socialmapPerspective to be set, because sm_workArea and sm_perspectiveData
        /// are dereferenced here without a null check.
        /// </summary>
        protected override void sm_onLoad()
        {
            // Update paints the dialog at once, so it is visible while the wait cursor shows and
            // the tree is built.
            this.Update();
            sm_useWaitCursor = true;

            //some setting for _objectTreeview
            _objectTreeView.sm_pictureSize = sm_workArea.sm_objectExplorer.sm_pictureSize;
            // The data source, objects and drawing data must be set before sm_createNodes, which
            // builds the nodes from them; the tree then starts collapsed and at the top, matching
            // the unchecked expand checkbox.
            _objectTreeView.sm_dataSource = SM_ObjectTreeViewDataSource.ObjectsCase;
            _objectTreeView.sm_doDragDrop = false;
            _objectTreeView.sm_objekts = sm_perspectiveData.sm_objektsData.sm_objekts;
            _objectTreeView.sm_objectsDrawingData = sm_perspectiveData.sm_objektDrawingDatas;
            _objectTreeView.sm_createNodes();
            _objectTreeView.CollapseAll();
            _objectTreeView.ScrollToTop();
  
            //event
            _objectTreeView.NodeMouseClick += new TreeNodeMouseClickEventHandler(EventHandler_objectTreeView_NodeMouseClick);

            // The property window gets the perspective and its data here, so it can show the
            // elements that are clicked in the tree later.
            _propertyWindow.sm_perspectiveData = sm_perspectiveData;
            _propertyWindow.sm_socialmapPerspective = sm_socialmapPerspective;

            sm_useWaitCursor = false;
        }
        #endregion

        #region EventHandler
        /// <summary>
        /// NodeMouseClick, its used:
        /// - click on a DataPropertyNode enables the dataProperty WindowControls
        /// </summary>
        private void EventHandler_objectTreeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            DebugLogbook.write(LogbookActions.EventHandlerContent, LogbookStates.Information, "PressedTreeNodeButton = {0}", e.Button.ToString());
            if (e.Button == MouseButtons.Right)
            {
                // Only nodes whose Tag is an element draft get a menu; group or other nodes are
                // ignored.
                if (!(e.Node.Tag is SM_SocialMapElementDraft))
                    return;

                // If the work area allows no delete option, no menu is offered at all.
                if (sm_workArea.sm_allowedDeleteOption == SM_AllowedDeleteOptions.None)
                    return;

                // The menu is built once per node and kept on the node. Every right-click sets the
                // item's check mark to the opposite of sm_visible, so a visible element shows it
                // unchecked and a hidden one shows it checked.
                if (e.Node.ContextMenuStrip == null)
                {
                    //make ContextMenuStrip
                    e.Node.ContextMenuStrip = new ContextMenuStrip(sm_components);
                    e.Node.ContextMenuStrip.ShowImageMargin = true;
                    e.Node.ContextMenuStrip.ShowCheckMargin = true;
                    e.Node.ContextMenuStrip.ShowItemToolTips = true;

                    ToolStripMenuItemCALDARIX menuitem = new ToolStripMenuItemCALDARIX();

                    //adjustm menuitem
                    menuitem.Name = "hide&show";
                    // The item carries the element in its Tag, so the click handler knows what to
                    // change without the tree node.
                    menuitem.Tag = e.Node.Tag;
                    // HideAsDelete shows a delete icon and the text "remove"; every other allowed
                    // option shows the ghost icon and "hide".
                    if (sm_workArea.sm_allowedDeleteOption == SM_AllowedDeleteOptions.HideAsDelete)
                    {
                        menuitem.Image = global::CALDARIX.Properties.Resources.res_Bitmap_deleteBlack16x16;
                        menuitem.translationKey = "remove";
                    }
                    else
                    {
                        menuitem.Image = global::SocialMap.Core.Properties.Resources.res_Bitmap_Ghost32x32;
                        menuitem.translationKey = "hide";
                    }
                    menuitem.translationNameSpace = translationNameSpace + ".contextmenu";
                    menuitem.Click += new EventHandler(EventHandler_ToolStripMenuItem_Hide_Click);
                    e.Node.ContextMenuStrip.Items.Add(menuitem);
                }

                (e.Node.ContextMenuStrip.Items.Find("hide&show", false)[0] as ToolStripMenuItemCALDARIX).Checked =
                    !((e.Node.Tag as SM_SocialMapElementDraft).sm_visible);
            }
            else if (e.Button == MouseButtons.Left)
            {
                DebugLogbook.write(LogbookActions.MethodStart, LogbookStates.Information, "ShowDataPropertyWindow");
                if (e.Node.Tag is SM_SocialMapElementDraft)
                {
                    // The controls are rebuilt only when another element is clicked; clicking the
                    // element already shown does nothing.
                    if (_propertyWindow.sm_currentDisplayedControlGuid
                        != (e.Node.Tag as SM_SocialMapElementDraft).sm_guid)
                        _propertyWindow.sm_setControls(e.Node.Tag as SM_SocialMapElementDraft);
                }
                else
                {
                    // A node without a Tag that has one of these two fixed names shows the work
                    // area itself. The work area's Name serves as the displayed GUID, so it is not
                    // loaded twice.
                    if ((e.Node.Tag == null) &&
                        ((e.Node.Name == "00000000-0000-0000-0000-000000000000") ||
                         (e.Node.Name == "11111111-1111-1111-1111-111111111111")))
                    {
                        if (_propertyWindow.sm_currentDisplayedControlGuid != sm_workArea.Name)
                            _propertyWindow.sm_setControls(sm_workArea);
                    }
                    else
                    {
                        // Any other node clears the window and resets the clicked element.
                        _propertyWindow.sm_clickedElement = null;
                        _propertyWindow.sm_clearControls();
                    }
                }
            }
            DebugLogbook.write(LogbookActions.MethodEnd, LogbookStates.Information, "PressedTreeNodeButton = {0}", e.Button.ToString());
        }

        /// <summary>
        /// ToolStripMenuItem_Hide_Click, its used:
        /// - click on the ToolStripMenuItem 'hide' causes the hiding or visiblity of an object
        /// </summary>
        private void EventHandler_ToolStripMenuItem_Hide_Click(object sender, EventArgs e)
        {
            if ((sender is ToolStripMenuItemCALDARIX) &&
                (sender as ToolStripMenuItemCALDARIX).Tag is SM_SocialMapElementDraft)
            {
                // SM_Objekte goes to the object data and SM_RelationLine to the relation-line
                // data. In both cases the item's current Checked state and true are passed on, and
                // other draft types change nothing.
                if ((sender as ToolStripMenuItemCALDARIX).Tag is SM_Objekte)
                {
                    sm_perspectiveData.sm_objektsData.
                        sm_setVisiblity((sender as ToolStripMenuItemCALDARIX).Tag as SM_Objekte,
                        (sender as ToolStripMenuItemCALDARIX).Checked, true);
                }
                else if ((sender as ToolStripMenuItemCALDARIX).Tag is SM_RelationLine)
                {
                    sm_perspectiveData.sm_relationLineData.
                        sm_setVisiblity((sender as ToolStripMenuItemCALDARIX).Tag as SM_RelationLine,
                        (sender as ToolStripMenuItemCALDARIX).Checked, true);
                }
            }
        }

        /// <summary>
        /// EventHandler_CheckBox_CheckedChanged, its used:
        /// - click on the CheckBox 'Show all nodes' expands or collapses all nodes of the tree
        /// </summary>
        private void EventHandler_CheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // The checkbox's state at the time of the event decides: unchecked collapses every
            // node and checked expands every node.
            if (!_CheckBoxExpandTreeView.Checked)
                _objectTreeView.CollapseAll();
            else
                _objectTreeView.ExpandAll();
        }
        #endregion
    }
}
