// Stand-in for the DevComponents DotNetBar library: ButtonX, a WinForms Button that can open its sub-items as a popup.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>
    /// A button. With sub-items, ShowSubItems and AutoExpandOnClick a click opens them as a
    /// popup below the button (PopupShowing is raised first) instead of raising Click.
    /// </summary>
    [ToolboxItem(true)]
    public class ButtonX : Button, IItemHostControl
    {
        private readonly ControlRootItem _root;
        private Image _image;
        private Size _imageFixedSize = Size.Empty;
        private eImagePosition _imagePosition;
        private ShapeDescriptor _shape;
        private ToolStripDropDown _popup;

        public ButtonX()
        {
            _root = new ControlRootItem(this);
            TextImageRelation = TextImageRelation.ImageBeforeText;
            Style = eDotNetBarStyle.OfficeXP;
            ThemeAware = true;
            ShowSubItems = true;
        }

        /// <summary>Raised before the sub-items are shown.</summary>
        public event EventHandler PopupShowing;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public SubItemsCollection SubItems
        {
            get { return _root.SubItems; }
        }

        /// <summary>The image on the button, shown in ImageFixedSize when that is set.</summary>
        public new Image Image
        {
            get { return _image; }
            set
            {
                _image = value;
                UpdateImage();
            }
        }

        public Size ImageFixedSize
        {
            get { return _imageFixedSize; }
            set
            {
                _imageFixedSize = value;
                UpdateImage();
            }
        }

        public eImagePosition ImagePosition
        {
            get { return _imagePosition; }
            set
            {
                _imagePosition = value;
                switch (value)
                {
                    case eImagePosition.Right: TextImageRelation = TextImageRelation.TextBeforeImage; break;
                    case eImagePosition.Top: TextImageRelation = TextImageRelation.ImageAboveText; break;
                    case eImagePosition.Bottom: TextImageRelation = TextImageRelation.TextAboveImage; break;
                    default: TextImageRelation = TextImageRelation.ImageBeforeText; break;
                }
            }
        }

        /// <summary>An EllipticalShapeDescriptor makes the button round.</summary>
        public ShapeDescriptor Shape
        {
            get { return _shape; }
            set
            {
                _shape = value;
                UpdateShape();
            }
        }

        public bool AutoExpandOnClick { get; set; }
        public bool ShowSubItems { get; set; }
        /// <summary>
        /// Style and ThemeAware are only stored here, so the button is drawn as a plain WinForms
        /// Button whatever they hold, unlike DotNetBar, which renders the button by its style.
        /// </summary>
        public eDotNetBarStyle Style { get; set; }
        public bool ThemeAware { get; set; }

        private void UpdateImage()
        {
            if (_image != null && !_imageFixedSize.IsEmpty && _image.Size != _imageFixedSize)
            {
                base.Image = new Bitmap(_image, _imageFixedSize);
            }
            else
            {
                base.Image = _image;
            }
        }

        private void UpdateShape()
        {
            // Only an elliptical descriptor sets the Region in this stub; any other non-null
            // descriptor leaves the Region as it was, unlike DotNetBar, which draws the button in
            // the shape the descriptor gives.
            if (_shape is EllipticalShapeDescriptor && Width > 0 && Height > 0)
            {
                GraphicsPath path = new GraphicsPath();
                path.AddEllipse(0, 0, Width, Height);
                Region = new Region(path);
            }
            else if (_shape == null)
            {
                Region = null;
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            UpdateShape();
        }

        private bool HasPopup
        {
            get
            {
                if (!ShowSubItems)
                {
                    return false;
                }
                foreach (BaseItem item in SubItems)
                {
                    if (item.Visible)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        protected override void OnClick(EventArgs e)
        {
            if (AutoExpandOnClick && HasPopup)
            {
                ShowPopup();
                return;
            }
            base.OnClick(e);
        }

        /// <summary>Shows the sub-items in a drop-down below the button.</summary>
        private void ShowPopup()
        {
            EventHandler handler = PopupShowing;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
            if (_popup == null)
            {
                _popup = new ToolStripDropDown();
            }
            FillPopup();
            _popup.Show(this, new Point(0, Height));
            foreach (BaseItem item in SubItems)
            {
                TextBoxItem textBox = item as TextBoxItem;
                if (textBox != null && textBox.Visible)
                {
                    textBox.TextBox.Focus();
                    break;
                }
            }
        }

        private void FillPopup()
        {
            _popup.Items.Clear();
            foreach (BaseItem item in SubItems)
            {
                item.AppendViews(_popup.Items, ItemHost.DropDown);
            }
        }

        void IItemHostControl.OnItemsChanged()
        {
            if (_popup != null && _popup.Visible)
            {
                FillPopup();
            }
        }

        void IItemHostControl.OnItemChanged(BaseItem item)
        {
        }

        void IItemHostControl.OnItemVisibleChanged(BaseItem item)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _popup != null)
            {
                _popup.Items.Clear();
                _popup.Dispose();
                _popup = null;
            }
            base.Dispose(disposing);
        }
    }
}
