/*
 * Handler signature that passes a relation line with CancelEventArgs whose Cancel a handler can
 * set.
 */
using SocialMap.SocialMapPerspective2.Controls.Maincontrols;

namespace SocialMap.SocialMapPerspective2.Data
{
    public delegate void SM_RelationLineRemoving(SM_RelationLine linie, System.ComponentModel.CancelEventArgs e);
}
