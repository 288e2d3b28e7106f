/*
 * Toolbar combo box that takes only its tooltip from the translation tables. translate looks up
 * the tooltip with SM_GetToolTipText, passing key and namespace separately, and stores it in
 * ToolTipText. The Text property is hidden from the designer and its setter discards every value,
 * so assignments through this item never change the displayed text. Key and namespace are
 * normalised locally, and each change re-runs translate.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Linq;
using System.Drawing.Design;
using System;
using CALDARIX.Helpers;
using CALDARIX.Interfaces;
namespace CALDARIX.Controls.Forms
{
    public class ToolStripComboBoxCALDARIX : ToolStripComboBox, ITranslate
    {
        #region translation


        public void translate()
        {
            if (canUseTranslation)
            {
                // Only the tooltip is translated; the combo box's displayed text is not touched.
                ToolTipText = CALDARIX.Helpers.Language.Instance().SM_GetToolTipText(translationKey, _translationNameSpace);
                _isTranlated = true;
            }
        }

        string _translationKey = string.Empty;
        /// <summary>
        /// Die ID unter welcher die Übersetzung gefunden werden kann
        /// </summary>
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
                // A null value throws here. The comparison uses the lowercased, trimmed value, but
                // the stored value also loses leading and trailing dots. For example, " Size. "
                // compares as "size." and is stored as "size", so the same input counts as a
                // change every time.
                value = value.ToLower().Trim();
                if (value != _translationKey)
                {
                    _translationKey = value.ToLower().Trim().Trim(".".ToArray());
                    translate();
                }
            }
        }
        bool _useTranslation = true;
        /// <summary>
        /// Muss dieses Control übersetzt werden
        /// </summary>
        [Category("Translation")]
        [Description("Muss dieses Control übersetzt werden")]
        [DefaultValue(true)]
        public bool useTranslation
        {
            get
            {
                return _useTranslation;
            }
            set
            {
                // Setting the current value again is a no-op; only a change triggers translate.
                if (_useTranslation != value)
                {
                    _useTranslation = value;
                    translate();
                }
            }
        }

        /// <summary>
        /// Sind alle vorraussetzung da, um die übersetzung zu aktivieren
        /// </summary>
        [Category("Translation")]
        [DefaultValue(true)]
        [Description("Sind alle vorraussetzung da, um die übersetzung zu aktivieren")]
        public bool canUseTranslation
        {
            get
            {
                // Computed afresh on every read by TranslateFunctions; nothing is cached in this
                // class.
                return CALDARIX.Functions.TranslateFunctions.canUsetranslation(this);
            }
        }

        bool _isTranlated;
        /// <summary>
        /// Wurde dieses Control schon übersetzt
        /// </summary>
        [Category("Translation")]
        [Description("Wurde dieses Control schon übersetzt")]
        [Browsable(true)] public bool isTranslated
        {
            get { return _isTranlated; }
        }

        string _translationNameSpace = string.Empty;
        /// <summary>
        /// Der Namespace für die Übersetung
        /// </summary>
        [Category("Translation")]
        [DefaultValue("")]
        [Description("Der Namespace für die Übersetung")]
        public string translationNameSpace
        {
            get { return _translationNameSpace; }
            set
            {
                // Trims dots, then whitespace, and keeps case; for example, "view." becomes
                // "view". A null value throws.
                value = value.Trim(".".ToArray()).Trim();
                if (_translationNameSpace != value)
                {
                    _translationNameSpace = value;
                    translate();
                }
            }
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ToolTip toolTip
        {
            get { return null; }
            set
            {
                //sollte nicht benutzt werden
            }
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string Text
        {
            get
            {
                return base.Text;
            }
            // Empty setter: every assignment, from code or the designer, is discarded, while the
            // getter still returns the base value.
            set
            {
                //bei übersetzung, das Text nicht verwendet werden soll;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string toolTipText
        {
            // Returns whatever translate last stored in ToolTipText, or the base default before
            // any translation pass.
            get { return ToolTipText; }

        }
        #endregion
        public ToolStripComboBoxCALDARIX() : base() { }
    }
}
