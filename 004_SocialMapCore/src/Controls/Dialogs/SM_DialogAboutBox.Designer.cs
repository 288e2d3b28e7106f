namespace SocialMap.Core.Controls.Dialogs
{
    partial class SM_DialogAboutBox
    {
        /// <summary>
        /// Designer variable used to keep track of non-visual components.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.PictureBox _pictureBox1;
        private CALDARIX.Controls.Forms.GroupBoxCALDARIX _groupBox1;
        private CALDARIX.Controls.Forms.LabelCALDARIX sM_Label1;
        private CALDARIX.Controls.Forms.GroupBoxCALDARIX _groupBox2;
        private CALDARIX.Controls.Forms.GroupBoxCALDARIX _groupBox3;
        private System.Windows.Forms.TextBox _TextBoxVersion;
        private System.Windows.Forms.TextBox _TextBoxProductName;
        private CALDARIX.Controls.Forms.LabelCALDARIX sM_Label3;
        private System.Windows.Forms.LinkLabel _LinkLabelWebAddress;
        private System.Windows.Forms.TextBox _TextBoxAddress;
        private System.Windows.Forms.RichTextBox _TextBoxLicense;
        private System.Windows.Forms.TextBox _TextBoxTel;
        private CALDARIX.Controls.Forms.LabelCALDARIX sM_Label6;
        private CALDARIX.Controls.Forms.LabelCALDARIX sM_Label5;
        private System.Windows.Forms.LinkLabel _LinkLabelEmail;
        private CALDARIX.Controls.Forms.LabelCALDARIX sM_Label4;
        private CALDARIX.Controls.Forms.GroupBoxCALDARIX sM_GroupBox4;
        private System.Windows.Forms.RichTextBox _TextBoxPlugins;
        private System.Windows.Forms.TextBox _TextBoxFax;
        private System.Windows.Forms.TextBox _TextBoxRegState;
        private CALDARIX.Controls.Forms.LabelCALDARIX sM_Label2;

        /// <summary>
        /// Disposes resources used by the form.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._pictureBox1 = new System.Windows.Forms.PictureBox();
            this._groupBox1 = new CALDARIX.Controls.Forms.GroupBoxCALDARIX(this.components);
            this.sM_Label2 = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._TextBoxVersion = new System.Windows.Forms.TextBox();
            this.sM_Label1 = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._TextBoxRegState = new System.Windows.Forms.TextBox();
            this._TextBoxProductName = new System.Windows.Forms.TextBox();
            this._groupBox2 = new CALDARIX.Controls.Forms.GroupBoxCALDARIX(this.components);
            this._TextBoxLicense = new System.Windows.Forms.RichTextBox();
            this._groupBox3 = new CALDARIX.Controls.Forms.GroupBoxCALDARIX(this.components);
            this._TextBoxFax = new System.Windows.Forms.TextBox();
            this._TextBoxTel = new System.Windows.Forms.TextBox();
            this.sM_Label6 = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this.sM_Label5 = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._LinkLabelEmail = new System.Windows.Forms.LinkLabel();
            this.sM_Label4 = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this.sM_Label3 = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._LinkLabelWebAddress = new System.Windows.Forms.LinkLabel();
            this._TextBoxAddress = new System.Windows.Forms.TextBox();
            this.sM_GroupBox4 = new CALDARIX.Controls.Forms.GroupBoxCALDARIX(this.components);
            this._TextBoxPlugins = new System.Windows.Forms.RichTextBox();
            ((System.ComponentModel.ISupportInitialize)(this._pictureBox1)).BeginInit();
            this._groupBox1.SuspendLayout();
            this._groupBox2.SuspendLayout();
            this._groupBox3.SuspendLayout();
            this.sM_GroupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // _LabelLoadingTime
            // 
            this._LabelLoadingTime.Location = new System.Drawing.Point(12, 340);
            // 
            // _buttonOk
            // 
            this._buttonOk.Location = new System.Drawing.Point(503, 340);
            this._buttonOk.Visible = false;
            // 
            // _buttonCancel
            // 
            this._buttonCancel.Location = new System.Drawing.Point(584, 340);
            this._buttonCancel.translationKey = "close";
            this._buttonCancel.translationNameSpace = "dialogaboutbox";
            this._buttonCancel.Text = "close";
            // 
            // _pictureBox1
            // 
            this._pictureBox1.BackgroundImage = SocialMap.Core.Properties.Resources.res_Bitmap_AboutBox200x405;
            this._pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this._pictureBox1.Location = new System.Drawing.Point(12, 12);
            this._pictureBox1.Name = "pictureBox1";
            this._pictureBox1.Size = new System.Drawing.Size(162, 314);
            this._pictureBox1.TabIndex = 32;
            this._pictureBox1.TabStop = false;
            // 
            // _groupBox1
            // 
            this._groupBox1.Controls.Add(this.sM_Label2);
            this._groupBox1.Controls.Add(this._TextBoxVersion);
            this._groupBox1.Controls.Add(this.sM_Label1);
            this._groupBox1.Controls.Add(this._TextBoxRegState);
            this._groupBox1.Controls.Add(this._TextBoxProductName);
            this._groupBox1.Location = new System.Drawing.Point(180, 5);
            this._groupBox1.Name = "sM_GroupBox1";
            this._groupBox1.Size = new System.Drawing.Size(483, 64);
            this._groupBox1.useTranslation = false;
            this._groupBox1.TabIndex = 34;
            this._groupBox1.TabStop = false;
            // 
            // sM_Label2
            // 
            this.sM_Label2.AutoEllipsis = true;
            this.sM_Label2.BackColor = System.Drawing.Color.DarkTurquoise;
            this.sM_Label2.Location = new System.Drawing.Point(249, 37);
            this.sM_Label2.Name = "sM_Label2";
            this.sM_Label2.Size = new System.Drawing.Size(78, 20);
            this.sM_Label2.toolTip = this._sm_toolTip;
            this.sM_Label2.translationKey = "regstate";
            this.sM_Label2.translationNameSpace = "dialogaboutbox";
            this.sM_Label2.TabIndex = 5;
            this.sM_Label2.Text = "regstate";
            this.sM_Label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _TextBoxVersion
            // 
            this._TextBoxVersion.BackColor = System.Drawing.Color.NavajoWhite;
            this._TextBoxVersion.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._TextBoxVersion.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._TextBoxVersion.Location = new System.Drawing.Point(85, 41);
            this._TextBoxVersion.Name = "_TextBoxVersion";
            this._TextBoxVersion.ReadOnly = true;
            this._TextBoxVersion.Size = new System.Drawing.Size(149, 14);
            this._TextBoxVersion.TabIndex = 3;
            this._TextBoxVersion.Text = "1.0.0.0";
            // 
            // sM_Label1
            // 
            this.sM_Label1.AutoEllipsis = true;
            this.sM_Label1.BackColor = System.Drawing.Color.DarkTurquoise;
            this.sM_Label1.Location = new System.Drawing.Point(3, 37);
            this.sM_Label1.Name = "sM_Label1";
            this.sM_Label1.Size = new System.Drawing.Size(78, 20);
            this.sM_Label1.toolTip = this._sm_toolTip;
            this.sM_Label1.translationKey = "version";
            this.sM_Label1.translationNameSpace = "dialogaboutbox";
            this.sM_Label1.TabIndex = 1;
            this.sM_Label1.Text = "version";
            this.sM_Label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _TextBoxRegState
            // 
            this._TextBoxRegState.BackColor = System.Drawing.Color.NavajoWhite;
            this._TextBoxRegState.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._TextBoxRegState.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._TextBoxRegState.Location = new System.Drawing.Point(330, 41);
            this._TextBoxRegState.Name = "_TextBoxRegState";
            this._TextBoxRegState.ReadOnly = true;
            this._TextBoxRegState.Size = new System.Drawing.Size(131, 14);
            this._TextBoxRegState.TabIndex = 4;
            this._TextBoxRegState.Text = "open";
            // 
            // _TextBoxProductName
            // 
            this._TextBoxProductName.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this._TextBoxProductName.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._TextBoxProductName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._TextBoxProductName.Location = new System.Drawing.Point(3, 11);
            this._TextBoxProductName.Multiline = true;
            this._TextBoxProductName.Name = "_TextBoxProductName";
            this._TextBoxProductName.ReadOnly = true;
            this._TextBoxProductName.Size = new System.Drawing.Size(477, 20);
            this._TextBoxProductName.TabIndex = 2;
            this._TextBoxProductName.Text = "Softwarename";
            this._TextBoxProductName.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // _groupBox2
            // 
            this._groupBox2.Controls.Add(this._TextBoxLicense);
            this._groupBox2.Location = new System.Drawing.Point(180, 197);
            this._groupBox2.Name = "sM_GroupBox2";
            this._groupBox2.Size = new System.Drawing.Size(240, 129);
            this._groupBox2.translationKey = "licensegroupbox";
            this._groupBox2.translationNameSpace = "dialogaboutbox";
            this._groupBox2.TabIndex = 35;
            this._groupBox2.TabStop = false;
            this._groupBox2.Text = "licensegroupbox";
            this._groupBox2.Visible = false;
            // 
            // _TextBoxLicense
            // 
            this._TextBoxLicense.BackColor = System.Drawing.Color.Olive;
            this._TextBoxLicense.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._TextBoxLicense.Location = new System.Drawing.Point(6, 20);
            this._TextBoxLicense.Name = "_TextBoxLicense";
            this._TextBoxLicense.ReadOnly = true;
            this._TextBoxLicense.Size = new System.Drawing.Size(228, 103);
            this._TextBoxLicense.TabIndex = 6;
            this._TextBoxLicense.Text = "name...";
            // 
            // _groupBox3
            // 
            this._groupBox3.Controls.Add(this._TextBoxFax);
            this._groupBox3.Controls.Add(this._TextBoxTel);
            this._groupBox3.Controls.Add(this.sM_Label6);
            this._groupBox3.Controls.Add(this.sM_Label5);
            this._groupBox3.Controls.Add(this._LinkLabelEmail);
            this._groupBox3.Controls.Add(this.sM_Label4);
            this._groupBox3.Controls.Add(this.sM_Label3);
            this._groupBox3.Controls.Add(this._LinkLabelWebAddress);
            this._groupBox3.Controls.Add(this._TextBoxAddress);
            this._groupBox3.Location = new System.Drawing.Point(180, 76);
            this._groupBox3.Name = "sM_GroupBox3";
            this._groupBox3.Size = new System.Drawing.Size(486, 115);
            this._groupBox3.translationKey = "copyright ©";
            this._groupBox3.useTranslation = false;
            this._groupBox3.TabIndex = 35;
            this._groupBox3.TabStop = false;
            this._groupBox3.Text = "Copyright ©";
            // 
            // _TextBoxFax
            // 
            this._TextBoxFax.BackColor = System.Drawing.Color.OrangeRed;
            this._TextBoxFax.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._TextBoxFax.Location = new System.Drawing.Point(83, 91);
            this._TextBoxFax.Name = "_TextBoxFax";
            this._TextBoxFax.ReadOnly = true;
            this._TextBoxFax.Size = new System.Drawing.Size(135, 14);
            this._TextBoxFax.TabIndex = 12;
            this._TextBoxFax.Text = "+00 0000 0000-200";
            // 
            // _TextBoxTel
            // 
            this._TextBoxTel.BackColor = System.Drawing.Color.Orange;
            this._TextBoxTel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._TextBoxTel.Location = new System.Drawing.Point(83, 70);
            this._TextBoxTel.Name = "_TextBoxTel";
            this._TextBoxTel.ReadOnly = true;
            this._TextBoxTel.Size = new System.Drawing.Size(135, 14);
            this._TextBoxTel.TabIndex = 6;
            this._TextBoxTel.Text = "+00 0000 0000-321";
            // 
            // sM_Label6
            // 
            this.sM_Label6.AutoEllipsis = true;
            this.sM_Label6.BackColor = System.Drawing.Color.LightSeaGreen;
            this.sM_Label6.Location = new System.Drawing.Point(3, 87);
            this.sM_Label6.Name = "sM_Label6";
            this.sM_Label6.Size = new System.Drawing.Size(78, 20);
            this.sM_Label6.describableControl = this._TextBoxFax;
            this.sM_Label6.toolTip = this._sm_toolTip;
            this.sM_Label6.translationKey = "fax";
            this.sM_Label6.translationNameSpace = "dialogaboutbox";
            this.sM_Label6.TabIndex = 11;
            this.sM_Label6.Text = "fax";
            this.sM_Label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // sM_Label5
            // 
            this.sM_Label5.AutoEllipsis = true;
            this.sM_Label5.BackColor = System.Drawing.Color.LightSteelBlue;
            this.sM_Label5.Location = new System.Drawing.Point(3, 66);
            this.sM_Label5.Name = "sM_Label5";
            this.sM_Label5.Size = new System.Drawing.Size(78, 20);
            this.sM_Label5.describableControl = this._TextBoxTel;
            this.sM_Label5.toolTip = this._sm_toolTip;
            this.sM_Label5.translationKey = "tel";
            this.sM_Label5.translationNameSpace = "dialogaboutbox";
            this.sM_Label5.TabIndex = 10;
            this.sM_Label5.Text = "tel";
            this.sM_Label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _LinkLabelEmail
            // 
            this._LinkLabelEmail.BackColor = System.Drawing.Color.LightCyan;
            this._LinkLabelEmail.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this._LinkLabelEmail.Location = new System.Drawing.Point(330, 86);
            this._LinkLabelEmail.Name = "_LinkLabelEmail";
            this._LinkLabelEmail.Size = new System.Drawing.Size(129, 20);
            this._LinkLabelEmail.TabIndex = 9;
            this._LinkLabelEmail.TabStop = true;
            this._LinkLabelEmail.Text = "info@company.example";
            this._LinkLabelEmail.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._LinkLabelEmail.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.EventHandler_LinkLabelEmail_LinkClicked);
            // 
            // sM_Label4
            // 
            this.sM_Label4.AutoEllipsis = true;
            this.sM_Label4.BackColor = System.Drawing.Color.LightSkyBlue;
            this.sM_Label4.Location = new System.Drawing.Point(249, 86);
            this.sM_Label4.Name = "sM_Label4";
            this.sM_Label4.Size = new System.Drawing.Size(78, 20);
            this.sM_Label4.describableControl = this._LinkLabelEmail;
            this.sM_Label4.toolTip = this._sm_toolTip;
            this.sM_Label4.translationKey = "email";
            this.sM_Label4.translationNameSpace = "dialogaboutbox";
            this.sM_Label4.TabIndex = 8;
            this.sM_Label4.Text = "email";
            this.sM_Label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // sM_Label3
            // 
            this.sM_Label3.AutoEllipsis = true;
            this.sM_Label3.BackColor = System.Drawing.Color.LightSalmon;
            this.sM_Label3.Location = new System.Drawing.Point(249, 65);
            this.sM_Label3.Name = "sM_Label3";
            this.sM_Label3.Size = new System.Drawing.Size(78, 20);
            this.sM_Label3.describableControl = this._LinkLabelWebAddress;
            this.sM_Label3.toolTip = this._sm_toolTip;
            this.sM_Label3.translationKey = "internet";
            this.sM_Label3.translationNameSpace = "dialogaboutbox";
            this.sM_Label3.TabIndex = 6;
            this.sM_Label3.Text = "internet";
            this.sM_Label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _LinkLabelWebAddress
            // 
            this._LinkLabelWebAddress.BackColor = System.Drawing.Color.PaleGreen;
            this._LinkLabelWebAddress.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this._LinkLabelWebAddress.Location = new System.Drawing.Point(330, 64);
            this._LinkLabelWebAddress.Name = "_LinkLabelWebAddress";
            this._LinkLabelWebAddress.Size = new System.Drawing.Size(131, 20);
            this._LinkLabelWebAddress.TabIndex = 7;
            this._LinkLabelWebAddress.TabStop = true;
            this._LinkLabelWebAddress.Text = "http://www.company.example";
            this._LinkLabelWebAddress.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._LinkLabelWebAddress.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.EventHandler_LinkLabelWebAddress_LinkClicked);
            // 
            // _TextBoxAddress
            // 
            this._TextBoxAddress.BackColor = System.Drawing.Color.Olive;
            this._TextBoxAddress.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._TextBoxAddress.Location = new System.Drawing.Point(3, 20);
            this._TextBoxAddress.Multiline = true;
            this._TextBoxAddress.Name = "_TextBoxAddress";
            this._TextBoxAddress.ReadOnly = true;
            this._TextBoxAddress.Size = new System.Drawing.Size(458, 44);
            this._TextBoxAddress.TabIndex = 6;
            this._TextBoxAddress.Text = "Example Company GmbH\r\nSample Street 1\r\n00000 Sample City";
            // 
            // sM_GroupBox4
            // 
            this.sM_GroupBox4.Controls.Add(this._TextBoxPlugins);
            this.sM_GroupBox4.Location = new System.Drawing.Point(426, 197);
            this.sM_GroupBox4.Name = "sM_GroupBox4";
            this.sM_GroupBox4.Size = new System.Drawing.Size(240, 129);
            this.sM_GroupBox4.translationKey = "plugingroupbox";
            this.sM_GroupBox4.translationNameSpace = "dialogaboutbox";
            this.sM_GroupBox4.TabIndex = 36;
            this.sM_GroupBox4.TabStop = false;
            this.sM_GroupBox4.Text = "notownplugins";
            // 
            // _TextBoxPlugins
            // 
            this._TextBoxPlugins.BackColor = System.Drawing.Color.Olive;
            this._TextBoxPlugins.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._TextBoxPlugins.Location = new System.Drawing.Point(6, 20);
            this._TextBoxPlugins.Name = "_TextBoxPlugins";
            this._TextBoxPlugins.ReadOnly = true;
            this._TextBoxPlugins.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedVertical;
            this._TextBoxPlugins.Size = new System.Drawing.Size(228, 103);
            this._TextBoxPlugins.TabIndex = 6;
            this._TextBoxPlugins.Text = "spezial thanks to";
            // 
            // SM_DialogAboutBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(675, 366);
            this.Controls.Add(this.sM_GroupBox4);
            this.Controls.Add(this._groupBox3);
            this.Controls.Add(this._groupBox2);
            this.Controls.Add(this._groupBox1);
            this.Controls.Add(this._pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "SM_DialogAboutBox";
            this.Padding = new System.Windows.Forms.Padding(9);
            this.ShowIcon = false;
            this.translationKey = "text";
            this.translationNameSpace = "dialogaboutbox";
            this.Load += new System.EventHandler(this.SM_AboutBox_Load);
            this.Controls.SetChildIndex(this._pictureBox1, 0);
            this.Controls.SetChildIndex(this._LabelLoadingTime, 0);
            this.Controls.SetChildIndex(this._buttonOk, 0);
            this.Controls.SetChildIndex(this._buttonCancel, 0);
            this.Controls.SetChildIndex(this._groupBox1, 0);
            this.Controls.SetChildIndex(this._groupBox2, 0);
            this.Controls.SetChildIndex(this._groupBox3, 0);
            this.Controls.SetChildIndex(this.sM_GroupBox4, 0);
            ((System.ComponentModel.ISupportInitialize)(this._pictureBox1)).EndInit();
            this._groupBox1.ResumeLayout(false);
            this._groupBox1.PerformLayout();
            this._groupBox2.ResumeLayout(false);
            this._groupBox3.ResumeLayout(false);
            this._groupBox3.PerformLayout();
            this.sM_GroupBox4.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
