/*
 * Saves the current case. It copies the perspective's element DataSet, stamps the current map
 * version, aspect and user onto its rows, regenerates GUIDs, and links the new history row to its
 * parent history. The result goes to SM_CaseWriterController with the connector for the chosen
 * target. sm_exec raises sm_dataSaving first and progress events along the way, then sm_dataSaved
 * on success or sm_dataSavingError on any exception, in which case it returns false.
 * _lastHistoryParent and _lastSavedCaseGuid carry the history chain between saves made by one
 * instance, and they are restored when a save fails. sm_execAsync runs the same save on a
 * thread-pool thread, so the event handlers can run off the UI thread.
 */
using System;
using System.Data;
using System.Threading;
using CALDARIX.Helpers;
using SocialMap.Core.Data;
using SocialMap.Core.Functions;
using SocialMap.Core.Functions.GuidReGeneration;
using SocialMap.Core.Interfaces.Connector;
using SocialMap.SocialMapPerspective2.Controllers;
using SocialMap.SocialMapPerspective2.Models;

namespace SocialMap.SocialMapPerspective2.Data
{
    public class SM_CaseSaveData
    {
        /// <summary>
        /// Source of the element data, current user, aspect, map version and connectors used while
        /// saving.
        /// </summary>
        private SM_SocialMapPerspectiveData sm_data;

        /// <summary>
        /// Der SM_CaseModel welches gespeichert wird.
        /// </summary>
        public SM_CaseModel sm_caseController { get; set; }

        public SM_HistoryModel sm_historyController { get; set; }

        /// <summary>
        /// Anlegen eines neuen SM_CaseSaveData.
        /// </summary>
        /// <param name="DatenBasis">Datenbasis der Perspektive. Wird benötigt um bestimmte Daten der Perspektive zu erhalten.</param>
        public SM_CaseSaveData(SM_SocialMapPerspectiveData DatenBasis)
        {
            this.sm_data = DatenBasis;
        }

        /// <summary>
        /// Rejects an empty history guid or a null dataset. The regenerated set comes back through
        /// resultDataSet. The template is then asked for the new guid mapped to the old history
        /// guid; an empty answer raises NotSupportedException, so the caller never gets an unlinked
        /// history guid.
        /// </summary>
        private void sm_generateNewGuids(string historyGuid, DataSet dataset, out string newHistoryGuid, out DataSet resultDataSet)
        {
            if (string.IsNullOrEmpty(historyGuid))
            {
                throw new ArgumentNullException("historyGuid");
            }
            if (dataset == null)
            {
                throw new ArgumentNullException("dataset");
            }

            using (SM_GuidReGenerationTemplate guidreGenerationTemplate = new SM_GuidReGenerationTemplate())
            {
                resultDataSet = guidreGenerationTemplate.sm_generate(dataset);
                if (string.IsNullOrEmpty(guidreGenerationTemplate.sm_getNewHistoryGuid(historyGuid)))
                {
                    throw new NotSupportedException("can't get new historyguid");
                }
                newHistoryGuid = guidreGenerationTemplate.sm_getNewHistoryGuid(historyGuid);
            }          
        }

        /// <summary>
        /// Fixed total of 24 (9 + 15), reported next to sm_currentStep, which the writer's progress
        /// callback sets.
        /// </summary>
        public int sm_steps
        {
            get
            {
                return 9 + 15; 
            }
        }

        public int sm_currentStep { get; private set; }

        /// <summary>
        /// Returns at once and throws away sm_exec's bool result, so the outcome is known only from
        /// the sm_dataSaved and sm_dataSavingError events.
        /// </summary>
        public void sm_execAsync(SM_DataConnectorType Target)
        {
            ThreadPool.QueueUserWorkItem(x =>
            {
                this.sm_exec(Target); 
            });
        }

        /// <summary>
        /// History guid that the next saved history row should point to as its parent.
        /// </summary>
        private string _lastHistoryParent;
        /// <summary>
        /// hashCode string of the case last saved, used to tell when a different case starts its
        /// own history chain.
        /// </summary>
        private string _lastSavedCaseGuid;
        public bool sm_exec(SM_DataConnectorType Target)
        {
            this.sm_onDataSaving();
            // Copies of the chain state, put back in the catch block so a failed save does not
            // move the chain forward.
            string previousHistoryParent = _lastHistoryParent;
            string previousSavedCaseGuid = _lastSavedCaseGuid;
            
            try
            {
                DataSet dataSet; 
                // Works on a copy so that stamping and GUID regeneration leave the live element
                // data untouched; with EnforceConstraints off, rows can be rewritten without
                // constraint checks.
                dataSet = this.sm_data.sm_elementData.Copy();
                dataSet.EnforceConstraints = false;
                sm_onDataSavingProcessChanged();
                sm_setcurrentData(dataSet);

                string newHistoryGuid;
                // dataSet is replaced by the regenerated set, so every later step uses the new
                // GUIDs.
                this.sm_generateNewGuids(this.sm_historyController.sm_guid, dataSet, out newHistoryGuid, out dataSet);

                this.sm_onDataSavingProcessChanged();

                // set history parent to last save, or new if it's a new case
                if (_lastSavedCaseGuid != this.sm_caseController.hashCode.ToString())
                {
                    _lastHistoryParent = this.sm_historyController.sm_guid;
                    _lastSavedCaseGuid = this.sm_caseController.hashCode.ToString();
                }
                // only change parent if history is saved already, or for ne object only if has saved another have done yet
                if (this.sm_historyController.sm_isSaved)
                {
                    if (String.IsNullOrEmpty(_lastHistoryParent))
                    {
                        _lastHistoryParent = this.sm_historyController.sm_guid;
                    }
                    DataRow historyRow = dataSet.Tables[SM_DataTables.history.ToString()].Rows.Find(newHistoryGuid);
                    if (historyRow != null)
                    {
                        historyRow["fk_history"] = _lastHistoryParent;
                    }
                    _lastHistoryParent = newHistoryGuid;
                }
                else
                {
                    // if this is a new history entry then set right parent
                    _lastHistoryParent = newHistoryGuid;
                    _lastSavedCaseGuid = this.sm_caseController.hashCode.ToString();
                }

                // The ?? assignment creates the progress delegate once and subscribes it. Each
                // writer progress report copies sm_currentProgress into sm_currentStep and then
                // raises the progress event.
                EventHandler onWrite = null;
#pragma warning disable CS0436 // Type conflicts with imported type
                using (SM_CaseWriterController casewriter = new SM_CaseWriterController())
#pragma warning restore CS0436 // Type conflicts with imported type
                {
                    casewriter.sm_userGuid = this.sm_data.sm_userData.sm_currentUser.sm_guid;
                    casewriter.sm_aspectGuid = this.sm_data.sm_currentAspect.sm_guid;
                    casewriter.sm_socialMapGuid = this.sm_data.sm_currentSocialMapVersion.sm_guid;
                    casewriter.sm_caseGuid = this.sm_caseController.sm_guid;
                    casewriter.sm_historyGuid = newHistoryGuid;
                    casewriter.sm_connector = this.sm_data.sm_connectorData.sm_getConnector(Target);
                    casewriter.sm_caseData = dataSet;
                    casewriter.sm_progressChanged += onWrite ?? (onWrite = delegate (object sender, EventArgs e)
                    {
                        this.sm_currentStep = casewriter.sm_currentProgress;
                        this.sm_onDataSavingProcessChanged();
                    });
                    // sm_dataSaved is raised before the case and history are marked as saved, so
                    // handlers still see sm_isSaved in its previous state.
                    if (casewriter.sm_exec())
                    {
                        this.sm_onDataSaved();

                        this.sm_caseController.sm_isSaved = true; 
                        this.sm_historyController.sm_isSaved = true;
                        return true;  
                    }
                    else
                    {
                        // The connector's last exception becomes the inner exception. The catch
                        // below turns this into sm_dataSavingError and a false result. The message
                        // shows the history guid from before regeneration.
                        throw new Exception(string.Format("unknown Error on saving a case, CaseGuid = {0}, HistoryGuid = {1}, UserGuid = {2}, ConnectorType = {3}, Aspect = {4}", 
                                                                                this.sm_caseController.sm_guid, 
                                                                                this.sm_historyController.sm_guid, 
                                                                                this.sm_data.sm_userData.sm_currentUser.sm_guid, 
                                                                                Target, 
                                                                                this.sm_data.sm_currentAspect.sm_guid),
                                                                                casewriter.sm_connector.sm_lastException);
                    }
                }
            }
            catch (Exception ex)
            {
                // Restores the chain state so the next attempt links to the same parent as this
                // one would have.
                _lastHistoryParent = previousHistoryParent;
                _lastSavedCaseGuid = previousSavedCaseGuid;
                this.sm_onDataSavingError(ex);
            }
            // Reached only through the catch block; a successful save returns true inside the
            // using block.
            return false;
        }

        /// <summary>
        /// Stamps the current map version, aspect and user onto every case, case base, history and
        /// connection row before writing; each of these tables must be in the set.
        /// </summary>
        private void sm_setcurrentData(DataSet writeSet)
        {
            foreach (DataRow row in writeSet.Tables[SM_DataTables.cases.ToString()].Rows)
            {
                row["fk_socialmap"] = this.sm_data.sm_currentVersionGuid;
                row["somapuser"] = this.sm_data.sm_userData.sm_currentUser.sm_guid;
            }

            foreach (DataRow row in writeSet.Tables[SM_DataTables.cases_base.ToString()].Rows)
            {
                row["fk_aspects"] = this.sm_data.sm_currentAspect.sm_guid;
                row["fk_inserted"] = this.sm_data.sm_userData.sm_currentUser.sm_guid;
            }

            foreach (DataRow row in writeSet.Tables[SM_DataTables.history.ToString()].Rows)
            {
                row["fk_socialmap"] = this.sm_data.sm_currentVersionGuid;
                row["somapuser"] = this.sm_data.sm_userData.sm_currentUser.sm_guid;
            }

            foreach (DataRow row in writeSet.Tables[SM_DataTables.last_connected.ToString()].Rows)
            {
                row["fk_users"] = this.sm_data.sm_userData.sm_currentUser.sm_guid;
            }
        }
    
        /// <summary>
        /// The first read caches the login connector, and later reads return that cached value.
        /// </summary>
        private IDataConnector _sm_currentConnector; 
        /// <summary>
        /// connector which was used to save or had read ged data
        /// </summary>
        public IDataConnector sm_currentConnector
        {
            get
            {
                if (_sm_currentConnector == null)
                {
                    _sm_currentConnector = sm_data.sm_connectorData.sm_loginConnector; 
                }
                return _sm_currentConnector; 
            }
        }
        /// <summary>
        /// Writes the diseases table from the live element data, not a copy, and returns the
        /// connector's result.
        /// </summary>
        public bool sm_writeDiseasesToConnector()
        {
            return sm_currentConnector.sm_write(SM_WriteCommands.WriteDiseases, sm_data.sm_elementData.Tables[SM_DataTables.diseases.ToString()]);
        }

        #region events 
        /// <summary>
        /// Every raise helper checks for subscribers first and calls the handlers on whatever
        /// thread is running sm_exec.
        /// </summary>
        public event EventHandler sm_dataSaved;
        protected void sm_onDataSaved()
        {
            if (sm_dataSaved != null)
            {
                sm_dataSaved(this, new EventArgs());
            }
        }

        public event EventHandler sm_dataSaving;
        protected void sm_onDataSaving()
        {
            if (sm_dataSaving != null)
            {
                sm_dataSaving(this, new EventArgs());
            }
        }

        public event EventHandler<ExceptionEventArgs> sm_dataSavingError;
        protected void sm_onDataSavingError(Exception ex)
        {
            if (sm_dataSavingError != null)
            {
                sm_dataSavingError(this, new ExceptionEventArgs(ex));
            }
        }

        /// <summary>
        /// ruiselt das event sm_DatenSpeichernProgressChanged in dem die CurrentStep auf den CurrentProgress der gesetzt wird.
        /// </summary>
        public event EventHandler sm_dataSavingProcessChanged;

        protected void sm_onDataSavingProcessChanged()
        {
            if (sm_dataSavingProcessChanged != null)
            {
                sm_dataSavingProcessChanged(this, new EventArgs());
            }
        }
        #endregion events 
    }
}
