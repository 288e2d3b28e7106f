/*
 * Enums for message box kinds, password strength levels, registry roots, special message numbers
 * and window animation modes.
 */
namespace CALDARIX.Functions
{
    using System;

    public enum MessageBoxenTypes
    {
        // Fields
        OK,
        QuestionYesNo,
        QuestionYesNoCancel,
        QuestionOKCancel,
        ErrorOK,
        WarningOk,
        WarningYesNo
    }

    public enum PasswordSecurityStates : byte
    {
        None,
        Minimal,
        Normal,
        Good
    }

    public enum RegistryPaths
    {
        HKEY_CURRENT_USER,
        HKEY_LOCAL_MACHINE,
        HKEY_USERS,
        NONE
    }

    /// <summary>
    /// Every value is explicit and the members are out of numeric order, so moving a member keeps
    /// its number.
    /// </summary>
    public enum SpezialMessages
    {
        NotRegisteredModule = 98
      , Exception = 0
      , Exception2 = 15
      , GoodSave = 91
      , NotRegistered = 87
    }

    /// <summary>
    /// Each value is a distinct power of two, although the enum has no Flags attribute.
    /// </summary>
    public enum WindowAnimateModes
    {
        // Fields
        FromMiddle = 16,
        FromTopToBottom = 4,
        FromBottomToTop = 8,
        FromLeftToRight = 1,
        FromRightToLeft = 2,
        Blend = 524288,
        Slide = 262144
    }
}
