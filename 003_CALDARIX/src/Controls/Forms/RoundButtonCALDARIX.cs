/*
 * A round WinForms button whose whole look comes from a chosen RoundButtonStyles value. Each style
 * maps to a normal and a hover bitmap from the project resources, and lightened or grayscale
 * versions are derived on demand. The buttonStyle setter calls setButtonStyle, which sets
 * BackgroundImage and the hover image. Mouse enter swaps in the hover image, mouse leave and
 * re-enabling restore it through setButtonStyle, and disabling shows the grayscale image. The
 * cached images are shared state and are cleared whenever the style changes. The button also
 * implements ITranslate, where translating only sets the tooltip text; the Text property is hidden
 * and always reads as empty.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

using CALDARIX.Helpers;
using CALDARIX.Functions;
using CALDARIX.Properties;

using System.Drawing;

namespace CALDARIX.Controls.Forms
{
    public class RoundButtonCALDARIX : Button, CALDARIX.Interfaces.ITranslate
    {

        #region TRANSLATION START
 
        /// <summary>
        /// Set by translate once a translation has run; read through isTranslated.
        /// </summary>
        bool _isTranlated = false;
        string _translationKey = string.Empty;
        bool _useTranslation = true;
        string _toolTipTex = string.Empty;
        string _translationNameSpace = string.Empty;

        /// <summary>
        /// Translation here only means setting the tooltip. When
        /// TranslateFunctions.canUsetranslation allows it and a ToolTip is attached, the tooltip
        /// gets toolTipText. isTranslated becomes true even when no ToolTip is attached.
        /// </summary>
        public void translate()
        {
            if (canUseTranslation)
            {
                if (this._toolTip != null)
                {
                    this._toolTip.SetToolTip(this, toolTipText);
                }
                this._isTranlated = true;
            }
        }
        [DefaultValue(true)]
        [Category("Translation")]
        [Description("Sind alle vorraussetzung da, um die übersetzung zu aktivieren")]
        public bool canUseTranslation
        {
            get 
            {
                return TranslateFunctions.canUsetranslation(this);
            }
        }
        [Description("Wurde dieses Control schon übersetzt")]
        [DefaultValue("")]
        [Category("Translation")]
        public string translationKey
        {
            get { return _translationKey; }
            set 
            {
                // The key is lower-cased and trimmed before the comparison, so " Save " and "save"
                // count as the same key and do not trigger a second translation.
                value = value.ToLower().Trim();
                if (value != this._translationKey)
                {
                    _translationKey = value.ToLower().Trim();
                    if (_translationKey.Contains("."))
                    {
                        int index = _translationKey.LastIndexOf(".");
                        _translationKey = _translationKey.Substring(index);
                    }
                    // Every change of key re-runs translate, so an attached tooltip follows the
                    // new key at once.
                    translate();
                }
            }
        }

        [Category("Translation")]
        [DefaultValue(true)]
        [Description("Muss dieses Control übersetzt werden")]
        public bool useTranslation
        {
            get { return _useTranslation; }
            set 
            {
                // Only an actual change re-runs translate; setting the same value again does
                // nothing.
                if (this._useTranslation != value)
                {
                    this._useTranslation = value;
                    this.translate();
                }
            }
        }
        [Description("Der übersetzte ToolTipText")]
        [Category("Translation")]
        public string toolTipText
        {
            // Resolution order: with a Language instance and no stored tooltip text, the text is
            // looked up by namespace and key. In the designer, the combined namespace and key from
            // TranslateFunctions is shown instead. Otherwise it falls back to Text, which this
            // class always reports as empty.
            get
            {
                if (Language.Instance() != null && _toolTipTex == string.Empty)
                {
                    return Language.Instance().sm_getTooltipText2(Language.combineNameSpaceAndKey(new string[] { _translationNameSpace, translationKey }));
                }
                if(this.DesignMode)
                    return TranslateFunctions.combineNameSpaceAndKey(this);
                return this.Text;   
            }
        }

        [Description("Wurde dieses Control schon übersetzt")]
        [Browsable(true)]
        [Category("Translation")]
        public bool isTranslated
        {
            get { return _isTranlated; }
        }
        
        [Description("Der Namespace für die Übersetung")]
        [Category("Translation")]
        [DefaultValue("")]
        public string translationNameSpace
        {
            get { return _translationNameSpace; }
            set
            {
                // Leading and trailing dots are removed first, then whitespace, so ".app.forms."
                // is stored as "app.forms". Only a changed value re-runs translate.
                value = value.Trim(new char[] { char.Parse(".") }).Trim();
                if (_translationNameSpace != value)
                {
                   _translationNameSpace = value;
                   this.translate();
                }
            }
        }
        /// <summary>
        /// Tooltip that receives the translated text; translate skips the tooltip step while this
        /// is null.
        /// </summary>
        private ToolTip _toolTip;
        /// <summary>
        /// Das Tooltip Control wird zum Übersetzen benötigt
        /// </summary>
        [DefaultValue(null)]
        [Category("Translation")]
        [Description("ToolTip Control dieses Control")]
        public ToolTip toolTip
        {
            get { return _toolTip; }
            set 
            {
                _toolTip = value;
            }
        }
        #endregion TRANSLATION ENDE

        /// <summary>
        /// Hover image, normally taken from the resources by setButtonStyle. When none is cached,
        /// brighterImage makes one by lightening BackgroundImage.
        /// </summary>
        private Bitmap _brighterImage;
        /// <summary>
        /// Disabled image, built lazily from BackgroundImage and dropped whenever buttonStyle
        /// changes.
        /// </summary>
        private Bitmap _graySchalesImage;
        private IContainer components;

        #region Constructor

        public RoundButtonCALDARIX()
            : this(null, RoundButtonStyles.Add)
        {
        }

        public RoundButtonCALDARIX(RoundButtonStyles style)
            : this(null, style)
        {
        }

        public RoundButtonCALDARIX(IContainer container)
            : this(container, RoundButtonStyles.Add)
        {
        }

        /// <summary>
        /// InitializeComponent sets up the flat, transparent appearance before buttonStyle assigns
        /// the first background image.
        /// </summary>
        public RoundButtonCALDARIX(IContainer container, RoundButtonStyles style)
        {
            if (container != null)
            {
                container.Add(this);
            }
            InitializeComponent();
            buttonStyle = style;
        }

        #endregion

        #region public Methods
        /// <summary>
        /// Runs the delegate on the control's UI thread. From another thread, Invoke blocks until
        /// the delegate has finished there; on the UI thread it is called directly.
        /// </summary>
        public void execute(MethodInvoker action)
        {
            if (this.InvokeRequired)
            {
                Invoke(action);  
            }
            else
            {
                action.Invoke();
            }       
        }
        #endregion

        #region Button overides

        /// <summary>
        /// Text has no meaning in this Control and has therefore been hidden.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override string Text
        {
            get { return ""; }
            set { }
        }

        #endregion

        #region buttonStyle
        RoundButtonStyles _buttonStyle;

        /// <summary>
        /// Gets or sets the button's style.
        /// </summary>
        [Category("Appearance")]
        [Localizable(true)]
        [DefaultValue(RoundButtonStyles.Add)]
        [Browsable(true)]
        public RoundButtonStyles buttonStyle
        {
            get
            {
                return _buttonStyle;
            }
            // The caches are cleared before setButtonStyle, so the gray and light images are
            // rebuilt from the new style's bitmap and not the old one. Assigning the current style
            // again does nothing.
            set
            {
                if (_buttonStyle != value)
                {
                    _graySchalesImage = null;
                    _brighterImage = null;
                    _buttonStyle = value;
                    setButtonStyle();
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private FlatStyle FlatStyle
        {
            get
            {
                return base.FlatStyle;
            }
            set
            {
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private FlatButtonAppearance FlatAppearance
        {
            get
            {
               return base.FlatAppearance;
            }
        }

        /// <summary>
        /// Sets the BackgroundImage of the button, depending on the selected style.
        /// This operation is performed each time the ButtonStyle property is set.
        /// </summary>
        public void setButtonStyle()
        {
            // Each case sets the hover image first and the normal image second. Empty, and any
            // value without its own case, use the plain round button. Mouse leave and re-enabling
            // also call this, so it restores the resource hover image as well.
            switch (_buttonStyle)
            {
                case RoundButtonStyles.Add:
                    _brighterImage = Resources.res_Bitmap_roundbutton_plusOver24x24;
                    this.BackgroundImage = Resources.res_Bitmap_roundbutton_plus24x24;
                    break;
                case RoundButtonStyles.Delete:
                    _brighterImage = Resources.res_Bitmap_roundbutton_minusOver24x24;
                    this.BackgroundImage = Resources.res_Bitmap_roundbutton_minus24x24;
                    break;
                case RoundButtonStyles.Play:
                    _brighterImage = Resources.res_Bitmap_roundbutton_playOver24x24;
                    this.BackgroundImage = Resources.res_Bitmap_roundbutton_play24x24;
                    break;
                case RoundButtonStyles.Rewind:
                    _brighterImage = Resources.res_Bitmap_roundbutton_rewindOver24x24;
                    this.BackgroundImage = Resources.res_Bitmap_roundbutton_rewind24x24;
                    break;
                case RoundButtonStyles.FastForward:
                    _brighterImage = Resources.res_Bitmap_roundbutton_fastforwardOver24x24;
                    this.BackgroundImage = Resources.res_Bitmap_roundbutton_fastforward24x24;
                    break;
                case RoundButtonStyles.Check:
                    _brighterImage = Resources.res_Bitmap_roundbutton_checkOver24x24;
                    this.BackgroundImage = Resources.res_Bitmap_roundbutton_check24x24;
                    break;
                case RoundButtonStyles.FastRewind:
                    _brighterImage = Resources.res_Bitmap_roundbutton_fastrewindOver24x24;
                    this.BackgroundImage = Resources.res_Bitmap_roundbutton_fastrewind24x24;
                    break;
                case RoundButtonStyles.Close:
                    this._brighterImage = Resources.res_Bitmap_roundbutton_closeOver24x24;
                    this.BackgroundImage = Resources.res_Bitmap_roundbutton_close24x24;
                    break;
                case RoundButtonStyles.Up:
                    this._brighterImage = Resources.res_Bitmap_roundbutton_upOver24x24;
                    this.BackgroundImage = Resources.res_Bitmap_roundbutton_up24x24;
                    break;
                case RoundButtonStyles.Down:
                    this._brighterImage = Resources.res_Bitmap_roundbutton_downOver24x24;
                    this.BackgroundImage = Resources.res_Bitmap_roundbutton_down24x24;
                    break;
                case RoundButtonStyles.Break:
                    this._brighterImage = Resources.res_Bitmap_roundbutton_breakOver24x24;
                    this.BackgroundImage = Resources.res_Bitmap_roundbutton_break24x24;
                    break;
                case RoundButtonStyles.Zoom:
                    this._brighterImage = Resources.res_Bitmap_roundbutton_zoomOver24x24;
                    this.BackgroundImage = Resources.res_Bitmap_roundbutton_zoom24x24;
                    break;
                case RoundButtonStyles.Question:
                    this._brighterImage = Resources.res_Bitmap_roundbutton_questionOver24x24;
                    this.BackgroundImage = Resources.res_Bitmap_roundbutton_question24x24;
                    break;
                case RoundButtonStyles.Save:
                    this._brighterImage = Resources.res_Bitmap_roundbutton_saveOver24x24;
                    this.BackgroundImage = Resources.res_Bitmap_roundbutton_save24x24;
                    break;
                case RoundButtonStyles.Setting:
                    this._brighterImage = Resources.res_Bitmap_roundbutton_settingOver24x24;
                    this.BackgroundImage = Resources.res_Bitmap_roundbutton_setting24x24;
                    break;
                case RoundButtonStyles.Exchange:
                    this._brighterImage = Resources.res_Bitmap_roundbutton_exchangeOver24x24;
                    this.BackgroundImage = Resources.res_Bitmap_roundbutton_exchange24x24;
                    break;
                case RoundButtonStyles.thin:
                    this._brighterImage = Resources.res_Bitmap_roundbutton_thinOver24x24;
                    this.BackgroundImage = Resources.res_Bitmap_roundbutton_thin24x24;
                    break;
                case RoundButtonStyles.full:
                    this._brighterImage = Resources.res_Bitmap_roundbutton_fullOver24x24;
                    this.BackgroundImage = Resources.res_Bitmap_roundbutton_full24x24;
                    break;
                case RoundButtonStyles.Empty:
                default:
                    this._brighterImage = Resources.res_Bitmap_roundbuttonOver24x24;
                    this.BackgroundImage = Resources.res_Bitmap_roundbutton24x24;
                    break;
            }
        }

        [Category("Appearance")]
        [Localizable(true)]
        [Browsable(true)]
        private Bitmap brighterImage
        {
            get
            {
                // Returns null when neither a cached image nor a BackgroundImage exists.
                if (_brighterImage == null && BackgroundImage != null)
                {
                    _brighterImage = GraphicFunctions.LightImage(BackgroundImage, false);
                }
                return _brighterImage;
            }
        }

        [Category("Appearance")]
        [Localizable(true)]
        [Browsable(true)]
        private Bitmap graySchalesImage
        {
            get
            {
                // Built from whatever BackgroundImage shows at first use, then reused until
                // buttonStyle changes.
                if (_graySchalesImage == null && BackgroundImage != null)
                {
                    _graySchalesImage = GraphicFunctions.getGrayScaleImageFrom(BackgroundImage);
                }
                return _graySchalesImage;
            }
        }

        /// <summary>
        /// Hovering swaps in the brighter image, and leaving calls setButtonStyle to put the normal
        /// image back.
        /// </summary>
        protected override void OnMouseEnter(EventArgs e)
        {
            BackgroundImage = brighterImage;
            base.OnMouseEnter(e);
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            setButtonStyle();
            base.OnMouseLeave(e);
        }
        protected override void OnEnabledChanged(EventArgs e)
        {
            // The base raises EnabledChanged before the image changes. Re-enabling reloads the
            // style's images, and disabling shows the grayscale copy.
            base.OnEnabledChanged(e);
            if (Enabled)
            {
                setButtonStyle();
            }
            else
            {
                BackgroundImage = graySchalesImage;
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// A transparent background, no border, and transparent hover and press colors leave only
        /// the background bitmap visible.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RoundButtonCALDARIX));
            this.SuspendLayout();
            // 
            // RoundButtonCALDARIX
            // 
            this.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this, "$this");
            this.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.FlatAppearance.BorderSize = 0;
            this.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.UseVisualStyleBackColor = false;
            this.ResumeLayout(false);
        }

    }
}
