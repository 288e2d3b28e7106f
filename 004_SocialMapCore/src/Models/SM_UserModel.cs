using System.Collections.Generic;

namespace SocialMap.Core.Models
{
    /// <summary>
    /// Modell für einen Benutzer mit seinen Benutzergruppen
    /// </summary>
    public class SM_UserModel : SM_ModelBase
    {
        /// <summary>
        /// Default Konstruktor
        /// </summary>
        public SM_UserModel()
            : base()
        {
            sm_usergroups = new List<SM_ControllerUserGroups>();
        }

        /// <summary>
        /// Der Anmeldename
        /// </summary>
        public string sm_loginName { get; set; }

        /// <summary>
        /// Der Titel
        /// </summary>
        public string sm_title { get; set; }

        /// <summary>
        /// Der Vorname
        /// </summary>
        public string sm_firstName { get; set; }

        /// <summary>
        /// Der Nachname
        /// </summary>
        public string sm_lastName { get; set; }

        /// <summary>
        /// Name der Arbeitsstelle
        /// </summary>
        public string sm_companyName { get; set; }

        /// <summary>
        /// Strasse der Arbeitsstelle
        /// </summary>
        public string sm_companyStreet { get; set; }

        /// <summary>
        /// Postleitzahl der Arbeitsstelle
        /// </summary>
        public string sm_companyPostCode { get; set; }

        /// <summary>
        /// Ort der Arbeitsstelle
        /// </summary>
        public string sm_companyCity { get; set; }

        /// <summary>
        /// Land der Arbeitsstelle
        /// </summary>
        public string sm_companyCountry { get; set; }

        /// <summary>
        /// Ist der Benutzer gesperrt
        /// </summary>
        public bool sm_isDisabled { get; set; }

        /// <summary>
        /// Die Benutzergruppen des Benutzers
        /// </summary>
        public List<SM_ControllerUserGroups> sm_usergroups { get; private set; }

        /// <summary>
        /// Überprüft, ob eine der Benutzergruppen das Recht hat
        /// </summary>
        /// <param name="rightGuid">Die Guid des Rechtes</param>
        public bool sm_existsRight(string rightGuid)
        {
            return sm_usergroups.Exists(match => match.sm_existsRight(rightGuid));
        }

        /// <summary>
        /// Überprüft, ob der Benutzer in der Benutzergruppe ist
        /// </summary>
        /// <param name="userGroupGuid">Die Guid der Benutzergruppe</param>
        public bool sm_existsUsergroup(string userGroupGuid)
        {
            return sm_usergroups.Exists(match => CALDARIX.Functions.StringFunctions.isEqual(match.sm_guid, userGroupGuid));
        }

        /// <summary>
        /// Kopiert den Benutzer; die Liste der Benutzergruppen ist eine eigene mit denselben Gruppen.
        /// </summary>
        public SM_UserModel sm_clone()
        {
            SM_UserModel clone = (SM_UserModel)MemberwiseClone();
            clone.sm_usergroups = new List<SM_ControllerUserGroups>(sm_usergroups);
            return clone;
        }

        /// <summary>
        /// Anzeigetext, z.B. "Muster, Max (mmuster)"
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}, {1} ({2})", sm_lastName, sm_firstName, sm_loginName);
        }
    }
}
