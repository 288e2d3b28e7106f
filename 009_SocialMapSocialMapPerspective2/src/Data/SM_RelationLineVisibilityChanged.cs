/*
 * Handler signature that passes a relation line and its visibility-changed event arguments to a
 * handler.
 */
using SocialMap.SocialMapPerspective2.Controls.Maincontrols;

namespace SocialMap.SocialMapPerspective2.Data
{
    public delegate void SM_RelationLineVisibilityChanged(SM_RelationLine RelationLine, Models.SM_VisibilityChangedEventArgs e);
}
