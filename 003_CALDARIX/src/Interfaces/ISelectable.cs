/*
 * Pairs a SelectAll method with a read-only CanSelectAll flag.
 */
namespace CALDARIX.Interfaces
{
    public interface ISelectable
    {
        // Properties
        bool CanSelectAll { get; }

        // Methods
        void SelectAll();
    }
}
