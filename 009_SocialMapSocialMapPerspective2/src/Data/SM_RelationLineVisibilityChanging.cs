/*
 * Handler signature that passes a relation line and its visibility-changing event arguments to a
 * handler.
 */
using SocialMap.SocialMapPerspective2.Controls.Maincontrols;

namespace SocialMap.SocialMapPerspective2.Data
{
    public delegate void SM_RelationLineVisibilityChanging(SM_RelationLine sender, Models.SM_VisibilityChangingEventArgs e);
}
