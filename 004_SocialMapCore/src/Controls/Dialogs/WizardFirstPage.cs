/*
 * A wizard page that shows a large "1" and two radio buttons. Checking either button picks the
 * next page index and moves the wizard on at once through the inherited Do_Next_Page. The Load
 * handler marks this page as the first one, numbered 0, before the user can choose.
 */
using System;
using CALDARIX.Controls.Forms;

namespace SocialMap.Core.Controls.Dialogs
{
	public class WizardFirstPage : SM_WizardPageDraft
	{
		private System.ComponentModel.IContainer components;
		private LabelCALDARIX label1;
		private System.Windows.Forms.RadioButton radioButton1;
		private System.Windows.Forms.RadioButton radioButton2;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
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
			this.label1 = new LabelCALDARIX();
			this.radioButton1 = new System.Windows.Forms.RadioButton();
			this.radioButton2 = new System.Windows.Forms.RadioButton();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 80F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.Location = new System.Drawing.Point(3, 3);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(111, 120);
			this.label1.TabIndex = 0;
			this.label1.Text = "1";
			// 
			// radioButton1
			// 
			this.radioButton1.AutoSize = true;
			this.radioButton1.Location = new System.Drawing.Point(299, 106);
			this.radioButton1.Name = "radioButton1";
			this.radioButton1.Size = new System.Drawing.Size(66, 17);
			this.radioButton1.TabIndex = 1;
			this.radioButton1.TabStop = true;
			this.radioButton1.Text = "Drucken";
			this.radioButton1.UseVisualStyleBackColor = true;
			this.radioButton1.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
			// 
			// radioButton2
			// 
			this.radioButton2.AutoSize = true;
			this.radioButton2.Location = new System.Drawing.Point(299, 147);
			this.radioButton2.Name = "radioButton2";
			this.radioButton2.Size = new System.Drawing.Size(92, 17);
			this.radioButton2.TabIndex = 2;
			this.radioButton2.TabStop = true;
			this.radioButton2.Text = "nicht Drucken";
			this.radioButton2.UseVisualStyleBackColor = true;
			this.radioButton2.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
			// 
			// WizardFirstPage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.Controls.Add(this.radioButton2);
			this.Controls.Add(this.radioButton1);
			this.Controls.Add(this.label1);
			this.Name = "WizardFirstPage";
			this.Load += new System.EventHandler(this.WizardFirstPage_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		public WizardFirstPage()
		{
			InitializeComponent();
		}

        /// <summary>
        /// Sets inherited wizard state when the page loads. The handlers below pass sm_inOwnThread
        /// on to Do_Next_Page, so the value set here is the one they use.
        /// </summary>
        public void WizardFirstPage_Load(object sender, EventArgs e)
        {
            this.sm_isFirstPage = true;           
            this.ThisPage = 0;
            this.sm_inOwnThread = true;
        }

        /// <summary>
        /// CheckedChanged fires both when a button is checked and when it is unchecked, so the
        /// Checked test keeps a navigation from happening twice. "Drucken" goes to page 2.
        /// </summary>
        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
            if (this.radioButton1.Checked)
            {
                this.sm_nextPage = 2;
                this.Do_Next_Page(true, this.sm_inOwnThread);
            }
        }

        /// <summary>
        /// "nicht Drucken" goes to page 1, so the two choices lead to different pages.
        /// </summary>
        private void radioButton2_CheckedChanged(object sender, EventArgs e)
        {
            if (this.radioButton2.Checked)
            {
                this.sm_nextPage = 1;
                this.Do_Next_Page(true, this.sm_inOwnThread);
            }
        }
        
	}
}
