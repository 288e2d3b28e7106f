/*
 * A DotNetBar ComboTree that takes part in the application's translation scheme. Setting the
 * translation key or namespace, or toggling useTranslation, runs translate. translate looks up the
 * combined namespace and key in the Language singleton and writes the results into the watermark
 * and the stored tooltip text. This happens only when TranslateFunctions.canUsetranslation allows
 * it and the watermark is enabled, and only then is isTranslated set. The toolTip property just
 * holds a ToolTip reference, and translate does not touch it.
 */
#region

using System.ComponentModel;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using CALDARIX.Functions;
using CALDARIX.Helpers;
using CALDARIX.Interfaces;

#endregion

namespace CALDARIX.Controls.DotNetBar
{
    public class ComboTreeCALDARIX : ComboTree, ITranslate
    {
        #region Variablen

        private string _translationKey;
        private string _toolTipText;
        #endregion

        #region Konstruktor

        public ComboTreeCALDARIX() : this(null)
        {
        }

        public ComboTreeCALDARIX(IContainer container)
        {
            // With no container the control is not registered and Images stays unassigned; the
            // parameterless constructor always takes this path.
            if (container == null) return;

            container.Add(this);
            // The ImageList is created with the same container, so the container's disposal also
            // covers it.
            Images = new ImageList(container);
        }

        #endregion

        #region overrides


        protected override void OnCreateControl()
        {
            // A style class that is already set, for example by the designer, is kept; only an
            // empty or null class falls back to the text box border before base creation runs.
            if (string.IsNullOrEmpty(BackgroundStyle.Class))
            {
                BackgroundStyle.Class = "TextBoxBorder";
            }
            base.OnCreateControl();
        }

        #endregion

        #region ITranslate Members

        [Category("Translation"), Description("Sind alle vorraussetzung da, um die übersetzung zu aktivieren"),
         DefaultValue(true)]
        public bool canUseTranslation
        {
            get { return TranslateFunctions.canUsetranslation(this); }
        }

        public void translate()
        {
            // With the watermark disabled nothing changes, so toolTipText and isTranslated keep
            // whatever they held before.
            if (canUseTranslation && WatermarkEnabled)
            {
                WatermarkText =
           Language.Instance().sm_getText2(Language.combineNameSpaceAndKey(translationNameSpace, translationKey));
                _toolTipText =
                Language.Instance().sm_getTooltipText2(Language.combineNameSpaceAndKey(translationNameSpace, translationKey));
                _isTranlated = true;
            }
        }

        [Category("Translation"), Description("Wurde dieses Control schon übersetzt"), DefaultValue(null)]
        public string translationKey
        {
            get { return _translationKey; }
            set
            {
                // The helper writes the backing field through the out parameter; translate runs
                // only when it reports true.
                if (TranslateFunctions.getTranslationKey(this, value, out _translationKey))
                {
                   translate();
                }
            }
        }


        private bool _useTranslation = true;

        [Category("Translation"), Description("Muss dieses Control übersetzt werden"), DefaultValue(true)]
        public bool useTranslation
        {
            get { return _useTranslation; }
            set
            {
                // Assigning the same value again skips translate; turning it off still calls
                // translate, whose effect then rests on canUseTranslation.
                if (_useTranslation == value) return;

                _useTranslation = value;
                translate();
            }
        }

        [Browsable(true), Category("Translation"), Description("Wurde dieses Control schon übersetzt")]
        public string toolTipText
        {
            get { return _toolTipText; }
        }

        private bool _isTranlated;

        [Browsable(true), Category("Translation"), Description("Wurde dieses Control schon übersetzt")]
        public bool isTranslated
        {
            get { return _isTranlated; }
        }

        private string _translationNameSpace;

        [Category("Translation"), Description("Der Namespace für die Übersetung"), DefaultValue(null)]
        public string translationNameSpace
        {
            get { return _translationNameSpace; }
            set
            {
                if (TranslateFunctions.getTranslationNameSpace(this, value, out _translationNameSpace))
                {
                    translate();
                }
            }
        }

        private ToolTip _toolTip;

        [Category("Translation"), Description("Der tooltip"), DefaultValue(null), Browsable(true)]
        public ToolTip toolTip
        {
            get { return _toolTip; }
            set { _toolTip = value; }
        }

        #endregion
    }
}
