using System;
using System.Windows.Forms;
using CALDARIX.Controls.Forms;
using CALDARIX.Interfaces;
using SocialMap.Core.Controls.Dialogs;

namespace SocialMap.Core.Interfaces
{
	/// <summary>
	/// <see cref="SM_OptionsPanel"/>
	/// </summary>
	public interface IOptionable : IDisposable, ICoreData, IWindow, ICore, IPlugin
	{
		/// <summary>
		/// Returns the tree nodes under which this plugin's option panels appear.
		/// </summary>
		TreeNodeCALDARIX sm_getOptionTreeNodes();
		
		
		/// <summary>
		/// </summary>
		/// <returns>SM_OptionsPanel[]</returns>
		SM_OptionsPanel[] sm_getOptionPanels();
		
		
		/// <summary>
		/// The plugin that owns these options.
		/// </summary>
		IPlugin sm_ownerPlugin
		{
			get;
		}

		/// <summary>
		/// Releases panels created by sm_getOptionPanels.
		/// </summary>
		void sm_destroyOptionPanels();


		/// <summary>
		/// Gets or sets the tooltip.
		/// </summary>
		/// <value>
		/// The tooltip.
		/// </value>
		ToolTip sm_tooltip
		{
			get;
			set;
		}


		/// <summary>
		/// Returns whether the option values were saved.
		/// </summary>
		bool sm_save();
		
		
		/// <summary>
		/// Priority as a byte, 0 to 255, for ordering option providers.
		/// </summary>
		byte sm_priority
		{
			get;
		}
	}
}
