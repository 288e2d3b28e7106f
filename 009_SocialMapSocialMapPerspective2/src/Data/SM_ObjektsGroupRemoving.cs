/*
 * Handler signature that passes a group result and returns a bool to the raiser.
 */
using SocialMap.SocialMapPerspective2.Models;

namespace SocialMap.SocialMapPerspective2.Data
{
    public delegate bool SM_ObjektsGroupRemoving(SM_ObjekteGroupResult group);
}
