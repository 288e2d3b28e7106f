/*
 * Event data naming the old and new tab page of an objekt whose parent changed; both pages start
 * as null and are set by the sender.
 */
using System;

using SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts;

namespace SocialMap.SocialMapPerspective2.Models
{
    public class SM_ObjektParentChangedEventArgs : EventArgs
    {
        private SM_SocialMapTabPageDraft _sm_newTabPage;
        public SM_SocialMapTabPageDraft sm_newTabPage { get { return _sm_newTabPage; } set { _sm_newTabPage = value; } }
        private SM_SocialMapTabPageDraft _sm_oldTabPage;
        public SM_SocialMapTabPageDraft sm_oldTabPage { get { return _sm_oldTabPage; } set { _sm_oldTabPage = value; } }
    }
}
