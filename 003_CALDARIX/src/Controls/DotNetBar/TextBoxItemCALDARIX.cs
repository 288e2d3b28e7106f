/*
 * A DotNetBar text box item whose hint and tooltip follow the Language table. The key and
 * namespace setters go through TranslateFunctions and call translate() when it returns true.
 * translate() then puts the entry text into WatermarkText and the tooltip into both Tooltip and
 * toolTipText, and it does nothing while canUseTranslation is false.
 */
using System.ComponentModel;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using CALDARIX.Functions;
using CALDARIX.Helpers;
using CALDARIX.Interfaces;

namespace CALDARIX.Controls.DotNetBar
{
    /// <summary>
    /// TextBoxItem whose hint (WatermarkText) and tooltip come from the translation tables; its Text
    /// stays the typed value.
    /// </summary>
    public class TextBoxItemCALDARIX : TextBoxItem, ITranslate
    {
        /// <summary>
        /// Both start empty rather than null, matching the DefaultValue("") attributes on their
        /// properties.
        /// </summary>
        private string _translationKey = string.Empty;
        private string _translationNameSpace = string.Empty;
        private bool _useTranslation = true;

        public void translate()
        {
            // Skipped when translation cannot be used, so the previous hint and tooltip remain in
            // place.
            if (canUseTranslation)
            {
                LanguageEntry entry = Language.GetLanguageEntry(_translationKey, _translationNameSpace);
                WatermarkText = entry.text;
                // The item's own Tooltip displays the text; toolTipText keeps a readable copy for
                // the translation properties.
                Tooltip = toolTipText = entry.toolTip;
                isTranslated = true;
            }
        }

        #region Properties

        [Category("Translation")]
        [Description("Sind alle vorraussetzung da, um die übersetzung zu aktivieren")]
        [DefaultValue(true)]
        public bool canUseTranslation
        {
            // Evaluated by TranslateFunctions on every read and never cached.
            get { return TranslateFunctions.canUsetranslation(this); }
        }

        [Category("Translation")]
        [Description("Wurde dieses Control schon übersetzt")]
        public bool isTranslated { get; private set; }

        [Category("Translation")]
        [Description("Der übersetzte ToolTipText")]
        public string toolTipText { get; private set; }

        [Category("Translation")]
        [DefaultValue(true)]
        [Description("Muss dieses Control übersetzt werden")]
        public bool useTranslation
        {
            get { return _useTranslation; }
            set
            {
                if (_useTranslation != value)
                {
                    // The lookup runs again only on an actual change of the flag.
                    _useTranslation = value;
                    translate();
                }
            }
        }

        /// <summary>
        /// Unused by an item: its tooltip is Tooltip.
        /// </summary>
        [Category("Translation")]
        [DefaultValue(null)]
        public ToolTip toolTip { get; set; }

        [Category("Translation")]
        [DefaultValue("")]
        [Description("Der Schlüssel für die Übersetzung")]
        public string translationKey
        {
            get { return _translationKey; }
            set
            {
                // The helper stores the key through the out parameter and tells whether the item
                // should be translated right away.
                if (TranslateFunctions.getTranslationKey(this, value, out _translationKey)) translate();
            }
        }

        [Category("Translation")]
        [DefaultValue("")]
        [Description("Der Namespace für die Übersetung")]
        public string translationNameSpace
        {
            get { return _translationNameSpace; }
            set
            {
                // This works the same way as translationKey: the out parameter stores the value
                // and the return value decides whether translate() runs.
                if (TranslateFunctions.getTranslationNameSpace(this, value, out _translationNameSpace)) translate();
            }
        }

        #endregion
    }
}
