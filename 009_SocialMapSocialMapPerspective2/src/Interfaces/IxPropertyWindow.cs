/*
 * Lets a type expose the property window control, read-only.
 */
using SocialMap.SocialMapPerspective2.Controls.Maincontrols;

namespace SocialMap.SocialMapPerspective2.Interfaces
{
    public interface IxPropertyWindow
    {
        SM_PropertyWindow sm_propertyWindow { get; }
    }
}
