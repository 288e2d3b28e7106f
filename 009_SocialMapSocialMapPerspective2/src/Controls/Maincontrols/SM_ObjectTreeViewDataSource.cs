namespace SocialMap.SocialMapPerspective2.Controls.Maincontrols
{
    /// <summary>
    /// Beschreibt, welche Daten im TreeView angezeigt werden sollen.
    /// </summary>
    public enum SM_ObjectTreeViewDataSource : byte
    {
        /// <summary>
        /// Nichts.
        /// </summary>
        Empty,

        /// <summary>
        /// Objectsmultiple
        /// </summary>
        Objects,

        /// <summary>
        /// Alle Personen
        /// </summary>
        ObjectsCaseForGenogramm,

        /// <summary>
        /// Nur aktuelle Perspektive.
        /// </summary>
        ObjectsCase
    }
}
