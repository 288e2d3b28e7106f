namespace SocialMap.SocialMapPerspective2.Controls.Dialogs
{
    partial class SM_DialogCaseSave
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SM_DialogCaseSave));
            this._CheckBoxExport = new CALDARIX.Controls.DotNetBar.CheckBoxCALDARIX(this.components);
            this._informationPanel = new CALDARIX.Controls.Forms.InformationPanelCALDARIX(this.components);
            this._PictureBoxHistoryPhase = new System.Windows.Forms.PictureBox();
            this.label3 = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._TextBoxHistoryInformation = new CALDARIX.Controls.Forms.TextBoxCALDARIX(this.components);
            this.label1 = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._comboBoxHistoryPhases = new CALDARIX.Controls.DotNetBar.ComboBoxCALDARIX2(this.components);
            ((System.ComponentModel.ISupportInitialize)(this._PictureBoxHistoryPhase)).BeginInit();
            this.SuspendLayout();
            // 
            // _LabelLoadingTime
            // 
            this._LabelLoadingTime.Location = new System.Drawing.Point(12, 262);
            // 
            // _buttonOk
            // 
            this._buttonOk.Location = new System.Drawing.Point(313, 262);
            this._buttonOk.TabIndex = 1;
            this._buttonOk.Text = "save";
            this._buttonOk.translationKey = "save";
            this._buttonOk.translationNameSpace = "socialmap.casesavedialog";
            // 
            // _buttonCancel
            // 
            this._buttonCancel.Location = new System.Drawing.Point(396, 262);
            this._buttonCancel.TabIndex = 2;            
            this._buttonCancel.translationNameSpace = "socialmap.casesavedialog";
            // 
            // _CheckboxExport
            // 
            this._CheckBoxExport.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this._CheckBoxExport.BackgroundStyle.Class = "TextBoxBorder";
            this._CheckBoxExport.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this._CheckBoxExport.CheckBoxPosition = DevComponents.DotNetBar.eCheckBoxPosition.Right;
            this._CheckBoxExport.Enabled = false;
            this._CheckBoxExport.Location = new System.Drawing.Point(120, 265);
            this._CheckBoxExport.Name = "_CheckBoxExport";
            this._CheckBoxExport.Size = new System.Drawing.Size(187, 20);
            this._CheckBoxExport.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
            this._CheckBoxExport.TabIndex = 10;
            this._CheckBoxExport.Text = "exportcheckbox";
            this._CheckBoxExport.TextColor = System.Drawing.SystemColors.ControlText;            
            this._CheckBoxExport.toolTip = this._sm_toolTip;
            this._CheckBoxExport.translationKey = "exportcheckbox";
            this._CheckBoxExport.translationNameSpace = "socialmap.casesavedialog";
            this._CheckBoxExport.Visible = false;
            this._CheckBoxExport.TextChanged += new System.EventHandler(this.EventHandler_CheckBoxExport_TextChanged);
            // 
            // _informationPanel
            // 
            this._informationPanel.BackColor = System.Drawing.Color.Transparent;
            this._informationPanel.backGroundImage = ((System.Drawing.Image)(resources.GetObject("_informationPanel.backGroundImage")));
            this._informationPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this._informationPanel.image = null;
            this._informationPanel.informationType = CALDARIX.Controls.Forms.InformationPanelTypes.Info;
            this._informationPanel.Location = new System.Drawing.Point(0, 0);
            this._informationPanel.Margin = new System.Windows.Forms.Padding(0);
            this._informationPanel.MinimumSize = new System.Drawing.Size(200, 50);
            this._informationPanel.Name = "_informationPanel";
            this._informationPanel.Size = new System.Drawing.Size(479, 50);
            this._informationPanel.TabIndex = 11;
            this._informationPanel.toolTip = this._sm_toolTip;
            this._informationPanel.translationKey = "info";
            this._informationPanel.translationNameSpace = "socialmap.casesavedialog";
            // 
            // _PictureBoxHistoryPhase
            // 
            this._PictureBoxHistoryPhase.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this._PictureBoxHistoryPhase.Location = new System.Drawing.Point(261, 76);
            this._PictureBoxHistoryPhase.Name = "_PictureBoxHistoryPhase";
            this._PictureBoxHistoryPhase.Size = new System.Drawing.Size(20, 20);
            this._PictureBoxHistoryPhase.TabIndex = 19;
            this._PictureBoxHistoryPhase.TabStop = false;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(9, 58);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(246, 16);
            this.label3.TabIndex = 18;
            this.label3.Text = "historyphase";
            this.label3.toolTip = this._sm_toolTip;
            this.label3.translationKey = "historyphase";
            this.label3.translationNameSpace = "socialmap.casesavedialog";
            // 
            // _TextBoxHistoryInformation
            // 
            this._TextBoxHistoryInformation.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._TextBoxHistoryInformation.Location = new System.Drawing.Point(12, 122);
            this._TextBoxHistoryInformation.MaxLength = 990;
            this._TextBoxHistoryInformation.Multiline = true;
            this._TextBoxHistoryInformation.Name = "_TextBoxHistoryInformation";
            this._TextBoxHistoryInformation.Size = new System.Drawing.Size(455, 124);
            this._TextBoxHistoryInformation.TabIndex = 16;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(9, 103);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(461, 16);
            this.label1.TabIndex = 17;
            this.label1.Text = "historyinformation";
            this.label1.toolTip = this._sm_toolTip;
            this.label1.translationKey = "historyinformation";
            this.label1.translationNameSpace = "socialmap.casesavedialog";
            // 
            // _comboBoxHistoryPhases
            // 
            this._comboBoxHistoryPhases.DisplayMember = "Text";
            this._comboBoxHistoryPhases.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._comboBoxHistoryPhases.FormattingEnabled = true;
            this._comboBoxHistoryPhases.ItemHeight = 14;
            this._comboBoxHistoryPhases.Location = new System.Drawing.Point(12, 76);
            this._comboBoxHistoryPhases.Name = "_comboBoxHistoryPhases";
            this._comboBoxHistoryPhases.ReadOnly = true;
            this._comboBoxHistoryPhases.Size = new System.Drawing.Size(243, 20);
            this._comboBoxHistoryPhases.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this._comboBoxHistoryPhases.TabIndex = 20;
            this._comboBoxHistoryPhases.SelectedIndexChanged += new System.EventHandler(this.EventHandler_comboBoxHistoryPhases_SelectedIndexChanged);
            // 
            // SM_DialogCaseSave
            // 
            this.ClientSize = new System.Drawing.Size(479, 293);
            this.Controls.Add(this._comboBoxHistoryPhases);
            this.Controls.Add(_PictureBoxHistoryPhase);
            this.Controls.Add(this.label3);
            this.Controls.Add(this._TextBoxHistoryInformation);
            this.Controls.Add(this.label1);
            this.Controls.Add(this._informationPanel);
            this.Controls.Add(this._CheckBoxExport);
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "SM_DialogCaseSave";
            this.translationKey = "text";
            this.translationNameSpace = "socialmap.casesavedialog";
            this.Load += new System.EventHandler(this.EventHandler_Load);
            this.Controls.SetChildIndex(this._CheckBoxExport, 0);
            this.Controls.SetChildIndex(this._buttonOk, 0);
            this.Controls.SetChildIndex(this._informationPanel, 0);
            this.Controls.SetChildIndex(this._LabelLoadingTime, 0);
            this.Controls.SetChildIndex(this._buttonCancel, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this._TextBoxHistoryInformation, 0);
            this.Controls.SetChildIndex(this.label3, 0);
            this.Controls.SetChildIndex(this._PictureBoxHistoryPhase, 0);
            this.Controls.SetChildIndex(this._comboBoxHistoryPhases, 0);
            ((System.ComponentModel.ISupportInitialize)(this._PictureBoxHistoryPhase)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private CALDARIX.Controls.DotNetBar.CheckBoxCALDARIX _CheckBoxExport;
        private CALDARIX.Controls.Forms.InformationPanelCALDARIX _informationPanel;
        private System.Windows.Forms.PictureBox _PictureBoxHistoryPhase;
        private CALDARIX.Controls.Forms.LabelCALDARIX label3;
        private CALDARIX.Controls.Forms.TextBoxCALDARIX _TextBoxHistoryInformation;
        private CALDARIX.Controls.Forms.LabelCALDARIX label1;
        private CALDARIX.Controls.DotNetBar.ComboBoxCALDARIX2 _comboBoxHistoryPhases;

        #endregion
    }
}
