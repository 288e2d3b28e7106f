/*
 * Converts RTF to HTML by loading it into a RichTextBox that is never shown and reading its
 * formatting one character at a time. getHtml selects each character and reads its color, back
 * color, font and alignment. Whenever an enabled attribute changes, it closes the current wrapper
 * and opens a new div or span with inline CSS. Four flags choose which wrappers are written. Html
 * runs the whole conversion again on every read, and each character is HTML-escaped, with line
 * feeds turned into breaks.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace CALDARIX.Helpers
{
    public class Rtf2Html
    {
        private System.Windows.Forms.RichTextBox _rtfSource;
        private bool _UseRtfBackColors;
        private bool _UseRtfTextFormats;
        private Font _Font;
        private bool _UseRtfFonts = true;
        private bool _UseRtfForeColors = true;

        public Rtf2Html()
            : this(string.Empty)
        { }

        public Rtf2Html(string rtf)
        {
            _rtfSource = new RichTextBox();
            // Each doubled backslash, which RTF uses for a literal backslash, becomes '/' before
            // loading, so backslashes in the text come out as slashes.
            rtf = rtf.Replace("\\\\", "/");

            // The parameterless constructor passes "", so the box stays empty until Rtf or Text is
            // set.
            if (rtf != string.Empty)
            {
                Rtf = rtf;
            }
        }

        #region "RichTextBox Properties"
        /// <summary>
        /// Load a rtf text into rich Text Box
        /// <para>the converted result is available through the Html property</para>
        /// </summary>
        public string Rtf
        {
            get
            {
                return _rtfSource.Rtf;
            }
            set
            {
                _rtfSource.Rtf = value;
            }
        }

        /// <summary>
        /// Load a plain text into rich Text Box
        /// <para>the converted result is available through the Html property</para>
        /// </summary>
        public string Text
        {
            get { return _rtfSource.Text; }
            set { _rtfSource.Text = value; }
        }
        #endregion

        #region "result Html Properties"
        /// <summary>
        /// return converted html string
        /// </summary>
        public string Html
        {
            get { return this.getHtml(); }
        }

        private string toHtmlColor(System.Drawing.Color clr)
        {
            // Produces "#RRGGBB" or a color name suitable for a CSS value.
            return System.Drawing.ColorTranslator.ToHtml(clr);
        }

        /// <summary>
        /// get or set whether to include corresponding css3 html for rtf font properties or not
        /// Default is true
        /// </summary>
        [DefaultValue(true)]
        public bool UseRtfFonts
        {
            get { return _UseRtfFonts; }
            set { _UseRtfFonts = value; }
        }

        /// <summary>
        /// get or set whether to include corresponding css3 html for use rtf foreColor property or not
        /// Default is true
        /// </summary>
        [DefaultValue(true)]
        public bool UseRtfForeColors
        {
            get { return _UseRtfForeColors; }
            set { _UseRtfForeColors = value; }
        }

        /// <summary>
        /// get or set whether to include corresponding css3 html for use rtf BackColor property or not
        /// Default is false
        /// </summary>
        [DefaultValue(false)]
        public bool UseRtfBackColors
        {
            get { return _UseRtfBackColors; }
            set { _UseRtfBackColors = value; }
        }

        /// <summary>
        /// get or set whether to include corresponding css3 html for the rtf text alignment or not
        /// Default is false
        /// </summary>
        [DefaultValue(false)]
        public bool UseRtfTextFormats
        {
            get { return _UseRtfTextFormats; }
            set { _UseRtfTextFormats = value; }
        }

        /// <summary>
        /// get or set an optional font
        /// </summary>
        [DefaultValue(null)]
        public Font Font
        {
            get { return _Font; }
            set { _Font = value; }
        }

        #endregion
        #region "Extra"
        /// <summary>
        /// Example: a bold, non-italic 12.5 pt Arial font gives "font-style:normal;
        /// font-weight:bold; font-size:12pt; font-family: Arial; ". The size is truncated, and
        /// underline wins when strikeout is also set.
        /// </summary>
        private string toHtmlFontStyle(Font fnt)
        {
            string html = "";

            //Font Style
            if (fnt.Italic)
                html += "font-style:italic; ";
            else
                html += "font-style:normal; ";

            //Weight
            if (fnt.Bold)
                html += "font-weight:bold; ";
            else
                html += "font-weight:Normal; ";

            //Decoration
            if (fnt.Underline)
                html += "text-decoration:underline; ";
            else if (fnt.Strikeout)
                html += "text-decoration:line-through; ";

            html += "font-size:" + (int)fnt.Size + "pt; ";
            html += "font-family: " + fnt.FontFamily.Name + "; ";

            return html;
        }
        #endregion

        #region "Core Function"
        private string getHtml()
        {
            string str_conv = string.Empty;

            System.Drawing.Color cur_clr = System.Drawing.Color.Black;
            System.Drawing.Color cur_bg_color = System.Drawing.Color.Black;
            System.Drawing.Font cur_font = this._rtfSource.Font;
            System.Windows.Forms.HorizontalAlignment cur_align = System.Windows.Forms.HorizontalAlignment.Left;

            // Walks every character of the plain text, and each iteration builds the output for
            // one character.
            for (int i = 0; i <= this._rtfSource.Text.Length - 1; i++)
            {
                // Selecting a single character makes every Selection* property below describe
                // exactly that character.
                this._rtfSource.Select(i, 1);

                bool reopen = false;
                // Color
                if (UseRtfForeColors)
                {
                    if (i == 0)
                    {
                        // The first character always opens the outer color div.
                        str_conv += "<div style=\"color:" + toHtmlColor(_rtfSource.SelectionColor) + "\">" + System.Environment.NewLine;
                        cur_clr = _rtfSource.SelectionColor;
                    }
                    else if (_rtfSource.SelectionColor != cur_clr)
                    {
                        // The inner wrappers are closed innermost first (alignment span, font div,
                        // back-color span) so the color div can be closed; reopen then makes each
                        // of them open again inside the new color div.
                        if (UseRtfTextFormats)
                            str_conv += "</span>" + System.Environment.NewLine;
                        if (UseRtfFonts)
                            str_conv += "</div>" + System.Environment.NewLine;
                        if (UseRtfBackColors)
                            str_conv += "</span>" + System.Environment.NewLine;
                        reopen = true;
                        str_conv += "</div>" + System.Environment.NewLine + System.Environment.NewLine;
                        str_conv += "<div style=\"color:" + toHtmlColor(_rtfSource.SelectionColor) + "\">" + System.Environment.NewLine;
                        cur_clr = _rtfSource.SelectionColor;
                    }
                }
                // Back Color
                if (UseRtfBackColors)
                {
                    // Opening on the first character or after a color change keeps this span
                    // nested inside the current color div.
                    if (i == 0 || reopen)
                    {
                        str_conv += "<span style=\"background-color:" + toHtmlColor(this._rtfSource.SelectionBackColor) + "\">" + System.Environment.NewLine;
                        cur_bg_color = this._rtfSource.SelectionBackColor;
                    }
                    else if (this._rtfSource.SelectionBackColor != cur_bg_color)
                    {
                        str_conv += "</span>" + System.Environment.NewLine + System.Environment.NewLine;
                        str_conv += "<span style=\"background-color:" + toHtmlColor(_rtfSource.SelectionBackColor) + "\">" + System.Environment.NewLine;
                        cur_bg_color = _rtfSource.SelectionBackColor;
                    }
                }
                // Font
                if (UseRtfFonts)
                {
                    if (i == 0 || reopen)
                    {
                        str_conv += "<div style=\"" + toHtmlFontStyle(this._rtfSource.SelectionFont) + "\">" + System.Environment.NewLine;
                        cur_font = this._rtfSource.SelectionFont;
                    }
                    else if (this._rtfSource.SelectionFont.GetHashCode() != cur_font.GetHashCode())
                    {
                        str_conv += "</div>" + System.Environment.NewLine + System.Environment.NewLine;
                        str_conv += "<div style=\"" + toHtmlFontStyle(this._rtfSource.SelectionFont) + "\">" + System.Environment.NewLine;
                        cur_font = this._rtfSource.SelectionFont;
                    }
                }
                // Alignment Formatting
                if (UseRtfTextFormats)
                {
                    if (i == 0 || reopen)
                    {
                        // The alignment enum name, such as Left or Center, is written directly as
                        // the text-align value.
                        str_conv += "<span style=\"text-align:" + this._rtfSource.SelectionAlignment.ToString() + "\">" + System.Environment.NewLine;
                        cur_align = this._rtfSource.SelectionAlignment;
                    }
                    else if (this._rtfSource.SelectionAlignment != cur_align)
                    {
                        str_conv += "</span>" + System.Environment.NewLine + System.Environment.NewLine;
                        str_conv += "<span style=\"text-align:" + this._rtfSource.SelectionAlignment.ToString() + "\">" + System.Environment.NewLine;
                        cur_align = this._rtfSource.SelectionAlignment;
                    }
                }


                // Escapes &, < and > so the text cannot be read as markup, then turns the
                // character into a break if it is a line feed.
                str_conv += sm_nl2br(this._rtfSource.Text.Substring(i, 1).Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;"));
            }
            // Closes the wrappers that are still open after the last character.
            if (UseRtfForeColors)
                str_conv += "</div>" + System.Environment.NewLine;
            if (UseRtfBackColors)
                str_conv += "</span>" + System.Environment.NewLine;
            if (UseRtfFonts)
                str_conv += "</div>" + System.Environment.NewLine;
            if (UseRtfTextFormats)
                str_conv += "</span>" + System.Environment.NewLine;

            return str_conv;
        }

        private string sm_nl2br(string text)
        {
            if (string.IsNullOrEmpty(text))
                return string.Empty;

            // A line feed (10) becomes "<br />" and a carriage return (13) is dropped, so "\r\n"
            // produces exactly one break.
            return text.Replace(Convert.ToChar(10).ToString(), "<br />").Replace(Convert.ToChar(13).ToString(), "");
        }
        #endregion
    }
}
