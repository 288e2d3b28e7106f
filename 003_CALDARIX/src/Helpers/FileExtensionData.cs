/*
 * Holds a file-type description with its extensions and builds the filter string for file dialogs.
 * Each extension is normalised on assignment by stripping leading '.', '*', '/' and '\' and then
 * surrounding whitespace. getExtensionFilter joins the usable entries into "description|*.a;*.b"
 * pairs separated by '|'. An empty description with exactly one extension falls back to that
 * extension plus a translated word.
 */
using System;
using System.Collections.Generic;
using CALDARIX.Functions;

namespace CALDARIX.Helpers
{
    /// <summary>
    /// Daten die in <see cref="F:CALDARIX.Helpers.FileExtensionList"/> gespeichert werden
    /// </summary>
    [Serializable]
    public class FileExtensionData
    {
        string[] _extension = new string[0];

        string _description = string.Empty;

        /// <summary>
        /// Initialisiert <see cref="T:CALDARIX.Helpers.FileExtensionData"/>
        /// </summary>
        /// <param name="description">Beschreibung der Datei</param>
        /// <param name="extension">Die dateiendungen die gültig sind</param>
        public FileExtensionData(string description, params string[] extension)
        {
            // The extension setter trims the elements of the passed array in place, so a caller
            // who keeps that array also sees the trimmed values.
            this.extension = extension;
            this.description = description;
        }

        /// <summary>
        /// Generiert den string für die filter eigenschaft von <see cref="T:System.Windows.Forms.SaveFileDialog"/> und <see cref="T:System.Windows.Forms.OpenFileDialog"/>
        /// </summary>
        /// <param name="liste">Die Liste in der wir die filters bekommen</param>
        /// <returns></returns>
        public static string getExtensionFilter(List<FileExtensionData> liste)
        {
            // A null list gives an empty filter.
            if (liste == null)
            {
                return string.Empty;
            }

            string data = string.Empty;
            string extensions = string.Empty;
            for (int i = 0; i < liste.Count; i++)
            {
                // Entries with an empty description or no extensions are skipped. The description
                // getter may fill in its fallback during this check. Example:
                // ("Bilder","png","jpg") and ("Text",".txt") give "Bilder|*.png;*.jpg|Text|*.txt".
                if (!string.IsNullOrEmpty(liste[i].description) && liste[i].extension!=null && liste[i].extension.Length>0)
                {
                    extensions = string.Empty;

                    for (int j = 0; j < liste[i].extension.Length; j++)
                    {
                        // Empty extension strings are skipped. If all of them are empty, the entry
                        // still adds its description with an empty pattern.
                        if (!string.IsNullOrEmpty(liste[i].extension[j]))
                        {
                            extensions += "*." + liste[i].extension[j] + ";";
                        }
                    }
                    extensions = extensions.TrimEnd(char.Parse(";"));
                    data += liste[i].description + "|" + extensions + "|";
                }
            }
            // Removes the '|' left after the last pair.
            return data.TrimEnd(char.Parse("|"));
        }

        /// <summary>
        /// Alle gültigen dateiendungen
        /// </summary>
        public string[] extension
        {
            get
            {
                return _extension;
            }
            set
            {
                _extension = value;
                if (_extension != null)
                {
                    for (int i = 0; i < _extension.Length; i++)
                    {
                        // TrimStart drops any mix of the listed characters: "*.txt" becomes "txt".
                        // Leading spaces stop it, though: " .txt" keeps its dot and only loses the
                        // space, giving ".txt".
                        _extension[i] =
                            _extension[i].TrimStart('.', '*', '/', '\\').Trim();
                    }
                }
            }
        }

        /// <summary>
        /// Ruft nur die Erste dateiendung ab
        /// </summary>
        public string primaryExtension
        {
            // Returns the first extension after normalisation, or an empty string if there are
            // none.
            get
            {
                if (_extension != null && _extension.Length > 0)
                {
                    return _extension[0];
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Beschreibung
        /// </summary>
        public string description
        {
            get
            {
                // The fallback is written into _description, so it is worked out only once and is
                // then kept even if the extensions change later.
                if (string.IsNullOrEmpty(_description) && _extension.Length==1)
                {
                    _description = _extension[0] +" "+ Helpers.Language.GetText("files","words");
                }
                return _description;
            }
            set
            {
                _description = value;
            }
        }
    }
}
