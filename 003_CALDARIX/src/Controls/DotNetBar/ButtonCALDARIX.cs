/*
 * A DotNetBar button whose caption and tooltip come from a language entry rather than from
 * assigned text. Setting translationKey or translationNameSpace goes through TranslateFunctions,
 * and translate() runs only when that call returns true. translate() then fetches the
 * LanguageEntry, writes the caption and toolTipText, and pushes the tooltip to the attached
 * ToolTip if there is one. While canUseTranslation is true, assignments to Text are dropped, so
 * the caption can only change through translation. The ThemeAware and Style setters ignore the
 * value they are given and force fixed settings.
 */
#region UsingDirectives
using DevComponents.DotNetBar;
using CALDARIX.Interfaces;
using CALDARIX.Helpers;
using System.Windows.Forms;
using System.ComponentModel;
#endregion

namespace CALDARIX.Controls.DotNetBar
{
    [ToolboxItem(true)]
    public class ButtonCALDARIX : DevComponents.DotNetBar.ButtonX, CALDARIX.Interfaces.ITranslate
    {
        #region Constructor

        /// <summary>
        /// Chains with a null container, so the button is not registered with any container.
        /// </summary>
        public ButtonCALDARIX()
            : this(null)
        {
        }

        /// <summary>
        /// When a container is given, the button adds itself to it, so disposing that container
        /// also disposes the button.
        /// </summary>
        public ButtonCALDARIX(System.ComponentModel.IContainer container)
        {
            // The key and namespace start empty, so translate() has nothing to look up until a
            // caller or the designer sets them.
            _translationKey = string.Empty;
            _useTranslation = true;
            _translationNameSpace = string.Empty;

            if (container != null)
            {
                container.Add(this);
            }

            this.ForeColor = System.Drawing.SystemColors.ControlText;
            // These writes go straight to the base properties and bypass the new ThemeAware and
            // Style members below. The button therefore starts with the VS2005 style, while any
            // later assignment through Style gives StyleManagerControlled.
            base.ThemeAware = true;
            base.Style = DevComponents.DotNetBar.eDotNetBarStyle.VS2005;
        }

        #endregion
        #region " ITranslateControl Members "
        /// <summary>
        /// The ToolTip component that receives the translated tooltip. It may be null, and then
        /// translate() only updates toolTipText.
        /// </summary>
        ToolTip _toolTip;

        /// <summary>
        /// Returns without doing anything unless canUseTranslation is true. It writes base.Text
        /// because the overridden Text setter ignores values while translation is active. The
        /// tooltip and the isTranslated flag come from the same LanguageEntry lookup, done with the
        /// current key and namespace.
        /// </summary>
        public void translate()
        {
            if (canUseTranslation)
            {
                LanguageEntry c = Language.GetLanguageEntry(translationKey, _translationNameSpace);
                base.Text = c.text;
                
                toolTipText = c.toolTip;
                
                if (_toolTip != null)
                {
                    _toolTip.SetToolTip(this, toolTipText);
                }
                isTranslated = true;
            }
        }

        /// <summary>
        /// This is worked out by TranslateFunctions from the control's state each time it is read;
        /// nothing is cached here.
        /// </summary>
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

        string _translationKey;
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
                // The normalised key is written into the field through the out parameter.
                // Retranslation happens only when the helper returns true.
                if (Functions.TranslateFunctions.getTranslationKey(this, value, out _translationKey))
                {
                    translate();
                }
            }
        }

        bool _useTranslation=true;
        [Category("Translation")]
        [DefaultValue(true)]
        [Description("Muss dieses Control übersetzt werden")]
        public bool useTranslation
        {
            get
            {
                return _useTranslation;
            }
            set
            {
                // Only a real change of the flag triggers translate(); setting the same value
                // again does nothing.
                if (_useTranslation != value)
                {
                    _useTranslation = value;
                    translate();
                }
            }

        }
        /// <summary>
        /// Written only by translate(), so it stays null until the first successful translation.
        /// </summary>
        [Category("Translation")]
        [Description("Der übersetzte ToolTipText")]
        public string toolTipText
        {
            get;
            private set;
        }

        /// <summary>
        /// Set to true after the first successful translate() and never reset by this class.
        /// </summary>
        [Description("Wurde dieses Control schon übersetzt")]
        [Browsable(true)]
        [Category("Translation")]
        public bool isTranslated
        {get;private set;}

        string _translationNameSpace;
        [Description("Der Namespace für die Übersetung")]
        [DefaultValue("")]
        [Category("Translation")]
        public string translationNameSpace
        {
            get
            {
                return _translationNameSpace;
            }
            set
            {
                if (Functions.TranslateFunctions.getTranslationNameSpace(this, value, out _translationNameSpace))
                {
                    translate();
                }
            }
        }

        /// <summary>
        /// While canUseTranslation is true, assigned values are silently discarded and the caption
        /// stays as translate() set it.
        /// </summary>
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                if (!canUseTranslation)
                {
                    base.Text = value;
                }
            }
        }

        /// <summary>
        /// The setter only stores the component. The tooltip text is applied to it on the next
        /// translate().
        /// </summary>
        [Category("Translation")]
        [DefaultValue(null)]
        [Description("ToolTip Control dieses Control")]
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
        /// <summary>
        /// Runs the delegate on the control's UI thread. From another thread, Invoke marshals it
        /// and waits for it to finish; on the UI thread it is called directly.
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

        #region " Style Member "
        /// <summary>
        /// The setter ignores value and always sets base.ThemeAware to true.
        /// </summary>
        [DevCoBrowsable(true)]
        [Category("Appearance"), Description("Specifies whether button is drawn using Themes when running on OS that supports themes like Windows XP."), DefaultValue(true), Browsable(true)]
        public new bool ThemeAware
        {
            get
            {
                return base.ThemeAware;
            }
            set
            {
                base.ThemeAware = true;
            }
        }
        /// <summary>
        /// The setter ignores value and always assigns StyleManagerControlled. The getter returns
        /// the actual base style, which is VS2005 right after construction.
        /// </summary>
        [Category("Appearance"), Description("Specifies the visual style of the button."), DefaultValue(eDotNetBarStyle.StyleManagerControlled), Browsable(true)]
        public new eDotNetBarStyle Style
        {
            get
            {
                return base.Style;
            }

            set
            {
                base.Style =  DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            }
        }
        #endregion
    }
}
