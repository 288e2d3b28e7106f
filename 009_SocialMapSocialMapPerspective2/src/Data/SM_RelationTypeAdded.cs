/*
 * Handler signature that passes a relation line and the SM_RelationTypeResult that was added.
 */
namespace SocialMap.SocialMapPerspective2.Data
{
    public delegate void SM_RelationTypeAdded(Controls.Maincontrols.SM_RelationLine linie, Models.SM_RelationTypeResult RelationResult);
}
