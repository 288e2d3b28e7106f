#region

using System;
using System.Windows.Forms;
using CALDARIX.Functions;
using CALDARIX.Helpers;
using CALDARIX.Interfaces;

#endregion

namespace SocialMap.Core.Controls.Subcontrols
{
    public class SM_DataGridViewDateTimePickerColumn : SM_DataGridViewColumn
    {
        public SM_DataGridViewDateTimePickerColumn()
            : base(new SM_DataGridViewDateTimePickerCell())
        {
        }

        /// <summary>
        /// A null template goes to the base unchecked. Any other value must pass the type test, or
        /// the setter throws and the current template stays in place.
        /// </summary>
        public override DataGridViewCell CellTemplate
        {
            get { return base.CellTemplate; }
            set
            {
                // Ensure that the cell used for the template is a CalendarCell.
                if (value != null &&
                    value.GetType().IsAssignableFrom(typeof (SM_DataGridViewDateTimePickerCell)) == false)
                {
                    throw new InvalidCastException("Must be a CalendarCell");
                }
                base.CellTemplate = value;
            }
        }
    }

    public class SM_DataGridViewDateTimePickerCell : DataGridViewTextBoxCell
    {
        public SM_DataGridViewDateTimePickerCell()
            : base()
        {
            // Use the short date format.
            Style.Format = "d";
        }

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue,
                                                      DataGridViewCellStyle dataGridViewCellStyle)
        {
            // Set the value of the editing control to the current cell value.
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            SM_DataGridViewDateTimePickerEditingControl ctl =
                DataGridView.EditingControl as SM_DataGridViewDateTimePickerEditingControl;

            // A value that is not a DateTime, such as on an empty new row, falls back to
            // DefaultNewRowValue, which is the current date and time.
            ctl.Value = Value is DateTime ? (DateTime)Value : (DateTime)DefaultNewRowValue;
        }

        public override Type EditType
        {
            get { return typeof (SM_DataGridViewDateTimePickerEditingControl); }
        }

        public override Type ValueType
        {
            // Return the type of the value that CalendarCell contains.

            get { return typeof (DateTime); }
        }

        public override object DefaultNewRowValue
        {
            // Use the current date and time as the default value.
            get { return DateTime.Now; }
        }
    }
}
