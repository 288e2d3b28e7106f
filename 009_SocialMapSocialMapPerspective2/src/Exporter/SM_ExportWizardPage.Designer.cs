namespace SocialMap.SocialMapPerspective2.Exporter {
    partial class SM_ExportWizardPage {
        private System.ComponentModel.IContainer components = null;
        private CALDARIX.Controls.Forms.GroupBoxCALDARIX groupBox1;
        private CALDARIX.Controls.Forms.InformationPanelCALDARIX _InfoPanel;
        private CALDARIX.Controls.Forms.GroupBoxCALDARIX sM_GroupBox1;
        private System.Windows.Forms.TextBox _TextBoxExporterDescription;
        private System.Windows.Forms.TextBox _TextBoxExporterName;
        private System.Windows.Forms.ListBox _ListBoxExporter;
        public SM_ExportWizardPage() {
            this.sm_addLanguageFile("SocialMap.SocialMapPerspective.Exporter.Wizard.lang.xml");
            InitializeComponent();
            
            components.Add(this._ListBoxExporter);
            components.Add(this._TextBoxExporterDescription);
            components.Add(this._TextBoxExporterName);
        }
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                for (int i = 0; i < this._ListBoxExporter.Items.Count; i++) {
                    if (this._ListBoxExporter.Items[i] != null && this._ListBoxExporter.Items[i] is System.IDisposable)
                        ((System.IDisposable)this._ListBoxExporter.Items[i]).Dispose();
                }
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.groupBox1 = new CALDARIX.Controls.Forms.GroupBoxCALDARIX(this.components);
            this._ListBoxExporter = new System.Windows.Forms.ListBox();
            this._InfoPanel = new CALDARIX.Controls.Forms.InformationPanelCALDARIX(this.components);
            this.sM_GroupBox1 = new CALDARIX.Controls.Forms.GroupBoxCALDARIX(this.components);
            this._TextBoxExporterDescription = new System.Windows.Forms.TextBox();
            this._TextBoxExporterName = new System.Windows.Forms.TextBox();
            this.groupBox1.SuspendLayout();
            this.sM_GroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this._ListBoxExporter);
            this.groupBox1.Location = new System.Drawing.Point(3, 56);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(311, 340);
            this.groupBox1.translationKey = "groupboxexporterlist";
            this.groupBox1.translationNameSpace = "socialmap.dialogwizard.export.page1";
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "exporter";
            // 
            // _ListBoxExporter
            // 
            this._ListBoxExporter.FormattingEnabled = true;
            this._ListBoxExporter.Location = new System.Drawing.Point(6, 19);
            this._ListBoxExporter.Name = "_ListBoxExporter";
            this._ListBoxExporter.ScrollAlwaysVisible = true;
            this._ListBoxExporter.Size = new System.Drawing.Size(299, 316);
            this._ListBoxExporter.Sorted = true;
            this._ListBoxExporter.TabIndex = 0;
            this._ListBoxExporter.SelectedIndexChanged += new System.EventHandler(this.EventHandler_ListBoxExporter_SelectedIndexChanged);
            // 
            // _InfoPanel
            // 
            this._InfoPanel.BackColor = System.Drawing.Color.White;
            this._InfoPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this._InfoPanel.Location = new System.Drawing.Point(0, 0);
            this._InfoPanel.Margin = new System.Windows.Forms.Padding(0);
            this._InfoPanel.MaximumSize = new System.Drawing.Size(4000, 500);
            this._InfoPanel.MinimumSize = new System.Drawing.Size(200, 50);
            this._InfoPanel.Name = "_InfoPanel";
            this._InfoPanel.Size = new System.Drawing.Size(636, 50);
            this._InfoPanel.translationKey = "info";
            this._InfoPanel.translationNameSpace = "socialmap.dialogwizard.export.page1";
            this._InfoPanel.TabIndex = 1;
            this._InfoPanel.informationType = CALDARIX.Controls.Forms.InformationPanelTypes.Info;
            // 
            // sM_GroupBox1
            // 
            this.sM_GroupBox1.Controls.Add(this._TextBoxExporterDescription);
            this.sM_GroupBox1.Controls.Add(this._TextBoxExporterName);
            this.sM_GroupBox1.Location = new System.Drawing.Point(324, 175);
            this.sM_GroupBox1.Name = "sM_GroupBox1";
            this.sM_GroupBox1.Size = new System.Drawing.Size(302, 221);
            this.sM_GroupBox1.translationKey = "groupboxexporterinfo";
            this.sM_GroupBox1.translationNameSpace = "socialmap.dialogwizard.export.page1";
            this.sM_GroupBox1.TabIndex = 1;
            this.sM_GroupBox1.TabStop = false;
            this.sM_GroupBox1.Text = "exporterinfo";
            // 
            // _TextBoxExporterDescription
            // 
            this._TextBoxExporterDescription.Location = new System.Drawing.Point(6, 45);
            this._TextBoxExporterDescription.Multiline = true;
            this._TextBoxExporterDescription.Name = "_TextBoxExporterDescription";
            this._TextBoxExporterDescription.ReadOnly = true;
            this._TextBoxExporterDescription.Size = new System.Drawing.Size(290, 170);
            this._TextBoxExporterDescription.TabIndex = 1;
            // 
            // _TextBoxExporterName
            // 
            this._TextBoxExporterName.Location = new System.Drawing.Point(6, 19);
            this._TextBoxExporterName.Name = "_TextBoxExporterName";
            this._TextBoxExporterName.ReadOnly = true;
            this._TextBoxExporterName.Size = new System.Drawing.Size(290, 20);
            this._TextBoxExporterName.TabIndex = 0;
            // 
            // SM_ExportWizardPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.Controls.Add(this.sM_GroupBox1);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this._InfoPanel);
            this.Name = "SM_ExportWizardPage";
            this.Size = new System.Drawing.Size(636, 407);
            this.Load += new System.EventHandler(this.EventHandler_Load);
            this.groupBox1.ResumeLayout(false);
            this.sM_GroupBox1.ResumeLayout(false);
            this.sM_GroupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
