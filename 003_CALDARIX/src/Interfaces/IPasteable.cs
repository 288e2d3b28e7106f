/*
 * Pairs a Paste method with a read-only CanPaste flag.
 */
namespace CALDARIX.Interfaces
{
    public interface IPasteable
    {
        // Properties
        bool CanPaste { get; }

        // Methods
        void Paste();
    }
}
