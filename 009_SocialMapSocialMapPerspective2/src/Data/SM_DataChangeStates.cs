using System;

namespace SocialMap.SocialMapPerspective2.Data
{
    /// <summary>
    /// Ergebnis einer Datenänderung.
    /// </summary>
    [Flags]
    public enum SM_DataChangeStates : ushort
    {
        /// <summary>
        /// Gleiche Daten.
        /// </summary>
        SameData = 0x1,

        /// <summary>
        /// Daten geändert.
        /// </summary>
        DataChanged = 0x2,

        /// <summary>
        /// Daten erstellt.
        /// </summary>
        DataCreated = 0x4,

        /// <summary>
        /// Zugriff verweigert.
        /// </summary>
        AccessDenied = 0x8,

        /// <summary>
        /// Parameterfehler.
        /// </summary>
        ParameterError = 0x10,

        /// <summary>
        /// Änderung abgebrochen.
        /// </summary>
        ChangingAbort = 0x20,

        /// <summary>
        /// Leer.
        /// </summary>
        Empty = 0x40,

        /// <summary>
        /// Daten gelöscht.
        /// </summary>
        DataDeleted = 0x80,

        /// <summary>
        /// Attribut geändert.
        /// </summary>
        AttributeChanged = 0x100
    }
}
