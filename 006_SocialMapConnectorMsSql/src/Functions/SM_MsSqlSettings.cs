namespace SocialMap.Connector.MsSql.Functions
{
    /// <summary>
    /// Gibt die Optionen wieder.
    /// </summary>
    public enum SM_MsSqlSettings : byte
    {
        /// <summary>
        /// Saved through its name text, so renaming the member changes the stored settings key.
        /// </summary>
        MsSqlReportDirectory = 0x00,
    }
}
