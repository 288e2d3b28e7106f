/*
 * Handler signature that passes a case name and a record key and returns a bool.
 */
namespace SocialMap.SocialMapPerspective2.Data
{
    public delegate bool SM_CaseCreating(string CaseName, string Recordkey);
}
