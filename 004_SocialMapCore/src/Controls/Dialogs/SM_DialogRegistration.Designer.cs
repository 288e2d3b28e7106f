namespace SocialMap.Core.Controls.Dialogs
{
    partial class SM_DialogRegistration
    {
        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SM_DialogRegistration));
            this._buttonOpen = new CALDARIX.Controls.DotNetBar.ButtonCALDARIX(this.components);
            this._textBoxFile = new CALDARIX.Controls.Forms.TextBoxCALDARIX(this.components);
            this._textBoxFirstName = new CALDARIX.Controls.Forms.TextBoxCALDARIX(this.components);
            this._labelFirstname = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._labelLastname = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._textBoxLastName = new CALDARIX.Controls.Forms.TextBoxCALDARIX(this.components);
            this._labelEmail = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._textBoxEmail = new CALDARIX.Controls.Forms.TextBoxCALDARIX(this.components);
            this._labelInstitution = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._textBoxInstution = new CALDARIX.Controls.Forms.TextBoxCALDARIX(this.components);
            this.labelSerialNumber = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._textBoxSerialNum1 = new CALDARIX.Controls.Forms.TextBoxCALDARIX(this.components);
            this._textBoxSerialNum2 = new CALDARIX.Controls.Forms.TextBoxCALDARIX(this.components);
            this._textBoxSerialNum3 = new CALDARIX.Controls.Forms.TextBoxCALDARIX(this.components);
            this._textBoxSerialNum4 = new CALDARIX.Controls.Forms.TextBoxCALDARIX(this.components);
            this._buttonTestIt = new CALDARIX.Controls.DotNetBar.ButtonCALDARIX(this.components);
            this._openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this._radioButtonDefaultReg = new System.Windows.Forms.RadioButton();
            this._groupBoxDefaultReg = new CALDARIX.Controls.Forms.GroupBoxCALDARIX(this.components);
            this._checkBoxNewsletter = new CALDARIX.Controls.DotNetBar.CheckBoxCALDARIX(this.components);
            this.labelCALDARIX1 = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._textBoxMinus3 = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._textBoxMinus1 = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._textBoxMinus2 = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._radioButtonFileReg = new System.Windows.Forms.RadioButton();
            this._progressBar = new System.Windows.Forms.ProgressBar();
            this._label1 = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._InformationPanel = new CALDARIX.Controls.Forms.InformationPanelCALDARIX(this.components);
            this._groupBoxFileReg = new CALDARIX.Controls.Forms.GroupBoxCALDARIX(this.components);
            this._buttonDebugHelper = new CALDARIX.Controls.DotNetBar.ButtonCALDARIX(this.components);
            this._groupBoxDefaultReg.SuspendLayout();
            this._groupBoxFileReg.SuspendLayout();
            this.SuspendLayout();
            // 
            // _LabelLoadingTime
            // 
            this._LabelLoadingTime.Location = new System.Drawing.Point(12, 438);
            // 
            // _buttonOk
            // 
            this._buttonOk.Location = new System.Drawing.Point(199, 438);
            this._buttonOk.TabIndex = 6;
            this._buttonOk.translationNameSpace = "dialogregistration";
            // 
            // _buttonCancel
            // 
            this._buttonCancel.Location = new System.Drawing.Point(282, 438);
            this._buttonCancel.TabIndex = 7;
            this._buttonCancel.translationNameSpace = "dialogregistration";
            // 
            // _buttonOpen
            // 
            this._buttonOpen.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this._buttonOpen.BackColor = System.Drawing.Color.Transparent;
            this._buttonOpen.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this._buttonOpen.ForeColor = System.Drawing.SystemColors.ControlText;
            this._buttonOpen.Location = new System.Drawing.Point(9, 25);
            this._buttonOpen.Name = "_buttonOpen";
            this._buttonOpen.Size = new System.Drawing.Size(75, 23);
            this._buttonOpen.TabIndex = 1;
            this._buttonOpen.Text = "openfile";
            this._buttonOpen.toolTip = this._sm_toolTip;
            this._buttonOpen.translationKey = "openfile";
            this._buttonOpen.translationNameSpace = "dialogregistration.licensefile";
            this._buttonOpen.Click += new System.EventHandler(this.EventHandler_Button_LizenzDateiOeffnen_Click);
            // 
            // _textBoxFile
            // 
            this._textBoxFile.Location = new System.Drawing.Point(99, 25);
            this._textBoxFile.Name = "_textBoxFile";
            this._textBoxFile.Size = new System.Drawing.Size(207, 20);
            this._textBoxFile.TabIndex = 2;
            this._textBoxFile.TextChanged += new System.EventHandler(this.EventHandler_FileBox_TextChanged);
            // 
            // _textBoxFirstName
            // 
            this._textBoxFirstName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._textBoxFirstName.Location = new System.Drawing.Point(115, 23);
            this._textBoxFirstName.Name = "_textBoxFirstName";
            this._textBoxFirstName.Size = new System.Drawing.Size(191, 20);
            this._textBoxFirstName.TabIndex = 0;
            // 
            // _labelFirstname
            // 
            this._labelFirstname.describableControl = this._textBoxFirstName;
            this._labelFirstname.Location = new System.Drawing.Point(6, 23);
            this._labelFirstname.Name = "_labelFirstname";
            this._labelFirstname.Size = new System.Drawing.Size(104, 20);
            this._labelFirstname.TabIndex = 0;
            this._labelFirstname.Text = "firstname";
            this._labelFirstname.toolTip = this._sm_toolTip;
            this._labelFirstname.translationKey = "firstname";
            this._labelFirstname.translationNameSpace = "dialogregistration.registrationdata";
            // 
            // _labelLastname
            // 
            this._labelLastname.describableControl = this._textBoxLastName;
            this._labelLastname.Location = new System.Drawing.Point(5, 50);
            this._labelLastname.Name = "_labelLastname";
            this._labelLastname.Size = new System.Drawing.Size(104, 20);
            this._labelLastname.TabIndex = 0;
            this._labelLastname.Text = "lastname";
            this._labelLastname.toolTip = this._sm_toolTip;
            this._labelLastname.translationKey = "lastname";
            this._labelLastname.translationNameSpace = "dialogregistration.registrationdata";
            // 
            // _textBoxLastName
            // 
            this._textBoxLastName.Location = new System.Drawing.Point(115, 48);
            this._textBoxLastName.Name = "_textBoxLastName";
            this._textBoxLastName.Size = new System.Drawing.Size(191, 20);
            this._textBoxLastName.TabIndex = 1;
            // 
            // _labelEmail
            // 
            this._labelEmail.describableControl = this._textBoxEmail;
            this._labelEmail.Location = new System.Drawing.Point(5, 101);
            this._labelEmail.Name = "_labelEmail";
            this._labelEmail.Size = new System.Drawing.Size(104, 20);
            this._labelEmail.TabIndex = 0;
            this._labelEmail.Text = "email";
            this._labelEmail.toolTip = this._sm_toolTip;
            this._labelEmail.translationKey = "email";
            this._labelEmail.translationNameSpace = "dialogregistration.registrationdata";
            // 
            // _textBoxEmail
            // 
            this._textBoxEmail.Location = new System.Drawing.Point(115, 99);
            this._textBoxEmail.Name = "_textBoxEmail";
            this._textBoxEmail.Size = new System.Drawing.Size(191, 20);
            this._textBoxEmail.TabIndex = 3;
            // 
            // _labelInstitution
            // 
            this._labelInstitution.describableControl = this._textBoxInstution;
            this._labelInstitution.Location = new System.Drawing.Point(5, 75);
            this._labelInstitution.Name = "_labelInstitution";
            this._labelInstitution.Size = new System.Drawing.Size(104, 20);
            this._labelInstitution.TabIndex = 0;
            this._labelInstitution.Text = "institution";
            this._labelInstitution.toolTip = this._sm_toolTip;
            this._labelInstitution.translationKey = "institution";
            this._labelInstitution.translationNameSpace = "dialogregistration.registrationdata";
            // 
            // _textBoxInstution
            // 
            this._textBoxInstution.Location = new System.Drawing.Point(115, 73);
            this._textBoxInstution.Name = "_textBoxInstution";
            this._textBoxInstution.Size = new System.Drawing.Size(191, 20);
            this._textBoxInstution.TabIndex = 2;
            // 
            // labelSerialNumber
            // 
            this.labelSerialNumber.BackColor = System.Drawing.Color.Transparent;
            this.labelSerialNumber.describableControl = this._textBoxSerialNum1;
            this.labelSerialNumber.Location = new System.Drawing.Point(5, 127);
            this.labelSerialNumber.Name = "labelSerialNumber";
            this.labelSerialNumber.Size = new System.Drawing.Size(104, 20);
            this.labelSerialNumber.TabIndex = 0;
            this.labelSerialNumber.Text = "serialnumber";
            this.labelSerialNumber.toolTip = this._sm_toolTip;
            this.labelSerialNumber.translationKey = "serialnumber";
            this.labelSerialNumber.translationNameSpace = "dialogregistration.registrationdata";
            // 
            // _textBoxSerialNum1
            // 
            this._textBoxSerialNum1.Location = new System.Drawing.Point(115, 124);
            this._textBoxSerialNum1.MaxLength = 3;
            this._textBoxSerialNum1.Name = "_textBoxSerialNum1";
            this._textBoxSerialNum1.Size = new System.Drawing.Size(34, 20);
            this._textBoxSerialNum1.TabIndex = 4;
            this._textBoxSerialNum1.textPasted += new System.EventHandler(this.EventHandler_textBoxSerialNum1_PastedEvent);
            this._textBoxSerialNum1.textPasting += new System.EventHandler(this.EventHandler_textBoxSerialNum1_PastingEvent);
            this._textBoxSerialNum1.TextChanged += new System.EventHandler(this.EventHandler_TextBoxes_TextChanged);
            // 
            // _textBoxSerialNum2
            // 
            this._textBoxSerialNum2.Location = new System.Drawing.Point(167, 124);
            this._textBoxSerialNum2.MaxLength = 3;
            this._textBoxSerialNum2.Name = "_textBoxSerialNum2";
            this._textBoxSerialNum2.Size = new System.Drawing.Size(34, 20);
            this._textBoxSerialNum2.TabIndex = 5;
            this._textBoxSerialNum2.TextChanged += new System.EventHandler(this.EventHandler_TextBoxes_TextChanged);
            // 
            // _textBoxSerialNum3
            // 
            this._textBoxSerialNum3.Location = new System.Drawing.Point(221, 123);
            this._textBoxSerialNum3.MaxLength = 3;
            this._textBoxSerialNum3.Name = "_textBoxSerialNum3";
            this._textBoxSerialNum3.Size = new System.Drawing.Size(34, 20);
            this._textBoxSerialNum3.TabIndex = 6;
            this._textBoxSerialNum3.TextChanged += new System.EventHandler(this.EventHandler_TextBoxes_TextChanged);
            // 
            // _textBoxSerialNum4
            // 
            this._textBoxSerialNum4.Location = new System.Drawing.Point(272, 123);
            this._textBoxSerialNum4.MaxLength = 3;
            this._textBoxSerialNum4.Name = "_textBoxSerialNum4";
            this._textBoxSerialNum4.Size = new System.Drawing.Size(34, 20);
            this._textBoxSerialNum4.TabIndex = 7;
            this._textBoxSerialNum4.TextChanged += new System.EventHandler(this.EventHandler_TextBoxes_TextChanged);
            // 
            // _buttonTestIt
            // 
            this._buttonTestIt.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this._buttonTestIt.BackColor = System.Drawing.Color.Transparent;
            this._buttonTestIt.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this._buttonTestIt.DialogResult = System.Windows.Forms.DialogResult.Ignore;
            this._buttonTestIt.ForeColor = System.Drawing.SystemColors.ControlText;
            this._buttonTestIt.Location = new System.Drawing.Point(116, 438);
            this._buttonTestIt.Name = "_buttonTestIt";
            this._buttonTestIt.Size = new System.Drawing.Size(75, 23);
            this._buttonTestIt.TabIndex = 5;
            this._buttonTestIt.Text = "test";
            this._buttonTestIt.toolTip = this._sm_toolTip;
            this._buttonTestIt.translationKey = "test";
            this._buttonTestIt.translationNameSpace = "dialogregistration";
            this._buttonTestIt.Click += new System.EventHandler(this.EventHandler_buttonTestIt_Click);
            // 
            // _openFileDialog
            // 
            this._openFileDialog.FileName = "openFileDialog1";
            this._openFileDialog.FileOk += new System.ComponentModel.CancelEventHandler(this.EventHandler_OpenFileDialog_LizenzDateiOeffnen_FileOk);
            // 
            // _radioButtonDefaultReg
            // 
            this._radioButtonDefaultReg.AutoSize = true;
            this._radioButtonDefaultReg.Location = new System.Drawing.Point(3, 97);
            this._radioButtonDefaultReg.Name = "_radioButtonDefaultReg";
            this._radioButtonDefaultReg.Size = new System.Drawing.Size(14, 13);
            this._radioButtonDefaultReg.TabIndex = 0;
            this._radioButtonDefaultReg.TabStop = true;
            this._radioButtonDefaultReg.UseVisualStyleBackColor = true;
            this._radioButtonDefaultReg.CheckedChanged += new System.EventHandler(this.EventHandler_radioButton1_CheckedChanged);
            // 
            // _groupBoxDefaultReg
            // 
            this._groupBoxDefaultReg.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._groupBoxDefaultReg.Controls.Add(this._textBoxFirstName);
            this._groupBoxDefaultReg.Controls.Add(this._labelFirstname);
            this._groupBoxDefaultReg.Controls.Add(this._labelLastname);
            this._groupBoxDefaultReg.Controls.Add(this._textBoxLastName);
            this._groupBoxDefaultReg.Controls.Add(this._textBoxInstution);
            this._groupBoxDefaultReg.Controls.Add(this._textBoxEmail);
            this._groupBoxDefaultReg.Controls.Add(this._textBoxSerialNum1);
            this._groupBoxDefaultReg.Controls.Add(this._textBoxSerialNum3);
            this._groupBoxDefaultReg.Controls.Add(this.labelSerialNumber);
            this._groupBoxDefaultReg.Controls.Add(this._checkBoxNewsletter);
            this._groupBoxDefaultReg.Controls.Add(this._textBoxSerialNum2);
            this._groupBoxDefaultReg.Controls.Add(this._labelInstitution);
            this._groupBoxDefaultReg.Controls.Add(this.labelCALDARIX1);
            this._groupBoxDefaultReg.Controls.Add(this._textBoxSerialNum4);
            this._groupBoxDefaultReg.Controls.Add(this._labelEmail);
            this._groupBoxDefaultReg.Controls.Add(this._textBoxMinus3);
            this._groupBoxDefaultReg.Controls.Add(this._textBoxMinus1);
            this._groupBoxDefaultReg.Controls.Add(this._textBoxMinus2);
            this._groupBoxDefaultReg.Location = new System.Drawing.Point(23, 87);
            this._groupBoxDefaultReg.Name = "_groupBoxDefaultReg";
            this._groupBoxDefaultReg.Size = new System.Drawing.Size(320, 186);
            this._groupBoxDefaultReg.TabIndex = 1;
            this._groupBoxDefaultReg.TabStop = false;
            this._groupBoxDefaultReg.Text = "registrationdata";
            this._groupBoxDefaultReg.translationKey = "registrationdata";
            this._groupBoxDefaultReg.translationNameSpace = "dialogregistration";
            // 
            // _checkBoxNewsletter
            // 
            // 
            // 
            // 
            this._checkBoxNewsletter.BackgroundStyle.Class = "TextBoxBorder";
            this._checkBoxNewsletter.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this._checkBoxNewsletter.Location = new System.Drawing.Point(5, 147);
            this._checkBoxNewsletter.Name = "_checkBoxNewsletter";
            this._checkBoxNewsletter.Size = new System.Drawing.Size(26, 20);
            this._checkBoxNewsletter.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this._checkBoxNewsletter.TabIndex = 8;
            this._checkBoxNewsletter.Text = "newsletter";
            this._checkBoxNewsletter.TextVisible = false;
            this._checkBoxNewsletter.translationKey = "newsletter";
            this._checkBoxNewsletter.translationNameSpace = "dialogregistration.registrationdata";
            // 
            // labelCALDARIX1
            // 
            this.labelCALDARIX1.BackColor = System.Drawing.Color.Transparent;
            this.labelCALDARIX1.Location = new System.Drawing.Point(41, 149);
            this.labelCALDARIX1.Name = "labelCALDARIX1";
            this.labelCALDARIX1.Size = new System.Drawing.Size(265, 34);
            this.labelCALDARIX1.TabIndex = 0;
            this.labelCALDARIX1.Text = "serialnumber";
            this.labelCALDARIX1.translationKey = "newsletter";
            this.labelCALDARIX1.translationNameSpace = "dialogregistration.registrationdata";
            // 
            // _textBoxMinus3
            // 
            this._textBoxMinus3.BackColor = System.Drawing.Color.Transparent;
            this._textBoxMinus3.describableControl = this._textBoxSerialNum4;
            this._textBoxMinus3.Location = new System.Drawing.Point(253, 127);
            this._textBoxMinus3.Name = "_textBoxMinus3";
            this._textBoxMinus3.Size = new System.Drawing.Size(20, 11);
            this._textBoxMinus3.TabIndex = 12;
            this._textBoxMinus3.Text = "-";
            this._textBoxMinus3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _textBoxMinus1
            // 
            this._textBoxMinus1.BackColor = System.Drawing.Color.Transparent;
            this._textBoxMinus1.describableControl = this._textBoxSerialNum2;
            this._textBoxMinus1.Location = new System.Drawing.Point(148, 127);
            this._textBoxMinus1.Name = "_textBoxMinus1";
            this._textBoxMinus1.Size = new System.Drawing.Size(20, 11);
            this._textBoxMinus1.TabIndex = 10;
            this._textBoxMinus1.Text = "-";
            this._textBoxMinus1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _textBoxMinus2
            // 
            this._textBoxMinus2.BackColor = System.Drawing.Color.Transparent;
            this._textBoxMinus2.describableControl = this._textBoxSerialNum3;
            this._textBoxMinus2.Location = new System.Drawing.Point(200, 127);
            this._textBoxMinus2.Name = "_textBoxMinus2";
            this._textBoxMinus2.Size = new System.Drawing.Size(20, 11);
            this._textBoxMinus2.TabIndex = 11;
            this._textBoxMinus2.Text = "-";
            this._textBoxMinus2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _radioButtonFileReg
            // 
            this._radioButtonFileReg.AutoSize = true;
            this._radioButtonFileReg.Location = new System.Drawing.Point(6, 330);
            this._radioButtonFileReg.Name = "_radioButtonFileReg";
            this._radioButtonFileReg.Size = new System.Drawing.Size(14, 13);
            this._radioButtonFileReg.TabIndex = 2;
            this._radioButtonFileReg.TabStop = true;
            this._radioButtonFileReg.UseVisualStyleBackColor = true;
            this._radioButtonFileReg.CheckedChanged += new System.EventHandler(this.SM_LicFileRadio_CheckedChanged);
            // 
            // _progressBar
            // 
            this._progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._progressBar.Enabled = false;
            this._progressBar.Location = new System.Drawing.Point(23, 404);
            this._progressBar.Name = "_progressBar";
            this._progressBar.Size = new System.Drawing.Size(320, 12);
            this._progressBar.TabIndex = 4;
            // 
            // _label1
            // 
            this._label1.Location = new System.Drawing.Point(28, 276);
            this._label1.Name = "_label1";
            this._label1.Size = new System.Drawing.Size(278, 44);
            this._label1.TabIndex = 0;
            this._label1.Text = "filldatacorrectly";
            this._label1.toolTip = this._sm_toolTip;
            this._label1.translationKey = "filldatacorrectly";
            this._label1.translationNameSpace = "dialogregistration";
            // 
            // _InformationPanel
            // 
            this._InformationPanel.BackColor = System.Drawing.SystemColors.Window;
            this._InformationPanel.backGroundImage = ((System.Drawing.Image)(resources.GetObject("_InformationPanel.backGroundImage")));
            this._InformationPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this._InformationPanel.image = null;
            this._InformationPanel.informationType = CALDARIX.Controls.Forms.InformationPanelTypes.Info;
            this._InformationPanel.Location = new System.Drawing.Point(0, 0);
            this._InformationPanel.Margin = new System.Windows.Forms.Padding(0);
            this._InformationPanel.MaximumSize = new System.Drawing.Size(3429, 433);
            this._InformationPanel.MinimumSize = new System.Drawing.Size(171, 43);
            this._InformationPanel.Name = "_InformationPanel";
            this._InformationPanel.Size = new System.Drawing.Size(365, 84);
            this._InformationPanel.TabIndex = 8;
            this._InformationPanel.toolTip = this._sm_toolTip;
            this._InformationPanel.translationKey = "enterdataandserialnumber";
            this._InformationPanel.translationNameSpace = "dialogregistration";
            // 
            // _groupBoxFileReg
            // 
            this._groupBoxFileReg.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._groupBoxFileReg.Controls.Add(this._textBoxFile);
            this._groupBoxFileReg.Controls.Add(this._buttonOpen);
            this._groupBoxFileReg.Location = new System.Drawing.Point(23, 324);
            this._groupBoxFileReg.Name = "_groupBoxFileReg";
            this._groupBoxFileReg.Size = new System.Drawing.Size(320, 66);
            this._groupBoxFileReg.TabIndex = 3;
            this._groupBoxFileReg.TabStop = false;
            this._groupBoxFileReg.Text = "licensefile";
            this._groupBoxFileReg.translationKey = "licensefile";
            this._groupBoxFileReg.translationNameSpace = "dialogregistration";
            // 
            // _buttonDebugHelper
            // 
            this._buttonDebugHelper.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this._buttonDebugHelper.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._buttonDebugHelper.BackColor = System.Drawing.Color.Transparent;
            this._buttonDebugHelper.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this._buttonDebugHelper.ForeColor = System.Drawing.SystemColors.ControlText;
            this._buttonDebugHelper.Location = new System.Drawing.Point(89, 438);
            this._buttonDebugHelper.Name = "_buttonDebugHelper";
            this._buttonDebugHelper.Size = new System.Drawing.Size(18, 23);
            this._buttonDebugHelper.TabIndex = 100;
            this._buttonDebugHelper.Click += new System.EventHandler(this.EventHandler_DEBUG_buttonDebugHelper_Click);
            // 
            // SM_DialogRegistration
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.ClientSize = new System.Drawing.Size(365, 469);
            this.Controls.Add(this._buttonDebugHelper);
            this.Controls.Add(this._InformationPanel);
            this.Controls.Add(this._progressBar);
            this.Controls.Add(this._radioButtonDefaultReg);
            this.Controls.Add(this._label1);
            this.Controls.Add(this._radioButtonFileReg);
            this.Controls.Add(this._buttonTestIt);
            this.Controls.Add(this._groupBoxFileReg);
            this.Controls.Add(this._groupBoxDefaultReg);
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Name = "SM_DialogRegistration";
            this.translationKey = "text";
            this.translationNameSpace = "dialogregistration";
            this.SizeChanged += new System.EventHandler(this.EventHandler_SizeChanged);
            this.Controls.SetChildIndex(this._groupBoxDefaultReg, 0);
            this.Controls.SetChildIndex(this._groupBoxFileReg, 0);
            this.Controls.SetChildIndex(this._buttonTestIt, 0);
            this.Controls.SetChildIndex(this._LabelLoadingTime, 0);
            this.Controls.SetChildIndex(this._radioButtonFileReg, 0);
            this.Controls.SetChildIndex(this._label1, 0);
            this.Controls.SetChildIndex(this._radioButtonDefaultReg, 0);
            this.Controls.SetChildIndex(this._progressBar, 0);
            this.Controls.SetChildIndex(this._buttonOk, 0);
            this.Controls.SetChildIndex(this._InformationPanel, 0);
            this.Controls.SetChildIndex(this._buttonCancel, 0);
            this.Controls.SetChildIndex(this._buttonDebugHelper, 0);
            this._groupBoxDefaultReg.ResumeLayout(false);
            this._groupBoxFileReg.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private CALDARIX.Controls.Forms.TextBoxCALDARIX _textBoxFirstName;
        private CALDARIX.Controls.Forms.LabelCALDARIX _labelFirstname;
        private CALDARIX.Controls.Forms.LabelCALDARIX _labelLastname;
        private CALDARIX.Controls.Forms.LabelCALDARIX _labelEmail;
        private CALDARIX.Controls.Forms.LabelCALDARIX _labelInstitution;
        private CALDARIX.Controls.Forms.LabelCALDARIX labelSerialNumber;
        private CALDARIX.Controls.Forms.TextBoxCALDARIX _textBoxLastName;
        private CALDARIX.Controls.Forms.TextBoxCALDARIX _textBoxInstution;
        private CALDARIX.Controls.Forms.TextBoxCALDARIX _textBoxEmail;
        private CALDARIX.Controls.Forms.TextBoxCALDARIX _textBoxSerialNum1;
        private CALDARIX.Controls.Forms.TextBoxCALDARIX _textBoxSerialNum2;
        private CALDARIX.Controls.Forms.TextBoxCALDARIX _textBoxSerialNum3;
        private CALDARIX.Controls.Forms.TextBoxCALDARIX _textBoxSerialNum4;
        private CALDARIX.Controls.DotNetBar.ButtonCALDARIX _buttonTestIt;
        private System.Windows.Forms.OpenFileDialog _openFileDialog;
        private System.Windows.Forms.RadioButton _radioButtonDefaultReg;
        private CALDARIX.Controls.Forms.GroupBoxCALDARIX _groupBoxDefaultReg;

        private CALDARIX.Controls.Forms.LabelCALDARIX _textBoxMinus1;
        private CALDARIX.Controls.Forms.LabelCALDARIX _textBoxMinus3;
        private CALDARIX.Controls.Forms.LabelCALDARIX _textBoxMinus2;
        private CALDARIX.Controls.Forms.TextBoxCALDARIX _textBoxFile;
        private System.Windows.Forms.RadioButton _radioButtonFileReg;
        private CALDARIX.Controls.DotNetBar.ButtonCALDARIX _buttonOpen;
        private System.Windows.Forms.ProgressBar _progressBar;
        private CALDARIX.Controls.Forms.LabelCALDARIX _label1;
        private CALDARIX.Controls.DotNetBar.CheckBoxCALDARIX _checkBoxNewsletter;
        private CALDARIX.Controls.Forms.InformationPanelCALDARIX _InformationPanel;
        private System.ComponentModel.IContainer components;
        private CALDARIX.Controls.Forms.GroupBoxCALDARIX _groupBoxFileReg;
        private CALDARIX.Controls.DotNetBar.ButtonCALDARIX _buttonDebugHelper;
        private CALDARIX.Controls.Forms.LabelCALDARIX labelCALDARIX1;
    }
}
