using System;

namespace SocialMap.Core.Interfaces {
    /// <summary>
    /// sind die unterschiedlichen ViewStyles  
    /// </summary>
    [Flags]
    public enum SM_ViewStyles : short{
        /// <summary>
        /// Ecomap
        /// </summary>
        EcoMap          = 1,
        /// <summary>
        /// Genogramm
        /// </summary>
        Genogram        = 2,
        /// <summary>
        /// GenogramChild
        /// </summary>
        GenogramChild   = 4
    }
}
