namespace SocialMap.Core.Interfaces
{
	/// <summary>
	/// Interface for plugins which the main window hands its window and its data object,
	/// such as perspectives and data connectors.
	/// </summary>
	public interface IUpdateablePlugin : CALDARIX.Interfaces.IPlugin, IWindow, ICoreData
	{
	}
}
