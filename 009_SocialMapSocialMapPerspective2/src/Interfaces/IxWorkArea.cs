/*
 * Lets a type expose the work area control, read-only.
 */
using SocialMap.SocialMapPerspective2.Controls.Maincontrols;

namespace SocialMap.SocialMapPerspective2.Interfaces
{
    public interface IxWorkArea
    {
        SM_WorkArea sm_workArea { get; }
    }
}
