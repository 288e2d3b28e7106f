/*
 * Lets the user pick which track data definitions apply to one map element (a relation line, an
 * object or a container), shows them as a checkable tree, and previews the selected entry on a
 * trackbar and, for lines, on a scaled copy of the line. sm_onSetElement must run first: it sets
 * labels and selection rules by element type and copies the element's existing results into
 * _TrackDataResults. sm_onLoad then fills the tree and draws the line preview. Selecting a node
 * finds or creates its result model and hands it to the shared trackbar, whose events restyle the
 * preview line. sm_selectedItems returns the results whose tree nodes are checked.
 */
#region using Directives

using CALDARIX.Helpers;
using SocialMap.Core.Functions;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols;
using SocialMap.SocialMapPerspective2.Data;
using SocialMap.SocialMapPerspective2.Interfaces;
using SocialMap.SocialMapPerspective2.Maincontrols;
using SocialMap.SocialMapPerspective2.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

#endregion using Directives

namespace SocialMap.SocialMapPerspective2.Controls.Dialogs
{
    public class SM_DialogTrackbar : SM_DialogSelector, IxSocialMapPerspective
    {
        #region  vars

        /// <summary>
        /// Built once by sm_drawLine and only for line elements, so it stays null for objects and
        /// containers; Dispose releases it.
        /// </summary>
        private SM_RelationLine _previewLinie;

        /// <summary>
        /// Result model of the tree node selected last; set in sm_onAfterSelectTreeNode and read by
        /// the trackbar event handlers.
        /// </summary>
        private SM_TrackDataResultModel _TrackDataResult = null;

        /// <summary>
        /// One trackbar is reused for every selection; sm_createTrackBar creates it on first use
        /// and later only swaps its data model.
        /// </summary>
        private SM_Trackbar _TrackBar = null;

        /// <summary>
        /// Set to false after drawing the preview line fails once, so later selections skip drawing
        /// instead of showing the same error again.
        /// </summary>
        private bool _linieDraw = true;

        /// <summary>
        /// Working set of results: clones of the element's non-null results plus the models created
        /// when an unlisted definition is selected.
        /// </summary>
        private List<SM_TrackDataResultModel> _TrackDataResults = new List<SM_TrackDataResultModel>();

        #endregion vars

        #region  c'tors and dispose

        public SM_DialogTrackbar()
        {
            DebugLogbook.write(LogbookActions.MethodStart);

            InitializeComponent();

            DebugLogbook.write(LogbookActions.MethodEnd);
        }

        #endregion  c'tors and dispose

        #region  overrides

        /// <summary>
        /// Managed children are released only when disposing is true, and the fields are nulled
        /// either way before the base dialog disposes.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_TrackBar != null)
                {
                    _TrackBar.Dispose();
                }
                _TrackBar = null;

                if (_previewLinie != null)
                {
                    _previewLinie.Dispose();
                }
                _previewLinie = null;
            }
            base.Dispose(disposing);
        }

        protected override String[] sm_languageFiles
        {
            get
            {
                return new String[] { "SocialMap.Core.Controls.Dialogs.SM_DialogTrackbars.lang.xml" };
            }
        }

        /// <summary>
        /// Searches the whole tree, group children included, for a node keyed by each result's
        /// definition guid, and keeps the result only if the first match is checked. For example,
        /// with three results of which two have checked nodes, a list of two is returned; with none
        /// checked it is empty. A checked node with no model in _TrackDataResults adds nothing.
        /// </summary>
        public override object sm_selectedItems
        {
            get
            {
                List<SM_TrackDataResultModel> res = new List<SM_TrackDataResultModel>();
                TreeNode[] tn;
                for (int i = 0; i < this._TrackDataResults.Count; i++)
                {
                    tn = this._TreeView.Nodes.Find(this._TrackDataResults[i].sm_trackDataDefinition.sm_guid, true);
                    if (tn != null && tn.Length > 0 && tn[0].Checked)
                    {
                        res.Add(this._TrackDataResults[i]);
                    }
                }

                return res;
            }
        }

        /// <summary>
        /// Only relation lines show the second preview panel; all three supported kinds allow
        /// several or no selections. Any other element type throws NotSupportedException before any
        /// results are copied.
        /// </summary>
        protected override void sm_onSetElement()
        {
            #region  set dialogheader

            if (sm_element.sm_elementType == SM_ElementTypes.linie)
            {
                translationKey = "relationline";
                _InformationPanel.translationNameSpace = "socialmap.trackbarmanagewindow.relationline";

                _labelPreview1.translationNameSpace = "socialmap.trackbarmanagewindow.relationline";
                sm_allowMultiSelection = true;
                sm_allowNoSelection = true;
                _previewPanel2.Visible = true;
                _labelPreview2.Visible = true;
            }
            else if (sm_element.sm_elementType == SM_ElementTypes.objects_results || sm_element.sm_elementType == SM_ElementTypes.empty)
            {
                translationKey = "objekt";
                _InformationPanel.translationNameSpace = "socialmap.trackbarmanagewindow.objekt";
                _labelPreview1.translationNameSpace = "socialmap.trackbarmanagewindow.objekt";
                sm_allowMultiSelection = true;
                sm_allowNoSelection = true;
                _previewPanel2.Visible = false;
                _labelPreview2.Visible = false;
            }

            else if (sm_element.sm_elementType == SM_ElementTypes.container_results || sm_element.sm_elementType == SM_ElementTypes.container)
            {
                translationKey = "container";
                _InformationPanel.translationNameSpace = "socialmap.trackbarmanagewindow.container";
                _labelPreview1.translationNameSpace = "socialmap.trackbarmanagewindow.container";
                sm_allowMultiSelection = true;
                sm_allowNoSelection = true;
                _previewPanel2.Visible = false;
                _labelPreview2.Visible = false;
            }
            else
            {
                throw new NotSupportedException("this elementtyp ist not suported");
            }

            #endregion  set dialogheader

            #region  alle vorhandenen Trackbardaten merken für Rückgabemodel

            // Null entries are skipped; each remaining result is stored as the value returned by
            // its sm_clone.
            if (sm_element.sm_trackDataResults != null)
            {
                for (int i = 0; i < sm_element.sm_trackDataResults.Count; i++)
                {
                    if (sm_element.sm_trackDataResults[i] != null)
                        _TrackDataResults.Add(sm_element.sm_trackDataResults[i].sm_clone());
                }
            }

            #endregion  alle vorhandenen Trackbardaten merken für Rückgabemodel

            DebugLogbook.write(LogbookActions.MethodEnd);
        }

        private void InitializeComponent()
        {
            panel3.SuspendLayout();
            SuspendLayout();
            //
            // _labelPreview2
            //
            _labelPreview2.Text = "preview2";
            _labelPreview2.toolTip = _sm_toolTip;
            _labelPreview2.translationKey = "resultpreview";
            //
            // _labelPreview1
            //
            _labelPreview1.Size = new System.Drawing.Size(48, 13);
            _labelPreview1.Text = "prevew1";
            _labelPreview1.toolTip = _sm_toolTip;
            _labelPreview1.translationKey = "trackbarpreview";
            _labelPreview1.translationNameSpace = "";
            //
            // _TreeView
            //
            _TreeView.LineColor = System.Drawing.Color.Black;
            //
            // _labelPreviewInfo1
            //
            _labelPreviewInfo1.Text = "trackbarpreviewinfo";
            _labelPreviewInfo1.toolTip = _sm_toolTip;
            _labelPreviewInfo1.translationKey = "trackbarpreviewinfo";
            _labelPreviewInfo1.translationNameSpace = "socialmap.trackbarmanagewindow";
            //
            // _buttonOk
            //
            _buttonOk.Location = new System.Drawing.Point(536, 425);
            _buttonOk.Size = new System.Drawing.Size(85, 23);
            _buttonOk.translationNameSpace = "socialmap.trackbarmanagewindow";
            //
            // _buttonCancel
            //
            _buttonCancel.translationNameSpace = "socialmap.trackbarmanagewindow";
            //
            // SM_DialogTrackbar
            //
            ClientSize = new System.Drawing.Size(712, 456);
            Name = "SM_DialogTrackbar";
            translationNameSpace = "socialmap.trackbarmanagewindow";
            panel3.ResumeLayout(false);
            panel3.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// The tree is filled before the line preview is drawn.
        /// </summary>
        protected override void sm_onLoad()
        {
            sm_fillTreeView();
            sm_drawLine();
        }

        /// <summary>
        /// Accepts every click without further checks.
        /// </summary>
        protected override bool sm_onOkButtonClick()
        {
            return true;
        }

        #endregion  overrides

        #region  functions

        /// <summary>
        /// Returns early unless the second preview panel is visible, the element is a line and no
        /// earlier attempt failed; the line is built only while _previewLinie is still null.
        /// </summary>
        private void sm_drawLine()
        {
            if (_previewPanel2.Visible == false)
                return;
            if (sm_element.sm_elementType != SM_ElementTypes.linie)
                return;
            if (_linieDraw == false)
                return;

            try
            {
                if (_previewLinie == null)
                {
                    var lineData = sm_perspectiveData.sm_relationLineData.sm_get(sm_element.sm_guid);
                    var p1 = lineData.sm_startLocation;
                    var p2 = lineData.sm_endLocation;
                    lineData = null;

                    // Shifts both end points so the smaller coordinate on each axis becomes 0.
                    // Start (100,50) and end (300,150) become (0,0) and (200,100).
                    var minX = Math.Min(p1.X, p2.X);
                    var minY = Math.Min(p1.Y, p2.Y);
                    p1.X -= minX;
                    p2.X -= minX;
                    p1.Y -= minY;
                    p2.Y -= minY;

                    // Takes the smaller of the width and height ratios so the whole line fits the
                    // panel without distorting it. With a 400x150 panel the ratios are 2 and 1.5,
                    // so 1.5 is used and the end point becomes (300,150). For a horizontal line
                    // the height ratio divides by 0 and gives infinity, so Math.Min picks the
                    // width ratio.
                    var m_factor = Math.Min((float)this._previewPanel2.Width / Math.Max(p1.X, p2.X), (float)this._previewPanel2.Height / Math.Max(p1.Y, p2.Y));

                    // Removes whatever the panel held before the new preview line is added.
                    _previewPanel2.Controls.Clear();

                    _previewLinie = new SM_RelationLine();
                    _previewLinie.sm_socialmapPerspective = sm_socialmapPerspective;
                    _previewLinie.sm_isPreview = true;
                    _previewLinie.sm_startControlLocation = new System.Drawing.Point(
                    (int)(p1.X * m_factor),
                    (int)(p1.Y * m_factor));
                    _previewLinie.sm_endControlLocation = new System.Drawing.Point((int)(p2.X * m_factor), (int)(p2.Y * m_factor));
                    _previewLinie.Visible = true;
                    _previewLinie.sm_window = sm_window;
                    _previewLinie.sm_create();
                    _previewPanel2.Controls.Add(_previewLinie);
                    _previewLinie.Refresh();
                }
            }
            catch (Exception ex)
            {
                this._linieDraw = false;
                DebugLogbook.write(ex);
                SM_MessageBoxFunctions.showMessageBox(ex);
            }
        }

        /// <summary>
        /// The initial checked state comes from the trackbar management; sm_fillTreeView overwrites
        /// it afterwards.
        /// </summary>
        private TreeNode sm_createTreeNode(SM_TrackDataDefinition data)
        {
            return sm_createTreeNode(data.sm_guid, data, data.sm_text, sm_element.sm_trackbarManagement.sm_contains(sm_element, (data)));
        }

        /// <summary>
        /// Erstellt eine GroupNode im TreeView
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private TreeNode sm_createTreeNode(SM_TrackDataGroupsDefinition data)
        {
            // Group nodes start unchecked.
            return sm_createTreeNode(data.sm_guid, data, data.sm_text, false);
        }

        /// <summary>
        /// Sorts the groups ascending in place and adds a top-level node only for groups that
        /// contain definitions. Returns true if at least one group node exists.
        /// </summary>
        protected override bool sm_createGroups()
        {
            SM_TrackDataGroupsDefinition.sm_sort(sm_element.sm_trackDataGroupsDefinitions, ListSortDirection.Ascending);

            foreach (SM_TrackDataGroupsDefinition groupDef in sm_element.sm_trackDataGroupsDefinitions)
            {
                if (groupDef.sm_trackDataDefinitions.Count > 0)
                {
                    _TreeView.Nodes.Add(sm_createTreeNode(groupDef));
                }
            }
            return _TreeView.Nodes.Count > 0;
        }

        /// <summary>
        /// Collects the element's own results and, for an SM_Objekte, those of every attached
        /// object, so a definition counts as used if any of them uses it.
        /// </summary>
        private List<SM_TrackDataResultModel> sm_currentUsedTrackDatas()
        {
            List<SM_TrackDataResultModel> tr = new List<SM_TrackDataResultModel>(5);
            tr.AddRange(sm_element.sm_trackDataResults);
            if (sm_element is SM_Objekte)
            {
                foreach (SM_Objekte obj in ((SM_Objekte)sm_element).sm_attachedObjekts)
                {
                    tr.AddRange(obj.sm_trackDataResults);
                }
            }

            return tr;
        }

        /// <summary>
        /// Rebuilds the tree from scratch and stops after clearing if the element has no group
        /// definitions. Each group's definitions are sorted, turned into nodes and placed under
        /// their group node when groups exist, otherwise at top level.
        /// </summary>
        protected override void sm_fillTreeView()
        {
            _TreeView.Focus();
            _TreeView.Nodes.Clear();

            if (sm_element.sm_trackDataGroupsDefinitions == null || sm_element.sm_trackDataGroupsDefinitions.Count == 0)
            {
                return;
            }

            TreeNode[] btn = null;
            TreeNode tempNode = null;
            bool useGroups = sm_createGroups();
            var usedTrackdatas = sm_currentUsedTrackDatas();

            foreach (SM_TrackDataGroupsDefinition groupDef in sm_element.sm_trackDataGroupsDefinitions)
            {
                SM_TrackDataDefinition.sm_sort(groupDef.sm_trackDataDefinitions, ListSortDirection.Ascending);

                foreach (SM_TrackDataDefinition trackdatadef in groupDef.sm_trackDataDefinitions)
                {
                    tempNode = sm_createTreeNode(trackdatadef);
                    if (tempNode != null)
                    {
                        if (useGroups)
                        {
                            // Searches only top-level nodes, where sm_createGroups put the group
                            // nodes.
                            btn = _TreeView.Nodes.Find(groupDef.sm_guid, false);
                        }

                        // Checked when any used result has a definition with the same guid. If an
                        // attached object uses definition "A", node "A" starts checked even when
                        // the element itself lacks it.
                        tempNode.Checked = usedTrackdatas.Exists(match1 => trackdatadef.sm_guid == match1.sm_trackDataDefinition.sm_guid);

                        if (useGroups && btn != null && btn.Length > 0)
                        {
                            btn[0].Nodes.Add(tempNode);
                        }
                        else
                            _TreeView.Nodes.Add(tempNode);
                    }
                }
            }

            base.sm_fillTreeView();
            btn = null;
            tempNode = null;
        }

        /// <summary>
        /// A null model leaves the trackbar unchanged. The width subtracts two 3D border widths so
        /// the trackbar fits inside the panel border, and the right anchor lets it stretch with the
        /// panel.
        /// </summary>
        private void sm_createTrackBar(SM_TrackDataResultModel trackbardata)
        {
            try
            {
                if (trackbardata == null)
                {
                    return;
                }

                _previewPanel1.SuspendLayout();

                if (this._TrackBar == null)
                {
                    this._TrackBar = new SM_Trackbar();
                    _TrackBar.Location = new System.Drawing.Point(0, 0);
                    _TrackBar.Width = this._previewPanel1.Width - SystemInformation.Border3DSize.Width * 2;
                    _TrackBar.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                    this._previewPanel1.Controls.Add(_TrackBar);
                    // Handlers are attached only when the trackbar is created, so repeated
                    // selections do not subscribe twice.
                    this._TrackBar.sm_trackBarShowItChanged += this.Eventhandler_TrackBar_ShowItChanged;
                    this._TrackBar.sm_trackBarValueChanged += this.Eventhandler_TrackBar_ValueChanged;
                }

                this._TrackBar.sm_trackDataResult = trackbardata;
                this._TrackBar.Update();


                _previewPanel1.PerformLayout();
            }
            catch (Exception ex)
            {
                DebugLogbook.write(ex);
                SM_MessageBoxFunctions.showMessageBox(ex);
            }
        }

        #endregion  functions

        #region  properties

        /// <summary>
        /// Must be set before the dialog loads for the line preview to work, because sm_drawLine
        /// reads the line data through sm_perspectiveData.
        /// </summary>
        public SM_SocialMapPerspective2 sm_socialmapPerspective { get; set; }

        public SM_SocialMapPerspectiveData sm_perspectiveData
        {
            get
            {
                if (sm_socialmapPerspective != null)
                    return sm_socialmapPerspective.sm_perspectiveData;
                return null;
            }
        }

        #endregion  properties

        #region  eventhandler

        /// <summary>
        /// Does nothing without a preview line, so only line elements react. With
        /// sm_showValueChange set, the trackbar's current thickness or color is shown; otherwise
        /// the value the perspective data computes for the line is restored. Change methods other
        /// than thickness or color leave the line unchanged.
        /// </summary>
        private void Eventhandler_TrackBar_ValueChanged(object sender, EventArgs e)
        {
            if (_previewLinie == null) return;

            if (this._TrackDataResult.sm_changeMethod == SM_TrackbarChangeMethods.ChangeThickness)
            {
                if (this._TrackDataResult.sm_showValueChange)
                {
                    this._previewLinie.sm_thickness = this._TrackDataResult.sm_currentLineThickness;
                }
                else
                {
                    this._previewLinie.sm_thickness = this.sm_perspectiveData.sm_relationLineData.sm_checkThickness(this._previewLinie);
                }
            }
            else if (this._TrackDataResult.sm_changeMethod == SM_TrackbarChangeMethods.ChangeColor)
            {
                if (this._TrackDataResult.sm_showValueChange)
                {
                    this._previewLinie.sm_color = this._TrackDataResult.sm_currentColor;
                }
                else
                {
                    this._previewLinie.sm_color = this.sm_perspectiveData.sm_relationLineData.sm_checkColor(this._previewLinie);
                }
            }
        }

        /// <summary>
        /// Uses the same logic so that switching the display on or off applies or restores the
        /// line's style at once.
        /// </summary>
        private void Eventhandler_TrackBar_ShowItChanged(object sender, EventArgs e)
        {
            Eventhandler_TrackBar_ValueChanged(sender, e);
        }

        /// <summary>
        /// Matches the selected node's definition by reference to an existing result; when none
        /// matches, a new model is created and added so sm_selectedItems can return it once its
        /// node is checked.
        /// </summary>
        protected override void sm_onAfterSelectTreeNode(TreeViewEventArgs e)
        {
            this._TrackDataResult = this._TrackDataResults.Find(res => res.sm_trackDataDefinition == (_LastSelectedNode.Tag as SM_TrackDataDefinition));
            if (this._TrackDataResult == null)
            {
                this._TrackDataResult = new SM_TrackDataResultModel
                (_LastSelectedNode.Tag as SM_TrackDataDefinition, this.sm_element);
                this._TrackDataResults.Add(_TrackDataResult);
            }

            if (sm_element.sm_elementType == SM_ElementTypes.linie)
            {
                sm_drawLine();
            }
            sm_createTrackBar(_TrackDataResult);
        }

        #endregion  eventhandler
    }
}
