/*
 * Adds translation to a grid button column. When translation is switched on and both a translation
 * key and a namespace are set, translate fills HeaderText and ToolTipText from TranslateFunctions.
 * The setters for key, namespace and useTranslation normalize their value. Each calls translate
 * again only when the value really changes. So the column translates as soon as key and namespace
 * are both present, whichever is set first.
 */
using System.Windows.Forms;

using System.ComponentModel;

using CALDARIX.Functions;
using CALDARIX.Interfaces;
namespace SocialMap.Core.Controls.Subcontrols
{
    /// <summary>
    /// DataGridViewButtonColumn
    /// </summary>
    public class SM_DataGridViewButtonColumn : DataGridViewButtonColumn, ITranslate
    {
        /// <summary>
        /// Becomes true after a successful translate and is never reset, even if useTranslation is
        /// later turned off.
        /// </summary>
        private bool _sm_isTranlated = false;
        [Category("Translation"), Description("Sind alle vorraussetzung da, um die übersetzung zu aktivieren"), DefaultValue(true)]
        public bool canUseTranslation
        {
            get
            {
                // Decided entirely by TranslateFunctions.canUsetranslation. translate below does
                // not consult it and checks the switch, key and namespace itself.
                return TranslateFunctions.canUsetranslation(this);
            }
        }

        #region translate
        /// <summary>
        /// Einführende Methode für SM_Interface
        /// </summary>
        public void translate()
        {
            // Key and namespace must both be non-empty. While either is missing the call does
            // nothing, so setters can call translate before the column is fully configured.
            if (_sm_useTranslation)
            {
                if (translationKey != string.Empty && _sm_translationNameSpace != string.Empty)
                {
                    HeaderText = TranslateFunctions.getText(this);
                    ToolTipText = TranslateFunctions.getToolTip(this);
                    _sm_isTranlated = true;
                }
            }
        }
        #endregion

        #region controlPropertys
        string _sm_translationKey = string.Empty;

        [Category("Translation"), Description("Wurde dieses Control schon übersetzt"), DefaultValue("")]
        public string translationKey
        {
            get
            {
                return _sm_translationKey;
            }
            set
            {
                // Null or empty input is ignored, so an existing key cannot be cleared this way.
                if (string.IsNullOrEmpty(value))
                {
                    return;
                }

                value = value.ToLower().Trim();
                if (value != _sm_translationKey)
                {
                    _sm_translationKey = value.ToLower().Trim();
                    // A key with dots is cut to its part starting at the last dot.
                    if (_sm_translationKey.Contains("."))
                    {
                        int index = _sm_translationKey.LastIndexOf(".");
                        _sm_translationKey = _sm_translationKey.Substring(index);
                    }
                    translate();
                }
            }
        }

        bool _sm_useTranslation = true;
         [Category("Translation"), Description("Muss dieses Control übersetzt werden"), DefaultValue(true)]
        public bool useTranslation
        {
            get
            {
                return _sm_useTranslation;
            }
            set
            {
                // Turning the switch off calls translate, which then does nothing, so the texts
                // already set stay in place.
                if (_sm_useTranslation != value)
                {
                    _sm_useTranslation = value;
                    translate();
                }
            }
        }

        [Category("Translation")]
        [Description("Der übersetzte ToolTipText")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string toolTipText
        {
            get
            {
                // Read-only view of the inherited ToolTipText, which translate writes.
                return base.ToolTipText;
            }
        }

        [Category("Translation"), Description("Wurde dieses Control schon übersetzt"), Browsable(true)]
        public bool isTranslated
        {
            get
            {
                return _sm_isTranlated;
            }
        }

        string _sm_translationNameSpace = string.Empty;
        [Category("Translation"), Description("Der Namespace für die Übersetung"), DefaultValue("")]
        public string translationNameSpace
        {
            get
            {
                return _sm_translationNameSpace;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    return;
                }

                // Dots at both ends are removed before whitespace, e.g. "Main.Forms." becomes
                // "Main.Forms". Unlike the key, case is kept.
                value = value.Trim('.').Trim();
                if (_sm_translationNameSpace != value)
                {
                    _sm_translationNameSpace = value;
                    translate();
                }
            }
        }

        [Category("Translation")]
        [Description("ToolTip Control dieses Control")]
	    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	    [DefaultValue((string)null)]
	    [EditorBrowsable(EditorBrowsableState.Never)]
	    [Browsable(false)]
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
        #endregion
    }
}
