/*
 * Shows a wizard page where the user picks which tab page drafts of the current perspective to
 * export and where to save them. On load it takes the exporter chosen on the previous page, shows
 * its name in a read-only box and gives its extensions to the file chooser. The chooser starts in
 * the stored last export location or in My Documents, and a multi-select list is filled with the
 * perspective's drafts. Each selection or file change recomputes whether the chooser is enabled
 * and whether the wizard may finish, then asks the parent wizard to revalidate. The wizard reads
 * the results through the selected file name, the extension and the draft list.
 */
using CALDARIX.Controls.Forms;
using CALDARIX.Helpers;
using SocialMap;
using SocialMap.Core.Controls.Dialogs;
using SocialMap.Core.Controls.Subcontrols;
using SocialMap.Core.Data;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts;
using SocialMap.SocialMapPerspective2.Interfaces;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SocialMap.Core.Functions;

namespace SocialMap.SocialMapPerspective2.Exporter
{
	public class SM_WizardExporterTabpageList : SM_WizardPage
	{
		private System.ComponentModel.IContainer components = null;
		private GroupBoxCALDARIX groupBox1;
		private SocialMap.Core.Controls.Subcontrols.SM_ListBox _ListBoxTabPages;
		private InformationPanelCALDARIX _InfoPanel;
		private GroupBoxCALDARIX sm_fileChooserGroupBox;
		private FileSelectBoxCALDARIX sm_fileChooserBox;
		private GroupBoxCALDARIX sM_GroupBox1;
		private System.Windows.Forms.TextBox _TextBoxExporterName;
		private CALDARIX.Controls.DotNetBar.CheckBoxCALDARIX checkBox1;

		///<summary>
		/// Constructor
		///</summary>
		public SM_WizardExporterTabpageList()
		{
			base.sm_addLanguageFile("SocialMap.Core.Exporter.Wizard.lang.xml");
			InitializeComponent();
		}

		///<summary> 
		///Formular wird geladen 
		///</summary>
		///<param name="sender">The object sending the event</param>
		///<param name="e">Event data</param>
		private void SM_WizardExporterTabpageList_Load(object sender, System.EventArgs e)
		{
			//Daten setzen
			sm_setExporterData();
			sm_loadTabPages();
			// Finishing stays blocked after load; only sm_validate can enable it, once drafts are
			// selected and a file name exists.
			base.sm_canFinish = false;				//kann (noch) nicht fertig bestaetigt werden
			base.sm_parentWizard.sm_validate();	//prueft ob die Seite okay ist
		}
		
		///<summary> 
		///Aus gewähltem Provider (vorheriger Schritt) werden Daten geladen 
		///</summary>
		private void sm_setExporterData()
		{
			SM_ExportWizardPage expwizardpage = base.sm_previousPage as SM_ExportWizardPage;
			ISocialMapExporter exporter = expwizardpage.sm_selectedExporter;
			// With no exporter selected, the name box, the extensions and the start directory keep
			// their designer defaults.
			if (exporter == null) return;
			//exporternamen
			_TextBoxExporterName.Text = exporter.sm_exporterName;
			//Filenames
			sm_fileChooserBox.extensions = exporter.sm_extensions;
			string directory;
			// The stored location is looked up per current perspective; when nothing is stored,
			// the chooser falls back to My Documents.
			if (base.sm_data.sm_userData.sm_getAsString( SM_SystemVars.sm_export_lastdirectory.ToString(), this.sm_window.sm_currentPerspective ,out directory))
			{	
				sm_fileChooserBox.initialDirectory = directory;
			}
			else
			{
				sm_fileChooserBox.initialDirectory = SM_Enviroment.getMyDocumentsDirectory();
			}
		}

		///<summary>
		///sm_LoadTabpages
		///Tabpages in Liste laden
		///</summary>
		private void sm_loadTabPages()
		{
			// Without a window or an SM_SocialMapPerspective2, the list stays empty and the
			// chooser's enabled state is not touched here.
			if (this.sm_window == null || !(sm_window.sm_currentPerspective is SM_SocialMapPerspective2)) { return; }
			SM_SocialMapPerspective2 perspective = this.sm_window.sm_currentPerspective as SM_SocialMapPerspective2;
			List<SM_SocialMapTabPageDraft> tabpages = perspective.sm_workArea.sm_tabpages;			//alle vorhandenen holen
			for (int i = 0; i < tabpages.Count; i++)
			{
				tabpages[i].ToString();
				SM_SocialMapTabPageDraft tabpage = tabpages[i] as SM_SocialMapTabPageDraft;				
				// Each item shows the draft's text and icon and keeps the draft in sm_tag, so
				// sm_getExportingTabPages can hand it back. The list is sorted, so items appear by
				// text rather than in work area order.
				SM_ListBoxItem lbitem = new SM_ListBoxItem(tabpage.Text, tabpage.sm_icon);
				lbitem.sm_tag = tabpage;
				_ListBoxTabPages.Items.Add(lbitem);	
				_ListBoxTabPages.DisplayMember = "Text";			//nur den Text der Items anzeigen 	
				_ListBoxTabPages.Refresh();
			}
			perspective = null;
			tabpages = null;

			// With zero drafts the chooser is disabled, so no file can be chosen.
			sm_fileChooserBox.Enabled = _ListBoxTabPages.Items.Count > 0;		//nur wenn mindestens 1 tabpage enthalten ist anzeigen
		}

		/// <summary>
		/// Returns the chooser's file name, or an empty string (never null) when no file is chosen.
		/// </summary>
		public string sm_selectedFilename
		{
			get
			{
				if(sm_fileChooserBox!=null)
				{
					if(string.IsNullOrEmpty( sm_fileChooserBox.selectedFileName ) == false )
					{
						return sm_fileChooserBox.selectedFileName;
					}
				}
				return string.Empty;
			}
		}
		
		public FileExtensionData sm_selectedExtension
		{
			get
			{
				if (sm_fileChooserBox != null)
				{
					if (sm_fileChooserBox.selectedExtension != null)
					{
						return sm_fileChooserBox.selectedExtension;
					}
				}
				return null;
			}
		}
		
		///<summary>
		/// get selected TabPages of the ListBox 
		/// casted to SM_SocialMapTabPages
		///</summary>
		public System.Collections.Generic.List<SM_SocialMapTabPageDraft> sm_getExportingTabPages()
		{
			// An empty list is returned when nothing is selected.
			List<SM_SocialMapTabPageDraft> drafts = new List<SM_SocialMapTabPageDraft>();

			if (_ListBoxTabPages.SelectedItems != null && _ListBoxTabPages.SelectedItems.Count > 0)
			{
				//alle Tabpages holen
				for(int i = 0; i < _ListBoxTabPages.SelectedItems.Count; i++)
				{
					// Only items whose exact type is SM_ListBoxItem are considered; subclasses are
					// skipped.
					if (_ListBoxTabPages.SelectedItems[i].GetType() == typeof(SM_ListBoxItem))
					{
						SM_ListBoxItem item = (SM_ListBoxItem)_ListBoxTabPages.SelectedItems[i];
						//Tag-Objekt direkt herausholen und prüfen ob es ein draft ist,
						//falls ich mich ausnahmsweise mal irre darf es keinen Crash geben sondern nur zu falschen Ergebnis kommen :-)
						Type objType = item.sm_tag.GetType();
						if (item != null)
						{
							// Accepts a tag whose type is the draft type or a direct subclass of
							// it; a class two levels below the draft type fails both checks and is
							// skipped.
							if (objType.BaseType == typeof(SM_SocialMapTabPageDraft) || objType == typeof(SM_SocialMapTabPageDraft))
							{
								drafts.Add( (SM_SocialMapTabPageDraft)item.sm_tag );
							}
						}						
					}
				}
			}
			return drafts;
		}
		
		private void _ListBoxTabPages_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			sm_validate();
		}

		private void sm_validate()
		{
			// Because && binds tighter than ||, the chooser is enabled whenever at least one item
			// is selected.
			sm_fileChooserBox.Enabled = _ListBoxTabPages.SelectedItem != null && _ListBoxTabPages.SelectedItem is SM_SocialMapTabPageDraft || _ListBoxTabPages.SelectedItems != null && _ListBoxTabPages.SelectedItems.Count > 0;
			// For example, with two drafts selected but no file chosen, sm_canFinish is false.
			base.sm_canFinish = sm_fileChooserBox.Enabled && string.IsNullOrEmpty( sm_fileChooserBox.selectedFileName ) == false;
			base.sm_parentWizard.sm_validate();
		}

		//filename changed
		private void EventHandler_fileChooserBox_fileLocationChanged(object sender, System.EventArgs e)
		{
			sm_validate();
			//last export location will be the next suggestion 
			base.sm_data.sm_userData.SM_Set(SM_SystemVars.sm_export_lastdirectory.ToString(), sm_fileChooserBox.selectedFileName, sm_window.sm_currentPerspective, false);
		}

		///<summary>
		/// Clean up any resources being used.
		///</summary>
		///<param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// The designer container is disposed only on an explicit Dispose, not from a
			// finalizer.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Designer generierter Code
		///<summary> 
		///Required method for Designer support - do not modify 
		///the contents of this method with the code editor.
		///</summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.sm_fileChooserBox = new CALDARIX.Controls.Forms.FileSelectBoxCALDARIX();
			this.groupBox1 = new CALDARIX.Controls.Forms.GroupBoxCALDARIX();
			this._ListBoxTabPages = new SocialMap.Core.Controls.Subcontrols.SM_ListBox();
			this._InfoPanel = new CALDARIX.Controls.Forms.InformationPanelCALDARIX();
			this.sm_fileChooserGroupBox = new CALDARIX.Controls.Forms.GroupBoxCALDARIX();
			this.sM_GroupBox1 = new CALDARIX.Controls.Forms.GroupBoxCALDARIX();
			this._TextBoxExporterName = new System.Windows.Forms.TextBox();
			this.checkBox1 = new CALDARIX.Controls.DotNetBar.CheckBoxCALDARIX();
			this.groupBox1.SuspendLayout();
			this.sm_fileChooserGroupBox.SuspendLayout();
			this.sM_GroupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// sm_fileChooserBox
			// 
			this.sm_fileChooserBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.sm_fileChooserBox.Location = new System.Drawing.Point(6, 19);
			this.sm_fileChooserBox.Name = "sm_fileChooserBox";
			this.sm_fileChooserBox.fileSelectType = CALDARIX.Controls.Forms.FileSelectType.SaveFile;
			this.sm_fileChooserBox.Size = new System.Drawing.Size(293, 28);
			this.sm_fileChooserBox.TabIndex = 1;
			this.sm_fileChooserBox.fileLocationChanged += new System.EventHandler(this.EventHandler_fileChooserBox_fileLocationChanged);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this._ListBoxTabPages);
			this.groupBox1.Location = new System.Drawing.Point(3, 56);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(311, 340);
			this.groupBox1.translationKey = "tabpagesgroupbox";
			this.groupBox1.translationNameSpace = "socialmap.dialogwizard.export.page2";
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "tabpages";
			// 
			// _ListBoxTabPages
			// 
			this._ListBoxTabPages.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this._ListBoxTabPages.FormattingEnabled = true;
			this._ListBoxTabPages.Location = new System.Drawing.Point(6, 19);
			this._ListBoxTabPages.Name = "_ListBoxTabPages";
			this._ListBoxTabPages.ScrollAlwaysVisible = true;
			this._ListBoxTabPages.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
			this._ListBoxTabPages.Size = new System.Drawing.Size(299, 316);
			this._ListBoxTabPages.Sorted = true;
			this._ListBoxTabPages.TabIndex = 0;
			this._ListBoxTabPages.SelectedIndexChanged += new System.EventHandler(this._ListBoxTabPages_SelectedIndexChanged);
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
			this._InfoPanel.Size = new System.Drawing.Size(638, 50);
			this._InfoPanel.informationType = CALDARIX.Controls.Forms.InformationPanelTypes.Info;
			this._InfoPanel.translationKey = "info";
			this._InfoPanel.translationNameSpace = "socialmap.dialogwizard.export.page2";
			this._InfoPanel.TabIndex = 3;
			// 
			// sm_fileChooserGroupBox
			// 
			this.sm_fileChooserGroupBox.Controls.Add(this.sm_fileChooserBox);
			this.sm_fileChooserGroupBox.Location = new System.Drawing.Point(320, 336);
			this.sm_fileChooserGroupBox.Name = "sm_fileChooserGroupBox";
			this.sm_fileChooserGroupBox.Size = new System.Drawing.Size(305, 60);
			this.sm_fileChooserGroupBox.translationKey = "filechosegroupbox";
			this.sm_fileChooserGroupBox.translationNameSpace = "socialmap.dialogwizard.export.page2";
			this.sm_fileChooserGroupBox.TabIndex = 5;
			this.sm_fileChooserGroupBox.TabStop = false;
			this.sm_fileChooserGroupBox.Text = "filechoser";
			// 
			// sM_GroupBox1
			// 
			this.sM_GroupBox1.Controls.Add(this._TextBoxExporterName);
			this.sM_GroupBox1.Location = new System.Drawing.Point(320, 65);
			this.sM_GroupBox1.Name = "sM_GroupBox1";
			this.sM_GroupBox1.Size = new System.Drawing.Size(311, 51);
			this.sM_GroupBox1.translationKey = "groupboxexporterinfo";
			this.sM_GroupBox1.translationNameSpace = "socialmap.dialogwizard.export.page1";
			this.sM_GroupBox1.TabIndex = 2;
			this.sM_GroupBox1.TabStop = false;
			this.sM_GroupBox1.Text = "exporterinfo";
			// 
			// _TextBoxExporterName
			// 
			this._TextBoxExporterName.Location = new System.Drawing.Point(6, 19);
			this._TextBoxExporterName.Name = "_TextBoxExporterName";
			this._TextBoxExporterName.ReadOnly = true;
			this._TextBoxExporterName.Size = new System.Drawing.Size(290, 20);
			this._TextBoxExporterName.TabIndex = 0;
			// 
			// checkBox1
			// 
			this.checkBox1.AutoSize = true;
			this.checkBox1.Location = new System.Drawing.Point(326, 313);
			this.checkBox1.Name = "_checkBox";
			this.checkBox1.Size = new System.Drawing.Size(101, 17);
			this.checkBox1.translationKey = "openaftercreate";
			this.checkBox1.translationNameSpace = "socialmap.dialogwizard.export.page2";
			this.checkBox1.TabIndex = 6;
			this.checkBox1.Text = "openaftercreate";
			this.checkBox1.Visible = false;
			// 
			// SM_WizardExporterTabpageList
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.checkBox1);
			this.Controls.Add(this.sM_GroupBox1);
			this.Controls.Add(this.sm_fileChooserGroupBox);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this._InfoPanel);
			this.Name = "SM_WizardExporterTabpageList";
			this.Size = new System.Drawing.Size(638, 409);
			this.Load += new System.EventHandler(this.SM_WizardExporterTabpageList_Load);
			this.groupBox1.ResumeLayout(false);
			this.sm_fileChooserGroupBox.ResumeLayout(false);
			this.sM_GroupBox1.ResumeLayout(false);
			this.sM_GroupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
        #endregion
	}
}
