/*
 * Handler signature that receives an objects entry and returns a bool to whoever raised it.
 */
namespace SocialMap.SocialMapPerspective2.Controls.Maincontrols
{
    public delegate bool SM_ObjectsViewDeletingObjekt(SM_ObjektsEntry oe);
}
