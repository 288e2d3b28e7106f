/*
 * Pop-up built on SM_PopUpDraft that offers two choices: reuse an existing relation picked from a
 * combo box, or create a new one. The combo box is enabled only while the existing-relation option
 * is checked.
 */
using WelleVan.Core.Controls.Popups;

namespace WelleVan.MilaVo.Controls.Maincontrols {
    public partial class SM_CreateRelationLinePopUp : SM_PopUpDraft {
        #region Konstruktoren

        public SM_CreateRelationLinePopUp() {
            // The designer checks the existing-relation option at startup, so the combo box starts
            // enabled.
            InitializeComponent();
        } //SM_CreateRelationLinePopUp()

        #endregion


        #region Eventhandler

        #region RadioButton_CheckedChanged
        /// <summary>
        /// Handles CheckedChanged events for RadioButtons
        /// </summary>
        private void EventHandler_RadioButton_CheckedChanged(object sender, System.EventArgs e) {
            // Wired only to the existing-relation button, this runs both when that button gets
            // checked and when it is cleared.
            if (_RadioButtonExisting.Checked) {
                _RadioButtonNew.Checked = false;
                _ComboBoxExistingRelations.Enabled = true;
            } else {
                _RadioButtonExisting.Checked = false;
                _ComboBoxExistingRelations.Enabled = false;
            }
        }// RadioButton_CheckedChanged

        #endregion

        private void EventHandler_But_Abbrechen_Click(object sender, System.EventArgs e) {

        }

        #region ComboBoxExistingRelations_SelectedIndexChanged
        /// <summary>
        /// Handles SelectedIndexChanged of the existing relations list
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EventHandler_ComboBoxExistingRelations_SelectedIndexChanged(object sender, System.EventArgs e) {


        }

        #endregion

        #endregion Eventhandler
    }
}
