/*
 * Handler signature that passes only the relation line that was added and returns nothing.
 */
using SocialMap.SocialMapPerspective2.Controls.Maincontrols;

namespace SocialMap.SocialMapPerspective2.Data
{
    public delegate void SM_RelationLineAdded(SM_RelationLine linie);
}
