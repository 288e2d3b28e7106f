using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CALDARIX;
using CALDARIX.Helpers;
using SocialMap.Core.Controls.Dialogs;
using CALDARIX.Controls.Forms;
using SocialMap.SocialMapPerspective2.Controls.Dialogs;

namespace SocialMap.SocialMapPerspective2.Controls.Dialogs
{
    partial class SM_DialogCaseObjekts
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private IContainer components = null;

        private SocialMap.SocialMapPerspective2.Controls.Maincontrols.SM_ObjectTreeView _objectTreeView;
        private CALDARIX.Controls.Forms.InformationPanelCALDARIX sM_InformationPanel1;
        private SplitContainer splitContainer1;
        private SocialMap.SocialMapPerspective2.Controls.Maincontrols.SM_PropertyWindow _propertyWindow;
        private CALDARIX.Controls.DotNetBar.CheckBoxCALDARIX _CheckBoxExpandTreeView;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._objectTreeView = new SocialMap.SocialMapPerspective2.Controls.Maincontrols.SM_ObjectTreeView();
            this.sM_InformationPanel1 = new CALDARIX.Controls.Forms.InformationPanelCALDARIX(this.components);
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this._propertyWindow = new SocialMap.SocialMapPerspective2.Controls.Maincontrols.SM_PropertyWindow();
            this._CheckBoxExpandTreeView = new CALDARIX.Controls.DotNetBar.CheckBoxCALDARIX(this.components);
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _LabelLoadingTime
            // 
            this._LabelLoadingTime.Location = new System.Drawing.Point(12, 521);
            // 
            // _buttonOk
            // 
            this._buttonOk.Location = new System.Drawing.Point(665, 521);
            this._buttonOk.Visible = false;
            // 
            // _buttonCancel
            // 
            this._buttonCancel.Location = new System.Drawing.Point(746, 521);
            this._buttonCancel.toolTip = this._sm_toolTip;
            this._buttonCancel.translationNameSpace = "socialmap.dialogcaseobjekts";
            this._buttonCancel.Text = "cancel";
            // 
            // _objectTreeView
            // 
            this._objectTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._objectTreeView.Location = new System.Drawing.Point(0, 0);
            this._objectTreeView.Name = "_objectTreeView";
            this._objectTreeView.Size = new System.Drawing.Size(403, 426);
            this._objectTreeView.sm_dataSource = SocialMap.SocialMapPerspective2.Controls.Maincontrols.SM_ObjectTreeViewDataSource.Empty;
            this._objectTreeView.sm_markCopyOriginalOnClick = false;
            this._objectTreeView.sm_markRelationPartnerOnClick = false;
            this._objectTreeView.sm_showInvisibles = true;
            this._objectTreeView.sm_showRelations = true;
            this._objectTreeView.TabIndex = 10;
            // 
            // sM_InformationPanel1
            // 
            this.sM_InformationPanel1.BackColor = System.Drawing.Color.White;
            this.sM_InformationPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.sM_InformationPanel1.Location = new System.Drawing.Point(0, 0);
            this.sM_InformationPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.sM_InformationPanel1.MaximumSize = new System.Drawing.Size(4000, 500);
            this.sM_InformationPanel1.MinimumSize = new System.Drawing.Size(200, 50);
            this.sM_InformationPanel1.Name = "sM_InformationPanel1";
            this.sM_InformationPanel1.Padding = new System.Windows.Forms.Padding(8);
            this.sM_InformationPanel1.Size = new System.Drawing.Size(837, 50);
            this.sM_InformationPanel1.informationType = CALDARIX.Controls.Forms.InformationPanelTypes.Info;
            this.sM_InformationPanel1.toolTip = this._sm_toolTip;
            this.sM_InformationPanel1.translationKey = "info";
            this.sM_InformationPanel1.translationNameSpace = "socialmap.dialogcaseobjekts";
            this.sM_InformationPanel1.TabIndex = 11;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.BackColor = System.Drawing.SystemColors.ControlDark;
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.splitContainer1.Location = new System.Drawing.Point(12, 53);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this._objectTreeView);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainer1.Panel2.Controls.Add(this._propertyWindow);
            this.splitContainer1.Size = new System.Drawing.Size(813, 430);
            this.splitContainer1.SplitterDistance = 407;
            this.splitContainer1.SplitterWidth = 2;
            this.splitContainer1.TabIndex = 12;
            // 
            // _propertyWindow
            // 
            this._propertyWindow.BackColor = System.Drawing.Color.White;
            this._propertyWindow.Dock = System.Windows.Forms.DockStyle.Fill;
            this._propertyWindow.Location = new System.Drawing.Point(0, 0);
            this._propertyWindow.Name = "_propertyWindow";
            this._propertyWindow.Size = new System.Drawing.Size(400, 426);
            this._propertyWindow.sm_break = false;
            this._propertyWindow.sm_caseGuid = "";
            this._propertyWindow.sm_disableAnamnesis = false;
            this._propertyWindow.sm_historyGuid = "";
            this._propertyWindow.sm_viewStyle = SocialMap.Core.Interfaces.SM_ViewStyles.EcoMap;
            this._propertyWindow.TabIndex = 0;
            // 
            // _CheckBoxExpandTreeView
            // 
            this._CheckBoxExpandTreeView.AutoSize = true;
            this._CheckBoxExpandTreeView.Location = new System.Drawing.Point(14, 489);
            this._CheckBoxExpandTreeView.Name = "_CheckBoxExpandTreeView";
            this._CheckBoxExpandTreeView.Size = new System.Drawing.Size(90, 17);
            this._CheckBoxExpandTreeView.toolTip = this._sm_toolTip;
            this._CheckBoxExpandTreeView.translationKey = "showallnodes";
            this._CheckBoxExpandTreeView.translationNameSpace = "socialmap.dialogcaseobjekts";
            this._CheckBoxExpandTreeView.TabIndex = 13;
            this._CheckBoxExpandTreeView.Text = "showallnodes";
            this._CheckBoxExpandTreeView.CheckedChanged += new System.EventHandler(this.EventHandler_CheckBox_CheckedChanged);
            // 
            // SM_DialogCaseObjekts
            // 
            this.ClientSize = new System.Drawing.Size(837, 547);
            this.Controls.Add(this.sM_InformationPanel1);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this._CheckBoxExpandTreeView);
            this.Name = "SM_DialogCaseObjekts";
            this.translationKey = "text";
            this.translationNameSpace = "socialmap.dialogcaseobjekts";
            this.Controls.SetChildIndex(this._CheckBoxExpandTreeView, 0);
            this.Controls.SetChildIndex(this.splitContainer1, 0);
            this.Controls.SetChildIndex(this.sM_InformationPanel1, 0);
            this.Controls.SetChildIndex(this._buttonOk, 0);
            this.Controls.SetChildIndex(this._buttonCancel, 0);
            this.Controls.SetChildIndex(this._LabelLoadingTime, 0);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
