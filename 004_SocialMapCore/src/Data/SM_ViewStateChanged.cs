/*
 * Handler type that receives the new SM_ViewStates value when the view state changes.
 */
using SocialMap.Core.Models;
namespace SocialMap.Core.Data
{
    public delegate void SM_ViewStateChanged(SM_ViewStates NewViewState);
}
