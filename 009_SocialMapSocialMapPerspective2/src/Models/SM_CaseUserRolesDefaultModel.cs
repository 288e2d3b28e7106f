using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SocialMap.Core.Models;

namespace SocialMap.SocialMapPerspective2.Models {
    /// <summary>
    /// model class for case-to-user access control data
    /// </summary>
    public class SM_CaseUserRolesDefaultModel : SM_ModelBase {
        /// <summary>
        /// ctor
        /// </summary>
        public SM_CaseUserRolesDefaultModel(SM_UserModel user) {
            this.sm_user = user;
            this.sm_caseRoles = new List<SM_CaseRolesModel>();
        }

        /// <summary>
        /// user
        /// </summary>
        public SM_UserModel sm_user { get; protected set; }

        /// <summary>
        /// is the user-case-relation is inherited or normal
        /// </summary>
        public bool sm_isRemoveable { get; set; }

        /// <summary>
        /// roles
        /// </summary>
        public List<SM_CaseRolesModel> sm_caseRoles { get; protected set; }

        /// <summary>
        /// Finds the highest role the user has in the case
        /// </summary>
        /// <returns>the role with the highest order or null</returns>
        public SM_CaseRolesModel sm_getHighestRoles() {
            SM_CaseRolesModel value = null;
            foreach (SM_CaseRolesModel role in this.sm_caseRoles) {
                // Strict less-than keeps the first role found among equal orders; an empty list
                // gives null.
                if (value == null || value.sm_order < role.sm_order) {
                    value = role;
                }
            }
            return value;
        }

        /// <summary>
        /// Sorts the roles
        /// </summary>
        /// <param name="order">sort order</param>
        private void sm_sortRoles(SortOrder order) {
            this.sm_caseRoles.Sort(
                delegate(SM_CaseRolesModel x, SM_CaseRolesModel y) {
                    // None sorts ascending, the same as Ascending.
                    if (order == SortOrder.Ascending || order == SortOrder.None) {
                        return x.sm_order.CompareTo(y.sm_order);
                    } else {
                        return y.sm_order.CompareTo(x.sm_order);
                    }
                }
            );
        }

        /// <summary>
        /// checks whether the given role exists
        /// </summary>
        /// <param name="roleGuid">the role</param>
        /// <returns>has the accesscontroll the given role</returns>
        public bool sm_existsRole(string roleGuid) {
            return this.sm_getRole(roleGuid) != null;
        }

        /// <summary>
        /// checks whether one of the roles holds the given right
        /// </summary>
        /// <param name="rightGuid">the right</param>
        /// <returns>has the accesscontroll the given right</returns>
        public bool sm_existsRight(string rightGuid) {
            // Null entries in the role list are skipped instead of throwing.
            return this.sm_caseRoles.Exists(match => match != null && SM_RightModel.sm_existsRight(match.sm_rights, rightGuid));
        }

        /// <summary>
        /// gets the given role
        /// </summary>
        /// <param name="roleGuid">the role</param>
        /// <returns>current role</returns>
        public SM_CaseRolesModel sm_getRole(string roleGuid) {
            return sm_getRole(this.sm_caseRoles, roleGuid);
        }

        /// <summary>
        /// gets the given role from the collection
        /// </summary>
        /// <param name="controllers">case access control collection</param>
        /// <param name="roleGuid">the role</param>
        /// <returns>current role</returns>
        public static SM_CaseRolesModel sm_getRole(List<SM_CaseRolesModel> controllers, string roleGuid) {
            if (controllers == null) {
                throw new ArgumentNullException("controllers");
            }
            // An empty role guid is rejected the same way as null, so a missing key never matches
            // an entry.
            if (String.IsNullOrEmpty(roleGuid)) {
                throw new ArgumentNullException("roleGuid");
            }
            // Returns the first match only, so with duplicate guids any later entry is ignored.
            return controllers.Find(match => CALDARIX.Functions.StringFunctions.isEqual(match.sm_guid, roleGuid));
        }

        /// <summary>
        /// gets the texts of the roles
        /// </summary>
        /// <returns>current roles</returns>
        public string[] sm_getRoles() {
            return SM_CaseRolesModel.sm_getRolesText(this.sm_caseRoles);
        }
    }
}
