/*
 * Maps case history entries between the history and historyphases tables of the perspective's
 * shared DataSet and in-memory models. sm_createControllerHistoryPhases must run before the model
 * methods, because sm_getHistoryPhase searches only the list it fills. sm_createAllFor then builds
 * SM_HistoryModel objects for a case's rows in time order, and sm_create and sm_update write
 * models back through sm_setHistoryControllerToTable. The SM_-prefixed methods read or write
 * single columns of one history row found by its guid, through SM_GetValue and SM_SetValue, and
 * SM_GetHistory returns filtered, sorted copies of the table. SM_SetCaseValue and SM_GetCaseValue
 * route property-window values, picked by fixed GUIDs, to this class or to other data objects of
 * the perspective.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using CALDARIX.Functions;
using CALDARIX.Helpers;
using SocialMap.Core.Data;
using SocialMap.Core.Models;
using SocialMap.SocialMapPerspective2.Models;
using System.Drawing;

#endregion

namespace SocialMap.SocialMapPerspective2.Data
{
    public class SM_HistoryData
    {
        #region Constants

        public const string MODULENAME_HIDEHISTORY = "HideWorkingState";

        #endregion

        #region Members

        /// <summary>
        /// Entry point to the shared DataSet, the user data, the current program version and the
        /// sibling data objects; every table lookup here goes through it.
        /// </summary>
        SM_SocialMapPerspectiveData sm_perspectiveData;

        #endregion

        #region Constructors

        public SM_HistoryData(SM_SocialMapPerspectiveData perspectiveData)
        {
            sm_controllerHistoryPhases = new List<SM_HistoryPhaseModel>();
            sm_perspectiveData = perspectiveData;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Looks the table up by name on each access, so it reflects whatever table the DataSet
        /// holds at that moment; Rows.Find on it needs the table to have a primary key (guid).
        /// </summary>
        private DataTable sm_tableHistory
        {
            get { return sm_perspectiveData.sm_elementData.Tables[SM_DataTables.history.ToString()]; }
        }

        private DataTable sm_tableHistoryPhases
        {
            get { return sm_perspectiveData.sm_elementData.Tables[SM_DataTables.historyphases.ToString()]; }
        }

        public List<SM_HistoryPhaseModel> sm_controllerHistoryPhases { get; private set; }

        #endregion

        #region HistoryPhase

        /// <summary>
        /// Fills sm_controllerHistoryPhases with one model per historyphases row; the list is not
        /// cleared first, so each call appends another copy of every row.
        /// </summary>
        public void sm_createControllerHistoryPhases()
        {
            SM_HistoryPhaseModel historyPhaseController;

            foreach(DataRow row in sm_tableHistoryPhases.Rows)
            {
                historyPhaseController = new SM_HistoryPhaseModel();
                historyPhaseController.sm_guid = row["guid"].ToString();
                historyPhaseController.sm_name = row["phasename"].ToString();
                // A null jobdirection leaves sm_order at the model's default, which decides
                // whether sm_getHistoryPhase(int) can find that phase.
                if(!row.IsNull("jobdirection"))
                    historyPhaseController.sm_order = Convert.ToInt32(row["jobdirection"].ToString());
                if(!row.IsNull("image"))
                    historyPhaseController.sm_setImage(row["image"].ToString());
                sm_controllerHistoryPhases.Add(historyPhaseController);
            }

            historyPhaseController = null;
        }

        /// <summary>
        /// Matches by guid through StringFunctions.isEqual; a null or empty guid, or a guid with no
        /// match, yields null.
        /// </summary>
        public SM_HistoryPhaseModel sm_getHistoryPhase(string historyPhaseGuid)
        {
            if (!String.IsNullOrEmpty(historyPhaseGuid))
                return sm_controllerHistoryPhases.Find(match => (StringFunctions.isEqual(match.sm_guid, historyPhaseGuid)));
            return null;
        }

        /// <summary>
        /// Looks up by sm_order, which came from the jobdirection column; a negative value or an
        /// order with no match yields null.
        /// </summary>
        public SM_HistoryPhaseModel sm_getHistoryPhase(int phase)
        {
            if(phase > -1)
                return sm_controllerHistoryPhases.Find(match => match.sm_order == phase);
            return null;
        }

        #endregion

        #region History

        /// <summary>
        /// Appends one saved model per history row of the case to caseController.sm_histories,
        /// which is not cleared first.
        /// </summary>
        public void sm_createAllFor(SM_CaseModel caseController)
        {
            // The filter selects rows whose fk_cases equals the case guid, and sorting by
            // ts_history ascending makes the models arrive oldest first.
            DataRow[] historyRows = sm_tableHistory.Select(String.Format("fk_cases='{0}'", caseController.sm_guid), "ts_history ASC");
            SM_HistoryModel historyController;

            foreach (DataRow row in historyRows)
            {
                historyController = new SM_HistoryModel(caseController);
                historyController.sm_saveNotice = row["state_information"].ToString();
                historyController.sm_guid = row["guid"].ToString();
                // Marked as saved because the model mirrors an existing row.
                historyController.sm_isSaved = true;
                // An unknown or empty phase guid leaves sm_phase null.
                historyController.sm_phase = sm_getHistoryPhase(row["fk_historyphases"].ToString());
                historyController.sm_creator = sm_perspectiveData.sm_userData.sm_getControllerUser(row["somapuser"].ToString());
                // A direct cast, so a DBNull in ts_history throws InvalidCastException.
                historyController.sm_creationDate = (DateTime)row["ts_history"];
                historyController.sm_program = sm_perspectiveData.sm_getSocialMapVersion(row["fk_socialmap"].ToString());
                historyController.sm_youngWelFareOfficeId = row["youngwelfareofficeid"].ToString();
                caseController.sm_histories.Add(historyController);
            }

            historyController = null;
        }

        /// <summary>
        /// Builds a new unsaved entry stamped with the current time, current user, start text and
        /// current program version, adds it to the case and immediately inserts a matching row; a
        /// null case yields null.
        /// </summary>
        public SM_HistoryModel sm_create(SM_CaseModel caseController)
        {
            if (caseController == null)
                return null;

            SM_HistoryModel historyController = new SM_HistoryModel(caseController);
            historyController.sm_creationDate = DateTime.Now;
            historyController.sm_creator = sm_perspectiveData.sm_userData.sm_currentUser;
            historyController.sm_saveNotice = Language.Instance().SM_GetText("SM_TextProjektStart");
            historyController.sm_program = sm_perspectiveData.sm_currentSocialMapVersion;
            historyController.sm_isSaved = false;
            // Starts in the phase whose order is 1; it is null if no phase has that order.
            historyController.sm_phase = sm_getHistoryPhase(1);
            caseController.sm_histories.Add(historyController);
            // The insert gives the model its guid when it has none yet; if it already has one, no
            // row is written.
            sm_setHistoryControllerToTable(historyController, SM_Actions.Insert);
            
            return historyController;
        }

        /// <summary>
        /// Writes the model's values into its existing row; it throws NullReferenceException when
        /// no row has the model's guid.
        /// </summary>
        public bool sm_update(SM_HistoryModel historyController)
        {
            return sm_setHistoryControllerToTable(historyController, SM_Actions.Update);
        }

        /// <summary>
        /// Shared writer for insert and update; it returns true only when a row was found or
        /// created and written.
        /// </summary>
        private bool sm_setHistoryControllerToTable(SM_HistoryModel controller, SM_Actions action)
        {
            if (controller == null)
                return false;

            DataRow historyRow = null;

            if (action == SM_Actions.Insert)
            {
                // An insert only happens for a model without a guid; otherwise historyRow stays
                // null and the method returns false with no row added.
                if (String.IsNullOrEmpty(controller.sm_guid))
                {
                    controller.sm_guid = Guid.NewGuid().ToString();
                    historyRow = sm_tableHistory.NewRow();
                    historyRow["guid"] = controller.sm_guid;
                    historyRow["fk_cases"] = controller.sm_case.sm_guid;
                }
            }
            else
            {
                // Update and Delete both need an existing row with the model's guid and throw when
                // none is found.
                historyRow = sm_tableHistory.Rows.Find(controller.sm_guid);
                if (historyRow == null)
                    throw new NullReferenceException("can't find history row with guid = " + controller.sm_guid);
            }

            if (historyRow != null)
            {
                // Delete only marks the row as deleted in the DataTable and skips every column
                // write below.
                if (action == SM_Actions.Delete)
                {
                    historyRow.Delete();
                    return true;
                }
                
                historyRow["state_information"] = controller.sm_saveNotice;
                // Falls back to the current user's guid when the model has no creator.
                historyRow["somapuser"] = controller.sm_creator == null ? sm_perspectiveData.sm_userData.SM_UserGuid : controller.sm_creator.sm_guid;
                historyRow["total_scalefactor"] = 1f;
                historyRow["visiblehistory"] = true;
                historyRow["imported"] = false;
                // Set to the current time on every insert and update.
                historyRow["t_orginal"] = DateTime.Now;
                historyRow["ts_history"] = controller.sm_creationDate;
                // With no phase on the model it falls back to the order-1 phase; if none has order
                // 1, the .sm_guid access throws NullReferenceException.
                historyRow["fk_historyphases"] = controller.sm_phase != null ? controller.sm_phase.sm_guid : sm_getHistoryPhase(1).sm_guid;
                historyRow["fk_socialmap"] = controller.sm_program != null ? controller.sm_program.sm_guid : sm_perspectiveData.sm_currentVersionGuid;
                // A new row is added to the table only after all columns are filled; updated rows
                // are already in the table.
                if (action == SM_Actions.Insert)
                    sm_tableHistory.Rows.Add(historyRow);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Writes visiblehistory for the row; it returns false when the row is missing or the
        /// assignment fails.
        /// </summary>
        public bool SM_SetVersteckStatus(string HistoryGuid, bool NeuerStatus, bool InDataSourceToo)
        {
            if (SM_SetValue("visiblehistory", HistoryGuid, NeuerStatus))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reads visiblehistory and returns true when no row has the guid.
        /// </summary>
        public bool SM_GetVersteckStatus(string HistoryGuid)
        {
            object wert;
            if (SM_GetValue("visiblehistory", HistoryGuid, out wert))
                return (bool)wert;
            else
                return true;
        }

        /// <summary>
        /// Returns the phase image decoded from its Base64 column, or null when the table or the
        /// phase row is missing.
        /// </summary>
        public Image SM_GetHistoryPhaseAsImage(string PhaseGuid)
        {
            if (sm_perspectiveData.sm_elementData.Tables.Contains(SM_DataTables.historyphases.ToString()))
            {
                if (sm_perspectiveData.sm_elementData.Tables[SM_DataTables.historyphases.ToString()].Rows.Find(PhaseGuid) != null)
                    return GraphicFunctions.convertBase64StringToImage(sm_perspectiveData.sm_elementData.Tables[SM_DataTables.historyphases.ToString()].Rows.Find(PhaseGuid)["image"].ToString());
            }
            return null;
        }

        public DataTable SM_GetHistory(DateTime StartDatum, DateTime EndDatum)
        {
            return SM_GetHistory(string.Empty, false, StartDatum, EndDatum, string.Empty);
        }

        /// <summary>
        /// Builds the language key "historyphasen." plus the phase name and returns its
        /// translation, or null when the table or row is missing.
        /// </summary>
        public string SM_GetHistoryPhaseAsText(string fk_historyphases)
        {
            if (sm_perspectiveData.sm_elementData.Tables.Contains(SM_DataTables.historyphases.ToString()))
            {
                if (sm_perspectiveData.sm_elementData.Tables[SM_DataTables.historyphases.ToString()].Rows.Find(fk_historyphases) != null)
                    return sm_perspectiveData.sm_language.SM_GetText("historyphasen." + sm_perspectiveData.sm_elementData.Tables[SM_DataTables.historyphases.ToString()].Rows.Find(fk_historyphases)["phasename"].ToString());
            }
            return null;
        }

        /// <summary>
        /// Images are keyed by phase guid and added in jobdirection order, and phases with an empty
        /// image column are skipped, so image indexes need not match phase order.
        /// </summary>
        public ImageList SM_GetHistoryPhasesAsImageList(int WidthAndHeight)
        {
            ImageList Images = new ImageList();
            Images.ImageSize = new Size(WidthAndHeight, WidthAndHeight);
            Images.TransparentColor = Color.Transparent;
            Images.ColorDepth = ColorDepth.Depth32Bit;
            if (sm_perspectiveData.sm_elementData.Tables.Contains(SM_DataTables.historyphases.ToString()))
            {
                DataRow[] dataRows = sm_perspectiveData.sm_elementData.Tables[SM_DataTables.historyphases.ToString()].Select("", "jobdirection ASC");
                for (int index = 0; index < dataRows.Length; index++)
                {
                    if (dataRows[index]["image"].ToString() != String.Empty)
                        Images.Images.Add(dataRows[index]["guid"].ToString(), GraphicFunctions.convertBase64StringToImage(dataRows[index]["image"].ToString()));
                }
            }
            return Images;
        }

        public void SM_SetHistoryPhase(string HistoryGuid, string PhaseGuid)
        {
            SM_SetValue("fk_historyphases", HistoryGuid, PhaseGuid);
        }

        /// <summary>
        /// Returns the row's fk_historyphases as text, or an empty string when no row has the guid.
        /// </summary>
        public string SM_GetHistoryPhaseGuid(string HistoryGuid)
        {
            object wert;
            if (SM_GetValue("fk_historyphases", HistoryGuid, out wert))
                return wert.ToString();
            else return String.Empty;
        }

        /// <summary>
        /// Returns the translated phase name for the history row, or an empty string when its phase
        /// guid is not a valid GUID or has no phase row.
        /// </summary>
        public string SM_GetHistoryPhaseValue(string HistoryGuid)
        {
            string PhaseGuid = SM_GetHistoryPhaseGuid(HistoryGuid);
            if ((EveryDayFunctions.isValidGuid(PhaseGuid)) && (sm_perspectiveData.sm_elementData.Tables.Contains(SM_DataTables.historyphases.ToString())))
            {
                if (sm_perspectiveData.sm_elementData.Tables[SM_DataTables.historyphases.ToString()].Rows.Find(PhaseGuid) != null)
                    return sm_perspectiveData.sm_language.SM_GetText("historyphasen." + sm_perspectiveData.sm_elementData.Tables[SM_DataTables.historyphases.ToString()].Rows.Find(PhaseGuid)["phasename"].ToString());
            }
            return String.Empty;
        }

        /// <summary>
        /// When no row has the guid, a marker string holding the guid in parentheses is returned
        /// instead of the text.
        /// </summary>
        public string SM_GetStateInformation(string HistoryGuid)
        {
            object wert;
            if (SM_GetValue("state_information", HistoryGuid, out wert))
                return wert.ToString();
            else
                return "Fehler (" + HistoryGuid + ")";
        }

        public void SM_SetStateInformation(string HistoryGuid, string stateinfo)
        {
            SM_SetValue("state_information", HistoryGuid, stateinfo);
        }

        /// <summary>
        /// Joins the creator's salutation, first and last name and user name; TrimStart drops the
        /// leading space an empty salutation leaves, e.g. empty, "A", "B", "u1" gives "A B (u1)". A
        /// missing user or history row gives a marker string holding the missing guid.
        /// </summary>
        public string SM_GetCreationUser(string HistoryGuid)
        {
            DataRow row = sm_tableHistory.Rows.Find(HistoryGuid);
            if (row != null)
            {
                DataRow row2 = sm_perspectiveData.sm_elementData.Tables[SM_DataTables.users.ToString()].Rows.Find(row["somapuser"].ToString());
                if (row2 != null)
                    return String.Format("{0} {1} {2} ({3})", row2["anrede"].ToString().Trim(), row2["vorname"].ToString().Trim(), row2["nachname"].ToString().Trim(), row2["username"].ToString().Trim()).TrimStart();
                return "Fehler (" + row["somapuser"].ToString() + ")";
            }
            return "Fehler (" + HistoryGuid + ")";
        }

        /// <summary>
        /// Returns the guid of the row at the given position, or an empty string for a negative or
        /// too-large index or when the table has no guid column.
        /// </summary>
        public string SM_GetGuid(int zeile)
        {
            if ((this.sm_tableHistory.Rows.Count > zeile) && (this.sm_tableHistory.Columns.Contains("guid")) && (zeile >= 0))
                return this.sm_tableHistory.Rows[zeile]["guid"].ToString();
            return String.Empty;
        }

        /// <summary>
        /// Gives -1 for an empty table.
        /// </summary>
        public int SM_GetLastIndex()
        {
            return this.sm_tableHistory.Rows.Count - 1;
        }

        /// <summary>
        /// Uses DateTime.MinValue and MaxValue as bounds, so the date filter lets every row through
        /// except ones dated exactly at those limits.
        /// </summary>
        public DataTable SM_GetHistory(string CaseGuid, bool OnlyLast)
        {
            return SM_GetHistory(CaseGuid, OnlyLast, DateTime.MinValue, DateTime.MaxValue, string.Empty);
        }

        public DataTable SM_GetHistory(DateTime StartDatum, DateTime EndDatum, string UserGuid)
        {
            return SM_GetHistory(string.Empty, false, StartDatum, EndDatum, UserGuid);
        }

        public DataTable SM_GetHistory(string CaseGuid, DateTime StartDatum, DateTime EndDatum)
        {
            return SM_GetHistory(CaseGuid, false, StartDatum, EndDatum, string.Empty);
        }

        /// <summary>
        /// The date bounds are exclusive: rows must be strictly after StartDatum and strictly
        /// before EndDatum, compared through the dates' ToString text inside the filter expression.
        /// </summary>
        private DataTable SM_GetHistory(string CaseGuid, bool OnlyLast, DateTime StartDatum, DateTime EndDatum, string UserGuid)
        {
            DataTable tblHistory;
            using (DataView viewHistory = new DataView(sm_tableHistory))
            {
                // Newest first, so index 0 of the result is the latest entry.
                viewHistory.Sort = "ts_history DESC";
                string FilterString = string.Empty;
                if (CaseGuid != string.Empty)
                {
                    FilterString = "fk_cases='" + CaseGuid + "' AND ";
                }
                FilterString = FilterString + "ts_history > '" + StartDatum.ToString() + "' AND ts_history < '" + EndDatum.ToString() + "'";
                if (UserGuid != string.Empty)
                {
                    FilterString = FilterString + "AND somapuser='" + UserGuid + "'";
                }
                viewHistory.RowFilter = FilterString;
                // The copy detaches the result, so changes to it do not reach sm_tableHistory.
                tblHistory = viewHistory.ToTable(this.sm_tableHistory.TableName).Copy();
                // Keeps only the newest row: with three rows, index 1 is removed twice, leaving
                // row 0.
                if (OnlyLast)
                {
                    while (tblHistory.Rows.Count > 1)
                        tblHistory.Rows.RemoveAt(1);
                }
                // Sets guid as the primary key so callers can use Rows.Find on the copy.
                if (tblHistory.Columns["guid"] != null) tblHistory.PrimaryKey = new DataColumn[] { tblHistory.Columns["guid"] };
            }
            return tblHistory;
        }

        public bool SM_SetCreationDate(string HistoryGuid, object Datum)
        {
            return SM_SetValue("ts_history", HistoryGuid, Datum);
        }

        /// <summary>
        /// Returns DateTime.MinValue when the row is missing or ts_history does not hold a
        /// DateTime.
        /// </summary>
        public DateTime SM_GetCreationDate(string HistoryGuid)
        {
            object wert;
            if ((SM_GetValue("ts_history", HistoryGuid, out wert)) && (wert.GetType() == typeof(DateTime)))
            {
                return DateTime.Parse(wert.ToString());
            }
            return DateTime.MinValue;
        }

        public string SM_GetYoungWelfareOfficeID(string historyguid)
        {
            object Result;
            if (SM_GetValue("youngwelfareofficeid", historyguid, out Result))
                return Result.ToString();
            else
                return string.Empty; 
        }

        public void SM_SetYoungWelfareOfficeID(string historyguid, string YoungWelfareOfficeID)
        {
            SM_SetValue("youngwelfareofficeid", historyguid, YoungWelfareOfficeID);
        }

        /// <summary>
        /// Null values and invalid GUIDs are ignored; each known property-window GUID sends the
        /// value as text to the case hypothesis, this class or the case data, keyed by HistoryGuid
        /// or CaseGuid; unknown GUIDs do nothing.
        /// </summary>
        public void SM_SetCaseValue(string PropertyWindowGuid, string CaseGuid, string HistoryGuid, object value)
        {
            if (value == null) return;
            if (!CALDARIX.Functions.EveryDayFunctions.isValidGuid(PropertyWindowGuid)) return;
            if (PropertyWindowGuid == "e82cfeb0-08f6-434a-a82d-0f6d978a21a6")
            {
                sm_perspectiveData.sm_caseHypothesis.sm_set(HistoryGuid, value.ToString());
            }
            else
                if (PropertyWindowGuid == "e25a5eac-f277-45f0-be9a-220d2e74ed47")
                {
                    sm_perspectiveData.sm_historyData.SM_SetYoungWelfareOfficeID(HistoryGuid, value.ToString());
                }
                else if (PropertyWindowGuid == "0e22664a-8315-492c-8fce-56857a356f99")
                {
                    sm_perspectiveData.sm_caseData.SM_SetThirdPartyApplication(CaseGuid, value.ToString());
                }
                else if (PropertyWindowGuid == "bd5809e5-77d4-4e89-896f-eef654fc1713")
                {
                    sm_perspectiveData.sm_caseData.SM_SetThirdPartyInfo(CaseGuid, value.ToString());
                }
                else if (PropertyWindowGuid == "9d69c34f-86be-4230-b803-a65ed9a60383")
                {
                    sm_perspectiveData.sm_caseData.SM_SetThirdPartySystemID(CaseGuid, value.ToString());
                }
        }

        /// <summary>
        /// The first GUID lets the case hypothesis decide Access; the others grant AccessFull;
        /// invalid or unknown GUIDs return an empty string with AccessNone.
        /// </summary>
        public object SM_GetCaseValue(string PropertyWindowGuid, string CaseGuid, string HistoryGuid, out SM_AccessRightViewModel Access)
        {
            Access = SM_AccessRightViewModel.AccessNone;
            if (CALDARIX.Functions.EveryDayFunctions.isValidGuid(PropertyWindowGuid))
            {
                if (PropertyWindowGuid == "e82cfeb0-08f6-434a-a82d-0f6d978a21a6")
                {
                    return sm_perspectiveData.sm_caseHypothesis.sm_get(HistoryGuid, out Access);
                }
                else if (PropertyWindowGuid == "e25a5eac-f277-45f0-be9a-220d2e74ed47")
                {
                    Access = SM_AccessRightViewModel.AccessFull;
                    return sm_perspectiveData.sm_historyData.SM_GetYoungWelfareOfficeID(HistoryGuid);
                }
                else if (PropertyWindowGuid == "0e22664a-8315-492c-8fce-56857a356f99")
                {
                    Access = SM_AccessRightViewModel.AccessFull;
                    return sm_perspectiveData.sm_caseData.SM_GetThirdPartyApplication(CaseGuid);
                }
                else if (PropertyWindowGuid == "bd5809e5-77d4-4e89-896f-eef654fc1713")
                {
                    Access = SM_AccessRightViewModel.AccessFull;
                    return sm_perspectiveData.sm_caseData.SM_GetThirdPartyInfo(CaseGuid);
                }
                else if (PropertyWindowGuid == "9d69c34f-86be-4230-b803-a65ed9a60383")
                {
                    Access = SM_AccessRightViewModel.AccessFull;
                    return sm_perspectiveData.sm_caseData.SM_GetThirdPartySystemID(CaseGuid);
                }
            }
            Access = SM_AccessRightViewModel.AccessNone;
            return string.Empty;
        }



        #region Helper

        /// <summary>
        /// Returns false when the column or row is missing or the assignment throws, for example on
        /// a value that cannot be converted to the column type; exceptions are swallowed.
        /// </summary>
        private bool SM_SetValue(string spalte, string historyguid, object wert)
        {
            if ((this.sm_tableHistory.Columns.Contains(spalte)) && (this.sm_tableHistory.Rows.Find(historyguid) != null))
            {
                try
                {
                    this.sm_tableHistory.Rows.Find(historyguid)[spalte] = wert;
                    return true;
                }
                catch { }
            }
            return false;
        }

        /// <summary>
        /// Returns false with wert null only when no row has the guid; an unknown column throws
        /// from the row indexer.
        /// </summary>
        private bool SM_GetValue(string spalte, string historyguid, out object wert)
        {
            if (this.sm_tableHistory.Rows.Find(historyguid) != null)
            {
                wert = this.sm_tableHistory.Rows.Find(historyguid)[spalte];
                if (wert != null) 
                    return true;
            }
            wert = null;
            return false;
        }

        #endregion
        #endregion
    }
}
