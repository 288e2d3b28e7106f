/*
 * Contract for translatable controls. The parameterless translate() is its only action. The other
 * members expose translation state and settings, grouped under the "Translation" category in the
 * property grid.
 */
namespace CALDARIX.Interfaces
{
    using System.ComponentModel;
    using System.Windows.Forms;

    public interface ITranslate
    {
        /// <summary>
        /// DefaultValue only tells the designer which value to treat as default for reset and
        /// serialization. It assigns nothing, so an implementer's own initial value must match it
        /// (true here).
        /// </summary>
        [Category("Translation")]
        [DefaultValue(true)]
        [Description("Sind alle vorraussetzung da, um die übersetzung zu aktivieren")]
        bool canUseTranslation { get; }

        [Category("Translation")]
        [DefaultValue(false)]
        [Description("Wurde dieses Control schon übersetzt")]
        bool isTranslated { get; }

        void translate();

        [Category("Translation")]
        [Description("Der übersetzte ToolTipText")]
        string toolTipText { get; }

        [Category("Translation")]
        [DefaultValue(true)]
        [Description("Muss dieses Control übersetzt werden")]
        bool useTranslation { get; set; }

        /// <summary>
        /// With DefaultValue(null), the designer does not serialize an unset ToolTip.
        /// </summary>
        [Category("Translation")]
        [DefaultValue(null)]
        [Description("ToolTip Control dieses Control")]
        System.Windows.Forms.ToolTip toolTip { get; set; }

        /// <summary>
        /// DefaultValue("") means an empty key is not written by the designer.
        /// </summary>
        [Category("Translation")]
        [DefaultValue("")]
        [Description("Wurde dieses Control schon übersetzt")]
        string translationKey { get; set; }

        [Category("Translation")]
        [DefaultValue("")]
        [Description("Der Namespace für die Übersetung")]
        string translationNameSpace { get; set; }
    }
}
