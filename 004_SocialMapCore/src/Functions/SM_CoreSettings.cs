/*
 * Byte-coded core settings; the single member holds code 25.
 */
namespace SocialMap.Core.Functions
{
    public enum SM_CoreSettings : byte
    {
        ApplicationUpdateCheckOnStart = 25,
    }
}
