namespace SocialMap.AddictionAnamnesis.Controls.PropertyWindow
{
    public partial class SM_PropertyWindowCheckedAgeBox
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components;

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
            this._checkAgeBox = new SocialMap.AddictionAnamnesis.Controls.MainControls.SM_CheckedAgeBox(this.components);
            this._PanelControlBase3.SuspendLayout();
            this._PanelLabels2.SuspendLayout();
            this.SuspendLayout();
            // 
            // _PanelControlBase3
            // 
            this._PanelControlBase3.Controls.Add(this._checkAgeBox);
            this._PanelControlBase3.Size = new System.Drawing.Size(302, 20);
            // 
            // SM_LabelDescription
            // 
            this.SM_LabelDescription.Size = new System.Drawing.Size(201, 20);
            // 
            // _PanelLabels2
            // 
            this._PanelLabels2.Size = new System.Drawing.Size(201, 20);
            // 
            // _checkAgeBox
            // 
            this._checkAgeBox.AutoSize = true;
            this._checkAgeBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._checkAgeBox.Location = new System.Drawing.Point(0, 0);
            this._checkAgeBox.Name = "_checkAgeBox";
            this._checkAgeBox.sm_age = 0;
            this._checkAgeBox.sm_checked = false;
            this._checkAgeBox.sm_toolTip = null;
            this._checkAgeBox.sm_useSystemLayoutSuspend = true;
            this._checkAgeBox.Size = new System.Drawing.Size(302, 20);
            this._checkAgeBox.TabIndex = 0;
            this._checkAgeBox.sm_valueChanged += new System.EventHandler(this.EventHandler_checkAgeBox_sm_valueChanged);
            // 
            // SM_PropertyWindowCheckedAgeBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "SM_PropertyWindowCheckedAgeBox";
            this.Size = new System.Drawing.Size(503, 22);
            this.sm_showable = false;
            this._PanelControlBase3.ResumeLayout(false);
            this._PanelControlBase3.PerformLayout();
            this._PanelLabels2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private SocialMap.AddictionAnamnesis.Controls.MainControls.SM_CheckedAgeBox _checkAgeBox;
    }
}
