namespace SocialMap.Core.Models
{
    public enum SM_ViewStates : byte
    {
        /// <summary>
        /// Anonyme Darstellung
        /// </summary>
        Anonym,
        /// <summary>
        /// Pseudonymised display, sitting between Anonym and Public.
        /// </summary>
        Pseudo,
        Public
    }
}
