/*
 * Shows a fixed-size dialog for viewing and editing user accounts: personal data, company address,
 * login name, password and user-group membership. On load it reads users through the login
 * connector if the logged-in user has the manage-users right and that connector is a database.
 * Otherwise it offers only the logged-in user. Each edit is written straight into the selected
 * SM_UserFullExtensionModel, which is then added to a changed list; _currentFilling blocks this
 * while the form fills its own controls. On OK the dialog asks again for the logged-in user's
 * password, then writes every changed user back through sm_data.sm_userData.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using System.Windows.Forms;

using CALDARIX.Controls.Forms;
using CALDARIX.Functions;
using CALDARIX.Controls.DotNetBar;

using SocialMap.Core.Controls.Dialogs.Drafts;
using SocialMap.Core.Models;
using SocialMap.Core.Functions;


namespace SocialMap.Core.Controls.Dialogs {
    /// <summary>
    /// The dialog works on wrapped models in _users, not on sm_data's user list, until OK is
    /// pressed. _currentUser always points at the model shown in the text boxes and group lists.
    /// </summary>
    public class SM_DialogUserData:SM_DialogDraft {
        private LabelCALDARIX _label1;
        private TextBoxCALDARIX _textBoxUserFirstName;
        private TextBoxCALDARIX _textBoxUserLastName;
        private LabelCALDARIX _label2;
        private TextBoxCALDARIX _textBoxFirmName;
        private LabelCALDARIX _label3;
        private TextBoxCALDARIX _textBoxFirmStreet;
        private LabelCALDARIX _label4;
        private TextBoxCALDARIX _textBoxFirmCity;
        private LabelCALDARIX _label5;
        private TextBoxCALDARIX _textBoxFirmCountry;
        private LabelCALDARIX _label6;
        private ComboBoxCALDARIX2 _textBoxUserLanguage;
        private LabelCALDARIX _label7;
        private MaskedTextBox _textBoxFirmZipCode;
        private LabelCALDARIX _label9;
        private GroupBoxCALDARIX _groupBoxWorkData;
        private GroupBoxCALDARIX _groupBoxUserData;
        private GroupBoxCALDARIX _groupBoxLoginData;
        private LabelCALDARIX _label10;
        private TextBoxCALDARIX _textBoxUserTitle;
        private LabelCALDARIX _label11;
        private TextBoxCALDARIX _textBoxUsername;
        private LabelCALDARIX _labelPassword1;
        private TextBoxCALDARIX _textBoxPassword1;
        private Label _label14;
        private Label _label13;
        private Label _label16;
        private Label _label15;
        private Label _label18;
        private LabelCALDARIX _label17;
        private TextBoxCALDARIX _textBoxPassword2;
        private GroupBoxCALDARIX _GroupBoxUsers;
        private ListBox _listBoxAvailableUserGroups;
        private GroupBoxCALDARIX _groupsBoxUserGroups;
        private ListBox _listBoxSelectedUserGroups;
        private RoundButtonCALDARIX _buttonUserGroupsAdd;
        private RoundButtonCALDARIX _buttonUserGroupRemove;
        private LabelCALDARIX _label23;
        private LabelCALDARIX _label22;
        private RoundButtonCALDARIX _buttonUserAdd;
        private LabelCALDARIX _labelUsers;
        private ComboBoxCALDARIX2 _comboBoxUser;
        private RoundButtonCALDARIX _buttonUserRemove;
        private InformationPanelCALDARIX _informationPanel;
        private IContainer components;
        /// <summary>
        /// Numbers the placeholder names of users created with the add button. It starts at 1 and
        /// goes up by one after each add, so the second new user gets the text built with "2".
        /// </summary>
        public Int32 _newUserCounter = 1;
        private PasswordSecurityBox _passwordSecurityBox;
        private ImageList _imageList;
        private Label _labelUserCount;

        /// <summary>
        /// Liste mit Benutzergruppen
        /// </summary>
        private List<SM_ControllerUserGroups> _userGroups;
        /// <summary>
        /// Liste mit Benutzern
        /// </summary>
        private List<SM_UserFullExtensionModel> _users;
        /// <summary>
        /// liste mit geänderten benutzern
        /// </summary>
        private List<SM_UserFullExtensionModel> _changedUsers;
        /// <summary>
        /// Aktuelle ausgewählter Benutzer
        /// </summary>
        public SM_UserFullExtensionModel _currentUser = null;
        /// <summary>
        /// Set while the dialog itself writes into controls. The TextChanged handlers and
        /// sm_setUserChanged check it, so a programmatic fill does not mark a user as changed or
        /// add it to _changedUsers.
        /// </summary>
        private Boolean _currentFilling = false;

        /// <summary>
        /// Builds the controls and places them in five group boxes below the information panel. It
        /// also wires each editable field's TextChanged handler. OK starts disabled. The zip code
        /// mask "00000" accepts only five digits, the password boxes hide their input, and the user
        /// combo box is a sorted, read-only drop-down list.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources
                = new System.ComponentModel.ComponentResourceManager(typeof(SM_DialogUserData));
            this._listBoxSelectedUserGroups = new System.Windows.Forms.ListBox();
            this._label1 = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._textBoxUserFirstName = new CALDARIX.Controls.Forms.TextBoxCALDARIX(this.components);
            this._textBoxUserLastName = new CALDARIX.Controls.Forms.TextBoxCALDARIX(this.components);
            this._label2 = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._textBoxFirmName = new CALDARIX.Controls.Forms.TextBoxCALDARIX(this.components);
            this._label3 = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._textBoxFirmStreet = new CALDARIX.Controls.Forms.TextBoxCALDARIX(this.components);
            this._label4 = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._textBoxFirmCity = new CALDARIX.Controls.Forms.TextBoxCALDARIX(this.components);
            this._label5 = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._textBoxFirmCountry = new CALDARIX.Controls.Forms.TextBoxCALDARIX(this.components);
            this._label6 = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._textBoxUserLanguage = new CALDARIX.Controls.DotNetBar.ComboBoxCALDARIX2(this.components);
            this._label7 = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._textBoxFirmZipCode = new System.Windows.Forms.MaskedTextBox();
            this._label9 = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._groupBoxWorkData = new CALDARIX.Controls.Forms.GroupBoxCALDARIX(this.components);
            this._groupBoxUserData = new CALDARIX.Controls.Forms.GroupBoxCALDARIX(this.components);
            this._label14 = new System.Windows.Forms.Label();
            this._label13 = new System.Windows.Forms.Label();
            this._textBoxUserTitle = new CALDARIX.Controls.Forms.TextBoxCALDARIX(this.components);
            this._label10 = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._groupBoxLoginData = new CALDARIX.Controls.Forms.GroupBoxCALDARIX(this.components);
            this._label18 = new System.Windows.Forms.Label();
            this._label15 = new System.Windows.Forms.Label();
            this._label17 = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._label16 = new System.Windows.Forms.Label();
            this._passwordSecurityBox = new CALDARIX.Controls.Forms.PasswordSecurityBox(this.components);
            this._label11 = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._textBoxPassword2 = new CALDARIX.Controls.Forms.TextBoxCALDARIX(this.components);
            this._textBoxUsername = new CALDARIX.Controls.Forms.TextBoxCALDARIX(this.components);
            this._textBoxPassword1 = new CALDARIX.Controls.Forms.TextBoxCALDARIX(this.components);
            this._labelPassword1 = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._GroupBoxUsers = new CALDARIX.Controls.Forms.GroupBoxCALDARIX(this.components);
            this._labelUsers = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._comboBoxUser = new CALDARIX.Controls.DotNetBar.ComboBoxCALDARIX2(this.components);
            this._imageList = new System.Windows.Forms.ImageList(this.components);
            this._buttonUserAdd = new CALDARIX.Controls.Forms.RoundButtonCALDARIX(this.components);
            this._buttonUserRemove = new CALDARIX.Controls.Forms.RoundButtonCALDARIX(this.components);
            this._listBoxAvailableUserGroups = new System.Windows.Forms.ListBox();
            this._groupsBoxUserGroups = new CALDARIX.Controls.Forms.GroupBoxCALDARIX(this.components);
            this._label23 = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._label22 = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._buttonUserGroupRemove = new CALDARIX.Controls.Forms.RoundButtonCALDARIX(this.components);
            this._buttonUserGroupsAdd = new CALDARIX.Controls.Forms.RoundButtonCALDARIX(this.components);
            this._informationPanel = new CALDARIX.Controls.Forms.InformationPanelCALDARIX(this.components);
            this._labelUserCount = new System.Windows.Forms.Label();
            this._groupBoxWorkData.SuspendLayout();
            this._groupBoxUserData.SuspendLayout();
            this._groupBoxLoginData.SuspendLayout();
            this._GroupBoxUsers.SuspendLayout();
            this._groupsBoxUserGroups.SuspendLayout();
            this.SuspendLayout();
            // 
            // _LabelLoadingTime
            // 
            this._LabelLoadingTime.Location = new System.Drawing.Point(12, 419);
            // 
            // _buttonOk
            // 
            this._buttonOk.Enabled = false;
            this._buttonOk.Location = new System.Drawing.Point(527, 419);
            this._buttonOk.TabIndex = 7;
            this._buttonOk.translationNameSpace = "dialogusermanagment";
            // 
            // _buttonCancel
            // 
            this._buttonCancel.Location = new System.Drawing.Point(610, 419);
            this._buttonCancel.TabIndex = 8;
            this._buttonCancel.toolTip = this._sm_toolTip;
            this._buttonCancel.translationNameSpace = "dialogusermanagment";
            // 
            // _listBoxSelectedUserGroups
            // 
            this._listBoxSelectedUserGroups.FormattingEnabled = true;
            this._listBoxSelectedUserGroups.Location = new System.Drawing.Point(198, 45);
            this._listBoxSelectedUserGroups.Name = "_listBoxSelectedUserGroups";
            this._listBoxSelectedUserGroups.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this._listBoxSelectedUserGroups.Size = new System.Drawing.Size(158, 95);
            this._listBoxSelectedUserGroups.TabIndex = 4;
            this._listBoxSelectedUserGroups.DoubleClick += new System.EventHandler(this.EventHandler_listBoxSelectedUserGroups_DoubleClick);
            // 
            // _label1
            // 
            this._label1.AutoEllipsis = true;
            this._label1.Location = new System.Drawing.Point(6, 45);
            this._label1.Name = "_label1";
            this._label1.Size = new System.Drawing.Size(100, 17);
            this._label1.TabIndex = 0;
            this._label1.Text = "firstname";
            this._label1.toolTip = this._sm_toolTip;
            this._label1.translationKey = "firstname";
            this._label1.translationNameSpace = "dialogusermanagment.userdata";
            // 
            // _textBoxUserFirstName
            // 
            this._textBoxUserFirstName.Location = new System.Drawing.Point(112, 42);
            this._textBoxUserFirstName.MaxLength = 100;
            this._textBoxUserFirstName.Name = "_textBoxUserFirstName";
            this._textBoxUserFirstName.Size = new System.Drawing.Size(159, 20);
            this._textBoxUserFirstName.TabIndex = 2;
            this._textBoxUserFirstName.TextChanged += new System.EventHandler(this.EventHandler_TextBox_Person_Vorname_TextChanged);
            // 
            // _textBoxUserLastName
            // 
            this._textBoxUserLastName.Location = new System.Drawing.Point(112, 68);
            this._textBoxUserLastName.MaxLength = 100;
            this._textBoxUserLastName.Name = "_textBoxUserLastName";
            this._textBoxUserLastName.Size = new System.Drawing.Size(158, 20);
            this._textBoxUserLastName.TabIndex = 3;
            this._textBoxUserLastName.TextChanged += new System.EventHandler(this.EventHandler_TextBox_Person_Nachname_TextChanged);
            // 
            // _label2
            // 
            this._label2.AutoEllipsis = true;
            this._label2.Location = new System.Drawing.Point(6, 71);
            this._label2.Name = "_label2";
            this._label2.Size = new System.Drawing.Size(100, 17);
            this._label2.TabIndex = 0;
            this._label2.Text = "lastname";
            this._label2.toolTip = this._sm_toolTip;
            this._label2.translationKey = "lastname";
            this._label2.translationNameSpace = "dialogusermanagment.userdata";
            // 
            // _textBoxFirmName
            // 
            this._textBoxFirmName.Location = new System.Drawing.Point(112, 16);
            this._textBoxFirmName.MaxLength = 100;
            this._textBoxFirmName.Name = "_textBoxFirmName";
            this._textBoxFirmName.Size = new System.Drawing.Size(158, 20);
            this._textBoxFirmName.TabIndex = 1;
            this._textBoxFirmName.TextChanged += new System.EventHandler(this.EventHandler_TextBox_Arbeit_Name_TextChanged);
            // 
            // _label3
            // 
            this._label3.AutoEllipsis = true;
            this._label3.Location = new System.Drawing.Point(6, 19);
            this._label3.Name = "_label3";
            this._label3.Size = new System.Drawing.Size(100, 17);
            this._label3.TabIndex = 0;
            this._label3.Text = "name";
            this._label3.toolTip = this._sm_toolTip;
            this._label3.translationKey = "name";
            this._label3.translationNameSpace = "dialogusermanagment.workdata";
            // 
            // _textBoxFirmStreet
            // 
            this._textBoxFirmStreet.Location = new System.Drawing.Point(112, 42);
            this._textBoxFirmStreet.MaxLength = 150;
            this._textBoxFirmStreet.Name = "_textBoxFirmStreet";
            this._textBoxFirmStreet.Size = new System.Drawing.Size(158, 20);
            this._textBoxFirmStreet.TabIndex = 2;
            this._textBoxFirmStreet.TextChanged += new System.EventHandler(this.EventHandler_TextBox_Arbeit_Strasse_TextChanged);
            // 
            // _label4
            // 
            this._label4.AutoEllipsis = true;
            this._label4.Location = new System.Drawing.Point(6, 45);
            this._label4.Name = "_label4";
            this._label4.Size = new System.Drawing.Size(100, 17);
            this._label4.TabIndex = 0;
            this._label4.Text = "street";
            this._label4.toolTip = this._sm_toolTip;
            this._label4.translationKey = "street";
            this._label4.translationNameSpace = "dialogusermanagment.workdata";
            // 
            // _textBoxFirmCity
            // 
            this._textBoxFirmCity.Location = new System.Drawing.Point(113, 94);
            this._textBoxFirmCity.MaxLength = 100;
            this._textBoxFirmCity.Name = "_textBoxFirmCity";
            this._textBoxFirmCity.Size = new System.Drawing.Size(158, 20);
            this._textBoxFirmCity.TabIndex = 4;
            this._textBoxFirmCity.TextChanged += new System.EventHandler(this.EventHandler_TextBox_Arbeit_Ort_TextChanged);
            // 
            // _label5
            // 
            this._label5.AutoEllipsis = true;
            this._label5.Location = new System.Drawing.Point(6, 97);
            this._label5.Name = "_label5";
            this._label5.Size = new System.Drawing.Size(100, 17);
            this._label5.TabIndex = 0;
            this._label5.Text = "town";
            this._label5.toolTip = this._sm_toolTip;
            this._label5.translationKey = "town";
            this._label5.translationNameSpace = "dialogusermanagment.workdata";
            // 
            // _textBoxFirmCountry
            // 
            this._textBoxFirmCountry.Location = new System.Drawing.Point(112, 120);
            this._textBoxFirmCountry.MaxLength = 100;
            this._textBoxFirmCountry.Name = "_textBoxFirmCountry";
            this._textBoxFirmCountry.Size = new System.Drawing.Size(158, 20);
            this._textBoxFirmCountry.TabIndex = 5;
            this._textBoxFirmCountry.TextChanged += new System.EventHandler(this.EventHandler_TextBox_Arbeit_Land_TextChanged);
            // 
            // _label6
            // 
            this._label6.AutoEllipsis = true;
            this._label6.Location = new System.Drawing.Point(6, 70);
            this._label6.Name = "_label6";
            this._label6.Size = new System.Drawing.Size(100, 17);
            this._label6.TabIndex = 0;
            this._label6.Text = "postcode";
            this._label6.toolTip = this._sm_toolTip;
            this._label6.translationKey = "postcode";
            this._label6.translationNameSpace = "dialogusermanagment.workdata";
            // 
            // _textBoxUserLanguage
            // 
            this._textBoxUserLanguage.FormattingEnabled = true;
            this._textBoxUserLanguage.Location = new System.Drawing.Point(113, 94);
            this._textBoxUserLanguage.Name = "_textBoxUserLanguage";
            this._textBoxUserLanguage.Size = new System.Drawing.Size(158, 21);
            this._textBoxUserLanguage.TabIndex = 4;
            this._textBoxUserLanguage.Text = "de";
            // 
            // _label7
            // 
            this._label7.AutoEllipsis = true;
            this._label7.Location = new System.Drawing.Point(6, 98);
            this._label7.Name = "_label7";
            this._label7.Size = new System.Drawing.Size(100, 17);
            this._label7.TabIndex = 0;
            this._label7.Text = "language";
            this._label7.toolTip = this._sm_toolTip;
            this._label7.translationKey = "language";
            this._label7.translationNameSpace = "dialogusermanagment.userdata";
            // 
            // _textBoxFirmZipCode
            // 
            this._textBoxFirmZipCode.Location = new System.Drawing.Point(112, 68);
            this._textBoxFirmZipCode.Mask = "00000";
            this._textBoxFirmZipCode.Name = "_textBoxFirmZipCode";
            this._textBoxFirmZipCode.Size = new System.Drawing.Size(39, 20);
            this._textBoxFirmZipCode.TabIndex = 3;
            this._textBoxFirmZipCode.TextChanged += new System.EventHandler(this.EventHandler_textBoxFirmZipCode_TextChanged);
            // 
            // _label9
            // 
            this._label9.AutoEllipsis = true;
            this._label9.Location = new System.Drawing.Point(6, 123);
            this._label9.Name = "_label9";
            this._label9.Size = new System.Drawing.Size(100, 17);
            this._label9.TabIndex = 0;
            this._label9.Text = "country";
            this._label9.toolTip = this._sm_toolTip;
            this._label9.translationKey = "country";
            this._label9.translationNameSpace = "dialogusermanagment.workdata";
            // 
            // _groupBoxWorkData
            // 
            this._groupBoxWorkData.Controls.Add(this._label4);
            this._groupBoxWorkData.Controls.Add(this._label9);
            this._groupBoxWorkData.Controls.Add(this._label3);
            this._groupBoxWorkData.Controls.Add(this._textBoxFirmName);
            this._groupBoxWorkData.Controls.Add(this._textBoxFirmZipCode);
            this._groupBoxWorkData.Controls.Add(this._textBoxFirmStreet);
            this._groupBoxWorkData.Controls.Add(this._label5);
            this._groupBoxWorkData.Controls.Add(this._textBoxFirmCity);
            this._groupBoxWorkData.Controls.Add(this._textBoxFirmCountry);
            this._groupBoxWorkData.Controls.Add(this._label6);
            this._groupBoxWorkData.Location = new System.Drawing.Point(12, 253);
            this._groupBoxWorkData.Name = "_groupBoxWorkData";
            this._groupBoxWorkData.Size = new System.Drawing.Size(291, 148);
            this._groupBoxWorkData.TabIndex = 3;
            this._groupBoxWorkData.TabStop = false;
            this._groupBoxWorkData.Text = "workdata";
            this._groupBoxWorkData.translationKey = "workdata";
            this._groupBoxWorkData.translationNameSpace = "dialogusermanagment.groupboxes";
            // 
            // _groupBoxUserData
            // 
            this._groupBoxUserData.Controls.Add(this._label14);
            this._groupBoxUserData.Controls.Add(this._label13);
            this._groupBoxUserData.Controls.Add(this._textBoxUserTitle);
            this._groupBoxUserData.Controls.Add(this._label10);
            this._groupBoxUserData.Controls.Add(this._textBoxUserFirstName);
            this._groupBoxUserData.Controls.Add(this._label2);
            this._groupBoxUserData.Controls.Add(this._label1);
            this._groupBoxUserData.Controls.Add(this._textBoxUserLastName);
            this._groupBoxUserData.Controls.Add(this._textBoxUserLanguage);
            this._groupBoxUserData.Controls.Add(this._label7);
            this._groupBoxUserData.Location = new System.Drawing.Point(12, 117);
            this._groupBoxUserData.Name = "_groupBoxUserData";
            this._groupBoxUserData.Size = new System.Drawing.Size(291, 126);
            this._groupBoxUserData.TabIndex = 2;
            this._groupBoxUserData.TabStop = false;
            this._groupBoxUserData.Text = "userdata";
            this._groupBoxUserData.translationKey = "userdata";
            this._groupBoxUserData.translationNameSpace = "dialogusermanagment.groupboxes";
            // 
            // _label14
            // 
            this._label14.AutoSize = true;
            this._label14.ForeColor = System.Drawing.Color.Red;
            this._label14.Location = new System.Drawing.Point(272, 70);
            this._label14.Name = "_label14";
            this._label14.Size = new System.Drawing.Size(11, 13);
            this._label14.TabIndex = 7;
            this._label14.Text = "*";
            // 
            // _label13
            // 
            this._label13.AutoSize = true;
            this._label13.ForeColor = System.Drawing.Color.Red;
            this._label13.Location = new System.Drawing.Point(272, 46);
            this._label13.Name = "_label13";
            this._label13.Size = new System.Drawing.Size(11, 13);
            this._label13.TabIndex = 6;
            this._label13.Text = "*";
            // 
            // _textBoxUserTitle
            // 
            this._textBoxUserTitle.AutoCompleteCustomSource.AddRange(new string[] {
            "Dr.",
            "Prof. Dr.",
            "Herr",
            "Frau"});
            this._textBoxUserTitle.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this._textBoxUserTitle.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this._textBoxUserTitle.Location = new System.Drawing.Point(112, 16);
            this._textBoxUserTitle.MaxLength = 50;
            this._textBoxUserTitle.Name = "_textBoxUserTitle";
            this._textBoxUserTitle.Size = new System.Drawing.Size(83, 20);
            this._textBoxUserTitle.TabIndex = 1;
            this._textBoxUserTitle.TextChanged += new System.EventHandler(this.EventHandler_TextBox_Person_Titel_TextChanged);
            // 
            // _label10
            // 
            this._label10.AutoEllipsis = true;
            this._label10.Location = new System.Drawing.Point(6, 19);
            this._label10.Name = "_label10";
            this._label10.Size = new System.Drawing.Size(100, 17);
            this._label10.TabIndex = 0;
            this._label10.Text = "title";
            this._label10.toolTip = this._sm_toolTip;
            this._label10.translationKey = "title";
            this._label10.translationNameSpace = "dialogusermanagment.userdata";
            // 
            // _groupBoxLoginData
            // 
            this._groupBoxLoginData.Controls.Add(this._label18);
            this._groupBoxLoginData.Controls.Add(this._label15);
            this._groupBoxLoginData.Controls.Add(this._label17);
            this._groupBoxLoginData.Controls.Add(this._label16);
            this._groupBoxLoginData.Controls.Add(this._passwordSecurityBox);
            this._groupBoxLoginData.Controls.Add(this._label11);
            this._groupBoxLoginData.Controls.Add(this._textBoxPassword2);
            this._groupBoxLoginData.Controls.Add(this._textBoxUsername);
            this._groupBoxLoginData.Controls.Add(this._textBoxPassword1);
            this._groupBoxLoginData.Controls.Add(this._labelPassword1);
            this._groupBoxLoginData.Location = new System.Drawing.Point(313, 117);
            this._groupBoxLoginData.Name = "_groupBoxLoginData";
            this._groupBoxLoginData.Size = new System.Drawing.Size(366, 127);
            this._groupBoxLoginData.TabIndex = 4;
            this._groupBoxLoginData.TabStop = false;
            this._groupBoxLoginData.Text = "logindata";
            this._groupBoxLoginData.translationKey = "logindata";
            this._groupBoxLoginData.translationNameSpace = "dialogusermanagment.groupboxes";
            // 
            // _label18
            // 
            this._label18.AutoSize = true;
            this._label18.ForeColor = System.Drawing.Color.Red;
            this._label18.Location = new System.Drawing.Point(238, 98);
            this._label18.Name = "_label18";
            this._label18.Size = new System.Drawing.Size(11, 13);
            this._label18.TabIndex = 18;
            this._label18.Text = "*";
            // 
            // _label15
            // 
            this._label15.AutoSize = true;
            this._label15.ForeColor = System.Drawing.Color.Red;
            this._label15.Location = new System.Drawing.Point(238, 19);
            this._label15.Name = "_label15";
            this._label15.Size = new System.Drawing.Size(11, 13);
            this._label15.TabIndex = 14;
            this._label15.Text = "*";
            // 
            // _label17
            // 
            this._label17.AutoEllipsis = true;
            this._label17.Location = new System.Drawing.Point(6, 96);
            this._label17.Name = "_label17";
            this._label17.Size = new System.Drawing.Size(100, 17);
            this._label17.TabIndex = 0;
            this._label17.Text = "newpassword2";
            this._label17.toolTip = this._sm_toolTip;
            this._label17.translationKey = "newpassword2";
            this._label17.translationNameSpace = "dialogusermanagment.logindata";
            // 
            // _label16
            // 
            this._label16.AutoSize = true;
            this._label16.ForeColor = System.Drawing.Color.Red;
            this._label16.Location = new System.Drawing.Point(238, 71);
            this._label16.Name = "_label16";
            this._label16.Size = new System.Drawing.Size(11, 13);
            this._label16.TabIndex = 15;
            this._label16.Text = "*";
            // 
            // _passwordSecurityBox
            // 
            this._passwordSecurityBox.Location = new System.Drawing.Point(255, 68);
            this._passwordSecurityBox.Name = "_passwordSecurityBox";
            this._passwordSecurityBox.Size = new System.Drawing.Size(100, 43);
            this._passwordSecurityBox.TabIndex = 0;
            this._passwordSecurityBox.toolTip = this._sm_toolTip;
            this._passwordSecurityBox.Visible = false;
            // 
            // _label11
            // 
            this._label11.AutoEllipsis = true;
            this._label11.Location = new System.Drawing.Point(5, 19);
            this._label11.Name = "_label11";
            this._label11.Size = new System.Drawing.Size(100, 17);
            this._label11.TabIndex = 0;
            this._label11.Text = "name";
            this._label11.toolTip = this._sm_toolTip;
            this._label11.translationKey = "name";
            this._label11.translationNameSpace = "dialogusermanagment.logindata";
            // 
            // _textBoxPassword2
            // 
            this._textBoxPassword2.Location = new System.Drawing.Point(112, 94);
            this._textBoxPassword2.MaxLength = 250;
            this._textBoxPassword2.Name = "_textBoxPassword2";
            this._textBoxPassword2.Size = new System.Drawing.Size(125, 20);
            this._textBoxPassword2.TabIndex = 4;
            this._textBoxPassword2.UseSystemPasswordChar = true;
            this._textBoxPassword2.TextChanged += new System.EventHandler(this.EventHandler_TextBox_Benutzer_Pass2_TextChanged);
            // 
            // _textBoxUsername
            // 
            this._textBoxUsername.Location = new System.Drawing.Point(112, 16);
            this._textBoxUsername.MaxLength = 50;
            this._textBoxUsername.Name = "_textBoxUsername";
            this._textBoxUsername.Size = new System.Drawing.Size(125, 20);
            this._textBoxUsername.TabIndex = 1;
            this._textBoxUsername.TextChanged += new System.EventHandler(this.EventHandler_textBoxUserName_TextChanged);
            // 
            // _textBoxPassword1
            // 
            this._textBoxPassword1.Location = new System.Drawing.Point(112, 68);
            this._textBoxPassword1.MaxLength = 250;
            this._textBoxPassword1.Name = "_textBoxPassword1";
            this._textBoxPassword1.Size = new System.Drawing.Size(125, 20);
            this._textBoxPassword1.TabIndex = 3;
            this._textBoxPassword1.UseSystemPasswordChar = true;
            this._textBoxPassword1.TextChanged += new System.EventHandler(this.EventHandler_TextBox_Benutzer_Pass_TextChanged);
            // 
            // _labelPassword1
            // 
            this._labelPassword1.AutoEllipsis = true;
            this._labelPassword1.Location = new System.Drawing.Point(6, 71);
            this._labelPassword1.Name = "_labelPassword1";
            this._labelPassword1.Size = new System.Drawing.Size(100, 17);
            this._labelPassword1.TabIndex = 0;
            this._labelPassword1.Text = "newpassword1";
            this._labelPassword1.toolTip = this._sm_toolTip;
            this._labelPassword1.translationKey = "newpassword1";
            this._labelPassword1.translationNameSpace = "dialogusermanagment.logindata";
            // 
            // _GroupBoxUsers
            // 
            this._GroupBoxUsers.Controls.Add(this._labelUserCount);
            this._GroupBoxUsers.Controls.Add(this._labelUsers);
            this._GroupBoxUsers.Controls.Add(this._comboBoxUser);
            this._GroupBoxUsers.Controls.Add(this._buttonUserAdd);
            this._GroupBoxUsers.Controls.Add(this._buttonUserRemove);
            this._GroupBoxUsers.Location = new System.Drawing.Point(12, 58);
            this._GroupBoxUsers.Name = "_GroupBoxUsers";
            this._GroupBoxUsers.Size = new System.Drawing.Size(667, 53);
            this._GroupBoxUsers.TabIndex = 1;
            this._GroupBoxUsers.TabStop = false;
            this._GroupBoxUsers.Text = "userselect";
            this._GroupBoxUsers.translationKey = "userselect";
            this._GroupBoxUsers.translationNameSpace = "dialogusermanagment.groupboxes";
            // 
            // _labelUsers
            // 
            this._labelUsers.AutoSize = true;
            this._labelUsers.Location = new System.Drawing.Point(12, 19);
            this._labelUsers.Name = "_labelUsers";
            this._labelUsers.Size = new System.Drawing.Size(58, 13);
            this._labelUsers.TabIndex = 0;
            this._labelUsers.Text = "usernames";
            this._labelUsers.toolTip = this._sm_toolTip;
            this._labelUsers.translationKey = "usernames";
            this._labelUsers.translationNameSpace = "dialogusermanagment.userselect";
            // 
            // _comboBoxUser
            // 
            this._comboBoxUser.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._comboBoxUser.FormattingEnabled = true;
            this._comboBoxUser.Images = this._imageList;
            this._comboBoxUser.Location = new System.Drawing.Point(112, 16);
            this._comboBoxUser.Name = "_comboBoxUser";
            this._comboBoxUser.ReadOnly = true;
            this._comboBoxUser.Size = new System.Drawing.Size(462, 21);
            this._comboBoxUser.Sorted = true;
            this._comboBoxUser.TabIndex = 1;
            this._comboBoxUser.SelectedIndexChanged += new System.EventHandler(this.EventHandler_comboBoxUsers_SelectedIndexChanged);
            // 
            // _imageList
            // 
            this._imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this._imageList.ImageSize = new System.Drawing.Size(16, 16);
            this._imageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // _buttonUserAdd
            // 
            this._buttonUserAdd.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._buttonUserAdd.BackColor = System.Drawing.Color.Transparent;
            this._buttonUserAdd.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_buttonUserAdd.BackgroundImage")));
            this._buttonUserAdd.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this._buttonUserAdd.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this._buttonUserAdd.FlatAppearance.BorderSize = 0;
            this._buttonUserAdd.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this._buttonUserAdd.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this._buttonUserAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._buttonUserAdd.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this._buttonUserAdd.ForeColor = System.Drawing.SystemColors.ControlLight;
            this._buttonUserAdd.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._buttonUserAdd.Location = new System.Drawing.Point(602, 18);
            this._buttonUserAdd.Margin = new System.Windows.Forms.Padding(0);
            this._buttonUserAdd.Name = "_buttonUserAdd";
            this._buttonUserAdd.Size = new System.Drawing.Size(20, 17);
            this._buttonUserAdd.TabIndex = 2;
            this._buttonUserAdd.toolTip = this._sm_toolTip;
            this._buttonUserAdd.translationKey = "create";
            this._buttonUserAdd.translationNameSpace = "dialogusermanagment.userselect";
            this._buttonUserAdd.UseVisualStyleBackColor = true;
            this._buttonUserAdd.Click += new System.EventHandler(this.EventHandler_buttonUserAdd_Click);
            // 
            // _buttonUserRemove
            // 
            this._buttonUserRemove.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._buttonUserRemove.BackColor = System.Drawing.Color.Transparent;
            this._buttonUserRemove.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_buttonUserRemove.BackgroundImage")));
            this._buttonUserRemove.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this._buttonUserRemove.buttonStyle = CALDARIX.Controls.Forms.RoundButtonStyles.Delete;
            this._buttonUserRemove.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this._buttonUserRemove.FlatAppearance.BorderSize = 0;
            this._buttonUserRemove.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this._buttonUserRemove.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this._buttonUserRemove.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._buttonUserRemove.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this._buttonUserRemove.ForeColor = System.Drawing.SystemColors.ControlLight;
            this._buttonUserRemove.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._buttonUserRemove.Location = new System.Drawing.Point(631, 18);
            this._buttonUserRemove.Margin = new System.Windows.Forms.Padding(0);
            this._buttonUserRemove.Name = "_buttonUserRemove";
            this._buttonUserRemove.Size = new System.Drawing.Size(20, 17);
            this._buttonUserRemove.TabIndex = 3;
            this._buttonUserRemove.toolTip = this._sm_toolTip;
            this._buttonUserRemove.translationKey = "remove";
            this._buttonUserRemove.translationNameSpace = "dialogusermanagment.userselect";
            this._buttonUserRemove.UseVisualStyleBackColor = true;
            this._buttonUserRemove.Click += new System.EventHandler(this.EventHandler_buttonUserRemove_Click);
            // 
            // _listBoxAvailableUserGroups
            // 
            this._listBoxAvailableUserGroups.FormattingEnabled = true;
            this._listBoxAvailableUserGroups.Location = new System.Drawing.Point(8, 45);
            this._listBoxAvailableUserGroups.Name = "_listBoxAvailableUserGroups";
            this._listBoxAvailableUserGroups.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this._listBoxAvailableUserGroups.Size = new System.Drawing.Size(158, 95);
            this._listBoxAvailableUserGroups.TabIndex = 1;
            this._listBoxAvailableUserGroups.DoubleClick += new System.EventHandler(this.EventHandler_listBoxAvailableUserGroups_DoubleClick);
            // 
            // _groupsBoxUserGroups
            // 
            this._groupsBoxUserGroups.Controls.Add(this._label23);
            this._groupsBoxUserGroups.Controls.Add(this._label22);
            this._groupsBoxUserGroups.Controls.Add(this._buttonUserGroupRemove);
            this._groupsBoxUserGroups.Controls.Add(this._listBoxAvailableUserGroups);
            this._groupsBoxUserGroups.Controls.Add(this._buttonUserGroupsAdd);
            this._groupsBoxUserGroups.Controls.Add(this._listBoxSelectedUserGroups);
            this._groupsBoxUserGroups.Location = new System.Drawing.Point(313, 253);
            this._groupsBoxUserGroups.Name = "_groupsBoxUserGroups";
            this._groupsBoxUserGroups.Size = new System.Drawing.Size(366, 148);
            this._groupsBoxUserGroups.TabIndex = 5;
            this._groupsBoxUserGroups.TabStop = false;
            this._groupsBoxUserGroups.Text = "usergroups";
            this._groupsBoxUserGroups.translationKey = "usergroups";
            this._groupsBoxUserGroups.translationNameSpace = "dialogusermanagment.groupboxes";
            // 
            // _label23
            // 
            this._label23.AutoEllipsis = true;
            this._label23.Location = new System.Drawing.Point(198, 15);
            this._label23.Name = "_label23";
            this._label23.Size = new System.Drawing.Size(157, 27);
            this._label23.TabIndex = 0;
            this._label23.Text = "groups.selected";
            this._label23.toolTip = this._sm_toolTip;
            this._label23.translationKey = "selected";
            this._label23.translationNameSpace = "dialogusermanagment.groups";
            // 
            // _label22
            // 
            this._label22.AutoEllipsis = true;
            this._label22.Location = new System.Drawing.Point(6, 15);
            this._label22.Name = "_label22";
            this._label22.Size = new System.Drawing.Size(160, 27);
            this._label22.TabIndex = 0;
            this._label22.Text = "groups.available";
            this._label22.toolTip = this._sm_toolTip;
            this._label22.translationKey = "available";
            this._label22.translationNameSpace = "dialogusermanagment.groups";
            // 
            // _buttonUserGroupRemove
            // 
            this._buttonUserGroupRemove.BackColor = System.Drawing.Color.Transparent;
            this._buttonUserGroupRemove.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_buttonUserGroupRemove.BackgroundImage")));
            this._buttonUserGroupRemove.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this._buttonUserGroupRemove.buttonStyle = CALDARIX.Controls.Forms.RoundButtonStyles.Rewind;
            this._buttonUserGroupRemove.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this._buttonUserGroupRemove.FlatAppearance.BorderSize = 0;
            this._buttonUserGroupRemove.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this._buttonUserGroupRemove.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this._buttonUserGroupRemove.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._buttonUserGroupRemove.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this._buttonUserGroupRemove.ForeColor = System.Drawing.SystemColors.ControlLight;
            this._buttonUserGroupRemove.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._buttonUserGroupRemove.Location = new System.Drawing.Point(173, 91);
            this._buttonUserGroupRemove.Margin = new System.Windows.Forms.Padding(0);
            this._buttonUserGroupRemove.Name = "_buttonUserGroupRemove";
            this._buttonUserGroupRemove.Size = new System.Drawing.Size(19, 23);
            this._buttonUserGroupRemove.TabIndex = 3;
            this._buttonUserGroupRemove.toolTip = this._sm_toolTip;
            this._buttonUserGroupRemove.translationKey = "remove";
            this._buttonUserGroupRemove.translationNameSpace = "dialogusermanagment.groups";
            this._buttonUserGroupRemove.UseVisualStyleBackColor = true;
            this._buttonUserGroupRemove.Click += new System.EventHandler(this.EventHandler_buttonUserGroupsRemove_Click);
            // 
            // _buttonUserGroupsAdd
            // 
            this._buttonUserGroupsAdd.BackColor = System.Drawing.Color.Transparent;
            this._buttonUserGroupsAdd.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_buttonUserGroupsAdd.BackgroundImage")));
            this._buttonUserGroupsAdd.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this._buttonUserGroupsAdd.buttonStyle = CALDARIX.Controls.Forms.RoundButtonStyles.Play;
            this._buttonUserGroupsAdd.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this._buttonUserGroupsAdd.FlatAppearance.BorderSize = 0;
            this._buttonUserGroupsAdd.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this._buttonUserGroupsAdd.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this._buttonUserGroupsAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._buttonUserGroupsAdd.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this._buttonUserGroupsAdd.ForeColor = System.Drawing.SystemColors.ControlLight;
            this._buttonUserGroupsAdd.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._buttonUserGroupsAdd.Location = new System.Drawing.Point(173, 63);
            this._buttonUserGroupsAdd.Margin = new System.Windows.Forms.Padding(0);
            this._buttonUserGroupsAdd.Name = "_buttonUserGroupsAdd";
            this._buttonUserGroupsAdd.Size = new System.Drawing.Size(19, 23);
            this._buttonUserGroupsAdd.TabIndex = 2;
            this._buttonUserGroupsAdd.toolTip = this._sm_toolTip;
            this._buttonUserGroupsAdd.translationKey = "add";
            this._buttonUserGroupsAdd.translationNameSpace = "dialogusermanagment.groups";
            this._buttonUserGroupsAdd.UseVisualStyleBackColor = true;
            this._buttonUserGroupsAdd.Click += new System.EventHandler(this.EventHandler_buttonUserGroupsAdd_Click);
            // 
            // _informationPanel
            // 
            this._informationPanel.BackColor = System.Drawing.Color.White;
            this._informationPanel.backGroundImage = ((System.Drawing.Image)(resources.GetObject("_informationPanel.backGroundImage")));
            this._informationPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this._informationPanel.image = null;
            this._informationPanel.informationType = CALDARIX.Controls.Forms.InformationPanelTypes.Info;
            this._informationPanel.Location = new System.Drawing.Point(0, 0);
            this._informationPanel.Margin = new System.Windows.Forms.Padding(0);
            this._informationPanel.MaximumSize = new System.Drawing.Size(4000, 50);
            this._informationPanel.MinimumSize = new System.Drawing.Size(200, 50);
            this._informationPanel.Name = "_informationPanel";
            this._informationPanel.Size = new System.Drawing.Size(693, 50);
            this._informationPanel.TabIndex = 0;
            this._informationPanel.toolTip = this._sm_toolTip;
            this._informationPanel.translationKey = "default";
            this._informationPanel.translationNameSpace = "dialogusermanagment.info";
            // 
            // _labelUserCount
            // 
            this._labelUserCount.AutoEllipsis = true;
            this._labelUserCount.Location = new System.Drawing.Point(575, 18);
            this._labelUserCount.Name = "_labelUserCount";
            this._labelUserCount.Size = new System.Drawing.Size(26, 18);
            this._labelUserCount.TabIndex = 4;
            this._labelUserCount.Text = " ";
            this._labelUserCount.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // SM_DialogUserData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.ClientSize = new System.Drawing.Size(693, 450);
            this.Controls.Add(this._informationPanel);
            this.Controls.Add(this._groupBoxUserData);
            this.Controls.Add(this._GroupBoxUsers);
            this.Controls.Add(this._groupBoxLoginData);
            this.Controls.Add(this._groupBoxWorkData);
            this.Controls.Add(this._groupsBoxUserGroups);
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "SM_DialogUserData";
            this.translationKey = "text";
            this.translationNameSpace = "dialogusermanagment";
            this.Controls.SetChildIndex(this._LabelLoadingTime, 0);
            this.Controls.SetChildIndex(this._groupsBoxUserGroups, 0);
            this.Controls.SetChildIndex(this._groupBoxWorkData, 0);
            this.Controls.SetChildIndex(this._groupBoxLoginData, 0);
            this.Controls.SetChildIndex(this._buttonOk, 0);
            this.Controls.SetChildIndex(this._GroupBoxUsers, 0);
            this.Controls.SetChildIndex(this._groupBoxUserData, 0);
            this.Controls.SetChildIndex(this._buttonCancel, 0);
            this.Controls.SetChildIndex(this._informationPanel, 0);
            this._groupBoxWorkData.ResumeLayout(false);
            this._groupBoxWorkData.PerformLayout();
            this._groupBoxUserData.ResumeLayout(false);
            this._groupBoxUserData.PerformLayout();
            this._groupBoxLoginData.ResumeLayout(false);
            this._groupBoxLoginData.PerformLayout();
            this._GroupBoxUsers.ResumeLayout(false);
            this._GroupBoxUsers.PerformLayout();
            this._groupsBoxUserGroups.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public SM_DialogUserData() {
            // The language file is registered before InitializeComponent runs, so it is already in
            // place when the controls receive their translation keys.
            sm_addLanguageFile("SocialMap.Core.Controls.Dialogs.SM_DialogUserData.lang.xml");
            InitializeComponent();
            // These plain list boxes and labels are created without the container, so they are
            // added to it here. This way they are disposed along with the other components.
            components.Add(this._listBoxSelectedUserGroups);
            components.Add(this._listBoxAvailableUserGroups);
            components.Add(this._label14);
            components.Add(this._label18);
            components.Add(this._label15);
            components.Add(this._label16);
            components.Add(this._label15);

            // The order of images matters: sm_getImageIndex returns 0 and 1 for the grayscale
            // single-user and multi-user bitmaps, and 2 and 3 for the colored ones.
            this._imageList.Images.Add(GraphicFunctions.getGrayScaleImageFrom(SocialMap.Core.Properties.Resources.res_Bitmap_User64x64));
            this._imageList.Images.Add(GraphicFunctions.getGrayScaleImageFrom(SocialMap.Core.Properties.Resources.res_Bitmap_Users64x64));
            this._imageList.Images.Add(SocialMap.Core.Properties.Resources.res_Bitmap_User64x64);
            this._imageList.Images.Add(SocialMap.Core.Properties.Resources.res_Bitmap_Users64x64);
        }

        /// <summary>
        /// Returns the hosting window's progress bar, or null when the dialog has no sm_window.
        /// Callers in this class use the result without a null check.
        /// </summary>
        public CALDARIX.Helpers.ProgressbarHandler sm_progressBar {
            get {
                if (sm_window != null) {
                    return sm_window.sm_progressBar;
                } else {
                    return null;
                }
            }
        }

        /// <summary>
        /// Becomes true once sm_saveChangedUsers has stored at least one user. Nothing in this
        /// class sets it back to false.
        /// </summary>
        public Boolean sm_isAnythingChanged { get; private set; }

        /// <summary>
        /// zeigt meldung an
        /// </summary>
        private void sm_showDefaultMessage() {
            // Resets the information panel to the "default" key with the Info type.
            sm_showMessage("default");
        }

        /// <summary>
        /// zeigt eine meldung an
        /// </summary>
        private void sm_showMessage(String message) {
            // Same as the two-argument overload, with the type fixed to Info.
            sm_showMessage(message, InformationPanelTypes.Info);
        }

        private void sm_showMessage(String messagekey, InformationPanelTypes typ) {
            // The key is resolved through the panel's own translation namespace when translate()
            // runs, so messagekey must be a key under that namespace, not a full text.
            _informationPanel.translationKey = messagekey;
            _informationPanel.informationType = typ;
            _informationPanel.translate();
        }

        private void sm_showMessage(String messagekey, Boolean useMessageBoxToo, InformationPanelTypes typ) {
            if (useMessageBoxToo) {
                // When requested, the same key is also shown in an error message box. It is
                // resolved in the panel's namespace, so the box and the panel show the same
                // message.
                MessageBoxFunctions.showMessageBox(messagekey, _informationPanel.translationNameSpace, CALDARIX.Functions.MessageBoxenTypes.ErrorOK);
            }
            sm_showMessage(messagekey, typ);
        }

        private void sm_showMessage(String messagekey, Boolean MitFehlerMeldungen) {
            // The panel type is always Info here, even when a message box is also shown.
            sm_showMessage(messagekey, MitFehlerMeldungen, InformationPanelTypes.Info);
        }

        /// <summary>
        /// fül die combobox mit usern
        /// </summary>

        public void sm_fillUsers() {
            // Guards the combo-box rebuild, so setting SelectedItem below does not count as a user
            // edit.
            _currentFilling = true;
            _comboBoxUser.Items.Clear();
            ComboBoxItemCALDARIX item;
            foreach (SM_UserFullExtensionModel user in _users) {
                item = new ComboBoxItemCALDARIX();
                item.Source = user;
                item.Text = user.ToString();
                // The icon shows disabled or group-less users in gray and marks the logged-in user
                // with the single-user image. See sm_getImageIndex.
                item.ImageIndex = sm_getImageIndex(user.sm_user);
                _comboBoxUser.Items.Add(item);
                // Selecting the logged-in user's item can fire SelectedIndexChanged. That handler
                // loads this user into _currentUser and the form.
                if (user.sm_user.sm_guid == sm_data.sm_userData.sm_currentUser.sm_guid) {
                    _comboBoxUser.SelectedItem = item;
                }
            }
            // The count label shows how many users are listed, for example 12 for twelve loaded
            // users, or 1 when only the logged-in user is offered.
            _labelUserCount.Text = _comboBoxUser.Items.Count.ToString();
            _currentFilling = false;

            // _currentUser holds a model, not a ComboBoxItemCALDARIX. Assigning it only takes effect
            // if the combo box accepts that object as an item.
            if (_currentUser != null) {
                // This is a second attempt to select _currentUser. The combo box holds
                // ComboBoxItemCALDARIX wrappers, not models, so it only has an effect if the
                // control accepts the model object itself.
                _comboBoxUser.SelectedItem = _currentUser;
            }
            sm_fillUserGroups();
        }

        /// <summary>
        /// benutzergruppen in die listen füllen
        /// </summary>
        private void sm_fillUserGroups() {
            // Both lists are always emptied first. With no current user they stay empty.
            _listBoxAvailableUserGroups.Items.Clear();
            _listBoxSelectedUserGroups.Items.Clear();
            if (_currentUser == null) {
                return;
            }
            //-------------------------------------------------------
            foreach (SM_ControllerUserGroups usergroup in _userGroups) {
                // A group appears in the "available" list only when the current user's group list
                // does not already contain it, so each group is in exactly one of the two lists.
                if (!_currentUser.sm_user.sm_usergroups.Contains(usergroup)) {
                    _listBoxAvailableUserGroups.Items.Add(usergroup);
                }
            }
            //-------------------------------------------------------
            _listBoxSelectedUserGroups.Items.AddRange(_currentUser.sm_user.sm_usergroups.ToArray());
        }

        /// <summary>
        /// Änderungen an Benutzern speichern
        /// </summary>
        private Boolean sm_saveChangedUsers() {
            try {
                Enabled = false;
                sm_useWaitCursor = true;
                // Planned steps are one per changed user plus six. Each saved user actually
                // advances the bar twice, so with many changes the bar can go past its planned
                // end.
                sm_progressBar.start(_changedUsers.Count + 6, "userupdate");
                sm_progressBar.step("userupdate");

                //-------------------------------------------------                                
                String _password = String.Empty;
                // Asks for the logged-in user's password again. The event handler cancels the
                // dialog's OK for as long as sm_checkPassword rejects the entry, so only a
                // verified password gets past ShowDialog.
                using (SM_DialogPasswordCheck checkdialog = new SM_DialogPasswordCheck()) {
                    checkdialog.sm_username = sm_data.sm_userData.sm_currentUser.sm_loginName;
                    checkdialog.sm_checkPassword += (Object sender, CancelEventArgs e) => {
                        e.Cancel = !sm_data.sm_userData.sm_checkPassword(sm_data.sm_userData.sm_currentUser, checkdialog.sm_password);
                    };
                    if (checkdialog.ShowDialog(this) == DialogResult.OK) {
                        _password = checkdialog.sm_password;
                        sm_progressBar.step("userupdate");
                        Update();
                    } else {
                        // Cancelling the prompt aborts the save and stores nothing. The finally
                        // block still re-enables the form and ends the progress bar.
                        return false;
                    }
                }
                //-------------------------------------------------
                Boolean userIsEditable;
                // The password is checked a second time before anything is written. If this fails,
                // the method skips all writes and still returns true.
                if (sm_data.sm_userData.sm_checkPassword(sm_data.sm_userData.sm_currentUser, _password)) {
                    sm_progressBar.step("userupdate");
                    // Holding this right lets the logged-in user save any changed user. Without
                    // it, only their own record passes the check below.
                    userIsEditable = sm_data.sm_userData.sm_currentUser.sm_existsRight("1A2B31D6-829F-4AB9-B710-F881FE4988DA");
                    //-------------------------------------------------    
                    //-------------------------------------------------    
                    foreach (SM_UserFullExtensionModel changedUser in _changedUsers) {
                        if (changedUser != null) {
                            //-------------------------------------------------    
                            if (userIsEditable || (changedUser.sm_user.sm_guid == sm_data.sm_userData.sm_currentUser.sm_guid)) {
                                //-------------------------------------------------    
                                if (sm_data.sm_userData.sm_existsUser(changedUser.sm_user)) {
                                    // Existing users are updated and unknown ones are created. A
                                    // user from the add button, for example, goes to sm_createUser
                                    // on its first save.
                                    sm_data.sm_userData.sm_setUserData(changedUser);
                                } else {
                                    sm_data.sm_userData.sm_createUser(changedUser);
                                }
                                sm_progressBar.step("userupdate");
                                //-------------------------------------------------
                                sm_data.sm_userData.sm_setUserGroupsControllerToTable(changedUser.sm_user);
                                sm_progressBar.step("userupdate");
                                //-------------------------------------------------
                                sm_data.sm_userData.sm_createControllerUsers();
                                sm_isAnythingChanged = true;
                                //-------------------------------------------------
                            } //eigene userrechte prüfen   
                        } // changed user != null
                    } //foreach changedUser
                    //-------------------------------------------------
                    if (sm_isAnythingChanged) {
                        //-------------------------------------------------
                        sm_data.sm_userData.sm_setUserDataToDataSource();     
                        sm_progressBar.step("userupdate");
                        //-------------------------------------------------
                    }
                }
            } catch (Exception ex) {
                // Any exception is logged and shown, and the method returns false, so the dialog
                // stays open. Changes that were already written are not rolled back.
                CALDARIX.Helpers.DebugLogbook.write(ex);
                SocialMap.Core.Functions.SM_MessageBoxFunctions.showMessageBox(ex);
                return false;
            }finally 
            {
                Enabled = true;
                // The progress bar is ended through sm_window directly, not through the
                // sm_progressBar property.
                sm_window.sm_progressBar.end("userupdate");
                sm_useWaitCursor = false;                
            }       
            return true;
        }

        /// <summary>
        /// löscht die textboxen mit passwörtern
        /// </summary>
        private void sm_clearPasswordBoxes() {
            // Both password boxes are cleared in one statement. Clearing fires their TextChanged
            // handlers unless _currentFilling is set.
            _textBoxPassword2.Text = _textBoxPassword1.Text = String.Empty;
        }

        /// <summary>
        /// prüft das passwort
        /// </summary>
        /// <param name="MitFehlerMeldungen">bei fehler fehlermeldungen anzeigen</param>
        private Boolean sm_checkPassword(Boolean MitFehlerMeldungen) {
            // Leading and trailing spaces are ignored for every check below, so "  ab " counts as
            // "ab".
            String password1 = _textBoxPassword1.Text.Trim();
            String password2 = _textBoxPassword2.Text.Trim();
            //-------------------------------------------------
            if ((password1.Length == 0) && (password2.Length == 0)) {
                // With both boxes empty there is nothing to check. The panel goes back to the
                // default message, the strength box is hidden, and the result is false.
                sm_showDefaultMessage();
                _passwordSecurityBox.Visible = false;
                return false;
            }
            //-------------------------------------------------
            if (password1.Length > 0) {
                _passwordSecurityBox.Visible = true;
                // The strength box is shown as soon as the first box holds text, and its own rule
                // decides whether the password is too simple. That rejection comes before the
                // length checks.
                if (!_passwordSecurityBox.checkPassword(password1)) {
                    sm_showMessage("passtosimple", MitFehlerMeldungen);                                  
                    return false;
                }
            } else {
                _passwordSecurityBox.Visible = false;
            }
            //-------------------------------------------------
            if (((password1.Length <= 1) ||
            (_textBoxUsername.Text.Length <= 1) ||
            (password2.Length <= 1))) {
                sm_showMessage("usernamepasstoshort", MitFehlerMeldungen);
                return false;
            }
            //-------------------------------------------------
            if (password1 == _textBoxUsername.Text) {
                sm_showMessage("usernamepassdifferent", MitFehlerMeldungen);
                return false;
            }
            //-------------------------------------------------
            if (password1 != password2) {
                sm_showMessage("unevennewpassword", MitFehlerMeldungen);
                return false;
            }
            //-------------------------------------------------
            String encryptedNewPass1 = CryptFunctions.getMd5Hash(password1);
            String encryptedNewPass2 = CryptFunctions.getMd5Hash(password2);
            if (encryptedNewPass1 != encryptedNewPass2) {
                sm_showMessage("unevennewpassword", MitFehlerMeldungen);
                return false;
            }
            //---------------------------------------------
            //-------------------------------------------------
            sm_enableOk(true);
            sm_showMessage("correct", MitFehlerMeldungen, InformationPanelTypes.Info);
            return true;
        }

        /// <summary>
        /// Checks without a message box; the result only appears in the information panel.
        /// </summary>
        private Boolean sm_checkPassword() {
            return sm_checkPassword(false);
        }

        /// <summary>
        /// prüft ob der Benutzer Benutzer verwalten darf
        /// </summary>
        private Boolean sm_canManageUsers() {
            // Managing users needs both the right with this GUID string and a login connector of
            // type Database. Either one alone is not enough.
            return sm_data.sm_userData.sm_currentUser.sm_existsRight("1A2B31D6-829F-4AB9-B710-F881FE4988DA")
                && sm_data.sm_connectorData.sm_loginConnector.sm_connectorType == SocialMap.Core.Interfaces.Connector.SM_DataConnectorType.Database;
        }

        protected override void sm_onLoad() {
            // The changed list is recreated on every load, so nothing carries over from an earlier
            // showing of the dialog.
            _changedUsers = new List<SM_UserFullExtensionModel>();
            Boolean canEditUsers = sm_canManageUsers();
            if (canEditUsers) {
                sm_progressBar.start(9, "LoadUserConfigWindow");
                try {
                    // The connector is opened only for loading users, group mapping and controller
                    // users. It is closed in the finally block even if a load step throws. The
                    // exception itself is not caught here.
                    sm_data.sm_connectorData.sm_loginConnector.sm_open();
                    sm_progressBar.step("LoadUserConfigWindow");
                    sm_data.sm_userData.sm_loadUsers();
                    sm_progressBar.step("LoadUserConfigWindow");
                    sm_data.sm_userData.sm_loadUserGroupMapping();
                    sm_progressBar.step("LoadUserConfigWindow");
                    sm_data.sm_userData.sm_createControllerUsers();
                    sm_progressBar.step("LoadUserConfigWindow");
                } //try
                finally {
                    sm_data.sm_connectorData.sm_loginConnector.sm_close();
                    sm_progressBar.step("LoadUserConfigWindow");
                } // inner finally 
                //--------------------------------------------------------------
                _currentUser = null;

                _users = new List<SM_UserFullExtensionModel>(sm_data.sm_userData.sm_users.Count);
                foreach (SM_UserModel user in sm_data.sm_userData.sm_users) {
                    if ((_currentUser == null) && (user.sm_guid == sm_data.sm_userData.sm_currentUser.sm_guid)) {
                        // Each user is wrapped around the result of sm_clone. Edits in the dialog
                        // go to these wrappers, and sm_data only sees them through
                        // sm_saveChangedUsers.
                        _currentUser = new SM_UserFullExtensionModel(user.sm_clone());
                        _users.Add(_currentUser);
                    } else {
                        _users.Add(new SM_UserFullExtensionModel(user.sm_clone()));
                    }
                    sm_progressBar.step("LoadUserConfigWindow");
                } //foreach
            } else {
                sm_progressBar.start(4, "LoadUserConfigWindow");

                // Without the manage right, the list holds only the logged-in user. The add,
                // remove and group controls are hidden or disabled below.
                _currentUser = new SM_UserFullExtensionModel(sm_data.sm_userData.sm_currentUser.sm_clone());
                _users = new List<SM_UserFullExtensionModel>(1);
                _users.Add(_currentUser);
                sm_progressBar.step("LoadUserConfigWindow");
            }
            //-----------------------------------
            _userGroups = sm_data.sm_userData.sm_userGroups;
            // Must come after _userGroups is set, because sm_fillUsers ends with
            // sm_fillUserGroups, which walks that list.
            sm_fillUsers();
            //-----------------------------------                        
            sm_progressBar.step("LoadUserConfigWindow");
            // Throws if no current user was found, for example when the logged-in GUID is missing
            // from the loaded users.
            sm_fillTextBoxes();
            sm_progressBar.step("LoadUserConfigWindow");
            //-----------------------------------  
            _listBoxAvailableUserGroups.Enabled = canEditUsers;
            _listBoxSelectedUserGroups.Enabled = canEditUsers;
            _buttonUserGroupsAdd.Visible = _buttonUserGroupsAdd.Enabled = canEditUsers;
            _buttonUserGroupRemove.Visible = _buttonUserGroupRemove.Enabled = canEditUsers;
            _groupsBoxUserGroups.Enabled = canEditUsers;
            _textBoxUsername.Enabled = canEditUsers;
            _buttonUserAdd.Visible = _buttonUserAdd.Enabled= canEditUsers;
            _buttonUserRemove.Visible = _buttonUserRemove.Enabled = canEditUsers;
            sm_progressBar.step("LoadUserConfigWindow");
            //-----------------------------------
            sm_showDefaultMessage();
            // At this point _changedUsers is empty, so OK stays disabled.
            sm_enableOk(false);
            sm_progressBar.end("LoadUserConfigWindow");
        }

        protected override Boolean sm_onOkButtonClick() {
            // The dialog closes only if the save returns true. A cancelled password prompt or an
            // exception keeps it open.
            return sm_saveChangedUsers();
        }

        protected override Boolean sm_onCancelButtonClick() {
            //-----------------------------------
            sm_clearPasswordBoxes();
            // Passwords are cleared before the base class handles the cancel.
            return base.sm_onCancelButtonClick();
        }

        /// <summary>
        /// textboxen mit den benutzerdaten füllen
        /// </summary>
        private void sm_fillTextBoxes() {
            if (_currentUser == null) {
                // Filling needs a current user. The exception stops the load instead of leaving
                // the boxes half filled.
                throw new CALDARIX.Helpers.PropertyException("_currentUser", "is null");
            }
            // Blocks the TextChanged handlers, so loading values into the boxes does not mark the
            // user as changed.
            _currentFilling = true;
            ////-----------------------------------  
            _textBoxFirmCountry.Text = _currentUser.sm_user.sm_companyCountry;
            _textBoxFirmCity.Text = _currentUser.sm_user.sm_companyCity;     
            _textBoxFirmName.Text = _currentUser.sm_user.sm_companyName;
            _textBoxFirmZipCode.Text =_currentUser.sm_user.sm_companyPostCode;
            _textBoxFirmStreet.Text =_currentUser.sm_user.sm_companyStreet;
            _textBoxUserTitle.Text = _currentUser.sm_user.sm_title;
            _textBoxUserLastName.Text = _currentUser.sm_user.sm_lastName;
            _textBoxUserFirstName.Text = _currentUser.sm_user.sm_firstName;            
            // The login name comes from the wrapper, while all other fields come from the wrapped
            // sm_user.
            _textBoxUsername.Text = _currentUser.sm_loginName;                                    
            ////-----------------------------------
            if (_textBoxUserLanguage.Items.Count  == 0)
            {
                // The language list is loaded only the first time. Later fills reuse the same
                // items.
                _textBoxUserLanguage.Items.AddRange(CALDARIX.Helpers.Language.getAvailableLanguages(sm_language.languageMainDirectory));
            }
            ////-----------------------------------
            _currentFilling = false;
        }
        
        /// <summary>
        /// aktualisiert die benutzergruppen der aktuellen datenzeile
        /// </summary>
        private void sm_updateUserGroupsToController() {
            // The user's group list is rebuilt from the "selected" list box, so its order follows
            // that box. Items that are not SM_ControllerUserGroups are skipped.
            _currentUser.sm_user.sm_usergroups.Clear();
            foreach (Object listitem in _listBoxSelectedUserGroups.Items) {
                if (listitem is SM_ControllerUserGroups) {
                    _currentUser.sm_user.sm_usergroups.Add(listitem as SM_ControllerUserGroups);
                }
            }
        }

        /// <summary>
        /// fügt die ausgewählte benutzergruppe dem aktuellen user hinzu
        /// </summary>
        private void sm_addUserGroup() {
            if (_listBoxAvailableUserGroups.SelectedIndices.Count > 0) {
                //--------------------------------------------------------
                while (_listBoxAvailableUserGroups.SelectedItems.Count > 0) {
                    _listBoxSelectedUserGroups.Items.Add(_listBoxAvailableUserGroups.SelectedItems[0]);
                    _listBoxAvailableUserGroups.Items.Remove(_listBoxAvailableUserGroups.SelectedItems[0]);
                }
            }
            //-------------------------------------------------------
            sm_updateUserGroupsToController();
            sm_setUserChanged();
            sm_enableOk(sm_isValidUserName());
        }

        /// <summary>
        /// entfernt die ausgewählte benutzergruppe vom aktuellen benutzer
        /// </summary>
        private void sm_removeUserGroup() {
            // Mirror of sm_addUserGroup: selected groups move back to the "available" list, one at
            // a time, until none is selected.
            if (_listBoxSelectedUserGroups.SelectedIndices.Count > 0) {
                //--------------------------------------------------------
                while (_listBoxSelectedUserGroups.SelectedItems.Count > 0) {
                    _listBoxAvailableUserGroups.Items.Add(_listBoxSelectedUserGroups.SelectedItems[0]);
                    _listBoxSelectedUserGroups.Items.Remove(_listBoxSelectedUserGroups.SelectedItems[0]);
                }
            }
            //--------------------------------------------
            sm_updateUserGroupsToController();
            sm_setUserChanged();
            sm_enableOk(sm_isValidUserName());
        }

        /// <summary>
        /// wenn benutzername und ein passwort dann ok freigeben
        /// </summary>
        private Boolean sm_isValidUserName() {
            // Last name, first name and login name must each be non-blank after trimming.
            Boolean success = !((_textBoxUserLastName.Text.Trim() == String.Empty)
                || (_textBoxUserFirstName.Text.Trim() == String.Empty)
                || (_textBoxUsername.Text.Trim() == String.Empty));
            // A new user needs two equal passwords longer than one character. "ab"/"ab" passes;
            // "a"/"a" or "ab"/"ac" fails.
            if (_currentUser.sm_isNew) {
                if (_textBoxPassword1.Text != _textBoxPassword2.Text
                    || _textBoxPassword1.Text.Length <= 1
                    || _textBoxPassword2.Text.Length <= 1) {
                    success = false;
                }
            }
            // If either box holds more than one character, the result is false when the entries
            // differ, or when the user is not new. For an existing user, typing "secret" in both
            // boxes therefore gives false.
            if (_textBoxPassword1.Text.Length > 1 || _textBoxPassword2.Text.Length > 1) {
                if (_textBoxPassword1.Text != _textBoxPassword2.Text || !_currentUser.sm_isNew) {
                    success = false;
                }
            }
            return success;
        }

        /// <summary>
        /// The OK state depends only on whether at least one user is in _changedUsers. The enable
        /// argument does not enter the result.
        /// </summary>
        private void sm_enableOk(Boolean enable) {
            //-------------------------------------------------------   
             _buttonOk.Enabled = (_changedUsers.Count > 0);
        }

        /// <summary>
        /// prüft ob der benutzername schon existiert
        /// </summary>
        private Boolean sm_checkUserName(String username) {
            // True when no listed user has a login name that StringFunctions.isEqual finds equal
            // to username. The current user's own stored name counts as well.
            return !_users.Exists(delegate(SM_UserFullExtensionModel match) { return CALDARIX.Functions.StringFunctions.isEqual(match.sm_loginName, username); });
        }

        private Int32 sm_getImageIndex(SM_UserModel user) {
            // Disabled users, users with no group, or users in the group with this GUID string get
            // a grayscale icon. Within each pair, the logged-in user gets the single-user image:
            // index 0 or 2 for them, 1 or 3 for others.
            if (user.sm_isDisabled || user.sm_usergroups.Count == 0 || user.sm_existsUsergroup("bb7d01e4-dc04-4680-921a-67b92e966bbe")) {
                if (user.sm_guid == sm_data.sm_userData.sm_currentUser.sm_guid) {
                    return 0;
                } else {
                    return 1;
                }
            } else {
                if (user.sm_guid == sm_data.sm_userData.sm_currentUser.sm_guid) {
                    return 2;
                } else {
                    return 3;
                }
            }
        }

        private void sm_refreshUserComboBox(SM_UserFullExtensionModel user) {
            foreach (Object item in _comboBoxUser.Items) {
                // Items are matched by reference to the model. The matching entry gets new text, a
                // dark red color marking it as changed, and a recomputed icon.
                if (item is ComboBoxItemCALDARIX && (item as ComboBoxItemCALDARIX).Source == user) {
                    (item as ComboBoxItemCALDARIX).Text = user.ToString();
                    (item as ComboBoxItemCALDARIX).ForeColor = Color.DarkRed;
                    (item as ComboBoxItemCALDARIX).ImageIndex = sm_getImageIndex(user.sm_user);
                    _comboBoxUser.Update();
                    _comboBoxUser.Refresh();
                    return;
                }
            }
        }

        private void sm_setUserChanged() {
            // Skipped during programmatic fills. Otherwise the user is flagged and added to
            // _changedUsers once, and its combo entry is redrawn.
            if ((_currentUser != null) && !_currentFilling) {
                _currentUser.sm_isChanged = true;
                //wenn nöig hinzufügen
                if (!_changedUsers.Contains(_currentUser)) {
                    _changedUsers.Add(_currentUser);
                }
                sm_refreshUserComboBox(_currentUser);
            }
            // für self password check
            Boolean twoWayPasswordMatchedCorrectly = (sm_editHimSelf && sm_checkPassword()) || !sm_editHimSelf;
            Boolean validUsername = sm_isValidUserName();
            sm_enableOk(twoWayPasswordMatchedCorrectly && validUsername && _currentUser.sm_isChanged);
        }

        /// <summary>
        /// entfernt den ausgewählten benutzer
        /// </summary>
        /// <param name="userFull"></param>
        /// <returns>true wenn entfernt, false wenn nicht entfernt</returns>
        private Boolean sm_removeUser(SM_UserFullExtensionModel userFull) {
            //-------------------------------------------------------
            if (_currentUser.sm_isNew && sm_data.sm_userData.sm_getUser(userFull.sm_guid) == null) {
                // A user that was added in this session and never saved is simply dropped from the
                // list, the changed list and the combo box. The first remaining entry is then
                // selected.
                _users.Remove(userFull);
                _changedUsers.Remove(userFull);
                foreach (Object item in _comboBoxUser.Items) {
                    if (item is ComboBoxItemCALDARIX && (item as ComboBoxItemCALDARIX).Source == userFull) {
                        _comboBoxUser.Items.Remove(item);
                        break;
                    }
                }
                if (_comboBoxUser.Items.Count > 0) {
                    _comboBoxUser.SelectedIndex = 0;
                }
                return true;
            }
            //-------------------------------------------------------
            if (MessageBoxFunctions.showMessageBox(translationNameSpace + ".messages.removeuser", CALDARIX.Functions.MessageBoxenTypes.QuestionYesNo, SocialMap.Core.Functions.SM_Application.Name, userFull.sm_user.ToString()) == DialogResult.Yes) {
                //-------------------------------------------------------
                _currentUser.sm_user.sm_isDisabled = true;
                _currentUser.sm_user.sm_usergroups.Clear();
                _currentUser.sm_user.sm_usergroups.Add(sm_data.sm_userData.sm_getDisabledUserGroup());
                sm_fillUserGroups();
                sm_setUserChanged();
                // Updates the form to the disabled state: the group boxes are locked and the
                // remove button turns into an enable button.
                sm_checkuserDisabled();
                return true;
            } else {
                return false;
            }
        }

        public Boolean sm_editHimSelf {
            get {
                // True when the user being edited is the logged-in user, compared by GUID.
                return _currentUser.sm_user.sm_guid == sm_data.sm_userData.sm_currentUser.sm_guid;
            }
        }

        private void sm_checkuserDisabled() {
            //-------------------------------------------------------
            _groupsBoxUserGroups.Enabled =
            _groupBoxLoginData.Enabled =
            _groupBoxWorkData.Enabled =
            _groupBoxUserData.Enabled =
                !_currentUser.sm_user.sm_isDisabled;
            //-------------------------------------------------------
            if (_currentUser.sm_user.sm_isDisabled) {
                // For a disabled user the remove button becomes an "enable" button with the Add
                // style. The click handler reads the same flag to decide which action to take.
                _buttonUserRemove.buttonStyle = RoundButtonStyles.Add;
                _buttonUserRemove.translationKey = "enable";
            } else {
                _buttonUserRemove.buttonStyle = RoundButtonStyles.Delete;
                _buttonUserRemove.translationKey = "remove";
            }
            //-------------------------------------------------------
        }

        //--------------------------------------------
        #region eventhandler
        private void EventHandler_textBoxFirmZipCode_TextChanged(object sender, EventArgs e) {
            if (_currentFilling) {
                return;
            }
            // The masked box's text goes into the model untrimmed. The other fields below are
            // trimmed.
            _currentUser.sm_user.sm_companyPostCode = _textBoxFirmZipCode.Text;
            sm_setUserChanged();
        }

        private void EventHandler_TextBox_Person_Vorname_TextChanged(object sender, EventArgs e) {
            if (_currentFilling) {
                return;
            }
            // Each field handler writes the trimmed text into the model first, then calls
            // sm_setUserChanged to update the change list and the OK state.
            _currentUser.sm_user.sm_firstName = (sender as TextBox).Text.Trim();
            sm_setUserChanged();
        }

        private void EventHandler_TextBox_Person_Nachname_TextChanged(object sender, EventArgs e) {
            if (_currentFilling) {
                return;
            }
            _currentUser.sm_user.sm_lastName = (sender as TextBox).Text.Trim();
            sm_setUserChanged();
        }

        private void EventHandler_textBoxUserName_TextChanged(object sender, EventArgs e) {
            if (!(sender is TextBox)) {
                return;
            }
            if (_currentFilling) {
                return;
            }
            String username = _textBoxUsername.Text.Trim();
            // A duplicate name is not stored. The model keeps the last unique login name, OK is
            // disabled, and the message also appears in a message box.
            if (sm_checkUserName(username)) {
                _currentUser.sm_loginName = username;
                sm_setUserChanged();
            } else {
                _buttonOk.Enabled = false;
                sm_showMessage("uniqueusername", true);
            }
        }

        private void EventHandler_TextBox_Person_Titel_TextChanged(object sender, EventArgs e) {
            if (_currentFilling) {
                return;
            }
            _currentUser.sm_user.sm_title = (sender as TextBox).Text.Trim();
            sm_setUserChanged();
        }

        private void EventHandler_TextBox_Arbeit_Name_TextChanged(object sender, EventArgs e) {
            if (_currentFilling) {
                return;
            }
            _currentUser.sm_user.sm_companyName = (sender as TextBox).Text.Trim();
            sm_setUserChanged();
        }

        private void EventHandler_TextBox_Arbeit_Strasse_TextChanged(object sender, EventArgs e) {
            if (_currentFilling) {
                return;
            }
            _currentUser.sm_user.sm_companyStreet = (sender as TextBox).Text.Trim();
            sm_setUserChanged();
        }

        private void EventHandler_TextBox_Arbeit_Ort_TextChanged(object sender, EventArgs e) {
            if (_currentFilling) {
                return;
            }
            _currentUser.sm_user.sm_companyCity = (sender as TextBox).Text.Trim();
            sm_setUserChanged();
        }

        private void EventHandler_TextBox_Arbeit_Land_TextChanged(object sender, EventArgs e) {
            if (_currentFilling) {
                return;
            }
            _currentUser.sm_user.sm_companyCountry = (sender as TextBox).Text.Trim();
            sm_setUserChanged();
        }

        private void EventHandler_TextBox_Benutzer_Pass_TextChanged(object sender, EventArgs e) {
            if (_currentFilling) {
                return;
            }
            // The password is accepted only once both boxes are filled and pass sm_checkPassword.
            // A failed check clears the stored password, so a stale value is not saved.
            if (!String.IsNullOrEmpty(_textBoxPassword2.Text.Trim())) {
                if (sm_checkPassword()) {
                    // When the check passes, both boxes hold the same text, so taking box two's
                    // value is the same as taking box one's.
                    _currentUser.LoginPassUncrypt = _textBoxPassword2.Text.Trim();
                    sm_setUserChanged();
                } else {
                    _currentUser.LoginPassUncrypt = String.Empty;
                    _buttonOk.Enabled = false;
                }
            } else {
                // With the confirmation still empty, the check only refreshes the panel message
                // and the strength box.
                sm_checkPassword();
            }
        }

        private void EventHandler_TextBox_Benutzer_Pass2_TextChanged(object sender, EventArgs e) {
            if (_currentFilling) {
                return;
            }
            // Mirror of the first password handler, except that nothing is checked while box one
            // is empty.
            if (!String.IsNullOrEmpty(_textBoxPassword1.Text.Trim())) {
                if (sm_checkPassword()) {
                    _currentUser.LoginPassUncrypt = _textBoxPassword2.Text.Trim();
                    sm_setUserChanged();
                } else {
                    _currentUser.LoginPassUncrypt = String.Empty;
                    _buttonOk.Enabled = false;
                }
            }
        }

        private void EventHandler_buttonUserGroupsAdd_Click(object sender, EventArgs e) {
            // The button and a double-click on the "available" list run the same move, and the
            // next two handlers do the same for removal.
            sm_addUserGroup();
        }

        private void EventHandler_buttonUserGroupsRemove_Click(object sender, EventArgs e) {
            sm_removeUserGroup();
        }

        private void EventHandler_listBoxSelectedUserGroups_DoubleClick(object sender, EventArgs e) {
            sm_removeUserGroup();
        }

        private void EventHandler_listBoxAvailableUserGroups_DoubleClick(object sender, EventArgs e) {
            sm_addUserGroup();
        }

        private void EventHandler_buttonApply_Click(object sender, EventArgs e) {
            // Runs the same save as OK, then re-evaluates OK from the changed list.
            sm_saveChangedUsers();
            sm_enableOk(false);
        }

        private void EventHandler_comboBoxUsers_SelectedIndexChanged(object sender, EventArgs e) {
            try {
                // Ignores empty selections and any item that is not a ComboBoxItemCALDARIX
                // wrapper.
                if (_comboBoxUser.SelectedItem == null) {
                    return;
                }
                if (!(_comboBoxUser.SelectedItem is CALDARIX.Controls.DotNetBar.ComboBoxItemCALDARIX)) {
                    return;
                }
                UseWaitCursor = true;
                sm_waitOnLayout = true;
                // Suppresses change tracking while the form is refilled for the newly selected
                // user. The finally block always clears it again, even if one of the checks below
                // throws.
                _currentFilling = true;
                sm_clearPasswordBoxes();
                CALDARIX.Controls.DotNetBar.ComboBoxItemCALDARIX item = _comboBoxUser.SelectedItem as CALDARIX.Controls.DotNetBar.ComboBoxItemCALDARIX;
                if (item == null) {
                    throw new NotSupportedException("item should be an ComboBoxCALDARIXItem");
                }
                _currentUser = item.Source as SM_UserFullExtensionModel;
                if (_currentUser == null) {
                    throw new NotSupportedException("item should be an SM_ControllerUserFull");
                }
                // The disabled state is applied before the boxes are filled, so a disabled user's
                // fields show up already locked.
                sm_checkuserDisabled();
                sm_fillTextBoxes();
                sm_fillUserGroups();
                sm_enableOk(false);
            } finally {
                UseWaitCursor = false;
                sm_waitOnLayout = false;
                _currentFilling = false;
            }
        }

        private void EventHandler_buttonUserRemove_Click(object sender, EventArgs e) {
            // The same button disables an active user and re-enables a disabled one. Re-enabling
            // keeps the disabled-user group that was assigned on removal.
            if (!_currentUser.sm_user.sm_isDisabled) {
                sm_removeUser(_currentUser);
            } else {
                _currentUser.sm_user.sm_isDisabled = false;
                sm_setUserChanged();
                sm_enableOk(false);
                sm_checkuserDisabled();
            }
        }

        private void EventHandler_buttonUserAdd_Click(object sender, EventArgs e) {
            _currentUser = new SM_UserFullExtensionModel(new SM_UserModel());
            // Each new user gets a fresh GUID. That GUID is also the combo entry's value below,
            // and it is what sm_removeUser looks up before deciding between dropping and
            // disabling.
            _currentUser.sm_guid = _currentUser.sm_guid = Guid.NewGuid().ToString();
            // The placeholder names are translated texts filled with the counter, for example the
            // ".newuser.lastname" text with "1" for the first added user.
            _currentUser.sm_user.sm_lastName = sm_language.sm_getText2(translationNameSpace + ".newuser.lastname", _newUserCounter.ToString());
            _currentUser.sm_user.sm_firstName = sm_language.sm_getText2(translationNameSpace + ".newuser.firstname", _newUserCounter.ToString());
            _currentUser.sm_isNew = true;
            sm_setUserChanged();
            // The login name starts as the placeholder last name in lower case. It is set after
            // sm_setUserChanged, so that call validated the form before the name existed.
            _currentUser.sm_loginName = _currentUser.sm_user.sm_lastName.ToLower();
            _currentUser.sm_isChanged = true;
            ComboBoxItemCALDARIX item = new ComboBoxItemCALDARIX(_currentUser.ToString(), _currentUser.sm_guid, null, _currentUser);
            _comboBoxUser.Items.Add(item);
            _comboBoxUser.SelectedItem = item;
            // Called directly, with null arguments, to load the new user into the form. The
            // handler only reads the combo box's selection.
            EventHandler_comboBoxUsers_SelectedIndexChanged(null, null);
            _newUserCounter++;
        }

        #endregion
    }
}
