/*
 * Handler signature that passes an object and the generation line it was removed from.
 */
namespace SocialMap.SocialMapPerspective2.Data
{
    public delegate void SM_ObjektRemovedFromGeneration(Controls.Maincontrols.SM_Objekte objekt, Controls.Maincontrols.SM_GenerationLine GenerationResult);
}
