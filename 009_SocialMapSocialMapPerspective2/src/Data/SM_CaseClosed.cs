/*
 * Handler signature that passes a case guid and a history guid as strings and returns nothing.
 */
namespace SocialMap.SocialMapPerspective2.Data
{
    public delegate void SM_CaseClosed(string CaseGuid,string HistoryGuid);
}
