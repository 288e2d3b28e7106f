/*
 * Loads one case and history moment from a data connector into the perspective's element DataSet
 * and reports progress through events. sm_exec lets sm_dataLoading subscribers cancel, runs a case
 * reader against a copy of the DataSet's schema, merges the result back and raises sm_dataLoaded
 * with case and history models built from the merged data. Any failure goes to sm_dataLoadingError
 * and yields false. sm_caseModel and sm_historyModel must be set before sm_exec reads their guids,
 * and sm_execAsync runs the same path on a thread-pool thread, so events may then fire off the
 * caller's thread.
 */
namespace SocialMap.SocialMapPerspective2.Data
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Threading;
    using SocialMap.Core.Interfaces.Connector;
    using SocialMap.SocialMapPerspective2.Controllers;
    using SocialMap.SocialMapPerspective2.Models;
    using CALDARIX.Helpers;
    using SocialMap.Core.Helpers;
    using SocialMap.Core.Models;
    using SocialMap.Core.Interfaces;

    public class SM_LoadCaseData
    {
        private SM_SocialMapPerspectiveData sm_perspectiveData;

        public SM_LoadCaseData(SM_SocialMapPerspectiveData perspectiveData)
        {
            sm_perspectiveData = perspectiveData;
        }

        /// <summary>
        /// returns all opening cases
        /// </summary>
        public DataTable sm_getDataForOpenWindow(SM_DataConnectorType typ)
        {
            IDataConnector service;
            DataTable result;


            if (this.sm_perspectiveData.sm_connectorData.sm_getConnector(typ) != null)
            {
                service = null;

                try
                {
                    service = this.sm_perspectiveData.sm_connectorData.sm_getConnector(typ);
                    service.sm_open();

                    result = this.sm_perspectiveData.sm_connectorData.sm_getConnector(typ).sm_read(SM_ReadCommands.BV_AlleCasesVonUser, this.sm_perspectiveData.sm_userGuidOnLogin);
                }
                finally
                {
                    if (service != null)
                    {
                        service.sm_close();
                    }

                    service = null;
                }
            }
            else
            {
                return null;
            }

            return result;
        }


        #region events

        public event EventHandler<SM_CaseEventArgs> sm_dataLoaded;

        protected virtual void sm_onDataLoaded(SM_CaseModel caseController, SM_HistoryModel historyController)
        {
            EventHandler<SM_CaseEventArgs> handler = this.sm_dataLoaded;

            if (handler != null)
            {
                handler(this, new SM_CaseEventArgs(caseController, historyController));
            }
        }

        public event EventHandler<CancelEventArgs> sm_dataLoading;
        /// <summary>
        /// Returns false when Cancel was set; all handlers share one args object, so the value left
        /// after the last handler decides.
        /// </summary>
        protected virtual bool sm_onDataLoading()
        {
            EventHandler<CancelEventArgs> handler = this.sm_dataLoading;
            if (handler != null)
            {
                CancelEventArgs args = new CancelEventArgs();

                handler(this, args);

                return !args.Cancel;
            }
            else
            {
                return true;
            }
        }

        public event EventHandler sm_dataLoadingProcessChanged;
        protected virtual void sm_onDataLoadingProcessChanged()
        {
            EventHandler handler = this.sm_dataLoadingProcessChanged;
            if (handler != null)
            {
                handler(this, new EventArgs());
            }
        }


        public event EventHandler<CALDARIX.Helpers.ExceptionEventArgs> sm_dataLoadingError;

        /// <summary>
        /// The args object is never handed to handlers, so Cancel stays false and this returns
        /// false.
        /// </summary>
        protected virtual bool sm_onDataLoadingError(Exception exception)
        {
            CancelEventArgs args = new CancelEventArgs(false);

            EventHandler<CALDARIX.Helpers.ExceptionEventArgs> handler = this.sm_dataLoadingError;

            if (handler != null)
            {
                handler(this, new CALDARIX.Helpers.ExceptionEventArgs(exception));
            }

            return args.Cancel;
        }
        #endregion

        public SM_CaseModel sm_caseModel { get; set; }
        public SM_HistoryModel sm_historyModel { get; set; }


        /// <summary>
        /// Constant step total exposed alongside sm_currentStep.
        /// </summary>
        public int sm_steps
        {
            get
            {

                return 24;
            }
        }


        /// <summary>
        /// Set only from the reader's progress handler in sm_exec, possibly on a pool thread.
        /// </summary>
        public int sm_currentStep
        {
            get;
            private set;
        }

        /// <summary>
        /// async method to load the case in the background
        /// </summary>
        /// <param name="Target"></param>
        public void sm_execAsync(SM_DataConnectorType Target)
        {
            // The bool result is dropped, so callers learn the outcome only through sm_dataLoaded
            // or sm_dataLoadingError.
            ThreadPool.QueueUserWorkItem((c) =>
            {
                this.sm_exec(Target);
            });
        }



        /// <summary>
        /// Method to exec the loading of the case
        /// </summary>
        /// <param name="Target"></param>
        public bool sm_exec(SM_DataConnectorType Target)
        {
            try
            {
                // A cancelled start returns false without raising the error event.
                if (!this.sm_onDataLoading())
                {
                    return false;
                }


                using (SM_CaseReaderController caseReader = new SM_CaseReaderController())
                {
                    caseReader.sm_userGuid = this.sm_perspectiveData.sm_userData.sm_currentUser.sm_guid;

                    caseReader.sm_caseGuid = sm_caseModel.sm_guid;
                    caseReader.sm_historyGuid = sm_historyModel.sm_guid;

                    caseReader.sm_connector = this.sm_perspectiveData.sm_connectorData.sm_getConnector(Target);


                    // DataSet.Clone copies tables, columns and constraints but no rows, so the
                    // reader fills an empty copy and the live DataSet is untouched until the
                    // merge.
                    caseReader.sm_caseData = this.sm_perspectiveData.sm_elementData.Clone();
                    // With constraints off, rows can arrive in any order without key or relation
                    // checks failing midway.
                    caseReader.sm_caseData.EnforceConstraints = false;

                    // Copies the reader's progress into sm_currentStep before raising the change
                    // event.
                    caseReader.sm_progressChanged += (sender, e) =>
                    {
                        //move the progressbar
                        this.sm_currentStep = caseReader.sm_currentProgress;
                        this.sm_onDataLoadingProcessChanged();
                    };


                    // On success the filled copy is merged into the live DataSet, so the models
                    // created next read the loaded rows.
                    if (caseReader.sm_exec())
                    {
                        //remerge the result
                        sm_perspectiveData.sm_elementData.Merge(caseReader.sm_caseData);

                        //get the models
                        SM_CaseModel caseController = this.sm_perspectiveData.sm_caseData.sm_createCaseController(this.sm_caseModel.sm_guid);
                        SM_HistoryModel historyController = caseController.sm_getHistory(this.sm_historyModel.sm_guid);

                        //throw has done event
                        this.sm_onDataLoaded(caseController, historyController);

                        return true;
                    }
                    else
                    {
                        // A false result carries no exception, so one is built that names case,
                        // history, user, connector type and aspect.
                        this.sm_onDataLoadingError(new Exception(string.Format(
                             "unknown Error on loading a case, CaseGuid = {0}, HistoryGuid = {1}, UserGuid = {2}, ConnectorType = {3}, Aspect = {4}",
                             this.sm_caseModel.sm_guid, this.sm_historyModel.sm_guid, this.sm_perspectiveData.sm_userData.sm_currentUser.sm_guid, Target, this.sm_perspectiveData.sm_currentAspect.sm_guid)));
                    }
                }
            }
            catch (Exception err)
            {
                //throw error event
                this.sm_onDataLoadingError(err);
            }


            // Reached after a reader failure or a caught exception.
            return false;
        }

        /// <summary>
        /// Passes when every row's fk_aspects equals the current aspect, by comparing the filtered
        /// count with the total; on a mismatch it reports a wrongaspect exception through
        /// sm_dataLoadingError and returns the negation of that call's result. A null table passes.
        /// </summary>
        private bool sm_checkAspect(DataTable table)
        {
            if (table != null)
            {
                string aspectGuid = this.sm_perspectiveData.sm_currentAspect.sm_guid;

                if (table.Select(string.Format("fk_aspects='{0}'", aspectGuid == null ? null : aspectGuid.Replace("'", "''"))).Length != table.Rows.Count)
                {
                    var exception = new SM_SimpleException("wrongaspect", "socialmap.messages", new NotSupportedException("aspect error"), new string[] { this.sm_perspectiveData.sm_currentAspect.sm_text });
                    return !this.sm_onDataLoadingError(exception);
                }
            }

            return true;
        }

 
    }
}
