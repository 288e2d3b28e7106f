using System;
using CALDARIX.Controls.Forms;

namespace CALDARIX.Helpers
{
	/// <summary>
	/// Konvertiert HTML-Text in RTF-Text
	/// </summary>
	public class Html2RtfConverter
	{
		/// <summary>
		/// Konstruktor.
		/// </summary>
		/// <param name="HtmlContent">HTML Text.</param>
		public Html2RtfConverter(String HtmlContent)
		{
			html = HtmlContent;
		}
		/// <summary>
		/// HTML Text.
		/// </summary>
		public String html { get; set; }
		/// <summary>
		/// Liefert den konvertierten RTF-Text.
		/// </summary>
		public String rtf
		{
			get
			{
				if (string.IsNullOrEmpty(html))
					return "";

				string strReturn = "";
				// A new control is created and disposed for every read of rtf, so each read
				// converts the HTML again.
				using (_rtfBox = new HtmlRichTextBox())
				{
					// Use our custom method to set the HTML text
					_rtfBox.AddHTML(html);
					// Return it!
					strReturn = _rtfBox.Rtf;
				}

				return strReturn;
			}
		}
		private HtmlRichTextBox _rtfBox;
	}
}
