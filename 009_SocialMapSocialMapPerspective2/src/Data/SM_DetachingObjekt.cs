/*
 * Handler signature that passes the parent and detaching objects and returns a bool to the raiser.
 */
using SocialMap.SocialMapPerspective2.Controls.Maincontrols;

namespace SocialMap.SocialMapPerspective2.Data
{
    public delegate bool SM_DetachingObjekt(SM_Objekte ParentObjekt, SM_Objekte DetachingObjekt);
}
