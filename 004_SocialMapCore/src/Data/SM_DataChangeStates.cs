/*
 * Flags for data-change outcomes. Each value is a distinct bit, so several outcomes can be
 * combined with bitwise OR.
 */
using System;

namespace SocialMap.Core.Data
{
    [Flags]
    public enum SM_DataChangeStates : ushort
    {
        SameData = 1,
        DataChanged = 2,
        DataCreated = 4,

        AccessDenied = 8,
        ParameterError = 16,
        ChangingAbort = 32,
        Empty = 64,

        DataDeleted = 128,

        AttributeChanged = 256,
    }
}
