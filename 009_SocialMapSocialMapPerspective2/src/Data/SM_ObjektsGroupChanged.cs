/*
 * Handler signature that passes the changed group result and returns no value.
 */
using SocialMap.SocialMapPerspective2.Models;

namespace SocialMap.SocialMapPerspective2.Data
{
    public delegate void SM_ObjektsGroupChanged(SM_ObjekteGroupResult group);
}
