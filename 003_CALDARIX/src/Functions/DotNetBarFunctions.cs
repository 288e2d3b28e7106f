/*
 * Maps an eStyle value to a new DevComponents color table. The Office2010 and Windows7 tables are
 * returned through the Office2007ColorTable return type, which the compiler allows only because
 * they derive from it.
 */
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Rendering;
using CALDARIX.Interfaces;

namespace CALDARIX.Functions
{
	/// <summary>
	/// Verschiende DotNetBar Funktionen
	/// </summary>
	public static class DotNetBarFunctions
	{
		/// <summary>
		/// Wandelt ein eStyle Scheme um in eine passende Office2007ColorTable
		/// </summary>
		/// <param name="Style"></param>
		/// <returns></returns>
		public static Office2007ColorTable getColorTable(eStyle Style)
		{
			// Handles eight styles, with a new table for each call. Any other eStyle value returns
			// null, so callers must check the result before using it.
			if (Style == eStyle.Office2007Blue)
				return new DevComponents.DotNetBar.Rendering.Office2007ColorTable(DevComponents.DotNetBar.Rendering.eOffice2007ColorScheme.Blue);
			else if (Style == eStyle.Office2007Black)
				return new DevComponents.DotNetBar.Rendering.Office2007ColorTable(DevComponents.DotNetBar.Rendering.eOffice2007ColorScheme.Black);
			else if (Style == eStyle.Office2007Silver)
				return new DevComponents.DotNetBar.Rendering.Office2007ColorTable(DevComponents.DotNetBar.Rendering.eOffice2007ColorScheme.Silver);
			else if (Style == eStyle.Office2007VistaGlass)
				return new DevComponents.DotNetBar.Rendering.Office2007ColorTable(DevComponents.DotNetBar.Rendering.eOffice2007ColorScheme.VistaGlass);
			else if (Style == eStyle.Office2010Blue)
				return new DevComponents.DotNetBar.Rendering.Office2010ColorTable(DevComponents.DotNetBar.Rendering.eOffice2010ColorScheme.Blue);
			else if (Style == eStyle.Office2010Silver)
				return new DevComponents.DotNetBar.Rendering.Office2010ColorTable(DevComponents.DotNetBar.Rendering.eOffice2010ColorScheme.Silver);
			else if (Style == eStyle.Office2010Black)
				return new DevComponents.DotNetBar.Rendering.Office2010ColorTable(DevComponents.DotNetBar.Rendering.eOffice2010ColorScheme.Black);
			else if (Style == eStyle.Windows7Blue)
				return new DevComponents.DotNetBar.Rendering.Windows7ColorTable(DevComponents.DotNetBar.Rendering.eWindows7ColorScheme.Blue);
			else
				return null;
		}
	}
}
