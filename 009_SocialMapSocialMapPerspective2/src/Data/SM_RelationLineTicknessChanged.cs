/*
 * Handler signature that passes a relation line together with its new thickness as an int.
 */
using SocialMap.SocialMapPerspective2.Controls.Maincontrols;

namespace SocialMap.SocialMapPerspective2.Data
{
    public delegate void SM_RelationLineTicknessChanged(SM_RelationLine linie, int NewThicknes);
}
