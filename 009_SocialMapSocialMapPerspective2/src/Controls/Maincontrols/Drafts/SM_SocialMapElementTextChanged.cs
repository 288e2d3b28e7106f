
namespace SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts
{
    /// <summary>
    /// TextChanged
    /// </summary>
    public delegate void SM_SocialMapElementTextChanged(SM_SocialMapElementDraft sender);
}
