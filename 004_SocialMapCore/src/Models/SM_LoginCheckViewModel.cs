/*
 * Holds the login form's state: the entered credentials, the available aspects with the one
 * chosen, and the selected station.
 */
using CALDARIX.Helpers;
using CALDARIX.Models;
using System;
using System.Collections.Generic;

namespace SocialMap.Core.Models {
    public class SM_LoginCheckViewModel {
        #region Benutzerdaten
        public string sm_userName { get; set; }
        public bool sm_existsUserName {
            // The name needs at least two characters, so null, "" and "a" all count as missing;
            // the password check works the same way.
            get { return !String.IsNullOrEmpty(this.sm_userName) && this.sm_userName.Length > 1; }
        }
        public string sm_userPassword { get; set; }
        public bool sm_existsPassword {
            get { return !String.IsNullOrEmpty(this.sm_userPassword) && this.sm_userPassword.Length > 1; }
        }
        #endregion

        #region Aspects
        public SM_ControllerAspect sm_currentAspect { get; set; }
        /// <summary>
        /// Takes the first aspect whose guid matches. With no match, sm_currentAspect becomes null
        /// and the method returns false. sm_aspects must be assigned first, or the Find call
        /// throws.
        /// </summary>
        public bool sm_setCurrentAspect(string aspectGuid) {
            this.sm_currentAspect = this.sm_aspects.Find(match => match.sm_guid == aspectGuid);

            if (this.sm_currentAspect == null) return false;

            return true;
        }
        public List<SM_ControllerAspect> sm_aspects { get; set; }
        #endregion

        public ConnectionFileArgument sm_station { get; set; }
    }
}
