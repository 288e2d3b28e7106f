namespace SocialMap.SocialMapPerspective2.Data
{
    /// <summary>
    /// Beschreibt die Aktion des DataLoaded oder Loading - Events vom SM_Editor.
    /// </summary>
    public enum SM_LoadingActions
    {
        /// <summary>
        /// Aktueller Fall wird geladen.
        /// </summary>
        Open,

        /// <summary>
        /// Import.
        /// </summary>
        Import,

        /// <summary>
        /// keiner Aktion zu ordnen.
        /// </summary>
        Empty
    }
}
