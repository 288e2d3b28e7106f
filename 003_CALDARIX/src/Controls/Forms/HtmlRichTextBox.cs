/*
 * Appends HTML to the box as formatted text runs. AddHTML splits the input with TOKENS into tags,
 * comments and text. A stack of Format entries holds the style, colour and font family in force:
 * each opening tag pushes a copy of the top entry with the changes from its name and attributes,
 * and each closing tag pops back through its matching entry. Text runs are decoded, their
 * whitespace is collapsed, and append inserts them at the end of the box, formatted with the top
 * entry.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace CALDARIX.Controls.Forms
{
    /// <summary>
    /// RichTextBox, die einfaches HTML mit Formatierung anhängt: b/strong, i/em, u, s/strike/del,
    /// font (color, face), style-Angaben color, font-weight, font-style, text-decoration,
    /// font-family, Zeilenumbrüche durch br, p, div und li, Zeichen-Entities.
    /// Andere Tags werden übergangen, ihr Text bleibt.
    /// </summary>
    public class HtmlRichTextBox : RichTextBox
    {
        /// <summary>
        /// Group 1 is the slash of a closing tag, group 2 the tag name, group 3 the attribute text
        /// and group 4 a run of text. Comments match with none of these groups. A '&lt;' that
        /// starts neither a tag nor a comment matches nothing and is dropped.
        /// </summary>
        private static readonly Regex TOKENS = new Regex(@"<(/?)([a-zA-Z][a-zA-Z0-9]*)([^>]*)>|<!--.*?-->|([^<]+)", RegexOptions.Singleline);
        /// <summary>
        /// A value in double quotes lands in group 2, one in single quotes in group 3, and an
        /// unquoted one in group 4.
        /// </summary>
        private static readonly Regex ATTRIBUTES = new Regex(@"([a-zA-Z-]+)\s*=\s*(?:""([^""]*)""|'([^']*)'|([^\s>]+))");

        /// <summary>
        /// Eine Formatierung, die ein Tag bis zu seinem Ende setzt
        /// </summary>
        private class Format
        {
            /// <summary>
            /// The lower-case name that a closing tag must match to pop this entry. It is empty for
            /// the base entry.
            /// </summary>
            public string tag;
            public FontStyle style;
            public Color color;
            public string family;

            public Format copy(string newTag)
            {
                // MemberwiseClone is enough here: FontStyle and Color are value types and strings
                // are immutable, so changing the copy never reaches the parent entry.
                Format format = (Format)MemberwiseClone();
                format.tag = newTag;
                return format;
            }
        }

        public HtmlRichTextBox()
        {
        }

        /// <summary>
        /// Hängt das HTML formatiert an den Text an.
        /// </summary>
        public void AddHTML(string html)
        {
            Stack<Format> formats = new Stack<Format>();
            // The base entry carries the box's current font and colour. Its empty tag never equals
            // a closing tag name, so it is never popped and Peek always has an entry.
            formats.Push(new Format { tag = string.Empty, style = Font.Style, color = ForeColor, family = Font.FontFamily.Name });

            // A null input is treated as empty and appends nothing.
            foreach (Match token in TOKENS.Matches(html ?? string.Empty))
            {
                if (token.Groups[4].Success)
                {
                    // Entities are decoded before whitespace collapses, and non-breaking spaces
                    // become plain spaces. For example, "a&nbsp;&nbsp; b" decodes to a, two
                    // non-breaking spaces, a space and b, and ends up as "a b".
                    append(Regex.Replace(WebUtility.HtmlDecode(token.Groups[4].Value).Replace('\u00a0', ' '), @"[ \t\r\n]+", " "), formats.Peek());
                    continue;
                }
                if (!token.Groups[2].Success)
                {
                    continue;
                }
                string tag = token.Groups[2].Value.ToLowerInvariant();
                bool closing = token.Groups[1].Value == "/";
                // A slash before the closing '>' marks an element like <img/>, which opens no
                // format.
                bool selfClosing = token.Groups[3].Value.TrimEnd().EndsWith("/");

                // A br appends a newline whether it is written as an opening, a closing or a
                // self-closing tag.
                if (tag == "br")
                {
                    append("\n", formats.Peek());
                    continue;
                }
                if (tag == "p" || tag == "div" || tag == "li")
                {
                    // A block starts and ends on a line of its own.
                    if (TextLength > 0 && !Text.EndsWith("\n"))
                    {
                        append("\n", formats.Peek());
                    }
                }
                if (closing)
                {
                    // Closes the innermost open element of that name and everything inside it.
                    if (containsTag(formats, tag))
                    {
                        // This loop pops down to and including the matching entry. For example, in
                        // <b><i>x</b>y the </b> pops both i and b, so y is plain. A closing tag
                        // with no open element of its name is ignored.
                        while (formats.Pop().tag != tag)
                        {
                        }
                    }
                    continue;
                }
                if (selfClosing)
                {
                    continue;
                }
                // Every other opening tag, unknown ones included, pushes a copy, so its closing
                // tag has an entry to pop; only the names below add a style.
                Format format = formats.Peek().copy(tag);
                switch (tag)
                {
                    case "b":
                    case "strong":
                        format.style |= FontStyle.Bold;
                        break;
                    case "i":
                    case "em":
                        format.style |= FontStyle.Italic;
                        break;
                    case "u":
                        format.style |= FontStyle.Underline;
                        break;
                    case "s":
                    case "strike":
                    case "del":
                        format.style |= FontStyle.Strikeout;
                        break;
                }
                // Attributes are read on any tag, so a span or p with a style attribute changes
                // the format too.
                applyAttributes(format, token.Groups[3].Value);
                formats.Push(format);
            }
        }

        private static bool containsTag(Stack<Format> formats, string tag)
        {
            foreach (Format format in formats)
            {
                if (format.tag == tag)
                {
                    return true;
                }
            }
            return false;
        }

        private static void applyAttributes(Format format, string attributes)
        {
            foreach (Match attribute in ATTRIBUTES.Matches(attributes))
            {
                string name = attribute.Groups[1].Value.ToLowerInvariant();
                // Takes whichever of the three value groups matched.
                string value = attribute.Groups[2].Success ? attribute.Groups[2].Value
                    : attribute.Groups[3].Success ? attribute.Groups[3].Value : attribute.Groups[4].Value;
                if (name == "color")
                {
                    applyColor(format, value);
                }
                else if (name == "face")
                {
                    // Only the first family of a comma list is kept, stripped of its quotes.
                    format.family = value.Split(',')[0].Trim().Trim('"', '\'');
                }
                else if (name == "style")
                {
                    foreach (string declaration in value.Split(';'))
                    {
                        applyStyle(format, declaration);
                    }
                }
            }
        }

        private static void applyStyle(Format format, string declaration)
        {
            int colon = declaration.IndexOf(':');
            // A declaration without a colon, such as the empty piece after a trailing ';', is
            // ignored.
            if (colon < 0)
            {
                return;
            }
            string property = declaration.Substring(0, colon).Trim().ToLowerInvariant();
            string value = declaration.Substring(colon + 1).Trim();
            string lower = value.ToLowerInvariant();
            switch (property)
            {
                case "color":
                    applyColor(format, value);
                    break;
                case "font-weight":
                    // bold, bolder, 700, 800 and 900 set bold. Any other value, such as normal or
                    // 400, clears it, so an inner span can undo an outer b.
                    format.style = lower == "bold" || lower == "bolder" || lower == "700" || lower == "800" || lower == "900"
                        ? format.style | FontStyle.Bold : format.style & ~FontStyle.Bold;
                    break;
                case "font-style":
                    format.style = lower == "italic" || lower == "oblique" ? format.style | FontStyle.Italic : format.style & ~FontStyle.Italic;
                    break;
                case "text-decoration":
                    // Adds underline and/or strikeout when the value names them; this case never
                    // removes a decoration.
                    if (lower.Contains("underline"))
                    {
                        format.style |= FontStyle.Underline;
                    }
                    if (lower.Contains("line-through"))
                    {
                        format.style |= FontStyle.Strikeout;
                    }
                    break;
                case "font-family":
                    format.family = value.Split(',')[0].Trim().Trim('"', '\'');
                    break;
            }
        }

        private static void applyColor(Format format, string value)
        {
            try
            {
                // ColorTranslator.FromHtml accepts forms like #RRGGBB and colour names.
                format.color = ColorTranslator.FromHtml(value.Trim());
            }
            catch (Exception)
            {
                // An unknown colour keeps the colour around it.
            }
        }

        private void append(string text, Format format)
        {
            // Empty runs, such as a text token that collapses to nothing, change neither the text
            // nor the selection.
            if (text.Length == 0)
            {
                return;
            }
            Font font;
            try
            {
                // The size is always the box's own font size; only the family and the style vary.
                font = new Font(format.family, Font.Size, format.style);
            }
            catch (ArgumentException)
            {
                // If the font cannot be built from the family and style, the box's own font with
                // the wanted style is used instead.
                font = new Font(Font, format.style);
            }
            // The text is inserted first and then formatted as a selection, which also works
            // where formatting an empty selection before typing does not (Mono).
            int start = TextLength;
            Select(start, 0);
            SelectedText = text;
            Select(start, TextLength - start);
            SelectionFont = font;
            SelectionColor = format.color;
            // Collapsing the selection at the end leaves the caret after the new text, where the
            // next append starts.
            Select(TextLength, 0);
        }
    }
}
