using System;
using CALDARIX.Functions;

namespace SocialMap.Core.Models
{
    /// <summary>
    /// Modell für eine SocialMapData Version
    /// </summary>
    public class SM_ControllerSocialMapDataVersion : SM_ModelBase
    {
        /// <summary>
        /// lokales feld für das Datum
        /// </summary>
        private DateTime _sm_date;

        /// <summary>
        /// Default Konstruktor
        /// </summary>
        public SM_ControllerSocialMapDataVersion()
            : base()
        {

        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="guid">welche Guid</param>
        /// <param name="version">welche Version</param>
        /// <param name="date">welches datum</param>
        private SM_ControllerSocialMapDataVersion(string guid, string version, DateTime date)
        {
            // The base constructor runs implicitly, before these fields are assigned.
            _sm_guid = guid;
            _sm_name = version;
            _sm_date = date;
        }

        /// <summary>
        /// Die Version einer unbekannten Datenbank
        /// </summary>
        public static SM_ControllerSocialMapDataVersion sm_unknown
        {
            get
            {
                return new SM_ControllerSocialMapDataVersion("ba4ad736-f2bc-4e95-88d5-74191f6689e0", "0.0.0.0", DateTime.Now);
            }
        }
        
        /// <summary>
        /// Das Datum dieser Version
        /// </summary>
        public System.DateTime sm_date
        {
            get
            {
                return _sm_date;
            }
            set
            {
                _sm_date = value;
            }
        }

        /// <summary>
        /// Die Versionsnummer dieses controllers
        /// </summary>
        public System.Version sm_version
        {
            get
            {
                // A name that isn't a valid version string makes the Version constructor throw. An
                // empty name yields version 0.0.
                if (!string.IsNullOrEmpty(sm_name))
                {
                    return new Version(sm_name);
                }
                return new Version();
            }
            set
            {
                // Assigning null leaves the current name unchanged.
                if (value != null)
                {
                    this._sm_name = value.ToString();
                }
            }
        }
    }
}
