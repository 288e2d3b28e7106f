namespace SocialMap.SocialMapPerspective2.Controls.Maincontrols
{
    /// <summary>
    /// Ein Dokumenteintrag wurde geändert.
    /// </summary>
    public delegate void SM_DocumentEntryChanged(object sender, EventArgsDocumentViewChanged e);
}
