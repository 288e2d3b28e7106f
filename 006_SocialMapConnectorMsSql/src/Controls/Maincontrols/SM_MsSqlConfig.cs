/*
 * Edits Microsoft SQL Server connection settings through a user control. Assigning
 * sm_connectionArgument copies the incoming argument into a private SM_MsSQLConnectionFileArgument
 * and fills the controls from it. After that, each control's change handler writes its value back
 * into that same object and calls OnContentChanged. Because setting a control raises its handler,
 * loading values triggers those write-backs too. The server search link adds the "Name" column of
 * a server table to the server combo box.
 */
using System;
using System.Data;
using System.Windows.Forms;
using CALDARIX.Helpers;
using SocialMap.Core.Functions;
using SocialMap.Core.Interfaces.Connector;
using SocialMap.Connector.MsSql.Controller;
namespace SocialMap.Connector.MsSql.Controls.Maincontrols
{
    public partial class SM_MsSqlConfig : SM_ConnectorConfig
    {
        SM_MsSQLConnectionFileArgument _sm_connectionArgument;
 

        public SM_MsSqlConfig()
        {
            // Registers the language file before InitializeComponent, so the translation keys set
            // on the labels there have a source.
            sm_addLanguageFile("SocialMap.Connector.MsSql.Connector.lang.xml");
            InitializeComponent();
        }
        
        public override ToolTip sm_tooTip
        {
            get { return base.sm_tooTip; }
            set
            {
                // One chained assignment gives every label, the search link and the base control
                // the same tooltip instance.
                _label1.toolTip = _label2.toolTip = _label3.toolTip = _label4.toolTip = _label5.toolTip = _label6.toolTip = _linkLabelServerSearch.toolTip = base.sm_tooTip = value;
            }
        }

        public override ConnectionFileArgument sm_connectionArgument
        {
            get { return _sm_connectionArgument; }
            set
            {
                
                if (value != null)
                {
                    // The argument is wrapped in a new connector-specific object, and the controls
                    // below are bound to it rather than to the caller's instance.
                    _sm_connectionArgument = new SM_MsSQLConnectionFileArgument(value);
                    if (_sm_connectionArgument != null)
                    {
                        // Password and user are read into locals before any control changes.
                        // Setting the Windows checkbox runs its handler, which clears both text
                        // boxes, and their TextChanged handlers then write empty values into the
                        // argument. The locals let the saved credentials be put back afterward.
                        var password = _sm_connectionArgument.password;
                        var userId = _sm_connectionArgument.userId;
                        _checkBoxSSL.Checked = _sm_connectionArgument.useEncrypted;
                        _comboBoxServer.Text = _sm_connectionArgument.serverAddress;
                        _checkBoxWindowsAuth.Checked = _sm_connectionArgument.useWindowsAuthentification;
                        _textBoxDataBase.Text = _sm_connectionArgument.dataBaseName;
                        if (!_checkBoxWindowsAuth.Checked)
                        {
                            _textBoxPassword.Text = password;
                            _textBoxUserName.Text = userId;
                        }
                        else
                        {
                            _textBoxUserName.Text = string.Format(@"{0}\{1}", Environment.UserDomainName, Environment.UserName);
                        }
                        return;
                    }
                }
                // A null value clears every field and unchecks both boxes.
                _textBoxDataBase.Text = _textBoxUserName.Text = _textBoxPassword.Text = _comboBoxServer.Text = string.Empty;
                _checkBoxSSL.Checked = _checkBoxWindowsAuth.Checked = false;
            }
        }

        #region eventhandler

        private void EventHandler_checkBoxWindowsAuth_CheckedChanged(object sender, EventArgs e)
        {
            // User and password can only be edited when Windows login is off.
            _textBoxPassword.Enabled = _textBoxUserName.Enabled = !_checkBoxWindowsAuth.Checked;

            if (_checkBoxWindowsAuth.Checked)
            {
                _textBoxUserName.Text = string.Format(@"{0}\{1}", Environment.UserDomainName, Environment.UserName);
                _textBoxPassword.Text = string.Empty;
            }
            else
            {
                _textBoxUserName.Text = string.Empty;
                _textBoxPassword.Text = string.Empty;
            }
            // Writes through the field, which is the same object the property returns.
            _sm_connectionArgument.useWindowsAuthentification = _checkBoxWindowsAuth.Checked;
            OnContentChanged();
        }

        private void EventHandler_comboBoxServer_TextChanged(object sender, EventArgs e)
        {
            sm_connectionArgument.serverAddress = _comboBoxServer.Text;
            OnContentChanged();
        }

        private void EventHandler_comboBoxServer_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedItem is null when the selection is cleared, so nothing is copied then.
            if (_comboBoxServer.SelectedItem != null)
            {
                sm_connectionArgument.serverAddress = _comboBoxServer.SelectedItem.ToString();
                OnContentChanged();
            }
        }

        private void EventHandler_TextBoxUser_TextChanged(object sender, EventArgs e)
        {
            sm_connectionArgument.userId = _textBoxUserName.Text;
            OnContentChanged();
        }

        private void EventHandler_TextBoxPassword_TextChanged(object sender, EventArgs e)
        {
            sm_connectionArgument.password = _textBoxPassword.Text;
            OnContentChanged();
        }

        private void EventHandler_TextBoxDatabase_TextChanged(object sender, EventArgs e)
        {
            sm_connectionArgument.dataBaseName = _textBoxDataBase.Text;
            OnContentChanged();
        }

        private void EventHandler_CheckBoxCrypt_CheckedChanged(object sender, EventArgs e)
        {
            _sm_connectionArgument.useEncrypted = _checkBoxSSL.Checked;
            OnContentChanged();
        }

       


        private void EventHandler_ServerSearch_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            sm_useWaitCursor = true;
            try
            {
                // The table is disposed once its names have been copied. The combo box is sorted,
                // so added names take their sorted places.
                using (DataTable dt = sm_searchSQLServer(false))
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        _comboBoxServer.Items.Add(dr["Name"]);
                    }
                }
                _comboBoxServer.Select();
                // Opens the list so the found servers are shown at once.
                _comboBoxServer.DroppedDown = true;
            }
            catch (Exception ex)
            {
                DebugLogbook.write(ex);
                SM_MessageBoxFunctions.showMessageBox(ex);
                // After a failure the link is disabled, so the search cannot be started again from
                // this control.
                _linkLabelServerSearch.Enabled = false;
            }
            // The wait cursor is reset after both success and a caught error.
            sm_useWaitCursor = false;
        }
        #endregion

        private DataTable sm_searchSQLServer(bool OnlyLocal)
        {
            try
            {
                  return new DataTable("Servers");
            }
            catch (Exception)
            {
                return new DataTable("Failed");
            }
        }
    }
}
