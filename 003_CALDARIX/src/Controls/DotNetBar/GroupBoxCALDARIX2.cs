/*
 * Group panel with a checkbox in its top-right corner that, when the panel is checkable, enables
 * or disables every other child to match its checked state, and whose caption comes from the
 * translation lookup. The constructor builds the style, then the checkbox, and only then sets
 * isCheckable, because that setter and the enabling handler both use the checkbox. Changes to
 * translationKey, translationNameSpace or useTranslation rerun translate(), which writes base.Text
 * directly because the public Text setter ignores values while translation is usable. Size changes
 * move the checkbox so it stays at the right edge.
 */
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using System.ComponentModel;
using System;
using System.Windows.Forms;
using CALDARIX.Helpers;
using CALDARIX.Interfaces;
using CALDARIX.Functions;
using System.Drawing;

namespace CALDARIX.Controls.DotNetBar 
{
    public class GroupBoxCALDARIX2 : GroupPanel, ITranslate
    {
        private CheckBoxX _enableBox;
        private string _translationKey;
        private bool _isTranlated;
        private string _translationNameSpace;
        private bool _useTranslation = true;
        private bool _isCheckable;

        public GroupBoxCALDARIX2(System.ComponentModel.IContainer container)
        {
            if (container != null)
            {
                container.Add(this);
            }

            this.InitializeComponent();

            _enableBox = new CheckBoxX();
            _enableBox.BackColor = Color.Transparent;
            _enableBox.Text = string.Empty;
            _enableBox.Size = new System.Drawing.Size(18, 18);
            _enableBox.CheckedChanged += new System.EventHandler(_enableBox_CheckedChanged);
            // Goes through the property setter, which hides and disables the checkbox and forces
            // every child enabled via the handler.
            isCheckable = false;
            setCheckboxLocation();
            this.Controls.Add(_enableBox);
        }

        public GroupBoxCALDARIX2()
            : this(null)
        { }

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

        /// <summary>
        /// Runs action on the thread that owns the control: from another thread Invoke marshals it
        /// and waits for it to finish, and on the UI thread it runs directly.
        /// </summary>
        public void execute(System.Windows.Forms.MethodInvoker action)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(action);
            }
            else
            {
                action.Invoke();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _enableBox != null)
                _enableBox.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Also called directly by the isCheckable setter, so children follow the mode at once and
        /// not only on a click. The checkbox itself is skipped, so unchecking never disables the
        /// control that would re-enable the rest.
        /// </summary>
        void _enableBox_CheckedChanged(object sender, System.EventArgs e)
        {
            for (int i = 0; i < this.Controls.Count; i++)
            {
                if (this.Controls[i] != _enableBox)
                {
                    if (isCheckable)
                    {
                        this.Controls[i].Enabled = _enableBox.Checked;
                    }
                    else
                    {
                        this.Controls[i].Enabled = true;
                    }
                }
            }
        }

        protected override void OnSizeChanged(System.EventArgs e)
        {
            setCheckboxLocation();
            base.OnSizeChanged(e);
        }

        [Category("Appearance")]
        [DefaultValue(false)]
        public bool isCheckable
        {
            get
            {
                // Checkability is kept in its own field, so it does not depend on whether a
                // parent container is enabled.
                return _isCheckable;
            }
            set
            {
                // Stored before the handler runs below, because the handler reads isCheckable to
                // choose between following the checkbox and forcing children enabled.
                _isCheckable = value;
                _enableBox.Enabled = value;
                _enableBox.Visible = value;
                _enableBox_CheckedChanged(_enableBox, EventArgs.Empty);
            }
        }

        [DefaultValue(false)]
        [Category("Appearance")]
        public bool isChecked
        {
            get
            {
                return _enableBox.Checked;
            }
            set
            {
                _enableBox.Checked = value;
            }
        }

        #region ITranslate member
        /// <summary>
        /// Two checkbox widths from the right edge and one pixel above the top: an 18-pixel box on
        /// a 200-pixel panel lands at x = 164, y = -1.
        /// </summary>
        public void setCheckboxLocation()
        {
            _enableBox.Location = new System.Drawing.Point(this.Width - _enableBox.Width * 2, -1);
        }

        /// <summary>
        /// Does nothing unless canUseTranslation. The caption is looked up from namespace and key
        /// combined and written to base.Text, bypassing the Text override that drops values while
        /// translation is usable.
        /// </summary>
        public void translate()
        {
            if (canUseTranslation)
            {
                base.Text = Language.Instance().sm_getText2(Language.combineNameSpaceAndKey( new string[]{ translationNameSpace, translationKey}));
                _isTranlated = true;
            }
        }

        #region public properties
        [DefaultValue(null)]
        [Category("Translation")]
        [Description("Wurde dieses Control schon übersetzt")]
        public string translationKey
        {
            get
            {
                return _translationKey;
            }
            // The helper fills the field through its out parameter; only a true result refreshes
            // the caption.
            set
            {
                if (TranslateFunctions.getTranslationKey(this, value, out _translationKey))
                {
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
                // Translation reruns only on an actual change, so assigning the same value causes
                // no lookup.
                if (_useTranslation != value)
                {
                    _useTranslation = value;
                    translate();
                }
            }
        }

        /// <summary>
        /// Always empty and hidden from the designer and code completion; toolTip likewise always
        /// returns null and discards assignments, so the panel shows no tooltip.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string toolTipText
        {
            get
            {
                return string.Empty;
            }
        }

        [Category("Translation")]
        [Description("Wurde dieses Control schon übersetzt")]
        [Browsable(true)]
        public bool isTranslated
        {
            get
            {
                return _isTranlated;
            }
        }

        [Category("Translation")]
        [Description("Der Namespace für die Übersetung")]
        [DefaultValue(null)]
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
        #endregion
        #endregion

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override string Text
        {
            get
            {
                return base.Text;
            }
            // Values are kept only while translation cannot be used; otherwise the assignment is
            // dropped so it cannot replace the translated caption.
            set
            {
                if (!canUseTranslation)
                {
                    base.Text = value;
                }
            }
        }


        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ToolTip toolTip
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        /// <summary>
        /// Redeclared read-only and hidden, so the designer cannot edit or serialize the styles set
        /// in InitializeComponent; code can still change their members through the returned object.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new ElementStyle StyleMouseOver
        {
            get
            {
                return base.StyleMouseOver;
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new ElementStyle StyleMouseDown
        {
            get
            {
                return base.StyleMouseDown;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new ElementStyle Style
        {
            get
            {
                return base.Style;
            }
        }


        /// <summary>
        /// Solid one-pixel border on all sides with rounded 4-pixel corners, panel-scheme colors,
        /// and the caption centered at the top edge.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // GroupBoxCALDARIX2
            this.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.Style.BackColorGradientAngle = 90;
            this.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.Style.BorderBottomWidth = 1;
            this.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.Style.BorderLeftWidth = 1;
            this.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.Style.BorderRightWidth = 1;
            this.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.Style.BorderTopWidth = 1;
            this.Style.Class = "";
            this.Style.CornerDiameter = 4;
            this.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;         
            this.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.StyleMouseDown.Class = "";
            this.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.StyleMouseOver.Class = "";
            this.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ResumeLayout(false);

        }
    }
}
