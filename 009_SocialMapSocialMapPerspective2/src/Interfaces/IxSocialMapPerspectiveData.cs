/*
 * Lets a type expose the perspective's data object, read-only.
 */
using SocialMap.SocialMapPerspective2.Data;

namespace SocialMap.SocialMapPerspective2.Interfaces
{
    public interface IxSocialMapPerspectiveData
    {
        SM_SocialMapPerspectiveData sm_perspectiveData { get; }
    }
}
