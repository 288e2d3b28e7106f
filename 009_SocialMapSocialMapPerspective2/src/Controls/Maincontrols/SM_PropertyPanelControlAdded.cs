namespace SocialMap.SocialMapPerspective2.Controls.Maincontrols
{
    /// <summary>
    /// Ein Control wurde dem Eigenschaftspanel hinzugefügt.
    /// </summary>
    public delegate void SM_PropertyPanelControlAdded(Propertywindow.Drafts.SM_PropertyWindowControlDraftb control);
}
