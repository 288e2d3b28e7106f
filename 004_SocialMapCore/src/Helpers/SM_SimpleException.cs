using System;
using CALDARIX.Helpers;

namespace SocialMap.Core.Helpers
{
    /// <summary>
    /// Eine Ausnahme für den Benutzer: ihr Text und ihr Titel kommen aus der Sprachdatei, so dass sie
    /// als einfache Fehlermeldung gezeigt wird (SM_MessageBoxFunctions).
    /// </summary>
    public class SM_SimpleException : Exception
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="key">der Schlüssel der Meldung</param>
        /// <param name="languageNameSpace">der Namespace des Schlüssels</param>
        /// <param name="innerException">die eigentliche Ausnahme</param>
        /// <param name="replacements">die Werte für die Platzhalter {0}, {1} ... der Meldung</param>
        public SM_SimpleException(string key, string languageNameSpace, Exception innerException, string[] replacements)
            : base(Language.GetText(key, languageNameSpace, replacements ?? new string[0]), innerException)
        {
            title = Language.GetToolTipText(key, languageNameSpace);
        }

        /// <summary>
        /// Der Titel der Meldung (der ToolTip des Schlüssels).
        /// </summary>
        public string title { get; private set; }
    }
}
