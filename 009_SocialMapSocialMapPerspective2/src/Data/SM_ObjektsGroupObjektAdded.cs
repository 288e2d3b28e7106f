/*
 * Handler signature that passes a group result and the object that was added to that group.
 */
using SocialMap.SocialMapPerspective2.Models;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols;

namespace SocialMap.SocialMapPerspective2.Data
{
    public delegate void SM_ObjektsGroupObjektAdded(SM_ObjekteGroupResult group, SM_Objekte objekt);
}
