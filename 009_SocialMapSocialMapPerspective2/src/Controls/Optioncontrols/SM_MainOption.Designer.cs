namespace SocialMap.SocialMapPerspective2.Controls.Optioncontrols {
    partial class SM_MainOption {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.sM_Label1 = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._CheckBoxAllowContainerInContainer = new CALDARIX.Controls.DotNetBar.CheckBoxCALDARIX(this.components);
            this._textBoxCurrentLoadedLanguage = new CALDARIX.Controls.Forms.TextBoxCALDARIX(this.components);
            this._groupBox1 = new CALDARIX.Controls.Forms.GroupBoxCALDARIX(this.components);
            this._labelLoadedLanguages = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._comboBoxAvailableLanguages = new CALDARIX.Controls.DotNetBar.ComboBoxCALDARIX2(this.components);
            this.label1 = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._groupBox2 = new CALDARIX.Controls.Forms.GroupBoxCALDARIX(this.components);
            this._checkBoxShowActionMenu = new CALDARIX.Controls.DotNetBar.CheckBoxCALDARIX(this.components);
            this.labelCALDARIX2 = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._checkBoxResetUserSettings = new CALDARIX.Controls.DotNetBar.CheckBoxCALDARIX(this.components);
            this.labelCALDARIX1 = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this.sM_Label2 = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._comboBoxDateFormat = new CALDARIX.Controls.DotNetBar.ComboBoxCALDARIX2(this.components);
            this._groupBoxUpdate = new CALDARIX.Controls.Forms.GroupBoxCALDARIX(this.components);
            this._labelApplicationUpdate = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._checkBoxApplicationUpdate = new CALDARIX.Controls.DotNetBar.CheckBoxCALDARIX(this.components);
            this._labelLicenseUpdate = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._checkBoxLicenseUpdate = new CALDARIX.Controls.DotNetBar.CheckBoxCALDARIX(this.components);
            this.groupBoxCALDARIX1 = new CALDARIX.Controls.Forms.GroupBoxCALDARIX(this.components);
            this.comboBox1 = new CALDARIX.Controls.DotNetBar.ComboBoxCALDARIX2(this.components);
            this.labelCALDARIX4 = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._groupBox1.SuspendLayout();
            this._groupBox2.SuspendLayout();
            this._groupBoxUpdate.SuspendLayout();
            this.groupBoxCALDARIX1.SuspendLayout();
            this.SuspendLayout();
            // 
            // sM_Label1
            // 
            this.sM_Label1.AutoEllipsis = true;
            this.sM_Label1.describableControl = this._CheckBoxAllowContainerInContainer;
            this.sM_Label1.Location = new System.Drawing.Point(6, 18);
            this.sM_Label1.Name = "sM_Label1";
            this.sM_Label1.Size = new System.Drawing.Size(257, 20);
            this.sM_Label1.TabIndex = 10;
            this.sM_Label1.Text = "allowcontainerincontainer";
            this.sM_Label1.toolTip = this._sm_tooltip;
            this.sM_Label1.translationKey = "allowcontainerincontainer";
            this.sM_Label1.translationNameSpace = "socialmap.options.main";
            // 
            // _CheckBoxAllowContainerInContainer
            // 
            this._CheckBoxAllowContainerInContainer.BackgroundStyle.Class = "TextBoxBorder";
            this._CheckBoxAllowContainerInContainer.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this._CheckBoxAllowContainerInContainer.CheckBoxPosition = DevComponents.DotNetBar.eCheckBoxPosition.Right;
            this._CheckBoxAllowContainerInContainer.Location = new System.Drawing.Point(269, 18);
            this._CheckBoxAllowContainerInContainer.Name = "_CheckBoxAllowContainerInContainer";
            this._CheckBoxAllowContainerInContainer.Size = new System.Drawing.Size(20, 15);
            this._CheckBoxAllowContainerInContainer.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this._CheckBoxAllowContainerInContainer.TabIndex = 8;
            this._CheckBoxAllowContainerInContainer.TextVisible = false;
            this._CheckBoxAllowContainerInContainer.CheckedChanged += new System.EventHandler(this.EventHandler_CheckedChanged);
            // 
            // _textBoxCurrentLoadedLanguage
            // 
            this._textBoxCurrentLoadedLanguage.Location = new System.Drawing.Point(269, 38);
            this._textBoxCurrentLoadedLanguage.Name = "_textBoxCurrentLoadedLanguage";
            this._textBoxCurrentLoadedLanguage.ReadOnly = true;
            this._textBoxCurrentLoadedLanguage.Size = new System.Drawing.Size(46, 20);
            this._textBoxCurrentLoadedLanguage.TabIndex = 10;
            // 
            // _groupBox1
            // 
            this._groupBox1.Controls.Add(this._textBoxCurrentLoadedLanguage);
            this._groupBox1.Controls.Add(this._labelLoadedLanguages);
            this._groupBox1.Controls.Add(this._comboBoxAvailableLanguages);
            this._groupBox1.Controls.Add(this.label1);
            this._groupBox1.Location = new System.Drawing.Point(3, 3);
            this._groupBox1.Name = "_groupBox1";
            this._groupBox1.Size = new System.Drawing.Size(398, 65);
            this._groupBox1.TabIndex = 9;
            this._groupBox1.TabStop = false;
            this._groupBox1.Text = "languagegroupbox";
            this._groupBox1.translationKey = "language";
            this._groupBox1.translationNameSpace = "socialmap.options.main.groupbox";
            // 
            // _labelLoadedLanguages
            // 
            this._labelLoadedLanguages.AutoEllipsis = true;
            this._labelLoadedLanguages.describableControl = this._textBoxCurrentLoadedLanguage;
            this._labelLoadedLanguages.Location = new System.Drawing.Point(6, 41);
            this._labelLoadedLanguages.Name = "_labelLoadedLanguages";
            this._labelLoadedLanguages.Size = new System.Drawing.Size(257, 20);
            this._labelLoadedLanguages.TabIndex = 3;
            this._labelLoadedLanguages.Text = "loadedlanguages";
            this._labelLoadedLanguages.toolTip = this._sm_tooltip;
            this._labelLoadedLanguages.translationKey = "loadedlanguages";
            this._labelLoadedLanguages.translationNameSpace = "socialmap.options.main";
            // 
            // _comboBoxAvailableLanguages
            // 
            this._comboBoxAvailableLanguages.FormattingEnabled = true;
            this._comboBoxAvailableLanguages.Location = new System.Drawing.Point(269, 15);
            this._comboBoxAvailableLanguages.Name = "_comboBoxAvailableLanguages";
            this._comboBoxAvailableLanguages.Size = new System.Drawing.Size(63, 21);
            this._comboBoxAvailableLanguages.Sorted = true;
            this._comboBoxAvailableLanguages.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this._comboBoxAvailableLanguages.TabIndex = 2;
            this._comboBoxAvailableLanguages.SelectedIndexChanged += new System.EventHandler(this.EventHandler_comboBoxLanguage_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoEllipsis = true;
            this.label1.describableControl = this._comboBoxAvailableLanguages;
            this.label1.Location = new System.Drawing.Point(6, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(257, 20);
            this.label1.TabIndex = 1;
            this.label1.Text = "aviablelanguages";
            this.label1.toolTip = this._sm_tooltip;
            this.label1.translationKey = "aviablelanguages";
            this.label1.translationNameSpace = "socialmap.options.main";
            // 
            // _groupBox2
            // 
            this._groupBox2.Controls.Add(this._checkBoxShowActionMenu);
            this._groupBox2.Controls.Add(this.labelCALDARIX2);
            this._groupBox2.Controls.Add(this._checkBoxResetUserSettings);
            this._groupBox2.Controls.Add(this.labelCALDARIX1);
            this._groupBox2.Controls.Add(this.sM_Label1);
            this._groupBox2.Controls.Add(this._CheckBoxAllowContainerInContainer);
            this._groupBox2.Controls.Add(this.sM_Label2);
            this._groupBox2.Controls.Add(this._comboBoxDateFormat);
            this._groupBox2.Location = new System.Drawing.Point(3, 74);
            this._groupBox2.Name = "_groupBox2";
            this._groupBox2.Size = new System.Drawing.Size(398, 123);
            this._groupBox2.TabIndex = 10;
            this._groupBox2.TabStop = false;
            this._groupBox2.Text = "others";
            this._groupBox2.translationKey = "others";
            this._groupBox2.translationNameSpace = "socialmap.options.main.groupbox";
            // 
            // _checkBoxShowActionMenu
            // 
            this._checkBoxShowActionMenu.BackgroundStyle.Class = "TextBoxBorder";
            this._checkBoxShowActionMenu.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this._checkBoxShowActionMenu.CheckBoxPosition = DevComponents.DotNetBar.eCheckBoxPosition.Right;
            this._checkBoxShowActionMenu.Location = new System.Drawing.Point(269, 68);
            this._checkBoxShowActionMenu.Name = "_checkBoxShowActionMenu";
            this._checkBoxShowActionMenu.Size = new System.Drawing.Size(20, 15);
            this._checkBoxShowActionMenu.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this._checkBoxShowActionMenu.TabIndex = 15;
            this._checkBoxShowActionMenu.TextVisible = false;
            this._checkBoxShowActionMenu.CheckedChanged += new System.EventHandler(this.EventHandler_CheckedChanged);
            // 
            // labelCALDARIX2
            // 
            this.labelCALDARIX2.AutoEllipsis = true;
            this.labelCALDARIX2.describableControl = this._checkBoxShowActionMenu;
            this.labelCALDARIX2.Location = new System.Drawing.Point(6, 68);
            this.labelCALDARIX2.Name = "labelCALDARIX2";
            this.labelCALDARIX2.Size = new System.Drawing.Size(257, 20);
            this.labelCALDARIX2.TabIndex = 14;
            this.labelCALDARIX2.Text = "showactionmenu";
            this.labelCALDARIX2.toolTip = this._sm_tooltip;
            this.labelCALDARIX2.translationKey = "showactionmenu";
            this.labelCALDARIX2.translationNameSpace = "socialmap.options.main";
            // 
            // _checkBoxResetUserSettings
            // 
            this._checkBoxResetUserSettings.BackgroundStyle.Class = "TextBoxBorder";
            this._checkBoxResetUserSettings.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this._checkBoxResetUserSettings.CheckBoxPosition = DevComponents.DotNetBar.eCheckBoxPosition.Right;
            this._checkBoxResetUserSettings.Location = new System.Drawing.Point(269, 92);
            this._checkBoxResetUserSettings.Name = "_checkBoxResetUserSettings";
            this._checkBoxResetUserSettings.Size = new System.Drawing.Size(20, 15);
            this._checkBoxResetUserSettings.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this._checkBoxResetUserSettings.TabIndex = 13;
            this._checkBoxResetUserSettings.TextVisible = false;
            this._checkBoxResetUserSettings.CheckedChanged += new System.EventHandler(this.EventHandler_CheckedChanged); 
            // 
            // labelCALDARIX1
            // 
            this.labelCALDARIX1.AutoEllipsis = true;
            this.labelCALDARIX1.describableControl = this._checkBoxResetUserSettings;
            this.labelCALDARIX1.Location = new System.Drawing.Point(6, 94);
            this.labelCALDARIX1.Name = "labelCALDARIX1";
            this.labelCALDARIX1.Size = new System.Drawing.Size(257, 20);
            this.labelCALDARIX1.TabIndex = 12;
            this.labelCALDARIX1.Text = "resetusersettings";
            this.labelCALDARIX1.toolTip = this._sm_tooltip;
            this.labelCALDARIX1.translationKey = "resetusersettings";
            this.labelCALDARIX1.translationNameSpace = "socialmap.options.main";
            // 
            // sM_Label2
            // 
            this.sM_Label2.AutoEllipsis = true;
            this.sM_Label2.describableControl = this._comboBoxDateFormat;
            this.sM_Label2.Location = new System.Drawing.Point(6, 40);
            this.sM_Label2.Name = "sM_Label2";
            this.sM_Label2.Size = new System.Drawing.Size(257, 20);
            this.sM_Label2.TabIndex = 10;
            this.sM_Label2.Text = "dateformat";
            this.sM_Label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.sM_Label2.toolTip = this._sm_tooltip;
            this.sM_Label2.translationKey = "dateformat";
            this.sM_Label2.translationNameSpace = "socialmap.options.main";
            // 
            // _comboBoxDateFormat
            // 
            this._comboBoxDateFormat.FormattingEnabled = true;
            this._comboBoxDateFormat.Location = new System.Drawing.Point(269, 40);
            this._comboBoxDateFormat.Name = "_comboBoxDateFormat";
            this._comboBoxDateFormat.Size = new System.Drawing.Size(103, 21);
            this._comboBoxDateFormat.Sorted = true;
            this._comboBoxDateFormat.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this._comboBoxDateFormat.TabIndex = 11;
            this._comboBoxDateFormat.SelectedIndexChanged += new System.EventHandler(this.EventHandler_comboBoxLanguage_SelectedIndexChanged);
            this._comboBoxDateFormat.TextChanged += new System.EventHandler(this.EventHandler_comboBoxDateFormat_TextChanged);
            // 
            // _groupBoxUpdate
            // 
            this._groupBoxUpdate.Controls.Add(this._labelApplicationUpdate);
            this._groupBoxUpdate.Controls.Add(this._labelLicenseUpdate);
            this._groupBoxUpdate.Controls.Add(this._checkBoxApplicationUpdate);
            this._groupBoxUpdate.Controls.Add(this._checkBoxLicenseUpdate);
            this._groupBoxUpdate.Location = new System.Drawing.Point(3, 203);
            this._groupBoxUpdate.Name = "_groupBoxUpdate";
            this._groupBoxUpdate.Size = new System.Drawing.Size(398, 61);
            this._groupBoxUpdate.TabIndex = 11;
            this._groupBoxUpdate.TabStop = false;
            this._groupBoxUpdate.Text = "update";
            this._groupBoxUpdate.translationKey = "update";
            this._groupBoxUpdate.translationNameSpace = "socialmap.options.main.groupbox";
            // 
            // _labelApplicationUpdate
            // 
            this._labelApplicationUpdate.AutoEllipsis = true;
            this._labelApplicationUpdate.describableControl = this._checkBoxApplicationUpdate;
            this._labelApplicationUpdate.Location = new System.Drawing.Point(6, 40);
            this._labelApplicationUpdate.Name = "_labelApplicationUpdate";
            this._labelApplicationUpdate.Size = new System.Drawing.Size(257, 20);
            this._labelApplicationUpdate.TabIndex = 12;
            this._labelApplicationUpdate.Text = "applicationupdate";
            this._labelApplicationUpdate.toolTip = this._sm_tooltip;
            this._labelApplicationUpdate.translationKey = "applicationupdate";
            this._labelApplicationUpdate.translationNameSpace = "socialmap.options.main";
            // 
            // _checkBoxApplicationUpdate
            // 
            this._checkBoxApplicationUpdate.BackgroundStyle.Class = "TextBoxBorder";
            this._checkBoxApplicationUpdate.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this._checkBoxApplicationUpdate.CheckBoxPosition = DevComponents.DotNetBar.eCheckBoxPosition.Right;
            this._checkBoxApplicationUpdate.Location = new System.Drawing.Point(269, 41);
            this._checkBoxApplicationUpdate.Name = "_checkBoxApplicationUpdate";
            this._checkBoxApplicationUpdate.Size = new System.Drawing.Size(20, 15);
            this._checkBoxApplicationUpdate.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this._checkBoxApplicationUpdate.TabIndex = 11;
            this._checkBoxApplicationUpdate.TextVisible = false;
            this._checkBoxApplicationUpdate.CheckedChanged += new System.EventHandler(this.EventHandler_CheckedChanged);
            // 
            // _labelLicenseUpdate
            // 
            this._labelLicenseUpdate.AutoEllipsis = true;
            this._labelLicenseUpdate.describableControl = this._checkBoxLicenseUpdate;
            this._labelLicenseUpdate.Location = new System.Drawing.Point(6, 18);
            this._labelLicenseUpdate.Name = "_labelLicenseUpdate";
            this._labelLicenseUpdate.Size = new System.Drawing.Size(257, 20);
            this._labelLicenseUpdate.TabIndex = 10;
            this._labelLicenseUpdate.Text = "licenseupdate";
            this._labelLicenseUpdate.toolTip = this._sm_tooltip;
            this._labelLicenseUpdate.translationKey = "licenseupdate";
            this._labelLicenseUpdate.translationNameSpace = "socialmap.options.main";
            // 
            // _checkBoxLicenseUpdate
            // 
            this._checkBoxLicenseUpdate.BackgroundStyle.Class = "TextBoxBorder";
            this._checkBoxLicenseUpdate.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this._checkBoxLicenseUpdate.CheckBoxPosition = DevComponents.DotNetBar.eCheckBoxPosition.Right;
            this._checkBoxLicenseUpdate.Location = new System.Drawing.Point(269, 18);
            this._checkBoxLicenseUpdate.Name = "_checkBoxLicenseUpdate";
            this._checkBoxLicenseUpdate.Size = new System.Drawing.Size(20, 15);
            this._checkBoxLicenseUpdate.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this._checkBoxLicenseUpdate.TabIndex = 8;
            this._checkBoxLicenseUpdate.TextVisible = false;
            this._checkBoxLicenseUpdate.CheckedChanged += new System.EventHandler(this.EventHandler_CheckedChanged);
            // 
            // groupBoxCALDARIX1
            // 
            this.groupBoxCALDARIX1.Controls.Add(this.comboBox1);
            this.groupBoxCALDARIX1.Controls.Add(this.labelCALDARIX4);
            this.groupBoxCALDARIX1.Location = new System.Drawing.Point(3, 270);
            this.groupBoxCALDARIX1.Name = "groupBoxCALDARIX1";
            this.groupBoxCALDARIX1.Size = new System.Drawing.Size(398, 61);
            this.groupBoxCALDARIX1.TabIndex = 13;
            this.groupBoxCALDARIX1.TabStop = false;
            this.groupBoxCALDARIX1.Text = "style";
            this.groupBoxCALDARIX1.translationKey = "style";
            this.groupBoxCALDARIX1.translationNameSpace = "socialmap.options.main.groupbox";
            this.groupBoxCALDARIX1.Visible = false;
            // 
            // comboBox1
            // 
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(269, 18);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(123, 21);
            this.comboBox1.Sorted = true;
            this.comboBox1.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.comboBox1.TabIndex = 16;
            // 
            // labelCALDARIX4
            // 
            this.labelCALDARIX4.AutoEllipsis = true;
            this.labelCALDARIX4.Location = new System.Drawing.Point(6, 18);
            this.labelCALDARIX4.Name = "labelCALDARIX4";
            this.labelCALDARIX4.Size = new System.Drawing.Size(257, 20);
            this.labelCALDARIX4.TabIndex = 10;
            this.labelCALDARIX4.Text = "licenseupdate";
            this.labelCALDARIX4.toolTip = this._sm_tooltip;
            this.labelCALDARIX4.translationKey = "licenseupdate";
            this.labelCALDARIX4.translationNameSpace = "socialmap.options.main";
            // 
            // SM_MainOption
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxCALDARIX1);
            this.Controls.Add(this._groupBoxUpdate);
            this.Controls.Add(this._groupBox2);
            this.Controls.Add(this._groupBox1);
            this.Name = "SM_MainOption";
            this.Load += new System.EventHandler(this.EventHandler_Load);
            this._groupBox1.ResumeLayout(false);
            this._groupBox2.ResumeLayout(false);
            this._groupBoxUpdate.ResumeLayout(false);
            this.groupBoxCALDARIX1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private CALDARIX.Controls.DotNetBar.CheckBoxCALDARIX _CheckBoxAllowContainerInContainer;
        private CALDARIX.Controls.Forms.GroupBoxCALDARIX _groupBox1;
        private CALDARIX.Controls.DotNetBar.ComboBoxCALDARIX2 _comboBoxAvailableLanguages;
        private CALDARIX.Controls.Forms.LabelCALDARIX label1;
        private CALDARIX.Controls.Forms.LabelCALDARIX _labelLoadedLanguages;
        private CALDARIX.Controls.Forms.TextBoxCALDARIX _textBoxCurrentLoadedLanguage;
        private CALDARIX.Controls.Forms.LabelCALDARIX sM_Label1;
        private CALDARIX.Controls.Forms.GroupBoxCALDARIX _groupBox2;
        private CALDARIX.Controls.DotNetBar.ComboBoxCALDARIX2 _comboBoxDateFormat;
        private CALDARIX.Controls.Forms.LabelCALDARIX sM_Label2;
        private CALDARIX.Controls.Forms.GroupBoxCALDARIX _groupBoxUpdate;
        private CALDARIX.Controls.Forms.LabelCALDARIX _labelLicenseUpdate;
        private CALDARIX.Controls.DotNetBar.CheckBoxCALDARIX _checkBoxLicenseUpdate;
        private CALDARIX.Controls.DotNetBar.CheckBoxCALDARIX _checkBoxResetUserSettings;
        private CALDARIX.Controls.Forms.LabelCALDARIX labelCALDARIX1;
        private CALDARIX.Controls.DotNetBar.CheckBoxCALDARIX _checkBoxShowActionMenu;
        private CALDARIX.Controls.Forms.LabelCALDARIX labelCALDARIX2;
        private CALDARIX.Controls.Forms.LabelCALDARIX _labelApplicationUpdate;
        private CALDARIX.Controls.DotNetBar.CheckBoxCALDARIX _checkBoxApplicationUpdate;
        private CALDARIX.Controls.Forms.GroupBoxCALDARIX groupBoxCALDARIX1;
        private CALDARIX.Controls.DotNetBar.ComboBoxCALDARIX2 comboBox1;
        private CALDARIX.Controls.Forms.LabelCALDARIX labelCALDARIX4;

    }
}
