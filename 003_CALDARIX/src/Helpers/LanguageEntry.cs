/*
 * Holds one localizable text entry: a dotted key, a source file, display text and a tooltip. The
 * text, key, toolTip and file setters mark the entry Changed only when the value actually differs.
 * The editState setter will not move New to Changed or Changed to New, so an entry marked New
 * stays New while it is edited. The key is split at its last dot into nameSpace and name.
 * "Undefined" serves as a placeholder that hasText and hasToolTip treat as empty.
 */
using System;
using System.Xml.Serialization;

namespace CALDARIX.Helpers
{
    public class LanguageEntry
    {
        private string _text;
        private LanguageEntryEditStates _editState;
        private string _key;
        private string _toolTip;
        private string _file;

        /// <summary>
        /// Leaves key and file null; the constructors write fields directly, so they never change
        /// editState.
        /// </summary>
        public LanguageEntry(string anzeige, string tooltip) : this(null, null, anzeige, tooltip) { }
        public LanguageEntry(string key, string filename, string anzeige, string tooltip)
        {
            _toolTip = tooltip;
            _text = anzeige;
            _file = filename;
            _key = key;
        }

        public static LanguageEntry Empty
        {
            // Returns a new instance on every call, so editing one does not affect another;
            // hasText and hasToolTip are false for it.
            get { return new LanguageEntry("Undefined", "Undefined"); }
        }
        public string text
        {
            get
            { return _text; }
            set
            {
                if (_text != value)
                {
                    _text = value;
                    editState = LanguageEntryEditStates.Changed;
                }
            }
        }

        public bool hasToolTip
        {
            get { return !string.IsNullOrEmpty(_toolTip) && _toolTip != "Undefined"; }
        }

        public bool hasText
        {
            get { return !string.IsNullOrEmpty(_text) && _text != "Undefined"; }
        }

        public LanguageEntryEditStates editState
        {
            get { return _editState; }
            set
            {
                // The two guards keep New and Changed from overwriting each other; any other
                // transition is stored.
                if (_editState == LanguageEntryEditStates.New && value == LanguageEntryEditStates.Changed)
                    return;
                if (value == LanguageEntryEditStates.New && _editState == LanguageEntryEditStates.Changed)
                    return;

                _editState = value;
            }
        }

        public string key
        {
            get { return _key; }
            set
            {
                if (_key != value)
                {
                    _key = value;
                    editState = LanguageEntryEditStates.Changed;
                }
            }
        }

        public string nameSpace
        {
            get
            {
                if (string.IsNullOrEmpty(_key))
                    return string.Empty;
                int trenner = _key.LastIndexOf(".");
                if (trenner > -1)
                {
                    // Example: "a.b.c" gives "a.b"; a key with no dot gives "".
                    return _key.Substring(0, trenner);
                }
                return string.Empty;
            }
        }

        public string name
        {
            get
            {
                if (string.IsNullOrEmpty(_key))
                    return string.Empty;
                int trenner = _key.LastIndexOf(".");
                // Example: "a.b." has its dot at index 3 of 4 characters and gives "ERROR"; with
                // no dot the index is -1, so the whole key is returned.
                if (trenner >= _key.Length - 1)
                    return "ERROR";
                return _key.Substring(trenner + 1);
            }
        }

        public string toolTip
        {
            get { return _toolTip; }
            set
            {
                if (_toolTip != value)
                {
                    _toolTip = value;
                    editState = LanguageEntryEditStates.Changed;
                }
            }
        }

        public string file
        {
            get { return _file; }
            set
            {
                if (_file != value)
                {
                    _file = value;
                    editState = LanguageEntryEditStates.Changed;
                }
            }
        }

        public override string ToString()
        {
            return text;
        }
    }
}
