/*
 * Handler signature taking the sending SM_PopUpDraft and plain EventArgs.
 */
using System;

namespace SocialMap.Core.Controls.Popups
{
    public delegate void SM_AcceptingPopUp(SM_PopUpDraft sender, EventArgs e);
}
