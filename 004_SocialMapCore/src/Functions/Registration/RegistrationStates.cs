/*
 * Registration states with explicit codes; Success is 0 even though it is declared second.
 */
namespace SocialMap.Core.Functions.Registration
{
	public enum RegistrationStates : sbyte
	{
		WrongKey = 1,

		Success = 0,

		AlreadyRegistered = 2,

		Failed = 3,

		InvalidDate = 4
	}
}
