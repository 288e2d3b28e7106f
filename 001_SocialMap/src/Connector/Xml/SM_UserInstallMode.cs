namespace SocialMap.Connector.Xml
{
    /// <summary>
    /// Equivalent zu 
    /// Microsoft.Win32.UserInstallMode
    /// zum Installieren von Setups
    /// http://msdn.microsoft.com/en-us/library/microsoft.win32.userinstallmode(VS.80).aspx
    /// </summary>
    enum SM_UserInstallMode : int
    {
        /// <summary>
        /// Werte für Alle Benutzer
        /// </summary>
        AllUser = 0,
        /// <summary>
        /// Werte für aktuellen Benutzer
        /// </summary>
        CurrentUser = 1,
        /// <summary>
        /// Automatische Ermittlung (AllUser|CurrentUser)
        /// </summary>
        Automatic = 2
    };
}
