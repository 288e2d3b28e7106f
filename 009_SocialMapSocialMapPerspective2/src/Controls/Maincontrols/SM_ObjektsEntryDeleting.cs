/*
 * Callback that receives the entry being deleted and returns a bool to the caller.
 */
namespace SocialMap.SocialMapPerspective2.Controls.Maincontrols
{
    public delegate bool SM_ObjektsEntryDeleting(SM_ObjektsEntry DeletingEntry);
}
