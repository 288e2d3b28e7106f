/*
 * Runs the logon dialog, from loading stations and login-screen data to submitting the
 * credentials. The constructor registers the language files and builds the controls, and it starts
 * in the reduced layout unless DebugLogbook.useLog is set. sm_onLoad queues sm_loadData on a
 * thread-pool thread, which fills the station list, fetches the login-screen data for the selected
 * station, prefills the user name, aspect and password from the start arguments, and may submit on
 * its own. Choosing another station clears the password and aspects and queues the same load
 * again. Pressing OK calls sm_loginUser, which passes the request to SM_Data.SM_Login and keeps
 * the result in _sm_data, exposed through sm_data; the attempt counter ends the tries at three.
 */
using DevComponents.DotNetBar;
using CALDARIX.Controls.Forms;
using CALDARIX.Helpers;
using CALDARIX.Functions;
using SocialMap.Core.Models;
using SocialMap.Core.Controls.Dialogs.Drafts;
using System;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using SocialMap.Core.Properties;
using SocialMap.Core.Functions;
using SocialMap.Core.Functions.Registration;
using SocialMap.Core.Data;
using SocialMap.Core.Helpers;

namespace SocialMap.Core.Controls.Dialogs
{
    public sealed partial class SM_DialogLogon : SM_DialogDraft
    {
        /// <summary>
        /// Counts OK presses, including the current one; sm_trysExpired becomes true from the third
        /// press.
        /// </summary>
        private uint _loginVersuche = 0;
        /// <summary>
        /// Set by sm_loadData once login-screen data arrived for the current station; the OK button
        /// and the Return shortcut both require it.
        /// </summary>
        private bool _DataSourceConnected = false;
        private string _sm_ticket = string.Empty;
        /// <summary>
        /// When non-empty, sm_loadStationen preselects the station found under this name instead of
        /// the last used one; sm_loginUser empties it after a failed login.
        /// </summary>
        private string _startStation = string.Empty;
        /// <summary>
        /// Start arguments that can supply user name, password and aspect; having both user name
        /// and password triggers the automatic login in sm_loadData.
        /// </summary>
        private SM_StartArgumentHandler _startParameterHandler;
        /// <summary>
        /// Aspect picked in the aspects combobox; sm_loginUser sends it with the login request.
        /// </summary>
        private SM_ControllerAspect _currentAspectData;
        /// <summary>
        /// Replaced on every load for the current station; its aspect list is also sent with the
        /// login request.
        /// </summary>
        private SM_LoginScreenViewModel _loginScreenData;
        /// <summary>
        /// Result of SM_Data.SM_Login, so it is null before a login and after a failed one;
        /// sm_loadData checks it to stop after an automatic login.
        /// </summary>
        private SM_Data _sm_data;
        private uint _countLoadDlls = 0;
        /// <summary>
        /// Data is not loaded here but in sm_onLoad, so the controls exist and the start arguments
        /// are stored before the worker thread reads them.
        /// </summary>
        public SM_DialogLogon(SM_StartArgumentHandler startArguments)
            : base()
        {
            DebugLogbook.write(LogbookActions.CtorStart);
            ShowInTaskbar = true;
            _useDialogDraftTextMethod = false;
            SM_Functions.sm_copyUserFiles();
            sm_addLanguageFile("SocialMap.Core.Controls.Dialogs.SM_DialogLogon.lang.xml");
            sm_addLanguageFile("SocialMap.Messages.lang.xml");
            InitializeComponent();
            // The debug button is both visible and usable only when logging is on.
            _buttonDebugInfo.Enabled = _buttonDebugInfo.Visible = DebugLogbook.useLog;
            if (!DebugLogbook.useLog)
            {
                sm_showReducedWindow();
            }
            else
            {
                // With logging on, the designer's full layout stays, and the toggle switches to Up
                // so that its next click reduces the window.
                _RoundButtonToggle.buttonStyle = RoundButtonStyles.Up;
            }
            _startParameterHandler = startArguments;
            ShowInTaskbar = true;
            DebugLogbook.write(LogbookActions.CtorEnd);
        }
        public ConnectionFileArgument sm_currentStation
        {
            get
            {
                // Reads the selection through Invoke when called off the UI thread, as sm_loadData
                // does; returns null when nothing, or an item that is not a
                // ConnectionFileArgument, is selected.
                CALDARIX.Helpers.ConnectionFileArgument returnvalue = null; MethodInvoker action = new MethodInvoker(() =>
                {
                    if (_comboBoxStation.SelectedItem is ConnectionFileArgument)
                    {
                        returnvalue = _comboBoxStation.SelectedItem as ConnectionFileArgument;
                    }
                }); if (_comboBoxStation.InvokeRequired) { _comboBoxStation.Invoke(action); } else { action.Invoke(); } return returnvalue;
            }
        }
        public override Language sm_language
        {
            get
            {
                return Language.Instance();
            }
        }
        public override SM_Data sm_data
        {
            get
            {
                // Null until sm_loginUser gets a result from SM_Login.
                return _sm_data;
            }
        }
        /// <summary>
        /// The flags group the controls: controls covers the user, password and aspect inputs,
        /// station covers the station list, and buttons covers toggle and cancel. OK is recomputed
        /// from the texts and the connection instead; e.g. (false,false,false) locks everything
        /// during login.
        /// </summary>
        private void sm_enableControls(bool controls, bool station, bool buttons)
        {
            execute(new MethodInvoker(() =>
            {
                // The worker thread may reach this after the dialog has closed, so nothing is
                // touched then.
                if (this.Disposing || this.IsDisposed) { return; }
                _textBoxUserName.Enabled = _labelUserName.Enabled = controls;
                _textBoxPassword.Enabled = _labelUserPassword.Enabled = controls;
                _comboBoxAspects.Enabled = _labelAspects.Enabled = controls;
                _comboBoxStation.Enabled = _labelStation.Enabled = station;
                _RoundButtonToggle.Enabled = _buttonCancel.Enabled = buttons;
                sm_enableOkButton();
            }));
        }
        /// <summary>
        /// Returns true when the login succeeded or the third attempt has been used, false when
        /// another try remains.
        /// </summary>
        protected override bool sm_onOkButtonClick()
        {
            _loginVersuche++;
            if (!_buttonOk.Enabled)
            {
                return false;
            }
            try
            {
                // Both trimmed values need at least two characters; shorter input skips the login
                // call but still counts as an attempt.
                if (_textBoxPassword.Text.Trim().Length > 1 && _textBoxUserName.Text.Trim().Length > 1)
                {
                    sm_useWaitCursor = true;
                    // Locks every input while SM_Login runs synchronously on this thread.
                    sm_enableControls(false, false, false);
                    if (sm_loginUser())
                    {
                        return true;
                    }
                }
                // Controls are re-enabled and the password box focused only while attempts remain;
                // after the third failure they stay disabled.
                if (!sm_trysExpired)
                {
                    sm_enableControls(true, true, true);
                    _textBoxPassword.Select();
                }
                return sm_trysExpired;
            }
            finally
            {
                // Resets the wait cursor on every return path, including success and the early
                // return.
                sm_useWaitCursor = false;
            }
        }
        private bool sm_closeOnLoginCount(bool withMessage)
        {
            _sm_data = null; sm_clearPassword();
            if (_loginVersuche < 3 && _loginVersuche >= 1)
            {
                _textBoxPassword.Select();
                return false;
            }
            else if (withMessage)
            {
                MessageBoxFunctions.showMessageBox("messages.authenficationfailed3", translationNameSpace, MessageBoxenTypes.OK);
            }
            return true;
        }
        public bool sm_trysExpired
        {
            get
            {
                // After presses 1 and 2 this is false, and from press 3 on it is true.
                return _loginVersuche >= 3 || _loginVersuche < 0;
            }
        }
        /// <summary>
        /// The flags are checked in a fixed priority: disabled account, already logged in, error,
        /// then denial or null data. Only when none applies does it succeed, and the data object
        /// then receives the dialog's language.
        /// </summary>
        private bool sm_loginUser()
        {
            if (_buttonOk.Enabled)
            {
                SM_LoginCheckViewModel loginData = new SM_LoginCheckViewModel();
                loginData.sm_station = sm_currentStation;
                loginData.sm_userName = _textBoxUserName.Text.Trim();
                loginData.sm_userPassword = _textBoxPassword.Text.Trim();
                loginData.sm_currentAspect = _currentAspectData;
                loginData.sm_aspects = _loginScreenData.sm_aspects;
                // This instance is replaced by the out parameter of SM_Login.
                SM_LoginResultViewModel loginResult = new SM_LoginResultViewModel();
                // Cleared after copying into the request and before the call, so the box is empty
                // whatever the result.
                sm_clearPassword();
                _sm_data = SM_Data.SM_Login(loginData, out loginResult);
                if (loginResult.sm_userDisabled)
                {
                    MessageBoxFunctions.showMessageBox("messages.accountdisabled", translationNameSpace, MessageBoxenTypes.OK);
                }
                else if (loginResult.sm_allreadyLoggedIn)
                {
                    MessageBoxFunctions.showMessageBox("messages.allreadyloggin", translationNameSpace, MessageBoxenTypes.OK);
                }
                else if (loginResult.sm_error)
                {
                    MessageBoxFunctions.showMessageBox("messages.error", translationNameSpace, MessageBoxenTypes.OK);
                }
                else if (!loginResult.sm_accessGranted || _sm_data == null)
                {
                    // The counter was already raised by sm_onOkButtonClick, so the third failed
                    // attempt gets the final message instead of the retry one.
                    if (!sm_trysExpired)
                    {
                        MessageBoxFunctions.showMessageBox("messages.authenficationfailed", translationNameSpace, MessageBoxenTypes.OK);
                    }
                    else
                    {
                        MessageBoxFunctions.showMessageBox("messages.authenficationfailed3", translationNameSpace, MessageBoxenTypes.OK);
                    }
                }
                else
                {
                    _sm_data.sm_language = sm_language;
                    return true;
                }
            }
            // Every failure path, including a disabled OK button, drops the preselected station
            // name, so a later load falls back to the last used station.
            _startStation = string.Empty;
            return false;
        }
        private void sm_loadStationen()
        {
            // Runs only while no DataSource is set, so a reload needs DataSource set to null
            // first, as the connection dialog handler does.
            if (_comboBoxStation.DataSource != null) { return; }
            DebugLogbook.write(LogbookActions.MethodStart);
            _countLoadDlls++;
            _comboBoxStation.DataSource = SM_Data.sm_getConnectionDataAsDataTable();
            DebugLogbook.write(LogbookActions.MethodContent, LogbookStates.Information, "{0} stations loaded", (_comboBoxStation.DataSource as System.Collections.Generic.List<ConnectionFileArgument>).Count);
            // Preselection order: the named start station, else the last used one; lookup errors
            // are only logged and leave the combobox's default selection.
            if (!string.IsNullOrEmpty(_startStation))
            {
                try { DebugLogbook.write(LogbookActions.MethodContent, LogbookStates.Information, "PreSelect Station = {0}", _startStation); _comboBoxStation.SelectedItem = SM_Data.sm_connectionFileHandler.get(_startStation, false, false); }
                catch (Exception ex) { DebugLogbook.write(ex); }
            }
            else
            {
                try { _comboBoxStation.SelectedItem = SM_Data.sm_connectionFileHandler.getLastUsed(); DebugLogbook.write(LogbookActions.MethodContent, LogbookStates.Information, "LastUsed Station = {0}", _comboBoxStation.SelectedItem); }
                catch (Exception ex) { DebugLogbook.write(ex); }
            }
            DebugLogbook.write(LogbookActions.MethodEnd);
        }
        private void sm_clearPassword()
        {
            _textBoxPassword.Text = string.Empty;
        }
        private void sm_loadDataAsync()
        {
            // Keeps the dialog responsive while the stations and login-screen data load; called
            // from sm_onLoad and after each station change.
            ThreadPool.QueueUserWorkItem(sm_loadData);
        }
        private void sm_loadData(object stateinfo)
        {
            try
            {
                _comboBoxStation.execute(new MethodInvoker(() =>
                {
                    // The handler is detached while the list is filled and preselected, because it
                    // calls sm_loadDataAsync and would queue another load.
                    _comboBoxStation.SelectedIndexChanged -= new EventHandler(EventHandler_ComboBox_Stationen_SelectedIndexChanged);
                    sm_loadStationen();
                    _comboBoxStation.SelectedIndexChanged += new EventHandler(EventHandler_ComboBox_Stationen_SelectedIndexChanged);
                }));
                // Read after the list is filled so the preselected station is used; it may be
                // null.
                ConnectionFileArgument station = sm_currentStation;
                // A null result means the data source gave no login-screen data: the connector
                // error is shown and OK stays disabled.
                _loginScreenData = SM_Data.sm_getLoginScreenData(station, sm_window);
                if (_loginScreenData != null)
                {
                    _DataSourceConnected = true;
                    // The name list is offered for autocomplete and its first entry is prefilled
                    // only when the start arguments hold no user name; e.g. names {"a","b"} give
                    // the text "a" with focus on the password box.
                    if (_loginScreenData.sm_userNames.Length > 0 && !_startParameterHandler.sm_containsUserName)
                    {
                        _textBoxUserName.execute(new MethodInvoker(() =>
                        {
                            _textBoxUserName.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
                            _textBoxUserName.AutoCompleteCustomSource = new AutoCompleteStringCollection();
                            _textBoxUserName.AutoCompleteCustomSource.AddRange(_loginScreenData.sm_userNames);
                            _textBoxUserName.Text = _textBoxUserName.AutoCompleteCustomSource[0];
                            _textBoxPassword.Select();
                        }));
                    }
                    else
                    {
                        _textBoxUserName.execute(new MethodInvoker(() =>
                        {
                            if (_startParameterHandler.sm_containsUserName)
                            {
                                _textBoxUserName.Text = _startParameterHandler.sm_userName;
                                _textBoxPassword.Select();
                            }
                        }));
                    }
                    // Aspect preselection order: the start argument, else the station's stored
                    // "aspect" property, each matched case-insensitively by name or GUID; no match
                    // leaves the combobox's own selection.
                    SM_ControllerAspect aspect = null;
                    if (_startParameterHandler.sm_containsAspect)
                    {
                        aspect = _loginScreenData.sm_aspects.Find((match) => { return (string.Compare(match.sm_name, _startParameterHandler.sm_aspect, true) == 0 || string.Compare(match.sm_guid, _startParameterHandler.sm_aspect, true) == 0); });
                    }
                    else if (station != null && station.addictionalProperties.ContainsKey("aspect"))
                    {
                        aspect = _loginScreenData.sm_aspects.Find((match) => { return (string.Compare(match.sm_name, station.addictionalProperties["aspect"], true) == 0 || string.Compare(match.sm_guid, station.addictionalProperties["aspect"], true) == 0); });
                    }
                    _comboBoxAspects.execute(new MethodInvoker(() =>
                    {
                        _comboBoxAspects.DataSource = _loginScreenData.sm_aspects;
                        // An empty list disables the aspect controls, while a null list falls to
                        // the else branch and enables them.
                        if (_loginScreenData.sm_aspects != null && _loginScreenData.sm_aspects.Count == 0)
                        {
                            _comboBoxAspects.Text = string.Empty;
                            _comboBoxAspects.Enabled = _labelAspects.Enabled = false;
                        }
                        else
                        {
                            _comboBoxAspects.Enabled = _labelAspects.Enabled = true;
                            if (aspect != null) { _comboBoxAspects.SelectedItem = aspect; }
                        }
                    }));
                    if (_startParameterHandler.sm_containsPassword)
                    {
                        _textBoxPassword.execute(new MethodInvoker(() =>
                        {
                            _textBoxPassword.Text = _startParameterHandler.sm_password;
                        }));
                    }
                    // Submits through the OK handler when the filled fields are both longer than
                    // one character.
                    if (sm_automaticStart)
                    {
                        _textBoxPassword.execute(new MethodInvoker(() =>
                        {
                            if (_textBoxPassword.Text.Length > 1 && _textBoxUserName.Text.Length > 1)
                            {
                                DebugLogbook.write(LogbookActions.MethodContent, LogbookStates.Information, "Automatic Login");
                                EventHander_ButtonOK_Click(this, EventArgs.Empty);
                            }
                        }));
                        // When the automatic login set _sm_data, returning here skips the final
                        // re-enabling.
                        if (_sm_data != null) { return; }
                    }
                }
                else
                {
                    this.execute(new MethodInvoker(() => { MessageBoxFunctions.showMessageBox("messages.connectorerror", translationNameSpace, MessageBoxenTypes.OK); }));
                    _DataSourceConnected = false;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are shown and logged, then control falls through to re-enable with
                // whatever _DataSourceConnected holds.
                SM_MessageBoxFunctions.showMessageBox(ex);
                DebugLogbook.write(ex);
            }
            // Inputs open only when connected, while the station list and the buttons always
            // reopen.
            sm_enableControls(_DataSourceConnected, true, true);
        }
        private bool sm_automaticStart
        {
            get
            {
                // Needs both values from the start arguments; one alone only prefills.
                return _startParameterHandler.sm_containsPassword && _startParameterHandler.sm_containsUserName;
            }
        }
        private void sm_enableOkButton()
        {
            // Non-blank is enough here, while sm_onOkButtonClick needs two trimmed characters;
            // e.g. "x" enables OK but the press skips the login.
            if (_textBoxUserName.Text.Trim() != String.Empty && _textBoxPassword.Text.Trim() != String.Empty && _DataSourceConnected)
            {
                _buttonOk.Enabled = true;
            }
            else
            {
                _buttonOk.Enabled = false;
            }
        }
        private void EventHandler_TextBox_Benutzer_TextChanged(object sender, EventArgs e)
        {
            sm_enableOkButton();
        }
        private void EventHandler_TextBox_Passwort_TextChanged(object sender, EventArgs e)
        {
            sm_enableOkButton();
        }
        /*Es wird im nächsten Schritt überprüft, ob direkt der OkButton angesprungen werden kann*/
        private void EventHandler_TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Return in either box submits through the OK handler under the same conditions that
            // enable the OK button.
            if (e.KeyData == Keys.Return && _textBoxUserName.Text.Trim() != String.Empty && _textBoxPassword.Text.Trim() != String.Empty && _DataSourceConnected)
            {
                EventHander_ButtonOK_Click(_buttonOk, EventArgs.Empty);
            }
        }
        protected override void sm_onLoad()
        {
            DebugLogbook.write(LogbookActions.EventHandlerStart);
            // The wait cursor covers only the queueing, not the load itself; sm_enableControls at
            // the end of sm_loadData ends that phase.
            sm_useWaitCursor = true;
            sm_loadDataAsync();
            sm_useWaitCursor = false;
            DebugLogbook.write(LogbookActions.EventHandlerEnd);
        }
        private void EventHandler_ComboBoxAspects_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Besides keeping the aspect for login, this shows its header image and writes its
            // name into the station's addictionalProperties["aspect"], which sm_loadData uses for
            // preselection on the next load.
            if (_comboBoxAspects.SelectedValue != null && _comboBoxAspects.SelectedValue is SM_ControllerAspect)
            {
                sm_useWaitCursor = true;
                _currentAspectData = _comboBoxAspects.SelectedValue as SM_ControllerAspect;
                _pictureBoxHeader.Image = _currentAspectData.sm_loginHeaderImage;
                sm_currentStation.addictionalProperties["aspect"] = _currentAspectData.sm_name;
                sm_useWaitCursor = false;
            }
        }
        private void EventHandler_ComboBox_Stationen_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The password and aspects belong to the old station, so both are cleared; toggle and
            // cancel stay locked until sm_loadData re-enables them at its end.
            if (_comboBoxStation.SelectedItem != null && _comboBoxStation.SelectedItem is ConnectionFileArgument)
            {
                sm_useWaitCursor = true;
                sm_clearPassword();
                _comboBoxAspects.DataSource = null;
                _comboBoxAspects.Update();
                sm_enableControls(true, true, false);
                sm_loadDataAsync();
                sm_useWaitCursor = false;
            }
        }
        private void EventHandler_Button_ConnectionDialog_Click(object sender, EventArgs e)
        {
            // Does nothing unless the "manage_datasource" module is registered; afterwards the
            // list is cleared so sm_loadStationen rebuilds it from the edited connections.
            if (!LicenseHandler.getInstance.IsModuleRegistered("manage_datasource")) { return; }
            using (SM_DialogDataSources2 _connectionsmanager = new SM_DialogDataSources2())
            {
                _connectionsmanager.sm_window = sm_window;
                _connectionsmanager.ShowDialog((IWin32Window)this);
                _comboBoxStation.DataSource = null;
                sm_loadStationen();
            }
        }
        public string sm_ticket
        {
            get
            {
                return _sm_ticket;
            }
        }
        private void sm_showReducedWindow()
        {
            // The toggle key names the next action, "fullview". The station, aspect and debug
            // controls are hidden, the user and password rows move up into the station row's
            // place, and the height shrinks to MinimumSize, 210 against 268.
            _RoundButtonToggle.buttonStyle = RoundButtonStyles.Down;
            _RoundButtonToggle.translationKey = "fullview";
            sm_enableConnectionControls(false);
            _labelUserName.Location = new Point(9, 81);
            _labelUserPassword.Location = new Point(9, 109);
            _textBoxUserName.Location = new Point(120, 81);
            _textBoxPassword.Location = new Point(120, 109);
            _RoundButtonToggle.Location = new Point(310, 109);
            Size = this.MinimumSize;
            this.Refresh();
            this.Update();
        }
        private void sm_showFullWindow()
        {
            _RoundButtonToggle.buttonStyle = RoundButtonStyles.Up;
            _RoundButtonToggle.translationKey = "reducedview";
            // Restores the designer positions and MaximumSize; the key now offers "reducedview".
            sm_enableConnectionControls(true);
            _textBoxUserName.Location = new Point(120, 140);
            _textBoxPassword.Location = new Point(120, 166);
            _RoundButtonToggle.Location = new Point(310, 166);
            _labelUserName.Location = new Point(29, 138);
            _labelUserPassword.Location = new Point(29, 166);
            Size = this.MaximumSize;
            this.Refresh();
        }
        private void sm_enableConnectionControls(bool enable)
        {
            _labelStation.Visible = _labelStation.Enabled = enable;
            _comboBoxStation.Visible = _comboBoxStation.Enabled = enable;
            _comboBoxAspects.Visible = _comboBoxAspects.Enabled = enable;
            _labelAspects.Visible = _labelAspects.Enabled = enable;
            // The debug button follows only when logging is on, so it never appears without the
            // log.
            if (DebugLogbook.useLog) { _buttonDebugInfo.Visible = _buttonDebugInfo.Enabled = enable; }
        }
        private void EventHandler_RoundButtonToggle_Click(object sender, EventArgs e)
        {
            // Down marks the reduced layout, so a click shows the full one and the reverse.
            if (_RoundButtonToggle.buttonStyle == RoundButtonStyles.Down)
            {
                sm_showFullWindow();
            }
            else
            {
                sm_showReducedWindow();
            }
            this.Update();
        }

        private void EventHandler_buttonDebugInfo_Click(object sender, EventArgs e)
        {
            // Reachable only with logging on, since otherwise the button is hidden and disabled.
            MessageBox.Show(SM_Functions.sm_getEnvironmentInfo(), "Debug-Info");
        }
    }
}
