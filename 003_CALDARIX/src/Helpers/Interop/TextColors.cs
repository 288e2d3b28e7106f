namespace CALDARIX.Helpers.Interop
{
    /// <summary>
    /// Text colours as Word's WdColor values, which MSWordWriter hands to Font.Color as int.
    /// </summary>
    public enum TextColors
    {
        /// <summary>
        /// wdColorAutomatic: Word picks the colour itself.
        /// </summary>
        Automatic = -16777216
    }
}
