/*
 * Handler signature with the standard sender and EventArgs pair, which carries no payload.
 */
using System;

namespace SocialMap.SocialMapPerspective2.Controls.Propertywindow
{
    public delegate void SM_OpenAnamneseWindow(object sender, EventArgs e);
}
