using SocialMap.SocialMapPerspective2.Models;
using SM = SocialMap.SocialMapPerspective2.Controls.Maincontrols;

namespace SocialMap.SocialMapPerspective2.Data
{
    /// <summary>
    /// Raised before the object leaves the given group.
    /// </summary>
    public delegate void SM_ObjektsGroupObjektRemoving(SM_ObjekteGroupResult group, SM.SM_Objekte objekt);
}
