/*
 * Data-load plugin that records one connection entry. sm_load appends a row to the last_connected
 * table in sm_elementData, containing a new GUID, the user GUID, the machine name and the Windows
 * user name. It then hands the whole table to the connector with the InsertConnected command. The
 * load is skipped when no data set or no connector is assigned. The remaining members supply fixed
 * plugin metadata: priority 50, always loadable, the name "lastconnected", and a minimum core
 * version.
 */
#region

using System;
using System.Data;
using CALDARIX.Helpers;
using CALDARIX.Interfaces;
using SocialMap.Core.Functions;
using SocialMap.Core.Interfaces;
using SocialMap.Core.Interfaces.Connector;

#endregion

namespace SocialMap.Core.Data.Load
{
    public class SM_LoadWriteLastConnected : IProgramDataLoad, IPlugin, IDisposable, ICore
    {
        #region IProgramDataLoad Members

        public ushort sm_priotity
        {
            get { return 50; }
        }

        public bool sm_isLoadable
        {
            get { return true; }
        }

        public DataSet sm_elementData { get; set; }


        public string sm_userGuid { get; set; }

        public string sm_aspectGuid { get; set; }

        public IDataConnector sm_connector { get; set; }

        /// <summary>
        /// Ob der Ladevorgang "Full" sein soll
        /// </summary>
        public bool sm_fullLoading { get; set; }

        /// <summary>
        /// Schreibt die letzte Verbindung des Benutzers.
        /// </summary>
        public void sm_load()
        {
            // Both checks return silently and leave sm_isLoaded false, so a missing DataSet or
            // connector is not reported as an error.
            if (sm_elementData == null) return;
            if (sm_connector == null) return;
            // DataTableCollection returns null for an unknown table name, so NewRow below throws
            // if the DataSet has no last_connected table.
            DataTable table = sm_elementData.Tables[SM_DataTables.last_connected.ToString()];
            DataRow newRow = table.NewRow();
            newRow["guid"] = Guid.NewGuid().ToString();
            newRow["fk_users"] = sm_userGuid;
            newRow["maschinename"] = Environment.MachineName;
            newRow["windowsuser"] = Environment.UserName;

            // The row is added to the in-memory table before the write, so the connector receives
            // it together with any rows the table already holds.
            table.Rows.Add(newRow);
            sm_connector.sm_write(SM_WriteCommands.InsertConnected, table);
            // Set only after sm_write returns; if the write throws, the load stays marked as not
            // loaded.
            sm_isLoaded = true;
        }

        #endregion

        #region ITranslate Members

        public string sm_translationKey
        {
            get { return ""; }
        }

        #endregion

        #region IDataLoad Members

        public bool sm_isLoaded { get; private set; }

        public SM_Data sm_data { get; set; }

        #endregion

        #region ICore Members

        public Version minimumCoreVersion
        {
            get { return new Version(2, 3, 4, 2100); }
        }

        #endregion

        #region IPlugin Members

        public string name
        {
            get { return "lastconnected"; }
        }

        #endregion

        public override string ToString()
        {
            return name;
        }

        #region IDisposable Members

        /// <summary>
        /// The finalizer only calls Dispose, which suppresses further finalization; no resources
        /// are released.
        /// </summary>
        ~SM_LoadWriteLastConnected()
        {
            Dispose();
        }

        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
