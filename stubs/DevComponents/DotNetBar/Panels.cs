// Stand-in for the DevComponents DotNetBar library: the styled panels and the label, on WinForms Panel and Label.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>Paints an ElementStyle: background colour and image, and the solid borders.</summary>
    internal static class StylePainter
    {
        /// <summary>The system colour that stands for a part of the colour scheme.</summary>
        internal static Color SchemeColor(eColorSchemePart part)
        {
            // Each part maps to a fixed system colour in this stub, whatever StyleManager.Style or
            // ColorSchemeStyle holds, and any other part gives Color.Empty; DotNetBar takes these
            // colours from the colour scheme of the active style instead.
            switch (part)
            {
                case eColorSchemePart.BarBackground:
                case eColorSchemePart.PanelBackground:
                    return SystemColors.Control;
                case eColorSchemePart.PanelBackground2:
                    return SystemColors.ControlLight;
                case eColorSchemePart.BarDockedBorder:
                case eColorSchemePart.PanelBorder:
                    return SystemColors.ControlDark;
                case eColorSchemePart.MenuText:
                    return SystemColors.MenuText;
                case eColorSchemePart.PanelText:
                    return SystemColors.ControlText;
                default:
                    return Color.Empty;
            }
        }

        internal static void Paint(Graphics g, Rectangle bounds, ElementStyle style)
        {
            // Only a flat background colour or image and straight borders are drawn.
            // BackColor2SchemePart, BackColorGradientAngle, CornerType and CornerDiameter are
            // ignored here, whereas DotNetBar paints gradient backgrounds and rounded corners from
            // the same style.
            if (style == null || bounds.Width <= 0 || bounds.Height <= 0)
            {
                return;
            }
            Color back = !style.BackColor.IsEmpty ? style.BackColor : SchemeColor(style.BackColorSchemePart);
            if (!back.IsEmpty && back.A > 0)
            {
                using (Brush brush = new SolidBrush(back))
                {
                    g.FillRectangle(brush, bounds);
                }
            }
            if (style.BackgroundImage != null)
            {
                PaintImage(g, bounds, style.BackgroundImage, style.BackgroundImagePosition);
            }
            Color border = !style.BorderColor.IsEmpty ? style.BorderColor : SchemeColor(style.BorderColorSchemePart);
            if (border.IsEmpty)
            {
                border = SystemColors.ControlDark;
            }
            // Only the Solid border type is drawn in this stub, and any other type leaves that
            // side blank; DotNetBar also draws its other border types, such as dashed or double
            // borders.
            bool all = style.Border == eStyleBorderType.Solid;
            Color top = style.BorderTopColor.IsEmpty ? border : style.BorderTopColor;
            PaintSide(g, top, all || style.BorderTop == eStyleBorderType.Solid, style.BorderTopWidth,
                bounds.Left, bounds.Top, bounds.Right - 1, bounds.Top);
            PaintSide(g, border, all || style.BorderBottom == eStyleBorderType.Solid, style.BorderBottomWidth,
                bounds.Left, bounds.Bottom - 1, bounds.Right - 1, bounds.Bottom - 1);
            PaintSide(g, border, all || style.BorderLeft == eStyleBorderType.Solid, style.BorderLeftWidth,
                bounds.Left, bounds.Top, bounds.Left, bounds.Bottom - 1);
            PaintSide(g, border, all || style.BorderRight == eStyleBorderType.Solid, style.BorderRightWidth,
                bounds.Right - 1, bounds.Top, bounds.Right - 1, bounds.Bottom - 1);
        }

        private static void PaintSide(Graphics g, Color color, bool solid, int width, int x1, int y1, int x2, int y2)
        {
            if (!solid)
            {
                return;
            }
            using (Pen pen = new Pen(color, Math.Max(1, width)))
            {
                g.DrawLine(pen, x1, y1, x2, y2);
            }
        }

        private static void PaintImage(Graphics g, Rectangle bounds, Image image, eStyleBackgroundImage position)
        {
            switch (position)
            {
                case eStyleBackgroundImage.Center:
                    g.DrawImage(image, bounds.X + (bounds.Width - image.Width) / 2, bounds.Y + (bounds.Height - image.Height) / 2, image.Width, image.Height);
                    break;
                case eStyleBackgroundImage.Tile:
                    using (TextureBrush brush = new TextureBrush(image))
                    {
                        g.FillRectangle(brush, bounds);
                    }
                    break;
                default:
                    g.DrawImage(image, bounds);
                    break;
            }
        }
    }

    /// <summary>
    /// A panel painted with an ElementStyle. OnPaint calls PaintThemed when visual styles are on,
    /// else PaintStyled; both paint the style.
    /// </summary>
    [ToolboxItem(false)]
    public class PanelControl : Panel
    {
        private readonly ElementStyle _style = new ElementStyle();
        private readonly ElementStyle _styleMouseDown = new ElementStyle();
        private readonly ElementStyle _styleMouseOver = new ElementStyle();

        public PanelControl()
        {
            SetStyle(ControlStyles.ResizeRedraw, true);
            CanvasColor = SystemColors.Control;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ElementStyle Style
        {
            get { return _style; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ElementStyle StyleMouseDown
        {
            get { return _styleMouseDown; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ElementStyle StyleMouseOver
        {
            get { return _styleMouseOver; }
        }

        public Color CanvasColor { get; set; }
        public eDotNetBarStyle ColorSchemeStyle { get; set; }

        /// <summary>The style that is painted.</summary>
        internal virtual ElementStyle PaintedStyle
        {
            get { return _style; }
        }

        protected virtual void PaintStyled(PaintEventArgs e)
        {
            StylePainter.Paint(e.Graphics, ClientRectangle, PaintedStyle);
        }

        protected virtual void PaintThemed(PaintEventArgs e)
        {
            StylePainter.Paint(e.Graphics, ClientRectangle, PaintedStyle);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (Application.RenderWithVisualStyles)
            {
                PaintThemed(e);
            }
            else
            {
                PaintStyled(e);
            }
            base.OnPaint(e);
        }
    }

    /// <summary>A panel painted with an ItemStyle (background, border and text).</summary>
    [ToolboxItem(true)]
    public class PanelEx : Panel
    {
        private readonly ItemStyle _style = new ItemStyle();

        public PanelEx()
        {
            SetStyle(ControlStyles.ResizeRedraw, true);
            CanvasColor = SystemColors.Control;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ItemStyle Style
        {
            get { return _style; }
        }

        public Color CanvasColor { get; set; }
        public eDotNetBarStyle ColorSchemeStyle { get; set; }

        private static Color ColorOf(ColorEx color)
        {
            return !color.Color.IsEmpty ? color.Color : StylePainter.SchemeColor(color.ColorSchemePart);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle bounds = ClientRectangle;
            Color back = ColorOf(_style.BackColor1);
            if (!back.IsEmpty)
            {
                Color back2 = ColorOf(_style.BackColor2);
                if (back2.IsEmpty || bounds.Width <= 0 || bounds.Height <= 0)
                {
                    using (Brush brush = new SolidBrush(back))
                    {
                        e.Graphics.FillRectangle(brush, bounds);
                    }
                }
                else
                {
                    using (Brush brush = new LinearGradientBrush(bounds, back, back2, _style.GradientAngle))
                    {
                        e.Graphics.FillRectangle(brush, bounds);
                    }
                }
            }
            if (_style.Border != eBorderType.None && bounds.Width > 0 && bounds.Height > 0)
            {
                Color border = ColorOf(_style.BorderColor);
                using (Pen pen = new Pen(border.IsEmpty ? SystemColors.ControlDark : border))
                {
                    pen.DashStyle = _style.BorderDashStyle;
                    Rectangle r = new Rectangle(bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
                    switch (_style.BorderSide)
                    {
                        case eBorderSide.Left: e.Graphics.DrawLine(pen, r.Left, r.Top, r.Left, r.Bottom); break;
                        case eBorderSide.Top: e.Graphics.DrawLine(pen, r.Left, r.Top, r.Right, r.Top); break;
                        case eBorderSide.Right: e.Graphics.DrawLine(pen, r.Right, r.Top, r.Right, r.Bottom); break;
                        case eBorderSide.Bottom: e.Graphics.DrawLine(pen, r.Left, r.Bottom, r.Right, r.Bottom); break;
                        default: e.Graphics.DrawRectangle(pen, r); break;
                    }
                }
            }
            if (!string.IsNullOrEmpty(Text))
            {
                Color fore = ColorOf(_style.ForeColor);
                using (StringFormat format = new StringFormat())
                using (Brush brush = new SolidBrush(fore.IsEmpty ? ForeColor : fore))
                {
                    format.Alignment = _style.Alignment;
                    format.LineAlignment = StringAlignment.Center;
                    e.Graphics.DrawString(Text, Font, brush, bounds, format);
                }
            }
            base.OnPaint(e);
        }
    }

    /// <summary>The panel that a DockContainerItem shows in its bar.</summary>
    [ToolboxItem(false)]
    public class PanelDockContainer : PanelEx
    {
    }

    /// <summary>A label with a background style.</summary>
    [ToolboxItem(true)]
    public class LabelX : Label
    {
        private readonly ElementStyle _backgroundStyle = new ElementStyle();

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ElementStyle BackgroundStyle
        {
            get { return _backgroundStyle; }
        }

        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            base.OnPaintBackground(pevent);
            StylePainter.Paint(pevent.Graphics, ClientRectangle, _backgroundStyle);
        }
    }
}
