/*
 * Read-only context menu data: the ToolStrip items, the point to show them at, and a check-margin
 * flag.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SocialMap.Core.Interfaces
{
	public interface IContextMenu
	{
		ToolStripItem[] sm_contextMenuItems
		{
			get;
		}


		Point sm_contextMenuLocation
		{
			get;
		}
		
		bool sm_contextMenuCheckMargin
		{
			get;
		}
	}
}
