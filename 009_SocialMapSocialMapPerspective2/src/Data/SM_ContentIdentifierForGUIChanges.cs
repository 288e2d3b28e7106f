using System;

namespace SocialMap.SocialMapPerspective2.Data
{
    /// <summary>
    /// Steuert welche GUI sich ändernden werden bzw wurden anhand der von Changed-Events übergebenen EventArgs.
    /// </summary>
    public enum SM_ContentIdentifierForGUIChanges
    {
        /// <summary>
        /// Vorname
        /// </summary>
        Firstname = 0,

        /// <summary>
        /// Nachname
        /// </summary>
        Lastname = 1,

        /// <summary>
        /// Geburtsdatum
        /// </summary>
        Birthdate = 2,

        /// <summary>
        /// Sterbedatum
        /// </summary>
        Deathdate = 3,
       
        /// <summary>
        /// Objektname
        /// </summary>
        Objectname = 4,

        /// <summary>
        /// Geschlecht
        /// </summary>
        Gender = 5,

        /// <summary>
        /// keiner (Nur Erneuern)
        /// </summary>
        None = 6,

        /// <summary>
        /// Indexperson geändert.
        /// </summary>
        Index = 7,

        /// <summary>
        /// Expecting geändert.
        /// </summary>
        Expecting = 8,

        /// <summary>
        /// Hintergrundfarbe wurde geändert
        /// </summary>
        BackColor = 9,

        /// <summary>
        /// Notation wurde geändert
        /// </summary>
        Notation = 10,

        /// <summary>
        /// Arbeit wurde geändert
        /// </summary>
        Work = 11,

        /// <summary>
        /// Intervention wurde geändert
        /// </summary>
        Intervention = 12,

        /// <summary>
        /// Anderes
        /// </summary>
        Other = 65535
    }
}
