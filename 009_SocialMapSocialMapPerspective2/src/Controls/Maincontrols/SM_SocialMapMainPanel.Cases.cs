/*
 * Opens, saves and closes cases on the main social-map panel. A case is loaded from a flat file
 * (picked in a file dialog or passed as a start argument) or from the database (picked in a
 * case-open dialog). Either way, a case model holding one history model is handed to the
 * perspective data's loader, which runs for the chosen connector type between
 * sm_addRemoveLoadingCoreEvents(true) and (false). Saving goes from sm_closeCheck through
 * sm_closeSaveMessageBox to sm_showSaveWindow, which can ask for a target file first and then
 * calls sm_saveTo. The connector data's flat-file path and last-used connector are shared state
 * that these methods read and overwrite.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using CALDARIX.Functions;
using CALDARIX.Helpers;
using CALDARIX.UniqueType;
using SocialMap.Core.Data;
using SocialMap.Core.Functions;
using SocialMap.Core.Interfaces;
using SocialMap.Core.Interfaces.Connector;
using SocialMap.SocialMapPerspective2.Controls.Dialogs;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts;
using SocialMap.SocialMapPerspective2.Data;
using SocialMap.SocialMapPerspective2.Interfaces;
using SocialMap.SocialMapPerspective2.Models;

#endregion Usings

namespace SocialMap.SocialMapPerspective2.Controls.Maincontrols
{
    public partial class SM_SocialMapMainPanel : SM_ControlDraft, IxSocialMapPerspective, IxSocialMapPerspectiveData
    {
        #region Properties (1)

        /// <summary>
        /// Reads through to the perspective object's data; assigning to this property leaves that
        /// data unchanged.
        /// </summary>
        public SM_SocialMapPerspectiveData sm_perspectiveData
        {
            get { return sm_socialmapPerspective.sm_perspectiveData; }
            set { }
        }

        #endregion Properties

        #region Methods (11)
        // Public Methods (9) 

        public void sm_openCaseFromXML(string file)
        {
            // Builds table-qualified names for the history table's guid and fk_cases columns,
            // which are read from the first loaded row below.
            string guid = DataTableFunctions.combineTableAndColumn(SM_DataTables.history, "guid");
            string fk_case = DataTableFunctions.combineTableAndColumn(SM_DataTables.history, "fk_cases");

            // Stores the path in the shared connector data before the File load runs; the open
            // call further down passes no path, so this is how the file reaches the loader.
            sm_perspectiveData.sm_connectorData.sm_flatFile = file;

            // The using disposes the table once the case and history guids have been copied out of
            // it.
            using (DataTable DT_Cases = sm_perspectiveData.sm_load.sm_getDataForOpenWindow(SM_DataConnectorType.File))
            {
                // A null table opens nothing and returns without a message.
                if (DT_Cases != null)
                {
                    try
                    {
                        // The finally turns the loading events off again even when the load
                        // throws, so the toggle stays paired.
                        sm_addRemoveLoadingCoreEvents(true);
                        // Only the first row is used: its fk_cases value becomes the case guid and
                        // its guid value becomes the history guid.
                        sm_openCaseFromConnector(DT_Cases.Rows[0][fk_case].ToString(), DT_Cases.Rows[0][guid].ToString(), SM_DataConnectorType.File);
                    }
                    finally { sm_addRemoveLoadingCoreEvents(false); }
                }
            }
        }

        /// <summary>
        /// Builds a minimal case model that carries only guids and a single history, then hands
        /// both models to the private overload.
        /// </summary>
        public void sm_openCaseFromConnector(string caseGuid, string historyGuid, SM_DataConnectorType connectorType)
        {
            SM_CaseModel caseController = new SM_CaseModel();
            caseController.sm_guid = caseGuid;

            // The history receives the case in its constructor and is also added to the case's
            // sm_histories, so each model references the other.
            SM_HistoryModel historyController = new SM_HistoryModel(caseController);
            historyController.sm_guid = historyGuid;

            caseController.sm_histories.Add(historyController);
            sm_openCaseFromConnector(caseController, historyController, connectorType);
        }

        /// <summary>
        /// Puts both models on sm_load and executes it for the connector type, showing the wait
        /// cursor while the synchronous sm_exec runs.
        /// </summary>
        private void sm_openCaseFromConnector(SM_CaseModel caseController,SM_HistoryModel historyController, SM_DataConnectorType connectorType)
        {
            this.sm_useWaitCursor = true;

            // Both models must be on sm_load before sm_exec, because sm_exec receives only the
            // connector type.
            sm_socialmapPerspective.sm_perspectiveData.sm_load.sm_caseModel = caseController;
            sm_socialmapPerspective.sm_perspectiveData.sm_load.sm_historyModel = historyController;
            sm_socialmapPerspective.sm_perspectiveData.sm_load.sm_exec(connectorType);

            this.sm_useWaitCursor = false;
        }

        /// <summary>
        /// Shows the database case-open dialog and loads the case and history the user picks. The
        /// flag decides whether an empty case list offers to create a new case.
        /// </summary>
        public void sm_showDataBaseOpenCaseDialog(bool showCreateMessageBoxIfZeroCases)
        {
            try
            {
                this.sm_useWaitCursor = true;
                // Starts a three-step progress bar under the key "opendialog"; every step and end
                // call below must use the same key.
                sm_window.sm_progressBar.start(3, "opendialog");

                // Fetches the case and history overview through the login connector; this list
                // fills the dialog.
                List<SM_CaseModel> cases = sm_socialmapPerspective.sm_perspectiveData.sm_caseData.sm_getCaseHistoryOverview(sm_perspectiveData.sm_connectorData.sm_loginConnector);
                
                sm_window.sm_progressBar.step("opendialog");

                // With no cases, the dialog is never shown. The method returns after the optional
                // new-case prompt, and the finally block still ends the progress bar and resets
                // the cursor.
                if (cases.Count == 0)
                {
                    if(showCreateMessageBoxIfZeroCases && MessageBoxFunctions.showMessageBox("socialmap.messages.nocasefound", MessageBoxenTypes.QuestionYesNo) == DialogResult.OK)
                    {
                        // The progress bar is ended before the new-case handler runs, so it does
                        // not stay active during that flow.
                        sm_window.sm_progressBar.end("opendialog");
                        EventHandler_ToolStripMenuItem_Case_New_Click(null, null);
                    }
                    return;
                }

                using (SM_DialogCaseOpen2 dbOpenCaseDialog = new SM_DialogCaseOpen2())
                {
                    // Passes the currently open case and history guids to the dialog.
                    dbOpenCaseDialog.sm_caseGuid = sm_workArea.sm_caseGuid;
                    dbOpenCaseDialog.sm_historyGuid = sm_workArea.sm_historyGuid;
                    //Example: if it is called from menu New case, want to have the current opened case history
                    dbOpenCaseDialog.sm_window = sm_window;
                    dbOpenCaseDialog.sm_socialmapPerspective = sm_socialmapPerspective;
                    dbOpenCaseDialog.sm_cases = cases;

                    sm_window.sm_progressBar.step("opendialog");

                    // Clears the progress bar and wait cursor once the dialog reports it has
                    // loaded, so no wait state remains while the user chooses.
                    dbOpenCaseDialog.sm_isLoaded += (sender2, e2) =>
                    {
                        sm_window.sm_progressBar.end("opendialog");
                        this.sm_useWaitCursor = false;
                    };

                    // Only OK loads a case. Database becomes the last-used connector first, and
                    // the later save prompt in sm_closeSaveMessageBox reads that connector's type.
                    if (dbOpenCaseDialog.ShowDialog(this) == DialogResult.OK)
                    {
                        sm_addRemoveLoadingCoreEvents(true);
                        sm_perspectiveData.sm_connectorData.sm_lastUsedConnector = sm_perspectiveData.sm_connectorData.sm_getConnector(SM_DataConnectorType.Database);
                        sm_openCaseFromConnector(dbOpenCaseDialog.sm_openingCase, dbOpenCaseDialog.sm_openingHistory, SM_DataConnectorType.Database);
                        sm_addRemoveLoadingCoreEvents(false);
                    }
                }
            }
            finally
            {
                // Runs on every exit, including the early return for an empty case list.
                sm_window.sm_progressBar.end("opendialog");
                this.sm_useWaitCursor = false;
            }
        }

        /// <summary>
        /// Opens a flat-file case. This does nothing unless the flat-file connector is available.
        /// </summary>
        public void sm_showFileOpenCaseDialog()
        {
            if (sm_perspectiveData.sm_connectorData.sm_isAvailableFlatFileConnector)
            {
                string fileToLoad;

                using (OpenFileDialog XMLOpenFile = new OpenFileDialog())
                {
                    XMLOpenFile.Filter = sm_perspectiveData.sm_connectorData.sm_flatFileExtensionFilter;
                    XMLOpenFile.CheckPathExists = true;
                    XMLOpenFile.CheckFileExists = true;
                    XMLOpenFile.Multiselect = false;
                    // The read-only box starts ticked.
                    XMLOpenFile.ReadOnlyChecked = true;
                    XMLOpenFile.SupportMultiDottedExtensions = true;
                    XMLOpenFile.Title = sm_language.SM_GetText("socialmap.openfiledialog.title") + " :: " + SM_Application.Name;
                    XMLOpenFile.ValidateNames = true;
                    string dir;
                    
                    // Starts the dialog in the directory read from user data under the
                    // last-flat-file key. If sm_getAsPath fails it starts in My Documents. A
                    // successful open writes the chosen file back under the same key.
                    if(sm_perspectiveData.sm_userData.sm_getAsPath(Data.SM_SystemVars.LastOpenFlatFileDirectory.ToString(),this, out dir))
                        XMLOpenFile.InitialDirectory = dir;
                    else
                        XMLOpenFile.InitialDirectory = SM_Enviroment.getMyDocumentsDirectory();

                    DialogResult r;
                    
                    // A case file given as a start argument replaces the dialog entirely and
                    // counts as if OK had been pressed.
                    if (!string.IsNullOrEmpty(sm_window.sm_startArguments.sm_existingCaseFile))
                    {
                        fileToLoad = sm_window.sm_startArguments.sm_existingCaseFile;
                        r = DialogResult.OK;
                        
                    }
                    else
                    {
                        r = XMLOpenFile.ShowDialog();
                        fileToLoad = XMLOpenFile.FileName;
                    }
                    if (r == DialogResult.OK)
                    {
                        // The existence check is needed because a start-argument path never went
                        // through the dialog's CheckFileExists.
                        if (File.Exists(fileToLoad))
                        {
                            // Repaints the panel so the closed dialog's area is redrawn before the
                            // load starts.
                            this.Update();

                            // Reopening the file that is already loaded asks first; a Cancel
                            // answer aborts without changing anything.
                            if (fileToLoad == sm_perspectiveData.sm_connectorData.sm_flatFile)
                            {
                                if (MessageBoxFunctions.showMessageBox("socialmap.messages.caseallreadyopen", MessageBoxenTypes.QuestionYesNo, fileToLoad) == DialogResult.Cancel)
                                    return;
                            }

                            // Records the file, sets File as the last-used connector, and
                            // remembers the file under the last-directory key before loading
                            // through sm_openCaseFromXML.
                            sm_perspectiveData.sm_connectorData.sm_flatFile = fileToLoad;
                            sm_perspectiveData.sm_connectorData.sm_lastUsedConnector = sm_perspectiveData.sm_connectorData.sm_getConnector(SM_DataConnectorType.File);
                            sm_perspectiveData.sm_userData.SM_Set(Data.SM_SystemVars.LastOpenFlatFileDirectory.ToString(), fileToLoad,this);
                            sm_openCaseFromXML(fileToLoad);
                        }
                        else
                            MessageBoxFunctions.showMessageBox("socialmap.messages.filenotexists", MessageBoxenTypes.OK, fileToLoad);
                    }
                }
            }

        }

        /// <summary>
        /// Asks whether to enter extra information for the history, with Yes, No and Cancel. A Yes
        /// with a license loaded goes on to a rights check, a module check and the save window; No
        /// and Cancel are returned as answered.
        /// </summary>
        private DialogResult sm_closeSaveMessageBox()
        {
            var result = MessageBox.Show(sm_language.SM_GetText(SM_Texts.SM_Zusatzinformationen_fuer_den_Verlauf_eingeben), sm_language.SM_GetToolTipText(SM_Texts.SM_Zusatzinformationen_fuer_den_Verlauf_eingeben), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);

            if (result == DialogResult.Yes && sm_license != null)
            {

                // The user needs the right with this GUID identifier on the current case. Without
                // it the method shows a message and returns No.
                if (!sm_caseModel.sm_existsRight(sm_currentUser, "DBE91B23-2D2B-47CE-BD96-9FBC0D488A4B"))
                {
                    MessageBoxFunctions.showMessageBox("socialmap.messages.missingrights.create_history", MessageBoxenTypes.OK);
    
                    return DialogResult.No;
                }

                // The save window is used only when the "SaveWindow" module is registered.
                // Otherwise the method shows an unavailable-function message and returns No.
                if (sm_license.IsModuleRegistered("SaveWindow"))
                {
                    // Saves through whichever connector was used last, for example File after a
                    // flat-file open or Database after the database dialog.
                    if (sm_showSaveWindow(sm_perspectiveData.sm_connectorData.sm_lastUsedConnector.sm_connectorType))
                        return DialogResult.Yes;
                }
                else
                {
                    MessageBoxFunctions.showMessageBox(CALDARIXTexts.Diese_Funktion_steht_in_dieser_Version_nicht_zur_Verfuegung);
                    return DialogResult.No;
                }
            }

            return result;
        }

        /// <summary>
        /// Decides whether closing may go ahead. It returns Yes at once when neither a case guid
        /// nor a history guid is set. With unchanged content it returns No; with changed content
        /// the save prompt decides.
        /// </summary>
        public DialogResult sm_closeCheck()
        {
            if (String.IsNullOrEmpty(sm_workArea.sm_historyGuid) && String.IsNullOrEmpty(sm_workArea.sm_caseGuid))
                return DialogResult.Yes;


            // noch ein Dokument im Hintergrund geöffnet ist

            if (!sm_perspectiveData.sm_attachedDocuments.SM_IsDocumentOpen(sm_workArea.sm_historyGuid))
            {
                if (sm_workArea.sm_isChangedContent)
                    return sm_closeSaveMessageBox();
                else
                    return DialogResult.No;
            }
            else
            {
                // A Yes answer runs the whole check again. If the document is still open, the same
                // question repeats until it is closed or the user answers something other than
                // Yes.
                if (CALDARIX.Functions.MessageBoxFunctions.showMessageBox(CALDARIXTexts.Das_Dokument_muss_zunaechst_geschlossen_werden, MessageBoxenTypes.QuestionYesNoCancel) == System.Windows.Forms.DialogResult.Yes)
                    return sm_closeCheck();
                else
                    return DialogResult.Cancel;
            }
        }

        /// <summary>
        /// Saves the current case and history through the given connector. The text is attached as
        /// state information on the current history, then sm_save executes. The method returns true
        /// whenever it completes; exceptions from the save reach the caller.
        /// </summary>
        public bool sm_saveTo(SM_DataConnectorType InWasSpeichern, string SpeichernText)
        {
            // This connector becomes the last-used one, which later save prompts read.
            sm_perspectiveData.sm_connectorData.sm_lastUsedConnector = sm_perspectiveData.sm_connectorData.sm_getConnector(InWasSpeichern);

            sm_perspectiveData.sm_historyData.SM_SetStateInformation(sm_workArea.sm_historyGuid, SpeichernText);

            sm_socialmapPerspective.sm_perspectiveData.sm_save.sm_caseController = sm_caseModel;
            sm_socialmapPerspective.sm_perspectiveData.sm_save.sm_historyController = sm_historyModel;
            sm_socialmapPerspective.sm_perspectiveData.sm_save.sm_exec(InWasSpeichern);

            // Remembers the case and history guids in user data under the last-open keys.
            sm_perspectiveData.sm_userData.SM_Set(Data.SM_SystemVars.LastOpen_CaseGuid.ToString(), sm_workArea.sm_caseGuid, this);
            sm_perspectiveData.sm_userData.SM_Set(Data.SM_SystemVars.LastOpen_HistoryGuid.ToString(), sm_workArea.sm_historyGuid, this);

            // Marks the work area as saved and unchanged, so sm_closeCheck no longer routes
            // through the save prompt.
            sm_workArea.sm_isSaved = true;
            sm_workArea.sm_isChangedContent = false;

            return true;

        }

        /// <summary>
        /// Saves through the connector, first asking for a target file when saving to File with an
        /// empty flat-file path. Cancelling the file prompt clears the path and returns false.
        /// Otherwise the case-save dialog collects the history text and sm_saveTo does the save.
        /// </summary>
        public bool sm_showSaveWindow(SM_DataConnectorType InWasSpeichern)
        {
            if (InWasSpeichern == SM_DataConnectorType.File && sm_perspectiveData.sm_connectorData.sm_flatFile == string.Empty)
            {
                // With the "connector.xml.variablesavepath" module registered, the standard
                // Windows save dialog is used, which lets the user choose any folder; otherwise
                // the application's own save dialog is shown.
                if(sm_license.IsModuleRegistered("connector.xml.variablesavepath"))
                {
                    using (SaveFileDialog saveFileDialog = new SaveFileDialog())
                    {
                        saveFileDialog.Filter = sm_perspectiveData.sm_connectorData.sm_flatFileExtensionFilter;
                        saveFileDialog.CheckPathExists = true;
                        saveFileDialog.SupportMultiDottedExtensions = true;

                        // The default name is the case title made OS-compatible, with doubled
                        // spaces collapsed.
                        string fileName = SystemFunctions.getOSCompatibleFileName(sm_socialmapPerspective.sm_perspectiveData.sm_caseData.sm_getTitle(sm_caseModel));
                        fileName = StringFunctions.RemoveDoubleSpaceCharacters(fileName);
                        saveFileDialog.FileName = fileName;

                        saveFileDialog.Title = String.Format("{0} :: {1}", sm_language.sm_getText2("save.under"), SM_Application.Name);
                        saveFileDialog.DefaultExt = sm_perspectiveData.sm_connectorData.sm_flatFileExtension;
                        saveFileDialog.ValidateNames = true;
                        saveFileDialog.OverwritePrompt = true;
                        saveFileDialog.AddExtension = true;
                        string OpenDir;
                        if (sm_perspectiveData.sm_userData.sm_getAsPath(Data.SM_SystemVars.LastOpenFlatFileDirectory.ToString(), this, out OpenDir))
                        {
                            saveFileDialog.InitialDirectory = OpenDir;
                        }
                        else
                        {
                            saveFileDialog.InitialDirectory = SM_Enviroment.getMyDocumentsDirectory();
                        }

                        if (saveFileDialog.ShowDialog() == DialogResult.OK)
                        {
                            // Appends the extension when the chosen name lacks it. For example,
                            // with an extension "ext", the name "Case A" becomes "Case A.ext".
                            if(!saveFileDialog.FileName.EndsWith(sm_perspectiveData.sm_connectorData.sm_flatFileExtension))
                            {
                                saveFileDialog.FileName += "." + sm_perspectiveData.sm_connectorData.sm_flatFileExtension;
                            }
                            sm_perspectiveData.sm_connectorData.sm_flatFile = saveFileDialog.FileName;  
                        }
                        else
                        {
                            // Cancel leaves the path empty, so the next File save asks for a file
                            // again.
                            sm_perspectiveData.sm_connectorData.sm_flatFile = string.Empty;
                            return false;
                        }
                    }
                }
                else
                {
                    using (SM_DialogFileSave saveFileDialog = new SM_DialogFileSave())
                    {
                        string opf = string.Empty;

                        if (string.IsNullOrEmpty(sm_perspectiveData.sm_connectorData.sm_flatFile))
                        {
                            // Builds the suggested name from the case title, the same way as in
                            // the standard dialog.
                            opf = SystemFunctions.getOSCompatibleFileName(sm_socialmapPerspective.sm_perspectiveData.sm_caseData.sm_getTitle(sm_caseModel));
                            opf = StringFunctions.RemoveDoubleSpaceCharacters(opf);
                        }
                        else
                            opf = sm_perspectiveData.sm_connectorData.sm_flatFile;


                        saveFileDialog.sm_fileName = opf;
                        saveFileDialog.sm_extension = sm_perspectiveData.sm_connectorData.sm_flatFileExtension;
                        // This dialog always starts in My Documents, whereas the standard dialog
                        // above starts in the last flat-file directory.
                        saveFileDialog.sm_initialDirectory = SM_Enviroment.getMyDocumentsDirectory();

                        if (saveFileDialog.ShowDialog(sm_window) == DialogResult.OK)
                        {
                           sm_perspectiveData.sm_connectorData.sm_flatFile = saveFileDialog.sm_fileName;                            
                        }
                        else
                        {
                            sm_perspectiveData.sm_connectorData.sm_flatFile = string.Empty;
                            return false;
                        }
                    }
               }
            }

            // The case-save dialog receives both models and the window. Its export checkbox is
            // shown only when a current importer exists and asks for it.
            using (SM_DialogCaseSave dlg = new SM_DialogCaseSave())
            {
                dlg.sm_historyController = this.sm_historyModel;
                dlg.sm_caseController = this.sm_caseModel;
                dlg.sm_socialmapPerspective = sm_socialmapPerspective;
                dlg.sm_window = this.sm_window;
                dlg.sm_showExportCheckBox = (sm_currentImporter != null && sm_currentImporter.sm_showExportCheckboxInSaveWindow);
                
                // Only OK saves; closing the dialog any other way returns false and leaves the
                // changed-content flag as it was.
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    if (sm_saveTo(InWasSpeichern, dlg.sm_historyInformationText))
                    {
                        sm_workArea.sm_isSaved = true;
                        sm_workArea.sm_isChangedContent = false;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Tears down the open case in four progress steps. It closes the work area, clears the
        /// window's strings, title and property windows, disposes all relation lines and objects,
        /// clears the command manager, and resets the view, selection, labels and both models.
        /// </summary>
        public void sm_closeWorkSurface()
        {
            try
            {
                sm_window.sm_progressBar.start(4, "caseclose");
                this.sm_useWaitCursor = true;
                this.sm_waitOnLayout = true;

                sm_workArea.sm_close();

                sm_window.sm_progressBar.step("caseclose");

                sm_window.sm_stringCollection.Clear();
                // The surface stays visible when _DontHideSurface is set; the rest of the teardown
                // still runs.
                if (!_DontHideSurface)
                {
                    sm_showSurface = false;
                }
                sm_window.Text = "";

                if (sm_propertyWindow != null)
                    sm_propertyWindow.sm_clearControls();

                if (sm_workArea.sm_toolTipPropertyWindow != null)
                    sm_workArea.sm_toolTipPropertyWindow.sm_clearControls();

                sm_propertyWindow.sm_clickedElement = null;

                sm_window.sm_progressBar.step("caseclose");

                // Each non-null line is disposed and removed, and i is stepped back so the entry
                // that moves into slot i is not skipped. For example, with [a, b]: a is disposed
                // and removed, leaving [b]; i goes to -1 and then 0, so b is handled next.
                for (int i = 0; i < sm_perspectiveData.sm_relationLineData.sm_relationLines.Count; i++)
                {
                    if (sm_perspectiveData.sm_relationLineData.sm_relationLines[i] != null)
                    {
                        sm_perspectiveData.sm_relationLineData.sm_relationLines[i].Dispose();
                        sm_perspectiveData.sm_relationLineData.sm_relationLines.RemoveAt(i);
                        i--;
                    }
                }

                // Drops any null entries the loop passed over, leaving the list empty.
                sm_perspectiveData.sm_relationLineData.sm_relationLines.Clear();
    
                sm_window.sm_progressBar.step("caseclose");
                // Same dispose-and-remove pattern as for the relation lines, applied to the drawn
                // objects.
                for (int i = 0; i < sm_perspectiveData.sm_objektsData.sm_objekts.Count; i++)
                {
                    if (sm_perspectiveData.sm_objektsData.sm_objekts[i] != null)
                    {
                        sm_perspectiveData.sm_objektsData.sm_objekts[i].Dispose();
                        sm_perspectiveData.sm_objektsData.sm_objekts.RemoveAt(i);
                        i--;
                    }
                }
                sm_perspectiveData.sm_objektsData.sm_objekts.Clear();

                sm_window.sm_progressBar.step("caseclose");

                sm_commandManager.clear();

                // The view returns to EcoMap, so the next case starts in that view.
                sm_workView = SM_ViewStyles.EcoMap;

                sm_workArea.sm_currentActivatedElements.Clear();
                sm_workArea.sm_currentConnectingElement = null;
                sm_workArea.sm_currentOverflowElement = null;
                sm_workArea.SM_SetInformationLabel("");
                sm_workArea.SM_SetLocationLabel(new Point());

                // With both models null, sm_createWorkSurface throws until a new case and history
                // model are assigned.
                sm_caseModel = null;
                sm_historyModel = null;

                
            }
            catch (Exception ex)
            {
                // Errors are logged and shown but never rethrown. A failure in one step skips the
                // steps after it, and the finally block still restores the progress bar, cursor
                // and layout flags.
                DebugLogbook.write(ex);
                SM_MessageBoxFunctions.showMessageBox(ex);
            }
            finally
            {
                sm_window.sm_progressBar.end("caseclose");
                this.sm_useWaitCursor = false;
                this.sm_waitOnLayout = false;
            }
        }

        /// <summary>
        /// Builds the work surface for the current case and history models. Missing models throw a
        /// NullReferenceException, which reaches the caller because there is no catch. A missing
        /// display right logs a warning, shows a message and returns before anything is shown.
        /// </summary>
        public void sm_createWorkSurface()
        {
            try
            {
                if (sm_caseModel == null)
                    throw new NullReferenceException("caseModel is null, can't create case without data");

                if (sm_historyModel == null)
                    throw new NullReferenceException("historyModel is null, can't create case without data");


                // The display right is checked on the case model by its GUID identifier for the
                // current user from user data.
                if (!sm_caseModel.sm_existsRight(sm_perspectiveData.sm_userData.sm_currentUser, "EF33700B-02A6-402F-A2DE-486943D57571"))
                {
                    DebugLogbook.write(LogbookActions.MethodContent, LogbookStates.Warning,
                        "can't display case by user \n\t case={0} \n\t user={1} \n\t right={2}", 
                        sm_caseModel.sm_guid, sm_perspectiveData.sm_userData.sm_currentUser.sm_guid, "EF33700B-02A6-402F-A2DE-486943D57571");

                    MessageBoxFunctions.showMessageBox("socialmap.messages.missingrights.casedisplay", MessageBoxenTypes.OK);
    
                    return;
                }

                // Starts a four-step progress bar under the key "createsurface"; it ends in the
                // finally block.
                sm_window.sm_progressBar.start(4, "createsurface");

                sm_window.sm_progressBar.step("createsurface");

                // sm_isSurfaceCreating stays true while the surface is being filled and is reset
                // in the finally block, even if a step throws.
                sm_showSurface = true;
                sm_isSurfaceCreating = true;

                sm_createStringCollectionForCaseData();
     
                sm_window.sm_progressBar.step("createsurface");

                // The work area, object explorer and property window are all bound to the same
                // case and history guids and then enabled.
                sm_workArea.sm_caseGuid = this.sm_caseModel.sm_guid;
                sm_workArea.sm_historyGuid = this.sm_historyModel.sm_guid;
                sm_objektExplorer.Enabled = true;
                sm_objektExplorer.sm_caseGuid = sm_caseModel.sm_guid;
                sm_objektExplorer.sm_historyGuid = sm_historyModel.sm_guid;
                sm_propertyWindow.Enabled = true;
                sm_propertyWindow.sm_caseGuid = sm_caseModel.sm_guid;
                sm_propertyWindow.sm_historyGuid = sm_historyModel.sm_guid;
                sm_workArea.sm_caseController = this.sm_caseModel;
                sm_workArea.sm_historyController = this.sm_historyModel;
                sm_workArea.Enabled = true;



                // Sizes the work area to the bar's client area before building its content.
                sm_workArea.Size = _barWorkArea.ClientSize;
                // The work area lies over the fill dock site (index 0 of the designer). Mono keeps
                // that order only for windows already shown, so it is raised again once the
                // surface is shown (BringToFront alone does nothing at index 0).
                sm_workArea.SendToBack();
                sm_workArea.BringToFront();
                // Builds the work area content from the case name and record key.
                sm_workArea.sm_create(sm_caseModel.sm_name,sm_caseModel.sm_recordKey);
                // The guids are assigned again after sm_create, so the work area carries the
                // current case and history guids whatever sm_create did with them.
                sm_workArea.sm_caseGuid = this.sm_caseModel.sm_guid;
                sm_workArea.sm_historyGuid = this.sm_historyModel.sm_guid;

                sm_window.sm_progressBar.step("createsurface");

            }
            
            finally
            {
                sm_window.sm_progressBar.end("createsurface");
                sm_isSurfaceCreating = false;
                // Clears the status-strip info text on every exit, including the missing-rights
                // return.
                sm_window.sm_statusTripInfoText = string.Empty;
            }
		}

        #endregion Methods
    }
}
