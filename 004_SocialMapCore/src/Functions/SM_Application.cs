using System;
using System.Windows.Forms;
using System.Security.Principal;
using System.Web;
using SocialMap.Core.Data;
using System.Reflection.Emit;
using SocialMap.Core.Interfaces.Connector;

namespace SocialMap.Core.Functions
{
    /// <summary>
    /// Enthält statische Funktionen zur Anwendung.
    /// </summary>
    public class SM_Application
    {
        /// <summary>
        /// Anwendungsname.
        /// </summary>
        public static string Name
        {
            get
            {
                return "SocialMap";
            }
        }

        /// <summary>
        /// Name des Herausgebers der Anwendung.
        /// </summary>
        public static string Company
        {
            get
            {
                return Application.CompanyName;
            }
        }

        /// <summary>
        /// Den vollstädnigen Name der Anwendung.
        /// </summary>
        public static string FullName
        {
            get
            {
                return Name;
            }
        }

        /// <summary>
        /// Der Pfad zur Anwendung selbst.
        /// </summary>
        public static string ExecutablePath
        {
            get
            {
                return Application.ExecutablePath;
            }
        }

        /// <summary>
        /// Der Pfad, wo die Anwendung selbst gespeichert ist.
        /// </summary>
        public static string StartupPath
        {
            get
            {
                return Application.StartupPath;
            }
        }

        /// <summary>
        /// Der Name des lokalen Userprofile-Ordners.
        /// </summary>
        public static string UserFolderName
        {
            get
            {
                return Name;
            }
        }

        /// <summary>
        /// Die lesbare (Kurz)-Version der Anwendung.
        /// </summary>
        public static string shortVersionString
        {
            get
            {
                if (IsDebugVersion)
                {
                    return Application.ProductVersion.Substring(0, 3) + " {" + ReleaseName + "}";
                }
                else 
                {
                    return Application.ProductVersion.Substring(0, 3);
                }
            }
        }

        /// <summary>
        /// Die Versionsnummer als Objekt.
        /// </summary>
        public static Version version
        {
            get
            {
                return new Version(Application.ProductVersion);
            }
        }

        /// <summary>
        /// Gibt an, ob die vorliegende Version eine Debug-Version ist.
        /// </summary>
        public static bool IsDebugVersion
        {
            get
            {
                bool _ret = false;

#if DEBUG
                _ret = true;
#endif
                return _ret;
            }
        }

        public static string ReleaseName
        {
            get
            {
                string s = "Release";

#if DEBUG
                s = "Debug";
#endif

                return s;
            }
        }
    }

    public static class SM_ConnectorFunctions
    {
        public static string getTableForCommand(SM_ReadValueCommands cmd)
        {
            switch (cmd)
            {
                case SM_ReadValueCommands.LastChangeOfUsers:
                    return SM_DataTables.users.ToString();
                case SM_ReadValueCommands.LastChangeOfAspects:
                    return SM_DataTables.aspects.ToString();
                case SM_ReadValueCommands.LastChangeOfCaseRoles:
                    return SM_DataTables.case_roles.ToString();
                case SM_ReadValueCommands.LastChangeOfCaseRolesCreators:
                    return SM_DataTables.cases_base_roles_creators.ToString();
                case SM_ReadValueCommands.LastChangeOfCaseRolesRightsMapping:
                    return SM_DataTables.case_roles_rights_mapping.ToString();
                case SM_ReadValueCommands.LastChangeOfCasesUserRolesDefault:
                    return SM_DataTables.cases_base_user_roles_default.ToString();
                case SM_ReadValueCommands.LastChangeOfGenerations:
                    return SM_DataTables.generations.ToString();
                case SM_ReadValueCommands.LastChangeOfIndicatorGroups:
                    return SM_DataTables.indicator_groups.ToString();
                case SM_ReadValueCommands.LastChangeOfIndicatorGroupsElementsMapping:
                    return SM_DataTables.indicatorgroups_elements_mapping.ToString();
                case SM_ReadValueCommands.LastChangeOfIndicators:
                    return SM_DataTables.indicators.ToString();
                case SM_ReadValueCommands.LastChangeOfIndicatorsIndicatorGroupsMapping:
                    return SM_DataTables.indicators_indicatorgroups_mapping.ToString();
                case SM_ReadValueCommands.LastChangeOfObjects:
                    return SM_DataTables.objects.ToString();
                case SM_ReadValueCommands.LastChangeOfObjectsGroups:
                    return SM_DataTables.objectsgroups.ToString();
                case SM_ReadValueCommands.LastChangeOfPrintFormGroups:
                    return SM_DataTables.print_form_groups.ToString();
                case SM_ReadValueCommands.LastChangeOfPrintFormGroupsMapping:
                    return SM_DataTables.print_form_groups_mapping.ToString();
                case SM_ReadValueCommands.LastChangeOfPrintForms:
                    return SM_DataTables.print_forms.ToString();
                case SM_ReadValueCommands.LastChangeOfPropertyWindow:
                    return SM_DataTables.property_window.ToString();
                case SM_ReadValueCommands.LastChangeOfPropertyWindowGroups:
                    return SM_DataTables.property_window_groups.ToString();
                case SM_ReadValueCommands.LastChangeOfPropertyWindowMapping:
                    return SM_DataTables.property_window_mapping.ToString();
                case SM_ReadValueCommands.LastChangeOfRelationTypes:
                    return SM_DataTables.relation_types.ToString();
                case SM_ReadValueCommands.LastChangeOfRights:
                    return SM_DataTables.rights.ToString();
                case SM_ReadValueCommands.LastChangeOfShapes:
                    return SM_DataTables.shapes.ToString();
                case SM_ReadValueCommands.LastChangeOfSocialMap:
                    return SM_DataTables.socialmap.ToString();
                case SM_ReadValueCommands.LastChangeOfTrackbarColors:
                    return SM_DataTables.trackbar_colors.ToString();
                case SM_ReadValueCommands.LastChangeOfTrackbarGroups:
                    return SM_DataTables.trackbar_groups.ToString();
                case SM_ReadValueCommands.LastChangeOfTrackbarGroupsElementsMapping:
                    return SM_DataTables.trackbargroups_elements_mapping.ToString();
                case SM_ReadValueCommands.LastChangeOfTrackbars:
                    return SM_DataTables.trackbars.ToString();
                case SM_ReadValueCommands.LastChangeOfTrackbarsTrackbargroupsMapping:
                    return SM_DataTables.trackbars_trackbargroups_mapping.ToString();
                case SM_ReadValueCommands.LastChangeOfUserGroups:
                    return SM_DataTables.user_groups.ToString();
                case SM_ReadValueCommands.LastChangeOfUserGroupsMapping:
                    return SM_DataTables.user_groups_mapping.ToString();
                case SM_ReadValueCommands.LastChangeOfUserGroupsRightsMapping:
                    return SM_DataTables.user_groups_rights_mapping.ToString();
                case SM_ReadValueCommands.LastChangeOfHistoryPhases:
                    return SM_DataTables.historyphases.ToString();
                default:
                    return string.Empty;
            }
        }
    }
}
