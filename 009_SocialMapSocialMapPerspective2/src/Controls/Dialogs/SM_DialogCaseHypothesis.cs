/*
 * Shows a rich-text editor below an info panel, with save and cancel buttons. Callers read and
 * write its content as RTF through one property. On load, the editor takes focus and is disabled
 * in the storyboard view.
 */
using System;

using SocialMap.Core.Controls.Dialogs.Drafts;
using SocialMap.Core.Models;

using CALDARIX.Controls.Forms;

namespace SocialMap.SocialMapPerspective2.Controls.Dialogs {
	public class SM_DialogCaseHypothesis : SM_DialogDraft {
    private RichTextBoxCALDARIX _RichTextBox_Hypothesis;
    /// <summary>
    /// Benötigt für die Erzeugung von Komponenten
    /// </summary>
    private System.ComponentModel.IContainer components;
    private InformationPanelCALDARIX informationPanelCALDARIX1;

    #region Vom Komponenten-Designer generierter Code
    /// <summary>
    /// Erforderliche Methode für die Designerunterstützung.
    /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
    /// </summary>
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      this._RichTextBox_Hypothesis = new CALDARIX.Controls.Forms.RichTextBoxCALDARIX();
      this.informationPanelCALDARIX1 = new CALDARIX.Controls.Forms.InformationPanelCALDARIX(this.components);
      this.SuspendLayout();
      // 
      // _LabelLoadingTime
      // 
      this._LabelLoadingTime.Location = new System.Drawing.Point(12, 360);
      // 
      // _buttonOk
      // 
      this._buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
      this._buttonOk.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this._buttonOk.Location = new System.Drawing.Point(496, 360);
      this._buttonOk.Text = "save";
      this._buttonOk.translationNameSpace = "dialoghypothesis";
      // 
      // _buttonCancel
      // 
      this._buttonCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this._buttonCancel.Location = new System.Drawing.Point(579, 360);
      this._buttonCancel.Text = "abbort";
      this._buttonCancel.translationNameSpace = "dialoghypothesis";
      // 
      // _RichTextBox_Hypothesis
      // 
      this._RichTextBox_Hypothesis.AcceptsTab = true;
      this._RichTextBox_Hypothesis.AccessibleRole = System.Windows.Forms.AccessibleRole.Text;
      this._RichTextBox_Hypothesis.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
      this._RichTextBox_Hypothesis.AutoWordSelection = true;
      this._RichTextBox_Hypothesis.enableSaveOpenButtons = false;
      this._RichTextBox_Hypothesis.enableUrlsButtons = false;
      this._RichTextBox_Hypothesis.Location = new System.Drawing.Point(12, 55);
      this._RichTextBox_Hypothesis.Name = "_RichTextBox_Hypothesis";
      this._RichTextBox_Hypothesis.ReadOnly = false;
      this._RichTextBox_Hypothesis.Rtf = @"{\rtf1\ansi\ansicpg1252\deff0\deflang1031{\fonttbl{\f0\fnil\fcharset0 Microsoft Sans Serif;}}
\viewkind4\uc1\pard\f0\fs17\par
}
";
      this._RichTextBox_Hypothesis.showSaveOpenButtons = false;
      this._RichTextBox_Hypothesis.showUrlsButtons = false;
      this._RichTextBox_Hypothesis.Size = new System.Drawing.Size(638, 292);
      this._RichTextBox_Hypothesis.TabIndex = 0;
      this._RichTextBox_Hypothesis.useDefaultCountextMenu = true;
      // 
      // informationPanelCALDARIX1
      // 
      this.informationPanelCALDARIX1.BackColor = System.Drawing.Color.Transparent;
      this.informationPanelCALDARIX1.Dock = System.Windows.Forms.DockStyle.Top;
      this.informationPanelCALDARIX1.informationType = CALDARIX.Controls.Forms.InformationPanelTypes.Info;
      this.informationPanelCALDARIX1.Location = new System.Drawing.Point(0, 0);
      this.informationPanelCALDARIX1.Margin = new System.Windows.Forms.Padding(0);
      this.informationPanelCALDARIX1.Name = "informationPanelCALDARIX1";
      this.informationPanelCALDARIX1.Size = new System.Drawing.Size(662, 46);
      this.informationPanelCALDARIX1.TabIndex = 10;
      this.informationPanelCALDARIX1.toolTip = this._sm_toolTip;
      this.informationPanelCALDARIX1.translationKey = "info";
      this.informationPanelCALDARIX1.translationNameSpace = "dialoghypothesis";
      // 
      // SM_DialogCaseHypothesis
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(662, 391);
      this.Controls.Add(this.informationPanelCALDARIX1);
      this.Controls.Add(this._RichTextBox_Hypothesis);
      this.Name = "SM_DialogCaseHypothesis";
      this.translationKey = "text";
      this.translationNameSpace = "dialoghypothesis";
      this.Load += new System.EventHandler(this.SM_DialogHypothesePanel_Load);
      this.Controls.SetChildIndex(this._LabelLoadingTime, 0);
      this.Controls.SetChildIndex(this._buttonCancel, 0);
      this.Controls.SetChildIndex(this._buttonOk, 0);
      this.Controls.SetChildIndex(this._RichTextBox_Hypothesis, 0);
      this.Controls.SetChildIndex(this.informationPanelCALDARIX1, 0);
      this.ResumeLayout(false);
      this.PerformLayout();

		}
		#endregion


		public SM_DialogCaseHypothesis() {
			base.sm_addLanguageFile("SocialMap.Core.Controls.Dialogs.SM_DialogCaseHypothesis.lang.xml");
			this.InitializeComponent();
		}

		/// <summary>
		/// Get and set pass RTF markup, not plain text, so a value assigned here must be valid RTF.
		/// </summary>
		public string sm_richtextboxText {
			get { return _RichTextBox_Hypothesis.Rtf; }
			set { _RichTextBox_Hypothesis.Rtf = value; }
		}

		#region Load / Form handling
		private void SM_DialogHypothesePanel_Load(object sender, EventArgs e) {
			this._RichTextBox_Hypothesis.Select();
			// Editing is blocked only while the shared view state is StoryBoard.
			this._RichTextBox_Hypothesis.Enabled = (sm_data.sm_currentViewState != SM_ViewStates.StoryBoard);

			base.sm_showLoadingTime();
		}
		#endregion
	}
}
