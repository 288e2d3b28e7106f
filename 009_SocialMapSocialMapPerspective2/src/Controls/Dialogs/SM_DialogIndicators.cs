/*
 * Shows a dialog where the user picks indicators for the current element from a tree grouped by
 * indicator group, with a preview of each indicator's input control. The element is set first, and
 * sm_onSetElement takes its group definitions. sm_onLoad then caches the element's property-window
 * values and clones of its track data results, and fills the tree. Selecting a node shows its
 * tooltip text and either a property-window control or a trackbar. Those controls read and write
 * the shared value hashtable through two event handlers. sm_selectedItems walks the groups again
 * and pairs each checked indicator with its cached value or track result.
 */
using CALDARIX.Helpers;
using SocialMap.SocialMapPerspective2.Maincontrols;
using SocialMap.SocialMapPerspective2.Controls.Propertywindow.Drafts;
using SocialMap.SocialMapPerspective2.Data;
using SocialMap.SocialMapPerspective2.Models;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SocialMap.SocialMapPerspective2.Controls.Dialogs {
    public class SM_DialogIndicators: SM_DialogSelector, Interfaces.IxSocialMapPerspective {
        #region EventHandlerMethods

        /// <summary>
        /// Resource name of the language file that the base class loads for this dialog's texts.
        /// </summary>
        protected override string[] sm_languageFiles {
            get {
                return new string[] { "SocialMap.Core.Controls.Dialogs.SM_DialogIndicators.lang.xml" };
            }
        }

        public SM_SocialMapPerspective2 sm_socialmapPerspective { get; set; }

        /// <summary>
        /// Returns null while no perspective is assigned; sm_onLoad reads its objekts data, so the
        /// perspective is expected to be set before loading.
        /// </summary>
        public SM_SocialMapPerspectiveData sm_perspectiveData {
            get {
                if(sm_socialmapPerspective != null)
                    return sm_socialmapPerspective.sm_perspectiveData;
                return null;
            }
        }

        /// <summary>
        /// Sorts the groups ascending in place, then adds one root node per group with at least one
        /// indicator, keyed by the group guid; groups with a null or empty indicator list get no
        /// node. The result tells sm_fillTreeView whether any root exists.
        /// </summary>
        protected override bool sm_createGroups() {
            SM_IndicatorGroupDefinition.sm_sort(_indicatorGroupDefinitions, System.ComponentModel.ListSortDirection.Ascending);
            TreeNode myTreeNode;
            foreach(var data in _indicatorGroupDefinitions) {
                if(data.sm_indicators != null && data.sm_indicators.Count > 0) {
                    // The key check keeps a group from being added twice when two definitions
                    // share a guid or the tree already holds it.
                    if(!_TreeView.Nodes.ContainsKey(data.sm_guid)) { // nicht doppelt einfügen
                        myTreeNode = sm_createTreeNode(data);
                        _TreeView.Nodes.Add(myTreeNode);
                    }


                }
            }

            myTreeNode = null;
            return _TreeView.Nodes.Count > 0;
        }

        /// <summary>
        /// Both overloads key the node by guid and put the definition in Tag, which the selection
        /// handler and sm_getSelectedIndicators depend on.
        /// </summary>
        TreeNode sm_createTreeNode(SM_IndicatorGroupDefinition data) {
            return sm_createTreeNode(data.sm_guid, data, data.sm_text, false);
        }

        TreeNode sm_createTreeNode(SM_IndicatorDefinitionModel data) {
            return sm_createTreeNode(data.sm_guid, data, data.sm_text, false);
        }

        /// <summary>
        /// Children go under the group node found by guid, so each group must already be a root;
        /// sm_createGroups adds one for every group that has indicators.
        /// </summary>
        protected override void sm_fillTreeView() {
            if(!sm_createGroups()) {
                return;
            }
            TreeNode myTreeNode = null;
            TreeNode[] myTreeNodes;
            foreach(SM_IndicatorGroupDefinition data in _indicatorGroupDefinitions) {
                if(data.sm_indicators != null && data.sm_indicators.Count > 0) {
                    // Sorts the indicator list in place, and that list is the same object the
                    // element holds.
                    SM_IndicatorDefinitionModel.sm_sort(data.sm_indicators, System.ComponentModel.ListSortDirection.Ascending);
                    foreach(SM_IndicatorDefinitionModel model in data.sm_indicators) {
                        // The search is recursive and runs once per indicator; the child is added
                        // to the first match.
                        myTreeNodes = _TreeView.Nodes.Find(data.sm_guid, true);
                        if(myTreeNodes != null && myTreeNodes.Length > 0) {
                            myTreeNode = sm_createTreeNode(model);
                            // A node starts checked when the element already has a result for the
                            // indicator, so earlier choices reappear.
                            myTreeNode.Checked = sm_isUsedIndicator(model);

                            myTreeNodes[0].Nodes.Add(myTreeNode);
                        }
                    }
                }
            }

            myTreeNode = null;
            myTreeNodes = null;
            sm_expandTreeView();
        }

        /// <summary>
        /// Compares by guid, not by reference, and returns false without an element or results.
        /// Example: results for guids A and B, indicator with guid B gives true.
        /// </summary>
        public bool sm_isUsedIndicator(Models.SM_IndicatorDefinitionModel indy) {
            if(sm_element == null
                || sm_element.sm_indicatorResults == null
                || sm_element.sm_indicatorResults.Count == 0)
                return false;

            return sm_element.sm_indicatorResults.Exists((res) => { return res.sm_indicatorDefinition.sm_guid == indy.sm_guid; });
        }
        #endregion
        #region Load Method
        /// <summary>
        /// Only the group list is taken here; values are cached later in sm_onLoad.
        /// </summary>
        protected override void sm_onSetElement() {
            _indicatorGroupDefinitions = sm_element.sm_indicatorGroupDefinitions;
        }

        /// <summary>
        /// Caches each existing indicator result's value as a string keyed by its property window
        /// guid. It also stores clones of the track data results, which the trackbar and the
        /// selection lookup search later.
        /// </summary>
        protected override void sm_onLoad() {
            string myValue;
            for(int i = 0; i < sm_element.sm_indicatorResults.Count; i++) {
                if(sm_element.sm_indicatorResults[i].sm_propertyWindowData != null) {
                    myValue = sm_perspectiveData.sm_objektsData.sm_getValueAsString(sm_element as Maincontrols.SM_Objekte, sm_element.sm_indicatorResults[i].sm_propertyWindowData);
                    // Hashtable.Add throws on a duplicate key, so two results with the same
                    // property window guid stop the load here.
                    _propertyWindowValues.Add(sm_element.sm_indicatorResults[i].sm_propertyWindowData.sm_guid, myValue);
                }
            }

            for(int i = 0; i < sm_element.sm_trackDataResults.Count; i++) {
                _trackDataResults.Add(sm_element.sm_trackDataResults[i].sm_clone());
            }

            sm_fillTreeView();
        }
        #endregion

        #region Privomoamz

        /// <summary>
        /// Shared with the element's own list, not copied.
        /// </summary>
        private List<SM_IndicatorGroupDefinition> _indicatorGroupDefinitions;
        private List<SM_TrackDataResultModel> _trackDataResults;
        /// <summary>
        /// Track result currently bound to the preview trackbar.
        /// </summary>
        private SM_TrackDataResultModel _trackDataResult;
        /// <summary>
        /// Created once on first use and reused for every later track indicator.
        /// </summary>
        private SM_Trackbar _trackBar;
        /// <summary>
        /// Maps a property window guid to its value; filled at load, updated by content-changed
        /// events, read when building the selection.
        /// </summary>
        private Hashtable _propertyWindowValues;
        #endregion

        #region Preview Events

        /// <summary>
        /// When an indicator has both, its property window data wins over its track data.
        /// </summary>
        protected override void sm_onAfterSelectTreeNode(TreeViewEventArgs e) {
            base.sm_onAfterSelectTreeNode(e);
            if(e.Node.Tag != null) {
                if(e.Node.Tag is SM_IndicatorGroupDefinition) {
                    textBox1.Text = (e.Node.Tag as SM_IndicatorGroupDefinition).toolTipText;
                } else if(e.Node.Tag is SM_IndicatorDefinitionModel) {
                    textBox1.Text = (e.Node.Tag as SM_IndicatorDefinitionModel).toolTipText;
                    if((e.Node.Tag as SM_IndicatorDefinitionModel).sm_propertyWindowData != null) {
                        sm_createPropertyWindowControl((e.Node.Tag as SM_IndicatorDefinitionModel).sm_propertyWindowData);
                    } else if((e.Node.Tag as SM_IndicatorDefinitionModel).sm_trackDataDefinition != null) {
                        sm_createTrackBar((e.Node.Tag as SM_IndicatorDefinitionModel).sm_trackDataDefinition);
                    }
                }
            }
        }

        #endregion
        #region PreviewProperty Window Values
        /// <summary>
        /// Empties the preview panel, then configures the indicator's own control instance. The
        /// control is placed at 1,3 and sized to fit inside the panel's two 3D borders.
        /// </summary>
        public void sm_createPropertyWindowControl(Models.SM_PropertyWindowModel data) {
            if(data == null) return;

            for(int i = 0; i < _previewPanel1.Controls.Count; i--, i++) {
                _previewPanel1.Controls[i].Dispose();
            }
            _previewPanel1.Controls.Clear();

            // The control instance belongs to the model, so selecting the same indicator again
            // reuses it.
            SM_PropertyWindowControlDraftb ctrl = data.sm_control;
            ctrl.sm_init();
            ctrl.Location = new Point(1, 3);
            ctrl.sm_window = sm_window;
            ctrl.sm_visualisation = true;
            ctrl.sm_propertyWindowData = data;
            ctrl.sm_historyGuid = sm_historyGuid;
            ctrl.sm_caseGuid = sm_caseGuid;
            ctrl.SM_ToolTip = toolTip;
            ctrl.sm_elementType =sm_element.sm_elementType;
            ctrl.sm_viewStyle = sm_element.sm_viewStyle;
            ctrl.sm_baseData = sm_element.sm_guid;
            ctrl.sm_showBorder = false;
            // Example: a panel 270 wide with a 3D border width of 2 gives 270 - 2 - 2 - 1 = 265.
            ctrl.Width = _previewPanel1.Width - SystemInformation.Border3DSize.Width - SystemInformation.Border3DSize.Width - 1;

            ctrl.sm_contentChangedEventHandler += EventHandler_ControlContentChanged;
            ctrl.sm_contentNeededEventHandler += EventHandler_ControlContentNeeded;

            _previewPanel1.Controls.Add(ctrl);

        }

        /// <summary>
        /// Hands the cached value to the control when it asks; with nothing cached, e.sm_value is
        /// left as it was.
        /// </summary>
        void EventHandler_ControlContentNeeded(SM_PropertyWindowControlDraftb sender, SM_PropertyWindowValueAccessData e) {
            if(_propertyWindowValues.ContainsKey(e.sm_propertyWindowData.sm_guid))
                e.sm_value = _propertyWindowValues[e.sm_propertyWindowData.sm_guid];
        }

        /// <summary>
        /// Inserts or overwrites, so the newest edit per guid is what the selection returns.
        /// </summary>
        void EventHandler_ControlContentChanged(SM_PropertyWindowControlDraftb sender, SM_PropertyWindowValueData e) {
            if(_propertyWindowValues.ContainsKey(e.sm_propertyWindowData.sm_guid))
                _propertyWindowValues[e.sm_propertyWindowData.sm_guid] = e.sm_value;
            else
                _propertyWindowValues.Add(e.sm_propertyWindowData.sm_guid, e.sm_value);
        }

        /// <summary>
        /// If the element has no trackbar management, the problem is logged and nothing is shown.
        /// </summary>
        public void sm_createTrackBar(Models.SM_TrackDataDefinition data) {
            if(data == null)
                return;

            if(sm_element.sm_trackbarManagement == null) {
                DebugLogbook.write(new NotSupportedException("the objekt has none trackbarmanagement instance"));
                return;
            }

            // Reuses the result already made for this definition; otherwise it creates and
            // registers one so the selection can find it later.
            _trackDataResult = _trackDataResults.Find((res) => { return res.sm_trackDataDefinition == data; });
            if(_trackDataResult == null) {
                _trackDataResult = new SM_TrackDataResultModel(data, sm_element);
                _trackDataResults.Add(_trackDataResult);
            }
            // The single trackbar is built lazily and only retargeted to the current result
            // afterwards.
            if(_trackBar == null) {
                _trackBar = new SM_Trackbar();
                _trackBar.Location = new Point(1, 3);
                _trackBar.Visible = true;
                _trackBar.BorderStyle = System.Windows.Forms.BorderStyle.None;
                _trackBar.Width = _previewPanel1.Width - SystemInformation.Border3DSize.Width - SystemInformation.Border3DSize.Width - 1;
                _trackBar.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            }
            _trackBar.sm_trackDataResult = _trackDataResult;
            _trackBar.sm_descriptionEditable = false;
            _trackBar.sm_allowShowValueChange = false;
            _previewPanel1.Controls.Add(_trackBar);
        }

        /// <summary>
        /// Runs before the selection changes, so the previous indicator's text and preview
        /// disappear; the controls are removed here, not disposed.
        /// </summary>
        void _TreeView_BeforeSelect(object sender, TreeViewCancelEventArgs e) {
            // damit der letzte angaben weg sind
            textBox1.Text = string.Empty;
            _previewPanel1.Controls.Clear();
        }

        /// <summary>
        /// Builds a new list on every read.
        /// </summary>
        public override object sm_selectedItems {
            get { return sm_getSelectedIndicators(); }
        }
 
        /// <summary>
        /// Walks the definitions rather than the tree, keeping only indicators whose node is
        /// checked. The hashtable indexer yields null for a property window value never cached. The
        /// track result is matched by definition guid and is null when none exists.
        /// </summary>
        List<SM_IndicatorDialogValues> sm_getSelectedIndicators() {
            List<SM_IndicatorDialogValues> result = new List<SM_IndicatorDialogValues>();
            SM_IndicatorDialogValues myIndyDialData;
            TreeNode[] myTreeNodes;

            foreach (var data in _indicatorGroupDefinitions){
                if (data.sm_indicators != null && data.sm_indicators.Count > 0){
                    foreach (var indi in data.sm_indicators){
                        if (indi != null){
                            myTreeNodes = _TreeView.Nodes.Find(indi.sm_guid, true);
                            if (myTreeNodes != null && myTreeNodes.Length > 0 && myTreeNodes[0].Checked){
                                myIndyDialData = new SM_IndicatorDialogValues();
                                myIndyDialData.sm_indicatorDefinition = indi;
                                if (indi.sm_propertyWindowData != null)
                                    myIndyDialData.sm_propertyWindowValue =
                                        _propertyWindowValues[indi.sm_propertyWindowData.sm_guid];
                                else if (indi.sm_trackDataDefinition != null)
                                    myIndyDialData.sm_trackDataResult =
                                        _trackDataResults.Find((res) => {
                                            return res.sm_trackDataDefinition.sm_guid == indi.sm_trackDataDefinition.sm_guid;
                                        });
                                result.Add(myIndyDialData);
                            }
                        }

                    }

                }
            }

            return result;
        }

        #endregion


        #region IDisposable m.e.
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer container, then lets the base dialog release the rest.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region ctr¨

        /// <summary>
        /// The caches must exist before sm_onLoad adds to them.
        /// </summary>
        public SM_DialogIndicators() {
            InitializeComponent();
            _trackDataResults = new List<SM_TrackDataResultModel>();
            _propertyWindowValues = new Hashtable();
        }

        #endregion
        #region CodeDesigner and Component
        private System.Windows.Forms.TextBox textBox1;
        /// <summary>
        /// Designer setup: puts a read-only multiline textbox for tooltip text in the second
        /// preview panel and hooks BeforeSelect. It sets translation keys, and OK has DialogResult
        /// None, so that button does not close the dialog by itself.
        /// </summary>
        private void InitializeComponent() {
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.panel3.SuspendLayout();
            this._previewPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // _labelPreviewInfo1
            // 
            this._labelPreviewInfo1.Text = "indicatorinfo";
            this._labelPreviewInfo1.toolTip = _sm_toolTip;
            this._labelPreviewInfo1.translationKey = "indicatorinfo";
            this._labelPreviewInfo1.translationNameSpace = "socialmap.indicatormanagewindow";
            // 
            // _labelPreview2
            // 
            this._labelPreview2.Text = "indicatortooltip";
            this._labelPreview2.toolTip = _sm_toolTip;
            this._labelPreview2.translationKey = "indicatortooltip";
            this._labelPreview2.translationNameSpace = "socialmap.indicatormanagewindow";
            // 
            // _previewPanel2
            // 
            this._previewPanel2.Controls.Add(this.textBox1);
            // 
            // _labelPreview1
            // 
            this._labelPreview1.Size = new System.Drawing.Size(76, 13);
            this._labelPreview1.Text = "controlpreview";
            this._labelPreview1.toolTip = _sm_toolTip;
            this._labelPreview1.translationKey = "controlpreview";
            this._labelPreview1.translationNameSpace = "socialmap.indicatormanagewindow";
            // 
            // _TreeView
            // 
            this._TreeView.LineColor = System.Drawing.Color.Black;
            this._TreeView.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this._TreeView_BeforeSelect);
            // 
            // _InformationPanel
            // 
            _InformationPanel.translationNameSpace = "socialmap.indicatormanagewindow";
            // 
            // _buttonOk
            // 
            this._buttonOk.DialogResult = System.Windows.Forms.DialogResult.None;
            this._buttonOk.translationNameSpace = "socialmap.indicatormanagewindow";
            // 
            // _buttonCancel
            // 
            this._buttonCancel.translationNameSpace = "socialmap.indicatormanagewindow";
            // 
            // textBox1
            // 
            this.textBox1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.textBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox1.Location = new System.Drawing.Point(0, 0);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(263, 133);
            this.textBox1.TabIndex = 0;
            // 
            // SM_DialogIndicators
            // 
            this.AcceptButton = null;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(712, 451);
            this.Name = "SM_DialogIndicators";
            this.translationKey = "text";
            this.translationNameSpace = "socialmap.indicatormanagewindow";
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this._previewPanel2.ResumeLayout(false);
            this._previewPanel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        
        #endregion
    }
}
