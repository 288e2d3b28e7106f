/*
 * A dialog for managing object groups: a group picker with three round buttons and a picture box
 * on top, and below it a name box plus checkable border and fill group boxes. The constructor
 * registers the dialog's language file, then builds the controls in InitializeComponent. sm_onLoad
 * fills both style lists from the GDI+ enums and then shows the loading time.
 */
using System;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CALDARIX.Controls.Forms;
using SocialMap.Core.Controls.Dialogs.Drafts;
using SocialMap.Core.Controls.Subcontrols;

namespace SocialMap.SocialMapPerspective2.Controls.Dialogs
{
	public class SM_DialogObjektGroupManagment : SM_DialogDraft
	{
		private IContainer components;

        private GroupBoxCALDARIX sM_GroupBox1;

        private RoundButtonCALDARIX sM_RoundButton3;

        private RoundButtonCALDARIX sM_RoundButton2;

        private RoundButtonCALDARIX sM_RoundButton1;

        private ComboBoxCALDARIX sM_ComboBox1;

        private InformationPanelCALDARIX sM_InformationPanel1;

        private PictureBox pictureBox1;

        private GroupBoxCALDARIX sM_GroupBox3;

        private DomainUpDown _DomainUpDownFillStyles;

        private LabelCALDARIX sM_Label4;

        private LabelCALDARIX sM_Label5;

        private SM_ColorPicker sM_ColorPicker2;

        private GroupBoxCALDARIX sM_GroupBox2;

        private DomainUpDown _DomainUpDownBorderStyles;

        private LabelCALDARIX sM_Label2;

        private LabelCALDARIX sM_Label3;

        private SM_ColorPicker sM_ColorPicker1;

        private NumericUpDown numericUpDown1;

        private LabelCALDARIX sM_Label1;

        private GroupBoxCALDARIX sM_GroupBox4;

        private TextBox textBox1;

        private LabelCALDARIX sM_Label6;

		/// <summary>
		/// Frees the designer container only on an explicit dispose, then lets the base dialog
		/// release its own resources.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SM_DialogObjektGroupManagment));
			this.sM_GroupBox1 = new CALDARIX.Controls.Forms.GroupBoxCALDARIX();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.sM_RoundButton3 = new CALDARIX.Controls.Forms.RoundButtonCALDARIX();
			this.sM_ComboBox1 = new CALDARIX.Controls.Forms.ComboBoxCALDARIX();
			this.sM_RoundButton2 = new CALDARIX.Controls.Forms.RoundButtonCALDARIX();
			this.sM_RoundButton1 = new CALDARIX.Controls.Forms.RoundButtonCALDARIX();
			this.sM_InformationPanel1 = new CALDARIX.Controls.Forms.InformationPanelCALDARIX();
			this.sM_GroupBox3 = new CALDARIX.Controls.Forms.GroupBoxCALDARIX();
			this.sM_ColorPicker2 = new SocialMap.Core.Controls.Subcontrols.SM_ColorPicker();
			this.sM_Label5 = new CALDARIX.Controls.Forms.LabelCALDARIX();
			this.sM_Label4 = new CALDARIX.Controls.Forms.LabelCALDARIX();
			this._DomainUpDownFillStyles = new System.Windows.Forms.DomainUpDown();
			this.sM_GroupBox2 = new CALDARIX.Controls.Forms.GroupBoxCALDARIX();
			this.sM_Label1 = new CALDARIX.Controls.Forms.LabelCALDARIX();
			this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
			this.sM_ColorPicker1 = new SocialMap.Core.Controls.Subcontrols.SM_ColorPicker();
			this.sM_Label3 = new CALDARIX.Controls.Forms.LabelCALDARIX();
			this.sM_Label2 = new CALDARIX.Controls.Forms.LabelCALDARIX();
			this._DomainUpDownBorderStyles = new System.Windows.Forms.DomainUpDown();
			this.sM_GroupBox4 = new CALDARIX.Controls.Forms.GroupBoxCALDARIX();
			this.sM_Label6 = new CALDARIX.Controls.Forms.LabelCALDARIX();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.sM_GroupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.sM_GroupBox3.SuspendLayout();
			this.sM_GroupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
			this.sM_GroupBox4.SuspendLayout();
			base.SuspendLayout();
			this._LabelLoadingTime.Location = new System.Drawing.Point(12, 291);
			this._buttonOk.Location = new System.Drawing.Point(330, 291);
			this._buttonOk.translationNameSpace = "dialogobjektgroupmanagment";
			this._buttonOk.Text = "ok";
			this._buttonCancel.Location = new System.Drawing.Point(410, 291);
			this._buttonCancel.translationNameSpace = "dialogobjektgroupmanagment";
			this._buttonCancel.Text = "cancel";
			this.sM_GroupBox1.Controls.Add(this.pictureBox1);
			this.sM_GroupBox1.Controls.Add(this.sM_RoundButton3);
			this.sM_GroupBox1.Controls.Add(this.sM_ComboBox1);
			this.sM_GroupBox1.Controls.Add(this.sM_RoundButton2);
			this.sM_GroupBox1.Controls.Add(this.sM_RoundButton1);
			this.sM_GroupBox1.Location = new System.Drawing.Point(12, 53);
			this.sM_GroupBox1.Name = "sM_GroupBox1";
			this.sM_GroupBox1.Size = new System.Drawing.Size(468, 50);
			this.sM_GroupBox1.translationKey = "groupbox1";
			this.sM_GroupBox1.translationNameSpace = "dialogobjektgroupmanagment";
			this.sM_GroupBox1.useTranslation = false;
			this.sM_GroupBox1.TabIndex = 11;
			this.sM_GroupBox1.TabStop = false;
			this.pictureBox1.Location = new System.Drawing.Point(426, 8);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(40, 40);
			this.pictureBox1.TabIndex = 17;
			this.pictureBox1.TabStop = false;
			this.sM_RoundButton3.BackgroundImage = (System.Drawing.Image)resources.GetObject("sM_RoundButton3.BackgroundImage");
			this.sM_RoundButton3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.sM_RoundButton3.FlatAppearance.BorderColor = System.Drawing.Color.Black;
			this.sM_RoundButton3.FlatAppearance.BorderSize = 0;
			this.sM_RoundButton3.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.sM_RoundButton3.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.sM_RoundButton3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.sM_RoundButton3.Location = new System.Drawing.Point(244, 19);
			this.sM_RoundButton3.Margin = new System.Windows.Forms.Padding(0);
			this.sM_RoundButton3.Name = "sM_RoundButton3";
			this.sM_RoundButton3.Size = new System.Drawing.Size(20, 20);
			this.sM_RoundButton3.buttonStyle = CALDARIX.Controls.Forms.RoundButtonStyles.Delete;
			this.sM_RoundButton3.translationKey = "sm_roundbutton1";
			this.sM_RoundButton3.TabIndex = 16;
			this.sM_RoundButton3.UseVisualStyleBackColor = true;
			this.sM_ComboBox1.FormattingEnabled = true;
			this.sM_ComboBox1.Location = new System.Drawing.Point(9, 19);
			this.sM_ComboBox1.Name = "sM_ComboBox1";
			this.sM_ComboBox1.Size = new System.Drawing.Size(228, 21);
			this.sM_ComboBox1.TabIndex = 13;
			this.sM_RoundButton2.BackgroundImage = (System.Drawing.Image)resources.GetObject("sM_RoundButton2.BackgroundImage");
			this.sM_RoundButton2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.sM_RoundButton2.FlatAppearance.BorderColor = System.Drawing.Color.Black;
			this.sM_RoundButton2.FlatAppearance.BorderSize = 0;
			this.sM_RoundButton2.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.sM_RoundButton2.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.sM_RoundButton2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.sM_RoundButton2.Location = new System.Drawing.Point(318, 18);
			this.sM_RoundButton2.Margin = new System.Windows.Forms.Padding(0);
			this.sM_RoundButton2.Name = "sM_RoundButton2";
			this.sM_RoundButton2.Size = new System.Drawing.Size(20, 20);
			this.sM_RoundButton2.translationKey = "sm_roundbutton1";
			this.sM_RoundButton2.TabIndex = 15;
			this.sM_RoundButton2.UseVisualStyleBackColor = true;
			this.sM_RoundButton1.BackgroundImage = (System.Drawing.Image)resources.GetObject("sM_RoundButton1.BackgroundImage");
			this.sM_RoundButton1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.sM_RoundButton1.FlatAppearance.BorderColor = System.Drawing.Color.Black;
			this.sM_RoundButton1.FlatAppearance.BorderSize = 0;
			this.sM_RoundButton1.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.sM_RoundButton1.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.sM_RoundButton1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.sM_RoundButton1.Location = new System.Drawing.Point(274, 18);
			this.sM_RoundButton1.Margin = new System.Windows.Forms.Padding(0);
			this.sM_RoundButton1.Name = "sM_RoundButton1";
			this.sM_RoundButton1.Size = new System.Drawing.Size(20, 20);
			this.sM_RoundButton1.buttonStyle = CALDARIX.Controls.Forms.RoundButtonStyles.Check;
			this.sM_RoundButton1.translationKey = "sm_roundbutton1";
			this.sM_RoundButton1.TabIndex = 14;
			this.sM_RoundButton1.UseVisualStyleBackColor = true;
			this.sM_InformationPanel1.BackColor = System.Drawing.Color.White;
			this.sM_InformationPanel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.sM_InformationPanel1.Location = new System.Drawing.Point(0, 0);
			this.sM_InformationPanel1.Margin = new System.Windows.Forms.Padding(0);
			this.sM_InformationPanel1.MaximumSize = new System.Drawing.Size(4000, 500);
			this.sM_InformationPanel1.MinimumSize = new System.Drawing.Size(200, 50);
			this.sM_InformationPanel1.Name = "sM_InformationPanel1";
			this.sM_InformationPanel1.Size = new System.Drawing.Size(490, 50);
			this.sM_InformationPanel1.translationKey = "dialogobjektgroupmanagment";
			this.sM_InformationPanel1.translationNameSpace = "info";
			this.sM_InformationPanel1.TabIndex = 12;
			this.sM_InformationPanel1.informationType = CALDARIX.Controls.Forms.InformationPanelTypes.Info;
			this.sM_GroupBox3.Controls.Add(this._DomainUpDownFillStyles);
			this.sM_GroupBox3.Controls.Add(this.sM_Label4);
			this.sM_GroupBox3.Controls.Add(this.sM_Label5);
			this.sM_GroupBox3.Controls.Add(this.sM_ColorPicker2);
			this.sM_GroupBox3.Location = new System.Drawing.Point(236, 53);
			this.sM_GroupBox3.Name = "sM_GroupBox3";
			this.sM_GroupBox3.Size = new System.Drawing.Size(224, 109);
			this.sM_GroupBox3.isCheckable = true;
			this.sM_GroupBox3.translationKey = "fillgroupbox";
			this.sM_GroupBox3.translationNameSpace = "dialogobjektgroupmanagment";
			this.sM_GroupBox3.TabIndex = 14;
			this.sM_GroupBox3.TabStop = false;
			this.sM_GroupBox3.Text = "fill";
			this.sM_ColorPicker2.Location = new System.Drawing.Point(120, 19);
			this.sM_ColorPicker2.Name = "sM_ColorPicker2";
			this.sM_ColorPicker2.Size = new System.Drawing.Size(98, 20);
			this.sM_ColorPicker2.sm_color = System.Drawing.Color.Black;
			this.sM_ColorPicker2.TabIndex = 14;
			this.sM_Label5.AutoSize = true;
			this.sM_Label5.Location = new System.Drawing.Point(8, 21);
			this.sM_Label5.MaximumSize = new System.Drawing.Size(106, 20);
			this.sM_Label5.Name = "sM_Label5";
			this.sM_Label5.Size = new System.Drawing.Size(30, 13);
			this.sM_Label5.translationKey = "color";
			this.sM_Label5.translationNameSpace = "dialogobjektgroupmanagment.bordergroupbox";
			this.sM_Label5.TabIndex = 12;
			this.sM_Label5.Text = "color";
			this.sM_Label4.AutoSize = true;
			this.sM_Label4.Location = new System.Drawing.Point(8, 49);
			this.sM_Label4.MaximumSize = new System.Drawing.Size(106, 20);
			this.sM_Label4.Name = "sM_Label4";
			this.sM_Label4.Size = new System.Drawing.Size(28, 13);
			this.sM_Label4.translationKey = "style";
			this.sM_Label4.translationNameSpace = "dialogobjektgroupmanagment.bordergroupbox";
			this.sM_Label4.TabIndex = 13;
			this.sM_Label4.Text = "style";
			this._DomainUpDownFillStyles.Location = new System.Drawing.Point(120, 47);
			this._DomainUpDownFillStyles.Name = "_DomainUpDownFillStyles";
			this._DomainUpDownFillStyles.Size = new System.Drawing.Size(98, 20);
			this._DomainUpDownFillStyles.TabIndex = 14;
			this._DomainUpDownFillStyles.Text = "fillstyles";
			this.sM_GroupBox2.Controls.Add(this._DomainUpDownBorderStyles);
			this.sM_GroupBox2.Controls.Add(this.sM_Label2);
			this.sM_GroupBox2.Controls.Add(this.sM_Label3);
			this.sM_GroupBox2.Controls.Add(this.sM_ColorPicker1);
			this.sM_GroupBox2.Controls.Add(this.numericUpDown1);
			this.sM_GroupBox2.Controls.Add(this.sM_Label1);
			this.sM_GroupBox2.Location = new System.Drawing.Point(6, 53);
			this.sM_GroupBox2.Name = "sM_GroupBox2";
			this.sM_GroupBox2.Size = new System.Drawing.Size(224, 109);
			this.sM_GroupBox2.isCheckable = true;
			this.sM_GroupBox2.translationKey = "bordergroupbox";
			this.sM_GroupBox2.translationNameSpace = "dialogobjektgroupmanagment";
			this.sM_GroupBox2.TabIndex = 13;
			this.sM_GroupBox2.TabStop = false;
			this.sM_GroupBox2.Text = "border";
			this.sM_Label1.AutoSize = true;
			this.sM_Label1.Location = new System.Drawing.Point(6, 80);
			this.sM_Label1.MaximumSize = new System.Drawing.Size(106, 20);
			this.sM_Label1.Name = "sM_Label1";
			this.sM_Label1.Size = new System.Drawing.Size(52, 13);
			this.sM_Label1.translationKey = "thickness";
			this.sM_Label1.translationNameSpace = "dialogobjektgroupmanagment.bordergroupbox";
			this.sM_Label1.TabIndex = 10;
			this.sM_Label1.Text = "thickness";
			this.numericUpDown1.Location = new System.Drawing.Point(120, 78);
			this.numericUpDown1.Name = "numericUpDown1";
			this.numericUpDown1.Size = new System.Drawing.Size(30, 20);
			this.numericUpDown1.TabIndex = 11;
			this.sM_ColorPicker1.Location = new System.Drawing.Point(120, 19);
			this.sM_ColorPicker1.Name = "sM_ColorPicker1";
			this.sM_ColorPicker1.Size = new System.Drawing.Size(98, 20);
			this.sM_ColorPicker1.sm_color = System.Drawing.Color.Black;
			this.sM_ColorPicker1.TabIndex = 14;
			this.sM_Label3.AutoSize = true;
			this.sM_Label3.Location = new System.Drawing.Point(6, 49);
			this.sM_Label3.MaximumSize = new System.Drawing.Size(106, 20);
			this.sM_Label3.Name = "sM_Label3";
			this.sM_Label3.Size = new System.Drawing.Size(28, 13);
			this.sM_Label3.translationKey = "style";
			this.sM_Label3.translationNameSpace = "dialogobjektgroupmanagment.bordergroupbox";
			this.sM_Label3.TabIndex = 13;
			this.sM_Label3.Text = "style";
			this.sM_Label2.AutoSize = true;
			this.sM_Label2.Location = new System.Drawing.Point(6, 21);
			this.sM_Label2.MaximumSize = new System.Drawing.Size(106, 20);
			this.sM_Label2.Name = "sM_Label2";
			this.sM_Label2.Size = new System.Drawing.Size(30, 13);
			this.sM_Label2.translationKey = "color";
			this.sM_Label2.translationNameSpace = "dialogobjektgroupmanagment.bordergroupbox";
			this.sM_Label2.TabIndex = 12;
			this.sM_Label2.Text = "color";
			this._DomainUpDownBorderStyles.Location = new System.Drawing.Point(120, 47);
			this._DomainUpDownBorderStyles.Name = "_DomainUpDownBorderStyles";
			this._DomainUpDownBorderStyles.Size = new System.Drawing.Size(98, 20);
			this._DomainUpDownBorderStyles.TabIndex = 14;
			this._DomainUpDownBorderStyles.Text = "borderstyle";
			this.sM_GroupBox4.Controls.Add(this.textBox1);
			this.sM_GroupBox4.Controls.Add(this.sM_Label6);
			this.sM_GroupBox4.Controls.Add(this.sM_GroupBox2);
			this.sM_GroupBox4.Controls.Add(this.sM_GroupBox3);
			this.sM_GroupBox4.Location = new System.Drawing.Point(12, 109);
			this.sM_GroupBox4.Name = "sM_GroupBox4";
			this.sM_GroupBox4.Size = new System.Drawing.Size(468, 171);
			this.sM_GroupBox4.translationKey = "groupdatagroupbox";
			this.sM_GroupBox4.translationNameSpace = "dialogobjektgroupmanagment";
			this.sM_GroupBox4.TabIndex = 15;
			this.sM_GroupBox4.TabStop = false;
			this.sM_GroupBox4.Text = "groupdata";
			this.sM_Label6.AutoSize = true;
			this.sM_Label6.Location = new System.Drawing.Point(12, 23);
			this.sM_Label6.MaximumSize = new System.Drawing.Size(106, 20);
			this.sM_Label6.Name = "sM_Label6";
			this.sM_Label6.Size = new System.Drawing.Size(33, 13);
			this.sM_Label6.translationKey = "name";
			this.sM_Label6.translationNameSpace = "dialogobjektgroupmanagment";
			this.sM_Label6.TabIndex = 15;
			this.sM_Label6.Text = "name";
			this.textBox1.Location = new System.Drawing.Point(126, 16);
			this.textBox1.Name = "_textBox";
			this.textBox1.Size = new System.Drawing.Size(334, 20);
			this.textBox1.TabIndex = 16;
			base.ClientSize = new System.Drawing.Size(490, 319);
			base.Controls.Add(this.sM_InformationPanel1);
			base.Controls.Add(this.sM_GroupBox1);
			base.Controls.Add(this.sM_GroupBox4);
			base.Name = "SM_DialogObjektGroupManagment";
			base.sm_separatorLineBorderDistance = 20;
			base.translationKey = "dialogobjektgroupmanagment";
			base.Controls.SetChildIndex(this.sM_GroupBox4, 0);
			base.Controls.SetChildIndex(this.sM_GroupBox1, 0);
			base.Controls.SetChildIndex(this.sM_InformationPanel1, 0);
			base.Controls.SetChildIndex(this._buttonOk, 0);
			base.Controls.SetChildIndex(this._buttonCancel, 0);
			base.Controls.SetChildIndex(this._LabelLoadingTime, 0);
			this.sM_GroupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.sM_GroupBox3.ResumeLayout(false);
			this.sM_GroupBox3.PerformLayout();
			this.sM_GroupBox2.ResumeLayout(false);
			this.sM_GroupBox2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
			this.sM_GroupBox4.ResumeLayout(false);
			this.sM_GroupBox4.PerformLayout();
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		public SM_DialogObjektGroupManagment()
        {
            base.sm_addLanguageFile("SocialMap.SocialMapPerspective2.Controls.Dialogs.SM_DialogObjektGroupManagment.lang.xml");
			this.InitializeComponent();
		}

		public void sm_fillBorderStyles()
		{
			// Puts an empty entry first and then each DashStyle name, so item 0 means no style and
			// item i+1 is names[i].
			string[] names = Enum.GetNames(typeof(DashStyle));
			// Items is never cleared, so a second call appends a duplicate set.
			this._DomainUpDownBorderStyles.Items.Add(string.Empty);
			for (int i = 0; i < names.Length; i++)
			{
				this._DomainUpDownBorderStyles.Items.Add(names[i]);
			}
		}

		public void sm_fillFillStyles()
		{
			// Built the same way as the border list, from the HatchStyle names.
			string[] names = Enum.GetNames(typeof(HatchStyle));
			this._DomainUpDownFillStyles.Items.Add(string.Empty);
			for (int i = 0; i < names.Length; i++)
			{
				this._DomainUpDownFillStyles.Items.Add(names[i]);
			}
		}

		protected override void sm_onLoad()
		{
			// Both fill methods append without clearing, so running this more than once duplicates
			// the entries.
			this.sm_fillFillStyles();
			this.sm_fillBorderStyles();
			base.sm_showLoadingTime();
		}
	}
}
