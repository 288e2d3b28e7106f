/*
 * Loads the current settings into the option controls once, records any user edit in a changed
 * flag, and writes the edited values back when saved. The Load event calls sm_create, which fills
 * the controls and then clears the flag. The event handlers set the flag again when the user edits
 * a control. sm_save does nothing while the flag is false. Otherwise it writes each setting in
 * turn and returns true only if every write it attempted succeeded.
 */
using System;
using System.Windows.Forms;

using CALDARIX.Helpers;
using SocialMap.Core.Functions;
using SocialMap.SocialMapPerspective2.Functions;

namespace SocialMap.SocialMapPerspective2.Controls.Optioncontrols {
    public partial class SM_MainOption : Core.Controls.Dialogs.SM_OptionsPanel {

        /// <summary>
        /// Registry value name for the chosen language. sm_create reads it and sm_save writes it.
        /// </summary>
        private const string LANGUAGE_REGISTRY_KEY = "Language";
        /// <summary>
        /// Init.
        /// </summary>
        /// <param name="t">Tooltip</param>
        public SM_MainOption(ToolTip t) {
            // Must be set before InitializeComponent, because the designer code copies
            // this._sm_tooltip into every label's toolTip.
            this._sm_tooltip = t;
            Language.LoadFile("SocialMap.SocialMapPerspective.Optioncontrols.SM_MainOption.lang.xml", false);
            InitializeComponent();
        }

        /// <summary>
        /// Holds the language stored in the registry, or the loaded language name if none is
        /// stored. sm_save compares the selection against it to skip an unchanged write.
        /// </summary>
        string _CurrentLanguageFromRegistry;
        /// <summary>
        /// Shows if data has been changed.
        /// </summary>
        public override bool sm_isChanged {
            get { return this._sm_isChanged; }
        }
        /// <summary>
        /// Reference to socialmap perspective.
        /// </summary>
        public SM_SocialMapPerspective2 sm_socialmapPerspective { get; set; }
        /// <summary>
        /// Saves the user decisions.
        /// </summary>
        /// <returns>True if the operation was successful.</returns>
        public override bool sm_save() {
            // When nothing was edited, nothing is written, including the reset of user settings.
            if (!sm_isChanged) {
                return true;
            }
           
            // Each result is kept in its own variable so that a failed write does not stop the
            // later writes. The results are combined at the end.
            bool containert = base.sm_save(SM_SocialMapSettings.UseContainerInContainer.ToString(), _CheckBoxAllowContainerInContainer.Checked);
            bool dateformat = base.sm_save(SM_SocialMapSettings.DateFormat.ToString(), _comboBoxDateFormat.Text);


            bool lang = true;
            // A null selection skips the write. The write is attempted only after canWriteUser
            // succeeds.
            if (_comboBoxAvailableLanguages.SelectedItem != null && _comboBoxAvailableLanguages.SelectedItem.ToString() != _CurrentLanguageFromRegistry) {
                lang = SM_Registry.canWriteUser() && SM_Registry.setUserValue(LANGUAGE_REGISTRY_KEY, _comboBoxAvailableLanguages.SelectedItem);
            }

            

            bool licenseUpdate = true;
            // The checkbox is enabled only when sm_create found this right together with a
            // registered, editable license. The value is written only if it differs from the one
            // read there. Checked is stored as 1 and unchecked as 0.
            if (base.sm_data.sm_userData.sm_currentUser.sm_existsRight("20B48278-3195-41CB-BAB8-B3C35E7EDC15")) {
                if (this._checkBoxLicenseUpdate.Enabled && this._checkBoxLicenseUpdate.Checked != this._previousValueLicenseUpdate) {
                    licenseUpdate = SM_Registry.setUserValue("NeedLicenseUpdate", (int)Convert.ToInt32(this._checkBoxLicenseUpdate.Checked));
                }
            }

            // Clearing happens after the container and date-format saves and before the
            // action-menu save. Its result is not part of the return value.
            if (this._checkBoxResetUserSettings.Checked) {
                base.sm_data.sm_userData.sm_clearSettings();
            }

            bool showactionmenu = base.sm_save(SM_SocialMapSettings.ShowActionMenuItems.ToString(), _checkBoxShowActionMenu.Checked);

            bool useUpdateChecker = true;
            
            // sm_create enabled this checkbox from the same administrator flag.
            if (this.sm_window.sm_updateManager.sm_isSocialMapAdministrator==true && this._checkBoxApplicationUpdate.Enabled) {
                useUpdateChecker = base.sm_data.sm_userData.SM_Set(SM_CoreSettings.ApplicationUpdateCheckOnStart.ToString(), this._checkBoxApplicationUpdate.Checked, null);
            }
            

            // Writes that were skipped keep their initial true, so they count as successes.
            if (containert && dateformat && lang && licenseUpdate && showactionmenu && useUpdateChecker) {
                return true;
            } else {
                return false;
            }
        }

        /// <summary>
        /// Shared by all four checkboxes.
        /// </summary>
        private void EventHandler_CheckedChanged(object sender, EventArgs e) {
            _sm_isChanged = true;
        }

        /// <summary>
        /// The license-update value as read in sm_create, kept so sm_save can tell whether the user
        /// changed it.
        /// </summary>
        bool _previousValueLicenseUpdate;
        bool _sm_isChanged;
        /// <summary>
        /// Stops a second sm_create call from overwriting edits the user has not yet saved.
        /// </summary>
        bool _sm_isCreated = false;

        /// <summary>
        /// Creates the control.
        /// </summary>
        /// <returns>True if operation was successful.</returns>
        public override bool sm_create() {
            if (!this._sm_isCreated) {
                this._CheckBoxAllowContainerInContainer.Checked = this.sm_socialmapPerspective.sm_workArea.sm_allowContainerInContainer;
                if (SM_Registry.canWriteUser()) {
                    if(!SM_Registry.getUserValueAsString(LANGUAGE_REGISTRY_KEY,out _CurrentLanguageFromRegistry)){
                        _CurrentLanguageFromRegistry=this.sm_data.sm_language.languageName;
                    }
                    this._comboBoxAvailableLanguages.Items.Clear();
                    this._comboBoxAvailableLanguages.Items.AddRange(
                        Language.getAvailableLanguages(base.sm_data.sm_language.languageMainDirectory)
                    );
                    this._comboBoxAvailableLanguages.SelectedText = _CurrentLanguageFromRegistry;
                    this._comboBoxAvailableLanguages.SelectedItem = _CurrentLanguageFromRegistry;
                    this._textBoxCurrentLoadedLanguage.Text = base.sm_data.sm_language.languageName;
                    this._comboBoxAvailableLanguages.Enabled = true;
                } else {
                    //language cant be changed. no write rights on registry.
                    this._comboBoxAvailableLanguages.Enabled = label1.Enabled = _labelLoadedLanguages.Enabled = _textBoxCurrentLoadedLanguage.Enabled= false;
                    this._comboBoxAvailableLanguages.Items.Add(this.sm_data.sm_language.languageName);
                    this._textBoxCurrentLoadedLanguage.Text = base.sm_data.sm_language.languageName;
                    this._labelLoadedLanguages.Text = base.sm_language.SM_GetText("socialmap.options.main.noregistrywriteright");
                    base.sm_tooltip.SetToolTip(this._labelLoadedLanguages, base.sm_language.SM_GetToolTipText("socialmap.options.main.noregistrywriteright"));
                }

                //dateformat
                this._comboBoxDateFormat.Items.Clear();
                this._comboBoxDateFormat.Items.AddRange(CALDARIX.Models.DateCALDARIX.sm_availableDateFormats);
                string currentDateFormat;
                // Falls back to "yyyy-mm" both when the setting is missing and when it is empty.
                if (base.sm_getSettingAsString(SM_SocialMapSettings.DateFormat.ToString(), out currentDateFormat)) {
                    if (String.IsNullOrEmpty(currentDateFormat)) {
                        currentDateFormat = "yyyy-mm";
                    }
                } else {
                    currentDateFormat = "yyyy-mm";
                }
                // Adds a stored format that is not in the predefined list, so that it can still be
                // selected.
                if (!this._comboBoxDateFormat.Items.Contains(currentDateFormat)) {
                    this._comboBoxDateFormat.Items.Add(currentDateFormat);
                }
                // This assignment raises the combo's change events, which set _sm_isChanged; the
                // flag is reset at the end of the method.
                this._comboBoxDateFormat.SelectedItem = this._comboBoxDateFormat.SelectedText = currentDateFormat;

                if (base.sm_data.sm_userData.sm_currentUser.sm_existsRight("20B48278-3195-41CB-BAB8-B3C35E7EDC15") && this.sm_license.isRegistered() && this.sm_license.sm_licenseEditable) {
                    this._labelLicenseUpdate.Enabled = this._checkBoxLicenseUpdate.Enabled = true;
                    int needUpdate=-1;
                    // Only a stored value of exactly 1 checks the box.
                    SM_Registry.getUserValueAsInt("NeedLicenseUpdate",out needUpdate);
                    this._previousValueLicenseUpdate = this._checkBoxLicenseUpdate.Checked = needUpdate==1;
                } else {
                    this._labelLicenseUpdate.Enabled = this._checkBoxLicenseUpdate.Enabled = false;
                }

                if (this.sm_window.sm_updateManager.sm_isSocialMapAdministrator) {
                    this._labelApplicationUpdate.Enabled = this._checkBoxApplicationUpdate.Enabled = true;
                    this._checkBoxApplicationUpdate.Checked = base.sm_data.sm_userData.sm_getAsBool(SM_CoreSettings.ApplicationUpdateCheckOnStart.ToString(), null);
                } else {
                    this._labelApplicationUpdate.Enabled = this._checkBoxApplicationUpdate.Enabled = false;
                }
                
                bool showActionMenu;
                // The getter's return value is ignored, so showActionMenu takes whatever the
                // getter assigns when the setting is missing.
                base.sm_getSettingAsBool(SM_SocialMapSettings.ShowActionMenuItems.ToString(), out showActionMenu);
                this._checkBoxShowActionMenu.Checked = showActionMenu;

                // Cleared last because the programmatic assignments above fired the handlers that
                // set it.
                this._sm_isChanged = false;
            }

            // Set on every call, including calls after the first.
            this._sm_isCreated = true;
            return true;
        }

        /// <summary>
        /// sm_create dereferences sm_socialmapPerspective and sm_window, so both must be set before
        /// the control loads.
        /// </summary>
        private void EventHandler_Load(object sender, EventArgs e) {
            this.sm_create();
        }

        /// <summary>
        /// Also handles the date-format combo's SelectedIndexChanged event.
        /// </summary>
        private void EventHandler_comboBoxLanguage_SelectedIndexChanged(object sender, EventArgs e) {
            this._sm_isChanged = true;
        }
        /// <summary>
        /// Removes every digit from the typed format, for example "dd1.mm" becomes "dd.mm".
        /// Assigning Text raises this event again, but the second pass finds no digits and makes no
        /// further assignment.
        /// </summary>
        private void EventHandler_comboBoxDateFormat_TextChanged(object sender, EventArgs e) {
            string[] arr2 = new string[] { "1", "2", "3", "4", "5", "6", "7", "8", "9", "0" };
            for (int i = 0; i < arr2.Length; i++) {
                if (this._comboBoxDateFormat.Text.Contains(arr2[i])) {
                    this._comboBoxDateFormat.Text = this._comboBoxDateFormat.Text.Replace(arr2[i], string.Empty);
                }
            }
            this._sm_isChanged = true;
        }
    }
}
