using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using CALDARIX.Controls.DotNetBar;
using CALDARIX.Controls.Forms;
using CALDARIX.Helpers;
using CALDARIX.Interfaces;

namespace SocialMap.AddictionAnamnesis.Controls.Maincontrols
{
    /// <summary>
    /// Draft of the consumer lists: a list view with an add button below it. New entries come from
    /// the edit dialog; a double click edits an entry, the Delete key removes it. The derived
    /// controls name the columns, fill the rows and hand the changes to their data (TData).
    /// </summary>
    public abstract class SM_ControlConsumerListDraft<TModel, TData> : UserControlCALDARIX, ITranslate where TModel : class where TData : class
    {
        #region Members

        private IContainer components;
        protected ListView _listView;
        private ButtonCALDARIX _buttonAdd;
        private TData _sm_addictionData;
        protected readonly List<TModel> _sm_consumerBehaviors = new List<TModel>();
        private string _translationNameSpace = string.Empty;
        private string _translationKey = string.Empty;
        private bool _useTranslation = true;
        private ToolTip _toolTip;

        #endregion

        #region ctor

        /// <summary>
        /// Creates the list; the derived control adds its columns (sm_addColumn)
        /// </summary>
        protected SM_ControlConsumerListDraft(IContainer container)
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
        public TData sm_addictionData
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
        public void sm_addConsumerBehavior(List<TModel> consumerBehaviors)
        {
            if (consumerBehaviors == null)
                return;
            foreach (TModel consumerBehavior in consumerBehaviors)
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

        private void sm_showDialog(TModel consumerBehavior)
        {
            if (_sm_addictionData == null)
                return;
            TModel result = sm_editInDialog(consumerBehavior);
            if (result == null)
                return;
            if (consumerBehavior == null)
                sm_addConsumerBehavior(new List<TModel> { result });
            else
                sm_refresh();
        }

        /// <summary>
        /// Adds a column; its name is the translation key of its header
        /// </summary>
        protected void sm_addColumn(string name, int width)
        {
            _listView.Columns.Add(new ColumnHeader { Name = name, Text = name, Width = width });
        }

        /// <summary>
        /// Shows the entry (null: a new one) in the edit dialog; confirmed with OK it goes into the
        /// data and is returned, else null.
        /// </summary>
        protected abstract TModel sm_editInDialog(TModel consumerBehavior);

        /// <summary>
        /// Removes the entry from the data; false where it wasn't removed.
        /// </summary>
        protected abstract bool sm_removeFromData(TModel consumerBehavior);

        /// <summary>
        /// Adds the groups and the rows of _sm_consumerBehaviors to the emptied list view.
        /// </summary>
        protected abstract void sm_fillList();

        private void sm_refresh()
        {
            _listView.BeginUpdate();
            _listView.Items.Clear();
            _listView.Groups.Clear();
            sm_fillList();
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
                sm_showDialog(_listView.SelectedItems[0].Tag as TModel);
        }

        private void EventHandler_listView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Delete || _sm_addictionData == null || _listView.SelectedItems.Count == 0)
                return;
            TModel consumerBehavior = _listView.SelectedItems[0].Tag as TModel;
            if (sm_removeFromData(consumerBehavior))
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
            // the derived control
            // 
            Controls.Add(_listView);
            Controls.Add(_buttonAdd);
            Name = GetType().Name;
            Size = new System.Drawing.Size(503, 169);
            ResumeLayout(false);
        }

        #endregion
    }
}
