/*
 * Lets a type expose the object explorer control, read-only.
 */
using SocialMap.SocialMapPerspective2.Controls.Maincontrols;

namespace SocialMap.SocialMapPerspective2.Interfaces
{
    public interface IxObjectExplorer
    {
        SM_ObjectExplorer sm_objectExplorer { get; }
    }
}
