using System;

namespace SocialMap.Connector.Xml
{
    /// <summary>
    /// Versionsvergleich
    /// Einzelne Schemaversionen sind zweistellig, z.B. ergibt sich aus dem
    /// Wert 1203 die Version 12.3.
    /// </summary>
    enum SM_XMLFileVersions : uint
    {
        /// <summary>
        /// Vor sm_version 13 und vor speicherkompatibilität
        /// </summary>
        VersionBefore1300 = 0,
        /// <summary>
        /// Alle Versionen nach 1300
        /// </summary>
        Version1300 = 1300,
        /// <summary>
        /// Alle Versionen nach 2000
        /// </summary>
        Version2000 = 2000
    };
}
