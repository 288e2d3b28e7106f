/*
 * Handler signature that passes a sender together with both the previous Size and the new Size.
 */
using System.Drawing;

namespace SocialMap.SocialMapPerspective2.Controls.Propertywindow.Drafts
{
    public delegate void SM_SizeChanged(object sender, Size OldSize, Size NewSize);
}
