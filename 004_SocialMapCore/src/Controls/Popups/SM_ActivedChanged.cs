/*
 * Handler signature taking the SM_PopUpDraft that raised the event, plus EventArgs.
 */
using System;

namespace SocialMap.Core.Controls.Popups
{
    public delegate void SM_ActivedChanged(SM_PopUpDraft sender, EventArgs e);
}
