/*
 * Reads case roles, the rules for which roles may assign which roles, role-to-rights mappings, and
 * the default user roles of one aspect into the shared DataSet through the connector. This is a
 * program data load step. sm_elementData, sm_connector and sm_aspectGuid must be set before
 * sm_load runs. When sm_fullLoading is true and sm_data is set, case roles and default access
 * control are then built on the perspective data, which is looked up from the extension data of
 * sm_data.
 */
using System;
using SocialMap.Core.Interfaces;
using CALDARIX.Helpers;
using SocialMap.Core.Data;
using SocialMap.Core.Interfaces.Connector;
using CALDARIX.Functions;

namespace SocialMap.SocialMapPerspective2.Data.Loads
{
    /// <summary>
    /// Nutzerdaten laden
    /// </summary>
    public class SM_LoadCaseRights : IProgramDataLoad
    {
        #region Properties
        /// <summary>
        /// Backing field for sm_perspectiveData, filled on first access.
        /// </summary>
        private SM_SocialMapPerspectiveData _sm_perspectiveData;
        /// <summary>
        /// Returns the constant 1020 for every instance.
        /// </summary>
        public ushort sm_priotity
        {
            get
            {
                return 1020;
            }
        }
        public bool sm_isLoadable
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// When true, sm_load also builds case roles and default access control after reading the
        /// tables.
        /// </summary>
        public bool sm_fullLoading
        {
            get;
            set;
        }
        public System.Data.DataSet sm_elementData
        {
            get;
            set;
        }
        public string sm_userGuid
        {
            get;
            set;
        }
        public string sm_aspectGuid
        {
            get;
            set;
        }

        /// <summary>
        /// Supplies each of the four tables through sm_read, so it must be set before sm_load.
        /// </summary>
        public SocialMap.Core.Interfaces.Connector.IDataConnector sm_connector
        {
            get;
            set;
        }
        /// <summary>
        /// Looks up the extension data of sm_data under a fixed key and casts it with as. A missing
        /// entry or an object of another type yields null. A null result is not cached, so the
        /// lookup repeats on the next access.
        /// </summary>
        public SM_SocialMapPerspectiveData sm_perspectiveData
        {
            get
            {
                if (this._sm_perspectiveData == null)
                    this._sm_perspectiveData = sm_data.sm_extensionData.sm_get("fcc9446a-112f-4685-8941-f721540008de") as SM_SocialMapPerspectiveData;
                return this._sm_perspectiveData;
            }
        }
        #endregion

        #region public methods
        /// <summary>
        /// Rechtegruppen laden
        /// </summary>
        public void sm_load()
        {
            //alle Rolen holen in die Datentabelle laden
            DataTableFunctions.addDataTable(sm_elementData,
                    sm_connector.sm_read(SM_ReadCommands.LoadCaseRoles, null),
                    SM_DataTables.case_roles.ToString());

            //welche Rollen welche Rollen vergeben dürfen
            DataTableFunctions.addDataTable(sm_elementData,
                    sm_connector.sm_read(SM_ReadCommands.LoadCaseRoleCreators, null),
                    SM_DataTables.cases_base_roles_creators.ToString());

            //die Rechte der Rollen laden
            DataTableFunctions.addDataTable(sm_elementData,
                    sm_connector.sm_read(SM_ReadCommands.LoadCaseRolesRightsMapping, null),
                    SM_DataTables.case_roles_rights_mapping.ToString());

            //die Rollen, die Benutzer im Aspekt in jedem neuen Fall haben
            DataTableFunctions.addDataTable(sm_elementData,
                    sm_connector.sm_read(SM_ReadCommands.LoadCaseUsersRolesDefault, new object[] { sm_aspectGuid, 1 }),
                    SM_DataTables.cases_base_user_roles_default.ToString());

            // The sm_data check comes first because sm_perspectiveData dereferences sm_data.
            // Without full loading, only the four tables are added.
            if (sm_fullLoading && sm_data != null)
            {
                // Both calls run only after all four tables are in sm_elementData.
                sm_perspectiveData.sm_caseData.sm_createCaseRoles();
                sm_perspectiveData.sm_caseData.sm_createDefaultAccessControl();
            }

            // This is set whether or not the full-loading step ran.
            sm_isLoaded = true;
        }

        public String sm_translationKey
        {
            get { return "rights"; }
        }
        public bool sm_isLoaded
        {
            get;
            private set;
        }
        #endregion

        #region IPlugin Member
        public CALDARIX.Helpers.Language sm_language
        {
            [System.Diagnostics.DebuggerStepThroughAttribute()]
            get
            {
                // Each read calls Language.Instance() again.
                return CALDARIX.Helpers.Language.Instance();
            }
        }
        public Version minimumCoreVersion
        {
            [System.Diagnostics.DebuggerStepThroughAttribute()]
            get
            {
                return new Version(2, 3, 0, 0);
            }
        }
        public String name
        {
            [System.Diagnostics.DebuggerStepThroughAttribute()]
            get
            {
                return "rightsinitializer";
            }
        }
        public SocialMap.Core.Data.SM_Data sm_data
        {
            [System.Diagnostics.DebuggerStepThroughAttribute()]
            get;
            set;
        }
        public override String ToString()
        {
            return name;
        }
        #endregion
        #region IDisposable Member
        /// <summary>
        /// The finalizer only calls Dispose, which releases nothing.
        /// </summary>
        ~SM_LoadCaseRights()
        {
            this.Dispose();
        }
        /// <summary>
        /// The only effect is to suppress finalization, so the finalizer never runs after an
        /// explicit Dispose.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
