/*
 * A ListView column header whose caption comes from a language entry. Setting translationKey or
 * translationNameSpace goes through TranslateFunctions, and translate() runs only when the helper
 * returns true. translate() writes the header text and stores the entry's tooltip in toolTipText.
 * A ColumnHeader is not a Control, so toolTip always returns null and ignores assignments. The
 * translated tooltip text is kept, but this class does not display it anywhere.
 */
using System.Windows.Forms;
using System.ComponentModel;
using CALDARIX.Interfaces;
using CALDARIX.Helpers;
using CALDARIX.Functions;

namespace CALDARIX.Controls.Forms
{
    public class ListBoxColumnHeaderCALDARIX : ColumnHeader, ITranslate
    {
        public ListBoxColumnHeaderCALDARIX()
        {
        }

        #region " ITranslateControl Members "
        string _translationKey;
        /// <summary>
        /// Header text is set directly, since this class does not override Text. isTranslated stays
        /// true from then on.
        /// </summary>
        public void translate()
        {
            if (canUseTranslation)
            {
                LanguageEntry c = Language.GetLanguageEntry(translationKey, _translationNameSpace);
                this.Text = c.text;
                this.toolTipText = c.toolTip;
                _isTranlated = true;
            }
        }

        [DefaultValue(null)]
        [Browsable(true)]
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
                // The normalised key is written through the out parameter; retranslation happens
                // only on a true result.
                if (TranslateFunctions.getTranslationKey(this, value, out _translationKey))
                {
                    translate();
                }
            }
        }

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

        /// <summary>
        /// Hidden from the designer and not serialized; only translate() writes it.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string toolTipText { get; private set; }
        
        bool _isTranlated;
        [Category("Translation")]
        [Browsable(true)]
        [Description("Wurde dieses Control schon übersetzt")]
        public bool isTranslated
        {
            get
            {
                return _isTranlated;
            }
        }

        string _translationNameSpace;
        [Browsable(true)]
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

        /// <summary>
        /// Satisfies the interface only: the getter always returns null and the setter discards the
        /// value.
        /// </summary>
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
        #endregion
    }
}
