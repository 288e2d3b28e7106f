/*
 * Handler signature that passes one bool flag named Anonym and returns nothing.
 */
namespace SocialMap.SocialMapPerspective2.Controls.Propertywindow.Drafts
{
    public delegate void SM_AnonymView(bool Anonym);
}
