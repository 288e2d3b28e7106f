using SocialMap.SocialMapPerspective2.Controls.Maincontrols;

namespace SocialMap.SocialMapPerspective2.Data
{
    /// <summary>
    /// RelationLieContextmenu
    /// </summary>
    public delegate void SM_RelationLineContextMenuOpening(SM_RelationLine linie, System.ComponentModel.CancelEventArgs e);
}
