/*
 * A LinkLabel whose caption and tooltip come from translation, whose font is always underlined,
 * and whose click moves focus to a linked control. While translation is usable, assigning Text
 * stores the value as the translation key instead of showing it. The key is lowercased and
 * trimmed, and the namespace is trimmed of dots and whitespace, here in the class rather than
 * through TranslateFunctions. Either change calls translate(), which fetches text and tooltip
 * through TranslateFunctions. setSizeCALDARIX sizes the width to the measured caption and must be
 * called explicitly.
 */
using System.Windows.Forms;
using System;
using System.Drawing;
using System.ComponentModel;

namespace CALDARIX.Controls.Forms
{
    public class LinkLabelCALDARIX : LinkLabel, CALDARIX.Interfaces.ITranslate
    {
        /// <summary>
        /// Chains with a null container, so the label is not added to any container.
        /// </summary>
        public LinkLabelCALDARIX()
            : this(null)
        {
        }

        public LinkLabelCALDARIX(IContainer container)
        {
            if (container != null)
            {
                container.Add(this);
            }
        }

        /// <summary>
        /// Runs the delegate on the UI thread: it is marshalled with Invoke from other threads and
        /// called directly otherwise.
        /// </summary>
        public void execute(MethodInvoker action)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(action);
            }
            else
            {
                action();
            }
        }

        /// <summary>
        /// Every assigned font is rebuilt with Underline added to its style, so Bold becomes
        /// Bold|Underline. A null assignment is ignored and the current font stays.
        /// </summary>
        public override Font Font
        {
            get
            {
                return base.Font;
            }

            set
            {
                if (value != null)
                {
                    base.Font = new Font(value.FontFamily, value.Size, value.Style | FontStyle.Underline);
                }
            }
        }

        #region " ITranslateControl Members "
        bool _isTranlated;
        ToolTip _toolTip;
        /// <summary>
        /// Writes base.Text on purpose. Going through this.Text while translation is usable would
        /// turn the translated text into a new translation key.
        /// </summary>
        public void translate()
        {
            if (canUseTranslation)
            {
                base.Text = CALDARIX.Functions.TranslateFunctions.getText(this);
                _toolTipText = CALDARIX.Functions.TranslateFunctions.getToolTip(this);

                if (_toolTip != null)
                {
                    _toolTip.SetToolTip(this, toolTipText);
                }
                _isTranlated = true;
            }
        }

        /// <summary>
        /// Width = measured text width + image width (if any) + 5 pixels. Example: 60 px of text
        /// and a 16 px image give 81. The width is not recalculated when the text or font changes
        /// later.
        /// </summary>
        public void setSizeCALDARIX()
        {
            base.Width = CALDARIX.Functions.StringFunctions.getSizeOf(this.Text, this.Font).Width +
                (this.Image != null ? this.Image.Width : 0) + 5;
        }

        [DefaultValue(true)]
        [Category("Translation")]
        [Description("Sind alle vorraussetzung da, um die übersetzung zu aktivieren")]
        public bool canUseTranslation
        {
            get
            {
                return CALDARIX.Functions.TranslateFunctions.canUsetranslation(this);
            }
        }

        public override string Text
        {
            get
            {
                return base.Text;
            }
            // Without translation the value is shown as is. With translation it becomes the key,
            // and the caption comes from translate().
            set
            {
                if (!canUseTranslation)
                {
                    base.Text = value;
                }
                else if (canUseTranslation)
                {
                    translationKey = value;
                    // The key's setter has already translated by this point. In design mode the
                    // raw value then overwrites the caption, so the designer shows the key itself.
                    if (base.DesignMode)
                    {
                        base.Text = value;
                    }
                }
            }
        }

        [Browsable(true)]
        [DefaultValue("")]
        [Category("Translation")]
        [Description("Wurde dieses Control schon übersetzt")]
        public string translationKey
        {
            get
            {
                return _translationKey;
            }

            set
            {
                // Keys are normalised before they are compared: "  Menu.Open " becomes
                // "menu.open". Values that differ only in case or surrounding spaces therefore do
                // not retranslate.
                value = value.ToLower().Trim();
                if (value != _translationKey)
                {
                    _translationKey = value;
                    translate();
                }
            }
        }
        /// <summary>
        /// Starts empty, so the first non-empty key counts as a change and triggers translate().
        /// </summary>
        string _translationKey = string.Empty;

        bool _useTranslation = true;
        [DefaultValue(true)]
        [Category("Translation")]
        [Description("Muss dieses Control übersetzt werden")]
        public bool useTranslation
        {
            get
            {
                return _useTranslation;
            }
            set
            {
                // Only a real change of the flag triggers translate().
                if (_useTranslation != value)
                {
                    _useTranslation = value;
                    translate();
                }
            }

        }
        string _toolTipText = string.Empty;
        [Browsable(true)]
        [Category("Translation")]
        [Description("Der übersetzte ToolTipText")]
        public string toolTipText
        {
            get
            {
                // In the designer the combined namespace and key string is returned instead of the
                // stored tooltip text.
                if (this.DesignMode)
                {
                    return CALDARIX.Functions.TranslateFunctions.combineNameSpaceAndKey(this);
                }
                return _toolTipText;
            }
        }

        [Browsable(true)]
        [Category("Translation")]
        [Description("Wurde dieses Control schon übersetzt")]
        public bool isTranslated
        {
            get
            {
                return _isTranlated;
            }
        }

        string _translationNameSpace = string.Empty;
        [Browsable(true)]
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
                // Dots are trimmed from both ends first, then whitespace. ".forms.main." gives
                // "forms.main", but " .x. " gives ".x." because the spaces shield the dots during
                // the first trim.
                value = value.Trim(char.Parse(".")).Trim();
                if (_translationNameSpace != value)
                {
                    _translationNameSpace = value;
                    translate();
                }
            }
        }

        [Category("Translation")]
        [DefaultValue(null)]
        [Description("ToolTip Control dieses Control")]
        public ToolTip toolTip
        {
            get
            {
                return _toolTip;
            }
            // The setter only stores the component; the tooltip is applied on the next
            // translate().
            set
            {
                _toolTip = value;
            }
        }
        #endregion

        /// <summary>
        /// The control that receives focus when the label is clicked; null means a click moves
        /// focus nowhere.
        /// </summary>
        Control _describableControl;
        [Category("Appearance")]
        [DefaultValue(null)]
        [Description("Welche control beschreibt dieses LinkLabel")]
        public Control describableControl
        {
            get
            {
                return _describableControl;
            }
            set
            {
                _describableControl = value;
            }
        }

        /// <summary>
        /// After the normal click handling, focus moves to the linked control, but only if it can
        /// take focus.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (_describableControl != null && _describableControl.CanFocus)
            {
                _describableControl.Select();
                _describableControl.Focus();
            }
        }
    }
}
