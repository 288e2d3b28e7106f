namespace SocialMap.SocialMapPerspective2.Controls.Popups
{
	partial class SM_PopupRelationType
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
			this._CheckBoxEcomap = new CALDARIX.Controls.DotNetBar.CheckBoxCALDARIX(this.components);
			this._CheckBoxGenogram = new CALDARIX.Controls.DotNetBar.CheckBoxCALDARIX(this.components);
			this.SuspendLayout();
			// 
			// _InformationPanel
			// 
			this._InformationPanel.Size = new System.Drawing.Size(327, 48);
			this._InformationPanel.translationNameSpace = "popuprelationtype";
			// 
			// _LabelLoadingTime
			// 
			this._LabelLoadingTime.Location = new System.Drawing.Point(8, 108);
			// 
			// _buttonOk
			// 
			this._buttonOk.Location = new System.Drawing.Point(161, 108);
			this._buttonOk.translationNameSpace = "popuprelationtype";
			// 
			// _buttonCancel
			// 
			this._buttonCancel.Location = new System.Drawing.Point(244, 108);
			this._buttonCancel.toolTip = this._sm_toolTip;
			this._buttonCancel.translationNameSpace = "popuprelationtype";
			// 
			// _CheckBoxEcomap
			// 
			// 
			// 
			// 
			this._CheckBoxEcomap.BackgroundStyle.Class = "TextBoxBorder";
			this._CheckBoxEcomap.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this._CheckBoxEcomap.FocusCuesEnabled = false;
			this._CheckBoxEcomap.Location = new System.Drawing.Point(15, 77);
			this._CheckBoxEcomap.Name = "_CheckBoxEcomap";
			this._CheckBoxEcomap.Size = new System.Drawing.Size(299, 20);
			this._CheckBoxEcomap.TabIndex = 0;
			this._CheckBoxEcomap.Text = "ecomap";
			this._CheckBoxEcomap.translationKey = "ecomap";
			this._CheckBoxEcomap.translationNameSpace = "popuprelationtype.checkbox";
			this._CheckBoxEcomap.CheckedChanged += new System.EventHandler(this.EventHandler_CheckBox_CheckedChanged);
			// 
			// _CheckBoxGenogram
			// 
			// 
			// 
			// 
			this._CheckBoxGenogram.BackgroundStyle.Class = "TextBoxBorder";
			this._CheckBoxGenogram.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this._CheckBoxGenogram.FocusCuesEnabled = false;
			this._CheckBoxGenogram.Location = new System.Drawing.Point(15, 51);
			this._CheckBoxGenogram.Name = "_CheckBoxGenogram";
			this._CheckBoxGenogram.Size = new System.Drawing.Size(299, 20);
			this._CheckBoxGenogram.TabIndex = 1;
			this._CheckBoxGenogram.Text = "genogram";
			this._CheckBoxGenogram.translationKey = "genogram";
			this._CheckBoxGenogram.translationNameSpace = "popuprelationtype.checkbox";
			this._CheckBoxGenogram.CheckedChanged += new System.EventHandler(this.EventHandler_CheckBox_CheckedChanged);
			// 
			// SM_PopupRelationType
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(327, 136);
			this.Controls.Add(this._CheckBoxGenogram);
			this.Controls.Add(this._CheckBoxEcomap);
			this.Name = "SM_PopupRelationType";
			this.sm_showInfoPanel = true;
			this.translationKey = "text";
			this.translationNameSpace = "popuprelationtype";
			this.Load += new System.EventHandler(this.SM_PopupRelationType_Load);
			this.Controls.SetChildIndex(this._CheckBoxEcomap, 0);
			this.Controls.SetChildIndex(this._CheckBoxGenogram, 0);
			this.Controls.SetChildIndex(this._LabelLoadingTime, 0);
			this.Controls.SetChildIndex(this._buttonOk, 0);
			this.Controls.SetChildIndex(this._buttonCancel, 0);
			this.Controls.SetChildIndex(this._InformationPanel, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private CALDARIX.Controls.DotNetBar.CheckBoxCALDARIX _CheckBoxGenogram;
		private CALDARIX.Controls.DotNetBar.CheckBoxCALDARIX _CheckBoxEcomap;
	}
}
