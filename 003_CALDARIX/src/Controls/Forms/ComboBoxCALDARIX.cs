using System.Windows.Forms;

namespace CALDARIX.Controls.Forms
{
    /// <summary>
    /// Die ComboBox der CALDARIX-Controls (Windows Forms).
    /// </summary>
    public class ComboBoxCALDARIX : ComboBox
    {
    }
}
