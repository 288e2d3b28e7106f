/*
 * Lets the user pick one relation type from a combo box and returns its definition through
 * sm_selectedRelationTypeDefinition. OK starts disabled in the designer and becomes enabled once
 * the combo box has a selection. Losing activation is handled the same way as pressing Cancel, so
 * a click elsewhere ends the choice without a selection.
 */
using System;
using CALDARIX.Controls.DotNetBar;
using SocialMap.Core.Controls.Popups;
using SocialMap.SocialMapPerspective2.Models;

namespace SocialMap.SocialMapPerspective2.Controls.Popups
{
    public partial class SM_PropertyWindowRelationTypesPopUp : SM_PopUpDraft
    {

        #region class methods

        public SM_PropertyWindowRelationTypesPopUp()
        {
            sm_addLanguageFile(@"SocialMap.Core.Controls.Subcontrols.SM_PropertyWindowRelationTypesPopUp.lang.xml");
            InitializeComponent();
            // Subscribed after InitializeComponent. Any deactivation, such as focus moving to
            // another window, runs the cancel path.
            this.Deactivate += EventHandler_Deactivate;
        }

        #endregion
        
        #region properties

        public SM_RelationTypeDefinition sm_selectedRelationTypeDefinition
        {
            get
            {
                // Only items of type ComboBoxItemCALDARIX carry a relation type; with any other item,
                // or none selected, the result is null.
                if (_comboBoxRelationtypes.SelectedItem is ComboBoxItemCALDARIX)
                {
                    return ((ComboBoxItemCALDARIX)_comboBoxRelationtypes.SelectedItem).Source as SM_RelationTypeDefinition;
                }
                else
                {
                    return null;
                }
            }
        }

        #endregion

        #region private class methods

        #region event handling

        private void EventHandler_comboBoxRelationtypes_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, and that keeps OK disabled.
            _buttonOk.Enabled = _comboBoxRelationtypes.SelectedIndex >= 0;
        }

        private void EventHandler_Deactivate(object sender, EventArgs e)
        {
            sm_onCancelButtonClick();
        }

        #endregion

        #endregion

    }

}
