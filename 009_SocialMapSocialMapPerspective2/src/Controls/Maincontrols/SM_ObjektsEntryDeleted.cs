/*
 * Callback that receives the deleted objects entry and returns nothing to the raiser.
 */
namespace SocialMap.SocialMapPerspective2.Controls.Maincontrols
{
    public delegate void SM_ObjektsEntryDeleted(SM_ObjektsEntry DeletedEntry);
}
