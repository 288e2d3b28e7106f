/*
 * Byte-coded update states numbered 0 to 4 in declaration order, so an unset value reads
 * ReadyToInstall, not Empty.
 */
namespace SocialMap.Core.Helpers
{
	public enum SM_UpdateStates : byte
	{
		ReadyToInstall,
		AllreadyUpToDate,
		Downloading,
		Empty,
		NewVersionAvailable
	}
}
