/*
 * Handler signature that passes an object together with its SM_ObjektDrawingModel base drawing
 * data.
 */
namespace SocialMap.SocialMapPerspective2.Data
{
    public delegate void SM_ObjektBaseDrawingDataChanged(Controls.Maincontrols.SM_Objekte sender, Models.SM_ObjektDrawingModel basedata);
}
