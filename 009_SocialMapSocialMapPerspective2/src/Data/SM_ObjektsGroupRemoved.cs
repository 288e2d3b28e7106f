/*
 * Handler signature that passes only the removed group result and returns nothing.
 */
using SocialMap.SocialMapPerspective2.Models;

namespace SocialMap.SocialMapPerspective2.Data
{
    public delegate void SM_ObjektsGroupRemoved(SM_ObjekteGroupResult group);
}
