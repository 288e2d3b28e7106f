/*
 * A modal dialog that lets the user pick a history phase and write a note before a case is saved.
 * The caller must set sm_socialmapPerspective and sm_historyController before the form loads. On
 * Load, the phase combo box is filled from the perspective's history data and the current phase is
 * preselected. The note is then copied from the controller into the text box. Only when OK is
 * pressed are the trimmed note and the chosen phase written back to the controller. An optional
 * export check box stays hidden and disabled unless sm_showExportCheckBox is set.
 */
using CALDARIX.Controls.DotNetBar;
using CALDARIX.Functions;
using SocialMap.Core.Controls.Dialogs.Drafts;
using SocialMap.SocialMapPerspective2.Data;
using SocialMap.SocialMapPerspective2.Interfaces;
using SocialMap.SocialMapPerspective2.Models;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace SocialMap.SocialMapPerspective2.Controls.Dialogs
{
    public partial class SM_DialogCaseSave : SM_DialogDraft,IxSocialMapPerspective
    {
        /// <summary>
        /// Declared with new, so this value hides the base dialog's constant only when accessed
        /// through this type.
        /// </summary>
        public new const string MODULENAME = "SaveWindow";
        /// <summary>
        /// Returns the current text box content with leading and trailing white space removed, so a
        /// note of only spaces yields an empty string.
        /// </summary>
        public string sm_historyInformationText
        {
            get
            {
                return this._TextBoxHistoryInformation.Text.Trim();
            }
        }
        public SM_HistoryModel sm_historyController { get; set; }
        public SM_CaseModel sm_caseController { get; set; }

        public SM_SocialMapPerspective2 sm_socialmapPerspective { get; set; }
        /// <summary>
        /// Null until sm_socialmapPerspective is assigned, and the phase list reads through it, so
        /// the dialog cannot load before that.
        /// </summary>
        public SM_SocialMapPerspectiveData sm_perspectiveData 
        { 
            get
            {
                if (sm_socialmapPerspective != null)
                    return sm_socialmapPerspective.sm_perspectiveData;
                else
                    return null;
            }
        }

        public SM_DialogCaseSave()
        {
            // The language file is registered before InitializeComponent, which assigns
            // translation keys to the controls.
            this.sm_addLanguageFile("SocialMap.Core.Controls.Dialogs.SM_DialogCaseSave.lang.xml");
            this.InitializeComponent();

            // The picture box is added to the component container so that Dispose, which disposes
            // components, also disposes it.
            this.components.Add(_PictureBoxHistoryPhase);
        }
        /// <summary>
        /// Each history phase becomes an item that shows its text, keeps the phase model in Tag and
        /// its guid in Name, and carries an icon scaled to the item height of 14. The item whose
        /// guid matches the controller's current phase is selected; if several match, the last one
        /// wins. If nothing matches, no item is selected.
        /// </summary>
        private void sm_fillHistoryPhaseCombobox()
        {
            ComboBoxItemCALDARIX item;
            foreach (SM_HistoryPhaseModel historyPhase in this.sm_perspectiveData.sm_historyData.sm_controllerHistoryPhases)
            {
                item = new ComboBoxItemCALDARIX(historyPhase.sm_text);
                item.Tag = historyPhase;
                item.Name = historyPhase.sm_guid;
                item.Image = GraphicFunctions.getIcon(historyPhase.sm_image,this._comboBoxHistoryPhases.ItemHeight);
                this._comboBoxHistoryPhases.Items.Add(item);
                if (this.sm_historyController != null && this.sm_historyController.sm_phase != null &&
                    this.sm_historyController.sm_phase.sm_guid == historyPhase.sm_guid)
                    this._comboBoxHistoryPhases.SelectedItem = item;
            }
            item = null;
            // Focus moves to the note field so the user can type straight away after the list is
            // filled.
            _TextBoxHistoryInformation.Focus();
            _TextBoxHistoryInformation.Select();
        }
        #region EventHandling - METHODS

        /// <summary>
        /// Order matters: the list must be filled before the icon sync runs, because the icon sync
        /// only shows an image for a selected item. The note is loaded from the controller after
        /// that.
        /// </summary>
        private void EventHandler_Load(object sender, EventArgs e)
        {
            this.EventHandler_CheckBoxExport_TextChanged(sender, e);
            this.sm_fillHistoryPhaseCombobox();
            this.EventHandler_comboBoxHistoryPhases_SelectedIndexChanged(sender, e);
            this._TextBoxHistoryInformation.Text = this.sm_historyController.sm_saveNotice;
            this.sm_showLoadingTime();
        }

        #endregion

        #region exportcheckbox

        /// <summary>
        /// The getter reports Enabled, but the setter drives Visible, Checked and Enabled together.
        /// Setting true therefore shows the box already ticked, and setting false hides and unticks
        /// it.
        /// </summary>
        [DefaultValue(false)]
        public bool sm_showExportCheckBox
        {
            get
            {
                return this._CheckBoxExport.Enabled;
            }
            set
            {
                this._CheckBoxExport.Visible = this._CheckBoxExport.Checked = this._CheckBoxExport.Enabled = value;
            }
        }

        public bool sm_isExportCheckBoxChecked
        {
            get
            {
                return this._CheckBoxExport.Checked;
            }
            set
            {
                this._CheckBoxExport.Checked = value;
            }
        }
        #endregion

        #region EventHandling METHODS
        /// <summary>
        /// Writes the trimmed note and the selected phase back to the controller. If no phase is
        /// selected, the controller keeps its phase.
        /// </summary>
        protected override bool sm_onOkButtonClick()
        {
            this.sm_historyController.sm_saveNotice = this._TextBoxHistoryInformation.Text.Trim();
            if (this._comboBoxHistoryPhases.SelectedItem is ComboBoxItemCALDARIX)
                this.sm_historyController.sm_phase = (this._comboBoxHistoryPhases.SelectedItem as ComboBoxItemCALDARIX).Tag as SM_HistoryPhaseModel;            
            return true;
        }

        private void EventHandler_TextboxHistoryInformation_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape behaves like the Cancel button; the handler is called with null sender and
            // event args.
            if (e.KeyData == Keys.Escape) this.EventHandler_ButtonCancel_Click(null, null);
        }
        private void EventHandler_comboBoxHistoryPhases_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Copies the selected item's icon into the picture box next to the list. When no item
            // is selected, the previous image is left in place.
            if (this._comboBoxHistoryPhases.SelectedItem != null && this._comboBoxHistoryPhases.SelectedItem is ComboBoxItemCALDARIX)
                this._PictureBoxHistoryPhase.BackgroundImage = (this._comboBoxHistoryPhases.SelectedItem as ComboBoxItemCALDARIX).Image;
        }

        private void EventHandler_CheckBoxExport_TextChanged(object sender, EventArgs e)
        {
        }
        #endregion
    }
}
