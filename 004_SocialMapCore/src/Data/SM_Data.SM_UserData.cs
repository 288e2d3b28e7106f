using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using CALDARIX.Functions;
using CALDARIX.Interfaces;
using SocialMap.Core.Functions;
using SocialMap.Core.Interfaces.Connector;
using SocialMap.Core.Models;

namespace SocialMap.Core.Data
{
    public partial class SM_Data
    {
        /// <summary>
        /// Der angemeldete Benutzer, die Benutzerverwaltung (Benutzer, Gruppen, Rechte) und die
        /// Benutzereinstellungen. Alles steht in den Tabellen users, user_groups, user_groups_mapping,
        /// user_groups_rights_mapping, rights und user_config der Elementdaten.
        /// </summary>
        public class SM_UserData
        {
            #region constants

            /// <summary>
            /// Die Gruppe der deaktivierten Benutzer.
            /// </summary>
            public const string DISABLED_USERGROUP_GUID = "bb7d01e4-dc04-4680-921a-67b92e966bbe";

            /// <summary>
            /// Spalte mit dem MD5-Hash eines neuen Passworts in der Tabelle, die WriteUser erhält.
            /// </summary>
            public const string PASSWORD_COLUMN = "password";

            #endregion

            #region fields

            private readonly SM_Data _sm_data;
            private bool _sm_loggedOut;
            private List<SM_UserModel> _sm_users = new List<SM_UserModel>();
            private List<SM_ControllerUserGroups> _sm_userGroups = new List<SM_ControllerUserGroups>();
            private List<SM_RightModel> _sm_rights = new List<SM_RightModel>();

            /// <summary>
            /// Neue Passwörter (MD5-Hash) je Benutzer, bis sie geschrieben sind.
            /// </summary>
            private readonly Dictionary<string, string> _sm_newPasswords = new Dictionary<string, string>();

            #endregion

            /// <summary>
            /// Konstruktor
            /// </summary>
            /// <param name="data">das Datenobjekt, dessen Tabellen verwendet werden</param>
            public SM_UserData(SM_Data data)
            {
                _sm_data = data;
            }

            /// <summary>
            /// Wird ausgelöst, wenn sich eine Einstellung geändert hat.
            /// </summary>
            public event SM_UserSettingsChanged sm_userSettingsChanged;

            #region tables

            private DataTable sm_getTable(SM_DataTables table)
            {
                return _sm_data.sm_elementData.Tables[table.ToString()];
            }

            /// <summary>
            /// Eine Tabelle users mit der Zeile des angemeldeten Benutzers (guid, username), wie sie die
            /// Schreibbefehle WriteUserLogin und WriteUserLogout erhalten.
            /// </summary>
            public DataTable sm_getUserTable()
            {
                DataTable table = new DataTable(SM_DataTables.users.ToString());
                table.Columns.Add("guid", typeof(string));
                table.Columns.Add("username", typeof(string));
                table.Rows.Add(SM_UserGuid, SM_Username);
                return table;
            }

            /// <summary>
            /// Führt die Aktion mit dem Anmelde-Connector aus; ein geschlossener Connector wird dafür
            /// geöffnet und danach wieder geschlossen.
            /// </summary>
            private T sm_useConnector<T>(Func<IDataConnector, T> action)
            {
                IDataConnector connector = _sm_data.sm_connectorData.sm_loginConnector;
                if (connector == null)
                {
                    return default(T);
                }
                bool opened = false;
                try
                {
                    if (!connector.sm_isOpen)
                    {
                        connector.sm_open();
                        opened = true;
                    }
                    return action(connector);
                }
                finally
                {
                    if (opened)
                    {
                        connector.sm_close();
                    }
                }
            }

            #endregion

            #region current user

            /// <summary>
            /// Die Guid des angemeldeten Benutzers.
            /// </summary>
            public string SM_UserGuid { get; set; }

            /// <summary>
            /// Der Anmeldename des angemeldeten Benutzers.
            /// </summary>
            public string SM_Username { get; set; }

            /// <summary>
            /// Der angemeldete Benutzer, null solange die Benutzer nicht erstellt sind.
            /// </summary>
            public SM_UserModel sm_currentUser
            {
                get { return sm_getUser(SM_UserGuid); }
            }

            /// <summary>
            /// Anzeigetext des angemeldeten Benutzers, z.B. "Muster, Max"; ohne Namen der Anmeldename.
            /// </summary>
            public string SM_UserDescription
            {
                get
                {
                    SM_UserModel user = sm_currentUser;
                    if (user != null)
                    {
                        string description = string.Format("{0}, {1}", user.sm_lastName, user.sm_firstName).Trim(' ', ',');
                        if (description.Length > 0)
                        {
                            return description;
                        }
                    }
                    return SM_Username;
                }
            }

            /// <summary>
            /// Ob ein Benutzer angemeldet ist: er ist nicht abgemeldet und steht in den Benutzerdaten.
            /// </summary>
            public bool SM_UserAngemeldet()
            {
                return !_sm_loggedOut && !string.IsNullOrEmpty(SM_UserGuid) && sm_currentUser != null;
            }

            /// <summary>
            /// Meldet den angemeldeten Benutzer über den Anmelde-Connector ab (WriteUserLogout).
            /// </summary>
            public void sm_logOutCurrentUser()
            {
                if (_sm_loggedOut || string.IsNullOrEmpty(SM_UserGuid))
                {
                    return;
                }
                sm_useConnector(connector => connector.sm_write(SM_WriteCommands.WriteUserLogout, sm_getUserTable()));
                _sm_loggedOut = true;
            }

            /// <summary>
            /// Prüft das Passwort eines Benutzers über den Anmeldebefehl des Connectors.
            /// </summary>
            /// <returns>true, wenn der Connector Benutzername und Passwort diesem Benutzer zuordnet</returns>
            public bool sm_checkPassword(SM_UserModel user, string password)
            {
                if (user == null || string.IsNullOrEmpty(user.sm_loginName) || string.IsNullOrEmpty(password))
                {
                    return false;
                }
                DataTable result = sm_useConnector(connector => connector.sm_read(SM_ReadCommands.UserLogin, sm_getLoginParameter(user.sm_loginName, password)));
                if (result == null || !result.Columns.Contains("guid"))
                {
                    return false;
                }
                foreach (DataRow row in result.Rows)
                {
                    if (StringFunctions.isEqual(row["guid"].ToString(), user.sm_guid))
                    {
                        return true;
                    }
                }
                return false;
            }

            /// <summary>
            /// Setzt Titel und Namen eines Benutzers; leere Angaben lassen den bisherigen Wert.
            /// </summary>
            /// <param name="writeToDataSource">die Benutzerdaten gleich schreiben</param>
            public void SM_SetUserName(string userGuid, string title, string firstName, string lastName, bool writeToDataSource)
            {
                SM_UserModel user = sm_getUser(userGuid);
                if (user == null)
                {
                    return;
                }
                if (!string.IsNullOrEmpty(title)) { user.sm_title = title; }
                if (!string.IsNullOrEmpty(firstName)) { user.sm_firstName = firstName; }
                if (!string.IsNullOrEmpty(lastName)) { user.sm_lastName = lastName; }
                sm_setUserRow(user);
                if (writeToDataSource)
                {
                    sm_setUserDataToDataSource();
                }
            }

            /// <summary>
            /// Setzt die Arbeitsstelle eines Benutzers; leere Angaben lassen den bisherigen Wert.
            /// </summary>
            /// <param name="writeToDataSource">die Benutzerdaten gleich schreiben</param>
            public void SM_SetUserWork(string userGuid, string companyName, string companyStreet, string companyPostCode, string companyCity, string companyCountry, bool writeToDataSource)
            {
                SM_UserModel user = sm_getUser(userGuid);
                if (user == null)
                {
                    return;
                }
                if (!string.IsNullOrEmpty(companyName)) { user.sm_companyName = companyName; }
                if (!string.IsNullOrEmpty(companyStreet)) { user.sm_companyStreet = companyStreet; }
                if (!string.IsNullOrEmpty(companyPostCode)) { user.sm_companyPostCode = companyPostCode; }
                if (!string.IsNullOrEmpty(companyCity)) { user.sm_companyCity = companyCity; }
                if (!string.IsNullOrEmpty(companyCountry)) { user.sm_companyCountry = companyCountry; }
                sm_setUserRow(user);
                if (writeToDataSource)
                {
                    sm_setUserDataToDataSource();
                }
            }

            #endregion

            #region user administration

            /// <summary>
            /// Alle Benutzer (nach sm_createControllerUsers).
            /// </summary>
            public List<SM_UserModel> sm_users
            {
                get { return _sm_users; }
            }

            /// <summary>
            /// Alle Benutzergruppen (nach sm_createControllerUserGroups).
            /// </summary>
            public List<SM_ControllerUserGroups> sm_userGroups
            {
                get { return _sm_userGroups; }
            }

            /// <summary>
            /// Alle Rechte (nach sm_createRightsController).
            /// </summary>
            public List<SM_RightModel> sm_rights
            {
                get { return _sm_rights; }
            }

            /// <summary>
            /// Liefert den Benutzer zur Guid, null wenn es ihn nicht gibt.
            /// </summary>
            public SM_UserModel sm_getUser(string userGuid)
            {
                if (string.IsNullOrEmpty(userGuid))
                {
                    return null;
                }
                return _sm_users.Find(match => StringFunctions.isEqual(match.sm_guid, userGuid));
            }

            /// <summary>
            /// Liefert den Benutzer zur Guid, null wenn es ihn nicht gibt.
            /// </summary>
            public SM_UserModel sm_getControllerUser(string userGuid)
            {
                return sm_getUser(userGuid);
            }

            /// <summary>
            /// Liefert das Recht zur Guid, null wenn es es nicht gibt.
            /// </summary>
            public SM_RightModel sm_getRight(string rightGuid)
            {
                return _sm_rights.Find(match => StringFunctions.isEqual(match.sm_guid, rightGuid));
            }

            /// <summary>
            /// Liefert die Gruppe der deaktivierten Benutzer.
            /// </summary>
            public SM_ControllerUserGroups sm_getDisabledUserGroup()
            {
                SM_ControllerUserGroups group = _sm_userGroups.Find(match => StringFunctions.isEqual(match.sm_guid, DISABLED_USERGROUP_GUID));
                if (group == null)
                {
                    group = new SM_ControllerUserGroups();
                    group.sm_guid = DISABLED_USERGROUP_GUID;
                    group.sm_name = "disabled";
                    _sm_userGroups.Add(group);
                }
                return group;
            }

            /// <summary>
            /// Erstellt die Rechte aus der Tabelle rights.
            /// </summary>
            public void sm_createRightsController()
            {
                _sm_rights = new List<SM_RightModel>();
                DataTable rights = sm_getTable(SM_DataTables.rights);
                if (rights == null)
                {
                    return;
                }
                foreach (DataRow row in rights.Rows)
                {
                    if (row.RowState == DataRowState.Deleted)
                    {
                        continue;
                    }
                    SM_RightModel right = new SM_RightModel();
                    right.sm_guid = row["guid"].ToString();
                    right.sm_name = row["rightname"].ToString();
                    _sm_rights.Add(right);
                }
            }

            /// <summary>
            /// Erstellt die Benutzergruppen aus der Tabelle user_groups mit ihren Rechten aus
            /// user_groups_rights_mapping.
            /// </summary>
            public void sm_createControllerUserGroups()
            {
                _sm_userGroups = new List<SM_ControllerUserGroups>();
                DataTable groups = sm_getTable(SM_DataTables.user_groups);
                DataTable rightsMapping = sm_getTable(SM_DataTables.user_groups_rights_mapping);
                if (groups == null)
                {
                    return;
                }
                foreach (DataRow row in groups.Rows)
                {
                    if (row.RowState == DataRowState.Deleted)
                    {
                        continue;
                    }
                    SM_ControllerUserGroups group = new SM_ControllerUserGroups();
                    group.sm_guid = row["guid"].ToString();
                    group.sm_name = row["groupname"].ToString();
                    if (rightsMapping != null)
                    {
                        foreach (DataRow mapping in rightsMapping.Select(string.Format("fk_usergroups = '{0}'", group.sm_guid.Replace("'", "''"))))
                        {
                            SM_RightModel right = sm_getRight(mapping["fk_rights"].ToString());
                            if (right != null)
                            {
                                group.sm_rights.Add(right);
                            }
                        }
                    }
                    _sm_userGroups.Add(group);
                }
            }

            /// <summary>
            /// Erstellt die Benutzer aus der Tabelle users mit ihren Gruppen aus user_groups_mapping.
            /// </summary>
            public void sm_createControllerUsers()
            {
                _sm_users = new List<SM_UserModel>();
                DataTable users = sm_getTable(SM_DataTables.users);
                DataTable mapping = sm_getTable(SM_DataTables.user_groups_mapping);
                if (users == null)
                {
                    return;
                }
                foreach (DataRow row in users.Rows)
                {
                    if (row.RowState == DataRowState.Deleted)
                    {
                        continue;
                    }
                    SM_UserModel user = new SM_UserModel();
                    user.sm_guid = row["guid"].ToString();
                    user.sm_loginName = row["username"].ToString();
                    user.sm_title = row["titel"].ToString();
                    user.sm_firstName = row["vorname"].ToString();
                    user.sm_lastName = row["nachname"].ToString();
                    user.sm_companyName = row["firma"].ToString();
                    user.sm_companyStreet = row["strasse"].ToString();
                    user.sm_companyPostCode = row["plz"].ToString();
                    user.sm_companyCity = row["ort"].ToString();
                    user.sm_companyCountry = row["land"].ToString();
                    user.sm_isDisabled = !row.IsNull("disabled") && (bool)row["disabled"];
                    if (mapping != null)
                    {
                        foreach (DataRow map in mapping.Select(string.Format("fk_users = '{0}'", user.sm_guid.Replace("'", "''"))))
                        {
                            SM_ControllerUserGroups group = _sm_userGroups.Find(match => StringFunctions.isEqual(match.sm_guid, map["fk_usergroups"].ToString()));
                            if (group != null && !user.sm_usergroups.Contains(group))
                            {
                                user.sm_usergroups.Add(group);
                            }
                        }
                    }
                    _sm_users.Add(user);
                }
            }

            /// <summary>
            /// Liest alle Benutzer über den Anmelde-Connector in die Tabelle users.
            /// </summary>
            public void sm_loadUsers()
            {
                sm_useConnector(connector => DataTableFunctions.addDataTable(_sm_data.sm_elementData, connector.sm_read(SM_ReadCommands.LoadUsers, null), SM_DataTables.users.ToString()));
            }

            /// <summary>
            /// Liest die Gruppenzuordnungen aller Benutzer über den Anmelde-Connector in die Tabelle
            /// user_groups_mapping.
            /// </summary>
            public void sm_loadUserGroupMapping()
            {
                sm_useConnector(connector => DataTableFunctions.addDataTable(_sm_data.sm_elementData, connector.sm_read(SM_ReadCommands.LoadUserGroupMapping, null), SM_DataTables.user_groups_mapping.ToString()));
            }

            /// <summary>
            /// Ob der Benutzer in der Tabelle users steht.
            /// </summary>
            public bool sm_existsUser(SM_UserModel user)
            {
                DataTable users = sm_getTable(SM_DataTables.users);
                return user != null && users != null && users.Rows.Find(user.sm_guid) != null;
            }

            /// <summary>
            /// Legt den Benutzer in der Tabelle users an.
            /// </summary>
            public void sm_createUser(SM_UserFullExtensionModel user)
            {
                if (user == null || sm_existsUser(user.sm_user))
                {
                    return;
                }
                DataTable users = sm_getTable(SM_DataTables.users);
                DataRow row = users.NewRow();
                row["guid"] = user.sm_guid;
                users.Rows.Add(row);
                sm_setUserData(user);
            }

            /// <summary>
            /// Übernimmt Anmeldename, Namen, Arbeitsstelle, Sperre und ein neues Passwort des Benutzers in
            /// die Tabelle users.
            /// </summary>
            public void sm_setUserData(SM_UserFullExtensionModel user)
            {
                if (user == null)
                {
                    return;
                }
                sm_setUserRow(user.sm_user);
                if (!string.IsNullOrEmpty(user.LoginPassUncrypt))
                {
                    _sm_newPasswords[user.sm_guid] = CryptFunctions.getMd5Hash(user.LoginPassUncrypt);
                }
            }

            private void sm_setUserRow(SM_UserModel user)
            {
                DataTable users = sm_getTable(SM_DataTables.users);
                DataRow row = users == null ? null : users.Rows.Find(user.sm_guid);
                if (row == null)
                {
                    return;
                }
                row["username"] = user.sm_loginName;
                row["titel"] = user.sm_title;
                row["vorname"] = user.sm_firstName;
                row["nachname"] = user.sm_lastName;
                row["firma"] = user.sm_companyName;
                row["strasse"] = user.sm_companyStreet;
                row["plz"] = user.sm_companyPostCode;
                row["ort"] = user.sm_companyCity;
                row["land"] = user.sm_companyCountry;
                row["disabled"] = user.sm_isDisabled;
            }

            /// <summary>
            /// Übernimmt die Gruppen des Benutzers in die Tabelle user_groups_mapping.
            /// </summary>
            public void sm_setUserGroupsControllerToTable(SM_UserModel user)
            {
                DataTable mapping = sm_getTable(SM_DataTables.user_groups_mapping);
                if (user == null || mapping == null)
                {
                    return;
                }
                List<string> groupGuids = new List<string>();
                foreach (SM_ControllerUserGroups group in user.sm_usergroups)
                {
                    groupGuids.Add(group.sm_guid);
                }
                foreach (DataRow row in mapping.Select(string.Format("fk_users = '{0}'", user.sm_guid.Replace("'", "''"))))
                {
                    if (groupGuids.Contains(row["fk_usergroups"].ToString()))
                    {
                        groupGuids.Remove(row["fk_usergroups"].ToString());
                    }
                    else
                    {
                        row.Delete();
                    }
                }
                foreach (string groupGuid in groupGuids)
                {
                    DataRow row = mapping.NewRow();
                    row["guid"] = Guid.NewGuid().ToString();
                    row["fk_users"] = user.sm_guid;
                    row["fk_usergroups"] = groupGuid;
                    mapping.Rows.Add(row);
                }
            }

            /// <summary>
            /// Schreibt die geänderten Benutzer (WriteUser, neue Passwörter als MD5-Hash in der Spalte
            /// password) und Gruppenzuordnungen (WriteUserGroupMapping) über den Anmelde-Connector.
            /// </summary>
            /// <returns>true, wenn alles geschrieben wurde</returns>
            public bool sm_setUserDataToDataSource()
            {
                DataTable users = sm_getTable(SM_DataTables.users);
                DataTable mapping = sm_getTable(SM_DataTables.user_groups_mapping);
                return sm_useConnector(connector =>
                {
                    bool success = true;
                    DataTable changedUsers = users == null ? null : users.GetChanges();
                    if (changedUsers != null)
                    {
                        changedUsers.TableName = SM_DataTables.users.ToString();
                        changedUsers.Columns.Add(PASSWORD_COLUMN, typeof(string));
                        foreach (DataRow row in changedUsers.Rows)
                        {
                            string password;
                            if (row.RowState != DataRowState.Deleted && _sm_newPasswords.TryGetValue(row["guid"].ToString(), out password))
                            {
                                row[PASSWORD_COLUMN] = password;
                            }
                        }
                        if (success = connector.sm_write(SM_WriteCommands.WriteUser, changedUsers))
                        {
                            users.AcceptChanges();
                            _sm_newPasswords.Clear();
                        }
                    }
                    DataTable changedMapping = mapping == null ? null : mapping.GetChanges();
                    if (changedMapping != null)
                    {
                        changedMapping.TableName = SM_DataTables.user_groups_mapping.ToString();
                        if (connector.sm_write(SM_WriteCommands.WriteUserGroupMapping, changedMapping))
                        {
                            mapping.AcceptChanges();
                        }
                        else
                        {
                            success = false;
                        }
                    }
                    return success;
                });
            }

            #endregion

            #region settings

            /// <summary>
            /// Der Name, unter dem die Einstellungen eines Plugins stehen; ohne Plugin die des Kerns.
            /// </summary>
            private static string sm_getOwnerName(IPlugin owner)
            {
                return owner == null ? string.Empty : owner.name;
            }

            private DataRow sm_getSettingRow(string name, IPlugin owner)
            {
                DataTable settings = sm_getTable(SM_DataTables.user_config);
                if (settings == null || string.IsNullOrEmpty(name))
                {
                    return null;
                }
                DataRow[] rows = settings.Select(string.Format("fk_users = '{0}' AND plugin = '{1}' AND name = '{2}'",
                    (SM_UserGuid ?? string.Empty).Replace("'", "''"),
                    sm_getOwnerName(owner).Replace("'", "''"),
                    name.Replace("'", "''")));
                return rows.Length > 0 ? rows[0] : null;
            }

            /// <summary>
            /// Setzt eine Einstellung des Kerns und meldet die Änderung.
            /// </summary>
            public bool SM_Set(string name, object value)
            {
                return SM_Set(name, value, null, true);
            }

            /// <summary>
            /// Setzt eine Einstellung eines Plugins und meldet die Änderung.
            /// </summary>
            public bool SM_Set(string name, object value, IPlugin owner)
            {
                return SM_Set(name, value, owner, true);
            }

            /// <summary>
            /// Setzt eine Einstellung. Zahlen werden kulturunabhängig, Aufzählungen mit ihrem Namen
            /// gespeichert.
            /// </summary>
            /// <param name="callEvent">sm_userSettingsChanged auslösen, wenn sich der Wert ändert</param>
            /// <returns>false, wenn es keine Einstellungstabelle gibt</returns>
            public bool SM_Set(string name, object value, IPlugin owner, bool callEvent)
            {
                DataTable settings = sm_getTable(SM_DataTables.user_config);
                if (settings == null || string.IsNullOrEmpty(name))
                {
                    return false;
                }
                string text = sm_toSettingString(value);
                DataRow row = sm_getSettingRow(name, owner);
                if (row == null)
                {
                    row = settings.NewRow();
                    row["guid"] = Guid.NewGuid().ToString();
                    row["fk_users"] = SM_UserGuid;
                    row["application"] = SM_Application.Name;
                    row["plugin"] = sm_getOwnerName(owner);
                    row["name"] = name;
                    row["value"] = text;
                    settings.Rows.Add(row);
                }
                else if (row["value"].ToString() != text)
                {
                    row["value"] = text;
                }
                else
                {
                    return true;
                }
                if (callEvent && sm_userSettingsChanged != null)
                {
                    sm_userSettingsChanged(name, owner);
                }
                return true;
            }

            /// <summary>
            /// Setzt mehrere Einstellungen; names und values gehören paarweise zusammen.
            /// </summary>
            public bool sm_set(string[] names, object[] values, IPlugin owner, bool callEvent)
            {
                if (names == null || values == null || names.Length != values.Length)
                {
                    return false;
                }
                bool success = true;
                for (int i = 0; i < names.Length; i++)
                {
                    success = SM_Set(names[i], values[i], owner, callEvent) && success;
                }
                return success;
            }

            /// <summary>
            /// Löscht alle Einstellungen des angemeldeten Benutzers; sie werden mit den übrigen
            /// geschrieben.
            /// </summary>
            public void sm_clearSettings()
            {
                DataTable settings = sm_getTable(SM_DataTables.user_config);
                if (settings == null)
                {
                    return;
                }
                foreach (DataRow row in settings.Select(string.Format("fk_users = '{0}'", (SM_UserGuid ?? string.Empty).Replace("'", "''"))))
                {
                    row.Delete();
                }
            }

            /// <summary>
            /// Schreibt die Einstellungen (Tabelle user_config mit ihren geänderten, neuen und
            /// gelöschten Zeilen) über den Anmelde-Connector.
            /// </summary>
            public bool sm_writeUserSettingsToConnector()
            {
                DataTable settings = sm_getTable(SM_DataTables.user_config);
                if (settings == null)
                {
                    return false;
                }
                return sm_useConnector(connector =>
                {
                    if (connector.sm_write(SM_WriteCommands.WriteUserConfig, settings.Copy()))
                    {
                        settings.AcceptChanges();
                        return true;
                    }
                    return false;
                });
            }

            private static string sm_toSettingString(object value)
            {
                if (value == null || value == DBNull.Value)
                {
                    return string.Empty;
                }
                if (value is Enum)
                {
                    return value.ToString();
                }
                if (value is IFormattable)
                {
                    return (value as IFormattable).ToString(null, CultureInfo.InvariantCulture);
                }
                return value.ToString();
            }

            /// <summary>
            /// Liest eine Einstellung als Text.
            /// </summary>
            /// <returns>false, wenn die Einstellung fehlt</returns>
            public bool sm_getAsString(string name, IPlugin owner, out string value)
            {
                DataRow row = sm_getSettingRow(name, owner);
                value = row == null ? null : row["value"].ToString();
                return row != null;
            }

            /// <summary>
            /// Liest eine Einstellung als Ganzzahl.
            /// </summary>
            public bool sm_getAsInt(string name, IPlugin owner, out int value)
            {
                string text;
                value = 0;
                return sm_getAsString(name, owner, out text) && int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
            }

            /// <summary>
            /// Liest eine Einstellung als Ganzzahl, ohne gültigen Wert den Standardwert.
            /// </summary>
            public int sm_getAsInt(string name, IPlugin owner, int defaultValue)
            {
                int value;
                return sm_getAsInt(name, owner, out value) ? value : defaultValue;
            }

            /// <summary>
            /// Liest eine Einstellung als Byte.
            /// </summary>
            public bool sm_getAsByte(string name, IPlugin owner, out byte value)
            {
                string text;
                value = 0;
                return sm_getAsString(name, owner, out text) && byte.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
            }

            /// <summary>
            /// Liest eine Einstellung als Gleitkommazahl.
            /// </summary>
            public bool sm_getAsFloat(string name, IPlugin owner, out float value)
            {
                string text;
                value = 0;
                return sm_getAsString(name, owner, out text) && float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
            }

            /// <summary>
            /// Liest eine Einstellung als Wahrheitswert.
            /// </summary>
            public bool sm_getAsBool(string name, IPlugin owner, out bool value)
            {
                string text;
                value = false;
                return sm_getAsString(name, owner, out text) && bool.TryParse(text, out value);
            }

            /// <summary>
            /// Liest eine Einstellung als Wahrheitswert, ohne gültigen Wert den Standardwert.
            /// </summary>
            public bool sm_getAsBool(string name, IPlugin owner, bool defaultValue)
            {
                bool value;
                return sm_getAsBool(name, owner, out value) ? value : defaultValue;
            }

            /// <summary>
            /// Liest eine Einstellung als Wahrheitswert, ohne gültigen Wert false.
            /// </summary>
            public bool sm_getAsBool(string name, IPlugin owner)
            {
                return sm_getAsBool(name, owner, false);
            }

            /// <summary>
            /// Liest eine Einstellung als Verzeichnis: ein gespeicherter Dateipfad ergibt das Verzeichnis
            /// der Datei.
            /// </summary>
            /// <returns>false, wenn die Einstellung fehlt oder das Verzeichnis nicht existiert</returns>
            public bool sm_getAsPath(string name, IPlugin owner, out string path)
            {
                path = string.Empty;
                string text;
                if (!sm_getAsString(name, owner, out text) || string.IsNullOrEmpty(text))
                {
                    return false;
                }
                try
                {
                    if (!Directory.Exists(text))
                    {
                        text = Path.GetDirectoryName(text);
                    }
                    if (string.IsNullOrEmpty(text) || !Directory.Exists(text))
                    {
                        return false;
                    }
                }
                catch (ArgumentException)
                {
                    return false;
                }
                path = text;
                return true;
            }

            private bool sm_getAsEnum<T>(string name, IPlugin owner, out T value) where T : struct
            {
                string text;
                value = default(T);
                return sm_getAsString(name, owner, out text) && Enum.TryParse(text, true, out value) && Enum.IsDefined(typeof(T), value);
            }

            /// <summary>
            /// Liest eine Einstellung als Schriftstil.
            /// </summary>
            public bool sm_getAsFontStyle(string name, IPlugin owner, out FontStyle value)
            {
                string text;
                value = FontStyle.Regular;
                // Schriftstile sind Flags, z.B. "Bold, Italic".
                return sm_getAsString(name, owner, out text) && Enum.TryParse(text, true, out value);
            }

            /// <summary>
            /// Liest eine Einstellung als Fensterzustand.
            /// </summary>
            public bool sm_getAsWindowState(string name, IPlugin owner, out FormWindowState value)
            {
                return sm_getAsEnum(name, owner, out value);
            }

            /// <summary>
            /// Liest eine Einstellung als Andockstil, ohne gültigen Wert den Standardwert.
            /// </summary>
            public DockStyle sm_getAsDockStyle(string name, IPlugin owner, DockStyle defaultValue)
            {
                DockStyle value;
                return sm_getAsEnum(name, owner, out value) ? value : defaultValue;
            }

            /// <summary>
            /// Liest eine Einstellung als Ausrichtung, ohne gültigen Wert den Standardwert.
            /// </summary>
            public Orientation sm_getAsOrentation(string name, IPlugin owner, Orientation defaultValue)
            {
                Orientation value;
                return sm_getAsEnum(name, owner, out value) ? value : defaultValue;
            }

            #endregion
        }
    }
}
