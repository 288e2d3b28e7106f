using System;
using System.Drawing;
using System.Windows.Forms;
using CALDARIX.Controls.Forms;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts;

namespace SocialMap.SocialMapPerspective2.Controls.Propertywindow.Drafts
{
	/// <summary>
	/// Eintrag des Eigenschaftenfensters, der eine Liste von Unter-Controls zu einem Element zeigt
	/// (Trackbars, Indikatoren): oben die Beschriftung mit dem Knopf, der den Auswahldialog
	/// öffnet, darunter die Liste in _panelControls, die mit jedem Eintrag wächst.
	/// </summary>
	public abstract class SM_PropertyWindowListingBoxDraft : SM_PropertyWindowControlDraftb
	{
		#region Fields

		/// <summary>
		/// Der Abstand eines Listeneintrags zum Rand der Liste.
		/// </summary>
		protected static readonly Padding INSERTION_PADDING = new Padding(10, 2, 2, 2);

		/// <summary>
		/// Das Element (Objekt oder Beziehungslinie), dessen Liste gezeigt wird.
		/// </summary>
		protected SM_SocialMapElementDraft _element;

		/// <summary>
		/// Die Liste der Einträge.
		/// </summary>
		protected Panel _panelControls;

		/// <summary>
		/// Öffnet den Auswahldialog.
		/// </summary>
		protected RoundButtonCALDARIX _buttonShowWindow;

		#endregion

		#region Methods

		public override void sm_init()
		{
			base.sm_init();

			// die Einträge stehen untereinander
			this._panelControls = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, WrapContents = false };
			this._buttonShowWindow = new RoundButtonCALDARIX(RoundButtonStyles.Add);
			this._PanelLabels2.SuspendLayout();
			this._PanelControlBase3.SuspendLayout();
			this.SuspendLayout();
			// 
			// _buttonShowWindow
			// 
			this._buttonShowWindow.Dock = DockStyle.Right;
			this._buttonShowWindow.FlatStyle = FlatStyle.Flat;
			this._buttonShowWindow.Name = "_buttonShowWindow";
			this._buttonShowWindow.Size = new Size(20, 22);
			this._buttonShowWindow.TabIndex = 1;
			this._buttonShowWindow.Click += new EventHandler(this.EventHandler_buttonShowWindow_Click);
			// 
			// _panelControls
			// 
			this._panelControls.Dock = DockStyle.Fill;
			this._panelControls.Name = "_panelControls";
			this._panelControls.Margin = new Padding(0);
			// 
			// _PanelLabels2, _PanelControlBase3
			// 
			this._PanelLabels2.Controls.Add(this._buttonShowWindow);
			this._buttonShowWindow.BringToFront();
			this._PanelControlBase3.Controls.Add(this._panelControls);
			this.sm_orientation = Orientation.Vertical;
			this.sm_showBorder = false;
			this._PanelControlBase3.ResumeLayout(false);
			this._PanelLabels2.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private void EventHandler_buttonShowWindow_Click(object sender, EventArgs e)
		{
			if (this._element == null)
			{
				return;
			}
			this.sm_onButtonClick();
		}

		/// <summary>
		/// Öffnet den Auswahldialog der Liste.
		/// </summary>
		protected virtual void sm_onButtonClick()
		{
		}

		/// <summary>
		/// Baut die Liste der Unter-Controls aus den Daten des Elementes.
		/// </summary>
		protected virtual void sm_showListingContent()
		{
		}

		/// <summary>
		/// Schreibt in die Beschriftung, wie viele Einträge gewählt und verfügbar sind.
		/// </summary>
		protected virtual void sm_showListingInformation()
		{
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this._buttonShowWindow != null)
			{
				this._buttonShowWindow.Click -= new EventHandler(this.EventHandler_buttonShowWindow_Click);
			}
			base.Dispose(disposing);
		}

		#endregion
	}
}
