/*
 * Names three quality levels: high, middle and low.
 */
namespace SocialMap.Core.Controls.Drawing
{
    public enum SM_QualityStates
    {
        HighQuality,
        MiddleQuality,
        LowQuality,
    }
}
