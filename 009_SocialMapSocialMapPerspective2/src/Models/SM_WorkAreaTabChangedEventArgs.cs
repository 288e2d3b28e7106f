/*
 * Carries the old and new tab items of a work-area tab switch, along with the tab pages attached
 * to them. Each page is the item's AttachedControl cast with as, so it is null when the item is
 * null or its control is not an SM_SocialMapTabPageDraft.
 */
using System;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts;
using DevComponents.DotNetBar;

namespace SocialMap.SocialMapPerspective2.Models
{
    public class SM_WorkAreaTabChangedEventArgs : EventArgs
    {
        public SM_WorkAreaTabChangedEventArgs(SuperTabItem oldItem, SuperTabItem newItem)
        {
            this.sm_oldTabPageItem = oldItem;
            this.sm_newTabPageItem = newItem;
            if (oldItem != null)
            {
                this.sm_oldTabPage = oldItem.AttachedControl as SM_SocialMapTabPageDraft;
            }
            if (newItem != null)
            {
                this.sm_newTabPage = newItem.AttachedControl as SM_SocialMapTabPageDraft;
            }
        }

        public SM_SocialMapTabPageDraft sm_oldTabPage { get; private set; }
        public SM_SocialMapTabPageDraft sm_newTabPage { get; private set; }
        public SuperTabItem sm_oldTabPageItem { get; private set; }
        public SuperTabItem sm_newTabPageItem { get; private set; }
    }
}
