using System;
using System.Data;
using SocialMap.Core.Data;
using SocialMap.Core.Interfaces;
using CALDARIX.Functions;
using System.Windows.Forms;
using SocialMap.Core;
using SocialMap.Core.Interfaces.Connector;

namespace SocialMap.SocialMapPerspective2.Data.Loads
{
	/// <summary>
	/// Loads all history phases of the current aspect.
	/// </summary>
	public class SM_LoadHistoryPhases : IProgramDataLoad
	{
		/// <summary>
		/// The priority of this element.
		/// </summary>
		public ushort sm_priotity
		{
			get
			{
				return 1160;
			}
		}
		/// <summary>
		/// Is this element loadable?
		/// </summary>
		public bool sm_isLoadable
		{
			get
			{
				return true;
			}
		}
        /// <summary>
		/// Transportable dataset
        /// </summary>
        public DataSet sm_elementData { get; set; }

		/// <summary>
		/// The perspective object for this extension.
		/// </summary>
		/// <remarks>
		/// Use this proeprty instead of "connector".
		/// </remarks>
		private SM_SocialMapPerspectiveData _sm_perspectiveData = null;
		/// <summary>
		/// The perspective object for this extension.
		/// </summary>
		/// <remarks>
		/// Use this proeprty instead of "connector".
		/// </remarks>
		public SM_SocialMapPerspectiveData sm_perspectiveData
		{
			get
			{
				if (_sm_perspectiveData == null)
				{
					// The lookup is cached only once it returns a non-null value, so a missing or
					// mistyped extension is looked up again on each access. A null sm_data throws
					// here.
					_sm_perspectiveData = (sm_data.sm_extensionData.sm_get("fcc9446a-112f-4685-8941-f721540008de") as SM_SocialMapPerspectiveData);
				}
				return _sm_perspectiveData;
			}
		}

		/// <summary>
		/// The GUID of the user for which the aspect shall be loaded.
		/// </summary>
		public string sm_userGuid { get; set; }
		/// <summary>
		/// The GUID of the aspect, that shall be loaded here.
		/// </summary>
		public string sm_aspectGuid { get; set; }
		/// <summary>
		/// The dataconnector which shall be used to read out the history data.
		/// </summary>
		public IDataConnector sm_connector { get; set; }

		/// <summary>
		/// Shall this element be fully loaded?
		/// </summary>
		public bool sm_fullLoading
		{
            get;
            set;
		}

		#region IProgramDataLoad Members

		/// <summary>
		/// Loads the program data
		/// </summary>
		public void sm_load()
		{
			// Without element data or a connector, the method returns before setting sm_isLoaded,
			// so the step stays unloaded.
			if (this.sm_elementData == null)
				return;
			if (this.sm_connector == null)
				return;

			// Fetch datas from database
			DataTableFunctions.addDataTable(sm_elementData, this.sm_connector.sm_read(SM_ReadCommands.LoadHistoryPhases, null), SM_DataTables.historyphases.ToString());

			// The phases read above always land in sm_elementData. They reach the shared data, and
			// controllers are built, only on a full load with sm_data set.
			if (this.sm_fullLoading == true && this.sm_data != null)
			{
                // The merge runs before the controllers are built, so the shared data already
                // holds the HistoryPhase table when they are created.
                this.sm_data.sm_elementData.Merge(this.sm_elementData);

				this.sm_perspectiveData.sm_historyData.sm_createControllerHistoryPhases();
			}
			this.sm_isLoaded = true;
		} // load()

		/// <summary>
		/// Returns the translation key to translate the current step.
		/// </summary>
		public string sm_translationKey
		{
			get
			{
				return "historyphases";
			}
		}

		/// <summary>
		/// Is this element already loaded?
		/// </summary>
		public bool sm_isLoaded { get; private set; }
		#endregion
		#region IPlugin Members

		public Version minimumCoreVersion
		{
			get { return new Version(2, 2, 0, 0); }
		}
		public string name
		{
			get {
                return "historyphaseinitializer"; 
            }
		}

        public void Dispose()
        {
            // References are dropped so the shared data and connector are not held by this step
            // after disposal.
            sm_elementData = null;
            sm_data = null;
            sm_connector = null;

            GC.SuppressFinalize(this);
        }

        ~SM_LoadHistoryPhases()
        {
            this.Dispose();
        }

        public override string ToString()
        {
            return this.name;
        }

        #endregion
        #region ICore Members

		public SM_Data sm_data { get; set; }

		#endregion
	}
}
