using CALDARIX.Controls.Forms;
namespace SocialMap.SocialMapPerspective2.Controls.Dialogs
{
    partial class SM_DialogFileSave
    {
        private System.Windows.Forms.TextBox textBox1;
        private InformationPanelCALDARIX _informationPanel;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this._informationPanel = new InformationPanelCALDARIX(this.components);
            this.SuspendLayout();
            // 
            // _LabelLoadingTime
            // 
            this._LabelLoadingTime.Location = new System.Drawing.Point(12, 111);
            // 
            // _buttonOk
            // 
            this._buttonOk.Location = new System.Drawing.Point(117, 111);
            this._buttonOk.translationNameSpace = "socialmap.dialogfilesave";
            // 
            // _buttonCancel
            // 
            this._buttonCancel.Location = new System.Drawing.Point(198, 111);
            this._buttonCancel.toolTip = this._sm_toolTip;
            this._buttonCancel.translationNameSpace = "socialmap.dialogfilesave";
            // 
            // textBox1
            //
            this.textBox1.Location = new System.Drawing.Point(12, 73);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(265, 20);
            this.textBox1.TabIndex = 10;
            this.textBox1.TextChanged += new System.EventHandler(this.EventHandler_textBox_TextChanged);
            this.textBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.EventHandler_TextBox_KeyDown);
            // 
            // _informationPanel
            // 
            this._informationPanel.BackColor = System.Drawing.Color.White;
            this._informationPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this._informationPanel.informationType = CALDARIX.Controls.Forms.InformationPanelTypes.Info;
            this._informationPanel.Location = new System.Drawing.Point(0, 0);
            this._informationPanel.Margin = new System.Windows.Forms.Padding(0);
            this._informationPanel.MaximumSize = new System.Drawing.Size(4000, 500);
            this._informationPanel.MinimumSize = new System.Drawing.Size(200, 50);
            this._informationPanel.Name = "_informationPanel";
            this._informationPanel.Padding = new System.Windows.Forms.Padding(8);
            this._informationPanel.Size = new System.Drawing.Size(289, 61);
            this._informationPanel.TabIndex = 11;
            this._informationPanel.toolTip = this._sm_toolTip;
            this._informationPanel.translationKey = "info";
            this._informationPanel.translationNameSpace = "socialmap.dialogfilesave";
            // 
            // SM_DialogFileSave
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(289, 137);
            this.Controls.Add(this._informationPanel);
            this.Controls.Add(this.textBox1);
            this.Name = "SM_DialogFileSave";
            this.translationKey = "text";
            this.translationNameSpace = "socialmap.dialogfilesave";
            this.Controls.SetChildIndex(this.textBox1, 0);
            this.Controls.SetChildIndex(this._informationPanel, 0);
            this.Controls.SetChildIndex(this._LabelLoadingTime, 0);
            this.Controls.SetChildIndex(this._buttonOk, 0);
            this.Controls.SetChildIndex(this._buttonCancel, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
