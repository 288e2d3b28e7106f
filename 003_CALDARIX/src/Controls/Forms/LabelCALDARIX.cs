/*
 * Extends the WinForms Label so its text and tooltip come from a language entry looked up by
 * translation key and namespace. Changing the key, the namespace or useTranslation calls
 * translate(), which acts only while canUseTranslation is true. The label can be linked to another
 * control through describableControl. That control then follows the label's Enabled state and
 * receives focus when the label is clicked. The label also raises paintBackground after the base
 * background is painted, and execute() runs a delegate on the UI thread.
 */
using System;
using System.Windows.Forms;
using CALDARIX.Helpers;
using CALDARIX.Interfaces;
using System.ComponentModel;
using CALDARIX.Functions;

namespace CALDARIX.Controls.Forms {
    /// <summary>
    /// Diese Label ist übersetzen barr. Mit einem eigenen Translate.
    /// </summary>
    public class LabelCALDARIX : Label, ITranslate {

        #region Events
       
        public event PaintEventHandler paintBackground;

        protected override void OnPaintBackground(PaintEventArgs pevent) {
            // Handlers run after the base background is drawn but before OnPaint draws the text,
            // so anything they draw appears under the caption.
            base.OnPaintBackground(pevent);
            if (paintBackground != null) {
                paintBackground(this, pevent);
            }
        }

        #endregion // Ende Events

        #region Constructor
        /// <summary>
        /// Creates a new Label.
        /// </summary>
        /// <param name="container">The Container wich contains this Label.</param>
        public LabelCALDARIX(IContainer container)
            : base() {
            // Registering with the container ties the label's disposal to it, as designer-created
            // components expect.
            if (container != null) {
                container.Add(this);
            }
        }
        /// <summary>
        /// Creates a new Label.
        /// </summary>
        public LabelCALDARIX()
            : base() {

        }

        #endregion // Ende Constructor

        #region Thread
        /// <summary>
        /// Führe die übergebene Methode im UI-Thread aus.
        /// </summary>
        /// <param name="action">Die Methode die Ausgefführt werden soll.</param>
        public void execute(MethodInvoker action) {
            // Invoke is synchronous, so a calling worker thread blocks until the action has
            // finished on the UI thread.
            if (InvokeRequired) {
                Invoke(action);
            } 
            else {
                action.Invoke();
            }
        }

        
        #endregion // Ende Thread

        #region EnableCheck
        protected override void OnEnabledChanged(EventArgs e) {
            base.OnEnabledChanged(e);
            enableCheck();
        }
        private void enableCheck() {
            // The label's Enabled value is copied to the linked control, so disabling the label
            // also disables, for example, the text box it describes. Controls that are disposed or
            // being disposed are skipped.
            if (_describableControl != null && _describableControl.IsDisposed == false && _describableControl.Disposing == false) {
                _describableControl.Enabled = Enabled;
            }
        }
        #endregion
        #region Translation
      

        /// <summary>
        /// Called when translationKey Change. It get the translated value.
        /// </summary>
        public void translate() {
            if (canUseTranslation) {
                // base.Text is written to bypass the Text setter, which ignores values while
                // translation is usable. The entry's tooltip is stored first and then pushed to
                // the attached ToolTip.
                var le = CALDARIX.Helpers.Language.GetLanguageEntry(translationKey, _translationNameSpace);
                base.Text = le.text;
                toolTipText = le.toolTip;
                setToolTipText();
                isTranslated = true;
            }
        }



        #endregion //Endregion Translation

       
        #region Properties




        public override string Text {
            get {
                return base.Text;
            }
            set {
                if(!canUseTranslation) {
                    base.Text = value;
                }
            }
        }
       
        
        /// <summary>
        /// The Key for the Translation.
        /// </summary>
        private string _translationKey;
        [Description("Wurde dieses Control schon übersetzt")]
        [Category("Translation")]
        [DefaultValue(null)]
        public string translationKey {
            get { return _translationKey; }
            set {
                // Because the field is passed as an out argument, it is overwritten on every
                // assignment, even when getTranslationKey returns false and no translation
                // follows.
                if(TranslateFunctions.getTranslationKey(this, value, out _translationKey)) {
                   
                    // Marshalled through execute so a key set from a worker thread still updates
                    // the label on the UI thread.
                    execute(() =>
                    {
                        translate();
                    });
                }
            }
        }
        /// <summary>
        /// Use The Translations or not.
        /// </summary>
        private bool _useTranslation = true;
        [Category("Translation")]
        [Description("Muss dieses Control übersetzt werden")]
        [DefaultValue(true)]
        public bool useTranslation {
            get
            {
                return _useTranslation;
            }
            set
            {
                if(_useTranslation != value) {
                    _useTranslation = value;
                    // Only a real change retranslates; switching translation off leaves the last
                    // translated text in place.
                    translate();
                }            
            }
        }


        [DefaultValue(true)]
        [Description("Sind alle vorraussetzung da, um die übersetzung zu aktivieren")]
        [Category("Translation")]
        public bool canUseTranslation {
            get {
               return TranslateFunctions.canUsetranslation(this);
            }
        }

        [Description("Der übersetzte ToolTipText")]
        [Category("Translation")]
        public string toolTipText {
            get;
            private set;
        }

        [Description("Wurde dieses Control schon übersetzt")]
        [Browsable(true)]
        [Category("Translation")]
        public bool isTranslated {
            get;
            private set;
        }
        /// <summary>
        /// The Language NameSpace for the Translation.
        /// </summary>
        private string _translationNameSpace;
        [Description("Der Namespace für die Übersetung")]
        [Category("Translation")]
        [DefaultValue(null)]
        public string translationNameSpace {
            get { return _translationNameSpace; }
            set
            {
                // The field is passed as an out argument, so it is overwritten on every
                // assignment. Unlike translationKey, translate runs directly on the calling thread
                // here.
                if(TranslateFunctions.getTranslationNameSpace(this, value, out _translationNameSpace)) {
                    translate();
                }
            }
        }
        #region ToolTip
        private ToolTip _toolTip = null;
        [Category("Translation")]
        [Description("ToolTip Control dieses Control")]
        [DefaultValue(null)]
        public ToolTip toolTip {
            get { return _toolTip; }
            set {
                // The current toolTipText is applied to the newly assigned ToolTip right away, so
                // an earlier translation is not lost.
                _toolTip = value;
                setToolTipText();
            }
        }
     
        private void setToolTipText() {
            // Skipped in the designer, so no runtime tooltip is registered while the form is being
            // edited.
            if(DesignMode == true) { 
                return; 
            }

            if (_toolTip != null) {
                _toolTip.SetToolTip(this, toolTipText);
            }
        }

        #endregion //Endregion ToolTip


        #region Funktions
        /// <summary>
        /// Welche Control Beschreibt der Label
        /// </summary>
        private Control _describableControl;

        [Description("Welche control beschreibt dieses SM_Label")]
        [Category("Appearance")]
        [DefaultValue(null)]
        public Control describableControl {
            get { return _describableControl; }
            set {
                // enableCheck runs at once so the linked control takes on the label's current
                // Enabled state without waiting for a change.
                _describableControl = value;
                enableCheck();
            }
        }


        protected override void OnClick(EventArgs e) {
            base.OnClick(e);
            // CanFocus is false for controls that are hidden or disabled, so clicking the label
            // does nothing in that case.
            if (_describableControl != null && _describableControl.CanFocus) {
                this._describableControl.Select();
                this._describableControl.Focus();
            }
        }






        #endregion
        #endregion
    }
}
