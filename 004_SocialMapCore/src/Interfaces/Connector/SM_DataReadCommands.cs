/*
 * Two enums name the queries a data connector can run. SM_ReadCommands picks a read that returns a
 * DataTable through IDataConnector.sm_read, and SM_ReadValueCommands picks a read that returns one
 * object through sm_readValue. Both calls also take a parameter whose type depends on the command.
 * Every member has an explicit number, so position in the list and value differ, and members are
 * grouped by number band.
 */
namespace SocialMap.Core.Interfaces.Connector
{
    /// <summary>
    /// The first block lies within 1 to 36, the Open block within 101 to 123 and the last block
    /// within 201 to 226. C# accepts two members with the same number without any error, so a new
    /// member needs a value not yet used anywhere in this enum.
    /// </summary>
    public enum SM_ReadCommands
    {
        LoadSocialMap = 1,
        LoadAspect = 2,
        LoadObjects = 3,
        LoadTrackbars = 4,
        LoadTrackbarGroups = 5,
        LoadTrackBarColors = 6,
         /// <summary>
         /// Its value 29 sits out of sequence between 6 and 7. Only the number identifies the
         /// member, so where it stands in the list has no effect.
         /// </summary>
         LoadTrackbarsTrackbarGroupsMapping = 29,
         LoadTrackbarGroupsElementsMapping = 7,
        LoadGenerations = 8,
        LoadObjectsGroups = 9,
        LoadPrintForms = 10,
        LoadPrintFormGroups = 11,
        LoadPrintFormGroupsMapping = 12,
        LoadUserGroupMapping = 13,
        LoadUsers = 35,
        LoadUserGroupMappingForUser =33,
        LoadUserGroupRightsMapping = 36,
        LoadUserGroups = 14,
        LoadUserSettingsForUser = 15,
         LoadRelationTypes = 16,
        LoadIndicatorGroupsElementsMapping = 17,
        LoadIndicators = 18,
        LoadIndicatorsIndicatorGroupsMapping = 19,
        LoadIndicatorGroups = 20,
        LoadHistoryPhases = 23,
        LoadPropertyWindowGroups = 24,
        LoadPropertyWindowMapping = 25,
        LoadPropertyWindow = 26,
        LoadShapes = 27,
        LoadRights =  32,
        LoadCaseRolesRightsMapping = 30,
        LoadCaseRoles = 31,
        /// <summary>
        /// A member added right after this one without a number would take 34 + 1 = 35, the value
        /// LoadUsers already holds.
        /// </summary>
        LoadCaseUsersRolesDefault = 34,
        
        /// <summary>
        /// It is listed first in its block but holds the block's highest value, 123.
        /// </summary>
        OpenCasesBase = 123,
        OpenCase = 101,
        OpenHistory =  102,
        OpenObjects_Anamnesis = 104,
        OpenGenerationsCase = 105,
        OpenObjectsGroupsMapping = 106,
        OpenObjectsGroupsCase = 107,
        OpenIndicatorCase = 108,
        OpenLinescaseRelationTypesMapping = 109,
        LoadUserDefinedDiseases = 110,
        OpenCaseDefinedDiseases =  111,
        OpenDocuments = 112,
        OpenLinesCase = 113,
        OpenLines_Anamnesis = 114,
        OpenSymptoms = 115,
        OpenCaseHypothesis = 116,
        OpenObjectsCase = 117,
        GetJoinOfCaseAndHistory = 118,
        OpenTrackbarsLinesCase = 120,
        OpenTrackbarsObjectsCase =  121,
        OpenCaseUserRoles = 122,

        GetAllTables = 201,
        GetLastConnectedUserNames = 202,
        UserLogin = 203,
        BV_AlleCasesVonUser = 204,
        LadeActualCases = 205,
        ADMIN_PropertyWindowGroups = 206,
        ADMIN_PropertyWindowControlTypen = 207,
        UpdateZuDBVersion1040 = 208,
        CT_LadeAlleCases = 209,
        CT_LadeAlleHistory = 210,
        CT_LadeAlleObjectsCase = 211,
        CT_LadeAlleLinesCase = 212,
        CT_LadeAlleLinesAnamnesis = 213,
        CT_LadeAlleObjectsAnamnesis =214,
        CT_LadeAlleTrackbars_Linescase = 215,
        CT_LadeAlleTrackbars_Objectscase = 216,
        CT_LadeAlleCaseRights = 217,
        CT_LadeAlleSymptome = 218,
        CT_Red_Trackbars_objects_case = 219,
        CT_Red_Trackbars_lines_case = 220,
        

        LoadCaseRoleCreators = 221,
        LoadClientGroups = 222,
        LadeClientGroupMembers =223,
        LadeClientObjects = 224,
        LadeClientAnamnesis = 225,
        /// <summary>
        /// A member appended after this one without a number would receive 227.
        /// </summary>
        LadeClientsFromCases = 226


    }
    /// <summary>
    /// The values form three bands: 1 to 10, the single value 101, and the LastChangeOf block from
    /// 1001 upward.
    /// </summary>
    public enum SM_ReadValueCommands
    {
        /// <summary>
        /// It is listed before LoadDBVersion although its number is higher, and again only the
        /// value identifies the member.
        /// </summary>
        ExistsDatabase = 2,
        LoadDBVersion = 1,
        IsUserAdmin = 3,
        CountCaseWithThisGUID = 4,
        HistoryCountGuid = 5,
        LastHistoryGuid = 6,
        CaseGuidForThirdPartySystemID = 7,
        CountCaseWithThisRecordKey =8,
        CountCasesWithThisName = 9,
        TS_History = 10,//Anzahl der History Einträge


        GetUserGuidForCertifcate = 101,
        /// <summary>
        /// From here the numbers rise by one per member up to 1019 and then resume at 1022 up to
        /// 1034. Casting 1020 or 1021 to this enum gives a value with no name.
        /// </summary>
        LastChangeOfAspects = 1001,
        LastChangeOfCaseRoles = 1002,
        LastChangeOfCaseRolesCreators = 1003,
        LastChangeOfCaseRolesRightsMapping = 1004,
        LastChangeOfCasesUserRolesDefault = 1005,
        LastChangeOfGenerations = 1006,
        LastChangeOfHistoryPhases = 1007,
        LastChangeOfIndicatorGroups = 1008,
        LastChangeOfIndicatorGroupsElementsMapping = 1009,
        LastChangeOfIndicators = 1010,
        LastChangeOfIndicatorsIndicatorGroupsMapping = 1011,
        LastChangeOfObjects = 1012,
        LastChangeOfObjectsGroups = 1013,
        LastChangeOfPrintFormGroups = 1014,
        LastChangeOfPrintFormGroupsMapping = 1015,
        LastChangeOfPrintForms = 1016,
        LastChangeOfPropertyWindow = 1017,
        LastChangeOfPropertyWindowGroups = 1018,
        LastChangeOfPropertyWindowMapping = 1019,

        LastChangeOfRelationTypes = 1022,
        LastChangeOfRights = 1023,
        LastChangeOfShapes = 1024,
        LastChangeOfSocialMap = 1025,
        LastChangeOfTrackbarColors = 1026,
        LastChangeOfTrackbarGroups = 1027,
        LastChangeOfTrackbarGroupsElementsMapping = 1028,
        LastChangeOfTrackbars = 1029,
        LastChangeOfTrackbarsTrackbargroupsMapping = 1030,
        LastChangeOfUserGroups = 1031,
        LastChangeOfUserGroupsMapping = 1032,
        LastChangeOfUserGroupsRightsMapping = 1033,
        LastChangeOfUsers = 1034

        

        
    }

}
