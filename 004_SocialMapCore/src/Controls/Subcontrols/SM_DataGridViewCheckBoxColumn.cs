/*
 * Gives a grid check box column translatable header and tooltip texts through TranslateFunctions.
 * Setting the translation key, the namespace or the useTranslation switch normalizes the value.
 * When the value really changes, the setter calls translate. translate writes HeaderText and
 * ToolTipText only if canUseTranslation allows it, and that decision comes from
 * TranslateFunctions.canUsetranslation. The constructors only pass the three-state choice on to
 * the base column.
 */
using System.Windows.Forms;
using System.ComponentModel;

using CALDARIX.Functions;
using CALDARIX.Interfaces;

namespace SocialMap.Core.Controls.Subcontrols
{
    public class SM_DataGridViewCheckBoxColumn : DataGridViewCheckBoxColumn, ITranslate
    {
        /// <summary>
        /// Becomes true after the first translate that passes canUseTranslation and is never set
        /// back to false.
        /// </summary>
        private bool _sm_isTranlated = false;
        [Category("Translation"), Description("Sind alle vorraussetzung da, um die übersetzung zu aktivieren"), DefaultValue(true)]
        public bool canUseTranslation
        {
            get
            {
                return TranslateFunctions.canUsetranslation(this);
            }
        }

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
                // Null or empty input is ignored, so the key cannot be cleared once set.
                if (string.IsNullOrEmpty(value))
                {
                    return;
                }

                // The key is lowercased and trimmed. A key with dots is then cut to its part
                // starting at the last dot.
                value = value.ToLower().Trim();
                if (value != _sm_translationKey)
                {
                    _sm_translationKey = value.ToLower().Trim();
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
                // Runs translate on every change of the switch. Whether that writes any text
                // depends only on canUseTranslation.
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
                // Read-only mirror of the inherited ToolTipText that translate fills.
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

                // Dots at both ends are removed before whitespace, e.g. "Main.Grid." becomes
                // "Main.Grid". Case is kept.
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

        #region translate
        /// <summary>
        /// Einführende Methode für SM_Interface
        /// </summary>
        public void translate()
        {
            // Unlike the button column, the whole decision rests on
            // TranslateFunctions.canUsetranslation, not on local checks of key, namespace and
            // switch.
            if (canUseTranslation)
            {
                HeaderText = TranslateFunctions.getText(this);
                ToolTipText = TranslateFunctions.getToolTip(this);
                _sm_isTranlated = true;
            }
        }
        #endregion

        /// <summary>
        /// DataGridViewCheckBoxColumn
        /// </summary>
        public SM_DataGridViewCheckBoxColumn()
        {
        }

        /// <summary>
        /// threestate goes to the base DataGridViewCheckBoxColumn, which then allows an
        /// indeterminate check state.
        /// </summary>
        public SM_DataGridViewCheckBoxColumn(bool threestate) : base(threestate) { }
    }
}
