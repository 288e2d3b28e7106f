// Stand-in for the DevComponents DotNetBar library: the X controls (text box, check box, combo box, group panel, progress bar, list view, combo tree) on their WinForms counterparts.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CheckBoxState = System.Windows.Forms.VisualStyles.CheckBoxState;
using DevComponents.Editors;

namespace DevComponents.DotNetBar.Controls
{
    /// <summary>
    /// A text box with a watermark shown while it is empty and unfocused, and up to two custom
    /// buttons on its right (ButtonCustom, ButtonCustom2) that raise ButtonCustomClick and
    /// ButtonCustom2Click.
    /// </summary>
    [ToolboxItem(true)]
    public class TextBoxX : TextBox
    {
        /// <summary>
        /// In this stub the Border style is only stored and never drawn. DotNetBar's TextBoxX draws
        /// the box's border from it.
        /// </summary>
        private readonly ElementStyle _border = new ElementStyle();
        private readonly InputButtonSettings _buttonCustom = new InputButtonSettings();
        private readonly InputButtonSettings _buttonCustom2 = new InputButtonSettings();
        private readonly Button _customButton = new Button();
        private readonly Button _customButton2 = new Button();
        private bool _watermarkEnabled = true;
        private string _watermarkText = string.Empty;

        public TextBoxX()
        {
            WatermarkColor = SystemColors.GrayText;
            InitButton(_customButton, _buttonCustom, EventHandler_CustomButton_Click);
            InitButton(_customButton2, _buttonCustom2, EventHandler_CustomButton2_Click);
        }

        private void InitButton(Button button, InputButtonSettings settings, EventHandler click)
        {
            button.Text = "...";
            button.Visible = false;
            button.Cursor = Cursors.Default;
            button.TabStop = false;
            button.Dock = DockStyle.Right;
            button.Width = 20;
            button.Click += click;
            settings.Changed += new EventHandler(EventHandler_ButtonSettings_Changed);
            Controls.Add(button);
        }

        public event EventHandler ButtonCustomClick;
        public event EventHandler ButtonCustom2Click;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ElementStyle Border
        {
            get { return _border; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public InputButtonSettings ButtonCustom
        {
            get { return _buttonCustom; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public InputButtonSettings ButtonCustom2
        {
            get { return _buttonCustom2; }
        }

        public bool WatermarkEnabled
        {
            get { return _watermarkEnabled; }
            set
            {
                _watermarkEnabled = value;
                Invalidate();
            }
        }

        public string WatermarkText
        {
            get { return _watermarkText; }
            set
            {
                _watermarkText = value ?? string.Empty;
                Invalidate();
            }
        }

        public Color WatermarkColor { get; set; }

        private void EventHandler_ButtonSettings_Changed(object sender, EventArgs e)
        {
            // Only the Visible flag of each InputButtonSettings reaches its button here, and the
            // button always shows "...". DotNetBar also applies the settings' text, image and
            // enabled state to the button.
            _customButton.Visible = _buttonCustom.Visible;
            _customButton2.Visible = _buttonCustom2.Visible;
        }

        private void EventHandler_CustomButton_Click(object sender, EventArgs e)
        {
            EventHandler handler = ButtonCustomClick;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private void EventHandler_CustomButton2_Click(object sender, EventArgs e)
        {
            EventHandler handler = ButtonCustom2Click;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == Watermark.WM_PAINT && _watermarkEnabled)
            {
                Watermark.Paint(this, _watermarkText, WatermarkColor);
            }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }
    }

    /// <summary>
    /// A check box. CheckBoxPosition Right puts the box right of the text; with TextVisible
    /// false only the box is drawn.
    /// </summary>
    [ToolboxItem(true)]
    public class CheckBoxX : CheckBox
    {
        /// <summary>
        /// BackgroundStyle is kept but not used by OnPaint in this stub. DotNetBar's CheckBoxX
        /// paints the control's background from it.
        /// </summary>
        private readonly ElementStyle _backgroundStyle = new ElementStyle();
        private eCheckBoxPosition _checkBoxPosition;
        private bool _textVisible = true;
        private bool _focusCuesEnabled = true;

        public CheckBoxX()
        {
            Style = eDotNetBarStyle.OfficeXP;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ElementStyle BackgroundStyle
        {
            get { return _backgroundStyle; }
        }

        public eCheckBoxPosition CheckBoxPosition
        {
            get { return _checkBoxPosition; }
            set
            {
                _checkBoxPosition = value;
                switch (value)
                {
                    case eCheckBoxPosition.Right: CheckAlign = ContentAlignment.MiddleRight; break;
                    case eCheckBoxPosition.Top: CheckAlign = ContentAlignment.TopCenter; break;
                    case eCheckBoxPosition.Bottom: CheckAlign = ContentAlignment.BottomCenter; break;
                    default: CheckAlign = ContentAlignment.MiddleLeft; break;
                }
                Invalidate();
            }
        }

        public bool TextVisible
        {
            get { return _textVisible; }
            set
            {
                _textVisible = value;
                Invalidate();
            }
        }

        public bool FocusCuesEnabled
        {
            get { return _focusCuesEnabled; }
            set { _focusCuesEnabled = value; }
        }

        public Color TextColor
        {
            get { return ForeColor; }
            set { ForeColor = value; }
        }

        /// <summary>
        /// Style is stored and otherwise ignored by this stub, so every value paints the same. In
        /// DotNetBar the Style picks the control's look.
        /// </summary>
        public eDotNetBarStyle Style { get; set; }

        protected override bool ShowFocusCues
        {
            get { return _focusCuesEnabled && base.ShowFocusCues; }
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            if (_textVisible)
            {
                base.OnPaint(pevent);
                return;
            }
            CheckBoxState state;
            if (CheckState == CheckState.Checked)
            {
                state = Enabled ? CheckBoxState.CheckedNormal : CheckBoxState.CheckedDisabled;
            }
            else if (CheckState == CheckState.Indeterminate)
            {
                state = Enabled ? CheckBoxState.MixedNormal : CheckBoxState.MixedDisabled;
            }
            else
            {
                state = Enabled ? CheckBoxState.UncheckedNormal : CheckBoxState.UncheckedDisabled;
            }
            Size glyph = CheckBoxRenderer.GetGlyphSize(pevent.Graphics, state);
            int x = _checkBoxPosition == eCheckBoxPosition.Right ? ClientSize.Width - glyph.Width - 1
                : _checkBoxPosition == eCheckBoxPosition.Left ? 1 : (ClientSize.Width - glyph.Width) / 2;
            CheckBoxRenderer.DrawCheckBox(pevent.Graphics, new Point(x, (ClientSize.Height - glyph.Height) / 2), state);
        }
    }

    /// <summary>
    /// A combo box. Owner-drawn, it draws ComboItem entries with their image and text, other
    /// entries as text, and the watermark while nothing is selected.
    /// </summary>
    [ToolboxItem(true)]
    public class ComboBoxEx : ComboBox
    {
        private bool _watermarkEnabled = true;
        private string _watermarkText = string.Empty;

        public ComboBoxEx()
        {
            Style = eDotNetBarStyle.OfficeXP;
        }

        public ImageList Images { get; set; }
        /// <summary>
        /// Style is stored and ignored here, so the combo box looks the same for every value.
        /// DotNetBar renders it per style.
        /// </summary>
        public eDotNetBarStyle Style { get; set; }

        public bool WatermarkEnabled
        {
            get { return _watermarkEnabled; }
            set
            {
                _watermarkEnabled = value;
                Invalidate();
            }
        }

        public string WatermarkText
        {
            get { return _watermarkText; }
            set
            {
                _watermarkText = value ?? string.Empty;
                Invalidate();
            }
        }

        /// <summary>
        /// An entry picked in the list shows its text, also the selected entry whose text the
        /// caller emptied (Mono leaves the text as it is when the pick does not change the index).
        /// </summary>
        protected override void OnSelectionChangeCommitted(EventArgs e)
        {
            if (DropDownStyle != ComboBoxStyle.DropDownList && SelectedIndex >= 0)
            {
                Text = GetItemText(SelectedItem);
            }
            base.OnSelectionChangeCommitted(e);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            Rectangle bounds = e.Bounds;
            bool selected = (e.State & DrawItemState.Selected) == DrawItemState.Selected;
            if (e.Index < 0 || e.Index >= Items.Count)
            {
                if (_watermarkEnabled && !string.IsNullOrEmpty(_watermarkText) && !Focused)
                {
                    TextRenderer.DrawText(e.Graphics, _watermarkText, Font, bounds, SystemColors.GrayText,
                        TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix);
                }
                base.OnDrawItem(e);
                return;
            }
            object entry = Items[e.Index];
            ComboItem item = entry as ComboItem;
            Image image = null;
            Color color = selected ? SystemColors.HighlightText : ForeColor;
            HorizontalAlignment imagePosition = HorizontalAlignment.Left;
            StringAlignment textAlignment = StringAlignment.Near;
            if (item != null)
            {
                image = item.Image;
                if (image == null && item.ImageIndex >= 0 && Images != null && item.ImageIndex < Images.Images.Count)
                {
                    image = Images.Images[item.ImageIndex];
                }
                if (!item.ForeColor.IsEmpty && !selected)
                {
                    color = item.ForeColor;
                }
                imagePosition = item.ImagePosition;
                textAlignment = item.TextAlignment;
            }
            Rectangle text = bounds;
            if (image != null)
            {
                int size = Math.Min(image.Height, bounds.Height);
                int width = image.Width * size / Math.Max(1, image.Height);
                int x = imagePosition == HorizontalAlignment.Right ? bounds.Right - width - 2
                    : imagePosition == HorizontalAlignment.Center ? bounds.X + (bounds.Width - width) / 2 : bounds.X + 2;
                e.Graphics.DrawImage(image, new Rectangle(x, bounds.Y + (bounds.Height - size) / 2, width, size));
                if (imagePosition == HorizontalAlignment.Right)
                {
                    text = new Rectangle(bounds.X, bounds.Y, Math.Max(0, bounds.Width - width - 4), bounds.Height);
                }
                else if (imagePosition == HorizontalAlignment.Left)
                {
                    text = new Rectangle(bounds.X + width + 4, bounds.Y, Math.Max(0, bounds.Width - width - 4), bounds.Height);
                }
            }
            TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis
                | (textAlignment == StringAlignment.Center ? TextFormatFlags.HorizontalCenter
                : textAlignment == StringAlignment.Far ? TextFormatFlags.Right : TextFormatFlags.Left);
            TextRenderer.DrawText(e.Graphics, GetItemText(entry), Font, text, color, flags);
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }
    }

    /// <summary>A panel with a caption (its Text) above its content, painted with its style.</summary>
    [ToolboxItem(true)]
    public class GroupPanel : PanelControl
    {
        public GroupPanel()
        {
            Padding = new Padding(3, 20, 3, 3);
        }

        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                Invalidate();
            }
        }

        protected override void PaintStyled(PaintEventArgs e)
        {
            PaintGroup(e);
        }

        protected override void PaintThemed(PaintEventArgs e)
        {
            PaintGroup(e);
        }

        private void PaintGroup(PaintEventArgs e)
        {
            int top = Font.Height / 2 + 2;
            Rectangle frame = new Rectangle(0, top, ClientSize.Width, Math.Max(0, ClientSize.Height - top));
            StylePainter.Paint(e.Graphics, frame, Style);
            ControlPaint.DrawBorder(e.Graphics, frame, SystemColors.ControlDark, ButtonBorderStyle.Solid);
            if (!string.IsNullOrEmpty(Text))
            {
                Size size = TextRenderer.MeasureText(Text, Font);
                Rectangle caption = new Rectangle(6, 0, Math.Min(size.Width + 4, Math.Max(0, ClientSize.Width - 12)), size.Height);
                using (Brush brush = new SolidBrush(BackColor))
                {
                    e.Graphics.FillRectangle(brush, caption);
                }
                TextRenderer.DrawText(e.Graphics, Text, Font, caption, ForeColor, TextFormatFlags.Left | TextFormatFlags.NoPrefix);
            }
        }
    }

    /// <summary>A progress bar between Minimum and Maximum; ColorTable Error draws it red.</summary>
    [ToolboxItem(true)]
    public class ProgressBarX : Control
    {
        private readonly ElementStyle _backgroundStyle = new ElementStyle();
        private int _minimum;
        private int _maximum = 100;
        private int _value;
        private eProgressBarItemColor _colorTable;

        public ProgressBarX()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw, true);
            Step = 10;
            Style = eDotNetBarStyle.OfficeXP;
            Size = new Size(100, 23);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ElementStyle BackgroundStyle
        {
            get { return _backgroundStyle; }
        }

        public eProgressBarItemColor ColorTable
        {
            get { return _colorTable; }
            set
            {
                _colorTable = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Style has no effect in this stub, where only ColorTable changes the colour. DotNetBar's
        /// ProgressBarX also uses Style for its look.
        /// </summary>
        public eDotNetBarStyle Style { get; set; }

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
                Invalidate();
            }
        }

        public int Step { get; set; }

        public void PerformStep()
        {
            Value = _value + Step;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle bounds = ClientRectangle;
            StylePainter.Paint(e.Graphics, bounds, _backgroundStyle);
            int range = _maximum - _minimum;
            if (range > 0 && bounds.Width > 2 && bounds.Height > 2)
            {
                int width = (int)((long)(bounds.Width - 2) * (_value - _minimum) / range);
                Color color = _colorTable == eProgressBarItemColor.Error ? Color.Firebrick : SystemColors.Highlight;
                using (Brush brush = new SolidBrush(color))
                {
                    e.Graphics.FillRectangle(brush, bounds.X + 1, bounds.Y + 1, width, bounds.Height - 2);
                }
            }
            ControlPaint.DrawBorder(e.Graphics, bounds, SystemColors.ControlDark, ButtonBorderStyle.Solid);
            if (!string.IsNullOrEmpty(Text))
            {
                TextRenderer.DrawText(e.Graphics, Text, Font, bounds, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }
    }

    /// <summary>A list view with a border style.</summary>
    [ToolboxItem(true)]
    public class ListViewEx : ListView
    {
        /// <summary>
        /// Border is stored but never applied to the list view in this stub. DotNetBar's ListViewEx
        /// draws its border from this style.
        /// </summary>
        private readonly ElementStyle _border = new ElementStyle();

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ElementStyle Border
        {
            get { return _border; }
        }
    }

    /// <summary>A combo field that shows its text, or the watermark while it has none.</summary>
    [ToolboxItem(true)]
    public class ComboTree : Control
    {
        private readonly ElementStyle _backgroundStyle = new ElementStyle();
        private bool _watermarkEnabled = true;
        private string _watermarkText = string.Empty;

        /// <summary>
        /// This stub only paints its text or watermark, a combo arrow and a sunken border. It opens
        /// no drop-down and has no nodes or selected node, unlike DotNetBar's ComboTree, whose
        /// arrow opens a tree to pick a node from.
        /// </summary>
        public ComboTree()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw, true);
            BackColor = SystemColors.Window;
            Size = new Size(100, 20);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ElementStyle BackgroundStyle
        {
            get { return _backgroundStyle; }
        }

        /// <summary>
        /// Images is stored and never drawn in this stub. DotNetBar's ComboTree shows node images
        /// from this list.
        /// </summary>
        public ImageList Images { get; set; }

        public bool WatermarkEnabled
        {
            get { return _watermarkEnabled; }
            set
            {
                _watermarkEnabled = value;
                Invalidate();
            }
        }

        public string WatermarkText
        {
            get { return _watermarkText; }
            set
            {
                _watermarkText = value ?? string.Empty;
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle bounds = ClientRectangle;
            StylePainter.Paint(e.Graphics, bounds, _backgroundStyle);
            int arrow = SystemInformation.VerticalScrollBarWidth;
            Rectangle text = new Rectangle(3, 0, Math.Max(0, bounds.Width - arrow - 4), bounds.Height);
            if (!string.IsNullOrEmpty(Text))
            {
                TextRenderer.DrawText(e.Graphics, Text, Font, text, ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
            }
            else if (_watermarkEnabled && !string.IsNullOrEmpty(_watermarkText))
            {
                TextRenderer.DrawText(e.Graphics, _watermarkText, Font, text, SystemColors.GrayText, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
            }
            ControlPaint.DrawComboButton(e.Graphics, new Rectangle(bounds.Width - arrow, 0, arrow, bounds.Height), Enabled ? ButtonState.Normal : ButtonState.Inactive);
            ControlPaint.DrawBorder3D(e.Graphics, bounds, Border3DStyle.Sunken);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }
    }
}
