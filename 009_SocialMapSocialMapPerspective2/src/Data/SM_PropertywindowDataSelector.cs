using SocialMap.SocialMapPerspective2.Models;
using SocialMap.SocialMapPerspective2.Functions;
using SocialMap.SocialMapPerspective2.Interfaces;
using CALDARIX.Functions;
using System.Xml.Serialization;

namespace SocialMap.SocialMapPerspective2.Data
{
    /// <summary>
    /// PropertyWindowDataSelectorType
    /// </summary>
    public enum SM_PropertywindowDataSelector
    {
        /// <summary>
        /// SocialMap-Smart-View-Eigenschaftan.
        /// (Die sich überlappen.)
        /// </summary>
        SocialMapSmart,

        /// <summary>
        /// Die Daten, die eine Anmeldung darstellen.
        /// </summary>
        SocialMapAnamnesis,

        /// <summary>
        /// ClientManagment
        /// </summary>
        clientmanagment,

        /// <summary>
        /// Genogram-Smart-View-Eigenschaften.
        /// (Die sich überlappen.)
        /// </summary>
        GenogramSmart,

        /// <summary>
        /// Die Daten, die eine Anmeldung darstellen.
        /// </summary>
        GenogramAnamnesis,

        /// <summary>
        /// Alle
        /// </summary>
        All
    }
}
