/*
 * A dialog that shows the social map's objects, containers and relation lines as tables, one grid
 * per tab, and exports the visible grid to Word or to the clipboard. On load it collects the live,
 * non-copied objects and containers. Each tab fills its grid the first time it is selected,
 * usually on a worker thread behind a loading overlay that can cancel it. Filling builds one
 * property window per element, objects first and then the tab's dimension points or relations,
 * each kind only once per dialog; every property control then adds its columns and a row tagged
 * with the element's guid. The new-data tab instead binds a data source on the UI thread, and the
 * hypothesis tab also loads and saves a case hypothesis text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CALDARIX.Helpers;
using CALDARIX.Helpers.Interop;
using SocialMap.Core.Controls.Dialogs.Drafts;
using SocialMap.Core.Controls.Subcontrols;
using SocialMap.Core.Functions;
using SocialMap.Core.Models;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts;
using SocialMap.SocialMapPerspective2.Controls.Propertywindow.Drafts;
using SocialMap.SocialMapPerspective2.Data;
using SocialMap.SocialMapPerspective2.Interfaces;
using SocialMap.SocialMapPerspective2.Models;
using DevComponents.DotNetBar;
using CALDARIX.Controls.DotNetBar;
using CALDARIX.Controls.Forms;

namespace SocialMap.SocialMapPerspective2.Controls.Dialogs
{
    public class SM_DialogDataCollector : SM_DialogDraft, IDisposable, IxSocialMapPerspective
    {
        #region Deklarationen

        private const int IMAGECOLUMNWIDTH = 60;
        private static Color IMAGEBACKCOLOR = Color.FromArgb(255, 224, 192);
        /// <summary>
        /// The DATAGRID_* colours are applied by sm_formatDatagridView each time a tab is filled,
        /// so they override the background and row colours set for the grids in
        /// InitializeComponent.
        /// </summary>
        private static Color DATAGRID_BACKCOLOR = SystemColors.Window;
        private static Color DATAGRID_ROWCOLOR1 = SystemColors.Window;
        private static Color DATAGRID_ROWCOLOR2 = Color.WhiteSmoke;

        private DevComponents.DotNetBar.ColorScheme _sm_colorScheme;
        private MSWordWriter _wordWriter;
        /// <summary>
        /// The single worker thread that fills a grid. sm_startThread only creates a new one after
        /// sm_isThreadUseable, which aborts any live worker, so at most one is started at a time
        /// through this field.
        /// </summary>
        private System.Threading.Thread _thread;
        /// <summary>
        /// Overlay shown over the grid being filled. It is replaced on each sm_showLoadingControl
        /// call and removed by sm_hideLoadingControl or by Dispose.
        /// </summary>
        private SM_LoadingControl _loadingControl;
        /// <summary>
        /// The tab last handled by the tab handler. sm_onLoad compares it with the selected tab to
        /// decide whether it must run the handler itself.
        /// </summary>
        private SuperTabItemCALDARIX _currentTabItem;
        /// <summary>
        /// Set by sm_getObjects during sm_onLoad. Every sm_createPropertyWindowsFor* method loops
        /// over it, so it must be filled before any tab starts filling.
        /// </summary>
        private List<SM_Objekte> _objekts;
        /// <summary>
        /// Loaded once by sm_getRelations and then reused. Dispose sets it to null.
        /// </summary>
        private List<SM_RelationLine> _relations;
        /// <summary>
        /// One list shared by all tabs. sm_createPropertyWindowsForObjekts creates it, the other
        /// create methods append to it, and sm_fillDataGridView selects entries from it by the
        /// element type of each window.
        /// </summary>
        private List<SM_PropertyWindow> _propertyWindows;
        /// <summary>
        /// Lazily cached property models. The public getters below load each one once from
        /// sm_perspectiveData, and Dispose sets them to null.
        /// </summary>
        private SM_PropertyWindowModel _sm_propertyWindowContainerObjectname;
        private SM_PropertyWindowModel _sm_propertyWindowContainerText;
        private SM_PropertyWindowModel _sm_propertyWindowObjektObjectName;
        private SM_PropertyWindowModel _sm_propertyWindowObjektFirstName;
        private SM_PropertyWindowModel _sm_propertyWindowObjektLastName;
        /// <summary>
        /// Lazily built groups that prefix the dimension-point windows with identification fields;
        /// see the sm_propertyGroup* getters.
        /// </summary>
        private SM_PropertyWindowGroupData _sm_propertyGroupContainer;
        private SM_PropertyWindowGroupData _sm_propertyGroupObjekt;
        private System.ComponentModel.IContainer components;

        #region forms controls


        /// <summary>
        /// The worker is aborted before the property windows are cleared and disposed, so a running
        /// fill stops using them first. The global threading flag that sm_startThread switched off
        /// is switched back on before the base class handles the click.
        /// </summary>
        protected override bool sm_onCancelButtonClick()
        {
            sm_threadAbort();
            if (_propertyWindows != null)
            {
                for (int f = 0; f < _propertyWindows.Count; f++)
                {
                    _propertyWindows[f].sm_clearControls();
                    _propertyWindows[f].Dispose();
                }
            }
            SM_Variablen.CURRENT_USE_THREADING = true;
            return base.sm_onCancelButtonClick();
        }

        /// <summary>
        /// The order matters. The worker is stopped first, so no fill is still adding rows or cells
        /// while the grids are emptied and their components, the Word writer and the overlay are
        /// disposed. The lists and lazy fields are then released.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                sm_threadAbort();
                // All seven grids are cleared before components is disposed, so their cell values
                // can still be reached and disposed.
                sm_datagridViewClear(_dataGridView_ResultatsObjekts);
                sm_datagridViewClear(_dataGridView_DataObjekts);
                sm_datagridViewClear(_dataGridView_EventsObjekts);
                sm_datagridViewClear(_dataGridView_HypothesesObjekts);
                sm_datagridViewClear(_dataGridView_NewData);
                sm_datagridViewClear(_dataGridViewPersonData);
                sm_datagridViewClear(_dataGridViewRelationData);

                if (components != null) components.Dispose();
                if (_wordWriter != null) _wordWriter.Dispose();
                if (_loadingControl != null) _loadingControl.Dispose();
                // A second abort runs only when the thread state is exactly Running after the
                // abort request sent by sm_threadAbort above.
                if (_thread != null && _thread.ThreadState == System.Threading.ThreadState.Running) _thread.Abort();

                if (_relations != null) _relations.Clear();
                _relations = null;

                if (_objekts != null) _objekts.Clear();
                _objekts = null;

                // Each window is cleared before it is disposed, the same order used by
                // sm_onCancelButtonClick.
                if (_propertyWindows != null)
                {
                    for (int i = 0; i < _propertyWindows.Count; i++)
                    {
                        _propertyWindows[i].sm_clearControls();
                        _propertyWindows[i].Dispose();
                    }
                    _propertyWindows.Clear();
                }
                _propertyWindows = null;

                // alte Controls entfernen
                _sm_propertyGroupObjekt = null;
                _sm_propertyGroupContainer = null;
                _sm_propertyWindowObjektLastName = null;
                _sm_propertyWindowObjektFirstName = null;
                _sm_propertyWindowObjektObjectName = null;
                _sm_propertyWindowContainerText = null;
                _sm_propertyWindowContainerObjectname = null;

            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Walks every cell of the grid and disposes any IDisposable value. An Image is
        /// IDisposable, so it is disposed by the first check and then also removed from the cell by
        /// the second one. Any other disposable value stays in the cell after it is disposed.
        /// </summary>
        private void sm_datagridViewClear(DataGridView view)
        {
            for (int rows = 0; rows < view.Rows.Count; rows++)
            {
                for (int cells = 0; cells < view.Rows[rows].Cells.Count; cells++)
                {
                    // Example: a cell holding a Bitmap is disposed here and set to null below,
                    // while a cell holding a string is not touched.
                    if (view.Rows[rows].Cells[cells].Value != null && view.Rows[rows].Cells[cells].Value is IDisposable)
                    {
                        ((IDisposable)view.Rows[rows].Cells[cells].Value).Dispose();
                    }

                    if (view.Rows[rows].Cells[cells].Value != null && view.Rows[rows].Cells[cells].Value is Image)
                    {
                        view.Rows[rows].Cells[cells].Value = null;
                    }
                }
            }
        }

        /// <summary>
        /// The finalizer passes false, so only the base class runs. Grids, threads and lists are
        /// cleaned up only on an explicit Dispose.
        /// </summary>
        ~SM_DialogDataCollector()
        {
            Dispose(false);
        }

        /// <summary>
        /// The explicit IDisposable path disposes managed parts through Dispose(true) and then
        /// stops the finalizer from running a second time.
        /// </summary>
        void IDisposable.Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #region designer components

        private SM_DataGridView _dataGridViewRelationData;
        private SM_DataGridView _dataGridView_EventsObjekts;
        private SM_DataGridView _dataGridView_DataObjekts;
        private SM_DataGridView _dataGridView_ResultatsObjekts;
        private System.Windows.Forms.Panel panel1;
        private LabelCALDARIX hypothesenRichTextBoxLabel;
        /// <summary>
        /// Controls whether a text change in the case hypothesis box is saved back. The hypothesis
        /// branch of the tab handler sets it to the box's Enabled state after the text has been
        /// loaded.
        /// </summary>
        public bool sm_caseHypothesisChanged { get; set; }
        private SM_DataGridView _dataGridView_NewData;
        private SM_DataGridView _dataGridViewPersonData;
        private ButtonCALDARIX _buttonCopyToClipboard;
        private ButtonCALDARIX _buttonWordExport;
        private TabControlCALDARIX _tabControl;
        private SuperTabControlPanel _superTabControlPanelObjektsEvents;
        private SuperTabItemCALDARIX _superTabItemObjektsEvents;
        private SuperTabControlPanel _superTabControlPanelObjektsHypothesis;
        private SuperTabItemCALDARIX _superTabItemObjektsHypothesis;
        private SuperTabControlPanel superTabControlPanel3;
        private SuperTabItemCALDARIX superTabItem3;
        private SuperTabControlPanel _superTabControlPanelObjektsResults;
        private SuperTabItemCALDARIX _superTabItemObjektsResults;
        private SuperTabControlPanel _superTabControlPanelObjektsData;
        private SuperTabItemCALDARIX _superTabItemObjektsData;
        private SM_DataGridView _dataGridView_HypothesesObjekts;
        private RichTextBoxCALDARIX _richtTextBoxCaseHypothesis;
        private SuperTabControlPanel _superTabControlPanelPersons;
        private SuperTabItemCALDARIX _superTabItemPersons;
        private SuperTabControlPanel _superTabControlPanelNewData;
        private SuperTabItemCALDARIX _superTabItemNewData;
        private SuperTabControlPanel _superTabControlPanelRelationData;
        private SuperTabItemCALDARIX _superTabItemRelationData;
        private InformationPanelCALDARIX _informationPanel;




        #endregion

        #endregion

        #endregion


        /// <summary>
        /// Lower bound for the new-data tab. While it is still default(DateTime), the tab handler
        /// replaces it with the creation date of the current history entry on the first load.
        /// </summary>
        public DateTime sm_startDateTimeForNewData { get; set; }

        [Browsable(false)]
        public SM_DataGridView sm_currentDataGridView { get; private set; }

        #region interface-properties
        /// <summary>
        /// The setter stores the scheme and recolours the grid lines of all seven grids. A null
        /// scheme is stored but leaves the current colours unchanged.
        /// </summary>
        public DevComponents.DotNetBar.ColorScheme colorScheme
        {
            get { return _sm_colorScheme; }
            set
            {
                _sm_colorScheme = value;
                if (value != null)
                {
                    // The grid lines take BarBackground. When that is Color.Empty they take
                    // BarCaptionBackground instead, so an empty bar colour never reaches the
                    // grids.
                    _dataGridViewRelationData.GridColor =
                        _dataGridViewPersonData.GridColor =
                        _dataGridView_ResultatsObjekts.GridColor =
                        _dataGridView_NewData.GridColor =
                        _dataGridView_HypothesesObjekts.GridColor =
                        _dataGridView_EventsObjekts.GridColor =
                        _dataGridView_DataObjekts.GridColor =
                        (value.BarBackground == Color.Empty) ? value.BarCaptionBackground : value.BarBackground;
                }
            }
        }
        #endregion

        #region Angezeigte TabPages
        /// <summary>
        /// Properti true/false die RegisterKarte "PersonData" an/aus schalten.
        /// </summary>
        public bool sm_showPersonDataTabPage
        {
            // Each tab-visibility property forwards straight to the Visible flag of its tab item
            // and holds no state of its own.
            get { return _superTabItemPersons.Visible; }
            set { _superTabItemPersons.Visible = value; }
        }

        /// <summary>
        /// Wenn der Wert true ist wird die Registerkarte mit den Ergebnisdaten eingeblendet
        /// </summary>
        public bool SM_ShowResultTabPage
        {
            get { return _superTabItemObjektsResults.Visible; }
            set { _superTabItemObjektsResults.Visible = value; }
        }

        /// <summary>
        /// Wenn der Wert true ist wird die Registerkarte mit den Datendaten eingeblendet
        /// </summary>
        public bool SM_ShowDataTabPage
        {
            get { return _superTabItemObjektsData.Visible; }
            set { _superTabItemObjektsData.Visible = value; }
        }

        /// <summary>
        /// Wenn der Wert true ist wird die Registerkarte mit den Eventdaten eingeblendet
        /// </summary>
        public bool SM_ShowEventTabPage
        {
            get { return _superTabItemObjektsEvents.Visible; }
            set { _superTabItemObjektsEvents.Visible = value; }
        }

        /// <summary>
        /// Wenn der Wert true ist wird die Registerkarte mit den Beziehungsdaten eingeblendet
        /// </summary>
        public bool SM_ShowHypothesisForRelationTabPage
        {
            get { return _superTabItemRelationData.Visible; }
            set { _superTabItemRelationData.Visible = value; }
        }

        /// <summary>
        /// Wenn der Wert true ist wird die Registerkarte mit den Hypothesendaten eingeblendet
        /// </summary>
        public bool SM_ShowHypothesisForObjectsTabPage
        {
            get { return _superTabItemObjektsHypothesis.Visible; }
            set { _superTabItemObjektsHypothesis.Visible = value; }
        }

        /// <summary>
        /// Properti true/false die RegisterKarte "NewData" an/aus schalten.
        /// </summary>
        public bool SM_ShowNewDataTabPage
        {
            get { return _superTabItemNewData.Visible; }
            set { _superTabItemNewData.Visible = value; }
        }

        public bool SM_UseNextButton { get; set; }

        #endregion


        /// <summary>
        /// Both shortcuts return null until sm_socialmapPerspective is set. sm_startThread reads
        /// sm_workArea without a null check, so the perspective must be set before a threaded tab
        /// is selected.
        /// </summary>
        public SM_WorkArea sm_workArea
        {
            get
            {
                if (sm_socialmapPerspective != null)
                {
                    return sm_socialmapPerspective.sm_workArea;
                }
                return null;
            }
        }

        public SM_ObjectExplorer sm_objectExplorer
        {
            get
            {
                if (sm_socialmapPerspective != null)
                {
                    return sm_socialmapPerspective.sm_objectExplorer;
                }
                return null;
            }
        }

        private Hashtable _LetzteAngeklickteZeile = new Hashtable();


        /// <summary>
        /// Language files are registered before InitializeComponent builds the controls, and the
        /// persons tab icon is scaled afterwards, once the designer has assigned it.
        /// </summary>
        public SM_DialogDataCollector()
        {
            sm_addLanguageFile("SocialMap.Core.Controls.Dialogs.SM_DialogDataCollector.lang.xml");
            sm_addLanguageFile("SocialMap.Controls.SM_SocialMapMainWindow.Mainmenu.Edit.lang.xml");
            sm_addLanguageFile("SocialMap.Core.Controls.Maincontrols.SM_Objects.Object.lang.xml");
            sm_addLanguageFile("SocialMap.Core.Controls.Maincontrols.SM_Objects.Object.Groups.lang.xml");
            sm_addLanguageFile("SocialMap.Core.Controls.Maincontrols.SM_Objects.Pet.lang.xml");
            sm_addLanguageFile("SocialMap.Core.Controls.Maincontrols.SM_Objects.Container.lang.xml");
            sm_addLanguageFile("SocialMap.Core.Controls.Maincontrols.SM_Objects.Helper.lang.xml");
            sm_addLanguageFile("SocialMap.Core.Controls.Maincontrols.SM_Objects.deathbirth.lang.xml");
            sm_addLanguageFile("SocialMap.Core.Controls.Maincontrols.SM_Objects.Expecting.lang.xml");
            sm_addLanguageFile("SocialMap.Core.Controls.Maincontrols.SM_Objects.Container.DimensionPoints.lang.xml");
            sm_addLanguageFile("SocialMap.Core.Controls.Maincontrols.SM_Objects.Object.DimensionPoints.lang.xml");
            sm_addLanguageFile("SocialMap.Core.Controls.Maincontrols.SM_RelationLine.DimensionPoints.lang.xml");
            sm_addLanguageFile("SocialMap.Core.Controls.Maincontrols.SM_Objects.Helper.DimensionPoints.lang.xml");

            InitializeComponent();

            if (_superTabItemPersons.Image != null)
            {
                // The resource image is scaled to 16 by 16 pixels to match the other tab icons.
                _superTabItemPersons.Image = CALDARIX.Functions.GraphicFunctions.getResizedImage(_superTabItemPersons.Image, 16, 16, true);
            }
        }

        /// <summary>
        /// Prepares a grid for filling by property controls. Columns are created by the controls
        /// themselves, so automatic generation is turned off. The row colours are swapped in name:
        /// sm_rowColor2 gets Window and sm_rowColor1 gets WhiteSmoke.
        /// </summary>
        private void sm_formatDatagridView(SM_DataGridView view)
        {
            view.sm_synchoniseWithDataTable = false;
            view.AutoGenerateColumns = false;
            view.sm_window = sm_window;
            view.BackgroundColor = DATAGRID_BACKCOLOR;
            view.sm_rowColor2 = DATAGRID_ROWCOLOR1;
            view.sm_rowColor1 = DATAGRID_ROWCOLOR2;
        }

        #region private methods

        /// <summary>
        /// Fills the persons grid with one row per object or container property window. Unlike the
        /// dimension-point tabs, it drives no progress bar.
        /// </summary>
        private void sm_fillPersonData()
        {
            try
            {
                sm_formatDatagridView(_dataGridViewPersonData);
                // Wrapping and row auto-sizing are set before rows are added, so long texts grow
                // the row instead of being cut off.
                _dataGridViewPersonData.DefaultCellStyle.WrapMode =DataGridViewTriState.True; // Beginnt einen neuen Abschnitt mit einem Zeilenumbruch, wenn der gesamte Text der bisher abgeschlossenen Abschnitte zur Spalte passt.
                _dataGridViewPersonData.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells; // Passt die Zeilenhöhe automatisch an, sobald sich die Zellenwerte ändern, sodass alle in allen Zeilen eingegebenen Werte in den Zellen vollständig angezeigt werden.

                sm_createPropertyWindowsForObjekts();
                // Only windows whose clicked element has type objekt are used, so container
                // windows do not appear in this grid.
                sm_fillDataGridView(_dataGridViewPersonData, SM_ElementTypes.objekt);

                // When run on the worker thread, showing the grid and removing the overlay are
                // marshalled to the grid's UI thread. When run synchronously, they run directly.
                if (_dataGridViewPersonData.InvokeRequired)
                {
                    _dataGridViewPersonData.Invoke((MethodInvoker)delegate
                    {
                        _dataGridViewPersonData.Visible = true;
                        sm_hideLoadingControl();
                    });
                }
                else
                {
                    _dataGridViewPersonData.Visible = true;
                    sm_hideLoadingControl();
                }

            }
            catch (System.Threading.ThreadAbortException ex)
            {
                // An abort from the cancel path only gets logged here. The runtime raises the
                // abort again when the catch block ends.
                DebugLogbook.write(ex);
            }
        }

        /// <summary>
        /// Fills the events grid in six progress steps. It creates object windows and event
        /// windows, then adds rows for object events followed by container events into the same
        /// grid, and finally sizes the columns and shows the grid.
        /// </summary>
        private void sm_fillDimensionPointEvents()
        {
            try
            {
                // The count of 6 matches the six step calls below, so the bar reaches its end
                // exactly when the layout delegate has been handed over.
                sm_progressBar.start(6, "datacollectorinit");

                sm_formatDatagridView(_dataGridView_EventsObjekts);

                sm_progressBar.step("datacollectorinit");
                #region KATEGORIE OBJEKTE
                sm_createPropertyWindowsForObjekts();
                #endregion

                sm_progressBar.step("datacollectorinit");
                #region EVENT DIMENSIONPOINTS
                sm_createPropertyWindowsForEvents();
                sm_progressBar.step("datacollectorinit");
                // Both calls write into the same grid. Object-event rows come first and
                // container-event rows follow, each adding whatever columns its controls need.
                sm_fillDataGridView(_dataGridView_EventsObjekts, SM_ElementTypes.objects_events);
                #endregion
                sm_progressBar.step("datacollectorinit");

                #region EVENT CONTAINERS
                sm_fillDataGridView(_dataGridView_EventsObjekts, SM_ElementTypes.container_events);
                #endregion
                sm_progressBar.step("datacollectorinit");

                // Only the events grid gets this handler. It copies an edited value to the rows
                // for the same element in the other dimension-point grids.
                _dataGridView_EventsObjekts.CellValueChanged += new DataGridViewCellEventHandler(EventHandler_DataGridView_CellValueChanged);

                // The closing layout steps run through the grid's execute with a MethodInvoker:
                // the columns are sized, the grid is shown and the overlay is removed.
                _dataGridView_EventsObjekts.execute((MethodInvoker)delegate
                {
                    // Columns are first sized to their displayed cells, and then the last column
                    // is set to fill the remaining width and wrap its text.
                    _dataGridView_EventsObjekts.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.DisplayedCells);
                    if (_dataGridView_EventsObjekts.Columns.Count > 0)
                    {
                        _dataGridView_EventsObjekts.Columns[_dataGridView_EventsObjekts.Columns.Count - 1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                        _dataGridView_EventsObjekts.Columns[_dataGridView_EventsObjekts.Columns.Count - 1].DefaultCellStyle.WrapMode = DataGridViewTriState.True;
                    }
                    _dataGridView_EventsObjekts.Visible = true;
                    sm_hideLoadingControl();
                });
                sm_progressBar.step("datacollectorinit");
            }
            catch (System.Threading.ThreadAbortException ex)
            {
                DebugLogbook.write(ex);
            }
            finally
            {
                // The progress bar is ended on success, on abort and on any other exit, so a
                // cancelled fill does not leave it running.
                sm_progressBar.end("datacollectorinit");
            }
        }

        /// <summary>
        /// Fills the hypothesis grid in the same six steps as the events grid, using hypothesis
        /// dimension points for objects and then for containers.
        /// </summary>
        private void sm_fillDimensionPointHypothesis()
        {
            try
            {
                sm_progressBar.start(6, "datacollectorinit");

                sm_formatDatagridView(_dataGridView_HypothesesObjekts);

                sm_progressBar.step("datacollectorinit");
                #region KATEGORIE OBJEKTE
                sm_createPropertyWindowsForObjekts();
                #endregion

                sm_progressBar.step("datacollectorinit");
                #region HYPOTHESEN DIMENSIONPOINTS
                sm_createPropertyWindowsForHypothesis();
                sm_progressBar.step("datacollectorinit");
                sm_fillDataGridView(_dataGridView_HypothesesObjekts, SM_ElementTypes.objects_hypothesis);
                #endregion
                sm_progressBar.step("datacollectorinit");

                #region HYPOTHESEN CONTAINERS
                sm_fillDataGridView(_dataGridView_HypothesesObjekts, SM_ElementTypes.container_hypothesis);
                #endregion
                sm_progressBar.step("datacollectorinit");

                _dataGridView_HypothesesObjekts.execute((MethodInvoker)delegate
                {
                    _dataGridView_HypothesesObjekts.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.DisplayedCells);
                    if (_dataGridView_HypothesesObjekts.Columns.Count > 0)
                    {
                        _dataGridView_HypothesesObjekts.Columns[_dataGridView_HypothesesObjekts.Columns.Count - 1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                        _dataGridView_HypothesesObjekts.Columns[_dataGridView_HypothesesObjekts.Columns.Count - 1].DefaultCellStyle.WrapMode = DataGridViewTriState.True;
                    }
                    _dataGridView_HypothesesObjekts.Visible = true;
                    sm_hideLoadingControl();
                });
                sm_progressBar.step("datacollectorinit");
            }
            catch (System.Threading.ThreadAbortException ex)
            {
                DebugLogbook.write(ex);
            }
            finally
            {
                sm_progressBar.end("datacollectorinit");
            }
        }

        /// <summary>
        /// Fills the results grid in six steps like the other dimension-point tabs. Unlike them,
        /// its final delegate only shows the grid and removes the overlay, without resizing
        /// columns.
        /// </summary>
        private void sm_fillDimensionPointResults()
        {
            try
            {
                sm_progressBar.start(6, "datacollectorinit");
                sm_formatDatagridView(_dataGridView_ResultatsObjekts);

                sm_progressBar.step("datacollectorinit");
                sm_createPropertyWindowsForObjekts();

                sm_progressBar.step("datacollectorinit");
                #region Results DimensionPoints
                sm_createPropertyWindowsForResults();
                sm_progressBar.step("datacollectorinit");
                sm_fillDataGridView(_dataGridView_ResultatsObjekts, SM_ElementTypes.objects_results);
                #endregion

                sm_progressBar.step("datacollectorinit");
                #region Results Conatiners
                sm_fillDataGridView(_dataGridView_ResultatsObjekts, SM_ElementTypes.container_results);
                #endregion
                sm_progressBar.step("datacollectorinit");

                _dataGridView_ResultatsObjekts.execute((MethodInvoker)delegate
                {
                    _dataGridView_ResultatsObjekts.Visible = true;
                    sm_hideLoadingControl();
                });
                sm_progressBar.step("datacollectorinit");
            }
            catch (System.Threading.ThreadAbortException ex)
            {
                DebugLogbook.write(ex);
            }
            finally
            {
                sm_progressBar.end("datacollectorinit");
            }
        }

        /// <summary>
        /// Fills the data grid in six steps: object windows, data windows, object data rows,
        /// container data rows, and then column sizing and display.
        /// </summary>
        private void sm_fillDimensionPointDataGrid()
        {
            try
            {
                sm_progressBar.start(6, "datacollectorinit");
                sm_formatDatagridView(_dataGridView_DataObjekts);

                sm_progressBar.step("datacollectorinit");
                #region KATEGORIE OBJEKTE
                sm_createPropertyWindowsForObjekts();
                #endregion

                sm_progressBar.step("datacollectorinit");
                #region DATEN DIMENSIONPOINTS
                sm_createPropertyWindowsForData();
                sm_progressBar.step("datacollectorinit");
                sm_fillDataGridView(_dataGridView_DataObjekts, SM_ElementTypes.objects_data);
                #endregion

                sm_progressBar.step("datacollectorinit");
                #region DATEN CONTAINERS
                sm_fillDataGridView(_dataGridView_DataObjekts, SM_ElementTypes.container_data);
                #endregion
                sm_progressBar.step("datacollectorinit");

                _dataGridView_DataObjekts.execute((MethodInvoker)delegate
                {
                    _dataGridView_DataObjekts.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.DisplayedCells);
                    if (_dataGridView_DataObjekts.Columns.Count > 0)
                    {
                        _dataGridView_DataObjekts.Columns[_dataGridView_DataObjekts.Columns.Count - 1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                        _dataGridView_DataObjekts.Columns[_dataGridView_DataObjekts.Columns.Count - 1].DefaultCellStyle.WrapMode = DataGridViewTriState.True;
                    }
                    _dataGridView_DataObjekts.Visible = true;
                    sm_hideLoadingControl();
                });
                sm_progressBar.step("datacollectorinit");
            }
            catch (System.Threading.ThreadAbortException ex)
            {
                DebugLogbook.write(ex);
            }
            finally
            {
                sm_progressBar.end("datacollectorinit");
            }
        }

        /// <summary>
        /// ermittelt die Daten der Linien.
        /// Also die Hilfspunkte von Zeit, Ort, Topic, etc.
        /// </summary>
        private void sm_fillRelationDataGrid()
        {
            try
            {
                // The relation tab uses five steps, matching the five step calls below.
                sm_progressBar.start(5, "datacollectorinit");
                // Relations are loaded first. The object windows must then exist, because
                // sm_createPropertyWindowsForObjekts creates the _propertyWindows list that the
                // relation windows are appended to.
                sm_getRelations();
                sm_createPropertyWindowsForObjekts();

                sm_progressBar.step("datacollectorinit");
                sm_formatDatagridView(_dataGridViewRelationData);

                sm_progressBar.step("datacollectorinit");
                sm_createPropertyWindowsForRelations();

                sm_progressBar.step("datacollectorinit");
                // Only windows whose element type is linie are turned into rows here.
                sm_fillDataGridView(_dataGridViewRelationData, SM_ElementTypes.linie);

                sm_progressBar.step("datacollectorinit");
                _dataGridViewRelationData.execute((MethodInvoker)delegate
                {
                    _dataGridViewRelationData.Visible = true;
                    sm_hideLoadingControl();
                });
                sm_progressBar.step("datacollectorinit");
            }
            catch (System.Threading.ThreadAbortException ex)
            {
                DebugLogbook.write(ex);
            }
            finally
            {
                sm_progressBar.end("datacollectorinit");
            }
        }

        /// <summary>
        /// Runs a fill method either on a new worker or synchronously. When threading is allowed
        /// and sm_isThreadUseable succeeds, the grid is hidden behind an overlay and the worker is
        /// started. When sm_isThreadUseable fails, nothing is filled; the grid keeps zero rows, so
        /// selecting the tab again retries.
        /// </summary>
        private void sm_startThread(SM_DataGridView view, System.Threading.ThreadStart threadargs, SM_LoadingStyle style)
        {
            if (sm_workArea.sm_allowThreading)
            {
                if (sm_isThreadUseable())
                {
                    sm_showLoadingControl(view.Parent, style);
                    view.Visible = false;
                    // This global flag stays off until sm_onCancelButtonClick sets it back to
                    // true.
                    SM_Variablen.CURRENT_USE_THREADING = false;

                    _thread = new System.Threading.Thread(threadargs);
                    _thread.Name = "CreatePropertyWindowEntries";
                    _thread.Priority = System.Threading.ThreadPriority.AboveNormal;
                    _thread.Start();
                }
            }
            else
            {
                // Without threading, the fill runs on the calling UI thread. No overlay is shown,
                // and the grid stays visible while it fills.
                threadargs.Invoke();
            }
        }

        /// <summary>
        /// Falls ein Thread am laufen ist wird geprüft ob dieser in einen neuen Thread gesetzt werden darf.
        /// Wenn ja wird der alte Thread beendet, wenn nicht wird false gesetzt.
        /// </summary>
        public bool sm_isThreadUseable()
        {
            // A missing worker is always usable. Otherwise the worker is aborted, and the method
            // returns false only if its state is still exactly Running afterwards.
            if (_thread == null)
            {
                return true;
            }

            sm_threadAbort();
            return !(_thread.ThreadState == System.Threading.ThreadState.Running);
        }

        /// <summary>
        /// wenn der Thread läuft wird er beendet
        /// </summary>
        private void sm_threadAbort()
        {
            // Does nothing when no worker has been created, or when the last one has already
            // ended.
            if (_thread == null)
            {
                return;
            }

            // Every thread that is still alive is aborted, including one that is blocked or
            // waiting, for example inside Invoke.
            if (_thread.IsAlive)
            {
                try
                {
                    // No Join: the aborted thread's finally ends the progress bar through Invoke
                    // on this UI thread, so joining here would wait forever. After the abort it
                    // only runs its catch and finally, which touch no grid or property window.
                    _thread.Abort("UserCancel");
                }
                catch (System.Threading.ThreadAbortException ex)
                {
                    // This catch only sees an abort raised on the calling thread itself, which
                    // happens when the worker aborts itself. The error is shown and logged.
                    SM_MessageBoxFunctions.showMessageBox(ex, true);
                    DebugLogbook.write(ex);
                }
            }
        }

        /// <summary>
        /// Replaces any previous overlay with a new one in the given parent. Its cancel event is
        /// wired to EventHandler_CancelThread. A null parent means no overlay is shown.
        /// </summary>
        private void sm_showLoadingControl(Control parent, SM_LoadingStyle style)
        {
            if (parent == null)
            {
                return;
            }

            if (_loadingControl != null)
            {
                _loadingControl.Dispose();
            }

            _loadingControl = new SM_LoadingControl(style, new SM_CancelLoadingControl(EventHandler_CancelThread));
            parent.Controls.Add(_loadingControl);
            // Both Update calls repaint at once, so the overlay is visible before the fill starts
            // or blocks the UI thread.
            parent.Update();
            _loadingControl.Update();
        }

        /// <summary>
        /// Called from the overlay's cancel action. The worker is aborted and the overlay is
        /// removed at once, without waiting for the worker to end.
        /// </summary>
        private void EventHandler_CancelThread(object sender, EventArgs e)
        {
            sm_threadAbort();
            sm_hideLoadingControl();
        }

        /// <summary>
        /// Both buttons get the same state, and that state is returned. Example: enable true with
        /// an enabled grid of 0 rows gives false, and 3 rows gives true. Passing false never reads
        /// sm_currentDataGridView; passing true needs it to be non-null.
        /// </summary>
        public bool sm_checkExportButtons(bool enable)
        {
            return _buttonWordExport.Enabled = _buttonCopyToClipboard.Enabled = enable && sm_currentDataGridView.Enabled && sm_currentDataGridView.Rows.Count > 0;
        }

        private void sm_hideLoadingControl()
        {
            if (_loadingControl != null)
            {
                // The cancel handler is detached before disposal, so the disposed overlay no
                // longer calls back into this dialog. The export buttons are then re-checked,
                // since the grid may now have rows.
                _loadingControl.sm_canceled -= EventHandler_CancelThread;
                _loadingControl.Dispose();
                sm_checkExportButtons(true);
            }
            _loadingControl = null;
        }
        #endregion

        #region others sm_ methods

        #region sm_getObjects()
        /// <summary>
        /// Rebuilds _objekts on each call from the perspective's object list. It throws when no
        /// perspective data is available, which happens when sm_socialmapPerspective is not set.
        /// </summary>
        public void sm_getObjects()
        {
            if (sm_perspectiveData == null)
            {
                throw new NullReferenceException("the core is null");
            }

            // Keeps only non-null originals that are alive and have type objekt or container.
            // Copies and removed elements never get a row.
            _objekts = sm_perspectiveData.sm_objektsData.sm_objekts.FindAll(o =>
            {
                return o != null && !o.sm_isCopy && o.sm_isalive
                    && (o.sm_elementType == SM_ElementTypes.objekt
                        || o.sm_elementType == SM_ElementTypes.container);
            });
        }

        /// <summary>
        /// Everything data-related in this dialog goes through this property. It must be set before
        /// the dialog loads.
        /// </summary>
        public SM_SocialMapPerspective2 sm_socialmapPerspective { get; set; }

        public SM_SocialMapPerspectiveData sm_perspectiveData
        {
            get
            {
                if (sm_socialmapPerspective != null)
                {
                    return sm_socialmapPerspective.sm_perspectiveData;
                }
                else
                {
                    return null;
                }
            }
        }
        #endregion

        #region sm_getRelations()
        /// <summary>
        /// Loads the relation lines once. Later calls return the cached list, so lines added after
        /// the first load are not picked up.
        /// </summary>
        public void sm_getRelations()
        {
            if (_relations != null)
            {
                return;
            }

            if (sm_perspectiveData == null)
            {
                throw new NullReferenceException("the core is null");
            }

            // Keeps only non-null, alive relation lines that are not copies.
            _relations = sm_perspectiveData.sm_relationLineData.sm_relationLines.FindAll(r =>
            {
                return r != null && !r.sm_isCopy && r.sm_isalive;
            });
        }
        #endregion

        #region properties

        #region ObjekteName/Group
        public SM_PropertyWindowModel sm_propertyWindowContainerObjectname
        {
            get
            {
                // Loaded by its fixed key on first access and cached until Dispose. The other
                // model getters below work the same way, and all of them need sm_perspectiveData
                // to be non-null.
                if (_sm_propertyWindowContainerObjectname == null)
                {
                    _sm_propertyWindowContainerObjectname = sm_perspectiveData.sm_getPropertyWindowData("96cd1b24-6c1e-473d-8b50-172530299807");
                }
                return _sm_propertyWindowContainerObjectname;
            }
        }
        #endregion
        #region ObjekteText
        public SM_PropertyWindowModel sm_propertyWindowContainerText
        {
            get
            {
                if (_sm_propertyWindowContainerText == null)
                {
                    _sm_propertyWindowContainerText = sm_perspectiveData.sm_getPropertyWindowData("cec9e028-f2a6-4d7b-976a-e575a1e9aad2");
                }
                return _sm_propertyWindowContainerText;
            }
        }
        #endregion
        #region ObjekteObjectName
        public SM_PropertyWindowModel sm_propertyWindowObjektObjectName
        {
            get
            {
                if (_sm_propertyWindowObjektObjectName == null)
                {
                    _sm_propertyWindowObjektObjectName = sm_perspectiveData.sm_getPropertyWindowData("2a155d76-87e5-44aa-b11d-85aa9c147b32");
                }
                return _sm_propertyWindowObjektObjectName;
            }
        }
        #endregion
        #region ObjekteFirstname
        public SM_PropertyWindowModel sm_propertyWindowObjektFirstName
        {
            get
            {
                if (_sm_propertyWindowObjektFirstName == null)
                {
                    _sm_propertyWindowObjektFirstName = sm_perspectiveData.sm_getPropertyWindowData("1f57cd62-630e-4748-8664-85503f18807b");
                }
                return _sm_propertyWindowObjektFirstName;
            }
        }
        #endregion
        #region ObjekteLastName

        public SM_PropertyWindowModel sm_propertyWindowObjektLastName
        {
            get
            {
                if (_sm_propertyWindowObjektLastName == null)
                {
                    _sm_propertyWindowObjektLastName = sm_perspectiveData.sm_getPropertyWindowData("712c4321-8641-4c27-b48b-9a92dfb9bf65");
                }
                return _sm_propertyWindowObjektLastName;
            }
        }
        #endregion
        #region ObjekteIdentifikation Container
        public SM_PropertyWindowGroupData sm_propertyGroupContainer
        {
            get
            {
                if (_sm_propertyGroupContainer == null)
                {
                    // Built once with a new guid and order 0. It holds the container object name
                    // and text models, in that order, and is inserted ahead of each
                    // dimension-point window's own groups.
                    _sm_propertyGroupContainer = new SM_PropertyWindowGroupData();
                    _sm_propertyGroupContainer.sm_elementType = SM_ElementTypes.container;
                    _sm_propertyGroupContainer.sm_guid = Guid.NewGuid().ToString();
                    _sm_propertyGroupContainer.sm_order = 0;
                    _sm_propertyGroupContainer.sm_controlslist.Add(sm_propertyWindowContainerObjectname);
                    _sm_propertyGroupContainer.sm_controlslist.Add(sm_propertyWindowContainerText);
                }
                return _sm_propertyGroupContainer;
            }
        }
        #endregion
        #region ObjekteIdentifikation Objekt
        public SM_PropertyWindowGroupData sm_propertyGroupObjekt
        {
            get
            {
                if (_sm_propertyGroupObjekt == null)
                {
                    // Built once like the container group. It holds the object name, first name
                    // and last name models, in that order.
                    _sm_propertyGroupObjekt = new SM_PropertyWindowGroupData();
                    _sm_propertyGroupObjekt.sm_elementType = SM_ElementTypes.container;
                    _sm_propertyGroupObjekt.sm_guid = Guid.NewGuid().ToString();
                    _sm_propertyGroupObjekt.sm_order = 0;
                    _sm_propertyGroupObjekt.sm_controlslist.Add(sm_propertyWindowObjektObjectName);
                    _sm_propertyGroupObjekt.sm_controlslist.Add(sm_propertyWindowObjektFirstName);
                    _sm_propertyGroupObjekt.sm_controlslist.Add(sm_propertyWindowObjektLastName);
                }
                return _sm_propertyGroupObjekt;
            }
        }
        #endregion

        /// <summary>
        /// Each sm_createPropertyWindowsFor* method is guarded by its own Done flag, so it runs
        /// once per dialog; refilling a tab cannot add duplicate windows. The flag is set before
        /// the work starts, so an aborted run is not repeated.
        /// </summary>
        private bool _sm_createPropertyWindowsForDataDone = false;
        private void sm_createPropertyWindowsForData()
        {
            if (_sm_createPropertyWindowsForDataDone) { return; }
            _sm_createPropertyWindowsForDataDone = true;

            // Appends to _propertyWindows and reads _objekts, so
            // sm_createPropertyWindowsForObjekts and sm_getObjects must have run; every fill
            // method calls the object step first. Objects without a data dimension point are
            // skipped.
            for (int o = 0; o < _objekts.Count; o++)
            {
                if (_objekts[o].SM_DimensionsPunkt_Data != null)
                {
                    _propertyWindows.Add(sm_createPropertyWindow(_objekts[o].SM_DimensionsPunkt_Data, SM_Position.Start, sm_propertyGroupObjekt, sm_propertyGroupContainer));
                }
            }
        }

        private bool _sm_createPropertyWindowsForRelationsDone = false;
        /// <summary>
        /// Builds one window per relation line. Each window shows the groups of the start point,
        /// then those of the end point, and then the line's own groups.
        /// </summary>
        private void sm_createPropertyWindowsForRelations()
        {
            if (_sm_createPropertyWindowsForRelationsDone) { return; }
            _sm_createPropertyWindowsForRelationsDone = true;

            for (int r = 0; r < _relations.Count; r++)
            {
                if (_relations[r] != null)
                {
                    // A null start or end point gives an empty list, so a line missing one end
                    // still gets a window with the other end's groups.
                    List<SM_PropertyWindowGroupData> startp = sm_getPropertyWindowData(_relations[r].sm_startDimensionPoint);
                    List<SM_PropertyWindowGroupData> endp = sm_getPropertyWindowData(_relations[r].sm_endDimensionsPoint);

                    // verschieben der anzuzeigenden Controls, dann werden sie im Dialog unten sortiert angezeigt.
                    for (int s = 0; s < startp.Count; s++)
                    {
                        // Example: a start group with order 3 becomes 1003 and an end group with
                        // order 3 becomes 1004. The shift changes sm_order on the group objects
                        // that sm_getProperties returned.
                        startp[s].sm_order = startp[s].sm_order + 1000;
                    }
                    for (int e = 0; e < endp.Count; e++)
                    {
                        endp[e].sm_order = endp[e].sm_order + 1001;
                    }

                    startp.AddRange(endp);
                    // Position End appends the collected point groups after the line's own groups
                    // in sm_createPropertyWindow.
                    _propertyWindows.Add(sm_createPropertyWindow(_relations[r], SM_Position.End, startp.ToArray()));
                }
            }
        }

        private bool _sm_createPropertyWindowsForEventsDone = false;
        private void sm_createPropertyWindowsForEvents()
        {
            if (_sm_createPropertyWindowsForEventsDone) { return; }
            _sm_createPropertyWindowsForEventsDone = true;

            for (int o = 0; o < _objekts.Count; o++)
            {
                if (_objekts[o].SM_DimensionsPunkt_Events != null)
                {
                    _propertyWindows.Add(sm_createPropertyWindow(_objekts[o].SM_DimensionsPunkt_Events, SM_Position.Start, sm_propertyGroupObjekt, sm_propertyGroupContainer));
                }
            }

        }

        private bool _sm_createPropertyWindowsForResultsDone = false;
        private void sm_createPropertyWindowsForResults()
        {
            if (_sm_createPropertyWindowsForResultsDone) { return; }
            _sm_createPropertyWindowsForResultsDone = true;

            for (int o = 0; o < _objekts.Count; o++)
            {
                if (_objekts[o].SM_DimensionsPunkt_Results != null)
                {
                    _propertyWindows.Add(sm_createPropertyWindow(_objekts[o].SM_DimensionsPunkt_Results, SM_Position.Start, sm_propertyGroupObjekt, sm_propertyGroupContainer));
                }
            }

        }

        private bool _sm_createPropertyWindowsForObjektsDone = false;
        /// <summary>
        /// Must run before the other create methods. It is the only place that creates the
        /// _propertyWindows list, and it adds one window per object or container with just that
        /// element's own groups.
        /// </summary>
        private void sm_createPropertyWindowsForObjekts()
        {
            if (_sm_createPropertyWindowsForObjektsDone) { return; }
            _sm_createPropertyWindowsForObjektsDone = true;

            _propertyWindows = new List<SM_PropertyWindow>();

            for (int o = 0; o < _objekts.Count; o++)
            {
                // No additional groups are passed, so sm_createPropertyWindow takes the branch
                // that lets the window pick its own controls for the element.
                _propertyWindows.Add(sm_createPropertyWindow(_objekts[o], SM_Position.End));
            }
        }

        private bool _sm_createPropertyWindowsForHypothesisDone = false;
        private void sm_createPropertyWindowsForHypothesis()
        {
            if (_sm_createPropertyWindowsForHypothesisDone) { return; }
            _sm_createPropertyWindowsForHypothesisDone = true;

            for (int o = 0; o < _objekts.Count; o++)
            {
                if (_objekts[o].SM_DimensionsPunkt_Hypothesis != null)
                {
                    _propertyWindows.Add(sm_createPropertyWindow(_objekts[o].SM_DimensionsPunkt_Hypothesis, SM_Position.Start, sm_propertyGroupObjekt, sm_propertyGroupContainer));
                }
            }
        }

        /// <summary>
        /// Tells sm_createPropertyWindow whether the extra groups go before or after the element's
        /// own property groups.
        /// </summary>
        private enum SM_Position
        {
            Start = 0,
            End = 1,
        }
        /// <summary>
        /// Creates a property window for one element. With extra groups, it merges them with the
        /// element's groups as chosen by the position. Without extra groups, the window gets only
        /// the element.
        /// </summary>
        private SM_PropertyWindow sm_createPropertyWindow(SM_SocialMapElementDraft smed, SM_Position PositionForAdditionControl, params SM_PropertyWindowGroupData[] AdditionalControls)
        {
            SM_PropertyWindow propwin = new SM_PropertyWindow();
            // The window name is the element's guid. Rows are tagged with the same guid, which
            // lets the cell-change handler find an element's rows in the other grids.
            propwin.Name = smed.sm_guid; // jetzt geht die zuordnung mit SocialmapID
            propwin.sm_socialmapPerspective = this.sm_socialmapPerspective;
            propwin.sm_window = sm_window;
            if (AdditionalControls != null && AdditionalControls.Length > 0)
            {
                List<SM_PropertyWindowGroupData> sm_controls = sm_getPropertyWindowData(smed);
                if (PositionForAdditionControl == SM_Position.Start)
                {
                    for (int nc = 0; nc < AdditionalControls.Length; nc++)
                    {
                        // Inserting each group at index 0 reverses their order. For example,
                        // (groupObjekt, groupContainer) ends up as container group, object group,
                        // and then the element's own groups.
                        sm_controls.Insert(0, AdditionalControls[nc]);
                    }
                }
                else
                {
                    // Position End keeps the extra groups in the order they were passed, after the
                    // element's groups.
                    sm_controls.AddRange(AdditionalControls);
                }

                propwin.sm_setControls(sm_controls, smed);
                sm_controls = null;
            }
            else
            {
                propwin.sm_setControls(smed);
            }
            return propwin;
        }

        #region sm_getPropertyWindowData
        /// <summary>
        /// Returns the property groups for the element's type using the SocialMapSmart selector. A
        /// null element gives an empty list, so callers can merge the result without checking.
        /// </summary>
        private List<SM_PropertyWindowGroupData> sm_getPropertyWindowData(SM_SocialMapElementDraft smed)
        {
            if (smed == null)
            {
                return new List<SM_PropertyWindowGroupData>();
            }
            return sm_perspectiveData.sm_getProperties(smed.sm_elementType, SM_PropertywindowDataSelector.SocialMapSmart);
        }
        #endregion

        #region sm_fillDataGridView

        /// <summary>
        /// this method wis called from the thread
        /// </summary>
        private void sm_fillDataGridView(SM_DataGridView view, SM_ElementTypes type)
        {
            // Matches windows by the element type of their clicked element. For each match it
            // first lets the window's controls create columns, then adds that element's row.
            for (int n = 0; n < _propertyWindows.Count; n++)
            {
                if (_propertyWindows[n].sm_clickedElement.sm_elementType == type)
                {
                    sm_createGridColumns(view, _propertyWindows[n]);
                    sm_fillDataGridView(view, _propertyWindows[n]);
                }
            }
        }

        /// <summary>
        /// this method wis called from the thread
        /// </summary>
        public void sm_fillDataGridView(SM_DataGridView view, SM_PropertyWindow propwin)
        {
            // Adds one row for a window. A grid without columns is left untouched, so a window
            // whose controls created no column adds nothing.
            if (view.Columns.Count == 0) { return; }
            view.RowTemplate.MinimumHeight = 25;
            int zeile = -1;

            // The row is added on the grid's own thread. When called from the worker, Invoke
            // blocks until the row exists, so the index is valid for the lines below.
            if (view.InvokeRequired)
            {
                view.Invoke((MethodInvoker)delegate
                {
                    zeile = view.Rows.Add();
                });
            }
            else
            {
                zeile = view.Rows.Add();
            }

            // The index stays -1 only if the row was never added, and then filling stops with an
            // exception.
            if (zeile == -1) { throw new Exception("error in threading"); }
            // The guid tag links this row to its element. The cell-change handler compares these
            // tags across grids.
            view.Rows[zeile].Tag = propwin.sm_clickedElement.sm_guid;
            for (int i = 0; i < propwin.sm_controls.Count; i++)
            {
                // Each property control writes its own cells into the new row.
                propwin.sm_controls[i].sm_fillToDataGridView(view, zeile);
            }
        }

        private void sm_createGridColumns(SM_DataGridView view, SM_PropertyWindow propwin)
        {
            if (propwin == null || propwin.sm_controls == null)
            {
                return;
            }

            for (int n = 0; n < propwin.sm_controls.Count; n++)
            {
                propwin.sm_controls[n].sm_createColumnInDataGridView(view);
            }

        }
        #endregion
        #endregion

        #endregion


        #region initialisierung

        #region InitializeComponent()

        /// <summary>
        /// Builds the dialog: seven grids, each docked in its own tab panel, with the hypothesis
        /// panel also holding a rich text box below its grid; two export buttons; an information
        /// panel; and the inherited cancel button relabelled as close. It wires the tab change, the
        /// button clicks, the hypothesis text change and cell clicks on six of the grids.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SM_DialogDataCollector));
            this._dataGridViewRelationData = new SM_DataGridView(this.components);
            this._dataGridView_EventsObjekts = new SM_DataGridView(this.components);
            this._dataGridView_DataObjekts = new SM_DataGridView(this.components);
            this._dataGridView_ResultatsObjekts = new SM_DataGridView(this.components);
            this._dataGridView_HypothesesObjekts = new SM_DataGridView(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this._richtTextBoxCaseHypothesis = new RichTextBoxCALDARIX(this.components);
            this.hypothesenRichTextBoxLabel = new CALDARIX.Controls.Forms.LabelCALDARIX(this.components);
            this._dataGridView_NewData = new SM_DataGridView(this.components);
            this._dataGridViewPersonData = new SM_DataGridView(this.components);
            this._buttonCopyToClipboard = new ButtonCALDARIX(this.components);
            this._buttonWordExport = new ButtonCALDARIX(this.components);
            this._tabControl = new TabControlCALDARIX(this.components);
            this._superTabControlPanelNewData = new SuperTabControlPanel();
            this._superTabItemNewData = new SuperTabItemCALDARIX(this.components);
            this._superTabControlPanelRelationData = new SuperTabControlPanel();
            this._superTabItemRelationData = new SuperTabItemCALDARIX(this.components);
            this._superTabControlPanelPersons = new SuperTabControlPanel();
            this._superTabItemPersons = new SuperTabItemCALDARIX(this.components);
            this._superTabControlPanelObjektsEvents = new SuperTabControlPanel();
            this._superTabItemObjektsEvents = new SuperTabItemCALDARIX(this.components);
            this._superTabControlPanelObjektsHypothesis = new SuperTabControlPanel();
            this._superTabItemObjektsHypothesis = new SuperTabItemCALDARIX(this.components);
            this._superTabControlPanelObjektsData = new SuperTabControlPanel();
            this._superTabItemObjektsData = new SuperTabItemCALDARIX(this.components);
            this._superTabControlPanelObjektsResults = new SuperTabControlPanel();
            this._superTabItemObjektsResults = new SuperTabItemCALDARIX(this.components);
            this.superTabControlPanel3 = new SuperTabControlPanel();
            this.superTabItem3 = new SuperTabItemCALDARIX(this.components);
            this._informationPanel = new InformationPanelCALDARIX(this.components);
            ((System.ComponentModel.ISupportInitialize)(this._dataGridViewRelationData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._dataGridView_EventsObjekts)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._dataGridView_DataObjekts)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._dataGridView_ResultatsObjekts)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._dataGridView_HypothesesObjekts)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._dataGridView_NewData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._dataGridViewPersonData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._tabControl)).BeginInit();
            this._tabControl.SuspendLayout();
            this._superTabControlPanelNewData.SuspendLayout();
            this._superTabControlPanelRelationData.SuspendLayout();
            this._superTabControlPanelPersons.SuspendLayout();
            this._superTabControlPanelObjektsEvents.SuspendLayout();
            this._superTabControlPanelObjektsHypothesis.SuspendLayout();
            this._superTabControlPanelObjektsData.SuspendLayout();
            this._superTabControlPanelObjektsResults.SuspendLayout();
            this.SuspendLayout();
            // 
            // _LabelLoadingTime
            // 
            this._LabelLoadingTime.Location = new System.Drawing.Point(12, 385);
            // 
            // _buttonOk
            // 
            this._buttonOk.Location = new System.Drawing.Point(626, 385);
            this._buttonOk.translationNameSpace = "socialmap.dialogdatacollector";
            this._buttonOk.Visible = false;
            // 
            // _buttonCancel
            // 
            this._buttonCancel.Location = new System.Drawing.Point(709, 385);
            this._buttonCancel.TabIndex = 2;
            this._buttonCancel.Text = "close";
            this._buttonCancel.translationKey = "close";
            this._buttonCancel.translationNameSpace = "socialmap.dialogdatacollector";
            // 
            // _dataGridViewRelationData
            // 
            this._dataGridViewRelationData.AllowUserToAddRows = false;
            this._dataGridViewRelationData.AllowUserToDeleteRows = false;
            this._dataGridViewRelationData.AllowUserToOrderColumns = true;
            this._dataGridViewRelationData.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this._dataGridViewRelationData.BackgroundColor = System.Drawing.SystemColors.Control;
            this._dataGridViewRelationData.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this._dataGridViewRelationData.DefaultCellStyle = dataGridViewCellStyle1;
            this._dataGridViewRelationData.Dock = System.Windows.Forms.DockStyle.Fill;
            this._dataGridViewRelationData.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(215)))), ((int)(((byte)(229)))));
            this._dataGridViewRelationData.Location = new System.Drawing.Point(0, 0);
            this._dataGridViewRelationData.Margin = new System.Windows.Forms.Padding(0);
            this._dataGridViewRelationData.Name = "_dataGridViewRelationData";
            this._dataGridViewRelationData.RowHeadersWidth = 10;
            this._dataGridViewRelationData.RowTemplate.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
            this._dataGridViewRelationData.RowTemplate.DefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this._dataGridViewRelationData.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this._dataGridViewRelationData.ShowCellErrors = false;
            this._dataGridViewRelationData.ShowCellToolTips = false;
            this._dataGridViewRelationData.ShowEditingIcon = false;
            this._dataGridViewRelationData.ShowRowErrors = false;
            this._dataGridViewRelationData.Size = new System.Drawing.Size(748, 306);
            this._dataGridViewRelationData.sm_rowColor1 = System.Drawing.SystemColors.AppWorkspace;
            this._dataGridViewRelationData.sm_rowColor2 = System.Drawing.SystemColors.AppWorkspace;
            this._dataGridViewRelationData.sm_useColumnHeaderContextMenu = true;
            this._dataGridViewRelationData.sm_useColumnHeaderShowAllMenuItem = true;
            this._dataGridViewRelationData.TabIndex = 4;
            this._dataGridViewRelationData.toolTip = this._sm_toolTip;
            this._dataGridViewRelationData.translationNameSpace = "socialmap.dialogdatacollector.relationdata";
            this._dataGridViewRelationData.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.EventHandler_DataGridView_CellMouseClick);
            // 
            // _dataGridView_EventsObjekts
            // 
            this._dataGridView_EventsObjekts.AllowUserToAddRows = false;
            this._dataGridView_EventsObjekts.AllowUserToDeleteRows = false;
            this._dataGridView_EventsObjekts.AllowUserToOrderColumns = true;
            this._dataGridView_EventsObjekts.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this._dataGridView_EventsObjekts.BackgroundColor = System.Drawing.SystemColors.Control;
            this._dataGridView_EventsObjekts.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this._dataGridView_EventsObjekts.DefaultCellStyle = dataGridViewCellStyle2;
            this._dataGridView_EventsObjekts.Dock = System.Windows.Forms.DockStyle.Fill;
            this._dataGridView_EventsObjekts.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(215)))), ((int)(((byte)(229)))));
            this._dataGridView_EventsObjekts.Location = new System.Drawing.Point(0, 0);
            this._dataGridView_EventsObjekts.Name = "_dataGridView_EventsObjekts";
            this._dataGridView_EventsObjekts.RowHeadersWidth = 10;
            this._dataGridView_EventsObjekts.RowTemplate.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
            this._dataGridView_EventsObjekts.RowTemplate.Height = 60;
            this._dataGridView_EventsObjekts.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this._dataGridView_EventsObjekts.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this._dataGridView_EventsObjekts.ShowCellErrors = false;
            this._dataGridView_EventsObjekts.ShowCellToolTips = false;
            this._dataGridView_EventsObjekts.ShowEditingIcon = false;
            this._dataGridView_EventsObjekts.ShowRowErrors = false;
            this._dataGridView_EventsObjekts.Size = new System.Drawing.Size(748, 306);
            this._dataGridView_EventsObjekts.sm_rowColor1 = System.Drawing.SystemColors.AppWorkspace;
            this._dataGridView_EventsObjekts.sm_rowColor2 = System.Drawing.SystemColors.AppWorkspace;
            this._dataGridView_EventsObjekts.sm_useColumnHeaderContextMenu = true;
            this._dataGridView_EventsObjekts.sm_useColumnHeaderShowAllMenuItem = true;
            this._dataGridView_EventsObjekts.TabIndex = 15;
            this._dataGridView_EventsObjekts.toolTip = this._sm_toolTip;
            this._dataGridView_EventsObjekts.translationNameSpace = "socialmap.dialogdatacollector.objektsevents";
            this._dataGridView_EventsObjekts.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.EventHandler_DataGridView_CellMouseClick);
            // 
            // _dataGridView_DataObjekts
            // 
            this._dataGridView_DataObjekts.AllowUserToAddRows = false;
            this._dataGridView_DataObjekts.AllowUserToDeleteRows = false;
            this._dataGridView_DataObjekts.AllowUserToOrderColumns = true;
            this._dataGridView_DataObjekts.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this._dataGridView_DataObjekts.BackgroundColor = System.Drawing.SystemColors.Control;
            this._dataGridView_DataObjekts.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this._dataGridView_DataObjekts.DefaultCellStyle = dataGridViewCellStyle3;
            this._dataGridView_DataObjekts.Dock = System.Windows.Forms.DockStyle.Fill;
            this._dataGridView_DataObjekts.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(215)))), ((int)(((byte)(229)))));
            this._dataGridView_DataObjekts.Location = new System.Drawing.Point(0, 0);
            this._dataGridView_DataObjekts.Name = "_dataGridView_DataObjekts";
            this._dataGridView_DataObjekts.RowHeadersWidth = 10;
            this._dataGridView_DataObjekts.RowTemplate.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
            this._dataGridView_DataObjekts.RowTemplate.Height = 60;
            this._dataGridView_DataObjekts.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this._dataGridView_DataObjekts.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this._dataGridView_DataObjekts.ShowCellErrors = false;
            this._dataGridView_DataObjekts.ShowCellToolTips = false;
            this._dataGridView_DataObjekts.ShowEditingIcon = false;
            this._dataGridView_DataObjekts.ShowRowErrors = false;
            this._dataGridView_DataObjekts.Size = new System.Drawing.Size(748, 306);
            this._dataGridView_DataObjekts.sm_rowColor1 = System.Drawing.SystemColors.Window;
            this._dataGridView_DataObjekts.sm_rowColor2 = System.Drawing.SystemColors.ButtonFace;
            this._dataGridView_DataObjekts.sm_useColumnHeaderContextMenu = true;
            this._dataGridView_DataObjekts.sm_useColumnHeaderShowAllMenuItem = true;
            this._dataGridView_DataObjekts.TabIndex = 14;
            this._dataGridView_DataObjekts.toolTip = this._sm_toolTip;
            this._dataGridView_DataObjekts.translationNameSpace = "socialmap.dialogdatacollector.objektsdata";
            this._dataGridView_DataObjekts.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.EventHandler_DataGridView_CellMouseClick);
            // 
            // _dataGridView_ResultatsObjekts
            // 
            this._dataGridView_ResultatsObjekts.AllowUserToAddRows = false;
            this._dataGridView_ResultatsObjekts.AllowUserToDeleteRows = false;
            this._dataGridView_ResultatsObjekts.AllowUserToOrderColumns = true;
            this._dataGridView_ResultatsObjekts.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this._dataGridView_ResultatsObjekts.BackgroundColor = System.Drawing.SystemColors.Control;
            this._dataGridView_ResultatsObjekts.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this._dataGridView_ResultatsObjekts.DefaultCellStyle = dataGridViewCellStyle4;
            this._dataGridView_ResultatsObjekts.Dock = System.Windows.Forms.DockStyle.Fill;
            this._dataGridView_ResultatsObjekts.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(215)))), ((int)(((byte)(229)))));
            this._dataGridView_ResultatsObjekts.Location = new System.Drawing.Point(0, 0);
            this._dataGridView_ResultatsObjekts.Name = "_dataGridView_ResultatsObjekts";
            this._dataGridView_ResultatsObjekts.RowHeadersWidth = 10;
            this._dataGridView_ResultatsObjekts.RowTemplate.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
            this._dataGridView_ResultatsObjekts.RowTemplate.Height = 60;
            this._dataGridView_ResultatsObjekts.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this._dataGridView_ResultatsObjekts.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this._dataGridView_ResultatsObjekts.ShowCellErrors = false;
            this._dataGridView_ResultatsObjekts.ShowCellToolTips = false;
            this._dataGridView_ResultatsObjekts.ShowEditingIcon = false;
            this._dataGridView_ResultatsObjekts.ShowRowErrors = false;
            this._dataGridView_ResultatsObjekts.Size = new System.Drawing.Size(748, 260);
            this._dataGridView_ResultatsObjekts.sm_rowColor1 = System.Drawing.SystemColors.AppWorkspace;
            this._dataGridView_ResultatsObjekts.sm_rowColor2 = System.Drawing.SystemColors.AppWorkspace;
            this._dataGridView_ResultatsObjekts.sm_useColumnHeaderContextMenu = true;
            this._dataGridView_ResultatsObjekts.sm_useColumnHeaderShowAllMenuItem = true;
            this._dataGridView_ResultatsObjekts.TabIndex = 14;
            this._dataGridView_ResultatsObjekts.toolTip = this._sm_toolTip;
            this._dataGridView_ResultatsObjekts.translationNameSpace = "socialmap.dialogdatacollector.objektsresults";
            this._dataGridView_ResultatsObjekts.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.EventHandler_DataGridView_CellMouseClick);
            // 
            // _dataGridView_HypothesesObjekts
            // 
            this._dataGridView_HypothesesObjekts.AllowUserToAddRows = false;
            this._dataGridView_HypothesesObjekts.AllowUserToDeleteRows = false;
            this._dataGridView_HypothesesObjekts.AllowUserToOrderColumns = true;
            this._dataGridView_HypothesesObjekts.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this._dataGridView_HypothesesObjekts.BackgroundColor = System.Drawing.SystemColors.Control;
            this._dataGridView_HypothesesObjekts.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this._dataGridView_HypothesesObjekts.DefaultCellStyle = dataGridViewCellStyle5;
            this._dataGridView_HypothesesObjekts.Dock = System.Windows.Forms.DockStyle.Fill;
            this._dataGridView_HypothesesObjekts.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(215)))), ((int)(((byte)(229)))));
            this._dataGridView_HypothesesObjekts.Location = new System.Drawing.Point(0, 0);
            this._dataGridView_HypothesesObjekts.Name = "_dataGridView_HypothesesObjekts";
            this._dataGridView_HypothesesObjekts.RowHeadersWidth = 10;
            this._dataGridView_HypothesesObjekts.RowTemplate.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
            this._dataGridView_HypothesesObjekts.RowTemplate.Height = 60;
            this._dataGridView_HypothesesObjekts.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this._dataGridView_HypothesesObjekts.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this._dataGridView_HypothesesObjekts.ShowCellErrors = false;
            this._dataGridView_HypothesesObjekts.ShowCellToolTips = false;
            this._dataGridView_HypothesesObjekts.ShowEditingIcon = false;
            this._dataGridView_HypothesesObjekts.ShowRowErrors = false;
            this._dataGridView_HypothesesObjekts.Size = new System.Drawing.Size(748, 185);
            this._dataGridView_HypothesesObjekts.sm_rowColor1 = System.Drawing.SystemColors.Control;
            this._dataGridView_HypothesesObjekts.sm_rowColor2 = System.Drawing.SystemColors.Window;
            this._dataGridView_HypothesesObjekts.sm_useColumnHeaderContextMenu = true;
            this._dataGridView_HypothesesObjekts.sm_useColumnHeaderShowAllMenuItem = true;
            this._dataGridView_HypothesesObjekts.TabIndex = 13;
            this._dataGridView_HypothesesObjekts.toolTip = this._sm_toolTip;
            this._dataGridView_HypothesesObjekts.translationNameSpace = "socialmap.dialogdatacollector.objektshypothesis";
            this._dataGridView_HypothesesObjekts.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.EventHandler_DataGridView_CellMouseClick);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this._richtTextBoxCaseHypothesis);
            this.panel1.Controls.Add(this.hypothesenRichTextBoxLabel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 185);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(748, 121);
            this.panel1.TabIndex = 17;
            // 
            // _richtTextBoxCaseHypothesis
            // 
            this._richtTextBoxCaseHypothesis.AcceptsTab = false;
            this._richtTextBoxCaseHypothesis.AccessibleRole = System.Windows.Forms.AccessibleRole.Text;
            this._richtTextBoxCaseHypothesis.AutoWordSelection = false;
            this._richtTextBoxCaseHypothesis.Dock = System.Windows.Forms.DockStyle.Fill;
            this._richtTextBoxCaseHypothesis.enableSaveOpenButtons = false;
            this._richtTextBoxCaseHypothesis.Location = new System.Drawing.Point(0, 20);
            this._richtTextBoxCaseHypothesis.Name = "_richtTextBoxCaseHypothesis";
            this._richtTextBoxCaseHypothesis.ReadOnly = false;
            this._richtTextBoxCaseHypothesis.Rtf = "{\\rtf1\\ansi\\ansicpg1252\\deff0\\deflang1031{\\fonttbl{\\f0\\fnil\\fcharset0 Microsof" +
    "t Sans Serif;}}\r\n\\viewkind4\\uc1\\pard\\f0\\fs17\\par\r\n}\r\n";
            this._richtTextBoxCaseHypothesis.showSaveOpenButtons = false;
            this._richtTextBoxCaseHypothesis.showUrlsButtons = false;
            this._richtTextBoxCaseHypothesis.Size = new System.Drawing.Size(748, 101);
            this._richtTextBoxCaseHypothesis.TabIndex = 15;
            this._richtTextBoxCaseHypothesis.useDefaultCountextMenu = true;
            this._richtTextBoxCaseHypothesis.TextChanged += new System.EventHandler(this.EventHandler_RichTextBox_Hypothese_TextChanged);
            // 
            // hypothesenRichTextBoxLabel
            // 
            this.hypothesenRichTextBoxLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.hypothesenRichTextBoxLabel.Location = new System.Drawing.Point(0, 0);
            this.hypothesenRichTextBoxLabel.Name = "hypothesenRichTextBoxLabel";
            this.hypothesenRichTextBoxLabel.Size = new System.Drawing.Size(748, 20);
            this.hypothesenRichTextBoxLabel.TabIndex = 16;
            this.hypothesenRichTextBoxLabel.Text = "casehypothesis";
            this.hypothesenRichTextBoxLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.hypothesenRichTextBoxLabel.toolTip = this._sm_toolTip;
            this.hypothesenRichTextBoxLabel.translationKey = "casehypothesis";
            this.hypothesenRichTextBoxLabel.translationNameSpace = "socialmap.dialogdatacollector.objektshypothesis";
            // 
            // _dataGridView_NewData
            // 
            this._dataGridView_NewData.AllowUserToAddRows = false;
            this._dataGridView_NewData.AllowUserToDeleteRows = false;
            this._dataGridView_NewData.AllowUserToOrderColumns = true;
            this._dataGridView_NewData.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this._dataGridView_NewData.BackgroundColor = System.Drawing.SystemColors.Control;
            this._dataGridView_NewData.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this._dataGridView_NewData.DefaultCellStyle = dataGridViewCellStyle6;
            this._dataGridView_NewData.Dock = System.Windows.Forms.DockStyle.Fill;
            this._dataGridView_NewData.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this._dataGridView_NewData.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(215)))), ((int)(((byte)(229)))));
            this._dataGridView_NewData.Location = new System.Drawing.Point(0, 0);
            this._dataGridView_NewData.Margin = new System.Windows.Forms.Padding(0);
            this._dataGridView_NewData.Name = "_dataGridView_NewData";
            this._dataGridView_NewData.ReadOnly = true;
            this._dataGridView_NewData.RowHeadersWidth = 10;
            this._dataGridView_NewData.RowTemplate.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
            this._dataGridView_NewData.RowTemplate.Height = 60;
            this._dataGridView_NewData.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this._dataGridView_NewData.ShowCellErrors = false;
            this._dataGridView_NewData.ShowCellToolTips = false;
            this._dataGridView_NewData.ShowEditingIcon = false;
            this._dataGridView_NewData.ShowRowErrors = false;
            this._dataGridView_NewData.Size = new System.Drawing.Size(748, 306);
            this._dataGridView_NewData.sm_rowColor1 = System.Drawing.SystemColors.AppWorkspace;
            this._dataGridView_NewData.sm_rowColor2 = System.Drawing.SystemColors.AppWorkspace;
            this._dataGridView_NewData.sm_useColumnHeaderContextMenu = true;
            this._dataGridView_NewData.sm_useColumnHeaderShowAllMenuItem = true;
            this._dataGridView_NewData.TabIndex = 0;
            this._dataGridView_NewData.toolTip = this._sm_toolTip;
            this._dataGridView_NewData.translationNameSpace = "socialmap.dialogdatacollector.newdata";
            this._dataGridView_NewData.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.EventHandler_DataGridView_CellMouseClick);
            // 
            // _dataGridViewPersonData
            // 
            this._dataGridViewPersonData.AllowUserToAddRows = false;
            this._dataGridViewPersonData.AllowUserToDeleteRows = false;
            this._dataGridViewPersonData.AllowUserToOrderColumns = true;
            this._dataGridViewPersonData.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this._dataGridViewPersonData.BackgroundColor = System.Drawing.SystemColors.Control;
            this._dataGridViewPersonData.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle7.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle7.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle7.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this._dataGridViewPersonData.DefaultCellStyle = dataGridViewCellStyle7;
            this._dataGridViewPersonData.Dock = System.Windows.Forms.DockStyle.Fill;
            this._dataGridViewPersonData.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(215)))), ((int)(((byte)(229)))));
            this._dataGridViewPersonData.Location = new System.Drawing.Point(0, 0);
            this._dataGridViewPersonData.Name = "_dataGridViewPersonData";
            this._dataGridViewPersonData.RowHeadersWidth = 10;
            this._dataGridViewPersonData.RowTemplate.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
            this._dataGridViewPersonData.RowTemplate.Height = 60;
            this._dataGridViewPersonData.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this._dataGridViewPersonData.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this._dataGridViewPersonData.ShowCellErrors = false;
            this._dataGridViewPersonData.ShowCellToolTips = false;
            this._dataGridViewPersonData.ShowEditingIcon = false;
            this._dataGridViewPersonData.ShowRowErrors = false;
            this._dataGridViewPersonData.Size = new System.Drawing.Size(748, 306);
            this._dataGridViewPersonData.sm_rowColor1 = System.Drawing.SystemColors.AppWorkspace;
            this._dataGridViewPersonData.sm_rowColor2 = System.Drawing.SystemColors.AppWorkspace;
            this._dataGridViewPersonData.sm_useColumnHeaderContextMenu = true;
            this._dataGridViewPersonData.sm_useColumnHeaderShowAllMenuItem = true;
            this._dataGridViewPersonData.TabIndex = 16;
            this._dataGridViewPersonData.toolTip = this._sm_toolTip;
            this._dataGridViewPersonData.translationNameSpace = "socialmap.dialogdatacollector.persons";
            // 
            // _buttonCopyToClipboard
            // 
            this._buttonCopyToClipboard.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this._buttonCopyToClipboard.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._buttonCopyToClipboard.BackColor = System.Drawing.Color.Transparent;
            this._buttonCopyToClipboard.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this._buttonCopyToClipboard.ForeColor = System.Drawing.SystemColors.ControlText;
            this._buttonCopyToClipboard.Image = ((System.Drawing.Image)(resources.GetObject("_buttonCopyToClipboard.Image")));
            this._buttonCopyToClipboard.Location = new System.Drawing.Point(6, 329);
            this._buttonCopyToClipboard.Name = "_buttonCopyToClipboard";
            this._buttonCopyToClipboard.Size = new System.Drawing.Size(20, 20);
            this._buttonCopyToClipboard.TabIndex = 10;
            this._buttonCopyToClipboard.toolTip = this._sm_toolTip;
            this._buttonCopyToClipboard.translationKey = "copytoclipboard";
            this._buttonCopyToClipboard.translationNameSpace = "socialmap.dialogdatacollector.buttons";
            this._buttonCopyToClipboard.Click += new System.EventHandler(this.EventHandler_buttonCopyToClipboard_Click);
            // 
            // _buttonWordExport
            // 
            this._buttonWordExport.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this._buttonWordExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._buttonWordExport.BackColor = System.Drawing.Color.Transparent;
            this._buttonWordExport.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this._buttonWordExport.ForeColor = System.Drawing.SystemColors.ControlText;
            this._buttonWordExport.Image = global::SocialMap.Core.Properties.Resources.res_bitmap_WordLogo50;
            this._buttonWordExport.Location = new System.Drawing.Point(6, 303);
            this._buttonWordExport.Name = "_buttonWordExport";
            this._buttonWordExport.Size = new System.Drawing.Size(20, 20);
            this._buttonWordExport.TabIndex = 11;
            this._buttonWordExport.toolTip = this._sm_toolTip;
            this._buttonWordExport.translationKey = "exporttoword";
            this._buttonWordExport.translationNameSpace = "socialmap.dialogdatacollector.buttons";
            this._buttonWordExport.Click += new System.EventHandler(this.EventHandler_buttonWordExport_Click);
            // 
            // _tabControl
            // 
            this._tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._tabControl.CloseButtonOnTabsAlwaysDisplayed = false;
            this._tabControl.ControlBox.CloseBox.Name = "";
            this._tabControl.ControlBox.MenuBox.Name = "";
            this._tabControl.ControlBox.Name = "";
            this._tabControl.ControlBox.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this._tabControl.ControlBox.MenuBox,
            this._tabControl.ControlBox.CloseBox});
            this._tabControl.Controls.Add(this._superTabControlPanelObjektsResults);
            this._tabControl.Controls.Add(this._superTabControlPanelNewData);
            this._tabControl.Controls.Add(this._superTabControlPanelRelationData);
            this._tabControl.Controls.Add(this._superTabControlPanelPersons);
            this._tabControl.Controls.Add(this._superTabControlPanelObjektsEvents);
            this._tabControl.Controls.Add(this._superTabControlPanelObjektsHypothesis);
            this._tabControl.Controls.Add(this._superTabControlPanelObjektsData);
            this._tabControl.Location = new System.Drawing.Point(32, 63);
            this._tabControl.Name = "_tabControl";
            this._tabControl.ReorderTabsEnabled = true;
            this._tabControl.SelectedTabFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this._tabControl.SelectedTabIndex = 1;
            this._tabControl.Size = new System.Drawing.Size(748, 306);
            this._tabControl.TabFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._tabControl.TabIndex = 12;
            this._tabControl.Tabs.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this._superTabItemObjektsResults,
            this._superTabItemObjektsData,
            this._superTabItemObjektsHypothesis,
            this._superTabItemObjektsEvents,
            this._superTabItemRelationData,
            this._superTabItemPersons,
            this._superTabItemNewData});
            this._tabControl.SelectedTabChanged += new System.EventHandler<DevComponents.DotNetBar.SuperTabStripSelectedTabChangedEventArgs>(this.EventHandler_tabControl_SelectedTabChanged);
            // 
            // _superTabControlPanelNewData
            // 
            this._superTabControlPanelNewData.Controls.Add(this._dataGridView_NewData);
            this._superTabControlPanelNewData.Dock = System.Windows.Forms.DockStyle.Fill;
            this._superTabControlPanelNewData.Location = new System.Drawing.Point(0, 0);
            this._superTabControlPanelNewData.Name = "_superTabControlPanelNewData";
            this._superTabControlPanelNewData.Size = new System.Drawing.Size(748, 306);
            this._superTabControlPanelNewData.TabIndex = 1;
            this._superTabControlPanelNewData.TabItem = this._superTabItemNewData;
            // 
            // _superTabItemNewData
            // 
            this._superTabItemNewData.AttachedControl = this._superTabControlPanelNewData;
            this._superTabItemNewData.GlobalItem = false;
            this._superTabItemNewData.Image = global::SocialMap.Core.Properties.Resources.res_Bitmap_NewDocument16x16;
            this._superTabItemNewData.Name = "_superTabItemNewData";
            this._superTabItemNewData.Text = "newdata";
            this._superTabItemNewData.translationKey = "newdata.tabpage";
            this._superTabItemNewData.translationNameSpace = "socialmap.dialogdatacollector";
            // 
            // _superTabControlPanelRelationData
            // 
            this._superTabControlPanelRelationData.Controls.Add(this._dataGridViewRelationData);
            this._superTabControlPanelRelationData.Dock = System.Windows.Forms.DockStyle.Fill;
            this._superTabControlPanelRelationData.Location = new System.Drawing.Point(0, 0);
            this._superTabControlPanelRelationData.Name = "_superTabControlPanelRelationData";
            this._superTabControlPanelRelationData.Size = new System.Drawing.Size(748, 306);
            this._superTabControlPanelRelationData.TabIndex = 1;
            this._superTabControlPanelRelationData.TabItem = this._superTabItemRelationData;
            // 
            // _superTabItemRelationData
            // 
            this._superTabItemRelationData.AttachedControl = this._superTabControlPanelRelationData;
            this._superTabItemRelationData.GlobalItem = false;
            this._superTabItemRelationData.Image = global::SocialMap.Core.Properties.Resources.res_Bitmap_Relation16x16;
            this._superTabItemRelationData.Name = "_superTabItemRelationData";
            this._superTabItemRelationData.Text = "relationdata";
            this._superTabItemRelationData.translationKey = "relationdata.tabpage";
            this._superTabItemRelationData.translationNameSpace = "socialmap.dialogdatacollector";
            // 
            // _superTabControlPanelPersons
            // 
            this._superTabControlPanelPersons.Controls.Add(this._dataGridViewPersonData);
            this._superTabControlPanelPersons.Dock = System.Windows.Forms.DockStyle.Fill;
            this._superTabControlPanelPersons.Location = new System.Drawing.Point(0, 0);
            this._superTabControlPanelPersons.Name = "_superTabControlPanelPersons";
            this._superTabControlPanelPersons.Size = new System.Drawing.Size(748, 306);
            this._superTabControlPanelPersons.TabIndex = 1;
            this._superTabControlPanelPersons.TabItem = this._superTabItemPersons;
            // 
            // _superTabItemPersons
            // 
            this._superTabItemPersons.AttachedControl = this._superTabControlPanelPersons;
            this._superTabItemPersons.GlobalItem = false;
            this._superTabItemPersons.Image = ((System.Drawing.Image)(resources.GetObject("_superTabItemPersons.Image")));
            this._superTabItemPersons.Name = "_superTabItemPersons";
            this._superTabItemPersons.Text = "persons";
            this._superTabItemPersons.translationKey = "persons.tabpage";
            this._superTabItemPersons.translationNameSpace = "socialmap.dialogdatacollector";
            // 
            // _superTabControlPanelObjektsEvents
            // 
            this._superTabControlPanelObjektsEvents.Controls.Add(this._dataGridView_EventsObjekts);
            this._superTabControlPanelObjektsEvents.Dock = System.Windows.Forms.DockStyle.Fill;
            this._superTabControlPanelObjektsEvents.Location = new System.Drawing.Point(0, 0);
            this._superTabControlPanelObjektsEvents.Name = "_superTabControlPanelObjektsEvents";
            this._superTabControlPanelObjektsEvents.Size = new System.Drawing.Size(748, 306);
            this._superTabControlPanelObjektsEvents.TabIndex = 0;
            this._superTabControlPanelObjektsEvents.TabItem = this._superTabItemObjektsEvents;
            // 
            // _superTabItemObjektsEvents
            // 
            this._superTabItemObjektsEvents.AttachedControl = this._superTabControlPanelObjektsEvents;
            this._superTabItemObjektsEvents.GlobalItem = false;
            this._superTabItemObjektsEvents.Image = global::SocialMap.Core.Properties.Resources.res_Bitmap_DimensionPointEvents;
            this._superTabItemObjektsEvents.Name = "_superTabItemObjektsEvents";
            this._superTabItemObjektsEvents.Text = "objektsevents";
            this._superTabItemObjektsEvents.translationKey = "objektsevents.tabpage";
            this._superTabItemObjektsEvents.translationNameSpace = "socialmap.dialogdatacollector";
            // 
            // _superTabControlPanelObjektsHypothesis
            // 
            this._superTabControlPanelObjektsHypothesis.Controls.Add(this._dataGridView_HypothesesObjekts);
            this._superTabControlPanelObjektsHypothesis.Controls.Add(this.panel1);
            this._superTabControlPanelObjektsHypothesis.Dock = System.Windows.Forms.DockStyle.Fill;
            this._superTabControlPanelObjektsHypothesis.Location = new System.Drawing.Point(0, 0);
            this._superTabControlPanelObjektsHypothesis.Name = "_superTabControlPanelObjektsHypothesis";
            this._superTabControlPanelObjektsHypothesis.Size = new System.Drawing.Size(748, 306);
            this._superTabControlPanelObjektsHypothesis.TabIndex = 0;
            this._superTabControlPanelObjektsHypothesis.TabItem = this._superTabItemObjektsHypothesis;
            // 
            // _superTabItemObjektsHypothesis
            // 
            this._superTabItemObjektsHypothesis.AttachedControl = this._superTabControlPanelObjektsHypothesis;
            this._superTabItemObjektsHypothesis.GlobalItem = false;
            this._superTabItemObjektsHypothesis.Image = global::SocialMap.Core.Properties.Resources.res_Bitmap_DimensionPointHypothesis;
            this._superTabItemObjektsHypothesis.Name = "_superTabItemObjektsHypothesis";
            this._superTabItemObjektsHypothesis.Text = "objektshypothesis";
            this._superTabItemObjektsHypothesis.translationKey = "objektshypothesis.tabpage";
            this._superTabItemObjektsHypothesis.translationNameSpace = "socialmap.dialogdatacollector";
            // 
            // _superTabControlPanelObjektsData
            // 
            this._superTabControlPanelObjektsData.Controls.Add(this._dataGridView_DataObjekts);
            this._superTabControlPanelObjektsData.Dock = System.Windows.Forms.DockStyle.Fill;
            this._superTabControlPanelObjektsData.Location = new System.Drawing.Point(0, 0);
            this._superTabControlPanelObjektsData.Name = "_superTabControlPanelObjektsData";
            this._superTabControlPanelObjektsData.Size = new System.Drawing.Size(748, 306);
            this._superTabControlPanelObjektsData.TabIndex = 1;
            this._superTabControlPanelObjektsData.TabItem = this._superTabItemObjektsData;
            // 
            // _superTabItemObjektsData
            // 
            this._superTabItemObjektsData.AttachedControl = this._superTabControlPanelObjektsData;
            this._superTabItemObjektsData.GlobalItem = false;
            this._superTabItemObjektsData.Image = global::SocialMap.Core.Properties.Resources.res_Bitmap_DimensionPointData;
            this._superTabItemObjektsData.Name = "_superTabItemObjektsData";
            this._superTabItemObjektsData.Text = "objektsdata";
            this._superTabItemObjektsData.translationKey = "objektsdata.tabpage";
            this._superTabItemObjektsData.translationNameSpace = "socialmap.dialogdatacollector";
            // 
            // _superTabControlPanelObjektsResults
            // 
            this._superTabControlPanelObjektsResults.Controls.Add(this._dataGridView_ResultatsObjekts);
            this._superTabControlPanelObjektsResults.Dock = System.Windows.Forms.DockStyle.Fill;
            this._superTabControlPanelObjektsResults.Location = new System.Drawing.Point(0, 46);
            this._superTabControlPanelObjektsResults.Name = "_superTabControlPanelObjektsResults";
            this._superTabControlPanelObjektsResults.Size = new System.Drawing.Size(748, 260);
            this._superTabControlPanelObjektsResults.TabIndex = 0;
            this._superTabControlPanelObjektsResults.TabItem = this._superTabItemObjektsResults;
            // 
            // _superTabItemObjektsResults
            // 
            this._superTabItemObjektsResults.AttachedControl = this._superTabControlPanelObjektsResults;
            this._superTabItemObjektsResults.GlobalItem = false;
            this._superTabItemObjektsResults.Image = global::SocialMap.Core.Properties.Resources.res_Bitmap_DimensionPointResults;
            this._superTabItemObjektsResults.Name = "_superTabItemObjektsResults";
            this._superTabItemObjektsResults.Text = "objektsresults";
            this._superTabItemObjektsResults.translationKey = "objektsresults.tabpage";
            this._superTabItemObjektsResults.translationNameSpace = "socialmap.dialogdatacollector";
            // 
            // superTabControlPanel3
            // 
            this.superTabControlPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.superTabControlPanel3.Location = new System.Drawing.Point(0, 25);
            this.superTabControlPanel3.Name = "superTabControlPanel3";
            this.superTabControlPanel3.Size = new System.Drawing.Size(855, 240);
            this.superTabControlPanel3.TabIndex = 0;
            this.superTabControlPanel3.TabItem = this.superTabItem3;
            // 
            // superTabItem3
            // 
            this.superTabItem3.AttachedControl = this.superTabControlPanel3;
            this.superTabItem3.GlobalItem = false;
            this.superTabItem3.Name = "superTabItem3";
            this.superTabItem3.TabStripItem = null;
            this.superTabItem3.Text = "superTabItem3";
            this.superTabItem3.translationNameSpace = "socialmap.dialogdatacollector";
            // 
            // _informationPanel
            // 
            this._informationPanel.BackColor = System.Drawing.Color.White;
            this._informationPanel.backGroundImage = ((System.Drawing.Image)(resources.GetObject("_informationPanel.backGroundImage")));
            this._informationPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this._informationPanel.image = null;
            this._informationPanel.informationType = CALDARIX.Controls.Forms.InformationPanelTypes.Info;
            this._informationPanel.Location = new System.Drawing.Point(0, 0);
            this._informationPanel.Margin = new System.Windows.Forms.Padding(0);
            this._informationPanel.MaximumSize = new System.Drawing.Size(4000, 60);
            this._informationPanel.MinimumSize = new System.Drawing.Size(200, 60);
            this._informationPanel.Name = "_informationPanel";
            this._informationPanel.Size = new System.Drawing.Size(792, 60);
            this._informationPanel.TabIndex = 16;
            this._informationPanel.toolTip = this._sm_toolTip;
            this._informationPanel.translationKey = "info";
            this._informationPanel.translationNameSpace = "socialmap.dialogdatacollector.objektsresults";
            // 
            // SM_DialogDataCollector
            // 
            this.ClientSize = new System.Drawing.Size(792, 416);
            this.Controls.Add(this._informationPanel);
            this.Controls.Add(this._buttonWordExport);
            this.Controls.Add(this._buttonCopyToClipboard);
            this.Controls.Add(this._tabControl);
            this.MaximizeBox = true;
            this.Name = "SM_DialogDataCollector";
            this.translationKey = "text";
            this.translationNameSpace = "socialmap.dialogdatacollector";
            this.Controls.SetChildIndex(this._tabControl, 0);
            this.Controls.SetChildIndex(this._buttonCopyToClipboard, 0);
            this.Controls.SetChildIndex(this._buttonWordExport, 0);
            this.Controls.SetChildIndex(this._LabelLoadingTime, 0);
            this.Controls.SetChildIndex(this._buttonCancel, 0);
            this.Controls.SetChildIndex(this._buttonOk, 0);
            this.Controls.SetChildIndex(this._informationPanel, 0);
            ((System.ComponentModel.ISupportInitialize)(this._dataGridViewRelationData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._dataGridView_EventsObjekts)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._dataGridView_DataObjekts)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._dataGridView_ResultatsObjekts)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._dataGridView_HypothesesObjekts)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._dataGridView_NewData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._dataGridViewPersonData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._tabControl)).EndInit();
            this._tabControl.ResumeLayout(false);
            this._superTabControlPanelNewData.ResumeLayout(false);
            this._superTabControlPanelRelationData.ResumeLayout(false);
            this._superTabControlPanelPersons.ResumeLayout(false);
            this._superTabControlPanelObjektsEvents.ResumeLayout(false);
            this._superTabControlPanelObjektsHypothesis.ResumeLayout(false);
            this._superTabControlPanelObjektsData.ResumeLayout(false);
            this._superTabControlPanelObjektsResults.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion


        /// <summary>
        /// Load of the display
        /// </summary>
        protected override void sm_onLoad()
        {
            // The dialog is repainted first, then the objects are collected. Every tab fill
            // depends on _objekts, so this must happen before a tab is handled.
            Update();
            sm_getObjects();

            // Selecting the first tab may not raise the change event, for example when that tab is
            // already selected. While the dialog was not yet created, the handler returned early
            // and left _currentTabItem unset.
            _tabControl.SelectedTabIndex = 0;
            if (_currentTabItem != _tabControl.SelectedTab)
            {
                // In that case the handler runs directly, as a change coming from code, so the
                // first tab is always filled.
                EventHandler_tabControl_SelectedTabChanged(_tabControl, new DevComponents.DotNetBar.SuperTabStripSelectedTabChangedEventArgs(null, _tabControl.SelectedTab, DevComponents.DotNetBar.eEventSource.Code));
            }
        }
        #endregion

        /// <summary>
        /// Null when no window is attached. The fill methods call it without a check, so a window
        /// must be present when a tab is filled.
        /// </summary>
        public ProgressbarHandler sm_progressBar
        {
            get
            {
                if (sm_window != null)
                {
                    return sm_window.sm_progressBar;
                }
                return null;
            }
        }


        #region EventHandlers
        #region tabControl logik
        /// <summary>
        /// Dispatches on the newly selected tab. It sets sm_currentDataGridView and the information
        /// text namespace, starts the fill the first time a grid is empty, and updates the export
        /// buttons. A wait cursor and layout wait are held for the duration.
        /// </summary>
        private void EventHandler_tabControl_SelectedTabChanged(object sender, DevComponents.DotNetBar.SuperTabStripSelectedTabChangedEventArgs e)
        {

            // Changes raised before the handle exists are ignored. sm_onLoad makes up for a missed
            // first selection.
            if (!Created)
            {
                return;
            }
            sm_useWaitCursor = true;
            sm_waitOnLayout = true;

            // A value that is not a SuperTabItemCALDARIX makes _currentTabItem null, and none of
            // the branches below match.
            _currentTabItem = e.NewValue as SuperTabItemCALDARIX;

            #region NewData
            // New data is bound as a data source on the UI thread, with no worker and no overlay.
            // A set DataSource marks the tab as loaded.
            if (e.NewValue == _superTabItemNewData)
            {
                sm_currentDataGridView = _dataGridView_NewData;
                _dataGridView_NewData.Visible = true;
                _informationPanel.translationNameSpace = "socialmap.dialogdatacollector.newdata";
                if (_dataGridView_NewData.DataSource == null)
                {
                    sm_progressBar.start(3, "datacollectorinit");
                    _dataGridView_NewData.useTranslation = true;
                    _dataGridView_NewData.translationNameSpace = "socialmap.dialogdatacollector.newdata";
                    sm_formatDatagridView(_dataGridView_NewData);
                    // Unlike the other tabs, columns here come from the data source, so automatic
                    // generation is turned back on after sm_formatDatagridView turned it off.
                    _dataGridView_NewData.AutoGenerateColumns = true;

                    sm_progressBar.step("datacollectorinit");
                    // An unset start date falls back to the creation date of the current history
                    // entry. A date set by the caller is kept.
                    if (sm_startDateTimeForNewData == default(DateTime))
                    {
                        sm_startDateTimeForNewData = sm_perspectiveData.sm_historyData.SM_GetCreationDate(sm_historyGuid);
                    }

                    sm_progressBar.step("datacollectorinit");
                    _dataGridView_NewData.DataSource = sm_perspectiveData.sm_getNewData(sm_historyGuid, sm_startDateTimeForNewData);

                    sm_progressBar.step("datacollectorinit");
                    // size first all column
                    _dataGridView_NewData.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.DisplayedCells);
                    // than fill the last representation-column to the end of the container
                    if (_dataGridView_NewData.Columns.Count > 0)
                    {
                        _dataGridView_NewData.Columns[_dataGridView_NewData.Columns.Count - 1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                        _dataGridView_NewData.Columns[_dataGridView_NewData.Columns.Count - 1].DefaultCellStyle.WrapMode = DataGridViewTriState.True;
                    }
                    sm_checkExportButtons(true);
                    _dataGridView_NewData.Visible = true;
                    sm_progressBar.end("datacollectorinit");
                }
            }
            #endregion
            #region Events
            else if (e.NewValue == _superTabItemObjektsEvents)
            {
                sm_currentDataGridView = _dataGridView_EventsObjekts;
                _informationPanel.translationNameSpace = "socialmap.dialogdatacollector.objektsevents";

                // Zero rows means the grid has not been filled yet, or the last fill was aborted
                // or produced nothing; in each case selecting the tab starts a new fill.
                if (_dataGridView_EventsObjekts.Rows.Count == 0)
                {
                    sm_startThread(_dataGridView_EventsObjekts, sm_fillDimensionPointEvents, SM_LoadingStyle.FullYellow64);
                }
                // The buttons are checked right away. A threaded fill checks them again when its
                // overlay is removed.
                sm_checkExportButtons(true);
            }
            #endregion
            #region Results
            else if (e.NewValue == _superTabItemObjektsResults)
            {
                sm_currentDataGridView = _dataGridView_ResultatsObjekts;
                _informationPanel.translationNameSpace = "socialmap.dialogdatacollector.objektsresults";

                if (_dataGridView_ResultatsObjekts.Rows.Count == 0)
                {
                    sm_startThread(_dataGridView_ResultatsObjekts, sm_fillDimensionPointResults, SM_LoadingStyle.FullGreen64);
                }
                sm_checkExportButtons(true);
            }
            #endregion
            #region Hypothesis
            else if (e.NewValue == _superTabItemObjektsHypothesis)
            {
                sm_currentDataGridView = _dataGridView_HypothesesObjekts;
                _informationPanel.translationNameSpace = "socialmap.dialogdatacollector.objektshypothesis";

                if (_dataGridView_HypothesesObjekts.Rows.Count == 0)
                {
                    // The fill is started first. The text is then loaded while
                    // sm_caseHypothesisChanged still holds its earlier value, so on the first load
                    // the change event does not write the loaded text back.
                    sm_startThread(_dataGridView_HypothesesObjekts, sm_fillDimensionPointHypothesis, SM_LoadingStyle.FullBlue64);
                    _richtTextBoxCaseHypothesis.Rtf = sm_perspectiveData.sm_caseHypothesis.sm_get(sm_historyGuid);
                    // The text can only be edited in the Edit view state, and only then are later
                    // changes saved by EventHandler_RichTextBox_Hypothese_TextChanged.
                    _richtTextBoxCaseHypothesis.Enabled = sm_data.sm_currentViewState == SM_ViewStates.Edit;
                    sm_caseHypothesisChanged = _richtTextBoxCaseHypothesis.Enabled;
                    sm_checkExportButtons(true);
                }
            }
            #endregion
            #region Data
            else if (e.NewValue == _superTabItemObjektsData)
            {
                sm_currentDataGridView = _dataGridView_DataObjekts;
                _informationPanel.translationNameSpace = "socialmap.dialogdatacollector.objektsdata";

                if (_dataGridView_DataObjekts.Rows.Count == 0)
                {
                    sm_startThread(_dataGridView_DataObjekts, sm_fillDimensionPointDataGrid, SM_LoadingStyle.FullRed64);
                }
                sm_checkExportButtons(true);
            }
            #endregion
            #region Relations
            else if (e.NewValue == _superTabItemRelationData)
            {
                sm_currentDataGridView = _dataGridViewRelationData;
                _informationPanel.translationNameSpace = "socialmap.dialogdatacollector.relationdata";

                if (_dataGridViewRelationData.Rows.Count == 0)
                {
                    sm_startThread(_dataGridViewRelationData, sm_fillRelationDataGrid, SM_LoadingStyle.HalfBlue64);
                }
                sm_checkExportButtons(true);
            }
            #endregion
            #region Persons
            else if (e.NewValue == _superTabItemPersons)
            {
                sm_currentDataGridView = _dataGridViewPersonData;
                _informationPanel.translationNameSpace = "socialmap.dialogdatacollector.persons";

                if (_dataGridViewPersonData.Rows.Count == 0)
                {
                    sm_startThread(_dataGridViewPersonData, sm_fillPersonData, SM_LoadingStyle.HalfGreen64);
                }
                sm_checkExportButtons(true);
            }
            #endregion

            sm_waitOnLayout = false;
            sm_useWaitCursor = false;
        }


        #endregion

        /// <summary>
        /// handles the cell changed event of all datagridivews
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void EventHandler_DataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Copies an edit in one dimension-point grid to the other three. It looks up rows with
            // the same element guid tag in those grids, and each matching cell's control rewrites
            // its cells from its own data.
            if (!(sender is SM_DataGridView))
            {
                return;
            }

            // Rows without a string tag are not linked to an element, so there is nothing to copy.
            if (!((sender as SM_DataGridView).Rows[e.RowIndex].Tag is string))
            {
                return;
            }

            SM_DataGridView[] funktionierte = new SM_DataGridView[] { this._dataGridView_DataObjekts, this._dataGridView_EventsObjekts, this._dataGridView_HypothesesObjekts, this._dataGridView_ResultatsObjekts };
            // The column name is the key across grids, so a column is matched only where the other
            // grid created a column with the same name.
            string columnname = (sender as SM_DataGridView).Columns[e.ColumnIndex].Name;
            string tag = (sender as SM_DataGridView).Rows[e.RowIndex].Tag.ToString();

            for (int n = 0; n < funktionierte.Length; n++)
            {
                if (funktionierte[n] != (sender as SM_DataGridView))
                {
                    for (int r = 0; r < funktionierte[n].Rows.Count; r++)
                    {
                        // Only the first row with the same guid in each grid is handled, and the
                        // loop then moves on to the next grid.
                        if (funktionierte[n].Rows[r].Tag is string && funktionierte[n].Rows[r].Tag.ToString() == tag)
                        {
                            // When that row's cell carries no property control in its tag, the
                            // grid is skipped. The control otherwise rewrites that whole row
                            // through sm_fillToDataGridView.
                            if (funktionierte[n].Rows[r].Cells[columnname].Tag == null || !(funktionierte[n].Rows[r].Cells[columnname].Tag is SM_PropertyWindowControlDraftb))
                            {
                                break;
                            }
                            (funktionierte[n].Rows[r].Cells[columnname].Tag as SM_PropertyWindowControlDraftb).sm_fillToDataGridView(funktionierte[n], r);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Exports the current grid to Word. Without a live writer, a new document is created and
        /// its writer kept. With one, the user chooses to append to it (Yes) or to create a
        /// separate document (No).
        /// </summary>
        private void EventHandler_buttonWordExport_Click(object sender, EventArgs e)
        {
            try
            {
                // When no usable grid is selected, the clicked button is disabled and nothing is
                // exported.
                if (sm_currentDataGridView == null || !sm_currentDataGridView.Enabled)
                {
                    (sender as Control).Enabled = false;
                    return;
                }
                sm_useWaitCursor = true;

                bool ok = true;
                try
                {
                    // An error while checking the writer is only logged, and ok stays true, so a
                    // new document is created.
                    ok = _wordWriter == null || !_wordWriter.isAlive;
                }
                catch (Exception ex)
                {
                    CALDARIX.Helpers.DebugLogbook.write(ex);
                }

                if (ok)
                {
                    // Only this branch stores the returned writer, so only this document can be
                    // appended to later.
                    _wordWriter = sm_currentDataGridView.sm_exportToMsWord(true, sm_data.sm_userData.SM_UserDescription, false, Orientation.Horizontal);
                }
                else
                {
                    DialogResult result = CALDARIX.Functions.MessageBoxFunctions.showMessageBox("createoruseworddoc", "socialmap.dialogdatacollector.messages", CALDARIX.Functions.MessageBoxenTypes.QuestionYesNo);
                    if (result == DialogResult.Yes)
                    {
                        // Two empty lines are added at the end of the existing document to
                        // separate the new table from the earlier content.
                        _wordWriter.setCursorToEnd().newLine().newLine();
                        sm_currentDataGridView.sm_exportToMsWord(_wordWriter);
                    }
                    else if (result == DialogResult.No)
                    {
                        // The new document's writer is not kept, so the earlier document remains
                        // the one offered for appending.
                        sm_currentDataGridView.sm_exportToMsWord(true, sm_data.sm_userData.SM_UserDescription, true, Orientation.Horizontal);
                    }
                }
            }
            catch (Exception ex)
            {
                SM_MessageBoxFunctions.showMessageBox(ex);
                DebugLogbook.write(ex);
            }
            // The buttons are re-checked after both success and failure.
            sm_checkExportButtons(true);
            sm_useWaitCursor = false;
        }

        /// <summary>
        /// copy to clipboardf
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EventHandler_buttonCopyToClipboard_Click(object sender, EventArgs e)
        {
            // Copies the whole current grid, including header text, to the clipboard. All cells
            // are selected only for the copy, and the selection is cleared afterwards.
            try
            {
                if (sm_currentDataGridView == null || !sm_currentDataGridView.Enabled)
                {
                    (sender as Control).Enabled = false;
                    return;
                }
                sm_useWaitCursor = true;

                sm_currentDataGridView.SelectAll();
                // Header text is always included, so the pasted table keeps its column names.
                sm_currentDataGridView.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
                Clipboard.SetDataObject(sm_currentDataGridView.GetClipboardContent());
                sm_currentDataGridView.ClearSelection();
            }
            catch (Exception ex)
            {
                SM_MessageBoxFunctions.showMessageBox(ex);
                DebugLogbook.write(ex);
            }
            sm_checkExportButtons(true);
            sm_useWaitCursor = false;
        }

        private void EventHandler_DataGridView_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
        }

        /// <summary>
        /// Saves the full RTF text under the current history entry on every change, but only while
        /// sm_caseHypothesisChanged is true.
        /// </summary>
        private void EventHandler_RichTextBox_Hypothese_TextChanged(object sender, EventArgs e)
        {
            if (sm_caseHypothesisChanged)
            {
                sm_perspectiveData.sm_caseHypothesis.sm_set(sm_historyGuid, _richtTextBoxCaseHypothesis.Rtf);
            }
        }
        #endregion

    }
}
