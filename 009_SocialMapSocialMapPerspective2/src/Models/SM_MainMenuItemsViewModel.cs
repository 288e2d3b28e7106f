/*
 * Gives named access to the main panel's toolbar buttons and its project and settings menu items.
 * Each property reads the panel's field when it is accessed, so it returns whatever item the panel
 * holds at that moment.
 */
namespace SocialMap.SocialMapPerspective2.Models
{
    using DevComponents.DotNetBar;
    using SocialMap.SocialMapPerspective2.Controls.Maincontrols;
    using CALDARIX.Controls.DotNetBar;

    public class SM_MainMenuItemsViewModel
    {
        /// <summary>
        /// das Hauptfenster
        /// </summary>
        private SM_SocialMapMainPanel _mainControl;

        /// <summary>
        /// The panel is stored without a null check. Every item property dereferences it, so a
        /// model built with a null panel throws a NullReferenceException on the first item read.
        /// Constructing the model itself does not throw.
        /// </summary>
        public SM_MainMenuItemsViewModel(SM_SocialMapMainPanel MainControl)
        {
            mainControl = MainControl;
        }

        /// <summary>
        /// das Hauptfenster
        /// </summary>
        public SM_SocialMapMainPanel mainControl
        {
            get { return _mainControl; }
            // The private setter fixes the panel for the model's lifetime. A different panel needs
            // a new model.
            private set { _mainControl = value; }
        }

        /// <summary>
        /// The first three properties map to toolbar buttons. The rest map to menu items.
        /// </summary>
        public MenuButtonItemCALDARIX projektNewToolStrip
        {
            get { return mainControl._ToolStripButton_New; }
        }

        public MenuButtonItemCALDARIX projektOpenToolStrip
        {
            get { return mainControl._ToolStripButton_Open; }
        }

        public MenuButtonItemCALDARIX projektSaveToolStrip
        {
            get { return mainControl._ToolStripButton_Save; }
        }

        /// <summary>
        /// The open and save entries mix Project-named and Case-named panel fields. Use the exact
        /// field each property reads when rewiring a menu entry.
        /// </summary>
        public MenuButtonItemCALDARIX projektOpen
        {
            get { return mainControl._ToolStripMenuItem_Project_Open; }
        }

        public MenuButtonItemCALDARIX projektOpenLocal
        {
            get { return mainControl._ToolStripMenuItem_Case_Open_Local; }
        }

        public MenuButtonItemCALDARIX projektOpenNetwork
        {
            get { return mainControl._ToolStripMenuItem_Case_Open_Network; }
        }

        public MenuButtonItemCALDARIX projektNew
        {
            get { return mainControl._ToolStripMenuItem_Project_New; }
        }

        public MenuButtonItemCALDARIX projektSaveNetwork
        {
            get { return mainControl._ToolStripMenuItem_Case_Save_Network; }
        }

        public MenuButtonItemCALDARIX projektSave
        {
            get { return mainControl._ToolStripMenuItem_Project_Save; }
        }

        public MenuButtonItemCALDARIX projektSaveLocal
        {
            get { return mainControl._ToolStripMenuItem_Case_Save_Local; }
        }

        /// <summary>
        /// The settings entry and its three sub-entries (options, data source and user data) are
        /// separate panel items. Each must be handled on its own.
        /// </summary>
        public MenuButtonItemCALDARIX editSettings
        {
            get { return mainControl._ToolStripMenuItem_Edit_Settings; }
        }

        public MenuButtonItemCALDARIX editSettingsOptions
        {
            get { return mainControl._ToolStripMenuItem_Edit_Settings_Options; }
        }

        public MenuButtonItemCALDARIX editSettingsDataSource
        {
            get { return mainControl._ToolStripMenuItem_Edit_Settings_DataSource; }
        }

        public MenuButtonItemCALDARIX editSettingsUserData
        {
            get { return mainControl._ToolStripMenuItem_Edit_Settings_Userdata; }
        }
    }
}
