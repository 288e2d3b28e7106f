namespace SocialMap.SocialMapPerspective2.Controls.Maincontrols
{
    /// <summary>
    /// Beschreibt den Aktuellen Status einer Komponente
    /// </summary>
    public enum SM_WorkStates : byte
    {
        /// <summary>
        /// Nicht Haften, Trennen usw.
        /// </summary>
        move,

        /// <summary>
        /// Couple
        /// </summary>
        couple,

        /// <summary>
        /// anheften
        /// </summary>
        anheften,

        /// <summary>
        /// gruppieren
        /// </summary>
        gruppieren,

        /// <summary>
        /// keine
        /// </summary>
        none
    }
}
