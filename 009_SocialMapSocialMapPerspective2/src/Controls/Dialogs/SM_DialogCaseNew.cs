/*
 * Collects a record key and a case name for a new case, and enables OK only while both trimmed
 * fields are non-blank. Enter or Escape in either text box calls the OK or cancel handler. On OK,
 * sm_onOkButtonClick looks up both values in sm_perspectiveData.sm_caseData. It returns true only
 * when neither value exists yet; otherwise it shows a warning and selects the clashing field. For
 * that reason sm_perspectiveData must be set before OK is pressed.
 */
using System;
using System.Windows.Forms;
using CALDARIX.Functions;
using SocialMap.Core.Controls.Dialogs.Drafts;
using SocialMap.SocialMapPerspective2.Data;
using SocialMap.SocialMapPerspective2.Interfaces;

namespace SocialMap.SocialMapPerspective2.Controls.Dialogs {
    /// <summary>
    /// Dialog zum anlegen oder öffnen einer neuen akte
    /// </summary>
    public class SM_DialogCaseNew : SM_DialogDraft, IxSocialMapPerspectiveData {
        /// <summary>
        /// Submodulname
        /// </summary>
        public const string MODULENAME = "NewWindow";
        #region membervariabeles

        /// <summary>
        /// Aktenname
        /// </summary> 
        private CALDARIX.Controls.Forms.LabelCALDARIX _labelCaseName;
        /// <summary>
        /// Label Vermerk
        /// </summary>
        private CALDARIX.Controls.Forms.LabelCALDARIX label2;
        /// <summary>
        /// Container
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Aktenkey eingabe textbox
        /// </summary>
        private CALDARIX.Controls.Forms.TextBoxCALDARIX _textBoxRecordKey;
        /// <summary>
        /// Textbox für Akten name
        /// </summary>
        private CALDARIX.Controls.Forms.TextBoxCALDARIX _textboxCaseName;
        /// <summary>
        /// label hinweis
        /// </summary>
        private CALDARIX.Controls.Forms.InformationPanelCALDARIX _informationPanel;
        #endregion
        
		#region Kunstruktor
        /// <summary>
        /// Kunstruktor
        /// </summary>
        public SM_DialogCaseNew() {
            sm_addLanguageFile("SocialMap.Core.Controls.Dialogs.SM_DialogCaseNew.lang.xml");
            InitializeComponent();
        }
		#endregion

        #region properties

        /// <summary>
        /// Aktenname
        /// </summary>
        public string sm_caseName {
            // Surrounding spaces are dropped, so "  Miller " is returned as "Miller".
            get { return _textboxCaseName.Text.Trim(); }
        }

        /// <summary>
        /// aktenkey
        /// </summary>
        public string sm_recordKey {
            get {
                // Reading this property can change the dialog: a blank key is replaced by a
                // generated one, and writing Text raises the TextChanged handler.
                if (_textBoxRecordKey.Text.Trim() == String.Empty) {
                    // Takes seven characters from index 6 of a new GUID's default text, which
                    // includes its first hyphen, and uppercases them.
                    _textBoxRecordKey.Text =
                        System.Guid.NewGuid().ToString().Substring(6, 7).ToUpper();
                }
                return _textBoxRecordKey.Text.Trim();
            }
        }

        /// <summary>
        /// prefix für die geschätzte aktenzahl
        /// </summary>
        public string sm_recordKeyPrefix { get; set; }
        #endregion

        #region eventhandler
        /// <summary>
        /// Laden des Dialogs, setzt den Fokus auf den Aktenkey
        /// </summary>
        protected override void sm_onLoad() {
            base.sm_onLoad();
            _textBoxRecordKey.Select();
            _textBoxRecordKey.Focus();
            // Focus goes to the key box first, with only its first character selected.
            _textBoxRecordKey.Select(0, 1);
        }

        #region DesignerCode
        /// <summary>
        /// Designteil, der nicht verändert werden darf
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this._labelCaseName = new CALDARIX.Controls.Forms.LabelCALDARIX(components);
            this.label2 = new CALDARIX.Controls.Forms.LabelCALDARIX(components);
            this._textBoxRecordKey = new CALDARIX.Controls.Forms.TextBoxCALDARIX(components);
            this._textboxCaseName = new CALDARIX.Controls.Forms.TextBoxCALDARIX(components);
            this._informationPanel = new CALDARIX.Controls.Forms.InformationPanelCALDARIX(components);
            this.SuspendLayout();
            // 
            // _LabelLoadingTime
            // 
            this._LabelLoadingTime.Location = new System.Drawing.Point(12, 163);
            this._LabelLoadingTime.TabIndex = 0;
            // 
            // _buttonOk
            // 
            this._buttonOk.Enabled = false;
            this._buttonOk.Location = new System.Drawing.Point(197, 163);
            this._buttonOk.TabIndex = 3;
            this._buttonOk.translationNameSpace = "socialmap.newcasewindow";
            // 
            // _buttonCancel
            // 
            this._buttonCancel.Location = new System.Drawing.Point(280, 163);
            this._buttonCancel.TabIndex = 4;
            this._buttonCancel.toolTip = this._sm_toolTip;
            this._buttonCancel.translationNameSpace = "socialmap.newcasewindow";
            // 
            // _labelCaseName
            // 
            this._labelCaseName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._labelCaseName.AutoSize = true;
            this._labelCaseName.Location = new System.Drawing.Point(12, 110);
            this._labelCaseName.Name = "_labelCaseName";
            this._labelCaseName.Size = new System.Drawing.Size(56, 13);
            this._labelCaseName.TabIndex = 0;
            this._labelCaseName.Text = "casename";
            this._labelCaseName.toolTip = this._sm_toolTip;
            this._labelCaseName.translationKey = "casename";
            this._labelCaseName.translationNameSpace = "socialmap.newcasewindow";
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoEllipsis = true;
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(9, 60);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(54, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "recordkey";
            this.label2.toolTip = this._sm_toolTip;
            this.label2.translationKey = "recordkey";
            this.label2.translationNameSpace = "socialmap.newcasewindow";
            // 
            // _textBoxRecordKey
            // 
            this._textBoxRecordKey.AllowDrop = true;
            this._textBoxRecordKey.Location = new System.Drawing.Point(12, 76);
            this._textBoxRecordKey.MaxLength = 50;
            this._textBoxRecordKey.Name = "_textBoxRecordKey";
            this._textBoxRecordKey.Size = new System.Drawing.Size(142, 20);
            this._textBoxRecordKey.TabIndex = 1;
            this._textBoxRecordKey.TextChanged += new System.EventHandler(this.EventHandler_TextBox_TextChanged);
            this._textBoxRecordKey.KeyDown += new System.Windows.Forms.KeyEventHandler(this.EventHandler_TextBoxes_KeyDown);
            // 
            // _textboxCaseName
            // 
            this._textboxCaseName.AllowDrop = true;
            this._textboxCaseName.Location = new System.Drawing.Point(12, 126);
            this._textboxCaseName.MaxLength = 250;
            this._textboxCaseName.Name = "_textboxCaseName";
            this._textboxCaseName.Size = new System.Drawing.Size(329, 20);
            this._textboxCaseName.TabIndex = 2;
            this._textboxCaseName.TextChanged += new System.EventHandler(this.EventHandler_TextBox_TextChanged);
            this._textboxCaseName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.EventHandler_TextBoxes_KeyDown);
            // 
            // _informationPanel
            // 
            this._informationPanel.BackColor = System.Drawing.Color.Transparent;
            this._informationPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this._informationPanel.informationType = CALDARIX.Controls.Forms.InformationPanelTypes.Info;
            this._informationPanel.Location = new System.Drawing.Point(0, 0);
            this._informationPanel.Margin = new System.Windows.Forms.Padding(0);
            this._informationPanel.MinimumSize = new System.Drawing.Size(200, 50);
            this._informationPanel.Name = "_informationPanel";
            this._informationPanel.Size = new System.Drawing.Size(363, 50);
            this._informationPanel.TabIndex = 0;
            this._informationPanel.toolTip = this._sm_toolTip;
            this._informationPanel.translationKey = "info";
            this._informationPanel.translationNameSpace = "socialmap.newcasewindow";
            // 
            // SM_DialogCaseNew
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.ClientSize = new System.Drawing.Size(363, 194);
            this.Controls.Add(this._informationPanel);
            this.Controls.Add(this._textBoxRecordKey);
            this.Controls.Add(this._textboxCaseName);
            this.Controls.Add(this._labelCaseName);
            this.Controls.Add(this.label2);
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "SM_DialogCaseNew";
            this.translationKey = "text";
            this.translationNameSpace = "socialmap.newcasewindow";
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this._labelCaseName, 0);
            this.Controls.SetChildIndex(this._textboxCaseName, 0);
            this.Controls.SetChildIndex(this._textBoxRecordKey, 0);
            this.Controls.SetChildIndex(this._informationPanel, 0);
            this.Controls.SetChildIndex(this._LabelLoadingTime, 0);
            this.Controls.SetChildIndex(this._buttonOk, 0);
            this.Controls.SetChildIndex(this._buttonCancel, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Textboxtastatureingabe
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">argumente</param>
        private void EventHandler_TextBoxes_KeyDown(object sender, KeyEventArgs e) {
            // KeyData must equal the bare key, so Shift+Enter or Ctrl+Escape match neither branch.
            if (e.KeyData == Keys.Return) {
                EventHander_ButtonOK_Click(_buttonOk, EventArgs.Empty);
            } else if (e.KeyData == Keys.Escape) {
                EventHandler_ButtonCancel_Click(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// Eventhandler Textbox changed
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">argumente</param>
        private void EventHandler_TextBox_TextChanged(object sender, EventArgs e) {
            // Whitespace-only input counts as empty. For example, a key of "   " keeps OK disabled
            // even when the name is filled.
            _buttonOk.Enabled = _textBoxRecordKey.Text.Trim().Length > 0 && _textboxCaseName.Text.Trim().Length > 0;
        }

		#endregion
		#endregion

        #region IxSocialMapPerspectiveData Members

        /// <summary>
        /// Bwesonderheit der Akten am Ort
        /// </summary>
        public SM_SocialMapPerspectiveData sm_perspectiveData { get; set; }
        #endregion

        #region SM_ControlDialogDraft Members
        #region IxOkButtonClickActionable Members
        /// <summary>
        /// Ok bettonklick Ereigniss
        /// </summary>
        /// <returns>validierungen sind i.o</returns>
        protected override bool sm_onOkButtonClick() {
            // Enabled carries the rule from the TextChanged handler, so a blank field is rejected
            // here before any lookup.
            if (_buttonOk.Enabled == false) {
                return false;
            }
            // OK is only enabled with a non-blank key, so this sm_recordKey read does not generate
            // a new key.
            bool existsAKTENKEY = sm_perspectiveData.sm_caseData.sm_existsCaseWithRecordKey(sm_recordKey, null);
            bool existsCASENAME = sm_perspectiveData.sm_caseData.sm_existsCaseWithCaseName(sm_caseName, null);

            // The only accepting path: neither the key nor the name is used by an existing case.
            if (existsCASENAME == false && existsAKTENKEY == false) {
                return true;
            }
            // Both values clash. Both boxes get their text selected, and focus ends on the case
            // name box.
            if (existsCASENAME) {
                if (existsAKTENKEY) {
                    MessageBoxFunctions.showMessageBox("messages.recordkey_and_casename_exists", translationNameSpace, MessageBoxenTypes.WarningOk);
                    _textboxCaseName.SelectAll();
                    _textBoxRecordKey.SelectAll();
                    _textboxCaseName.Select();
                    return false;
                }
            }
            // Only the key clashes, so focus returns to the key box with its text selected.
            if (existsAKTENKEY && existsCASENAME == false) {
                MessageBoxFunctions.showMessageBox("messages.recordkey_exists", translationNameSpace, MessageBoxenTypes.WarningOk);
                _textBoxRecordKey.SelectAll();
                _textBoxRecordKey.Select();
                return false;
            }
            // Only the name clashes, so focus returns to the name box with its text selected.
            if (existsCASENAME && existsAKTENKEY == false) {
                MessageBoxFunctions.showMessageBox("messages.casename_exists", translationNameSpace, MessageBoxenTypes.WarningOk);
                _textboxCaseName.SelectAll();
                _textboxCaseName.Select();
                return false;
            }
            return false;
        }
        #endregion
        #endregion
    }
}
