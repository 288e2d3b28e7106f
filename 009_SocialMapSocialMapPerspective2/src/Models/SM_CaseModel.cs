using System;
using System.Collections.Generic;
using CALDARIX.Functions;
using SocialMap.Core.Models;

namespace SocialMap.SocialMapPerspective2.Models
{
    /// <summary>
    /// Ein Fall (Zeilen der Tabellen cases und cases_base) mit seinen Historien und den Rollen der
    /// Benutzer, die auf ihn zugreifen dürfen.
    /// </summary>
    public class SM_CaseModel : SM_ModelBase
    {
        #region constructors

        /// <summary>
        /// Konstruktor
        /// </summary>
        public SM_CaseModel()
        {
            this.sm_histories = new List<SM_HistoryModel>();
            this.sm_accessControlList = new List<SM_CaseUserRolesModel>();
        }

        #endregion

        #region properties

        /// <summary>
        /// Der Name des Falls (Spalte case_name); derselbe Wert wie sm_name.
        /// </summary>
        public string sm_caseName
        {
            get { return this.sm_name; }
            set { this.sm_name = value; }
        }

        /// <summary>
        /// Das Aktenzeichen des Falls
        /// </summary>
        public string sm_recordKey { get; set; }

        /// <summary>
        /// Anlagedatum
        /// </summary>
        public DateTime sm_creationDate { get; set; }

        /// <summary>
        /// Der Benutzer, der den Fall angelegt hat
        /// </summary>
        public SM_UserModel sm_creator { get; set; }

        /// <summary>
        /// Der Aspekt, unter dem der Fall angelegt wurde
        /// </summary>
        public SM_ControllerAspect sm_aspect { get; set; }

        /// <summary>
        /// Die Version der SocialMap-Daten, mit der der Fall angelegt wurde
        /// </summary>
        public SM_ControllerSocialMapDataVersion sm_program { get; set; }

        /// <summary>
        /// Ist der Fall gespeichert?
        /// </summary>
        public bool sm_isSaved { get; set; }

        /// <summary>
        /// Ist der Fall angelegt?
        /// </summary>
        public bool sm_isCreated { get; set; }

        /// <summary>
        /// Die Historien des Falls
        /// </summary>
        public List<SM_HistoryModel> sm_histories { get; private set; }

        /// <summary>
        /// Die Benutzer des Falls mit ihren Rollen
        /// </summary>
        public List<SM_CaseUserRolesModel> sm_accessControlList { get; private set; }

        /// <summary>
        /// Kennung dieser Instanz: zwei Modelle desselben Falls haben verschiedene Kennungen.
        /// </summary>
        public int hashCode
        {
            get { return this.GetHashCode(); }
        }

        #endregion

        #region methods

        /// <summary>
        /// Liefert die Historie zur Guid
        /// </summary>
        /// <param name="historyGuid">Guid der Historie</param>
        /// <returns>die Historie oder null</returns>
        public SM_HistoryModel sm_getHistory(string historyGuid)
        {
            return this.sm_histories.Find(match => StringFunctions.isEqual(match.sm_guid, historyGuid));
        }

        /// <summary>
        /// Liefert die Rollen eines Benutzers in diesem Fall
        /// </summary>
        /// <param name="user">der Benutzer</param>
        /// <returns>die Rollen oder null</returns>
        public SM_CaseUserRolesModel sm_getAccessControlForUser(SM_UserModel user)
        {
            if (user == null)
            {
                return null;
            }
            return this.sm_getAccessControlForUser(user.sm_guid);
        }

        /// <summary>
        /// Liefert die Rollen eines Benutzers in diesem Fall
        /// </summary>
        /// <param name="userGuid">Guid des Benutzers</param>
        /// <returns>die Rollen oder null</returns>
        public SM_CaseUserRolesModel sm_getAccessControlForUser(string userGuid)
        {
            return this.sm_accessControlList.Find(match => match.sm_user != null && StringFunctions.isEqual(match.sm_user.sm_guid, userGuid));
        }

        /// <summary>
        /// Hat der Benutzer in diesem Fall eine Rolle mit diesem Recht?
        /// </summary>
        /// <param name="user">der Benutzer</param>
        /// <param name="rightGuid">Guid des Rechts</param>
        public bool sm_existsRight(SM_UserModel user, string rightGuid)
        {
            SM_CaseUserRolesModel accessControl = this.sm_getAccessControlForUser(user);
            return accessControl != null && accessControl.sm_existsRight(rightGuid);
        }

        /// <summary>
        /// Kopiert den Fall; die Liste der Benutzerrollen ist eine eigene mit kopierten Einträgen.
        /// </summary>
        public SM_CaseModel sm_clone()
        {
            SM_CaseModel clone = (SM_CaseModel)this.MemberwiseClone();
            clone.sm_accessControlList = new List<SM_CaseUserRolesModel>(this.sm_accessControlList.Count);
            foreach (SM_CaseUserRolesModel accessControl in this.sm_accessControlList)
            {
                clone.sm_accessControlList.Add(accessControl.sm_clone());
            }
            return clone;
        }

        #endregion
    }
}
