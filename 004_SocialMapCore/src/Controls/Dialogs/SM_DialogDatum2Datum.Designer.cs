using System;
using System.Windows.Forms;
using CALDARIX.Controls.Forms;
using SocialMap.Core.Controls.Dialogs.Drafts;

namespace SocialMap.Core.Controls.Dialogs
{
	public class SM_DialogDatum2Datum : SM_DialogDraft
	{
		private MonthCalendar SM_MonthCalendarStart;

		private LabelCALDARIX label1;

		private MonthCalendar SM_MonthCalendarEnde;

		private TextBox SM_TextBoxStart;

		private TextBox SM_TextBoxEnde;
		
		private void InitializeComponent()
		{
			this.SM_MonthCalendarStart = new System.Windows.Forms.MonthCalendar();
			this.label1 = new CALDARIX.Controls.Forms.LabelCALDARIX();
			this.SM_MonthCalendarEnde = new System.Windows.Forms.MonthCalendar();
			this.SM_TextBoxStart = new System.Windows.Forms.TextBox();
			this.SM_TextBoxEnde = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			this._buttonOk.Location = new System.Drawing.Point(243, 222);
			this._buttonOk.Click += new System.EventHandler(this.SM_But_OK_Click);
			this._buttonCancel.Location = new System.Drawing.Point(324, 222);
			this.SM_MonthCalendarStart.FirstDayOfWeek = System.Windows.Forms.Day.Monday;
			this.SM_MonthCalendarStart.Location = new System.Drawing.Point(10, 10);
			this.SM_MonthCalendarStart.MaxSelectionCount = 1;
			this.SM_MonthCalendarStart.MinDate = new System.DateTime(2006, 1, 1, 0, 0, 0, 0);
			this.SM_MonthCalendarStart.Name = "SM_MonthCalendarStart";
			this.SM_MonthCalendarStart.ShowWeekNumbers = true;
			this.SM_MonthCalendarStart.TabIndex = 2;
			this.SM_MonthCalendarStart.DateSelected += new System.Windows.Forms.DateRangeEventHandler(this.EventHandler_MonthCalendarStart_DateSelected);
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(196, 184);
			this.label1.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(20, 13);
			this.label1.TabIndex = 4;
			this.label1.Text = "bis";
			this.SM_MonthCalendarEnde.FirstDayOfWeek = System.Windows.Forms.Day.Monday;
			this.SM_MonthCalendarEnde.Location = new System.Drawing.Point(236, 10);
			this.SM_MonthCalendarEnde.MaxSelectionCount = 1;
			this.SM_MonthCalendarEnde.MinDate = new System.DateTime(2006, 1, 1, 0, 0, 0, 0);
			this.SM_MonthCalendarEnde.Name = "SM_MonthCalendarEnde";
			this.SM_MonthCalendarEnde.ShowWeekNumbers = true;
			this.SM_MonthCalendarEnde.TabIndex = 5;
			this.SM_MonthCalendarEnde.DateSelected += new System.Windows.Forms.DateRangeEventHandler(this.EventHandler_MonthCalendarEnde_DateSelected);
			this.SM_TextBoxStart.Location = new System.Drawing.Point(12, 177);
			this.SM_TextBoxStart.Name = "SM_TextBoxStart";
			this.SM_TextBoxStart.Size = new System.Drawing.Size(163, 20);
			this.SM_TextBoxStart.TabIndex = 6;
			this.SM_TextBoxStart.Leave += new System.EventHandler(this.EventHandler_TextBoxStart_Leave);
			this.SM_TextBoxEnde.Location = new System.Drawing.Point(236, 177);
			this.SM_TextBoxEnde.Name = "SM_TextBoxEnde";
			this.SM_TextBoxEnde.Size = new System.Drawing.Size(163, 20);
			this.SM_TextBoxEnde.TabIndex = 7;
			this.SM_TextBoxEnde.Leave += new System.EventHandler(this.EventHandler_TextBoxEnde_Leave);
			base.ClientSize = new System.Drawing.Size(412, 257);
			base.Controls.Add(this.SM_MonthCalendarStart);
			base.Controls.Add(this.label1);
			base.Controls.Add(this.SM_TextBoxStart);
			base.Controls.Add(this.SM_MonthCalendarEnde);
			base.Controls.Add(this.SM_TextBoxEnde);
			base.MinimumSize = new System.Drawing.Size(420, 240);
			base.Name = "SM_DialogDatum2Datum";
			this.Text = "SM_DialogDatum2Datum";
			base.Load += new System.EventHandler(this.EventHandler_DialogDatum2Datum_Load);
			base.Controls.SetChildIndex(this.SM_TextBoxEnde, 0);
			base.Controls.SetChildIndex(this.SM_MonthCalendarEnde, 0);
			base.Controls.SetChildIndex(this.SM_TextBoxStart, 0);
			base.Controls.SetChildIndex(this._buttonOk, 0);
			base.Controls.SetChildIndex(this._buttonCancel, 0);
			base.Controls.SetChildIndex(this.label1, 0);
			base.Controls.SetChildIndex(this.SM_MonthCalendarStart, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		public SM_DialogDatum2Datum()
		{
			this.InitializeComponent();
		}
		
		public DateTime SM_StartDateTime
		{
			get 
			{
				return this.SM_MonthCalendarStart.SelectionStart;
			}
		}

		public DateTime SM_EndDateTime
		{
			get
			{
				return this.SM_MonthCalendarEnde.SelectionStart;
			}
		}

		private void EventHandler_MonthCalendarStart_DateSelected(object sender, DateRangeEventArgs e)
		{
			this.SM_TextBoxStart.Text = e.Start.ToShortDateString();
			this.SM_OkButtonEnabled();
		}

		private void EventHandler_MonthCalendarEnde_DateSelected(object sender, DateRangeEventArgs e)
		{
			this.SM_TextBoxEnde.Text = e.Start.ToShortDateString();
			this.SM_OkButtonEnabled();
		}

		private void SM_OkButtonEnabled()
		{
			if (this.SM_MonthCalendarEnde.ForeColor != System.Drawing.Color.Red)
			{
				if (this.SM_MonthCalendarStart.ForeColor != System.Drawing.Color.Red)
				{
					if (this.SM_MonthCalendarEnde.SelectionStart != this.SM_MonthCalendarStart.SelectionStart && this.SM_MonthCalendarStart.SelectionStart < this.SM_MonthCalendarEnde.SelectionStart)
					{
						this._buttonOk.Enabled = true;
						return;
					}
				}
			}
			this._buttonOk.Enabled = false;
		}

		private void EventHandler_TextBoxStart_Leave(object sender, System.EventArgs e)
		{
			DateTime tryDateTime;
			if (DateTime.TryParse(this.SM_TextBoxStart.Text, out tryDateTime) && tryDateTime >= this.SM_MonthCalendarStart.MinDate && tryDateTime <= this.SM_MonthCalendarStart.MaxDate)
			{
				this.SM_MonthCalendarStart.SelectionStart = tryDateTime;
				this.SM_MonthCalendarStart.ForeColor = this.ForeColor;
				this.SM_OkButtonEnabled();
				return;
			}
			this.SM_MonthCalendarStart.ForeColor = System.Drawing.Color.Red;
			this.SM_OkButtonEnabled();
		}

		private void EventHandler_TextBoxEnde_Leave(object sender, System.EventArgs e)
		{
			DateTime tryDateTime;
			if (DateTime.TryParse(this.SM_TextBoxEnde.Text, out tryDateTime) && tryDateTime >= this.SM_MonthCalendarEnde.MinDate && tryDateTime <= this.SM_MonthCalendarEnde.MaxDate)
			{
				this.SM_MonthCalendarEnde.SelectionStart = tryDateTime;
				this.SM_MonthCalendarEnde.ForeColor = this.ForeColor;
				this.SM_OkButtonEnabled();
				return;
			}
			this.SM_MonthCalendarEnde.ForeColor = System.Drawing.Color.Red;
			this.SM_OkButtonEnabled();
		}

		private void EventHandler_DialogDatum2Datum_Load(object sender, System.EventArgs e)
		{
			this.SM_TextBoxEnde.Text = this.SM_MonthCalendarEnde.SelectionStart.Date.ToShortDateString();
			this.SM_TextBoxStart.Text = this.SM_MonthCalendarStart.SelectionStart.Date.ToShortDateString();
		}

		private void SM_But_OK_Click(object sender, System.EventArgs e)
		{
			this._buttonOk.DialogResult = DialogResult.OK;
			base.AcceptButton = this._buttonOk;
			base.Update();
			base.Close();
		}
	}
}
