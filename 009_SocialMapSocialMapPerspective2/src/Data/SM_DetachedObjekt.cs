/*
 * Void handler signature that passes a parent object and the object detached from it.
 */
using SocialMap.SocialMapPerspective2.Controls.Maincontrols;

namespace SocialMap.SocialMapPerspective2.Data
{
    public delegate void SM_DetachedObjekt(SM_Objekte ParentObjekt, SM_Objekte DetachingObjekt);
}
