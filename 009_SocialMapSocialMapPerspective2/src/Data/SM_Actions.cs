namespace SocialMap.SocialMapPerspective2.Data
{
    /// <summary>
    /// Abfrageart.
    /// </summary>
    public enum SM_Actions : byte
    {
        /// <summary>
        /// Einfügen
        /// </summary>
        Insert,

        /// <summary>
        /// Update
        /// </summary>
        Update,

        /// <summary>
        /// Löschen
        /// </summary>
        Delete,

        /// <summary>
        /// Automatisschen erstellen
        /// </summary>
        AutoInsertUpdate
    }
}
