/*
 * Round button that draws its own image, centered and grayed when disabled, and takes only a
 * tooltip from the translation lookup while its caption stays empty. Changes to translationKey,
 * translationNameSpace or useTranslation rerun translate(), which sets toolTipText and passes it
 * to the assigned ToolTip component. Several inherited properties are pinned: Style stays
 * Office2010, ThemeAware stays false, Text reads empty and OnSizeChanged keeps width and height
 * equal.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using CALDARIX.Functions;
using DevComponents.DotNetBar;
using CALDARIX.Interfaces;
using CALDARIX.Helpers;

namespace CALDARIX.Controls.Forms
{
    public class RoundButtonCALDARIX2 : ButtonX, ITranslate
    {
        private string _translationKey;
        private bool _useTranslation;
        private string _translationNameSpace;
        private ToolTip _toolTip;
        private Image _image;

        #region ITranlate member
        /// <summary>
        /// Does nothing unless canUseTranslation. The ToolTip is updated only if one is assigned at
        /// that moment; assigning toolTip later does not apply the text until translate runs again.
        /// </summary>
        public void translate()
        {
            if (canUseTranslation)
            {
                LanguageEntry translationText = Language.GetLanguageEntry(translationKey, _translationNameSpace);
                this.toolTipText = translationText.toolTip;
                if (_toolTip != null)
                {
                    _toolTip.SetToolTip(this, toolTipText);
                }
                this.isTranslated = true;
            }
        }

        #region public properties
        [DefaultValue(true)]
        [Description("Sind alle vorraussetzung da, um die übersetzung zu aktivieren")]
        [Category("Translation")]
        public bool canUseTranslation
        {
            get
            {
                return TranslateFunctions.canUsetranslation(this);
            }
        }

        [DefaultValue(true)]
        [Category("Translation")]
        [Description("Muss dieses Control übersetzt werden")]
        public bool useTranslation
        {
            get { return _useTranslation; }
            set
            {
                if (_useTranslation != value)
                {
                    _useTranslation = value;
                    translate();
                }
            }
        }

        [Category("Translation")]
        [Description("Wurde dieses Control schon übersetzt")]
        [DefaultValue("")]
        public string translationKey
        {
            get
            {
                return _translationKey;
            }
            set
            {
                if (TranslateFunctions.getTranslationKey(this, value, out _translationKey))
                {
                    translate();
                }
            }
        }

        [Category("Translation")]
        [Description("Der Namespace für die Übersetung")]
        [DefaultValue("")]
        public string translationNameSpace
        {
            get
            {
                return _translationNameSpace;
            }
            set
            {
                if (TranslateFunctions.getTranslationNameSpace(this, value, out _translationNameSpace))
                {
                    translate();
                }
            }
        }

        [Category("Translation")]
        [Description("Der übersetzte ToolTipText")]
        public string toolTipText
        {
            get;
            private set;
        }

        [Category("Translation")]
        [Description("Wurde dieses Control schon übersetzt")]
        [Browsable(true)]
        public bool isTranslated
        {
            get;
            private set;
        }
        #endregion

        [Description("ToolTip Control dieses Control")]
        [DefaultValue(null)]
        [Category("Translation")]
        public ToolTip toolTip
        {
            get
            {
                return _toolTip;
            }
            set
            {
                _toolTip = value;
            }
        }
        #endregion
        public RoundButtonCALDARIX2() : this(null)
        { }

        /// <summary>
        /// Backing fields are set first, so the translation properties start empty with translation
        /// on. The 21 by 21 size leaves room for the 16 by 16 image drawn in OnPaint, and
        /// InitializeComponent then makes the button elliptical.
        /// </summary>
        public RoundButtonCALDARIX2(System.ComponentModel.IContainer container)
          : base()
        {
            _translationKey = string.Empty;
            _useTranslation = true;
            _translationNameSpace = string.Empty;

            if (container != null)
            {
                container.Add(this);
            }
            this.ForeColor = SystemColors.ControlText;
            this.Style = eDotNetBarStyle.Office2010;
            this.ImageFixedSize = new Size(16, 16); 
            this.Size = new Size(21, 21);
            InitializeComponent();
        }

        /// <summary>
        /// The setter discards every value, so the base image is never set here; the lowercase
        /// image property supplies the picture drawn in OnPaint.
        /// </summary>
        [Obsolete("please use instead image")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public new Image Image
        {
            get { return base.Image; }
            set { ;}
        }

        [DefaultValue(null)]
        [Description("The image that will be displayed on the face of the button.")]
        [Category("Appearance")]
        [Browsable(true)]
        public Image image
        {
            get { return _image; }
            set
            {
                // Repaints only when a different reference is assigned.
                if (_image != value)
                {
                    _image = value;
                    this.Invalidate();
                }
            }
        }


        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override ImageLayout BackgroundImageLayout
        {
            get
            {
                return base.BackgroundImageLayout;
            }
            set
            {
                base.BackgroundImageLayout = value;
            }
        }

        /// <summary>
        /// Drawn after the base face so the image sits on top, scaled to ImageFixedSize and
        /// centered by integer division: a 21 by 21 button with a 16 by 16 image puts the corner at
        /// (2, 2).
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (image != null)
            {
                if (!Enabled)
                {
                    // A grayscale copy is produced on every paint while disabled.
                    e.Graphics.DrawImage(GraphicFunctions.getGrayScaleImageFrom(this.image), new Rectangle(new Point((this.Width - this.ImageFixedSize.Width) / 2, (this.Height - this.ImageFixedSize.Height) / 2), this.ImageFixedSize));
                }
                else
                {
                    e.Graphics.DrawImage(this.image, new Rectangle(new Point((this.Width - this.ImageFixedSize.Width) / 2, (this.Height - this.ImageFixedSize.Height) / 2), this.ImageFixedSize));
                }
            }            
        }

        protected override void OnEnabledChanged(System.EventArgs e)
        {
            base.OnEnabledChanged(e);
            // Update paints any invalidated area at once, so the switch between colored and
            // grayscale image shows immediately.
            this.Update();
        }

        [Category("Appearance")]
        [Browsable(true)]
        [DefaultValue(false)]
        [Description("Specifies whether button is drawn using Themes when running on OS that supports themes like Windows XP.")]
        public new bool ThemeAware
        {
            get
            {
                return base.ThemeAware;
            }
            // Any assigned value is ignored; false is always stored.
            set
            {
                base.ThemeAware = false;
            }
        }

        [Browsable(true)]
        [Description("Specifies the visual style of the button.")]
        [Category("Appearance")]
        [DefaultValue(eDotNetBarStyle.Office2010)]
        public new eDotNetBarStyle Style 
        {
            get
            {
                return base.Style;
            }
            // Any assigned value is ignored; Office2010 is always stored.
            set
            {
                base.Style = eDotNetBarStyle.Office2010;
            }
        }

        /// <summary>
        /// Setting Size raises SizeChanged again, but the nested pass finds the sides equal and
        /// stops: 21 by 30 becomes 30 by 30.
        /// </summary>
        protected override void OnSizeChanged(System.EventArgs e)
        {
            this.Size = new Size(Math.Max(this.Width, this.Height), Math.Max(this.Width, this.Height));
            base.OnSizeChanged(e);
        }

        /// <summary>
        /// Always empty and assignments are dropped, so the button never shows a caption; the
        /// translated tooltip is its only text.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public new string Text
        {
            get
            {
                return "";
            }
            set { }
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // RoundButtonCALDARIX2
            this.Shape = new EllipticalShapeDescriptor();
            this.ResumeLayout(false);
        }

        
    }
}
