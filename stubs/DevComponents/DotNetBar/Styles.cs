// Stand-in for the DevComponents DotNetBar library: style bags, colour values and the style manager, which only hold their values.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>
    /// Style of a control part (background, border, text). The stand-in keeps the values; panels
    /// paint its background colour and border.
    /// </summary>
    public class ElementStyle
    {
        public ElementStyle()
        {
            BackColor = Color.Empty;
            BorderColor = Color.Empty;
            BorderTopColor = Color.Empty;
            Class = string.Empty;
        }

        public Color BackColor { get; set; }
        public eColorSchemePart BackColor2SchemePart { get; set; }
        public int BackColorGradientAngle { get; set; }
        public eColorSchemePart BackColorSchemePart { get; set; }
        public Image BackgroundImage { get; set; }
        public eStyleBackgroundImage BackgroundImagePosition { get; set; }
        public eStyleBorderType Border { get; set; }
        public eStyleBorderType BorderBottom { get; set; }
        public int BorderBottomWidth { get; set; }
        public Color BorderColor { get; set; }
        public eColorSchemePart BorderColorSchemePart { get; set; }
        public eStyleBorderType BorderLeft { get; set; }
        public int BorderLeftWidth { get; set; }
        public eStyleBorderType BorderRight { get; set; }
        public int BorderRightWidth { get; set; }
        public eStyleBorderType BorderTop { get; set; }
        public Color BorderTopColor { get; set; }
        public int BorderTopWidth { get; set; }
        public string Class { get; set; }
        public int CornerDiameter { get; set; }
        public eCornerType CornerType { get; set; }
        public int MarginLeft { get; set; }
        public int MarginRight { get; set; }
        public eStyleTextAlignment TextAlignment { get; set; }
        public eColorSchemePart TextColorSchemePart { get; set; }
        public eStyleTextAlignment TextLineAlignment { get; set; }
    }

    /// <summary>A colour given directly or by a part of the colour scheme.</summary>
    public class ColorEx
    {
        public ColorEx()
        {
            Color = Color.Empty;
        }

        public Color Color { get; set; }
        public eColorSchemePart ColorSchemePart { get; set; }
    }

    /// <summary>Style of a PanelEx.</summary>
    public class ItemStyle
    {
        public ItemStyle()
        {
            BackColor1 = new ColorEx();
            BackColor2 = new ColorEx();
            BorderColor = new ColorEx();
            ForeColor = new ColorEx();
        }

        public StringAlignment Alignment { get; set; }
        public ColorEx BackColor1 { get; private set; }
        public ColorEx BackColor2 { get; private set; }
        public eBorderType Border { get; set; }
        public ColorEx BorderColor { get; private set; }
        public DashStyle BorderDashStyle { get; set; }
        public eBorderSide BorderSide { get; set; }
        public ColorEx ForeColor { get; private set; }
        public int GradientAngle { get; set; }
    }

    /// <summary>The colours of a DotNetBarManager, taken from the system colours.</summary>
    public class ColorScheme
    {
        public ColorScheme()
        {
            BarBackground = SystemColors.Control;
            BarCaptionBackground = SystemColors.ActiveCaption;
        }

        public Color BarBackground { get; set; }
        public Color BarCaptionBackground { get; set; }
    }

    /// <summary>
    /// Holds the global colour style. Controls whose style is StyleManagerControlled register
    /// here; the stand-in draws every style alike, so the style is only kept.
    /// </summary>
    public class StyleManager : Component
    {
        private static eStyle _style = eStyle.Office2007Blue;

        public StyleManager()
        {
            ManagerColorTint = Color.Empty;
        }

        public StyleManager(IContainer container) : this()
        {
            if (container != null)
            {
                container.Add(this);
            }
        }

        /// <summary>The global style.</summary>
        public static eStyle Style
        {
            get { return _style; }
            set { _style = value; }
        }

        /// <summary>The global style, set through a manager instance.</summary>
        public eStyle ManagerStyle
        {
            get { return _style; }
            set { _style = value; }
        }

        public Color ManagerColorTint { get; set; }

        public static void Register(Control c)
        {
        }

        public static void Unregister(Control c)
        {
        }
    }

    /// <summary>Outline of a button.</summary>
    public class ShapeDescriptor
    {
    }

    /// <summary>Round outline: a ButtonX with this shape is clipped to an ellipse.</summary>
    public class EllipticalShapeDescriptor : ShapeDescriptor
    {
    }

    /// <summary>Marks members as browsable in the designer.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class DevCoBrowsableAttribute : Attribute
    {
        public DevCoBrowsableAttribute(bool browsable)
        {
            Browsable = browsable;
        }

        public bool Browsable { get; private set; }
    }
}
