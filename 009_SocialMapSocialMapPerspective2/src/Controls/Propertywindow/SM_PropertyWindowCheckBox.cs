/*
 * A property-window row that shows one boolean value as a checkbox beside its description label.
 * Values come in through sm_raiseContentNeeded or the sm_value setter, and user clicks report back
 * through sm_onContentChanged unless the row is read-only. sm_init must run before other members,
 * because InitializeComponent creates _checkBox and hooks its event.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SocialMap.SocialMapPerspective2.Controls.Propertywindow.Drafts;
using SocialMap.SocialMapPerspective2.Interfaces;
using SocialMap.SocialMapPerspective2.Models;


namespace SocialMap.SocialMapPerspective2.Controls.Propertywindow
{
    public class SM_PropertyWindowCheckBox : SM_PropertyWindowControlDraftb, IPropertyWindowLoader, IDisposable
    {
        private DevComponents.DotNetBar.Controls.CheckBoxX _checkBox;

        #region Constructor
        public SM_PropertyWindowCheckBox()
        {
        }
        public override void sm_init()
        {
            base.sm_init();
            InitializeComponent();
        }
        #endregion
        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing && null != _checkBox)
            {
                _checkBox.Dispose();
            }
            base.Dispose(disposing);
        }
        ~SM_PropertyWindowCheckBox()
        {
            Dispose(false);
        }
        /// <summary>
        /// Called through the interface, this disposes the checkbox and stops the finalizer from
        /// running; the finalizer passes false, so it leaves _checkBox alone.
        /// </summary>
        void IDisposable.Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
        #region Events
        private void EventHandler_checkBox_CheckedChanged(object sender, EventArgs e)
        {
            if (!sm_readOnly)
            {
                // sm_value reads the box too, so both value arguments carry the new checked state.
                sm_onContentChanged(this, new SM_PropertyWindowValueData(sm_propertyWindowData, sm_value, _checkBox.Checked, null));
            }
        }
        #endregion
        #region Functions
        /// <summary>
        /// for buildin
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
                // The getter only reads the base value, so this line is the one that keeps the box
                // in step with read-only mode.
                _checkBox.Enabled = !value;
            }
        }
        public override void sm_raiseContentNeeded()
        {
            if (!sm_isDesigneMode)
            {
                // In design mode nothing is fetched, so the box keeps whatever state it has.
                sm_setValue(this.Name, sm_onContentNeeded(this, sm_propertyWindowData));
            }
        }
        protected override void sm_setValue(string controlname, SM_PropertyWindowValueAccessData value)
        {
            if (null != value)
            {
                sm_setValue(value.sm_value);
            }
        }
        public void sm_setValue(object checkState)
        {
            // _CurrentAddValue is true only while the assignment runs and is reset straight after.
            _CurrentAddValue = true;
            _checkBox.Checked = sm_isTrue(checkState);
            _CurrentAddValue = false;
        }
        #endregion
        #region Properties
        public override Object sm_value
        {
            get
            {
                return _checkBox.Checked;
            }
            set
            {
                // The box is cleared first, so null or any text other than true or false ends
                // unchecked; for example "yes" gives false.
                _checkBox.Checked = false;
                if (null != value)
                {
                    if (value.ToString().ToLower() == Boolean.TrueString.ToLower())
                    {
                        _CurrentAddValue = true;
                        _checkBox.Checked = true;
                        _CurrentAddValue = false;
                    }
                    else if (value.ToString().ToLower() == Boolean.FalseString.ToLower())
                    {
                        _CurrentAddValue = true;
                        _checkBox.Checked = false;
                        _CurrentAddValue = false;
                    }
                }
            }
        }
        public string sm_propName { get { return "checkbox"; } }
        /// <summary>
        /// The new keyword hides the base member, so a caller typed as the base class gets the base
        /// version.
        /// </summary>
        public new Version minimumCoreVersion { get { return new Version(2, 0, 0, 1465); } }
        #endregion

        public bool sm_isTrue(object value)
        {
            // The check is case-insensitive text: "True" or a bool true give true, while null, "1"
            // or "yes" give false.
            return null != value && value.ToString().ToLower() == "true";
        }

        public override string ToString()
        {
            // The value is fetched again from the handler, not read from the box; the result is
            // the label text, " : " and the translated word for "true" or "false", or empty when
            // no value comes back.
            SM_PropertyWindowValueAccessData acccessData = sm_onContentNeeded(this, sm_propertyWindowData);
            if (null != acccessData && null != acccessData.sm_value)
            {
                return SM_LabelDescription.Text + " : " + sm_language.SM_GetText(sm_isTrue(acccessData.sm_value).ToString().ToLower(), "words");
            }
            return string.Empty;
        }

        #region IPluginFunction
        /// <summary>
        /// The name of the PropertyWindowControl
        /// </summary>
        public string name
        {
            // For example, this gives "propertywindowcontrol_checkbox".
            get { return "propertywindowcontrol_" + sm_propName; }
        }
        #endregion

        #region Designer
        private void InitializeComponent()
        {
            this._checkBox = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this._PanelControlBase3.SuspendLayout();
            this._PanelLabels2.SuspendLayout();
            this.SuspendLayout();
            // 
            // _PanelControlBase3
            // 
            this._PanelControlBase3.Controls.Add(this._checkBox);
            this._PanelControlBase3.Size = new Size(298, 21);
            // 
            // SM_LabelDescription
            // 
            this.SM_LabelDescription.Size = new Size(198, 21);
            // 
            // _PanelLabels2
            // 
            this._PanelLabels2.Size = new Size(198, 21);
            // 
            // _checkBox
            // 
            this._checkBox.AutoSize = false;
            this._checkBox.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this._checkBox.Location = new Point(0, 0);
            this._checkBox.Margin = new Padding(0);
            this._checkBox.Name = "_checkBox";
            this._checkBox.Size = new Size(20, 15);
            this._checkBox.TabIndex = 0;
            this._checkBox.CheckedChanged += new EventHandler(this.EventHandler_checkBox_CheckedChanged);
            // 
            // SM_PropertyWindowCheckBox
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.Name = "SM_PropertyWindowCheckBox";
            this.Size = new Size(496, 22);
            this.sm_showable = false;
            this._PanelControlBase3.ResumeLayout(false);
            this._PanelControlBase3.PerformLayout();
            this._PanelLabels2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
