using SocialMap.SocialMapPerspective2.Controls.Maincontrols;

namespace SocialMap.SocialMapPerspective2.Data
{
    /// <summary>
    /// Objekt soll entfernt werden.
    /// </summary>
    public delegate void SM_ObjektRemoving(SM_Objekte sender, Models.SM_RemovingEventArgs e);
}
