using System.Windows.Forms;

namespace SocialMap.SocialMapPerspective2.Data
{
    /// <summary>
    /// ContextMenu
    /// </summary>
    public delegate void SM_ContextMenuOpening(ContextMenuStrip contextMenu, System.ComponentModel.CancelEventArgs e);
}
