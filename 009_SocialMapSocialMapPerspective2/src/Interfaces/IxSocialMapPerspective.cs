using SocialMap.SocialMapPerspective2.Data;
using System.Windows.Forms;

namespace SocialMap.SocialMapPerspective2.Interfaces
{
    /// <summary>
    /// Gibt das Fenster IntanceHandle auf das SocialMapMainWindow zurück
    /// </summary>
    public interface IxSocialMapPerspective
    {
        /// <summary>
        /// Settable, so the host can inject the perspective after the plugin is constructed.
        /// </summary>
        SM_SocialMapPerspective2 sm_socialmapPerspective { get; set; }
    }
}
