using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CALDARIX.Controls.DotNetBar;
using CALDARIX.Controls.Forms;
using CALDARIX.Functions;
using CALDARIX.Helpers;
using SocialMap.Core.Controls.Window;
using SocialMap.Core.Interfaces;
using SocialMap.SocialMapPerspective2.Data;
using SocialMap.SocialMapPerspective2.Interfaces;

namespace SocialMap.SocialMapPerspective2.Controls.Propertywindow.Drafts
{
	/// <summary>
	/// Grundform eines Eintrags im Eigenschaftenfenster: links (oder oben) die Beschriftung in
	/// _PanelLabels2, rechts (oder unten) der Inhalt in _PanelControlBase3. Die Felder entstehen
	/// in sm_init(); die Unterklassen legen ihre Controls danach in _PanelControlBase3.
	/// </summary>
	public abstract class SM_PropertyWindowControlDrafta : UserControl, IxSocialMapPerspective, IxSocialMapPerspectiveData, IxElementType
	{
		#region Fields

		/// <summary>
		/// Die Spalte (oder Zeile) der Beschriftung.
		/// </summary>
		protected Panel _PanelLabels2;

		/// <summary>
		/// Der Bereich des Inhalts.
		/// </summary>
		protected Panel _PanelControlBase3;

		/// <summary>
		/// Die Beschriftung des Eintrags.
		/// </summary>
		protected LabelCALDARIX SM_LabelDescription;

		/// <summary>
		/// Der Knopf neben der Beschriftung, der erscheint, wenn die Maus über dem Eintrag steht
		/// und eine Unterklasse ihn in sm_onInitMouseOverButton mit Einträgen gefüllt hat.
		/// </summary>
		private ButtonCALDARIX _mouseOverButton;

		protected ToolTip _sm_toolTip;
		protected Size _OldSize;
		protected SM_ElementTypes _sm_elementType = SM_ElementTypes.empty;

		private SM_Window _sm_window;
		private SM_SocialMapPerspective2 _sm_socialmapPerspective;
		private SM_SocialMapPerspectiveData _sm_perspectiveData;
		private string _sm_caseGuid;
		private string _sm_historyGuid;
		private bool _sm_readOnly;
		private bool _sm_showBorder = true;
		private bool _sm_showLabelPanel = true;
		private Orientation _sm_orientation = Orientation.Horizontal;
		private bool _sm_initialised;

		#endregion

		#region CTOR

		protected SM_PropertyWindowControlDrafta()
		{
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
			this.Margin = new Padding(0);
		}

		/// <summary>
		/// Legt Beschriftung und Inhaltsbereich an. Unterklassen rufen base.sm_init() zuerst und
		/// füllen danach _PanelControlBase3.
		/// </summary>
		public virtual void sm_init()
		{
			if (this._sm_initialised)
			{
				return;
			}
			this._sm_initialised = true;

			this._PanelLabels2 = new Panel();
			this._PanelControlBase3 = new Panel();
			this.SM_LabelDescription = new LabelCALDARIX();
			this._PanelLabels2.SuspendLayout();
			this.SuspendLayout();
			// 
			// SM_LabelDescription
			// 
			this.SM_LabelDescription.Dock = DockStyle.Fill;
			this.SM_LabelDescription.Name = "SM_LabelDescription";
			this.SM_LabelDescription.TextAlign = ContentAlignment.MiddleLeft;
			this.SM_LabelDescription.AutoEllipsis = true;
			// 
			// _PanelLabels2
			// 
			this._PanelLabels2.Controls.Add(this.SM_LabelDescription);
			this._PanelLabels2.Name = "_PanelLabels2";
			this._PanelLabels2.Margin = new Padding(0);
			this._PanelLabels2.Size = new Size(200, 20);
			// 
			// _PanelControlBase3
			// 
			this._PanelControlBase3.Dock = DockStyle.Fill;
			this._PanelControlBase3.Name = "_PanelControlBase3";
			this._PanelControlBase3.Margin = new Padding(0);
			// 
			// SM_PropertyWindowControlDrafta
			// 
			this.Controls.Add(this._PanelControlBase3);
			this.Controls.Add(this._PanelLabels2);
			this.sm_setOrientation();
			this._PanelLabels2.ResumeLayout(false);
			this.ResumeLayout(false);

			if (!this.sm_isDesigneMode)
			{
				this.sm_initMouseOverButton();
			}
		}

		/// <summary>
		/// Lädt den Inhalt des Eintrags; geschieht, wenn das Control zum ersten Mal gezeigt wird.
		/// </summary>
		public virtual void sm_loadComponents()
		{
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (!this.sm_isDesigneMode && this._sm_initialised)
			{
				this.sm_loadComponents();
			}
		}

		#endregion

		#region Properties

		[Category("SocialMap")]
		[DefaultValue(null)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual SM_Window sm_window
		{
			get { return this._sm_window; }
			set { this._sm_window = value; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual SM_SocialMapPerspective2 sm_socialmapPerspective
		{
			get { return this._sm_socialmapPerspective; }
			set { this._sm_socialmapPerspective = value; }
		}

		/// <summary>
		/// Die Daten der Perspektive: die zugewiesenen, sonst die der Perspektive.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual SM_SocialMapPerspectiveData sm_perspectiveData
		{
			get
			{
				if (this._sm_perspectiveData == null && this.sm_socialmapPerspective != null)
				{
					return this.sm_socialmapPerspective.sm_perspectiveData;
				}
				return this._sm_perspectiveData;
			}
			set { this._sm_perspectiveData = value; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual string sm_caseGuid
		{
			get { return this._sm_caseGuid; }
			set { this._sm_caseGuid = value; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual string sm_historyGuid
		{
			get { return this._sm_historyGuid; }
			set { this._sm_historyGuid = value; }
		}

		[Category("SocialMap")]
		[DefaultValue(SM_ElementTypes.empty)]
		public virtual SM_ElementTypes sm_elementType
		{
			get { return this._sm_elementType; }
			set { this._sm_elementType = value; }
		}

		[Category("SocialMap")]
		public SM_ViewStyles sm_viewStyle { get; set; }

		[Category("SocialMap")]
		[DefaultValue(false)]
		public virtual bool sm_readOnly
		{
			get { return this._sm_readOnly; }
			set { this._sm_readOnly = value; }
		}

		/// <summary>
		/// Darf der Eintrag in einer Übersicht gezeigt werden?
		/// </summary>
		[Category("SocialMap")]
		[DefaultValue(false)]
		public bool sm_showable { get; set; }

		/// <summary>
		/// Eine Linie unter dem Eintrag.
		/// </summary>
		[Category("SocialMap")]
		[DefaultValue(true)]
		public bool sm_showBorder
		{
			get { return this._sm_showBorder; }
			set
			{
				this._sm_showBorder = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Zeigt die Beschriftung.
		/// </summary>
		[Category("SocialMap")]
		[DefaultValue(true)]
		public bool sm_showLabelPanel
		{
			get { return this._sm_showLabelPanel; }
			set
			{
				this._sm_showLabelPanel = value;
				if (this._PanelLabels2 != null)
				{
					this._PanelLabels2.Visible = value;
				}
			}
		}

		/// <summary>
		/// Horizontal: Beschriftung links, Inhalt rechts; Vertical: Beschriftung oben.
		/// </summary>
		[Category("SocialMap")]
		[DefaultValue(Orientation.Horizontal)]
		public Orientation sm_orientation
		{
			get { return this._sm_orientation; }
			set
			{
				this._sm_orientation = value;
				this.sm_setOrientation();
			}
		}

		/// <summary>
		/// Der Text der Beschriftung.
		/// </summary>
		[Category("SocialMap")]
		[DefaultValue("")]
		public string sm_text
		{
			get { return this.SM_LabelDescription != null ? this.SM_LabelDescription.Text : string.Empty; }
			set
			{
				if (this.SM_LabelDescription != null)
				{
					this.SM_LabelDescription.Text = value;
				}
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual ToolTip SM_ToolTip
		{
			get { return this._sm_toolTip; }
			set { this._sm_toolTip = value; }
		}

		[Browsable(false)]
		public bool sm_isDesigneMode
		{
			get { return SystemFunctions.isDesignMode; }
		}

		[Browsable(false)]
		public Language sm_language
		{
			get { return Language.Instance(); }
		}

		#endregion

		#region Methods

		protected void sm_addLanguageFile(string file)
		{
			if (!this.sm_isDesigneMode && Language.Instance() != null)
			{
				Language.Instance().sm_loadFile(file);
			}
		}

		/// <summary>
		/// Vergrößert die Höhe auf den Inhalt: die Höhe der Beschriftung (vertikal dazu) und die des
		/// Inhaltsbereiches, und schiebt die folgenden Einträge nach.
		/// </summary>
		protected void sm_setSize()
		{
			if (this._PanelControlBase3 == null)
			{
				return;
			}
			int height = this._PanelControlBase3.Height;
			if (this.sm_orientation == Orientation.Vertical && this._PanelLabels2.Visible)
			{
				height += this._PanelLabels2.Height;
			}
			height = Math.Max(height, this._sm_showLabelPanel ? this._PanelLabels2.Height : 0);
			// eine größere Höhe aus den Daten der Eigenschaft (controlformat) bleibt
			if (height > this.Height)
			{
				this.Height = height;
				this.SM_MoveDown();
			}
		}

		/// <summary>
		/// Rückt die Einträge unter diesem an seinen neuen unteren Rand.
		/// </summary>
		protected void SM_MoveDown()
		{
			if (this.Parent == null)
			{
				return;
			}
			int index = this.Parent.Controls.GetChildIndex(this);
			int y = this.Bottom + this.Margin.Bottom;
			for (int i = index + 1; i < this.Parent.Controls.Count; i++)
			{
				Control next = this.Parent.Controls[i];
				y += next.Margin.Top;
				next.Top = y;
				y += next.Height + next.Margin.Bottom;
			}
		}

		private void sm_setOrientation()
		{
			if (this._PanelLabels2 == null)
			{
				return;
			}
			if (this._sm_orientation == Orientation.Vertical)
			{
				this._PanelLabels2.Dock = DockStyle.Top;
			}
			else
			{
				this._PanelLabels2.Dock = DockStyle.Left;
			}
		}

		/// <summary>
		/// Unterklassen hängen hier Einträge an den Knopf neben der Beschriftung.
		/// </summary>
		/// <summary>
		/// Nebeneinander teilen sich Beschriftung und Inhalt die Breite wie in den Designern (198 zu 298).
		/// </summary>
		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			if (this._PanelLabels2 != null && this._sm_orientation == Orientation.Horizontal)
			{
				this._PanelLabels2.Width = this.Width * 2 / 5;
			}
		}

		protected virtual void sm_onInitMouseOverButton(ButtonCALDARIX button)
		{
		}

		private void sm_initMouseOverButton()
		{
			this._mouseOverButton = new ButtonCALDARIX();
			this._mouseOverButton.Name = "_mouseOverButton";
			this._mouseOverButton.Dock = DockStyle.Right;
			this._mouseOverButton.Width = 16;
			this._mouseOverButton.Visible = false;
			this.sm_onInitMouseOverButton(this._mouseOverButton);
			if (this._mouseOverButton.SubItems.Count == 0)
			{
				this._mouseOverButton.Dispose();
				this._mouseOverButton = null;
				return;
			}
			this._PanelLabels2.Controls.Add(this._mouseOverButton);
			this._mouseOverButton.BringToFront();
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			if (this._mouseOverButton != null && !this.sm_readOnly)
			{
				this._mouseOverButton.Visible = true;
			}
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			if (this._mouseOverButton != null && !this.ClientRectangle.Contains(this.PointToClient(Control.MousePosition)))
			{
				this._mouseOverButton.Visible = false;
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (this.sm_showBorder)
			{
				using (Pen pen = new Pen(SystemColors.ControlLight))
				{
					e.Graphics.DrawLine(pen, 0, this.Height - 1, this.Width, this.Height - 1);
				}
			}
		}

		#endregion
	}
}
