namespace CALDARIX.Interfaces
{
    /// <summary>
    /// Cut, copy and delete of the current selection; check CanCut, CanCopy and CanDelete before
    /// calling. Paste and select-all are IPasteable and ISelectable.
    /// </summary>
    public interface IClipboardHandler
    {
        // Properties
        bool CanCut { get; }

        bool CanCopy { get; }

        bool CanDelete { get; }

        // Methods
        void Cut();

        void Copy();

        void Delete();
    }
}
