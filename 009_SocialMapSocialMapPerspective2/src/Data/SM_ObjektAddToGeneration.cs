/*
 * Handler signature that passes an object, a generation line and an int value named x.
 */
namespace SocialMap.SocialMapPerspective2.Data
{
    public delegate void SM_ObjektAddToGeneration(Controls.Maincontrols.SM_Objekte objekt, Controls.Maincontrols.SM_GenerationLine GenerationResult, int x);
}
