using DevComponents.DotNetBar;
using CALDARIX.Controls.DotNetBar;
using CALDARIX.Controls.Forms;
using System.Drawing;
using System.Windows.Forms;
using SocialMap.Core.Properties;

namespace SocialMap.Core.Controls.Dialogs
{
    partial class SM_DialogLogon
    {
        private System.ComponentModel.IContainer components;
        private LabelCALDARIX _labelUserName;
        private LabelCALDARIX _labelUserPassword;
        private LabelCALDARIX _labelStation;
        private ComboBoxCALDARIX2 _comboBoxStation;
        private RoundButtonCALDARIX _RoundButtonToggle;
        private ComboBoxCALDARIX2 _comboBoxAspects;
        private LabelCALDARIX _labelAspects;
        private PictureBoxCALDARIX _pictureBoxHeader;
        private RoundButtonCALDARIX2 _buttonConnections;
        private TextBoxCALDARIX _textBoxUserName;
        private TextBoxCALDARIX _textBoxPassword;
        private RoundButtonCALDARIX _buttonDebugInfo;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SM_DialogLogon));
            this._labelUserName = new LabelCALDARIX(this.components);
            this._labelUserPassword = new LabelCALDARIX(this.components);
            this._labelStation = new LabelCALDARIX(this.components);
            this._comboBoxStation = new ComboBoxCALDARIX2(this.components);
            this._RoundButtonToggle = new RoundButtonCALDARIX(this.components);
            this._comboBoxAspects = new ComboBoxCALDARIX2(this.components);
            this._labelAspects = new LabelCALDARIX(this.components);
            this._pictureBoxHeader = new PictureBoxCALDARIX(this.components);
            this._buttonConnections = new RoundButtonCALDARIX2(this.components);
            this._textBoxUserName = new TextBoxCALDARIX(this.components);
            this._textBoxPassword = new TextBoxCALDARIX(this.components);
            this._buttonDebugInfo = new RoundButtonCALDARIX(this.components);
            ((System.ComponentModel.ISupportInitialize)(this._pictureBoxHeader)).BeginInit();
            this.SuspendLayout();
            // 
            // _LabelLoadingTime
            // 
            this._LabelLoadingTime.Location = new Point(12, 205);
            this._LabelLoadingTime.TabIndex = 0;
            // 
            // _buttonOk
            // 
            this._buttonOk.Enabled = false;
            this._buttonOk.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this._buttonOk.Location = new Point(180, 205);
            this._buttonOk.TabIndex = 6;
            this._buttonOk.translationNameSpace = "dialoglogon";
            // 
            // _buttonCancel
            // 
            this._buttonCancel.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this._buttonCancel.Location = new Point(263, 205);
            this._buttonCancel.TabIndex = 7;
            this._buttonCancel.translationNameSpace = "dialoglogon";
            // 
            // _labelUserName
            // 
            this._labelUserName.AutoEllipsis = true;
            this._labelUserName.Location = new Point(29, 138);
            this._labelUserName.Name = "_labelUserName";
            this._labelUserName.Size = new Size(84, 20);
            this._labelUserName.TabIndex = 0;
            this._labelUserName.Text = "username";
            this._labelUserName.TextAlign = ContentAlignment.MiddleLeft;
            this._labelUserName.toolTip = this._sm_toolTip;
            this._labelUserName.translationKey = "username";
            this._labelUserName.translationNameSpace = "dialoglogon";
            // 
            // _labelUserPassword
            // 
            this._labelUserPassword.AutoEllipsis = true;
            this._labelUserPassword.Location = new Point(29, 166);
            this._labelUserPassword.Name = "_labelUserPassword";
            this._labelUserPassword.Size = new Size(84, 20);
            this._labelUserPassword.TabIndex = 0;
            this._labelUserPassword.Text = "password";
            this._labelUserPassword.TextAlign = ContentAlignment.MiddleLeft;
            this._labelUserPassword.toolTip = this._sm_toolTip;
            this._labelUserPassword.translationKey = "password";
            this._labelUserPassword.translationNameSpace = "dialoglogon";
            // 
            // _labelStation
            // 
            this._labelStation.AutoEllipsis = true;
            this._labelStation.describableControl = this._comboBoxStation;
            this._labelStation.Location = new Point(9, 81);
            this._labelStation.Name = "_labelStation";
            this._labelStation.Size = new Size(84, 20);
            this._labelStation.TabIndex = 0;
            this._labelStation.Text = "station";
            this._labelStation.TextAlign = ContentAlignment.MiddleLeft;
            this._labelStation.toolTip = this._sm_toolTip;
            this._labelStation.translationKey = "station";
            this._labelStation.translationNameSpace = "dialoglogon";
            // 
            // _comboBoxStation
            // 
            this._comboBoxStation.DropDownStyle = ComboBoxStyle.DropDownList;
            this._comboBoxStation.FormattingEnabled = true;
            this._comboBoxStation.Location = new Point(100, 81);
            this._comboBoxStation.Name = "_comboBoxStation";
            this._comboBoxStation.ReadOnly = true;
            this._comboBoxStation.Size = new Size(198, 21);
            this._comboBoxStation.Style = eDotNetBarStyle.Office2003;
            this._comboBoxStation.TabIndex = 1;
            this._comboBoxStation.WatermarkEnabled = false;
            this._comboBoxStation.SelectedIndexChanged += new System.EventHandler(this.EventHandler_ComboBox_Stationen_SelectedIndexChanged);
            // 
            // _RoundButtonToggle
            // 
            this._RoundButtonToggle.BackColor = Color.Transparent;
            this._RoundButtonToggle.BackgroundImage = ((Image)(resources.GetObject("_RoundButtonToggle.BackgroundImage")));
            this._RoundButtonToggle.BackgroundImageLayout = ImageLayout.Zoom;
            this._RoundButtonToggle.buttonStyle = RoundButtonStyles.Down;
            this._RoundButtonToggle.FlatAppearance.BorderColor = Color.Black;
            this._RoundButtonToggle.FlatAppearance.BorderSize = 0;
            this._RoundButtonToggle.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this._RoundButtonToggle.FlatAppearance.MouseOverBackColor = Color.FromArgb(224, 224, 224);
            this._RoundButtonToggle.FlatStyle = FlatStyle.Flat;
            this._RoundButtonToggle.Location = new Point(310, 166);
            this._RoundButtonToggle.Margin = new Padding(0);
            this._RoundButtonToggle.Name = "_RoundButtonToggle";
            this._RoundButtonToggle.Size = new Size(20, 20);
            this._RoundButtonToggle.TabIndex = 6;
            this._RoundButtonToggle.toolTip = this._sm_toolTip;
            this._RoundButtonToggle.translationKey = "fullview";
            this._RoundButtonToggle.translationNameSpace = "dialoglogon";
            this._RoundButtonToggle.UseVisualStyleBackColor = false;
            this._RoundButtonToggle.Click += new System.EventHandler(this.EventHandler_RoundButtonToggle_Click);
            // 
            // _comboBoxAspects
            // 
            this._comboBoxAspects.DropDownStyle = ComboBoxStyle.DropDownList;
            this._comboBoxAspects.FormattingEnabled = true;
            this._comboBoxAspects.Location = new Point(120, 110);
            this._comboBoxAspects.Name = "_comboBoxAspects";
            this._comboBoxAspects.ReadOnly = true;
            this._comboBoxAspects.Size = new Size(178, 21);
            this._comboBoxAspects.Style = eDotNetBarStyle.Office2003;
            this._comboBoxAspects.TabIndex = 3;
            this._comboBoxAspects.WatermarkEnabled = false;
            this._comboBoxAspects.SelectedIndexChanged += new System.EventHandler(this.EventHandler_ComboBoxAspects_SelectedIndexChanged);
            // 
            // _labelAspects
            // 
            this._labelAspects.AutoEllipsis = true;
            this._labelAspects.describableControl = this._comboBoxAspects;
            this._labelAspects.Location = new Point(29, 110);
            this._labelAspects.Name = "_labelAspects";
            this._labelAspects.Size = new Size(84, 20);
            this._labelAspects.TabIndex = 0;
            this._labelAspects.Text = "aspects";
            this._labelAspects.TextAlign = ContentAlignment.MiddleLeft;
            this._labelAspects.toolTip = this._sm_toolTip;
            this._labelAspects.translationKey = "aspects";
            this._labelAspects.translationNameSpace = "dialoglogon";
            // 
            // _pictureBoxHeader
            // 
            this._pictureBoxHeader.Dock = DockStyle.Top;
            this._pictureBoxHeader.ErrorImage = Resources.res_Bitmap_LoginHeaderInit;
            this._pictureBoxHeader.Image = Resources.res_Bitmap_LoginHeaderInit;
            this._pictureBoxHeader.InitialImage = Resources.res_Bitmap_LoginHeaderInit;
            this._pictureBoxHeader.Location = new Point(0, 0);
            this._pictureBoxHeader.Name = "_pictureBoxHeader";
            this._pictureBoxHeader.Size = new Size(346, 75);
            this._pictureBoxHeader.TabIndex = 15;
            this._pictureBoxHeader.TabStop = false;
            // 
            // _buttonConnections
            // 
            this._buttonConnections.AccessibleRole = AccessibleRole.PushButton;
            this._buttonConnections.Enabled = false;
            this._buttonConnections.ForeColor = SystemColors.ControlText;
            this._buttonConnections.ImageFixedSize = new Size(16, 16);
            this._buttonConnections.ImagePosition = eImagePosition.Right;
            this._buttonConnections.Location = new Point(309, 81);
            this._buttonConnections.Name = "_buttonConnections";
            this._buttonConnections.Size = new Size(21, 21);
            this._buttonConnections.TabIndex = 2;
            this._buttonConnections.Visible = false;
            this._buttonConnections.Click += new System.EventHandler(this.EventHandler_Button_ConnectionDialog_Click);
            // 
            // _textBoxUserName
            // 
            this._textBoxUserName.Location = new Point(120, 140);
            this._textBoxUserName.Name = "_textBoxUserName";
            this._textBoxUserName.Size = new Size(178, 20);
            this._textBoxUserName.TabIndex = 4;
            this._textBoxUserName.TextChanged += new System.EventHandler(this.EventHandler_TextBox_Benutzer_TextChanged);
            this._textBoxUserName.KeyDown += new KeyEventHandler(this.EventHandler_TextBox_KeyDown);
            // 
            // _textBoxPassword
            // 
            this._textBoxPassword.Location = new Point(119, 166);
            this._textBoxPassword.MaxLength = 50;
            this._textBoxPassword.Name = "_textBoxPassword";
            this._textBoxPassword.PasswordChar = '*';
            this._textBoxPassword.Size = new Size(178, 20);
            this._textBoxPassword.TabIndex = 5;
            this._textBoxPassword.WordWrap = false;
            this._textBoxPassword.TextChanged += new System.EventHandler(this.EventHandler_TextBox_Passwort_TextChanged);
            this._textBoxPassword.KeyDown += new KeyEventHandler(this.EventHandler_TextBox_KeyDown);
            // 
            // _buttonDebugInfo
            // 
            this._buttonDebugInfo.BackColor = Color.Transparent;
            this._buttonDebugInfo.BackgroundImage = ((Image)(resources.GetObject("_buttonDebugInfo.BackgroundImage")));
            this._buttonDebugInfo.BackgroundImageLayout = ImageLayout.Zoom;
            this._buttonDebugInfo.buttonStyle = RoundButtonStyles.Question;
            this._buttonDebugInfo.Enabled = false;
            this._buttonDebugInfo.FlatAppearance.BorderColor = Color.Black;
            this._buttonDebugInfo.FlatAppearance.BorderSize = 0;
            this._buttonDebugInfo.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this._buttonDebugInfo.FlatAppearance.MouseOverBackColor = Color.FromArgb(224, 224, 224);
            this._buttonDebugInfo.FlatStyle = FlatStyle.Flat;
            this._buttonDebugInfo.Location = new Point(310, 141);
            this._buttonDebugInfo.Margin = new Padding(0);
            this._buttonDebugInfo.Name = "_buttonDebugInfo";
            this._buttonDebugInfo.Size = new Size(20, 19);
            this._buttonDebugInfo.TabIndex = 16;
            this._buttonDebugInfo.useTranslation = false;
            this._buttonDebugInfo.UseVisualStyleBackColor = false;
            this._buttonDebugInfo.Visible = false;
            this._buttonDebugInfo.Click += new System.EventHandler(this.EventHandler_buttonDebugInfo_Click);
            // 
            // SM_DialogLogon
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(250, 250, 250);
            this.ClientSize = new Size(346, 236);
            this.Controls.Add(this._buttonDebugInfo);
            this.Controls.Add(this._pictureBoxHeader);
            this.Controls.Add(this._labelAspects);
            this.Controls.Add(this._comboBoxAspects);
            this.Controls.Add(this._comboBoxStation);
            this.Controls.Add(this._labelStation);
            this.Controls.Add(this._labelUserPassword);
            this.Controls.Add(this._labelUserName);
            this.Controls.Add(this._RoundButtonToggle);
            this.Controls.Add(this._textBoxUserName);
            this.Controls.Add(this._buttonConnections);
            this.Controls.Add(this._textBoxPassword);
            this.ForeColor = SystemColors.ControlText;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximumSize = new Size(352, 268);
            this.MinimumSize = new Size(352, 210);
            this.Name = "SM_DialogLogon";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.translationKey = "text";
            this.translationNameSpace = "dialoglogon";
            this.Controls.SetChildIndex(this._textBoxPassword, 0);
            this.Controls.SetChildIndex(this._buttonConnections, 0);
            this.Controls.SetChildIndex(this._textBoxUserName, 0);
            this.Controls.SetChildIndex(this._RoundButtonToggle, 0);
            this.Controls.SetChildIndex(this._labelUserName, 0);
            this.Controls.SetChildIndex(this._labelUserPassword, 0);
            this.Controls.SetChildIndex(this._labelStation, 0);
            this.Controls.SetChildIndex(this._comboBoxStation, 0);
            this.Controls.SetChildIndex(this._comboBoxAspects, 0);
            this.Controls.SetChildIndex(this._labelAspects, 0);
            this.Controls.SetChildIndex(this._pictureBoxHeader, 0);
            this.Controls.SetChildIndex(this._LabelLoadingTime, 0);
            this.Controls.SetChildIndex(this._buttonOk, 0);
            this.Controls.SetChildIndex(this._buttonCancel, 0);
            this.Controls.SetChildIndex(this._buttonDebugInfo, 0);
            ((System.ComponentModel.ISupportInitialize)(this._pictureBoxHeader)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
