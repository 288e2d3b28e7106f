using System.Collections.Generic;

using CALDARIX.Interfaces;
using SM = SocialMap.Core.Controls.Window;
using SocialMap.Core.Controls.Dialogs;

namespace SocialMap.Core.Interfaces.Wizard {
    /// <summary>
    /// Ein WizardPlugin erweitert die Seiten des Wizards. Erweiternde Wizard plugins erhalten das aufgerufene Sozialmap Window um
    /// von dort Parameter und sonstige Dinge auszutauschen.
    /// </summary>
    public interface IWizardPlugin : CALDARIX.Interfaces.IPlugin {
        /// <summary>
        /// Sozialmap begrüßet den Konnektor und übergibt ihn das GUI zum Daten austausch
        /// </summary>
        void ab_setMainWindow(SM.SM_Window ab_mainWindow);

        /// <summary>
        /// Das Pluginobjektgibt an Sozialmap eine Liste von Wizradpages zurück die Sozialmap an
        /// sich anfügen soll
        /// </summary>
        /// <returns>Eine List mit den Neien Wizardpages</returns>
        List<SM_WizardPageDraft> ab_getAdditionalWizardPages();
    }
}
