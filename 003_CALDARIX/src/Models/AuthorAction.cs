/*
 * Byte enum of author actions; its default value 0 is None.
 */
namespace CALDARIX.Models
{
    using CALDARIX.Functions;

    public enum AuthorAction : byte
    {
        None = 0,
        Create = 1,
        Change = 2
    }

}
