using SocialMap.Core.Functions;
using System;
using System.Windows.Forms;

namespace SocialMap.SocialMapPerspective2.Controls.Dialogs
{
    partial class SM_DialogDiseaseSearch
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private CALDARIX.Controls.Forms.InformationPanelCALDARIX _informationPanel;
        private System.Windows.Forms.TextBox _textBoxNewText;
        private CALDARIX.Controls.Forms.GroupBoxCALDARIX _groupBoxNew;
        private CALDARIX.Controls.DotNetBar.ButtonCALDARIX _buttonNew;
        private System.Windows.Forms.TextBox _textBoxNewIDC;
        private System.Windows.Forms.ComboBox _comboBoxSelectIDC;
        private System.Windows.Forms.ComboBox _comboBoxSelectDiseaseName;
        private CALDARIX.Controls.Forms.LabelCALDARIX _labelNewText;
        private CALDARIX.Controls.Forms.LabelCALDARIX _labelNewIDC;
        private CALDARIX.Controls.Forms.GroupBoxCALDARIX _groupBoxSelect;
        private CALDARIX.Controls.Forms.LabelCALDARIX _labelSelectText;
        private CALDARIX.Controls.Forms.LabelCALDARIX _labelSelectIDC;
        private CALDARIX.Controls.DotNetBar.ButtonCALDARIX _buttonLoadArchiv;
        private ProgressBar progressBar1;
        private CALDARIX.Controls.Forms.RoundButtonCALDARIX _RoundButtonToggle;
        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            // die Listen lassen die Tabelle der Krankheiten los, die das Programm weiter ändert
            // (z.B. beim Öffnen eines Falles), sonst erreichen deren Änderungen den geschlossenen Dialog
            if (disposing)
            {
                _comboBoxSelectDiseaseName.DataSource = null;
                _comboBoxSelectIDC.DataSource = null;
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            if (SM_ArchivDataSet != null)
            {
                if (SM_ArchivDataSet.Tables.Count > 0)
                {
                    SM_ArchivDataSet.Tables[0].Dispose();
                }
                SM_ArchivDataSet.Dispose();
            }
            SM_ArchivDataSet = null;

            base.Dispose(disposing);
        }
        #region Vom Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SM_DialogDiseaseSearch));
            this._textBoxNewText = new System.Windows.Forms.TextBox();
            this._groupBoxNew = new CALDARIX.Controls.Forms.GroupBoxCALDARIX(this.components);
            this._labelNewIDC = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._labelNewText = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._textBoxNewIDC = new System.Windows.Forms.TextBox();
            this._buttonNew = new CALDARIX.Controls.DotNetBar.ButtonCALDARIX(this.components);
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this._comboBoxSelectDiseaseName = new System.Windows.Forms.ComboBox();
            this._comboBoxSelectIDC = new System.Windows.Forms.ComboBox();
            this._buttonLoadArchiv = new CALDARIX.Controls.DotNetBar.ButtonCALDARIX(this.components);
            this._informationPanel = new CALDARIX.Controls.Forms.InformationPanelCALDARIX(this.components);
            this._groupBoxSelect = new CALDARIX.Controls.Forms.GroupBoxCALDARIX(this.components);
            this._RoundButtonToggle = new CALDARIX.Controls.Forms.RoundButtonCALDARIX(this.components);
            this._labelSelectIDC = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._labelSelectText = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._groupBoxNew.SuspendLayout();
            this._groupBoxSelect.SuspendLayout();
            this.SuspendLayout();
            // 
            // _LabelLoadingTime
            // 
            this._LabelLoadingTime.Location = new System.Drawing.Point(12, 167);
            // 
            // _ButtonOk
            // 
            this._buttonOk.Location = new System.Drawing.Point(504, 167);
            this._buttonOk.Text = "ok";
            this._buttonOk.translationNameSpace = "socialmap.dialogdiseasessearch";
            // 
            // _ButtonCancel
            // 
            this._buttonCancel.Location = new System.Drawing.Point(585, 167);
            this._buttonCancel.Text = "cancel";
            this._buttonCancel.translationNameSpace = "socialmap.dialogdiseasessearch";
            // 
            // _textBoxNewText
            // 
            this._textBoxNewText.Location = new System.Drawing.Point(95, 43);
            this._textBoxNewText.Name = "_textBoxNewText";
            this._textBoxNewText.Size = new System.Drawing.Size(190, 20);
            this._textBoxNewText.TabIndex = 6;
            // 
            // _groupBoxNew
            // 
            this._groupBoxNew.Controls.Add(this._labelNewIDC);
            this._groupBoxNew.Controls.Add(this._labelNewText);
            this._groupBoxNew.Controls.Add(this._textBoxNewIDC);
            this._groupBoxNew.Controls.Add(this._buttonNew);
            this._groupBoxNew.Controls.Add(this._textBoxNewText);
            this._groupBoxNew.Location = new System.Drawing.Point(338, 53);
            this._groupBoxNew.Name = "_groupBoxNew";
            this._groupBoxNew.Size = new System.Drawing.Size(326, 101);
            this._groupBoxNew.TabIndex = 1;
            this._groupBoxNew.TabStop = false;
            this._groupBoxNew.Text = "newgroupbox";
            this._groupBoxNew.translationKey = "newgroupbox";
            this._groupBoxNew.translationNameSpace = "socialmap.dialogdiseasessearch";
            // 
            // _labelNewIDC
            // 
            this._labelNewIDC.AutoEllipsis = true;
            this._labelNewIDC.Location = new System.Drawing.Point(6, 16);
            this._labelNewIDC.Name = "_labelNewIDC";
            this._labelNewIDC.Size = new System.Drawing.Size(80, 20);
            this._labelNewIDC.TabIndex = 3;
            this._labelNewIDC.Text = "value";
            this._labelNewIDC.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._labelNewIDC.toolTip = this._sm_toolTip;
            this._labelNewIDC.translationKey = "value";
            this._labelNewIDC.translationNameSpace = "socialmap.dialogdiseasessearch";
            // 
            // _labelNewText
            // 
            this._labelNewText.AutoEllipsis = true;
            this._labelNewText.Location = new System.Drawing.Point(6, 44);
            this._labelNewText.Name = "_labelNewText";
            this._labelNewText.Size = new System.Drawing.Size(80, 20);
            this._labelNewText.TabIndex = 4;
            this._labelNewText.Text = "display";
            this._labelNewText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._labelNewText.toolTip = this._sm_toolTip;
            this._labelNewText.translationKey = "display";
            this._labelNewText.translationNameSpace = "socialmap.dialogdiseasessearch";
            // 
            // _textBoxNewIDC
            // 
            this._textBoxNewIDC.Location = new System.Drawing.Point(95, 16);
            this._textBoxNewIDC.Name = "_textBoxNewIDC";
            this._textBoxNewIDC.Size = new System.Drawing.Size(91, 20);
            this._textBoxNewIDC.TabIndex = 5;
            // 
            // _buttonNew
            // 
            this._buttonNew.BackColor = System.Drawing.Color.Transparent;
            this._buttonNew.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this._buttonNew.Location = new System.Drawing.Point(95, 69);
            this._buttonNew.Name = "_buttonNew";
            this._buttonNew.Size = new System.Drawing.Size(91, 23);
            this._buttonNew.TabIndex = 7;
            this._buttonNew.Text = "add";
            this._buttonNew.toolTip = this._sm_toolTip;
            this._buttonNew.translationKey = "add";
            this._buttonNew.translationNameSpace = "socialmap.dialogdiseasessearch";
            this._buttonNew.Click += new System.EventHandler(this.EventHandler_Button_Neu_Click);
            // 
            // progressBar1
            // 
            this.progressBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.progressBar1.Location = new System.Drawing.Point(3, 93);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(317, 5);
            this.progressBar1.TabIndex = 9;
            this.progressBar1.Visible = false;
            // 
            // _comboBoxSelectDiseaseName
            // 
            this._comboBoxSelectDiseaseName.FormattingEnabled = true;
            this._comboBoxSelectDiseaseName.Location = new System.Drawing.Point(95, 43);
            this._comboBoxSelectDiseaseName.Name = "_comboBoxSelectDiseaseName";
            this._comboBoxSelectDiseaseName.Size = new System.Drawing.Size(210, 21);
            this._comboBoxSelectDiseaseName.TabIndex = 1;
            // 
            // _comboBoxSelectIDC
            // 
            this._comboBoxSelectIDC.FormattingEnabled = true;
            this._comboBoxSelectIDC.Location = new System.Drawing.Point(95, 16);
            this._comboBoxSelectIDC.Name = "_comboBoxSelectIDC";
            this._comboBoxSelectIDC.Size = new System.Drawing.Size(91, 21);
            this._comboBoxSelectIDC.TabIndex = 2;
            // 
            // _buttonLoadArchiv
            // 
            this._buttonLoadArchiv.BackColor = System.Drawing.Color.Transparent;
            this._buttonLoadArchiv.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this._buttonLoadArchiv.Location = new System.Drawing.Point(95, 70);
            this._buttonLoadArchiv.Name = "_buttonLoadArchiv";
            this._buttonLoadArchiv.Size = new System.Drawing.Size(91, 23);
            this._buttonLoadArchiv.TabIndex = 8;
            this._buttonLoadArchiv.Text = "archiv";
            this._buttonLoadArchiv.toolTip = this._sm_toolTip;
            this._buttonLoadArchiv.translationKey = "archiv";
            this._buttonLoadArchiv.translationNameSpace = "socialmap.dialogdiseasessearch";
            this._buttonLoadArchiv.Click += new System.EventHandler(this.EventHandler_Button_Archiv_Click);
            // 
            // _informationPanel
            // 
            this._informationPanel.BackColor = System.Drawing.Color.White;
            this._informationPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this._informationPanel.informationType = CALDARIX.Controls.Forms.InformationPanelTypes.Warning;
            this._informationPanel.Location = new System.Drawing.Point(0, 0);
            this._informationPanel.Margin = new System.Windows.Forms.Padding(0);
            this._informationPanel.MaximumSize = new System.Drawing.Size(4000, 500);
            this._informationPanel.MinimumSize = new System.Drawing.Size(200, 50);
            this._informationPanel.Name = "_informationPanel";
            this._informationPanel.Padding = new System.Windows.Forms.Padding(8);
            this._informationPanel.Size = new System.Drawing.Size(676, 50);
            this._informationPanel.TabIndex = 10;
            this._informationPanel.toolTip = this._sm_toolTip;
            this._informationPanel.translationKey = "info";
            this._informationPanel.translationNameSpace = "socialmap.dialogdiseasessearch";
            // 
            // _groupBoxSelect
            // 
            this._groupBoxSelect.Controls.Add(this.progressBar1);
            this._groupBoxSelect.Controls.Add(this._RoundButtonToggle);
            this._groupBoxSelect.Controls.Add(this._labelSelectIDC);
            this._groupBoxSelect.Controls.Add(this._labelSelectText);
            this._groupBoxSelect.Controls.Add(this._buttonLoadArchiv);
            this._groupBoxSelect.Controls.Add(this._comboBoxSelectDiseaseName);
            this._groupBoxSelect.Controls.Add(this._comboBoxSelectIDC);
            this._groupBoxSelect.Location = new System.Drawing.Point(12, 53);
            this._groupBoxSelect.Name = "_groupBoxSelect";
            this._groupBoxSelect.Size = new System.Drawing.Size(323, 101);
            this._groupBoxSelect.TabIndex = 11;
            this._groupBoxSelect.TabStop = false;
            this._groupBoxSelect.Text = "selectgroupbox";
            this._groupBoxSelect.translationKey = "selectgroupbox";
            this._groupBoxSelect.translationNameSpace = "socialmap.dialogdiseasessearch";
            // 
            // _RoundButtonToggle
            // 
            this._RoundButtonToggle.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_RoundButtonToggle.BackgroundImage")));
            this._RoundButtonToggle.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this._RoundButtonToggle.buttonStyle = CALDARIX.Controls.Forms.RoundButtonStyles.thin;
            this._RoundButtonToggle.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this._RoundButtonToggle.FlatAppearance.BorderSize = 0;
            this._RoundButtonToggle.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this._RoundButtonToggle.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this._RoundButtonToggle.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._RoundButtonToggle.Location = new System.Drawing.Point(285, 71);
            this._RoundButtonToggle.Margin = new System.Windows.Forms.Padding(0);
            this._RoundButtonToggle.Name = "_RoundButtonToggle";
            this._RoundButtonToggle.Size = new System.Drawing.Size(20, 20);
            this._RoundButtonToggle.TabIndex = 13;
            this._RoundButtonToggle.toolTip = this._sm_toolTip;
            this._RoundButtonToggle.translationKey = "fullview";
            this._RoundButtonToggle.translationNameSpace = "socialmap.dialogdiseasessearch";
            this._RoundButtonToggle.UseVisualStyleBackColor = false;
            this._RoundButtonToggle.Click += new System.EventHandler(this.EventHandler_RoundButtonToggle_Click);
            // 
            // _labelSelectIDC
            // 
            this._labelSelectIDC.AutoEllipsis = true;
            this._labelSelectIDC.Location = new System.Drawing.Point(6, 16);
            this._labelSelectIDC.Name = "_labelSelectIDC";
            this._labelSelectIDC.Size = new System.Drawing.Size(86, 21);
            this._labelSelectIDC.TabIndex = 9;
            this._labelSelectIDC.Text = "value";
            this._labelSelectIDC.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._labelSelectIDC.toolTip = this._sm_toolTip;
            this._labelSelectIDC.translationKey = "value";
            this._labelSelectIDC.translationNameSpace = "socialmap.dialogdiseasessearch";
            // 
            // _labelSelectText
            // 
            this._labelSelectText.AutoEllipsis = true;
            this._labelSelectText.Location = new System.Drawing.Point(6, 44);
            this._labelSelectText.Name = "_labelSelectText";
            this._labelSelectText.Size = new System.Drawing.Size(80, 20);
            this._labelSelectText.TabIndex = 5;
            this._labelSelectText.Text = "display";
            this._labelSelectText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._labelSelectText.toolTip = this._sm_toolTip;
            this._labelSelectText.translationKey = "display";
            this._labelSelectText.translationNameSpace = "socialmap.dialogdiseasessearch";
            // 
            // SM_DialogDiseaseSearch
            // 
            this.ClientSize = new System.Drawing.Size(676, 193);
            this.Controls.Add(this._groupBoxSelect);
            this.Controls.Add(this._informationPanel);
            this.Controls.Add(this._groupBoxNew);
            this.MaximumSize = new System.Drawing.Size(684, 227);
            this.MinimumSize = new System.Drawing.Size(352, 227);
            this.Name = "SM_DialogDiseaseSearch";
            this.translationKey = "text";
            this.translationNameSpace = "socialmap.dialogdiseasessearch";
            this.Controls.SetChildIndex(this._LabelLoadingTime, 0);
            this.Controls.SetChildIndex(this._groupBoxNew, 0);
            this.Controls.SetChildIndex(this._buttonOk, 0);
            this.Controls.SetChildIndex(this._buttonCancel, 0);
            this.Controls.SetChildIndex(this._informationPanel, 0);
            this.Controls.SetChildIndex(this._groupBoxSelect, 0);
            this._groupBoxNew.ResumeLayout(false);
            this._groupBoxNew.PerformLayout();
            this._groupBoxSelect.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private string _ArchivDatei = string.Empty,
            _display = string.Empty,
            _value = string.Empty;

        public string SM_ArchivDatei
        {
            get
            {
                return _ArchivDatei;
            }
            set
            {
                _ArchivDatei = value;
            }
        }
        public string SM_Display
        {
            get
            {
                return this._comboBoxSelectDiseaseName.Text;
            }
            set
            {
                _display = value;
            }
        }
        public string SM_Value
        {
            get
            {
                return this._comboBoxSelectIDC.Text;
            }
            set
            {
                _value = value;
            }
        }
        /// <summary>
        /// Erstellt einen neuen Dialog.
        /// </summary>
        public SM_DialogDiseaseSearch()
            : base()
        {
            this.sm_addLanguageFile("SocialMap.Core.Controls.Dialogs.SM_DialogDiseaseSearch.lang.xml");

            this.InitializeComponent();
            this.sm_showReducedWindow();

            this.components.Add(this._textBoxNewIDC);
            this.components.Add(this._textBoxNewText);
            this.components.Add(this.progressBar1);
            this.components.Add(this._comboBoxSelectDiseaseName);
            this.components.Add(this._comboBoxSelectIDC);
        }

        #endregion

        System.Data.DataSet SM_ArchivDataSet = null;
        protected override bool sm_onOkButtonClick()
        {
            return base.sm_onOkButtonClick();
        }

        private void EventHandler_RoundButtonToggle_Click(object sender, EventArgs e)
        {
            if (_RoundButtonToggle.buttonStyle == CALDARIX.Controls.Forms.RoundButtonStyles.thin)
            {
                sm_showFullWindow();
            }
            else
            {

                sm_showReducedWindow();
            }
            this.Update();
        }

        private void sm_enableConnectionControls(bool enable)
        {
            this._groupBoxNew.Visible = this._groupBoxNew.Enabled = enable;
        }

        private void sm_showReducedWindow()
        {
            this._RoundButtonToggle.buttonStyle = CALDARIX.Controls.Forms.RoundButtonStyles.thin;
            this._RoundButtonToggle.translationKey = "fullview";
            sm_enableConnectionControls(false);
            this.Size = this.MinimumSize;
        }

        private void sm_showFullWindow()
        {
            this._RoundButtonToggle.buttonStyle = CALDARIX.Controls.Forms.RoundButtonStyles.full;
            this._RoundButtonToggle.translationKey = "reducedview";
            sm_enableConnectionControls(true);
            this.Size = this.MaximumSize;
        }
    }
}
