/*
 * Handler signature that takes a sender and document-view change arguments and returns nothing.
 */
namespace SocialMap.SocialMapPerspective2.Controls.Maincontrols
{
    public delegate void SM_DocumentEntryFileChanged(object sender, EventArgsDocumentViewChanged e);
}
