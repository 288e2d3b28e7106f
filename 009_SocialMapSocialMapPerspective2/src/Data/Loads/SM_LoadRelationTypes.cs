/*
 * Loads relation types through a data connector into this loader's element DataSet. On a full load
 * it also merges that data into the shared sm_data and turns each relation type row into a
 * definition on the perspective data. sm_load reads and adds the table first, and only then calls
 * sm_createRelationsTypeData, which builds the definitions and sorts them once. The perspective
 * data is fetched lazily from sm_data's extension data and cached in a field.
 */
using SocialMap.Core.Data;
using SocialMap.Core.Interfaces;
using SocialMap.Core.Interfaces.Connector;
using SocialMap.SocialMapPerspective2.Models;
using CALDARIX.Functions;
using System;
using System.Data;
using System.Windows.Forms;

namespace SocialMap.SocialMapPerspective2.Data.Loads
{
    public class SM_LoadRelationTypes : IProgramDataLoad
    {
        /// <summary>
        /// Stays null until sm_perspectiveData is first read.
        /// </summary>
        private SM_SocialMapPerspectiveData _sm_perspectiveData;


        #region Interface Properties (10) 

        public ushort sm_priotity
        {
            get { return 1140; }
        }

        public bool sm_isLoadable
        {
            get { return true; }
        }

        public string sm_translationKey
        {
            get { return "relationtypes"; }
        }

        public DataSet sm_elementData { get; set; }
        public string sm_userGuid { get; set; }
        public string sm_aspectGuid { get; set; }

        public IDataConnector sm_connector { get; set; }
        public bool sm_fullLoading { get; set; }
        public bool sm_isLoaded { get; private set; }

        #endregion Interface Properties 



        #region Interface Methods (1) 

        public void sm_load()
        {
            // With no element data or no connector, the load returns early and sm_isLoaded stays
            // false.
            if (sm_elementData == null) { return; }

            if (sm_connector == null) { return; } //Connector is needed for first load

            DataTableFunctions.addDataTable(sm_elementData, sm_connector.sm_read(SM_ReadCommands.LoadRelationTypes, null), SM_DataTables.relation_types.ToString());

            // Without fullLoading or sm_data, only the table is added, yet the load still counts
            // as done.
            if (this.sm_fullLoading && sm_data != null)
            {
                // The definitions below are built from this loader's own sm_elementData, not from
                // the merged set.
                sm_data.sm_elementData.Merge(sm_elementData);

                sm_createRelationsTypeData();

                
            }

            sm_isLoaded = true;


        }

        #endregion Interface Methods 


        #region Public Methods (1) 

        /// <summary>
        /// Needs the relation_types table added by sm_load and sm_data set, because
        /// sm_perspectiveData reads through it.
        /// </summary>
        public void sm_createRelationsTypeData()
        {
            SM_RelationTypeDefinition _relationTypeDefinition;
            for (int ii = 0; ii < sm_elementData.Tables[SM_DataTables.relation_types.ToString()].Rows.Count; ii++)
            {
                _relationTypeDefinition = new SM_RelationTypeDefinition(sm_perspectiveData);
                // Rows for which sm_loadData returns false are skipped.
                if (_relationTypeDefinition.sm_loadData(sm_elementData.Tables[SM_DataTables.relation_types.ToString()].Rows[ii]))
                {
                    sm_perspectiveData.sm_relationLineData.sm_relationTypeDefinitions.Add(_relationTypeDefinition);
                }
            }
            _relationTypeDefinition = null;
            // Sorting runs once after all rows are added, even when the table has no rows.
            sm_perspectiveData.sm_relationLineData.sm_sortRelationTypeDefinitions();
        }



        #endregion Public Methods 


        #region Interface Methods (2) 

        /// <summary>
        /// Minimum Version of the Software that must be installed to use this Plugin.
        /// </summary>
        public Version minimumCoreVersion { get { return new Version(2, 3, 4, 2100); } }


        public override string ToString() { return name; }


        #endregion Interface Methods 



        #region Constructors and Destructors (2) 

        /// <summary>
        /// The finalizer only calls Dispose, which suppresses finalization; no resources are
        /// released.
        /// </summary>
        ~SM_LoadRelationTypes()
        {
            Dispose();
        }

        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }


        #endregion Constructors and Destructors 


        #region Interface Properties (1) 

        public string name
        {
            get { return "relationtypeinitializer"; }
        }

        public SM_Data sm_data { get; set; }



        #endregion Interface Properties 

        #region Properties (2) 

        public SM_SocialMapPerspectiveData sm_perspectiveData
        {
            get
            {
                if (_sm_perspectiveData == null)
                {
                    // If the entry is missing or of another type, the cast gives null and the next
                    // read tries the lookup again.
                    _sm_perspectiveData = sm_data.sm_extensionData.sm_get("fcc9446a-112f-4685-8941-f721540008de") as SM_SocialMapPerspectiveData;
                }
                return _sm_perspectiveData;
            }
        }

        #endregion Properties 
    }
}
