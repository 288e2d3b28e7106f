namespace SocialMap.SocialMapPerspective2.Data {
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using CALDARIX.Functions;
    using CALDARIX.Helpers;
    using SocialMap.Core.Data;
    using SocialMap.Core.Functions;
    using SocialMap.Core.Interfaces.Connector;
    using SocialMap.Core.Models;
    using SocialMap.SocialMapPerspective2.Models;

    /// <summary>manage all cases</summary>
    public class SM_CaseData {
        /// <summary>Value to check, if the hide-case-function is available </summary>
        public const string MODULENAME_HIDECASE = "HideCase";
        /// <summary>databack reference</summary>
        private SM_SocialMapPerspectiveData sm_perspectiveData;

        /// <summary>instantiate objekt</summary>
        /// <param name="perspectiveData">reference to the main data class</param> 
        public SM_CaseData(SM_SocialMapPerspectiveData perspectiveData) {
            this.sm_perspectiveData = perspectiveData;
            this.sm_controllerCases =  new List<SM_CaseModel>();
        }

        /// <summary>central dataset for this family biography instance</summary>
        private DataSet sm_elementData {
            get { return this.sm_perspectiveData.sm_data.sm_elementData; }
        }
        /// <summary>anzahl Events anzeigen</summary>
        /// <returns>Anzahl Events</returns>
        public int sm_eventCheck() {
            // The handlers of all six case events are counted together, and an event with no
            // handler adds zero.
            int Ergebnis = 0;
            if (sm_caseDataChanged != null) {
                var o1 = sm_caseDataChanged.GetInvocationList();
                Ergebnis += o1.Length;
            }
            if (sm_caseClosed != null) {
                var o1 = sm_caseClosed.GetInvocationList();
                Ergebnis += o1.Length;
            }
            if (sm_caseCreated != null) {
                var o1 = sm_caseCreated.GetInvocationList();
                Ergebnis += o1.Length;
            }
            if (sm_caseCreating != null) {
                var o1 = sm_caseCreating.GetInvocationList();
                Ergebnis += o1.Length;
            }
            if (sm_caseIsClosing != null) {
                var o1 = sm_caseIsClosing.GetInvocationList();
                Ergebnis += o1.Length;
            }
            if (sm_caseClosing != null) {
                var o1 = sm_caseClosing.GetInvocationList();
                Ergebnis += o1.Length;
            }
            return Ergebnis;
        }

        #region tables
        /// <summary>contains all shortcuts for our binding source</summary>
        private DataTable sm_tableCases {
            get { return this.sm_perspectiveData.sm_data.sm_elementData.Tables[SM_DataTables.cases.ToString()]; }
        }
        private DataTable sm_tableCasesBase { 
            get { return this.sm_perspectiveData.sm_data.sm_elementData.Tables[SM_DataTables.cases_base.ToString()]; }
        }
        private DataTable sm_tableCaseRolesCreators { 
            get { return this.sm_perspectiveData.sm_data.sm_elementData.Tables[SM_DataTables.cases_base_roles_creators.ToString()]; }
        }
        private DataTable sm_tableCaseRolesRightsMapping { 
            get { return this.sm_perspectiveData.sm_data.sm_elementData.Tables[SM_DataTables.case_roles_rights_mapping.ToString()]; }
        }
        private DataTable sm_tableCaseUsersRoles {
            get { return this.sm_perspectiveData.sm_data.sm_elementData.Tables[SM_DataTables.cases_base_user_roles.ToString()]; }
        }
        private DataTable sm_tableCaseRoles { 
            get { return this.sm_perspectiveData.sm_data.sm_elementData.Tables[SM_DataTables.case_roles.ToString()]; }
        }
        private DataTable sm_tableCasesUserRolesdefault { 
            get { return this.sm_perspectiveData.sm_data.sm_elementData.Tables[SM_DataTables.cases_base_user_roles_default.ToString()]; }
        }
        private DataTable sm_tableRights { 
            get { return this.sm_perspectiveData.sm_data.sm_elementData.Tables[SM_DataTables.rights.ToString()]; }
        }

        private DataTable sm_tableSocialMap { 
            get { return this.sm_perspectiveData.sm_data.sm_elementData.Tables[SM_DataTables.socialmap.ToString()]; }
        }
        #endregion tables

        #region event-handling things
        /// <summary>check, if this case is on FileManager load and on OpenCaseThirdparty functions prosessing!</summary>
        public bool IsOpenCaseThirdparty { get; set; }

        /// <summary>handles events after case data is changed</summary>
        public event EventHandler<SM_CaseEventArgs> sm_caseDataChanged;
        protected virtual void sm_onCaseNameChanged(SM_CaseModel caseController) {
            if (this.sm_caseDataChanged != null) this.sm_caseDataChanged(this, new SM_CaseEventArgs(caseController, null));
        }

        /// <summary>handles events after case is created</summary>
        public event EventHandler<SM_CaseEventArgs> sm_caseCreated;
        protected virtual void sm_onCaseCreated(SM_CaseModel caseController, SM_HistoryModel historyController) {
            if (this.sm_caseCreated != null) this.sm_caseCreated(this, new SM_CaseEventArgs(caseController, historyController));
        }

        /// <summary>handles events before case is created</summary>
        public event SM_CaseCreating sm_caseCreating;
        protected virtual Boolean sm_onCaseCreating(string CaseName, string Recordkey) {
            if (this.sm_caseCreating != null) return this.sm_caseCreating(CaseName, Recordkey);
            else return true;
        }

        /// <summary>handles events on before case close</summary>
        public event SM_CaseClosing sm_caseClosing;
        protected virtual Boolean sm_onCaseCosing(string CaseGuid, string HistoryGuid) {
            if (this.sm_caseClosing != null) return this.sm_caseClosing(CaseGuid, HistoryGuid);
            else return false;
        }
        /// <summary>handles events on case is closing</summary>
        public event SM_CaseIsClosing sm_caseIsClosing;
        protected virtual void sm_onCaseIsCosing(string CaseGuid, string HistoryGuid) {
            if (this.sm_caseIsClosing != null) this.sm_caseIsClosing(CaseGuid, HistoryGuid);
        }

        /// <summary>handles events on after case close</summary>
        public event SM_CaseClosed sm_caseClosed;
        protected virtual void sm_onCaseCosed(string CaseGuid, string HistoryGuid) {
            if (this.sm_caseClosed != null) this.sm_caseClosed(CaseGuid, HistoryGuid);
        }
        #endregion event-handling things

        /// <summary>inform all subscriber, that case data are changed</summary>
        /// <param name="caseController">case, which data are changed</param>
        public void sm_raiseCaseDataChanged(SM_CaseModel caseController) {
            this.sm_onCaseNameChanged(caseController);
        }

        /// <summary>raise case create event</summary>
        /// <param name="caseController">case controller or null, if no case data is available</param>
        public void sm_raiseCaseCreated(SM_CaseModel caseController, SM_HistoryModel historyController){
            this.sm_isClosing = false;
            this.sm_onCaseCreated(caseController, historyController);
        }

        /// <summary>get cases data with history data</summary>
        /// <param name="caseGuid">optional case guid</param>
        /// <param name="historyGuid">optional history guid</param>
        /// <returns>case and history data</returns>
        public DataSet sm_getMergedTable(string caseGuid, string historyGuid) {

            //merge der beiden Tabellen
            DataTable dt1 = this.sm_elementData.Tables[SM_DataTables.socialmap.ToString()].Copy();

            DataTable dtCases = this.sm_elementData.Tables[SM_DataTables.cases.ToString()];
            DataTable dtHistory = this.sm_elementData.Tables[SM_DataTables.history.ToString()];
            DataTable dtHistoryPhases = this.sm_elementData.Tables[SM_DataTables.historyphases.ToString()];
            DataTable dtImages = this.sm_elementData.Tables[SM_DataTables.documents.ToString()];

            // The joins run in this order: cases to history by case key, then to images by history
            // guid, then to history phases. A case without a history, an image or a phase drops
            // out of the result.
            DataTable dt2 = dtCases.innerJoin(dtHistory, "fk_cases_base", "fk_cases");
            DataTable dt3 = dt2.innerJoin(dtImages, SM_DataTables.history + ".guid", "fk_history");

            // The last join takes the name of the Cases table, so the filter and the report below
            // refer to columns as "Cases.xxx" and "History.xxx".
            DataTable dt4 = dt3.innerJoin(dtHistoryPhases, SM_DataTables.history + ".fk_historyphases", "guid", SM_DataTables.cases.ToString());

            // dt4 is a new table, so the intermediate tables can be freed without affecting it.
            dt2.Dispose(); dt3.Dispose();

            /* smart filter but could bo slower than simple filter */
            string filter = string.Empty;

            if (!string.IsNullOrEmpty(caseGuid)) {
                // The guid is put into the filter text as it is. A value that contains a quote
                // breaks the RowFilter expression.
                filter = string.Format("{0}.fk_cases_base='{1}'", SM_DataTables.cases.ToString(), caseGuid);
            }
            if (!string.IsNullOrEmpty(historyGuid)) {
                if (!string.IsNullOrEmpty(filter))
                    filter += " AND ";
                filter += string.Format("{0}.guid='{1}'", SM_DataTables.history.ToString(), historyGuid);
            }

            //clone table and filter
            DataTable dt;

            // Without a case or history guid every joined row is returned unfiltered. The view
            // copy takes the Cases name so that the report finds the table.
            if (!string.IsNullOrEmpty(filter)) {
                using (DataView dtView = new DataView(dt4)) {
                    dtView.RowFilter = filter;
                    dt = dtView.ToTable(SM_DataTables.cases.ToString());
                }
            } else 
                dt = dt4;

            // The image and phase-name columns are converted in place on the result table, so dt4
            // is changed too when no filter was given.
            CALDARIX.Functions.DataTableFunctions.convertBase64ImageColumnToImageColumn(dt, CALDARIX.Functions.DataTableFunctions.combineTableAndColumn(SM_DataTables.historyphases, "image"));
            CALDARIX.Functions.DataTableFunctions.translateCells(dt, CALDARIX.Functions.DataTableFunctions.combineTableAndColumn(SM_DataTables.historyphases, "phasename"), "historyphasen", LanguageEntryTypes.text);
            
            // The result holds the filtered case and history table together with a copy of the
            // SocialMap table. The copy is needed because a DataTable can belong to only one
            // DataSet.
            DataSet ds = new DataSet(this.sm_elementData.DataSetName);
            ds.Tables.Add(dt); ds.Tables.Add(dt1);
            return ds;
        }
        /// <summary>get cases data with history data</summary>
        /// <param name="caseGuid">optional case guid</param>
        /// <returns>case and history data</returns>
        public DataSet sm_getMergedTable(string caseGuid) {
            return this.sm_getMergedTable(caseGuid, null);
        }
        /// <summary>get cases data with history data</summary>
        /// <returns>case and history data</returns>
        public DataSet sm_getMergedTable() {
            return this.sm_getMergedTable(null, null);
        }
        #region case and access control
        /// <summary>list with all loaded cases</summary>
        public List<SM_CaseModel> sm_controllerCases { get; private set; }

        /// <summary>search case with given guid</summary>
        /// <param name="caseGuid">some guid</param>
        /// <returns>case, if the guid is found, otherwise null</returns>
        public SM_CaseModel sm_get(string caseGuid) {
            return this.sm_controllerCases.Find(match => match.sm_guid == caseGuid);
        }

        /// <summary>create controller for case with the specified case guid </summary>
        /// <param name="caseguid">case guid</param>
        /// <exception cref="ArgumentNullException">case guid is null</exception>
        /// <exception cref="ArgumentException">case guid is not valid</exception>
        /// <returns>case controller</returns>
        public SM_CaseModel sm_createCaseController(string caseguid) {
            // An invalid guid, and not only a null one, is reported as ArgumentNullException.
            if (!caseguid.isValidGuid()) throw new ArgumentNullException("caseguid");

            // Cases and CasesBase are both looked up by the same guid, so both tables use the case
            // guid as their primary key.
            DataRow rowCase = this.sm_tableCases.Rows.Find(caseguid);
            if (rowCase == null) throw new ArgumentException("can't find Cases datarow for guid = " + caseguid, "caseguid");

            DataRow rowCaseBase = this.sm_tableCasesBase.Rows.Find(caseguid);
            if (rowCaseBase == null) throw new ArgumentException("can't find Cases_base datarow for guid = " + caseguid, "caseguid");

            SM_CaseModel caseController = this.sm_createCaseController(rowCase, rowCaseBase);
            this.sm_createAccessControlList(caseController);

            //create history controller for this case
            this.sm_perspectiveData.sm_historyData.sm_createAllFor(caseController);

            // Nothing stops a second call for the same guid from adding a second controller for
            // that case.
            this.sm_controllerCases.Add(caseController);
            return caseController;
        }

        /// <summary>create controller for cases from case datatable </summary>
        public void sm_createCaseController() {
            SM_CaseModel caseController;
            DataRow caserow;

            foreach (DataRow rowCase in this.sm_tableCases.Rows) {
                // A case row with no matching base row is written to the log and left out, instead
                // of stopping the load of the other cases.
                caserow = this.sm_tableCasesBase.Rows.Find(rowCase["fk_cases_base"]);
                if (caserow != null) {
                    caseController = sm_createCaseController(rowCase, caserow);
                    this.sm_createAccessControlList(caseController);

                    //create history controller for this case
                    this.sm_perspectiveData.sm_historyData.sm_createAllFor(caseController);

                    this.sm_controllerCases.Add(caseController);
                } else {
                    DebugLogbook.write(new Exception(String.Format("can't find entry in cases_base for pk_cases_base = '{0}'",
                    rowCase["fk_cases_base"])));
                }
            }
            caserow = null; caseController = null;
        }

        /// <summary>createt controller for case</summary>
        /// <param name="CasesRow">cases datarow</param>
        /// <param name="CasesBaseRow">cases_base datarow</param>
        /// <returns>case controller</returns>
        private SM_CaseModel sm_createCaseController(DataRow CasesRow, DataRow CasesBaseRow) {
            // sm_guid comes from fk_cases_base, the base-table key, and not from any key of the
            // Cases row itself.
            return new SM_CaseModel() {
                sm_caseName = CasesBaseRow["case_name"].ToString(),
                sm_guid = CasesRow["fk_cases_base"].ToString(),
                sm_recordKey = CasesBaseRow["record_key"].ToString(),
                sm_isSaved = true,
                sm_creator = this.sm_perspectiveData.sm_userData.sm_getControllerUser(CasesRow["somapuser"].ToString()),
                sm_creationDate = (DateTime)CasesRow["ts_cases"],
                sm_program = this.sm_perspectiveData.sm_getSocialMapVersion(CasesRow["fk_socialmap"].ToString()),
                sm_aspect = this.sm_perspectiveData.sm_getAspect(CasesBaseRow["fk_aspects"].ToString())
            };
        }

        /// <summary>list with all case roles</summary>
        public List<SM_CaseRolesModel> sm_caseRoles { get; private set; }

        /// <summary>creat object list with all caseroles</summary>
        public void sm_createCaseRoles() {
            // This has to run before sm_createAccessControlList and sm_createDefaultAccessControl.
            // sm_getCaseRole returns null until the list exists, so all roles would be left out.
            this.sm_caseRoles = new List<SM_CaseRolesModel>(this.sm_tableCaseRoles.Rows.Count);

            SM_CaseRolesModel caseRolesController;
            SM_RightModel rightController;
            DataRow[] rows;

            foreach (DataRow rowCaseRole in this.sm_tableCaseRoles.Rows) {
                caseRolesController = new SM_CaseRolesModel();
                caseRolesController.sm_guid = rowCaseRole["guid"].ToString();
                caseRolesController.sm_name = rowCaseRole["role_name"].ToString();
                caseRolesController.sm_order = (int)rowCaseRole["displayorder"];
                this.sm_caseRoles.Add(caseRolesController);

                /* add priviliegs to case role */
                rows = this.sm_tableCaseRolesRightsMapping.Select(string.Format("fk_caseroles = '{0}'",
                    caseRolesController.sm_guid));

                foreach (DataRow rowRights in rows) {
                    rightController = this.sm_perspectiveData.sm_userData.sm_getRight(rowRights["fk_rights"].ToString());
                    if (rightController != null)
                        caseRolesController.sm_rights.Add(rightController);
                }
                rows = null;
            }
            rightController = null;
            caseRolesController = null;

            /* add case role creator rights */
            foreach (SM_CaseRolesModel caseRoleCreator in this.sm_caseRoles) {
                rows = this.sm_tableCaseRolesCreators.Select(string.Format("fk_caseroles = '{0}'",
                    caseRoleCreator.sm_guid));

                if (rows != null && rows.Length > 0) {
                    foreach (DataRow row in rows) {
                        caseRolesController = this.sm_getCaseRole(row["fk_createablecaseroles"].ToString());
                        if (caseRolesController != null)
                            caseRoleCreator.sm_caseAddableRoles.Add(caseRolesController);
                    }
                }
            }
            caseRolesController = null; rows = null;
        }

        /// <summary>list with all user-roles pairs in table cases_users_roles_default</summary>
        public List<SM_CaseUserRolesDefaultModel> sm_defaultCaseUsers { get; private set; }
        /// <summary>creates the default user-rights list for the coming cases</summary>
        public void sm_createDefaultAccessControl() {
            this.sm_defaultCaseUsers = new List<SM_CaseUserRolesDefaultModel>(this.sm_tableCasesUserRolesdefault.Rows.Count);

            if (this.sm_tableCasesUserRolesdefault.Rows.Count > 0) {
                SM_CaseUserRolesDefaultModel defaultRoleController = null;
                SM_UserModel userController = null;
                SM_CaseRolesModel caseRoleController;

                foreach (DataRow rowEntry in this.sm_tableCasesUserRolesdefault.Rows) {
                    // Rows from the default table are grouped per user only while rows for the
                    // same user come one after another. A user who shows up again after another
                    // user gets a second default entry.
                    if (userController == null || userController.sm_guid != rowEntry["fk_users"].ToString()) {
                        /* get user controller from list of users, if it isn't create a fake user controller */
                        userController = this.sm_perspectiveData.sm_userData.sm_getUser(rowEntry["fk_users"].ToString());
                        // A user who is not in the user list is still added there with only a
                        // guid, so the default roles for that user are kept.
                        if (userController == null) {
                            userController = new SM_UserModel();
                            userController.sm_guid = rowEntry["fk_users"].ToString();
                            this.sm_perspectiveData.sm_userData.sm_users.Add(userController);
                        }

                        defaultRoleController = new SM_CaseUserRolesDefaultModel(userController);
                        defaultRoleController.sm_isRemoveable = (bool)rowEntry["is_removeable"];
                    }
                    caseRoleController = this.sm_getCaseRole(rowEntry["fk_caseroles"].ToString());
                    // defaultRoleController always holds a value here, because the first row
                    // always passes the user check above and builds one.
                    if (caseRoleController != null) defaultRoleController.sm_caseRoles.Add(caseRoleController);
                    // The same default object is added once for every row of its user, so a user
                    // with three roles is in the list three times. The same roles are then copied
                    // three times into each new case.
                    this.sm_defaultCaseUsers.Add(defaultRoleController);
                }

                for (int i = 0; i <this.sm_defaultCaseUsers.Count; i++)
                    if (this.sm_defaultCaseUsers[i].sm_caseRoles.Count == 0) {
                        // Removing an entry shifts the next one down to index i, so i is stepped
                        // back to look at that entry on the next pass.
                        this.sm_defaultCaseUsers.RemoveAt(i); i--;
                    }
            }
        }

        /// <summary>get case controller with specified guid</summary>
        /// <param name="roleGuid">case guid</param>
        /// <returns>case controller object or null, if no caseroles found</returns>
        public SM_CaseRolesModel sm_getCaseRole(string roleGuid) {
            // Before sm_createCaseRoles has run, every lookup gives null.
            if (this.sm_caseRoles == null) return null;
            else
                return this.sm_caseRoles.Find(match =>
                    match.sm_guid.isEqual(roleGuid));
        }

        /// <summary>create acces control list for specified case</summary>
        /// <param name="fall">case or null, if nothing to do</param>
        public void sm_createAccessControlList(SM_CaseModel fall) {
            if (fall == null) return;

            DataRow[] rows = this.sm_tableCaseUsersRoles.Select(string.Format("fk_cases_base='{0}'",
                fall.sm_guid), "fk_cases_base, fk_users");

            SM_CaseUserRolesModel accessControl = null;
            SM_UserModel userController = null;
            SM_CaseRolesModel caseRoleController = null;

            foreach (DataRow row in rows) {
                // The rows are sorted by fk_users, so all roles of one user come together and
                // share one access control entry.
                if (userController == null || !userController.sm_guid.isEqual(row["fk_users"].ToString())) {
                    userController = this.sm_perspectiveData.sm_userData.sm_getControllerUser(row["fk_users"].ToString());
                    // A user without a controller is skipped. accessControl still points to the
                    // previous user, or is null on the first row, when the role lines below run
                    // for that row.
                    if (userController == null) continue;

                    accessControl = new SM_CaseUserRolesModel(userController, fall);
                    fall.sm_accessControlList.Add(accessControl);
                }
                caseRoleController = this.sm_getCaseRole(row["fk_caseroles"].ToString());
                // The Contains check keeps each role only once per user, even when the same role
                // appears in several rows.
                if (caseRoleController != null && !accessControl.sm_caseRoles.Contains(caseRoleController))
                    accessControl.sm_caseRoles.Add(caseRoleController);
            }
            accessControl = null; caseRoleController = null; userController = null;
        }
        #endregion cases and access control

        #region get case history overview
        /// <summary>get data from data connector with all cases and the last known history entries per case</summary>
        /// <param name="connector">data connector, which is used for history retrieval</param>
        /// <exception cref="ArgumentNullException">if any parameter is null</exception>
        /// <returns>list of cases with the last history </returns>
        public List<SM_CaseModel> sm_getCaseHistoryOverview(IDataConnector connector) {
            if (connector == null) throw new ArgumentNullException("connector");

            DataTable resultTable = null;
            try {
                //access to singleton object
                connector.sm_open();
                connector.sm_startRead();

                resultTable = connector.sm_read(SM_ReadCommands.GetJoinOfCaseAndHistory,
                    new string[] { this.sm_perspectiveData.sm_userGuidOnLogin, this.sm_perspectiveData.sm_currentAspect.sm_guid });

                //no response if data connection is wrong or the result is empty (no one person is in the database yet)!!
                if (resultTable == null) throw new NullReferenceException("didn't received anything for the current connetcor");

                //load all user guid and latest ts for this case to show this information
                this.sm_perspectiveData.sm_userData.sm_loadUsers();
                this.sm_perspectiveData.sm_userData.sm_createControllerUsers();
            } finally {
                connector.sm_endRead();
                connector.sm_close();
            }

            #region set column names
            string caseGuidColumn = string.Format("{0}_guid", SM_DataTables.cases.ToString());
            string caseNameColumn = string.Format("{0}_description", SM_DataTables.cases.ToString());
            string caseCreationDateColumn = string.Format("{0}_ts_cases", SM_DataTables.cases.ToString());
            string caseRecorkeyColumn = string.Format("{0}_recordkey", SM_DataTables.cases.ToString());
            string caseSocialMapColumn = string.Format("{0}_fk_socialmap", SM_DataTables.cases.ToString());
            string caseSomaUserColumn = string.Format("{0}_somapuser", SM_DataTables.cases.ToString());
            string historyGuidColumn = string.Format("{0}_guid", SM_DataTables.history.ToString());
            string historyDateColumn = string.Format("{0}_ts_history", SM_DataTables.history.ToString());
            string historyIsCurrentColumn = string.Format("{0}_visiblehistory", SM_DataTables.history.ToString());
            string historyStateInformationColumn = string.Format("{0}_state_information", SM_DataTables.history.ToString());
            string historyPhaseColumn = string.Format("{0}_fk_historyphases", SM_DataTables.history.ToString());
            string historyCreatorColumn = string.Format("{0}_somapuser", SM_DataTables.history.ToString());
            string historyPrevHistoryColumn = string.Format("{0}_fk_history", SM_DataTables.history.ToString());
            string accessGuidColumn = string.Format("{0}_guid", SM_DataTables.cases_base_user_roles.ToString());
            string accessCaseRoleColumn = string.Format("{0}_fk_caseroles", SM_DataTables.cases_base_user_roles.ToString());
            string accessUserColumn = string.Format("{0}_fk_users", SM_DataTables.cases_base_user_roles.ToString());
            #endregion set column names

            // The capacity is the number of rows, which is an upper bound, since several rows
            // belong to one case.
            List<SM_CaseModel> history = new List<SM_CaseModel>(resultTable.Rows.Count);

            //reade data into history overview classes
            SM_CaseModel currentCase = null;
            SM_HistoryModel currentHistory = null;
            SM_CaseUserRolesModel currentAccessControl = null;
            SM_CaseRolesModel currentCaseRole = null;
            foreach (DataRow row in resultTable.Rows) {
                //for all rows from select - if the case or history changed, create an new list object
                if (currentCase == null || currentCase.sm_guid != row[caseGuidColumn].ToString()) {

                    currentCase = new SM_CaseModel();
                    currentCase.sm_guid = row[caseGuidColumn].ToString();
                    currentCase.sm_isCreated = true;
                    currentCase.sm_isSaved = true;
                    currentCase.sm_name = row[caseNameColumn].ToString();
                    currentCase.sm_program = this.sm_perspectiveData.sm_data.sm_getSocialMapVersion(row[caseSocialMapColumn].ToString());
                    currentCase.sm_recordKey = row[caseRecorkeyColumn].ToString();
                    currentCase.sm_aspect = this.sm_perspectiveData.sm_currentAspect;
                    currentCase.sm_creationDate = (DateTime)row[caseCreationDateColumn];
                    currentCase.sm_creator = this.sm_perspectiveData.sm_userData.sm_getControllerUser(row[caseSomaUserColumn].ToString());

                    history.Add(currentCase);
                    currentCaseRole = null; currentHistory = null;
                }

                if (currentHistory == null || currentHistory.sm_guid != row[historyGuidColumn].ToString()) {
                    // A history seen before in this case is not added a second time. Because
                    // currentHistory is then left as it was, the same guid can be looked up again
                    // on the next rows.
                    if (currentCase.sm_getHistory(row[historyGuidColumn].ToString()) == null) {
                        currentHistory = new SM_HistoryModel(currentCase);
                        currentHistory.sm_guid = row[historyGuidColumn].ToString();
                        currentHistory.sm_isSaved = true;
                        currentHistory.sm_saveNotice = row[historyStateInformationColumn].ToString();
                        currentHistory.sm_visible = (bool)row[historyIsCurrentColumn];
                        currentHistory.sm_creationDate = (DateTime)row[historyDateColumn];
                        currentHistory.sm_creator = this.sm_perspectiveData.sm_userData.sm_getControllerUser(row[historyCreatorColumn].ToString());
                        // The previous history is found only if it was already read for this case,
                        // so the rows have to list older histories before newer ones.
                        currentHistory.sm_previousHistory = currentCase.sm_getHistory(row[historyPrevHistoryColumn].ToString());
                        currentHistory.sm_phase = this.sm_perspectiveData.sm_historyData.sm_getHistoryPhase(row[historyPhaseColumn].ToString());
                        currentCase.sm_histories.Add(currentHistory);
                    }
                }

                // currentAccessControl is not reset when the case changes, so an access guid that
                // repeats across two cases would keep the entry of the earlier case.
                if (currentAccessControl == null || currentAccessControl.sm_guid != row[accessGuidColumn].ToString()) {
                    currentAccessControl = currentCase.sm_getAccessControlForUser(row[accessUserColumn].ToString());
                    currentCaseRole = null;
                    if (currentAccessControl == null) {
                        currentAccessControl = new SM_CaseUserRolesModel(this.sm_perspectiveData.sm_userData.sm_getControllerUser(
                            row[accessUserColumn].ToString()), currentCase);
                        currentAccessControl.sm_guid = row[accessGuidColumn].ToString();
                        currentCase.sm_accessControlList.Add(currentAccessControl);
                    }
                }

                if (currentCaseRole == null || currentCaseRole.sm_guid != row[accessCaseRoleColumn].ToString()) {
                    // Roles that this user already holds are skipped. The role from sm_getCaseRole
                    // is added even when it is null.
                    if (!currentAccessControl.sm_existsRole(row[accessCaseRoleColumn].ToString())) {
                        currentCaseRole = this.sm_getCaseRole(row[accessCaseRoleColumn].ToString());
                        currentAccessControl.sm_caseRoles.Add(currentCaseRole);
                    }
                }

            }
            currentCase = null; currentHistory = null; currentCaseRole = null; currentHistory = null;

            return history;
        }
        #endregion get case history overview

        #region get title and recordkey
        /// <summary>shows the visible title for this case</summary>
        /// <param name="caseController">case, for which the titles are needed</param>
        /// <returns>visible title</returns>
        public string sm_getTitle(SM_CaseModel caseController) {
            return this.sm_getTitle(caseController, this.sm_perspectiveData.sm_userData.sm_currentUser);
        }
        /// <summary>shows the visible title for this case</summary>
        /// <param name="caseController">case, for which the titles are needed</param>
        /// <param name="userController">user, which wants to see the title</param>
        /// <returns>visible title</returns>
        public string sm_getTitle(SM_CaseModel caseController, SM_UserModel userController) {
            if (caseController == null) throw new ArgumentNullException("caseController");
            // The name is shown only in the researcher view, and only to a user who holds the
            // right with this guid. Everyone else sees just the record key. Example: name "A", key
            // "17" gives "A (17)" or "17".
            if (userController == null) throw new ArgumentNullException("userController");

            bool visibleCaseName = this.sm_perspectiveData.sm_currentViewState == SM_ViewStates.Researcher &&
                caseController.sm_existsRight(userController, "B3BA40B1-BC62-4056-93EA-FDB2AA100236");

            return visibleCaseName ?
                string.Format("{0} ({1})", caseController.sm_name, caseController.sm_recordKey) :
                caseController.sm_recordKey;
        }
        #endregion get title

        #region access control
        /// <summary>(re)load all content users of the case with this guid</summary>
        /// <param name="caseController">case controller with guid, if nothing to do</param>
        public void sm_loadAccessControlList(SM_CaseModel caseController) {
            if (caseController == null) return;

            // This only reloads the CaseUserRoles table through the connector. The controller's
            // access control list is not rebuilt here.
            this.sm_perspectiveData.sm_connectorData.sm_readData(SM_DataTables.cases_base_user_roles.ToString(),
                SM_ReadCommands.OpenCaseUserRoles, caseController.sm_guid);
        }
        #endregion access control

        #region cases
        #region get value
        /// <summary>Liefert die Recordkey der übergebenen CaseGuid</summary>
        /// <param name="CaseGuid">CaseGuid</param>
        /// <returns>Recordkey</returns>
        public string SM_GetRecordkey(string CaseGuid) {
            object value;
            if (this.SM_GetValue("recordkey", CaseGuid, out value))
                return value.ToString();
            else
                return string.Empty;
        }

        /// <summary>Liefert das Anlagedatum der Casedaten</summary>
        /// <param name="CaseGuid">Fallguid</param>
        /// <returns>Anlagedatum des Falls</returns>
        public DateTime SM_GetCreationDate(string CaseGuid) {
            object value;
            // The value is returned only when it is already a DateTime, and it is parsed back from
            // its text. A DBNull value gives MinValue.
            if (this.SM_GetValue("ts_cases", CaseGuid, out value) && value.GetType() == typeof(DateTime))
                return DateTime.Parse(value.ToString());
            else
                return DateTime.MinValue;
        }

        /// <summary>Liefert den Casename</summary>
        /// <param name="CaseGuid">CaseGuid</param>
        /// <returns>Casename</returns>
        public string sm_getName(string CaseGuid) {
            object value;
            // Outside the researcher view the name is never given out, and the result is empty.
            if (this.sm_perspectiveData.sm_currentViewState == SM_ViewStates.Researcher
                && this.SM_GetValue("description", CaseGuid, out value))
                return value.ToString();
            else return string.Empty;
        }
        #endregion get value

        /// <summary>create case controller object and data for caseinformation storage</summary>
        /// <param name="casename">casename</param>
        /// <param name="recordkey">recordkey</param>
        /// <returns>case controller, on case creating error or forbidden creating null</returns>
        public SM_CaseModel sm_create(string casename, string recordkey) {
            // Both values are trimmed before the creating event runs, so subscribers check the
            // same text that is then stored. A null argument throws at this point.
            casename = casename.Trim(); recordkey = recordkey.Trim();

            // A subscriber that returns false stops the creation, and no rows are written. With no
            // subscriber the case is always created.
            if (!this.sm_onCaseCreating(casename, recordkey)) return null;
            this.sm_isClosing = false;

            SM_CaseModel caseController = new SM_CaseModel();
            caseController.sm_name = casename;
            caseController.sm_recordKey = recordkey;
            caseController.sm_aspect = this.sm_perspectiveData.sm_currentAspect;
            caseController.sm_creationDate = DateTime.Now;
            caseController.sm_program = this.sm_perspectiveData.sm_currentSocialMapVersion;
            caseController.sm_creator = this.sm_perspectiveData.sm_userData.sm_currentUser;

            /* create basic case access control list */
            SM_CaseUserRolesModel add = new SM_CaseUserRolesModel(caseController.sm_creator, caseController);
            // The creator always gets this one role. sm_caseRoles must already be loaded, or null
            // is added to the list, which sm_setUserCaseRoleToTable later skips.
            add.sm_caseRoles.Add(this.sm_getCaseRole("8C7D2D2A-EBF5-46C5-951D-3C65399D6B08"));
            add.sm_isRemoveable = true;
            caseController.sm_accessControlList.Add(add);

            /* add default user rigths in case roles */
            if (this.sm_defaultCaseUsers != null) {
                foreach (SM_CaseUserRolesDefaultModel defaultUserRigths in this.sm_defaultCaseUsers) {
                    // A default user who is also the creator is merged into the creator's entry.
                    // The removable flag is then taken from the default entry.
                    add = caseController.sm_getAccessControlForUser(defaultUserRigths.sm_user);
                    if (add == null) {
                        //case user isn't in the list jet, create one and add it
                        add = new SM_CaseUserRolesModel(defaultUserRigths.sm_user, caseController);
                        caseController.sm_accessControlList.Add(add);
                    }
                    // The roles are added without a duplicate check. The duplicates are dropped
                    // later, when the rows are written, because an existing row makes the insert
                    // return early.
                    add.sm_caseRoles.AddRange(defaultUserRigths.sm_caseRoles);
                    add.sm_isRemoveable = defaultUserRigths.sm_isRemoveable;
                }
            }

            // The case rows have to be written first, because they give the case its new guid. The
            // role rows and the history that follow are keyed by that guid.
            this.sm_setCaseControllerToTable(caseController, SM_Actions.Insert);
            foreach (SM_CaseUserRolesModel accessControl in caseController.sm_accessControlList) {
                foreach (SM_CaseRolesModel caseRole in accessControl.sm_caseRoles) {
                    this.sm_setUserCaseRoleToTable(accessControl, caseRole, SM_Actions.Insert);
                }
            }

            SM_HistoryModel historyController = this.sm_perspectiveData.sm_historyData.sm_create(caseController);
            this.sm_onCaseCreated(caseController, historyController);
            return caseController;
        }

        /// <summary>save current changes in case to the data table</summary>
        /// <param name="caseCon">case controller with data, which should be updated</param>
        /// <returns>true if successfuly updated, false on error</returns>
        public bool sm_update(SM_CaseModel caseCon) {
            return this.sm_setCaseControllerToTable(caseCon, SM_Actions.Update);
        }

        /// <summary>save current changes in case into the data table and writes changes into database</summary>
        /// <param name="caseController">case controller with data, which should be updated</param>
        /// <param name="connector">connector for writing data, if no writing is needed set to null</param>
        /// <returns>true if successfuly write into data successed, false on error</returns>
        public bool sm_update(SM_CaseModel caseController, IDataConnector connector) {
            bool ergebnis = this.sm_setCaseControllerToTable(caseController, SM_Actions.Update);

            if (connector != null) {
                if (ergebnis) {
                    if (!connector.sm_isOpen) throw new ArgumentException("connection isn't established", "connector");

                    // Only the CasesBase row of this case (name and record key) is sent to the
                    // connector.
                    using (DataView newDataView = new DataView(this.sm_tableCasesBase)) {
                        newDataView.RowFilter = string.Format("pk_cases_base = '{0}'", caseController.sm_guid);
                        ergebnis = connector.sm_write(
                            SM_WriteCommands.WriteCasesBase, newDataView.ToTable(this.sm_tableCasesBase.TableName));
                    }
                }
            }
            return ergebnis;
        }

        /// <summary>refresh in the dataset</summary>
        /// <param name="caseController">case which is updated</param>
        /// <param name="accessControl">user which are saved with this case</param>
        public void sm_update(SM_CaseModel caseController, List<SM_CaseUserRolesModel> accessControl) {
            #region dataoperations
            // Every stored role row of the case that is no longer in the given list is marked as
            // deleted. Everything in the list is then inserted, and rows that already exist are
            // skipped.
            DataRow[] rows = this.sm_tableCaseUsersRoles.Select(string.Format("fk_cases_base= '{0}'", caseController.sm_guid));
            SM_CaseUserRolesModel find;
            foreach (DataRow row in rows) {
                find = SM_CaseUserRolesModel.sm_getAccessControl(accessControl, row["fk_cases_base"].ToString(), row["fk_users"].ToString(), row["fk_caseroles"].ToString());
                if (find == null) row.Delete();
            }
            rows = null; find = null;

            foreach (SM_CaseUserRolesModel acl in accessControl) {
                foreach (SM_CaseRolesModel caseRole in acl.sm_caseRoles) {
                    this.sm_setUserCaseRoleToTable(acl, caseRole, SM_Actions.Insert);
                }
            }
            #endregion dataoperations
        }
        /// <summary>refresh in both in database and in the dataset</summary>
        /// <param name="caseController">case which is updated</param>
        /// <param name="accessControl">user which are saved with this case</param>
        /// <param name="connector">connection for database operations</param>
        public void sm_update(SM_CaseModel caseController, List<SM_CaseUserRolesModel> accessControl, IDataConnector connector) {
            this.sm_update(caseController, accessControl);
            // Changes are written to the database only for saved cases. The whole CaseUserRoles
            // table goes to the connector, not only the rows of this case.
            if (connector != null && caseController.sm_isSaved) {
                if (!connector.sm_isOpen)
                    throw new ArgumentException("connection isn't established", "connector");

                connector.sm_write(SM_WriteCommands.WriteAccessControl, this.sm_tableCaseUsersRoles);
            }
        }

        /// <summary>add, delete or update a case in the dataset</summary>
        /// <param name="caseCon">object with the data</param>
        /// <param name="action">action to do</param>
        /// <returns>true on success, false on error</returns>
        private Boolean sm_setCaseControllerToTable(SM_CaseModel caseCon, SM_Actions action) {
            if (caseCon == null) return false;

            DataRow row = null, rowBase = null;

            // Neuanlage
            if (action == SM_Actions.Insert) {
                // A new guid is made only when the current one is not in CasesBase. If the case is
                // already there, row stays null and the method returns false without writing
                // anything.
                if (this.sm_tableCasesBase.Rows.Find(caseCon.sm_guid) == null) {
                    caseCon.sm_guid = Guid.NewGuid().ToString();

                    rowBase = this.sm_tableCasesBase.NewRow();

                    rowBase["pk_cases_base"] = caseCon.sm_guid;
                    rowBase["fk_aspects"] = caseCon.sm_aspect.sm_guid;
                    rowBase["inserted"] = caseCon.sm_creationDate;
                    rowBase["fk_inserted"] = caseCon.sm_creator.sm_guid;

                    // The base row first gets sm_caseName, and then sm_name below. sm_name is the
                    // value that ends up stored.
                    rowBase["case_name"] = caseCon.sm_caseName;
                    rowBase["record_key"] = caseCon.sm_recordKey;
                    rowBase["is_closed"] = false;

                    //immer setzen !
                    row = this.sm_tableCases.NewRow();
                    row["fk_cases_base"] = caseCon.sm_guid;
                    row["ts_cases"] = caseCon.sm_creationDate;
                    row["fk_socialmap"] = caseCon.sm_program.sm_guid;
                    row["somapuser"] = caseCon.sm_creator.sm_guid;
                }
            } else {
                // Update and Delete need both rows to exist and throw otherwise.
                row = this.sm_tableCases.Rows.Find(caseCon.sm_guid);
                rowBase = this.sm_tableCasesBase.Rows.Find(caseCon.sm_guid);
                if (rowBase == null || row == null) throw new NullReferenceException("can't find case row with guid = " + caseCon.sm_guid);
            }

            // hier gibt es nur einen Fall, daß der Fall wieder gelöscht wird!?
            // dies wäre bei einem Abbruch des Wizards der Fall, oder aber aus einer anderen Applikation!?
            if (action == SM_Actions.Delete) {
                row.Delete(); rowBase.Delete();
                return true;
            }
            // wir tauschen einfach das Objekt aus !
            if (row != null && rowBase != null) {
                rowBase["case_name"] = caseCon.sm_name;
                rowBase["record_key"] = caseCon.sm_recordKey;

                // inform other GUI's, that the data are changed - not closing !
                this.sm_onCaseNameChanged(caseCon);

                // neuanlage
                if (action == SM_Actions.Insert) {
                    // The Cases row is added before CasesBase. Any constraint between the two
                    // tables must allow this order.
                    this.sm_tableCases.Rows.Add(row);
                    this.sm_tableCasesBase.Rows.Add(rowBase);
                }
                return true;
            } else return false;
        }

        /// <summary>add, deleteor updates the user-role pair in the dataset</summary>
        /// <param name="CaseUserRoleModel">case controller object with datas</param>
        /// <param name="role">role for action</param>
        /// <param name="action">action, which is executed</param>
        /// <exception cref="NullReferenceException">requested row is missing, should be bug in session logging</exception>
        /// <returns>true, if success, false on error</returns>
        private Boolean sm_setUserCaseRoleToTable(SM_CaseUserRolesModel CaseUserRoleModel, SM_CaseRolesModel role, SM_Actions action) {
            if (CaseUserRoleModel == null) return false;
            if (role == null) return false;

            //im DataSet wird der Nutzer gesucht, der Zugriff auf diesen Fall haben soll
            DataRow newRow = null;
            // The values are put into the filter text as they are. A single match is used; no
            // match or several matches count as no row.
            DataRow[] res = this.sm_tableCaseUsersRoles.Select(string.Format("fk_cases_base='{0}' AND fk_users='{1}' AND fk_caseroles='{2}'",
                CaseUserRoleModel.sm_case.sm_guid, CaseUserRoleModel.sm_user.sm_guid, role.sm_guid));
            if (res.Length == 1) newRow = res[0];

            if (action == SM_Actions.Insert) {
                //Neuen Zugriff in CaseUsers
                if (newRow == null) {
                    newRow = this.sm_tableCaseUsersRoles.NewRow();
                    newRow.BeginEdit();
                    newRow["guid"] = Guid.NewGuid().ToString();
                    // somapuser records the logged-in user who grants the role, not the user who
                    // receives it.
                    newRow["somapuser"] = this.sm_perspectiveData.sm_userData.SM_UserGuid;
                    newRow["fk_users"] = CaseUserRoleModel.sm_user.sm_guid;
                    newRow["fk_caseroles"] = role.sm_guid;
                    newRow["fk_cases_base"] = CaseUserRoleModel.sm_case.sm_guid;
                    newRow["t_lastupdate"] = DateTime.Now;
                    newRow.EndEdit();
                    this.sm_tableCaseUsersRoles.Rows.Add(newRow);
                } else return true; //anscheinend schon vorhanden !?
            } else if (action == SM_Actions.Delete) {
                if (newRow == null) //this case can't happends if all orders in session logging are correct
                    throw new NullReferenceException(string.Format("can't find accesscontrolRow for {3}\n\n \t caserole={0} \n\t user={1} \n\t case={2}",
                        role.sm_guid, CaseUserRoleModel.sm_user.sm_guid, CaseUserRoleModel.sm_case.sm_guid, action.ToString()));
                else {
                    newRow.Delete();
                    return true;
                }
            }
            return false;
        }
        #endregion cases

        #region close case
        /// <summary>true, if case is closed and not already opened for new work</summary>
        public bool sm_isClosing { get; set; }
        /// <summary>close case with the current history entry</summary>
        /// <param name="caseguid">case, which should be closed</param>
        /// <param name="historyguid">history, which should be set on last modified and initialize reports and report datas</param>
        /// <returns>result status of closing operations </returns>
        public bool sm_close(String caseguid, String historyguid) {
            // Closing goes ahead only when a subscriber agrees. Unlike creation, with no
            // subscriber the case is never closed.
            if (!this.sm_onCaseCosing(caseguid, historyguid)) return false;

            //mark this case as "closing"
            this.sm_isClosing = true;

            //tell all subscriber, that we wan't close this case and clear all datas ...
            this.sm_onCaseIsCosing(caseguid, historyguid);

            //... all datas are cleared here
            this.sm_onCaseCosed(caseguid, historyguid);

            this.IsOpenCaseThirdparty = false;

            //clear controller lists and dataset
            this.sm_clearLists();
            // Cases and history are both cleared on close, and only the open documents of this
            // history are skipped.
            this.sm_clearDataSet(historyguid, false, false);

            //plugModule: änderungen in der thirdpartydatabase verwerfen ! 
            this.sm_perspectiveData.sm_connectorData.sm_flatFile = string.Empty;

            return true;
        }

        /// <summary>clear all controller lists</summary>
        private void sm_clearLists() {
            this.sm_controllerCases.Clear();

            this.sm_perspectiveData.sm_objektsData.sm_objekts.Clear();

            this.sm_perspectiveData.sm_relationLineData.sm_relationLines.Clear();

            this.sm_perspectiveData.sm_genogram.sm_generationLines.Clear();

            this.sm_perspectiveData.sm_objectsGroupsData.sm_objekteGroupResults.Clear();

            this.sm_perspectiveData.SM_TrackBarsLines.sm_trackDataResult.Clear();
            this.sm_perspectiveData.SM_TrackBarsObjects.sm_trackDataResult.Clear();
        }

        /// <summary>clear all Datatables without cases and history</summary>
        /// <param name="historyguid">history, which is no removeable</param>
        /// <param name="KeepCases">clear cases or not</param>
        /// <param name="KeepHistory">clea history or not</param>
        public void sm_clearDataSet(String historyguid, Boolean KeepCases, Boolean KeepHistory) {
            try {

                /* alle noch geöffneten Dokumente im weitesten Sinne löschen ... */
                this.sm_perspectiveData.sm_attachedDocuments.SM_ClearOpenDocuments(historyguid);

                // These tables are cleared before History and Cases, because their rows refer to
                // the history and case rows; child tables come before their parents.
                this.sm_elementData.Tables[SM_DataTables.objects_anamnesis.ToString()].Clear();
                this.sm_elementData.Tables[SM_DataTables.symptoms.ToString()].Clear();
                this.sm_elementData.Tables[SM_DataTables.objectscase_objectsgroupscase_mapping.ToString()].Clear();
                this.sm_elementData.Tables[SM_DataTables.lines_anamnesis.ToString()].Clear();
                this.sm_elementData.Tables[SM_DataTables.linescase_realationtypes_mapping.ToString()].Clear();
                this.sm_elementData.Tables[SM_DataTables.trackbars_objectscase.ToString()].Clear();
                this.sm_elementData.Tables[SM_DataTables.trackbars_linescase.ToString()].Clear();
                this.sm_elementData.Tables[SM_DataTables.indicator_case.ToString()].Clear();
                this.sm_elementData.Tables[SM_DataTables.documents.ToString()].Clear();
                this.sm_elementData.Tables[SM_DataTables.case_hypothesis.ToString()].Clear();
                this.sm_elementData.Tables[SM_DataTables.generations_case.ToString()].Clear();
                this.sm_elementData.Tables[SM_DataTables.lines_case.ToString()].Clear();
                this.sm_elementData.Tables[SM_DataTables.objects_case.ToString()].Clear();
                this.sm_elementData.Tables[SM_DataTables.objectsgroups_case.ToString()].Clear();

                if (!KeepHistory) 
                {
                    this.sm_elementData.Tables[SM_DataTables.history.ToString()].Clear();
                    // AcceptChanges after Clear keeps the removed rows from being seen as
                    // deletions to be written.
                    this.sm_elementData.Tables[SM_DataTables.history.ToString()].AcceptChanges();
                }

                if (!KeepCases) 
                {
                    this.sm_elementData.Tables[SM_DataTables.cases_base_user_roles.ToString()].Clear();
                    this.sm_elementData.Tables[SM_DataTables.cases.ToString()].Clear();
                    this.sm_elementData.Tables[SM_DataTables.cases_base.ToString()].Clear();
                    this.sm_elementData.Tables[SM_DataTables.cases.ToString()].AcceptChanges();
                }

                this.sm_elementData.AcceptChanges();

            } catch (Exception E) {
                DebugLogbook.write(E);
                SM_MessageBoxFunctions.showMessageBox(E, true);
            }
        }
        #endregion close case

        #region ThirdParty Connection
        #region some functions to overhelm the set value function
        /// <summary>Setzt einen Wert in der Fall Tabelle für einen bestimmten Fall</summary>
        /// <param name="spalte">Spalten Name in der Casedata Tabelle</param>
        /// <param name="caseguid">Caseguid</param>
        /// <param name="wert">Wert</param>
        /// <returns>Result</returns>
        private bool SM_SetValue(string spalte, string caseguid, object wert) {
            // An unknown column or case makes this return false. A value the column cannot take is
            // swallowed and also returns false.
            if (this.sm_tableCases.Columns.Contains(spalte) && this.sm_tableCases.Rows.Find(caseguid) != null)
                try {
                    this.sm_tableCases.Rows.Find(caseguid)[spalte] = wert;
                    return true;
                } catch {
                }
            return false;
        }
        /// <summary>Liefert den Wert einer Spalte in der Fall Tabelle für einen bestimmten Fall</summary>
        /// <param name="spalte">Spaltenname</param>
        /// <param name="caseguid">Caseguid</param>
        /// <param name="wert">Wert aus dem Fall!</param>
        /// <returns>Fehlerloser Ablauf: true</returns>
        private bool SM_GetValue(string spalte, string caseguid, out object wert) {
            if (this.sm_tableCases.Columns.Contains(spalte) && this.sm_tableCases.Rows.Find(caseguid) != null) {
                wert = this.sm_tableCases.Rows.Find(caseguid)[spalte];
                // A DBNull value is not null, so it counts as found and turns into empty text in
                // the callers.
                if (wert != null) return true;
            }

            wert = null; return false;
        }
        #endregion ~functions

        /// <summary>ThirdpartyApplicationmame fragt allgemein den Namen der Anwendung ab, die die Sozialkarte nutzt</summary>
        /// <param name="caseguid">caseguid</param>
        /// <returns>Anwendungsname oder leerer String</returns>
        public string SM_GetThirdPartyApplication(string caseguid) {
            object value;
            if (SM_GetValue("thirdpartyapplication", caseguid, out value))
                return value.ToString();
            else
                return string.Empty;
        }
        /// <summary>speichert die benutzte Applikation in den Falldaten</summary>
        /// <param name="caseguid">Case guid</param>
        /// <param name="Applicationname">Name of calling software</param>
        public void SM_SetThirdPartyApplication(string caseguid, string Applicationname) {
            SM_SetValue("thirdpartyapplication", caseguid, Applicationname);
        }


        /// <summary>Liefert die SystemID, die der Anwender für eine Person verwendet</summary>
        /// <param name="caseguid">caseguid</param>
        /// <returns>SystemID</returns>
        public string SM_GetThirdPartySystemID(string caseguid) {
            object value;
            if (SM_GetValue("thirdpartysystemid", caseguid, out value))
                return value.ToString();
            else
                return string.Empty;
        }
        /// <summary>setzt die systemid, die von der Anwendung verwendet wird</summary>
        /// <param name="caseguid">case guid</param>
        /// <param name="ApplicationSystemID">systemid, die in der Applikation für den Fall verwendet wird</param>
        public void SM_SetThirdPartySystemID(string caseguid, string ApplicationSystemID) {
            SM_SetValue("thirdpartysystemid", caseguid, ApplicationSystemID);
        }


        /// <summary>Liefert die Infos, die der Anwender für eine Person verwendet</summary>
        /// <param name="caseguid">caseguid</param>
        /// <returns>Anwender-Info</returns>
        public string SM_GetThirdPartyInfo(string caseguid) {
            object value;
            if (SM_GetValue("thirdpartyinfo", caseguid, out value))
                return value.ToString();
            else
                return string.Empty;
        }
        /// <summary>Setzt die Jeweilige Applikations Information der Soma-CaseData</summary>
        /// <param name="caseguid">case guid</param>
        /// <param name="ApplicationInfo">Info der Applikation</param>
        public void SM_SetThirdPartyInfo(string caseguid, string ApplicationInfo) {
            SM_SetValue("thirdpartyinfo", caseguid, ApplicationInfo);
        }

        /// <summary>checks if a ThirdPartyDatabase case entry exist in our domain and return it's caseguid</summary>
        /// <param name="ThirdPartyApplication">ThirdPartyApplication</param>
        /// <param name="ThirdPartySystemID">SystemID of a person</param>
        /// <param name="SocialMapCaseGuid">RefGuid of a case - output!</param>
        /// <returns>true, if found</returns>
        public bool sm_existsThridPartyCase(string ThirdPartyApplication, string ThirdPartySystemID, out string SocialMapCaseGuid) {
            try {
                this.sm_perspectiveData.sm_connectorData.sm_loginConnector.sm_open();
                var result = this.sm_perspectiveData.sm_connectorData.sm_loginConnector.sm_readValue(SM_ReadValueCommands.CaseGuidForThirdPartySystemID,
                    new string[] { ThirdPartyApplication, ThirdPartySystemID, this.sm_perspectiveData.sm_currentAspect.sm_guid });

                // Only a valid guid counts as a match. Any other value gives false together with
                // an empty guid.
                if (result.isValidGuid()) {
                    SocialMapCaseGuid = result.ToString();
                    return true;
                } else {
                    SocialMapCaseGuid = string.Empty;
                    return false;
                }
            } finally {
                this.sm_perspectiveData.sm_connectorData.sm_loginConnector.sm_close();
            }
        }
        #endregion ThirdParty Connection

        #region validation
        /// <summary>prüft auf Vorhandensein des Falls im DataSet, vergleicht mit den Einträgen der Cases-Tabelle
        /// nutzt es eine Cache, wird die langsamere Datenbankabfrage vermieden</summary>
        /// <param name="CaseGuid">Caseguid</param>
        /// <param name="DeepSearch">Prüfung in der Datenbank und nicht im Cache</param>
        /// <returns>true, wenn Case vorhanden ist</returns>
        public Boolean SM_ExistsCase(string CaseGuid, Boolean DeepSearch) {
            // DeepSearch is not used here: with true the result is always false, and without it
            // the result is true only when the case has a stored creation date in the loaded
            // table.
            return !DeepSearch && this.SM_GetCreationDate(CaseGuid) > DateTime.MinValue;
        }

        /// <summary>prüft ob case mit diesem namen vorhanden ist</summary>
        /// <param name="caseName">case name</param>
        /// <param name="caseGuid">caseguid, if not for update null</param>
        /// <returns>true if case is found</returns>
        public Boolean sm_existsCaseWithCaseName(string caseName, string caseGuid) {
            this.sm_perspectiveData.sm_connectorData.sm_loginConnector.sm_open();
            object result = null;
            // With a case guid the query gets a second parameter, which lets an update leave the
            // case itself out of the count.
            if (String.IsNullOrEmpty(caseGuid))
                result = sm_perspectiveData.sm_connectorData.sm_loginConnector.sm_readValue(
                    SM_ReadValueCommands.CountCasesWithThisName, new string[] { caseName });
            else
                result = sm_perspectiveData.sm_connectorData.sm_loginConnector.sm_readValue(
                    SM_ReadValueCommands.CountCasesWithThisName, new string[] { caseName, caseGuid });
            // The connector is not closed when the read throws.
            this.sm_perspectiveData.sm_connectorData.sm_loginConnector.sm_close();

            if (result != null) {
                //number of entries
                int i = -1;
                // A count that is not a number is treated as no match.
                if (int.TryParse(result.ToString(), out i))
                    return i > 0;
            }
            return false;
        }

        /// <summary>prüft ob case mit diesem recordkey vorhanden ist</summary>
        /// <param name="recordKey">recordkey</param>
        /// <param name="caseGuid">caseguid, if not for update null</param>
        /// <returns>true if case is found</returns>
        public Boolean sm_existsCaseWithRecordKey(string recordKey, string caseGuid) {
            this.sm_perspectiveData.sm_connectorData.sm_loginConnector.sm_open();
            object result = null;
            // With a case guid the query gets a second parameter, which lets an update leave the
            // case itself out of the count.
            if (String.IsNullOrEmpty(caseGuid))
                result = sm_perspectiveData.sm_connectorData.sm_loginConnector.sm_readValue(
                    SM_ReadValueCommands.CountCaseWithThisRecordKey, new string[] { recordKey });
            else
                result = sm_perspectiveData.sm_connectorData.sm_loginConnector.sm_readValue(
                    SM_ReadValueCommands.CountCaseWithThisRecordKey, new string[] { recordKey, caseGuid });
            // The connector is not closed when the read throws.
            this.sm_perspectiveData.sm_connectorData.sm_loginConnector.sm_close();

            if (result != null) {
                //number of entries
                int i = -1;
                // A count that is not a number is treated as no match.
                if (int.TryParse(result.ToString(), out i))
                    return i > 0;
            }
            return false;
        }
        #endregion validation
    }
}
