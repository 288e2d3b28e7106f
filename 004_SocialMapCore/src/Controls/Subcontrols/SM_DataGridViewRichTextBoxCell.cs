/*
 * Shows RTF cell text as plain text: a string beginning with {\rtf after leading whitespace is
 * loaded into a temporary RichTextBox, and its plain Text is formatted instead of the raw value.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace SocialMap.Core.Controls.Subcontrols
{
    /// <summary>
    /// Zelle für Texte im RTF-Format: angezeigt wird der Text ohne Formatierung.
    /// </summary>
    public class SM_DataGridViewRichTextBoxCell : DataGridViewTextBoxCell
    {
        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {
            string text = value as string;
            // Whitespace is trimmed only for this ordinal test; the value passed on is not changed
            // by it.
            if (text != null && text.TrimStart().StartsWith(@"{\rtf", StringComparison.Ordinal))
            {
                using (RichTextBox box = new RichTextBox())
                {
                    try
                    {
                        // If the Rtf setter throws ArgumentException, value is still the raw RTF
                        // text when base formatting runs.
                        box.Rtf = text;
                        value = box.Text;
                    }
                    catch (ArgumentException)
                    {
                        // kein gültiges RTF: der Text bleibt wie er ist
                    }
                }
            }
            return base.GetFormattedValue(value, rowIndex, ref cellStyle, valueTypeConverter, formattedValueTypeConverter, context);
        }
    }
}
