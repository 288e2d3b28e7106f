using SocialMap.SocialMapPerspective2.Maincontrols; // für Einstellungen

namespace SocialMap.SocialMapPerspective2.Models
{
    /// <summary>
    /// Enumerator, für die Rechtevergabe der Plugins im PropertyWindow
    /// </summary>
    public enum SM_PropertyWindowAccessRights : byte
    {
        ReadWriteCreate,
        Read,
        /// <summary>
        /// Explicit values leave 2 to 5 unused. The underlying type is byte, so stored values must
        /// stay between 0 and 255.
        /// </summary>
        AnonymRead = 6,
        None = 7
    }
}
