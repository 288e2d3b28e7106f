/*
 * Static helpers used across the application. They move profile files from the old settings folder
 * into the folder for the current install mode, build a diagnostic text about version, paths,
 * license and machine, turn a login query result into a result object, create DataTable columns,
 * parse point strings, format timestamps with localized words, and send exception reports by mail.
 * SM_FallTreeViewFueller drives the tree path: it filters and sorts the rows, groups consecutive
 * rows by case guid, and calls SM_CaseTitel, SM_DateTimeToString and SM_CreateKnoten, which
 * colours nodes through IsNewKnote. The static text fields are shared between calls and are filled
 * on the first tree fill. The instance members answer the plugin and third-party interfaces with
 * fixed values.
 */
using CALDARIX.Functions;
using CALDARIX.Helpers;
using SocialMap;
using SocialMap.Core.Helpers;
using SocialMap.Core.Interfaces;
using SocialMap.Core.Models;
using SocialMap.Core.Functions.Registration;
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using SocialMap.Core.WebServices.ExceptionSender;

namespace SocialMap.Core.Functions
{
    /// <summary>
    /// Stellt viele Hilfsfunktionen bereit.
    /// </summary>
    public sealed class SM_Functions : EveryDayFunctions, CALDARIX.Interfaces.IPlugin, IThirdPartyPlugin
    {
        /// <summary>
        /// Language texts cached for the tree fill. They are loaded only while _TreeViewNodesText
        /// is still empty, so later SM_FallTreeViewFueller calls reuse them. An empty lookup result
        /// would trigger another load on the next call.
        /// </summary>
        private static string _TreeViewNodesText = string.Empty;
        private static string _TreeViewNodesTextUhrzeitUm = string.Empty;
        private static string _TreeViewNodesTextUhrzeitDen = string.Empty;
        private static string _TreeViewNodesTextUhrzeitUhr = string.Empty;

        /// <summary>
        /// Kopiert die Lokalen Benutzer Profildateien in die Neuen Einstellungspfade.
        /// </summary>
        public static void sm_copyUserFiles()
        {
            //kein Kopievorgang bei Portable.
            if (SM_Enviroment.getInstalledUserMode() == SM_UserInstallMode.Portable)
            {
                // Portable installs skip the whole migration, license files included, so nothing
                // is read from the old folder.
                return;
            }

            // Every source file comes from the old settings folder. The target folder depends on
            // the install mode, which is queried again at each branch.
            string tempSettingFolderOriginalPath = SM_Enviroment.getSettungsFolderOld();

            //Nix vorhanden, also auch nicht kopieren.
            if (!Directory.Exists(tempSettingFolderOriginalPath))
                return;

            //kopiere vorhandene Lizenzdateien, egal welchen InstalliertenBenutzerModus.
            FileFunctions.copyFile(Path.Combine(tempSettingFolderOriginalPath, SM_Enviroment.getLicenseResponceFile), SM_Enviroment.getLicenseResponceFilePath(), false, false, false);
            FileFunctions.copyFile(Path.Combine(tempSettingFolderOriginalPath, SM_Enviroment.getLicenseRequestFile), SM_Enviroment.getLicenseRequestFilePath(), false, false, false);

            //kopie vorhandene Verbindungsdateien.
            if (SM_Enviroment.getInstalledUserMode() == SM_UserInstallMode.CurrentUser)
            {
                // The connection file and the .dat files below go only to the CurrentUser or
                // AllUser settings folder. Any other non-portable mode receives the license files
                // alone.
                FileFunctions.copyFile(tempSettingFolderOriginalPath, SM_Enviroment.getUserSettingsDirectory(), SM_Enviroment.getConncetionFile(), false, true, false);
            }
            else if (SM_Enviroment.getInstalledUserMode() == SM_UserInstallMode.AllUser)
            {
                FileFunctions.copyFile(tempSettingFolderOriginalPath, SM_Enviroment.getAllUserSettingsDirectory(), SM_Enviroment.getConncetionFile(), false, true, false);
            }
            

            //kompiliere Liste der Backupdateien
            string[] tempFoundXMLFiles = Directory.GetFiles(tempSettingFolderOriginalPath, "*.dat");
            
            //kopiere vorhandene Importierte Benutzerprofildateien
            if (tempFoundXMLFiles.Length > 0)
            {
                // Each .dat file keeps its own file name in the target folder. A name that is
                // empty after trimming is skipped.
                string tempFileName;

                for (int i = 0; i < tempFoundXMLFiles.Length; i++)
                {
                    tempFileName = Path.GetFileName(tempFoundXMLFiles[i]).Trim();
                    if (!string.IsNullOrEmpty(tempFileName))
                    {
                        if (SM_Enviroment.getInstalledUserMode() == SM_UserInstallMode.CurrentUser)
                        {
                            FileFunctions.copyFile(tempFoundXMLFiles[i], Path.Combine(SM_Enviroment.getUserSettingsDirectory(), tempFileName), false, false, false);
                        }
                        else if (SM_Enviroment.getInstalledUserMode() == SM_UserInstallMode.AllUser)
                        {
                            FileFunctions.copyFile(tempFoundXMLFiles[i], Path.Combine(SM_Enviroment.getAllUserSettingsDirectory(), tempFileName), false, false, false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds a multi-line diagnostic report. The doubled AppendLine calls leave blank lines
        /// that split it into version, paths, install mode, license and machine blocks. 500 is only
        /// the builder's starting capacity.
        /// </summary>
        public static string sm_getEnvironmentInfo()
        {
            StringBuilder strBuilder = new StringBuilder(500);

            strBuilder.AppendFormat("Version : {0} {1} {2}", SM_Application.Name, SM_Application.version, SM_Application.ReleaseName).AppendLine().AppendLine();
            strBuilder.AppendFormat("DebugLog : {0} |  [{1}]", DebugLogbook.useLog, DebugLogbook.LOGSTATES.ToString()).AppendLine();
            strBuilder.AppendFormat("StartParameter : {0}", SM_StartArgumentHandler.getInstance().ToString()).AppendLine();

            strBuilder.AppendFormat("PluginPath : {0}", SM_Enviroment.getPluginDirectory()).AppendLine();
            strBuilder.AppendFormat("LanguagePath : {0}  |  FilesCount : {1}", CALDARIX.Helpers.Language.Instance().languageDirectory, CALDARIX.Helpers.Language.Instance().loadedLanguageFiles.Count).AppendLine();
            strBuilder.AppendFormat("UserHomePath : {0}", SM_Enviroment.getMyDocumentsDirectory()).AppendLine().AppendLine();

            strBuilder.AppendFormat("InstallMode : {0}", SM_Enviroment.getInstalledUserMode().ToString()).AppendLine();
            strBuilder.AppendFormat("UserSettingsPath : {0}", SM_Enviroment.getUserSettingsDirectory()).AppendLine();
            strBuilder.AppendFormat("AllUserSettingsPath : {0}", SM_Enviroment.getAllUserSettingsDirectory()).AppendLine();
            strBuilder.AppendFormat("OldSettingsPath : {0}", SM_Enviroment.getSettungsFolderOld()).AppendLine().AppendLine();

            // Reads registration state, product name and expiry from the LicenseHandler instance
            // and its SM_RegistrationObject.
            strBuilder.AppendFormat("License Valid : {0} | Name : {1} | ExpireDate : {2}", LicenseHandler.getInstance.isRegistered(), LicenseHandler.getInstance.SM_RegistrationObject.SM_ProductVersionName, LicenseHandler.getInstance.SM_RegistrationObject.SM_ProductExpiresDate).AppendLine();
            strBuilder.AppendFormat("LicensePath : {0} | Exists : {1}", LicenseHandler.getInstance.licenseFilePath, LicenseHandler.getInstance.existsLicenseFile).AppendLine().AppendLine();
            
            strBuilder.AppendFormat("ExecutablePath : {0}", SM_Application.ExecutablePath).AppendLine();
            // The format indexes are out of argument order: {2} is the CPU id and {1} the
            // processor count padded to two digits, so 4 cores print as 04.
            strBuilder.AppendFormat("ProcessorArchitecture : {0} | Id: {2} |  CPU Count : {1}", SystemFunctions.getProcessorArchitectur(), Environment.ProcessorCount.ToString("00"), SystemFunctions.GetCPUId()).AppendLine();
            // Environment.TickCount counts milliseconds since system start. For example, 5,400,000
            // ms is 1.5 hours and prints as 01.5 with the 00.## format.
            strBuilder.AppendFormat("OS Version : {0}  | Id : {2} | RuningTime : {1} Hours", Environment.OSVersion.ToString(), TimeSpan.FromMilliseconds(Environment.TickCount).TotalHours.ToString("00.##"), SystemFunctions.getOperatingSystemId()).AppendLine();
            // The volume id is always requested for drive C, because the drive letter is a fixed
            // literal.
            strBuilder.AppendFormat("MaschineName : {0} | VolumeId : {3}  |  UserName : {1}   |  DomainName : {2}", Environment.MachineName, Environment.UserName, Environment.UserDomainName, SystemFunctions.getVolumeId("C")).AppendLine();
            // {1} is the system directory and {0} the CLR runtime directory. This last line gets
            // no trailing line break.
            strBuilder.AppendFormat("SystemDirectory : {1}  |  RunTimeDirectory : {0}", System.Runtime.InteropServices.RuntimeEnvironment.GetRuntimeDirectory(), Environment.SystemDirectory);

            return strBuilder.ToString();
        }

        /// <summary>
        /// Fills loginResult from the rows of a login query, where each row is one group membership
        /// of the same user. The table needs guid, disabled and usergoupguid columns, and logged_in
        /// is optional. The flags are assigned inside the if conditions, so each check both records
        /// its outcome and can end the method. On those early returns sm_accessGranted keeps the
        /// value it had when passed in.
        /// </summary>
        public static void sm_evaluateLoginTable(DataTable loginDataTable, ref SM_LoginResultViewModel loginResult)
        {
            // A null table or a missing required column is recorded as refused, not as an error:
            // the exception is stored but sm_error is set to false.
            if (loginDataTable == null || !loginDataTable.Columns.Contains("guid") || !loginDataTable.Columns.Contains("disabled") || !loginDataTable.Columns.Contains("usergoupguid"))
            {
                loginResult.sm_exception = new ArgumentOutOfRangeException("loginDataTable is null or structur check failed");
                loginResult.sm_error = false;
                loginResult.sm_accessGranted = false;

                return;
            }

            // No rows means no matching user, and only sm_accessGranted is changed.
            if (loginDataTable.Rows.Count == 0)
            {
                loginResult.sm_accessGranted = false;

                return;
            }

            // The user guid is taken from the first row, since every row describes the same user.
            loginResult.sm_userGuid = loginDataTable.Rows[0]["guid"].ToString();

            for (int i = 0; i < loginDataTable.Rows.Count; i++)
            {
                try
                {
                    // A row whose group equals this fixed guid marks the user as disabled and
                    // stops at once, even if other rows carry valid groups. Otherwise the
                    // assignment resets the flag to false before the next check.
                    if (loginResult.sm_userDisabled = (loginDataTable.Rows[i]["usergoupguid"].ToString() == "bb7d01e4-dc04-4680-921a-67b92e966bbe"))
                    {
                        return;
                    }
                    // The disabled value is unboxed directly to bool. A DBNull or non-bool value
                    // therefore throws and ends in the catch as an error.
                    if (loginResult.sm_userDisabled = (bool)loginDataTable.Rows[i]["disabled"])
                    {
                        return;
                    }
                    if (loginDataTable.Columns.Contains("logged_in"))
                    {
                        // logged_in must unbox as int. A value of 1 in any row sets
                        // sm_allreadyLoggedIn and stops.
                        if (loginResult.sm_allreadyLoggedIn = ((int)loginDataTable.Rows[i]["logged_in"] == 1))
                        {
                            return;
                        }
                    }
                    // The guid of the first row is validated on every pass. An invalid guid sets
                    // sm_error and stops.
                    if (loginResult.sm_error = !isValidGuid(loginDataTable.Rows[0]["guid"].ToString()))
                    {
                        return;
                    }

                    // Only a row that passed every check adds its group guid.
                    loginResult.sm_userGroupGuids.Add(loginDataTable.Rows[i]["usergoupguid"].ToString());
                }
                catch (Exception ex)
                {
                    // Any exception while reading a row ends evaluation with sm_error true and the
                    // exception kept. Groups collected so far remain in the list, and
                    // sm_accessGranted is left as passed in.
                    loginResult.sm_exception = ex;
                    loginResult.sm_error = true;
                    return;
                }
            }

            // This line is reached only when every row passed. Each passing row added one group,
            // so at least one group was collected.
            loginResult.sm_accessGranted = (loginResult.sm_userGroupGuids.Count > 0);
        }


        /// <summary>
        /// Erstellt neue Tabellenspalte mit Anzeigename und spaltenname.
        /// </summary>
        /// <param name="addtable">Angabe in welche Datatable die Spalte hinzugefügt werden soll.</param>
        /// <param name="caption">Anzeigename der Spalte</param>
        /// <param name="name">Spaltennamen</param>
        /// <param name="ordinal">Anzeigereihenfolge (auch nach Execute)</param>
        /// <returns>Tabellenspalte</returns>
        public static DataColumn SM_CreateDataColumn(ref DataTable addtable, string caption, string name, int ordinal)
        {
            // Fixes the column type to string and delegates to createDataColumn with the same
            // table, caption, name and ordinal.
            return createDataColumn(ref addtable, caption, name, typeof(string), ordinal);
        }

        /// <summary>
        /// Same as the overload above but with a caller-chosen type. Note that createDataColumn
        /// takes the type before the ordinal.
        /// </summary>
        public static DataColumn SM_CreateDataColumn(ref DataTable addtable, string caption, string name, int ordinal, Type Datatype)
        {
            return createDataColumn(ref addtable, caption, name, Datatype, ordinal);
        }

        /// <summary>
        /// Konvertiert einen String in Point auflistung, Format: (9,1);(9,2);(9,3)
        /// </summary>
        /// <param name="points">Formatkomprimierte Punkte Zeichenkette.</param>
        /// <returns>Konvertierte Point Auflistung.</returns>
        public static Point[] convertStringToPoints(string points)
        {
            // Entries are separated by ';' and coordinates by ','. RemoveEmptyEntries drops empty
            // entries, such as one left by a trailing ';', so the array length matches the real
            // entries.
            char stringsep = char.Parse(";");
            char pointsep = char.Parse(",");

            string[] points1 = points.Trim().Split(new char[] { stringsep }, StringSplitOptions.RemoveEmptyEntries);
            Point[] ergPoints = new Point[points1.Length];

            for (int i = 0; i < points1.Length; i++)
            {
                // Removes the first and last character of each trimmed entry, which are the
                // parentheses: "(9,1)" becomes "9,1" and then splits into "9" and "1". This step
                // is outside the try, so an entry shorter than two characters throws to the
                // caller.
                string tempSubString = points1[i].Trim().Substring(1, points1[i].Trim().Length - 2);
                string[] tempPointCoords = tempSubString.Trim().Split(new char[] { pointsep });

                try
                {
                    // Only the first two coordinates are read. A missing or non-numeric coordinate
                    // is logged and shown in a message box, and that slot keeps the default Point
                    // (0,0) while parsing goes on.
                    ergPoints[i] = new Point(int.Parse(tempPointCoords[0].Trim()), int.Parse(tempPointCoords[1].Trim()));
                }
                catch (Exception ex)
                {
                    DebugLogbook.write(ex);
                    SM_MessageBoxFunctions.showMessageBox(ex, true);
                }
            }

            return ergPoints;
        }

        /// <summary>
        /// Konvertiert einen Zeitstempel in eine darstellbare Zeichenkette.
        /// </summary>
        /// <param name="dbzeit">Zeitstempel zur konvertierung.</param>
        /// <param name="GrosseAnsicht">Zeigt erweiterte Informationen an.</param>
        /// <returns>Konvertiter Zeitstempel.</returns>
        public static string SM_DateTimeToString(string dbzeit, bool GrosseAnsicht)
        {
            // Parses with the current culture. Text that is not a date is returned trimmed instead
            // of failing, so raw values can still be displayed.
            DateTime inputDate;
            if (DateTime.TryParse(dbzeit, out inputDate))
                return SM_DateTimeToString(inputDate, GrosseAnsicht);

            return dbzeit.Trim();
        }

        /// <summary>
        /// Konvertiert einen Zeitstempel in eine darstellbare Zeichenkette.
        /// </summary>
        /// <param name="dbzeit">Zeitstempel zur konvertierung.</param>
        /// <param name="GrosseAnsicht">Zeigt erweiterte Informationen an.</param>
        /// <returns>Konvertiter Zeitstempel.</returns>
        public static string SM_DateTimeToString(DateTime dbzeit, bool GrosseAnsicht)
        {
            // The short form is dd.MM.yyyy, the localized "at" word, HH:mm and the localized
            // "clock" word. The year is not zero-padded.
            if (!GrosseAnsicht)
                return dbzeit.Day.ToString("00") + "." + dbzeit.Month.ToString("00") + "." + dbzeit.Year + " "
                        + CALDARIX.Helpers.Language.GetText("at", "words")
                        + " " + dbzeit.Hour.ToString("00") + ":" + dbzeit.Minute.ToString("00") + " " + CALDARIX.Helpers.Language.GetText("clock", "words");

            // The long form adds the localized weekday and seconds. The weekday is looked up by
            // its DayOfWeek name, such as key "Monday" in section words.days, and is followed by
            // the localized "the1" word.
            return CALDARIX.Helpers.Language.GetText(dbzeit.DayOfWeek.ToString(), "words.days") + " "
                        + CALDARIX.Helpers.Language.GetText("the1", "words")
                        + " " + dbzeit.Day.ToString("00") + "." + dbzeit.Month.ToString("00") + "." + dbzeit.Year + " "
                        + CALDARIX.Helpers.Language.GetText("at", "words")
                        + " " + dbzeit.Hour.ToString("00") + ":" + dbzeit.Minute.ToString("00") + ":" + dbzeit.Second.ToString("00") + " "
                        + CALDARIX.Helpers.Language.GetText("clock", "words");
        }

        /// <summary>
        /// Erstellt Treeview Knoten anhand der angegeben Parameter.
        /// </summary>
        /// <param name="text">Anzeigename.</param>
        /// <param name="historyguid">GUID des Knotens.</param>
        /// <param name="visible">Knotensichtbarkeit.</param>
        /// <param name="savedate">Zeitstempel des Knotens (Erstelldatum).</param>
        /// <param name="imported">Import Flag</param>
        /// <param name="importetddate">Zeitstempel des Knotens (Importdatum).</param>
        /// <returns>Konfigurierten Knoten.</returns>
        private static TreeNode SM_CreateKnoten(string text, object historyguid, object visible, object savedate, object imported, object importetddate, object fk_historyphases)
        {
            // All parameters arrive as objects and are read through ToString. The node Tag holds
            // the history guid as passed in.
            TreeNode newtreenode = new TreeNode();
            newtreenode.Text = text;
            newtreenode.Tag = historyguid;

            // A valid phase guid becomes the ImageKey, so the node's image is chosen by phase.
            // Otherwise no image key is set.
            if (fk_historyphases != null && isValidGuid(fk_historyphases.ToString()))
            {
                newtreenode.ImageKey = fk_historyphases.ToString();
            }

            // An unparseable flag, such as the empty text of a DBNull, leaves TryParse's false.
            // Such a node then counts as hidden and not imported.
            bool tempVisible;
            bool.TryParse(visible.ToString(), out tempVisible);

            bool tempImported;
            bool.TryParse(imported.ToString(), out tempImported);

            DateTime tempSavedate;
            if (!DateTime.TryParse(savedate.ToString(), out tempSavedate))
                tempSavedate = DateTime.MinValue;

            // Colour precedence is hidden, then imported, then new within the configured hours,
            // else black. For example, a hidden imported node gets the hidden colour.
            if (!tempVisible)
                newtreenode.ForeColor = SM_Variablen.COLOR_TREEVIEW_HIDENODES;

            else if (tempImported)
                newtreenode.ForeColor = SM_Variablen.COLOR_TREEVIEW_IMPORTEDNODES;

            else if (IsNewKnote(savedate))
            {
                newtreenode.ForeColor = SM_Variablen.COLOR_TREEVIEW_NEWNODES;
            }
            else
                newtreenode.ForeColor = Color.Black;


            // Hidden or imported nodes also get " *" appended to their text, independent of the
            // colour chosen above.
            if (tempImported || !tempVisible)
                newtreenode.Text += " *";

            return newtreenode;
        }

        /// <summary>
        /// Konvertiert Case Informationen in eine darstellbare ZEK.
        /// </summary>
        /// <param name="CaseName">Falldaten: Falldatum</param>
        /// <param name="CaseRecordKey">Falldaten: Fallnummer</param>
        /// <param name="CaseGuid">Falldaten: Fall GUID</param>
        /// <returns>Konvertierte ZEK.</returns>
        public static string SM_CaseTitel(string CaseName, string CaseRecordKey, string CaseGuid)
        {
            // A missing record key is replaced by "?" plus four characters of the guid starting at
            // index 26. For the 36-character guid 00000000-0000-0000-0000-123456789abc this gives
            // ?3456. A guid shorter than 30 characters throws.
            if (CaseRecordKey == String.Empty)
                CaseRecordKey = "?" + CaseGuid.Substring(26, 4);

            // An empty name gives only the key, and a name equal to the key gives the key once.
            // Otherwise the result is name(key), so Alpha with ?3456 gives Alpha(?3456).
            if (CaseName == string.Empty)
                return CaseRecordKey;

            if (CaseName == CaseRecordKey)
                return CaseRecordKey;

            return CaseName + "(" + CaseRecordKey + ")";
        }

        /// <summary>
        /// Stellt eine Sammlung an Knoten für ein Treeview Control bereit.
        /// </summary>
        /// <param name="treeview1">Treeview Control für welches die Knoten erstellt wenden sollen.</param>
        /// <param name="TreeViewDaten">Datentabelle welche die Informationen liefert.</param>
        /// <param name="AusgeblendeteSichtbar">Angabe ob deaktivierte Knoten auch angezeigt werden sollen.</param>
        public static void SM_FallTreeViewFueller(TreeView treeview1, DataTable TreeViewDaten, bool AusgeblendeteSichtbar)
        {
            // A null table shows a predefined message and leaves the tree as it was.
            if (TreeViewDaten == null)
            {
                MessageBoxFunctions.showMessageBox(28);
                return;
            }

            if (_TreeViewNodesText == string.Empty)
            {
                _TreeViewNodesText = Language.Instance().SM_GetText("OeffnenProjektFenster.TreeView.Nodes.Stand");
                
                _TreeViewNodesTextUhrzeitUm = Language.Instance().SM_GetText("clock" , "words");
                _TreeViewNodesTextUhrzeitDen = Language.Instance().SM_GetText("the1", "words");
                _TreeViewNodesTextUhrzeitUhr = Language.Instance().SM_GetText("clock","words");
            }

            DataRow[] obj_daten;
            // Unless hidden entries are wanted, only rows where both history and case are visible
            // are kept. Rows are ordered newest case first, then newest history within a case.
            if (!AusgeblendeteSichtbar)
                obj_daten = TreeViewDaten.Select("visiblehistory='true' AND visiblecase='true'", "ts_cases DESC, ts_history DESC");
            else
                obj_daten = TreeViewDaten.Select("", "ts_cases DESC, ts_history DESC");


            // The tree is rebuilt from scratch on every call.
            treeview1.Nodes.Clear();
            string aktuellerFallGuid = string.Empty;

            // These placeholder nodes are replaced on the first row. The initial FallKnoten is
            // never added, because the first add inside the loop happens only when i > 0.
            TreeNode FallKnoten = new TreeNode();
            TreeNode HistoryKnoten = new TreeNode();


            for (int i = 0; i < obj_daten.Length; i++)
            {
                // Grouping relies on the rows of one case being adjacent after the sort. A change
                // of caseguid closes the previous case node and starts a new one.
                if (aktuellerFallGuid != obj_daten[i]["caseguid"].ToString())
                {
                    if (i > 0)
                        treeview1.Nodes.Add(FallKnoten);


                    // The case node takes its tag, image and newness from the first, newest
                    // history row of the case, but its hidden state from visiblecase.
                    FallKnoten = SM_CreateKnoten(SM_CaseTitel(obj_daten[i]["description"].ToString(), obj_daten[i]["recordkey"].ToString(), obj_daten[i]["caseguid"].ToString()),
                                                    obj_daten[i]["historyguid"].ToString(), obj_daten[i]["visiblecase"].ToString(), obj_daten[i]["ts_history"].ToString(), obj_daten[i]["imported"].ToString(), obj_daten[i]["t_orginal"].ToString(), obj_daten[i]["fk_historyphases"].ToString());

                    // Every row, including the first of each case, becomes one history child
                    // labelled with the cached text and the long timestamp form.
                    HistoryKnoten = SM_CreateKnoten(_TreeViewNodesText + " " +
                                        SM_DateTimeToString(obj_daten[i]["ts_history"].ToString(), true),

                                        obj_daten[i]["historyguid"].ToString(), obj_daten[i]["visiblehistory"].ToString(), obj_daten[i]["ts_history"].ToString(), obj_daten[i]["imported"].ToString(), obj_daten[i]["t_orginal"].ToString(), obj_daten[i]["fk_historyphases"].ToString());


                    FallKnoten.Nodes.Add(HistoryKnoten);
                }
                else
                {
                    HistoryKnoten = SM_CreateKnoten(_TreeViewNodesText + " " + 
                                        SM_DateTimeToString(obj_daten[i]["ts_history"].ToString(), true),

                                        obj_daten[i]["historyguid"].ToString(), obj_daten[i]["visiblehistory"].ToString(), obj_daten[i]["ts_history"].ToString(), obj_daten[i]["imported"].ToString(), obj_daten[i]["t_orginal"].ToString(), obj_daten[i]["fk_historyphases"].ToString());

                    FallKnoten.Nodes.Add(HistoryKnoten);
                }


                aktuellerFallGuid = obj_daten[i]["caseguid"].ToString();
            }
            // The last case node is added after the loop, because inside it a case node is only
            // added when the next case begins.
            if (obj_daten.Length > 0)
            {
                treeview1.Nodes.Add(FallKnoten);
            }
        }

        /// <summary>
        /// Testet ob eine Zeitstempel 48 Stunden zurückliegt.
        /// </summary>
        /// <param name="time">Zeitstempel</param>
        /// <returns>Flag ob der Stempel innerhalb der letzten 48 Stunden angesiedelt ist.</returns>
        private static bool IsNewKnote(object time)
        {
            // A time that cannot be parsed is never new.
            DateTime tempDateTime;
            if (DateTime.TryParse(time.ToString(), out tempDateTime))
            {
                // The window reaches DEFAULT_MARK_LAST_CASES_IN_OPEN_WINDOW_TIMESPAN hours back
                // from the local now. A timestamp exactly on the boundary is not new, because the
                // comparison is strict.
                TimeSpan timeDeclare = new TimeSpan(SM_Variablen.DEFAULT_MARK_LAST_CASES_IN_OPEN_WINDOW_TIMESPAN, 0, 0);
                DateTime timeAgo = DateTime.Now.Subtract(timeDeclare);
                if (tempDateTime > timeAgo)
                    return true;
            }

            return false;
        }


        /// <summary>
        /// Passes no user hash, which leads to the anonymous send in the overload below.
        /// </summary>
        public static void sendExceptionMail(string exceptioncontent)
        {
            sendExceptionMail(exceptioncontent, null);
        }

        public static void sendExceptionMail(string exceptioncontent, string userhash)
        {
            // Null or empty content sends nothing.
            if (string.IsNullOrEmpty(exceptioncontent))
                return;

            exceptioncontent = exceptioncontent.Trim();
            // Closing div, strike and font tags are appended so that markup left open in the
            // content does not enclose the footer. The footer then adds the client time as
            // yyyy:MM:dd HH:mm:ss.
            exceptioncontent += "</div></strike></font>" + "<p>Client DateTime: <b>" + DateTime.Now.Year.ToString("0000") + ":" + DateTime.Now.Month.ToString("00") + ":" + DateTime.Now.Day.ToString("00") + " " + DateTime.Now.Hour.ToString("00") + ":" + DateTime.Now.Minute.ToString("00") + ":" + DateTime.Now.Second.ToString("00") + "</b></p>";

            // A non-empty user hash selects the personal send, otherwise the anonymous one is
            // used. In both cases the outcome of the send is not checked here.
            if (!string.IsNullOrEmpty(userhash))
            {
                new MailSender().sendPersonalAsync(
                    exceptioncontent,
                    userhash,
                    SM_Application.Name
                    );

                return;
            }


            new MailSender().sendAnonymAsync(
                exceptioncontent,
                SM_Application.Name
                );
        }

        /// <summary>
        /// Third-party information for the bundled compression library, returned as fixed strings.
        /// </summary>
        public string sm_getThirdPartyName()
        {
            return "SharpZipLib";
        }

        public string sm_getThirdPartyInfo()
        {
            return "A free C# compression library" + Environment.NewLine + "Version: 0.85.4.369" + Environment.NewLine + "http://www.sharpziplib.com/";
        }

        /// <summary>
        /// Fixed minimum core version reported through the plugin interface.
        /// </summary>
        public Version minimumCoreVersion
        {
            get
            {
                return new Version(2, 0, 0, 1465);
            }
        }

        /// <summary>
        /// Fixed plugin identifier.
        /// </summary>
        public string name
        {
            get
            {
                return "socialmaphelpclass";
            }
        }

    }


}
