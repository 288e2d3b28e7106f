using CALDARIX.Helpers;

namespace SocialMap.Core.Interfaces
{
	/// <summary>
	/// Interface to get a <see cref="Language"/>-Pluginproperty.
	/// </summary>
	public interface ILanguage
	{
		/// <summary>
		/// Read-only language used by the plugin.
		/// </summary>
		Language sm_language
		{
			get;
		}
	}
}
