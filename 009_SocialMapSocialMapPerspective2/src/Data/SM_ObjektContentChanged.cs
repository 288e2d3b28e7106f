/*
 * Handler signature that passes the changed object and its content-changed event arguments.
 */
using SocialMap.SocialMapPerspective2.Controls.Maincontrols;

namespace SocialMap.SocialMapPerspective2.Data
{
    public delegate void SM_ObjektContentChanged(SM_Objekte sender, Models.SM_ObjektContentChangedEventArgs e);
}
