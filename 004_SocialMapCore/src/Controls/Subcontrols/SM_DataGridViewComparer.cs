using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace SocialMap.Core.Controls.Subcontrols
{
    /// <summary>
    /// Vergleicht die Zeilen eines SM_MultiSortDataGridView nach mehreren Spalten: ein Klick sortiert
    /// nach einer Spalte, ein Klick mit gedrückter Strg-Taste fügt eine Spalte hinzu; ein weiterer
    /// Klick auf eine sortierte Spalte kehrt ihre Richtung um.
    /// </summary>
    public class SM_DataGridViewComparer : IComparer
    {
        private readonly SM_MultiSortDataGridView _sm_dataGridView;
        private readonly List<int> _sm_sortColumns = new List<int>();
        private readonly List<SortOrder> _sm_sortOrders = new List<SortOrder>();

        public SM_DataGridViewComparer(SM_MultiSortDataGridView dataGridView)
        {
            _sm_dataGridView = dataGridView;
        }

        /// <summary>
        /// Höchstzahl der Sortierspalten, 0 für beliebig viele. Bei mehr Spalten fällt die älteste weg.
        /// </summary>
        public int MaxSortColumns { get; set; }

        /// <summary>
        /// Setzt die Sortierspalte; mit Strg wird sie zu den bisherigen hinzugefügt.
        /// </summary>
        public void SetSortColumn(int columnIndex, Keys modifierKeys)
        {
            int position = _sm_sortColumns.IndexOf(columnIndex);
            if ((modifierKeys & Keys.Control) != Keys.Control)
            {
                SortOrder order = position >= 0 && _sm_sortOrders[position] == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
                _sm_sortColumns.Clear();
                _sm_sortOrders.Clear();
                _sm_sortColumns.Add(columnIndex);
                _sm_sortOrders.Add(order);
            }
            else if (position >= 0)
            {
                _sm_sortOrders[position] = _sm_sortOrders[position] == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
            }
            else
            {
                _sm_sortColumns.Add(columnIndex);
                _sm_sortOrders.Add(SortOrder.Ascending);
                if (MaxSortColumns > 0 && _sm_sortColumns.Count > MaxSortColumns)
                {
                    _sm_sortColumns.RemoveAt(0);
                    _sm_sortOrders.RemoveAt(0);
                }
            }

            // Die Pfeile der Spaltenköpfe zeigen die Richtung der sortierten Spalten.
            foreach (DataGridViewColumn column in _sm_dataGridView.Columns)
            {
                int index = _sm_sortColumns.IndexOf(column.Index);
                column.HeaderCell.SortGlyphDirection = index >= 0 ? _sm_sortOrders[index] : SortOrder.None;
            }
        }

        /// <summary>
        /// Die Sortierung als Text, z.B. "Name ASC, Datum DESC".
        /// </summary>
        public string SortOrderDescription
        {
            get
            {
                StringBuilder description = new StringBuilder();
                for (int i = 0; i < _sm_sortColumns.Count; i++)
                {
                    if (i > 0)
                    {
                        description.Append(", ");
                    }
                    description.Append(_sm_dataGridView.Columns[_sm_sortColumns[i]].HeaderText);
                    description.Append(_sm_sortOrders[i] == SortOrder.Ascending ? " ASC" : " DESC");
                }
                return description.ToString();
            }
        }

        public int Compare(object x, object y)
        {
            DataGridViewRow rowX = x as DataGridViewRow;
            DataGridViewRow rowY = y as DataGridViewRow;
            for (int i = 0; i < _sm_sortColumns.Count; i++)
            {
                int result = sm_compareValues(rowX.Cells[_sm_sortColumns[i]].Value, rowY.Cells[_sm_sortColumns[i]].Value);
                if (result != 0)
                {
                    return _sm_sortOrders[i] == SortOrder.Ascending ? result : -result;
                }
            }
            return 0;
        }

        /// <summary>
        /// Leere Werte stehen vorn; gleiche vergleichbare Typen nach ihrem Wert, sonst als Text.
        /// </summary>
        private static int sm_compareValues(object x, object y)
        {
            bool emptyX = x == null || x == DBNull.Value;
            bool emptyY = y == null || y == DBNull.Value;
            if (emptyX || emptyY)
            {
                return emptyX == emptyY ? 0 : (emptyX ? -1 : 1);
            }
            if (x.GetType() == y.GetType() && x is IComparable)
            {
                return (x as IComparable).CompareTo(y);
            }
            return string.Compare(x.ToString(), y.ToString(), StringComparison.CurrentCulture);
        }
    }
}
