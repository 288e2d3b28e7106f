// Stand-in for the DevComponents DotNetBar library: the tab control with its tabs, panels, tab strip and events, on WinForms.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    #region Event arguments

    public class SuperTabStripSelectedTabChangedEventArgs : EventArgs
    {
        public SuperTabStripSelectedTabChangedEventArgs(BaseItem oldValue, BaseItem newValue, eEventSource eventSource)
        {
            OldValue = oldValue;
            NewValue = newValue;
            EventSource = eventSource;
        }

        public BaseItem OldValue { get; private set; }
        public BaseItem NewValue { get; private set; }
        public eEventSource EventSource { get; private set; }
    }

    /// <summary>Raised before the selection changes; Cancel keeps the old tab.</summary>
    public class SuperTabStripSelectedTabChangingEventArgs : CancelEventArgs
    {
        public SuperTabStripSelectedTabChangingEventArgs(BaseItem oldValue, BaseItem newValue, eEventSource eventSource)
        {
            OldValue = oldValue;
            NewValue = newValue;
            EventSource = eventSource;
        }

        public BaseItem OldValue { get; private set; }
        public BaseItem NewValue { get; private set; }
        public eEventSource EventSource { get; private set; }
    }

    /// <summary>Raised before a tab is closed; Cancel keeps it.</summary>
    public class SuperTabStripTabItemCloseEventArgs : CancelEventArgs
    {
        public SuperTabStripTabItemCloseEventArgs(SuperTabItem tab)
        {
            Tab = tab;
        }

        public SuperTabItem Tab { get; private set; }
    }

    /// <summary>Raised before a dragged tab moves; CanMove false keeps it in place.</summary>
    public class SuperTabStripTabMovingEventArgs : EventArgs
    {
        public SuperTabStripTabMovingEventArgs(SuperTabItem moveTab, SuperTabItem insertTab, bool insertBefore)
        {
            MoveTab = moveTab;
            InsertTab = insertTab;
            InsertBefore = insertBefore;
            CanMove = true;
        }

        public SuperTabItem MoveTab { get; private set; }
        public SuperTabItem InsertTab { get; private set; }
        public bool InsertBefore { get; private set; }
        public bool CanMove { get; set; }
    }

    #endregion

    /// <summary>A tab of a SuperTabControl; its AttachedControl is shown while it is selected.</summary>
    [ToolboxItem(false)]
    public class SuperTabItem : BaseItem
    {
        private Control _attachedControl;
        private Image _image;
        private bool _closeButtonVisible = true;

        public SuperTabItem()
        {
            TabColor = new SuperTabItemColorTable();
        }

        public Control AttachedControl
        {
            get { return _attachedControl; }
            set
            {
                _attachedControl = value;
                OnItemChanged();
            }
        }

        public Image Image
        {
            get { return _image; }
            set
            {
                _image = value;
                OnItemChanged();
            }
        }

        public bool CloseButtonVisible
        {
            get { return _closeButtonVisible; }
            set
            {
                _closeButtonVisible = value;
                OnItemChanged();
            }
        }

        /// <summary>
        /// EnableMarkup is only stored here, and tab text is always drawn as plain text, whereas in
        /// DotNetBar it turns on the library's text markup for the tab's text.
        /// </summary>
        public bool EnableMarkup { get; set; }
        public SuperTabItemColorTable TabColor { get; set; }
        public object TabStripItem { get; set; }

        internal override ToolStripItem CreateView(ItemHost host)
        {
            return null;
        }
    }

    /// <summary>The close and menu boxes at the end of a tab strip.</summary>
    public class SuperTabControlBox : BaseItem
    {
        /// <summary>
        /// In this stub, CloseBox and MenuBox are plain items that the strip never draws or reacts
        /// to, whereas in DotNetBar they are buttons shown at the end of the tab strip.
        /// </summary>
        private readonly BaseItem _closeBox = new BaseItem();
        private readonly BaseItem _menuBox = new BaseItem();

        public BaseItem CloseBox
        {
            get { return _closeBox; }
        }

        public BaseItem MenuBox
        {
            get { return _menuBox; }
        }

        internal override ToolStripItem CreateView(ItemHost host)
        {
            return null;
        }
    }

    /// <summary>The page of a tab: a scrollable panel painted with PanelStyle.</summary>
    [ToolboxItem(false)]
    public class SuperTabControlPanel : PanelControl
    {
        private readonly ElementStyle _panelStyle = new ElementStyle();

        public SuperTabControlPanel()
        {
        }

        public SuperTabItem TabItem { get; set; }
        public SuperTabPanelColorTable PanelColor { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ElementStyle PanelStyle
        {
            get { return _panelStyle; }
        }

        internal override ElementStyle PaintedStyle
        {
            get { return _panelStyle; }
        }

        /// <summary>Disposing the page removes its tab from the tab control.</summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                SuperTabItem tab = TabItem;
                if (tab != null && tab.Parent != null && tab.Parent.SubItems.Contains(tab) && tab.AttachedControl == this)
                {
                    tab.Parent.SubItems.Remove(tab);
                }
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// A tab control: a strip with the visible tabs of Tabs above the panel of the selected tab.
    /// Tabs can be selected, closed (TabItemClose) and, with ReorderTabsEnabled, dragged
    /// (TabMoving).
    /// </summary>
    [ToolboxItem(true)]
    public class SuperTabControl : Control, ISupportInitialize, IItemHostControl
    {
        #region Fields

        private readonly ControlRootItem _root;
        private readonly SuperTabControlBox _controlBox = new SuperTabControlBox();
        private readonly SuperTabStrip _strip;
        private SuperTabItem _selected;
        private int _selectedIndex = -1;
        private int _initCount;
        private bool _applying;
        private Font _tabFont;
        private Font _selectedTabFont;
        private Size _fixedTabSize = Size.Empty;

        #endregion

        public SuperTabControl()
        {
            _root = new ControlRootItem(this);
            _strip = new SuperTabStrip(this);
            Controls.Add(_strip);
            TabHorizontalSpacing = 2;
            TabVerticalSpacing = 2;
        }

        #region Events

        public event EventHandler<SuperTabStripSelectedTabChangedEventArgs> SelectedTabChanged;
        public event EventHandler<SuperTabStripSelectedTabChangingEventArgs> SelectedTabChanging;
        public event EventHandler<SuperTabStripTabItemCloseEventArgs> TabItemClose;
        public event EventHandler<SuperTabStripTabMovingEventArgs> TabMoving;
        public event EventHandler<MouseEventArgs> TabStripMouseClick;

        #endregion

        #region Properties

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public SubItemsCollection Tabs
        {
            get { return _root.SubItems; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public SuperTabControlBox ControlBox
        {
            get { return _controlBox; }
        }

        [Browsable(false)]
        public SuperTabItem SelectedTab
        {
            get { return _selected; }
            set
            {
                if (value == null || Tabs.Contains(value))
                {
                    SelectTab(value, eEventSource.Code);
                }
            }
        }

        /// <summary>Index of the selected tab in Tabs; -1 selects none.</summary>
        public int SelectedTabIndex
        {
            get { return _selected == null ? -1 : Tabs.IndexOf(_selected); }
            set
            {
                if (value >= 0 && value < Tabs.Count)
                {
                    SelectTab(Tabs[value] as SuperTabItem, eEventSource.Code);
                }
                else if (value < 0 && _initCount == 0)
                {
                    SelectTab(null, eEventSource.Code);
                }
            }
        }

        [Browsable(false)]
        public SuperTabControlPanel SelectedPanel
        {
            get { return _selected == null ? null : _selected.AttachedControl as SuperTabControlPanel; }
        }

        public Font TabFont
        {
            get { return _tabFont ?? Font; }
            set
            {
                _tabFont = value;
                RefreshStrip();
            }
        }

        public Font SelectedTabFont
        {
            get { return _selectedTabFont ?? TabFont; }
            set
            {
                _selectedTabFont = value;
                RefreshStrip();
            }
        }

        public Size FixedTabSize
        {
            get { return _fixedTabSize; }
            set
            {
                _fixedTabSize = value;
                RefreshStrip();
            }
        }

        public bool CloseButtonOnTabsVisible { get; set; }
        public bool CloseButtonOnTabsAlwaysDisplayed { get; set; }
        public bool ReorderTabsEnabled { get; set; }
        public int TabHorizontalSpacing { get; set; }
        public int TabVerticalSpacing { get; set; }
        public eSuperTabLayoutType TabLayoutType { get; set; }
        /// <summary>
        /// TabStyle and TabStripColor are only stored, and the strip paints every tab with system
        /// colors, whereas in DotNetBar they choose the look of the tabs.
        /// </summary>
        public eSuperTabStyle TabStyle { get; set; }
        public SuperTabColorTable TabStripColor { get; set; }

        #endregion

        #region ISupportInitialize

        public void BeginInit()
        {
            _initCount++;
        }

        public void EndInit()
        {
            if (_initCount > 0)
            {
                _initCount--;
            }
            if (_initCount == 0)
            {
                EnsureSelection();
                ApplyPanels();
                RefreshStrip();
            }
        }

        #endregion

        #region Selection

        /// <summary>Selects a tab, raising SelectedTabChanging (which may cancel) and SelectedTabChanged.</summary>
        internal void SelectTab(SuperTabItem tab, eEventSource source)
        {
            if (tab == _selected)
            {
                return;
            }
            SuperTabStripSelectedTabChangingEventArgs changing = new SuperTabStripSelectedTabChangingEventArgs(_selected, tab, source);
            EventHandler<SuperTabStripSelectedTabChangingEventArgs> changingHandler = SelectedTabChanging;
            if (changingHandler != null)
            {
                changingHandler(this, changing);
                if (changing.Cancel)
                {
                    return;
                }
            }
            SuperTabItem old = _selected;
            _selected = tab;
            _selectedIndex = tab == null ? -1 : Tabs.IndexOf(tab);
            ApplyPanels();
            RefreshStrip();
            EventHandler<SuperTabStripSelectedTabChangedEventArgs> changedHandler = SelectedTabChanged;
            if (changedHandler != null)
            {
                changedHandler(this, new SuperTabStripSelectedTabChangedEventArgs(old, tab, source));
            }
        }

        /// <summary>
        /// After a change of Tabs: a removed selection moves to the visible tab before its place,
        /// and with none selected the first visible tab is selected.
        /// </summary>
        private void EnsureSelection()
        {
            if (_initCount > 0)
            {
                return;
            }
            if (_selected != null && Tabs.Contains(_selected))
            {
                _selectedIndex = Tabs.IndexOf(_selected);
                return;
            }
            SuperTabItem next = null;
            for (int i = 0; i < Tabs.Count; i++)
            {
                SuperTabItem tab = Tabs[i] as SuperTabItem;
                if (tab != null && tab.Visible && (next == null || i < _selectedIndex))
                {
                    next = tab;
                }
            }
            SelectTab(next, eEventSource.Code);
        }

        /// <summary>Shows the panel of the selected tab and hides the other pages.</summary>
        private void ApplyPanels()
        {
            if (_initCount > 0)
            {
                return;
            }
            Control shown = _selected == null ? null : _selected.AttachedControl;
            _applying = true;
            try
            {
                if (shown != null && shown.Parent != this && !shown.IsDisposed)
                {
                    Controls.Add(shown);
                }
                foreach (Control control in Controls)
                {
                    if (control != _strip)
                    {
                        control.Visible = control == shown;
                    }
                }
            }
            finally
            {
                _applying = false;
            }
            PerformLayout();
        }

        private void EventHandler_Page_VisibleChanged(object sender, EventArgs e)
        {
            Control page = (Control)sender;
            if (!_applying && _initCount == 0 && page.Visible && (_selected == null || _selected.AttachedControl != page))
            {
                // Only the selected tab's page is shown.
                _applying = true;
                try
                {
                    page.Visible = false;
                }
                finally
                {
                    _applying = false;
                }
            }
        }

        #endregion

        #region Tab strip actions

        /// <summary>Closes a tab unless a TabItemClose handler cancels: the tab and its page leave the control.</summary>
        internal void CloseTab(SuperTabItem tab)
        {
            SuperTabStripTabItemCloseEventArgs args = new SuperTabStripTabItemCloseEventArgs(tab);
            EventHandler<SuperTabStripTabItemCloseEventArgs> handler = TabItemClose;
            if (handler != null)
            {
                handler(this, args);
            }
            if (args.Cancel || !Tabs.Contains(tab))
            {
                return;
            }
            Tabs.Remove(tab);
            if (tab.AttachedControl != null && tab.AttachedControl.Parent == this)
            {
                Controls.Remove(tab.AttachedControl);
            }
        }

        /// <summary>Moves a dragged tab before or after another unless a TabMoving handler forbids it.</summary>
        internal void MoveTab(SuperTabItem moveTab, SuperTabItem insertTab, bool insertBefore)
        {
            SuperTabStripTabMovingEventArgs args = new SuperTabStripTabMovingEventArgs(moveTab, insertTab, insertBefore);
            EventHandler<SuperTabStripTabMovingEventArgs> handler = TabMoving;
            if (handler != null)
            {
                handler(this, args);
            }
            if (!args.CanMove)
            {
                return;
            }
            int target = Tabs.IndexOf(insertTab);
            if (Tabs.IndexOf(moveTab) < target)
            {
                target--;
            }
            Tabs.Move(moveTab, insertBefore ? target : target + 1);
        }

        internal void RaiseTabStripMouseClick(MouseEventArgs e)
        {
            EventHandler<MouseEventArgs> handler = TabStripMouseClick;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private void RefreshStrip()
        {
            _strip.Invalidate();
            PerformLayout();
        }

        #endregion

        #region Items and layout

        void IItemHostControl.OnItemsChanged()
        {
            EnsureSelection();
            ApplyPanels();
            RefreshStrip();
        }

        void IItemHostControl.OnItemChanged(BaseItem item)
        {
            if (item == _selected)
            {
                ApplyPanels();
            }
            RefreshStrip();
        }

        void IItemHostControl.OnItemVisibleChanged(BaseItem item)
        {
            RefreshStrip();
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            int stripHeight = _strip.LayoutTabs(ClientSize.Width);
            _strip.Bounds = new Rectangle(0, 0, ClientSize.Width, stripHeight);
            Rectangle page = new Rectangle(0, stripHeight, ClientSize.Width, Math.Max(0, ClientSize.Height - stripHeight));
            foreach (Control control in Controls)
            {
                if (control != _strip)
                {
                    control.Bounds = page;
                }
            }
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            if (e.Control != _strip)
            {
                e.Control.Dock = DockStyle.None;
                e.Control.VisibleChanged += new EventHandler(EventHandler_Page_VisibleChanged);
                if (!_applying)
                {
                    ApplyPanels();
                }
            }
            base.OnControlAdded(e);
        }

        protected override void OnControlRemoved(ControlEventArgs e)
        {
            e.Control.VisibleChanged -= new EventHandler(EventHandler_Page_VisibleChanged);
            base.OnControlRemoved(e);
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            RefreshStrip();
        }

        #endregion
    }

    /// <summary>Draws the tabs of a SuperTabControl and turns clicks and drags into selection, closing and moving.</summary>
    internal class SuperTabStrip : Control
    {
        private const int CloseSize = 12;

        private readonly SuperTabControl _owner;
        private readonly List<KeyValuePair<SuperTabItem, Rectangle>> _tabs = new List<KeyValuePair<SuperTabItem, Rectangle>>();
        private readonly ToolTip _toolTip = new ToolTip();
        private SuperTabItem _hot;
        private SuperTabItem _pressedClose;
        private SuperTabItem _dragged;
        private SuperTabItem _lastTarget;
        private string _shownTip;

        public SuperTabStrip(SuperTabControl owner)
        {
            _owner = owner;
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw, true);
            TabStop = false;
        }

        private bool ShowsClose(SuperTabItem tab)
        {
            return _owner.CloseButtonOnTabsVisible && tab.CloseButtonVisible
                && (_owner.CloseButtonOnTabsAlwaysDisplayed || tab == _owner.SelectedTab || tab == _hot);
        }

        private bool ReservesClose(SuperTabItem tab)
        {
            return _owner.CloseButtonOnTabsVisible && tab.CloseButtonVisible;
        }

        /// <summary>Places the visible tabs in the given width and returns the height the strip needs.</summary>
        internal int LayoutTabs(int width)
        {
            _tabs.Clear();
            List<SuperTabItem> visible = new List<SuperTabItem>();
            int height = Math.Max(_owner.TabFont.Height, _owner.SelectedTabFont.Height) + 8;
            foreach (BaseItem item in _owner.Tabs)
            {
                SuperTabItem tab = item as SuperTabItem;
                if (tab != null && tab.Visible)
                {
                    visible.Add(tab);
                    if (tab.Image != null)
                    {
                        height = Math.Max(height, tab.Image.Height + 6);
                    }
                }
            }
            if (_owner.FixedTabSize.Height > 0)
            {
                height = _owner.FixedTabSize.Height;
            }
            List<int> widths = new List<int>();
            int total = 0;
            foreach (SuperTabItem tab in visible)
            {
                int w = _owner.FixedTabSize.Width;
                if (w <= 0)
                {
                    Font font = tab == _owner.SelectedTab ? _owner.SelectedTabFont : _owner.TabFont;
                    w = TextRenderer.MeasureText(tab.Text, font).Width + 12;
                    if (tab.Image != null)
                    {
                        w += tab.Image.Width + 4;
                    }
                    if (ReservesClose(tab))
                    {
                        w += CloseSize + 4;
                    }
                }
                widths.Add(w);
                total += w + _owner.TabHorizontalSpacing;
            }
            bool multiLine = _owner.TabLayoutType == eSuperTabLayoutType.MultiLine || _owner.TabLayoutType == eSuperTabLayoutType.MultiLineFit;
            if (!multiLine && total > width && total > 0)
            {
                // One line: the tabs shrink to fit.
                for (int i = 0; i < widths.Count; i++)
                {
                    widths[i] = Math.Max(24, widths[i] * width / total);
                }
            }
            int x = 2;
            int y = 2;
            for (int i = 0; i < visible.Count; i++)
            {
                if (multiLine && x > 2 && x + widths[i] > width)
                {
                    x = 2;
                    y += height + _owner.TabVerticalSpacing;
                }
                _tabs.Add(new KeyValuePair<SuperTabItem, Rectangle>(visible[i], new Rectangle(x, y, widths[i], height)));
                x += widths[i] + _owner.TabHorizontalSpacing;
            }
            Invalidate();
            return y + height + 1;
        }

        private Rectangle CloseBounds(Rectangle tab)
        {
            return new Rectangle(tab.Right - CloseSize - 4, tab.Top + (tab.Height - CloseSize) / 2, CloseSize, CloseSize);
        }

        private SuperTabItem TabAt(Point p, out Rectangle bounds)
        {
            foreach (KeyValuePair<SuperTabItem, Rectangle> pair in _tabs)
            {
                if (pair.Value.Contains(p))
                {
                    bounds = pair.Value;
                    return pair.Key;
                }
            }
            bounds = Rectangle.Empty;
            return null;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            using (Pen line = new Pen(SystemColors.ControlDark))
            {
                g.DrawLine(line, 0, Height - 1, Width, Height - 1);
                foreach (KeyValuePair<SuperTabItem, Rectangle> pair in _tabs)
                {
                    SuperTabItem tab = pair.Key;
                    Rectangle r = pair.Value;
                    bool selected = tab == _owner.SelectedTab;
                    Color back = selected ? SystemColors.Window : tab == _hot ? SystemColors.ControlLightLight : SystemColors.Control;
                    using (Brush brush = new SolidBrush(back))
                    {
                        g.FillRectangle(brush, r);
                    }
                    g.DrawRectangle(line, r.X, r.Y, r.Width - 1, r.Height - (selected ? 0 : 1));
                    int x = r.X + 6;
                    if (tab.Image != null)
                    {
                        g.DrawImage(tab.Image, x, r.Y + (r.Height - tab.Image.Height) / 2, tab.Image.Width, tab.Image.Height);
                        x += tab.Image.Width + 4;
                    }
                    Color textColor = selected ? tab.TabColor.Default.Selected.Text : tab.TabColor.Default.Normal.Text;
                    if (textColor.IsEmpty)
                    {
                        textColor = tab.Enabled ? ForeColor : SystemColors.GrayText;
                    }
                    int textRight = ReservesClose(tab) ? CloseBounds(r).Left - 2 : r.Right - 4;
                    TextRenderer.DrawText(g, tab.Text, selected ? _owner.SelectedTabFont : _owner.TabFont,
                        new Rectangle(x, r.Y, Math.Max(0, textRight - x), r.Height), textColor,
                        TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
                    if (ShowsClose(tab))
                    {
                        Rectangle c = CloseBounds(r);
                        using (Pen cross = new Pen(ForeColor, 1.5f))
                        {
                            g.DrawLine(cross, c.Left + 2, c.Top + 2, c.Right - 2, c.Bottom - 2);
                            g.DrawLine(cross, c.Right - 2, c.Top + 2, c.Left + 2, c.Bottom - 2);
                        }
                    }
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Rectangle bounds;
            SuperTabItem tab = TabAt(e.Location, out bounds);
            _dragged = null;
            _lastTarget = null;
            if (tab == null || e.Button != MouseButtons.Left)
            {
                return;
            }
            if (ShowsClose(tab) && CloseBounds(bounds).Contains(e.Location))
            {
                _pressedClose = tab;
                return;
            }
            _owner.SelectTab(tab, eEventSource.Mouse);
            _dragged = tab;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Rectangle bounds;
            SuperTabItem tab = TabAt(e.Location, out bounds);
            if (tab != _hot)
            {
                _hot = tab;
                Invalidate();
                string tip = tab == null ? null : tab.Tooltip;
                if (tip != _shownTip)
                {
                    _shownTip = tip;
                    _toolTip.SetToolTip(this, string.IsNullOrEmpty(tip) ? null : tip);
                }
            }
            if (_dragged != null && e.Button == MouseButtons.Left && _owner.ReorderTabsEnabled
                && tab != null && tab != _dragged && tab != _lastTarget)
            {
                _lastTarget = tab;
                _owner.MoveTab(_dragged, tab, e.X < bounds.Left + bounds.Width / 2);
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            _hot = null;
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            SuperTabItem pressed = _pressedClose;
            _pressedClose = null;
            _dragged = null;
            Rectangle bounds;
            SuperTabItem tab = TabAt(e.Location, out bounds);
            if (pressed != null && tab == pressed && CloseBounds(bounds).Contains(e.Location))
            {
                _owner.CloseTab(pressed);
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            _owner.RaiseTabStripMouseClick(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _toolTip.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
