/*
 * Handler signature that passes only the object whose location changed and returns nothing.
 */
using SocialMap.SocialMapPerspective2.Controls.Maincontrols;

namespace SocialMap.SocialMapPerspective2.Data
{
    public delegate void SM_ObjektLocationChanged(SM_Objekte sender);
}
