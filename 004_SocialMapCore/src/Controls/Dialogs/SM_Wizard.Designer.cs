namespace SocialMap.Core.Controls.Dialogs {
    partial class SM_Wizard {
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.sm_nextButton = new CALDARIX.Controls.DotNetBar.ButtonCALDARIX(this.components);
            this.sm_previousButton = new CALDARIX.Controls.DotNetBar.ButtonCALDARIX(this.components);
            this.sm_wizardPagePanel = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // _LabelLoadingTime
            // 
            this._LabelLoadingTime.Location = new System.Drawing.Point(12, 415);
            // 
            // _buttonOk
            // 
            this._buttonOk.BackColor = System.Drawing.SystemColors.Control;
            this._buttonOk.Location = new System.Drawing.Point(474, 415);
            this._buttonOk.translationKey = "finish";
            this._buttonOk.translationNameSpace = "words";
            // 
            // _buttonCancel
            // 
            this._buttonCancel.BackColor = System.Drawing.SystemColors.Control;
            this._buttonCancel.Location = new System.Drawing.Point(557, 415);
            this._buttonCancel.translationNameSpace = "words";
            // 
            // sm_nextButton
            // 
            this.sm_nextButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.sm_nextButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.sm_nextButton.BackColor = System.Drawing.SystemColors.Control;
            this.sm_nextButton.Style = DevComponents.DotNetBar.eDotNetBarStyle.Windows7;
            this.sm_nextButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.sm_nextButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.sm_nextButton.Location = new System.Drawing.Point(393, 415);
            this.sm_nextButton.Name = "sm_nextButton";
            this.sm_nextButton.Size = new System.Drawing.Size(75, 23);
            this.sm_nextButton.TabIndex = 10;
            this.sm_nextButton.Text = "Weiter";
            this.sm_nextButton.translationKey = "next";
            this.sm_nextButton.translationNameSpace = "words";
            this.sm_nextButton.Click += new System.EventHandler(this.sm_nextButton_Click);
            // 
            // sm_previousButton
            // 
            this.sm_previousButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.sm_previousButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.sm_previousButton.BackColor = System.Drawing.SystemColors.Control;
            this.sm_previousButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.sm_previousButton.Style = DevComponents.DotNetBar.eDotNetBarStyle.Windows7;
            this.sm_previousButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.sm_previousButton.Location = new System.Drawing.Point(312, 415);
            this.sm_previousButton.Name = "sm_previousButton";
            this.sm_previousButton.Size = new System.Drawing.Size(75, 23);
            this.sm_previousButton.TabIndex = 11;
            this.sm_previousButton.Text = "Zurück";
            this.sm_previousButton.translationKey = "back";
            this.sm_previousButton.translationNameSpace = "words";
            this.sm_previousButton.Click += new System.EventHandler(this.sm_previousButton_Click);
            // 
            // sm_wizardPagePanel
            // 
            this.sm_wizardPagePanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sm_wizardPagePanel.Location = new System.Drawing.Point(2, 1);
            this.sm_wizardPagePanel.Name = "sm_wizardPagePanel";
            this.sm_wizardPagePanel.Size = new System.Drawing.Size(633, 404);
            this.sm_wizardPagePanel.TabIndex = 12;
            // 
            // SM_Wizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(640, 446);
            this.Controls.Add(this.sm_wizardPagePanel);
            this.Controls.Add(this.sm_nextButton);
            this.Controls.Add(this.sm_previousButton);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Name = "SM_Wizard";
            this.translationKey = "sm_wizard";
            this.Load += new System.EventHandler(this.SM_Wizard_Load);
            this.Controls.SetChildIndex(this.sm_previousButton, 0);
            this.Controls.SetChildIndex(this.sm_nextButton, 0);
            this.Controls.SetChildIndex(this.sm_wizardPagePanel, 0);
            this.Controls.SetChildIndex(this._buttonOk, 0);
            this.Controls.SetChildIndex(this._buttonCancel, 0);
            this.Controls.SetChildIndex(this._LabelLoadingTime, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private CALDARIX.Controls.DotNetBar.ButtonCALDARIX sm_nextButton;
        private CALDARIX.Controls.DotNetBar.ButtonCALDARIX sm_previousButton;
        private System.Windows.Forms.Panel sm_wizardPagePanel;



    }
}
