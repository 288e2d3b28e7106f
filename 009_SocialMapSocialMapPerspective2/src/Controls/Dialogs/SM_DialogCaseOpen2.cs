/*
 * Lets the user pick one history of one case from a tree built from sm_cases. sm_onLoad builds the
 * tree with an empty filter, and each change in the filter box rebuilds it. After every rebuild
 * the OK button is enabled only when sm_getSelection finds a history. On OK, or on a double click
 * on a history node, sm_onOkButtonClick stores the guids of the chosen history and of its case in
 * sm_openingCase and sm_openingHistory for the caller to read. Histories are listed newest first,
 * and that order is what lets a selected case node stand for its newest history.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CALDARIX.Controls.Forms;
using SocialMap.Core.Controls.Dialogs.Drafts;
using SocialMap.SocialMapPerspective2.Data;
using SocialMap.SocialMapPerspective2.Interfaces;
using SocialMap.SocialMapPerspective2.Models;

namespace SocialMap.SocialMapPerspective2.Controls.Dialogs
{
    /// <summary>
    /// Öffnen eines Falles aus der Datenbank: die Fälle mit ihren Verläufen als Baum. Gewählt wird
    /// ein Verlauf; ein gewählter Fall öffnet seinen jüngsten Verlauf. Der geöffnete Fall und
    /// Verlauf (sm_caseGuid, sm_historyGuid) sind vorgewählt.
    /// </summary>
    public class SM_DialogCaseOpen2 : SM_DialogDraft, IxSocialMapPerspective, IxSocialMapPerspectiveData
    {
        #region membervariabeles

        private IContainer components;
        private InformationPanelCALDARIX _informationPanel;
        private TextBoxCALDARIX _textBoxFilter;
        private TreeView _treeViewCases;

        #endregion

        #region Kunstruktor

        public SM_DialogCaseOpen2()
        {
            this.sm_addLanguageFile("SocialMap.Core.Controls.Dialogs.SM_DialogCaseOpen2.lang.xml");
            this.InitializeComponent();
        }

        #endregion

        #region properties

        public SM_SocialMapPerspective2 sm_socialmapPerspective { get; set; }

        public SM_SocialMapPerspectiveData sm_perspectiveData
        {
            get { return this.sm_socialmapPerspective != null ? this.sm_socialmapPerspective.sm_perspectiveData : null; }
        }

        /// <summary>
        /// Die Fälle (mit ihren Verläufen), aus denen gewählt wird.
        /// </summary>
        public List<SM_CaseModel> sm_cases { get; set; }

        /// <summary>
        /// Die Guid des gewählten Falles.
        /// </summary>
        public string sm_openingCase { get; private set; }

        /// <summary>
        /// Die Guid des gewählten Verlaufs.
        /// </summary>
        public string sm_openingHistory { get; private set; }

        #endregion

        #region load

        protected override void sm_onLoad()
        {
            this.sm_fillCases(string.Empty);
            // Focus goes to the filter box so typing filters at once; base.sm_onLoad runs only
            // after the tree is filled.
            this._textBoxFilter.Select();
            base.sm_onLoad();
        }

        /// <summary>
        /// Ein Knoten je Fall (Aktenzeichen - Name), darunter seine Verläufe, der jüngste oben.
        /// Der Filter sucht in Aktenzeichen und Name.
        /// </summary>
        private void sm_fillCases(string filter)
        {
            // BeginUpdate and EndUpdate hold off redrawing while the tree is emptied and refilled.
            // Each call starts from an empty tree, so a filter change never adds to old nodes.
            this._treeViewCases.BeginUpdate();
            this._treeViewCases.Nodes.Clear();
            TreeNode selected = null;
            if (this.sm_cases != null)
            {
                foreach (SM_CaseModel caseModel in this.sm_cases)
                {
                    string text = caseModel.sm_recordKey + " - " + caseModel.sm_caseName;
                    // A case is skipped when the filter is not part of its text, compared without
                    // regard to case under the current culture; e.g. filter "exa" keeps "AZ 12 -
                    // Example". Only the case text is searched, and a kept case shows all its
                    // histories.
                    if (!string.IsNullOrEmpty(filter) && text.IndexOf(filter, StringComparison.CurrentCultureIgnoreCase) < 0)
                    {
                        continue;
                    }
                    TreeNode caseNode = new TreeNode(text);
                    caseNode.Name = caseModel.sm_guid;
                    caseNode.Tag = caseModel;
                    // Sorting works on a copy, so the model's own sm_histories list is not the one
                    // passed to sm_orderByCreationDate. The descending order puts the newest
                    // history at Nodes[0], which sm_getSelection relies on.
                    List<SM_HistoryModel> histories = new List<SM_HistoryModel>(caseModel.sm_histories);
                    SM_HistoryModel.sm_orderByCreationDate(histories, SortOrder.Descending);
                    foreach (SM_HistoryModel history in histories)
                    {
                        TreeNode historyNode = new TreeNode(history.ToString());
                        historyNode.Name = history.sm_guid;
                        historyNode.Tag = history;
                        caseNode.Nodes.Add(historyNode);
                        // The preselected node must match both the case guid and the history guid;
                        // when the filter hides that case, nothing is selected.
                        if (caseModel.sm_guid == this.sm_caseGuid && history.sm_guid == this.sm_historyGuid)
                        {
                            selected = historyNode;
                        }
                    }
                    this._treeViewCases.Nodes.Add(caseNode);
                }
            }
            this._treeViewCases.EndUpdate();
            if (selected != null)
            {
                this._treeViewCases.SelectedNode = selected;
                selected.EnsureVisible();
            }
            // Called directly because no AfterSelect fires when a rebuild leaves nothing selected.
            // This resets the OK button, e.g. to disabled when the filter leaves no cases. The
            // handler uses neither argument, so null is passed.
            this.EventHandler_treeViewCases_AfterSelect(this, null);
        }

        #endregion

        #region eventhandler

        private void EventHandler_textBoxFilter_TextChanged(object sender, EventArgs e)
        {
            this.sm_fillCases(this._textBoxFilter.Text.Trim());
        }

        private void EventHandler_treeViewCases_AfterSelect(object sender, TreeViewEventArgs e)
        {
            this._buttonOk.Enabled = this.sm_getSelection() != null;
        }

        private void EventHandler_treeViewCases_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Only history nodes confirm on a double click; a double click on a case node is left
            // to the tree, e.g. to expand it.
            if (e.Node != null && e.Node.Tag is SM_HistoryModel)
            {
                this.EventHander_ButtonOK_Click(this._buttonOk, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Der gewählte Verlauf: der des Knotens oder der jüngste des gewählten Falles.
        /// </summary>
        private SM_HistoryModel sm_getSelection()
        {
            TreeNode node = this._treeViewCases.SelectedNode;
            if (node == null)
            {
                return null;
            }
            if (node.Tag is SM_HistoryModel)
            {
                return node.Tag as SM_HistoryModel;
            }
            // A case node stands for its first child, which is its newest history because of the
            // descending sort; a case without histories gives null and keeps OK disabled.
            return node.Nodes.Count > 0 ? node.Nodes[0].Tag as SM_HistoryModel : null;
        }

        protected override bool sm_onOkButtonClick()
        {
            SM_HistoryModel history = this.sm_getSelection();
            // When no history is selected, or the history has no sm_case, nothing is stored and
            // false is returned. The case guid comes from the history's own sm_case, not from the
            // tree node.
            if (history == null || history.sm_case == null)
            {
                return false;
            }
            this.sm_openingCase = history.sm_case.sm_guid;
            this.sm_openingHistory = history.sm_guid;
            return true;
        }

        #endregion

        #region DesignerCode

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// OK starts disabled until a selection exists; HideSelection false keeps the preselected
        /// node highlighted while focus is in the filter box.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this._informationPanel = new InformationPanelCALDARIX(this.components);
            this._textBoxFilter = new TextBoxCALDARIX(this.components);
            this._treeViewCases = new TreeView();
            this.SuspendLayout();
            // 
            // _LabelLoadingTime
            // 
            this._LabelLoadingTime.Location = new Point(12, 433);
            // 
            // _buttonOk
            // 
            this._buttonOk.Enabled = false;
            this._buttonOk.Location = new Point(301, 433);
            this._buttonOk.TabIndex = 3;
            this._buttonOk.translationNameSpace = "socialmap.dialogcaseopen";
            // 
            // _buttonCancel
            // 
            this._buttonCancel.Location = new Point(384, 433);
            this._buttonCancel.TabIndex = 4;
            this._buttonCancel.toolTip = this._sm_toolTip;
            this._buttonCancel.translationNameSpace = "socialmap.dialogcaseopen";
            // 
            // _informationPanel
            // 
            this._informationPanel.BackColor = Color.White;
            this._informationPanel.Dock = DockStyle.Top;
            this._informationPanel.informationType = InformationPanelTypes.Info;
            this._informationPanel.Margin = new Padding(0);
            this._informationPanel.MinimumSize = new Size(200, 50);
            this._informationPanel.Name = "_informationPanel";
            this._informationPanel.Size = new Size(467, 50);
            this._informationPanel.toolTip = this._sm_toolTip;
            this._informationPanel.translationKey = "info";
            this._informationPanel.translationNameSpace = "socialmap.dialogcaseopen";
            // 
            // _textBoxFilter
            // 
            this._textBoxFilter.Location = new Point(12, 60);
            this._textBoxFilter.Name = "_textBoxFilter";
            this._textBoxFilter.Size = new Size(443, 20);
            this._textBoxFilter.TabIndex = 1;
            this._textBoxFilter.TextChanged += new EventHandler(this.EventHandler_textBoxFilter_TextChanged);
            // 
            // _treeViewCases
            // 
            this._treeViewCases.HideSelection = false;
            this._treeViewCases.Location = new Point(12, 88);
            this._treeViewCases.Name = "_treeViewCases";
            this._treeViewCases.Size = new Size(443, 335);
            this._treeViewCases.TabIndex = 2;
            this._treeViewCases.AfterSelect += new TreeViewEventHandler(this.EventHandler_treeViewCases_AfterSelect);
            this._treeViewCases.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(this.EventHandler_treeViewCases_NodeMouseDoubleClick);
            // 
            // SM_DialogCaseOpen2
            // 
            this.ClientSize = new Size(467, 464);
            this.Controls.Add(this._informationPanel);
            this.Controls.Add(this._textBoxFilter);
            this.Controls.Add(this._treeViewCases);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Name = "SM_DialogCaseOpen2";
            this.translationKey = "text";
            this.translationNameSpace = "socialmap.dialogcaseopen";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
