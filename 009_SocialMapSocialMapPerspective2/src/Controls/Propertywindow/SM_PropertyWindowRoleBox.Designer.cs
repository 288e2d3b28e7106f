namespace SocialMap.SocialMapPerspective2.Controls.Propertywindow
{
    partial class SM_PropertyWindowRoleBox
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SM_PropertyWindowRoleBox));
            this._RoundButtonOpen = new CALDARIX.Controls.Forms.RoundButtonCALDARIX(this.components);
            this._PanelControlBase3.SuspendLayout();
            this._PanelLabels2.SuspendLayout();
            this.SuspendLayout();
            // 
            // _textBox
            // 
            this._textBox.Size = new System.Drawing.Size(278, 20);
            // 
            // _PanelControlBase3
            // 
            this._PanelControlBase3.Controls.Add(this._RoundButtonOpen);
            this._PanelControlBase3.Size = new System.Drawing.Size(298, 20);
            this._PanelControlBase3.Controls.SetChildIndex(this._RoundButtonOpen, 0);
            this._PanelControlBase3.Controls.SetChildIndex(this._textBox, 0);
            // 
            // SM_LabelDescription
            // 
            this.SM_LabelDescription.Size = new System.Drawing.Size(198, 20);
            // 
            // _PanelLabels2
            // 
            this._PanelLabels2.Size = new System.Drawing.Size(198, 20);
            // 
            // _RoundButtonOpen
            // 
            this._RoundButtonOpen.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_RoundButtonOpen.BackgroundImage")));
            this._RoundButtonOpen.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this._RoundButtonOpen.Dock = System.Windows.Forms.DockStyle.Right;
            this._RoundButtonOpen.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this._RoundButtonOpen.FlatAppearance.BorderSize = 0;
            this._RoundButtonOpen.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this._RoundButtonOpen.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this._RoundButtonOpen.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._RoundButtonOpen.Location = new System.Drawing.Point(278, 0);
            this._RoundButtonOpen.Margin = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this._RoundButtonOpen.Name = "_RoundButtonOpen";
            this._RoundButtonOpen.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this._RoundButtonOpen.Size = new System.Drawing.Size(20, 20);
            this._RoundButtonOpen.buttonStyle = CALDARIX.Controls.Forms.RoundButtonStyles.Setting;
            this._RoundButtonOpen.TabIndex = 5;
            this._RoundButtonOpen.UseVisualStyleBackColor = true;
            this._RoundButtonOpen.Click += new System.EventHandler(this.EventHandler_RoundButtonOpen_Click);
            // 
            // SM_PropertyWindowRoleBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "SM_PropertyWindowRoleBox";
            this._PanelControlBase3.ResumeLayout(false);
            this._PanelControlBase3.PerformLayout();
            this._PanelLabels2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private CALDARIX.Controls.Forms.RoundButtonCALDARIX _RoundButtonOpen;
    }
}
