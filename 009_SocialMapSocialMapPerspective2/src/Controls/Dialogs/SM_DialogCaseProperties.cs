/*
 * Edits the case in sm_caseController and the history in sm_historyController through text boxes,
 * a phase list and a list of users with their roles. sm_caseController must be set before the
 * dialog loads. The phase list and the notice take part only when a history and the perspective
 * data are both present. Role changes from SM_DialogCaseAccessControlEdit go into the access entry
 * at once, while record key, name, phase and notice are written only by sm_onOkButtonClick after
 * the uniqueness checks. The three change flags start false and are only ever set to true.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CALDARIX.Controls.DotNetBar;
using CALDARIX.Controls.Forms;
using CALDARIX.Functions;
using CALDARIX.Helpers;
using DevComponents.DotNetBar;
using SocialMap.Core.Controls.Dialogs.Drafts;
using SocialMap.SocialMapPerspective2.Data;
using SocialMap.SocialMapPerspective2.Interfaces;
using SocialMap.SocialMapPerspective2.Models;

namespace SocialMap.SocialMapPerspective2.Controls.Dialogs
{
    /// <summary>
    /// Eigenschaften des geöffneten Falles: Aktenzeichen und Name, der Stand des Verlaufs (Phase,
    /// Vermerk) und wer mit welchen Rollen auf den Fall zugreift. Der Dialog ändert nur die
    /// übergebenen Modelle; was sich geändert hat, sagen sm_isCaseDataChanged,
    /// sm_isCaseRightsChanged und sm_isHistoryDataChanged, der Aufrufer schreibt es.
    /// </summary>
    public class SM_DialogCaseProperties : SM_DialogDraft, IxSocialMapPerspective, IxSocialMapPerspectiveData
    {
        #region membervariabeles

        private IContainer components;
        private InformationPanelCALDARIX _informationPanel;
        private LabelCALDARIX _labelRecordKey;
        private TextBoxCALDARIX _textBoxRecordKey;
        private LabelCALDARIX _labelCaseName;
        private TextBoxCALDARIX _textBoxCaseName;
        private LabelCALDARIX _labelHistoryPhase;
        private ComboBoxCALDARIX2 _comboBoxHistoryPhases;
        private LabelCALDARIX _labelHistoryNotice;
        private TextBoxCALDARIX _textBoxHistoryNotice;
        private LabelCALDARIX _labelAccessControl;
        private ListView _listViewAccessControl;
        private ButtonCALDARIX _buttonEditRights;

        private bool _loading;

        #endregion

        #region Kunstruktor

        public SM_DialogCaseProperties()
        {
            this.sm_addLanguageFile("SocialMap.Core.Controls.Dialogs.SM_DialogCaseProperties.lang.xml");
            this.InitializeComponent();
        }

        #endregion

        #region properties

        /// <summary>
        /// Der Fall, den der Dialog ändert (eine Kopie des geöffneten).
        /// </summary>
        public SM_CaseModel sm_caseController { get; set; }

        /// <summary>
        /// Der geöffnete Verlauf des Falles.
        /// </summary>
        public SM_HistoryModel sm_historyController { get; set; }

        public SM_SocialMapPerspective2 sm_socialmapPerspective { get; set; }

        public SM_SocialMapPerspectiveData sm_perspectiveData
        {
            get { return this.sm_socialmapPerspective != null ? this.sm_socialmapPerspective.sm_perspectiveData : null; }
        }

        /// <summary>
        /// Die Farben der Perspektive.
        /// </summary>
        public ColorScheme colorScheme { get; set; }

        /// <summary>
        /// Aktenzeichen oder Name wurden geändert.
        /// </summary>
        public bool sm_isCaseDataChanged { get; private set; }

        /// <summary>
        /// Die Rollen eines Benutzers wurden geändert.
        /// </summary>
        public bool sm_isCaseRightsChanged { get; private set; }

        /// <summary>
        /// Phase oder Vermerk des Verlaufs wurden geändert.
        /// </summary>
        public bool sm_isHistoryDataChanged { get; private set; }

        #endregion

        #region load

        /// <summary>
        /// Füllt die Felder aus den Modellen; ohne Fall gibt es nichts zu zeigen.
        /// </summary>
        protected override void sm_onLoad()
        {
            // Without a case there is nothing to fill or to write back, so loading stops with a
            // PropertyException.
            if (this.sm_caseController == null)
            {
                throw new PropertyException("sm_caseController", "is null");
            }
            this._loading = true;
            this._textBoxRecordKey.Text = this.sm_caseController.sm_recordKey;
            this._textBoxCaseName.Text = this.sm_caseController.sm_caseName;

            // Without a history or without perspective data, the phase list and the notice are
            // disabled and stay empty; sm_onOkButtonClick then skips them because it checks the
            // combo box's Enabled.
            bool hasHistory = this.sm_historyController != null && this.sm_perspectiveData != null;
            this._comboBoxHistoryPhases.Enabled = this._textBoxHistoryNotice.Enabled = hasHistory;
            if (hasHistory)
            {
                foreach (SM_HistoryPhaseModel phase in this.sm_perspectiveData.sm_historyData.sm_controllerHistoryPhases)
                {
                    ComboBoxItemCALDARIX item = new ComboBoxItemCALDARIX(phase.sm_text);
                    item.Tag = phase;
                    item.Name = phase.sm_guid;
                    // Phases without an image get no icon; the icon is sized to the item height of
                    // the owner-drawn combo box.
                    if (phase.sm_image != null)
                    {
                        item.Image = GraphicFunctions.getIcon(phase.sm_image, this._comboBoxHistoryPhases.ItemHeight);
                    }
                    this._comboBoxHistoryPhases.Items.Add(item);
                    // The current phase is matched by guid, not by reference; a history without a
                    // phase leaves nothing selected.
                    if (this.sm_historyController.sm_phase != null && this.sm_historyController.sm_phase.sm_guid == phase.sm_guid)
                    {
                        this._comboBoxHistoryPhases.SelectedItem = item;
                    }
                }
                this._textBoxHistoryNotice.Text = this.sm_historyController.sm_saveNotice;
            }

            this.sm_fillAccessControl();
            this._loading = false;
            // Run once after filling, because setting Text to the value it already has raises no
            // TextChanged. For example, an empty case name leaves OK disabled from the start.
            this.EventHandler_TextBox_TextChanged(this, EventArgs.Empty);
            base.sm_onLoad();
        }

        /// <summary>
        /// Eine Zeile je Benutzer mit seinen Rollen.
        /// </summary>
        private void sm_fillAccessControl()
        {
            this._listViewAccessControl.Items.Clear();
            // Entries that are null or have no user are left out of the list.
            foreach (SM_CaseUserRolesModel accessControl in this.sm_caseController.sm_accessControlList)
            {
                if (accessControl == null || accessControl.sm_user == null)
                {
                    continue;
                }
                // Trimming drops the joining space when a first or last name is empty; e.g. no
                // first name and last name "Example" gives "Example".
                ListViewItem item = new ListViewItem((accessControl.sm_user.sm_firstName + " " + accessControl.sm_user.sm_lastName).Trim());
                item.SubItems.Add(string.Join(", ", accessControl.sm_getRoles()));
                item.Tag = accessControl;
                item.Name = accessControl.sm_user.sm_guid;
                this._listViewAccessControl.Items.Add(item);
            }
            // Clearing the list also cleared the selection, so this refreshes the edit button,
            // which is then disabled.
            this.EventHandler_listViewAccessControl_SelectedIndexChanged(this, EventArgs.Empty);
        }

        #endregion

        #region eventhandler

        private void EventHandler_TextBox_TextChanged(object sender, EventArgs e)
        {
            // OK needs a record key and a name that are not blank after trimming; "   " counts as
            // empty.
            this._buttonOk.Enabled = this._textBoxRecordKey.Text.Trim().Length > 0 && this._textBoxCaseName.Text.Trim().Length > 0;
        }

        private void EventHandler_listViewAccessControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Roles are edited for exactly one user at a time; MultiSelect is switched off in
            // InitializeComponent.
            this._buttonEditRights.Enabled = this._listViewAccessControl.SelectedItems.Count == 1 && this.sm_data != null;
        }

        /// <summary>
        /// Ändert die Rollen des gewählten Benutzers im Dialog der Zugriffsrechte.
        /// </summary>
        private void EventHandler_buttonEditRights_Click(object sender, EventArgs e)
        {
            // A double click on the list also reaches this handler, so the single-selection check
            // is repeated here. The case roles to choose from come from the perspective data,
            // which must therefore be present.
            if (this._listViewAccessControl.SelectedItems.Count != 1 || this.sm_perspectiveData == null)
            {
                return;
            }
            SM_CaseUserRolesModel accessControl = this._listViewAccessControl.SelectedItems[0].Tag as SM_CaseUserRolesModel;
            if (accessControl == null)
            {
                return;
            }
            using (SM_DialogCaseAccessControlEdit dialog = new SM_DialogCaseAccessControlEdit())
            {
                dialog.sm_window = this.sm_window;
                dialog.sm_userController = accessControl.sm_user;
                dialog.sm_caseController = this.sm_caseController;
                dialog.sm_definedCaseRoles = this.sm_perspectiveData.sm_caseData.sm_caseRoles;
                // The edit dialog gets a copy of the roles, so the access entry changes only when
                // that dialog returns OK and reports sm_selectionChanged.
                dialog.sm_selectedCaseRoles = new List<SM_CaseRolesModel>(accessControl.sm_caseRoles);
                if (dialog.ShowDialog(this) == DialogResult.OK && dialog.sm_selectionChanged)
                {
                    // The entry's own list is emptied and refilled rather than replaced, so every
                    // holder of that list sees the new roles. This happens before this dialog's
                    // OK, so Cancel here does not undo it.
                    accessControl.sm_caseRoles.Clear();
                    accessControl.sm_caseRoles.AddRange(dialog.sm_selectedCaseRoles);
                    this.sm_isCaseRightsChanged = true;
                    // Rebuilding the list shows the new roles and clears the selection.
                    this.sm_fillAccessControl();
                }
            }
        }

        /// <summary>
        /// Prüft Aktenzeichen und Name (wie beim Anlegen darf keiner schon an einem anderen Fall
        /// stehen) und übernimmt die Änderungen in die Modelle.
        /// </summary>
        protected override bool sm_onOkButtonClick()
        {
            // Ensures that a blank record key or name never reaches the model.
            if (!this._buttonOk.Enabled)
            {
                return false;
            }
            // Values are trimmed before they are compared and stored; e.g. " AZ 1 " against a
            // stored "AZ 1" counts as unchanged.
            string recordKey = this._textBoxRecordKey.Text.Trim();
            string caseName = this._textBoxCaseName.Text.Trim();

            if (recordKey != this.sm_caseController.sm_recordKey || caseName != this.sm_caseController.sm_caseName)
            {
                // Without perspective data, the new values are stored without the uniqueness
                // checks.
                if (this.sm_perspectiveData != null)
                {
                    // The case's own guid is passed so the case is not counted against itself;
                    // e.g. when only the name changes, the unchanged record key still passes.
                    if (this.sm_perspectiveData.sm_caseData.sm_existsCaseWithRecordKey(recordKey, this.sm_caseController.sm_guid))
                    {
                        MessageBoxFunctions.showMessageBox("messages.recordkey_exists", this.translationNameSpace, MessageBoxenTypes.WarningOk);
                        // The conflicting text is selected and focused for correction, and
                        // returning false stores none of the changes, including phase and notice.
                        this._textBoxRecordKey.SelectAll();
                        this._textBoxRecordKey.Select();
                        return false;
                    }
                    if (this.sm_perspectiveData.sm_caseData.sm_existsCaseWithCaseName(caseName, this.sm_caseController.sm_guid))
                    {
                        MessageBoxFunctions.showMessageBox("messages.casename_exists", this.translationNameSpace, MessageBoxenTypes.WarningOk);
                        this._textBoxCaseName.SelectAll();
                        this._textBoxCaseName.Select();
                        return false;
                    }
                }
                // Record key and name are stored together, and one flag covers both.
                this.sm_caseController.sm_recordKey = recordKey;
                this.sm_caseController.sm_caseName = caseName;
                this.sm_isCaseDataChanged = true;
            }

            if (this.sm_historyController != null && this._comboBoxHistoryPhases.Enabled)
            {
                ComboBoxItemCALDARIX item = this._comboBoxHistoryPhases.SelectedItem as ComboBoxItemCALDARIX;
                SM_HistoryPhaseModel phase = item != null ? item.Tag as SM_HistoryPhaseModel : null;
                // A phase is written only when an item is selected and it differs from the
                // history's phase object; with no selection the old phase is kept.
                if (phase != null && phase != this.sm_historyController.sm_phase)
                {
                    this.sm_historyController.sm_phase = phase;
                    this.sm_isHistoryDataChanged = true;
                }
                // A null notice counts as empty, so null in the model and an empty box is no
                // change; the notice is stored untrimmed.
                if ((this.sm_historyController.sm_saveNotice ?? string.Empty) != this._textBoxHistoryNotice.Text)
                {
                    this.sm_historyController.sm_saveNotice = this._textBoxHistoryNotice.Text;
                    this.sm_isHistoryDataChanged = true;
                }
            }
            return true;
        }

        #endregion

        #region DesignerCode

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// A double click in the user list is wired to the same handler as the edit button, and the
        /// combo box is owner-drawn so that phase icons can be shown.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this._informationPanel = new InformationPanelCALDARIX(this.components);
            this._labelRecordKey = new LabelCALDARIX(this.components);
            this._textBoxRecordKey = new TextBoxCALDARIX(this.components);
            this._labelCaseName = new LabelCALDARIX(this.components);
            this._textBoxCaseName = new TextBoxCALDARIX(this.components);
            this._labelHistoryPhase = new LabelCALDARIX(this.components);
            this._comboBoxHistoryPhases = new ComboBoxCALDARIX2(this.components);
            this._labelHistoryNotice = new LabelCALDARIX(this.components);
            this._textBoxHistoryNotice = new TextBoxCALDARIX(this.components);
            this._labelAccessControl = new LabelCALDARIX(this.components);
            this._listViewAccessControl = new ListView();
            this._buttonEditRights = new ButtonCALDARIX(this.components);
            this.SuspendLayout();
            // 
            // _LabelLoadingTime
            // 
            this._LabelLoadingTime.Location = new Point(12, 433);
            // 
            // _buttonOk
            // 
            this._buttonOk.Location = new Point(301, 433);
            this._buttonOk.TabIndex = 7;
            this._buttonOk.translationNameSpace = "socialmap.dialogcaseproperties";
            // 
            // _buttonCancel
            // 
            this._buttonCancel.Location = new Point(384, 433);
            this._buttonCancel.TabIndex = 8;
            this._buttonCancel.toolTip = this._sm_toolTip;
            this._buttonCancel.translationNameSpace = "socialmap.dialogcaseproperties";
            // 
            // _informationPanel
            // 
            this._informationPanel.BackColor = Color.White;
            this._informationPanel.Dock = DockStyle.Top;
            this._informationPanel.informationType = InformationPanelTypes.Info;
            this._informationPanel.Margin = new Padding(0);
            this._informationPanel.MinimumSize = new Size(200, 50);
            this._informationPanel.Name = "_informationPanel";
            this._informationPanel.Size = new Size(467, 50);
            this._informationPanel.toolTip = this._sm_toolTip;
            this._informationPanel.translationKey = "info";
            this._informationPanel.translationNameSpace = "socialmap.dialogcaseproperties";
            // 
            // _labelRecordKey, _textBoxRecordKey
            // 
            this._labelRecordKey.AutoSize = true;
            this._labelRecordKey.Location = new Point(12, 62);
            this._labelRecordKey.Name = "_labelRecordKey";
            this._labelRecordKey.toolTip = this._sm_toolTip;
            this._labelRecordKey.translationKey = "recordkey";
            this._labelRecordKey.translationNameSpace = "socialmap.dialogcaseproperties";
            this._textBoxRecordKey.Location = new Point(12, 78);
            this._textBoxRecordKey.MaxLength = 50;
            this._textBoxRecordKey.Name = "_textBoxRecordKey";
            this._textBoxRecordKey.Size = new Size(142, 20);
            this._textBoxRecordKey.TabIndex = 1;
            this._textBoxRecordKey.TextChanged += new EventHandler(this.EventHandler_TextBox_TextChanged);
            // 
            // _labelCaseName, _textBoxCaseName
            // 
            this._labelCaseName.AutoSize = true;
            this._labelCaseName.Location = new Point(12, 106);
            this._labelCaseName.Name = "_labelCaseName";
            this._labelCaseName.toolTip = this._sm_toolTip;
            this._labelCaseName.translationKey = "casename";
            this._labelCaseName.translationNameSpace = "socialmap.dialogcaseproperties";
            this._textBoxCaseName.Location = new Point(12, 122);
            this._textBoxCaseName.MaxLength = 250;
            this._textBoxCaseName.Name = "_textBoxCaseName";
            this._textBoxCaseName.Size = new Size(443, 20);
            this._textBoxCaseName.TabIndex = 2;
            this._textBoxCaseName.TextChanged += new EventHandler(this.EventHandler_TextBox_TextChanged);
            // 
            // _labelHistoryPhase, _comboBoxHistoryPhases
            // 
            this._labelHistoryPhase.AutoSize = true;
            this._labelHistoryPhase.Location = new Point(12, 150);
            this._labelHistoryPhase.Name = "_labelHistoryPhase";
            this._labelHistoryPhase.toolTip = this._sm_toolTip;
            this._labelHistoryPhase.translationKey = "historyphase";
            this._labelHistoryPhase.translationNameSpace = "socialmap.dialogcaseproperties";
            this._comboBoxHistoryPhases.DrawMode = DrawMode.OwnerDrawFixed;
            this._comboBoxHistoryPhases.DropDownStyle = ComboBoxStyle.DropDownList;
            this._comboBoxHistoryPhases.Location = new Point(12, 166);
            this._comboBoxHistoryPhases.Name = "_comboBoxHistoryPhases";
            this._comboBoxHistoryPhases.Size = new Size(200, 21);
            this._comboBoxHistoryPhases.TabIndex = 3;
            // 
            // _labelHistoryNotice, _textBoxHistoryNotice
            // 
            this._labelHistoryNotice.AutoSize = true;
            this._labelHistoryNotice.Location = new Point(12, 195);
            this._labelHistoryNotice.Name = "_labelHistoryNotice";
            this._labelHistoryNotice.toolTip = this._sm_toolTip;
            this._labelHistoryNotice.translationKey = "historynotice";
            this._labelHistoryNotice.translationNameSpace = "socialmap.dialogcaseproperties";
            this._textBoxHistoryNotice.Location = new Point(12, 211);
            this._textBoxHistoryNotice.MaxLength = 1000;
            this._textBoxHistoryNotice.Multiline = true;
            this._textBoxHistoryNotice.Name = "_textBoxHistoryNotice";
            this._textBoxHistoryNotice.ScrollBars = ScrollBars.Vertical;
            this._textBoxHistoryNotice.Size = new Size(443, 50);
            this._textBoxHistoryNotice.TabIndex = 4;
            // 
            // _labelAccessControl, _listViewAccessControl, _buttonEditRights
            // 
            this._labelAccessControl.AutoSize = true;
            this._labelAccessControl.Location = new Point(12, 269);
            this._labelAccessControl.Name = "_labelAccessControl";
            this._labelAccessControl.toolTip = this._sm_toolTip;
            this._labelAccessControl.translationKey = "accesscontrol";
            this._labelAccessControl.translationNameSpace = "socialmap.dialogcaseproperties";
            this._listViewAccessControl.Columns.Add("user", 180);
            this._listViewAccessControl.Columns.Add("roles", 255);
            this._listViewAccessControl.FullRowSelect = true;
            this._listViewAccessControl.HeaderStyle = ColumnHeaderStyle.None;
            this._listViewAccessControl.HideSelection = false;
            this._listViewAccessControl.Location = new Point(12, 285);
            this._listViewAccessControl.MultiSelect = false;
            this._listViewAccessControl.Name = "_listViewAccessControl";
            this._listViewAccessControl.Size = new Size(443, 110);
            this._listViewAccessControl.TabIndex = 5;
            this._listViewAccessControl.View = View.Details;
            this._listViewAccessControl.SelectedIndexChanged += new EventHandler(this.EventHandler_listViewAccessControl_SelectedIndexChanged);
            this._listViewAccessControl.DoubleClick += new EventHandler(this.EventHandler_buttonEditRights_Click);
            this._buttonEditRights.Location = new Point(355, 400);
            this._buttonEditRights.Name = "_buttonEditRights";
            this._buttonEditRights.Size = new Size(100, 23);
            this._buttonEditRights.TabIndex = 6;
            this._buttonEditRights.translationKey = "editrights";
            this._buttonEditRights.translationNameSpace = "socialmap.dialogcaseproperties";
            this._buttonEditRights.Click += new EventHandler(this.EventHandler_buttonEditRights_Click);
            // 
            // SM_DialogCaseProperties
            // 
            this.ClientSize = new Size(467, 464);
            this.Controls.Add(this._informationPanel);
            this.Controls.Add(this._labelRecordKey);
            this.Controls.Add(this._textBoxRecordKey);
            this.Controls.Add(this._labelCaseName);
            this.Controls.Add(this._textBoxCaseName);
            this.Controls.Add(this._labelHistoryPhase);
            this.Controls.Add(this._comboBoxHistoryPhases);
            this.Controls.Add(this._labelHistoryNotice);
            this.Controls.Add(this._textBoxHistoryNotice);
            this.Controls.Add(this._labelAccessControl);
            this.Controls.Add(this._listViewAccessControl);
            this.Controls.Add(this._buttonEditRights);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Name = "SM_DialogCaseProperties";
            this.translationKey = "text";
            this.translationNameSpace = "socialmap.dialogcaseproperties";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
