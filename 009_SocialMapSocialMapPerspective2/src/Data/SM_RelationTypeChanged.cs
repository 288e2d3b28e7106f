/*
 * Handler signature that passes a relation line and its changed SM_RelationTypeResult.
 */
namespace SocialMap.SocialMapPerspective2.Data
{
    public delegate void SM_RelationTypeChanged(Controls.Maincontrols.SM_RelationLine linie, Models.SM_RelationTypeResult RelationResult);
}
