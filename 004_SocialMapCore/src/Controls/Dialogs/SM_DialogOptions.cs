/*
 * Builds the options dialog from the IOptionable plugins that the PluginLoader creates. On load
 * they are sorted by sm_priority and given the window and tooltip. Each then adds tree nodes to
 * the left side and option panels to the right. Selecting a node shows the panel whose Name
 * matches the node's Name and hides the rest. OK asks each plugin to save, and Cancel asks the
 * panels whether anything changed. Dispose hands the panels back to their plugins before disposing
 * the plugins.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CALDARIX.Controls.Forms;
using CALDARIX.Functions;
using CALDARIX.Helpers;
using CALDARIX.Interfaces;
using SocialMap.Core.Controls.Dialogs.Drafts;
using SocialMap.Core.Interfaces;

namespace SocialMap.Core.Controls.Dialogs
{
    /// <summary>
    /// Die Einstellungen des Programms: links die Knoten aller IOptionable-Plugins, rechts die
    /// Einstellungsseite (SM_OptionsPanel) zum gewählten Knoten, die denselben Namen trägt wie er.
    /// OK speichert die Einstellungen aller Plugins in der Reihenfolge ihrer Priorität.
    /// </summary>
    public class SM_DialogOptions : SM_DialogDraft
    {
        private const string LANGUAGE_NAMESPACE = "dialogoptions";

        private TreeView _treeViewOptions;
        private Panel _panelOptions;
        /// <summary>
        /// Filled in sm_onLoad and kept in ascending sm_priority order, which is the order OK saves
        /// in and Dispose releases in.
        /// </summary>
        private readonly List<IOptionable> _sm_optionables = new List<IOptionable>();
        /// <summary>
        /// Holds each panel instance only once, even if several plugins return the same one.
        /// Selection, the change check and Dispose all work on this list.
        /// </summary>
        private readonly List<SM_OptionsPanel> _sm_panels = new List<SM_OptionsPanel>();

        public SM_DialogOptions()
        {
            sm_addLanguageFile("SocialMap.Core.Controls.Dialogs.SM_DialogOptions.lang.xml");
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this._treeViewOptions = new TreeView();
            this._panelOptions = new Panel();
            this.SuspendLayout();
            // 
            // _treeViewOptions
            // 
            this._treeViewOptions.HideSelection = false;
            this._treeViewOptions.Location = new System.Drawing.Point(12, 12);
            this._treeViewOptions.Name = "_treeViewOptions";
            this._treeViewOptions.Size = new System.Drawing.Size(180, 374);
            this._treeViewOptions.TabIndex = 2;
            this._treeViewOptions.AfterSelect += new TreeViewEventHandler(this.EventHandler_TreeViewOptions_AfterSelect);
            // 
            // _panelOptions
            // 
            this._panelOptions.Location = new System.Drawing.Point(200, 12);
            this._panelOptions.Name = "_panelOptions";
            this._panelOptions.Size = new System.Drawing.Size(407, 374);
            this._panelOptions.TabIndex = 3;
            // 
            // SM_DialogOptions
            // 
            this.ClientSize = new System.Drawing.Size(619, 438);
            this.Controls.Add(this._treeViewOptions);
            this.Controls.Add(this._panelOptions);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "SM_DialogOptions";
            this.translationNameSpace = LANGUAGE_NAMESPACE;
            this.translationKey = "title";
            this._buttonOk.translationNameSpace = LANGUAGE_NAMESPACE;
            this._buttonCancel.translationNameSpace = LANGUAGE_NAMESPACE;
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Ob eine Einstellungsseite geändert wurde (nach sm_checkForChanges).
        /// </summary>
        public bool sm_isChanged { get; private set; }

        /// <summary>
        /// Fragt alle Einstellungsseiten, ob sie geändert wurden.
        /// </summary>
        public void sm_checkForChanges()
        {
            sm_isChanged = _sm_panels.Exists(match => match.sm_isChanged);
        }

        protected override void sm_onLoad()
        {
            // Only classes implementing both IOptionable and IPlugin come back here. Plugins
            // refused for a higher core version or by a pluginLoading handler are already left
            // out.
            List<IPlugin> plugins = PluginLoader.instance().getInitializedClasses(typeof(IOptionable));
            foreach (IPlugin plugin in plugins)
            {
                if (plugin is IOptionable)
                {
                    _sm_optionables.Add(plugin as IOptionable);
                }
            }
            // List.Sort is not stable, so plugins with equal priority may end up in any order.
            _sm_optionables.Sort((x, y) => x.sm_priority.CompareTo(y.sm_priority));

            _treeViewOptions.BeginUpdate();
            foreach (IOptionable optionable in _sm_optionables)
            {
                optionable.sm_window = sm_window;
                optionable.sm_tooltip = toolTip;
                TreeNodeCALDARIX node = optionable.sm_getOptionTreeNodes();
                if (node != null)
                {
                    _treeViewOptions.Nodes.Add(node);
                }
                SM_OptionsPanel[] panels = optionable.sm_getOptionPanels();
                if (panels == null)
                {
                    continue;
                }
                foreach (SM_OptionsPanel panel in panels)
                {
                    if (panel != null && !_sm_panels.Contains(panel))
                    {
                        // Every panel starts hidden at the top left of the right-hand area. The
                        // AfterSelect handler later makes exactly one visible.
                        panel.Visible = false;
                        panel.Location = new System.Drawing.Point(0, 0);
                        _sm_panels.Add(panel);
                        _panelOptions.Controls.Add(panel);
                    }
                }
            }
            _treeViewOptions.ExpandAll();
            _treeViewOptions.EndUpdate();

            if (_treeViewOptions.Nodes.Count > 0)
            {
                // Selecting the first node raises AfterSelect, which shows its panel. If no panel
                // has that node's Name, all panels stay hidden.
                _treeViewOptions.SelectedNode = _treeViewOptions.Nodes[0];
            }
        }

        /// <summary>
        /// Zeigt die Einstellungsseite, deren Name der des Knotens ist.
        /// </summary>
        private void EventHandler_TreeViewOptions_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Node == null)
            {
                return;
            }
            // Nodes and panels are matched by Name only. A node whose Name matches no panel
            // returns early and leaves the current page showing.
            SM_OptionsPanel selected = _sm_panels.Find(match => match.Name == e.Node.Name);
            if (selected == null)
            {
                return;
            }
            foreach (SM_OptionsPanel panel in _sm_panels)
            {
                panel.Visible = panel == selected;
            }
        }

        /// <summary>
        /// Speichert die Einstellungen aller Plugins; schlägt eines fehl, bleibt der Dialog offen.
        /// </summary>
        protected override bool sm_onOkButtonClick()
        {
            bool saved = true;
            foreach (IOptionable optionable in _sm_optionables)
            {
                try
                {
                    // sm_save is called before the &&, so every plugin still saves after an
                    // earlier one failed. For example, results true, false, true call all three
                    // and leave saved = false.
                    saved = optionable.sm_save() && saved;
                }
                catch (Exception ex)
                {
                    DebugLogbook.write(ex);
                    saved = false;
                }
            }
            if (!saved)
            {
                MessageBoxFunctions.showMessageBox("messages.savefailed", LANGUAGE_NAMESPACE, MessageBoxenTypes.WarningOk);
            }
            return saved;
        }

        /// <summary>
        /// Mit geänderten Einstellungen wird gefragt, ob sie verworfen werden sollen.
        /// </summary>
        protected override bool sm_onCancelButtonClick()
        {
            sm_checkForChanges();
            if (sm_isChanged)
            {
                return MessageBoxFunctions.showMessageBox("messages.discardchanges", LANGUAGE_NAMESPACE, MessageBoxenTypes.QuestionYesNo) == DialogResult.Yes;
            }
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Die Plugins geben ihre Seiten selbst frei.
                _panelOptions.Controls.Clear();
                // The panels are removed from the container first, so disposing this form's
                // controls does not dispose them. Each plugin then destroys its own panels and is
                // disposed.
                foreach (IOptionable optionable in _sm_optionables)
                {
                    optionable.sm_destroyOptionPanels();
                    optionable.Dispose();
                }
                _sm_optionables.Clear();
                _sm_panels.Clear();
            }
            base.Dispose(disposing);
        }
    }
}
