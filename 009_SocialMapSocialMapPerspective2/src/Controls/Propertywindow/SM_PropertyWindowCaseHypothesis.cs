/*
 * Edits the case hypothesis as rich text inside a property-window row and keeps it in step with
 * the perspective's case-hypothesis data. sm_init builds the rich text box. sm_loadComponents
 * subscribes to the data's change event, and each later change reloads the box unless this control
 * is the one writing. sm_setValue puts incoming values into the box with its TextChanged handler
 * detached, and user edits go back out as RTF through sm_onContentChanged. The _DisableReload flag
 * links the two directions while a write is in progress, and disposing unsubscribes from the data
 * event.
 */
using System;
using System.Drawing;

namespace SocialMap.SocialMapPerspective2.Controls.Propertywindow
{

    /// <summary>
    /// Hypothesecontrol for the case
    /// </summary>
    public class SM_PropertyWindowCaseHypothesis : Drafts.SM_PropertyWindowControlDraftb, Interfaces.IPropertyWindowLoader, CALDARIX.Interfaces.IPlugin, IDisposable
    {

        /// <summary>
        /// Richtextbox for the hypothesis
        /// </summary>
        CALDARIX.Controls.Forms.RichTextBoxCALDARIX _richTextBox;

        /// <summary>
        /// the actual hypothesis
        /// </summary>
        private String _hypothesis = String.Empty;
        /// <summary>
        /// Container passed to the rich text box's constructor; it exists only after
        /// InitializeComponent has run.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// True only while EventHandler_RichTextBox_TextChanged is sending an edit out; the
        /// data-change handler reads it to skip reloading during that time.
        /// </summary>
        private bool _DisableReload;

        /// <summary>
        /// Builds the rich text box, docks it to fill _PanelControlBase3 and sizes both to 302 by
        /// 137. The constructor is empty, so no member of this class that touches _richTextBox
        /// works before sm_init has called this.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._richTextBox = new CALDARIX.Controls.Forms.RichTextBoxCALDARIX(this.components);
            this._PanelControlBase3.SuspendLayout();
            this._PanelLabels2.SuspendLayout();
            this.SuspendLayout();
            // 
            // _PanelControlBase3
            // 
            this._PanelControlBase3.Controls.Add(this._richTextBox);
            this._PanelControlBase3.Size = new System.Drawing.Size(302, 137);
            // 
            // _richTextBox
            // 
            this._richTextBox.AcceptsTab = false;
            this._richTextBox.AccessibleRole = System.Windows.Forms.AccessibleRole.Text;
            this._richTextBox.AutoWordSelection = false;
            this._richTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._richTextBox.Location = new System.Drawing.Point(0, 0);
            this._richTextBox.Name = "richTextBox1";
            this._richTextBox.ReadOnly = false;
            this._richTextBox.Rtf = "{\\rtf1\\ansi\\ansicpg1252\\deff0\\deflang1031{\\fonttbl{\\f0\\fnil\\fcharset0 Microso" +
    "ft Sans Serif;}}\r\n\\viewkind4\\uc1\\pard\\f0\\fs17\\par\r\n}\r\n";
            this._richTextBox.showMenu = false;
            this._richTextBox.Size = new System.Drawing.Size(302, 137);
            this._richTextBox.TabIndex = 0;
            this._richTextBox.useDefaultCountextMenu = true;
            // 
            // SM_PropertyWindowCaseHypothesis
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "SM_PropertyWindowCaseHypothesis";
            sm_showable = false;
            this._PanelControlBase3.ResumeLayout(false);
            this._PanelLabels2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// StandardType-Constructor
        /// </summary>
        public SM_PropertyWindowCaseHypothesis()
        {

        }

        /// <summary>
        /// initing elements
        /// </summary>
        public override void sm_init()
        {
            // Base initialisation runs first, and InitializeComponent then adds the text box to
            // the base's panels.
            base.sm_init();
            this.InitializeComponent();
        }

        /// <summary>
        /// filling components
        /// </summary>
        public override void sm_loadComponents()
        {
            base.sm_loadComponents();
            // Without visualisation no subscription is made, so data changes do not reach this
            // control.
            if (!sm_visualisation) return;
            // Removing before adding keeps exactly one subscription however often the components
            // are loaded; without the removal each change would reload once per earlier load.
            sm_perspectiveData.sm_caseHypothesis.sm_caseHypothesisChanged -= EventHandler_SM_Data_caseHypothesisChanged;
            sm_perspectiveData.sm_caseHypothesis.sm_caseHypothesisChanged += EventHandler_SM_Data_caseHypothesisChanged;
        }

        /// <summary>
        /// if the hypothesis is changed
        /// </summary>
        private void EventHandler_SM_Data_caseHypothesisChanged(object sender, EventArgs e)
        {
            try
            {
                // Skipped while this control is itself sending an edit, so a change event raised
                // by that write does not reload the box.
                if (!_DisableReload)
                {
                    sm_raiseContentNeeded();
                }
            }
            catch (Exception _Ex)
            {
                // Failures while reloading are logged and shown to the user instead of escaping
                // into the event source.
                CALDARIX.Helpers.DebugLogbook.write(_Ex);
                Core.Functions.SM_MessageBoxFunctions.showMessageBox(_Ex);
            }
        }

        /// <summary>
        /// the contend was needed
        /// </summary>
        public override void sm_raiseContentNeeded()
        {
            // Only the base loading runs here, not this class's sm_loadComponents, so the event
            // subscription is not touched on a reload.
            base.sm_loadComponents();
        }

        /// <summary>
        /// returning the Text-Property
        /// </summary>
        public override string ToString()
        {
            base.sm_loadComponents();
            string _Text = _richTextBox.Text;
            // An empty box gives an empty string, without the label.
            if (_Text != String.Empty)
            {
                if (_Text.Contains(Environment.NewLine))
                {
                    // Each line break is followed by sm_spaces so continuation lines are indented
                    // past the "label : " prefix; a two-line text under a 10-character label gets
                    // 18 spaces before its second line.
                    _Text = _Text.Replace(Environment.NewLine, Environment.NewLine + sm_spaces);
                }
                return (SM_LabelDescription.Text + " : " + _Text);
            }
            return String.Empty;
        }

        /// <summary>
        /// make html-text-word-used spaces to rich-text-text-string <see cref="Core.Functions.SM_CALDARIXFunctions.getWordRichTextString"/> 
        /// </summary>
        private string sm_spaces
        {
            get
            {
                string _Space = String.Empty;
                // Label width plus the three characters of " : ", then increased by itself divided
                // by 2.5 and truncated: a 10-character label gives 13, plus (int)(13 / 2.5) = 5,
                // so 18 spaces.
                int _Length = SM_LabelDescription.Text.Length + 3;
                _Length += (int)(_Length / 2.5f);
                for (int i = 0; i < _Length; i++)
                {
                    _Space += " ";
                }
                return _Space;
            }
        }

        /// <summary>
        /// Set value in sm_control
        /// </summary>
        /// <param name="controlname">string, like this.sm_name in the control</param>
        /// <param name="value">text for the control</param>
        protected override void sm_setValue(string controlname, Models.SM_PropertyWindowValueAccessData value)
        {
            // Detaching TextChanged first keeps programmatic assignments from being sent back as
            // user edits; it is re-attached at the end on every path, including a null value.
            _richTextBox.TextChanged -= EventHandler_RichTextBox_TextChanged;
            if (value != null && value.sm_value != null)
            {
                // A value equal to the current RTF is left alone, so an unchanged value does not
                // rewrite the box.
                if (value.sm_value.ToString() != _richTextBox.Rtf)
                {
                    _CurrentAddValue = true;
                    // A string starting with the RTF header is assigned as RTF; anything else is
                    // treated as plain text.
                    if (value.sm_value.ToString().StartsWith("{\\rtf"))
                    {
                        _richTextBox.Rtf = value.sm_value.ToString();
                    }
                    else
                    {
                        _richTextBox.Text = value.sm_value.ToString();
                        _CurrentAddValue = false;
                    }
                    // _hypothesis stores the plain text just loaded; the TextChanged handler
                    // compares against it to tell real edits from the loaded value.
                    _hypothesis = _richTextBox.Text;
                }
                _CurrentAddValue = false;
            }
            _richTextBox.TextChanged += EventHandler_RichTextBox_TextChanged;
        }

        /// <summary>
        /// if the text has been chenged, the new hypothetis will be set to case
        /// </summary>
        private void EventHandler_RichTextBox_TextChanged(object sender, EventArgs e)
        {
            _DisableReload = true;
            if (_hypothesis != _richTextBox.Text)
            {
                // The content goes out as RTF, keeping formatting, while the comparison uses plain
                // text, so a pure formatting change leaves the text equal to _hypothesis and is
                // not sent.
                sm_onContentChanged(sm_propertyWindowData, _richTextBox.Rtf);
            }
            _DisableReload = false;
        }

        /// <summary>
        /// true if its readonly and look gray
        /// </summary>
        public override bool sm_readOnly
        {
            get
            {
                return base.sm_readOnly;
            }
            set
            {
                base.sm_readOnly = value;
                _richTextBox.ReadOnly = value;
                // Read-only shows light gray; otherwise the window colour is restored only when
                // the control already has a parent.
                if (value == true)
                {
                    _richTextBox.BackColor = Color.LightGray;
                }
                else {
                    if (Parent != null)
                    {
                        _richTextBox.BackColor = SystemColors.Window;
                    }
                }
            }
        }

        #region [.Interface.]
        #region [.Interface: IPropertyWindow.]

        /// <summary>
        /// name of the propertywindow-value
        /// </summary>
        public string sm_propName
        {
            // Also forms the plugin name, giving "propertywindowcontrol_casehypothesisbox".
            get { return "casehypothesisbox"; }
        }
        #endregion

        #region [.Interface: IPlugin.]
        /// <see cref="IPlugin"/>
        public Version minimumCoreVersion
        {
            get { return new Version("2.0.0.1465"); }
        }
        /// <see cref="IPlugin"/>
        public string name
        {
            get { return "propertywindowcontrol_" + sm_propName; }
        }
        #endregion
        #endregion

        /// <remarks/>
        ~SM_PropertyWindowCaseHypothesis()
        {
            // Dispose(false) skips the managed clean-up, because the text box and data objects may
            // already have been finalized.
            Dispose(false);
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_richTextBox != null) _richTextBox.Dispose();
                // Unsubscribing stops the perspective data from holding a reference to this
                // control through its event.
                sm_removeEvents();
            }
            base.Dispose(disposing);
        }

        private void sm_removeEvents()
        {
            // Nothing to remove when the perspective data was never set.
            if (sm_perspectiveData != null)
            {
                sm_perspectiveData.sm_caseHypothesis.sm_caseHypothesisChanged -= EventHandler_SM_Data_caseHypothesisChanged;
            }
        }

        /// <remarks/>
        void IDisposable.Dispose()
        {
            Dispose(true);
            // The finalizer has nothing left to do once managed clean-up has run.
            GC.SuppressFinalize(this);
        }
    }
}
