using SocialMap.SocialMapPerspective2.Controls.Maincontrols;

namespace SocialMap.SocialMapPerspective2.Data
{
    /// <summary>
    /// Objekt wird entfernt.
    /// </summary>
    public delegate void SM_ObjektRemoved(SM_Objekte sender);
}
