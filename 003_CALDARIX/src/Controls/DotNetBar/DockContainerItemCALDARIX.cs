/*
 * A DotNetBar dock container item whose caption and tooltip come from the translation system.
 * translate fetches a LanguageEntry for translationKey and the namespace, writes its text straight
 * to base.Text and its tooltip into the item's Tooltip, and marks the item translated. While
 * canUseTranslation holds, the overridden Text setter drops assigned values, so only translate can
 * change the caption. Setting the key marshals translate onto the UI thread through execute, while
 * the namespace and useTranslation setters call it directly on the calling thread.
 */
#region

using System;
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
    public class DockContainerItemCALDARIX : DockContainerItem, ITranslate
    {

        #region Konstruktor

        public DockContainerItemCALDARIX(IContainer container)
        {
            if (container != null)
            {
                container.Add(this);
            }
        }

        public DockContainerItemCALDARIX()
        {
        }

        #endregion
        #region Methoden

        /// <summary>
        ///   Action versuchen an den Ui Thread zu binden
        /// </summary>
        /// <param name="action"> Action welche versuch wird </param>
        public void execute(MethodInvoker action)
        {
            // Invoke blocks until the action has run on the owning thread, so its effects are
            // visible when execute returns.
            if (InvokeRequired)
            {
                Invoke(action);
                return;
            }
            // Already on the owning thread, so the action runs synchronously right here.
            action.Invoke();
        }

        #endregion

        #region ITranslate Members


        public void translate()
        {
            if (canUseTranslation)
            {      

                LanguageEntry le = Language.GetLanguageEntry(translationKey, _translationNameSpace);
                // Writes base.Text because the overridden setter would discard the value while
                // translation is allowed.
                base.Text = le.text;
                toolTipText = le.toolTip;
                isTranslated = true;
            }
        }
   
        public override string Text
        {
            get { return base.Text; }
            set
            {
                // Outside translation the value passes through unchanged; otherwise the assignment
                // is silently ignored and the caption can only come from translate.
                if (!canUseTranslation)
                {
                    base.Text = value;
                }
            }
        }

        private string _translationKey;

        [Category("Translation"), Description("Wurde dieses Control schon übersetzt"), DefaultValue(null)]
        public string translationKey
        {
            get { return _translationKey; }
            set
            {
                // A true result from the helper, which also fills _translationKey, triggers
                // translate on the UI thread.
                if (TranslateFunctions.getTranslationKey(this, value, out _translationKey))
                {
                    execute(delegate { translate(); });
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
                if (_useTranslation == value) return;

                _useTranslation = value;
                translate();
            }
        }

        [Category("Translation"), Description("Sind alle vorraussetzung da, um die übersetzung zu aktivieren"),
         DefaultValue(true)]
        public bool canUseTranslation
        {
            get { return TranslateFunctions.canUsetranslation(this); }
        }

        [Category("Translation"), Description("Der übersetzte ToolTipText")]
        public string toolTipText
        {
            // Maps onto the item's own Tooltip property, so the translated tooltip needs no
            // separate backing field.
            get { return Tooltip; }
            private set { Tooltip = value; }
        }

        [Browsable(true), Category("Translation"), Description("Wurde dieses Control schon übersetzt")]
        public bool isTranslated { get; private set; }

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

        [Category("Translation"), Description("ToolTip Control dieses Control"), DefaultValue(null), Browsable(false)]
        public ToolTip toolTip
        {
            // No ToolTip component is exposed here: reads return null and assignments are
            // discarded.
            get { return null; }
            set { }
        }

        #endregion
    }
}
