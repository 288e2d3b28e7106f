using SocialMap.SocialMapPerspective2.Maincontrols; // für Einstellungen

namespace SocialMap.SocialMapPerspective2.Models
{
    /// <summary>
    /// Enumerator, für die Veränderung der SM_TrackBar
    /// </summary>
    public enum SM_TrackbarChangeMethods : int
    {
        ChangeColor,
        ChangeThickness,
        ChangeLineStyle,
        /// <summary>
        /// None is 3, not 0, so default(SM_TrackbarChangeMethods) is ChangeColor rather than None.
        /// </summary>
        None
    }

}
