/*
 * Void handler signature for process updates that passes the loading action and both guids.
 */
namespace SocialMap.SocialMapPerspective2.Data
{
    public delegate void SM_DataLoadingProcessChanged(SM_LoadingActions LoadingActions, string caseguid, string historyguid);
}
