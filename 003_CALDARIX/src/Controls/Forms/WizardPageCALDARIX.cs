/*
 * Wizard page from the DotNetBar library that takes its title and description from a language
 * entry instead of designer text, following the same ITranslate pattern as the tree node. The key
 * and namespace setters pass their value to TranslateFunctions, which stores it through an out
 * argument and reports whether to translate now. translate then looks up the entry for key and
 * namespace and copies its text to the page title and its tooltip to the page description.
 */
using System.ComponentModel;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using CALDARIX.Functions;
using CALDARIX.Helpers;
using CALDARIX.Interfaces;

namespace CALDARIX.Controls.Forms
{
    public class WizardPageCALDARIX : WizardPage, ITranslate
    {
        private string _translationKey;
        private string _translationNameSpace;
        private bool _useTranslation = true;

        /// <summary>
        /// Adding the page to a designer container ties its disposal to that container; a null
        /// container, as passed by the parameterless constructor, skips the registration.
        /// </summary>
        public WizardPageCALDARIX(IContainer container)
        {
            if (container != null)
            {
                container.Add(this);
            }
        }

        public WizardPageCALDARIX()
            : this(null)
        {
        }
        public void translate()
        {
            if (canUseTranslation)
            {
                // Reads the key through the property but the namespace straight from the field;
                // both start as null here, unlike the empty strings used by the tree node.
                var entry = Language.GetLanguageEntry(translationKey, _translationNameSpace);
                // The base qualifier is needed because inside this class PageTitle and
                // PageDescription name the private auto-properties below, which hide the inherited
                // ones.
                base.PageDescription = entry.toolTip;
                base.PageTitle = entry.text;
                this.isTranslated = true;
            }
        }

        [Browsable(false)]
        private string PageTitle
        {
            get;
            set;
        }

        [Browsable(false)]
        private string PageDescription
        {
            get;
            set;
        }

        [Category("Translation")]
        [Description("Wurde dieses Control schon übersetzt")]
        [DefaultValue(null)]
        public string translationKey
        {
            get { return _translationKey; }
            set
            {
                if (TranslateFunctions.getTranslationKey(this, value, out _translationKey))
                    translate();
            }
        }

        [Description("Muss dieses Control übersetzt werden")]
        [Category("Translation")]
        [DefaultValue(true)]
        public bool useTranslation
        {
            get { return _useTranslation; }
            set
            {
                // Only a real change triggers translate, and translate itself does nothing unless
                // canUseTranslation holds.
                if (_useTranslation != value)
                {
                    _useTranslation = value;
                    translate();
                }
            }

        }

        [Category("Translation")]
        [DefaultValue(true)]
        [Description("Sind alle vorraussetzung da, um die übersetzung zu aktivieren")]
        public bool canUseTranslation
        {
            get
            {
                return TranslateFunctions.canUsetranslation(this);
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string toolTipText
        {
            get;
            private set;
        }
        [Browsable(true)]
        [Description("Wurde dieses Control schon übersetzt")]
        [Category("Translation")]
        public bool isTranslated { get; private set; }

        [Category("Translation")]
        [Description("Der Namespace für die Übersetung")]
        [DefaultValue(null)]
        public string translationNameSpace
        {
            get { return _translationNameSpace; }
            set
            {
                if (TranslateFunctions.getTranslationNameSpace(this, value, out _translationNameSpace))
                    translate();
            }
        }

        [Category("Translation")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("ToolTip Control dieses Control")]
        [DefaultValue(null)]
        [Browsable(false)]
        public ToolTip toolTip { get; set; }
    }
}
