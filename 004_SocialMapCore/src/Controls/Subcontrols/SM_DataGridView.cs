#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using CALDARIX.Functions;
using CALDARIX.Helpers;
using CALDARIX.Helpers.Interop;
using CALDARIX.Interfaces;
using SocialMap.Core.Controls.Window;

#endregion

namespace SocialMap.Core.Controls.Subcontrols
{
    /// <summary>
    /// DataGridView mit übersetzten Spaltenköpfen, wechselnden Zeilenfarben, einem Kontextmenü der
    /// Spaltenköpfe zum Ein- und Ausblenden der Spalten, einer DataTable aus einem XML-Schema, deren
    /// Inhalt als XML gelesen und geschrieben wird, und dem Export nach MS Word.
    /// </summary>
    public class SM_DataGridView : DataGridView, ITranslate
    {
        #region Felder

        private const string LANGUAGE_FILE = "SocialMap.Core.Controls.Subcontrols.SM_DataGridView.lang.xml";
        private const string LANGUAGE_NAMESPACE = "datagridview";

        private DataSet _sm_dataSet;
        private bool _sm_loadingData;
        private bool _sm_synchoniseWithDataTable = true;
        private ContextMenuStrip _sm_columnHeaderContextMenu;

        private bool _sm_isTranlated;
        private bool _sm_useTranslation = true;
        private string _sm_translationKey = string.Empty;
        private string _sm_translationNameSpace = string.Empty;
        private ToolTip _sm_toolTip;

        #endregion

        #region CTOR

        public SM_DataGridView()
        {
            if (!SystemFunctions.isDesignMode && Language.Instance() != null)
            {
                Language.Instance().sm_loadFile(LANGUAGE_FILE);
            }
        }

        public SM_DataGridView(IContainer container)
            : this()
        {
            if (container != null)
            {
                container.Add(this);
            }
        }

        #endregion

        #region events

        /// <summary>
        /// Wird ausgelöst, wenn der Benutzer die Daten geändert hat (nicht beim Laden).
        /// </summary>
        public event EventHandler sm_dataChanged;

        protected void sm_onDataChanged()
        {
            if (!_sm_loadingData && sm_dataChanged != null)
            {
                sm_dataChanged(this, EventArgs.Empty);
            }
        }

        protected override void OnCellValueChanged(DataGridViewCellEventArgs e)
        {
            base.OnCellValueChanged(e);
            // ein Wert in der Zeile, die das Grid als neue Zeile begonnen hat (AddNew), bringt sie in
            // die Tabelle. Monos Grid hängt sie dann ein zweites Mal an und beginnt keine neue Zeile
            // mehr: seine Zeilen werden neu aufgebaut und eine neue Zeile begonnen, die wieder die
            // leere letzte Zeile ist
            DataRowView row = e.RowIndex >= 0 ? Rows[e.RowIndex].DataBoundItem as DataRowView : null;
            if (row != null && row.IsNew)
            {
                row.EndEdit();
                CurrencyManager rows = (CurrencyManager)BindingContext[DataSource, DataMember];
                rows.Refresh();
                rows.AddNew();
            }
            sm_onDataChanged();
        }

        protected override void OnUserDeletedRow(DataGridViewRowEventArgs e)
        {
            base.OnUserDeletedRow(e);
            sm_onDataChanged();
        }

        /// <summary>
        /// Spalten mit einer Auswahl aus dem Schema (ExtendedProperty "select", z.B. die Krankheitssuche) werden Schaltflächen,
        /// Textspalten übersetzbare Spalten; die Köpfe werden unter dem Namespace des Grids übersetzt.
        /// </summary>
        protected override void OnDataBindingComplete(DataGridViewBindingCompleteEventArgs e)
        {
            base.OnDataBindingComplete(e);
            if (sm_dataTable == null)
            {
                return;
            }
            foreach (DataColumn column in sm_dataTable.Columns)
            {
                if (column.ExtendedProperties.Contains("select") && Columns.Contains(column.ColumnName) && !(Columns[column.ColumnName] is DataGridViewButtonColumn))
                {
                    int index = Columns[column.ColumnName].Index;
                    Columns.RemoveAt(index);
                    Columns.Insert(index, new SM_DataGridViewButtonColumn { Name = column.ColumnName, DataPropertyName = column.ColumnName, translationKey = column.ColumnName, Text = "...", UseColumnTextForButtonValue = true });
                }
                else if (Columns.Contains(column.ColumnName) && Columns[column.ColumnName].GetType() == typeof(DataGridViewTextBoxColumn))
                {
                    int index = Columns[column.ColumnName].Index;
                    Columns.RemoveAt(index);
                    Columns.Insert(index, new SM_DataGridViewTextBoxColumn { Name = column.ColumnName, DataPropertyName = column.ColumnName, translationKey = column.ColumnName });
                }
            }
            translate();
        }

        #endregion

        #region Prop

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SM_Window sm_window { get; set; }

        /// <summary>
        /// Hintergrund der Zeilen
        /// </summary>
        [Category("SocialMap")]
        public Color sm_rowColor1
        {
            get { return RowsDefaultCellStyle.BackColor; }
            set { RowsDefaultCellStyle.BackColor = value; }
        }

        /// <summary>
        /// Hintergrund jeder zweiten Zeile
        /// </summary>
        [Category("SocialMap")]
        public Color sm_rowColor2
        {
            get { return AlternatingRowsDefaultCellStyle.BackColor; }
            set { AlternatingRowsDefaultCellStyle.BackColor = value; }
        }

        /// <summary>
        /// Ein Rechtsklick auf die Spaltenköpfe zeigt die Spalten zum Ein- und Ausblenden.
        /// </summary>
        [Category("SocialMap")]
        [DefaultValue(false)]
        public bool sm_useColumnHeaderContextMenu { get; set; }

        /// <summary>
        /// Das Kontextmenü der Spaltenköpfe hat einen Eintrag, der alle Spalten einblendet.
        /// </summary>
        [Category("SocialMap")]
        [DefaultValue(false)]
        public bool sm_useColumnHeaderShowAllMenuItem { get; set; }

        /// <summary>
        /// Das Grid zeigt die DataTable aus sm_setSchema an und schreibt Änderungen in sie.
        /// </summary>
        [Category("SocialMap")]
        [DefaultValue(true)]
        public bool sm_synchoniseWithDataTable
        {
            get { return _sm_synchoniseWithDataTable; }
            set { _sm_synchoniseWithDataTable = value; }
        }

        /// <summary>
        /// Die DataTable aus sm_setSchema, null solange kein Schema gesetzt ist.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DataTable sm_dataTable
        {
            get
            {
                if (_sm_dataSet == null || _sm_dataSet.Tables.Count == 0)
                {
                    return null;
                }
                return _sm_dataSet.Tables[0];
            }
        }

        #endregion

        #region Other

        /// <summary>
        /// Führt die Aktion im Thread des Grids aus.
        /// </summary>
        public void execute(MethodInvoker action)
        {
            if (action == null || Disposing || IsDisposed)
            {
                return;
            }
            if (InvokeRequired)
            {
                Invoke(action);
            }
            else
            {
                action();
            }
        }

        #endregion

        #region data

        /// <summary>
        /// Legt die DataTable aus einem XML-Schema an und liest ihre Anfangsdaten.
        /// </summary>
        /// <param name="schema">das XML-Schema (XSD) der Tabelle</param>
        /// <param name="schemaValue">die Anfangsdaten als XML, leer für keine</param>
        public void sm_setSchema(string schema, string schemaValue)
        {
            _sm_dataSet = new DataSet();
            if (!string.IsNullOrEmpty(schema))
            {
                using (StringReader reader = new StringReader(schema))
                {
                    _sm_dataSet.ReadXmlSchema(reader);
                }
            }
            if (_sm_dataSet.Tables.Count == 0)
            {
                _sm_dataSet.Tables.Add();
            }
            sm_setGridData(schemaValue);
            if (sm_synchoniseWithDataTable)
            {
                DataSource = sm_dataTable;
            }
        }

        /// <summary>
        /// Ersetzt die Daten der DataTable durch die Daten aus dem XML, ohne sm_dataChanged auszulösen.
        /// </summary>
        public void sm_setGridData(string xmlContent)
        {
            if (_sm_dataSet == null)
            {
                sm_setSchema(null, null);
            }
            // das Grid lässt die Tabelle los, solange sie gefüllt wird: an eine leere Tabelle gebunden
            // hält Monos Grid die erste gelesene Zeile für seine neue Zeile und zeigt sie nicht
            object source = DataSource;
            DataSource = null;
            _sm_loadingData = true;
            try
            {
                _sm_dataSet.Clear();
                if (!string.IsNullOrEmpty(xmlContent))
                {
                    using (StringReader reader = new StringReader(xmlContent))
                    {
                        _sm_dataSet.ReadXml(reader, XmlReadMode.IgnoreSchema);
                    }
                }
                _sm_dataSet.AcceptChanges();
            }
            finally
            {
                DataSource = source;
                _sm_loadingData = false;
            }
        }

        /// <summary>
        /// Die Daten der DataTable als XML (ohne Schema), so wie sm_setGridData sie liest.
        /// </summary>
        public string sm_getXmlContent()
        {
            if (_sm_dataSet == null)
            {
                return string.Empty;
            }
            EndEdit();
            using (StringWriter writer = new StringWriter())
            {
                _sm_dataSet.WriteXml(writer, XmlWriteMode.IgnoreSchema);
                return writer.ToString();
            }
        }

        #endregion

        #region column header context menu

        protected override void OnColumnHeaderMouseClick(DataGridViewCellMouseEventArgs e)
        {
            base.OnColumnHeaderMouseClick(e);
            if (e.Button == MouseButtons.Right && sm_useColumnHeaderContextMenu)
            {
                sm_columnHeaderContextMenu.Show(Cursor.Position);
            }
        }

        /// <summary>
        /// Das Menü mit je einem Eintrag für jede Spalte; es wird bei jedem Öffnen neu gefüllt.
        /// </summary>
        private ContextMenuStrip sm_columnHeaderContextMenu
        {
            get
            {
                if (_sm_columnHeaderContextMenu == null)
                {
                    _sm_columnHeaderContextMenu = new ContextMenuStrip();
                    _sm_columnHeaderContextMenu.Opening += EventHandler_ColumnHeaderContextMenu_Opening;
                }
                return _sm_columnHeaderContextMenu;
            }
        }

        private void EventHandler_ColumnHeaderContextMenu_Opening(object sender, CancelEventArgs e)
        {
            sm_columnHeaderContextMenu.Items.Clear();
            if (sm_useColumnHeaderShowAllMenuItem)
            {
                ToolStripMenuItem showAll = new ToolStripMenuItem(Language.GetText("showall", LANGUAGE_NAMESPACE));
                showAll.Click += delegate
                {
                    foreach (DataGridViewColumn column in Columns)
                    {
                        column.Visible = true;
                    }
                };
                sm_columnHeaderContextMenu.Items.Add(showAll);
                sm_columnHeaderContextMenu.Items.Add(new ToolStripSeparator());
            }
            foreach (DataGridViewColumn column in Columns)
            {
                DataGridViewColumn current = column;
                ToolStripMenuItem item = new ToolStripMenuItem(current.HeaderText);
                item.Checked = current.Visible;
                item.Click += delegate
                {
                    current.Visible = !current.Visible;
                };
                sm_columnHeaderContextMenu.Items.Add(item);
            }
        }

        #endregion

        #region ms word

        /// <summary>
        /// Exportiert die sichtbaren Spalten und Zeilen in ein neues Word-Dokument.
        /// </summary>
        /// <param name="visible">Word sichtbar öffnen</param>
        /// <param name="author">der Autor des Dokuments</param>
        /// <param name="releaseWord">Word nach dem Export freigeben; der Writer bedient es dann nicht mehr</param>
        /// <param name="orientation">die Ausrichtung der Seite</param>
        public MSWordWriter sm_exportToMsWord(bool visible, string author, bool releaseWord, Orientation orientation)
        {
            MSWordWriter writer = new MSWordWriter();
            writer.openWordApplication(visible);
            writer.createNewWordDocument();
            writer.author = author;
            writer.orientation = orientation;
            sm_exportToMsWord(writer);
            if (releaseWord)
            {
                writer.relaseWordObject();
            }
            return writer;
        }

        /// <summary>
        /// Schreibt die sichtbaren Spalten und Zeilen als Tabelle an die Cursorposition des Dokuments.
        /// </summary>
        public MSWordWriter sm_exportToMsWord(MSWordWriter writer)
        {
            List<DataGridViewColumn> columns = new List<DataGridViewColumn>();
            foreach (DataGridViewColumn column in Columns)
            {
                if (column.Visible)
                {
                    columns.Add(column);
                }
            }
            columns.Sort((x, y) => x.DisplayIndex.CompareTo(y.DisplayIndex));

            List<DataGridViewRow> rows = new List<DataGridViewRow>();
            foreach (DataGridViewRow row in Rows)
            {
                if (row.Visible && !row.IsNewRow)
                {
                    rows.Add(row);
                }
            }

            string tableName = Name;
            writer.createTable(ref tableName, rows.Count, columns.Count, TableBorderStyle.defaultStyle);

            string[] headers = new string[columns.Count];
            for (int i = 0; i < columns.Count; i++)
            {
                headers[i] = columns[i].HeaderText;
            }
            writer.setTableHeader(tableName, headers);

            for (int r = 0; r < rows.Count; r++)
            {
                object[] values = new object[columns.Count];
                for (int c = 0; c < columns.Count; c++)
                {
                    values[c] = rows[r].Cells[columns[c].Index].FormattedValue;
                }
                writer.setTableContent(tableName, r, values);
            }
            return writer;
        }

        #endregion

        #region ITranslate

        /// <summary>
        /// Übersetzt die Spaltenköpfe: Spalten ohne eigenen Namespace erhalten den des Grids.
        /// </summary>
        public void translate()
        {
            if (!canUseTranslation)
            {
                return;
            }
            foreach (DataGridViewColumn column in Columns)
            {
                ITranslate translatable = column as ITranslate;
                if (translatable == null)
                {
                    continue;
                }
                if (string.IsNullOrEmpty(translatable.translationNameSpace))
                {
                    translatable.translationNameSpace = translationNameSpace;
                }
                translatable.toolTip = toolTip;
                translatable.translate();
            }
            _sm_isTranlated = true;
        }

        protected override void OnColumnAdded(DataGridViewColumnEventArgs e)
        {
            base.OnColumnAdded(e);
            if (_sm_useTranslation && e.Column is ITranslate && string.IsNullOrEmpty((e.Column as ITranslate).translationNameSpace) && !string.IsNullOrEmpty(translationNameSpace))
            {
                (e.Column as ITranslate).translationNameSpace = translationNameSpace;
            }
        }

        [Category("Translation")]
        [DefaultValue(true)]
        public bool canUseTranslation
        {
            get { return _sm_useTranslation && !SystemFunctions.isDesignMode && Language.Instance() != null; }
        }

        [Category("Translation")]
        public bool isTranslated
        {
            get { return _sm_isTranlated; }
        }

        [Browsable(false)]
        public string toolTipText
        {
            get { return string.Empty; }
        }

        [Category("Translation")]
        [DefaultValue(true)]
        public bool useTranslation
        {
            get { return _sm_useTranslation; }
            set
            {
                if (_sm_useTranslation != value)
                {
                    _sm_useTranslation = value;
                    translate();
                }
            }
        }

        [Category("Translation")]
        [DefaultValue(null)]
        public ToolTip toolTip
        {
            get { return _sm_toolTip; }
            set { _sm_toolTip = value; }
        }

        [Category("Translation")]
        [DefaultValue("")]
        public string translationKey
        {
            get { return _sm_translationKey; }
            set { _sm_translationKey = value ?? string.Empty; }
        }

        [Category("Translation")]
        [DefaultValue("")]
        public string translationNameSpace
        {
            get { return _sm_translationNameSpace; }
            set
            {
                value = (value ?? string.Empty).Trim('.').Trim();
                if (_sm_translationNameSpace != value)
                {
                    _sm_translationNameSpace = value;
                    translate();
                }
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_sm_columnHeaderContextMenu != null)
                {
                    _sm_columnHeaderContextMenu.Dispose();
                    _sm_columnHeaderContextMenu = null;
                }
                if (_sm_dataSet != null)
                {
                    _sm_dataSet.Dispose();
                    _sm_dataSet = null;
                }
            }
            base.Dispose(disposing);
        }
    }
}
