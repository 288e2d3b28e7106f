namespace SocialMap.SocialMapPerspective2.Controls.Maincontrols
{
    /// <summary>
    /// Was soll in Nummer-Textbox angezeigt werden.
    /// </summary>
    public enum SM_GenerationLineTextType : byte
    {
        /// <summary>
        /// Name.
        /// </summary>
        AsName,

        /// <summary>
        /// Genration
        /// </summary>
        AsGenerationCount,

        /// <summary>
        /// Beides.
        /// </summary>
        AsBoth
    }
}
