/*
 * Handler signature that passes case and history guids and returns a bool answer.
 */
namespace SocialMap.SocialMapPerspective2.Data
{
    public delegate bool SM_CaseClosing(string CaseGuid, string HistoryGuid);
}
