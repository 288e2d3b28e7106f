/*
 * Install modes numbered 0 to 3 in declaration order; Empty is 0, so it is the default value.
 */
namespace SocialMap.Core.Functions
{
    public enum SM_UserInstallMode : byte
    {
        Empty,

        AllUser,

        CurrentUser,

        Portable,

    }
}
