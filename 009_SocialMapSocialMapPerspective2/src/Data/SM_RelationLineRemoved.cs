using SocialMap.SocialMapPerspective2.Controls.Maincontrols;

namespace SocialMap.SocialMapPerspective2.Data
{
    /// <summary>
    /// RelationLine wird entfernt.
    /// </summary>
    public delegate void SM_RelationLineRemoved(SM_RelationLine linie);
}
