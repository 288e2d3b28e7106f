namespace SocialMap.SocialMapPerspective2.Controls.Optioncontrols
{
    partial class SM_FontOption
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBox1 = new CALDARIX.Controls.Forms.GroupBoxCALDARIX(this.components);
            this.sM_Button2 = new CALDARIX.Controls.DotNetBar.ButtonCALDARIX(this.components);
            this.textBox1 = new CALDARIX.Controls.Forms.TextBoxCALDARIX(this.components);
            this.sM_Button1 = new CALDARIX.Controls.DotNetBar.ButtonCALDARIX(this.components);
            this.fontDialog = new System.Windows.Forms.FontDialog();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(3);
            this.panel1.Size = new System.Drawing.Size(407, 374);
            this.panel1.TabIndex = 0;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.sM_Button2);
            this.groupBox1.Controls.Add(this.textBox1);
            this.groupBox1.Controls.Add(this.sM_Button1);
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(398, 72);
            this.groupBox1.translationKey = "fontgroupbox";
            this.groupBox1.translationNameSpace = "socialmap.options.font";
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "font";
            // 
            // sM_Button2
            // 
            this.sM_Button2.BackColor = System.Drawing.Color.Transparent;
            this.sM_Button2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.sM_Button2.Location = new System.Drawing.Point(6, 43);
            this.sM_Button2.Name = "sM_Button2";
            this.sM_Button2.Size = new System.Drawing.Size(105, 23);
            this.sM_Button2.toolTip = _sm_tooltip;
            this.sM_Button2.translationKey = "restorefont";
            this.sM_Button2.translationNameSpace = "socialmap.options.font";
            this.sM_Button2.TabIndex = 7;
            this.sM_Button2.Text = "restorefont";
            this.sM_Button2.Click += new System.EventHandler(this.sM_Button2_Click);
            // 
            // textBox1
            // 
            this.textBox1.BackColor = System.Drawing.SystemColors.Control;
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox1.Location = new System.Drawing.Point(6, 19);
            this.textBox1.Name = "_textBox";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(259, 13);
            this.textBox1.TabIndex = 6;
            // 
            // sM_Button1
            // 
            this.sM_Button1.BackColor = System.Drawing.Color.Transparent;
            this.sM_Button1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.sM_Button1.Location = new System.Drawing.Point(271, 16);
            this.sM_Button1.Name = "sM_Button1";
            this.sM_Button1.Size = new System.Drawing.Size(105, 23);
            this.sM_Button1.toolTip = _sm_tooltip;
            this.sM_Button1.translationKey = "changefont";
            this.sM_Button1.translationNameSpace = "socialmap.options.font";
            this.sM_Button1.TabIndex = 5;
            this.sM_Button1.Text = "changefont";
            this.sM_Button1.Click += new System.EventHandler(this.EventHandler_ButtonFontSelect_Click);
            // 
            // SM_FontOption
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Name = "SM_FontOption";
            this.Load += new System.EventHandler(this.EventHandler_Load);
            this.panel1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panel1;
        private CALDARIX.Controls.Forms.GroupBoxCALDARIX groupBox1;
        private CALDARIX.Controls.Forms.TextBoxCALDARIX textBox1;
        private CALDARIX.Controls.DotNetBar.ButtonCALDARIX sM_Button1;
        private System.Windows.Forms.FontDialog fontDialog;
        private CALDARIX.Controls.DotNetBar.ButtonCALDARIX sM_Button2;
    }
}
