/*
 * Handler signature that passes a dimension point and a bool saying whether it contains content.
 */
using SocialMap.SocialMapPerspective2.Controls.Maincontrols;

namespace SocialMap.SocialMapPerspective2.Data
{
    public delegate void SM_DimensionPointContentChanged(SM_DimensionPoint sender, bool ContainsContent);
}
