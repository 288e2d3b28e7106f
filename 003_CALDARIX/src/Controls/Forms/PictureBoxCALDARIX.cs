using System.ComponentModel;
using System.Windows.Forms;

namespace CALDARIX.Controls.Forms
{
    /// <summary>
    /// PictureBox, die sich in einen Designer-Container einträgt.
    /// </summary>
    public class PictureBoxCALDARIX : PictureBox
    {
        public PictureBoxCALDARIX()
        {
        }

        public PictureBoxCALDARIX(IContainer container)
        {
            if (container != null)
            {
                container.Add(this);
            }
        }
    }
}
