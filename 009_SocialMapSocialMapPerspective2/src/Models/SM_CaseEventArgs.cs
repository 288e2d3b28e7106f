using System;

namespace SocialMap.SocialMapPerspective2.Models
{
    /// <summary>
    /// Eset esemény argumentum megvalósítása
    /// </summary>
    public class SM_CaseEventArgs : EventArgs
    {
        /// <summary>
        /// Átadódó eset individuál modell referencia
        /// </summary>
        public SM_CaseModel sm_caseController { get; private set; }
        /// <summary>
        /// Átadódó eset letétkezelő modell referencia
        /// </summary>
        public SM_HistoryModel sm_historyController { get; private set; }

        /// <summary>
        /// Konstruktor
        /// </summary>
        public SM_CaseEventArgs(SM_CaseModel caseController, SM_HistoryModel historyController)
        {
            // Both references are stored as given, null included; handlers must check them before
            // use, since neither is validated here.
            sm_caseController = caseController;
            sm_historyController = historyController;
        }
    }
}
