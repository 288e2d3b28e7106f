/*
 * Serves as the main panel of the social map perspective. It gives the rest of the program access
 * to the work area, dock sites, object explorer and property window, reacts to case, load, save,
 * object and user-setting events from the perspective data, and manages the shared toolbar.
 * Handlers are attached through sm_addCoreEvents and sm_addRemoveLoadingCoreEvents. Before a load
 * or a case creation, any open case is closed first; on success the handlers store the case and
 * history models, build the work surface and fill it with objects and relation lines while driving
 * the window's progress bar. Switching sm_workView between ecomap and genogram flips the view
 * toggle so it offers the other view, and sm_showSurface puts the panel into or takes it out of
 * the window's host control.
 */
namespace SocialMap.SocialMapPerspective2.Controls.Maincontrols
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using DevComponents.DotNetBar;
    using CALDARIX.Controls.DotNetBar;
    using CALDARIX.Helpers;
    using CALDARIX.Interfaces;
    using SocialMap.Core.Data;
    using SocialMap.Core.Functions;
    using SocialMap.Core.Interfaces;
    using SocialMap.Core.Interfaces.Export;
    using SocialMap.Core.Models;
    using SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts;
    using SocialMap.SocialMapPerspective2.Data;
    using SocialMap.SocialMapPerspective2.Exporter;
    using SocialMap.SocialMapPerspective2.Functions;
    using SocialMap.SocialMapPerspective2.Interfaces;
    using SocialMap.SocialMapPerspective2.Models;

    public partial class SM_SocialMapMainPanel : SM_ControlDraft, IClipboardHandler, ISelectable, IPasteable, IPlugin, SocialMap.SocialMapPerspective2.Interfaces.IxSocialMapPerspectiveData, SocialMap.SocialMapPerspective2.Interfaces.IxSocialMapPerspective
    {
        #region "Fields"
        private SM_SocialMapPrintExporter _PrintExporter;
        private List<IExportConnector> _sm_exporterList;
        private List<ISocialMapImporter> _sm_importerList;
        private IExtendedPrinting _sm_extendPrintingInstance;
        /// <summary>
        /// Cache for the extended-printing plugin types, filled on first read of
        /// sm_extendedPrintingPlugins and then reused.
        /// </summary>
        private List<Type> _sm_extendedPrintingPlugins;
        /// <summary>
        /// Raised only while a case close runs on behalf of a following load or case creation, and
        /// lowered again afterwards whatever the close returns.
        /// </summary>
        private bool _DontHideSurface;
        /// <summary>
        /// Backing value for sm_showSurface; it is assigned together with Visible, so both hold the
        /// same value after each set.
        /// </summary>
        private bool _sm_showSurface;
        #endregion

        #region "Properties"
        public override SM_WorkArea sm_workArea
        {
            get { return this._sm_workArea; }
        }

        public bool sm_isSurfaceCreating { get; private set; }

        public bool sm_allowOpenCase
        {
            get
            {
                // Opening a case depends on a licensed module, so this is read live from the
                // window's license on every access rather than stored.
                return this.sm_window.sm_license.IsModuleRegistered("OpenWindow");
            }
        }

        public DotNetBarManager sm_dotNetBarManager
        {
            get { return _dotNetBarManager; }
        }

        /// <summary>
        /// Reports false instead of throwing when no work area exists yet, so callers can query it
        /// before the surface is created.
        /// </summary>
        public bool sm_isCaseOpen
        {
            get
            {
                if (this.sm_workArea == null)
                {
                    return false;
                }
                else
                {
                    return this.sm_workArea.sm_isCaseOpen;
                }
            }
        }

        public Size sm_menuImageSize
        {
            get { return sm_window.sm_menuImageSize; }
        }

        /// <summary>
        /// Loads the plugin list from PluginLoader only once; later reads return the same list, so
        /// plugins registered after the first read are not picked up here.
        /// </summary>
        public List<Type> sm_extendedPrintingPlugins
        {
            get
            {
                if (this._sm_extendedPrintingPlugins == null)
                {
                    this._sm_extendedPrintingPlugins = PluginLoader.instance().getPlugins(typeof(IExtendedPrinting));
                }
                return this._sm_extendedPrintingPlugins;
            }
        }

        public bool sm_isExtendPrintingAvaiable
        {
            get
            {
                // Extended printing counts as available as soon as at least one plugin type
                // implementing IExtendedPrinting was found.
                return sm_extendedPrintingPlugins.Count > 0;
            }
        }

        public ISocialMapImporter sm_currentImporter { get; set; }

        /// <summary>
        /// Returns null when no perspective data is attached, so callers such as the rights checks
        /// in the load handler must have data in place first.
        /// </summary>
        public SM_UserModel sm_currentUser
        {
            get
            {
                if (sm_perspectiveData == null)
                {
                    return null;
                }
                return this.sm_perspectiveData.sm_userData.sm_currentUser;
            }
        }

        public string sm_layoutDefinition { get; private set; }

        public SM_ObjectExplorer sm_objektExplorer
        {
            get
            {
                return _sm_objektExplorer;
            }
        }

        public SM_PropertyWindow sm_propertyWindow
        {
            get
            {
                return this._sm_propertyWindow;
            }
        }

        [Localizable(true)]
        [Browsable(false)]
        public SM_ViewStyles sm_workView
        {
            get
            {
                return this._sm_workView;
            }
            // The setter does nothing when the view is unchanged. When the object explorer is
            // null, only the stored value changes and no tab page or toolbar item is touched.
            set
            {
                if (this._sm_workView != value)
                {
                    if (this.sm_objektExplorer != null)
                    {
                        // In genogram view the genogram tab page is created and shown, and the
                        // toggle button and menu item are relabelled to "ecomap" so that pressing
                        // them offers the way back; the automatic-genogram button becomes visible.
                        if (value == SM_ViewStyles.Genogram)
                        {
                            this.sm_objektExplorer.sm_genoGramView = true;
                            this.sm_workArea.sm_createTabPageGenogram();
                            this.sm_workArea.sm_currentTabPage = this.sm_workArea.sm_genoGramTabPage;
                            this._ToolStripButton_View_Genogram.translationKey = "ecomap";
                            this._ToolStripButton_View_Genogram.Image = SocialMap.Core.Properties.Resources.res_bitmap_WorkArea;
                            this._ToolStripMenuItem_View_Genogram.translationKey = "ecomap";
                            this._ToolStripMenuItem_View_Genogram.Image = SocialMap.Core.Properties.Resources.res_bitmap_WorkArea;
                            this._ToolStripButton_View_GenogramAutomatic.Visible = true;
                            this._ToolStripButton_View_GenogramAutomatic.Parent.Refresh();
                        }
                        else if (value == SM_ViewStyles.EcoMap)
                        {
                            this.sm_objektExplorer.sm_ecoMapView = true;
                            // The work-area tab is selected only if the genogram tab was current,
                            // so any other selected tab page stays as it is.
                            if (this.sm_workArea.sm_currentTabPage == this.sm_workArea.sm_genoGramTabPage)
                            {
                                this.sm_workArea.sm_currentTabPage = this.sm_workArea.sm_workAreaTabPage;
                            }
                            // The toggle now offers "genogram" again, and the automatic-genogram
                            // button is hidden because it only applies to the genogram view.
                            this._ToolStripButton_View_Genogram.translationKey = "genogram";
                            this._ToolStripButton_View_Genogram.Image = SocialMap.Core.Properties.Resources.res_Bitmap_Genogramm24x24;
                            this._ToolStripMenuItem_View_Genogram.translationKey = "genogram";
                            this._ToolStripMenuItem_View_Genogram.Image = SocialMap.Core.Properties.Resources.res_Bitmap_Genogramm24x24;
                            this._ToolStripButton_View_GenogramAutomatic.Visible = false;
                        }
                    }
                    this._sm_workView = value;
                }
            }
        }

        public bool sm_allowSaveCaseAsFile
        {
            get
            {
                return this.sm_window.sm_license.IsModuleRegistered("SaveWindow");
            }
        }

        public bool sm_showSurface
        {
            get { return _sm_showSurface; }
            // Setting true sizes and docks the panel to fill the window's host control and adds it
            // there; setting false removes it from that control. Either way Visible follows the
            // value.
            set
            {
                this._sm_showSurface = this.Visible = value;

                if (this.sm_window != null)
                {
                    if (value)
                    {
                        this.Size = this.sm_window.sm_perspectivePutInControl.Size;
                        this.Dock = DockStyle.Fill;
                        this.Size = this.sm_window.sm_perspectivePutInControl.Size;
                        this.sm_window.sm_perspectivePutInControl.Controls.Add(this);
                    }
                    else
                    {
                        this.sm_window.sm_perspectivePutInControl.Controls.Remove(this);
                    }
                }

                // The save button is used as the sign that the toolbar buttons exist; when it is
                // null none of them is touched. Otherwise save, print, hypothesis, couple, move
                // and both genogram buttons are enabled only while the surface is shown.
                if (this._ToolStripButton_Save != null)
                {
                    this._ToolStripButton_Save.Enabled = value;
                    this._ToolStripButton_Print.Enabled = value;
                    this._ToolStripButton_CaseHypothesis.Enabled = value;
                    this._ToolStripButton_Action_Couple.Enabled = value;
                    this._ToolStripButton_Action_Move.Enabled = value;
                    this._ToolStripButton_View_Genogram.Enabled = value;
                    this._ToolStripButton_View_GenogramAutomatic.Enabled = value;
                }
            }
        }

        public bool sm_allowSaveUserSettings
        {
            get
            {
                // User settings can only be saved once the control is created and both the window
                // and the perspective data are attached.
                return this.Created && this.Created && this.sm_window != null && this.sm_perspectiveData != null;
            }
        }

        public CommandManagerCALDARIX sm_commandManager
        {
            get
            {
                // Commands come from the owning perspective; without one there is no command
                // manager, and callers such as the load handler would fail on the null result.
                if (sm_socialmapPerspective != null)
                {
                    return sm_socialmapPerspective.sm_commandManager;
                }
                return null;
            }
        }

        public DockSite sm_dockSiteRight
        {
            get { return _dockSiteRight; }
        }

        public DockSite sm_dockSiteLeft
        {
            get { return _dockSiteLeft; }
        }

        public DockSite sm_dockSiteFill
        {
            get { return _dockSiteFill; }
        }

        public DockSite sm_dockSiteTop
        {
            get { return _dockSiteTop; }
        }

        public DockSite sm_dockSiteBottom
        {
            get { return _dockSiteBottom; }
        }

        public DockSite sm_dockSiteToolbarBottom
        {
            get { return _dockSiteBottomToolBar; }
        }

        public DockSite sm_dockSiteToolbarLeft
        {
            get { return _dockSiteLeftToolBar; }
        }

        public DockSite sm_dockSiteToolbarRight
        {
            get { return _dockSiteRightToolBar; }
        }

        public SM_CaseModel sm_caseModel { get; set; }

        public SM_HistoryModel sm_historyModel { get; set; }
        #endregion

        #region "EventHandlers"
        /// <summary>
        /// Wires the case, save, object and user-setting events of the perspective data to the
        /// handlers below. Each call adds the handlers again, so it must run only once per data
        /// instance or each event would be handled twice.
        /// </summary>
        private void sm_addCoreEvents()
        {
            this.sm_perspectiveData.sm_caseData.sm_caseCreated += new EventHandler<SM_CaseEventArgs>(this.EventHandler_SM_Data_caseCreated);
            this.sm_perspectiveData.sm_caseData.sm_caseCreating += new SM_CaseCreating(this.EventHandler_SM_Data_caseCreating);

            this.sm_perspectiveData.sm_save.sm_dataSaved += new System.EventHandler(this.EventHandler_SM_Data_dataSaved);
            this.sm_perspectiveData.sm_save.sm_dataSaving += new System.EventHandler(this.EventHandler_SM_Data_dataSaving);
            this.sm_perspectiveData.sm_save.sm_dataSavingError += new EventHandler<CALDARIX.Helpers.ExceptionEventArgs>(this.EventHandler_SM_Data_dataSavingError);
            this.sm_perspectiveData.sm_save.sm_dataSavingProcessChanged += new System.EventHandler(this.EventHandler_SM_Data_dataSavingProcessChanged);

            this.sm_perspectiveData.sm_caseData.sm_caseClosing += new SM_CaseClosing(this.EventHandler_SM_Data_caseClosing);
            this.sm_perspectiveData.sm_caseData.sm_caseClosed += new SM_CaseClosed(this.EventHandler_SM_Data_caseClosed);
            // Object removal and object addition are both routed to the same handler, so either
            // change on a genogram object triggers the automatic-genogram check.
            this.sm_perspectiveData.sm_objektsData.sm_objektRemoved += new SM_ObjektRemoved(this.EventHandler_objektsData_objektRemoved);
            this.sm_perspectiveData.sm_objektsData.sm_objektVisibilityChanged += new SM_objektVisibilityChanged(this.EventHandler_objektsData_objektVisibilityChanged);
            this.sm_perspectiveData.sm_objektsData.sm_objektAdded += new SM_ObjektAdded(this.EventHandler_objektsData_objektRemoved);

            this.sm_perspectiveData.sm_caseData.sm_caseDataChanged += new EventHandler<SM_CaseEventArgs>(this.EventHandler_SM_Data_CaseHeaderChanged);

            this.sm_perspectiveData.sm_userData.sm_userSettingsChanged += new SM_UserSettingsChanged(this.EventHandler_SM_Data_userSettingsChanged);
        }

        private void EventHandler_objektsData_objektVisibilityChanged(SM_Objekte sender, SM_VisibilityChangedEventArgs e)
        {
            // Only objects that belong to the genogram view affect the automatic genogram, so
            // changes on ecomap objects are ignored.
            if ((sender != null) && (sender.sm_viewStyle == SM_ViewStyles.Genogram))
            {
                this.sm_checkAutoGenogram();
            }
        }

        private void EventHandler_objektsData_objektRemoved(SM_Objekte sender)
        {
            if ((sender != null) && (sender.sm_viewStyle == SM_ViewStyles.Genogram))
            {
                this.sm_checkAutoGenogram();
            }
        }

        /// <summary>
        /// Always removes all four loading handlers first and only then adds them when addEvents is
        /// true. Repeated calls with true therefore never subscribe twice, and a call with false
        /// leaves none attached.
        /// </summary>
        internal void sm_addRemoveLoadingCoreEvents(bool addEvents)
        {
            this.sm_perspectiveData.sm_load.sm_dataLoaded -= new EventHandler<SM_CaseEventArgs>(this.EventHandler_SM_Data_dataLoaded);
            this.sm_perspectiveData.sm_load.sm_dataLoading -= new EventHandler<CancelEventArgs>(this.EventHandler_SM_Data_dataLoading);
            this.sm_perspectiveData.sm_load.sm_dataLoadingError -= new EventHandler<CALDARIX.Helpers.ExceptionEventArgs>(this.EventHandler_SM_Data_dataLoadingError);
            this.sm_perspectiveData.sm_load.sm_dataLoadingProcessChanged -= new System.EventHandler(this.EventHandler_SM_Data_dataLoadingProcessChanged);
            if (addEvents)
            {
                this.sm_perspectiveData.sm_load.sm_dataLoaded += new EventHandler<SM_CaseEventArgs>(this.EventHandler_SM_Data_dataLoaded);
                this.sm_perspectiveData.sm_load.sm_dataLoading += new EventHandler<CancelEventArgs>(this.EventHandler_SM_Data_dataLoading);
                this.sm_perspectiveData.sm_load.sm_dataLoadingError += new EventHandler<CALDARIX.Helpers.ExceptionEventArgs>(this.EventHandler_SM_Data_dataLoadingError);
                this.sm_perspectiveData.sm_load.sm_dataLoadingProcessChanged += new System.EventHandler(this.EventHandler_SM_Data_dataLoadingProcessChanged);
            }
        }

        private void EventHandler_SM_Data_dataSavingProcessChanged(object sender, System.EventArgs e)
        {
            this.sm_window.sm_progressBar.step();
        }

        private void EventHandler_SM_Data_dataSavingError(object sender, CALDARIX.Helpers.ExceptionEventArgs e)
        {
            SM_MessageBoxFunctions.showMessageBox(e.exception);
        }

        private void EventHandler_SM_Data_dataSaving(object sender, System.EventArgs e)
        {
            // The progress bar is sized from the step count the save component reports, and each
            // dataSavingProcessChanged advances it by one until dataSaved ends it.
            this.sm_window.sm_progressBar.start(sm_perspectiveData.sm_save.sm_steps);
        }

        private void EventHandler_SM_Data_dataSaved(object sender, System.EventArgs e)
        {
            this.sm_window.sm_progressBar.end();
        }

        /// <summary>
        /// Reacts only to settings that belong to this perspective's plugin and whose name is a
        /// member of SM_SocialMapSettings; other plugins' settings and unknown names return without
        /// change.
        /// </summary>
        private void EventHandler_SM_Data_userSettingsChanged(string parametername, IPlugin plugin)
        {
            if ((plugin == null) || (plugin.name != this.sm_socialmapPerspective.name))
            {
                return;
            }

            if (!Enum.IsDefined(typeof(SM_SocialMapSettings), parametername))
            {
                return;
            }

            // The name was checked with Enum.IsDefined above, so Enum.Parse here does not throw
            // for unknown names.
            SM_SocialMapSettings setting = (SM_SocialMapSettings)
                 Enum.Parse(typeof(SM_SocialMapSettings), parametername);

            // Any of the three font settings reloads the whole user-defined work-area font,
            // because name, size and style together make one font.
            if (setting == SM_SocialMapSettings.WorkAreaFontName || setting == SM_SocialMapSettings.WorkAreaFontSize ||
                setting == SM_SocialMapSettings.WorkAreaFontStyle)
            {
                this.sm_loadUserDefinedWorkAreaFont();
            }
            else if (setting == SM_SocialMapSettings.ShowAgeOnObjekts)
            {
                this.sm_workArea.sm_showObjektAge = false;
            }
            else if (setting == SM_SocialMapSettings.ShowBirthdateOnObjekts)
            {
                this.sm_workArea.sm_showObjektBirthDate = false;
            }
            else if (setting == SM_SocialMapSettings.ShowDeathDateOnObjekts)
            {
                this.sm_workArea.sm_showObjektDeathDate = false;
            }
            else if (setting == SM_SocialMapSettings.ShowEventsDimensionPointOnContainer)
            {
                this.sm_workArea.sm_showEventsDimensionPointOnContainer = false;
            }
            else if (setting == SM_SocialMapSettings.ShowEventsDimensionPointOnObjekts)
            {
                this.sm_workArea.sm_showEventsDimensionPointOnObjekts = false;
            }
            else if (setting == SM_SocialMapSettings.ShowDataDimensionPointOnContainer)
            {
                this.sm_workArea.sm_showDataDimensionPointOnContainer = false;
            }
            else if (setting == SM_SocialMapSettings.ShowDataDimensionPointOnObjekts)
            {
                this.sm_workArea.sm_showDataDimensionPointOnObjekts = false;
            }
            else if (setting == SM_SocialMapSettings.ShowResultsDimensionPointOnContainer)
            {
                this.sm_workArea.sm_showResultsDimensionPointOnContainer = false;
            }
            else if (setting == SM_SocialMapSettings.ShowResultsDimensionPointOnObjekts)
            {
                this.sm_workArea.sm_showResultsDimensionPointOnObjekts = false;
            }
            else if (setting == SM_SocialMapSettings.ShowHypothesisDimensionPointOnContainer)
            {
                this.sm_workArea.sm_showHypothesisDimensionPointOnContainer = false;
            }
            else if (setting == SM_SocialMapSettings.ShowHypothesisDimensionPointOnObjekts)
            {
                this.sm_workArea.sm_showHypothesisDimensionPointOnObjekts = false;
            }
            else if (setting == SM_SocialMapSettings.ShowEmotionalRelationOnGenogram)
            {
                this.sm_workArea.sm_showEmotionalRelationsOnGenogram = false;
            }
            else if (setting == SM_SocialMapSettings.AllowThreading)
            {
                this.sm_workArea.sm_allowThreading = false;
            }
            else if (setting == SM_SocialMapSettings.DateFormat)
            {
                this.sm_workArea.sm_dateFormat = null;
            }
            else if (setting == SM_SocialMapSettings.UseContainerInContainer)
            {
                // Unlike the other branches, this setting inverts the current work-area value
                // instead of assigning a fixed one.
                this.sm_workArea.sm_allowContainerInContainer = !this.sm_workArea.sm_allowContainerInContainer;
            }
            else if (setting == SM_SocialMapSettings.RelationLineStateSize)
            {
                this.sm_workArea.sm_relationStateSize = 0;
            }
            else if (setting == SM_SocialMapSettings.ElementDeleteOption)
            {
                this.sm_workArea.sm_allowedDeleteOption = SM_AllowedDeleteOptions.NotSet;
            }
        }

        private void EventHandler_SM_Data_dataLoadingProcessChanged(object sender, System.EventArgs e)
        {
            this.sm_window.sm_progressBar.step();
        }

        private void EventHandler_SM_Data_dataLoadingError(object sender, CALDARIX.Helpers.ExceptionEventArgs e)
        {
            SM_MessageBoxFunctions.showMessageBox(e.exception);
        }

        /// <summary>
        /// Runs before a load starts. When a case is open, it is closed first, and the load is
        /// cancelled if that close does not succeed, so a new case never replaces an open one
        /// without the close completing.
        /// </summary>
        private void EventHandler_SM_Data_dataLoading(object sender, CancelEventArgs e)
        {
            if (this.sm_workArea.sm_isCaseOpen)
            {
                this._DontHideSurface = true;
                // sm_flatFile is stored before the close and written back afterwards, so the load
                // sees the same value that was set before the close began.
                string FlatFile = this.sm_perspectiveData.sm_connectorData.sm_flatFile;

                bool isClosed = this.sm_perspectiveData.sm_caseData.sm_close(
                    this.sm_workArea.sm_caseGuid, this.sm_workArea.sm_historyGuid);
                if (isClosed)
                {
                    // The load progress bar starts only after a successful close, sized from the
                    // load component's step count.
                    this.sm_window.sm_progressBar.start(sm_perspectiveData.sm_load.sm_steps);
                }

                this._DontHideSurface = false;
                this.sm_perspectiveData.sm_connectorData.sm_flatFile = FlatFile;

                // Example: if the close check is answered with Cancel, sm_close reports false,
                // Cancel becomes true and the current case stays open.
                e.Cancel = !isClosed;
            }
            else
            {
                this._DontHideSurface = false;
                e.Cancel = false;
            }
        }

        /// <summary>
        /// Builds the surface for a freshly loaded case. It stores the case and history models,
        /// applies rights, creates the work surface and then recreates every saved object and
        /// relation line of the loaded history. Wait cursor, layout suspension and the progress bar
        /// are reset in the finally block even when an error is shown.
        /// </summary>
        private void EventHandler_SM_Data_dataLoaded(object sender, SM_CaseEventArgs e)
        {
            #region "Try"
            try
            {
                this.Update();
                this.UpdateBounds();

                this.sm_waitOnLayout = true;
                this.sm_useWaitCursor = true;

                this.sm_caseModel = e.sm_caseController;
                this.sm_historyModel = e.sm_historyController;
                this.sm_perspectiveData.sm_caseData.sm_isClosing = false;

                // Without the right identified by this GUID for the current user, the data is
                // switched to the anonymous view state before any object is created.
                if (!this.sm_caseModel.sm_existsRight(this.sm_currentUser, "B3BA40B1-BC62-4056-93EA-FDB2AA100236"))
                {
                    sm_perspectiveData.sm_data.sm_setViewStateToAnonym();
                }

                this.sm_createWorkSurface();

                this.Update();

                System.Collections.Generic.List<SM_ObjectCreationModel> ObjectList =
                  sm_perspectiveData.sm_objektsData.sm_getCreatingList(this.sm_historyModel.sm_guid);
                System.Collections.Generic.List<SM_RelationLineCreatingData> RelationList =
                  sm_perspectiveData.sm_relationLineData.sm_getCreatingList(this.sm_historyModel.sm_guid);

                // Total steps are 4 plus one per object and one per relation line, matching the
                // step calls below: three before the loops, one per item, and one after the
                // groups. Example: 10 objects and 5 relations give 19 steps.
                this.sm_window.sm_progressBar.start(4 + ObjectList.Count + RelationList.Count, "createsurface");
                this.sm_window.sm_progressBar.step("createsurface");

                this.sm_perspectiveData.sm_caseData.sm_raiseCaseDataChanged(this.sm_caseModel);
                this.sm_window.sm_progressBar.step("createsurface");

                this.sm_workArea.Update();
                this.sm_window.sm_progressBar.step("createsurface");

                for (int I = 0; I < ObjectList.Count; I++)
                {
                    // A genogram tab page must exist before an object placed on it is created, so
                    // it is created on demand for each genogram object.
                    if (ObjectList[I].sm_viewStyle == SM_ViewStyles.Genogram)
                    {
                        this.sm_workArea.sm_createTabPageGenogram();
                    }
                    SM_Objekte objekt = new SM_Objekte(ObjectList[I], this.sm_socialmapPerspective);
                    // Each object is placed at its stored location on the tab page named by its
                    // container, and then its attach parent is loaded.
                    objekt.sm_create(ObjectList[I].sm_loaction, this.sm_workArea.sm_getTabPage(ObjectList[I].sm_container));
                    objekt.sm_loadAttachParent();
                    this.sm_window.sm_progressBar.step("createsurface");
                }

                // Relation lines are created after all objects, so that the objects they join
                // already exist on the surface.
                for (int I = 0; I < RelationList.Count; I++)
                {
                    new SM_RelationLine(RelationList[I]);
                    this.sm_window.sm_progressBar.step("createsurface");
                }

                sm_perspectiveData.sm_objectsGroupsData.sm_fillObjectsGroupsResult(this.sm_historyModel.sm_guid);
                this.sm_window.sm_progressBar.step("createsurface");

                // The command history is cleared once loading is finished, so the creation of the
                // loaded objects cannot be undone as user commands.
                this.sm_commandManager.clear();

                // A user who lacks the right identified by this GUID is told so after the surface
                // is built; the loaded case stays displayed.
                if (!this.sm_caseModel.sm_existsRight(this.sm_currentUser, "DBE91B23-2D2B-47CE-BD96-9FBC0D488A4B"))
                {
                    CALDARIX.Functions.MessageBoxFunctions.showMessageBox(
                      "socialmap.messages.missingrights.createhistory",
                      CALDARIX.Functions.MessageBoxenTypes.OK);
                }
            }
            catch (Exception err)
            {
                DebugLogbook.write(err);
                SM_MessageBoxFunctions.showMessageBox(err);
            }
            #endregion

            #region "Finally"
            finally
            {
                this.sm_useWaitCursor = false;
                this.sm_waitOnLayout = false;
                this.sm_window.sm_progressBar.end("createsurface");
            }
            #endregion
        }

        private void EventHandler_SM_Data_caseClosed(string CaseGuid, string HistoryGuid)
        {
            sm_closeWorkSurface();
        }

        /// <summary>
        /// Stores the current layout before asking the user. The close may go on only when the
        /// answer is Yes or No; any other result, such as Cancel, returns false and keeps the case
        /// open.
        /// </summary>
        private bool EventHandler_SM_Data_caseClosing(string CaseGuid, string HistoryGuid)
        {
            this.sm_setLayoutDefinition();
            DialogResult result = sm_closeCheck();
            return result == DialogResult.Yes || result == DialogResult.No;
        }

        /// <summary>
        /// Before a new case is created, any open case is closed; returning false stops the
        /// creation. When no case is open, creation always proceeds.
        /// </summary>
        private bool EventHandler_SM_Data_caseCreating(string CaseName, string Recordkey)
        {
            if (this.sm_workArea.sm_isCaseOpen)
            {
                this._DontHideSurface = true;

                bool isClosed = this.sm_perspectiveData.sm_caseData.sm_close(this.sm_workArea.sm_caseGuid,
                    this.sm_workArea.sm_historyGuid);

                this._DontHideSurface = false;
                return isClosed;
            }
            else
            {
                this._DontHideSurface = false;
                return true;
            }
        }

        private void EventHandler_SM_Data_CaseHeaderChanged(object sender, SM_CaseEventArgs e)
        {
            if (e.sm_caseController != null)
            {
                // The window title is rebuilt from the case header each time case data changes,
                // and is left as it is when no case model is supplied.
                this.sm_window.Text = this.sm_perspectiveData.sm_caseData.sm_getTitle(e.sm_caseController);
            }
        }

        /// <summary>
        /// Unlike a load, a new case gets only an empty work surface followed by the
        /// automatic-genogram check; errors are logged and shown, and the wait cursor and layout
        /// flags are reset in the finally block.
        /// </summary>
        private void EventHandler_SM_Data_caseCreated(object sender, SM_CaseEventArgs e)
        {
            #region "Try"
            try
            {
                this.sm_caseModel = e.sm_caseController;
                this.sm_historyModel = e.sm_historyController;

                this.sm_useWaitCursor = true;
                this.sm_waitOnLayout = true;

                this.sm_createWorkSurface();

                this.sm_checkAutoGenogram();
            }
            catch (Exception err)
            {
                DebugLogbook.write(err);
                SM_MessageBoxFunctions.showMessageBox(err);
            }
            #endregion

            #region "Finally"
            finally
            {
                this.sm_useWaitCursor = false;
                this.sm_waitOnLayout = false;
            }
            #endregion
        }
        #endregion

        #region "ToolBar Item"
        internal List<MenuButtonItemCALDARIX> sm_toolStripItems { get; private set; }

        private void debug_Click(object sender, System.EventArgs e)
        {
        }

        public bool sm_autoSaveOnClose { get; set; }

        /// <summary>
        /// Inserts a button into the perspective's toolbar list and, when this perspective is the
        /// current one, into the window's toolbar at the same index. Throws NullReferenceException
        /// for a null button and returns false, without inserting, when a button with the same Name
        /// already exists.
        /// </summary>
        public bool sm_addToolStripButton(MenuButtonItemCALDARIX button, short pos)
        {
            if (button == null)
            {
                throw new NullReferenceException("ToolStripItem button is null");
            }

            this.sm_createToolStripItems();

            // Duplicates are detected by Name only, so a different instance with an equal name is
            // rejected as well; null entries in the list never match.
            if (this.sm_toolStripItems.Exists(delegate(MenuButtonItemCALDARIX tsi)
            {
                if (tsi != null)
                {
                    return tsi.Name == button.Name;
                }
                return false;
            }))
            {
                return false;
            }

            int ButtonPos = this.sm_toolStripItems.Count;

            // pos is read relative to the current count. Example with 5 items: pos -2 inserts at
            // index 3, pos 2 inserts at index 2, and pos 0, Int16.MinValue or Int16.MaxValue
            // appends at index 5.
            if (pos < 0 && pos > Int16.MinValue)
            {
                ButtonPos = this.sm_toolStripItems.Count + pos;
            }
            else if (pos > 0 && pos < Int16.MaxValue)
            {
                ButtonPos = pos;
            }
            else
            {
                ButtonPos = this.sm_toolStripItems.Count;
            }

            this.sm_toolStripItems.Insert(ButtonPos, button);

            if (this.sm_window.sm_currentPerspective == this.sm_socialmapPerspective)
            {
                // Layout is suspended around the insert so the toolbar lays itself out once,
                // through the explicit PerformLayout after resuming.
                this.sm_window.sm_toolStrip.SuspendLayout();

                if (this.sm_toolStripItems != null && this.sm_toolStripItems.Count > 0)
                {
                    this.sm_window.sm_toolStrip.Items.Insert(ButtonPos, button);
                }

                this.sm_window.sm_toolStrip.ResumeLayout(false);
                this.sm_window.sm_toolStrip.PerformLayout();
            }

            return true;
        }

        /// <summary>
        /// Removes the button from the perspective's list and, when that perspective is current,
        /// from the window's toolbar as well; a button not in the list is ignored.
        /// </summary>
        public void sm_removeToolStripButton(MenuButtonItemCALDARIX button)
        {
            this.sm_createToolStripItems();

            if (this.sm_toolStripItems.Contains(button))
            {
                this.sm_toolStripItems.Remove(button);

                if (this.sm_window.sm_currentPerspective == this)
                {
                    this.sm_window.sm_toolStrip.SuspendLayout();
                    this.sm_window.sm_toolStrip.Items.Remove(button);
                    this.sm_window.sm_toolStrip.ResumeLayout(true);
                }
            }
        }
        #endregion
    }
}
