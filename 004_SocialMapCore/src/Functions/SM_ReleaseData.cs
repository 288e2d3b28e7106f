#region

using DevComponents.DotNetBar;
using SocialMap.Core.Functions.Registration;

#endregion

namespace SocialMap.Core.Functions
{
    public class SM_ReleaseData
    {
        /// <summary>
        /// These are compile-time constants. Referencing assemblies embed the values, so a change
        /// only takes effect once those callers are rebuilt too.
        /// </summary>
        public const bool IS_SOCIALMAP = true;
        public const string RELEASE_NAME = "Release";
        public const bool IS_NON_OFFICAL_VERSION = false;
        public const bool ALLOW_DEMO_START = true;
        public const bool ALLOW_TRAIL_START = true;
        /// <summary>
        /// Die Maximale Anzahl an Trialstartes
        /// </summary>
        public const byte MAX_TRIAL_STARTS = 30;
        /// <summary>
        /// Der Programmname
        /// </summary>
        public const string APPLICATION_NAME = "SocialMap";

        /// <summary>
        /// Der Lizenz User
        /// </summary>
        internal const SM_LicenseOwners LICENSE = SM_LicenseOwners.Empty;

        /// <summary>
        /// Legt fest das mit Datenquellen gearbeitet werden kann
        /// </summary>
        public const bool ALLOW_DATASOURCE_MANAGE = true;

        /// <summary>
        /// Legt fest das der Pfad in XMLConnector änderbar ist
        /// </summary>
        public const bool XMLCONNECTOR_SAVE_PATH_CHANGEABLE = true;

        /// <summary>
        /// Legt fest ob Updates angeboten werden dürfen
        /// </summary>
        public const bool ALLOW_ONLINE_UPDATES = true;

        /// <summary>
        /// Der Style der DotNetBar Controls
        /// </summary>
        public const eStyle STYLE = eStyle.Office2010Blue;
    }
}
