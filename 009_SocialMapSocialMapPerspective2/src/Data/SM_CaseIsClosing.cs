/*
 * Void handler signature that passes the case guid and the history guid as strings.
 */
namespace SocialMap.SocialMapPerspective2.Data
{
    public delegate void SM_CaseIsClosing(string CaseGuid, string HistoryGuid);
}
