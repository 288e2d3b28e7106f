/*
 * A radio button whose caption and tooltip come from the Language lookup, keyed by translationKey
 * and translationNameSpace. Setting either of these calls translate whenever TranslateFunctions
 * reports success. translate runs only while canUseTranslation holds. It writes the caption,
 * stores the tooltip text, pushes that text to the assigned ToolTip and sets isTranslated.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using CALDARIX.Functions;
using CALDARIX.Helpers;

namespace CALDARIX.Controls.Forms {
    public class RadioButtonCALDARIX : RadioButton, CALDARIX.Interfaces.ITranslate {

        private String _translationKey;
        private String _translationNameSpace;
        private ToolTip _toolTip;

        private Boolean _useTranslation = true;

        public RadioButtonCALDARIX (IContainer container) {
            // A null container is allowed, and the control is then simply not registered.
            if (container != null) { container.Add (this); }
        }

        public RadioButtonCALDARIX () { }

        #region Methodics

        #region execute


        public void execute (MethodInvoker action) {
            // Called off the UI thread, the action is marshalled synchronously through Invoke, and
            // the caller waits until it finishes.
            if (this.InvokeRequired) 
                this.Invoke ((Delegate)action);
            else action.Invoke ();
        }

        #endregion

        #region Translate

        /// <summary>
        /// Versucht das Objekt zu übersetzen. Dazu wird die 
        /// übersetzten Text aus dem Language Objekt geholt
        /// </summary>
        public void translate () {
            if (canUseTranslation) {
                LanguageEntry entry = Language.GetLanguageEntry (this.translationKey, _translationNameSpace);
                // This writes base.Text directly because the overridden Text setter drops values
                // while translation is usable.
                base.Text = entry.text;
                this.toolTipText = entry.toolTip;
                // This has to come after toolTipText is assigned, or the ToolTip would receive the
                // previous text.
                setToolTipText ();
                this.isTranslated = true;
            }
        }

        /// <summary>
        /// Setzt den ToolTip Text
        /// </summary>
        private void setToolTipText () {
            // In the designer the ToolTip is left untouched.
            if (this.DesignMode) return;

            if (_toolTip != null) {
                _toolTip.SetToolTip (this, this.toolTipText);
            }
        }

        #endregion

        #endregion

        #region Properties

        public override string Text {
            get { return base.Text; }
            set {
                // While translation is usable, any assignment to Text is silently ignored, so
                // neither designer nor code can overwrite the translated caption.
                if (!canUseTranslation) base.Text = value;
            }
        }

        [DefaultValue (null)]
        [Category ("Translation")]
        [Description ("Wurde dieses Control schon übersetzt")]
        public String translationKey {
            get { return _translationKey; }
            set {
                // _translationKey takes whatever value TranslateFunctions writes out, and
                // translation is only re-run when it returns true.
                if (TranslateFunctions.getTranslationKey (this, value, out _translationKey)) translate ();
            }
        }

        [Description ("Muss dieses Control übersetzt werden")]
        [Category ("Translation")]
        [DefaultValue (true)]
        public Boolean useTranslation {
            get { return _useTranslation; }
            set {
                if (_useTranslation != value) {
                    _useTranslation = value;
                    // Only a real change triggers translate, so assigning the same value again
                    // does no work.
                    translate ();
                }
            }
        }

        [Category ("Translation")]
        [Description ("Sind alle vorraussetzung da, um die übersetzung zu aktivieren")]
        [DefaultValue (true)]
        public Boolean canUseTranslation {
            get { return TranslateFunctions.canUsetranslation (this); }
        }

        [Category ("Translation")]
        [Description ("Der übersetzte ToolTipText")]
        [Browsable (true)]
        public String toolTipText { get; private set; }

        [Category ("Translation")]
        [Description ("Wurde dieses Control schon übersetzt")]
        [Browsable (true)]
        public Boolean isTranslated { get; private set; }

        [DefaultValue (null)]
        [Category ("Translation")]
        [Description ("Der Namespace für die Übersetung")]
        public String translationNameSpace {
            get { return _translationNameSpace; }
            set {
                // This follows the same pattern as translationKey: the field is written through
                // the out parameter, and a true result re-runs translate.
                if (TranslateFunctions.getTranslationNameSpace(this, value, out _translationNameSpace)) translate ();
                
            }
        }

        [DefaultValue (null)]
        [Category ("Translation")]
        [Description ("ToolTip Control dieses Control")]
        public ToolTip toolTip {
            get { return _toolTip; }
            set {
                _toolTip = value;
                // Pushing the current text right away means the ToolTip can be assigned before or
                // after translation with the same result.
                setToolTipText ();
            }
        }

        #endregion
    }
}
