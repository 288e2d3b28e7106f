/*
 * Handler signature with an untyped sender and plain EventArgs, shaped like EventHandler.
 */
using System;


namespace SocialMap.Core.Controls.Subcontrols
{
    public delegate void SM_CancelLoadingControl(object sender, EventArgs e);
}
