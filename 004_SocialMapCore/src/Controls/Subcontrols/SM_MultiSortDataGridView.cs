/*
 * Extends DataGridView so that clicking a column header sorts through an SM_DataGridViewComparer
 * instead of the grid's built-in sort. The grid hands the clicked column index and the current
 * modifier keys to the comparer, switches that column to programmatic sorting, then sorts the rows
 * with the comparer. MaxSortColumns and SortOrderDescription read and write the comparer's own
 * state, so that one comparer instance holds all the sort settings.
 */
using System;
using System.Windows.Forms;
using SocialMap.Core.Functions;

namespace SocialMap.Core.Controls.Subcontrols
{
    public class SM_MultiSortDataGridView : DataGridView
    {
        private SM_DataGridViewComparer _columnSorter;

        public SM_MultiSortDataGridView()
        {
            // The comparer is given this grid and is created here, so the properties below can
            // forward to it before any header is clicked.
            _columnSorter = new SM_DataGridViewComparer(this);
        }

        protected override void OnColumnHeaderMouseClick(DataGridViewCellMouseEventArgs e)
        {
            // The sort column is recorded before Sort runs, so the comparer sorts with the updated
            // column choice.
            _columnSorter.SetSortColumn(e.ColumnIndex, Control.ModifierKeys);

            //Programmatic is required to prevent infinite recursion since the
            //ordinary sort mechanism relies on override values
            Columns[e.ColumnIndex].SortMode = DataGridViewColumnSortMode.Programmatic;
            Sort(_columnSorter);

            // The base handler runs only after the rows are already sorted.
            base.OnColumnHeaderMouseClick(e);
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Description("The maximum number of columns that may be sorted by or 0 for no limit")]
        [System.ComponentModel.DefaultValue(0)]
        [System.ComponentModel.Category("Behavior")]
        public int MaxSortColumns
        {
            get
            {
                return _columnSorter.MaxSortColumns;
            }
            set
            {
                // Zero passes through and, per the description attribute, means no limit.
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException("MaxSortColumns must be >= 0, set to 0 for no limit");
                }

                _columnSorter.MaxSortColumns = value;
            }
        }

        public string SortOrderDescription
        {
            get
            {
                return _columnSorter.SortOrderDescription;
            }
        }
    }
}
