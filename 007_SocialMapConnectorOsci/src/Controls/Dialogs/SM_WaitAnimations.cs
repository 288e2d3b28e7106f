namespace SocialMap.Connector.Osci.Controls.Dialogs
{
    /// <summary>
    /// aktuelle Animation für den OSCI-Bild
    /// </summary>
    public enum SM_WaitAnimations
    {
        Download,
        Upload,
        Wait,
        /// <summary>
        /// Selecting None keeps whatever animation is already shown.
        /// </summary>
        None,
    }
}
