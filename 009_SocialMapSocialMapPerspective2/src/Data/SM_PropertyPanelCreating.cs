/*
 * Handler signature that passes a property panel with a CancelEventArgs for the raiser.
 */
namespace SocialMap.SocialMapPerspective2.Data
{
    public delegate void SM_PropertyPanelCreating(Controls.Maincontrols.SM_PropertyPanel control, System.ComponentModel.CancelEventArgs e);
}
