namespace SocialMap.Core.Controls.Dialogs
{
    partial class SM_DialogStartArguments
    {
        #region Windows Form Designer Generated Code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._webBrowser = new System.Windows.Forms.WebBrowser();
            this._informationPanel = new CALDARIX.Controls.Forms.InformationPanelCALDARIX(this.components);
            this.SuspendLayout();
            // 
            // _LabelLoadingTime defined in base class
            // 
            this._LabelLoadingTime.Location = new System.Drawing.Point(12, 400);
            // 
            // _buttonOk defined in base class
            // 
            this._buttonOk.Location = new System.Drawing.Point(229, 400);
            this._buttonOk.translationNameSpace = "dialogstartarguments";
            // 
            // _buttonCancel defined in base class
            // 
            this._buttonCancel.Location = new System.Drawing.Point(312, 400);
            this._buttonCancel.toolTip = this._sm_toolTip;
            this._buttonCancel.translationNameSpace = "dialogstartarguments";
            // 
            // _webBrowser
            // 
            this._webBrowser.AllowNavigation = false;
            this._webBrowser.AllowWebBrowserDrop = false;
            this._webBrowser.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this._webBrowser.IsWebBrowserContextMenuEnabled = false;
            this._webBrowser.Location = new System.Drawing.Point(12, 55);
            this._webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this._webBrowser.Name = "_webBrowser";
            this._webBrowser.Size = new System.Drawing.Size(371, 331);
            this._webBrowser.TabIndex = 1;
            this._webBrowser.WebBrowserShortcutsEnabled = false;
            // 
            // _informationPanel
            // 
            this._informationPanel.BackColor = System.Drawing.Color.Transparent;
            this._informationPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this._informationPanel.informationType = CALDARIX.Controls.Forms.InformationPanelTypes.Info;
            this._informationPanel.Location = new System.Drawing.Point(0, 0);
            this._informationPanel.Margin = new System.Windows.Forms.Padding(0);
            this._informationPanel.Name = "_informationPanel";
            this._informationPanel.Size = new System.Drawing.Size(395, 50);
            this._informationPanel.TabIndex = 11;
            this._informationPanel.toolTip = this._sm_toolTip;
            this._informationPanel.translationKey = "info";
            this._informationPanel.translationNameSpace = "dialogstartarguments";
            // 
            // SM_DialogStartArguments
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(395, 431);
            this.Controls.Add(this._informationPanel);
            this.Controls.Add(this._webBrowser);
            this.Name = "SM_DialogStartArguments";
            this.sm_showOKButton = false;
            this.translationKey = "text";
            this.translationNameSpace = "dialogstartarguments";
            this.Controls.SetChildIndex(this._webBrowser, 0);
            this.Controls.SetChildIndex(this._informationPanel, 0);
            this.Controls.SetChildIndex(this._LabelLoadingTime, 0);
            this.Controls.SetChildIndex(this._buttonOk, 0);
            this.Controls.SetChildIndex(this._buttonCancel, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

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

        private System.Windows.Forms.WebBrowser _webBrowser;
        private CALDARIX.Controls.Forms.InformationPanelCALDARIX _informationPanel;

    }
}
