using SocialMap.SocialMapPerspective2.Models;
using SM = SocialMap.SocialMapPerspective2.Controls.Maincontrols;

namespace SocialMap.SocialMapPerspective2.Data
{
    /// <summary>
    /// Raised before the object leaves the given group; return false to reject.
    /// </summary>
    public delegate bool SM_ObjektsGroupObjektRemoving(SM_ObjekteGroupResult group, SM.SM_Objekte objekt);
}
