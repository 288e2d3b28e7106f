/*
 * Wraps an existing connection argument and exposes OSCI settings as typed properties, all kept in
 * the wrapped object's property store under fixed string keys. Every inherited member this class
 * overrides forwards to the wrapped instance, so values set here land in that instance. Integer
 * settings fall back to defaults when the lookup fails or the value is negative. File settings are
 * returned as absolute paths, while pins and the intermediary address come back unchanged.
 * Completeness is judged by whether every OSCI file exists and the address and both pins are
 * non-empty.
 */
using System;
using System.Collections.Specialized;

using System.IO;
namespace SocialMap.Connector.Osci.Controller
{
    public class SM_OsciConnectionFileArgument : CALDARIX.Helpers.ConnectionFileArgument
    {
        /// <summary>
        /// The wrapped argument that every property and override reads from and writes to; the
        /// constructor guarantees it is never null.
        /// </summary>
        private CALDARIX.Helpers.ConnectionFileArgument _connectionData;
        /// <summary>
        /// Rejects null up front, so no later forward has to check the wrapped instance.
        /// </summary>
        public SM_OsciConnectionFileArgument(CALDARIX.Helpers.ConnectionFileArgument connectionData)
        {
            if (connectionData == null)
            {
                throw new ArgumentNullException("connectionData");
            }
                _connectionData = connectionData;
        }
        private const string CACHE_OVERRIDE_LOCAL_USER = "OverrideLocalUser";
        private const string CACHE_POLLING_INTERVAL = "PollingInterval";
        /// <summary>
        /// Fallback for cache_PollingInterval when the lookup reports failure or the stored value
        /// is negative.
        /// </summary>
        private const int DEFAULT_POLLING_INTERVAL = 1;
        private const string CACHE_POLLING_TIMEOUT = "PollingTimeout";
        /// <summary>
        /// Fallback for cache_PollingTimeout under the same rule as the interval default.
        /// </summary>
        public const int DEFAULT_POLLING_TIMEOUT = 35;
        /// <summary>
        /// Returns whatever the lookup puts into the out parameter and ignores its success flag, so
        /// unlike the integer settings there is no explicit default here.
        /// </summary>
        public bool cache_overrideLocalUser
        {
            get
            {
                bool returnValue;
                _connectionData.getAddictionalPropertyAsBool(CACHE_OVERRIDE_LOCAL_USER, out returnValue);
                return returnValue;
            }
            set
            {
                _connectionData.setAddictionalProperty(CACHE_OVERRIDE_LOCAL_USER, value);
            }
        }
        /// <summary>
        /// Zero counts as a valid value. Only a failed lookup or a negative number yields
        /// DEFAULT_POLLING_INTERVAL, so a stored -5 reads back as 1 and a stored 0 reads back as 0.
        /// The setter stores negatives as given; only the getter replaces them.
        /// </summary>
        public int cache_PollingInterval
        {
            get
            {
                int returnValue;
                if (!_connectionData.getAddictionalPropertyAsInt(CACHE_POLLING_INTERVAL, out returnValue) || returnValue < 0)
                {
                    returnValue = DEFAULT_POLLING_INTERVAL;
                }
                return returnValue;
            }
            set
            {
                _connectionData.setAddictionalProperty(CACHE_POLLING_INTERVAL, value);
            }
        }
        /// <summary>
        /// Same rule as the interval: a stored 20 reads as 20, while a stored -1 or a missing entry
        /// reads as 35.
        /// </summary>
        public int cache_PollingTimeout
        {
            get
            {
                int returnValue;
                if (!_connectionData.getAddictionalPropertyAsInt(CACHE_POLLING_TIMEOUT, out returnValue) || returnValue < 0)
                {
                    returnValue = DEFAULT_POLLING_TIMEOUT;
                }
                return returnValue;
            }
            set
            {
                _connectionData.setAddictionalProperty(CACHE_POLLING_TIMEOUT, value);
            }
        }
        /// <summary>
        /// Keys under which the OSCI settings are stored. Values saved under one spelling are found
        /// only by that exact spelling, so renaming a key leaves earlier stored values unreachable.
        /// </summary>
        private const string OSCI_RECIPIENT_SIGNATURE_FILE = "RecipientSignatureFile";
        private const string OSCI_RECIPIENT_CIPHER_FILE = "RecipientCypherFile";
        private const string OSCI_PRIVATE_SIGNATURE_PIN = "PrivateSignaturePin";
        private const string OSCI_PRIVATE_SIGNATURE_FILE = "PrivateSignatureFile";
        private const string OSCI_PUBLIC_SIGNATURE_FILE = "PublicSignatureFile";
        private const string OSCI_PUBLIC_CIPHER_FILE = "PublicCipherFile";
        private const string OSCI_PRIVATE_CIPHER_FILE = "PrivateCypherFile";
        private const string OSCI_PRIVATE_CIPHER_PIN = "PrivateCypherPin";
        private const string OSCI_INTERMEDIARY_ADDRESS = "IntermediarAddress";
        private const string OSCI_INTERMEDIARY_CIPHER_FILE = "IntermediaryCipherFile";
        /// <summary>
        /// Stored as given but returned as an absolute path. Path.GetFullPath resolves a relative
        /// entry against the process's current directory at read time, so keys/recipient.cer read
        /// while the current directory is /opt/app comes back as /opt/app/keys/recipient.cer. Null
        /// or empty values are returned unchanged.
        /// </summary>
        public string osci_recipientSignatureFile
        {
            get
            {
                string returnValue;
                _connectionData.getAddictionalPropertyAsString(OSCI_RECIPIENT_SIGNATURE_FILE, out returnValue);
                if (!string.IsNullOrEmpty(returnValue))
                {
                    return Path.GetFullPath(returnValue);
                }
                return returnValue;
            }
            set
            {
                _connectionData.setAddictionalProperty(OSCI_RECIPIENT_SIGNATURE_FILE, value);
            }
        }
        /// <summary>
        /// Resolved to an absolute path on read, exactly like osci_recipientSignatureFile.
        /// </summary>
        public string osci_recipientCipherFile
        {
            get
            {
                string returnValue;
                _connectionData.getAddictionalPropertyAsString(OSCI_RECIPIENT_CIPHER_FILE, out returnValue);
                if (!string.IsNullOrEmpty(returnValue))
                {
                    return Path.GetFullPath(returnValue);
                }
                return returnValue;
            }
            set
            {
                _connectionData.setAddictionalProperty(OSCI_RECIPIENT_CIPHER_FILE, value);
            }
        }
        /// <summary>
        /// Returned exactly as stored; unlike the file settings it gets no path resolution.
        /// </summary>
        public string osci_privateSignaturePin
        {
            get
            {
                string returnValue;
                _connectionData.getAddictionalPropertyAsString(OSCI_PRIVATE_SIGNATURE_PIN, out returnValue);
                return returnValue;
            }
            set
            {
                _connectionData.setAddictionalProperty(OSCI_PRIVATE_SIGNATURE_PIN, value);
            }
        }
        /// <summary>
        /// Resolved to an absolute path on read, like the other file settings.
        /// </summary>
        public string osci_privateSignatureFile
        {
            get
            {
                string returnValue;
                _connectionData.getAddictionalPropertyAsString(OSCI_PRIVATE_SIGNATURE_FILE, out returnValue);
                if (!string.IsNullOrEmpty(returnValue))
                {
                    return Path.GetFullPath(returnValue);
                }
                return returnValue;
            }
            set
            {
                _connectionData.setAddictionalProperty(OSCI_PRIVATE_SIGNATURE_FILE, value);
            }
        }
        /// <summary>
        /// Resolved to an absolute path on read, like the other file settings.
        /// </summary>
        public string osci_publicSignatureFile
        {
            get
            {
                string returnValue;
                _connectionData.getAddictionalPropertyAsString(OSCI_PUBLIC_SIGNATURE_FILE, out returnValue);
                if (!string.IsNullOrEmpty(returnValue))
                {
                    return Path.GetFullPath(returnValue);
                }
                return returnValue;

            }
            set
            {
                _connectionData.setAddictionalProperty(OSCI_PUBLIC_SIGNATURE_FILE, value);
            }
        }
        /// <summary>
        /// Resolved to an absolute path on read, like the other file settings.
        /// </summary>
        public string osci_publicCipherFile
        {
            get
            {
                string returnValue;
                _connectionData.getAddictionalPropertyAsString(OSCI_PUBLIC_CIPHER_FILE, out returnValue);
                if (!string.IsNullOrEmpty(returnValue))
                {
                    return Path.GetFullPath(returnValue);
                }
                return returnValue;
            }
            set
            {
                _connectionData.setAddictionalProperty(OSCI_PUBLIC_CIPHER_FILE, value);
            }
        }
        /// <summary>
        /// Resolved to an absolute path on read, like the other file settings.
        /// </summary>
        public string osci_privateCipherFile
        {
            get
            {
                string returnValue;
                _connectionData.getAddictionalPropertyAsString(OSCI_PRIVATE_CIPHER_FILE, out returnValue);
                if (!string.IsNullOrEmpty(returnValue))
                {
                    return Path.GetFullPath(returnValue);
                }
                return returnValue;
            }
            set
            {
                _connectionData.setAddictionalProperty(OSCI_PRIVATE_CIPHER_FILE, value);
            }
        }
        /// <summary>
        /// Returned exactly as stored, like the signature pin.
        /// </summary>
        public string osci_privateCipherPin
        {
            get
            {
                string returnValue;
                _connectionData.getAddictionalPropertyAsString(OSCI_PRIVATE_CIPHER_PIN, out returnValue);
                return returnValue;
            }
            set
            {
                _connectionData.setAddictionalProperty(OSCI_PRIVATE_CIPHER_PIN, value);
            }
        }
        /// <summary>
        /// Plain text with no path resolution; IsCompletteOsci only checks that it is non-empty.
        /// </summary>
        public string osci_intermediaryAddress
        {
            get
            {
                string returnValue;
                _connectionData.getAddictionalPropertyAsString(OSCI_INTERMEDIARY_ADDRESS, out returnValue);
                return returnValue;
            }
            set
            {
                _connectionData.setAddictionalProperty(OSCI_INTERMEDIARY_ADDRESS, value);
            }
        }
        /// <summary>
        /// Resolved to an absolute path on read, like the other file settings.
        /// </summary>
        public string osci_intermediaryCipherFile
        {
            get
            {
                string returnValue;
                _connectionData.getAddictionalPropertyAsString(OSCI_INTERMEDIARY_CIPHER_FILE, out returnValue);
                if (!string.IsNullOrEmpty(returnValue))
                {
                    return Path.GetFullPath(returnValue);
                }
                return returnValue;
            }
            set
            {
                _connectionData.setAddictionalProperty(OSCI_INTERMEDIARY_CIPHER_FILE, value);
            }
        }
        /// <summary>
        /// From here on, the overrides forward to the wrapped instance, so they never touch this
        /// object's own inherited state.
        /// </summary>
        public override void setAddictionalProperty(string key, object value)
        {
            _connectionData.setAddictionalProperty(key, value);
        }
        /// <summary>
        /// Returns the wrapped instance's property collection, which is the same store the typed
        /// OSCI properties read and write.
        /// </summary>
        public override StringDictionary addictionalProperties
        {
            get { return _connectionData.addictionalProperties; }
        }
        public override string description
        {
            get { return _connectionData.description; }
            set { _connectionData.description = value; }
        }
        public override bool getAddictionalPropertyAsBool(string key, out bool value)
        {
            return _connectionData.getAddictionalPropertyAsBool(key, out value);
        }
        public override bool getAddictionalPropertyAsFloat(string key, out float value)
        {
            return _connectionData.getAddictionalPropertyAsFloat(key, out value);
        }
        public override bool getAddictionalPropertyAsInt(string key, out int value)
        {
            return _connectionData.getAddictionalPropertyAsInt(key, out value);
        }
        public override bool getAddictionalPropertyAsString(string key, out string value)
        {
            return _connectionData.getAddictionalPropertyAsString(key, out value);
        }
        /// <summary>
        /// True only when all seven file settings point to existing files and the intermediary
        /// address and both pins are non-empty. File.Exists returns false for a null or empty path,
        /// so a missing entry fails the check rather than throwing. Because the file getters
        /// resolve relative paths first, the result can change when the current directory changes.
        /// Evaluation stops at the first failing condition.
        /// </summary>
        public bool IsCompletteOsci
        {
            get
            {
                return File.Exists(osci_recipientSignatureFile) && File.Exists(osci_recipientCipherFile)
                    && !string.IsNullOrEmpty(osci_intermediaryAddress) && File.Exists(osci_intermediaryCipherFile)
                    && File.Exists(osci_privateCipherFile) && File.Exists(osci_publicCipherFile)
                    && !string.IsNullOrEmpty(osci_privateCipherPin)
                    && File.Exists(osci_privateSignatureFile) && File.Exists(osci_publicSignatureFile)
                    && !string.IsNullOrEmpty(osci_privateSignaturePin);
            }
        }
        /// <summary>
        /// Completeness reported to callers is decided solely by the OSCI check, not by the wrapped
        /// object's own IsComplette.
        /// </summary>
        public override bool IsComplette
        {
            get { return IsCompletteOsci; }
        }
        public override string name
        {
            get { return _connectionData.name; }
            set { _connectionData.name = value; }
        }
        public override string serverType
        {
            get { return _connectionData.serverType; }
            set { _connectionData.serverType = value; }
        }
        /// <summary>
        /// Forwards to the wrapped instance, so this object shows the same text as the argument it
        /// wraps.
        /// </summary>
        public override string ToString()
        {
            return _connectionData.ToString();
        }
        public override DateTime lastConnected
        {
            get { return _connectionData.lastConnected; }
            set { _connectionData.lastConnected = value; }
        }
        public override string key
        {
            get { return _connectionData.key; }
            set { _connectionData.key = value; }
        }
        /// <summary>
        /// The new key is created on the wrapped instance, and key reads it back from there.
        /// </summary>
        public override void createNewKey()
        {
            _connectionData.createNewKey();
        }
    }
}
