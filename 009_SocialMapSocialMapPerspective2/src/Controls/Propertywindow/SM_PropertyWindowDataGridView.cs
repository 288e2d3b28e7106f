/*
 * Hosts an editable grid inside a property window row. sm_init builds the base layout and then
 * creates the grid. sm_loadComponents gives the grid the property's schema and stored value, then
 * subscribes to its change and cell-click events. Grid edits go back out as XML through
 * sm_onContentChanged, and values pushed in from outside arrive through sm_setValue. Button cells
 * whose column has a "select" extended property of "disease" open a disease search dialog and
 * write the chosen text and value into named target columns of the clicked row. The same schema
 * and value also build a separate DataSet for printing.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using CALDARIX.Helpers;
using SocialMap.Core.Controls.Subcontrols;
using SocialMap.Core.Controls.Window;
using SocialMap.Core.Functions;
using SocialMap.SocialMapPerspective2.Controls.Dialogs;
using SocialMap.SocialMapPerspective2.Controls.Propertywindow.Drafts;
using SocialMap.SocialMapPerspective2.Interfaces;
using SocialMap.SocialMapPerspective2.Models;

namespace SocialMap.SocialMapPerspective2.Controls.Propertywindow
{
    public class SM_PropertyWindowDataGridView : SM_PropertyWindowControlDraftb, IPropertyWindowLoader, CALDARIX.Interfaces.IPlugin, IDisposable
    {
        #region designer
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Created only in InitializeComponent, which runs from sm_init, so it is null before that;
        /// the property setters below check for null for this reason.
        /// </summary>
        private SM_DataGridView _dataGridView;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._dataGridView = new SocialMap.Core.Controls.Subcontrols.SM_DataGridView(this.components);
            this._PanelControlBase3.SuspendLayout();
            this._PanelLabels2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._dataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // _PanelControlBase3
            // 
            this._PanelControlBase3.Controls.Add(this._dataGridView);
            this._PanelControlBase3.Size = new System.Drawing.Size(298, 20);
            // 
            // SM_LabelDescription
            // 
            this.SM_LabelDescription.Size = new System.Drawing.Size(198, 20);
            // 
            // _PanelLabels2
            // 
            this._PanelLabels2.Size = new System.Drawing.Size(198, 20);
            // 
            // sM_DataGridView1
            // 
            this._dataGridView.AllowUserToOrderColumns = true;
            this._dataGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this._dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._dataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._dataGridView.Location = new System.Drawing.Point(0, 0);
            this._dataGridView.MultiSelect = false;
            this._dataGridView.Name = "sM_DataGridView1";
            this._dataGridView.RowTemplate.Height = 23;
            this._dataGridView.ShowRowErrors = false;
            this._dataGridView.Size = new System.Drawing.Size(298, 20);
            this._dataGridView.sm_rowColor1 = System.Drawing.Color.White;
            this._dataGridView.sm_rowColor2 = System.Drawing.Color.WhiteSmoke;
            this._dataGridView.sm_useColumnHeaderContextMenu = true;
            this._dataGridView.sm_useColumnHeaderShowAllMenuItem = true;
            this._dataGridView.TabIndex = 0;
            // 
            // SM_PropertyWindowDataGridView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "SM_PropertyWindowDataGridView";
            this.Size = new System.Drawing.Size(496, 22);
            this.sm_showable = false;
            this._PanelControlBase3.ResumeLayout(false);
            this._PanelLabels2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._dataGridView)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region ctor
        public SM_PropertyWindowDataGridView()
            : base()
        {
        }

        /// <summary>
        /// The grid and its layout are built here, not in the constructor, so any member that uses
        /// _dataGridView must not run before sm_init.
        /// </summary>
        public override void sm_init()
        {
            base.sm_init();

            InitializeComponent();
        }
        #endregion

        #region dispose
        /// <summary>
        /// The grid was created with the components container as its owner, so disposing the
        /// container also releases the grid. This happens only on explicit disposal; the finalizer
        /// passes false and leaves managed objects alone.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        ~SM_PropertyWindowDataGridView()
        {
            Dispose(false);
        }

        /// <summary>
        /// Explicit disposal does the full cleanup, so the finalizer is suppressed afterwards.
        /// </summary>
        void IDisposable.Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        /// <summary>
        /// The schema is always read, so sm_schema must not be null, because StringReader rejects
        /// null. The stored value is read only when it is non-empty; without it the set has the
        /// schema's tables and columns but no rows.
        /// </summary>
        public override DataSet sm_getPrintingDataSet()
        {
            DataSet resultSet = new DataSet();
            using (StringReader stringReader = new StringReader(sm_propertyWindowData.sm_schema))
            {
                resultSet.ReadXmlSchema(stringReader);
            }
            if (!string.IsNullOrEmpty(sm_propertyWindowData.sm_schemaValue))
            {
                using (StringReader stringReader = new StringReader(sm_propertyWindowData.sm_schemaValue))
                {
                    resultSet.ReadXml(stringReader, XmlReadMode.ReadSchema);
                }
            }
            return resultSet;
        }

        /// <summary>
        /// The window is passed on only if the grid already exists; a window set before sm_init
        /// does not reach the grid unless it is set again.
        /// </summary>
        public override SM_Window sm_window
        {
            get { return base.sm_window; }
            set
            {
                base.sm_window = value;

                if (this._dataGridView != null)
                {
                    this._dataGridView.sm_window = this.sm_window;
                }
            }
        }

        /// <summary>
        /// The grid's translation namespace joins the element type with the property name; a null
        /// model clears it to an empty string.
        /// </summary>
        public override SM_PropertyWindowModel sm_propertyWindowData
        {
            get
            {
                return base.sm_propertyWindowData;
            }
            set
            {
                base.sm_propertyWindowData = value;

                if (_dataGridView != null)
                {
                    if (base.sm_propertyWindowData != null)
                    {
                        _dataGridView.translationNameSpace = Language.combineNameSpaceAndKey(_sm_elementType.ToString(), base.sm_propertyWindowData.sm_name);
                    }
                    else
                        _dataGridView.translationNameSpace = "";
                }
            }
        }

        #region events
        /// <summary>
        /// Reports every grid data change as new content for the current property, using the grid's
        /// XML serialization.
        /// </summary>
        private void EventHandler_datagridview_DataChanged(object sender, EventArgs e)
        {
            base.sm_onContentChanged(base.sm_propertyWindowData, _dataGridView.sm_getXmlContent());
        }
        #endregion

        #region methods
        /// <summary>
        /// _CurrentAddValue is true only while the grid is being filled. A null value or null
        /// sm_value leaves the grid unchanged; otherwise the value is turned into a string with
        /// ToString and passed to the grid.
        /// </summary>
        protected override void sm_setValue(string controlname, SM_PropertyWindowValueAccessData value)
        {
            _CurrentAddValue = true;

            if (value != null && value.sm_value != null)
            {
                _dataGridView.sm_setGridData(value.sm_value.ToString());
            }

            _CurrentAddValue = false;
        }

        #endregion

        #region Interfaces Member

        /// <summary>
        /// The schema goes to the grid before base loading, and the handlers are attached only
        /// after it. Any sm_dataChanged raised during these first two calls therefore reaches no
        /// handler here.
        /// </summary>
        public override void sm_loadComponents()
        {
            _dataGridView.sm_setSchema(sm_propertyWindowData.sm_schema, sm_propertyWindowData.sm_schemaValue);
            base.sm_loadComponents();
            _dataGridView.sm_dataChanged += new EventHandler(EventHandler_datagridview_DataChanged);
            _dataGridView.CellContentClick += new DataGridViewCellEventHandler(EventHandler_DataGridView_CellContentClick);
        }

        public DataTable SM_DataGridDaten
        {
            get { return _dataGridView.sm_dataTable; }
        }

        public DataGridViewColumnCollection Columns
        {
            get { return this._dataGridView.Columns; }
        }

        public int NewRowIndex
        {
            get { return this._dataGridView.NewRowIndex; }
        }

        public void RefreshEdit()
        {
            this._dataGridView.RefreshEdit();
        }

        /// <summary>
        /// Acts only on button-cell columns. The extended properties are read from the data table
        /// column at the same index as the clicked grid column, so the two column orders are
        /// treated as matching. Any property that is missing stays an empty string.
        /// </summary>
        private void EventHandler_DataGridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (this.Columns[e.ColumnIndex].CellType == typeof(DataGridViewButtonCell))
            {
                string zielValueSpalte = string.Empty;
                if (this.SM_DataGridDaten.Columns[e.ColumnIndex].ExtendedProperties.Contains(
                    "zielspalte.value"))
                {
                    zielValueSpalte = this.SM_DataGridDaten.Columns[e.ColumnIndex].ExtendedProperties[
                        "zielspalte.value"].ToString();
                }
                string zielDisplaySpalte = string.Empty;
                if (this.SM_DataGridDaten.Columns[e.ColumnIndex].ExtendedProperties.Contains(
                    "zielspalte.display"))
                {
                    zielDisplaySpalte = this.SM_DataGridDaten.Columns[
                        e.ColumnIndex].ExtendedProperties["zielspalte.display"].ToString();
                }
                string selectAd = string.Empty;
                if (this.SM_DataGridDaten.Columns[e.ColumnIndex].ExtendedProperties.Contains(
                    "select"))
                {
                    selectAd = this.SM_DataGridDaten.Columns[e.ColumnIndex].ExtendedProperties["select"
                        ].ToString();
                }

                // "disease" is the only select value handled; any other value, or none, makes the
                // click do nothing.
                if (selectAd == "disease")
                {
                    // A disease lookup needs at least one target column; when only one is named,
                    // only that cell is filled below.
                    if (zielValueSpalte != string.Empty || zielDisplaySpalte != string.Empty)
                    {
                        using (SM_DialogDiseaseSearch sm_DiseaseSearch = new SM_DialogDiseaseSearch())
                        {
                            sm_DiseaseSearch.SM_ArchivDatei = SM_Variablen.FILE_DISEASES_ARCHIV;
                            sm_DiseaseSearch.sm_window = sm_window;
                            // The index checks come first, so a header click (row or column -1)
                            // never opens the dialog.
                            if (e.ColumnIndex > -1 && e.RowIndex > -1 && sm_DiseaseSearch.ShowDialog() == DialogResult.OK)
                            {
                                _dataGridView.SuspendLayout();
                                // The chosen disease is added to the perspective data before the
                                // row's cells are filled.
                                sm_perspectiveData.sm_addDisease(sm_DiseaseSearch.SM_Display, sm_DiseaseSearch.SM_Value);
                                // Ausfüllen der jeweiligen Zellen mit den entsprechenden Werten
                                if (_dataGridView.Rows.Count >= e.RowIndex && _dataGridView.Rows[e.RowIndex] != null)
                                {
                                    // Target cells are looked up by column name. Only the targets
                                    // that were named get a value: display text into the display
                                    // column, the value into the value column.
                                    if (zielDisplaySpalte != string.Empty)
                                        _dataGridView.Rows[e.RowIndex].Cells[zielDisplaySpalte].Value = sm_DiseaseSearch.SM_Display;
                                    if (zielValueSpalte != string.Empty)
                                        _dataGridView.Rows[e.RowIndex].Cells[zielValueSpalte].Value = sm_DiseaseSearch.SM_Value;
                                }
                                _dataGridView.ResumeLayout();
                            }
                        }
                    }
                }

            }
        }
        #endregion

        /// <summary>
        /// Key this control reports through IPropertyWindowLoader; name and minimumCoreVersion
        /// below are its IPlugin members.
        /// </summary>
        public string sm_propName
        {
            get { return "datagrid"; }
        }

        public Version minimumCoreVersion
        {
            get { return new System.Version(2, 0, 0, 1465); }
        }

        public string name
        {
            get { return "propertywindowcontrol_datagrid"; }
        }
    }
}
