/*
 * Handler signature that passes a parent relation line and the child line added to it.
 */
using SocialMap.SocialMapPerspective2.Controls.Maincontrols;

namespace SocialMap.SocialMapPerspective2.Data
{
    public delegate void SM_ChildRelationLineAdded(SM_RelationLine ParentLine, SM_RelationLine ChildLine);
}
