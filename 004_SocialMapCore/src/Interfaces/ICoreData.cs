namespace SocialMap.Core.Interfaces
{
	/// <summary>
	/// Interface for plugins and loaders which work on the shared data object.
	/// The data object itself is declared by <see cref="ICore"/>, so it is not declared a second time here.
	/// </summary>
	public interface ICoreData : ICore
	{
	}
}
