using System;
using System.Collections.Generic;
using System.Linq;
using SocialMap.SocialMapPerspective2.Data;
using SocialMap.Core.Models;
using SocialMap.Core.Interfaces;
using CALDARIX.Helpers;
using System.Windows.Forms;
using CALDARIX.Functions;

namespace SocialMap.SocialMapPerspective2.Models
{
    /// <summary>
    /// Model der Rolle eines Klienten anbieten
    /// </summary>
    public class SM_CaseRolesModel : SM_ModelBase
    {

        #region constructors

        /// <summary>
        /// Konstruktor
        /// </summary>
        public SM_CaseRolesModel()
            : base()
        {
            // Loads the role texts before sm_text and sm_toolTipText look them up in
            // LANGUAGE_NAMESPACE.
            CALDARIX.Helpers.Language.LoadFile("SocialMap.Core.CaseRoles.lang.xml", false);

            this.sm_rights = new List<SM_RightModel>();

            this.sm_caseAddableRoles = new List<SM_CaseRolesModel>();
        }

        #endregion
        #region constants

        /// <summary>
        /// Namespace die für Language verwendet wird
        /// </summary>
        public const string LANGUAGE_NAMESPACE = "caseroles";

        #endregion

        #region properties

        /// <summary>
        /// Rechte
        /// </summary>
        public List<SM_RightModel> sm_rights { get; private set; }

        /// <summary>
        /// Alle weiteren Rollen, die im Fall hinzugefügt werden können.
        /// </summary>
        public List<SM_CaseRolesModel> sm_caseAddableRoles { get; set; }
        #endregion

        #region methods

        /// <summary>
        /// Prüft ob dem hinzuzzufügenden Fall beigetreten oder eine Beziehung aufgebaut werden kann.
        /// </summary>
        public bool sm_allowAddRole(SM_CaseRolesModel caseRoleController)
        {
            // Role match compares guids with StringFunctions.isEqual; an empty list never allows a
            // role.
            return this.sm_caseAddableRoles.Exists(match => StringFunctions.isEqual(match.sm_guid, caseRoleController.sm_guid));
        }

        /// <summary>
        /// Prüft ob dem hinzuzzufügenden Fall beigetreten oder eine Beziehung aufgebaut werden kann.
        /// </summary>
        public bool sm_allowAddRole(string caseRoleGuid)
        {
            return this.sm_caseAddableRoles.Exists(match => StringFunctions.isEqual(match.sm_guid, caseRoleGuid));
        }

        /// <summary>
        /// Prüft ob ein benötigtes Recht in der Control-Definition erteil ist.
        /// </summary>
        /// <param name="name">TagName des benötigten Rechtes.</param>
        public bool sm_isAllow(string name)
        {
            // A right is granted only if a right with that name is in sm_rights.
            return this.sm_rights.Exists(match => StringFunctions.isEqual(match.sm_name, name));
        }

        #endregion

        #region propertys

        #region virtuell

        private string _sm_toolTipText;

        private string _sm_text;

        /// <summary>
        /// Anzuzeigender ToolTip
        /// </summary>
        public string sm_toolTipText
        {
            get
            {
                if (string.IsNullOrEmpty(this._sm_toolTipText) && !string.IsNullOrEmpty(this.sm_name))
                {
                    // Looked up only when a name exists; cached after the first non-empty result.
                    this._sm_toolTipText = CALDARIX.Helpers.Language.GetToolTipText(this.sm_name, LANGUAGE_NAMESPACE);
                }

                return this._sm_toolTipText;
            }

        }

        /// <summary>
        /// Anzuzeigender Text
        /// </summary>
        public string sm_text
        {
            get
            {
                if (string.IsNullOrEmpty(this._sm_text) && !string.IsNullOrEmpty(this.sm_name))
                {
                    this._sm_text = CALDARIX.Helpers.Language.GetText(this.sm_name, LANGUAGE_NAMESPACE);
                }

                return this._sm_text;
            }

        }

        #endregion

        #endregion

        #region overrriden methods

        /// <summary>
        /// Text.
        /// </summary>
        public override string ToString()
        {
            // May return null when sm_name is empty.
            return this.sm_text;
        }

        #endregion

        #region static methods

        /// <summary>
        /// Sortiert die Wertes der Liste
        /// </summary>
        public static void sm_sortRoles(List<SM_CaseRolesModel> caseRoles, SortOrder order)
        {
            caseRoles.Sort((x, y) =>
            {
                // None sorts ascending like Ascending; only Descending reverses the order.
                if (order == SortOrder.Ascending || order == SortOrder.None)
                {
                    int xOrder = x.sm_order;

                    return xOrder.CompareTo(y.sm_order);
                }
                else
                {
                    return y.sm_order.CompareTo(x.sm_order);
                }
            });
        }

        /// <summary>
        /// Extrahiert den Text
        /// </summary>
        public static string[] sm_getRolesText(List<SM_CaseRolesModel> roles)
        {
            // Sorts the passed list in place, so the caller's order changes.
            SM_CaseRolesModel.sm_sortRoles(roles, SortOrder.Ascending);

            List<string> rolesText = new List<string>(roles.Count);

            foreach (var item in roles)
            {
                // Duplicate texts are kept once, at the position of the lowest sm_order.
                if (!rolesText.Contains(item.sm_text))
                {
                    rolesText.Add(item.sm_text);
                }
            }

            return rolesText.ToArray();
        }
        #endregion
    }
}
