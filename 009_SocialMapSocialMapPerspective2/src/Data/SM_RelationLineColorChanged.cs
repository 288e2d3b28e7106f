/*
 * Handler signature that passes a relation line together with its new Color value.
 */
using SocialMap.SocialMapPerspective2.Controls.Maincontrols;
using System.Drawing;

namespace SocialMap.SocialMapPerspective2.Data
{
    public delegate void SM_RelationLineColorChanged(SM_RelationLine linie, Color NewColor);
}
