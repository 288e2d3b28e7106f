/*
 * Reads the trackbar tables through the data connector into a shared DataSet and, on a full load,
 * turns color and group rows into model objects held by the perspective data. The caller sets
 * sm_elementData, sm_connector and sm_data before calling sm_load. Without the DataSet or the
 * connector the call returns early and the loader stays unloaded. Five reads each add one named
 * table. The full-load branch then builds color entries, then group definitions, and last
 * initializes the trackbar objects and lines.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using SocialMap.Core;
using CALDARIX.Helpers;
using SocialMap.Core.Data;
using SocialMap.Core.Functions;
using SocialMap.Core.Interfaces.Connector;
using SocialMap.Core.Controls.Window;
using CALDARIX.Functions;
using SocialMap.SocialMapPerspective2.Models;

namespace SocialMap.SocialMapPerspective2.Data.Loads
{
    /// <summary>
    /// Implements the program data load contract with fixed values for priority, loadability,
    /// translation key, name and minimum core version.
    /// </summary>
    public class SM_LoadTrackbars : SocialMap.Core.Interfaces.IProgramDataLoad
    {
        /// <summary>
        /// Holds the perspective data once sm_perspectiveData has found it, so later reads skip the
        /// lookup.
        /// </summary>
        private SM_SocialMapPerspectiveData _sm_perspectiveData;

        public ushort sm_priotity
        {
            get { return 1040; }
        }

        public bool sm_isLoadable
        {
            get { return true; }
        }

        public bool sm_fullLoading
        {
            get;
            set;
        }

        public DataSet sm_elementData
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

        public SocialMap.Core.Interfaces.Connector.IDataConnector sm_connector
        {
            get;
            set;
        }

        public SM_SocialMapPerspectiveData sm_perspectiveData
        {
            get
            {
                if (_sm_perspectiveData == null)
                {
                    // Looked up in sm_data's extension data by a fixed key. The as-cast gives null
                    // for an entry of another type, and a null result is looked up again on the
                    // next read.
                    _sm_perspectiveData = sm_data.sm_extensionData.sm_get("fcc9446a-112f-4685-8941-f721540008de") as SM_SocialMapPerspectiveData;
                }
                return _sm_perspectiveData;
            }
        }

        public void sm_load()
        {
            // Both the target DataSet and the connector are required; returning here leaves
            // sm_isLoaded false.
            if (sm_elementData == null) { return; }
            if (sm_connector == null) { return; }
            if (sm_fullLoading)
            {
                // Translations are loaded only on a full load.
                sm_language.sm_loadFile("SocialMap.Core.Data.SM_Data.Trackbars.lang.xml");
            }

            // Each read passes no parameters and stores its result under the table name from
            // SM_DataTables, so later steps find it by that name. All five tables are read even on
            // a partial load.
            DataTableFunctions.addDataTable(sm_elementData, sm_connector.sm_read(SM_ReadCommands.LoadTrackBarColors, null), SM_DataTables.trackbar_colors.ToString());
            DataTableFunctions.addDataTable(sm_elementData, sm_connector.sm_read(SM_ReadCommands.LoadTrackbars, null), SM_DataTables.trackbars.ToString());
            DataTableFunctions.addDataTable(sm_elementData, sm_connector.sm_read(SM_ReadCommands.LoadTrackbarGroups, null), SM_DataTables.trackbar_groups.ToString());
            DataTableFunctions.addDataTable(sm_elementData, sm_connector.sm_read(SM_ReadCommands.LoadTrackbarsTrackbarGroupsMapping, null), SM_DataTables.trackbars_trackbargroups_mapping.ToString());
            DataTableFunctions.addDataTable(sm_elementData, sm_connector.sm_read(SM_ReadCommands.LoadTrackbarGroupsElementsMapping, null), SM_DataTables.trackbargroups_elements_mapping.ToString());

            //Check Full Loading
            if (sm_fullLoading && sm_data != null)
            {
                // Colors are built first, from the trackbar_colors table added above.
                sm_createTrackBarColorData();

                //---> SM_TrackBarsDataGroupsDefinitions
                SM_TrackDataGroupsDefinition sm_trackDataGroupsDefinition; 
                for (int i = 0; i < sm_elementData.Tables[SM_DataTables.trackbar_groups.ToString()].Rows.Count; i++)
                {
                    sm_trackDataGroupsDefinition = new SM_TrackDataGroupsDefinition();
                    sm_trackDataGroupsDefinition.sm_perspectiveData = sm_perspectiveData;
                    // Each definition receives the perspective data before loading its row. Only
                    // rows that sm_load accepts are added; a rejected row is dropped.
                    if (sm_trackDataGroupsDefinition.sm_load(sm_elementData.Tables[SM_DataTables.trackbar_groups.ToString()].Rows[i]))
                    {
                        sm_perspectiveData.sm_trackDataGroupsDefinitions.Add(sm_trackDataGroupsDefinition);
                    }
                }
                sm_trackDataGroupsDefinition = null;
                // Runs only after every group row has been handled, so both inits see the complete
                // definition list.
                sm_perspectiveData.SM_TrackBarsObjects.sm_init();
                sm_perspectiveData.SM_TrackBarsLines.sm_init();
            }
            // Set on both full and partial loads, once all tables have been read.
            sm_isLoaded = true;
        }

        private void sm_createTrackBarColorData()
        {
            //TrackBarColors
            SM_TrackbarColorData sm_trackbarColorData;

            // Rows whose sm_loadData returns false are skipped, so the color list can be shorter
            // than the table.
            for (int i = 0; i < sm_elementData.Tables[SM_DataTables.trackbar_colors.ToString()].Rows.Count; i++)
            {
                sm_trackbarColorData = new SM_TrackbarColorData();
                if (sm_trackbarColorData.sm_loadData(sm_elementData.Tables[SM_DataTables.trackbar_colors.ToString()].Rows[i]))
                {
                    sm_perspectiveData.sm_trackbarColorData.Add(sm_trackbarColorData);
                }
            }
            
        }

        public string sm_translationKey
        {
            get { return "trackbars"; }
        }

        public bool sm_isLoaded
        {
            get;
            private set;
        }

        public CALDARIX.Helpers.Language sm_language
        {
            // Each access returns the shared Language instance.
            get { return CALDARIX.Helpers.Language.Instance(); }
        }

        public Version minimumCoreVersion
        {
            get
            {
                return new Version(2, 3, 4, 2100);
            }
        }

        public string name
        {
            get { return "trackbarinitializer"; }
        }

        /// <summary>
        /// Ruft das Fenster ab oder legt es fest.
        /// </summary>
        public SM_Window sm_window
        {
            get;
            set;
        }

        /// <summary>
        /// Ruft die Daten der Anwendung ab oder legt sie fest.
        /// </summary>
        public SM_Data sm_data
        {
            get;
            set;
        }

        ~SM_LoadTrackbars()
        {
            // The finalizer only delegates to Dispose.
            Dispose();
        }

        public void Dispose()
        {
            // Dispose drops the references to the DataSet, the application data and the connector;
            // the cached perspective data is kept. SuppressFinalize stops the finalizer from
            // running for this object afterwards.
            sm_elementData = null;
            sm_data = null;
            sm_connector = null;
            GC.SuppressFinalize(this);
        }
    }
}
