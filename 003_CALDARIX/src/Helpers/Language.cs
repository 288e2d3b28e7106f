// The translation service (Language) and its .lang.xml files.
//
// Where the files are: <languageMainDirectory>\<languageCode>\<file>, e.g.
// StartupPath\Language\de\SocialMap.Core.Aspects.lang.xml. Language.Instance(mainDirectory, code, ...)
// sets main directory and code; LoadFile("<file>") and sm_loadFile("<file>") load one file by its
// name from that folder. A file is loaded once; later files override entries of earlier ones.
//
// The format of a .lang.xml file (UTF-8):
//
//   <?xml version="1.0" encoding="utf-8"?>
//   <language>
//     <namespace name="caldarix.contextmenu">
//       <entry key="undo" text="Rückgängig" tooltip="Macht die letzte Änderung rückgängig" />
//       <entry key="cut" text="Ausschneiden" />
//     </namespace>
//     <entry key="words.files" text="Dateien" />
//     <namespace name="messages">
//       <entry key="message12">
//         <text>Eine Zeile
// und noch eine, {0} wird ersetzt</text>
//         <tooltip>Titel der Meldung</tooltip>
//       </entry>
//     </namespace>
//   </language>
//
// - Every entry has a key; its full key is the names of the enclosing namespace elements and its
//   key, joined by "." (nameSpaceKeySeperator): "caldarix.contextmenu.undo". namespace elements
//   may nest, and key and name may themselves contain dots, so <entry key="a.b.c"> at the top
//   level is the same as <namespace name="a.b"><entry key="c">.
// - text and tooltip are attributes or child elements (child elements for texts with line
//   breaks). Both may be missing; a missing one reads as "". Message boxes show the text as the
//   message and the tooltip as the title.
// - Keys are compared without regard to case.
// - Placeholders: {0}, {1} ... are filled by sm_getText2/sm_getTooltipText2 and GetText(key, ns,
//   params) (String.Format); any other text, e.g. $name$, by SM_GetText(id, Hashtable), which
//   replaces each key of the table with its value.
//
// A key that no loaded file holds gives its full key as text and "" as tooltip, and raises
// LanguageKeyNotFound with that key.

namespace CALDARIX.Helpers
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Threading;
    using System.Xml;

    /// <summary>
    /// Tracks unsaved edits to a language entry; None means it matches what was loaded.
    /// </summary>
    public enum LanguageEntryEditStates : byte
    {
        None = 0,
        New = 1,
        Changed = 2,
        Deleted = 3
    }

    public enum LanguageEntryTypes : byte
    {
        text = 0,
        tooltip = 1,
        key = 2
    }

    public delegate void LanguageKeyNotFoundEventHandler(Language sender, LanguageEventArgs e);

    /// <summary>
    /// Die Übersetzungen einer Sprache: lädt .lang.xml Dateien aus dem Sprachordner und gibt Text
    /// und ToolTip zu einem Schlüssel (Namespace + Key) zurück. Das Format steht oben in dieser Datei.
    /// </summary>
    public class Language
    {
        #region static

        /// <summary>
        /// Trennt Namespace und Key, so wie LanguageEntry.nameSpace/name sie am letzten Punkt trennen.
        /// </summary>
        public const string nameSpaceKeySeperator = ".";

        const string FILE_SEARCH_PATTERN = "*.lang.xml";

        static Language _instance;
        static readonly object _instanceLock = new object();

        /// <summary>
        /// Gibt die aktuelle Sprache zurück, null solange keine angelegt wurde.
        /// </summary>
        public static Language Instance()
        {
            return _instance;
        }

        /// <summary>
        /// Legt die Sprache an.
        /// </summary>
        /// <param name="languageMainDirectory">Ordner mit einem Unterordner je Sprache</param>
        /// <param name="languageCode">Name des Unterordners, z.B. "de"</param>
        /// <param name="replaceInstance">true: eine vorhandene Sprache wird ersetzt, false: sie bleibt und wird zurückgegeben</param>
        public static Language Instance(string languageMainDirectory, string languageCode, bool replaceInstance)
        {
            lock (_instanceLock)
            {
                if (_instance == null || replaceInstance)
                {
                    _instance = new Language(languageMainDirectory, languageCode);
                }
                return _instance;
            }
        }

        /// <summary>
        /// Gibt die Sprachen (Unterordner) des Sprachordners zurück.
        /// </summary>
        public static string[] getAvailableLanguages(string languageMainDirectory)
        {
            if (string.IsNullOrEmpty(languageMainDirectory) || !Directory.Exists(languageMainDirectory))
            {
                return new string[0];
            }
            string[] directories = Directory.GetDirectories(languageMainDirectory);
            for (int i = 0; i < directories.Length; i++)
            {
                directories[i] = Path.GetFileName(directories[i]);
            }
            Array.Sort(directories, StringComparer.OrdinalIgnoreCase);
            return directories;
        }

        /// <summary>
        /// Setzt Namespace und Key mit dem Trenner zusammen; leere Teile fallen weg.
        /// Beispiel: ("caldarix.contextmenu", "undo") gibt "caldarix.contextmenu.undo".
        /// </summary>
        public static string combineNameSpaceAndKey(params string[] parts)
        {
            List<string> used = new List<string>();
            if (parts != null)
            {
                foreach (string part in parts)
                {
                    string trimmed = part == null ? null : part.Trim().Trim(nameSpaceKeySeperator[0]);
                    if (!string.IsNullOrEmpty(trimmed))
                    {
                        used.Add(trimmed);
                    }
                }
            }
            return string.Join(nameSpaceKeySeperator, used.ToArray());
        }

        /// <summary>
        /// Lädt eine Datei in die aktuelle Sprache, sofern sie noch nicht geladen ist.
        /// </summary>
        public static void LoadFile(string file)
        {
            LoadFile(file, false);
        }

        /// <summary>
        /// Lädt eine Datei in die aktuelle Sprache; ohne Sprache geschieht nichts.
        /// </summary>
        /// <param name="file">Dateiname im Ordner der Sprache</param>
        /// <param name="reload">true: auch eine schon geladene Datei wird neu gelesen</param>
        public static void LoadFile(string file, bool reload)
        {
            if (Instance() != null)
            {
                Instance().loadFile(file, reload);
            }
        }

        public static void LoadFile(string[] files)
        {
            if (files == null)
            {
                return;
            }
            foreach (string file in files)
            {
                LoadFile(file, false);
            }
        }

        public static void LoadFileAsync(string file)
        {
            if (Instance() != null)
            {
                Instance().sm_loadFileAsync(file);
            }
        }

        /// <summary>
        /// Text zum vollständigen Schlüssel; ohne Sprache der Schlüssel selbst.
        /// </summary>
        public static string GetText(string id)
        {
            return Instance() == null ? id : Instance().SM_GetText(id);
        }

        public static string GetText(string key, string nameSpace)
        {
            return GetText(combineNameSpaceAndKey(nameSpace, key));
        }

        /// <summary>
        /// Text mit {0}, {1} ... ersetzt durch die replacements.
        /// </summary>
        public static string GetText(string key, string nameSpace, params string[] replacements)
        {
            return format(GetText(key, nameSpace), replacements);
        }

        /// <summary>
        /// ToolTip zum vollständigen Schlüssel; ohne Sprache "".
        /// </summary>
        public static string GetToolTipText(string id)
        {
            return Instance() == null ? string.Empty : Instance().SM_GetToolTipText(id);
        }

        public static string GetToolTipText(string key, string nameSpace)
        {
            return GetToolTipText(combineNameSpaceAndKey(nameSpace, key));
        }

        /// <summary>
        /// Der Eintrag zum Schlüssel; nie null (siehe oben für unbekannte Schlüssel).
        /// </summary>
        public static LanguageEntry GetLanguageEntry(string key, string nameSpace)
        {
            string id = combineNameSpaceAndKey(nameSpace, key);
            if (Instance() == null)
            {
                return new LanguageEntry(id, null, id, string.Empty);
            }
            return Instance().getEntry(id);
        }

        static string format(string text, string[] replacements)
        {
            // Formatted only when replacements are given, so literal braces in other texts stay.
            if (replacements != null && replacements.Length > 0)
            {
                return string.Format(text, replacements);
            }
            return text;
        }

        static string replace(string text, Hashtable replacements)
        {
            if (replacements != null)
            {
                foreach (DictionaryEntry replacement in replacements)
                {
                    text = text.Replace(replacement.Key.ToString(), replacement.Value == null ? string.Empty : replacement.Value.ToString());
                }
            }
            return text;
        }

        #endregion

        #region instance

        readonly string _languageMainDirectory;
        readonly string _languageName;
        readonly Dictionary<string, LanguageEntry> _entries = new Dictionary<string, LanguageEntry>(StringComparer.OrdinalIgnoreCase);
        readonly List<string> _loadedLanguageFiles = new List<string>();

        /// <summary>
        /// Wird ausgelöst, wenn ein Schlüssel in keiner geladenen Datei steht.
        /// </summary>
        public event LanguageKeyNotFoundEventHandler LanguageKeyNotFound;

        protected Language(string languageMainDirectory, string languageCode)
        {
            _languageMainDirectory = languageMainDirectory;
            _languageName = languageCode;
        }

        /// <summary>
        /// Der Ordner mit allen Sprachen.
        /// </summary>
        public string languageMainDirectory
        {
            get { return _languageMainDirectory; }
        }

        /// <summary>
        /// Der Code dieser Sprache, z.B. "de".
        /// </summary>
        public string languageName
        {
            get { return _languageName; }
        }

        /// <summary>
        /// Der Ordner dieser Sprache.
        /// </summary>
        public string languageDirectory
        {
            get { return Path.Combine(_languageMainDirectory, _languageName); }
        }

        /// <summary>
        /// Die vollständigen Pfade der geladenen Dateien.
        /// </summary>
        public List<string> loadedLanguageFiles
        {
            get
            {
                lock (_entries)
                {
                    return new List<string>(_loadedLanguageFiles);
                }
            }
        }

        /// <summary>
        /// Lädt eine Datei aus dem Ordner dieser Sprache, sofern sie noch nicht geladen ist.
        /// </summary>
        /// <returns>false, wenn die Datei fehlt oder nicht gelesen werden kann</returns>
        public bool sm_loadFile(string file)
        {
            return loadFile(file, false);
        }

        public void sm_loadFileAsync(string file)
        {
            ThreadPool.QueueUserWorkItem(delegate { loadFile(file, false); });
        }

        public string SM_GetText(string id)
        {
            return getEntry(id).text ?? string.Empty;
        }

        public string SM_GetText(string key, string nameSpace)
        {
            return SM_GetText(combineNameSpaceAndKey(nameSpace, key));
        }

        /// <summary>
        /// Text, in dem jeder Schlüssel der Tabelle (z.B. "$name$") durch seinen Wert ersetzt ist.
        /// </summary>
        public string SM_GetText(string id, Hashtable replacements)
        {
            return replace(SM_GetText(id), replacements);
        }

        public string SM_GetToolTipText(string id)
        {
            return getEntry(id).toolTip ?? string.Empty;
        }

        public string SM_GetToolTipText(string key, string nameSpace)
        {
            return SM_GetToolTipText(combineNameSpaceAndKey(nameSpace, key));
        }

        public string SM_GetToolTipText(string id, Hashtable replacements)
        {
            return replace(SM_GetToolTipText(id), replacements);
        }

        /// <summary>
        /// Text mit {0}, {1} ... ersetzt durch die replacements.
        /// </summary>
        public string sm_getText2(string id, params string[] replacements)
        {
            return format(SM_GetText(id), replacements);
        }

        public string sm_getTooltipText2(string id, params string[] replacements)
        {
            return format(SM_GetToolTipText(id), replacements);
        }

        LanguageEntry getEntry(string id)
        {
            LanguageEntry entry = null;
            lock (_entries)
            {
                if (id != null)
                {
                    _entries.TryGetValue(id, out entry);
                }
            }
            if (entry == null)
            {
                entry = new LanguageEntry(id, null, id, string.Empty);
                if (LanguageKeyNotFound != null)
                {
                    LanguageKeyNotFound(this, new LanguageEventArgs(id));
                }
            }
            return entry;
        }

        bool loadFile(string file, bool reload)
        {
            if (string.IsNullOrEmpty(file))
            {
                return false;
            }
            string path = Path.Combine(languageDirectory, file);
            lock (_entries)
            {
                if (!reload && _loadedLanguageFiles.Contains(path))
                {
                    return true;
                }
            }
            if (!File.Exists(path))
            {
                DebugLogbook.write(LogbookActions.MethodContent, LogbookStates.Warning, "language file not found: {0}", path);
                return false;
            }
            try
            {
                XmlDocument document = new XmlDocument();
                document.Load(path);
                List<LanguageEntry> entries = new List<LanguageEntry>();
                readEntries(document.DocumentElement, string.Empty, file, entries);
                lock (_entries)
                {
                    foreach (LanguageEntry entry in entries)
                    {
                        _entries[entry.key] = entry;
                    }
                    if (!_loadedLanguageFiles.Contains(path))
                    {
                        _loadedLanguageFiles.Add(path);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                DebugLogbook.write(ex, path);
            }
            return false;
        }

        static void readEntries(XmlElement parent, string nameSpace, string file, List<LanguageEntry> entries)
        {
            foreach (XmlNode node in parent.ChildNodes)
            {
                XmlElement element = node as XmlElement;
                if (element == null)
                {
                    continue;
                }
                if (element.Name == "namespace")
                {
                    readEntries(element, combineNameSpaceAndKey(nameSpace, element.GetAttribute("name")), file, entries);
                }
                else if (element.Name == "entry")
                {
                    entries.Add(new LanguageEntry(combineNameSpaceAndKey(nameSpace, element.GetAttribute("key")), file,
                        readValue(element, "text"), readValue(element, "tooltip")));
                }
            }
        }

        static string readValue(XmlElement entry, string name)
        {
            if (entry.HasAttribute(name))
            {
                return entry.GetAttribute(name);
            }
            XmlElement child = entry[name];
            return child == null ? string.Empty : child.InnerText;
        }

        #endregion
    }
}
