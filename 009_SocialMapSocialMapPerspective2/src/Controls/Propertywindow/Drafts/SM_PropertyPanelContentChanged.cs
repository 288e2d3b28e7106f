/*
 * Handler signature in which a property panel control reports a value payload as
 * SM_PropertyWindowValueData.
 */
using SocialMap.SocialMapPerspective2.Models;

namespace SocialMap.SocialMapPerspective2.Controls.Propertywindow.Drafts
{
    public delegate void SM_PropertyPanelContentChanged(SM_PropertyWindowControlDraftb sender, SM_PropertyWindowValueData e);
}
