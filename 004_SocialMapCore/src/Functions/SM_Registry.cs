namespace SocialMap.Core.Functions
{
    using System;
    using CALDARIX.Functions;
    using CALDARIX.Helpers;

    using SocialMap.Core.Controls.Dialogs;

    /// <summary>
    /// Every call works on one key path per hive, HKCU or HKLM, which is read from SM_Enviroment on
    /// each access.
    /// </summary>
    public static class SM_Registry
    {
        /// <summary>
        /// Registry RegistryPath OF the current user
        /// </summary>
        public static String[] RegistryPath_HKCU
        {
            get { return SM_Enviroment.getHKCURegistryPath; }
        }
        /// <summary>
        /// Registry RegistryPath OF the working Maschine
        /// </summary>
        public static String[] RegistryPath_HKLM
        {
            get { return SM_Enviroment.getHKLMRegistryPath; }
        }


        // Registry
        #region get
        /// <summary>
        /// Gets a Value as a string from the HKCU RegistryPath
        /// </summary>
        public static bool getUserValueAsString(string key, out string value)
        {
            try
            {
                // On an exception the read is logged and shown to the user in a message box, then
                // reported as false with an empty string.
                return RegistryHandler.getRegistryValueAsString(RegistryPaths.HKEY_CURRENT_USER, RegistryPath_HKCU, key, out value);
            }
            catch (Exception ex)
            {
                DebugLogbook.write(ex);
                SM_MessageBoxFunctions.showMessageBox(ex, true);
                value = "";
                return false;
            }
        }
        /// <summary>
        /// Gets a value as a string from the working Maschine Registry
        /// </summary>
        public static bool getMaschineValueAsString(string key, out string value)
        {
            try
            {
                return RegistryHandler.getRegistryValueAsString(RegistryPaths.HKEY_LOCAL_MACHINE, RegistryPath_HKLM, key, out value);
            }
            catch (Exception ex)
            {
                DebugLogbook.write(ex);
                SM_MessageBoxFunctions.showMessageBox(ex, true);
                value = "";
                return false;
            }
        }
        /// <summary>
        /// Gets a value as an Integer from the current user Registry
        /// </summary>
        public static bool getUserValueAsInt(string key, out int value)
        {
            try
            {
                // On an exception the value becomes -1. A stored -1 looks the same, so callers
                // must go by the return value.
                return RegistryHandler.getRegistryValueAsInt(RegistryPaths.HKEY_CURRENT_USER, RegistryPath_HKCU, key, out value);
            }
            catch (Exception ex)
            {
                DebugLogbook.write(ex);
                SM_MessageBoxFunctions.showMessageBox(ex, true);
                value = -1;
                return false;
            }
        }
        /// <summary>
        /// Gets a value as an Integer from the working Maschine Registry
        /// </summary>
        public static bool getMaschineValueAsInt(string key, out int value)
        {
            try
            {
                return RegistryHandler.getRegistryValueAsInt(RegistryPaths.HKEY_LOCAL_MACHINE, RegistryPath_HKLM, key, out value);
            }
            catch (Exception ex)
            {
                DebugLogbook.write(ex);
                SM_MessageBoxFunctions.showMessageBox(ex, true);
                value = -1;
                return false;
            }
        }
        #endregion


        // Methoden
        #region alle andern Methoden
        /// <summary>
        /// Checks if we can write to HKLM
        /// </summary>
        public static bool canWriteMaschine()
        {
            // Unlike the getters, the access checks and setters catch nothing, so exceptions from
            // RegistryHandler reach the caller without a log entry or message box.
            return RegistryHandler.canWrite(RegistryPaths.HKEY_LOCAL_MACHINE, RegistryPath_HKLM);
        }
        /// <summary>
        /// Checks if we can write to the current users HKCU
        /// </summary>
        public static bool canWriteUser()
        {
            return RegistryHandler.canWrite(RegistryPaths.HKEY_CURRENT_USER, RegistryPath_HKCU);
        }
        /// <summary>
        /// Checks if we can read HKCU of the current User
        /// </summary>
        public static bool canReadUser()
        {
            return RegistryHandler.canRead(RegistryPaths.HKEY_CURRENT_USER, RegistryPath_HKCU);
        }
        /// <summary>
        /// Checks if we can read Registry HKLM of the current maschine
        /// </summary>
        public static bool canReadMaschine()
        {
            return RegistryHandler.canRead(RegistryPaths.HKEY_LOCAL_MACHINE, RegistryPath_HKLM);
        }
        /// <summary>
        /// Sets a user value
        /// </summary>
        public static bool setUserValue(string key, object value)
        {
            return RegistryHandler.setValue(RegistryPaths.HKEY_CURRENT_USER, RegistryPath_HKCU, key, value);
        }
        /// <summary>
        /// Sets a maschine value
        /// </summary>
        public static bool setMaschineValue(string key, object value)
        {
            // Writing under HKLM normally needs administrative rights on Windows; canWriteMaschine
            // lets callers check before trying.
            return RegistryHandler.setValue(RegistryPaths.HKEY_LOCAL_MACHINE, RegistryPath_HKLM, key, value);
        }
        #endregion
    }
}
