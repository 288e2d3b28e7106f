// Stand-in for the DevComponents DotNetBar library: the Bar, shown as a WinForms MenuStrip, ToolStrip or StatusStrip.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>
    /// A menu bar (MenuBar), status bar (BarType StatusBar), tool bar, or a dock bar (LayoutType
    /// DockContainer) that shows the Control of its selected DockContainerItem under a caption.
    /// </summary>
    [ToolboxItem(true)]
    public class Bar : Control, ISupportInitialize, IItemHostControl
    {
        #region Fields

        private readonly ControlRootItem _root;
        private ToolStrip _strip;
        private int _initCount;
        private bool _rebuildPending;
        private bool _menuBar;
        private eBarType _barType;
        private eLayoutType _layoutType;
        private eGrabHandleStyle _grabHandleStyle;
        private bool _wantVisible = true;
        private bool _autoHide;
        private DockContainerItem _selectedDockItem;

        #endregion

        #region Constructor

        public Bar()
        {
            _root = new ControlRootItem(this);
            Style = eDotNetBarStyle.OfficeXP;
            CanCustomize = true;
            CanUndock = true;
            RoundCorners = true;
        }

        #endregion

        #region Properties

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public SubItemsCollection Items
        {
            get { return _root.SubItems; }
        }

        /// <summary>The bar is the form's main menu.</summary>
        public bool MenuBar
        {
            get { return _menuBar; }
            set
            {
                _menuBar = value;
                RebuildStrip();
            }
        }

        public eBarType BarType
        {
            get { return _barType; }
            set
            {
                _barType = value;
                RebuildStrip();
            }
        }

        public eLayoutType LayoutType
        {
            get { return _layoutType; }
            set
            {
                _layoutType = value;
                RebuildStrip();
            }
        }

        /// <summary>ResizeHandle gives a status bar its sizing grip.</summary>
        public eGrabHandleStyle GrabHandleStyle
        {
            get { return _grabHandleStyle; }
            set
            {
                _grabHandleStyle = value;
                StatusStrip status = _strip as StatusStrip;
                if (status != null)
                {
                    status.SizingGrip = value == eGrabHandleStyle.ResizeHandle;
                }
            }
        }

        /// <summary>An auto-hidden bar is not shown in its dock site.</summary>
        public bool AutoHide
        {
            get { return _autoHide; }
            set
            {
                // Here an auto-hidden bar is only hidden, and its dock site lays out again.
                // DotNetBar instead collapses the bar to a tab at the edge of its dock site, and
                // that tab slides the bar back out.
                if (_autoHide != value)
                {
                    _autoHide = value;
                    base.SetVisibleCore(_wantVisible && !_autoHide);
                    if (Parent != null)
                    {
                        Parent.PerformLayout();
                    }
                }
            }
        }

        /// <summary>
        /// In this stub, all of these settings except AutoSyncBarCaption are only stored and change
        /// nothing, because nothing here reads them. In DotNetBar, many of them govern docking,
        /// tabs, customizing, spacing or painting.
        /// </summary>
        public bool AntiAlias { get; set; }
        public bool AutoCreateCaptionMenu { get; set; }
        public int AutoHideAnimationTime { get; set; }
        public bool AutoSyncBarCaption { get; set; }
        public bool CanAutoHide { get; set; }
        public bool CanCustomize { get; set; }
        public bool CanDockBottom { get; set; }
        public bool CanDockLeft { get; set; }
        public bool CanDockRight { get; set; }
        public bool CanDockTab { get; set; }
        public bool CanDockTop { get; set; }
        public bool CanReorderTabs { get; set; }
        public bool CanUndock { get; set; }
        public bool CloseSingleTab { get; set; }
        public int DockLine { get; set; }
        public eTabStripAlignment DockTabAlignment { get; set; }
        public int ItemSpacing { get; set; }
        public bool RoundCorners { get; set; }
        public bool SaveLayoutChanges { get; set; }
        public bool Stretch { get; set; }
        public eDotNetBarStyle Style { get; set; }

        /// <summary>True when the bar wants to be shown in its dock site (visible and not auto-hidden).</summary>
        internal bool IsShownInSite
        {
            get { return _wantVisible && !_autoHide; }
        }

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
            if (_initCount == 0 && _rebuildPending)
            {
                RebuildStrip();
            }
        }

        #endregion

        #region Items

        /// <summary>Where the items of this bar are shown.</summary>
        private ItemHost Host
        {
            get
            {
                if (_layoutType == eLayoutType.DockContainer)
                {
                    return ItemHost.DockCaption;
                }
                if (_menuBar)
                {
                    return ItemHost.MenuBar;
                }
                return _barType == eBarType.StatusBar ? ItemHost.StatusBar : ItemHost.ToolBar;
            }
        }

        /// <summary>Makes the strip of the kind this bar needs: a caption strip on top for a dock bar, else a strip filling the bar.</summary>
        private void EnsureStrip()
        {
            ItemHost host = Host;
            Type wanted = host == ItemHost.MenuBar ? typeof(MenuStrip) : host == ItemHost.StatusBar ? typeof(StatusStrip) : typeof(ToolStrip);
            if (_strip == null || _strip.GetType() != wanted)
            {
                if (_strip != null)
                {
                    _strip.Items.Clear();
                    Controls.Remove(_strip);
                    _strip.Dispose();
                }
                _strip = (ToolStrip)Activator.CreateInstance(wanted);
                _strip.GripStyle = ToolStripGripStyle.Hidden;
                _strip.TabStop = false;
                _strip.Layout += new LayoutEventHandler(EventHandler_Strip_Layout);
                Controls.Add(_strip);
            }
            StatusStrip status = _strip as StatusStrip;
            if (status != null)
            {
                status.SizingGrip = _grabHandleStyle == eGrabHandleStyle.ResizeHandle;
            }
            bool caption = host == ItemHost.DockCaption;
            _strip.CanOverflow = !caption;
            _strip.AutoSize = caption;
            _strip.Dock = caption ? DockStyle.Top : DockStyle.Fill;
        }

        /// <summary>Shows the items anew in the strip.</summary>
        private void RebuildStrip()
        {
            if (_initCount > 0)
            {
                _rebuildPending = true;
                return;
            }
            _rebuildPending = false;
            EnsureStrip();
            ItemHost host = Host;
            _strip.SuspendLayout();
            _strip.Items.Clear();
            foreach (BaseItem item in Items)
            {
                item.AppendViews(_strip.Items, host);
            }
            _strip.ResumeLayout(true);
            SyncHeight();
            PerformLayout();
        }

        /// <summary>A menu, tool or status bar is as high as its strip.</summary>
        private void SyncHeight()
        {
            if (_strip == null || _layoutType == eLayoutType.DockContainer || Dock == DockStyle.Left || Dock == DockStyle.Right || Dock == DockStyle.Fill)
            {
                return;
            }
            int height = _strip.GetPreferredSize(new Size(Width, 0)).Height;
            if (height > 0 && height != Height)
            {
                Height = height;
            }
        }

        private void EventHandler_Strip_Layout(object sender, LayoutEventArgs e)
        {
            SyncHeight();
        }

        void IItemHostControl.OnItemsChanged()
        {
            RebuildStrip();
        }

        void IItemHostControl.OnItemChanged(BaseItem item)
        {
            if (_layoutType == eLayoutType.DockContainer)
            {
                PerformLayout();
            }
        }

        void IItemHostControl.OnItemVisibleChanged(BaseItem item)
        {
            if (_layoutType == eLayoutType.DockContainer)
            {
                PerformLayout();
            }
        }

        #endregion

        #region Dock container

        /// <summary>Shows the control of the given dock item.</summary>
        internal void SelectDockItem(DockContainerItem item)
        {
            _selectedDockItem = item;
            PerformLayout();
        }

        /// <summary>The shown dock item: the one last selected while visible, else the first visible one.</summary>
        private DockContainerItem SelectedDockItem
        {
            get
            {
                if (_selectedDockItem != null && _selectedDockItem.Visible && Items.Contains(_selectedDockItem))
                {
                    return _selectedDockItem;
                }
                foreach (BaseItem item in Items)
                {
                    DockContainerItem dock = item as DockContainerItem;
                    if (dock != null && dock.Visible)
                    {
                        return dock;
                    }
                }
                return null;
            }
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            if (_layoutType != eLayoutType.DockContainer)
            {
                return;
            }
            DockContainerItem selected = SelectedDockItem;
            Rectangle content = ClientRectangle;
            if (_strip != null)
            {
                content = new Rectangle(content.X, _strip.Bottom, content.Width, Math.Max(0, content.Height - _strip.Bottom));
            }
            foreach (BaseItem item in Items)
            {
                DockContainerItem dock = item as DockContainerItem;
                if (dock == null || dock.Control == null)
                {
                    continue;
                }
                if (dock.Control.Parent != this)
                {
                    Controls.Add(dock.Control);
                }
                ToolStripButton caption = dock._view as ToolStripButton;
                if (caption != null)
                {
                    caption.Checked = dock == selected;
                }
                if (dock == selected)
                {
                    dock.Control.Bounds = content;
                    dock.Control.Visible = true;
                    if (AutoSyncBarCaption)
                    {
                        Text = dock.Text;
                    }
                }
                else
                {
                    dock.Control.Visible = false;
                }
            }
        }

        #endregion

        #region Visibility

        protected override void SetVisibleCore(bool value)
        {
            _wantVisible = value;
            base.SetVisibleCore(value && !_autoHide);
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Parent is DockSite)
            {
                Parent.PerformLayout();
            }
        }

        protected override void OnDockChanged(EventArgs e)
        {
            base.OnDockChanged(e);
            SyncHeight();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            SyncHeight();
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (_strip == null)
            {
                RebuildStrip();
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && _strip != null)
            {
                // The views belong to the items, so the strip lets go of them first.
                _strip.Items.Clear();
            }
            base.Dispose(disposing);
        }
    }
}
