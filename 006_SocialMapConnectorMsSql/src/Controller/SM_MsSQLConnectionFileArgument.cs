using System;
using System.Collections.Specialized;
using CALDARIX.Helpers;

namespace SocialMap.Connector.MsSql.Controller
{
    /// <summary>
    /// SM_MSSqlConnectionFileArgument bildet die Informationen ab, um sich an den MSSql Server anzumelden.
    /// </summary>
    public class SM_MsSQLConnectionFileArgument : ConnectionFileArgument
    {
        /// <summary>
        /// Gibt an, ob die Windowsauthentifizierung verwendet werden soll.
        /// </summary>
        private const string WINDOWS_AUTHENTIFICATION = "WindowAuthentification";
        /// <summary>
        /// Gibt an, ob die Verbindung verschlüsselt ist.
        /// </summary>
        private const string ENCRYPTED = "crypted";

        /// <summary>
        /// Datenverbindungssätze.
        /// </summary>
        private ConnectionFileArgument _connectionData;

        /// <summary>
        /// Initialisiert eine neue Instanz der SM_MSSqlConnectionFileArgument.
        /// </summary>
        /// <param name="connectionData"></param>
        public SM_MsSQLConnectionFileArgument(ConnectionFileArgument connectionData)
        {
            // Every member forwards to the wrapped settings, so a null argument is rejected at
            // once.
            if (connectionData == null)
            {
                throw new ArgumentNullException("connectionData");
            }
            // The object is wrapped, not copied, so all changes made here land in the given
            // connection data.
            _connectionData = connectionData;
        }

        /// <summary>
        /// Gibt einen Wert zurück der angibt ob eine Windowsauthentifizierung verwendet werden soll.
        /// </summary>
        public bool useWindowsAuthentification
        {
            // Reads false when the key is missing or cannot be read as a bool.
            get
            {
                bool value = false;
                _connectionData.getAddictionalPropertyAsBool(WINDOWS_AUTHENTIFICATION, out value);
                return value;
            }
            set
            {
                // Stored among the extra properties of the wrapped data under the Windows-login
                // key.
                _connectionData.setAddictionalProperty(WINDOWS_AUTHENTIFICATION, value);
            }
        }

        /// <summary>
        /// Gibt einen Wert zurück der angibt, ob eine Verschlüsselte Verbidung verwendet werden soll.
        /// </summary>
        public bool useEncrypted
        {
            // Reads false when the key is missing or cannot be read as a bool.
            get
            {
                bool value = false;
                _connectionData.getAddictionalPropertyAsBool(ENCRYPTED, out value);
                return value;
            }
            set
            {
                _connectionData.setAddictionalProperty(ENCRYPTED, value);
            }
        }
        /// <summary>
        /// Setzt eine zusätzliche Option.
        /// </summary>
        /// <param name="key">Der key um auf die Option zuzugreifen.</param>
        /// <param name="value">Der Wert der Option.</param>
        public override void setAddictionalProperty(String key, Object value)
        {
            // Writes go to the wrapped object, so the Windows-login and encryption flags can also
            // be changed here by their key text.
            _connectionData.setAddictionalProperty(key, value);
        }
        /// <summary>
        /// Gibt die zusätzlichen Optionen zurück.
        /// </summary>
        public override StringDictionary addictionalProperties
        {
            // Returns the wrapped object's dictionary as it is; changes made through it reach the
            // stored settings.
            get { return _connectionData.addictionalProperties; }
        }

        /// <summary>
        /// Beschreibung
        /// </summary>
        public override string description
        {
            get
            {
                return _connectionData.description;
            }
            set
            {
                _connectionData.description = value;
            }
        }
        /// <summary>
        /// Gibt einen Wert eines boolschen Optionsparameters zurück.
        /// </summary>
        /// <param name="key">Der key um auf die Option zuzugreifen.</param>
        /// <param name="value">Der Wert im Out.</param>
        /// <returns>Gibt True zurück, wenn das suchen erfolgreich war. Ansonsten False.</returns>
        public override bool getAddictionalPropertyAsBool(string key, out bool value)
        {
            return _connectionData.getAddictionalPropertyAsBool(key, out value);
        }
        /// <summary>
        /// Gibt einen Wert eines float Optionsparameters zurück.
        /// </summary>
        /// <param name="key">Der key um auf die Option zuzugreifen.</param>
        /// <param name="value">Der Wert im Out.</param>
        /// <returns>Gibt True zurück, wenn das suchen erfolgreich war. Ansonsten False.</returns>
        public override bool getAddictionalPropertyAsFloat(string key, out float value)
        {
            return _connectionData.getAddictionalPropertyAsFloat(key, out value);
        }
        /// <summary>
        /// Gibt einen Wert eines integer Optionsparameters zurück.
        /// </summary>
        /// <param name="key">Der key um auf die Option zuzugreifen.</param>
        /// <param name="value">Der Wert im Out.</param>
        /// <returns>Gibt True zurück, wenn das suchen erfolgreich war. Ansonsten False.</returns>
        public override bool getAddictionalPropertyAsInt(string key, out int value)
        {
            return _connectionData.getAddictionalPropertyAsInt(key, out value);
        }
        /// <summary>
        /// Gibt einen Wert eines strings Optionsparameters zurück.
        /// </summary>
        /// <param name="key">Der key um auf die Option zuzugreifen.</param>
        /// <param name="value">Der Wert im Out.</param>
        /// <returns>Gibt True zurück, wenn das suchen erfolgreich war. Ansonsten False.</returns>
        public override bool getAddictionalPropertyAsString(string key, out string value)
        {
            return _connectionData.getAddictionalPropertyAsString(key, out value);
        }
        /// <summary>
        /// Gibt an, ob die Verbindung vollständig angegeben wurde.
        /// </summary>
        public override bool IsComplette
        {
            get
            {
                // Completeness is decided by the wrapped data alone; the two flags here are not
                // part of it.
                return _connectionData.IsComplette;
            }
        }
        /// <summary>
        /// Gibt den Namen zurück.
        /// </summary>
        public override string name
        {
            get
            {
                return _connectionData.name;
            }
            set
            {
                _connectionData.name = value;
            }
        }

        /// <summary>
        /// Gibt den Typ der Verbindung wieder.
        /// </summary>
        public override string serverType
        {
            get
            {
                return _connectionData.serverType;
            }
            set
            {
                _connectionData.serverType = value;
            }
        }

        #region base overrides 

        /// <summary>
        /// Gibt den DatenbankName der Verbindung zurück.
        /// </summary>
        public override string dataBaseName
        {
            get
            {
                return _connectionData.dataBaseName;
            }
            set
            {
                _connectionData.dataBaseName = value;
            }
        }

        /// <summary>
        /// Gibt das Passwort der Verbindung zurück.
        /// </summary>
        public override string password
        {
            get
            {
                // Passes the stored password through unchanged.
                return _connectionData.password;
            }
            set
            {
                _connectionData.password = value;
            }
        }

        /// <summary>
        /// Gibt die Server Adresse wieder.
        /// </summary>
        public override string serverAddress
        {
            get
            {
                return _connectionData.serverAddress;
            }
            set
            {
                _connectionData.serverAddress = value;
            }
        }

        /// <summary>
        /// Gibt die Verbindungs UserID wieder
        /// </summary>
        public override string userId
        {
            get
            {
                return _connectionData.userId;
            }
            set
            {
                _connectionData.userId = value;
            }
        }

        /// <summary>
        /// Gibt die Dataverbindung als String wieder.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return _connectionData.ToString();
        }

        /// <summary>
        /// Zeitpunkt wann die Verbindung zuletzt genutzt wurde.
        /// </summary>
        public override DateTime lastConnected
        {
            get
            {
                return _connectionData.lastConnected;
            }
            set
            {
                _connectionData.lastConnected = value;
            }
        }

        /// <summary>
        /// Gibt den eindeutigen Schlüssel zurück.
        /// </summary>
        public override string key
        {
            get
            {
                return _connectionData.key;
            }
            set
            {
                _connectionData.key = value;
            }
        }

        /// <summary>
        /// Erstellt einen neuen eindeutigen Schlüssel.
        /// </summary>
        public override void createNewKey()
        {
            // The new key is created on the wrapped object, which this wrapper reads its key from.
            _connectionData.createNewKey();
        }
        #endregion
    }
}
