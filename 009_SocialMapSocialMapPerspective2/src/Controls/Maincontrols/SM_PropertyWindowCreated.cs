using System;

namespace SocialMap.SocialMapPerspective2.Controls.Maincontrols
{
    /// <summary>
    /// Das Eigenschaftsfenster wurde erstellt.
    /// </summary>
    public delegate void SM_PropertyWindowCreated(SM_PropertyWindow sender, EventArgs e);
}
