/*
 * Shows one table of a DataSet at a time in a read-only grid. Assigning sm_datagridSource fills
 * the combo box with the table names and selects the first. Each later selection binds the named
 * table to the grid and writes its row and column counts into the bottom label.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace SocialMap.Core.Controls.Dialogs.Forms
{
    /// <summary>
    /// Debug-Fenster: zeigt die Tabellen eines DataSets, eine Tabelle nach der anderen.
    /// </summary>
    public class SM_CoreDataSetWindow : Form
    {
        private ComboBox _comboBoxTables;
        private DataGridView _dataGridView;
        private Label _labelRows;
        private DataSet _sm_datagridSource;

        public SM_CoreDataSetWindow()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this._comboBoxTables = new ComboBox();
            this._dataGridView = new DataGridView();
            this._labelRows = new Label();
            ((System.ComponentModel.ISupportInitialize)(this._dataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // _comboBoxTables
            // 
            this._comboBoxTables.Dock = DockStyle.Top;
            this._comboBoxTables.DropDownStyle = ComboBoxStyle.DropDownList;
            this._comboBoxTables.Name = "_comboBoxTables";
            this._comboBoxTables.SelectedIndexChanged += new EventHandler(this.EventHandler_ComboBoxTables_SelectedIndexChanged);
            // 
            // _dataGridView
            // 
            this._dataGridView.AllowUserToAddRows = false;
            this._dataGridView.AllowUserToDeleteRows = false;
            this._dataGridView.ReadOnly = true;
            this._dataGridView.Dock = DockStyle.Fill;
            this._dataGridView.Name = "_dataGridView";
            // 
            // _labelRows
            // 
            this._labelRows.Dock = DockStyle.Bottom;
            this._labelRows.Name = "_labelRows";
            // 
            // SM_CoreDataSetWindow
            // 
            this.ClientSize = new System.Drawing.Size(800, 500);
            this.Controls.Add(this._dataGridView);
            this.Controls.Add(this._labelRows);
            this.Controls.Add(this._comboBoxTables);
            this.Name = "SM_CoreDataSetWindow";
            ((System.ComponentModel.ISupportInitialize)(this._dataGridView)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Das angezeigte DataSet.
        /// </summary>
        public DataSet sm_datagridSource
        {
            get { return _sm_datagridSource; }
            set
            {
                _sm_datagridSource = value;
                _comboBoxTables.Items.Clear();
                if (value == null)
                {
                    _dataGridView.DataSource = null;
                    return;
                }
                foreach (DataTable table in value.Tables)
                {
                    _comboBoxTables.Items.Add(table.TableName);
                }
                if (_comboBoxTables.Items.Count > 0)
                {
                    // Setting the index raises SelectedIndexChanged, which binds the first table.
                    // With no tables the grid keeps whatever DataSource it had before.
                    _comboBoxTables.SelectedIndex = 0;
                }
            }
        }

        private void EventHandler_ComboBoxTables_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_sm_datagridSource == null || _comboBoxTables.SelectedItem == null)
            {
                return;
            }
            DataTable table = _sm_datagridSource.Tables[_comboBoxTables.SelectedItem.ToString()];
            _dataGridView.DataSource = table;
            // Tables[name] gives null for an unknown name, so the label is emptied then. Otherwise
            // it reads rows / columns, e.g. 12 rows and 3 columns give "12 / 3".
            _labelRows.Text = table == null ? string.Empty : table.Rows.Count + " / " + table.Columns.Count;
        }
    }
}
