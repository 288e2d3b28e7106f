/*
 * Loads one case from a data connector into a DataSet the caller supplies, one table per read
 * command, and reports each step through progress events. The caller sets the case, history and
 * user GUID strings, the connector and a DataSet that already holds the target tables, then calls
 * sm_exec. sm_exec checks those inputs and opens the connector. It reads four required tables that
 * must return rows, then optional ones. Object GUIDs taken from the objects table drive the
 * per-object reads, and line GUIDs from the lines table drive the per-line reads. The connector is
 * closed and the end event raised even when a step throws.
 */
using System;
using System.Data;
using System.Collections.Specialized;
using SocialMap.Core.Data;
using SocialMap.Core.Interfaces.Connector;

using CALDARIX.Helpers;

namespace SocialMap.SocialMapPerspective2.Controllers
{
    public class SM_CaseReaderController : IDisposable
    {
        /// <summary>
        /// Fixed total handed to listeners. Progress starts at 1 and a full load makes 23
        /// onProgressChanged calls, ending at 24. If there are no objects, only 12 calls run and
        /// progress ends at 13.
        /// </summary>
        public const int PROGRESS_COUNT = 24;
        #region Events

        /// <summary>
        /// The EventArgs carry nothing, so handlers read sm_currentProgress and sm_progressCount
        /// from the sender.
        /// </summary>
        public event EventHandler sm_progressChanged;
        protected void onProgressChanged()
        {
            // The counter goes up before handlers run, so they see the step that just finished.
            sm_currentProgress++;
            if(this.sm_progressChanged != null)
                this.sm_progressChanged(this, new EventArgs());
        }

        public event EventHandler sm_progressStarts;
        protected void onProgressStarts()
        {
            if(this.sm_progressStarts != null)
                this.sm_progressStarts(this, new EventArgs());
        }

        public event EventHandler sm_progressEnds;
        protected void onProgressEnds()
        {
            if(this.sm_progressEnds != null)
                this.sm_progressEnds(this, new EventArgs());
        }

        #endregion

        #region Properties

        /// <summary>
        /// Case, welcher geladen werden soll.
        /// </summary>
        public String sm_caseGuid { get; set; }

        /// <summary>
        /// History, welcher geladen werden soll.
        /// </summary>
        public String sm_historyGuid { get; set; }

        /// <summary>
        /// Benutzer-Guid, welcher den Lesevorgang ausführt.
        /// </summary>
        public String sm_userGuid { get; set; }

        /// <summary>
        /// Datenverbindung, welche die Rohdaten liefern/speichern soll.
        /// </summary>
        public IDataConnector sm_connector { get; set; }

        /// <summary>
        /// Aufnahmefeld für die Fall-Daten.
        /// </summary>
        public DataSet sm_caseData { get; set; }

        /// <summary>
        /// Anzahl der Ladeschritte
        /// </summary>
        public int sm_progressCount { get { return PROGRESS_COUNT; } }

        /// <summary>
        /// Aktueller Ladeschritt
        /// </summary>
        public int sm_currentProgress { get; private set; }

        #endregion

        #region Private fields

        /// <summary>
        /// Collects the "guid" value of every objects_case row. It is recreated on each sm_exec and
        /// passed to every per-object read and to the lines read.
        /// </summary>
        private StringCollection _objectsCaseGUIDs;
        /// <summary>
        /// Filled from lines_case rows in the same way and used by every per-line read.
        /// </summary>
        private StringCollection _linesCaseGUIDs;
        /// <summary>
        /// Holds the most recent connector result and is overwritten by each read. Dispose releases
        /// only the table held here last.
        /// </summary>
        private DataTable _connectorResult;

        #endregion

        #region private functions

        /// <summary>
        /// Pfrüft ob alle Properties/Abhängigkeiten korrekt sind
        /// </summary>
        private void sm_checkProperties()
        {
            // The checks run in a fixed order (history, case, user, connector, DataSet), and the
            // first failure throws a PropertyException naming the property and the reason.
            if(String.IsNullOrEmpty(sm_historyGuid))
                throw new PropertyException("historyGuid", "NullOrEmpty");
            if(!CALDARIX.Functions.EveryDayFunctions.isValidGuid(sm_historyGuid))
                throw new PropertyException("historyGuid", "InValid");

            if(String.IsNullOrEmpty(sm_caseGuid))
                throw new PropertyException("caseGuid", "NullOrEmpty");
            if(!CALDARIX.Functions.EveryDayFunctions.isValidGuid(sm_caseGuid))
                throw new PropertyException("caseGuid", "InValid");

            if(String.IsNullOrEmpty(sm_userGuid))
                throw new PropertyException("userGuid", "NullOrEmpty");
            if(!CALDARIX.Functions.EveryDayFunctions.isValidGuid(sm_userGuid))
                throw new PropertyException("userGuid", "InValid");

            if(sm_connector == null)
                throw new PropertyException("connector", "Null");

            // The DataSet must already contain its tables, because sm_addTableToDataSet only
            // merges into tables that exist and throws for any other name.
            if(sm_caseData == null)
                throw new PropertyException("caseData", "Null");
            if(sm_caseData.Tables.Count == 0)
                throw new PropertyException("caseData", "Tables.Count = 0");
        }

        #endregion

        #region public functions

        /// <summary>
        /// führt die Ladeschritte aus
        /// </summary>
        public bool sm_exec()
        {
            // The four required loaders either return true or throw, so when they all complete,
            // erg is simply the result of sm_endRead. There is no catch block, so exceptions reach
            // the caller after the finally block runs.
            bool erg = false;
            try
            {
                // Validation runs inside the try, so if it fails the finally block still raises
                // one progress-changed event and the end event, with no start event before them.
                this.sm_checkProperties();

                // Fresh collections ensure that GUIDs from an earlier run do not leak into the
                // reads of this run.
                this._objectsCaseGUIDs = new StringCollection();
                this._linesCaseGUIDs = new StringCollection();

                this.sm_currentProgress = 1;
                onProgressStarts();


                onProgressChanged();

                // The connector is opened and switched to reading before any load. The finally
                // block closes it only if sm_isOpen reports true.
                sm_connector.sm_open();
                sm_connector.sm_startRead();
                onProgressChanged();

                // cases_base, cases, access rights and history are loaded in this order. The &&
                // stops at the first false, though these loaders signal failure by throwing.
                if(sm_loadCasesBase() && sm_loadCase() && sm_loadCaseAccessControl() && sm_loadHistory())
                {
                    sm_loadDocuments();
                    sm_loadGenerations();
                    sm_loadCaseHypothesis();
                    // Objects must load before lines, because the lines read depends on
                    // _objectsCaseGUIDs being filled and is skipped when that collection is empty.
                    sm_loadObjekts();
                    sm_loadObjectsGroups();
                    sm_loadLines();
                    sm_loadDiseases();

                    erg = sm_connector.sm_endRead();
                }
            }
            finally
            {
                // Null-guarded because validation may have thrown before the connector was
                // confirmed to be set.
                if(sm_connector != null)
                {
                    if(sm_connector.sm_isOpen) sm_connector.sm_close();
                }
                onProgressChanged();
                onProgressEnds();
            }
            return erg;
        }

        #region Private Methods

        /// <summary>
        /// A null result is skipped silently. Otherwise the rows are merged into the existing table
        /// of that name. Columns missing from the target schema are ignored, and preserveChanges
        /// true keeps the current values of target rows that match on primary key.
        /// </summary>
        private void sm_addTableToDataSet(string table, DataTable NewTable)
        {
            if(NewTable != null)
            {
                if(sm_caseData.Tables.Contains(table))
                    sm_caseData.Tables[table].Merge(NewTable, true, MissingSchemaAction.Ignore);
                else
                    throw new ArgumentException("datatable doesn't belongs to the Schema");
            }

        }

        /// <summary>
        /// Lädt die Basis-Case Tabellen.
        /// </summary>
        private bool sm_loadCase()
        {
            // The connector receives the case, history and user GUIDs in that order.
            this._connectorResult = sm_connector.sm_read(SM_ReadCommands.OpenCase, new string[] { sm_caseGuid, sm_historyGuid, sm_userGuid });

            // cases must be non-null and have at least one row, or loading stops with
            // NoNullAllowedException.
            this.sm_connectorResultCheck(this._connectorResult, SM_DataTables.cases.ToString(), true, true);
            sm_addTableToDataSet(SM_DataTables.cases.ToString(), this._connectorResult);
            onProgressChanged();
            return true;
        }

        private bool sm_loadCasesBase()
        {
            // Runs first of the required loads and needs only the case and user GUIDs.
            this._connectorResult = sm_connector.sm_read(SM_ReadCommands.OpenCasesBase, new string[] { sm_caseGuid, sm_userGuid });

            this.sm_connectorResultCheck(this._connectorResult, SM_DataTables.cases_base.ToString(), true, true);
            sm_addTableToDataSet(SM_DataTables.cases_base.ToString(), this._connectorResult);
            onProgressChanged();
            return true;
        }

        /// <summary>
        /// Each flag turns on one check. The exception message names the table and the case GUID
        /// and includes the connector's ToString() to help trace the failure.
        /// </summary>
        private void sm_connectorResultCheck(DataTable ergebnis, string tableName, bool checkNull, bool CheckRowCount)
        {
            if(checkNull && ergebnis == null)
                throw new System.Data.NoNullAllowedException(String.Format("{0}-Table is null, CaseGuid = {1}, ConnectorType = {2}", tableName, this.sm_caseGuid, this.sm_connector));
            if(CheckRowCount && ergebnis.Rows.Count == 0)
                throw new System.Data.NoNullAllowedException(String.Format("{0}-Table is empty, CaseGuid = {1}, ConnectorType = {2}", tableName, this.sm_caseGuid, this.sm_connector));

        }

        /// <summary>
        /// Lädt die Zugriffsrechte des Falls.
        /// </summary>
        private bool sm_loadCaseAccessControl()
        {
            // The case GUID is passed as a single string rather than in an array.
            this._connectorResult = this.sm_connector.sm_read(SM_ReadCommands.OpenCaseUserRoles, sm_caseGuid);

            // An empty rights table aborts the whole load.
            this.sm_connectorResultCheck(this._connectorResult, SM_DataTables.cases_base_user_roles.ToString(), true, true);
            sm_addTableToDataSet(SM_DataTables.cases_base_user_roles.ToString(), this._connectorResult);
            onProgressChanged();
            return true;
        }

        /// <summary>
        /// Lädt die History-Zeile.
        /// </summary>
        private bool sm_loadHistory()
        {
            this._connectorResult = sm_connector.sm_read(SM_ReadCommands.OpenHistory, new string[] { sm_historyGuid, sm_caseGuid });

            this.sm_connectorResultCheck(this._connectorResult, SM_DataTables.history.ToString(), true, true);
            sm_addTableToDataSet(SM_DataTables.history.ToString(), this._connectorResult);
            onProgressChanged();
            return true;
        }

        /// <summary>
        /// Lädt die Hypothesen-Tabelle.
        /// </summary>
        private void sm_loadCaseHypothesis()
        {
            // An optional table keyed by the history GUID. Its result is not checked, so null adds
            // nothing and zero rows merge nothing.
            this._connectorResult = this.sm_connector.sm_read(SM_ReadCommands.OpenCaseHypothesis, this.sm_historyGuid);

            this.sm_addTableToDataSet(SM_DataTables.case_hypothesis.ToString(), this._connectorResult);
            onProgressChanged();
        }

        /// <summary>
        /// Lädt die ObjektGruppen-Tabellen.
        /// </summary>
        private void sm_loadObjectsGroups()
        {
            // Keyed by history rather than by object GUIDs, so it runs even when the case has no
            // objects.
            this._connectorResult = sm_connector.sm_read(SM_ReadCommands.OpenObjectsGroupsCase, sm_historyGuid);
            sm_addTableToDataSet(SM_DataTables.objectsgroups_case.ToString(), this._connectorResult);
            onProgressChanged();
        }

        /// <summary>
        /// Lädt die Zuordnungen der Objekte zu ObjektGruppen.
        /// </summary>
        private void sm_loadObjectsGroupMapping()
        {
            // Called only from sm_loadObjekts after _objectsCaseGUIDs has been filled, so the list
            // of GUIDs is never empty here.
            this._connectorResult = sm_connector.sm_read(SM_ReadCommands.OpenObjectsGroupsMapping, this._objectsCaseGUIDs);

            sm_addTableToDataSet(SM_DataTables.objectscase_objectsgroupscase_mapping.ToString(), this._connectorResult);
            onProgressChanged();

        }

        /// <summary>
        /// Lädt die Objekte dieses Falles.
        /// </summary>
        private void sm_loadObjekts()
        {
            // The result is held in a local that the using block disposes after the merge. The
            // merge has already copied the rows into the target DataSet, and _connectorResult is
            // left for the dependent reads.
            using(DataTable tmp = this.sm_connector.sm_read(SM_ReadCommands.OpenObjectsCase, this.sm_historyGuid))
            {
                // With null or zero rows, none of the six dependent steps run and no progress is
                // reported for them.
                if(tmp != null && tmp.Rows.Count > 0)
                {
                    this.sm_addTableToDataSet(SM_DataTables.objects_case.ToString(), tmp);
                    this.onProgressChanged();

                    for(int i = 0; i < tmp.Rows.Count; i++)
                    {
                        // Column "guid" must exist in the connector's objects result, or this
                        // indexer throws.
                        this._objectsCaseGUIDs.Add(tmp.Rows[i]["guid"].ToString());
                    }

                    this.sm_loadObjectsAnamnesis();
                    this.sm_loadSymptoms();
                    this.sm_loadObjectsGroupMapping();
                    this.sm_loadTrackBars(SM_DataTables.trackbars_objectscase);
                    // Object indicators go into indicator_case. sm_loadLines later merges line
                    // indicators into the same table.
                    this.sm_loadIndicatorCase(this._objectsCaseGUIDs);
                }
            }
        }

        /// <summary>
        /// Lädt Dokumente des Falls
        /// </summary>
        private void sm_loadDocuments()
        {
            // Keyed by the history GUID. A null result is skipped.
            this._connectorResult = this.sm_connector.sm_read(SM_ReadCommands.OpenDocuments, this.sm_historyGuid);

            this.sm_addTableToDataSet(SM_DataTables.documents.ToString(), this._connectorResult);
            this.onProgressChanged();
        }

        /// <summary>
        /// Lädt die Generationen die dem Fall zugeordnet sind
        /// </summary>
        private void sm_loadGenerations()
        {
            this._connectorResult = this.sm_connector.sm_read(SM_ReadCommands.OpenGenerationsCase, this.sm_historyGuid);

            this.sm_addTableToDataSet(SM_DataTables.generations_case.ToString(), this._connectorResult);
            this.onProgressChanged();
        }

        /// <summary>
        /// Lädt die Objekt-Anamnesen dieses Falles.
        /// </summary>
        private void sm_loadObjectsAnamnesis()
        {
            this._connectorResult = sm_connector.sm_read(SM_ReadCommands.OpenObjects_Anamnesis, this._objectsCaseGUIDs);

            sm_addTableToDataSet(SM_DataTables.objects_anamnesis.ToString(), this._connectorResult);
            onProgressChanged();
        }

        /// <summary>
        /// Lädt die Erkrankungen/Diseases.
        /// </summary>
        private void sm_loadDiseases()
        {
            // No case key is passed, so this read does not depend on which case is loaded.
            this._connectorResult = this.sm_connector.sm_read(SM_ReadCommands.OpenCaseDefinedDiseases, null);

            sm_addTableToDataSet(SM_DataTables.diseases.ToString(), this._connectorResult);
            onProgressChanged();
        }

        /// <summary>
        /// Lädt die Objekt-Indikatoren dieses Falles.
        /// </summary>
        private void sm_loadIndicatorCase(StringCollection guidCollection)
        {
            this._connectorResult = this.sm_connector.sm_read(SM_ReadCommands.OpenIndicatorCase, guidCollection);
            sm_addTableToDataSet(SM_DataTables.indicator_case.ToString(), this._connectorResult);
            onProgressChanged();
        }

        /// <summary>
        /// Lädt die Symptome dieses Falles.
        /// </summary>
        private void sm_loadSymptoms()
        {
            this._connectorResult = sm_connector.sm_read(SM_ReadCommands.OpenSymptoms, this._objectsCaseGUIDs);
            sm_addTableToDataSet(SM_DataTables.symptoms.ToString(), this._connectorResult);
            onProgressChanged();
        }

        /// <summary>
        /// Lädt die Beziehungen mit Anamnesen dieses Falles.
        /// </summary>
        private void sm_loadLines()
        {
            // Without objects there can be no lines to load, so the method returns before
            // reporting any progress step.
            if(this._objectsCaseGUIDs.Count == 0) return;
            using(DataTable tmp2 = sm_connector.sm_read(SM_ReadCommands.OpenLinesCase, this._objectsCaseGUIDs))
            {
                // The merge comes before the null check, since sm_addTableToDataSet already
                // ignores null.
                sm_addTableToDataSet(SM_DataTables.lines_case.ToString(), tmp2);
                onProgressChanged();

                if(tmp2 != null && tmp2.Rows.Count > 0)
                {
                    for(int i = 0; i < tmp2.Rows.Count; i++)
                    {
                        this._linesCaseGUIDs.Add(tmp2.Rows[i]["guid"].ToString());
                    }

                    // All four follow-up reads use _linesCaseGUIDs, which is non-empty once this
                    // branch is reached.
                    this.sm_loadLinesAnamnesis();
                    this.sm_loadLinesRelationTypes();
                    this.sm_loadTrackBars(SM_DataTables.trackbars_linescase);
                    this.sm_loadIndicatorCase(this._linesCaseGUIDs);
                }
            }
        }

        /// <summary>
        /// Loads the relation-type mapping for each line in _linesCaseGUIDs into
        /// linescase_realationtypes_mapping.
        /// </summary>
        private void sm_loadLinesRelationTypes()
        {
            this._connectorResult = this.sm_connector.sm_read(SM_ReadCommands.OpenLinescaseRelationTypesMapping, this._linesCaseGUIDs);

            this.sm_addTableToDataSet(SM_DataTables.linescase_realationtypes_mapping.ToString(), this._connectorResult);
            this.onProgressChanged();
        }

        /// <summary>
        /// Lädt die Beziehungs-Anamnesen dieses Falles.
        /// </summary>
        private void sm_loadLinesAnamnesis()
        {
            this._connectorResult = this.sm_connector.sm_read(SM_ReadCommands.OpenLines_Anamnesis, this._linesCaseGUIDs);

            sm_addTableToDataSet(SM_DataTables.lines_anamnesis.ToString(), this._connectorResult);
            this.onProgressChanged();
        }

        /// <summary>
        /// Chooses the read command from the target table. For any other enum value nothing is
        /// read, but progress still advances by one.
        /// </summary>
        private void sm_loadTrackBars(SM_DataTables table)
        {
            if(table == SM_DataTables.trackbars_linescase)
            {
                this._connectorResult = this.sm_connector.sm_read(SM_ReadCommands.OpenTrackbarsLinesCase, this._linesCaseGUIDs);
                this.sm_addTableToDataSet(table.ToString(), this._connectorResult);
            }
            else if(table == SM_DataTables.trackbars_objectscase)
            {
                this._connectorResult = sm_connector.sm_read(SM_ReadCommands.OpenTrackbarsObjectsCase, this._objectsCaseGUIDs);
                this.sm_addTableToDataSet(table.ToString(), this._connectorResult);
            }

            this.onProgressChanged();
        }

        #endregion

        #endregion

        #region IDispose

        /// <summary>
        /// The finalizer runs the same cleanup as Dispose when the caller never disposes the
        /// controller.
        /// </summary>
        ~SM_CaseReaderController()
        {
            this.Dispose();
        }

        /// <summary>
        /// Only the last connector result is released. The connector itself is closed in sm_exec,
        /// not here. SuppressFinalize stops the finalizer from running this cleanup a second time.
        /// </summary>
        public void Dispose()
        {
            if(this._connectorResult != null)
            {
                this._connectorResult.Dispose();
            }
            System.GC.SuppressFinalize(this);
        }

        #endregion
    }
}
