// Stand-in for the PROSOZ 14plus interface library (Prosoz.SocialMap.Fall): the case data of a start file and its persons, only the members SocialMap calls.
using System;
using System.Collections.Generic;

namespace Prosoz.SocialMap.Fall
{
    /// <summary>
    /// Die Falldaten einer PROSOZ-Startdatei: die beteiligten Personen.
    /// Die Datei ist die XML-Serialisierung dieser Klasse (Wurzelelement SocialMapFallDaten).
    /// </summary>
    public class SocialMapFallDaten
    {
        /// <summary>
        /// die Personen des Falls, in der Reihenfolge der Datei
        /// </summary>
        public List<SocialMapPerson> Personen { get; set; }

        public SocialMapFallDaten()
        {
            Personen = new List<SocialMapPerson>();
        }
    }

    /// <summary>
    /// Eine am Fall beteiligte Person.
    /// </summary>
    public class SocialMapPerson
    {
        public string Vorname { get; set; }
        public string Nachname { get; set; }
        public string ProsozId { get; set; }
        public string Strasse { get; set; }
        public string Hausnummer { get; set; }
        public string PLZ { get; set; }
        public string Ort { get; set; }
        public SocialMapGeschlecht Geschlecht { get; set; }
        /// <summary>
        /// DateTime.MinValue: nicht angegeben
        /// </summary>
        public DateTime Geburtsdatum { get; set; }
        /// <summary>
        /// DateTime.MinValue: nicht angegeben
        /// </summary>
        public DateTime Sterbedatum { get; set; }
        /// <summary>
        /// die Rolle der Person im Fall
        /// </summary>
        public SocialMapRolleninformation Rolleninformation { get; set; }

        public SocialMapPerson()
        {
            Rolleninformation = new SocialMapRolleninformation();
        }
    }

    /// <summary>
    /// Die Rolle einer Person im Fall.
    /// </summary>
    public class SocialMapRolleninformation
    {
        public SocialMapBeteiligtentyp Beteiligtentyp { get; set; }
    }

    /// <summary>
    /// Geschlecht einer Person
    /// </summary>
    public enum SocialMapGeschlecht
    {
        male,
        female,
    }

    /// <summary>
    /// Art der Beteiligung einer Person am Fall
    /// </summary>
    public enum SocialMapBeteiligtentyp
    {
        /// <summary>
        /// das Indexkind
        /// </summary>
        child,
        Mutter,
        Vater,
        /// <summary>
        /// Geschwister des Indexkinds
        /// </summary>
        weitereKinder,
    }
}
