/*
 * Work area tab page: it adds no members and only forwards its constructor to
 * SM_SocialMapTabPageDraft.
 */
using SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts;

namespace SocialMap.SocialMapPerspective2.Controls.Maincontrols
{
    public class SM_WorkAreaTabPage : SM_SocialMapTabPageDraft
    {
        #region KONSTRUKTOR

        public SM_WorkAreaTabPage()
            : base()
        {

        }

        #endregion

    }

}
