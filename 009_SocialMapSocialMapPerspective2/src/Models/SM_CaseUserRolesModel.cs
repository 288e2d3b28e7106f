using System;
using System.Collections.Generic;
using SocialMap.Core.Models;

namespace SocialMap.SocialMapPerspective2.Models {
    /// <summary>
    /// model class for case-to-user access control data
    /// </summary>
    public class SM_CaseUserRolesModel : SM_CaseUserRolesDefaultModel, System.ICloneable {
        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="userData">the user</param>
        /// <param name="caseData">the case</param>
        public SM_CaseUserRolesModel(SM_UserModel userData, SM_CaseModel caseData) : base(userData) {
            this.sm_case = caseData;
        }

        /// <summary>
        /// the guid of access control model
        /// </summary>
        public override string sm_guid {
            get {
                if (
                    !String.IsNullOrEmpty(this.sm_user.sm_guid) &&
                    !String.IsNullOrEmpty(this.sm_case.sm_guid)) {
                    // The guid is user guid followed by case guid; if either is empty the result
                    // is empty, and any value assigned is ignored.
                    return this.sm_user.sm_guid + this.sm_case.sm_guid;
                }
                return String.Empty;
            }
            set {
            }
        }

        /// <summary>
        /// case
        /// </summary>
        public SM_CaseModel sm_case { get; private set; }

        /// <summary>
        /// finds the access control of the given user and case holding the given role
        /// </summary>
        /// <param name="controllers">case access control collection</param>
        /// <param name="caseGuid">the case</param>
        /// <param name="userGuid">the user</param>
        /// <param name="roleGuid">the role</param>
        /// <returns>the matching access control or null</returns>
        public static SM_CaseUserRolesModel sm_getAccessControl(List<SM_CaseUserRolesModel> controllers, string caseGuid, string userGuid, string roleGuid) {
            if (controllers == null) {
                throw new ArgumentNullException("controllers");
            }
            if (String.IsNullOrEmpty(caseGuid)) {
                throw new ArgumentNullException("caseGuid");
            }
            if (String.IsNullOrEmpty(userGuid)) {
                throw new ArgumentNullException("userGuid");
            }
            if (String.IsNullOrEmpty(roleGuid)) {
                throw new ArgumentNullException("roleGuid");
            }
            return
                controllers.Find(
                    match =>
                    match.sm_caseRoles.Exists(match2 => CALDARIX.Functions.StringFunctions.isEqual(match.sm_user.sm_guid, userGuid) && CALDARIX.Functions.StringFunctions.isEqual(match.sm_case.sm_guid, caseGuid) && CALDARIX.Functions.StringFunctions.isEqual(match2.sm_guid, roleGuid)));
        }

        #region ICloneable Members

        /// <summary>
        /// creates a copy of the object
        /// </summary>
        /// <returns>clone of the object</returns>
        public object Clone() {
            return sm_clone();
        }

        /// <summary>
        /// creates a copy of the object with its own role list
        /// </summary>
        /// <returns>clone of the object</returns>
        public SM_CaseUserRolesModel sm_clone() {
            // MemberwiseClone shares user, case and role objects; only the list itself is new, so
            // adding or removing roles on the clone leaves the original untouched, but edits to a
            // shared role show in both.
            SM_CaseUserRolesModel clone = base.MemberwiseClone() as SM_CaseUserRolesModel;
            clone.sm_caseRoles = new List<SM_CaseRolesModel>(this.sm_caseRoles);
            return clone;
        }
        #endregion
    }
}
