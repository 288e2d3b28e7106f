/*
 * A DotNetBar check box that takes its caption and tooltip from the Language table. Setting
 * translationKey or translationNameSpace goes through TranslateFunctions, and when that returns
 * true, translate() runs. translate() looks up the entry only while canUseTranslation holds,
 * writes the caption past the guarded Text setter, and hands the tooltip text to the assigned
 * ToolTip through setToolTipText. Assigning the ToolTip later pushes the stored text at that
 * moment, so the two setters can run in either order.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using CALDARIX.Functions;
using CALDARIX.Helpers;
using DevComponents.DotNetBar.Controls;

namespace CALDARIX.Controls.DotNetBar
{
    /// <summary>
    /// DotNetBar check box whose caption and tooltip come from the shared language table via a
    /// translation key and namespace, like RadioButtonCALDARIX.
    /// </summary>
    public class CheckBoxCALDARIX : CheckBoxX, CALDARIX.Interfaces.ITranslate
    {
        /// <summary>
        /// The key and the namespace are written only through the out parameters of
        /// TranslateFunctions in the property setters below.
        /// </summary>
        private String _translationKey;
        private String _translationNameSpace;
        /// <summary>
        /// Optional. While it is null, the translated tooltip is kept in toolTipText but shown
        /// nowhere.
        /// </summary>
        private ToolTip _toolTip;
        /// <summary>
        /// True by default. Changing it in useTranslation runs translate() again.
        /// </summary>
        private Boolean _useTranslation = true;

        /// <summary>
        /// When a container is given, it takes the control in, so disposing the container also
        /// disposes the check box.
        /// </summary>
        public CheckBoxCALDARIX(IContainer container)
        {
            if (container != null) { container.Add(this); }
        }

        public CheckBoxCALDARIX() { }

        #region Translate

        /// <summary>
        /// Holt Text und ToolTip aus dem Language Objekt, wenn übersetzt werden kann
        /// </summary>
        public void translate()
        {
            // When translation cannot be used, nothing changes: the previous caption, tooltip and
            // isTranslated all stay as they were.
            if (canUseTranslation)
            {
                // base.Text, because the Text setter ignores writes while translation is active.
                LanguageEntry entry = Language.GetLanguageEntry(this.translationKey, _translationNameSpace);
                base.Text = entry.text;
                this.toolTipText = entry.toolTip;
                // Runs after toolTipText is set, so the ToolTip shows the new text rather than the
                // old one.
                setToolTipText();
                this.isTranslated = true;
            }
        }

        private void setToolTipText()
        {
            // At design time the tooltip is not attached to the control.
            if (this.DesignMode) return;

            if (_toolTip != null)
            {
                _toolTip.SetToolTip(this, this.toolTipText);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// While translation can be used, assigned text is dropped so the translated caption stays.
        /// </summary>
        public override string Text
        {
            get { return base.Text; }
            set
            {
                if (!canUseTranslation) base.Text = value;
            }
        }

        [DefaultValue(null)]
        [Category("Translation")]
        [Description("Der Schlüssel für die Übersetzung")]
        public String translationKey
        {
            get { return _translationKey; }
            set
            {
                // The helper stores the key through the out parameter and reports whether to
                // translate now; translate() still checks canUseTranslation itself.
                if (TranslateFunctions.getTranslationKey(this, value, out _translationKey)) translate();
            }
        }

        [Description("Muss dieses Control übersetzt werden")]
        [Category("Translation")]
        [DefaultValue(true)]
        public Boolean useTranslation
        {
            get { return _useTranslation; }
            set
            {
                // Only a real change triggers translate(), so setting the same value again costs
                // no lookup.
                if (_useTranslation != value)
                {
                    _useTranslation = value;
                    translate();
                }
            }
        }

        [Category("Translation")]
        [Description("Sind alle vorraussetzung da, um die übersetzung zu aktivieren")]
        [DefaultValue(true)]
        public Boolean canUseTranslation
        {
            // Evaluated on every read and never cached; both the Text setter and translate() rely
            // on it.
            get { return TranslateFunctions.canUsetranslation(this); }
        }

        [Category("Translation")]
        [Description("Der übersetzte ToolTipText")]
        [Browsable(true)]
        public String toolTipText { get; private set; }

        [Category("Translation")]
        [Description("Wurde dieses Control schon übersetzt")]
        [Browsable(true)]
        public Boolean isTranslated { get; private set; }

        [DefaultValue(null)]
        [Category("Translation")]
        [Description("Der Namespace für die Übersetung")]
        public String translationNameSpace
        {
            get { return _translationNameSpace; }
            set
            {
                if (TranslateFunctions.getTranslationNameSpace(this, value, out _translationNameSpace)) translate();
            }
        }

        [DefaultValue(null)]
        [Category("Translation")]
        [Description("ToolTip Control dieses Control")]
        public ToolTip toolTip
        {
            get { return _toolTip; }
            set
            {
                // Setting the ToolTip immediately shows the current toolTipText on it, including
                // text translated before the ToolTip existed.
                _toolTip = value;
                setToolTipText();
            }
        }

        #endregion
    }
}
