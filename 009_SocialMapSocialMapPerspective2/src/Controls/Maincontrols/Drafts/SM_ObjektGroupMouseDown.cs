using System.Windows.Forms;

namespace SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts
{
    /// <summary>
    /// ObjektGroupeArgs
    /// </summary>
    public delegate void SM_ObjektGroupMouseDown(Models.SM_ObjekteGroupResult group, MouseEventArgs e);
}
