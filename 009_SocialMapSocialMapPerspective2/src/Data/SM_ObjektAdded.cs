using SocialMap.SocialMapPerspective2.Controls.Maincontrols;

namespace SocialMap.SocialMapPerspective2.Data
{
    /// <summary>
    /// Objekt wird hinzugefügt.
    /// </summary>
    public delegate void SM_ObjektAdded(SM_Objekte sender);
}
