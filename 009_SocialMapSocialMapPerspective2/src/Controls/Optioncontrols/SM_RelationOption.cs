/*
 * Options panel for relation display settings: the relation state size, emotional relations on the
 * genogram, and relating copies on paste. On Load it fills its controls once from the
 * perspective's work area, and any change event marks the panel as changed. sm_save writes the
 * three settings through the base class only when something changed. sm_socialmapPerspective must
 * be set before the panel loads, because sm_create reads the work area through it.
 */
namespace SocialMap.SocialMapPerspective2.Controls.Optioncontrols {
	using System;
    using System.Windows.Forms;

	using CALDARIX.Helpers;

    using SocialMap.Core.Controls.Dialogs;

    using SocialMap.SocialMapPerspective2.Functions;
	
	public partial class SM_RelationOption : SM_OptionsPanel {
        private bool _sm_isChanged = false;
        private bool _sm_isCreated = false;

		#region Constructor		
        /// <summary>
        /// The tooltip is stored before InitializeComponent because the designer code hands
        /// _sm_tooltip to each label.
        /// </summary>
        public SM_RelationOption(ToolTip t) {
            _sm_tooltip = t;

            Language.LoadFile("SocialMap.SocialMapPerspective.Optioncontrols.SM_RelationOption.lang.xml", false);

			InitializeComponent();
		}		
		#endregion
		
		#region Properties
            public override bool sm_isChanged { get { return _sm_isChanged; } }
            public SM_SocialMapPerspective2 sm_socialmapPerspective { get; set; }
		#endregion
		
		#region Public methods
            public override bool sm_save() {
                if (_sm_isChanged == false) { return true; }

                // Setting names and values are paired by position, so both arrays must keep the
                // same order.
                string[] types = { SM_SocialMapSettings.RelationLineStateSize.ToString(),
                                   SM_SocialMapSettings.ShowEmotionalRelationOnGenogram.ToString(),
                                   SM_SocialMapSettings.CreateCopyRelationOnPasteObjekt.ToString()
                };

                object[] newValues = { this._comboBoxRelationTypesSize.SelectedItem,
                                        this._CheckBoxShowEmotionalRelationsOnGenogram.Checked,
                                        this._checkBoxRelateOnPaste.Checked
                };

                return base.sm_save(types, newValues, true);                
            }

            private void EventHandler_CheckedChanged(object sender, EventArgs e) {
                _sm_isChanged = true;
            }

            private void EventHandler_Load(object sender, EventArgs e) {
                this.sm_create();
            }

            public override bool sm_create() {
                if (_sm_isCreated == false) {
                    _comboBoxRelationTypesSize.SelectedItem    = sm_socialmapPerspective.sm_workArea.sm_relationStateSize.ToString();
                    _comboBoxRelationTypesSize.Text            = sm_socialmapPerspective.sm_workArea.sm_relationStateSize.ToString();
                    _CheckBoxShowEmotionalRelationsOnGenogram.Checked = sm_socialmapPerspective.sm_workArea.sm_showEmotionalRelationsOnGenogram;
                    _checkBoxRelateOnPaste.Checked             = sm_socialmapPerspective.sm_workArea.sm_createCopyRelationOnPasteObjekt;
                    // Filling the controls fires their changed events, so the flag is reset here;
                    // otherwise an untouched panel would save.
                    _sm_isChanged = false;
                }

                // Once this is set, later loads leave the controls alone and keep the user's
                // edits.
                _sm_isCreated = true;
                
                return true;
            }

            private void EventHandler_comboBox1_SelectedIndexChanged(object sender, EventArgs e) {
                _sm_isChanged = true;
            }
        #endregion
	}
}
