/*
 * Handler signature that passes the loading action and the case and history guids and returns a
 * bool.
 */
namespace SocialMap.SocialMapPerspective2.Data
{
    public delegate bool SM_DataLoading(SM_LoadingActions LoadingActions, string caseguid, string historyguid);
}
