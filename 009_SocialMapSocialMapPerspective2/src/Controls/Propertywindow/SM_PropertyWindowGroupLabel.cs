/*
 * Builds the header row for a group in the property window on top of the draft base control.
 * sm_init must run after construction: it calls base.sm_init, then creates the anamnesis button,
 * docks it right in _PanelLabels2, makes the description label bold and hides _PanelControlBase3.
 * The button's visibility comes from _sm_showAnamnesisButton, which may be set before or after
 * sm_init. Button clicks are passed on as SM_AnamneseWindowOpenEventHandler, and assigning group
 * data sets the control's Name and text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CALDARIX.Controls.Forms;
using SocialMap.SocialMapPerspective2.Controls.Propertywindow.Drafts;
using SocialMap.SocialMapPerspective2.Models;

namespace SocialMap.SocialMapPerspective2.Controls.Propertywindow
{
	/// <summary>
	/// Die Kopfzeile einer Gruppe von Einträgen im Eigenschaftenfenster, wahlweise mit dem Knopf,
	/// der die Anamnese des Elementes öffnet.
	/// </summary>
	public class SM_PropertyWindowGroupLabel : SM_PropertyWindowControlDraftb
	{
		#region Fields

		/// <summary>
		/// Stays null until sm_init runs, so the property setter and Dispose check for null.
		/// </summary>
		private RoundButtonCALDARIX _buttonAnamnesis;
		private bool _sm_showAnamnesisButton;

		#endregion

		#region Events

		/// <summary>
		/// Der Knopf der Anamnese wurde gedrückt.
		/// </summary>
		public event SM_OpenAnamneseWindow SM_AnamneseWindowOpenEventHandler;

		#endregion

		#region Constructor

		public SM_PropertyWindowGroupLabel()
		{
			this._IsSelectable = false;
		}

		public override void sm_init()
		{
			base.sm_init();

			this._buttonAnamnesis = new RoundButtonCALDARIX(RoundButtonStyles.Zoom);
			// Layout is suspended so all the changes below are applied in one pass by the
			// ResumeLayout calls at the end.
			this._PanelLabels2.SuspendLayout();
			this.SuspendLayout();
			// 
			// _buttonAnamnesis
			// 
			this._buttonAnamnesis.Dock = DockStyle.Right;
			this._buttonAnamnesis.FlatStyle = FlatStyle.Flat;
			this._buttonAnamnesis.FlatAppearance.BorderSize = 0;
			this._buttonAnamnesis.Name = "_buttonAnamnesis";
			this._buttonAnamnesis.Size = new Size(20, 20);
			this._buttonAnamnesis.translationNameSpace = "socialmap.propertywindow";
			this._buttonAnamnesis.translationKey = "anamnesis";
			// Applies a flag that may have been set before sm_init created the button.
			this._buttonAnamnesis.Visible = this._sm_showAnamnesisButton;
			this._buttonAnamnesis.Click += new EventHandler(this.EventHandler_buttonAnamnesis_Click);
			// 
			// SM_LabelDescription
			// 
			this.SM_LabelDescription.useTranslation = false;
			// The bold font is derived from the control's own font, so it keeps that family and
			// size.
			this.SM_LabelDescription.Font = new Font(this.Font, FontStyle.Bold);
			this.SM_LabelDescription.ForeColor = SystemColors.ControlDarkDark;
			// 
			// _PanelLabels2
			// 
			this._PanelLabels2.Controls.Add(this._buttonAnamnesis);
			this._buttonAnamnesis.BringToFront();
			this._PanelLabels2.Dock = DockStyle.Fill;
			// The value area is hidden, so the header shows only its label and the button.
			this._PanelControlBase3.Visible = false;
			// 
			// SM_PropertyWindowGroupLabel
			// 
			this.Name = "SM_PropertyWindowGroupLabel";
			this.Size = new Size(200, 22);
			this.Margin = new Padding(0, 6, 0, 2);
			this._PanelLabels2.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		#region Properties

		/// <summary>
		/// Zeigt den Knopf, der die Anamnese öffnet.
		/// </summary>
		public bool sm_showAnamnesisButton
		{
			get { return this._sm_showAnamnesisButton; }
			set
			{
				this._sm_showAnamnesisButton = value;
				if (this._buttonAnamnesis != null)
				{
					this._buttonAnamnesis.Visible = value;
				}
			}
		}

		/// <summary>
		/// Die Gruppe; ihr Text wird die Beschriftung.
		/// </summary>
		public override SM_PropertyWindowGroupData sm_propertyWindowGroupData
		{
			get { return base.sm_propertyWindowGroupData; }
			set
			{
				base.sm_propertyWindowGroupData = value;
				// Assigning null keeps the previous name and text.
				if (value != null)
				{
					// The group guid replaces the fixed name set in sm_init.
					this.Name = value.sm_guid;
					this.sm_text = value.sm_text;
				}
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Die Kopfzeile hat keinen Wert, den sie laden müsste.
		/// </summary>
		public override void sm_loadComponents()
		{
		}

		private void EventHandler_buttonAnamnesis_Click(object sender, EventArgs e)
		{
			// When nothing is subscribed, the click does nothing.
			if (this.SM_AnamneseWindowOpenEventHandler != null)
			{
				this.SM_AnamneseWindowOpenEventHandler(this, e);
			}
		}

		public override string ToString()
		{
			return this.sm_text;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this._buttonAnamnesis != null)
			{
				// Detaches the handler so the button no longer holds a reference back to this
				// control.
				this._buttonAnamnesis.Click -= new EventHandler(this.EventHandler_buttonAnamnesis_Click);
			}
			base.Dispose(disposing);
		}

		#endregion
	}
}
