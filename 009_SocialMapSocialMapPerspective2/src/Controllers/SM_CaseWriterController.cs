/*
 * Writes one case from an in-memory DataSet to a data connector in a single write session. sm_exec
 * checks the GUID properties, opens the connector and calls sm_startWrite. It then runs the save
 * helpers in a fixed order: case base and case, user role, social map and aspect, history, the
 * history-bound tables, objects with their child rows, lines with their child rows, and finally
 * diseases, before calling sm_endWrite. Most helpers filter one table of sm_caseData through a
 * DataView RowFilter into a new DataTable, pass it to sm_write, and throw the connector's
 * sm_lastException when the write returns false. The objects step collects object GUIDs in
 * _linesGuids, and the lines step builds its filter from them, so objects must be saved before
 * lines.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Linq;
using System.Text;
using SocialMap.Core.Interfaces.Connector;
using CALDARIX.Helpers;
using SocialMap.Core.Data;
using CALDARIX.Functions;

namespace SocialMap.SocialMapPerspective2.Controllers
{
    /// <summary>
    /// Speichert einen Fall auf die Datenbankschicht.
    /// </summary>
    public class SM_CaseWriterController : IDisposable
    {
        /// <summary>
        /// Fixed step count exposed through sm_progressCount; it is not derived from how many times
        /// onProgressChanged actually runs, which grows with the number of objects and lines.
        /// </summary>
        public const int PROGRESS_COUNT = 24;

        #region Events

        public event EventHandler sm_progressChanged;
        /// <summary>
        /// Increments the counter before raising the event, so handlers already see the new value
        /// in sm_currentProgress.
        /// </summary>
        protected void onProgressChanged()
        {
            sm_currentProgress++;

            if (sm_progressChanged != null)
            {
                sm_progressChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Raised once at the start of sm_exec, after validation has passed; if validation throws,
        /// only the finally block's events fire.
        /// </summary>
        public event EventHandler sm_progressStarts;
        protected void onProgressStarts()
        {
            if (sm_progressStarts != null)
            {
                sm_progressStarts(this, new EventArgs());
            }
        }

        /// <summary>
        /// Raised from the finally block of sm_exec, so it fires on success and after any exception
        /// thrown once sm_exec has begun.
        /// </summary>
        public event EventHandler sm_progressEnds;

        protected void onProgressEnds()
        {
            if (sm_progressEnds != null)
            {
                sm_progressEnds(this, new EventArgs());
            }
        }

        #endregion
        /// <summary>
        /// Shared by every save helper and replaced on each call; each using block disposes the
        /// view it created, and the field keeps pointing at that disposed view afterwards.
        /// </summary>
        private DataView _dataView;
        /// <summary>
        /// Scratch result of the latest filter, overwritten by each helper; callers that loop over
        /// child saves use locals instead.
        /// </summary>
        private DataTable _dataTable;
        /// <summary>
        /// Object GUIDs saved by sm_saveObjekts, deduplicated; it is reassigned only when objects
        /// are actually written, and sm_saveLines reads it through sm_getWhereConditionForLines.
        /// </summary>
        private StringCollection _linesGuids;

        #region Properties

        /// <summary>
        /// id des öffnenden Falles
        /// </summary>
        public string sm_caseGuid { get; set; }

        /// <summary>
        /// eindeutige id der Historie
        /// </summary>
        public string sm_historyGuid { get; set; }

        /// <summary>
        /// id des Benutzers
        /// </summary>
        public string sm_userGuid { get; set; }

        /// <summary>
        /// id des Rollenaspekts
        /// </summary>
        public string sm_aspectGuid { get; set; }

        /// <summary>
        /// Id der Struktur
        /// </summary>
        public string sm_socialMapGuid { get; set; }

        /// <summary>
        /// Datenbankverbindung
        /// </summary>
        public IDataConnector sm_connector { get; set; }

        /// <summary>
        /// Dataset mit den aktuellen Fall.
        /// </summary>
        public DataSet sm_caseData { get; set; }

        /// <summary>
        /// anzahl der durchgaenge für die anzahl benötigter progressabläufe
        /// </summary>
        public int sm_progressCount
        {
            // Returns PROGRESS_COUNT unchanged, whatever the case data contains.
            get
            {
                return PROGRESS_COUNT;
            }
        }

        /// <summary>
        /// Set to 1 at the start of sm_exec and incremented by every onProgressChanged call,
        /// including the final one in the finally block.
        /// </summary>
        public int sm_currentProgress
        {
            get;
            private set;
        }
        #endregion

        #region Speicher Funktionen

        /// <summary>
        /// Prüft, ob der Fall gespeichert werden kann
        /// </summary>
        private void sm_checkProperties()
        {
            // Checks run in a fixed order and the first failure throws a PropertyException naming
            // the property and the reason, so only one problem is reported per call.
            if (string.IsNullOrEmpty(sm_historyGuid))
                throw new PropertyException("historyGuid", "NullOrEmpty");

            if (!EveryDayFunctions.isValidGuid(sm_historyGuid))
                throw new PropertyException("historyGuid", "InValid");

            if (string.IsNullOrEmpty(sm_caseGuid))
                throw new PropertyException("caseGuid", "NullOrEmpty");

            if (!EveryDayFunctions.isValidGuid(sm_caseGuid))
                throw new PropertyException("caseGuid", "InValid");

            if (string.IsNullOrEmpty(sm_socialMapGuid))
                throw new PropertyException("socialMapGuid", "NullOrEmpty");

            if (!EveryDayFunctions.isValidGuid(sm_socialMapGuid))
                throw new PropertyException("socialMapGuid", "InValid");

            if (string.IsNullOrEmpty(sm_aspectGuid))
                throw new PropertyException("aspectGuid", "NullOrEmpty");

            if (!EveryDayFunctions.isValidGuid(sm_aspectGuid))
                throw new PropertyException("aspectGuid", "InValid");

            if (string.IsNullOrEmpty(sm_userGuid))
                throw new PropertyException("userGuid", "NullOrEmpty");

            if (!EveryDayFunctions.isValidGuid(sm_userGuid))
                throw new PropertyException("userGuid", "InValid");

            // The connector and data set are checked after the GUIDs, so a bad GUID is reported
            // even when the connector is also missing.
            if (sm_connector == null)
                throw new PropertyException("connector", "Null");

            if (sm_caseData == null)
                throw new PropertyException("caseData", "Null");

            // Only requires at least one table; the specific tables the helpers need are not
            // checked here.
            if (sm_caseData.Tables.Count == 0)
                throw new PropertyException("caseData", "Tables.Count = 0");
        }

        /// <summary>
        /// Builds a RowFilter matching lines whose start or end object is any saved object. For
        /// GUIDs A and B the result is "fk_startobjectscase='A' OR fk_endobjectscase='A' OR
        /// fk_startobjectscase='B' OR fk_endobjectscase='B'".
        /// </summary>
        private string sm_getWhereConditionForLines()
        {
            if (_linesGuids != null && _linesGuids.Count > 0)
            {
                // Initial capacity scales with the number of GUIDs to limit buffer growth.
                StringBuilder _query = new StringBuilder(_linesGuids.Count * 102);

                if (_linesGuids != null)
                {
                    for (int i = 0; i < _linesGuids.Count; i++)
                    {
                        _query.AppendFormat("fk_startobjectscase='{0}' OR fk_endobjectscase='{0}'", _linesGuids[i]);

                        // Separator goes between terms only, so the expression has no trailing OR.
                        if (i < _linesGuids.Count-1)
                            _query.Append(" OR ");
                    }
                }

                return _query.ToString();
            }

            // An empty string tells sm_saveLines to skip lines entirely; this happens when no
            // objects were collected.
            return string.Empty;
        }

        /// <summary>
        /// speichert den Fall auf die Datenbankschicht
        /// </summary>
        public bool sm_exec()
        {
            try
            {
                #region Lock setzen

                // Validation runs before any event or connector call, so invalid properties throw
                // before anything is opened.
                sm_checkProperties();

                // Reset to 1 here; the onProgressChanged call below raises it to 2 before the
                // connector is opened.
                sm_currentProgress = 1;
         
                onProgressStarts();
                onProgressChanged();

                // The connector is opened and the write session started before any data is sent;
                // every sm_write below runs inside this session.
                sm_connector.sm_open();

                sm_connector.sm_startWrite();
              
                // The state is set only after sm_startWrite returns, and the finally block resets
                // it to Empty.
                sm_connector.sm_connectorState = SM_DataConnectorStates.TrySaveCase;
                onProgressChanged();

                #endregion

                #region Speichere den Multispeicher und den Fall in einer Transaktion

                #region Speichere den Fall

                // Both methods return true or throw, so this branch runs whenever neither throws;
                // the case base is written before the case row.
                if (sm_saveCasesBase() && 
                    sm_saveCase())
                {
                    #region Speichere die Rollenaspektdaten

                    // These three steps depend on the case being written but not on the history
                    // row.
                    sm_saveCaseUserRole();
                    sm_saveSocialMap();
                    sm_saveAspect();
                    #endregion

                    #region Speichere die Fall-Typ-Daten

                    // sm_saveHistory throws unless exactly one history row matches sm_historyGuid,
                    // so the history-bound tables below are written only after their history row.
                    if (sm_saveHistory())
                    {
                        // These four steps filter by fk_history and do not depend on one another.
                        sm_saveObjectsGroups();
                        sm_saveGeneration();
                        sm_saveDocuments();
                        sm_saveCaseHypothesis();
                        // Must run before sm_saveLines, because it fills _linesGuids, from which
                        // the line filter is built.
                        sm_saveObjekts();
                        sm_saveLines();
                    }
                    #endregion
                }
                #endregion

                // Runs outside the case branches and writes the diseases table unfiltered.
                sm_saveDiseases();
                #endregion

                // Reached only when every step above has succeeded; its result becomes the return
                // value of sm_exec.
                bool _result = sm_connector.sm_endWrite();

                sm_connector.sm_connectorState = SM_DataConnectorStates.SavedCase;
                onProgressChanged();

                return _result;
            }
            finally
            {
                #region sperre freigeben

                // On an exception this closes the connection without calling sm_endWrite, and the
                // exception propagates to the caller after this block.
                if (sm_connector != null && sm_connector.sm_isOpen)
                    sm_connector.sm_close();

                if (sm_connector != null)
                    sm_connector.sm_connectorState = SM_DataConnectorStates.Empty;
                // Fires even after an exception, so sm_currentProgress also counts the final step
                // of a failed save.
                onProgressChanged();
                onProgressEnds();
                #endregion
            }
        }

        /// <summary>
        /// Writes every row of the diseases table with no filter, and ignores the result of
        /// sm_write.
        /// </summary>
        private void sm_saveDiseases()
        {
            // The DataTableCollection indexer returns null for a missing name, which the null
            // check below handles.
            _dataTable = sm_caseData.Tables[SM_DataTables.diseases.ToString()];

            if (_dataTable != null && _dataTable.Rows.Count > 0)
                sm_connector.sm_write(SM_WriteCommands.WriteDiseases, _dataTable);

            // Fires whether or not anything was written.
            onProgressChanged();
        }

        /// <summary>
        /// Speichert die Rollenzugehörigkeit des Benutzer
        /// </summary>
        private void sm_saveCaseUserRole()
        {
            // Selects the role row of this user for this case and writes it even when the filter
            // matches nothing, because there is no row-count check.
            using (_dataView = new DataView(sm_caseData.Tables[SM_DataTables.cases_base_user_roles.ToString()]))
            {
                _dataView.RowFilter = string.Format("fk_users='{0}' AND fk_cases_base = '{1}'", sm_userGuid, sm_caseGuid);
                _dataTable = _dataView.ToTable();

                if (sm_connector.sm_write(SM_WriteCommands.WriteAccessControl, _dataTable))
                    onProgressChanged();
                else
                    throw sm_connector.sm_lastException;
            }
        }

        /// <summary>
        /// Skipped when the table is absent; only rows whose dbversion equals SM_Data.SM_DBVersion
        /// are sent.
        /// </summary>
        private void sm_saveSocialMap()
        {
            if(!sm_caseData.Tables.Contains(SM_DataTables.socialmap.ToString()))
                return;

            using (_dataView = new DataView(sm_caseData.Tables[SM_DataTables.socialmap.ToString()]))
            {
                _dataView.RowFilter = string.Format("dbversion='{0}'", SM_Data.SM_DBVersion);

                if (sm_connector.sm_write(SM_WriteCommands.InsertSocialMap, _dataView.ToTable()))
                    onProgressChanged();
                else
                    throw sm_connector.sm_lastException;
            }
        }

        /// <summary>
        /// Writes only the aspect row whose guid equals sm_aspectGuid, and only if the aspects
        /// table exists.
        /// </summary>
        private void sm_saveAspect()
        {
            if (!sm_caseData.Tables.Contains(SM_DataTables.aspects.ToString()))
                return;

            using (_dataView = new DataView(sm_caseData.Tables[SM_DataTables.aspects.ToString()]))
            {
                _dataView.RowFilter = string.Format("guid='{0}'", sm_aspectGuid);

                if (sm_connector.sm_write(SM_WriteCommands.InsertAspect, _dataView.ToTable()))
                    onProgressChanged();
                else
                    throw sm_connector.sm_lastException;
            }
        }

        /// <summary>
        /// Speichert die Fall-Daten
        /// </summary>
        private bool sm_saveCase()
        {
            // Selects case rows by fk_cases_base, the same GUID that sm_saveCasesBase matches
            // against pk_cases_base.
            using (_dataView = new DataView(sm_caseData.Tables[SM_DataTables.cases.ToString()]))
            {
                _dataView.RowFilter = string.Format("fk_cases_base='{0}'", sm_caseGuid);
                _dataTable = _dataView.ToTable(SM_DataTables.cases.ToString());

                if (sm_connector.sm_write(SM_WriteCommands.WriteCase, _dataTable))
                {
                    onProgressChanged();
                    return true;
                }

                // This method never returns false: a failed write throws sm_lastException instead.
                throw sm_connector.sm_lastException;
            }
        }

        /// <summary>
        /// Speichert die Falldetails (Fall Basis-Daten)
        /// </summary>
        private bool sm_saveCasesBase()
        {
            // First write of the session; selects the base row whose primary key is sm_caseGuid.
            using (_dataView = new DataView(sm_caseData.Tables[SM_DataTables.cases_base.ToString()]))
            {
                _dataView.RowFilter = string.Format("pk_cases_base='{0}'", sm_caseGuid);
                _dataTable = _dataView.ToTable(SM_DataTables.cases_base.ToString());

                if (sm_connector.sm_write(SM_WriteCommands.WriteCasesBase, _dataTable))
                {
                    onProgressChanged();
                    return true;
                }

                throw sm_connector.sm_lastException;
            }
        }

        /// <summary>
        /// Speichert die Historie
        /// </summary>
        /// <returns>true wenn ok, sonst eine Exception</returns>
        private bool sm_saveHistory()
        {
            // Unlike the other optional tables, a missing or mismatched history row is an error
            // here, not a skip.
            using (_dataView = new DataView(sm_caseData.Tables[SM_DataTables.history.ToString()]))
            {
                _dataView.RowFilter = string.Format("guid='{0}'", sm_historyGuid);
                _dataTable = _dataView.ToTable(SM_DataTables.history.ToString());

                // Zero or several matching rows both lead to the NotSupportedException below.
                if(_dataTable.Rows.Count == 1)
                {
                    if (sm_connector.sm_write(SM_WriteCommands.InsertHistory, _dataTable))
                    {
                        onProgressChanged();
                        return true;
                    }

                    throw sm_connector.sm_lastException;
                }

                throw new NotSupportedException("can't find historydata");
            }
        }

        /// <summary>
        /// Speichert die Hypothese des Falls
        /// </summary>
        private void sm_saveCaseHypothesis()
        {
            // Returns early with no progress event when the table is absent or empty; once the
            // table has rows, an event fires even if no row matches the history.
            if (!sm_caseData.Tables.Contains(SM_DataTables.case_hypothesis.ToString()))
                return;

            if (sm_caseData.Tables[SM_DataTables.case_hypothesis.ToString()].Rows.Count == 0)
                return;

            using (_dataView = new DataView(sm_caseData.Tables[SM_DataTables.case_hypothesis.ToString()]))
            {
                _dataView.RowFilter = string.Format("fk_history='{0}'", sm_historyGuid);
                _dataTable = _dataView.ToTable(SM_DataTables.case_hypothesis.ToString());

                // Writes only when the filter matched rows; a failed write throws
                // sm_lastException.
                if(_dataTable.Rows.Count>0 && !sm_connector.sm_write(SM_WriteCommands.InsertCaseHypothesis, _dataTable))
                    throw sm_connector.sm_lastException;

                onProgressChanged();
            }
        }

        /// <summary>
        /// Speichert die Objekte auf die Datenbank 
        /// </summary>
        private void sm_saveObjekts()
        {
            // Saves the objects of this history and then, per object, its anamnesis, symptoms,
            // group mappings, trackbars and indicators.
            if (!sm_caseData.Tables.Contains(SM_DataTables.objects_case.ToString()))
                return;

            if (sm_caseData.Tables[SM_DataTables.objects_case.ToString()].Rows.Count == 0)
                return;

            using (_dataView = new DataView(sm_caseData.Tables[SM_DataTables.objects_case.ToString()]))
            {
                // Rows flagged with saving_ignore are left out, so their child rows and the lines
                // attached to them are not saved either.
                _dataView.RowFilter = string.Format("fk_history = '{0}' AND saving_ignore = 'false'", sm_historyGuid);
                // Held in a local because the child helpers called in the loop overwrite
                // _dataTable.
                DataTable _objects = _dataView.ToTable(SM_DataTables.objects_case.ToString());

                // Returning here leaves _linesGuids as it was, because it is reassigned only after
                // a successful write.
                if (_objects.Rows.Count == 0)
                    return;

                if (sm_connector.sm_write(SM_WriteCommands.InsertObjectsCase, _objects))
                {
                    onProgressChanged();

                    _linesGuids = new StringCollection();

                    for (int i = 0; i < _objects.Rows.Count; i++)
                    {
                        string guid = _objects.Rows[i]["guid"].ToString();

                        // StringCollection allows duplicates, so the check keeps each GUID once in
                        // the line filter.
                        if (!_linesGuids.Contains(guid))
                            _linesGuids.Add(guid);

                        // Child rows are written right after their object, in the same write
                        // session.
                        sm_saveObjectsAnamnesis(guid);

                        sm_saveSymptoms(guid);

                        sm_saveObjectsGroupsMapping(guid);

                        sm_saveTrackbar(guid, SM_DataTables.trackbars_objectscase, "fk_objectscase");

                        sm_saveIndicators("fk_objectscase", guid);
                    }
                }
                else
                {
                    throw sm_connector.sm_lastException;
                }
            }
        }
         
        /// <summary>
        /// Speichert die Kennzahlen und ihre Werte für den Fall
        /// </summary>
        private void sm_saveIndicators(string ConstraintColumn, string ConstraintGuid)
        {
            // Shared by objects and lines: ConstraintColumn is fk_objectscase or fk_linescase, and
            // ConstraintGuid is the object or line GUID.
            if (!sm_caseData.Tables.Contains(SM_DataTables.indicator_case.ToString()))
                return;

            if (sm_caseData.Tables[SM_DataTables.indicator_case.ToString()].Rows.Count == 0)
                return;

            using (_dataView = new DataView(sm_caseData.Tables[SM_DataTables.indicator_case.ToString()]))
            {
                // The column name is placed into the filter as given, so it must be a column of
                // indicator_case.
                _dataView.RowFilter = string.Format("{0} = '{1}'", ConstraintColumn, ConstraintGuid);
                _dataTable = _dataView.ToTable(SM_DataTables.indicator_case.ToString());

                if (_dataTable.Rows.Count > 0 && !sm_connector.sm_write(SM_WriteCommands.InsertIndicatorCase, _dataTable))
                    throw sm_connector.sm_lastException;

                onProgressChanged();
            }
        }

        /// <summary>
        /// Speichert die Zugehörigkeit der Objekte zu den Gruppen
        /// </summary>
        private void sm_saveObjectsGroupsMapping(string objectscaseguid)
        {
            // Writes the group memberships of one object; called once per saved object.
            if (!sm_caseData.Tables.Contains(SM_DataTables.objectscase_objectsgroupscase_mapping.ToString()))
                return;

            if (sm_caseData.Tables[SM_DataTables.objectscase_objectsgroupscase_mapping.ToString()].Rows.Count == 0)
                return;

            using (_dataView = new DataView(sm_caseData.Tables[SM_DataTables.objectscase_objectsgroupscase_mapping.ToString()]))
            {
                _dataView.RowFilter = string.Format("fk_objectscase='{0}'", objectscaseguid);
                _dataTable = _dataView.ToTable(SM_DataTables.objectscase_objectsgroupscase_mapping.ToString());

                if (_dataTable.Rows.Count > 0 && !sm_connector.sm_write(SM_WriteCommands.InsertObjectsGroupsMapping, _dataTable))
                    throw sm_connector.sm_lastException;

                onProgressChanged();
            }
        }

        /// <summary>
        /// Speichert die Anamnese der Objekt
        /// </summary>
        private void sm_saveObjectsAnamnesis(string objectscaseguid)
        {
            // Saves the anamnesis rows of one object; returns with no progress event when the
            // table is absent or empty.
            if (!sm_caseData.Tables.Contains(SM_DataTables.objects_anamnesis.ToString()))
                return;

            if (sm_caseData.Tables[SM_DataTables.objects_anamnesis.ToString()].Rows.Count == 0)
                return;

            using (_dataView = new DataView(sm_caseData.Tables[SM_DataTables.objects_anamnesis.ToString()]))
            {
                _dataView.RowFilter = string.Format("fk_objectscase='{0}'", objectscaseguid);
                _dataTable = _dataView.ToTable(SM_DataTables.objects_anamnesis.ToString());

                if (_dataTable.Rows.Count > 0 && !sm_connector.sm_write(SM_WriteCommands.InsertObjectsAnamnesis, _dataTable))
                    throw sm_connector.sm_lastException;

                onProgressChanged();
            }
        }

        /// <summary>
        /// Speichert die Genogrammdaten
        /// </summary>
        private void sm_saveGeneration()
        {
            // Writes generation rows of the current history; runs before objects, like the object
            // groups.
            if (!sm_caseData.Tables.Contains(SM_DataTables.generations_case.ToString()))
                return;

            if (sm_caseData.Tables[SM_DataTables.generations_case.ToString()].Rows.Count == 0)
                return;

            using (_dataView = new DataView(sm_caseData.Tables[SM_DataTables.generations_case.ToString()]))
            {
                _dataView.RowFilter = string.Format("fk_history='{0}'", sm_historyGuid);
                _dataTable = _dataView.ToTable(SM_DataTables.generations_case.ToString());

                if (_dataTable.Rows.Count > 0 && !sm_connector.sm_write(SM_WriteCommands.InsertGenerationCase, _dataTable))
                    throw sm_connector.sm_lastException;

                onProgressChanged();
            }
        }

        
        /// <summary>
        /// Speichert die Objektgruppen
        /// </summary>
        private void sm_saveObjectsGroups()
        {
            // Saves the object groups of this history before the objects, whose group mappings are
            // written in sm_saveObjekts.
            if (!sm_caseData.Tables.Contains(SM_DataTables.objectsgroups_case.ToString()))
                return;

            if (sm_caseData.Tables[SM_DataTables.objectsgroups_case.ToString()].Rows.Count == 0)
                return;

            using (_dataView = new DataView(sm_caseData.Tables[SM_DataTables.objectsgroups_case.ToString()]))
            {
                _dataView.RowFilter = string.Format("fk_history='{0}'", sm_historyGuid);
                _dataTable = _dataView.ToTable(SM_DataTables.objectsgroups_case.ToString());

                if (_dataTable.Rows.Count > 0 && !sm_connector.sm_write(SM_WriteCommands.InsertObjectsGroupCase, _dataTable))
                    throw sm_connector.sm_lastException;

                onProgressChanged();
            }
        }

        /// <summary>
        /// Speichert die Fall-Verweise
        /// </summary>
        private void sm_saveDocuments()
        {
            // Writes the document rows tied to the current history.
            if (!sm_caseData.Tables.Contains(SM_DataTables.documents.ToString()))
                return;

            if (sm_caseData.Tables[SM_DataTables.documents.ToString()].Rows.Count == 0)
                return;

            using (_dataView = new DataView(sm_caseData.Tables[SM_DataTables.documents.ToString()]))
            {
                _dataView.RowFilter = string.Format("fk_history='{0}'", sm_historyGuid);
                _dataTable = _dataView.ToTable(SM_DataTables.documents.ToString());

                if (_dataTable.Rows.Count > 0 && !sm_connector.sm_write(SM_WriteCommands.InsertDocuments, _dataTable))
                    throw sm_connector.sm_lastException;

                onProgressChanged();
            }
        }

        /// <summary>
        /// Speichert die Symptome am Fall
        /// </summary>
        private void sm_saveSymptoms(string objectscaseguid)
        {
            // Saves the symptom rows of one object, filtered by fk_objectscase.
            if (!sm_caseData.Tables.Contains(SM_DataTables.symptoms.ToString()))
                return;

            if (sm_caseData.Tables[SM_DataTables.symptoms.ToString()].Rows.Count == 0)
                return;

            using (_dataView = new DataView(sm_caseData.Tables[SM_DataTables.symptoms.ToString()]))
            {
                _dataView.RowFilter = string.Format("fk_objectscase='{0}'", objectscaseguid);
                _dataTable = _dataView.ToTable(SM_DataTables.symptoms.ToString());

                if (_dataTable.Rows.Count > 0 && !sm_connector.sm_write(SM_WriteCommands.InsertSymptoms, _dataTable))
                    throw sm_connector.sm_lastException;

                onProgressChanged();
            }
        }

        /// <summary>
        /// Speichert die Bezügs-Zuordnungen
        /// </summary>
        private void sm_saveRealationTypes(string linescaseguid)
        {
            // Writes the relation-type mappings of one line; called only for lines that pass the
            // endpoint checks in sm_saveLines.
            if (!sm_caseData.Tables.Contains(SM_DataTables.linescase_realationtypes_mapping.ToString()))
                return;

            if (sm_caseData.Tables[SM_DataTables.linescase_realationtypes_mapping.ToString()].Rows.Count == 0)
                return;

            using (_dataView = new DataView(sm_caseData.Tables[SM_DataTables.linescase_realationtypes_mapping.ToString()]))
            {
                _dataView.RowFilter = string.Format("fk_linescase='{0}'", linescaseguid);
                _dataTable = _dataView.ToTable(SM_DataTables.linescase_realationtypes_mapping.ToString());

                if (_dataTable.Rows.Count > 0 && !sm_connector.sm_write(SM_WriteCommands.InsertRelationtypeMappings, _dataTable))
                    throw sm_connector.sm_lastException;

                onProgressChanged();
            }
        }

        /// <summary>
        /// Speichert die Beziehungslinien des Falles
        /// </summary>
        private void sm_saveLines()
        {
            // Empty when no objects were collected, in which case no lines are saved and no
            // progress event fires.
            string _whereCondition = sm_getWhereConditionForLines();

            if (string.IsNullOrEmpty(_whereCondition))
                return;

            using (_dataView = new DataView(sm_caseData.Tables[SM_DataTables.lines_case.ToString()]))
            {
                // Selects lines touching any saved object; the line's own saving_ignore flag is
                // not part of this filter.
                _dataView.RowFilter = _whereCondition;
                DataTable _lines = _dataView.ToTable(SM_DataTables.lines_case.ToString());

                if (_lines.Rows.Count == 0)
                    return;

                // Every matched line is written in one call; the checks in the loop gate only the
                // child rows.
                if (sm_connector.sm_write(SM_WriteCommands.InsertLinesCase, _lines))
                {
                    onProgressChanged();

                    for (int i = 0; i < _lines.Rows.Count; i++)
                    {
                        // The viewstyle column must hold Int16 values, because unboxing with the
                        // short cast throws for any other type.
                        if ((short)_lines.Rows[i]["viewstyle"] == 4)
                        {
                            // For viewstyle 4 the end object must be one non-ignored object, and
                            // fk_parentlinescase must name one non-ignored line, or the child rows
                            // are skipped.
                            if (sm_caseData.Tables[SM_DataTables.objects_case.ToString()].Select(string.Format("guid = '{0}' AND saving_ignore = 'false'", _lines.Rows[i]["fk_endobjectscase"].ToString())).Length != 1)
                                continue;

                            // Checks the parent line in the full lines_case table, not only among
                            // the lines matched above.
                            if (sm_caseData.Tables[SM_DataTables.lines_case.ToString()].Select(string.Format("guid = '{0}' AND saving_ignore = 'false'", _lines.Rows[i]["fk_parentlinescase"].ToString())).Length != 1)
                                continue;
                        }
                        else
                        {
                            // Eine Beziehungslinie ist mit 2 Objekten verknüpft
                            if (sm_caseData.Tables[SM_DataTables.objects_case.ToString()].Select(string.Format("guid IN ('{0}', '{1}') AND saving_ignore = 'false'", _lines.Rows[i]["fk_startobjectscase"].ToString(), _lines.Rows[i]["fk_endobjectscase"].ToString())).Length != 2)
                                continue;
                        }

                        // For other styles both endpoints must be distinct non-ignored objects:
                        // with start S and end E both saved, Select returns 2 and the children are
                        // saved; if E is ignored or equals S, it returns 1 and they are skipped.
                        sm_saveLinesAnamnesis(_lines.Rows[i]["guid"].ToString());

                        sm_saveRealationTypes(_lines.Rows[i]["guid"].ToString());

                        sm_saveTrackbar(_lines.Rows[i]["guid"].ToString(), SM_DataTables.trackbars_linescase, "fk_linescase");

                        sm_saveIndicators("fk_linescase", _lines.Rows[i]["guid"].ToString());
                    }
                }
                else
                {
                    throw sm_connector.sm_lastException;
                }
            }
        }

        /// <summary>
        /// Speichert die Anamnese der Beziehungen
        /// </summary>
        private void sm_saveLinesAnamnesis(string linescaseguid)
        {
            if (!sm_caseData.Tables.Contains(SM_DataTables.lines_anamnesis.ToString()))
                return;

            if (sm_caseData.Tables[SM_DataTables.lines_anamnesis.ToString()].Rows.Count == 0)
                return;

            using (_dataView = new DataView(sm_caseData.Tables[SM_DataTables.lines_anamnesis.ToString()]))
            {
                _dataView.RowFilter = string.Format("fk_linescase='{0}'", linescaseguid);
                _dataTable = _dataView.ToTable(SM_DataTables.lines_anamnesis.ToString());

                if (_dataTable.Rows.Count > 0 && !sm_connector.sm_write(SM_WriteCommands.InsertLinesAnamnesis, _dataTable))
                    throw sm_connector.sm_lastException;

                onProgressChanged();
            }
        }

        /// <summary>
        /// The spalte column is matched against Baseguid, and the table decides the command:
        /// trackbars_linescase uses InsertTrackbarLinesCase, and any other table uses
        /// InsertTrackbarObjectsCase.
        /// </summary>
        private void sm_saveTrackbar(string Baseguid, SM_DataTables table, string spalte)
        {
            if (!sm_caseData.Tables.Contains(table.ToString()))
                return;

            if (sm_caseData.Tables[table.ToString()].Rows.Count == 0)
                return;

            using (_dataView = new DataView(sm_caseData.Tables[table.ToString()]))
            {
                _dataView.RowFilter = string.Format("{0} = '{1}'", spalte, Baseguid);
                _dataTable = _dataView.ToTable(table.ToString());

                if (_dataTable.Rows.Count > 0)
                {
                    SM_WriteCommands cmd;

                    if(table==SM_DataTables.trackbars_linescase)
                        cmd = SM_WriteCommands.InsertTrackbarLinesCase;
                    else
                        cmd = SM_WriteCommands.InsertTrackbarObjectsCase;

                    if (!sm_connector.sm_write(cmd, _dataTable))
                        throw sm_connector.sm_lastException;
                }

                // Fires even when no trackbar row matched, once the table has rows.
                onProgressChanged();
            }
        }
        #endregion

        #region IDisposable-Element

        /// <summary>
        /// Entlädt das Objekt aus dem Speicher.
        /// </summary>
        ~SM_CaseWriterController()
        {
            // Runs only if Dispose was never called, since Dispose suppresses finalization.
            Dispose();
        }

        /// <summary>
        /// Entlädt das Objekt aus dem Speicher.
        /// </summary>
        public void Dispose()
        {
            // Only suppresses finalization; it does not close or release sm_connector, sm_caseData
            // or the cached view and table.
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
