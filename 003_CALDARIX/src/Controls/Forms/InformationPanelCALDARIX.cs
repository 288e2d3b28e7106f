/*
 * A WinForms user control that shows a status icon beside a one-line label, inside a bordered
 * gradient panel docked at the top of its parent. Setting informationType picks the icon and label
 * colour, and only the Overridden type accepts caller-supplied images. Translation properties are
 * forwarded to the inner label. Text reaches the label only when translation cannot be used.
 * Setters that touch child controls run through execute so the change happens on the UI thread.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using System.ComponentModel;
using CALDARIX.Interfaces;
using CALDARIX.Functions;

namespace CALDARIX.Controls.Forms
{
    public class InformationPanelCALDARIX : UserControl, ITranslate
    {
        /// <summary>
        /// Kept here and also handed to the label, which is the control that actually shows
        /// tooltips.
        /// </summary>
        private ToolTip _sm_toolTip;
        private IContainer components;
        private PictureBox _pictureBox;
        private LabelCALDARIX _label;
        private DevComponents.DotNetBar.PanelEx _panel;
        private InformationPanelTypes _sm_informationType;

        /// <summary>
        /// Adding the label and picture box to the container as well as this control ties their
        /// disposal to that container.
        /// </summary>
        public InformationPanelCALDARIX(IContainer container)
        {
            InitializeComponent();
            // After InitializeComponent, Name is "InformationPanelCALDARIX", so the label shows
            // that text unless canUseTranslation is true, in which case the Text setter ignores
            // it.
            this.Text = Name;
            if (container != null)
            {
                container.Add(this);
                container.Add(_label);
                container.Add(_pictureBox);
            }

            // Goes through the setter so Typ_Changed applies the icon and colour, but only if Info
            // differs from the field's current value.
            this.informationType = InformationPanelTypes.Info;
            this.Dock = DockStyle.Top;
            // With the picture box at (8, 4), this puts the label at (58, 4).
            this._label.Location = new System.Drawing.Point(_pictureBox.Location.X + 50, _pictureBox.Location.Y);
        }

        public InformationPanelCALDARIX() : this(null)
        {
        }

        protected override void Dispose(bool disposing)
        {
            // components owns the label, which InitializeComponent created with it, so disposing
            // it also disposes the label.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._pictureBox = new System.Windows.Forms.PictureBox();
            this._panel = new DevComponents.DotNetBar.PanelEx();
            this._label = new LabelCALDARIX(this.components);
            ((System.ComponentModel.ISupportInitialize)(this._pictureBox)).BeginInit();
            this._panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _pictureBox
            // 
            this._pictureBox.BackColor = System.Drawing.Color.Transparent;
            this._pictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this._pictureBox.Dock = System.Windows.Forms.DockStyle.Left;
            this._pictureBox.Location = new System.Drawing.Point(8, 4);
            this._pictureBox.Margin = new System.Windows.Forms.Padding(0);
            this._pictureBox.Name = "_pictureBox";
            this._pictureBox.Size = new System.Drawing.Size(28, 40);
            this._pictureBox.TabIndex = 0;
            this._pictureBox.TabStop = false;
            // 
            // _panel
            // 
            this._panel.CanvasColor = System.Drawing.SystemColors.Control;
            this._panel.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this._panel.Controls.Add(this._label);
            this._panel.Controls.Add(this._pictureBox);
            this._panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._panel.Location = new System.Drawing.Point(0, 0);
            this._panel.Name = "_panel";
            this._panel.Padding = new System.Windows.Forms.Padding(8, 4, 4, 6);
            this._panel.Size = new System.Drawing.Size(300, 50);
            this._panel.Style.Alignment = System.Drawing.StringAlignment.Center;
            this._panel.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this._panel.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this._panel.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this._panel.Style.BorderColor.Color = System.Drawing.SystemColors.ControlLight;
            this._panel.Style.BorderSide = DevComponents.DotNetBar.eBorderSide.Bottom;
            this._panel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this._panel.Style.GradientAngle = 90;
            this._panel.TabIndex = 2;
            // 
            // _label
            // 
            this._label.AutoEllipsis = true;
            this._label.BackColor = System.Drawing.Color.Transparent;
            this._label.Dock = System.Windows.Forms.DockStyle.Fill;
            this._label.Location = new System.Drawing.Point(36, 4);
            this._label.Margin = new System.Windows.Forms.Padding(0);
            this._label.Name = "_label";
            this._label.Padding = new System.Windows.Forms.Padding(6, 0, 0, 0);
            this._label.Size = new System.Drawing.Size(260, 40);
            this._label.TabIndex = 1;
            this._label.Text = "text";
            this._label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // InformationPanelCALDARIX
            // 
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this._panel);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "InformationPanelCALDARIX";
            this.Size = new System.Drawing.Size(300, 50);
            ((System.ComponentModel.ISupportInitialize)(this._pictureBox)).EndInit();
            this._panel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Invoke blocks until the UI thread has run the action; on the UI thread the action simply
        /// runs inline.
        /// </summary>
        public void execute(MethodInvoker action)
        {
            if (InvokeRequired) { Invoke(action); }
            else { action.Invoke(); }
        }

        #region Properyies

        [Category("Translation")]
        [Description("Sind alle vorraussetzung da, um die übersetzung zu aktivieren")]
        [DefaultValue(true)]
        public bool canUseTranslation
        {
            get { return TranslateFunctions.canUsetranslation(this); }
        }

        [Category("Translation")]
        [Description("Wurde dieses Control schon übersetzt")]
        [DefaultValue("")]
        public string translationKey
        {
            get { return _label.translationKey; }
            set { _label.translationKey = value; }
        }

        [Category("Translation")]
        [Description("Muss dieses Control übersetzt werden")]
        [DefaultValue(true)]
        public bool useTranslation
        {
            get { return _label.useTranslation; }
            set { execute(() => { _label.useTranslation = value; }); }
        }

        [Category("Translation")]
        [Description("Der übersetzte ToolTipText")]
        public string toolTipText
        {
            get { return _label.toolTipText; }
        }

        [Browsable(true)]
        [Category("Translation")]
        [Description("Wurde dieses Control schon übersetzt")]
        public bool isTranslated
        {
            get { return _label.isTranslated; }
        }

        [Category("Translation")]
        [Description("Der Namespace für die Übersetung")]
        [DefaultValue("")]
        public string translationNameSpace
        {
            get { return _label.translationNameSpace; }
            set
            {
                execute(() => { _label.translationNameSpace = value; });
            }
        }

        [Category("Translation")]
        [Description("ToolTip Control dieses Control")]
        [DefaultValue(null)]
        public ToolTip toolTip
        {
            // Unlike the other setters, this one is not marshalled through execute.
            get { return _sm_toolTip; }
            set
            {
                _sm_toolTip = value;
                _label.toolTip = value;
            }
        }

        public void translate() { _label.translate(); }

        #endregion

        [Category("CALDARIX")]
        [Description("Der Typ des Controls")]
        public InformationPanelTypes informationType
        {
            get { return _sm_informationType; }
            set
            {
                // Assigning the same type again does nothing, so the icon and colour are reapplied
                // only on a real change.
                if (_sm_informationType != value)
                {
                    _sm_informationType = value; execute(() => { Typ_Changed(); });
                }
            }
        }

        [Category("CALDARIX")]
        [Description("setzt bei InformationPanelTypes.Overridden das bild")]
        public Image backGroundImage
        {
            get { return _pictureBox.BackgroundImage; }
            set
            {
                // Writes are ignored unless the type is Overridden. Image is cleared after the
                // background is set so that only one picture shows.
                if (informationType == InformationPanelTypes.Overridden)
                {
                    execute(() => { _pictureBox.BackgroundImage = value; });
                    execute(() => { _pictureBox.Image = null; });
                }
            }
        }

        [Category("CALDARIX")]
        [Description("setzt bei InformationPanelTypes.Overridden das bild")]
        public Image image
        {
            get { return _pictureBox.Image; }
            set
            {

                // Mirrors backGroundImage: this works only for Overridden, and it clears the
                // background image so that only Image remains visible.
                if (informationType == InformationPanelTypes.Overridden)
                {
                    execute(() => { _pictureBox.Image = value; });
                    execute(() => { _pictureBox.BackgroundImage = null; });
                }
            }
        }


        public override Color ForeColor
        {
            get { return base.ForeColor; }
            set
            {
                // The picture box picks up the colour only for Overridden; the label's colour is
                // left to Typ_Changed.
                if (informationType == InformationPanelTypes.Overridden)
                {
                    _pictureBox.ForeColor = value;
                }
                base.ForeColor = value;
            }
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            if (Parent != null)
            {
                // Matching the second gradient colour to the parent's background makes the panel
                // fade into it. When the parent is removed, the last colour is kept.
                this._panel.Style.BackColor2.Color = this.Parent.BackColor;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue("System.Windows.Forms.Padding.Empty")]
        public new Padding Padding
        {
            get { return base.Padding; }
            set { }
        }

        public override string Text
        {
            get { return _label.Text; }
            set
            {
                // While translation is usable, writes are dropped; the getter still returns
                // whatever the label currently shows.
                if (!this.canUseTranslation)
                {
                    this._label.Text = value;
                }
            }
        }

        /// <summary>
        /// Example: Error sets the system error icon and red text. None clears the icon. Overridden
        /// leaves any caller-set image in place and only resets the text colour to black.
        /// </summary>
        private void Typ_Changed()
        {
            switch (_sm_informationType)
            {
                case InformationPanelTypes.Error:
                    _pictureBox.BackgroundImage = System.Drawing.SystemIcons.Error.ToBitmap();
                    _label.ForeColor = System.Drawing.Color.Red;
                    break;

                case InformationPanelTypes.Forbidden:
                    _pictureBox.BackgroundImage = System.Drawing.SystemIcons.Hand.ToBitmap();
                    _label.ForeColor = System.Drawing.Color.Red;
                    break;

                case InformationPanelTypes.Info:
                    _pictureBox.BackgroundImage = System.Drawing.SystemIcons.Information.ToBitmap();
                    _label.ForeColor = System.Drawing.Color.Black;
                    break;

                case InformationPanelTypes.Warning:
                    _pictureBox.BackgroundImage = System.Drawing.SystemIcons.Warning.ToBitmap();
                    _label.ForeColor = System.Drawing.Color.Black;
                    break;

                case InformationPanelTypes.None:
                    _pictureBox.BackgroundImage = null;
                    _label.ForeColor = System.Drawing.Color.Black;
                    break;

                case InformationPanelTypes.Overridden:
                    _label.ForeColor = System.Drawing.Color.Black;
                    break;

                default:
                    break;
            }
        }
    }
}
