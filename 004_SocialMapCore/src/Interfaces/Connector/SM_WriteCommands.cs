/*
 * SM_WriteCommands chooses which write IDataConnector.sm_write performs with the DataTable it
 * receives. The numbers are explicit, so members are matched by value, not by order.
 */
namespace SocialMap.Core.Interfaces.Connector
{
   /// <summary>
   /// Case data uses 1 to 21 and user and login writes use 1000 to 1005. InsertSocialMap = 1 is
   /// listed after 3 and 2.
   /// </summary>
   public enum SM_WriteCommands
    {
        InsertCaseHypothesis = 3,
        InsertAspect = 2,
        InsertSocialMap = 1,
        WriteDiseases  = 4,
        InsertIndicatorCase = 5,
        InsertObjectsGroupsMapping = 6,
        InsertGenerationCase = 7,
        InsertObjectsGroupCase = 8,
        InsertDocuments = 9,
        InsertSymptoms = 10,
        InsertRelationtypeMappings = 11,
        InsertConnected =1000,
        WriteUserConfig = 1001,
        WriteUserLogin =  1002,
        WriteUserLogout = 1003,
        WriteUser = 1004,
        WriteUserGroupMapping = 1005,
        WriteCase = 12,
        InsertHistory = 13,
        InsertObjectsCase = 14,
        InsertObjectsAnamnesis = 15,
        InsertLinesCase = 16,
        InsertLinesAnamnesis = 17,
        InsertTrackbarLinesCase = 18,
        InsertTrackbarObjectsCase = 19,
        WriteAccessControl =  20,
        WriteCasesBase =  21
    }
}
