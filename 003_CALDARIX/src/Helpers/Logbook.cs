namespace CALDARIX.Helpers
{
    using System;

    /// <summary>
    /// Pairs of Start, Content and End values describe the phases of one application, method,
    /// constructor or event handler.
    /// </summary>
    public enum LogbookActions : byte
    {
        ApplicationStart = 0,
        ApplicationContent = 1,
        ApplicationEnd = 2,
        MethodCall = 3,
        MethodStart = 4,
        MethodContent = 5,
        MethodEnd = 6,
        CtorStart = 7,
        CtorContent = 8,
        CtorEnd = 9,
        EventHandlerCall = 10,
        EventHandlerStart = 11,
        EventHandlerContent = 12,
        EventHandlerEnd = 13
    }

    /// <summary>
    /// Bit flags, so states can be combined; the value 8 is unassigned and StatusMessage uses 16.
    /// DebugLogbook.LOGSTATES holds the states that are written; All is every state.
    /// </summary>
    [Flags]
    public enum LogbookStates : byte
    {
        Information = 1,
        Warning = 2,
        Error = 4,
        StatusMessage = 16,
        Configuration = 32,
        All = Information | Warning | Error | StatusMessage | Configuration
    }

}
