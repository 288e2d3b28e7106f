// Stand-in for the DevComponents DotNetBar library: the item kinds (button, label, progress bar, container, text box, dock container).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.Editors;

namespace DevComponents.DotNetBar
{
    /// <summary>An item whose sub-items open as a drop-down; PopupOpen is raised before they are shown.</summary>
    public class PopupItem : BaseItem
    {
        public PopupItem()
        {
            PopupAnimation = ePopupAnimation.SystemDefault;
        }

        /// <summary>
        /// Only stored in this stub, unlike DotNetBar, which uses it to choose how the popup opens.
        /// </summary>
        public ePopupAnimation PopupAnimation { get; set; }

        /// <summary>Raised before the sub-items are shown; handlers may fill or change SubItems.</summary>
        public event DotNetBarManager.PopupOpenEventHandler PopupOpen;

        /// <summary>Raised after the drop-down closed.</summary>
        public event EventHandler PopupClose;

        internal override void OnPopupOpening()
        {
            DotNetBarManager.PopupOpenEventHandler handler = PopupOpen;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        internal override void OnPopupClosed()
        {
            EventHandler handler = PopupClose;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// A button: a menu item in menus and drop-downs, a tool button in tool bars (with a drop-down
    /// when it has sub-items).
    /// </summary>
    public class ButtonItem : PopupItem
    {
        private bool _checked;
        private Image _image;
        private Size _imageFixedSize = Size.Empty;
        private Image _scaledImage;
        private bool _fontBold;
        private Color _foreColor = Color.Empty;
        private eButtonStyle _buttonStyle;

        public ButtonItem()
        {
        }

        public ButtonItem(string name)
        {
            Name = name;
        }

        public bool Checked
        {
            get { return _checked; }
            set
            {
                _checked = value;
                OnAppearanceChanged();
            }
        }

        public Image Image
        {
            get { return _image; }
            set
            {
                _image = value;
                _scaledImage = null;
                OnAppearanceChanged();
            }
        }

        /// <summary>Size the image is shown in; empty shows it as it is.</summary>
        public Size ImageFixedSize
        {
            get { return _imageFixedSize; }
            set
            {
                _imageFixedSize = value;
                _scaledImage = null;
                OnAppearanceChanged();
            }
        }

        public eButtonStyle ButtonStyle
        {
            get { return _buttonStyle; }
            set
            {
                _buttonStyle = value;
                OnAppearanceChanged();
            }
        }

        /// <summary>
        /// Only stored in this stub: UpdateView takes the text colour from ForeColor alone.
        /// DotNetBar colours the button by this colour table.
        /// </summary>
        public eButtonColor ColorTable { get; set; }

        public bool FontBold
        {
            get { return _fontBold; }
            set
            {
                _fontBold = value;
                OnAppearanceChanged();
            }
        }

        /// <summary>
        /// Only stored in this stub: UpdateView sets bold from FontBold alone. DotNetBar also makes
        /// the text bold while the mouse is over the item.
        /// </summary>
        public bool HotFontBold { get; set; }

        public Color ForeColor
        {
            get { return _foreColor; }
            set
            {
                _foreColor = value;
                OnAppearanceChanged();
            }
        }

        internal override ToolStripItem CreateView(ItemHost host)
        {
            if (host == ItemHost.MenuBar || host == ItemHost.DropDown)
            {
                return new MenuItemView { Item = this };
            }
            if (SubItems.Count > 0)
            {
                return new ToolStripDropDownButton();
            }
            return new ToolStripButton();
        }

        internal override bool NeedsNewView()
        {
            if (_view == null || _viewHost == ItemHost.MenuBar || _viewHost == ItemHost.DropDown)
            {
                return false;
            }
            return (SubItems.Count > 0) != (_view is ToolStripDropDownButton);
        }

        internal override void UpdateView()
        {
            base.UpdateView();
            if (_view == null)
            {
                return;
            }
            _view.Image = ShownImage;
            _view.ImageScaling = ToolStripItemImageScaling.None;
            bool inMenu = _viewHost == ItemHost.MenuBar || _viewHost == ItemHost.DropDown;
            if (inMenu || _buttonStyle == eButtonStyle.ImageAndText || ShownImage == null)
            {
                _view.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            }
            else
            {
                _view.DisplayStyle = ToolStripItemDisplayStyle.Image;
                if (string.IsNullOrEmpty(Tooltip))
                {
                    _view.ToolTipText = Text;
                }
            }
            _view.ForeColor = _foreColor.IsEmpty ? SystemColors.ControlText : _foreColor;
            if (_fontBold != _view.Font.Bold)
            {
                _view.Font = new Font(_view.Font, _fontBold ? FontStyle.Bold : FontStyle.Regular);
            }
            ToolStripMenuItem menuItem = _view as ToolStripMenuItem;
            if (menuItem != null)
            {
                menuItem.Checked = _checked;
                ((MenuItemView)menuItem).SetShortcut(Shortcuts.Count > 0 ? ShortcutsCollection.ToKeys(Shortcuts[0]) : Keys.None);
            }
            ToolStripButton button = _view as ToolStripButton;
            if (button != null)
            {
                button.Checked = _checked;
            }
        }

        /// <summary>The image in ImageFixedSize, made once per image.</summary>
        private Image ShownImage
        {
            get
            {
                if (_image == null || _imageFixedSize.IsEmpty || _image.Size == _imageFixedSize)
                {
                    return _image;
                }
                if (_scaledImage == null)
                {
                    _scaledImage = new Bitmap(_image, _imageFixedSize);
                }
                return _scaledImage;
            }
        }
    }

    /// <summary>
    /// The menu item that shows a ButtonItem. Its shortcut runs the item (the PopupOpen of its
    /// menus raised first, from the outermost), except that keys that a DotNetBarManager
    /// dispatches go to a focused text editor first.
    /// </summary>
    internal class MenuItemView : ToolStripMenuItem
    {
        private Keys _shortcut;

        /// <summary>The item this view shows.</summary>
        internal BaseItem Item;

        internal void SetShortcut(Keys keys)
        {
            if (keys == _shortcut)
            {
                return;
            }
            _shortcut = keys;
            try
            {
                ShortcutKeys = keys;
            }
            catch (InvalidEnumArgumentException)
            {
                ShortcutKeys = Keys.None;
            }
            ShortcutKeyDisplayString = keys == Keys.None ? null : new KeysConverter().ConvertToString(keys);
        }

        protected override bool ProcessCmdKey(ref Message m, Keys keyData)
        {
            if (DotNetBarManager.IsDispatchedToEditor(keyData))
            {
                return false;
            }
            if (keyData == _shortcut && Item != null && IsOnWindowOf(m))
            {
                // the menus' PopupOpen handlers set what is enabled, as when they are opened
                OpenMenus(Item.Parent);
            }
            return base.ProcessCmdKey(ref m, keyData);
        }

        /// <summary>Whether this menu item is on the window that got the key.</summary>
        private bool IsOnWindowOf(Message m)
        {
            ToolStripItem top = this;
            while (top.OwnerItem != null)
            {
                top = top.OwnerItem;
            }
            Control source = Control.FromHandle(m.HWnd);
            return source != null && top.Owner != null && top.Owner.TopLevelControl == source.TopLevelControl;
        }

        private static void OpenMenus(BaseItem menu)
        {
            if (menu != null)
            {
                OpenMenus(menu.Parent);
                menu.OnPopupOpening();
            }
        }
    }

    /// <summary>A text label; in a status bar a status label with borders.</summary>
    public class LabelItem : BaseItem
    {
        private Image _image;
        private eBorderSide _borderSide;
        private eBorderType _borderType;

        public LabelItem()
        {
            SingleLineColor = SystemColors.ControlDark;
        }

        public Image Image
        {
            get { return _image; }
            set
            {
                _image = value;
                OnAppearanceChanged();
            }
        }

        public eBorderSide BorderSide
        {
            get { return _borderSide; }
            set
            {
                _borderSide = value;
                OnAppearanceChanged();
            }
        }

        public eBorderType BorderType
        {
            get { return _borderType; }
            set
            {
                _borderType = value;
                OnAppearanceChanged();
            }
        }

        /// <summary>
        /// Only stored in this stub: the status label draws its border in the system style, and
        /// SingleLine comes out as Flat. DotNetBar draws a single-line border in this colour.
        /// </summary>
        public Color SingleLineColor { get; set; }

        internal override ToolStripItem CreateView(ItemHost host)
        {
            ToolStripStatusLabel label = new ToolStripStatusLabel();
            label.DoubleClickEnabled = true;
            return label;
        }

        internal override void UpdateView()
        {
            base.UpdateView();
            ToolStripStatusLabel label = _view as ToolStripStatusLabel;
            if (label == null)
            {
                return;
            }
            label.Image = _image;
            label.Spring = Stretch;
            label.TextAlign = ContentAlignment.MiddleLeft;
            switch (_borderSide)
            {
                case eBorderSide.Left: label.BorderSides = ToolStripStatusLabelBorderSides.Left; break;
                case eBorderSide.Top: label.BorderSides = ToolStripStatusLabelBorderSides.Top; break;
                case eBorderSide.Right: label.BorderSides = ToolStripStatusLabelBorderSides.Right; break;
                case eBorderSide.Bottom: label.BorderSides = ToolStripStatusLabelBorderSides.Bottom; break;
                default: label.BorderSides = ToolStripStatusLabelBorderSides.None; break;
            }
            label.BorderStyle = _borderType == eBorderType.Etched ? Border3DStyle.Etched : Border3DStyle.Flat;
        }
    }

    /// <summary>A progress bar in a bar.</summary>
    public class ProgressBarItem : BaseItem
    {
        private int _minimum;
        private int _maximum = 100;
        private int _value;
        private int _step = 1;

        public ProgressBarItem()
        {
            BackStyle = new ElementStyle();
        }

        /// <summary>
        /// BackStyle and ChunkGradientAngle are only kept in this stub, since the
        /// ToolStripProgressBar is painted by the system. DotNetBar paints the bar's background and
        /// chunks by these values.
        /// </summary>
        public ElementStyle BackStyle { get; private set; }
        public float ChunkGradientAngle { get; set; }

        public int Minimum
        {
            get { return _minimum; }
            set
            {
                _minimum = value;
                if (_maximum < value)
                {
                    _maximum = value;
                }
                Value = _value;
            }
        }

        public int Maximum
        {
            get { return _maximum; }
            set
            {
                _maximum = value;
                if (_minimum > value)
                {
                    _minimum = value;
                }
                Value = _value;
            }
        }

        /// <summary>The value, kept between Minimum and Maximum.</summary>
        public int Value
        {
            get { return _value; }
            set
            {
                _value = Math.Max(_minimum, Math.Min(_maximum, value));
                OnAppearanceChanged();
            }
        }

        public int Step
        {
            get { return _step; }
            set { _step = value; }
        }

        public void PerformStep()
        {
            Value = _value + _step;
        }

        internal override ToolStripItem CreateView(ItemHost host)
        {
            return new ToolStripProgressBar();
        }

        internal override void UpdateView()
        {
            base.UpdateView();
            ToolStripProgressBar bar = _view as ToolStripProgressBar;
            if (bar == null)
            {
                return;
            }
            bar.Minimum = _minimum;
            bar.Maximum = _maximum;
            bar.Value = _value;
            bar.Step = _step;
        }
    }

    /// <summary>Groups items; they are shown in line in the bar that holds the container.</summary>
    public class ItemContainer : BaseItem
    {
        public ItemContainer()
        {
            BackgroundStyle = new ElementStyle();
        }

        public ElementStyle BackgroundStyle { get; private set; }
        public int ItemSpacing { get; set; }

        internal override ToolStripItem CreateView(ItemHost host)
        {
            return null;
        }

        /// <summary>
        /// The sub-items' views go straight into the host's item list, and the container adds no
        /// view of its own, so BackgroundStyle and ItemSpacing change nothing in this stub.
        /// DotNetBar lays the container out as one block with that background and spacing.
        /// </summary>
        internal override void AppendViews(ToolStripItemCollection target, ItemHost host)
        {
            if (!Visible)
            {
                return;
            }
            foreach (BaseItem item in SubItems)
            {
                item.AppendViews(target, host);
            }
        }

        internal override void OnSubItemsChanged()
        {
            OnStructureChanged();
        }

        internal override void OnVisibleChanged()
        {
            OnStructureChanged();
        }
    }

    /// <summary>A text box in a bar or popup, with a watermark while it is empty.</summary>
    public class TextBoxItem : BaseItem
    {
        private int _maxLength = 32767;
        private int _textBoxWidth = 64;
        private string _watermarkText = string.Empty;
        private Color _watermarkColor = SystemColors.GrayText;

        public TextBoxItem()
        {
        }

        /// <summary>The text box that shows the item.</summary>
        public TextBox TextBox
        {
            get { return (TextBox)((ToolStripControlHost)GetView(_view != null ? _viewHost : ItemHost.DropDown)).Control; }
        }

        public int MaxLength
        {
            get { return _maxLength; }
            set
            {
                _maxLength = value;
                OnAppearanceChanged();
            }
        }

        public int TextBoxWidth
        {
            get { return _textBoxWidth; }
            set
            {
                _textBoxWidth = value;
                OnAppearanceChanged();
            }
        }

        /// <summary>Shown in the empty text box while it has no focus.</summary>
        public string WatermarkText
        {
            get { return _watermarkText; }
            set
            {
                _watermarkText = value ?? string.Empty;
                OnAppearanceChanged();
            }
        }

        public Color WatermarkColor
        {
            get { return _watermarkColor; }
            set
            {
                _watermarkColor = value;
                OnAppearanceChanged();
            }
        }

        internal override ToolStripItem CreateView(ItemHost host)
        {
            EditorTextBox box = new EditorTextBox();
            box.Text = base.Text;
            box.TextChanged += new EventHandler(EventHandler_TextChanged);
            box.KeyDown += new KeyEventHandler(EventHandler_KeyDown);
            box.LostFocus += new EventHandler(EventHandler_LostFocus);
            box.Click += new EventHandler(EventHandler_TextBoxClick);
            return new ToolStripControlHost(box);
        }

        internal override void UpdateView()
        {
            ToolStripControlHost host = _view as ToolStripControlHost;
            if (host == null)
            {
                return;
            }
            EditorTextBox box = (EditorTextBox)host.Control;
            host.Name = Name;
            host.Enabled = Enabled;
            host.Available = Visible;
            host.ToolTipText = Tooltip;
            host.AutoSize = false;
            host.Size = new Size(_textBoxWidth, box.PreferredHeight);
            box.MaxLength = _maxLength;
            box.WatermarkText = _watermarkText;
            box.WatermarkColor = _watermarkColor;
            if (box.Text != base.Text)
            {
                box.Text = base.Text;
            }
            box.Invalidate();
        }

        private void EventHandler_TextChanged(object sender, EventArgs e)
        {
            string text = ((Control)sender).Text;
            if (base.Text != text)
            {
                base.Text = text;
            }
        }

        private void EventHandler_KeyDown(object sender, KeyEventArgs e)
        {
            RaiseKeyDown(e);
        }

        private void EventHandler_LostFocus(object sender, EventArgs e)
        {
            RaiseLostFocus();
        }

        private void EventHandler_TextBoxClick(object sender, EventArgs e)
        {
            RaiseClick();
        }
    }

    /// <summary>
    /// A page of a dock bar: the bar shows its Text in the caption and its Control below.
    /// </summary>
    public class DockContainerItem : BaseItem
    {
        private Control _control;

        public DockContainerItem()
        {
        }

        public Control Control
        {
            get { return _control; }
            set
            {
                _control = value;
                OnItemChanged();
            }
        }

        internal override ToolStripItem CreateView(ItemHost host)
        {
            ToolStripButton caption = new ToolStripButton();
            caption.DisplayStyle = ToolStripItemDisplayStyle.Text;
            return caption;
        }

        /// <summary>A click on the caption shows this item's control in its bar.</summary>
        protected override void OnClick(EventArgs e)
        {
            Bar bar = Parent != null ? Parent.GetOwnControl() as Bar : null;
            if (bar != null)
            {
                bar.SelectDockItem(this);
            }
            base.OnClick(e);
        }
    }
}
