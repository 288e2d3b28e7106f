using System;
using SocialMap.AddictionAnamnesis.Data;

namespace SocialMap.AddictionAnamnesis.Interfaces
{
    /// <summary>
    /// Specifies the logic connection, if a class need a SM_AddictionHelpHistory - Object
    /// </summary>
    interface IAddictionHelpHistory
    {
        /// <summary>
        /// gets/sets an SM_DataHelpHistory object
        /// </summary>
        SM_DataHelpHistory sm_addictionData
        {
            // The help history counterpart of IAddictionData, carrying an SM_DataHelpHistory
            // object instead.
            get;
            set;
        }
    }
}
