/*
 * Handler signature that passes only the relation line whose content changed.
 */
using SocialMap.SocialMapPerspective2.Controls.Maincontrols;

namespace SocialMap.SocialMapPerspective2.Data
{
    public delegate void SM_RelationLineContentChanged(SM_RelationLine linie);
}
