using System.Xml.Serialization;

namespace SocialMap.SocialMapPerspective2.Data
{
    /// <summary>
    /// Aufzählung der SocialMao-Elemnent-Typen
    /// </summary>
    public enum SM_ElementTypes
    {
        /// <summary>
        /// Stellt ein Objekt dar.
        /// </summary>
        objekt = 0,

        /// <summary>
        /// Stellt einen Container dar.
        /// </summary>
        container = 1,

        /// <summary>
        /// Helferobjekt
        /// </summary>
        helfer = 2,

        /// <summary>
        /// Symptom
        /// </summary>
        symptom = 3,

        /// <summary>
        /// Stellt einen Link dar.
        /// </summary>
        linie = 4,

        /// <summary>
        /// Stellt Platzhaltertext in Smart-View dar.
        /// </summary>
        pet = 5,

        /// <summary>
        /// Stellt das Element im Smart-View bzw im Genogram-View dar.
        /// </summary>
        empty = 6,

        /// <summary>
        /// Values from here on are implicit, counting up from 7; inserting above shifts them.
        /// </summary>
        objects_data,

        objects_events,

        objects_results,

        objects_hypothesis,

        container_data,

        container_events,

        container_results,

        container_hypothesis,

        /// <summary>
        /// Startpunkt einer Linie
        /// </summary>
        linien_startpunkt,


        /// <summary>
        /// Endpunkt einer Linie.
        /// </summary>
        linien_endpunkt,

        /// <summary>
        /// Richtung einer Linie.
        /// </summary>
        linien_richtung,

        /// <summary>
        /// Ebene
        /// </summary>
        figures,

        /// <summary>
        /// Dimensionspunkt einer Linie.
        /// </summary>
        linien_dimensionpunkt,

        /// <summary>
        /// Arbeitsbereich
        /// </summary>
        arbeitsbereich,

        /// <summary>
        /// Todgeburt.
        /// </summary>
        todgeburt,

        /// <summary>
        /// Schwangerschaft.
        /// </summary>
        schwangerschaft,

        /// <summary>
        /// Helferauftrag
        /// </summary>
        helfer_auftrag,

        /// <summary>
        /// Klienten-Profil
        /// </summary>
        clientobject,

        /// <summary>
        /// Klientengruppen-Profil
        /// </summary>
        clientgroupobject,

        /// <summary>
        /// Last value; new members appended after it keep earlier numbers unchanged.
        /// </summary>
        sign
    }
}
