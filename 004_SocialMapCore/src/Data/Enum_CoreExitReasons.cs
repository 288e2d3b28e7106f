/*
 * Byte-sized list of reasons the core can exit, from user close to errors.
 */
namespace SocialMap.Core.Data
{
    public enum Enum_CoreExitReasons : byte
    {
        RegistrationAbort,
        Error,
        UserClose,
        ProgramExit,
        Update,
        StartCanceled,
        UserNotValid,
    }
}
