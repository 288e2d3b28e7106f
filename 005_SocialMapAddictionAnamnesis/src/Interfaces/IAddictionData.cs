using SocialMap.AddictionAnamnesis.Data;

namespace SocialMap.AddictionAnamnesis.Interfaces
{
    /// <summary>
    /// Spezifiziert die Funktion zur Verarbeitung von SM_Anamneses-Daten
    /// </summary>
    public interface IAddictionData
    {
        /// <summary>
        /// Objekt mit anamnestischen Daten
        /// </summary>
        SM_DataAddiction sm_addictionData
        {
            // Implementers share one SM_DataAddiction object with the control that holds the data.
            get;
            set;
        }

    }
}
