namespace SocialMap.Core.Controls.Popups
{
    partial class SM_PopUpDraft
    {
        private System.ComponentModel.IContainer components;

        protected CALDARIX.Controls.Forms.InformationPanelCALDARIX _InformationPanel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._InformationPanel = new CALDARIX.Controls.Forms.InformationPanelCALDARIX(this.components);
            this.SuspendLayout();
            // 
            // _LabelLoadingTime
            // 
            this._LabelLoadingTime.Location = new System.Drawing.Point(8, 133);
            // 
            // _buttonOk
            // 
            this._buttonOk.Location = new System.Drawing.Point(120, 133);
            // 
            // _buttonCancel
            // 
            this._buttonCancel.Location = new System.Drawing.Point(203, 133);
            // 
            // _InformationPanel
            // 
            this._InformationPanel.BackColor = System.Drawing.Color.Transparent;
            this._InformationPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this._InformationPanel.informationType = CALDARIX.Controls.Forms.InformationPanelTypes.Info;
            this._InformationPanel.Location = new System.Drawing.Point(0, 0);
            this._InformationPanel.Margin = new System.Windows.Forms.Padding(0);
            this._InformationPanel.MaximumSize = new System.Drawing.Size(4000, 577);
            this._InformationPanel.MinimumSize = new System.Drawing.Size(200, 40);
            this._InformationPanel.Name = "_InformationPanel";
            this._InformationPanel.Size = new System.Drawing.Size(286, 45);
            this._InformationPanel.TabIndex = 11;
            this._InformationPanel.toolTip = this._sm_toolTip;
            this._InformationPanel.translationKey = "info";
            this._InformationPanel.translationNameSpace = null;
            // 
            // SM_PopUpDraft
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.ClientSize = new System.Drawing.Size(286, 161);
            this.Controls.Add(this._InformationPanel);
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "SM_PopUpDraft";
            this.sm_buttonFieldHeight = 34;
            this.sm_separatorLineBorderDistance = 8;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.ParentChanged += new System.EventHandler(this.EventHandler_ParentChanged);
            this.Controls.SetChildIndex(this._LabelLoadingTime, 0);
            this.Controls.SetChildIndex(this._buttonOk, 0);
            this.Controls.SetChildIndex(this._buttonCancel, 0);
            this.Controls.SetChildIndex(this._InformationPanel, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
