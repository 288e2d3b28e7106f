
/*
 * Handler signature that pairs a property panel control with a value-access data object.
 */
namespace SocialMap.SocialMapPerspective2.Controls.Propertywindow.Drafts
{
    public delegate void SM_PropertyPanelContentNeeded(SM_PropertyWindowControlDraftb sender, Models.SM_PropertyWindowValueAccessData e);
}
