/*
 * Handler signature that passes an object and its parent-changed event arguments.
 */
using SocialMap.SocialMapPerspective2.Controls.Maincontrols;

namespace SocialMap.SocialMapPerspective2.Data
{
    public delegate void SM_ObjektParentChanged(SM_Objekte sender, Models.SM_ObjektParentChangedEventArgs e);
}
