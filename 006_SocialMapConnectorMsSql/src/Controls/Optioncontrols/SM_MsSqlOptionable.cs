using System;
using CALDARIX.Helpers;
using SocialMap.Core.Controls.Dialogs;
using SocialMap.Core.Controls.Window;
using SocialMap.Core.Data;
using System.Windows.Forms;
using CALDARIX.Controls.Forms;
using SocialMap.Core.Interfaces;
using CALDARIX.Interfaces;

namespace SocialMap.Connector.MsSql.Controls.Optioncontrols
{
    /// <summary>
    /// Beinhaltet die Optionen des Connectors.
    /// </summary>
    internal class SM_MsSqlOptionable : IOptionable
    {
        private SM_MsSqlOption _sqlOptionPanel;

        private TreeNodeCALDARIX _sm_treeNode;

        private SM_Window _sm_window;

        private ToolTip _sm_tooltip;
        /// <summary>
        /// Initialisiert eine neue Instanz der SM_MSSqlOptionable zum generieren der Optionen.
        /// </summary>
        public SM_MsSqlOptionable()
        {
            // Loads the translation file for the option texts once this plug-in object is created.
            Language.LoadFile("SocialMap.Connector.MsSql.Optioncontrols.MsSqlOption.lang.xml", false);
        }

        /// <summary>
        /// Gibt die TreeNodeCALDARIX zurück, um diese in die Optioonen-TreeView integrieren zu können.
        /// </summary>
        /// <returns>Gibt eine im sm_window angezeigte TreeNodeCALDARIX zurück.</returns>
        public TreeNodeCALDARIX sm_getOptionTreeNodes()
        {
            //lazy Inializierung
            if (_sm_treeNode == null)
            {
                // Built once and then cached, so every call returns the same node instance.
                _sm_treeNode = new TreeNodeCALDARIX("mssql", "socialmap.mssql.options.treeview");
                _sm_treeNode.Name = "SM_MsSqlOption";

                // The child node has the same Name as the parent, so a lookup by name can match
                // either node.
                TreeNodeCALDARIX childNode = new TreeNodeCALDARIX("reports", "socialmap.mssql.options.treeview");
                childNode.Name = "SM_MsSqlOption";

                _sm_treeNode.Nodes.Add(childNode);
                childNode = null;
            }
            return _sm_treeNode;
        }

        /// <summary>
        /// Gibt die Controls zurück, im denen die User die Optionen ersehen und ändern können.
        /// </summary>
        /// <returns>Gibt die Controls im sm_window zurück, in denen die User die Optionen finden und ändern können.</returns>
        public SM_OptionsPanel[] sm_getOptionPanels()
        {
            //lazy Inializierung
            if (_sqlOptionPanel == null)
            {
                // Built and initialised once. The window and owner must be set before sm_create,
                // because create reads the stored settings through them.
                _sqlOptionPanel = new SM_MsSqlOption(sm_tooltip);
                _sqlOptionPanel.sm_window = sm_window;
                _sqlOptionPanel.sm_iOptionable = this;

                //Initialisieren des Optionen Panels.
                _sqlOptionPanel.sm_create();
            }
            // A new array is returned each time, but it always wraps the same cached panel.
            return new SM_OptionsPanel[] { _sqlOptionPanel };
        }

        /// <summary>
        /// Löscht die Option vom GUI.
        /// </summary>
        public void sm_destroyOptionPanels()
        {
            if (_sqlOptionPanel != null)
            {
                // The window reference is cleared before Dispose. The field is nulled even when no
                // panel existed, so the next sm_getOptionPanels builds a fresh panel.
                _sqlOptionPanel.sm_window = null;

                _sqlOptionPanel.Dispose();
            }
            _sqlOptionPanel = null;
        }

        /// <summary>
        /// Gibt die verwendeten Resourcen wieder frei.
        /// </summary>
        public void Dispose()
        {
            // Panels are destroyed first while the window is still set; after that, language and
            // data return null.
            sm_destroyOptionPanels();

            sm_window = null;
            sm_tooltip = null;
        }

        public SM_Window sm_window
        {
            get { return _sm_window; }
            set { _sm_window = value; }
        }

        public Language sm_language
        {
            get
            {
                // Returns null when no window is attached, for example after Dispose.
                if (sm_window != null)
                {
                    return sm_window.sm_data.sm_language;
                }
                return null;
            }
        }

        public SM_Data sm_data
        {
            get
            {
                if (sm_window != null)
                {
                    return sm_window.sm_data;
                }
                return null;
            }
            // Writes are ignored. The data always comes from the attached window.
            set
            {
                //Do nothing.
            }
        }

        public System.Version minimumCoreVersion
        {
            // Lowest core version this plug-in states it supports.
            get { return new Version(2, 1, 0, 1591); }
        }

        public string name
        {
            // Identifier string of this plug-in; changing it gives the plug-in a different
            // identity.
            get { return "microsoft_sql_2005"; }
        }
        /// <summary>
        /// Gibt den Tooltip zurück
        /// </summary>
        public ToolTip sm_tooltip
        {
            get { return _sm_tooltip; }
            set { _sm_tooltip = value; }
        }
        /// <summary>
        /// Speichert die Optionen der Controls.
        /// </summary>
        /// <returns>True wenn das speichern geglückt ist. Ansonsten False</returns>
        public bool sm_save()
        {
            // Calling this creates the panel if needed, so saving works even when the page was
            // never opened.
            SM_OptionsPanel[] optionPanels = sm_getOptionPanels();
            bool erfolgreich = false;

            // Every panel is saved even after one fails. The result is true only when all panels
            // return true.
            for (int ptIndex = 0; ptIndex < optionPanels.Length; ptIndex++)
            {
                if (!optionPanels[ptIndex].sm_save())
                {
                    erfolgreich = true;
                }
            }
            return !erfolgreich;
        }
        /// <summary>
        /// Gibt Priorität im Options Menü an.
        /// </summary>
        public byte sm_priority
        {
            // Position of this page in the options menu.
            get { return 20; }
        }
        /// <summary>
        /// Gibt den Plugininhalt zurück.
        /// </summary>
        public IPlugin sm_ownerPlugin
        {
            // The options object is its own owning plug-in.
            get { return this; }
        }
    }
}
