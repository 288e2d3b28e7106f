namespace SocialMap.SocialMapPerspective2.Controls.Maincontrols
{
    /// <summary>
    /// Event um zu referenzieren, das eine Datei eines Dokumenteintrags gelöscht wurde.
    /// </summary>
    public delegate void SM_DocumentEntryFileDeleted(object sender, EventArgsDocumentViewChanged e);
}
