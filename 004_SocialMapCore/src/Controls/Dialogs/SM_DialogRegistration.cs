/*
 * Registers a user for the application in one of two ways. Online, it sends the entered personal
 * data and a 12-character serial number to a registration web service. Offline, it copies a chosen
 * license file to the application's license location. Text-change and focus-loss handlers rerun
 * sm_isValidEntries, which checks the inputs of the active mode, shows the first problem in the
 * information panel, and enables OK only when every check passes. sm_onOkButtonClick then runs
 * sm_makeInternetRegistration or sm_localFileRegistration, and both store their outcome in
 * _sm_registrationResult, which callers read through sm_registrationResult; the test button and
 * cancel store TryOut or Abort instead.
 */
#region UsingStatements

using System;
using System.Windows.Forms;
using CALDARIX.Helpers;
using CALDARIX.Controls.DotNetBar;
using SocialMap.Core.Functions;
using SocialMap.Core.Functions.Registration;
using CALDARIX.Functions;
using CALDARIX.Controls.Forms;
using SocialMap.Core.Controls.Dialogs.Drafts;
using CALDARIX.Controls;
using System.Drawing;


#endregion
#region class SM_DialogRegistration

namespace SocialMap.Core.Controls.Dialogs

{
    public sealed partial class SM_DialogRegistration : SM_DialogDraft
    {
        #region registration_class
        //---------------------------------------------------------------------------------------------------
        private enum RegExTypes { Name, Firm, Email }
        #endregion
        #region variables

        //---------------------------------------------------------------------------------------------------
        private RegisterResult _sm_registrationResult;
        /// <summary>
        /// Text the information panel shows when nothing is wrong. The caller passes it in, and it
        /// is shown as given, not looked up through translation.
        /// </summary>
        private readonly string _DefaultMessage;
        /// <summary>
        /// While true, sm_isValidEntries returns false at once, without checking input and without
        /// touching the OK button. sm_init raises it so that the events fired by its own setup stay
        /// quiet.
        /// </summary>
        private bool _ErrorNotDisplay = false;
        /// <summary>
        /// Set only by the test button, so that sm_onCancelButtonClick keeps the TryOut result
        /// instead of replacing it with Abort.
        /// </summary>
        private bool _testApplication;
        
        /// <summary>
        /// Steps _progressBar through the registration stages; with hideAfterWork off, the bar
        /// stays visible after the work ends.
        /// </summary>
        private ProgressbarHandler _processBarHandler = null;

        #endregion
        #region constructor

        //---------------------------------------------------------------------------------------------------
        public SM_DialogRegistration(string defaultmessage)
            : base()
        {
            // Registers this dialog's translation source before any control is built.
            base.sm_addLanguageFile("WelleVan.Core.Controls.Dialogs.SM_DialogRegistration.lang.xml");
            _DefaultMessage = defaultmessage;

            InitializeComponent();
            // Adding the controls to the components container ties their disposal to it, because
            // disposing a Container disposes each component it holds.
            components.Add(_textBoxSerialNum1);
            components.Add(_textBoxSerialNum2);
            components.Add(_textBoxSerialNum3);
            components.Add(_textBoxSerialNum4);
            
            components.Add(_textBoxInstution);
            components.Add(_textBoxLastName);
            components.Add(_textBoxFirstName);
            components.Add(_textBoxFile);
          

            
            components.Add(_radioButtonDefaultReg);
            components.Add(_radioButtonFileReg);
            components.Add(_progressBar);
            components.Add(_textBoxMinus1);
            components.Add(_textBoxMinus2);
           
            components.Add(_openFileDialog);
            
            components.Add(_textBoxMinus3);
            components.Add(_textBoxEmail);

            // One handler serves both the online and the file path; each path restarts it with its
            // own step count.
            _processBarHandler = new CALDARIX.Helpers.ProgressbarHandler(_progressBar);
            _processBarHandler.hideAfterWork = false;

            // Leaving any personal-data box reruns validation, so the panel message and the OK
            // state are current when the user tabs away.
            this._textBoxEmail.LostFocus += new EventHandler(EventHandler_TextBox_Email_Leave);
            this._textBoxInstution.LostFocus += new EventHandler(EventHandler_TextBox_Institution_Leave);
            this._textBoxLastName.LostFocus += new EventHandler(EventHandler_TextBox_Nachname_Leave);
            this._textBoxFirstName.LostFocus += new EventHandler(EventHandler_TextBox_FirstName_Leave);
            
            // The debug button is shown and usable only while DebugLogbook logging is on; its
            // click handler checks the same flag again.
            this._buttonDebugHelper.Visible = this._buttonDebugHelper.Enabled = DebugLogbook.useLog;
        }
        #endregion

        //---------------------------------------------------------------------------------------------------
        private LicenseHandler sm_licenseHandler {
            get {
                // Each access goes through LicenseHandler.getInstance, so every method here works
                // on the same shared handler.
                return LicenseHandler.getInstance;  
            }
        }
        //---------------------------------------------------------------------------------------------------
        private void sm_init() {


           
            // Suppression stays on while the radio button is selected and the newsletter box is
            // set, so validation is skipped for the events these changes raise.
            _ErrorNotDisplay = true;
            // OK starts disabled. Only a passing sm_isValidEntries, or a file path that exists,
            // turns it on.
            _buttonOk.Enabled = false;

            sm_setDefaultMessage();
            _radioButtonDefaultReg.Select();
            // The file path box and browse button start disabled, matching the online mode
            // selected just above.
            enableLicenseFileSubmission(false);
            // The newsletter box starts checked. This replaces any value sm_initializeFormData set
            // before sm_init ran.
            _checkBoxNewsletter.Checked = true;
            _ErrorNotDisplay = false;
        }
        //---------------------------------------------------------------------------------------------------
        #region information panel
        public void sm_setErrorMessage(string message) {
            // Translation is turned off so the panel shows the passed, already-translated text
            // exactly as given.
            _InformationPanel.useTranslation = false;
            _InformationPanel.Text = message;
            // Warning marks the panel as an error state; sm_setDefaultMessage switches it back to
            // Info.
            _InformationPanel.informationType = InformationPanelTypes.Warning;
        }

        public void sm_setDefaultMessage(){
            // Writes only when the text differs. Many validators call this after each passing
            // check, and this keeps them from rewriting the panel every time.
            if (_InformationPanel.Text != _DefaultMessage) {
                _InformationPanel.useTranslation = false;
                _InformationPanel.Text = _DefaultMessage;
                _InformationPanel.informationType = InformationPanelTypes.Info;
            }
        }
        #endregion
        #region serial number and txts changed

        //---------------------------------------------------------------------------------------------------
        void EventHandler_TextBoxes_TextChanged(object sender, EventArgs e){
            // A serial box holding three characters moves focus on within the registration group
            // box: forward, not limited to tab stops, not into nested controls, and without
            // wrapping. With tab indexes 4 to 7, box 1 moves to box 2, box 2 to box 3, and so on.
            if (sender is System.Windows.Forms.TextBox && (sender as System.Windows.Forms.TextBox).Text.Length == 3)
            {
                _groupBoxDefaultReg.SelectNextControl((sender as System.Windows.Forms.TextBox), true, false, false, false);
            }
            // Any edit resets the progress left by an earlier attempt.
            _progressBar.Value = 0;
            // Full validation runs only when all four boxes hold three characters, 12 in all. If
            // any part is short, OK is switched off and no message is shown.
            if (_textBoxSerialNum1.TextLength == 3 && _textBoxSerialNum2.TextLength == 3 && _textBoxSerialNum3.TextLength == 3 && _textBoxSerialNum4.TextLength == 3)
            {
                sm_isValidEntries();
            }
            else
            {
                _buttonOk.Enabled = false;
            }
        }
        //---------------------------------------------------------------------------------------------------
        private bool sm_isValidEntries() {
            if (_ErrorNotDisplay) {
                return false;
            }
            
            
            bool sn = false;
            // File mode: the path must be non-empty, must exist and must end in "co.lic". For
            // example, "app.co.lic" passes and "app.lic" does not. The personal-data checks are
            // skipped in this mode.
            if(_radioButtonFileReg.Checked){
                sn = false;
                string f = _textBoxFile.Text;
                if (f != "" && System.IO.File.Exists(f) && f.EndsWith("co.lic")){ 
                    sm_setDefaultMessage(); 
                    sn = true;        
                }
            }else {
                // Online mode: && stops at the first failing check, so the panel keeps that
                // check's error. Each passing check before it restores the default message, so an
                // error from an earlier field clears once that field is fixed.
                sn = sm_isValidFirstName() &&
                            sm_isValidLastName() &&
                            sm_isValidEMail() &&
                            sm_isValidFirm() &&
                            sm_validSerialNumber();
            }
            // The result is stored in the OK button's Enabled state and also returned.
            return _buttonOk.Enabled = sn;
        }
        //---------------------------------------------------------------------------------------------------
        public bool sm_validSerialNumber() {
            // An empty serial number fails without a message, so a form that is not yet filled in
            // shows no error.
            if (sm_currentSerialNumber != string.Empty)
            {
                if (sm_checkSerialNumber())
                {
                    sm_setDefaultMessage();
                    return true;
                }
                else {
                    sm_setErrorMessage(sm_licenseHandler.language.SM_GetText("serialnumberincorrect", this.translationNameSpace));
                }
            }
            return false;
        }
        //---------------------------------------------------------------------------------------------------
        public bool sm_isValidEMail() {
            // All four field validators follow the same pattern. Empty text fails silently, bad
            // content shows the translated error for that field, and good content restores the
            // default message.
            if (!string.IsNullOrEmpty(_textBoxEmail.Text))
            {
                if (sm_isValidText(this._textBoxEmail, RegExTypes.Email))
                {
                    sm_setDefaultMessage();
                    return true;
                }
                else {
                    sm_setErrorMessage(sm_licenseHandler.language.SM_GetText("emailincorrect", this.translationNameSpace));
                }
            }
            return false;
        }
        //---------------------------------------------------------------------------------------------------
        public bool sm_isValidFirm() {
            // The institution only fails if it contains <, > or a double quote.
            if (!string.IsNullOrEmpty(_textBoxInstution.Text))
            {
                if (sm_isValidText(this._textBoxInstution, RegExTypes.Firm))
                {
                    sm_setDefaultMessage();
                    return true;
                }
                else
                {
                    sm_setErrorMessage(sm_licenseHandler.language.SM_GetText("institutionincorrect", this.translationNameSpace));
                }
            }
            return false;
        }
        //---------------------------------------------------------------------------------------------------
        public bool sm_isValidLastName() {
            // Same pattern as the first name check, using the Name character rule.
            if (!string.IsNullOrEmpty(_textBoxLastName.Text))
            {
                if (sm_isValidText(this._textBoxLastName, RegExTypes.Name))
                {
                    sm_setDefaultMessage();
                    return true;
                }
                else
                {
                    sm_setErrorMessage(sm_licenseHandler.language.SM_GetText("lastnameincorrect", this.translationNameSpace));
                }
            }
            return false;
        }
        //---------------------------------------------------------------------------------------------------
        public bool sm_isValidFirstName() {
            if (!string.IsNullOrEmpty(_textBoxFirstName.Text))
            {
                if (sm_isValidText(this._textBoxFirstName, RegExTypes.Name))
                {
                    sm_setDefaultMessage();
                    return true;
                }
                else
                {
                    sm_setErrorMessage(sm_licenseHandler.language.SM_GetText("firstnameincorrect", this.translationNameSpace));
                }
            }
            return false;
        }
        //---------------------------------------------------------------------------------------------------
        public string sm_currentSerialNumber {
            get {
                // Each part is trimmed before joining, and the whole is lowercased. For example,
                // "AB1", "cd2 ", "EF3" and "gh4" give "ab1cd2ef3gh4".
                return (_textBoxSerialNum1.Text.Trim() + _textBoxSerialNum2.Text.Trim() + _textBoxSerialNum3.Text.Trim() + _textBoxSerialNum4.Text.Trim()).ToLower();
            }
        }
        //---------------------------------------------------------------------------------------------------
        private bool sm_checkSerialNumber() {
            string currSerialNumber = sm_currentSerialNumber;
            // Needs exactly 12 characters, a passing LicenseHandler.checkCheckSum, and only
            // lowercase letters and digits. The value is already lowercased, so input typed in
            // uppercase also passes the pattern.
            if (currSerialNumber.Length == 12 && LicenseHandler.checkCheckSum(currSerialNumber) && System.Text.RegularExpressions.Regex.IsMatch(currSerialNumber, "^[a-z0-9]{12}$"))
            {
                sm_setDefaultMessage();
                return true;
            }
            else
            {
                sm_setErrorMessage(sm_licenseHandler.language.SM_GetText("serialnumberincorrect", this.translationNameSpace));
                return false;
            }
        }
        //---------------------------------------------------------------------------------------------------
        
        //---------------------------------------------------------------------------------------------------
        private bool sm_isValidText(TextBoxCALDARIX text, RegExTypes type) {
            // Institution: any <, > or double quote anywhere in the text rejects it.
            if (type == RegExTypes.Firm) {
                return !System.Text.RegularExpressions.Regex.IsMatch(text.Text, "[<>\"]+");  
            }else if(type == RegExTypes.Email){
                return System.Text.RegularExpressions.Regex.IsMatch(text.Text, "^(([^<>()[\\]\\\\.,;:\\s@\\\"]+(\\.[^<>()[\\]\\\\.,;:\\s@\\\"]+)*)|(\\\".+\\\"))@((\\[[0-9]{1,3}\\.[0-9]{1,3}\\.[0-9]{1,3}\\.[0-9]{1,3}\\])|(([a-zA-Z\\-0-9]+\\.)+[a-zA-Z]{2,}))$");
            }else{
                // Names: ASCII letters, digits, German umlauts and ß, dot, space and hyphen. The
                // pattern also matches empty text, but callers reject empty text before calling
                // this.
                return System.Text.RegularExpressions.Regex.IsMatch(text.Text, "^[A-Za-z0-9äüößÄÖÜ. -]*$");  
            }
        }
        //---------------------------------------------------------------------------------------------------
        private void EventHandler_Textboxes_PersonData_TextChanged(object sender, EventArgs e)
        {
            sm_isValidEntries();
            _progressBar.Value = 0;
        }
        #endregion
        #region initialize load data from lockbox
        //---------------------------------------------------------------------------------------------------
        public void sm_initializeFormData(){
            // Fills the personal-data boxes from the license handler's stored registration data;
            // the serial number boxes are left as they are.
            RegistrationObject data = sm_licenseHandler.getUncheckedRegistrationObject();
            _textBoxFirstName.Text = data.SM_FirstName;
            _textBoxLastName.Text = data.SM_LastName;
            _textBoxInstution.Text = data.SM_Institution;
            _textBoxEmail.Text = data.SM_Email;
            // Only the exact string "true" checks the box; any other value, including "True" or
            // null, leaves it unchecked.
            _checkBoxNewsletter.Checked = data.SM_Newsletter == "true";
            data = null;
        }
        #endregion
        #region internet registration
        //---------------------------------------------------------------------------------------------------
        private string sm_getLicenseResponceFromInternet(WebServices.Registration.SimpleService svc, string serialNumber){
            DebugLogbook.write(CALDARIX.Helpers.LogbookActions.MethodStart);
            string requ = "";
            string fname = _textBoxFirstName.Text.Trim();
            string lname = _textBoxLastName.Text.Trim();
            string email = _textBoxEmail.Text.Trim();
            string inst = _textBoxInstution.Text.Trim();
            // The request carries the trimmed personal data, the serial number, its SHA-512 hash,
            // the action "create" and the newsletter flag.
            string lrm = sm_licenseHandler.generateLicenseRequestMsg(fname, lname, email, inst, serialNumber, CryptFunctions.EncryptSHA512(serialNumber), "create", getNewsLetter());

            DebugLogbook.write(LogbookActions.MethodContent, LogbookStates.Information, "Licensemessage is generated", new object[]{});
            try{
                // The reply is Base64-decoded and then AES-decrypted with the serial number as
                // key. The decrypted text is what checkStatus inspects later.
                string rec = svc.requestLicense(lrm);
                string decrypted = CryptFunctions.Base64Decode(rec);
                DebugLogbook.write(LogbookActions.MethodContent, LogbookStates.Information, "Received license");
                requ = CryptFunctions.DecryptAES(decrypted, serialNumber);
                DebugLogbook.write(LogbookActions.MethodContent, LogbookStates.Information, "LicenseEncryption Ok");
            }catch(System.Net.WebException ex){
                DebugLogbook.write(ex);
                // Message 95 asks whether to save the request. Yes opens a save dialog; no returns
                // the empty result straight away.
                if (MessageBoxFunctions.showMessageBox(95, MessageBoxenTypes.QuestionYesNo) == DialogResult.Yes)
                {
                    DebugLogbook.write(LogbookActions.MethodContent, LogbookStates.Information, "Save LicenseRequestFile {0}", SM_Enviroment.getLicenseRequestFile);
                    SaveFileDialog sfd = new SaveFileDialog();
                    try
                    {
                        // The filter lists only *.co.req files; SupportMultiDottedExtensions lets
                        // that two-part extension match.
                        sfd.Filter = base.sm_language.SM_GetText("licenserequestfile", this.translationNameSpace) + " (*.co.req)|*.co.req";
                        sfd.FileName = SM_Enviroment.getLicenseRequestFile;



                        sfd.InitialDirectory = SystemFunctions.myComputerFolder;
                        sfd.SupportMultiDottedExtensions = true;
                        if (sfd.ShowDialog() == DialogResult.OK)
                        {
                            try
                            {
                                DebugLogbook.write(LogbookActions.MethodContent, LogbookStates.Information, "Save LicenseRequestFile to {0}", sfd.FileName);
                                // The saved request is the Base64-decoded message, written as XML
                                // under the "licenserequest" element name.
                                string decLRM = CryptFunctions.Base64Decode(lrm);
                                sm_licenseHandler.writeXMLFile(decLRM, "licenserequest", sfd.FileName);
                                decLRM = null;
                                DebugLogbook.write(LogbookActions.MethodContent, LogbookStates.Information, "Saved LicenseRequestFile to {0}", sfd.FileName);
                            }
                            catch (Exception eSav)
                            {
                                SM_MessageBoxFunctions.showMessageBox(eSav);
                                DebugLogbook.write(eSav);
                            }
                        }
                    }
                    finally {
                        // The finally block disposes the save dialog even if showing it throws.
                        if (sfd != null) {
                            sfd.Dispose();
                        }
                    }
                }
            }
            DebugLogbook.write(LogbookActions.MethodEnd);
            // Empty string when the service call failed; checkStatus reports that as an incorrect
            // license.
            return requ;
        }
        //---------------------------------------------------------------------------------------------------
        private void validateRemoteLicense(WebServices.Registration.SimpleService svc, string sn) {
            // Runs only when loading the license just written left the handler in the Valid state;
            // in every other case the result becomes Failed.
            if (sm_licenseHandler.licenseType == LicenseTypes.Valid)
            {
                // Sends a confirmation for this serial number. The reply is decoded and decrypted
                // the same way as the license.
                string received = svc.licenseReceived(sm_licenseHandler.generateLicenseReceivedMsg(sn));
                string decrypted = CryptFunctions.DecryptAES(CryptFunctions.Base64Decode(received), sn);
                if (decrypted.Contains("status"))
                {
                    string st = sm_licenseHandler.getItemFromXML("status", decrypted);
                    // The text "0" is the only success status. It stores OK and shows message 110;
                    // every other path falls through to Failed.
                    if (st.Equals("0")) {
                        _sm_registrationResult = RegisterResult.OK;
                        MessageBoxFunctions.showMessageBox(110, MessageBoxenTypes.OK);
                        return;
                        
                    }
                }   
            }
            _sm_registrationResult = RegisterResult.Failed;
        }
        #endregion
        #region base registration
        //---------------------------------------------------------------------------------------------------
        private bool checkStatus(string received) {
            bool re = false;
            // A reply without "license" sets the error. The status check below still decides the
            // return value and may replace the message.
            if (!received.Contains("license"))
            {
                sm_setErrorMessage(sm_licenseHandler.language.SM_GetText("licenseincorrect", this.translationNameSpace));
            }
            if (received.Contains("status"))
            {
                int st;
                // A missing or non-numeric status counts as ErrorType.unknown.
                if (!int.TryParse(sm_licenseHandler.getItemFromXML("status", received), out st))
                {
                    st = (int)ErrorType.unknown;
                }
                // Unknown status and the two serial-number errors show "licenseincorrect", and
                // clientToLate shows "invalidclientdate". Only ErrorType.ok returns true; other
                // values return false and leave the panel text as it was.
                if (st.Equals((int)ErrorType.serialNoLegalNotFound) || st.Equals((int)ErrorType.serialNoLegalNumberFound) || st.Equals((int)ErrorType.unknown))
                {
                    sm_setErrorMessage(sm_licenseHandler.language.SM_GetText("licenseincorrect", this.translationNameSpace));
                }
                else if (st.Equals((int)ErrorType.clientToLate))
                {
                    sm_setErrorMessage(sm_licenseHandler.language.SM_GetText("invalidclientdate", this.translationNameSpace));
                }
                else if (st.Equals((int)ErrorType.ok))
                {
                    re = true;
                }
            }
            else
            {
                sm_setErrorMessage(sm_licenseHandler.language.SM_GetText("licenseincorrect", this.translationNameSpace));
            }

            return re;
        }
        //---------------------------------------------------------------------------------------------------
        private void sm_makeInternetRegistration() {
            // Progress starts under the "registration" label, with one step after each stage that
            // follows.
            _processBarHandler.start(5,"registration");
            _processBarHandler.step("registration");
            using (WebServices.Registration.SimpleService svc = new WebServices.Registration.SimpleService())
            {

                // Each part is lowercased and passed through getHTMLConform before joining. The
                // parts are not trimmed here, unlike in sm_currentSerialNumber.
                string serialnumber = sm_licenseHandler.getHTMLConform(_textBoxSerialNum1.Text.ToLower()) + sm_licenseHandler.getHTMLConform(_textBoxSerialNum2.Text.ToLower()) + sm_licenseHandler.getHTMLConform(_textBoxSerialNum3.Text.ToLower()) + sm_licenseHandler.getHTMLConform(_textBoxSerialNum4.Text.ToLower());
                _processBarHandler.step("registration");

                // Empty when the service could not be reached.
                string license = sm_getLicenseResponceFromInternet(svc, serialnumber);
                _processBarHandler.step("registration");

                // Only a response that checkStatus accepts is saved. When it is rejected, this
                // method leaves _sm_registrationResult unchanged.
                if (checkStatus(license))
                {
                    
                    // The decrypted license is written to the response file path. loadLicense then
                    // reads it back, so validateRemoteLicense can test licenseType.
                    sm_licenseHandler.writeXMLFile(license, "license", SM_Enviroment.getLicenseResponceFilePath());
                    _processBarHandler.step("registration");
                    
                    sm_licenseHandler.loadLicense();
                    _processBarHandler.step("registration");
                    
                    validateRemoteLicense(svc, serialnumber);
                    //update need for internet license update to 0 for next
                    try
                    {
                        // Clearing NeedLicenseUpdate has its own try, so a registry error is only
                        // logged and does not change the result validateRemoteLicense stored.
                        SM_Registry.setUserValue("NeedLicenseUpdate", 0);
                    }
                    catch (Exception ex) {
                        DebugLogbook.write(ex);
                    }
                }
            }
            // The final step runs whether or not the license was accepted.
            _processBarHandler.step("registration");
        }
        //---------------------------------------------------------------------------------------------------
        #endregion
        #region local registration
        private void sm_localFileRegistration() {
            // The result stays Failed unless a copy completes.
            _sm_registrationResult = RegisterResult.Failed;
            _processBarHandler.start(3);
            _processBarHandler.hideAfterWork = false;
            _processBarHandler.step();
            string sf = _textBoxFile.Text;
            // If the source file is missing or the path is empty, FileNotFoundException goes to
            // the caller.
            if (!string.IsNullOrEmpty(sf) && System.IO.File.Exists(sf))
            {
                // An existing license at the target needs confirmation through message 92 before
                // it is overwritten; No returns with the result still Failed.
                if (System.IO.File.Exists(SM_Enviroment.getLicenseResponceFilePath()))
                {
                    if (sf != SM_Enviroment.getLicenseResponceFilePath())
                    {
                        if (MessageBoxFunctions.showMessageBox(92, MessageBoxenTypes.QuestionYesNo) == DialogResult.Yes)
                        {
                            FileFunctions.copyFile(sf, SM_Enviroment.getLicenseResponceFilePath(), false, true, true);
                            _sm_registrationResult = RegisterResult.OK;
                            _processBarHandler.step();
                        }
                        else
                        {
                            return;
                        }
                    }
                    else
                    {
                        // Choosing the target file itself as the source is refused with
                        // NotSupportedException.
                        throw new NotSupportedException("source- and targetpath are the same, could not initialize the license file");
                    }
                }
                else
                {
                    // With no license at the target yet, the file is copied without asking.
                    FileFunctions.copyFile(sf, SM_Enviroment.getLicenseResponceFilePath(), false, true, true);
                    _sm_registrationResult = RegisterResult.OK;
                    _processBarHandler.step();
                }
            }
            else
            {
                throw new System.IO.FileNotFoundException("could not find source-file for local-registration-process");
            }
        }
        #endregion
        //---------------------------------------------------------------------------------------------------
        private void sm_setButtonsEnabled(bool Enabled) { 
            // A chained assignment gives all three buttons the same value, so none of them can be
            // clicked while a registration runs.
            _buttonTestIt.Enabled = _buttonCancel.Enabled = _buttonOk.Enabled = Enabled; 
        }
        //---------------------------------------------------------------------------------------------------
        /// <summary>
        /// true: a test it button will be displayd, with that the user can test the application without any registration checks
        /// false: button not visible and enabled
        /// </summary>
        public bool sm_testModeEnable { get { return _buttonTestIt.Visible; } set { _buttonTestIt.Visible = value; } }

        //---------------------------------------------------------------------------------------------------
        protected override bool sm_onOkButtonClick()
        {
            // Revalidates first. With invalid input nothing runs and false is returned.
            if (!sm_isValidEntries()) return false;
            sm_setButtonsEnabled(false);
            // The online path runs when the default radio button is checked, and the file copy
            // when the file button is.
            if (_radioButtonDefaultReg.Checked)
            {
                sm_makeInternetRegistration();
            }
            else if (_radioButtonFileReg.Checked) {
                sm_localFileRegistration();
            }
            sm_setButtonsEnabled(true);
            // True only when the chosen path stored OK.
            return sm_registrationResult == RegisterResult.OK;
        }
        //----------------------------------------------------------------------------------------------
        /// <summary>
        /// returns the state of the checkbutton for the newsletter informations
        /// true: if marked as 'information for newsletter'
        /// false: if not marked as 'information for newsletter'
        /// </summary>
        /// <returns>
        /// true: if marked as 'information for newsletter'
        /// false: if not marked as 'information for newsletter'
        /// </returns>
        public bool getNewsLetter() {
            // Read by sm_getLicenseResponceFromInternet when it builds the request message.
            return _checkBoxNewsletter.Checked;
        }
        //---------------------------------------------------------------------------------------------------
        protected override bool sm_onCancelButtonClick()
        {
            // After the test button, TryOut is kept; otherwise cancel stores Abort. Both cases
            // return true.
            if(_testApplication){
                return true;
            }
            _sm_registrationResult = RegisterResult.Abort;
            return true;
        }

        private void sm_setTextBoxEnabled(bool enable) {
            _textBoxFirstName.Enabled = enable;
            _textBoxLastName.Enabled = enable;
            _textBoxEmail.Enabled = enable;
            _textBoxInstution.Enabled = enable;
            _textBoxSerialNum1.Enabled = enable;
            _textBoxSerialNum2.Enabled = enable;
            _textBoxSerialNum3.Enabled = enable;
            _textBoxSerialNum4.Enabled = enable;
            // Update forces an immediate repaint, so the new enabled state shows before any longer
            // work that follows.
            this.Update();
        }

        /// <summary>
        /// The file path box and browse button are always switched together.
        /// </summary>
        private void enableLicenseFileSubmission(bool enable) {
            _textBoxFile.Enabled = enable;
            _buttonOpen.Enabled = enable;
        }

        void EventHandler_buttonTestIt_Click(object sender, EventArgs e)
        {
            // Skips registration altogether: stores TryOut, sets the dialog result to OK and
            // closes. The flag keeps a later sm_onCancelButtonClick from changing TryOut.
            _testApplication = true;
            _sm_registrationResult = RegisterResult.TryOut;
            DialogResult = DialogResult.OK;
            this.Close();
        }

        public RegisterResult sm_registrationResult {
            get {
                return _sm_registrationResult;
            }
        }
        
        //---------------------------------------------------------------------------------------------------
        #region event handler

        //---------------------------------------------------------------------------------------------------
        private void EventHandler_Button_LizenzDateiOeffnen_Click(object sender, EventArgs e)
        {
            try
            {
                _openFileDialog.SupportMultiDottedExtensions = true;
                // Sets a default file name and a "*.co.lic" filter with a translated label. The
                // chosen path arrives in the FileOk handler, not from ShowDialog's return value.
                _openFileDialog.FileName = SM_Enviroment.getLicenseResponceFile;
                string a = sm_licenseHandler.language.SM_GetText("licensefile", this.translationNameSpace);
                _openFileDialog.Filter = a + "|*.co.lic";
                _openFileDialog.ShowDialog();
            }
            catch (Exception eOpen)
            {
                SM_MessageBoxFunctions.showMessageBox(eOpen);
                DebugLogbook.write(eOpen);
            }
        }

        //---------------------------------------------------------------------------------------------------
        private void EventHandler_OpenFileDialog_LizenzDateiOeffnen_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // Putting the name into the box fires EventHandler_FileBox_TextChanged. The
                // sm_isValidEntries call then reruns the active mode's checks, which set the OK
                // button last.
                _textBoxFile.Text = (sender as OpenFileDialog).FileName;
                this.sm_isValidEntries();
            }
            catch (Exception eOpen)
            {
                SM_MessageBoxFunctions.showMessageBox(eOpen);
                DebugLogbook.write(eOpen);
            }
        }

        private void EventHandler_radioButton1_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                sm_setTextBoxEnabled((sender as RadioButton).Enabled);
                enableLicenseFileSubmission(!(sender as RadioButton).Enabled);
                this.sm_isValidEntries();
            }
            catch (Exception eChecked)
            {
                DebugLogbook.write(eChecked);
                SM_MessageBoxFunctions.showMessageBox(eChecked);
            }
            
        }
        //---------------------------------------------------------------------------------------------------
        private void SM_LicFileRadio_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                enableLicenseFileSubmission((sender as RadioButton).Enabled);
                sm_setTextBoxEnabled(!(sender as RadioButton).Enabled);
                this.sm_isValidEntries();
            }
            catch (Exception eCheck)
            {
                SM_MessageBoxFunctions.showMessageBox(eCheck);
                DebugLogbook.write(eCheck);
            }
        }
        
        protected override void sm_onLoad()
        {
            // Setup runs on load, and then the test button is placed.
            this.sm_init();
            sm_computeTestButton();
        }

        public void sm_computeTestButton() {
            
            // Places the test button left of OK, at the same gap as OK to Cancel, on Cancel's row.
            // With OK at 199 and Cancel at 282 this gives X = 199 - 83 = 116 and Y = 438.
            this._buttonTestIt.Location = new Point((_buttonOk.Location.X - (_buttonCancel.Location.X - _buttonOk.Location.X)), _buttonCancel.Location.Y);
        }

        private void EventHandler_TextBox_FirstName_Leave(object sender, EventArgs e)
        {
            this.sm_isValidEntries();
        }

        private void EventHandler_TextBox_Nachname_Leave(object sender, EventArgs e)
        {
            this.sm_isValidEntries();
            
        }

        private void EventHandler_TextBox_Institution_Leave(object sender, EventArgs e)
        {
            this.sm_isValidEntries();
            
        }

        private void EventHandler_TextBox_Email_Leave(object sender, EventArgs e)
        {
            // The email check runs first for its own message. Full validation follows only if the
            // address passes, so an invalid address keeps the email error in the panel.
            if(this.sm_isValidEMail())
            {
              this.sm_isValidEntries();
            }
        }

        private void EventHandler_TextBox_sn4_Leave(object sender, EventArgs e)
        {
            this.sm_isValidEntries();
        }

        private void EventHandler_textBoxSerialNum1_PastingEvent(object sender, EventArgs e)
        {
            // While pasting, MaxLength is raised to 15 so a whole serial number, with or without
            // three dashes, fits into box 1. The pasted handler sets it back to 3.
            this._textBoxSerialNum1.MaxLength = 15; 
        }

        private void EventHandler_textBoxSerialNum1_PastedEvent(object sender, EventArgs e)
        {
            string sn = _textBoxSerialNum1.Text;
            // A paste of 12 or 15 characters is split up: dashes are removed, then four
            // 3-character parts are taken. For example, "ab1-cd2-ef3-gh4" becomes "ab1cd2ef3gh4"
            // and is spread as "ab1", "cd2", "ef3" and "gh4".
            if (!string.IsNullOrEmpty(sn) && (sn.Length == 12 || sn.Length == 15))
            {
                sn = sn.Replace("-", "");
                _textBoxSerialNum1.Text = sn.Substring(0, 3);
                _textBoxSerialNum2.Text = sn.Substring(3, 3);
                _textBoxSerialNum3.Text = sn.Substring(6, 3);
                _textBoxSerialNum4.Text = sn.Substring(9, 3);
                // Each assignment fires the auto-advance in TextChanged, so focus and the caret
                // are put back at the end of box 4 afterwards.
                _textBoxSerialNum4.Focus();
                _textBoxSerialNum4.Select(3, 0);
            }
            else if(this._textBoxSerialNum1.TextLength > 3){
                // Pastes of any other length are cut to their first three characters.
                _textBoxSerialNum1 .Text=_textBoxSerialNum1 .Text.Substring(0,3);
            }
            
            // Restored in every case, so typing is limited to three characters again.
            this._textBoxSerialNum1.MaxLength = 3;
        }

        private void EventHandler_FileBox_TextChanged(object sender, EventArgs e)
        {
            // Checks only that the path exists; the "co.lic" suffix is required only in
            // sm_isValidEntries.
            _buttonOk.Enabled = !string.IsNullOrEmpty(_textBoxFile.Text) && System.IO.File.Exists(_textBoxFile.Text);

        }

        private void EventHandler_SizeChanged(object sender, EventArgs e)
        {
            // Places the test button again after every resize, using the same spacing rule as on
            // load.
            this.sm_computeTestButton();
        }

        private void EventHandler_DEBUG_buttonDebugHelper_Click(object sender, EventArgs e)
        {
            if (!DebugLogbook.useLog) return;

            // Fills in sample personal data so only the serial number is left to type, then puts
            // focus on the first serial box.
            _textBoxEmail.Text = "jdoe@sample.example";
            _textBoxFirstName.Text = "John";
            
            _textBoxInstution.Text = "Sample Corp";
            _textBoxLastName.Text = "Doe";
            _textBoxSerialNum1.Select();
        }
        #endregion

    }
}
#endregion
