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
    /// Lists the consumption pattern per addiction (days without, average and maximum consumption
    /// in 30 days), grouped by addiction type. New entries come from the edit dialog; a double
    /// click edits an entry, the Delete key removes it. Every change goes into sm_addictionData.
    /// </summary>
    public class SM_ControlConsumerBehavior : UserControlCALDARIX, ITranslate, IAddictionData
    {
        #region Members

        private IContainer components;
        private ListView _listView;
        private ButtonCALDARIX _buttonAdd;
        private SM_DataAddiction _sm_addictionData;
        private readonly List<SM_ConsumerBehaviorModel> _sm_consumerBehaviors = new List<SM_ConsumerBehaviorModel>();
        private string _translationNameSpace = string.Empty;
        private string _translationKey = string.Empty;
        private bool _useTranslation = true;
        private ToolTip _toolTip;

        #endregion

        #region ctor

        public SM_ControlConsumerBehavior() : this(null) { }

        /// <summary>
        /// Creates a new instance of SM_ControlConsumerBehavior
        /// </summary>
        public SM_ControlConsumerBehavior(IContainer container)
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
        public SM_DataAddiction sm_addictionData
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
        public void sm_addConsumerBehavior(List<SM_ConsumerBehaviorModel> consumerBehaviors)
        {
            if (consumerBehaviors == null)
                return;
            foreach (SM_ConsumerBehaviorModel consumerBehavior in consumerBehaviors)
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

        private void sm_showDialog(SM_ConsumerBehaviorModel consumerBehavior)
        {
            if (_sm_addictionData == null)
                return;
            using (SM_DialogConsumerBehaviorEdit dialog = new SM_DialogConsumerBehaviorEdit())
            {
                dialog.sm_addictionData = _sm_addictionData;
                if (_sm_addictionData.sm_window != null)
                    dialog.sm_window = _sm_addictionData.sm_window;
                dialog.translationNameSpace = translationNameSpace;
                dialog.sm_isUpdate = consumerBehavior != null;
                if (consumerBehavior != null)
                    dialog.sm_setConsumeBehavior(consumerBehavior);
                if (dialog.ShowDialog(FindForm()) != DialogResult.OK)
                    return;
                SM_ConsumerBehaviorModel result = dialog.sm_getConsumerBehavior();
                if (result == null)
                    return;
                if (consumerBehavior == null)
                {
                    _sm_addictionData.sm_addConsumerBehavior(result);
                    sm_addConsumerBehavior(new List<SM_ConsumerBehaviorModel> { result });
                }
                else
                {
                    _sm_addictionData.sm_setConsumerBehavior(result);
                    sm_refresh();
                }
            }
        }

        /// <summary>
        /// Fills the list: the addiction types in their order, within each the addictions in theirs.
        /// </summary>
        private void sm_refresh()
        {
            _sm_consumerBehaviors.Sort(delegate(SM_ConsumerBehaviorModel x, SM_ConsumerBehaviorModel y)
            {
                if (x.sm_addictionType != y.sm_addictionType && x.sm_addictionType != null && y.sm_addictionType != null)
                    return x.sm_addictionType.sm_order.CompareTo(y.sm_addictionType.sm_order);
                return x.sm_addiction.sm_order.CompareTo(y.sm_addiction.sm_order);
            });
            _listView.BeginUpdate();
            _listView.Items.Clear();
            _listView.Groups.Clear();
            Dictionary<SM_ControllerAddictionType, ListViewGroup> groups = new Dictionary<SM_ControllerAddictionType, ListViewGroup>();
            foreach (SM_ConsumerBehaviorModel consumerBehavior in _sm_consumerBehaviors)
            {
                ListViewItem item = new ListViewItem(new string[]
                {
                    consumerBehavior.sm_addiction.sm_text,
                    consumerBehavior.sm_withoutConsumeText,
                    consumerBehavior.sm_middleConsumeText,
                    consumerBehavior.sm_maxConsumeText
                });
                item.Tag = consumerBehavior;
                item.ToolTipText = consumerBehavior.sm_addiction.sm_toolTipTex;
                SM_ControllerAddictionType type = consumerBehavior.sm_addictionType;
                if (type != null)
                {
                    if (!groups.ContainsKey(type))
                    {
                        groups[type] = new ListViewGroup(type.sm_text);
                        _listView.Groups.Add(groups[type]);
                    }
                    item.Group = groups[type];
                }
                _listView.Items.Add(item);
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
                sm_showDialog(_listView.SelectedItems[0].Tag as SM_ConsumerBehaviorModel);
        }

        private void EventHandler_listView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Delete || _sm_addictionData == null || _listView.SelectedItems.Count == 0)
                return;
            SM_ConsumerBehaviorModel consumerBehavior = _listView.SelectedItems[0].Tag as SM_ConsumerBehaviorModel;
            if (_sm_addictionData.sm_removeConsumerBehavior(consumerBehavior))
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
            _listView.Columns.Add(new ColumnHeader { Name = "addiction", Text = "addiction", Width = 130 });
            _listView.Columns.Add(new ColumnHeader { Name = "days_without", Text = "days_without", Width = 110 });
            _listView.Columns.Add(new ColumnHeader { Name = "middle_amount", Text = "middle_amount", Width = 120 });
            _listView.Columns.Add(new ColumnHeader { Name = "high_amount", Text = "high_amount", Width = 120 });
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
            // SM_ControlConsumerBehavior
            // 
            Controls.Add(_listView);
            Controls.Add(_buttonAdd);
            Name = "SM_ControlConsumerBehavior";
            Size = new System.Drawing.Size(503, 169);
            ResumeLayout(false);
        }

        #endregion
    }
}
