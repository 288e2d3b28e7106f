// Stand-in for the DevComponents DotNetBar library: the number editors (IntegerInput, DoubleInput), ComboItem and the input button settings, on WinForms.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace DevComponents.Editors
{
    /// <summary>Settings of a button inside an editor or text box.</summary>
    public class InputButtonSettings
    {
        private bool _visible;

        /// <summary>Raised when Visible changes, so the owner shows or hides the button.</summary>
        internal event EventHandler Changed;

        public bool Visible
        {
            get { return _visible; }
            set
            {
                if (_visible != value)
                {
                    _visible = value;
                    EventHandler handler = Changed;
                    if (handler != null)
                    {
                        handler(this, EventArgs.Empty);
                    }
                }
            }
        }

        public int DisplayPosition { get; set; }
        public eShortcut Shortcut { get; set; }
    }

    /// <summary>An entry of a ComboBoxEx, shown with its Image and Text.</summary>
    [ToolboxItem(false)]
    public class ComboItem : Component
    {
        private string _text = string.Empty;

        public ComboItem()
        {
            ImageIndex = -1;
            ForeColor = Color.Empty;
            TextAlignment = StringAlignment.Near;
        }

        public ComboItem(string text) : this()
        {
            Text = text;
        }

        public ComboItem(string text, Image image) : this(text)
        {
            Image = image;
        }

        public string Text
        {
            get { return _text; }
            set { _text = value ?? string.Empty; }
        }

        public Image Image { get; set; }
        public int ImageIndex { get; set; }
        public HorizontalAlignment ImagePosition { get; set; }
        public StringAlignment TextAlignment { get; set; }
        public Color ForeColor { get; set; }
        public object Tag { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }

    /// <summary>Draws a watermark text into an empty text box without focus.</summary>
    internal static class Watermark
    {
        internal const int WM_PAINT = 0x000F;

        internal static void Paint(TextBoxBase box, string text, Color color)
        {
            if (string.IsNullOrEmpty(text) || box.TextLength > 0 || box.Focused || !box.IsHandleCreated)
            {
                return;
            }
            using (Graphics g = box.CreateGraphics())
            {
                TextRenderer.DrawText(g, text, box.Font, new Rectangle(1, 1, box.ClientSize.Width - 2, box.ClientSize.Height - 2),
                    color, box.BackColor, TextFormatFlags.Left | TextFormatFlags.Top | TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis);
            }
        }
    }

    /// <summary>The text box inside a number editor.</summary>
    internal class EditorTextBox : TextBox
    {
        internal string WatermarkText;
        internal Color WatermarkColor = SystemColors.GrayText;

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == Watermark.WM_PAINT)
            {
                Watermark.Paint(this, WatermarkText, WatermarkColor);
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
    /// Base of the number editors: a text box for the value, with spin buttons on the right
    /// (ShowUpDown). ValueObject null means no value; the text box is then empty and shows the
    /// watermark.
    /// </summary>
    [ToolboxItem(false)]
    public abstract class VisualControlBase : Control, ISupportInitialize
    {
        private readonly EditorTextBox _textBox = new EditorTextBox();
        private readonly ElementStyle _backgroundStyle = new ElementStyle();
        private readonly InputButtonSettings _buttonFreeText = new InputButtonSettings();
        private readonly InputButtonSettings _buttonDropDown = new InputButtonSettings();
        private object _value;
        private bool _showUpDown;
        private bool _watermarkEnabled = true;
        private string _displayFormat = string.Empty;
        private bool _updatingText;

        protected VisualControlBase()
        {
            _textBox.BorderStyle = BorderStyle.None;
            _textBox.TextChanged += new EventHandler(EventHandler_TextBox_TextChanged);
            _textBox.KeyDown += new KeyEventHandler(EventHandler_TextBox_KeyDown);
            _textBox.KeyPress += new KeyPressEventHandler(EventHandler_TextBox_KeyPress);
            _textBox.KeyUp += new KeyEventHandler(EventHandler_TextBox_KeyUp);
            _textBox.LostFocus += new EventHandler(EventHandler_TextBox_LostFocus);
            _textBox.Leave += new EventHandler(EventHandler_TextBox_Leave);
            Controls.Add(_textBox);
            SetStyle(ControlStyles.ResizeRedraw, true);
            BackColor = SystemColors.Window;
            Size = new Size(80, 20);
            Style = eDotNetBarStyle.OfficeXP;
        }

        #region Events and properties

        public event EventHandler ValueChanged;

        /// <summary>
        /// OnPaint never reads this style and always draws a sunken 3D border on the window colour,
        /// so borders and colours set here have no effect in this stub, unlike DotNetBar, where
        /// BackgroundStyle sets the editor's border and background.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ElementStyle BackgroundStyle
        {
            get { return _backgroundStyle; }
        }

        /// <summary>
        /// This stub keeps the button settings but never lays out, draws or handles any button for
        /// them, and nothing subscribes to the Changed event, so setting Visible has no effect on
        /// screen; in DotNetBar a visible ButtonFreeText or ButtonDropDown adds a button to the
        /// editor.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public InputButtonSettings ButtonFreeText
        {
            get { return _buttonFreeText; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public InputButtonSettings ButtonDropDown
        {
            get { return _buttonDropDown; }
        }

        /// <summary>Shows spin buttons that step the value.</summary>
        public bool ShowUpDown
        {
            get { return _showUpDown; }
            set
            {
                _showUpDown = value;
                PerformLayout();
                Invalidate();
            }
        }

        public bool AutoOverwrite { get; set; }
        /// <summary>
        /// The style is only stored and leaves painting unchanged in this stub, whereas in
        /// DotNetBar it selects the visual style the editor is drawn in.
        /// </summary>
        public eDotNetBarStyle Style { get; set; }

        /// <summary>Format of the shown value (as for ToString); empty shows it plainly.</summary>
        public string DisplayFormat
        {
            get { return _displayFormat; }
            set
            {
                _displayFormat = value ?? string.Empty;
                ShowValue();
            }
        }

        public bool WatermarkEnabled
        {
            get { return _watermarkEnabled; }
            set
            {
                _watermarkEnabled = value;
                UpdateWatermark();
            }
        }

        private string _watermarkText = string.Empty;

        public string WatermarkText
        {
            get { return _watermarkText; }
            set
            {
                _watermarkText = value ?? string.Empty;
                UpdateWatermark();
            }
        }

        /// <summary>The value, or null when there is none; strings are parsed, other values converted.</summary>
        [Browsable(false)]
        public object ValueObject
        {
            get { return _value; }
            set { SetValue(ConvertValue(value), true); }
        }

        public override string Text
        {
            get { return _textBox.Text; }
            set { _textBox.Text = value; }
        }

        #endregion

        #region Value

        /// <summary>Converts to the editor's value type and range; null when there is no value.</summary>
        internal abstract object ConvertValue(object value);

        /// <summary>Parses text typed by the user; null when it is no number.</summary>
        internal abstract object Parse(string text);

        /// <summary>Formats the value for the text box.</summary>
        internal abstract string Format(object value);

        /// <summary>The value after stepping up (+1) or down (-1), within the range.</summary>
        internal abstract object Step(int direction);

        /// <summary>Sets the value, showing it when asked, and raises ValueChanged when it changed.</summary>
        internal void SetValue(object value, bool show)
        {
            bool changed = !Equals(_value, value);
            _value = value;
            if (show)
            {
                ShowValue();
            }
            if (changed)
            {
                OnValueChanged(EventArgs.Empty);
            }
        }

        protected virtual void OnValueChanged(EventArgs e)
        {
            EventHandler handler = ValueChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private void ShowValue()
        {
            _updatingText = true;
            try
            {
                _textBox.Text = _value == null ? string.Empty : Format(_value);
            }
            finally
            {
                _updatingText = false;
            }
        }

        private void UpdateWatermark()
        {
            _textBox.WatermarkText = _watermarkEnabled ? _watermarkText : null;
            _textBox.Invalidate();
        }

        /// <summary>Typing updates the value as soon as the text is a number in range or empty.</summary>
        private void EventHandler_TextBox_TextChanged(object sender, EventArgs e)
        {
            OnTextChanged(e);
            if (_updatingText)
            {
                return;
            }
            if (_textBox.Text.Trim().Length == 0)
            {
                SetValue(null, false);
                return;
            }
            object parsed = Parse(_textBox.Text);
            if (parsed != null && Equals(ConvertValue(parsed), parsed))
            {
                SetValue(parsed, false);
            }
        }

        /// <summary>Leaving the editor shows the value (text that is no number is dropped, values out of range are clamped).</summary>
        private void EventHandler_TextBox_Leave(object sender, EventArgs e)
        {
            if (_textBox.Text.Trim().Length == 0)
            {
                SetValue(null, true);
            }
            else
            {
                object parsed = Parse(_textBox.Text);
                SetValue(parsed == null ? _value : ConvertValue(parsed), true);
            }
        }

        private void EventHandler_TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (_showUpDown && (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down))
            {
                SetValue(Step(e.KeyCode == Keys.Up ? 1 : -1), true);
                e.Handled = true;
            }
            OnKeyDown(e);
        }

        private void EventHandler_TextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            OnKeyPress(e);
        }

        private void EventHandler_TextBox_KeyUp(object sender, KeyEventArgs e)
        {
            OnKeyUp(e);
        }

        private void EventHandler_TextBox_LostFocus(object sender, EventArgs e)
        {
            OnLostFocus(e);
        }

        #endregion

        #region Clipboard

        public void Copy()
        {
            if (_textBox.SelectionLength == 0)
            {
                if (_textBox.TextLength > 0)
                {
                    Clipboard.SetText(_textBox.Text);
                }
                return;
            }
            _textBox.Copy();
        }

        public void Cut()
        {
            Copy();
            if (_textBox.SelectionLength > 0)
            {
                _textBox.SelectedText = string.Empty;
            }
            else
            {
                SetValue(null, true);
            }
        }

        /// <summary>Pastes a number from the clipboard as the value; other text is ignored.</summary>
        public void Paste()
        {
            if (!Clipboard.ContainsText())
            {
                return;
            }
            object parsed = Parse(Clipboard.GetText());
            if (parsed != null)
            {
                SetValue(ConvertValue(parsed), true);
            }
        }

        #endregion

        #region Spin buttons and layout

        private int SpinWidth
        {
            get { return _showUpDown ? SystemInformation.SmallCaptionButtonSize.Width : 0; }
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            int height = _textBox.PreferredHeight;
            _textBox.Bounds = new Rectangle(3, Math.Max(1, (ClientSize.Height - height) / 2),
                Math.Max(0, ClientSize.Width - SpinWidth - 5), height);
        }

        /// <summary>A click on the upper spin button steps the value up, on the lower one down.</summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (_showUpDown && e.Button == MouseButtons.Left && Enabled && e.X >= ClientSize.Width - SpinWidth)
            {
                SetValue(Step(e.Y < ClientSize.Height / 2 ? 1 : -1), true);
            }
            base.OnMouseDown(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            ControlPaint.DrawBorder3D(e.Graphics, ClientRectangle, Border3DStyle.Sunken);
            if (_showUpDown)
            {
                int half = ClientSize.Height / 2;
                int x = ClientSize.Width - SpinWidth;
                ButtonState state = Enabled ? ButtonState.Normal : ButtonState.Inactive;
                ControlPaint.DrawScrollButton(e.Graphics, new Rectangle(x, 0, SpinWidth, half), ScrollButton.Up, state);
                ControlPaint.DrawScrollButton(e.Graphics, new Rectangle(x, half, SpinWidth, ClientSize.Height - half), ScrollButton.Down, state);
            }
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            BackColor = Enabled ? SystemColors.Window : SystemColors.Control;
            _textBox.BackColor = BackColor;
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            _textBox.Focus();
        }

        #endregion

        #region ISupportInitialize

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            ShowValue();
        }

        #endregion
    }

    /// <summary>An editor for a whole number between MinValue and MaxValue.</summary>
    [ToolboxItem(true)]
    public class IntegerInput : VisualControlBase
    {
        private int _minValue = int.MinValue;
        private int _maxValue = int.MaxValue;

        public int MinValue
        {
            get { return _minValue; }
            set
            {
                _minValue = value;
                if (_maxValue < value)
                {
                    _maxValue = value;
                }
                ClampValue();
            }
        }

        public int MaxValue
        {
            get { return _maxValue; }
            set
            {
                _maxValue = value;
                if (_minValue > value)
                {
                    _minValue = value;
                }
                ClampValue();
            }
        }

        /// <summary>The value; 0 (within the range) when there is none.</summary>
        public int Value
        {
            get { return ValueObject == null ? Clamp(0) : (int)ValueObject; }
            set { SetValue(Clamp(value), true); }
        }

        private int Clamp(int value)
        {
            return Math.Max(_minValue, Math.Min(_maxValue, value));
        }

        private void ClampValue()
        {
            if (ValueObject != null)
            {
                SetValue(Clamp((int)ValueObject), true);
            }
        }

        internal override object ConvertValue(object value)
        {
            if (value == null || value is DBNull)
            {
                return null;
            }
            string text = value as string;
            if (text != null)
            {
                value = Parse(text);
                if (value == null)
                {
                    return null;
                }
            }
            try
            {
                return Clamp(Convert.ToInt32(value, CultureInfo.CurrentCulture));
            }
            catch (OverflowException)
            {
                return Convert.ToDouble(value, CultureInfo.CurrentCulture) < 0 ? _minValue : _maxValue;
            }
        }

        internal override object Parse(string text)
        {
            long result;
            if (long.TryParse(text.Trim(), NumberStyles.Integer | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out result))
            {
                return result < int.MinValue ? int.MinValue : result > int.MaxValue ? int.MaxValue : (int)result;
            }
            return null;
        }

        internal override string Format(object value)
        {
            return string.IsNullOrEmpty(DisplayFormat)
                ? ((int)value).ToString(CultureInfo.CurrentCulture)
                : ((int)value).ToString(DisplayFormat, CultureInfo.CurrentCulture);
        }

        internal override object Step(int direction)
        {
            long next = (long)Value + direction;
            return Clamp((int)Math.Max(int.MinValue, Math.Min(int.MaxValue, next)));
        }
    }

    /// <summary>An editor for a number between MinValue and MaxValue, stepped by Increment.</summary>
    [ToolboxItem(true)]
    public class DoubleInput : VisualControlBase
    {
        private double _minValue = double.MinValue;
        private double _maxValue = double.MaxValue;

        public DoubleInput()
        {
            Increment = 1;
        }

        public double Increment { get; set; }

        public double MinValue
        {
            get { return _minValue; }
            set
            {
                _minValue = value;
                if (_maxValue < value)
                {
                    _maxValue = value;
                }
                ClampValue();
            }
        }

        public double MaxValue
        {
            get { return _maxValue; }
            set
            {
                _maxValue = value;
                if (_minValue > value)
                {
                    _minValue = value;
                }
                ClampValue();
            }
        }

        /// <summary>The value; 0 (within the range) when there is none.</summary>
        public double Value
        {
            get { return ValueObject == null ? Clamp(0) : (double)ValueObject; }
            set { SetValue(Clamp(value), true); }
        }

        private double Clamp(double value)
        {
            return Math.Max(_minValue, Math.Min(_maxValue, value));
        }

        private void ClampValue()
        {
            if (ValueObject != null)
            {
                SetValue(Clamp((double)ValueObject), true);
            }
        }

        internal override object ConvertValue(object value)
        {
            if (value == null || value is DBNull)
            {
                return null;
            }
            string text = value as string;
            if (text != null)
            {
                value = Parse(text);
                if (value == null)
                {
                    return null;
                }
            }
            return Clamp(Convert.ToDouble(value, CultureInfo.CurrentCulture));
        }

        internal override object Parse(string text)
        {
            double result;
            if (double.TryParse(text.Trim(), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out result))
            {
                return result;
            }
            return null;
        }

        internal override string Format(object value)
        {
            return string.IsNullOrEmpty(DisplayFormat)
                ? ((double)value).ToString(CultureInfo.CurrentCulture)
                : ((double)value).ToString(DisplayFormat, CultureInfo.CurrentCulture);
        }

        internal override object Step(int direction)
        {
            return Clamp(Value + direction * Increment);
        }
    }
}
