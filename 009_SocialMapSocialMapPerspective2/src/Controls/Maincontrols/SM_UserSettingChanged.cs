/*
 * Handler signature that passes a single SM_SocialMapSettings instance and returns nothing.
 */
using SocialMap.SocialMapPerspective2.Functions;

namespace SocialMap.SocialMapPerspective2.Controls.Maincontrols
{
    public delegate void SM_UserSettingChanged(SM_SocialMapSettings setting);
}
