using CALDARIX.Interfaces;
using System.Windows.Forms;
using System.ComponentModel;
using CALDARIX.Functions;

namespace SocialMap.Core.Controls.Subcontrols
{
    /// <summary>
    /// Bildet eine Spalte ab, welche einen DataGridViewTextBoxCell enthält.
    /// </summary>
    public class SM_DataGridViewTextBoxColumn : DataGridViewTextBoxColumn, ITranslate
    {
        /// <summary>
        /// lokales feld festellen ob das Control schon übersetzt worden ist 
        /// </summary>
        private bool _isTranlated = false;
        /// <summary>
        /// lokales feld für die Key der Übersetzungsdatei
        /// </summary>
        private string _translationKey = string.Empty;
        /// <summary>
        /// lokales Feld feststellen ob überhaupt übersetzt werden muss
        /// </summary>
        private bool _useTranslation = true;
        /// <summary>
        /// lokales feld den namespace der Übersetzung
        /// </summary>
        private string _translationNameSpace = string.Empty;

        /// <summary>
        /// Default Konstruktor
        /// </summary>
        public SM_DataGridViewTextBoxColumn()
        {

        }

        /// <summary>
        /// Wird das Control übersetzt
        /// </summary>
        public void translate()
        {
            // If translation can't be used, the header and tooltip keep their current text and
            // isTranslated is left as it was.
            if (canUseTranslation)
            {
                this.HeaderText =    TranslateFunctions.getText(this);
                this.ToolTipText = TranslateFunctions.getToolTip(this);
                // Nothing ever sets this back to false, so it means "translated at least once".
                _isTranlated = true;
            }
        }

        #region properties

        /// <summary>
        /// Der Namespace für die Übersetung
        /// </summary>
        [Category("Translation"), DefaultValue(""), Description("Der Namespace für die Übersetung")]
        public string translationNameSpace
        {
            get
            {
                return _translationNameSpace;
            }
            set
            {
                // The out parameter is always assigned, so the field is overwritten even when the
                // call returns false and no translation runs.
                if (TranslateFunctions.getTranslationNameSpace(this, value, out _translationNameSpace))
                {
                    translate();
                }
            }
        }

        /// <summary>
        /// ToolTip Control dieses Control
        /// </summary>
        [
         Browsable(false),
         Category("Translation"),
         Description("ToolTip Control dieses Control"),
         DefaultValue(null),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
         EditorBrowsable(EditorBrowsableState.Never)
        ]
        public ToolTip toolTip
        {
            get
            {
                // The column keeps no ToolTip control; the getter always yields null and the
                // setter ignores its value.
                return null;
            }
            set
            {
            }
        }

        /// <summary>
        /// Sind alle vorraussetzung da, um die übersetzung zu aktivieren
        /// </summary>
        [Category("Translation"), DefaultValue(true), Description("Sind alle vorraussetzung da, um die übersetzung zu aktivieren")]
        public bool canUseTranslation
        {
            get
            {
                // This is evaluated on every access and never cached, so the result can change
                // between calls.
                return TranslateFunctions.canUsetranslation(this);
            }
        }

        /// <summary>
        /// Wurde dieses Control schon übersetzt
        /// </summary>
        [
         Category("Translation"),
         Browsable(true),
         Description("Wurde dieses Control schon übersetzt")
        ]
        public bool isTranslated
        {
            get
            {
                return _isTranlated;
            }
        }

        /// <summary>
        /// Der Schlüssel in der Übersetzungsdatei
        /// </summary>
        [Category("Translation"), DefaultValue(""), Description("Wurde dieses Control schon übersetzt")]
        public string translationKey
        {
            get
            {

                return _translationKey;
            }
            set
            {
                // The out parameter overwrites the stored key whatever the return value;
                // translate() only runs on true.
                if (TranslateFunctions.getTranslationKey(this, value, out _translationKey))
                {
                    translate();
                }
            }
        }

        /// <summary>
        /// Muss dieses Control übersetzt werden
        /// </summary>
        [Category("Translation"), DefaultValue(true), Description("Muss dieses Control übersetzt werden")]
        public bool useTranslation
        {
            get
            {
                return _useTranslation;
            }
            set
            {
                // Assigning the same value does nothing. Switching it either way calls
                // translate(), which still checks canUseTranslation.
                if (_useTranslation != value)
                {
                    _useTranslation = value;
                    translate();
                }
            }
        }

        /// <summary>
        /// Der übersetzte ToolTipText
        /// </summary>
        [
         Browsable(false),
         Category("Translation"),
         Description("Der übersetzte ToolTipText"),      
         DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
         EditorBrowsable(EditorBrowsableState.Never)
        ]
        public string toolTipText
        {
            get
            {
                // This is read-only; it reflects whatever translate() last wrote into the base
                // ToolTipText.
                return base.ToolTipText;
            }
        }
        #endregion
    }
}
