/*
 * A Windows Forms control that pairs a checkbox with an integer age input limited to 0 to 120,
 * where the checkbox enables the input. sm_value turns both values into XML text and back through
 * a controller model. The getter first copies the current age and checked state into the
 * controller and then asks it for text. The setter builds a new controller from the text and
 * pushes its values into the controls. Changes to either control raise sm_valueChanged.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace SocialMap.AddictionAnamnesis.Controls.MainControls {
    [DefaultEvent("sm_valueChanged")]
    public class SM_CheckedAgeBox : CALDARIX.Controls.Forms.UserControlCALDARIX, IDisposable {
        #region custom code
        private Models.SM_ControllerCheckAgeBox _controller;

        public string sm_value {
            get {
                if(_controller == null)
                    _controller = new Models.SM_ControllerCheckAgeBox();
                
                _controller.sm_age = sm_age;
                _controller.sm_checked = sm_checked;

                return _controller.sm_getXmlText();
            }
            set {
                _controller = new Models.SM_ControllerCheckAgeBox(value);
                // Each assignment can fire the inner controls' change handlers, so one set may
                // raise sm_valueChanged more than once.
                sm_age = _controller.sm_age;
                sm_checked = _controller.sm_checked;
            }
        }

        public int sm_age {
            get { return _integerInput.Value; }
            set { _integerInput.Value = value; }
        }

        public bool sm_checked {
            get { return _checkBox.Checked; }
            set { _checkBox.Checked = value; }
        }

        public ToolTip sm_toolTip {
            get { return _checkBox.toolTip; }
            // The chained assignment gives both inner controls the same tooltip, but the getter
            // reads only the checkbox's.
            set { _checkBox.toolTip = _integerInput.toolTip = value; }
        }

        private EventHandler _valueChanged;
        [Category("SocialMap")]
        public event EventHandler sm_valueChanged {
            add { _valueChanged += value; }
            remove { _valueChanged -= value; }
        }
        protected void sm_onValueChanged() {
            if (_valueChanged != null) _valueChanged(this, EventArgs.Empty);
        }

        private void EventHandler_integerInput_LostFocus(object sender, EventArgs e) {
            // Leaving the input at zero unchecks the box, which disables the input and raises
            // sm_valueChanged through the CheckedChanged handler.
            if (_integerInput.Value == 0)
                _checkBox.Checked = false;
        }
        private void EventHandler_checkBox_CheckedChanged(object sender, EventArgs e) {
            sm_checkContent();
            sm_onValueChanged();
            
        }
        private void EventHandler_integerInput_ValueChanged(object sender, EventArgs e) {
            sm_onValueChanged();
        }

        private void sm_checkContent() {
            // The input is editable only while checked, and the designer starts it disabled to
            // match the unchecked default.
            _integerInput.Enabled = _checkBox.Checked;
        }
        #endregion custom code

        #region designer
        private System.ComponentModel.IContainer components;
        private CALDARIX.Controls.DotNetBar.CheckBoxCALDARIX _checkBox;
        private CALDARIX.Controls.DotNetBar.IntegerInputCALDARIX _integerInput;

        public SM_CheckedAgeBox() : this(null) { }
        public SM_CheckedAgeBox(System.ComponentModel.IContainer container) {
            if (container != null) container.Add(this);
            InitializeComponent();
            _integerInput.LostFocus += EventHandler_integerInput_LostFocus;
        }
        ~SM_CheckedAgeBox() { Dispose(false); }
        void IDisposable.Dispose() { Dispose(true); GC.SuppressFinalize(this);}
        protected override void Dispose(bool disposing) {
            // Both child controls were created with components, so disposing it releases them too.
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this._checkBox = new CALDARIX.Controls.DotNetBar.CheckBoxCALDARIX(this.components);
            this._integerInput = new CALDARIX.Controls.DotNetBar.IntegerInputCALDARIX(this.components);
            ((System.ComponentModel.ISupportInitialize)(this._integerInput)).BeginInit();
            this.SuspendLayout();
            // _checkBox
            this._checkBox.BackgroundStyle.Class = "TextBoxBorder";
            this._checkBox.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this._checkBox.CheckBoxPosition = DevComponents.DotNetBar.eCheckBoxPosition.Right;
            this._checkBox.Dock = System.Windows.Forms.DockStyle.Left;
            this._checkBox.Location = new System.Drawing.Point(0, 0);
            this._checkBox.Margin = new System.Windows.Forms.Padding(0);
            this._checkBox.Name = "_checkBox";
            this._checkBox.Size = new System.Drawing.Size(14, 20);
            this._checkBox.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this._checkBox.TabIndex = 0;
            this._checkBox.TextVisible = false;
            this._checkBox.CheckedChanged += new System.EventHandler(this.EventHandler_checkBox_CheckedChanged);
            // _integerInput
            this._integerInput.BackgroundStyle.Class = "DateTimeInputBackground";
            this._integerInput.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this._integerInput.BackgroundStyle.MarginLeft = 5;
            this._integerInput.ButtonDropDown.DisplayPosition = 2;
            this._integerInput.ButtonFreeText.Shortcut = DevComponents.DotNetBar.eShortcut.F2;
            this._integerInput.Dock = System.Windows.Forms.DockStyle.Left;
            this._integerInput.Enabled = false;
            this._integerInput.Location = new System.Drawing.Point(14, 0);
            this._integerInput.MaxValue = 120;
            this._integerInput.MinValue = 0;
            this._integerInput.Name = "_integerInput";
            this._integerInput.ShowUpDown = true;
            this._integerInput.Size = new System.Drawing.Size(76, 20);
            this._integerInput.TabIndex = 1;
            this._integerInput.translationKey = "watermark";
            this._integerInput.translationNameSpace = "socialmap.addictionanamnesis.checkedagebox";
            this._integerInput.ValueChanged += new System.EventHandler(this.EventHandler_integerInput_ValueChanged);
            // SM_CheckedAgeBox
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._integerInput);
            this.Controls.Add(this._checkBox);
            this.Name = "SM_CheckedAgeBox";
            this.Size = new System.Drawing.Size(95, 20);
            ((System.ComponentModel.ISupportInitialize)(this._integerInput)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion designer
    }
}
