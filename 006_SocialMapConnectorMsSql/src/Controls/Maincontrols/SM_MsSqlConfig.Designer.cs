using CALDARIX.Controls.DotNetBar;
using CALDARIX.Controls.Forms;

namespace SocialMap.Connector.MsSql.Controls.Maincontrols
{
    public partial class SM_MsSqlConfig
    {

        private LabelCALDARIX _label3;
        private LabelCALDARIX _label4;
        private TextBoxCALDARIX _textBoxPassword;
        private TextBoxCALDARIX _textBoxUserName;
        private LabelCALDARIX _label1;
        private CheckBoxCALDARIX _checkBoxWindowsAuth;
        private LabelCALDARIX _label2;
        private System.ComponentModel.IContainer components = null;
        private CALDARIX.Controls.Forms.GroupBoxCALDARIX _groupBox1;
        private CALDARIX.Controls.Forms.GroupBoxCALDARIX _groupBox2;
        private CALDARIX.Controls.Forms.LabelCALDARIX _label6;
        private CALDARIX.Controls.DotNetBar.CheckBoxCALDARIX _checkBoxSSL;
        private LinkLabelCALDARIX _linkLabelServerSearch;
        private ComboBoxCALDARIX2 _comboBoxServer;
        private TextBoxCALDARIX _textBoxDataBase;
        private LabelCALDARIX _label5;

        void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._label3 = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._label4 = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._textBoxPassword = new CALDARIX.Controls.Forms.TextBoxCALDARIX(this.components);
            this._textBoxUserName = new CALDARIX.Controls.Forms.TextBoxCALDARIX(this.components);
            this._label1 = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._checkBoxWindowsAuth = new CALDARIX.Controls.DotNetBar.CheckBoxCALDARIX(this.components);
            this._label2 = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._groupBox1 = new CALDARIX.Controls.Forms.GroupBoxCALDARIX(this.components);
            this._groupBox2 = new CALDARIX.Controls.Forms.GroupBoxCALDARIX(this.components);
            this._label5 = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._comboBoxServer = new CALDARIX.Controls.DotNetBar.ComboBoxCALDARIX2(this.components);
            this._textBoxDataBase = new CALDARIX.Controls.Forms.TextBoxCALDARIX(this.components);
            this._label6 = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._checkBoxSSL = new CALDARIX.Controls.DotNetBar.CheckBoxCALDARIX(this.components);
            this._linkLabelServerSearch = new CALDARIX.Controls.Forms.LinkLabelCALDARIX(this.components);
            this._groupBox1.SuspendLayout();
            this._groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // _label3
            // 
            this._label3.AutoEllipsis = true;
            this._label3.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._label3.Location = new System.Drawing.Point(6, 42);
            this._label3.Name = "_label3";
            this._label3.Size = new System.Drawing.Size(130, 20);
            this._label3.TabIndex = 0;
            this._label3.Text = "user";
            this._label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._label3.translationKey = "user";
            this._label3.translationNameSpace = "connector.mssqlconnector";
            // 
            // _label4
            // 
            this._label4.AutoEllipsis = true;
            this._label4.Location = new System.Drawing.Point(6, 68);
            this._label4.Name = "_label4";
            this._label4.Size = new System.Drawing.Size(130, 20);
            this._label4.TabIndex = 0;
            this._label4.Text = "password";
            this._label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._label4.translationKey = "password";
            this._label4.translationNameSpace = "connector.mssqlconnector";
            // 
            // _textBoxPassword
            // 
            this._textBoxPassword.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this._textBoxPassword.Location = new System.Drawing.Point(142, 68);
            this._textBoxPassword.Name = "_textBoxPassword";
            this._textBoxPassword.PasswordChar = '#';
            this._textBoxPassword.Size = new System.Drawing.Size(216, 20);
            this._textBoxPassword.TabIndex = 2;
            this._textBoxPassword.UseSystemPasswordChar = true;
            this._textBoxPassword.TextChanged += new System.EventHandler(this.EventHandler_TextBoxPassword_TextChanged);
            // 
            // _textBoxUserName
            // 
            this._textBoxUserName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this._textBoxUserName.Location = new System.Drawing.Point(142, 42);
            this._textBoxUserName.Name = "_textBoxUserName";
            this._textBoxUserName.Size = new System.Drawing.Size(216, 20);
            this._textBoxUserName.TabIndex = 1;
            this._textBoxUserName.TextChanged += new System.EventHandler(this.EventHandler_TextBoxUser_TextChanged);
            // 
            // _label1
            // 
            this._label1.AutoEllipsis = true;
            this._label1.Location = new System.Drawing.Point(6, 16);
            this._label1.Name = "_label1";
            this._label1.Size = new System.Drawing.Size(130, 20);
            this._label1.TabIndex = 0;
            this._label1.Text = "server";
            this._label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._label1.translationKey = "server";
            this._label1.translationNameSpace = "connector.mssqlconnector";
            // 
            // _checkBoxWindowsAuth
            // 
            this._checkBoxWindowsAuth.BackgroundStyle.Class = "TextBoxBorder";
            this._checkBoxWindowsAuth.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this._checkBoxWindowsAuth.CheckBoxPosition = DevComponents.DotNetBar.eCheckBoxPosition.Right;
            this._checkBoxWindowsAuth.Location = new System.Drawing.Point(142, 16);
            this._checkBoxWindowsAuth.Name = "_checkBoxWindowsAuth";
            this._checkBoxWindowsAuth.Size = new System.Drawing.Size(20, 20);
            this._checkBoxWindowsAuth.TabIndex = 5;
            this._checkBoxWindowsAuth.TextVisible = false;
            this._checkBoxWindowsAuth.useTranslation = false;
            this._checkBoxWindowsAuth.CheckedChanged += new System.EventHandler(this.EventHandler_checkBoxWindowsAuth_CheckedChanged);
            // 
            // _label2
            // 
            this._label2.Location = new System.Drawing.Point(6, 16);
            this._label2.Name = "_label2";
            this._label2.Size = new System.Drawing.Size(127, 20);
            this._label2.TabIndex = 0;
            this._label2.Text = "usewindowslogin";
            this._label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._label2.translationKey = "usewindowslogin";
            this._label2.translationNameSpace = "connector.mssqlconnector";
            // 
            // _groupBox1
            // 
            this._groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this._groupBox1.Controls.Add(this._textBoxPassword);
            this._groupBox1.Controls.Add(this._label3);
            this._groupBox1.Controls.Add(this._label4);
            this._groupBox1.Controls.Add(this._checkBoxWindowsAuth);
            this._groupBox1.Controls.Add(this._label2);
            this._groupBox1.Controls.Add(this._textBoxUserName);
            this._groupBox1.Location = new System.Drawing.Point(6, 111);
            this._groupBox1.Name = "_groupBox1";
            this._groupBox1.Size = new System.Drawing.Size(369, 97);
            this._groupBox1.TabIndex = 1;
            this._groupBox1.TabStop = false;
            this._groupBox1.Text = "usergroupbox";
            this._groupBox1.translationKey = "usergroupbox";
            this._groupBox1.translationNameSpace = "connector.mssqlconnector";
            // 
            // _groupBox2
            // 
            this._groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this._groupBox2.Controls.Add(this._label5);
            this._groupBox2.Controls.Add(this._comboBoxServer);
            this._groupBox2.Controls.Add(this._textBoxDataBase);
            this._groupBox2.Controls.Add(this._label1);
            this._groupBox2.Controls.Add(this._label6);
            this._groupBox2.Controls.Add(this._checkBoxSSL);
            this._groupBox2.Controls.Add(this._linkLabelServerSearch);
            this._groupBox2.Location = new System.Drawing.Point(6, 6);
            this._groupBox2.Name = "_groupBox2";
            this._groupBox2.Size = new System.Drawing.Size(369, 102);
            this._groupBox2.TabIndex = 0;
            this._groupBox2.TabStop = false;
            this._groupBox2.Text = "servergroupbox";
            this._groupBox2.translationKey = "servergroupbox";
            this._groupBox2.translationNameSpace = "connector.mssqlconnector";
            // 
            // _label5
            // 
            this._label5.AutoEllipsis = true;
            this._label5.Location = new System.Drawing.Point(6, 71);
            this._label5.Name = "_label5";
            this._label5.Size = new System.Drawing.Size(130, 20);
            this._label5.TabIndex = 10;
            this._label5.Text = "database";
            this._label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._label5.translationKey = "database";
            this._label5.translationNameSpace = "connector.mssqlconnector";
            // 
            // _comboBoxServer
            // 
            this._comboBoxServer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this._comboBoxServer.Location = new System.Drawing.Point(142, 16);
            this._comboBoxServer.Name = "_comboBoxServer";
            this._comboBoxServer.Size = new System.Drawing.Size(216, 21);
            this._comboBoxServer.Sorted = true;
            this._comboBoxServer.TabIndex = 9;
            this._comboBoxServer.SelectedIndexChanged += new System.EventHandler(this.EventHandler_comboBoxServer_SelectedIndexChanged);
            this._comboBoxServer.TextChanged += new System.EventHandler(this.EventHandler_comboBoxServer_TextChanged);
            // 
            // _textBoxDataBase
            // 
            this._textBoxDataBase.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this._textBoxDataBase.Location = new System.Drawing.Point(142, 71);
            this._textBoxDataBase.Name = "_textBoxDataBase";
            this._textBoxDataBase.Size = new System.Drawing.Size(216, 20);
            this._textBoxDataBase.TabIndex = 11;
            this._textBoxDataBase.TextChanged += new System.EventHandler(this.EventHandler_TextBoxDatabase_TextChanged);
            // 
            // _label6
            // 
            this._label6.Location = new System.Drawing.Point(6, 45);
            this._label6.Name = "_label6";
            this._label6.Size = new System.Drawing.Size(127, 20);
            this._label6.TabIndex = 0;
            this._label6.Text = "crypted";
            this._label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._label6.translationKey = "crypted";
            this._label6.translationNameSpace = "connector.mssqlconnector";
            // 
            // _checkBoxSSL
            // 
            this._checkBoxSSL.BackgroundStyle.Class = "TextBoxBorder";
            this._checkBoxSSL.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this._checkBoxSSL.CheckBoxPosition = DevComponents.DotNetBar.eCheckBoxPosition.Right;
            this._checkBoxSSL.Location = new System.Drawing.Point(142, 45);
            this._checkBoxSSL.Name = "_checkBoxSSL";
            this._checkBoxSSL.Size = new System.Drawing.Size(20, 20);
            this._checkBoxSSL.TabIndex = 6;
            this._checkBoxSSL.TextVisible = false;
            this._checkBoxSSL.CheckedChanged += new System.EventHandler(this.EventHandler_CheckBoxCrypt_CheckedChanged);
            // 
            // _linkLabelServerSearch
            // 
            this._linkLabelServerSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._linkLabelServerSearch.Location = new System.Drawing.Point(179, 40);
            this._linkLabelServerSearch.Name = "_linkLabelServerSearch";
            this._linkLabelServerSearch.Size = new System.Drawing.Size(179, 20);
            this._linkLabelServerSearch.TabIndex = 8;
            this._linkLabelServerSearch.TabStop = true;
            this._linkLabelServerSearch.Text = "ServerSuche";
            this._linkLabelServerSearch.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._linkLabelServerSearch.translationKey = "serversearch";
            this._linkLabelServerSearch.translationNameSpace = "connector.mssqlconnector";
            this._linkLabelServerSearch.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.EventHandler_ServerSearch_LinkClicked);
            // 
            // SM_MsSqlConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this._groupBox2);
            this.Controls.Add(this._groupBox1);
            this.Name = "SM_MsSqlConfig";
            this.Size = new System.Drawing.Size(378, 208);
            this._groupBox1.ResumeLayout(false);
            this._groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        public override string Text
        {
            get { return "MSSQLConfig"; }
        }
    }
}
