/*
 * Lets a DataGridView edit dates in a short-format DateTimePicker. The grid exchanges the cell's
 * text through EditingControlFormattedValue, which renders Value as a short date string and parses
 * strings back into Value. Each change of the picker's value sets the changed flag and, once the
 * control is hosted, marks the grid's current cell dirty so the edit can be committed.
 */
using System;
using System.Windows.Forms;

namespace SocialMap.Core.Controls.Subcontrols
{
    /// <summary>
    /// Das Bearbeitungscontrol der SM_DataGridViewDateTimePickerCell: ein DateTimePicker.
    /// </summary>
    public class SM_DataGridViewDateTimePickerEditingControl : DateTimePicker, IDataGridViewEditingControl
    {
        private bool _valueChanged;

        public SM_DataGridViewDateTimePickerEditingControl()
        {
            Format = DateTimePickerFormat.Short;
        }

        public object EditingControlFormattedValue
        {
            // The text follows the current culture's short date pattern, which is the form the
            // setter's TryParse reads back.
            get { return Value.ToShortDateString(); }
            set
            {
                // Non-string values and strings that do not parse as a date are ignored, so Value
                // keeps its previous date and no exception is raised.
                if (value is string)
                {
                    DateTime date;
                    if (DateTime.TryParse((string)value, out date))
                    {
                        Value = date;
                    }
                }
            }
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return EditingControlFormattedValue;
        }

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            Font = dataGridViewCellStyle.Font;
            CalendarForeColor = dataGridViewCellStyle.ForeColor;
            CalendarMonthBackground = dataGridViewCellStyle.BackColor;
        }

        public int EditingControlRowIndex { get; set; }

        public bool EditingControlWantsInputKey(Keys key, bool dataGridViewWantsInputKey)
        {
            // Die Tasten, mit denen der DateTimePicker selbst navigiert, bleiben bei ihm.
            switch (key & Keys.KeyCode)
            {
                // Navigation keys stay with the picker so they move between date parts; any other
                // key goes to the picker only when the grid does not claim it.
                case Keys.Left:
                case Keys.Up:
                case Keys.Down:
                case Keys.Right:
                case Keys.Home:
                case Keys.End:
                case Keys.PageDown:
                case Keys.PageUp:
                    return true;
                default:
                    return !dataGridViewWantsInputKey;
            }
        }

        public void PrepareEditingControlForEdit(bool selectAll)
        {
        }

        public bool RepositionEditingControlOnValueChange
        {
            get { return false; }
        }

        public DataGridView EditingControlDataGridView { get; set; }

        public bool EditingControlValueChanged
        {
            get { return _valueChanged; }
            set { _valueChanged = value; }
        }

        public Cursor EditingPanelCursor
        {
            get { return base.Cursor; }
        }

        protected override void OnValueChanged(EventArgs eventargs)
        {
            // Das Grid erfährt, dass sich der Wert der Zelle geändert hat.
            _valueChanged = true;
            // EditingControlDataGridView stays null until the grid assigns it, so a value set
            // before hosting only sets the flag.
            if (EditingControlDataGridView != null)
            {
                EditingControlDataGridView.NotifyCurrentCellDirty(true);
            }
            base.OnValueChanged(eventargs);
        }
    }
}
