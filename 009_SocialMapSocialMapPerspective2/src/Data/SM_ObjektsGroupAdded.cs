/*
 * Handler signature that passes the group result that was added and returns nothing.
 */
using SocialMap.SocialMapPerspective2.Models;

namespace SocialMap.SocialMapPerspective2.Data
{
    public delegate void SM_ObjektsGroupAdded(SM_ObjekteGroupResult group);
}
