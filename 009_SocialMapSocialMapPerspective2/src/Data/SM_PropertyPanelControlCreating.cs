/*
 * Handler signature that passes a property window control draft with a CancelEventArgs.
 */
namespace SocialMap.SocialMapPerspective2.Data
{
    public delegate void SM_PropertyPanelControlCreating(Controls.Propertywindow.Drafts.SM_PropertyWindowControlDraftb control, System.ComponentModel.CancelEventArgs e);
}
