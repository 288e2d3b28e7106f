/*
 * Shows a 0–100 percent slider for one track-data result, with min and max captions, a description
 * line that can be edited in place, a "show it" checkbox and an icon for the change method.
 * Assigning sm_trackDataResult copies the model's values into the child controls. After that, each
 * slider, checkbox or description change is written back into the same model and raised as a
 * custom event. Value and checkbox events only fire once the control handle is created.
 * sm_positionateControls lays the children out again whenever size or visibility changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using CALDARIX.Controls.DotNetBar;
using SocialMap.SocialMapPerspective2.Models;
using SocialMap.SocialMapPerspective2.Data;

namespace SocialMap.SocialMapPerspective2.Maincontrols {
    public class SM_Trackbar : System.Windows.Forms.UserControl {
        private System.Windows.Forms.TrackBar _TrackBar;
        private System.Windows.Forms.Label _LabelMinimum;
        private System.Windows.Forms.Label _LabelMaximum;
        private CheckBoxCALDARIX _CheckBoxShowIt;
        private System.Windows.Forms.Label _LabelValue;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolTip SM_ToolTip;
        private System.Windows.Forms.Button _ButtonEdit;
        private System.Windows.Forms.PictureBox _PictureBoxMethod;
        private System.Windows.Forms.TextBox _TextBoxDescription;

        public SM_Trackbar() {
            this.SetStyle(ControlStyles.ContainerControl, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, false);
            InitializeComponent();

            _ButtonEdit.BackgroundImage = SocialMap.Core.Properties.Resources.res_Bitmap_Edit16x16;

            // The designer gives each child its own bright color. Unless DebugLogbook.useLog is
            // set, they all take the control's BackColor here, so the colors only show in the
            // debug layout.
            if (!CALDARIX.Helpers.DebugLogbook.useLog) {
                _ButtonEdit.BackColor = this.BackColor;
                _PictureBoxMethod.BackColor = this.BackColor;
                _CheckBoxShowIt.BackColor = this.BackColor;
                _TrackBar.BackColor = this.BackColor;
                _LabelMinimum.BackColor = this.BackColor;
                _LabelMaximum.BackColor = this.BackColor;
                _LabelValue.BackColor = this.BackColor;
                _TextBoxDescription.BackColor = this.BackColor;
            }
        }

        #region public methods

        /// <summary>
        /// Example: description "Trust", value 40, captions "low" and "high" give "Trust = 40% (low
        /// - high)". The description is trimmed, because sm_description trims it.
        /// </summary>
        public override string ToString() {
            return $"{sm_description} = {sm_value}% ({sm_minimumText} - {sm_maximumText})";
        }

        /// <summary>
        /// Passing true drops the "description = " prefix, giving "40% (low - high)" for the
        /// example above.
        /// </summary>
        public string ToString(bool WithOutDescription) {
            if (WithOutDescription)
                return $"{sm_value}% ({sm_minimumText} - {sm_maximumText})";
            else
                return ToString();
        }

        #endregion

        #region custom events

        /// <summary>
        /// Raised after the slider value has already been written into the model.
        /// </summary>
        public event SM_TrackBarValueChanged sm_trackBarValueChanged;

        /// <summary>
        /// The Created check keeps value changes made while the control is being built and filled
        /// from a model from reaching subscribers.
        /// </summary>
        protected virtual void sm_onTrackBarValueChanged(System.EventArgs e) {
            if (sm_trackBarValueChanged != null && this.Created) {
                sm_trackBarValueChanged(this, e);
            }
        }

        /// <summary>
        /// Raised on a checkbox click so subscribers can veto the change before the checkbox is
        /// flipped.
        /// </summary>
        public event SM_TrackBarShowItChanging sm_trackBarShowItChanging;

        /// <summary>
        /// Subscribers get a fresh CheckBoxEventArgs, not e. If none of them sets CancelAction,
        /// Checked is inverted, which runs the CheckedChanged handler and through it
        /// sm_trackBarShowItChanged. With no subscribers or before creation, nothing is toggled
        /// here.
        /// </summary>
        protected virtual void sm_onTrackBarShowItChanging(System.EventArgs e) {
            if (sm_trackBarShowItChanging != null && this.Created) {
                CheckBoxEventArgs args = new CheckBoxEventArgs();
                this.sm_trackBarShowItChanging(this, args);
                if (!args.CancelAction) {
                    if (!this._CheckBoxShowIt.Checked) {
                        this._CheckBoxShowIt.Checked = true;
                    } else {
                        this._CheckBoxShowIt.Checked = false;
                    }
                }
            }
        }

        public event SM_TrackBarDescriptionChanged sm_trackBardescriptionChanged;

        /// <summary>
        /// Raised after the checkbox state has been copied into the model, and only once the
        /// control is created.
        /// </summary>
        protected virtual void sm_onTrackBarShowItChanged(System.EventArgs e) {
            if (sm_trackBarShowItChanged != null && this.Created) {
                sm_trackBarShowItChanged(this, e);
            }
        }

        public event SM_TrackBarShowItChanged sm_trackBarShowItChanged;

        /// <summary>
        /// Unlike the other raisers this has no Created check, so assigning a description during
        /// setup already notifies subscribers.
        /// </summary>
        protected virtual void sm_onTrackBarDescriptionChanged(System.EventArgs e) {
            if (sm_trackBardescriptionChanged != null) {
                sm_trackBardescriptionChanged(this, e);
            }
        }
        #endregion

        #region control events

        /// <summary>
        /// Stay -1 until a model sets them. They only store the definition's bounds; the slider
        /// range itself does not change.
        /// </summary>
        private int _sm_minimumValue = -1;
        private int _sm_maximumValue = -1;

        /// <summary>
        /// Wired to the slider's ValueChanged, and also called directly by sm_value and
        /// sm_raiseEvents. It refreshes the percent label, then pushes the value into the model if
        /// one is set, then raises the value event.
        /// </summary>
        private void EventHandler_TrackBar_Scroll(object sender, EventArgs e) {
            // update label that shows value
            sm_showValueText();

            // update to datamodel
            if(this._sm_trackDataResult != null) {
                this._sm_trackDataResult.sm_currentValue = this.sm_value;
            }

            // raise custom event
            this.sm_onTrackBarValueChanged(e);
        }

        /// <summary>
        /// Removing twice before the optional add leaves at most one subscription, however often
        /// this is called.
        /// </summary>
        private void sm_enableCheckedEvent(bool enable) {
            this._CheckBoxShowIt.CheckedChanged -= this.EventHandler_ShowItCheckBox_CheckedChanged;
            this._CheckBoxShowIt.CheckedChanged -= this.EventHandler_ShowItCheckBox_CheckedChanged;
            if (enable) {
                this._CheckBoxShowIt.CheckedChanged += this.EventHandler_ShowItCheckBox_CheckedChanged;
            }
        }

        /// <summary>
        /// Copies the checkbox state into the model before announcing it, so subscribers read the
        /// updated model.
        /// </summary>
        private void EventHandler_ShowItCheckBox_CheckedChanged(object sender, System.EventArgs e) {
            // update to datamodel
            if (this._sm_trackDataResult != null) {
                this._sm_trackDataResult.sm_showValueChange = this.sm_showValueChange;
            }

            // raise custom event
            this.sm_onTrackBarShowItChanged(e);
        }

        /// <summary>
        /// Fires on every keystroke while editing and for programmatic assignments, storing the
        /// trimmed text in the model each time.
        /// </summary>
        private void EventHandler_TextBoxDescription_TextChanged(object sender, EventArgs e) {
            // update to datamodel
            if (this._sm_trackDataResult != null) {
                this._sm_trackDataResult.sm_text = this.sm_description;
            }

            // raise custom event
            this.sm_onTrackBarDescriptionChanged(e);
        }

        /// <summary>
        /// The click only asks subscribers through the changing event; the toggle itself is decided
        /// there.
        /// </summary>
        private void EventHandler_ShowItCheckBox_Click(object sender, System.EventArgs e) {
            // raise custom event
            this.sm_onTrackBarShowItChanging(e);
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region designer

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this._TrackBar = new System.Windows.Forms.TrackBar();
            this._LabelMinimum = new System.Windows.Forms.Label();
            this._LabelMaximum = new System.Windows.Forms.Label();
            this._LabelValue = new System.Windows.Forms.Label();
            this.SM_ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this._ButtonEdit = new System.Windows.Forms.Button();
            this._TextBoxDescription = new System.Windows.Forms.TextBox();
            this._PictureBoxMethod = new System.Windows.Forms.PictureBox();
            this._CheckBoxShowIt = new CheckBoxCALDARIX(this.components);
            ((System.ComponentModel.ISupportInitialize)(this._TrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._PictureBoxMethod)).BeginInit();
            this.SuspendLayout();
            // 
            // _TrackBar
            // 
            this._TrackBar.BackColor = System.Drawing.Color.LightGray;
            this._TrackBar.Location = new System.Drawing.Point(0, 20);
            this._TrackBar.Maximum = 100;
            this._TrackBar.Name = "_TrackBar";
            this._TrackBar.Size = new System.Drawing.Size(353, 45);
            this._TrackBar.TabIndex = 0;
            this._TrackBar.Tag = "";
            this._TrackBar.TickFrequency = 10;
            this._TrackBar.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            this._TrackBar.ValueChanged += new System.EventHandler(this.EventHandler_TrackBar_Scroll);
            this._TrackBar.MouseEnter += new System.EventHandler(this.EventHandler_Controls_MouseEnter);
            // 
            // _LabelMinimum
            // 
            this._LabelMinimum.BackColor = System.Drawing.Color.MistyRose;
            this._LabelMinimum.Location = new System.Drawing.Point(0, 58);
            this._LabelMinimum.Margin = new System.Windows.Forms.Padding(0);
            this._LabelMinimum.Name = "_LabelMinimum";
            this._LabelMinimum.Size = new System.Drawing.Size(101, 16);
            this._LabelMinimum.TabIndex = 1;
            this._LabelMinimum.Text = "Min";
            this._LabelMinimum.MouseEnter += new System.EventHandler(this.EventHandler_Controls_MouseEnter);
            // 
            // _LabelMaximum
            // 
            this._LabelMaximum.BackColor = System.Drawing.Color.Salmon;
            this._LabelMaximum.Location = new System.Drawing.Point(248, 58);
            this._LabelMaximum.Name = "_LabelMaximum";
            this._LabelMaximum.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._LabelMaximum.Size = new System.Drawing.Size(101, 16);
            this._LabelMaximum.TabIndex = 2;
            this._LabelMaximum.Text = "Max";
            this._LabelMaximum.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this._LabelMaximum.MouseEnter += new System.EventHandler(this.EventHandler_Controls_MouseEnter);
            // 
            // _LabelValue
            // 
            this._LabelValue.AutoSize = true;
            this._LabelValue.BackColor = System.Drawing.Color.Chocolate;
            this._LabelValue.Location = new System.Drawing.Point(156, 56);
            this._LabelValue.Name = "_LabelValue";
            this._LabelValue.Size = new System.Drawing.Size(54, 13);
            this._LabelValue.TabIndex = 4;
            this._LabelValue.Text = "value";
            this._LabelValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._LabelValue.MouseEnter += new System.EventHandler(this.EventHandler_Controls_MouseEnter);
            // 
            // _ButtonEdit
            // 
            this._ButtonEdit.BackColor = System.Drawing.Color.SpringGreen;
            this._ButtonEdit.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this._ButtonEdit.FlatAppearance.BorderSize = 0;
            this._ButtonEdit.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(255, 192, 128);
            this._ButtonEdit.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(255, 192, 128);
            this._ButtonEdit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._ButtonEdit.Location = new System.Drawing.Point(359, 3);
            this._ButtonEdit.Name = "_ButtonEdit";
            this._ButtonEdit.Size = new System.Drawing.Size(16, 16);
            this._ButtonEdit.TabIndex = 6;
            this._ButtonEdit.UseVisualStyleBackColor = false;
            this._ButtonEdit.Click += new System.EventHandler(this.EventHandler_EditButton_Click);
            this._ButtonEdit.MouseEnter += new System.EventHandler(this.EventHandler_Controls_MouseEnter);
            // 
            // _TextBoxDescription
            // 
            this._TextBoxDescription.BackColor = System.Drawing.Color.Yellow;
            this._TextBoxDescription.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._TextBoxDescription.Location = new System.Drawing.Point(0, 3);
            this._TextBoxDescription.Margin = new System.Windows.Forms.Padding(0);
            this._TextBoxDescription.MaxLength = 299;
            this._TextBoxDescription.ReadOnly = true;
            this._TextBoxDescription.Name = "_TextBoxDescription";
            this._TextBoxDescription.Size = new System.Drawing.Size(355, 13);
            this._TextBoxDescription.TabIndex = 7;
            this._TextBoxDescription.Text = "Text";
            this._TextBoxDescription.TextChanged += new System.EventHandler(this.EventHandler_TextBoxDescription_TextChanged);
            this._TextBoxDescription.Click += new System.EventHandler(this.EventHandler_TextBoxDescription_Click);
            this._TextBoxDescription.KeyDown += new System.Windows.Forms.KeyEventHandler(this.EventHandler_TextBoxDescription_KeyDown);
            this._TextBoxDescription.Leave += new System.EventHandler(this.EventHandler_TextBoxDescription_Leave);
            this._TextBoxDescription.MouseEnter += new System.EventHandler(this.EventHandler_Controls_MouseEnter);
            // 
            // _PictureBoxMethod
            // 
            this._PictureBoxMethod.BackColor = System.Drawing.Color.Wheat;
            this._PictureBoxMethod.Location = new System.Drawing.Point(359, 58);
            this._PictureBoxMethod.MaximumSize = new System.Drawing.Size(16, 16);
            this._PictureBoxMethod.MinimumSize = new System.Drawing.Size(16, 16);
            this._PictureBoxMethod.Name = "_PictureBoxMethod";
            this._PictureBoxMethod.Size = new System.Drawing.Size(16, 16);
            this._PictureBoxMethod.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this._PictureBoxMethod.TabIndex = 8;
            this._PictureBoxMethod.TabStop = false;
            this._PictureBoxMethod.MouseEnter += new System.EventHandler(this.EventHandler_Controls_MouseEnter);
            // 
            // _CheckBoxShowIt
            // 
            this._CheckBoxShowIt.BackColor = System.Drawing.Color.OrangeRed;
            this._CheckBoxShowIt.BackgroundStyle.Class = "";
            this._CheckBoxShowIt.BackgroundStyle.CornerType = eCornerType.Square;
            this._CheckBoxShowIt.Location = new System.Drawing.Point(359, 31);
            this._CheckBoxShowIt.Name = "_CheckBoxShowIt";
            this._CheckBoxShowIt.Size = new System.Drawing.Size(16, 16);
            this._CheckBoxShowIt.TabIndex = 3;
            this._CheckBoxShowIt.CheckedChanged += new System.EventHandler(this.EventHandler_ShowItCheckBox_CheckedChanged);
            this._CheckBoxShowIt.MouseEnter += new System.EventHandler(this.EventHandler_Controls_MouseEnter);
            // 
            // SM_Trackbar
            // 
            this.BackColor = System.Drawing.Color.White;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this._TextBoxDescription);
            this.Controls.Add(this._ButtonEdit);
            this.Controls.Add(this._LabelMinimum);
            this.Controls.Add(this._LabelMaximum);
            this.Controls.Add(this._LabelValue);
            this.Controls.Add(this._TrackBar);
            this.Controls.Add(this._PictureBoxMethod);
            this.Controls.Add(this._CheckBoxShowIt);
            this.Margin = new System.Windows.Forms.Padding(0, 0, 0, 4);
            this.Name = "SM_Trackbar";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Size = new System.Drawing.Size(376, 76);
            ((System.ComponentModel.ISupportInitialize)(this._TrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._PictureBoxMethod)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region properties

        /// <summary>
        /// Caption text only, shown under the left half of the slider.
        /// </summary>
        public string sm_minimumText {
            get {
                return this._LabelMinimum.Text;
            }
            set {
                _LabelMinimum.Text = value;
            }
        }


        public string sm_maximumText {
            get {
                return this._LabelMaximum.Text;
            }
            set {
                _LabelMaximum.Text = value;
            }
        }

        /// <summary>
        /// The setter pins the slider minimum to 0 and just records the value. The slider keeps
        /// working in percent whatever bounds the definition carries.
        /// </summary>
        public int sm_minimumValue {
            get {
                return this._sm_minimumValue;
            }
            set {
                _TrackBar.Minimum = 0;
                _sm_minimumValue = value;
            }
        }

        /// <summary>
        /// Same as the minimum: the slider maximum is kept at 100 and the value is only stored.
        /// </summary>
        public int sm_maximumValue {
            get {
                return this._sm_maximumValue;
            }
            set {
                _TrackBar.Maximum = 100;
                _sm_maximumValue = value;
            }
        }

        /// <summary>
        /// Reads trimmed text but writes it as given. Writing raises TextChanged, which updates the
        /// model.
        /// </summary>
        public string sm_description {
            get {
                return this._TextBoxDescription.Text.Trim();
            }
            set {
                this._TextBoxDescription.Text = value;
            }
        }

        /// <summary>
        /// Shows and enables the edit button together. The getter reads Enabled only.
        /// </summary>
        public bool sm_descriptionEditable {
            get {
                return this._ButtonEdit.Enabled;
            }
            set {
                _ButtonEdit.Visible = _ButtonEdit.Enabled = value;
            }
        }

        /// <summary>
        /// The condition is true only when value differs from the current Enabled state. Setting
        /// the same value again therefore skips the relayout. The description and its edit button
        /// are shown or hidden together.
        /// </summary>
        public bool sm_showDescriptionLabel {
            get {
                return this._TextBoxDescription.Enabled;
            }
            set {
                if (((_TextBoxDescription.Enabled && !value || !_TextBoxDescription.Enabled && value != false))) {
                    _TextBoxDescription.Visible = _TextBoxDescription.Enabled = _ButtonEdit.Visible = _ButtonEdit.Enabled = value;
                    this.sm_positionateControls();
                } 
            }
        }

        /// <summary>
        /// Values outside the slider range (0–100) are ignored without error. Before the handle
        /// exists, the handler is run even for an unchanged value, so the label and model are
        /// filled at setup. Assigning Value already runs the handler through ValueChanged when the
        /// value differs, so in that case it runs twice.
        /// </summary>
        public int sm_value {
            get {
                return this._TrackBar.Value;
            }
            set {
                if (value >= this._TrackBar.Minimum && value <= this._TrackBar.Maximum) {
                    if (_TrackBar.Value != value || !this.Created) {
                        this._TrackBar.Value = value;
                        EventHandler_TrackBar_Scroll(this._TrackBar, EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Setting this raises CheckedChanged, so the model is updated and, once created, the
        /// changed event fires.
        /// </summary>
        public bool sm_showValueChange {
            get {
                return this._CheckBoxShowIt.Checked;
            }
            set {
                this._CheckBoxShowIt.Checked = value;
            }
        }

        /// <summary>
        /// The getter needs both Enabled and Visible; WinForms reports Visible as false while a
        /// parent is hidden. The setter forces false when there is no model or its definition has
        /// change method None.
        /// </summary>
        public bool sm_allowShowValueChange {
            get {
                return this._CheckBoxShowIt.Enabled && this._CheckBoxShowIt.Visible;
            }
            set {
                if(this._sm_trackDataResult == null || this._sm_trackDataResult.sm_trackDataDefinition.sm_changeMethod == SM_TrackbarChangeMethods.None) {
                    value = false;
                }

                _CheckBoxShowIt.Visible = _CheckBoxShowIt.Enabled = value;
                this.sm_positionateControls();
                
            }
        }

        private SM_TrackDataResultModel _sm_trackDataResult;
        public SM_TrackDataResultModel sm_trackDataResult {
            get {
                return this._sm_trackDataResult;
            }
            set {
                // The same instance, null, or a model without a definition is ignored. The model
                // is stored first because the assignments below read it. The slider and
                // description assignments also write their values straight back into it through
                // their handlers.
                if (_sm_trackDataResult != value && value != null && value.sm_trackDataDefinition != null) {
                    // Naming the control after the model's guid lets it be looked up by key in its
                    // parent's Controls.
                    this.Name = value.sm_guid;
                    this._sm_trackDataResult = value;
                    this.sm_value = this._sm_trackDataResult.sm_currentValue;
                    this.sm_description = this._sm_trackDataResult.sm_text;
                    this.sm_minimumText = this._sm_trackDataResult.sm_trackDataDefinition.sm_minimumText;
                    this.sm_maximumText = this._sm_trackDataResult.sm_trackDataDefinition.sm_maximumText;
                    this.sm_minimumValue = this._sm_trackDataResult.sm_trackDataDefinition.sm_minimumValue;
                    this.sm_maximumValue = this._sm_trackDataResult.sm_trackDataDefinition.sm_maximumValue;
                    this.sm_showValueChange = this._sm_trackDataResult.sm_showValueChange;
                    // Descriptions of "linie" elements cannot be edited. Every other element type
                    // gets the edit button.
                    this.sm_descriptionEditable = !(this._sm_trackDataResult.sm_element.sm_elementType == SM_ElementTypes.linie);
                    this.sm_setImage(this._sm_trackDataResult.sm_changeMethod);
                    // The checkbox shows only if both this result's change method and its
                    // definition's method are not None, since the setter checks the definition
                    // again.
                    this.sm_allowShowValueChange = !(this._sm_trackDataResult.sm_changeMethod == SM_TrackbarChangeMethods.None);
                }
            }
        }

        #endregion

        /// <summary>
        /// None hides the icon. A method not listed below keeps whatever image was set before.
        /// ChangeColor reads the stored model's element, so a model must be assigned first.
        /// </summary>
        public void sm_setImage(SM_TrackbarChangeMethods method) {
            this._PictureBoxMethod.Enabled = !(method == SM_TrackbarChangeMethods.None);
            this._PictureBoxMethod.Visible = this._PictureBoxMethod.Enabled;
            if (this._PictureBoxMethod.Enabled) {
                if (method == SM_TrackbarChangeMethods.ChangeColor) {
                    if (this._sm_trackDataResult.sm_element.sm_elementType == SM_ElementTypes.linie) {
                        this._PictureBoxMethod.BackgroundImage = SocialMap.Core.Properties.Resources.res_Bitmap_ChangeColor128x128;
                    } else {
                        this._PictureBoxMethod.BackgroundImage = SocialMap.Core.Properties.Resources.res_Bitmap_ChangeColorSymptom128x128;
                    }
                } else if (method == SM_TrackbarChangeMethods.ChangeThickness) {
                    this._PictureBoxMethod.BackgroundImage = SocialMap.Core.Properties.Resources.res_Bitmap_ChangeThickness128x128;
                } else if (method == SM_TrackbarChangeMethods.ChangeLineStyle) {
                    this._PictureBoxMethod.BackgroundImage = SocialMap.Core.Properties.Resources.res_Bitmap_ChangeLineStyle128x128;
                } 
                this._PictureBoxMethod.BackgroundImageLayout = ImageLayout.Zoom;
            }
        }

        private void sm_showValueText() {
            this._LabelValue.Text = this.sm_value + " %";
        }

        /// <summary>
        /// Sets z-order positions through SetChildIndex, starting at the given index, and returns
        /// the next free one. Example: passing 3 puts the slider at 3 and, if the checkbox is
        /// allowed, the checkbox at 4, returning 5. Otherwise the checkbox goes to 0 and 4 is
        /// returned.
        /// </summary>
        public int sm_setTabIndex(int TabIndex1) {
            Controls.SetChildIndex(_TrackBar, TabIndex1);
            TabIndex1++;
            if (sm_allowShowValueChange) {
                Controls.SetChildIndex(_CheckBoxShowIt, TabIndex1);
                TabIndex1++;
            }
            else {
                Controls.SetChildIndex(_CheckBoxShowIt, 0);
            }
            return TabIndex1;
        }

        /// <summary>
        /// Replays the checkbox and value handlers so the model is refreshed and both changed
        /// events fire once the handle exists. The sender passed is this control, not the child.
        /// </summary>
        public void sm_raiseEvents() {
            if (this.Created) {
                this.EventHandler_ShowItCheckBox_CheckedChanged(this, EventArgs.Empty);
                this.EventHandler_TrackBar_Scroll(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The checkbox, icon and edit button share one right-hand column. For example, with Width
        /// 376, a 16-wide checkbox and a right margin of 3, that column starts at x 357. The slider
        /// and description narrow to leave room for it only when the checkbox or button is shown.
        /// </summary>
        private void sm_positionateControls() {
            int checkboxLeftPost = this.Width - this._CheckBoxShowIt.Width - this._CheckBoxShowIt.Margin.Right;
            int labelsTop = 0;
            if (this.sm_showDescriptionLabel) {
                labelsTop = this._TextBoxDescription.Height;
            }

            // The caption row starts 5 pixels above the slider's bottom edge, so the labels
            // overlap it. OnLoad brings them to the front for that reason.
            int checkboxAndTrackBarhigher = (labelsTop + _TrackBar.Height - 5);

            _TextBoxDescription.Location = new Point(0, 0);
            _TrackBar.Location = new Point(0, labelsTop);

            if (sm_allowShowValueChange) {
                this._CheckBoxShowIt.Left = checkboxLeftPost;
                this._CheckBoxShowIt.Top = (this.Height / 2) - (this._CheckBoxShowIt.Height / 2);
                this._PictureBoxMethod.Left = checkboxLeftPost;
                this._PictureBoxMethod.Top = this.Height - this._PictureBoxMethod.Height - this._PictureBoxMethod.Margin.Bottom;
                _TrackBar.Width = this._CheckBoxShowIt.Left - _TrackBar.Margin.Right - this._CheckBoxShowIt.Margin.Left;
            } else {
                _TrackBar.Width = this.Width;
            }

            if (sm_descriptionEditable) {
                this._ButtonEdit.Left = checkboxLeftPost;
                _TextBoxDescription.Width = _ButtonEdit.Left - _ButtonEdit.Margin.Left - _TextBoxDescription.Margin.Right;
            } else {
                _TextBoxDescription.Width = this.Width;
            }

            // The min and max captions each take half the slider width. The value label is
            // centered on the middle, nudged 2 right and 2 up.
            _LabelMinimum.Location = new Point(0, checkboxAndTrackBarhigher);
            _LabelMinimum.Width = _TrackBar.Size.Width / 2;
            _LabelMaximum.Location = new Point(_TrackBar.Size.Width / 2, checkboxAndTrackBarhigher);
            _LabelMaximum.Width = _TrackBar.Size.Width / 2;
            _LabelValue.Location = new Point((_TrackBar.Size.Width / 2) - (_LabelValue.Size.Width / 2) + 2, _LabelMaximum.Top - 2);
        }

        /// <summary>
        /// Shrinks the height to end at the caption row, keeping the current width.
        /// </summary>
        public void sm_setHeight() {
            this.Size = new System.Drawing.Size(this.Size.Width, this._LabelMaximum.Bottom);
        }

        /// <summary>
        /// Any resize lays the children out again, because their widths and the checkbox column
        /// depend on Width and Height.
        /// </summary>
        protected override void OnSizeChanged(System.EventArgs e) {
            base.OnSizeChanged(e);
            this.sm_positionateControls();

        }

        /// <summary>
        /// Labels and the edit button are raised above the slider they overlap. The percent text is
        /// filled and the height fitted once the control is loaded.
        /// </summary>
        protected override void OnLoad(System.EventArgs e) {
            base.OnLoad(e);
            // reposition
            this._LabelMinimum.BringToFront();
            this._LabelMaximum.BringToFront();
            this._LabelValue.BringToFront();
            this._ButtonEdit.BringToFront();
            this.sm_showValueText();
            sm_setHeight();
        }

        #region parameters

        /// <summary>
        /// If the cursor is over the edit button, the box stays writable. Its Click, which follows
        /// this Leave, then sees the box writable and closes editing, instead of reopening it. A
        /// cursor at exactly the client origin counts as elsewhere.
        /// </summary>
        private void EventHandler_TextBoxDescription_Leave(object sender, EventArgs e) {
            var MousePos = this.PointToClient(Cursor.Position);
            if (MousePos == Point.Empty || this.GetChildAtPoint(MousePos) != this._ButtonEdit) {
                if (sm_descriptionEditable) {
                    this.sm_makeDescriptionReadonly();
                }
            }
        }

        /// <summary>
        /// Enter ends editing. The text already reached the model through TextChanged while typing.
        /// </summary>
        private void EventHandler_TextBoxDescription_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Return) {
                this.sm_makeDescriptionReadonly();
            }
        }

        /// <summary>
        /// Focuses the box and selects all its text so typing replaces it. The highlight colors
        /// mark the edit mode.
        /// </summary>
        private void sm_makeDescriptionWriteable() {
            _TextBoxDescription.Top = 0;
            _TextBoxDescription.Focus();
            _TextBoxDescription.Select();
            _TextBoxDescription.Select(0, _TextBoxDescription.Text.Length);
            _TextBoxDescription.ReadOnly = false;
            _TextBoxDescription.BackColor = System.Drawing.SystemColors.HotTrack;
            _TextBoxDescription.ForeColor = System.Drawing.SystemColors.Window;

        }

        /// <summary>
        /// The ReadOnly guard makes repeated calls harmless. Focus moves to the edit button so the
        /// box no longer holds the caret.
        /// </summary>
        private void sm_makeDescriptionReadonly() {
            if (!_TextBoxDescription.ReadOnly) {
                this._TextBoxDescription.ReadOnly = true;
                this._ButtonEdit.Focus();
                this._ButtonEdit.Select();
                this._TextBoxDescription.BackColor = this.BackColor;
                this._TextBoxDescription.ForeColor = System.Drawing.SystemColors.WindowText;
            }
        }

        /// <summary>
        /// Toggles between editing and read-only.
        /// </summary>
        private void EventHandler_EditButton_Click(object sender, EventArgs e) {
            if (_TextBoxDescription.ReadOnly) {
                this.sm_makeDescriptionWriteable();
            } else {
                this.sm_makeDescriptionReadonly();
            }
        }

        /// <summary>
        /// A click on a description that can't be edited is routed to the read-only path, which
        /// does nothing if it is already read-only.
        /// </summary>
        private void EventHandler_TextBoxDescription_Click(object sender, EventArgs e) {
            if (this.sm_descriptionEditable) {
                this.sm_makeDescriptionWriteable();
            } else {
                this.sm_makeDescriptionReadonly();
            }
        }

        #endregion

        /// <summary>
        /// Reraises a child's MouseEnter as this control's own, so hover handlers on the whole
        /// control also fire over its children.
        /// </summary>
        private void EventHandler_Controls_MouseEnter(object sender, EventArgs e) {
            this.OnMouseEnter(e);
        }
    }

    /// <summary>
    /// Passed to sm_trackBarShowItChanging subscribers. Setting CancelAction to true stops the
    /// checkbox from toggling.
    /// </summary>
    public class CheckBoxEventArgs : EventArgs {
        private Boolean _Cancel;
        public Boolean CancelAction {
            get {
                return _Cancel;
            }
            set {
                _Cancel = value;
            }
        }
    }
}
