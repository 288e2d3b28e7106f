using CALDARIX.Interfaces;
using SocialMap.Core.Interfaces;

namespace SocialMap.SocialMapPerspective2.Interfaces
{
    /// <summary>
    /// Interface, für die Verwendung eines PropertyWindowLoaders
    /// </summary>
    public interface IPropertyWindowLoader : IPlugin
    {
        /// <summary>
        /// Name, der im Menü angezeigt wird
        /// </summary>
        string sm_propName { get; }
    }
}
