using System;

namespace SocialMap.Connector.MsSql
{
    /// <summary>
    /// Zuständig für die Operationen auf der Datenbank.
    /// </summary>
    [Flags]
    internal enum SQL_Tasks : byte
    {
        Insert = 0x00,
        Update = 0x01,
        Delete = 0x02,
        /// <summary>
        /// Checked and InsertUpdate are single bits and can be combined with Update or Delete.
        /// </summary>
        Checked = 0x04,
        InsertUpdate = 0x08
    }
}
