using System;


namespace SocialMap.Core.Controls.Popups
{
    /// <summary>
    /// Die PopUp-Klasse.
    /// </summary>
    public partial class SM_CreateRelationLinePopUp : SM_PopUpDraft
    {
        /// <summary>
        /// Konstruktor für das PopUp.
        /// </summary>
       
        public SM_CreateRelationLinePopUp()
        {
            // The designer sets the existing option checked before wiring this handler, so it does
            // not run at startup. The combo box relies on its default enabled state to match.
            this.InitializeComponent();
        }
        /// <summary>
        /// Only the existing-relation button is wired to this handler. It fires both when that
        /// button gets checked and when it loses the check, so one handler covers both states.
        /// </summary>
        private void EventHandler_RadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (_RadioButtonExisting.Checked)
            {
                _RadioButtonNew.Checked = false;
                // The drop-down accepts a choice only while the existing option is selected.
                _ComboBoxExistingRelations.Enabled = true;
            }
            else
            {
                _RadioButtonExisting.Checked = false;
                _ComboBoxExistingRelations.Enabled = false;
            }
        }

        /// <summary>
        /// OnClick-Handler.
        /// </summary>
        /// <param name="sender">Das auslösende Objekt.</param>
        /// <param name="e">Ereignisargumente.</param>
        private void EventHandler_But_Abbrechen_Click(object sender, EventArgs e)
        {
           
        }
               
        /// <summary>
        /// Raised when the SelectedIndexChanged event is raised for _ComboBoxExistingRelations
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">A <see cref="EventArgs"/> that contains the event data.</param>
        private void EventHandler_ComboBoxExistingRelations_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

    
    }
}
