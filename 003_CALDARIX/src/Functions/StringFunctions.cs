using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Drawing;

namespace CALDARIX.Functions
{
	public static class StringFunctions
	{
		/// <summary>
		/// Gibt die einzelnen Wörter des gegebenen Textes zurück.
		/// </summary>
		/// <param name="content">Text, dessen Wörter ermittelt werden sollen.</param>
		/// <returns>Die gefundenen Wörter.</returns>
		public static string[] getWords(string content)
		{
			List<string> words=new List<string>();
			if(!string.IsNullOrEmpty(content)){
				// A word is one or more regex word characters, so digits and underscores count and
				// punctuation splits words. Example: "a-b_c 12" gives "a", "b_c" and "12".
				MatchCollection wordNodes =  Regex.Matches(content, @"\w{1,}");
				foreach (Match match in wordNodes) {
					words.Add(match.ToString());
				}
			}
			return words.ToArray();
		}
		/// <summary>
		/// Soundex-Algorithmus (prüft die Ähnlichkeit von Wörtern, ähnlich wie ein phonetischer Vergleich).
		/// Kodiert einen String
		/// in seine entsprechende Soundex-Zeichenfolge.Soundex ist
		/// ein phonetischer Algorithmus, der Namen indiziert und nach
		/// ihrem Klang sortiert.
		/// Dieser Algorithmus unterstützt nur Englisch.
		/// </summary>
		/// <param name="word">Wort (oder Phrase), für die Sie einen FuzzySound-Wert ermitteln möchten.</param>
		/// <returns>Ermittelter FuzzySound-Wert.</returns>
		public static string getSoundEx(string word)
		{
			// Die max. SoundEx Zeei`chenfolgen-Länge
			int nSoundexLen = 4;
			string result="";
			int nModWordLen = word.Length;
			if (nModWordLen > 1) {
				// die Groß und kleinschreibung ist nicht wichtig wichtig
				word = word.ToUpper(CultureInfo.InvariantCulture);
				char[] inChar = word.ToCharArray();
				// SoundEx-Zeichen
				StringBuilder outChar = new StringBuilder();
				outChar.Length = 0;
				int prevDigit = 0;
				// SoundEx-Zeichenfolge
				int nSoundexDigit = 0;
				outChar.Append(inChar[0]);
				// SoundEx-Werte für die einzelnen Zeiche
				for (int i = 1; i < nModWordLen; ++i) {
					switch (inChar[i]) {
							case 'A':
							case 'E':
							case 'H':
							case 'I':
							case 'O':
							case 'U':
							case 'W':
							case 'Y':
								// Vowels and H, W, Y give 0. They are not written but reset
								// prevDigit, so the same digit after a vowel is written again.
								// Characters outside the switch keep the previous digit.
								nSoundexDigit = 0;
								break;
							case 'B':
							case 'F':
							case 'P':
							case 'V':
								nSoundexDigit = 1;
								break;
							case 'C':
							case 'G':
							case 'J':
							case 'K':
							case 'Q':
							case 'S':
							case 'X':
							case 'Z':
								nSoundexDigit = 2;
								break;
							case 'D':
							case 'T':
								nSoundexDigit = 3;
								break;
							case 'L':
								nSoundexDigit = 4;
								break;
							case 'M':
							case 'N':
								nSoundexDigit = 5;
								break;
							case 'R':
								nSoundexDigit = 6;
								break;
					}
					// Consecutive letters with the same code, counting from the second letter, are
					// written once.
					if (nSoundexDigit != prevDigit && nSoundexDigit != 0){
						outChar.Append(nSoundexDigit);
					}
					prevDigit = nSoundexDigit;
					if (outChar.Length == nSoundexLen)
						break;
				}
				nModWordLen = outChar.Length;
				if (nModWordLen < nSoundexLen)
					outChar.Append('0', (nSoundexLen - nModWordLen));
				result = outChar.ToString();
			}
			return result;
		}
		/// <summary>
		/// entfernt alle HTML/xml Daten aus einem String
		/// </summary>
		/// <param name="text"></param>
		/// <returns></returns>
        public static string stripHtml(string text)
		{
			if(string.IsNullOrEmpty(text)) return string.Empty;
			// Removes anything from "<" to the nearest ">", including tags spread across lines. A
			// "<" with no closing ">" is left in place.
			return Regex.Replace(text, "<(.|\n)*?>",string.Empty);
		}
		/// <summary>
		/// Prüft ob ein Text XML Formt hat
		/// </summary>
		/// <param name="Text"></param>
		/// <param name="CheckIfStartAndEndTag"></param>
		/// <returns></returns>
		public static bool containsXml(string Text, bool CheckIfStartAndEndTag = false)
		{
			Regex regex;
			if (!CheckIfStartAndEndTag)
			{
				regex = new Regex("<[^>]+>");
			}
			else
			{
				// With the check enabled, only an opening tag followed on the same line by a
				// closing tag with the same name matches, through the back-reference \1.
				regex = new Regex(@"<\s*([^ >]+)[^>]*>.*?<\s*/\s*\1\s*>");
			}

			return regex.IsMatch(Text);
		}
		public static int getWordsCount(string content)
		{
			if(!string.IsNullOrEmpty(content)){
				return Regex.Matches(content, @"\w{1,}").Count;
			} else {
				return 0;
			}
		}
		
		/// <summary>
		/// Gibt die Größe eines Textes zurück
		/// </summary>
		/// <param name="text"></param>
		/// <param name="font"></param>
		/// <returns></returns>
		public static Size getSizeOf(string text, Font font)
		{
			if(string.IsNullOrEmpty(text)){
				return Size.Empty;
			}
			if(font == null){
				font=SystemFonts.DefaultFont;
			}
			return TextRenderer.MeasureText(text,font);
		}
		/// <summary>
		/// Gibt einen SecureString zurück
		/// </summary>
		/// <param name="secure"></param>
		/// <returns></returns>
		public static SecureString getSecureStringFrom(string secure)
		{
			SecureString ss = new SecureString();
			foreach (char c in secure) { ss.AppendChar(c); }
			return ss;
		}
		/// <summary>
		/// Prüft auf Gleichheit der Strings ignoriert hierbei groß und kleinschreibung
		/// </summary>
		/// <param name="s1"></param>
		/// <param name="s2"></param>
		/// <returns></returns>
		public static bool isEqual(this string s1,string s2)
		{
			// Ignores case using the current culture. Two nulls compare equal.
			return string.Compare(s1,s2,true)==0;
		}

		/// <summary>
		/// Gibt einen Zeichenkette mit der angegebenen Länge zurück
		/// </summary>
		/// <param name="size"></param>
		/// <param name="lowerCase"></param>
		/// <returns></returns>
		public static string getRandomString(int size, bool lowerCase)
		{ 
			StringBuilder _builder = new StringBuilder(); 
			using(RandomNumberGenerator _random = RandomNumberGenerator.Create())
			{
				byte[] buffer = new byte[4];
				for(int i = 0; i< size; i++) 
				{ 
					_random.GetBytes(buffer);
					// Each character is an upper-case letter from A to Z, taken from 4 random
					// bytes modulo 26.
					char ch = Convert.ToChar(65 + (int)(BitConverter.ToUInt32(buffer, 0) % 26)); 
					_builder.Append(ch); 
				} 
			}
			if(lowerCase)
				return _builder.ToString().ToLower(); 
			return _builder.ToString(); 
		} 
		
		/// <summary>
		/// Fügt einen Text in die RichtextBox hinzu
		/// </summary>
		/// <param name="rtb"></param>
		/// <param name="text"></param>
		/// <param name="fontstyle"></param>
		public static void AddRichText(this RichTextBox rtb, string text,FontStyle fontstyle)
		{
			AddRichText(rtb,text,fontstyle,0,Color.Empty);
		}
		/// <summary>
		/// Fügt einen Text als FontStyle Regular in die RichtextBox hinzu
		/// </summary>
		/// <param name="rtb"></param>
		/// <param name="text"></param>
		public static void AddRichText(this RichTextBox rtb, string text)
		{
			AddRichText(rtb,text,FontStyle.Regular,0,Color.Empty);
		}
		/// <summary>
		/// Fügt einen Text in die RichtextBox mit der angegebenen Schriftfarbe hinzu
		/// </summary>
		/// <param name="rtb"></param>
		/// <param name="text"></param>
		/// <param name="fontstyle"></param>
		/// <param name="color"></param>
		public static void AddRichText(this RichTextBox rtb, string text, FontStyle fontstyle, Color color)
		{
			AddRichText(rtb,text,fontstyle,0,color);
		}
		/// <summary>
		/// Fügt einen Text der angegebenen Größe und Schriftfarbe in die RichtextBox hinzu
		/// </summary>
		/// <param name="rtb"></param>
		/// <param name="text"></param>
		/// <param name="fontstyle"></param>
		/// <param name="FontSizeDelta"></param>
		/// <param name="color"></param>
		public static void AddRichText(this RichTextBox rtb, string text, FontStyle fontstyle, float FontSizeDelta, Color color)
		{
			if(rtb != null && !string.IsNullOrEmpty(text)){
				// Selecting from the old text length to the end styles only the appended text. The
				// font size is the box's size plus FontSizeDelta.
				int startpos=rtb.Text.Length;
				rtb.AppendText(text);
				rtb.Select(startpos,text.Length);
				rtb.SelectionFont = new Font(rtb.Font.FontFamily,rtb.Font.Size+FontSizeDelta,fontstyle);
				// The colour is applied only when it differs from the box's fore colour and is
				// neither Empty nor Transparent.
				if (color != rtb.ForeColor && color != Color.Empty && color != Color.Transparent)
		         	rtb.SelectionColor = color;
			}
		}
		/// <summary>
		/// Umwandeln einen Standard String in einen MemoryStream
		/// </summary>
		/// <param name="text"></param>
		/// <returns></returns>
		public static MemoryStream convertStringToMemoryStream(this string text)
		{
			// Returns null rather than an empty stream for null or empty text. The bytes are UTF-8
			// without a byte order mark.
			if(string.IsNullOrEmpty(text)) return null;
			UTF8Encoding encoding = new UTF8Encoding();
			return new MemoryStream(encoding.GetBytes(text));
		}
		/// <summary>
		/// Wandelt einen Stream in einen String um
		/// </summary>
		/// <param name="stream"></param>
		/// <returns></returns>
		public static string convertStreamToString(Stream stream)
		{
			if (stream == null){
				throw new ArgumentNullException("stream");
			}
			// Rewinds first, so the stream must be seekable. The reader is not disposed, so the
			// stream stays open.
			stream.Position = 0;
			var content =  new StreamReader(stream).ReadToEnd();
			return content;
		}
		/// <summary>
		/// Tabs und Zeilenumbrüche in Text Leerzeichen umwandeln.
		/// </summary>
		/// <param name="text"></param>
		/// <returns></returns>
		public static string RemoveTypeWriterCharacters(string text)
		{
			return Regex.Replace(text,"[\n\r\t]+"," ");
		}

		/// <summary>
		/// doppelte Leerzeichen in einem String entfernen
		/// </summary>
		/// <param name="text"></param>
		/// <returns></returns>
		public static string RemoveDoubleSpaceCharacters(string text)
		{
			return Regex.Replace(text,"[ ]+"," ");
		}
		
		/// <summary>
		/// kürzt den übergebenen Text auf die maximale Länge ein und fügt einen Trenner ein
		/// </summary>
		/// <param name="text"></param>
		/// <param name="maxlength"></param>
		/// <returns></returns>
		public static string trimText(this string text, int maxlength)
		{
			// A maxlength under 3 throws for longer text. Example: "abcdefgh" with 6 gives "abc
			// .." of length 6.
			if(text.Length > maxlength){
				return text.Substring(0,maxlength - 3)+" ..";
			} else {
				return text;
			}
		}
		/// <summary>
		/// kürzt jeden text in dem string[] um die maximale länge
		/// </summary>
		/// <param name="texte"></param>
		/// <param name="maxlength"></param>
		/// <returns></returns>
		public static string[] trimText(string[] texte, int maxlength)
		{
			// Changes the given array in place and returns the same array.
			for (int i = 0; i < texte.Length; ++i) {
				texte[i] = trimText(texte[i],maxlength);
			}
			return texte;
		}
		
}
}
