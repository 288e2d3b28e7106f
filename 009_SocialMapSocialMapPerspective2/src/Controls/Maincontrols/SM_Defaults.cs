namespace SocialMap.SocialMapPerspective2.Controls.Maincontrols
{
    /// <summary>
    /// Voreinstellungen der Perspektive, die gelten, solange der Benutzer nichts anderes gewählt
    /// hat (die Farben der Dimensionspunkte stehen in SocialMap.Core.Functions.SM_Variablen).
    /// </summary>
    public static class SM_Defaults
    {
        /// <summary>
        /// Was "Entfernen" mit einem Element macht, wenn der Benutzer keine Einstellung hat.
        /// </summary>
        public static SM_AllowedDeleteOptions DEFAULT_ALLOWED_DELETE_OPTION = SM_AllowedDeleteOptions.DeleteAndHide;

        /// <summary>
        /// Was die Generationslinien im Genogramm als Beschriftung zeigen.
        /// </summary>
        public static SM_GenerationLineTextType GENERATIONLINES_TABPAGE_SHOWTEXTTYPE = SM_GenerationLineTextType.AsBoth;

        /// <summary>
        /// Linien zwischen den Einträgen des Eigenschaftenfensters.
        /// </summary>
        public static bool DEFAULT_PROPERTYWINDOW_SHOWLINES = true;

        /// <summary>
        /// Verlassen der anonymen Ansicht verlangt das Passwort des Benutzers.
        /// </summary>
        public static bool DEFAULT_ANONYMISE_SHOW_PASSWORDWINDOW = true;
    }
}
