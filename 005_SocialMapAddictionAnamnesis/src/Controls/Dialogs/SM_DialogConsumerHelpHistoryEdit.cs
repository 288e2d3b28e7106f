/*
 * Lets the user create or edit one help-history entry: a help picked from a combo box, a year, a
 * location and a description. Callers fill sm_addictionData with the list of helps and may pass an
 * existing SM_ConsumerHelpHistoryModel through sm_setConsumeBehavior. sm_onLoad binds the list and
 * then either shows that model or sets the year to the current year. Text and year edits call
 * sm_checkOkButton to enable OK, and sm_getConsumerBehavior writes the controls back into the
 * stored model, creating one only if none was given. The location box is attached to sm_window in
 * sm_onLoad and detached in Dispose, and each focus loss adds its text to sm_window's string
 * collection.
 */
using System;
using System.Windows.Forms;

namespace SocialMap.AddictionAnamnesis.Controls.Dialogs {

    using Core;
    using Core.Controls.Dialogs.Drafts;
    using Data;
    using Models;
    using CALDARIX.Controls.Forms;
    using CALDARIX.Controls.DotNetBar;
    using CALDARIX.Helpers;

    /// <summary>
    /// Summary description for SM_DialogConsumerHelp.
    /// </summary>
    public class SM_DialogConsumerHelpHistoryEdit : SM_DialogDraft, System.IDisposable, Interfaces.IAddictionHelpHistory {

        #region class members...
        /// <summary>
        /// The entry being edited: set by sm_setConsumeBehavior, cleared by sm_clear, and returned
        /// after being changed in place by sm_getConsumerBehavior.
        /// </summary>
        private SM_ConsumerHelpHistoryModel _consumerHelpHistory = null;
        /// <summary>
        /// Source of the helps bound to the combo box in sm_onLoad; if it is null or its list is
        /// empty, the inputs are disabled instead.
        /// </summary>
        private SM_DataHelpHistory _sm_addictionData = null;
        /// <summary>
        /// Read back by sm_isUpdate; its setter also switches the translation keys of the title and
        /// the OK button.
        /// </summary>
        private bool _sm_isUpdate = false;
        private System.ComponentModel.IContainer components = null;
        private LabelCALDARIX _labelYear;
        private IntegerInputCALDARIX _integerInputYear;
        private ComboBoxCALDARIX2 _comboBoxHelp;
        private LabelCALDARIX _labelHelp;
        private LabelCALDARIX _labelLocation;
        private LabelCALDARIX _labelDescription;
        private TextBoxCALDARIX _textBoxLocation;
        private TextBoxCALDARIX _textBoxDescription;
        #endregion


        #region "Destructor"
        /// <summary>
        /// Destructor
        /// </summary>
        ~SM_DialogConsumerHelpHistoryEdit() {
            // The finalizer passes false, so only the base cleanup runs and the controls and
            // sm_window are left untouched.
            Dispose(false);
        }
        #endregion


        #region "Dispose-Methode"
        protected override void Dispose(bool disposing) {

            if (disposing) {
                // Detaches the location box from sm_window, undoing the attach done in sm_onLoad.
                if (sm_window != null) {
                    
                    sm_window.sm_removeStringCollectionFromTextBox(_textBoxLocation);
                }

                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion


        #region "IDisposable-Implementation"
        /// <summary>
        /// Calls through an IDisposable reference come here: the full managed cleanup runs, then
        /// the finalizer is suppressed so it cannot run the cleanup a second time.
        /// </summary>
        void System.IDisposable.Dispose() {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
        #endregion


        #region class eventhandlers...
        void EventHandler_comboBoxAddiction_LostFocus(object sender, EventArgs e) {
            
        }


        void EventHandler_comboBoxAddictionType_SelectedIndexChanged(object sender, EventArgs e) {
            
        }


        void EventHandler_comboBoxAddiction_SelectedIndexChanged(object sender, EventArgs e) {

        }
        #endregion


        #region "Konstruktor"
        /// <summary>
        /// Der Konstruktor der Klasse - verschiedene Daten initialisieren.
        /// </summary>
		public SM_DialogConsumerHelpHistoryEdit() : base() {
            //
            // Der Aufruf ist für den Windows Form-Designer erforderlich.
            //
            InitializeComponent();
            // Hooked up after InitializeComponent because the text box only exists from that point
            // on.
            this._textBoxLocation.LostFocus += this.EventHandler_textBoxLocation_LostFocus;
        }
        #endregion


        #region "Properties"
        #region sm_translation
        /// <summary>
        /// Liefert oder setzt den NameSpace.
        /// </summary>
        public override string translationNameSpace {
            get {
                return base.translationNameSpace;
            }
            set {
                // A null, empty or unchanged value is ignored. Otherwise the value is joined with
                // the "editdialog" key, and the combined namespace is pushed to every label, every
                // input and both buttons so that they all translate under one namespace.
                if (!string.IsNullOrEmpty(value) && (value != base.translationNameSpace)) {
                    base.translationNameSpace = Language.combineNameSpaceAndKey(new string[] { value, "editdialog" });
                    this._labelHelp.translationNameSpace = base.translationNameSpace;
                    this._labelYear.translationNameSpace = base.translationNameSpace;
                    this._labelLocation.translationNameSpace = base.translationNameSpace;
                    this._labelDescription.translationNameSpace = base.translationNameSpace;
                    this._comboBoxHelp.translationNameSpace = base.translationNameSpace;
                    this._integerInputYear.translationNameSpace = base.translationNameSpace;
                    this._textBoxLocation.translationNameSpace = base.translationNameSpace;
                    this._textBoxDescription.translationNameSpace = base.translationNameSpace;
                    this._buttonOk.translationNameSpace = base.translationNameSpace;
                    this._buttonCancel.translationNameSpace = base.translationNameSpace;
                }
            }
        }
        #region sm_addictionData
        /// <summary>
        /// daten für addiction
        /// </summary>
        [System.ComponentModel.Browsable(true), System.ComponentModel.DefaultValue(null), System.ComponentModel.Category("SocialMap")]
        public SM_DataHelpHistory sm_addictionData {
            set {
                _sm_addictionData = value;
            }
            get {
                return _sm_addictionData;
            }
        }
        #endregion
        #endregion
        #endregion


        #region class methods...
        #region sm_getConsumerBehavior
        /// <summary>
        /// Es wird ein Objekt der Addiction Controlle Klasse zurückgegeben.
        /// </summary>
        /// <returns></returns>
        public SM_ConsumerHelpHistoryModel sm_getConsumerBehavior() {
            // Returns null unless the combo box holds an SM_AddictionHelpModel, for example after
            // sm_clear has set SelectedIndex to -1.
            if (_comboBoxHelp.SelectedItem is SM_AddictionHelpModel) {
                // A model loaded by sm_setConsumeBehavior is reused, so the caller's object is
                // updated in place and not copied.
                if (_consumerHelpHistory == null) {
                    _consumerHelpHistory = new SM_ConsumerHelpHistoryModel(_comboBoxHelp.SelectedItem as SM_AddictionHelpModel);
                }
                _consumerHelpHistory.sm_description = this._textBoxDescription.Text;
                _consumerHelpHistory.sm_addictionHelp = _comboBoxHelp.SelectedItem as SM_AddictionHelpModel;
                // The designer limits the year input to 1900 to 3000, which fits in a short.
                _consumerHelpHistory.sm_year = Convert.ToInt16(_integerInputYear.Value);
                _consumerHelpHistory.sm_location = this._textBoxLocation.Text;
                return _consumerHelpHistory;
            }
            return null;
        }
        #endregion


        #region sm_setConsumeBehavior
        /// <summary>
        /// Setzt die Angaben zum Helfer.
        /// </summary>
        public bool sm_setConsumeBehavior(SM_ConsumerHelpHistoryModel consumerHelpHistory) {
            
            // Returns false for a null model or for a model that has no help.
            if (consumerHelpHistory != null && consumerHelpHistory.sm_addictionHelp != null) {
                // The model is stored before the Created check, so a model handed over before the
                // form exists is still shown later by sm_onLoad, even though this call returns
                // false.
                _consumerHelpHistory = consumerHelpHistory;
                if (this.Created) {
                    sm_enableControls(true, true);
                    _comboBoxHelp.SelectedItem = _consumerHelpHistory.sm_addictionHelp;
                    // The bounds are strict: with the 1900 to 3000 range, a year of exactly 1900
                    // or 3000 is not copied and the input keeps its previous value.
                    if (_consumerHelpHistory.sm_year > _integerInputYear.MinValue && _consumerHelpHistory.sm_year < _integerInputYear.MaxValue) {
                        _integerInputYear.Value = _consumerHelpHistory.sm_year;
                        // After a year has been loaded, the year stays editable in this dialog.
                        _integerInputYear.Enabled = true;
                    }
                    _textBoxLocation.Text = _consumerHelpHistory.sm_location;
                    _textBoxDescription.Text = _consumerHelpHistory.sm_description;
                    return true;
                }
            }
            return false;
        }
        #endregion


        #region sm_clear
        /// <summary>
        /// Alle Controles säubern.
        /// </summary>
        public void sm_clear() {
            _consumerHelpHistory = null;
            // Selecting the first item and then -1 leaves the combo box with no selection and no
            // text, so sm_getConsumerBehavior returns null until a new help is chosen.
            if (_comboBoxHelp.Items.Count > 0) {
                _comboBoxHelp.SelectedIndex = 0;
            }
            _comboBoxHelp.Enabled = true;
            _comboBoxHelp.ResetText();
            _comboBoxHelp.SelectedIndex = -1;
            this._textBoxDescription.Text = string.Empty;
            // Clears the year value completely instead of setting it to a number.
            _integerInputYear.ValueObject = null;
            _textBoxLocation.Text = string.Empty;
        }
        #endregion


        #region sm_onLoad
        /// <summary>
        /// Wenn das Fenster startetet, daten eintragen.
        /// </summary>
        protected override void sm_onLoad() {
            base.sm_onLoad();
            // Helps are bound only when the list holds at least one item.
            if (sm_addictionData != null && sm_addictionData.sm_addictionHelps != null && sm_addictionData.sm_addictionHelps.Count > 0) {
                _comboBoxHelp.DataSource = sm_addictionData.sm_addictionHelps;
                // add sm_window to textbox
                if (sm_window != null) {
                    // This attach is undone by the removal in Dispose.
                    sm_window.sm_addStringCollectionToTextBox(_textBoxLocation);
                }
                if (_consumerHelpHistory != null) {
                    // Pushes a model that arrived before the form was created into the controls.
                    sm_setConsumeBehavior(this._consumerHelpHistory);
                }
                else {
                    // New entries start with the current year.
                    _integerInputYear.Value = DateTime.Now.Year;
                }
            }
            else {
                // Without helps, every input and the OK button are disabled; sm_enableControls
                // returns false here, and the combo box is set from that result.
                _comboBoxHelp.Enabled = sm_enableControls(false, false);
                _comboBoxHelp.Text = string.Empty;
            }
        }
        #endregion


        #region sm_isUpdate
        [System.ComponentModel.DefaultValue(false), System.ComponentModel.Browsable(true), System.ComponentModel.Category("SocialMap")]
        public bool sm_isUpdate {
            get {
                return _sm_isUpdate;
            }
            set {
                // Chooses the update wording or the new-entry wording for both the OK button and
                // the dialog title.
                if (value) {
                    this._buttonOk.translationKey = "update";
                    this.translationKey = "text.update";
                }
                else {
                    this._buttonOk.translationKey = "ok";
                    this.translationKey = "text.new";
                }
                _sm_isUpdate = value;
            }
        }
        #endregion
        #region private methods
        #region sm_enableControls
        /// <summary>
        /// sm_enableControls
        /// </summary>
        /// <param name="enable"></param>
        /// <returns></returns>
        private bool sm_enableControls(bool enable, bool helpCombobox) {
            // The combo box follows its own flag, so it can be disabled while the other inputs
            // follow enable; the chained assignment returns enable.
            _comboBoxHelp.Enabled = helpCombobox;
            this._buttonOk.Enabled = enable;
            return _integerInputYear.Enabled = this._textBoxLocation.Enabled = this._textBoxDescription.Enabled = enable;
        }
        #endregion
        #endregion


        #region sm_checkOkButton
        /// <summary>
        /// sm_checkOkButton
        /// </summary>
        public void sm_checkOkButton() {
            // OK needs the location and description boxes enabled, a selected help, a year above
            // zero and a non-empty location; the description itself may be empty.
            this._buttonOk.Enabled = this._textBoxLocation.Enabled && this._textBoxDescription.Enabled &&
                _comboBoxHelp.SelectedIndex > -1 && _integerInputYear.Value > 0 && 
                !string.IsNullOrEmpty(this._textBoxLocation.Text);
        }
        #endregion


        #region textBox events
        void EventHandler_textBox_TextChanged(object sender, System.EventArgs e) {
            sm_checkOkButton();
        }
        void EventHandler_integerInputYear_ValueChanged(object sender, System.EventArgs e) {
            sm_checkOkButton();
        }
        #endregion
        #region EventHandler_textBoxLocation_LostFocus
        /// <summary>
        /// focus weg
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EventHandler_textBoxLocation_LostFocus(object sender, EventArgs e) {
            if (sm_window != null) {
                // Adds the current text on every focus loss, including empty text.
                sm_window.sm_stringCollection.Add(this._textBoxLocation.Text);
            }
        }
        #endregion
        #endregion


        #region Form-Designer generated code

        /// <summary>
        /// Code für die Designerunterstützung
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this._labelYear = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._integerInputYear = new CALDARIX.Controls.DotNetBar.IntegerInputCALDARIX(this.components);
            this._comboBoxHelp = new CALDARIX.Controls.DotNetBar.ComboBoxCALDARIX2(this.components);
            this._labelHelp = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._labelLocation = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._labelDescription = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._textBoxLocation = new CALDARIX.Controls.Forms.TextBoxCALDARIX(this.components);
            this._textBoxDescription = new CALDARIX.Controls.Forms.TextBoxCALDARIX(this.components);
            ((System.ComponentModel.ISupportInitialize)(this._integerInputYear)).BeginInit();
            this.SuspendLayout();
            // 
            // _LabelLoadingTime
            // 
            this._LabelLoadingTime.Location = new System.Drawing.Point(12, 151);
            this._LabelLoadingTime.TabIndex = 0;
            // 
            // _buttonOk
            // 
            this._buttonOk.Enabled = false;
            this._buttonOk.Location = new System.Drawing.Point(175, 151);
            this._buttonOk.TabIndex = 8;
            // 
            // _buttonCancel
            // 
            this._buttonCancel.Location = new System.Drawing.Point(256, 151);
            this._buttonCancel.TabIndex = 9;
            this._buttonCancel.toolTip = this._sm_toolTip;
            // 
            // _labelYear
            // 
            this._labelYear.AutoEllipsis = true;
            this._labelYear.Location = new System.Drawing.Point(9, 38);
            this._labelYear.Name = "_labelYear";
            this._labelYear.Size = new System.Drawing.Size(131, 20);
            this._labelYear.TabIndex = 0;
            this._labelYear.Text = "year";
            this._labelYear.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._labelYear.toolTip = this._sm_toolTip;
            this._labelYear.translationKey = "year";
            this._labelYear.translationNameSpace = "";
            // 
            // _integerInputYear
            // 
            // 
            // 
            // 
            this._integerInputYear.BackgroundStyle.Class = "DateTimeInputBackground";
            this._integerInputYear.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this._integerInputYear.ButtonFreeText.Shortcut = DevComponents.DotNetBar.eShortcut.F2;
            this._integerInputYear.Location = new System.Drawing.Point(140, 38);
            this._integerInputYear.MaxValue = 3000;
            this._integerInputYear.MinValue = 1900;
            this._integerInputYear.Name = "_integerInputYear";
            this._integerInputYear.ShowUpDown = true;
            this._integerInputYear.Size = new System.Drawing.Size(55, 20);
            this._integerInputYear.TabIndex = 3;
            this._integerInputYear.toolTip = this._sm_toolTip;
            this._integerInputYear.translationKey = "year.watermark";
            this._integerInputYear.translationNameSpace = "";
            this._integerInputYear.Value = 1900;
            this._integerInputYear.WatermarkText = "Year";
            this._integerInputYear.ValueChanged += new System.EventHandler(this.EventHandler_integerInputYear_ValueChanged);
            // 
            // _comboBoxHelp
            // 
            this._comboBoxHelp.DisplayMember = "Text";
            this._comboBoxHelp.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this._comboBoxHelp.FormattingEnabled = true;
            this._comboBoxHelp.ItemHeight = 14;
            this._comboBoxHelp.Location = new System.Drawing.Point(140, 12);
            this._comboBoxHelp.Name = "_comboBoxHelp";
            this._comboBoxHelp.Size = new System.Drawing.Size(191, 20);
            this._comboBoxHelp.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this._comboBoxHelp.TabIndex = 1;
            this._comboBoxHelp.toolTip = this._sm_toolTip;
            this._comboBoxHelp.translationKey = "helpname.watermark";
            this._comboBoxHelp.translationNameSpace = "";
            this._comboBoxHelp.WatermarkText = "Help";
            this._comboBoxHelp.SelectedIndexChanged += new System.EventHandler(this.EventHandler_comboBoxAddictionType_SelectedIndexChanged);
            // 
            // _labelHelp
            // 
            this._labelHelp.AutoEllipsis = true;
            this._labelHelp.Location = new System.Drawing.Point(9, 12);
            this._labelHelp.Name = "_labelHelp";
            this._labelHelp.Size = new System.Drawing.Size(131, 20);
            this._labelHelp.TabIndex = 0;
            this._labelHelp.Text = "help";
            this._labelHelp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._labelHelp.toolTip = this._sm_toolTip;
            this._labelHelp.translationKey = "help";
            this._labelHelp.translationNameSpace = "";
            // 
            // _labelLocation
            // 
            this._labelLocation.AutoEllipsis = true;
            this._labelLocation.Location = new System.Drawing.Point(9, 61);
            this._labelLocation.Name = "_labelLocation";
            this._labelLocation.Size = new System.Drawing.Size(131, 20);
            this._labelLocation.TabIndex = 0;
            this._labelLocation.Text = "location";
            this._labelLocation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._labelLocation.toolTip = this._sm_toolTip;
            this._labelLocation.translationKey = "location";
            this._labelLocation.translationNameSpace = "";
            // 
            // _labelDescription
            // 
            this._labelDescription.AutoEllipsis = true;
            this._labelDescription.Location = new System.Drawing.Point(9, 90);
            this._labelDescription.Name = "_labelDescription";
            this._labelDescription.Size = new System.Drawing.Size(131, 20);
            this._labelDescription.TabIndex = 0;
            this._labelDescription.Text = "description";
            this._labelDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._labelDescription.toolTip = this._sm_toolTip;
            this._labelDescription.translationKey = "description";
            this._labelDescription.translationNameSpace = "";
            // 
            // _textBoxLocation
            // 
            // 
            // 
            // 
            this._textBoxLocation.Border.Class = "TextBoxBorder";
            this._textBoxLocation.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this._textBoxLocation.Location = new System.Drawing.Point(140, 63);
            this._textBoxLocation.Name = "_textBoxLocation";
            this._textBoxLocation.Size = new System.Drawing.Size(191, 20);
            this._textBoxLocation.TabIndex = 10;
            this._textBoxLocation.toolTip = this._sm_toolTip;
            this._textBoxLocation.translationKey = "location.watermark";
            this._textBoxLocation.WatermarkText = "Location";
            this._textBoxLocation.TextChanged += new System.EventHandler(this.EventHandler_textBox_TextChanged);
            // 
            // _textBoxDescription
            // 
            // 
            // 
            // 
            this._textBoxDescription.Border.Class = "TextBoxBorder";
            this._textBoxDescription.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this._textBoxDescription.Location = new System.Drawing.Point(140, 92);
            this._textBoxDescription.MaxLength = 200;
            this._textBoxDescription.Multiline = true;
            this._textBoxDescription.Name = "_textBoxDescription";
            this._textBoxDescription.Size = new System.Drawing.Size(191, 40);
            this._textBoxDescription.TabIndex = 11;
            this._textBoxDescription.toolTip = this._sm_toolTip;
            this._textBoxDescription.translationKey = "description.watermark";
            this._textBoxDescription.WatermarkText = "Description";
            this._textBoxDescription.TextChanged += new System.EventHandler(this.EventHandler_textBox_TextChanged);
            // 
            // SM_DialogConsumerHelpHistoryEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(347, 177);
            this.Controls.Add(this._textBoxDescription);
            this.Controls.Add(this._labelHelp);
            this.Controls.Add(this._comboBoxHelp);
            this.Controls.Add(this._integerInputYear);
            this.Controls.Add(this._textBoxLocation);
            this.Controls.Add(this._labelYear);
            this.Controls.Add(this._labelLocation);
            this.Controls.Add(this._labelDescription);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "SM_DialogConsumerHelpHistoryEdit";
            this.Controls.SetChildIndex(this._labelDescription, 0);
            this.Controls.SetChildIndex(this._labelLocation, 0);
            this.Controls.SetChildIndex(this._labelYear, 0);
            this.Controls.SetChildIndex(this._textBoxLocation, 0);
            this.Controls.SetChildIndex(this._integerInputYear, 0);
            this.Controls.SetChildIndex(this._comboBoxHelp, 0);
            this.Controls.SetChildIndex(this._labelHelp, 0);
            this.Controls.SetChildIndex(this._buttonOk, 0);
            this.Controls.SetChildIndex(this._buttonCancel, 0);
            this.Controls.SetChildIndex(this._LabelLoadingTime, 0);
            this.Controls.SetChildIndex(this._textBoxDescription, 0);
            ((System.ComponentModel.ISupportInitialize)(this._integerInputYear)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
