namespace SocialMap.SocialMapPerspective2.Controls.Maincontrols
{
    /// <summary>
    /// Nummern der Meldungen (CALDARIX.Functions.MessageBoxFunctions zeigt zur Nummer n den Text
    /// "message" + n der Sprachdateien).
    /// </summary>
    public static class SM_Constants
    {
        /// <summary>
        /// Das Dokument konnte nicht geöffnet werden.
        /// </summary>
        public const int MESSAGE_43 = 43;

        /// <summary>
        /// Das Programm des Dokumentes ist schon geöffnet; trotzdem öffnen?
        /// </summary>
        public const int MESSAGE_49 = 49;

        /// <summary>
        /// Das Dokument wurde nicht geändert.
        /// </summary>
        public const int MESSAGE_50 = 50;
    }
}
