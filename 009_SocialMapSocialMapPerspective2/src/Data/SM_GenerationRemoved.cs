namespace SocialMap.SocialMapPerspective2.Data
{
    /// <summary>
    /// Generationslinie wird entfernt.
    /// </summary>
    public delegate void SM_GenerationRemoved(Controls.Maincontrols.SM_GenerationLine GenerationResult);
}
