namespace SocialMap.SocialMapPerspective2.Controls.Maincontrols
{
    /// <summary>
    /// Schlüssel der Texte der Perspektive in den Sprachdateien.
    /// </summary>
    public static class SM_Texts
    {
        /// <summary>
        /// Frage beim Schließen, ob Zusatzinformationen für den Verlauf eingegeben (und der Fall
        /// gespeichert) werden sollen; der Tooltip-Text ist der Titel.
        /// </summary>
        public const string SM_Zusatzinformationen_fuer_den_Verlauf_eingeben = "socialmap.messages.historyinformation";
    }
}
