/*
 * Byte-sized data actions: insert, update, delete, or automatic insert-or-update.
 */
namespace SocialMap.Core.Data
{
    public enum SM_Actions : byte
    {
        Insert = 0,
        Update = 1,
        Delete = 2,
        AutoInsertUpdate = 3,
    }
}
