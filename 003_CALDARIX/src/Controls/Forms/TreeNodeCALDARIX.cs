/*
 * Tree node that fills its own Text and ToolTipText from a translation lookup, so tree entries can
 * be localized through the ITranslate contract. Setting the key or namespace hands the value to
 * TranslateFunctions, which stores it through an out argument and returns whether translate should
 * run at once. translate only changes the texts when canUseTranslation reports that every
 * precondition holds.
 */
using System.ComponentModel;
using System.Windows.Forms;
using CALDARIX.Functions;
using CALDARIX.Interfaces;

namespace CALDARIX.Controls.Forms
{
    public class TreeNodeCALDARIX : TreeNode, ITranslate
    {
        /// <summary>
        /// Set by translate after a successful pass and never cleared in this class, so it stays
        /// true even if translation is later switched off.
        /// </summary>
        private bool _isTranlated;
        private string _translationKey = string.Empty;
        private bool _useTranslation = true;
        private string _translationNameSpace = string.Empty;

        /// <summary>
        /// Assigns through the properties so each setter can trigger translate; the key is assigned
        /// first, so a translation started by the key setter still sees the empty namespace.
        /// </summary>
        public TreeNodeCALDARIX(string translationkey, string translationnamespace)
        {
            translationKey = translationkey;
            translationNameSpace = translationnamespace;
        }
        public TreeNodeCALDARIX()
        {
        }
        public void translate()
        {
            if (canUseTranslation)
            {
                Text = TranslateFunctions.getText(this); ;
                ToolTipText = TranslateFunctions.getToolTip(this);

                _isTranlated = true;
            }


        }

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

        [Category("Translation")]
        [DefaultValue("")]
        [Description("Wurde dieses Control schon übersetzt")]
        public string translationKey
        {
            get { return _translationKey; }
            set
            {
                // The helper always assigns the backing field through the out argument, and its
                // boolean result alone decides whether the node is translated right away.
                if (TranslateFunctions.getTranslationKey(this, value, out _translationKey))
                    translate();
            }
        }

        [DefaultValue(true)]
        [Description("Muss dieses Control übersetzt werden")]
        [Category("Translation")]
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
        [Description("Der übersetzte ToolTipText")]
        public string toolTipText
        {
            get { return ToolTipText; }
        }

        [Description("Wurde dieses Control schon übersetzt")]
        [Browsable(true)]
        [Category("Translation")]
        public bool isTranslated { get { return _isTranlated; } }

        [Category("Translation")]
        [DefaultValue("")]
        [Description("Der Namespace für die Übersetung")]
        public string translationNameSpace
        {
            get { return _translationNameSpace; }
            set
            {
                if (TranslateFunctions.getTranslationNameSpace(this, value, out _translationNameSpace))
                    translate();
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("Translation")]
        [DefaultValue(null)]
        public ToolTip toolTip
        {
            // A tree node has no ToolTip control of its own: the getter always yields null and
            // assignments are dropped, while the attributes keep the property out of the property
            // grid and designer code.
            get { return null; }
            set { }
        }
    }
}
