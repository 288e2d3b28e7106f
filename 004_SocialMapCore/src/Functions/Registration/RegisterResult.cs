/*
 * Outcome of LicenseHandler.registerUser, which turns OK into Failed when the reloaded license is
 * not valid.
 */
namespace SocialMap.Core.Functions.Registration
{
	public enum RegisterResult : byte
	{
		Abort,

		TryOut,

		OK,

		Failed
	}
}
