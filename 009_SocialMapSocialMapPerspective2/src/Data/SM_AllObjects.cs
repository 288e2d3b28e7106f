#region using directives

using CALDARIX.Helpers;
using System.Xml.Serialization;

#endregion

namespace SocialMap.SocialMapPerspective2.Data
{
/// <summary>
/// Bezeichnung aller möglicher Objektreferenzen
/// </summary>
    public enum SM_AllObjects : int
	{
        /// <summary>
        /// Stellt eine Familienverband dar.
        /// </summary>
        Family = 0x0,
        /// <summary>
        /// Stellt eine Mutter dar.
        /// </summary>
        Mother = 0x1,
        /// <summary>
        /// Stellt einen Vater dar.
        /// </summary>
        Father = 0x2,
        /// <summary>
        /// Stellt ein Elternpaar dar
        /// </summary>
        Parents = 0x3,
        /// <summary>
        /// Stellt einen Jungen dar
        /// </summary>
        Son = 0x4,
        /// <summary>
        /// Stellt ein Mädchen dar
        /// </summary>
        Daugther = 0x5,
        /// <summary>
        /// Stellt ein Kind dar
        /// </summary>
        FamilyChild = 0x6,
        /// <summary>
        /// Stellt eine Großmutter dar
        /// </summary>
        Grandmother = 0x7,
        /// <summary>
        /// Stellt einen Großvater dar
        /// </summary>
        Grandfather = 0x8,
        /// <summary>
        /// Stellt ein Großelternpaar dar
        /// </summary>
        GrandParents = 0x9,
        /// <summary>
        /// Stellt eine Schule dar.
        /// </summary>
        School = 0xA,
        /// <summary>
        /// Stellt einen Arbeitsplatz dar
        /// </summary>
        Work = 0xB,
        /// <summary>
        /// Stellt eine Asylseinrichtung dar
        /// </summary>
        Asylumm = 0xC,
        /// <summary>
        /// stellt einen Freundeskreis dar
        /// </summary>
        CircleOfFriends = 0xD,
        /// <summary>
        /// Others has no documentation; the values must stay stable if stored.
        /// </summary>
        Others = 0xE,
        /// <summary>
        /// Stellt einen Mann dar.
        /// </summary>
        Man = 0xF,
        /// <summary>
        /// Stellt eine Frau dar
        /// </summary>
        Woman = 0x10,
        /// <summary>
        /// Stellt einen Jungen dar
        /// </summary>
        Boy = 0x11,
        /// <summary>
        /// Stellt einen Erwachsenen dar
        /// </summary>
        Adult = 0x12,
        /// <summary>
        /// Stellt eine Mädchen dar
        /// </summary>
        Girl = 0x13,
        /// <summary>
        /// Stellt ein Kind dar
        /// </summary>
        Child = 0x14,
        /// <summary>
        /// Helfer männlich
        /// </summary>
        HelperMale = 0x15,
        /// <summary>
        /// Helfer weiblich
        /// </summary>
        HelperFeMale = 0x16,
        /// <summary>
        /// Schwangere
        /// </summary>
        Childbearing = 0x17,
        /// <summary>
        /// Todgeburt.
        /// </summary>
        Stillbirth = 0x18,
        /// <summary>
        /// Abbruch
        /// </summary>
        Abortion = 0x19,
        /// <summary>
        /// ProblemTarget Figurnanzeige.
        /// </summary>
        ProblemTarget = 0x1A
    }
}
