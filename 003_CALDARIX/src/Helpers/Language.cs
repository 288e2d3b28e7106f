namespace CALDARIX.Helpers
{
    /// <summary>
    /// Tracks unsaved edits to a language entry; None means it matches what was loaded.
    /// </summary>
    public enum LanguageEntryEditStates : byte
    {
        None = 0,
        New = 1,
        Changed = 2,
        Deleted = 3
    }

    public enum LanguageEntryTypes : byte
    {
        text = 0,
        tooltip = 1,
        key = 2
    }

    public delegate void LanguageKeyNotFoundEventHandler(Language sender, LanguageEventArgs e);

}
