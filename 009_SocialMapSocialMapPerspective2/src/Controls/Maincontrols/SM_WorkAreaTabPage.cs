using SocialMap.Core;
using SocialMap.Core.Exceptions;
using SocialMap.Core.Functions;
using SocialMap.BusinessLogic;
using SocialMap.Dsv;
using SocialMap.Dialogs;
using SocialMap.Helpers;
using SocialMap.Persistenz;
using SocialMap.DynamicContollers;
using CALDARIX.Functions;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts;

namespace SocialMap.SocialMapPerspective2.Controls.Maincontrols
{
    /// <summary>
    /// Workspace tab page that adds nothing to the draft base; all behaviour comes from
    /// SM_SocialMapTabPageDraft.
    /// </summary>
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
