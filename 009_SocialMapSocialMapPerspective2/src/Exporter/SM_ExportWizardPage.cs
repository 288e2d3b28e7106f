/*
 * Fills a wizard page with the exporter plugins that fit the current case state and links the
 * chosen exporter's own wizard pages after this one. On load, the plugin loader supplies
 * initialized ISocialMapExporter instances. Those that are not showable or don't fit the
 * open/closed case are disposed, and the rest receive the window and go into the list box.
 * Selecting an entry shows its name and description, rebuilds the next/previous chain and asks the
 * parent wizard to revalidate.
 */
using SocialMap.SocialMapPerspective2.Interfaces;
using SocialMap.Core.Controls.Dialogs;
using SocialMap.Core.Functions;
using CALDARIX.Helpers;
using SocialMap.Core.Interfaces.Export;
namespace SocialMap.SocialMapPerspective2.Exporter { 
    public partial class SM_ExportWizardPage : SM_WizardPage {

        private void EventHandler_Load(object sender, System.EventArgs e) {
            this.ab_loadExporters();
        }

        private void ab_loadExporters() {
            System.Collections.Generic.List<CALDARIX.Interfaces.IPlugin> classes = PluginLoader.instance().getInitializedClasses(typeof(ISocialMapExporter));

            ISocialMapExporter exporter;

            for (int i = 0; i < classes.Count; i++) {
                // Each class is handled in its own try block. An exception from one exporter is
                // written to the debug log and shown to the user, and the loop then moves on to
                // the next class.
                try {
                    exporter = classes[i] as ISocialMapExporter;
                    if (exporter != null) {
                        if (exporter.sm_showable == false) {
                            exporter.Dispose();
                            continue;
                        }
                        //Export auf dem geöffneten 
                        if (this.sm_window.sm_currentPerspective is SocialMap.SocialMapPerspective2.SM_SocialMapPerspective2 && (this.sm_window.sm_currentPerspective as SocialMap.SocialMapPerspective2.SM_SocialMapPerspective2).sm_workArea.sm_isCaseOpen == false && exporter.sm_useOnOpenCase == true) {
                            // This is reached only when the current perspective is
                            // SM_SocialMapPerspective2, no case is open and the exporter has
                            // sm_useOnOpenCase set. For any other perspective type, both case
                            // checks are skipped.
                            exporter.Dispose();
                            continue;
                        }
                        //Export auf dem geschlossenen
                        if (this.sm_window.sm_currentPerspective is SocialMap.SocialMapPerspective2.SM_SocialMapPerspective2 && (this.sm_window.sm_currentPerspective as SocialMap.SocialMapPerspective2.SM_SocialMapPerspective2).sm_workArea.sm_isCaseOpen == true && exporter.sm_useOnClosedCase == true) {
                            exporter.Dispose();
                            continue;
                        }
                        // Only exporters that pass every filter receive the window and enter the
                        // list. The list box sorts them, and the page's Dispose later disposes
                        // them.
                        exporter.sm_window = this.sm_window;
                        this._ListBoxExporter.Items.Add(exporter);
                    }
                }
                catch (System.Exception e) {
                    DebugLogbook.write(e);
                    SM_MessageBoxFunctions.showMessageBox(e, true);
                }
            }

            if (this._ListBoxExporter.Items.Count > 0){
                this._ListBoxExporter.Select();
                this._ListBoxExporter.Focus();
                // Moving the index from -1 to 0 raises SelectedIndexChanged, which fills the name
                // and description boxes and chains the first exporter's pages.
                this._ListBoxExporter.SelectedIndex = 0;
            }
            else {
                // Repaints the page before the modal warning appears, since the list is empty.
                this.Update();
                System.Windows.Forms.MessageBox.Show(Language.GetText("socialmap.dialogwizard.export.message.noexporter"), Language.GetToolTipText("socialmap.dialogwizard.export.message.noexporter"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);

            }
        }

        public ISocialMapExporter sm_selectedExporter {
            get {
                return this._ListBoxExporter.SelectedItem as ISocialMapExporter;
            }
        }
        private void EventHandler_ListBoxExporter_SelectedIndexChanged(object sender, System.EventArgs e) {
            if (this.sm_selectedExporter != null) {
                ISocialMapExporter exporter = this.sm_selectedExporter;
                System.Collections.Generic.List<SM_WizardPage> pages = exporter.sm_wizardPages;
                this._TextBoxExporterName.Text = exporter.sm_exporterName;
                this._TextBoxExporterDescription.Text = exporter.sm_exporterDescription;

                // Example with pages A, B, C: this page's next becomes A and A's previous becomes
                // this page. Then A's next is B, B's previous is A and B's next is C, and C's
                // previous is B. Only C gets sm_canFinish set to true.
                if (pages != null && pages.Count > 0) {
                    for (int i = 0; i < pages.Count; i++) {
                        //Add Nextpage to the first Page
                        if (i == 0) {
                            base.sm_nextPage = pages[i];
                            pages[i].sm_previousPage = this;

                            if (i + 1 < pages.Count) {
                                pages[i].sm_nextPage = pages[i + 1];
                            }
                        }
                        else {
                            pages[i].sm_previousPage = pages[i - 1];
                            if (i + 1 < pages.Count) {
                                pages[i].sm_nextPage = pages[i + 1];
                            }
                        }
                    }
                    pages[pages.Count - 1].sm_canFinish = true;
                    this.sm_canFinish = false;
                    this.sm_parentWizard.sm_validate();
                }
                else {
                    // An exporter without pages of its own finishes from this page, so the next
                    // link is cleared and this page can finish.
                    base.sm_nextPage = null;
                    this.sm_canFinish = true;
                    this.sm_parentWizard.sm_validate();
                }
            }

        }
    }
}
