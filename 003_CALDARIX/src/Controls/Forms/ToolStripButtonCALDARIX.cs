/*
 * Toolbar button whose caption and tooltip come from the translation tables. translate writes both
 * through base.Text and ToolTipText. The overridden Text setter ignores assignments while
 * translation can be used, so designer or code values cannot replace the translated caption. Key
 * and namespace are normalised locally, and any change to them or to useTranslation re-runs
 * translate.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Linq;
using System.Drawing.Design;
using CALDARIX.Helpers;
using CALDARIX.Interfaces;
namespace CALDARIX.Controls.Forms
{
    public class ToolStripButtonCALDARIX : ToolStripButton, ITranslate
    {
        #region translation


        public void translate()
        {
            if (canUseTranslation)
            {
                // Writes base.Text directly because this class's own Text setter would drop the
                // value while canUseTranslation is true.
                base.Text = CALDARIX.Helpers.Language.Instance().sm_getText2(CALDARIX.Helpers.Language.combineNameSpaceAndKey(new string[] { translationNameSpace, translationKey }));
                ToolTipText = CALDARIX.Helpers.Language.Instance().sm_getTooltipText2(CALDARIX.Helpers.Language.combineNameSpaceAndKey(new string[] { translationNameSpace, translationKey }));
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
                // Computed afresh on every read by TranslateFunctions; nothing is cached here.
                return CALDARIX.Functions.TranslateFunctions.canUsetranslation(this);
            }
        }
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                // Assignments are dropped whenever translation is possible and take effect only
                // while canUseTranslation is false.
                if (!canUseTranslation)
                {
                    base.Text = value;
                }
            }
        }
        string _translationKey = string.Empty;
        /// <summary>
        /// Die ID unter welcher die Übersetzung gefunden werden kann
        /// </summary>
        [Description("Wurde dieses Control schon übersetzt")]
        [DefaultValue("")]
        [Category("Translation")]
        public string translationKey
        {
            get
            {
                return _translationKey;
            }
            set
            {
                // A null value throws here. The comparison uses the lowercased, trimmed value,
                // while the stored value also loses leading and trailing dots. For example, "
                // Menu.Save. " compares as "menu.save." and is stored as "menu.save", so assigning
                // it again still counts as a change and re-translates.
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
        [Description("Muss dieses Control übersetzt werden")]
        [DefaultValue(true)]
        [Category("Translation")]
        public bool useTranslation
        {
            get
            {
                return _useTranslation;
            }
            set
            {
                if (_useTranslation != value)
                {
                    // Only an actual change re-runs translate; assigning the current value does
                    // nothing.
                    _useTranslation = value;
                    translate();
                }
            }
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string toolTipText
        {
            get { return null; }
        }
        bool _isTranlated;
        /// <summary>
        /// Wurde dieses Control schon übersetzt
        /// </summary>
        [Description("Wurde dieses Control schon übersetzt")]
        [Category("Translation")]
        [Browsable(true)]
        public bool isTranslated
        {
            get { return _isTranlated; }
        }
        string _translationNameSpace = string.Empty;
        /// <summary>
        /// Der Namespace für die Übersetung
        /// </summary>
        [Description("Der Namespace für die Übersetung")]
        [Category("Translation")]
        [DefaultValue("")]
        public string translationNameSpace
        {
            get { return _translationNameSpace; }
            set
            {
                // Dots are trimmed before whitespace, and case is kept, unlike the key. For
                // example, "app.main." becomes "app.main", but " .app. " keeps its dots because
                // the spaces stop the dot trim. A null value throws.
                value = value.Trim(".".ToArray()).Trim();
                if (_translationNameSpace != value)
                {
                    _translationNameSpace = value;
                    translate();
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ToolTip toolTip
        {
            get { return null; }
            set
            {
                //sollte nicht benutzt werden
            }
        }
        #endregion
        public ToolStripButtonCALDARIX() : base() { }
    }
}
