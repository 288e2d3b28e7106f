/*
 * Lets an entry supply its own ComboBoxItemCALDARIX through a read-only property.
 */
namespace CALDARIX.Interfaces
{
    using CALDARIX.Controls.DotNetBar;
    using System.Windows.Forms;

    public interface IComboBoxableEntry
    {
        // Properties
        ComboBoxItemCALDARIX sm_comboBoxItem { get; }
    }
}
