namespace SocialMap.Connector.Osci.Controls.Maincontrols
{
    partial class SM_OsciConnectorConfig
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._tabControl = new CALDARIX.Controls.DotNetBar.TabControlCALDARIX(this.components);
            this._tabControlPanelOtherConfig = new DevComponents.DotNetBar.SuperTabControlPanel();
            this._checkBoxOverrideLocalUser = new CALDARIX.Controls.DotNetBar.CheckBoxCALDARIX(this.components);
            this._labelOverrideLocalUser = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._tabItemOtherConfig = new CALDARIX.Controls.DotNetBar.SuperTabItemCALDARIX(this.components);
            this._tabControlPanelOwnCertificates = new DevComponents.DotNetBar.SuperTabControlPanel();
            this._label8 = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._textBoxSenderPrivateSignaturePin = new CALDARIX.Controls.Forms.TextBoxCALDARIX(this.components);
            this._label9 = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._fileSelectBoxSenderPrivateSignatureFile = new CALDARIX.Controls.Forms.FileSelectBoxCALDARIX(this.components);
            this._fileSelectBoxSenderPublicSignatureFile = new CALDARIX.Controls.Forms.FileSelectBoxCALDARIX(this.components);
            this._label6 = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._label7 = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._textBoxSenderPrivateCypherPin = new CALDARIX.Controls.Forms.TextBoxCALDARIX(this.components);
            this._fileSelectBoxSenderPublicCypherFile = new CALDARIX.Controls.Forms.FileSelectBoxCALDARIX(this.components);
            this._label5 = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._fileSelectBoxSenderPrivateCypherFile = new CALDARIX.Controls.Forms.FileSelectBoxCALDARIX(this.components);
            this._label4 = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._tabItemOwnCertifactes = new CALDARIX.Controls.DotNetBar.SuperTabItemCALDARIX(this.components);
            this._tabControlPanelServerCertifcates = new DevComponents.DotNetBar.SuperTabControlPanel();
            this.labelCALDARIX3 = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._fileSelectBoxRecipientCypherFile = new CALDARIX.Controls.Forms.FileSelectBoxCALDARIX(this.components);
            this._labelRecipientSignatureFile = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._fileSelectBoxRecipientSignatureFile = new CALDARIX.Controls.Forms.FileSelectBoxCALDARIX(this.components);
            this._tabItemServer = new CALDARIX.Controls.DotNetBar.SuperTabItemCALDARIX(this.components);
            this._tabControlPanelIntermediary = new DevComponents.DotNetBar.SuperTabControlPanel();
            this._fileSelectBoxIntermediaryCypherFile = new CALDARIX.Controls.Forms.FileSelectBoxCALDARIX(this.components);
            this._label2 = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._label1 = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._textBoxIntermediarAddress = new CALDARIX.Controls.Forms.TextBoxCALDARIX(this.components);
            this._tabItemIntermediary = new CALDARIX.Controls.DotNetBar.SuperTabItemCALDARIX(this.components);
            this._labelPollingTimeout = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._labelPollingInterval = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._integerInputPollingInterval = new CALDARIX.Controls.DotNetBar.IntegerInputCALDARIX(this.components);
            this._integerInputPollingTimeout = new CALDARIX.Controls.DotNetBar.IntegerInputCALDARIX(this.components);
            ((System.ComponentModel.ISupportInitialize)(this._tabControl)).BeginInit();
            this._tabControl.SuspendLayout();
            this._tabControlPanelOtherConfig.SuspendLayout();
            this._tabControlPanelOwnCertificates.SuspendLayout();
            this._tabControlPanelServerCertifcates.SuspendLayout();
            this._tabControlPanelIntermediary.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._integerInputPollingInterval)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._integerInputPollingTimeout)).BeginInit();
            this.SuspendLayout();
            // _tabControl
            this._tabControl.CloseButtonOnTabsAlwaysDisplayed = false;
            this._tabControl.ControlBox.CloseBox.Name = "";
            this._tabControl.ControlBox.MenuBox.Name = "";
            this._tabControl.ControlBox.Name = "";
            this._tabControl.ControlBox.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this._tabControl.ControlBox.MenuBox,
            this._tabControl.ControlBox.CloseBox});
            this._tabControl.ControlBox.Visible = false;
            this._tabControl.Controls.Add(this._tabControlPanelOtherConfig);
            this._tabControl.Controls.Add(this._tabControlPanelOwnCertificates);
            this._tabControl.Controls.Add(this._tabControlPanelServerCertifcates);
            this._tabControl.Controls.Add(this._tabControlPanelIntermediary);
            this._tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tabControl.Location = new System.Drawing.Point(0, 0);
            this._tabControl.Name = "_tabControl";
            this._tabControl.ReorderTabsEnabled = true;
            this._tabControl.SelectedTabFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this._tabControl.SelectedTabIndex = 0;
            this._tabControl.Size = new System.Drawing.Size(378, 208);
            this._tabControl.TabFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this._tabControl.TabIndex = 5;
            this._tabControl.TabLayoutType = DevComponents.DotNetBar.eSuperTabLayoutType.SingleLineFit;
            this._tabControl.Tabs.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this._tabItemIntermediary,
            this._tabItemServer,
            this._tabItemOwnCertifactes,
            this._tabItemOtherConfig});
            this._tabControl.TabStyle = DevComponents.DotNetBar.eSuperTabStyle.Office2010BackstageBlue;
            // _tabControlPanelOtherConfig
            this._tabControlPanelOtherConfig.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this._tabControlPanelOtherConfig.Controls.Add(this._integerInputPollingTimeout);
            this._tabControlPanelOtherConfig.Controls.Add(this._integerInputPollingInterval);
            this._tabControlPanelOtherConfig.Controls.Add(this._labelPollingInterval);
            this._tabControlPanelOtherConfig.Controls.Add(this._labelPollingTimeout);
            this._tabControlPanelOtherConfig.Controls.Add(this._checkBoxOverrideLocalUser);
            this._tabControlPanelOtherConfig.Controls.Add(this._labelOverrideLocalUser);
            this._tabControlPanelOtherConfig.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tabControlPanelOtherConfig.Location = new System.Drawing.Point(0, 25);
            this._tabControlPanelOtherConfig.Name = "_tabControlPanelOtherConfig";
            this._tabControlPanelOtherConfig.Size = new System.Drawing.Size(378, 183);
            this._tabControlPanelOtherConfig.TabIndex = 0;
            this._tabControlPanelOtherConfig.TabItem = this._tabItemOtherConfig;
            // _checkBoxOverrideLocalUser
            this._checkBoxOverrideLocalUser.BackColor = System.Drawing.Color.Transparent;
            this._checkBoxOverrideLocalUser.BackgroundStyle.Class = "TextBoxBorder";
            this._checkBoxOverrideLocalUser.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this._checkBoxOverrideLocalUser.Location = new System.Drawing.Point(134, 9);
            this._checkBoxOverrideLocalUser.Margin = new System.Windows.Forms.Padding(0);
            this._checkBoxOverrideLocalUser.Name = "_checkBoxOverrideLocalUser";
            this._checkBoxOverrideLocalUser.Size = new System.Drawing.Size(28, 23);
            this._checkBoxOverrideLocalUser.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this._checkBoxOverrideLocalUser.TabIndex = 14;
            this._checkBoxOverrideLocalUser.TextVisible = false;
            this._checkBoxOverrideLocalUser.translationKey = "override_local_user";
            this._checkBoxOverrideLocalUser.translationNameSpace = "connector.osci.config.otherconfig";
            this._checkBoxOverrideLocalUser.CheckedChanged += new System.EventHandler(this.EventHandler_AnythingChanged);
            // _labelOverrideLocalUser
            this._labelOverrideLocalUser.AutoEllipsis = true;
            this._labelOverrideLocalUser.BackColor = System.Drawing.Color.Transparent;
            this._labelOverrideLocalUser.describableControl = this._checkBoxOverrideLocalUser;
            this._labelOverrideLocalUser.Location = new System.Drawing.Point(6, 9);
            this._labelOverrideLocalUser.Name = "_labelOverrideLocalUser";
            this._labelOverrideLocalUser.Size = new System.Drawing.Size(128, 20);
            this._labelOverrideLocalUser.TabIndex = 13;
            this._labelOverrideLocalUser.Text = "override_local_user";
            this._labelOverrideLocalUser.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._labelOverrideLocalUser.translationKey = "override_local_user";
            this._labelOverrideLocalUser.translationNameSpace = "connector.osci.config.otherconfig";
            // _tabItemOtherConfig
            this._tabItemOtherConfig.AttachedControl = this._tabControlPanelOtherConfig;
            this._tabItemOtherConfig.CloseButtonVisible = false;
            this._tabItemOtherConfig.GlobalItem = false;
            this._tabItemOtherConfig.Name = "_tabItemOtherConfig";
            this._tabItemOtherConfig.Text = "otherconfig";
            this._tabItemOtherConfig.translationKey = "otherconfig";
            this._tabItemOtherConfig.translationNameSpace = "connector.osci.config.tabpages";
            // _tabControlPanelOwnCertificates
            this._tabControlPanelOwnCertificates.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this._tabControlPanelOwnCertificates.Controls.Add(this._label8);
            this._tabControlPanelOwnCertificates.Controls.Add(this._textBoxSenderPrivateSignaturePin);
            this._tabControlPanelOwnCertificates.Controls.Add(this._label9);
            this._tabControlPanelOwnCertificates.Controls.Add(this._fileSelectBoxSenderPrivateSignatureFile);
            this._tabControlPanelOwnCertificates.Controls.Add(this._fileSelectBoxSenderPublicSignatureFile);
            this._tabControlPanelOwnCertificates.Controls.Add(this._label6);
            this._tabControlPanelOwnCertificates.Controls.Add(this._label7);
            this._tabControlPanelOwnCertificates.Controls.Add(this._textBoxSenderPrivateCypherPin);
            this._tabControlPanelOwnCertificates.Controls.Add(this._fileSelectBoxSenderPublicCypherFile);
            this._tabControlPanelOwnCertificates.Controls.Add(this._label5);
            this._tabControlPanelOwnCertificates.Controls.Add(this._label4);
            this._tabControlPanelOwnCertificates.Controls.Add(this._fileSelectBoxSenderPrivateCypherFile);
            this._tabControlPanelOwnCertificates.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tabControlPanelOwnCertificates.Location = new System.Drawing.Point(0, 25);
            this._tabControlPanelOwnCertificates.Name = "_tabControlPanelOwnCertificates";
            this._tabControlPanelOwnCertificates.Size = new System.Drawing.Size(378, 183);
            this._tabControlPanelOwnCertificates.TabIndex = 0;
            this._tabControlPanelOwnCertificates.TabItem = this._tabItemOwnCertifactes;
            // _label8
            this._label8.AutoEllipsis = true;
            this._label8.BackColor = System.Drawing.Color.Transparent;
            this._label8.describableControl = this._textBoxSenderPrivateSignaturePin;
            this._label8.Location = new System.Drawing.Point(6, 150);
            this._label8.Name = "_label8";
            this._label8.Size = new System.Drawing.Size(128, 20);
            this._label8.TabIndex = 22;
            this._label8.Text = "private_signaturepin";
            this._label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._label8.translationKey = "private_signaturepin";
            this._label8.translationNameSpace = "connector.osci.config.own";
            // _textBoxSenderPrivateSignaturePin
            this._textBoxSenderPrivateSignaturePin.Location = new System.Drawing.Point(140, 150);
            this._textBoxSenderPrivateSignaturePin.MaxLength = 8;
            this._textBoxSenderPrivateSignaturePin.Name = "_textBoxSenderPrivateSignaturePin";
            this._textBoxSenderPrivateSignaturePin.PasswordChar = '*';
            this._textBoxSenderPrivateSignaturePin.Size = new System.Drawing.Size(63, 20);
            this._textBoxSenderPrivateSignaturePin.TabIndex = 20;
            this._textBoxSenderPrivateSignaturePin.TextChanged += new System.EventHandler(this.EventHandler_AnythingChanged);
            // _label9
            this._label9.AutoEllipsis = true;
            this._label9.BackColor = System.Drawing.Color.Transparent;
            this._label9.describableControl = this._fileSelectBoxSenderPrivateSignatureFile;
            this._label9.Location = new System.Drawing.Point(6, 125);
            this._label9.Name = "_label9";
            this._label9.Size = new System.Drawing.Size(128, 20);
            this._label9.TabIndex = 21;
            this._label9.Text = "private_signaturefile";
            this._label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._label9.translationKey = "private_signaturefile";
            this._label9.translationNameSpace = "connector.osci.config.own";
            // _fileSelectBoxSenderPrivateSignatureFile
            this._fileSelectBoxSenderPrivateSignatureFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._fileSelectBoxSenderPrivateSignatureFile.fileSelectType = CALDARIX.Controls.Forms.FileSelectType.OpenFile;
            this._fileSelectBoxSenderPrivateSignatureFile.Location = new System.Drawing.Point(140, 125);
            this._fileSelectBoxSenderPrivateSignatureFile.MaxLength = 512;
            this._fileSelectBoxSenderPrivateSignatureFile.Name = "_fileSelectBoxSenderPrivateSignatureFile";
            this._fileSelectBoxSenderPrivateSignatureFile.Size = new System.Drawing.Size(230, 20);
            this._fileSelectBoxSenderPrivateSignatureFile.TabIndex = 19;
            this._fileSelectBoxSenderPrivateSignatureFile.TextChanged += new System.EventHandler(this.EventHandler_AnythingChanged);
            // _fileSelectBoxSenderPublicSignatureFile
            this._fileSelectBoxSenderPublicSignatureFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._fileSelectBoxSenderPublicSignatureFile.fileSelectType = CALDARIX.Controls.Forms.FileSelectType.OpenFile;
            this._fileSelectBoxSenderPublicSignatureFile.Location = new System.Drawing.Point(140, 100);
            this._fileSelectBoxSenderPublicSignatureFile.MaxLength = 512;
            this._fileSelectBoxSenderPublicSignatureFile.Name = "_fileSelectBoxSenderPublicSignatureFile";
            this._fileSelectBoxSenderPublicSignatureFile.Size = new System.Drawing.Size(230, 20);
            this._fileSelectBoxSenderPublicSignatureFile.TabIndex = 17;
            this._fileSelectBoxSenderPublicSignatureFile.TextChanged += new System.EventHandler(this.EventHandler_AnythingChanged);
            // _label6
            this._label6.AutoEllipsis = true;
            this._label6.BackColor = System.Drawing.Color.Transparent;
            this._label6.describableControl = this._fileSelectBoxSenderPublicSignatureFile;
            this._label6.Location = new System.Drawing.Point(6, 100);
            this._label6.Name = "_label6";
            this._label6.Size = new System.Drawing.Size(128, 20);
            this._label6.TabIndex = 18;
            this._label6.Text = "public_signaturefile";
            this._label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._label6.translationKey = "public_signaturefile";
            this._label6.translationNameSpace = "connector.osci.config.own";
            // _label7
            this._label7.AutoEllipsis = true;
            this._label7.BackColor = System.Drawing.Color.Transparent;
            this._label7.describableControl = this._textBoxSenderPrivateCypherPin;
            this._label7.Location = new System.Drawing.Point(6, 59);
            this._label7.Name = "_label7";
            this._label7.Size = new System.Drawing.Size(128, 20);
            this._label7.TabIndex = 16;
            this._label7.Text = "private_cipherpin";
            this._label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._label7.translationKey = "private_cipherpin";
            this._label7.translationNameSpace = "connector.osci.config.own";
            // _textBoxSenderPrivateCypherPin
            this._textBoxSenderPrivateCypherPin.Location = new System.Drawing.Point(140, 59);
            this._textBoxSenderPrivateCypherPin.MaxLength = 8;
            this._textBoxSenderPrivateCypherPin.Name = "_textBoxSenderPrivateCypherPin";
            this._textBoxSenderPrivateCypherPin.PasswordChar = '*';
            this._textBoxSenderPrivateCypherPin.Size = new System.Drawing.Size(63, 20);
            this._textBoxSenderPrivateCypherPin.TabIndex = 14;
            this._textBoxSenderPrivateCypherPin.TextChanged += new System.EventHandler(this.EventHandler_AnythingChanged);
            // _fileSelectBoxSenderPublicCypherFile
            this._fileSelectBoxSenderPublicCypherFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._fileSelectBoxSenderPublicCypherFile.fileSelectType = CALDARIX.Controls.Forms.FileSelectType.OpenFile;
            this._fileSelectBoxSenderPublicCypherFile.Location = new System.Drawing.Point(140, 9);
            this._fileSelectBoxSenderPublicCypherFile.MaxLength = 512;
            this._fileSelectBoxSenderPublicCypherFile.Name = "_fileSelectBoxSenderPublicCypherFile";
            this._fileSelectBoxSenderPublicCypherFile.Size = new System.Drawing.Size(230, 20);
            this._fileSelectBoxSenderPublicCypherFile.TabIndex = 11;
            this._fileSelectBoxSenderPublicCypherFile.TextChanged += new System.EventHandler(this.EventHandler_AnythingChanged);
            // _label5
            this._label5.AutoEllipsis = true;
            this._label5.BackColor = System.Drawing.Color.Transparent;
            this._label5.describableControl = this._fileSelectBoxSenderPrivateCypherFile;
            this._label5.Location = new System.Drawing.Point(6, 34);
            this._label5.Name = "_label5";
            this._label5.Size = new System.Drawing.Size(128, 20);
            this._label5.TabIndex = 15;
            this._label5.Text = "private_cipherfile";
            this._label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._label5.translationKey = "private_cipherfile";
            this._label5.translationNameSpace = "connector.osci.config.own";
            // _fileSelectBoxSenderPrivateCypherFile
            this._fileSelectBoxSenderPrivateCypherFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._fileSelectBoxSenderPrivateCypherFile.fileSelectType = CALDARIX.Controls.Forms.FileSelectType.OpenFile;
            this._fileSelectBoxSenderPrivateCypherFile.Location = new System.Drawing.Point(140, 34);
            this._fileSelectBoxSenderPrivateCypherFile.MaxLength = 512;
            this._fileSelectBoxSenderPrivateCypherFile.Name = "_fileSelectBoxSenderPrivateCypherFile";
            this._fileSelectBoxSenderPrivateCypherFile.Size = new System.Drawing.Size(230, 20);
            this._fileSelectBoxSenderPrivateCypherFile.TabIndex = 13;
            this._fileSelectBoxSenderPrivateCypherFile.TextChanged += new System.EventHandler(this.EventHandler_AnythingChanged);
            // _label4
            this._label4.AutoEllipsis = true;
            this._label4.BackColor = System.Drawing.Color.Transparent;
            this._label4.describableControl = this._fileSelectBoxSenderPublicCypherFile;
            this._label4.Location = new System.Drawing.Point(6, 9);
            this._label4.Name = "_label4";
            this._label4.Size = new System.Drawing.Size(128, 20);
            this._label4.TabIndex = 12;
            this._label4.Text = "public_cipherfile";
            this._label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._label4.translationKey = "public_cipherfile";
            this._label4.translationNameSpace = "connector.osci.config.own";
            // _tabItemOwnCertifactes
            this._tabItemOwnCertifactes.AttachedControl = this._tabControlPanelOwnCertificates;
            this._tabItemOwnCertifactes.CloseButtonVisible = false;
            this._tabItemOwnCertifactes.GlobalItem = false;
            this._tabItemOwnCertifactes.Name = "_tabItemOwnCertifactes";
            this._tabItemOwnCertifactes.Text = "owncertifactes";
            this._tabItemOwnCertifactes.translationKey = "own";
            this._tabItemOwnCertifactes.translationNameSpace = "connector.osci.config.tabpages";
            // _tabControlPanelServerCertifcates
            this._tabControlPanelServerCertifcates.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this._tabControlPanelServerCertifcates.Controls.Add(this.labelCALDARIX3);
            this._tabControlPanelServerCertifcates.Controls.Add(this._labelRecipientSignatureFile);
            this._tabControlPanelServerCertifcates.Controls.Add(this._fileSelectBoxRecipientSignatureFile);
            this._tabControlPanelServerCertifcates.Controls.Add(this._fileSelectBoxRecipientCypherFile);
            this._tabControlPanelServerCertifcates.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tabControlPanelServerCertifcates.Location = new System.Drawing.Point(0, 25);
            this._tabControlPanelServerCertifcates.Name = "_tabControlPanelServerCertifcates";
            this._tabControlPanelServerCertifcates.Size = new System.Drawing.Size(378, 183);
            this._tabControlPanelServerCertifcates.TabIndex = 0;
            this._tabControlPanelServerCertifcates.TabItem = this._tabItemServer;
            // labelCALDARIX3
            this.labelCALDARIX3.AutoEllipsis = true;
            this.labelCALDARIX3.BackColor = System.Drawing.Color.Transparent;
            this.labelCALDARIX3.describableControl = this._fileSelectBoxRecipientCypherFile;
            this.labelCALDARIX3.Location = new System.Drawing.Point(6, 9);
            this.labelCALDARIX3.Name = "labelCALDARIX3";
            this.labelCALDARIX3.Size = new System.Drawing.Size(128, 20);
            this.labelCALDARIX3.TabIndex = 7;
            this.labelCALDARIX3.Text = "cipherfile";
            this.labelCALDARIX3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelCALDARIX3.translationKey = "cipherfile";
            this.labelCALDARIX3.translationNameSpace = "connector.osci.config.server";
            // _fileSelectBoxRecipientCypherFile
            this._fileSelectBoxRecipientCypherFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._fileSelectBoxRecipientCypherFile.fileSelectType = CALDARIX.Controls.Forms.FileSelectType.OpenFile;
            this._fileSelectBoxRecipientCypherFile.Location = new System.Drawing.Point(140, 9);
            this._fileSelectBoxRecipientCypherFile.MaxLength = 512;
            this._fileSelectBoxRecipientCypherFile.Name = "_fileSelectBoxRecipientCypherFile";
            this._fileSelectBoxRecipientCypherFile.Size = new System.Drawing.Size(230, 20);
            this._fileSelectBoxRecipientCypherFile.TabIndex = 6;
            this._fileSelectBoxRecipientCypherFile.TextChanged += new System.EventHandler(this.EventHandler_AnythingChanged);
            // _labelRecipientSignatureFile
            this._labelRecipientSignatureFile.BackColor = System.Drawing.Color.Transparent;
            this._labelRecipientSignatureFile.describableControl = this._fileSelectBoxRecipientSignatureFile;
            this._labelRecipientSignatureFile.Location = new System.Drawing.Point(6, 34);
            this._labelRecipientSignatureFile.Name = "_labelRecipientSignatureFile";
            this._labelRecipientSignatureFile.Size = new System.Drawing.Size(128, 20);
            this._labelRecipientSignatureFile.TabIndex = 4;
            this._labelRecipientSignatureFile.Text = "signaturefile";
            this._labelRecipientSignatureFile.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._labelRecipientSignatureFile.translationKey = "signature";
            this._labelRecipientSignatureFile.translationNameSpace = "connector.osci.config.server";
            // _fileSelectBoxRecipientSignatureFile
            this._fileSelectBoxRecipientSignatureFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._fileSelectBoxRecipientSignatureFile.fileSelectType = CALDARIX.Controls.Forms.FileSelectType.OpenFile;
            this._fileSelectBoxRecipientSignatureFile.Location = new System.Drawing.Point(140, 34);
            this._fileSelectBoxRecipientSignatureFile.MaxLength = 512;
            this._fileSelectBoxRecipientSignatureFile.Name = "_fileSelectBoxRecipientSignatureFile";
            this._fileSelectBoxRecipientSignatureFile.Size = new System.Drawing.Size(230, 20);
            this._fileSelectBoxRecipientSignatureFile.TabIndex = 5;
            this._fileSelectBoxRecipientSignatureFile.TextChanged += new System.EventHandler(this.EventHandler_AnythingChanged);
            // _tabItemServer
            this._tabItemServer.AttachedControl = this._tabControlPanelServerCertifcates;
            this._tabItemServer.CloseButtonVisible = false;
            this._tabItemServer.GlobalItem = false;
            this._tabItemServer.Name = "_tabItemServer";
            this._tabItemServer.Text = "servercertificates";
            this._tabItemServer.translationKey = "server";
            this._tabItemServer.translationNameSpace = "connector.osci.config.tabpages";
            // _tabControlPanelIntermediary
            this._tabControlPanelIntermediary.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this._tabControlPanelIntermediary.Controls.Add(this._fileSelectBoxIntermediaryCypherFile);
            this._tabControlPanelIntermediary.Controls.Add(this._label2);
            this._tabControlPanelIntermediary.Controls.Add(this._label1);
            this._tabControlPanelIntermediary.Controls.Add(this._textBoxIntermediarAddress);
            this._tabControlPanelIntermediary.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tabControlPanelIntermediary.Location = new System.Drawing.Point(0, 25);
            this._tabControlPanelIntermediary.Name = "_tabControlPanelIntermediary";
            this._tabControlPanelIntermediary.Size = new System.Drawing.Size(378, 183);
            this._tabControlPanelIntermediary.TabIndex = 1;
            this._tabControlPanelIntermediary.TabItem = this._tabItemIntermediary;
            // _fileSelectBoxIntermediaryCypherFile
            this._fileSelectBoxIntermediaryCypherFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._fileSelectBoxIntermediaryCypherFile.fileSelectType = CALDARIX.Controls.Forms.FileSelectType.OpenFile;
            this._fileSelectBoxIntermediaryCypherFile.Location = new System.Drawing.Point(140, 34);
            this._fileSelectBoxIntermediaryCypherFile.MaxLength = 512;
            this._fileSelectBoxIntermediaryCypherFile.Name = "_fileSelectBoxIntermediaryCypherFile";
            this._fileSelectBoxIntermediaryCypherFile.Size = new System.Drawing.Size(230, 20);
            this._fileSelectBoxIntermediaryCypherFile.TabIndex = 6;
            this._fileSelectBoxIntermediaryCypherFile.TextChanged += new System.EventHandler(this.EventHandler_AnythingChanged);
            // _label2
            this._label2.BackColor = System.Drawing.Color.Transparent;
            this._label2.describableControl = this._fileSelectBoxIntermediaryCypherFile;
            this._label2.Location = new System.Drawing.Point(6, 34);
            this._label2.Name = "_label2";
            this._label2.Size = new System.Drawing.Size(128, 20);
            this._label2.TabIndex = 7;
            this._label2.Text = "cipherfile";
            this._label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._label2.translationKey = "cipherfile";
            this._label2.translationNameSpace = "connector.osci.config.intermediary";
            // _label1
            this._label1.BackColor = System.Drawing.Color.Transparent;
            this._label1.describableControl = this._textBoxIntermediarAddress;
            this._label1.Location = new System.Drawing.Point(6, 9);
            this._label1.Name = "_label1";
            this._label1.Size = new System.Drawing.Size(128, 20);
            this._label1.TabIndex = 5;
            this._label1.Text = "address";
            this._label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._label1.translationKey = "address";
            this._label1.translationNameSpace = "connector.osci.config.intermediary";
            // _textBoxIntermediarAddress
            this._textBoxIntermediarAddress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._textBoxIntermediarAddress.Location = new System.Drawing.Point(140, 9);
            this._textBoxIntermediarAddress.MaxLength = 2048;
            this._textBoxIntermediarAddress.Name = "_textBoxIntermediarAddress";
            this._textBoxIntermediarAddress.Size = new System.Drawing.Size(230, 20);
            this._textBoxIntermediarAddress.TabIndex = 4;
            this._textBoxIntermediarAddress.TextChanged += new System.EventHandler(this.EventHandler_AnythingChanged);
            // _tabItemIntermediary
            this._tabItemIntermediary.AttachedControl = this._tabControlPanelIntermediary;
            this._tabItemIntermediary.CloseButtonVisible = false;
            this._tabItemIntermediary.GlobalItem = false;
            this._tabItemIntermediary.Name = "_tabItemIntermediary";
            this._tabItemIntermediary.Text = "intermediary";
            this._tabItemIntermediary.translationKey = "intermediary";
            this._tabItemIntermediary.translationNameSpace = "connector.osci.config.tabpages";
            // _labelPollingTimeout
            this._labelPollingTimeout.AutoEllipsis = true;
            this._labelPollingTimeout.BackColor = System.Drawing.Color.Transparent;
            this._labelPollingTimeout.describableControl = this._checkBoxOverrideLocalUser;
            this._labelPollingTimeout.Location = new System.Drawing.Point(6, 59);
            this._labelPollingTimeout.Name = "_labelPollingTimeout";
            this._labelPollingTimeout.Size = new System.Drawing.Size(128, 20);
            this._labelPollingTimeout.TabIndex = 15;
            this._labelPollingTimeout.Text = "polling_timeout";
            this._labelPollingTimeout.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._labelPollingTimeout.translationKey = "polling_timeout";
            this._labelPollingTimeout.translationNameSpace = "connector.osci.config.otherconfig";
            // _labelPollingInterval
            this._labelPollingInterval.AutoEllipsis = true;
            this._labelPollingInterval.BackColor = System.Drawing.Color.Transparent;
            this._labelPollingInterval.describableControl = this._checkBoxOverrideLocalUser;
            this._labelPollingInterval.Location = new System.Drawing.Point(6, 34);
            this._labelPollingInterval.Name = "_labelPollingInterval";
            this._labelPollingInterval.Size = new System.Drawing.Size(128, 20);
            this._labelPollingInterval.TabIndex = 16;
            this._labelPollingInterval.Text = "polling_interval";
            this._labelPollingInterval.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._labelPollingInterval.translationKey = "polling_interval";
            this._labelPollingInterval.translationNameSpace = "connector.osci.config.otherconfig";
            // _integerInputPollingInterval
            this._integerInputPollingInterval.BackgroundStyle.Class = "DateTimeInputBackground";
            this._integerInputPollingInterval.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this._integerInputPollingInterval.ButtonFreeText.Shortcut = DevComponents.DotNetBar.eShortcut.F2;
            this._integerInputPollingInterval.Location = new System.Drawing.Point(140, 34);
            this._integerInputPollingInterval.MaxValue = 60;
            this._integerInputPollingInterval.MinValue = 0;
            this._integerInputPollingInterval.Name = "_integerInputPollingInterval";
            this._integerInputPollingInterval.ShowUpDown = true;
            this._integerInputPollingInterval.Size = new System.Drawing.Size(45, 20);
            this._integerInputPollingInterval.TabIndex = 17;
            this._integerInputPollingInterval.Value = 1;
            this._integerInputPollingInterval.ValueChanged += new System.EventHandler(this.EventHandler_AnythingChanged);
            // _integerInputPollingTimeout
            this._integerInputPollingTimeout.BackgroundStyle.Class = "DateTimeInputBackground";
            this._integerInputPollingTimeout.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this._integerInputPollingTimeout.ButtonFreeText.Shortcut = DevComponents.DotNetBar.eShortcut.F2;
            this._integerInputPollingTimeout.Location = new System.Drawing.Point(140, 60);
            this._integerInputPollingTimeout.MaxValue = 240;
            this._integerInputPollingTimeout.MinValue = 20;
            this._integerInputPollingTimeout.Name = "_integerInputPollingTimeout";
            this._integerInputPollingTimeout.ShowUpDown = true;
            this._integerInputPollingTimeout.Size = new System.Drawing.Size(45, 20);
            this._integerInputPollingTimeout.TabIndex = 18;
            this._integerInputPollingTimeout.Value = 35;
            this._integerInputPollingTimeout.ValueChanged += new System.EventHandler(this.EventHandler_AnythingChanged);
            // SM_OsciConnectorConfig
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this._tabControl);
            this.Name = "SM_OsciConnectorConfig";
            this.Size = new System.Drawing.Size(378, 208);
            ((System.ComponentModel.ISupportInitialize)(this._tabControl)).EndInit();
            this._tabControl.ResumeLayout(false);
            this._tabControlPanelOtherConfig.ResumeLayout(false);
            this._tabControlPanelOwnCertificates.ResumeLayout(false);
            this._tabControlPanelServerCertifcates.ResumeLayout(false);
            this._tabControlPanelIntermediary.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._integerInputPollingInterval)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._integerInputPollingTimeout)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private CALDARIX.Controls.DotNetBar.TabControlCALDARIX _tabControl;
        private DevComponents.DotNetBar.SuperTabControlPanel _tabControlPanelIntermediary;
        private CALDARIX.Controls.DotNetBar.SuperTabItemCALDARIX _tabItemIntermediary;
        private DevComponents.DotNetBar.SuperTabControlPanel _tabControlPanelOtherConfig;
        private CALDARIX.Controls.DotNetBar.SuperTabItemCALDARIX _tabItemOtherConfig;
        private DevComponents.DotNetBar.SuperTabControlPanel _tabControlPanelServerCertifcates;
        private CALDARIX.Controls.DotNetBar.SuperTabItemCALDARIX _tabItemServer;
        private DevComponents.DotNetBar.SuperTabControlPanel _tabControlPanelOwnCertificates;
        private CALDARIX.Controls.DotNetBar.SuperTabItemCALDARIX _tabItemOwnCertifactes;
        private CALDARIX.Controls.Forms.FileSelectBoxCALDARIX _fileSelectBoxIntermediaryCypherFile;
        private CALDARIX.Controls.Forms.LabelCALDARIX _label2;
        private CALDARIX.Controls.Forms.LabelCALDARIX _label1;
        private CALDARIX.Controls.Forms.TextBoxCALDARIX _textBoxIntermediarAddress;
        private CALDARIX.Controls.Forms.LabelCALDARIX labelCALDARIX3;
        private CALDARIX.Controls.Forms.FileSelectBoxCALDARIX _fileSelectBoxRecipientCypherFile;
        private CALDARIX.Controls.Forms.LabelCALDARIX _labelRecipientSignatureFile;
        private CALDARIX.Controls.Forms.FileSelectBoxCALDARIX _fileSelectBoxRecipientSignatureFile;
        private CALDARIX.Controls.DotNetBar.CheckBoxCALDARIX _checkBoxOverrideLocalUser;
        private CALDARIX.Controls.Forms.LabelCALDARIX _labelOverrideLocalUser;
        private CALDARIX.Controls.Forms.LabelCALDARIX _label8;
        private CALDARIX.Controls.Forms.TextBoxCALDARIX _textBoxSenderPrivateSignaturePin;
        private CALDARIX.Controls.Forms.LabelCALDARIX _label9;
        private CALDARIX.Controls.Forms.FileSelectBoxCALDARIX _fileSelectBoxSenderPrivateSignatureFile;
        private CALDARIX.Controls.Forms.FileSelectBoxCALDARIX _fileSelectBoxSenderPublicSignatureFile;
        private CALDARIX.Controls.Forms.LabelCALDARIX _label6;
        private CALDARIX.Controls.Forms.LabelCALDARIX _label7;
        private CALDARIX.Controls.Forms.TextBoxCALDARIX _textBoxSenderPrivateCypherPin;
        private CALDARIX.Controls.Forms.FileSelectBoxCALDARIX _fileSelectBoxSenderPublicCypherFile;
        private CALDARIX.Controls.Forms.LabelCALDARIX _label5;
        private CALDARIX.Controls.Forms.FileSelectBoxCALDARIX _fileSelectBoxSenderPrivateCypherFile;
        private CALDARIX.Controls.Forms.LabelCALDARIX _label4;
        private CALDARIX.Controls.Forms.LabelCALDARIX _labelPollingInterval;
        private CALDARIX.Controls.Forms.LabelCALDARIX _labelPollingTimeout;
        private CALDARIX.Controls.DotNetBar.IntegerInputCALDARIX _integerInputPollingTimeout;
        private CALDARIX.Controls.DotNetBar.IntegerInputCALDARIX _integerInputPollingInterval;
    }
}
