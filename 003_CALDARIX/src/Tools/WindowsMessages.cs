namespace CALDARIX.Tools
{
    /// <summary>
    /// Windows message numbers (Message.Msg), e.g. in ProcessCmdKey.
    /// </summary>
    public enum WindowsMessages
    {
        WM_KEYDOWN = 0x0100,
        WM_SYSKEYDOWN = 0x0104
    }
}
