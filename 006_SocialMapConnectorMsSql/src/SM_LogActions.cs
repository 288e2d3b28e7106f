namespace SocialMap.Connector.MsSql
{
    /// <summary>
    /// Gibt den Zustand der Log Aktivitäten zurück.
    /// </summary>
    internal enum SM_LogActions : byte
    {
        Select = 0x01,
        Insert = 0x02,
        Update = 0x03,
        LoginSuccess = 0x04,
        Logout = 0x05,
        LoginTry = 0x06,
        InsertOrUpdate = 0x07
    }
}
