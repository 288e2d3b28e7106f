/*
 * Handler signature that names a parent object and the object being attached to it.
 */
using SocialMap.SocialMapPerspective2.Controls.Maincontrols;

namespace SocialMap.SocialMapPerspective2.Data
{
    public delegate void SM_AttachObjekt(SM_Objekte ParentObjekt, SM_Objekte AttachingObjekt);
}
