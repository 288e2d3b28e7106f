using SocialMap.Core.Interfaces.Import;
using CALDARIX.Interfaces;
using SocialMap.Core.Interfaces;
using SocialMap.SocialMapPerspective2.Data;
using CALDARIX.Helpers;

namespace SocialMap.SocialMapPerspective2.Interfaces
{
    /// <summary>
    /// Interface, um ein Importplugin für SocialMap zu erstellen
    /// </summary>
    public interface ISocialMapImporter : IImportConnector, IPlugin, 
        IxSocialMapPerspective, IxSocialMapPerspectiveData
    {
        /// <summary>
        /// Prüft, ob die CheckBox "Export" in der Seite 2 angezeigt wird oder nicht
        /// </summary>
        bool sm_showExportCheckboxInSaveWindow { get; }

        /// <summary>
        /// Prüft, ob der EinstellungsCheckBox's "Wasserzeichen", "Border", "Benutzernamen", "Generationslinie" oder die TrackBar's angezeigt werden sollen
        /// </summary>
        bool sm_showWaterMarkOnExports { get; }
        /// <summary>
        /// Like sm_showWaterMarkOnExports, these flags decide which options are shown on the save
        /// page.
        /// </summary>
        bool sm_showBorderOnExports { get; }
        bool sm_showUserNameOnExports { get; }
        bool sm_showGenerationLinesOnExport { get; }
        /// <summary>
        /// Value for the trackbar on the export settings. It is a float, so fractional steps are
        /// allowed.
        /// </summary>
        float sm_tensionOnExport { get; }
    }
}
