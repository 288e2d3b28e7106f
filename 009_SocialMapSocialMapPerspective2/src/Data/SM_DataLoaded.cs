/*
 * Void handler signature that passes the loading action plus the case and history guids.
 */
namespace SocialMap.SocialMapPerspective2.Data
{
    public delegate void SM_DataLoaded(SM_LoadingActions LoadingActions, string caseguid, string historyguid);
}
