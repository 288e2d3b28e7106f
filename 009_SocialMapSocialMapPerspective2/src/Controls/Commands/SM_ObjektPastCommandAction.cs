
namespace SocialMap.SocialMapPerspective2.Controls.Commands
{
    /// <summary>
    /// Beschreibung was beim Command ausgeführt werden soll.
    /// </summary>
    public enum SM_ObjektPastCommandAction
    {
        /// <summary>
        /// Einfügen.
        /// </summary>
        Paste,

        /// <summary>
        /// Kopieren.
        /// </summary>
        Copy
    }
}
