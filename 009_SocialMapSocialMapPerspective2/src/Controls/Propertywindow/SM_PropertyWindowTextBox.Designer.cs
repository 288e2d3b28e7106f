using System;

using System.Windows.Forms;

using CALDARIX.Controls.Forms;

namespace SocialMap.SocialMapPerspective2.Controls.Propertywindow
{
    public partial class SM_PropertyWindowTextBox
    {
		#region Fields

		private System.ComponentModel.IContainer components;
		protected TextBoxCALDARIX _textBox;

		private bool _countChars;
		private bool _isTextChanged;
		private bool _currentChange;

		#endregion

		#region Methods

		private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			this._textBox = new CALDARIX.Controls.Forms.TextBoxCALDARIX(components);
			this._PanelControlBase3.SuspendLayout();
			this._PanelLabels2.SuspendLayout();
			this.SuspendLayout();

			//
			//_PanelControl3
			//
			this._PanelControlBase3.Controls.Add(this._textBox);
			this._PanelControlBase3.Size = new System.Drawing.Size(298, 20);
			//
			//SM_LabelDescription
			//
			this.SM_LabelDescription.Size = new System.Drawing.Size(198, 20);
			//
			//_PanelLabels
			//
			this._PanelLabels2.Size = new System.Drawing.Size(198, 20);
			//       
			//_textBox
			//
			this._textBox.Border.Class = "TextBoxBorder";
			this._textBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this._textBox.Location = new System.Drawing.Point(0, 0);
			this._textBox.Name = "_textBox";
			this._textBox.Size = new System.Drawing.Size(298, 20);
			this._textBox.TabIndex = 1;
			this._textBox.KeyDown += new System.Windows.Forms.KeyEventHandler(EventHandler_textBox_KeyDown);
			this._textBox.TextChanged += new EventHandler(EventHandler_textBox_TextChanged);
			//
			//SM_PropertyWindowTextbox
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.Name = "SM_PropertyWindowTextBox";
			this.Size = new System.Drawing.Size(496, 22);
			this.sm_showable = false;
			this._PanelControlBase3.ResumeLayout(false);
			this._PanelLabels2.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
	}//endclass
}//endnamespace
