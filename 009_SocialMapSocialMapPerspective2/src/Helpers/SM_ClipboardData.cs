using System;

namespace SocialMap.SocialMapPerspective2.Helpers
{
    /// <summary>
    /// Ein Eintrag der Zwischenablage: Guid und Typ eines Elementes.
    /// </summary>
    public class SM_ClipboardData
    {
        /// <summary>
        /// Guid des Elementes
        /// </summary>
        public string sm_contentIdentifier { get; set; }

        /// <summary>
        /// Typ des Elementes
        /// </summary>
        public Type sm_contentType { get; set; }
    }
}
