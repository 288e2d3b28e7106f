namespace SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts
{
    /// <summary>
    /// Soll das Element als Umrandung gezeichnet werden.
    /// </summary>
    public enum SM_BackGroundDrawState
    {
        /// <summary>
        /// None is 0, so a default value draws no background state.
        /// </summary>
        Overflow = 1,

        Actived = 2,

        Overlay = 3,

        None = 0
    }
}
