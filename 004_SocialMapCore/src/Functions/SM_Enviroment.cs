/*
 * Works out the folders, files and registry key paths the application uses. It builds them from
 * the startup path, special system folders, registry values and the install mode. Most getters
 * build their path on the first call and store it in a private static field. Later calls return
 * that stored value, so changes on disk or in the registry are not seen. A few, such as the
 * language string, the manuals folder and the license request path, are recomputed on every call.
 * The mode from getInstalledUserMode decides between folders under the startup path and folders
 * under the per-user or all-users application data directories. Several getters also create the
 * folder they return.
 */
using System;
using System.Linq;
using System.IO;
using System.Reflection;

using CALDARIX.Functions;
using CALDARIX.Helpers;

namespace SocialMap.Core.Functions
{
    public static class SM_Enviroment
    {
        /// <summary>
        /// Gibt die Adresse des TempDirectory
        /// </summary>
        /// <returns></returns>
        public static string getTempDirectory()
        {
            return SystemFunctions.tempFolder;
        }

        /// <summary>
        /// Gibt den Ort der All Users Installation zurück
        /// </summary>
        /// <returns>C:\Users\ALL Users\Programm Files\Program</returns>
        public static string getCommonProgramFilesDirectory()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles), SM_Application.Name);
        }

        const string FOLDER_UPDATES_NAME = "Updates";
        /// <summary>
        /// Null means not yet resolved. An empty string means the fallback folder could not be
        /// created; because it is not null, that failure is kept and not retried.
        /// </summary>
        static string _FOLDER_UPDATES = null;

        /// <summary>
        /// Resolved once. The Updates folder beside the startup path is used only if it already
        /// exists. Otherwise the Updates folder under getCommonProgramFilesDirectory is created and
        /// marked hidden.
        /// </summary>
        public static string FOLDER_UPDATES
        {
            get
            {
                if (_FOLDER_UPDATES == null)
                {
                    _FOLDER_UPDATES = SM_Application.StartupPath + Path.DirectorySeparatorChar + FOLDER_UPDATES_NAME;
                    if (!Directory.Exists(_FOLDER_UPDATES))
                    {
                        _FOLDER_UPDATES = getCommonProgramFilesDirectory() + Path.DirectorySeparatorChar + FOLDER_UPDATES_NAME;

                        // Creating under the common program files folder can throw, for example
                        // without write rights. The exception is logged and the empty string is
                        // returned instead.
                        try
                        {
                            DirectoryInfo directoryInfo = new DirectoryInfo(_FOLDER_UPDATES);
                            directoryInfo.Create();
                            directoryInfo.Attributes = FileAttributes.Hidden;
                        }
                        catch (Exception ex)
                        {
                            _FOLDER_UPDATES = string.Empty;
                            DebugLogbook.write(ex);
                        }
                    }
                }
                return _FOLDER_UPDATES;
            }
            set
            {
                // Only an existing directory is accepted. Any other value, null included, is
                // ignored without error and the previous path stays.
                if (Directory.Exists(value))
                {
                    _FOLDER_UPDATES = value;
                }
            }
        }

        const string DEFAULT_MANUELS_FOLDER_NAME = "Manuels";

        /// <summary>
        /// Holt Im Hauptprogrammeordner ein Ordner mit Namen Manuel
        /// </summary>
        /// <returns></returns>
        public static string getManuelsDirectory()
        {
            string path = Path.Combine(SM_Application.StartupPath, DEFAULT_MANUELS_FOLDER_NAME);

            if (Directory.Exists(path))
            {
                return path;
            }
            return string.Empty;
        }

        public const string DEFAULT_LANGUAGE = "de";
        /// <summary>
        /// Holds the last value returned by getLanguageString. It is overwritten on every call and
        /// never read as a cache.
        /// </summary>
        static string _LANGUAGE_STRING = null;
        const string FOLDER_LANGUAGE_NAME = "Language";
        static string _FOLDER_LANGUAGE = null;

        /// <summary>
        /// Holt die Sprache
        /// </summary>
        /// <returns></returns>
        public static string getLanguageString()
        {
            if (!SM_Registry.getUserValueAsString(FOLDER_LANGUAGE_NAME, out _LANGUAGE_STRING))
            {
                if (!SM_Registry.getMaschineValueAsString(FOLDER_LANGUAGE_NAME, out _LANGUAGE_STRING))
                {
                    _LANGUAGE_STRING = DEFAULT_LANGUAGE;
                }
            }

            return _LANGUAGE_STRING;
        }

        /// <summary>
        /// Gibt den Ordner mit allen Übersetzungen zurück
        /// </summary>
        /// <returns></returns>
        public static string getFolderLanguage()
        {
            if (_FOLDER_LANGUAGE == null)
            {
                _FOLDER_LANGUAGE = Path.Combine(SM_Application.StartupPath, FOLDER_LANGUAGE_NAME);
            }
            return _FOLDER_LANGUAGE;
        }

        /// <summary>
        /// Ignores null or empty values, values starting with a dot such as ".\Language", and
        /// folders that do not exist. Any other value replaces the language folder for all later
        /// getFolderLanguage calls.
        /// </summary>
        public static void setFolderLanguage(string value)
        {
            if (string.IsNullOrEmpty(value) || value.StartsWith("."))
            {
                return;
            }

            if (Directory.Exists(value))
            {
                _FOLDER_LANGUAGE = value;
            }
        }

        const string DEFAULT_FOLDER_PLUGINS_NAME = "Plugins";
        static string _PLUGIN_DIRECTORY = null;

        /// <summary>
        /// Plugin Verzeichniss
        /// </summary>
        /// <returns></returns>
        public static string getPluginDirectory()
        {
            if (_PLUGIN_DIRECTORY == null)
            {
                _PLUGIN_DIRECTORY = Path.Combine(SM_Application.StartupPath, DEFAULT_FOLDER_PLUGINS_NAME);
            }
            return _PLUGIN_DIRECTORY;
        }

        #region RegistryKey

        static string[] _REGISTRY_PATH_HKLM = null;
        /// <summary>
        /// 36Bit: SOFTWARE/Wow6432Node/SocialMap/SocialMap
        /// 36Bit: SOFTWARE/SocialMap/SocialMap
        /// </summary>
        public static string[] getHKLMRegistryPath
        {
            get
            {
                if (_REGISTRY_PATH_HKLM == null)
                {
                    ProcessorArchitecture processorArchitecture = SystemFunctions.getProcessorArchitectur();
                    if (processorArchitecture == System.Reflection.ProcessorArchitecture.IA64 || processorArchitecture == System.Reflection.ProcessorArchitecture.Amd64)
                    {
                        _REGISTRY_PATH_HKLM = new string[] { "SOFTWARE", "Wow6432Node", SM_Application.Company, SM_Application.UserFolderName };
                    }
                    else
                    {
                        _REGISTRY_PATH_HKLM = new string[] { "SOFTWARE", SM_Application.Company, SM_Application.UserFolderName };
                    }
                    DebugLogbook.write(LogbookActions.MethodContent, LogbookStates.Information, "RegistryPath = {0}", string.Join("/", _REGISTRY_PATH_HKLM));
                }
                return _REGISTRY_PATH_HKLM;
            }
        }

        static string[] _REGISTRY_PATH_HKCU = null;
        /// <summary>
        /// HKey.CurrentUser : SOFTWARE/SocialMap/SocialMap
        /// </summary>
        public static string[] getHKCURegistryPath
        {
            get
            {
                if (_REGISTRY_PATH_HKCU == null)
                {
                    _REGISTRY_PATH_HKCU = new string[] { "SOFTWARE", SM_Application.Company, SM_Application.UserFolderName };
                    DebugLogbook.write(LogbookActions.MethodContent, LogbookStates.Information, "HKCU RegistryPath = {0}", string.Join("/", _REGISTRY_PATH_HKCU));
                }
                return _REGISTRY_PATH_HKCU;
            }
        }
        #endregion

        #region InstalledUserMode
        /// <summary>
        /// Empty marks the mode as not yet resolved. Every branch of getInstalledUserMode replaces
        /// it, so resolution runs only once.
        /// </summary>
        static SM_UserInstallMode _INSTALLED_USER_MODE = SM_UserInstallMode.Empty;
        /// <summary>
        /// Wird die Anwendung gerade Portable genutzt oder als installation
        /// </summary>
        /// <returns></returns>
        public static SM_UserInstallMode getInstalledUserMode()
        {
            if (_INSTALLED_USER_MODE == SM_UserInstallMode.Empty)
            {
                if (Directory.Exists(getPortableSettingsDirectory()))
                {
                    _INSTALLED_USER_MODE = SM_UserInstallMode.Portable;
                }

                string registry;
                if (SM_Registry.getMaschineValueAsString("InstallMode", out registry))
                {
                    DebugLogbook.write(LogbookActions.MethodContent, LogbookStates.Information, "Find InstallMode in Registry = {0}", registry);
                    if (registry.isEqual("allusers"))
                    {
                        _INSTALLED_USER_MODE = SM_UserInstallMode.AllUser;
                    }
                    else
                    {
                        _INSTALLED_USER_MODE = SM_UserInstallMode.CurrentUser;
                    }
                }
                else
                {
                    DebugLogbook.write(LogbookActions.MethodContent, LogbookStates.Error, "Can't Find InstallMode in Registry, Use CurrentUser Settings");
                    _INSTALLED_USER_MODE = SM_UserInstallMode.CurrentUser;
                }
                DebugLogbook.write(LogbookActions.MethodContent, LogbookStates.Information, "InstallMode = {0}", _INSTALLED_USER_MODE);
            }
            return _INSTALLED_USER_MODE;
        }
        #endregion

        #region MyDocuments
        /// <summary>
        /// Public and writable from outside. Once it holds a non-null value,
        /// getMyDocumentsDirectory returns it unchanged without creating the folder.
        /// </summary>
        public static string _MYDOCUMENTS = null;
        /// <summary>
        /// Holt das Verzeichnis den Dokumenten mit dem Application Parch
        /// C:\Users\MyNameSpace\Dokumente\SocialMap
        /// </summary>
        /// <returns></returns>
        public static string getMyDocumentsDirectory()
        {
            if (_MYDOCUMENTS == null)
            {
                if (SM_Enviroment.getInstalledUserMode() == SM_UserInstallMode.Portable)
                {
                    _MYDOCUMENTS = Path.Combine(getPortableDirectory(), SM_Application.UserFolderName);
                }
                else
                {
                    if (!SM_Registry.getUserValueAsString("ConfigPath", out _MYDOCUMENTS))
                    {
                        if (!SM_Registry.getMaschineValueAsString("ConfigPath", out _MYDOCUMENTS))
                        {
                            _MYDOCUMENTS = SystemFunctions.myDocumentsDirectory;
                            _MYDOCUMENTS = Path.Combine(_MYDOCUMENTS, SM_Application.UserFolderName);
                        }
                    }
                }
                // If createDirectory reports success, a trailing separator is cut off, e.g.
                // "D:\Config\" becomes "D:\Config". If not, the plain documents folder is used,
                // without the UserFolderName part.
                if (FileFunctions.createDirectory(_MYDOCUMENTS))
                {
                    _MYDOCUMENTS = _MYDOCUMENTS.TrimEnd(Path.DirectorySeparatorChar);
                }
                else
                {
                    _MYDOCUMENTS = SystemFunctions.myDocumentsDirectory;
                }
            }
            return _MYDOCUMENTS;
        }
        #endregion

        /// <summary>
        /// Returns only the file name connection2.xml, not a path. getConnectionFilePath adds the
        /// folder.
        /// </summary>
        public static string getConncetionFile()
        {
            return DEFAULT_FILE_SETTINGS_CONNECTIONS_NAME;
        }

        const string DEFAULT_FILE_SETTINGS_CONNECTIONS_NAME = "connection2.xml";
        static string _CONNECTION_FILEPATH = null;

        /// <summary>
        /// Holt den Dateipfad für die Connection
        /// </summary>
        /// <returns></returns>
        public static string getConnectionFilePath()
        {
            if (_CONNECTION_FILEPATH == null)
            {
                if (getInstalledUserMode() == SM_UserInstallMode.Portable)
                {
                    _CONNECTION_FILEPATH = Path.Combine(getPortableSettingsDirectory(), DEFAULT_FILE_SETTINGS_CONNECTIONS_NAME);
                }
                else if (getInstalledUserMode() == SM_UserInstallMode.CurrentUser)
                {
                    _CONNECTION_FILEPATH = Path.Combine(getAllUserSettingsDirectory(), DEFAULT_FILE_SETTINGS_CONNECTIONS_NAME);
                }
                else
                {
                    _CONNECTION_FILEPATH = Path.Combine(getAllUserSettingsDirectory(), DEFAULT_FILE_SETTINGS_CONNECTIONS_NAME);
                }
            }
            return _CONNECTION_FILEPATH;
        }

        #region LicenseFile

        public const string FILE_LICENSE_REQUEST_EXTENSION = "co.req";
        /// <summary>
        /// Yields "sm.co.req": the base name, a dot and the extension.
        /// </summary>
        public static string getLicenseRequestFile
        {
            get
            {
                return _FILE_LICENSE_REQUEST_NAME + "." + FILE_LICENSE_REQUEST_EXTENSION;
            }
        }

        const string _FILE_LICENSE_REQUEST_NAME = "sm";

        /// <summary>
        /// Not cached, so the install mode and folder are asked on each call. Portable puts the
        /// request file in the portable settings folder; every other mode puts it in the all-users
        /// settings folder.
        /// </summary>
        public static string getLicenseRequestFilePath()
        {
            if (getInstalledUserMode() == SM_UserInstallMode.Portable)
            {
                return Path.Combine(getPortableSettingsDirectory(), getLicenseRequestFile);
            }
            else
            {
                return Path.Combine(getAllUserSettingsDirectory(), getLicenseRequestFile);
            }
        }

        public const string DEFAULT_FILE_LICENSE_RESPONSE_EXTENSION = "co.lic";
        public const string DEFAULT_FILE_LICENSE_RESPONSE_NAME = "sm";
        /// <summary>
        /// Yields "sm.co.lic", built from the two public constants.
        /// </summary>
        public static string getLicenseResponceFile
        {
            get
            {
                return DEFAULT_FILE_LICENSE_RESPONSE_NAME + "." + DEFAULT_FILE_LICENSE_RESPONSE_EXTENSION;
            }
        }

        static string _LICENSE_RESPONCE_FILE_PATH = null;
        
        /// <summary>
        /// Uses the same folder choice as the request file, but caches the first result.
        /// </summary>
        public static string getLicenseResponceFilePath()
        {
            if (_LICENSE_RESPONCE_FILE_PATH == null)
            {
                if (getInstalledUserMode() == SM_UserInstallMode.Portable)
                {
                    _LICENSE_RESPONCE_FILE_PATH = Path.Combine(getPortableSettingsDirectory(), getLicenseResponceFile);
                }
                else
                {
                    _LICENSE_RESPONCE_FILE_PATH = Path.Combine(getAllUserSettingsDirectory(), getLicenseResponceFile);
                }
            }
            return _LICENSE_RESPONCE_FILE_PATH;
        }
        #endregion

        const string DEFAULT_FOLDER_SETTINGS_NAME = "Settings";

        /// <summary>
        /// 2.2 Version
        /// </summary>
        /// <returns></returns>
        public static string getSettungsFolderOld()
        {
            return Path.Combine(getMyDocumentsDirectory(), DEFAULT_FOLDER_SETTINGS_NAME);
        }

        #region Directory

        /// <summary>
        /// StartupPath\Settings, recomputed on each call and not created.
        /// </summary>
        public static string getPortableSettingsDirectory()
        {
            return Path.Combine(getPortableDirectory(), DEFAULT_FOLDER_SETTINGS_NAME);
        }

        public static string getPortableDirectory()
        {
            return SM_Application.StartupPath;
        }

        static string _ALLUSER_SETTINGS_DIRECTORY = null;

        /// <summary>
        /// C:\ProgramData\GmbH\SocialMap\Settings
        /// </summary>
        /// <returns></returns>
        public static string getAllUserSettingsDirectory()
        {
            if (string.IsNullOrEmpty(_ALLUSER_SETTINGS_DIRECTORY))
            {
                _ALLUSER_SETTINGS_DIRECTORY = Path.Combine(getAllUserDirectory(), DEFAULT_FOLDER_SETTINGS_NAME);
                CALDARIX.Functions.FileFunctions.createDirectory(_ALLUSER_SETTINGS_DIRECTORY);
            }
            return _ALLUSER_SETTINGS_DIRECTORY;
        }

        static string _ALLUSER_DIRECTORY = null;

        /// <summary>
        /// C:\ProgramData\GmbH\SocialMap
        /// </summary>
        /// <returns></returns>
        public static string getAllUserDirectory()
        {
            if (string.IsNullOrEmpty(_ALLUSER_DIRECTORY))
            {
                if (getInstalledUserMode() == SM_UserInstallMode.Portable)
                {
                    _ALLUSER_DIRECTORY = getPortableDirectory();
                }
                else
                {
                    _ALLUSER_DIRECTORY = FileFunctions.combinePaths(SystemFunctions.allUserApplicationDataDirectory, SM_Application.Company, SM_Application.UserFolderName);
                }
                CALDARIX.Functions.FileFunctions.createDirectory(_ALLUSER_DIRECTORY);
            }
            return _ALLUSER_DIRECTORY;
        }

        static string _USER_DIRECTORY = null;

        /// <summary>
        /// C:\User\NAme\AppData\Roaming\GmbH\SocialMap
        /// </summary>
        /// <returns></returns>
        public static string getUserDirectory()
        {
            if (string.IsNullOrEmpty(_USER_DIRECTORY))
            {
                if (getInstalledUserMode() == SM_UserInstallMode.Portable)
                {
                    _USER_DIRECTORY = getPortableDirectory();
                }
                else
                {
                    _USER_DIRECTORY = FileFunctions.combinePaths(SystemFunctions.userApplicationDataDirectory, SM_Application.Company, SM_Application.UserFolderName);
                }
                CALDARIX.Functions.FileFunctions.createDirectory(_USER_DIRECTORY);
            }
            return _USER_DIRECTORY;
        }

        static string _USER_SETTINGS_DIRECTORY = null;

        /// <summary>
        /// C:\User\NAme\AppData\Roaming\GmbH\SocialMap\Settings
        /// </summary>
        /// <returns></returns>
        public static string getUserSettingsDirectory()
        {
            if (string.IsNullOrEmpty(_USER_SETTINGS_DIRECTORY))
            {
                _USER_SETTINGS_DIRECTORY = Path.Combine(getUserDirectory(), DEFAULT_FOLDER_SETTINGS_NAME);
                CALDARIX.Functions.FileFunctions.createDirectory(_USER_SETTINGS_DIRECTORY);
            }
            return _USER_SETTINGS_DIRECTORY;
        }
        #endregion
    }
}
