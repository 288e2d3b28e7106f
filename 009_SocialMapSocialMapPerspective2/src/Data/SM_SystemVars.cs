/*
 * Lists keys for system variables, such as panel sizes and visibility, splitter distances, the
 * last opened case, history and flat file, and analysis timestamps.
 */
namespace SocialMap.SocialMapPerspective2.Data
{
    /// <summary>
    /// No member has an explicit value, so each one's int value is its position, starting at 0.
    /// Inserting a member shifts every later value.
    /// </summary>
    public enum SM_SystemVars : int
    {
        ObjektExplorer_ImageSize,
        SplitterVerticalDistance,
        SplitterHorizontalDistance,
        LastOpen_CaseGuid,
        LastOpen_HistoryGuid,
        ObjektExplorer_Show,
        ObjektExplorer_Width,
        ObjektExplorer_Height,
        EigenschaftenFenster_Show,
        EigenschaftenFenster_Width,
        EigenschaftenFenster_Height,
        Arbeitsbereich_Show,
        Arbeitsbereich_Width,
        Arbeitsbereich_Height,
        ShowGruppierungsButton,
        LastOpenFlatFileDirectory,
        LastOpenFlatFile,
        Analysis_LastConnect,
        Analysis_LastSynchron,
        Analysis_DefaultAlertTimeSpan,
        Width,
        Height,
        X,
        Y,
        DockStyle,
        Orientation,
        Visible,
        Enable,
        DotNetBarManager
    }
}
