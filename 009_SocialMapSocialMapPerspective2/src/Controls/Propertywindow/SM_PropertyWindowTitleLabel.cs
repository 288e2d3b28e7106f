using System.Drawing;
using System.Windows.Forms;
using SocialMap.SocialMapPerspective2.Controls.Propertywindow.Drafts;

namespace SocialMap.SocialMapPerspective2.Controls.Propertywindow
{
	/// <summary>
	/// Die Überschrift des Eigenschaftenfensters: der Name des gezeigten Elementes, fett, über die
	/// ganze Breite.
	/// </summary>
	public class SM_PropertyWindowTitleLabel : SM_PropertyWindowControlDraftb
	{
		#region Constructor

		public SM_PropertyWindowTitleLabel()
		{
			this._IsSelectable = false;
		}

		public override void sm_init()
		{
			base.sm_init();

			this._PanelLabels2.SuspendLayout();
			this.SuspendLayout();
			// 
			// SM_LabelDescription
			// 
			this.SM_LabelDescription.useTranslation = false;
			this.SM_LabelDescription.Font = new Font(this.Font, FontStyle.Bold);
			// 
			// _PanelLabels2
			// 
			this._PanelLabels2.Dock = DockStyle.Fill;
			this._PanelControlBase3.Visible = false;
			// 
			// SM_PropertyWindowTitleLabel
			// 
			this.Name = "SM_PropertyWindowTitleLabel";
			this.Size = new Size(200, 22);
			this.Margin = new Padding(0, 0, 0, 2);
			this._PanelLabels2.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		#region Methods

		/// <summary>
		/// Die Überschrift hat keinen Wert, den sie laden müsste.
		/// </summary>
		public override void sm_loadComponents()
		{
		}

		public override string ToString()
		{
			return this.sm_text;
		}

		#endregion
	}
}
