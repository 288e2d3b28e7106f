/*
 * Reads the property window groups, entries and mapping tables into the shared DataSet and, on a
 * full load, builds grouped property window models in the perspective data. Each group row becomes
 * a group model only if its element type is known, it has at least one child entry and it loads.
 * Each entry is created by its group, loaded using the plugins that implement
 * IPropertyWindowLoader, and linked to object drawing data when it references an object. Entries
 * are sorted within each group, and then the groups are sorted.
 */
using System;
using System.Data;
using CALDARIX.Functions;
using CALDARIX.Helpers;
using CALDARIX.Interfaces;
using SocialMap.Core.Data;
using SocialMap.Core.Interfaces;
using SocialMap.Core.Interfaces.Connector;
using SocialMap.SocialMapPerspective2.Interfaces;
using SocialMap.SocialMapPerspective2.Models;

namespace SocialMap.SocialMapPerspective2.Data.Loads
{
    public class SM_LoadPropertyWindow : IProgramDataLoad, IPlugin, IDisposable, ICore
    {
        #region private
        /// <summary>
        /// Backing cache for sm_perspectiveData; Dispose leaves it in place.
        /// </summary>
        private SM_SocialMapPerspectiveData _sm_perspectiveData;
        #endregion

        #region IProgramDataLoad Members

        public ushort sm_priotity
        {
            get
            {
                return 1120;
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
        /// Unlike the objects loader, this loads no language files; both early returns leave
        /// sm_isLoaded false.
        /// </summary>
        public void sm_load()
        {
            if (this.sm_elementData == null)
                return;

            if (this.sm_connector == null)
                return;

            // All three reads pass a null argument, so they are not filtered by aspect or user.
            DataTableFunctions.addDataTable(sm_elementData,
                sm_connector.sm_read(SM_ReadCommands.LoadPropertyWindowGroups, null),
                SM_DataTables.property_window_groups.ToString());
            DataTableFunctions.addDataTable(sm_elementData,
                sm_connector.sm_read(SM_ReadCommands.LoadPropertyWindow, null),
                SM_DataTables.property_window.ToString());
            DataTableFunctions.addDataTable(sm_elementData,
                sm_connector.sm_read(SM_ReadCommands.LoadPropertyWindowMapping, null),
                SM_DataTables.property_window_mapping.ToString());

            // The models are built only on a full load with sm_data set, since the perspective
            // data is reached through sm_data.
            if (sm_fullLoading && sm_data != null)
                this.sm_createPropertyWindowDataList();
            this.sm_isLoaded = true;
        }
        public Boolean sm_fullLoading
        {
            get;
            set;
        }
        public DataSet sm_elementData
        {
            get;
            set;
        }
        /// <summary>
        /// Same lazy lookup as the objects loader; if sm_data is null, the first access throws.
        /// </summary>
        public SM_SocialMapPerspectiveData sm_perspectiveData
        {
            get
            {
                if (_sm_perspectiveData == null)
                    _sm_perspectiveData = this.sm_data.sm_extensionData.sm_get("fcc9446a-112f-4685-8941-f721540008de") as SM_SocialMapPerspectiveData;
                return _sm_perspectiveData;
            }
        }
        public String sm_userGuid
        {
            get;
            set;
        }
        public String sm_aspectGuid
        {
            get;
            set;
        }
        public IDataConnector sm_connector
        {
            get;
            set;
        }

        void sm_createPropertyWindowDataList()
        {
            DataRow[] rows;
            SM_PropertyWindowGroupData sm_propertyWindowGroupData;
            SM_PropertyWindowModel sm_propertyWindowModel;

            // The plugin list is fetched once and passed to every entry's sm_loadData.
            var _plugins =
                PluginLoader.instance().getInitializedClasses(typeof(IPropertyWindowLoader));

            for (int i = 0; i < sm_elementData.Tables[SM_DataTables.property_window_groups.ToString()].Rows.Count; i++)
            {
                // Enum.IsDefined with a string is case-sensitive, so an elementtyp that differs
                // from an SM_ElementTypes name only in case is skipped.
                if (!Enum.IsDefined(typeof(SM_ElementTypes),
                    sm_elementData.Tables[SM_DataTables.property_window_groups.ToString()].Rows[i]["elementtyp"].ToString()))
                    continue;

                // GetChildRows throws if the DataSet has no relation with this name. Groups
                // without entries are skipped before any model is created.
                rows =
                    sm_elementData.Tables[SM_DataTables.property_window_groups.ToString()].Rows[i]
                    .GetChildRows("property_window_groups.guid:property_window.fk_propertywindowgroups");
                if (rows.Length == 0)
                    continue;

                sm_propertyWindowGroupData = new SM_PropertyWindowGroupData();
                sm_propertyWindowGroupData.sm_perspectiveData = sm_perspectiveData;
                // Group rows whose sm_loadData returns false are skipped, even though their
                // entries exist.
                if (!sm_propertyWindowGroupData.sm_loadData(
                        sm_elementData.Tables[SM_DataTables.property_window_groups.ToString()].Rows[i]))
                    continue;

                for (int j = 0; j < rows.Length; j++)
                {
                    // The group creates each entry, but the entry is added only when sm_loadData
                    // succeeds.
                    sm_propertyWindowModel = sm_propertyWindowGroupData.sm_createControl();
                    if (sm_propertyWindowModel.sm_loadData(rows[j], _plugins))
                    {
                        // Entries that reference an object are linked to the drawing data present
                        // in the perspective at this point.
                        if (!rows[j].IsNull("fk_objects"))
                            sm_propertyWindowModel.sm_objektDrawingData =
                                sm_perspectiveData.sm_getObjectDrawingData(
                                    rows[j]["fk_objects"].ToString());

                        sm_propertyWindowGroupData.sm_addControl(sm_propertyWindowModel);
                    }
                }

                // Entries are ordered by sm_orderSocialMap; List.Sort is not stable for equal
                // values.
                sm_propertyWindowGroupData.sm_controlslist.Sort((x1, y1) => x1.sm_orderSocialMap.CompareTo(y1.sm_orderSocialMap));

                this.sm_perspectiveData.sm_propertyWindowData.Add(sm_propertyWindowGroupData);
            }

            // Groups are ordered by sm_order once all of them have been added.
            this.sm_perspectiveData.sm_propertyWindowData.Sort((x, y) => x.sm_order.CompareTo(y.sm_order));
        }

        public string sm_translationKey
        {
            get
            {
                return "properties";
            }
        }
        public bool sm_isLoaded
        {
            get;
            private set;
        }


        /// <summary>
        /// Explicit implementation, so this is visible only through IPlugin.
        /// </summary>
        Version IPlugin.minimumCoreVersion
        {
            get
            {
                return new Version(2, 2, 0, 0);
            }
        }

        public String name
        {
            get
            {
                return "propertywindowinitializer";
            }
        }

        public SM_Data sm_data
        {
            get;
            set;
        }
#region IDisposable Members
        /// <summary>
        /// Clears the three injected references so this loader no longer holds them; a later
        /// sm_load returns early.
        /// </summary>
        public void Dispose()
        {
            this.sm_elementData = null;
            this.sm_data = null;
            this.sm_connector = null;
            GC.SuppressFinalize(this);
        }
#endregion
#endregion

        /// <summary>
        /// Runs only when Dispose was not called.
        /// </summary>
        ~SM_LoadPropertyWindow()
        {
            Dispose();
        }

        public override string ToString()
        {
            return name;
        }
    }
}
