/*
 * Handler signature that passes an object and its SM_ObjektContentChangingEventArgs.
 */
namespace SocialMap.SocialMapPerspective2.Data
{
    public delegate void SM_ObjektContentChanging(Controls.Maincontrols.SM_Objekte sender, Models.SM_ObjektContentChangingEventArgs e);
}
