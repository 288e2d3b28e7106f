/*
 * Handler signature with the standard sender and EventArgs pair, which carries no data.
 */
using System;

namespace SocialMap.SocialMapPerspective2.Controls.Maincontrols
{
    public delegate void SM_NewDrawed(object sender, EventArgs e);
}
