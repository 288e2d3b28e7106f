/*
 * A DotNetBar DoubleInput wired into the translation system. The key, namespace and useTranslation
 * setters call translate, which sets the watermark from the Language singleton and then refreshes
 * the tooltip, but only when TranslateFunctions.canUsetranslation allows it and the watermark is
 * enabled. Tooltip text is applied only through an attached ToolTip component; without one,
 * setLangaugeToolTip does nothing and the toolTipText setter keeps the old text. Assigning toolTip
 * re-runs the tooltip lookup, so a ToolTip attached after the key and namespace still receives
 * translated text.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevComponents.Editors;
using CALDARIX.Functions;
using CALDARIX.Helpers;
using CALDARIX.Interfaces;

#endregion

namespace CALDARIX.Controls.DotNetBar
{
    /// <summary>
    ///   CALDARIX Double Input
    /// </summary>
    public class DoubleInputCALDARIX : DoubleInput, ITranslate
    {
        #region Variablen

        private string _translationKey;
        private string _toolTipText;
        #endregion

        #region Konstruktor

        /// <summary>
        ///   Standard Konstruktor des DoubleInputCALDARIX
        /// </summary>
        public DoubleInputCALDARIX() : this(null)
        {
        }

        /// <summary>
        ///   Standard Konstruktor des DoubleInputCALDARIX
        /// </summary>
        /// <param name="container">IContainer</param>
        public DoubleInputCALDARIX(IContainer container)
        {
            // With a null container the control simply stays unregistered.
            if (container != null)
            {
                container.Add(this);
            }
        }

        #endregion

        #region Methoden

        /// <summary>
        ///   Action versuchen an den Ui Thread zu binden
        /// </summary>
        /// <param name="action"> Action welche versuch wird </param>
        public void execute(MethodInvoker action)
        {
            // Invoke blocks until the action has run on the control's thread; otherwise the action
            // runs synchronously on the current thread.
            if (InvokeRequired)
            {
                Invoke(action);
                return;
            }
            action.Invoke();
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
            // The tooltip refresh sits inside the watermark check, so with the watermark disabled
            // neither watermark nor tooltip change and isTranslated is left as it was.
            if (canUseTranslation && WatermarkEnabled)
            {
                WatermarkText =
                    Language.Instance().sm_getText2(Language.combineNameSpaceAndKey(translationNameSpace, translationKey));
                setLangaugeToolTip();
                _isTranlated = true;
            }
        }

        private void setLangaugeToolTip()
        {
            // Unlike translate, this path does not check the watermark, which lets the toolTip
            // setter reach it directly.
            if (toolTip != null && canUseTranslation)
            {
                toolTipText =
                    Language.Instance().sm_getTooltipText2(Language.combineNameSpaceAndKey(translationNameSpace, translationKey));
            }
        }

        [Category("Translation"), Description("Wurde dieses Control schon übersetzt"), DefaultValue(null)]
        public string translationKey
        {
            get { return _translationKey; }
            set
            {
                // The helper fills _translationKey through the out parameter; translate runs only
                // when it reports true.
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
                // Assigning the same value again skips translate; switching it off still calls
                // translate, whose effect then rests on canUseTranslation.
                if (_useTranslation == value) return;

                _useTranslation = value;
                translate();
            }
        }


        [Category("Translation"), Description("Wurde dieses Control schon übersetzt"), Browsable(true)]
        public string toolTipText
        {
            get { return _toolTipText; }
            set
            {
                // Without a ToolTip component the text is not even stored, so toolTipText keeps
                // its old value; equal text skips a redundant SetToolTip call.
                if (_toolTip == null || value == _toolTipText) return;

                _toolTipText = value;
                // SetToolTip registers the text for this control on the ToolTip component,
                // replacing any text set for it earlier.
                toolTip.SetToolTip(this, toolTipText);
            }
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

        [Browsable(true), Category("Translation"), Description("Der tooltip"), DefaultValue(null)]
        public ToolTip toolTip
        {
            get { return _toolTip; }
            set
            {
                // Re-assigning the same component does nothing; a different one gets the
                // translated text at once through setLangaugeToolTip.
                if (_toolTip == value) return;

                _toolTip = value;
                setLangaugeToolTip();
            }
        }

        #endregion
    }
}
