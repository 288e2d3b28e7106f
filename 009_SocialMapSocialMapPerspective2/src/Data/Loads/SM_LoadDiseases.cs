/*
 * Loads the current user's user-defined diseases through the injected connector and stores them as
 * a table in the element data set. The load also exposes fixed metadata to whatever runs it:
 * priority, loadability and translation key. The caller must set sm_connector, sm_userGuid and
 * sm_elementData before calling sm_load. sm_data must be set before sm_perspectiveData is first
 * read, because that property resolves the perspective data lazily from sm_data's extension data
 * and caches it.
 */
using CALDARIX.Functions;
using CALDARIX.Interfaces;
using SocialMap.Core.Data;
using SocialMap.Core.Interfaces;
using SocialMap.Core.Interfaces.Connector;
using SocialMap.SocialMapPerspective2.Data.Loads;
using System;
using System.Data;

namespace SocialMap.SocialMapPerspective2.Data.Loads
{
    /// <summary>
    /// SocialMap.SocialMapPerspective2.Data.Loads.SM_LoadDiseases
    /// </summary>
    public class SM_LoadDiseases : IProgramDataLoad
    {
        /// <summary>
        /// sm_priotity
        /// </summary>
        public ushort sm_priotity { get { return 1280; } }
        /// <summary>
        /// sm_isLoadable
        /// </summary>
        public bool sm_isLoadable { get { return true; } }
        /// <summary>
        /// sm_fullLoading
        /// </summary>
        public bool sm_fullLoading { get; set; }
        /// <summary>
        /// sm_elementData
        /// </summary>
        public DataSet sm_elementData { get; set; }
        /// <summary>
        /// _sm_perspectiveData
        /// </summary>
        SM_SocialMapPerspectiveData _sm_perspectiveData;
        /// <summary>
        /// sm_perspectiveData
        /// </summary>
        public SM_SocialMapPerspectiveData sm_perspectiveData
        {
            get
            {
                // The lookup only runs while the cache is empty. If it returns null or an object
                // of another type, the "as" cast leaves the field null, so the lookup is tried
                // again on the next read.
                if (_sm_perspectiveData == null)
                {
                    _sm_perspectiveData = sm_data.sm_extensionData.sm_get("fcc9446a-112f-4685-8941-f721540008de") as SM_SocialMapPerspectiveData;
                }
                return _sm_perspectiveData;
            }
        }
        /// <summary>
        /// sm_userGuid
        /// </summary>
        public string sm_userGuid { get; set; }

        public string sm_aspectGuid { get; set; }
        /// <summary>
        /// sm_connector
        /// </summary>
        public IDataConnector sm_connector { get; set; }
        /// <summary>
        /// Load
        /// </summary>
        public void sm_load()
        {
            // The connector read is keyed by the user guid. The resulting table is added under the
            // text of the diseases enum member, which is the name other code uses to find it in
            // the data set.
            sm_elementData.addDataTable(sm_connector.sm_read(SM_ReadCommands.LoadUserDefinedDiseases, sm_userGuid), SM_DataTables.diseases.ToString());
            // The flag is set only after the table has been added. If the read or the add throws,
            // sm_isLoaded stays false.
            sm_isLoaded = true;
        }
        /// <summary>
        /// sm_translationKey
        /// </summary>
        public string sm_translationKey
        {
            get
            {
                return "diseases";
            }
        }
        /// <summary>
        /// sm_isLoaded
        /// </summary>
        public bool sm_isLoaded { get; private set; }
        /// <summary>
        /// minimumCoreVersion
        /// </summary>
        public Version minimumCoreVersion
        {
            get
            {
                return new Version("2.2.0.0");
            }
        }
        /// <summary>
        /// name
        /// </summary>
        public string name
        {
            get
            {
                return "trackbarinitializer";
            }
        }
        /// <summary>
        /// sm_data
        /// </summary>
        public SM_Data sm_data { get; set; }
        /// <summary>
        /// ~SM_LoadDiseases
        /// </summary>
        ~SM_LoadDiseases()
        {
            // The finalizer delegates to Dispose, and Dispose does nothing except suppress further
            // finalization of this instance.
            this.Dispose();
        }
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
        public override string ToString()
        {
            return name;
        }
    }
}
