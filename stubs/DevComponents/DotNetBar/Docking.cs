// Stand-in for the DevComponents DotNetBar library: the dock manager, dock sites and their layout descriptions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>
    /// Holds the dock sites of a form or user control, the stored layout and the shortcuts that
    /// go to a focused text editor before the menu.
    /// </summary>
    public class DotNetBarManager : Component
    {
        /// <summary>Handler of ButtonItem.PopupOpen.</summary>
        public delegate void PopupOpenEventHandler(object sender, EventArgs e);

        private static readonly List<WeakReference> _managers = new List<WeakReference>();

        private readonly ArrayList _autoDispatchShortcuts = new ArrayList();
        private readonly ColorScheme _colorScheme = new ColorScheme();
        private string _layoutDefinition = string.Empty;

        public DotNetBarManager()
        {
            lock (_managers)
            {
                _managers.Add(new WeakReference(this));
            }
        }

        public DotNetBarManager(IContainer container) : this()
        {
            if (container != null)
            {
                container.Add(this);
            }
        }

        /// <summary>Shortcuts (eShortcut) that a focused text editor gets before the menu items.</summary>
        public ArrayList AutoDispatchShortcuts
        {
            get { return _autoDispatchShortcuts; }
        }

        public ColorScheme ColorScheme
        {
            get { return _colorScheme; }
        }

        /// <summary>The layout as XML. The stand-in keeps the docking of its sites and gives back the last value set.</summary>
        public string LayoutDefinition
        {
            get { return _layoutDefinition; }
            set { _layoutDefinition = value ?? string.Empty; }
        }

        public DockSite TopDockSite { get; set; }
        public DockSite BottomDockSite { get; set; }
        public DockSite LeftDockSite { get; set; }
        public DockSite RightDockSite { get; set; }
        public DockSite FillDockSite { get; set; }
        public DockSite ToolbarTopDockSite { get; set; }
        public DockSite ToolbarBottomDockSite { get; set; }
        public DockSite ToolbarLeftDockSite { get; set; }
        public DockSite ToolbarRightDockSite { get; set; }
        public bool EnableFullSizeDock { get; set; }
        public string LicenseKey { get; set; }
        public Form ParentForm { get; set; }
        public UserControl ParentUserControl { get; set; }
        public eDotNetBarStyle Style { get; set; }

        /// <summary>True when the key is an auto-dispatched shortcut and a text editor has the focus.</summary>
        internal static bool IsDispatchedToEditor(Keys keyData)
        {
            if (!IsTextEditor(FocusedControl()))
            {
                return false;
            }
            lock (_managers)
            {
                foreach (WeakReference reference in _managers)
                {
                    DotNetBarManager manager = reference.Target as DotNetBarManager;
                    if (manager == null)
                    {
                        continue;
                    }
                    foreach (object shortcut in manager._autoDispatchShortcuts)
                    {
                        if (shortcut is eShortcut && ShortcutsCollection.ToKeys((eShortcut)shortcut) == keyData)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        private static Control FocusedControl()
        {
            Control control = Form.ActiveForm;
            while (control is ContainerControl && ((ContainerControl)control).ActiveControl != null)
            {
                control = ((ContainerControl)control).ActiveControl;
            }
            return control;
        }

        private static bool IsTextEditor(Control control)
        {
            return control is TextBoxBase || control is UpDownBase
                || (control is ComboBox && ((ComboBox)control).DropDownStyle != ComboBoxStyle.DropDownList);
        }

        protected override void Dispose(bool disposing)
        {
            lock (_managers)
            {
                _managers.RemoveAll(r => r.Target == null || r.Target == this);
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// A docked area holding bars. It lays out its shown bars as its DocumentDockContainer says
    /// (stacked for Vertical, side by side for Horizontal) and, docked at an edge, takes the room
    /// they need or none when all are hidden.
    /// </summary>
    [ToolboxItem(false)]
    public class DockSite : Control
    {
        private DocumentDockContainer _documentDockContainer;

        public DockSite()
        {
            BackColor2 = Color.Empty;
        }

        public Color BackColor2 { get; set; }

        public DocumentDockContainer DocumentDockContainer
        {
            get { return _documentDockContainer; }
            set
            {
                _documentDockContainer = value;
                PerformLayout();
            }
        }

        /// <summary>The bars in layout order with their stored sizes.</summary>
        private List<KeyValuePair<Bar, Size>> BarsInOrder()
        {
            List<KeyValuePair<Bar, Size>> bars = new List<KeyValuePair<Bar, Size>>();
            if (_documentDockContainer != null)
            {
                foreach (DocumentBaseContainer container in _documentDockContainer.Documents)
                {
                    DocumentBarContainer barContainer = container as DocumentBarContainer;
                    if (barContainer != null && barContainer.Bar != null && barContainer.Bar.Parent == this)
                    {
                        bars.Add(new KeyValuePair<Bar, Size>(barContainer.Bar, new Size(barContainer.Width, barContainer.Height)));
                    }
                }
            }
            foreach (Control control in Controls)
            {
                Bar bar = control as Bar;
                if (bar != null && !bars.Exists(p => p.Key == bar))
                {
                    bars.Add(new KeyValuePair<Bar, Size>(bar, bar.Size));
                }
            }
            return bars;
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            List<KeyValuePair<Bar, Size>> shown = BarsInOrder().FindAll(p => p.Key.IsShownInSite);
            bool vertical = _documentDockContainer != null && _documentDockContainer.Orientation == eOrientation.Vertical;

            // An edge site takes the room its widest (or highest) shown bar asks for.
            if (Dock == DockStyle.Left || Dock == DockStyle.Right)
            {
                int width = 0;
                foreach (KeyValuePair<Bar, Size> pair in shown)
                {
                    width = Math.Max(width, pair.Value.Width);
                }
                if (Width != width)
                {
                    Width = width;
                }
            }
            else if (Dock == DockStyle.Top || Dock == DockStyle.Bottom)
            {
                int height = 0;
                foreach (KeyValuePair<Bar, Size> pair in shown)
                {
                    height = Math.Max(height, pair.Value.Height);
                }
                if (Height != height)
                {
                    Height = height;
                }
            }
            if (shown.Count == 0)
            {
                return;
            }

            // The room is shared in proportion to the stored sizes.
            Rectangle area = ClientRectangle;
            int total = 0;
            foreach (KeyValuePair<Bar, Size> pair in shown)
            {
                total += Math.Max(1, vertical ? pair.Value.Height : pair.Value.Width);
            }
            int offset = 0;
            for (int i = 0; i < shown.Count; i++)
            {
                int share = Math.Max(1, vertical ? shown[i].Value.Height : shown[i].Value.Width);
                int room = vertical ? area.Height : area.Width;
                int length = i == shown.Count - 1 ? room - offset : room * share / total;
                shown[i].Key.Bounds = vertical
                    ? new Rectangle(area.X, area.Y + offset, area.Width, length)
                    : new Rectangle(area.X + offset, area.Y, length, area.Height);
                offset += length;
            }
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            PerformLayout();
        }

        protected override void OnControlRemoved(ControlEventArgs e)
        {
            base.OnControlRemoved(e);
            PerformLayout();
        }
    }

    /// <summary>A part of a dock site's layout.</summary>
    public abstract class DocumentBaseContainer
    {
    }

    /// <summary>The parts of a dock site, laid out in a row (Horizontal) or a column (Vertical).</summary>
    public class DocumentDockContainer : DocumentBaseContainer
    {
        public DocumentDockContainer()
        {
            Documents = new List<DocumentBaseContainer>();
        }

        public DocumentDockContainer(DocumentBaseContainer[] documents, eOrientation orientation)
        {
            Documents = new List<DocumentBaseContainer>(documents);
            Orientation = orientation;
        }

        internal List<DocumentBaseContainer> Documents { get; private set; }
        internal eOrientation Orientation { get; private set; }
    }

    /// <summary>A bar in a dock site's layout with its size.</summary>
    public class DocumentBarContainer : DocumentBaseContainer
    {
        public DocumentBarContainer(Bar bar, int width, int height)
        {
            Bar = bar;
            Width = width;
            Height = height;
        }

        internal Bar Bar { get; private set; }
        internal int Width { get; private set; }
        internal int Height { get; private set; }
    }
}
