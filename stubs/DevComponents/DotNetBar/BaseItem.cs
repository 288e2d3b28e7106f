// Stand-in for the DevComponents DotNetBar library: the base of all items, shown through a WinForms ToolStripItem.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>
    /// Where an item is shown: in a menu bar, a drop-down, a tool bar, a status bar or the caption
    /// strip of a dock bar.
    /// </summary>
    internal enum ItemHost
    {
        MenuBar,
        DropDown,
        ToolBar,
        StatusBar,
        DockCaption
    }

    /// <summary>
    /// An item of a Bar, a menu, a tab strip or a popup. Its sub-items are in SubItems. The item
    /// is shown through a WinForms ToolStripItem (its view) that the containing control asks it
    /// for; every change of its state is passed on to that view.
    /// </summary>
    [ToolboxItem(false)]
    public class BaseItem : Component, IBindableComponent
    {
        #region Fields

        private string _name = string.Empty;
        private string _text = string.Empty;
        private string _tooltip = string.Empty;
        private bool _visible = true;
        private bool _enabled = true;
        private bool _beginGroup;
        private int _width;
        private int _height;
        private eItemAlignment _itemAlignment;
        private bool _stretch;
        private BaseItem _parent;
        private readonly SubItemsCollection _subItems;
        private readonly ShortcutsCollection _shortcuts;
        private ControlBindingsCollection _dataBindings;
        private BindingContext _bindingContext;

        /// <summary>The WinForms item that shows this item, null while it is not shown.</summary>
        internal ToolStripItem _view;
        /// <summary>The separator shown before this item when BeginGroup is set.</summary>
        internal ToolStripSeparator _separator;
        /// <summary>Where the view is shown.</summary>
        internal ItemHost _viewHost;

        #endregion

        #region Constructor

        public BaseItem()
        {
            _subItems = new SubItemsCollection(this);
            _shortcuts = new ShortcutsCollection(this);
            ShowSubItems = true;
            Style = eDotNetBarStyle.OfficeXP;
            MenuVisibility = eMenuVisibility.VisibleAlways;
            Description = string.Empty;
            GlobalName = string.Empty;
        }

        #endregion

        #region Events

        public event EventHandler Click;
        public event EventHandler DoubleClick;
        public event KeyEventHandler KeyDown;
        public event EventHandler LostFocus;

        protected virtual void OnClick(EventArgs e)
        {
            EventHandler handler = Click;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected virtual void OnDoubleClick(EventArgs e)
        {
            EventHandler handler = DoubleClick;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected virtual void OnKeyDown(KeyEventArgs e)
        {
            KeyEventHandler handler = KeyDown;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected virtual void OnLostFocus(EventArgs e)
        {
            EventHandler handler = LostFocus;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>Raises Click, as a click on the view does.</summary>
        internal void RaiseClick()
        {
            if (_enabled)
            {
                OnClick(EventArgs.Empty);
            }
        }

        #endregion

        #region Properties

        public string Name
        {
            get { return _name; }
            set { _name = value ?? string.Empty; }
        }

        public virtual string Text
        {
            get { return _text; }
            set
            {
                _text = value ?? string.Empty;
                OnAppearanceChanged();
            }
        }

        public string Tooltip
        {
            get { return _tooltip; }
            set
            {
                _tooltip = value ?? string.Empty;
                OnAppearanceChanged();
            }
        }

        public bool Visible
        {
            get { return _visible; }
            set
            {
                if (_visible != value)
                {
                    _visible = value;
                    OnVisibleChanged();
                }
            }
        }

        public bool Enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled != value)
                {
                    _enabled = value;
                    OnAppearanceChanged();
                }
            }
        }

        /// <summary>A separator is shown before the item.</summary>
        public bool BeginGroup
        {
            get { return _beginGroup; }
            set
            {
                if (_beginGroup != value)
                {
                    _beginGroup = value;
                    OnStructureChanged();
                }
            }
        }

        public object Tag { get; set; }

        /// <summary>The item whose SubItems hold this item; for items of a control, the control's root item.</summary>
        [Browsable(false)]
        public BaseItem Parent
        {
            get { return _parent; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public SubItemsCollection SubItems
        {
            get { return _subItems; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ShortcutsCollection Shortcuts
        {
            get { return _shortcuts; }
        }

        public bool IsDisposed { get; private set; }

        public bool ShowSubItems { get; set; }
        public bool AutoCollapseOnClick { get; set; }
        public bool CanCustomize { get; set; }
        public bool GlobalItem { get; set; }
        public string GlobalName { get; set; }
        public string Description { get; set; }
        public bool RecentlyUsed { get; set; }
        public eMenuVisibility MenuVisibility { get; set; }
        public eDotNetBarStyle Style { get; set; }
        public Cursor Cursor { get; set; }

        public eItemAlignment ItemAlignment
        {
            get { return _itemAlignment; }
            set
            {
                _itemAlignment = value;
                OnAppearanceChanged();
            }
        }

        /// <summary>The item takes the room left in its bar.</summary>
        public bool Stretch
        {
            get { return _stretch; }
            set
            {
                _stretch = value;
                OnAppearanceChanged();
            }
        }

        public int Width
        {
            get { return _width; }
            set
            {
                _width = value;
                OnAppearanceChanged();
            }
        }

        public int Height
        {
            get { return _height; }
            set
            {
                _height = value;
                OnAppearanceChanged();
            }
        }

        public Size Size
        {
            get { return new Size(_width, _height); }
            set
            {
                _width = value.Width;
                _height = value.Height;
                OnAppearanceChanged();
            }
        }

        #endregion

        #region Threading

        /// <summary>The control that shows this item or its top-most parent.</summary>
        internal Control ContainerControl
        {
            get
            {
                for (BaseItem item = this; item != null; item = item._parent)
                {
                    Control control = item.GetOwnControl();
                    if (control != null)
                    {
                        return control;
                    }
                }
                return null;
            }
        }

        /// <summary>The control that this item itself belongs to, if any.</summary>
        internal virtual Control GetOwnControl()
        {
            if (_view != null && _view.Owner != null)
            {
                return _view.Owner;
            }
            return null;
        }

        [Browsable(false)]
        public bool InvokeRequired
        {
            get
            {
                Control control = ContainerControl;
                return control != null && control.IsHandleCreated && control.InvokeRequired;
            }
        }

        /// <summary>Runs the delegate on the thread of the containing control, or directly when there is none.</summary>
        public object Invoke(Delegate method)
        {
            Control control = ContainerControl;
            if (control != null && control.IsHandleCreated && control.InvokeRequired)
            {
                return control.Invoke(method);
            }
            return method.DynamicInvoke(null);
        }

        /// <summary>Repaints the item and its control.</summary>
        public virtual void Refresh()
        {
            if (_view != null)
            {
                UpdateView();
                _view.Invalidate();
            }
            Control control = GetOwnControl();
            if (control != null)
            {
                control.Refresh();
            }
        }

        #endregion

        #region Data binding

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ControlBindingsCollection DataBindings
        {
            get
            {
                if (_dataBindings == null)
                {
                    _dataBindings = new ControlBindingsCollection(this);
                }
                return _dataBindings;
            }
        }

        [Browsable(false)]
        public BindingContext BindingContext
        {
            get
            {
                if (_bindingContext == null)
                {
                    _bindingContext = new BindingContext();
                }
                return _bindingContext;
            }
            set { _bindingContext = value; }
        }

        #endregion

        #region Collection membership

        internal void SetParent(BaseItem parent)
        {
            _parent = parent;
        }

        /// <summary>Called by SubItems after an item was added, removed or moved.</summary>
        internal virtual void OnSubItemsChanged()
        {
            ToolStripDropDownItem dropDown = _view as ToolStripDropDownItem;
            if (dropDown != null)
            {
                if (NeedsNewView())
                {
                    OnStructureChanged();
                }
                else
                {
                    BuildDropDown(dropDown);
                }
            }
            else if (_view != null && NeedsNewView())
            {
                OnStructureChanged();
            }
        }

        /// <summary>Asks the parent to show its items again, because this item's view must change.</summary>
        internal virtual void OnStructureChanged()
        {
            if (_parent != null)
            {
                _parent.OnSubItemsChanged();
            }
        }

        #endregion

        #region View

        /// <summary>Creates the WinForms item that shows this item, or null when it shows none.</summary>
        internal virtual ToolStripItem CreateView(ItemHost host)
        {
            return new ToolStripLabel();
        }

        /// <summary>True when the current view no longer fits the item (e.g. a button got sub-items).</summary>
        internal virtual bool NeedsNewView()
        {
            return false;
        }

        /// <summary>The view for the given place, made anew when there is none or the place changed.</summary>
        internal ToolStripItem GetView(ItemHost host)
        {
            if (_view == null || _viewHost != host || NeedsNewView())
            {
                DropView();
                _viewHost = host;
                _view = CreateView(host);
                if (_view != null)
                {
                    _view.Click += new EventHandler(EventHandler_View_Click);
                    _view.DoubleClick += new EventHandler(EventHandler_View_DoubleClick);
                    ToolStripDropDownItem dropDown = _view as ToolStripDropDownItem;
                    if (dropDown != null)
                    {
                        dropDown.DropDownOpening += new EventHandler(EventHandler_View_DropDownOpening);
                        dropDown.DropDownClosed += new EventHandler(EventHandler_View_DropDownClosed);
                        BuildDropDown(dropDown);
                    }
                }
            }
            if (_view != null)
            {
                UpdateView();
            }
            return _view;
        }

        /// <summary>Lets go of the view; the next GetView makes a new one.</summary>
        internal void DropView()
        {
            if (_view != null)
            {
                ToolStripItem old = _view;
                _view = null;
                if (old.Owner != null)
                {
                    old.Owner.Items.Remove(old);
                }
                old.Dispose();
            }
        }

        /// <summary>Adds this item's views (a separator first when it begins a group) to the given collection.</summary>
        internal virtual void AppendViews(ToolStripItemCollection target, ItemHost host)
        {
            ToolStripItem view = GetView(host);
            if (view == null)
            {
                return;
            }
            if (_beginGroup && target.Count > 0)
            {
                if (_separator == null || _separator.IsDisposed)
                {
                    _separator = new ToolStripSeparator();
                }
                _separator.Available = _visible;
                target.Add(_separator);
            }
            target.Add(view);
        }

        /// <summary>Fills the drop-down of the view with the views of the sub-items.</summary>
        internal void BuildDropDown(ToolStripDropDownItem dropDown)
        {
            dropDown.DropDownItems.Clear();
            foreach (BaseItem item in _subItems)
            {
                item.AppendViews(dropDown.DropDownItems, ItemHost.DropDown);
            }
        }

        /// <summary>Passes the item's state on to its view.</summary>
        internal virtual void UpdateView()
        {
            if (_view == null)
            {
                return;
            }
            _view.Name = _name;
            _view.Text = Text;
            _view.Enabled = _enabled;
            _view.Available = _visible;
            _view.AutoToolTip = false;
            _view.ToolTipText = string.IsNullOrEmpty(_tooltip) ? null : _tooltip;
            _view.Alignment = _itemAlignment == eItemAlignment.Far ? ToolStripItemAlignment.Right : ToolStripItemAlignment.Left;
            if (_width > 0)
            {
                _view.AutoSize = false;
                _view.Size = new Size(_width, _height > 0 ? _height : _view.Height);
            }
            if (_separator != null)
            {
                _separator.Available = _visible;
            }
        }

        /// <summary>Called when something shown by the view changed.</summary>
        protected void OnAppearanceChanged()
        {
            if (_view != null)
            {
                UpdateView();
            }
            OnItemChanged();
        }

        /// <summary>Tells the control that draws this item (e.g. a tab strip) to draw it again.</summary>
        internal virtual void OnItemChanged()
        {
            if (_parent != null)
            {
                _parent.OnChildChanged(this);
            }
        }

        /// <summary>Called when a sub-item's appearance changed.</summary>
        internal virtual void OnChildChanged(BaseItem child)
        {
        }

        internal virtual void OnVisibleChanged()
        {
            OnAppearanceChanged();
            if (_parent != null)
            {
                _parent.OnChildVisibleChanged(this);
            }
        }

        internal virtual void OnChildVisibleChanged(BaseItem child)
        {
        }

        private void EventHandler_View_Click(object sender, EventArgs e)
        {
            RaiseClick();
        }

        private void EventHandler_View_DoubleClick(object sender, EventArgs e)
        {
            OnDoubleClick(EventArgs.Empty);
        }

        private void EventHandler_View_DropDownOpening(object sender, EventArgs e)
        {
            OnPopupOpening();
        }

        private void EventHandler_View_DropDownClosed(object sender, EventArgs e)
        {
            OnPopupClosed();
        }

        /// <summary>Called before the sub-items are shown as a drop-down.</summary>
        internal virtual void OnPopupOpening()
        {
        }

        /// <summary>Called after the drop-down of the sub-items closed.</summary>
        internal virtual void OnPopupClosed()
        {
        }

        /// <summary>Raises the KeyDown event (for items that host an editor).</summary>
        internal void RaiseKeyDown(KeyEventArgs e)
        {
            OnKeyDown(e);
        }

        internal void RaiseLostFocus()
        {
            OnLostFocus(EventArgs.Empty);
        }

        #endregion

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && !IsDisposed)
            {
                IsDisposed = true;
                if (_parent != null && _parent.SubItems.Contains(this))
                {
                    _parent.SubItems.Remove(this);
                }
                DropView();
                if (_separator != null)
                {
                    _separator.Dispose();
                    _separator = null;
                }
            }
            IsDisposed = true;
            base.Dispose(disposing);
        }

        #endregion

        public override string ToString()
        {
            return Text;
        }
    }

    /// <summary>
    /// The invisible top item of a control that holds items (Bar.Items, SuperTabControl.Tabs,
    /// ButtonX.SubItems); it passes changes on to its control.
    /// </summary>
    internal class ControlRootItem : BaseItem
    {
        private readonly Control _control;
        private readonly IItemHostControl _host;

        public ControlRootItem(Control control)
        {
            _control = control;
            _host = control as IItemHostControl;
        }

        internal override Control GetOwnControl()
        {
            return _control;
        }

        internal override void OnSubItemsChanged()
        {
            if (_host != null)
            {
                _host.OnItemsChanged();
            }
        }

        internal override void OnChildChanged(BaseItem child)
        {
            if (_host != null)
            {
                _host.OnItemChanged(child);
            }
        }

        internal override void OnChildVisibleChanged(BaseItem child)
        {
            if (_host != null)
            {
                _host.OnItemVisibleChanged(child);
            }
        }

        public override void Refresh()
        {
            _control.Refresh();
        }
    }

    /// <summary>A control that shows the items of a root item.</summary>
    internal interface IItemHostControl
    {
        void OnItemsChanged();
        void OnItemChanged(BaseItem item);
        void OnItemVisibleChanged(BaseItem item);
    }
}
