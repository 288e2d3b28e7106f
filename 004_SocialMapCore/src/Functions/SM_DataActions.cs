/*
 * Numbers data operations and startup steps from 0 to 9. The explicit values match declaration
 * order, so existing codes must stay unchanged.
 */
namespace SocialMap.Core.Functions
{
    public enum SM_DataActions
    {
        // Reihenfolge überachtn!!!
        Import = 0,
        Export = 1,
        Open = 2,
        Save = 3,
        Update = 4,

        Program = 5,
        KernelInit = 6,
        DatabaseCreate = 7,
        DataSourceConnect = 8,
        LanguageInit = 9
    }
}
