namespace SocialMap.SocialMapPerspective2.Controls.Optioncontrols {
	partial class SM_RelationOption {
		/// <summary>
		/// Designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Disposes resources used by the control.
		/// </summary>
		/// <param name="disposing">Pass true to dispose of both managed and unmanaged resources.</param>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Initializes the component.
		/// </summary>
		/// <remarks>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </remarks>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.groupBox1 = new CALDARIX.Controls.Forms.GroupBoxCALDARIX(this.components);
			this._checkBoxRelateOnPaste = new CALDARIX.Controls.DotNetBar.CheckBoxCALDARIX(this.components);
			this.labelCALDARIX1 = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
			this._CheckBoxShowEmotionalRelationsOnGenogram = new CALDARIX.Controls.DotNetBar.CheckBoxCALDARIX(this.components);
			this.sM_Label1 = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
			this.label1 = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
			this._comboBoxRelationTypesSize = new CALDARIX.Controls.DotNetBar.ComboBoxCALDARIX2(this.components);
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this._checkBoxRelateOnPaste);
			this.groupBox1.Controls.Add(this.labelCALDARIX1);
			this.groupBox1.Controls.Add(this._CheckBoxShowEmotionalRelationsOnGenogram);
			this.groupBox1.Controls.Add(this.sM_Label1);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this._comboBoxRelationTypesSize);
			this.groupBox1.Location = new System.Drawing.Point(3, 3);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(398, 93);
			this.groupBox1.TabIndex = 4;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "groupbox1";
			this.groupBox1.translationKey = "groupbox1";
			this.groupBox1.translationNameSpace = "socialmap.options.relation";
			// 
			// _checkBoxRelateOnPaste
			// 
			// 
			// 
			// 
			this._checkBoxRelateOnPaste.BackgroundStyle.Class = "TextBoxBorder";
			this._checkBoxRelateOnPaste.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this._checkBoxRelateOnPaste.CheckBoxPosition = DevComponents.DotNetBar.eCheckBoxPosition.Right;
			this._checkBoxRelateOnPaste.Location = new System.Drawing.Point(270, 66);
			this._checkBoxRelateOnPaste.Name = "_checkBoxRelateOnPaste";
			this._checkBoxRelateOnPaste.Size = new System.Drawing.Size(20, 15);
			this._checkBoxRelateOnPaste.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
			this._checkBoxRelateOnPaste.TabIndex = 10;
			this._checkBoxRelateOnPaste.TextVisible = false;
			this._checkBoxRelateOnPaste.CheckedChanged += new System.EventHandler(this.EventHandler_CheckedChanged);
			// 
			// labelCALDARIX1
			// 
			this.labelCALDARIX1.AutoEllipsis = true;
			this.labelCALDARIX1.describableControl = this._checkBoxRelateOnPaste;
			this.labelCALDARIX1.Location = new System.Drawing.Point(6, 66);
			this.labelCALDARIX1.Name = "labelCALDARIX1";
			this.labelCALDARIX1.Size = new System.Drawing.Size(258, 20);
			this.labelCALDARIX1.TabIndex = 9;
			this.labelCALDARIX1.Text = "relateonpaste";
			this.labelCALDARIX1.toolTip = this._sm_tooltip;
			this.labelCALDARIX1.translationKey = "relateonpaste";
			this.labelCALDARIX1.translationNameSpace = "socialmap.options.relation";
			// 
			// _CheckBoxShowEmotionalRelationsOnGenogram
			// 
			// 
			// 
			// 
			this._CheckBoxShowEmotionalRelationsOnGenogram.BackgroundStyle.Class = "TextBoxBorder";
			this._CheckBoxShowEmotionalRelationsOnGenogram.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this._CheckBoxShowEmotionalRelationsOnGenogram.CheckBoxPosition = DevComponents.DotNetBar.eCheckBoxPosition.Right;
			this._CheckBoxShowEmotionalRelationsOnGenogram.Location = new System.Drawing.Point(270, 46);
			this._CheckBoxShowEmotionalRelationsOnGenogram.Name = "_CheckBoxShowEmotionalRelationsOnGenogram";
			this._CheckBoxShowEmotionalRelationsOnGenogram.Size = new System.Drawing.Size(20, 15);
			this._CheckBoxShowEmotionalRelationsOnGenogram.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
			this._CheckBoxShowEmotionalRelationsOnGenogram.TabIndex = 8;
			this._CheckBoxShowEmotionalRelationsOnGenogram.TextVisible = false;
			this._CheckBoxShowEmotionalRelationsOnGenogram.CheckedChanged += new System.EventHandler(this.EventHandler_CheckedChanged);
			// 
			// sM_Label1
			// 
			this.sM_Label1.AutoEllipsis = true;
			this.sM_Label1.describableControl = this._CheckBoxShowEmotionalRelationsOnGenogram;
			this.sM_Label1.Location = new System.Drawing.Point(6, 46);
			this.sM_Label1.Name = "sM_Label1";
			this.sM_Label1.Size = new System.Drawing.Size(258, 20);
			this.sM_Label1.TabIndex = 3;
			this.sM_Label1.Text = "showemotionalrelationongenogram";
			this.sM_Label1.toolTip = this._sm_tooltip;
			this.sM_Label1.translationKey = "showemotionalrelationongenogram";
			this.sM_Label1.translationNameSpace = "socialmap.options.relation";
			// 
			// label1
			// 
			this.label1.AutoEllipsis = true;
			this.label1.describableControl = this._comboBoxRelationTypesSize;
			this.label1.Location = new System.Drawing.Point(6, 22);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(258, 20);
			this.label1.TabIndex = 1;
			this.label1.Text = "statesize";
			this.label1.toolTip = this._sm_tooltip;
			this.label1.translationKey = "statesize";
			this.label1.translationNameSpace = "socialmap.options.relation";
			// 
			// _comboBoxRelationTypesSize
			// 
			this._comboBoxRelationTypesSize.FormattingEnabled = true;
			this._comboBoxRelationTypesSize.Items.AddRange(new object[] {
			"25",
			"30",
			"35"});
			this._comboBoxRelationTypesSize.Location = new System.Drawing.Point(270, 19);
			this._comboBoxRelationTypesSize.Name = "_comboBoxRelationTypesSize";
			this._comboBoxRelationTypesSize.Size = new System.Drawing.Size(61, 21);
			this._comboBoxRelationTypesSize.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
			this._comboBoxRelationTypesSize.TabIndex = 2;
			this._comboBoxRelationTypesSize.SelectedIndexChanged += new System.EventHandler(this.EventHandler_comboBox1_SelectedIndexChanged);
			// 
			// SM_RelationOption
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupBox1);
			this.Name = "SM_RelationOption";
			this.Load += new System.EventHandler(this.EventHandler_Load);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		private CALDARIX.Controls.Forms.GroupBoxCALDARIX groupBox1;
		private CALDARIX.Controls.DotNetBar.ComboBoxCALDARIX2 _comboBoxRelationTypesSize;
		private CALDARIX.Controls.Forms.LabelCALDARIX label1;
		private CALDARIX.Controls.Forms.LabelCALDARIX sM_Label1;
		private CALDARIX.Controls.DotNetBar.CheckBoxCALDARIX _CheckBoxShowEmotionalRelationsOnGenogram;
		private CALDARIX.Controls.DotNetBar.CheckBoxCALDARIX _checkBoxRelateOnPaste;
        private CALDARIX.Controls.Forms.LabelCALDARIX labelCALDARIX1;
	}
}
