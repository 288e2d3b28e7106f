using System;
using System.Drawing;
using System.Windows.Forms;

namespace CALDARIX.Functions
{
	/// <summary>
	/// Funktionen für die Schrift
	/// </summary>
    public class FontFunctions
    {
        /// <summary>
        /// Private constructor keeps this static-only class from being instantiated.
        /// </summary>
        private FontFunctions()
        {}

        /// <summary>
        /// prüft ob fotn vorhanden ist
        /// </summary>
        /// <param name="fontfamilyname"></param>
        /// <returns></returns>
        public static bool existsFont(string fontfamilyname)
        {
            // A null name throws here; the comparison that follows is an exact, case-sensitive
            // match on the trimmed name.
            fontfamilyname = fontfamilyname.Trim();
            for (int i = 0; i < FontFamily.Families.Length; i++)
            {
                if (FontFamily.Families[i].Name == fontfamilyname)
                    return true;
            }

            return false;
        }
        /// <summary>
        /// prüft welche styles vorhanden sind
        /// </summary>
        /// <param name="ff"></param>
        /// <param name="checkStyles"></param>
        /// <returns></returns>
        public static FontStyle checkStyles(FontFamily ff, FontStyle checkStyles)
        {
            bool toContinue = false;

            // Regular is the zero value, so OR-ing it in adds nothing; the result is the supported
            // subset of the requested bold, italic, underline and strikeout.
            FontStyle newstyles = FontStyle.Regular;

            if (ff != null)
            {
                if (ff.IsStyleAvailable(FontStyle.Bold) && (checkStyles & FontStyle.Bold) == FontStyle.Bold)
                {
                    newstyles = newstyles | FontStyle.Bold;
                    toContinue = true;
                }

                // Sets toContinue whenever the family supports Regular, so the fallback below only
                // runs for families without Regular and without any requested style.
                if (ff.IsStyleAvailable(FontStyle.Regular))
                {
                    newstyles = newstyles | FontStyle.Regular;
                    toContinue = true;
                }

                if (ff.IsStyleAvailable(FontStyle.Italic) && (checkStyles & FontStyle.Italic) == FontStyle.Italic)
                {
                    newstyles = newstyles | FontStyle.Italic;
                    toContinue = true;
                }

                if (ff.IsStyleAvailable(FontStyle.Underline) && (checkStyles & FontStyle.Underline) == FontStyle.Underline)
                {
                    newstyles = newstyles | FontStyle.Underline;
                    toContinue = true;
                }

                if (ff.IsStyleAvailable(FontStyle.Strikeout) && (checkStyles & FontStyle.Strikeout) == FontStyle.Strikeout)
                {
                    newstyles = newstyles | FontStyle.Strikeout;
                    toContinue = true;
                }
            }

            // Fallback picks the first available style in the order Bold, Regular, Italic,
            // Underline, Strikeout. Example: a family with only Bold and Italic, asked for
            // Underline, returns Bold. A null family skips everything and returns Regular.
            if (!toContinue && ff != null)
            {
                if (ff.IsStyleAvailable(FontStyle.Bold))
                    return FontStyle.Bold;
                else if (ff.IsStyleAvailable(FontStyle.Regular))
                    return FontStyle.Regular;
                else if (ff.IsStyleAvailable(FontStyle.Italic))
                    return FontStyle.Italic;
                else if (ff.IsStyleAvailable(FontStyle.Underline))
                    return FontStyle.Underline;
                else if (ff.IsStyleAvailable(FontStyle.Strikeout))
                    return FontStyle.Strikeout;
            }

            return newstyles;
        }
        /// <summary>
        /// prüft ob style vorhanden ist
        /// </summary>
        /// <param name="f"></param>
        /// <param name="checkStyle"></param>
        /// <returns></returns>
        public static bool isStyleAviable(Font f, FontStyle checkStyle)
        {
            // A null font counts as not having the style rather than throwing.
            if (f == null)
                return false;

            return f.FontFamily.IsStyleAvailable(checkStyle);
        }
        /// <summary>
        /// prüft ob style vorhanden ist
        /// </summary>
        /// <param name="ff"></param>
        /// <param name="checkStyle"></param>
        /// <returns></returns>
        public static bool isStyleAviable(FontFamily ff, FontStyle checkStyle)
        {
            if (ff == null)
                return false;

            return ff.IsStyleAvailable(checkStyle);
        }

        /// <summary>
        /// Prüft die Sch
        /// </summary>
        /// <param name="fontName"></param>
        /// <param name="fontSize"></param>
        /// <param name="styles"></param>
        /// <returns></returns>
        public static Font checkFont(string fontName, float fontSize, FontStyle styles)
        {
            return checkFont(fontName, fontSize, styles, null);
        }
        /// <summary>
        /// Überprüfen ob der Font und FontSize gültig ist 
        /// </summary>
        /// <param name="fontName"></param>
        /// <param name="fontSize"></param>
        /// <param name="styles"></param>
        /// <param name="defaultFont"></param>
        /// <returns></returns>
        public static Font checkFont(string fontName, float fontSize, FontStyle styles, Font defaultFont)
        {
            // Without a default font, Control.DefaultFont supplies both the fallback family and
            // the fallback size.
            if (defaultFont == null)
                defaultFont = Control.DefaultFont;

            FontFamily ff;

            if (existsFont(fontName))
                ff = new FontFamily(fontName);
            else
                ff = defaultFont.FontFamily;

            FontStyle newStyles = checkStyles(ff, styles);

            float newFontSize = 0;

            // Example: size 4 with a default of 8.25 becomes 8.25; size 6 and above is kept
            // unchanged.
            if (fontSize < 6)
                newFontSize = defaultFont.Size;
            else
                newFontSize = fontSize;

            return new Font(ff, newFontSize, newStyles);
        }
    }
}
