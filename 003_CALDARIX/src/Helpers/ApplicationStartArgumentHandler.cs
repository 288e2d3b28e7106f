/*
 * Parses command-line arguments into a lookup of switch keys to values plus one main argument that
 * is not a switch. Each constructor stores the arguments and the two marker characters, then calls
 * seperateKeysAndValues to fill the dictionary right away. The static createInstance methods
 * replace one shared handler, and getInstance returns it, or null before the first createInstance.
 * Every lookup passes its key through checkKey, so a trailing separator or surrounding whitespace
 * does not matter, and StringDictionary stores its keys in lower case, so lookups also ignore
 * case.
 */
using System;
using System.Linq;
using System.Collections.Specialized;
using System.IO;
using System.Windows.Forms;

namespace CALDARIX.Helpers
{
    public class ApplicationStartArgumentHandler
    {
        protected string[] _basearguments;
        protected StringDictionary _keyValues;
        protected static ApplicationStartArgumentHandler _instance;
        private string _mainArgument;
        private char _parameterStarter;
        private char _keyValueSeparator;

        /// <summary>
        /// Example with ':' and '/': the argument "/lang:de" is stored under the key "/lang" with
        /// the value "de"; the key keeps its starter character.
        /// </summary>
        public ApplicationStartArgumentHandler(string[] args, char KeyValueSeparator, char ParameterStarter)
        {
            this._basearguments = args;
            this._keyValueSeparator = KeyValueSeparator;
            this._parameterStarter = ParameterStarter;
            seperateKeysAndValues();
        }

        public ApplicationStartArgumentHandler()
        {
            // The first element returned is the program itself; the loop skips it only if it
            // equals Application.ExecutablePath exactly.
            this._basearguments = Environment.GetCommandLineArgs();
            this._keyValueSeparator = char.Parse(":");
            this._parameterStarter = char.Parse("/");
            seperateKeysAndValues();
        }

        public static ApplicationStartArgumentHandler createInstance(string[] args, char KeyValueSeparator, char ParameterStarter)
        {
            // The assignment replaces any earlier shared handler and also returns the new one.
            return _instance = new ApplicationStartArgumentHandler(args, KeyValueSeparator, ParameterStarter);
        }

        public static ApplicationStartArgumentHandler createInstance()
        {
            return _instance = new ApplicationStartArgumentHandler();
        }

        public static ApplicationStartArgumentHandler getInstance()
        {
            return _instance;
        }

        private void seperateKeysAndValues()
        {
            // The dictionary is rebuilt from scratch each time this runs.
            this._keyValues = new StringDictionary();

            for (int i = 0; i < this._basearguments.Length; i++)
            {
                if (this._basearguments[i] == Application.ExecutablePath)
                    continue;

                if (this._basearguments[i].StartsWith(this.parameterStarter.ToString()))
                {
                    // The limit of 2 keeps any later separators in the value: "/a:b:c" becomes
                    // "/a" and "b:c", while "/v" with no separator gets the value "".
                    string[] kv = this._basearguments[i].Split(new char[] { this.keyValueSeparator }, 2);
                    if (kv.Length != 0)
                        this._keyValues.Add(checkKey(kv[0]), kv.Length > 1 ? kv[1].Trim() : "");
                }
                else if (!string.IsNullOrEmpty(this._basearguments[i]))
                {
                    // If there are several non-switch arguments, the last one wins.
                    _mainArgument = this._basearguments[i];
                }
            }
        }

        #region " Properties "
        public bool isMainArgumentAnExistingFile
        {
            // File.Exists returns false for null, so this is false when there is no main argument.
            get { return File.Exists(mainArgument); }
        }

        /// <summary>
        /// Because keys are stored in lower case, pairs that differ only in case match the same
        /// entry. With the default '/' starter, the "--" forms are never stored as keys and would
        /// become the main argument instead.
        /// </summary>
        public static string[] InfoArgs = new string[] { "/?", "/help", "/Help", "--?", "--help", "--Help", "--Hilfe", "--hilfe" };

        public string mainArgument
        {
            get { return _mainArgument; }
        }

        /// <summary>
        /// The key must include the starter character, for example "/lang".
        /// </summary>
        public bool containsKey(string key)
        {
            return this._keyValues.ContainsKey(checkKey(key));
        }

        public bool containsKey(string[] keys)
        {
            if (keys != null)
            {
                for (int i = 0; i < keys.Length; i++)
                {
                    if (this._keyValues.ContainsKey(checkKey(keys[i])))
                        return true;
                }
            }
            return false;
        }
        private string checkKey(string key)
        {
            // Example: "/lang:" and " /lang " both become "/lang". This uses the current
            // separator, so changing keyValueSeparator later changes how lookups are trimmed.
            return key.TrimEnd(this.keyValueSeparator).Trim();
        }


        /// <summary>
        /// Compares whether the value of the Parameter is the same as the value submitted
        /// </summary>
        /// <param name="key">Parameter which should be compared</param>
        /// <param name="value">value to compared with</param>
        /// <returns>Whether the value of the Parameter is the same as the value submitted</returns>
        public bool compare(string key, params string[] value)
        {
            // Returns true if the key's value equals any of the given strings. A missing key gives
            // null, so it matches only a null candidate.
            for (int i = 0; i < value.Length; i++)
            {
                if (getValue(key) == value[i])
                    return true;
            }
            return false;
        }

        public string getValue(string key)
        {
            if (this.containsKey(key))
                return this._keyValues[checkKey(key)];
            else
                return default(string);
        }

        /// <summary>
        /// Keys are tried in array order, and the first one present decides the result.
        /// </summary>
        public string getValue(string[] keys)
        {
            if (keys != null)
            {
                for (int i = 0; i < keys.Length; i++)
                {
                    if (containsKey(keys[i]))
                        return this._keyValues[checkKey(keys[i])];
                }
            }
            return default(string);
        }

        #region " Accessors "
        /// <summary>
        /// Gets or sets the Parameter Starter
        /// </summary>
        public char parameterStarter
        {
            get { return _parameterStarter; }
            // Changing this after construction does not parse the arguments again.
            set { _parameterStarter = value; }
        }

        /// <summary>
        /// Gets or sets the Key Value Separator
        /// </summary>
        public char keyValueSeparator
        {
            get { return _keyValueSeparator; }
            set { _keyValueSeparator = value; }
        } 
        #endregion
        #endregion

        /// <summary>
        /// Returns the Application Arguments readonly
        /// </summary>
        /// <returns>Returns all Application Arguments</returns>
        public override string ToString()
        {
            // Joins the raw arguments with single spaces and no quoting, including the program
            // path if it is present.
            if (this._basearguments != null && this._basearguments.Length > 0)
                return string.Join(" ", this._basearguments);
            else
                return string.Empty;
        }

        public bool containsInfoArgument
        {
            get
            {
                for (int i = 0; i < InfoArgs.Length; i++)
                {
                    // True as soon as any help spelling is present as a key.
                    if (this.containsKey(InfoArgs[i]))
                        return true;
                }
                return false;
            }
        }
    }
}
