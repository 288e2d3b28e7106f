using System;

namespace SocialMap.Core.Interfaces.Wizard
{
   /// <summary>
    /// Ein Finish handling für die Wizard Plugins
   /// </summary>
    public interface IWizardFinishListener
    {
        /// <summary>
        /// Wird beim Auslösen des Finish Buttons vom Wizard bzw. seinen verwendeten Plugins implementiert
        /// !!! wird false zurückgegeben so wird der Wizard nach diese Methode nicht mehr schließen.
        /// </summary>
        /// <returns>Ob alles ok ist</returns>
        Boolean sm_finishWizard();
    }
}
