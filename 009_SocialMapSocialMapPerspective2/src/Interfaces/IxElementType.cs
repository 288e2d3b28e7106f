/*
 * Lets a type expose an element type that can be both read and set.
 */
using SocialMap.SocialMapPerspective2.Data;
namespace SocialMap.SocialMapPerspective2.Interfaces
{
    public interface IxElementType
    {
        SM_ElementTypes sm_elementType { get; set; }
    }
}
