/*
 * Sets the wizard's back, next, finish, cancel and help captions from the translation tables as
 * soon as a translation namespace is assigned. The setter stores the value and then translates
 * right away, so the captions follow the most recently set namespace.
 */
using System.ComponentModel;
using CALDARIX.Helpers;
using DevComponents.DotNetBar;

namespace CALDARIX.Controls.Forms
{
    /// <summary>
    /// Wizard whose button captions come from the translation tables: the keys back, next,
    /// finish, cancel and help under "&lt;translationNameSpace&gt;.buttons". The pages translate
    /// themselves (WizardPageCALDARIX).
    /// </summary>
    public class WizardCALDARIX : Wizard
    {
        private string _translationNameSpace;

        public WizardCALDARIX()
        {
        }

        public WizardCALDARIX(IContainer container)
            : base(container)
        {
        }

        [DefaultValue(null)]
        [Category("Translation")]
        [Description("Der Namespace für die Übersetung")]
        public string translationNameSpace
        {
            get { return _translationNameSpace; }
            set
            {
                _translationNameSpace = value;
                // Assigning the same namespace again reads all five texts again.
                translate();
            }
        }

        private void translate()
        {
            // Without a Language instance or with an empty namespace, the captions keep their
            // current values and are not cleared.
            if (Language.Instance() == null || string.IsNullOrEmpty(_translationNameSpace))
            {
                return;
            }
            // All five button keys are looked up under this one combined namespace.
            string buttons = Language.combineNameSpaceAndKey(_translationNameSpace, "buttons");
            BackButtonText = Language.GetText("back", buttons);
            NextButtonText = Language.GetText("next", buttons);
            FinishButtonText = Language.GetText("finish", buttons);
            CancelButtonText = Language.GetText("cancel", buttons);
            HelpButtonText = Language.GetText("help", buttons);
        }
    }
}
