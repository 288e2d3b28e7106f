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
        Public,
        /// <summary>
        /// Ein Fall ist geöffnet.
        /// </summary>
        CASE_OPEN,
        /// <summary>
        /// Der Fall wird bearbeitet.
        /// </summary>
        Edit,
        viewCreate,
        /// <summary>
        /// Ansicht für Forschung und Auswertung.
        /// </summary>
        Researcher,
        StoryBoard,
        Immediate
    }
}
