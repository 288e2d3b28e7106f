using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using CALDARIX.Controls.DotNetBar;
using CALDARIX.Controls.Forms;
using CALDARIX.Helpers;
using CALDARIX.Interfaces;
using SocialMap.AddictionAnamnesis.Controls.Dialogs;
using SocialMap.AddictionAnamnesis.Data;
using SocialMap.AddictionAnamnesis.Interfaces;
using SocialMap.AddictionAnamnesis.Models;

namespace SocialMap.AddictionAnamnesis.Controls.Maincontrols
{
    /// <summary>
    /// Lists the help a consumer received (kind, place, description), grouped by year, the latest
    /// year first (SM_ComparerHelpHistoryBaseNodes), within a year by the order of the helps
    /// (SM_ComparerHelpHistorySubNodes). New entries come from the edit dialog; a double click
    /// edits an entry, the Delete key removes it. Every change goes into sm_addictionData.
    /// </summary>
    public class SM_ControlConsumerHelpHistory : UserControlCALDARIX, ITranslate, IAddictionHelpHistory
    {
        #region Members

        private IContainer components;
        private ListView _listView;
        private ButtonCALDARIX _buttonAdd;
        private SM_DataHelpHistory _sm_addictionData;
        private readonly List<SM_ConsumerHelpHistoryModel> _sm_consumerBehaviors = new List<SM_ConsumerHelpHistoryModel>();
        private string _translationNameSpace = string.Empty;
        private string _translationKey = string.Empty;
        private bool _useTranslation = true;
        private ToolTip _toolTip;

        #endregion

        #region ctor

        public SM_ControlConsumerHelpHistory() : this(null) { }

        /// <summary>
        /// Creates a new instance of SM_ControlConsumerHelpHistory
        /// </summary>
        public SM_ControlConsumerHelpHistory(IContainer container)
        {
            if (container != null)
                container.Add(this);
            InitializeComponent();
        }

        #endregion

        #region Properties

        /// <summary>
        /// The data the entries are read from and written to; a new data object empties the list.
        /// </summary>
        [DefaultValue(null)]
        public SM_DataHelpHistory sm_addictionData
        {
            get { return _sm_addictionData; }
            set
            {
                _sm_addictionData = value;
                _sm_consumerBehaviors.Clear();
                sm_refresh();
            }
        }

        /// <summary>
        /// Shows the own add button (the property window has its own link instead)
        /// </summary>
        [DefaultValue(true)]
        public bool sm_showAddButton
        {
            get { return _buttonAdd.Visible; }
            set { _buttonAdd.Visible = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Shows the entries (those already shown are not added twice)
        /// </summary>
        public void sm_addConsumerBehavior(List<SM_ConsumerHelpHistoryModel> consumerBehaviors)
        {
            if (consumerBehaviors == null)
                return;
            foreach (SM_ConsumerHelpHistoryModel consumerBehavior in consumerBehaviors)
            {
                if (!_sm_consumerBehaviors.Contains(consumerBehavior))
                    _sm_consumerBehaviors.Add(consumerBehavior);
            }
            sm_refresh();
        }

        /// <summary>
        /// Asks for a new entry; confirmed with OK it goes into the data and the list.
        /// </summary>
        public void sm_showAddDialog()
        {
            sm_showDialog(null);
        }

        private void sm_showDialog(SM_ConsumerHelpHistoryModel consumerHelpHistory)
        {
            if (_sm_addictionData == null)
                return;
            using (SM_DialogConsumerHelpHistoryEdit dialog = new SM_DialogConsumerHelpHistoryEdit())
            {
                dialog.sm_addictionData = _sm_addictionData;
                if (_sm_addictionData.sm_window != null)
                    dialog.sm_window = _sm_addictionData.sm_window;
                dialog.translationNameSpace = translationNameSpace;
                dialog.sm_isUpdate = consumerHelpHistory != null;
                if (consumerHelpHistory != null)
                    dialog.sm_setConsumeBehavior(consumerHelpHistory);
                if (dialog.ShowDialog(FindForm()) != DialogResult.OK)
                    return;
                SM_ConsumerHelpHistoryModel result = dialog.sm_getConsumerBehavior();
                if (result == null)
                    return;
                if (consumerHelpHistory == null)
                {
                    _sm_addictionData.sm_addHelpHistory(result);
                    sm_addConsumerBehavior(new List<SM_ConsumerHelpHistoryModel> { result });
                }
                else
                {
                    _sm_addictionData.sm_setHelpHistory(result);
                    sm_refresh();
                }
            }
        }

        /// <summary>
        /// Fills the list: one group per year (a base node named by the year), the entries of a
        /// year as its sub nodes in the order of their helps.
        /// </summary>
        private void sm_refresh()
        {
            System.Collections.ArrayList baseNodes = new System.Collections.ArrayList();
            Dictionary<short, System.Collections.ArrayList> subNodes = new Dictionary<short, System.Collections.ArrayList>();
            foreach (SM_ConsumerHelpHistoryModel consumerHelpHistory in _sm_consumerBehaviors)
            {
                if (!subNodes.ContainsKey(consumerHelpHistory.sm_year))
                {
                    subNodes[consumerHelpHistory.sm_year] = new System.Collections.ArrayList();
                    baseNodes.Add(new DevComponents.AdvTree.Node { Name = consumerHelpHistory.sm_year.ToString() });
                }
                subNodes[consumerHelpHistory.sm_year].Add(new DevComponents.AdvTree.Node { Tag = consumerHelpHistory });
            }
            baseNodes.Sort(new SM_ComparerHelpHistoryBaseNodes());
            _listView.BeginUpdate();
            _listView.Items.Clear();
            _listView.Groups.Clear();
            foreach (DevComponents.AdvTree.Node baseNode in baseNodes)
            {
                ListViewGroup group = new ListViewGroup(baseNode.Name);
                _listView.Groups.Add(group);
                System.Collections.ArrayList yearNodes = subNodes[short.Parse(baseNode.Name)];
                yearNodes.Sort(new SM_ComparerHelpHistorySubNodes());
                foreach (DevComponents.AdvTree.Node subNode in yearNodes)
                {
                    SM_ConsumerHelpHistoryModel consumerHelpHistory = (SM_ConsumerHelpHistoryModel)subNode.Tag;
                    ListViewItem item = new ListViewItem(new string[]
                    {
                        consumerHelpHistory.sm_addictionHelp.sm_text,
                        consumerHelpHistory.sm_location,
                        consumerHelpHistory.sm_description
                    });
                    item.Tag = consumerHelpHistory;
                    item.ToolTipText = consumerHelpHistory.sm_description;
                    item.Group = group;
                    _listView.Items.Add(item);
                }
            }
            _listView.EndUpdate();
        }

        #endregion

        #region EventHandlers

        private void EventHandler_buttonAdd_Click(object sender, EventArgs e)
        {
            sm_showAddDialog();
        }

        private void EventHandler_listView_DoubleClick(object sender, EventArgs e)
        {
            if (_listView.SelectedItems.Count > 0)
                sm_showDialog(_listView.SelectedItems[0].Tag as SM_ConsumerHelpHistoryModel);
        }

        private void EventHandler_listView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Delete || _sm_addictionData == null || _listView.SelectedItems.Count == 0)
                return;
            SM_ConsumerHelpHistoryModel consumerBehavior = _listView.SelectedItems[0].Tag as SM_ConsumerHelpHistoryModel;
            if (_sm_addictionData.sm_removeHelpHistory(consumerBehavior))
            {
                _sm_consumerBehaviors.Remove(consumerBehavior);
                sm_refresh();
            }
        }

        #endregion

        #region ITranslate Members

        public bool canUseTranslation
        {
            get { return _useTranslation && !string.IsNullOrEmpty(_translationNameSpace); }
        }

        public bool isTranslated { get; private set; }

        /// <summary>
        /// Translates the column headers and the add button in translationNameSpace.
        /// </summary>
        public void translate()
        {
            if (!canUseTranslation)
                return;
            foreach (ColumnHeader column in _listView.Columns)
                column.Text = Language.GetText(column.Name, _translationNameSpace);
            _buttonAdd.translationNameSpace = _translationNameSpace;
            isTranslated = true;
        }

        public string toolTipText
        {
            get { return Language.GetToolTipText(_translationKey, _translationNameSpace); }
        }

        [DefaultValue(true)]
        public bool useTranslation
        {
            get { return _useTranslation; }
            set { _useTranslation = value; }
        }

        [DefaultValue(null)]
        public ToolTip toolTip
        {
            get { return _toolTip; }
            set { _toolTip = value; }
        }

        [DefaultValue("")]
        public string translationKey
        {
            get { return _translationKey; }
            set { _translationKey = value; }
        }

        [DefaultValue("")]
        public string translationNameSpace
        {
            get { return _translationNameSpace; }
            set
            {
                _translationNameSpace = value ?? string.Empty;
                translate();
            }
        }

        #endregion

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            _listView = new ListView();
            _buttonAdd = new ButtonCALDARIX(components);
            SuspendLayout();
            // 
            // _listView
            // 
            _listView.Columns.Add(new ColumnHeader { Name = "help", Text = "help", Width = 150 });
            _listView.Columns.Add(new ColumnHeader { Name = "location", Text = "location", Width = 130 });
            _listView.Columns.Add(new ColumnHeader { Name = "description", Text = "description", Width = 200 });
            _listView.Dock = DockStyle.Fill;
            _listView.FullRowSelect = true;
            _listView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            _listView.HideSelection = false;
            _listView.MultiSelect = false;
            _listView.Name = "_listView";
            _listView.ShowItemToolTips = true;
            _listView.TabIndex = 0;
            _listView.View = View.Details;
            _listView.DoubleClick += EventHandler_listView_DoubleClick;
            _listView.KeyDown += EventHandler_listView_KeyDown;
            // 
            // _buttonAdd
            // 
            _buttonAdd.Dock = DockStyle.Bottom;
            _buttonAdd.Name = "_buttonAdd";
            _buttonAdd.Size = new System.Drawing.Size(150, 23);
            _buttonAdd.TabIndex = 1;
            _buttonAdd.Text = "newbehavior";
            _buttonAdd.translationKey = "newbehavior";
            _buttonAdd.Click += EventHandler_buttonAdd_Click;
            // 
            // SM_ControlConsumerHelpHistory
            // 
            Controls.Add(_listView);
            Controls.Add(_buttonAdd);
            Name = "SM_ControlConsumerHelpHistory";
            Size = new System.Drawing.Size(503, 169);
            ResumeLayout(false);
        }

        #endregion
    }
}
