namespace SocialMap.SocialMapPerspective2.Controls.Maincontrols
{
    /// <summary>
    /// Wenn die Ganerationslinien sortiert wurden.
    /// </summary>
    public delegate void SM_GenerationLinesSorted();
}
