using System;
using System.Xml;

namespace SocialMap.AddictionAnamnesis.Models {

    using CALDARIX.Functions;

    /// <summary>
    /// Mit dieser Klasse kannst Du einen Wert in der Datenbank checken
    /// </summary>
    public class SM_ControllerCheckAgeBox {

        #region class members...
        private bool _sm_checked = false;
        /// <summary>
        /// -1 means nothing has been loaded yet; parsing sets 0 for an age that is missing or
        /// unreadable.
        /// </summary>
        private int _sm_age = -1;
        #endregion


        /// <summary>
        /// Der Konstruktor der Klasse - übernimmt als Übergabewert einen Parameter
        /// und setzt in einen String.
        /// </summary>
		public SM_ControllerCheckAgeBox(object value) {
            sm_load(value);
        }


        /// <summary>
        /// Der Konstruktor der Klasse - verschiedene Daten initialisieren.
        /// </summary>
		public SM_ControllerCheckAgeBox() {
            // konstruktor
        }


        #region properties
        #region sm_checked
        /// <summary>
        /// Checkbox aktiviert.
        /// </summary>
        public bool sm_checked {
            get {
                return _sm_checked;
            }
            set {
                _sm_checked = value;
            }
        }
        #endregion
        #region sm_age
        /// <summary>
        /// holt den Wert
        /// </summary>
        public int sm_age {
            get {
                return _sm_age;
            }
            set {
                _sm_age = value;
            }
        }
        #endregion
        #endregion


        #region methods...
        #region private methods
        #region xmlParse
        /// <summary>
        /// Hole Daten aus Xmlstring
        /// </summary>
        /// <param name="xmlString"></param>
        private void sm_xmlParse(string xmlString) {
            if (!string.IsNullOrEmpty(xmlString) && XmlFunctions.isValidXhtml(xmlString)) {
                XmlDocument xmlDocument = new XmlDocument();
                // With XmlResolver null, no external DTDs or entities are fetched while the stored
                // string is parsed.
                xmlDocument.XmlResolver = null;
                xmlDocument.LoadXml(xmlString);
                if (xmlDocument.DocumentElement.Attributes["checked"] != null) {
                    XmlNode rootChecked = xmlDocument.DocumentElement.Attributes["checked"];
                    if (rootChecked != null && !string.IsNullOrEmpty(rootChecked.InnerXml)) {
                        // TryParse writes false into the field when parsing fails, so bad text
                        // reads as unchecked.
                        bool.TryParse(rootChecked.InnerXml, out this._sm_checked);
                    }
                    else {
                        _sm_checked = false;
                    }
                    rootChecked = null;
                }
                else {
                    _sm_checked = false;
                }
                if (!string.IsNullOrEmpty(xmlDocument.DocumentElement.InnerText)) {
                    // TryParse has already written 0 into the field on failure; the explicit set
                    // does the same thing again.
                    if (!int.TryParse(xmlDocument.DocumentElement.InnerText, out this._sm_age)) {
                        this.sm_age = 0;
                    }
                }
                else {
                    this.sm_age = 0;
                }
                xmlDocument = null;
            }
        }
        #endregion
        #endregion


        #region sm_load
        /// <summary>
        /// Laden der daten
        /// </summary>
        /// <param name="value"></param>
        public void sm_load(object value) {
            // Null and DBNull keep the current values, so a database column with no value leaves
            // age at -1.
            if (value != null && value != System.DBNull.Value) {
                sm_xmlParse(value.ToString().Trim());
            }
        }
        #endregion


        #region sm_getXmlText
        /// <summary>
        /// Liefert die Daten als Xml-Text.
        /// </summary>
        /// <returns></returns>
        public string sm_getXmlText() {
            // Written in the form that sm_xmlParse reads: the checked state as an attribute and
            // the age as element text, e.g. <value checked="True">16</value>.
            return string.Format("<value checked=\"{0}\">{1}</value>", this.sm_checked.ToString(), this.sm_age);
        }
        #endregion
        #endregion
    }
}
