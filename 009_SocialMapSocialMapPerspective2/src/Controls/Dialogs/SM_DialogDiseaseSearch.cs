/*
 * Lets the user pick a disease by name or by code in two linked combo boxes, both bound to one
 * table with display and value columns swapped. On load, sm_fillComboBoxes binds the disease table
 * from sm_data, and the archive button is enabled only when the archive file exists. Each box's
 * selection handler sets the other box, and a shared flag stops the two handlers from calling each
 * other back. The archive button reads the archive XML once into SM_ArchivDataSet, rebinds both
 * boxes to its first table and then disables itself.
 */
using CALDARIX.Helpers;
using SocialMap.Core.Functions;
using System;
using System.Data;
using System.IO;
using System.Xml;

namespace SocialMap.SocialMapPerspective2.Controls.Dialogs
{
    /// <summary>
    /// Diese Klasse  zeigt einen Dialog zur Erkrankungsauswahl an.
    /// </summary>
    public partial class SM_DialogDiseaseSearch : Core.Controls.Dialogs.Drafts.SM_DialogDraft
    {
        /// <summary>
        /// Binds only when sm_data, its disease table and both columns "icd10" and "name" exist;
        /// otherwise the boxes keep whatever binding they had. The ID box reuses the name box's
        /// source with the members swapped, so its SelectedValue is a name: a row ("J45", "Asthma")
        /// shows "J45" in the ID box and "Asthma" in the name box.
        /// </summary>
        public void sm_fillComboBoxes()
        {
            if (sm_data == null)
                return;
            if (sm_data.SM_GetKrankheiten == null)
                return;

            if (sm_data.SM_GetKrankheiten.Columns.Contains("icd10") && sm_data.SM_GetKrankheiten.Columns.Contains("name"))
            {
                _comboBoxSelectDiseaseName.DataSource = sm_data.SM_GetKrankheiten;
                _comboBoxSelectDiseaseName.DisplayMember = "name";
                _comboBoxSelectDiseaseName.ValueMember = "icd10";

                // No entry is selected. An empty Text alone would leave the first entry selected, so
                // picking it would change nothing and both boxes would stay empty.
                _comboBoxSelectDiseaseName.SelectedIndex = -1;

                _comboBoxSelectIDC.DataSource = _comboBoxSelectDiseaseName.DataSource;
                _comboBoxSelectIDC.DisplayMember = _comboBoxSelectDiseaseName.ValueMember;
                _comboBoxSelectIDC.ValueMember = _comboBoxSelectDiseaseName.DisplayMember;

                _comboBoxSelectIDC.SelectedIndex = -1;

                // Removing the handler before adding it keeps a single subscription when this
                // method runs again; removing a handler that is not attached does nothing.
                _comboBoxSelectDiseaseName.SelectedIndexChanged -= EventHandler_ComboBoxDisease_SelectedIndexChanged;
                _comboBoxSelectDiseaseName.SelectedIndexChanged -= EventHandler_ComboBoxDisease_SelectedIndexChanged;
                _comboBoxSelectDiseaseName.SelectedIndexChanged += EventHandler_ComboBoxDisease_SelectedIndexChanged;

                _comboBoxSelectIDC.SelectedIndexChanged -= EventHandler_ComboBoxICD_SelectedIndexChanged;
                _comboBoxSelectIDC.SelectedIndexChanged -= EventHandler_ComboBoxICD_SelectedIndexChanged;
                _comboBoxSelectIDC.SelectedIndexChanged += EventHandler_ComboBoxICD_SelectedIndexChanged;

            }
        }

        /// <summary>
        /// Enabled only for a set archive name whose file exists in the language directory.
        /// </summary>
        private void sm_setEnableArchivButton()
        {
            this._buttonLoadArchiv.Enabled = _ArchivDatei != null && File.Exists(Path.Combine(sm_language.languageDirectory, _ArchivDatei));
        }
        /// <summary>
        /// The boxes are filled first, then the archive button is set from the file check.
        /// </summary>
        protected override void sm_onLoad()
        {
            sm_fillComboBoxes();
            sm_setEnableArchivButton();
        }

        /// <summary>
        /// True while one handler is setting the other box, so the SelectedIndexChanged this raises
        /// on the other box returns at once instead of writing back.
        /// </summary>
        private bool _selectedIndexChanged = false;
        private void EventHandler_ComboBoxDisease_SelectedIndexChanged(object sender, EventArgs e)
        {
            // An empty text, as after SelectedIndex -1, leaves the ID box untouched.
            if (string.IsNullOrEmpty(this._comboBoxSelectDiseaseName.Text))
                return;
            if (_selectedIndexChanged)
                return;

            this.sm_useWaitCursor = true;

            _selectedIndexChanged = true;
            // The ID box's value member is the name, so this selects the row with that name, e.g.
            // "Asthma" selects the row showing "J45". If the ID box's text is still empty
            // afterwards, the code is taken from this box's SelectedValue instead.
            this._comboBoxSelectIDC.SelectedValue = this._comboBoxSelectDiseaseName.Text;
            if (string.IsNullOrEmpty(this._comboBoxSelectIDC.Text))
                if (_comboBoxSelectDiseaseName.SelectedValue != null)
                    this._comboBoxSelectIDC.Text = _comboBoxSelectDiseaseName.SelectedValue.ToString();
            _selectedIndexChanged = false;

            this.sm_useWaitCursor = false;
        }

        private void EventHandler_ComboBoxICD_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(this._comboBoxSelectIDC.Text))
                return;
            if (_selectedIndexChanged)
                return;

            this.sm_useWaitCursor = true;

            _selectedIndexChanged = true;
            // The name box's value member is the code, so the picked code selects its row; Update
            // repaints the name box at once.
            this._comboBoxSelectDiseaseName.SelectedValue = this._comboBoxSelectIDC.Text;
            this._comboBoxSelectDiseaseName.Update();
            _selectedIndexChanged = false;

            this.sm_useWaitCursor = false;
        }

        /// <summary>
        /// Update repaints the bar at once, as the load runs on the UI thread and the bar would
        /// otherwise be drawn only after it ends.
        /// </summary>
        private void sm_performStep()
        {
            progressBar1.PerformStep();
            progressBar1.Update();
        }
        private void EventHandler_Button_Archiv_Click(object sender, EventArgs e)
        {
            sm_useWaitCursor = true;

            progressBar1.Visible = true;

            try
            {
                // Rechecks that the archive file still exists before it is opened.
                sm_setEnableArchivButton();
                if (!this._buttonLoadArchiv.Enabled)
                    return;

                // The archive is read only once; while SM_ArchivDataSet is set, a further click
                // reads and rebinds nothing. Dispose releases this set and its first table.
                if (SM_ArchivDataSet == null)
                {
                    SM_ArchivDataSet = new DataSet();

                    using (StreamReader streamReader = new StreamReader(Path.Combine(sm_language.languageDirectory, _ArchivDatei), System.Text.Encoding.Default))
                    {
                        sm_performStep();
                        XmlReaderSettings xmlReaderSettings = new XmlReaderSettings();
                        // DTDs in the archive are skipped and no external resources are resolved
                        // while reading.
                        xmlReaderSettings.DtdProcessing = DtdProcessing.Ignore;
                        xmlReaderSettings.XmlResolver = null;
                        using (XmlReader xmlReader = XmlReader.Create(streamReader, xmlReaderSettings))
                        {
                            SM_ArchivDataSet.ReadXml(xmlReader);
                        }
                        sm_performStep();
                        sm_performStep();
                    }

                    // Only a first table with both "valuemember" and "displaymember" columns
                    // replaces the bindings; any other file leaves the boxes on the disease table.
                    if (SM_ArchivDataSet.Tables.Count > 0)
                    {
                        if (SM_ArchivDataSet.Tables[0].Columns.Contains("valuemember") && SM_ArchivDataSet.Tables[0].Columns.Contains("displaymember"))
                        {
                            // Each box is unbound and its members cleared before rebinding, so the
                            // old member names are not resolved against the new table; the new
                            // members are then set before DataSource, so they apply as soon as the
                            // table is bound.
                            this._comboBoxSelectIDC.DataSource = null;
                            this._comboBoxSelectIDC.DisplayMember = "";
                            this._comboBoxSelectIDC.ValueMember = "";
                            sm_performStep();

                            this._comboBoxSelectDiseaseName.DataSource = null;
                            this._comboBoxSelectDiseaseName.DisplayMember = "";
                            this._comboBoxSelectDiseaseName.ValueMember = "";
                            sm_performStep();

                            this._comboBoxSelectDiseaseName.SuspendLayout();
                            this._comboBoxSelectDiseaseName.DisplayMember = "displaymember";
                            this._comboBoxSelectDiseaseName.ValueMember = "valuemember";
                            this._comboBoxSelectDiseaseName.DataSource = SM_ArchivDataSet.Tables[0];
                            sm_performStep();
                            this._comboBoxSelectDiseaseName.SelectedIndex = -1;
                            this._comboBoxSelectDiseaseName.PerformLayout();
                            this._comboBoxSelectDiseaseName.ResumeLayout(false);
                            sm_performStep();

                            this._comboBoxSelectIDC.SuspendLayout();
                            // As with the disease table, the ID box shows the value column and
                            // uses the display column as its value, which keeps both handlers'
                            // cross lookups working.
                            this._comboBoxSelectIDC.DisplayMember = "valuemember";
                            this._comboBoxSelectIDC.ValueMember = "displaymember";
                            this._comboBoxSelectIDC.DataSource = SM_ArchivDataSet.Tables[0];
                            sm_performStep();
                            this._comboBoxSelectIDC.SelectedIndex = -1;
                            this._comboBoxSelectIDC.PerformLayout();
                            this._comboBoxSelectIDC.ResumeLayout(false);
                            sm_performStep();

                            sm_performStep();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged and shown to the user, and the dialog stays open.
                DebugLogbook.write(ex);
                SM_MessageBoxFunctions.showMessageBox(ex);
            }

            // Once this point is reached, the button stays disabled, so the archive is not applied
            // again in this dialog.
            this._buttonLoadArchiv.Enabled = false;

            progressBar1.Visible = false;

            sm_useWaitCursor = false;
        }

        private void EventHandler_Button_Neu_Click(object sender, EventArgs e)
        {
        }
    }
}
