using CALDARIX.Interfaces;
using SocialMap.Core.Data;

namespace SocialMap.Core.Interfaces
{

	/// <summary>
	/// Interface to get datafrom a specified pluginopject.
	/// </summary>
	public interface ICoreDataExtension : IPlugin
	{
		/// <summary>
		/// Identifies this extension among loaded plugins.
		/// </summary>
		string sm_guid
		{
			get;
		}


		/// <summary>
		/// When false, the extension is meant not to be loaded or initialized.
		/// </summary>
		bool sm_loadable
		{
			get;
		}


		/// <summary>
		/// Initializes this instance.
		/// </summary>
		void sm_init();


		/// <summary>
		/// Gets or sets the data.
		/// </summary>
		SM_Data sm_data
		{
			get;
			set;
		}
	}
}
