using System.Drawing;
using System.Windows.Forms;
using CALDARIX.Controls.DotNetBar;
using CALDARIX.Helpers;

namespace SocialMap.Core.Interfaces
{
	/// <summary>
	/// Interface for all plugins, which will be used in the main-perspectives.
	/// </summary>
	public interface IPerspectivePlugin : IUpdateablePlugin
	{
		/// <summary>
		/// The Main-Control of the plugin.
		/// </summary>
		Control sm_mainControl
		{
			get;
		}


		/// <summary>
		/// Icon for the perspective button.
		/// </summary>
		Bitmap sm_toolStripImage
		{
			get;
		}


		/// <summary>
		/// Is true, if this child is closed.
		/// </summary>
		/// <returns></returns>
		bool sm_close();


		MenuButtonItemCALDARIX[] sm_menuItems
		{
			get;
		}


		MenuButtonItemCALDARIX[] sm_menuDocumentItems
		{
			get;
		}


		MenuButtonItemCALDARIX[] sm_toolStripItems
		{
			get;
		}


		/// <summary>
		/// When false, the tool strip items are not meant to be shown.
		/// </summary>
		bool sm_showToolStrip
		{
			get;
		}


		/// <summary>
		/// Builds the main control; sm_created reports whether this has run.
		/// </summary>
		void sm_createControl();

		
		/// <summary>
		/// When false, the perspective is not meant to be offered.
		/// </summary>
		bool sm_showable
		{
			get;
		}

		
		CommandManagerCALDARIX sm_commandManager
		{
			get;
		}


		bool sm_created
		{
			get;
		}

		
		/// <summary>
		/// Called when this perspective becomes the active one; sm_deActivated when it stops.
		/// </summary>
		void sm_activated();
		
		
		void sm_deActivated();
		
		
		/// <summary>
		/// Name shown for this perspective.
		/// </summary>
		string sm_perspectiveName
		{
			get;
		}
	}
}
