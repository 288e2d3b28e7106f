
namespace SocialMap.SocialMapPerspective2.Controls.Maincontrols
{
    /// <summary>
    /// AllowedDeleteOptions (Bei Objekten)
    /// </summary>
    public enum SM_AllowedDeleteOptions : byte
    {
        /// <summary>
        /// Entfernen...
        /// </summary>
        Delete,

        /// <summary>
        /// Ausblenden...
        /// </summary>
        Hide,

        /// <summary>
        /// Ausblenden als Entfernen.
        /// </summary>
        HideAsDelete,

        /// <summary>
        /// Beides.
        /// </summary>
        DeleteAndHide,

        /// <summary>
        /// Nichts.
        /// </summary>
        None,

        /// <summary>
        /// Nicht gesetzt.
        /// </summary>
        NotSet
    }
}
