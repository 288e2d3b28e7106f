/*
 * Handler signature that receives only the affected objects entry and returns nothing.
 */
namespace SocialMap.SocialMapPerspective2.Controls.Maincontrols
{
    public delegate void SM_ObjectsViewDeletedObjekt(SM_ObjektsEntry oe);
}
