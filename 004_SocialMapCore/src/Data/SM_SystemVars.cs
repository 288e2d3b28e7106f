/*
 * Numbers the system variables from 0 to 18 without gaps, in declaration order. The SocialMap_
 * entries and the plain Width, Height, X and Y entries are separate codes, so a new variable needs
 * 19 or higher.
 */
namespace SocialMap.Core.Data
{
    /// <summary>
    /// All systemvariables from Socialmap.
    /// </summary>
    public enum SM_SystemVars
    {
        SocialMap_Width = 0,
        SocialMap_Height = 1,
        SocialMap_Left = 2,
        SocialMap_Top = 3,
        SocialMap_WindowState = 4,
        LastOpenFlatFileDirectory = 5,
        Width = 6,
        Height = 7,
        X = 8,
        Y = 9,
        DockStyle = 10,
        Orientation = 11,
        Visible = 12,
        Enable = 13,
        DotNetBarManager = 14,
        LastOpen_CaseGuid = 15,
        LastOpen_HistoryGuid = 16,
        ObjektExplorer_ImageSize = 17,
        sm_export_lastdirectory = 18,
    }
}
