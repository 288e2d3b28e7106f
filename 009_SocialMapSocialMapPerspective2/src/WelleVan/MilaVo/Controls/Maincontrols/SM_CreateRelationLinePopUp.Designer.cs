namespace WelleVan.MilaVo.Controls.Maincontrols
{
    partial class SM_CreateRelationLinePopUp
    {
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
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this._RadioButtonNew = new System.Windows.Forms.RadioButton();
            this._RadioButtonExisting = new System.Windows.Forms.RadioButton();
            this._ComboBoxExistingRelations = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            this.Controls.Add(this._ComboBoxExistingRelations);
            this.Controls.Add(this._RadioButtonExisting);
            this.Controls.Add(this._RadioButtonNew);
            // 
            // _InformationPanel
            // 
            this._InformationPanel.MaximumSize = new System.Drawing.Size(4000, 577);
            this._InformationPanel.MinimumSize = new System.Drawing.Size(50, 42);
            this._InformationPanel.Size = new System.Drawing.Size(316, 42);
            // 
            // _buttonOk
            // 
            this._buttonOk.Location = new System.Drawing.Point(156, 216);
            this._buttonOk.Size = new System.Drawing.Size(75, 31);
            // 
            // _buttonCancel
            // 
            this._buttonCancel.Location = new System.Drawing.Point(236, 216);
            this._buttonCancel.Size = new System.Drawing.Size(75, 31);
            this._buttonCancel.Click += new System.EventHandler(this.EventHandler_But_Abbrechen_Click);
            // 
            // _RadioButtonNew
            // 
            this._RadioButtonNew.AutoSize = true;
            this._RadioButtonNew.Location = new System.Drawing.Point(3, 160);
            this._RadioButtonNew.Name = "_RadioButtonNew";
            this._RadioButtonNew.Size = new System.Drawing.Size(82, 19);
            this._RadioButtonNew.TabIndex = 8;
            this._RadioButtonNew.TabStop = true;
            this._RadioButtonNew.Text = "newrelation";
            this._RadioButtonNew.UseVisualStyleBackColor = true;
            // 
            // _RadioButtonExisting
            // 
            this._RadioButtonExisting.AutoSize = true;
            this._RadioButtonExisting.Checked = true;
            this._RadioButtonExisting.Location = new System.Drawing.Point(3, 87);
            this._RadioButtonExisting.Name = "_RadioButtonExisting";
            this._RadioButtonExisting.Size = new System.Drawing.Size(118, 19);
            this._RadioButtonExisting.TabIndex = 9;
            this._RadioButtonExisting.TabStop = true;
            this._RadioButtonExisting.Text = "useexistingrelation";
            this._RadioButtonExisting.UseVisualStyleBackColor = true;
            this._RadioButtonExisting.CheckedChanged += new System.EventHandler(this.EventHandler_RadioButton_CheckedChanged);
            // 
            // _ComboBoxExistingRelations
            // 
            this._ComboBoxExistingRelations.FormattingEnabled = true;
            this._ComboBoxExistingRelations.Location = new System.Drawing.Point(3, 114);
            this._ComboBoxExistingRelations.Name = "_ComboBoxExistingRelations";
            this._ComboBoxExistingRelations.Size = new System.Drawing.Size(291, 23);
            this._ComboBoxExistingRelations.TabIndex = 10;
            this._ComboBoxExistingRelations.SelectedIndexChanged += new System.EventHandler(this.EventHandler_ComboBoxExistingRelations_SelectedIndexChanged);
            // 
            // SM_CreateRelationLinePopUp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 15F);
            this.ClientSize = new System.Drawing.Size(316, 252);
            this.MinimumSize = new System.Drawing.Size(300, 226);
            this.Name = "SM_CreateRelationLinePopUp";
            this.sm_showInfoPanel = true;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.RadioButton _RadioButtonExisting;
        private System.Windows.Forms.RadioButton _RadioButtonNew;
        private System.Windows.Forms.ComboBox _ComboBoxExistingRelations;
    }
}
