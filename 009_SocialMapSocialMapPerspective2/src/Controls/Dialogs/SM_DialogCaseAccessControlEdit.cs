/*
 * A dialog for editing which case roles a user holds on a case: it shows the user's and the case's
 * details read-only, next to a checkable list of every defined role. Callers set
 * sm_userController, sm_caseController and a non-empty sm_definedCaseRoles before the dialog
 * loads, and may set sm_selectedCaseRoles to pre-check roles. sm_onLoad fills the fields and marks
 * each role as assignable or not, based on the logged-in user's own access to the case. The
 * ItemCheck handler blocks toggling of non-assignable roles, and the ItemChecked handler records
 * that something changed. On OK, the checked roles are copied back into sm_selectedCaseRoles, with
 * a confirmation prompt when none are left.
 */
using CALDARIX.Functions;
using CALDARIX.Helpers;
using CALDARIX.Controls.DotNetBar;
using CALDARIX.Controls.Forms;
using SocialMap.Core.Controls.Dialogs.Drafts;
using SocialMap.SocialMapPerspective2.Models;
using SocialMap.Core.Models;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SocialMap.Core.Properties;

namespace SocialMap.SocialMapPerspective2.Controls.Dialogs
{
    public class SM_DialogCaseAccessControlEdit : SM_DialogDraft
    {
        #region member variables

        /// <summary>
        /// These image keys also serve as the permission marker: the ItemCheck handler compares an
        /// item's ImageKey with the granted key to decide whether it may be toggled.
        /// </summary>
        private const string IMAGE_KEY_ACCESS_DENIED = "access_denied";
        private const string IMAGE_KEY_ACCESS_GRANTED = "access_granted";

        // ----------------------------------------

        private IContainer components = null;
        private TextBoxCALDARIX _textBoxUserTitle;
        private LabelCALDARIX labelCALDARIX1;
        private InformationPanelCALDARIX _informationPanel;
        private GroupBoxCALDARIX2 _groupBoxUser;
        private LabelCALDARIX labelCALDARIX2;
        private TextBoxCALDARIX _textBoxUserFirmName;
        private LabelCALDARIX labelCALDARIX3;
        private TextBoxCALDARIX _textBoxUserLastName;
        private LabelCALDARIX labelCALDARIX4;
        private TextBoxCALDARIX _textBoxUserFirstName;
        private GroupBoxCALDARIX2 _groupBoxCase;
        private LabelCALDARIX labelCALDARIX5;
        private TextBoxCALDARIX _textBoxCaseName;
        private LabelCALDARIX labelCALDARIX6;
        private TextBoxCALDARIX _textBoxCaseRecordKey;
        private DevComponents.DotNetBar.Controls.ListViewEx _listViewRoles;
        private ListBoxColumnHeaderCALDARIX _listBoxColumnHeader;

        #endregion

        #region dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._textBoxUserTitle = new CALDARIX.Controls.Forms.TextBoxCALDARIX(this.components);
            this.labelCALDARIX1 = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._informationPanel = new CALDARIX.Controls.Forms.InformationPanelCALDARIX(this.components);
            this._groupBoxUser = new CALDARIX.Controls.DotNetBar.GroupBoxCALDARIX2(this.components);
            this.labelCALDARIX4 = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._textBoxUserFirmName = new CALDARIX.Controls.Forms.TextBoxCALDARIX(this.components);
            this.labelCALDARIX3 = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._textBoxUserLastName = new CALDARIX.Controls.Forms.TextBoxCALDARIX(this.components);
            this.labelCALDARIX2 = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._textBoxUserFirstName = new CALDARIX.Controls.Forms.TextBoxCALDARIX(this.components);
            this._groupBoxCase = new CALDARIX.Controls.DotNetBar.GroupBoxCALDARIX2(this.components);
            this.labelCALDARIX5 = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._textBoxCaseName = new CALDARIX.Controls.Forms.TextBoxCALDARIX(this.components);
            this.labelCALDARIX6 = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._textBoxCaseRecordKey = new CALDARIX.Controls.Forms.TextBoxCALDARIX(this.components);
            this._listViewRoles = new DevComponents.DotNetBar.Controls.ListViewEx();
            this._listBoxColumnHeader = new CALDARIX.Controls.Forms.ListBoxColumnHeaderCALDARIX();
            this._groupBoxUser.SuspendLayout();
            this._groupBoxCase.SuspendLayout();
            this.SuspendLayout();
            // _LabelLoadingTime
            this._LabelLoadingTime.Location = new System.Drawing.Point(12, 288);
            // _buttonOk
            this._buttonOk.Location = new System.Drawing.Point(369, 288);
            this._buttonOk.Size = new System.Drawing.Size(85, 23);
            this._buttonOk.translationNameSpace = "socialmap.dialogcaseaccesscontroledit";
            // _buttonCancel
            this._buttonCancel.Location = new System.Drawing.Point(462, 288);
            this._buttonCancel.toolTip = this._sm_toolTip;
            this._buttonCancel.translationNameSpace = "socialmap.dialogcaseaccesscontroledit";
            // _textBoxUserTitle
            this._textBoxUserTitle.Location = new System.Drawing.Point(140, 3);
            this._textBoxUserTitle.Name = "_textBoxUserTitle";
            this._textBoxUserTitle.ReadOnly = true;
            this._textBoxUserTitle.Size = new System.Drawing.Size(66, 20);
            this._textBoxUserTitle.TabIndex = 10;
            // labelCALDARIX1
            this.labelCALDARIX1.AutoEllipsis = true;
            this.labelCALDARIX1.BackColor = System.Drawing.Color.Transparent;
            this.labelCALDARIX1.Location = new System.Drawing.Point(3, 0);
            this.labelCALDARIX1.Name = "labelCALDARIX1";
            this.labelCALDARIX1.Size = new System.Drawing.Size(131, 20);
            this.labelCALDARIX1.TabIndex = 11;
            this.labelCALDARIX1.Text = "title";
            this.labelCALDARIX1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelCALDARIX1.toolTip = this._sm_toolTip;
            this.labelCALDARIX1.translationKey = "title";
            this.labelCALDARIX1.translationNameSpace = "socialmap.dialogcaseaccesscontroledit.user";
            // _informationPanel
            this._informationPanel.BackColor = System.Drawing.Color.White;
            this._informationPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this._informationPanel.informationType = CALDARIX.Controls.Forms.InformationPanelTypes.Info;
            this._informationPanel.Location = new System.Drawing.Point(0, 0);
            this._informationPanel.Margin = new System.Windows.Forms.Padding(0);
            this._informationPanel.MaximumSize = new System.Drawing.Size(4000, 500);
            this._informationPanel.MinimumSize = new System.Drawing.Size(200, 50);
            this._informationPanel.Name = "_informationPanel";
            this._informationPanel.Size = new System.Drawing.Size(545, 50);
            this._informationPanel.TabIndex = 12;
            this._informationPanel.toolTip = this._sm_toolTip;
            this._informationPanel.translationKey = "info";
            this._informationPanel.translationNameSpace = "socialmap.dialogcaseaccesscontroledit";
            // _groupBoxUser
            this._groupBoxUser.CanvasColor = System.Drawing.SystemColors.Control;
            this._groupBoxUser.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this._groupBoxUser.Controls.Add(this.labelCALDARIX4);
            this._groupBoxUser.Controls.Add(this._textBoxUserFirmName);
            this._groupBoxUser.Controls.Add(this.labelCALDARIX3);
            this._groupBoxUser.Controls.Add(this._textBoxUserLastName);
            this._groupBoxUser.Controls.Add(this.labelCALDARIX2);
            this._groupBoxUser.Controls.Add(this._textBoxUserFirstName);
            this._groupBoxUser.Controls.Add(this.labelCALDARIX1);
            this._groupBoxUser.Controls.Add(this._textBoxUserTitle);
            this._groupBoxUser.Location = new System.Drawing.Point(12, 53);
            this._groupBoxUser.Name = "_groupBoxUser";
            this._groupBoxUser.Size = new System.Drawing.Size(303, 128);
            this._groupBoxUser.TabIndex = 13;
            this._groupBoxUser.Text = "user";
            this._groupBoxUser.translationKey = "groupbox";
            this._groupBoxUser.translationNameSpace = "socialmap.dialogcaseaccesscontroledit.user";
            // labelCALDARIX4
            this.labelCALDARIX4.AutoEllipsis = true;
            this.labelCALDARIX4.BackColor = System.Drawing.Color.Transparent;
            this.labelCALDARIX4.Location = new System.Drawing.Point(3, 78);
            this.labelCALDARIX4.Name = "labelCALDARIX4";
            this.labelCALDARIX4.Size = new System.Drawing.Size(131, 20);
            this.labelCALDARIX4.TabIndex = 17;
            this.labelCALDARIX4.Text = "firmname";
            this.labelCALDARIX4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelCALDARIX4.toolTip = this._sm_toolTip;
            this.labelCALDARIX4.translationKey = "firmname";
            this.labelCALDARIX4.translationNameSpace = "socialmap.dialogcaseaccesscontroledit.user";
            // _textBoxUserFirmName
            this._textBoxUserFirmName.Location = new System.Drawing.Point(140, 81);
            this._textBoxUserFirmName.Name = "_textBoxUserFirmName";
            this._textBoxUserFirmName.ReadOnly = true;
            this._textBoxUserFirmName.Size = new System.Drawing.Size(146, 20);
            this._textBoxUserFirmName.TabIndex = 16;
            // labelCALDARIX3
            this.labelCALDARIX3.AutoEllipsis = true;
            this.labelCALDARIX3.BackColor = System.Drawing.Color.Transparent;
            this.labelCALDARIX3.Location = new System.Drawing.Point(3, 52);
            this.labelCALDARIX3.Name = "labelCALDARIX3";
            this.labelCALDARIX3.Size = new System.Drawing.Size(131, 20);
            this.labelCALDARIX3.TabIndex = 15;
            this.labelCALDARIX3.Text = "lastname";
            this.labelCALDARIX3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelCALDARIX3.toolTip = this._sm_toolTip;
            this.labelCALDARIX3.translationKey = "lastname";
            this.labelCALDARIX3.translationNameSpace = "socialmap.dialogcaseaccesscontroledit.user";
            // _textBoxUserLastName
            this._textBoxUserLastName.Location = new System.Drawing.Point(140, 55);
            this._textBoxUserLastName.Name = "_textBoxUserLastName";
            this._textBoxUserLastName.ReadOnly = true;
            this._textBoxUserLastName.Size = new System.Drawing.Size(146, 20);
            this._textBoxUserLastName.TabIndex = 14;
            // labelCALDARIX2
            this.labelCALDARIX2.AutoEllipsis = true;
            this.labelCALDARIX2.BackColor = System.Drawing.Color.Transparent;
            this.labelCALDARIX2.Location = new System.Drawing.Point(3, 26);
            this.labelCALDARIX2.Name = "labelCALDARIX2";
            this.labelCALDARIX2.Size = new System.Drawing.Size(131, 20);
            this.labelCALDARIX2.TabIndex = 13;
            this.labelCALDARIX2.Text = "firstname";
            this.labelCALDARIX2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelCALDARIX2.toolTip = this._sm_toolTip;
            this.labelCALDARIX2.translationKey = "firstname";
            this.labelCALDARIX2.translationNameSpace = "socialmap.dialogcaseaccesscontroledit.user";
            // _textBoxUserFirstName
            this._textBoxUserFirstName.Location = new System.Drawing.Point(140, 29);
            this._textBoxUserFirstName.Name = "_textBoxUserFirstName";
            this._textBoxUserFirstName.ReadOnly = true;
            this._textBoxUserFirstName.Size = new System.Drawing.Size(146, 20);
            this._textBoxUserFirstName.TabIndex = 12;
            // _groupBoxCase
            this._groupBoxCase.CanvasColor = System.Drawing.SystemColors.Control;
            this._groupBoxCase.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this._groupBoxCase.Controls.Add(this.labelCALDARIX5);
            this._groupBoxCase.Controls.Add(this._textBoxCaseName);
            this._groupBoxCase.Controls.Add(this.labelCALDARIX6);
            this._groupBoxCase.Controls.Add(this._textBoxCaseRecordKey);
            this._groupBoxCase.Location = new System.Drawing.Point(12, 191);
            this._groupBoxCase.Name = "_groupBoxCase";
            this._groupBoxCase.Size = new System.Drawing.Size(303, 75);
            this._groupBoxCase.TabIndex = 14;
            this._groupBoxCase.Text = "case";
            this._groupBoxCase.translationKey = "groupbox";
            this._groupBoxCase.translationNameSpace = "socialmap.dialogcaseaccesscontroledit.case";
            // labelCALDARIX5
            this.labelCALDARIX5.AutoEllipsis = true;
            this.labelCALDARIX5.BackColor = System.Drawing.Color.Transparent;
            this.labelCALDARIX5.Location = new System.Drawing.Point(3, 26);
            this.labelCALDARIX5.Name = "labelCALDARIX5";
            this.labelCALDARIX5.Size = new System.Drawing.Size(131, 20);
            this.labelCALDARIX5.TabIndex = 17;
            this.labelCALDARIX5.Text = "name";
            this.labelCALDARIX5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelCALDARIX5.toolTip = this._sm_toolTip;
            this.labelCALDARIX5.translationKey = "name";
            this.labelCALDARIX5.translationNameSpace = "socialmap.dialogcaseaccesscontroledit.case";
            // _textBoxCaseName
            this._textBoxCaseName.Location = new System.Drawing.Point(140, 29);
            this._textBoxCaseName.Name = "_textBoxCaseName";
            this._textBoxCaseName.ReadOnly = true;
            this._textBoxCaseName.Size = new System.Drawing.Size(146, 20);
            this._textBoxCaseName.TabIndex = 16;
            // labelCALDARIX6
            this.labelCALDARIX6.AutoEllipsis = true;
            this.labelCALDARIX6.BackColor = System.Drawing.Color.Transparent;
            this.labelCALDARIX6.Location = new System.Drawing.Point(3, 0);
            this.labelCALDARIX6.Name = "labelCALDARIX6";
            this.labelCALDARIX6.Size = new System.Drawing.Size(131, 20);
            this.labelCALDARIX6.TabIndex = 15;
            this.labelCALDARIX6.Text = "recordkey";
            this.labelCALDARIX6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelCALDARIX6.toolTip = this._sm_toolTip;
            this.labelCALDARIX6.translationKey = "recordkey";
            this.labelCALDARIX6.translationNameSpace = "socialmap.dialogcaseaccesscontroledit.case";
            // _textBoxCaseRecordKey
            this._textBoxCaseRecordKey.Location = new System.Drawing.Point(140, 3);
            this._textBoxCaseRecordKey.Name = "_textBoxCaseRecordKey";
            this._textBoxCaseRecordKey.ReadOnly = true;
            this._textBoxCaseRecordKey.Size = new System.Drawing.Size(66, 20);
            this._textBoxCaseRecordKey.TabIndex = 14;
            // _listViewRoles
            this._listViewRoles.Border.Class = "ListViewBorder";
            this._listViewRoles.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this._listViewRoles.CheckBoxes = true;
            this._listViewRoles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._listBoxColumnHeader});
            this._listViewRoles.FullRowSelect = true;
            this._listViewRoles.Location = new System.Drawing.Point(321, 54);
            this._listViewRoles.Name = "_listViewRoles";
            this._listViewRoles.Size = new System.Drawing.Size(208, 212);
            this._listViewRoles.TabIndex = 15;
            this._listViewRoles.UseCompatibleStateImageBehavior = false;
            this._listViewRoles.View = System.Windows.Forms.View.Details;
            this._listViewRoles.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.EventHandler_listViewRoles_ItemCheck);
            this._listViewRoles.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.EventHandler_listViewRoles_ItemChecked);
            // _listBoxColumnHeader
            this._listBoxColumnHeader.Text = "roles";
            this._listBoxColumnHeader.translationKey = "header";
            this._listBoxColumnHeader.translationNameSpace = "socialmap.dialogcaseaccesscontroledit.roles";
            this._listBoxColumnHeader.Width = 205;
            // SM_DialogCaseAccessControlEdit
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(545, 319);
            this.Controls.Add(this._informationPanel);
            this.Controls.Add(this._groupBoxUser);
            this.Controls.Add(this._groupBoxCase);
            this.Controls.Add(this._listViewRoles);
            this.Name = "SM_DialogCaseAccessControlEdit";
            this.translationKey = "text";
            this.translationNameSpace = "socialmap.dialogcaseaccesscontroledit";
            this.Controls.SetChildIndex(this._listViewRoles, 0);
            this.Controls.SetChildIndex(this._groupBoxCase, 0);
            this.Controls.SetChildIndex(this._groupBoxUser, 0);
            this.Controls.SetChildIndex(this._informationPanel, 0);
            this.Controls.SetChildIndex(this._LabelLoadingTime, 0);
            this.Controls.SetChildIndex(this._buttonOk, 0);
            this.Controls.SetChildIndex(this._buttonCancel, 0);
            this._groupBoxUser.ResumeLayout(false);
            this._groupBoxCase.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #region contructor

        public SM_DialogCaseAccessControlEdit()
        {
            sm_addLanguageFile("SocialMap.Core.Controls.Dialogs.SM_DialogCaseAccessControlEdit.lang.xml");
            InitializeComponent();
        }

        #endregion

        #region access properties

        public SM_UserModel sm_userController { get; set; }

        /// <summary>
        /// Becomes true only through ItemChecked, which is attached after loading, so the initial
        /// pre-checking does not count as a change.
        /// </summary>
        public bool sm_selectionChanged { get; private set; }


        public SM_CaseModel sm_caseController { get; set; }

        /// <summary>
        /// Serves both as the input pre-selection and as the result; sm_onOkButtonClick replaces it
        /// only when the selection changed, otherwise it stays as passed in, possibly null.
        /// </summary>
        public List<SM_CaseRolesModel> sm_selectedCaseRoles { get; set; }

        public List<SM_CaseRolesModel> sm_definedCaseRoles { get; set; }

        #endregion

        #region methodes

        /// <summary>
        /// Each missing or empty required property throws PropertyException before any control is
        /// filled.
        /// </summary>
        protected override void sm_onLoad()
        {
            // validating

            if ((object)sm_userController == null)
            {
                throw new PropertyException("sm_userController", "is null");
            }
            if ((object)sm_caseController == null)
            {
                throw new PropertyException("sm_caseController", "is null");
            }
            if (sm_definedCaseRoles == null)
            {
                throw new PropertyException("sm_definedCaseRoles", "is null");                
            }
            if (sm_definedCaseRoles.Count == 0)
            {
                throw new PropertyException("sm_definedCaseRoles", "count is 0");
            }

            _textBoxCaseName.Text = sm_caseController.sm_caseName;
            _textBoxCaseRecordKey.Text = sm_caseController.sm_recordKey;

            _textBoxUserTitle.Text = sm_userController.sm_title;
            _textBoxUserFirstName.Text = sm_userController.sm_firstName;
            _textBoxUserLastName.Text = sm_userController.sm_lastName;
            _textBoxUserFirmName.Text = sm_userController.sm_companyName;

            // init CaseRoles
            SM_UserModel us = sm_data.sm_userData.sm_currentUser;
            // Access is looked up for the logged-in user (sm_data), not the user being edited, so
            // assignability reflects who is doing the editing.
            SM_CaseUserRolesModel ctucol = sm_caseController.sm_getAccessControlForUser(us);
            List<SM_CaseRolesModel> addableRoles = new List<SM_CaseRolesModel>();
            // The assignable set is the union of the addable roles of each role that user holds;
            // duplicates may occur but are harmless, since the set is only searched with Exists.
            foreach (SM_CaseRolesModel crm in ctucol.sm_caseRoles)
            {
                addableRoles.AddRange(crm.sm_caseAddableRoles);
            }


            // The image list is created in components, so Dispose releases it along with the
            // dialog.
            _listViewRoles.SmallImageList = new ImageList(components);
            _listViewRoles.SmallImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            _listViewRoles.SmallImageList.ImageSize = new System.Drawing.Size(16, 16);
            _listViewRoles.SmallImageList.Images.Add(IMAGE_KEY_ACCESS_DENIED, Resources.res_Bitmap_ProtectClose16x16);
            _listViewRoles.SmallImageList.Images.Add(IMAGE_KEY_ACCESS_GRANTED, Resources.res_Bitmap_ProtectOpen16x16);

            
            // Detaching both handlers while filling is needed: otherwise setting Checked would set
            // sm_selectionChanged, and the ItemCheck veto would stop pre-selected but
            // non-assignable roles from showing as checked.
            _listViewRoles.ItemChecked -= new ItemCheckedEventHandler(EventHandler_listViewRoles_ItemChecked);
            _listViewRoles.ItemCheck -= new ItemCheckEventHandler(EventHandler_listViewRoles_ItemCheck);

            ListViewItem _item;
            foreach (SM_CaseRolesModel role in sm_definedCaseRoles)
            {
                _item = new ListViewItem(role.sm_text);
                // Roles are matched by guid through StringFunctions.isEqual; a defined role whose
                // guid appears in no addable list is greyed and given the denied icon, which locks
                // its check box.
                if (addableRoles.Exists(delegate(SM_CaseRolesModel match) { return CALDARIX.Functions.StringFunctions.isEqual(role.sm_guid, match.sm_guid); }) == false)
                {
                    _item.ForeColor = SystemColors.ControlDark;
                    _item.ImageKey = IMAGE_KEY_ACCESS_DENIED;
                }
                else
                {
                    _item.ImageKey = IMAGE_KEY_ACCESS_GRANTED;
                }

                _item.Name = role.sm_guid;
                // Tag holds the role model that sm_fillSelectedRoles reads back when OK is
                // pressed.
                _item.Tag = role;
                _listViewRoles.Items.Add(_item);

                // With no pre-selection, every role starts unchecked.
                if (sm_selectedCaseRoles != null)
                {
                    _item.Checked = sm_selectedCaseRoles.Exists(delegate(SM_CaseRolesModel match) { return CALDARIX.Functions.StringFunctions.isEqual(match.sm_guid, role.sm_guid); });
                }
                else
                {
                    _item.Checked = false;
                }
            }
            _item = null;

            // Reattached only after every item exists, so from here on only user clicks are
            // tracked and vetoed.
            _listViewRoles.ItemCheck += new ItemCheckEventHandler(EventHandler_listViewRoles_ItemCheck);
            _listViewRoles.ItemChecked += new ItemCheckedEventHandler(EventHandler_listViewRoles_ItemChecked);
      
            
            base.sm_onLoad();
        }

        /// <summary>
        /// Builds a new list from the checked items in list-view order, taking only items whose Tag
        /// is a role model.
        /// </summary>
        private void sm_fillSelectedRoles()
        {
            sm_selectedCaseRoles = new List<SM_CaseRolesModel>();

            foreach (ListViewItem item in _listViewRoles.CheckedItems)
            {
                if (item.Tag is SM_CaseRolesModel)
                    sm_selectedCaseRoles.Add(item.Tag as SM_CaseRolesModel);
            }
        }
        #endregion

        #region eventhandling

        private void EventHandler_listViewRoles_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            sm_selectionChanged = true;
        }

        private void EventHandler_listViewRoles_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // A negative index has no item to look up, so the event passes through unchanged.
            if (e.Index < 0) return;
            ListViewItem _item = _listViewRoles.Items[e.Index];

            if (_item.ImageKey == IMAGE_KEY_ACCESS_GRANTED) return;
            // Setting NewValue back to CurrentValue cancels the toggle, so a denied role keeps
            // whatever state it was loaded with.
            e.NewValue = e.CurrentValue;
        }

        protected override bool sm_onOkButtonClick()
        {
            if (sm_selectionChanged)
            {
                sm_fillSelectedRoles();
                // When the edited user is the logged-in user, clearing every role prompts a
                // question about removing one's own roles; for another user, a warning is shown
                // with that user's ToString text inserted.
                if (sm_userController.sm_guid == sm_data.sm_userData.SM_UserGuid)
                {
                    // change rights on self?
                    if (sm_selectedCaseRoles.Count == 0)
                    {
                        // The dialog's answer becomes the result: Yes returns true and No returns
                        // false.
                        return (MessageBoxFunctions.showMessageBox("messages.empty_ownroles", translationNameSpace, CALDARIX.Functions.MessageBoxenTypes.QuestionYesNo) == DialogResult.Yes);

                    }
                }
                else
                {
                    //  no selection?
                    if (sm_selectedCaseRoles.Count == 0)
                    {
                        return (MessageBoxFunctions.showMessageBox(translationNameSpace + ".messages.empty_roles", MessageBoxenTypes.WarningYesNo, new string[] { sm_userController.ToString() }) == DialogResult.Yes);
                    }
                }
            }
            // If nothing changed, or the new selection is non-empty, this returns true without
            // asking anything.
            return true;
        }


        #endregion
    }
}
