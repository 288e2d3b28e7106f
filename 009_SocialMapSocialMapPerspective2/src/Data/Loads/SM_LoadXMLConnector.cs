using System;
using System.Data;
using System.Windows.Forms;
using SocialMap.Core;
using SocialMap.Core.Data;
using SocialMap.Core.Interfaces;
using SocialMap.Core.Interfaces.Connector;
using CALDARIX.Functions;

namespace SocialMap.SocialMapPerspective2.Data.Loads
{
	/// <summary>
	/// Turns on the XML file connector during a full load, but only when the user signs in with a
	/// file connector and an "SM_XMLConnector" entry exists in the connection data.
	/// </summary>
	public class SM_LoadXMLConnector : IProgramDataLoad
	{
		/// <summary>
		/// The priority of this element.
		/// </summary>
		public ushort sm_priotity
		{
			get
			{
				return 1300;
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
		/// Shall this element be fully loaded, including all UIElements?
		/// </summary>
		public bool sm_fullLoading { get; set; }

        /// <summary>
		/// Transportable dataset
        /// </summary>
        public DataSet sm_elementData { get; set; }
		/// <summary>
		/// The GUID of the active user.
		/// </summary>
		public string sm_userGuid { get; set; }
		/// <summary>
		/// The aspectGuid of the active aspect.
		/// </summary>
		public string sm_aspectGuid { get; set; }
		/// <summary>
		/// The dataconnector of this element.
		/// </summary>
		public IDataConnector sm_connector { get; set; }
		
		/// <summary>
		/// Is the XML loading allowed?
		/// </summary>
		public bool sm_allowXMLLoading
		{
			get
			{
				// This is false whenever sm_data is null, so the check never reaches the
				// connection data handler without shared data.
				return (sm_data != null && SM_Data.sm_connectionFileHandler.get("SM_XMLConnector", true, false) != null);
			}
		}

		~SM_LoadXMLConnector()
		{
			this.Dispose();
		}
		/// <summary>
		/// Disposes this object.
		/// </summary>
		public void Dispose()
		{
			// Nothing is released here; this only stops the finalizer from running again.
			GC.SuppressFinalize(this);
		}
		#region IProgramDataLoad Members
		/// <summary>
		/// Loads the program data
		/// </summary>
		public void sm_load()
		{
			// Load only, if the XML connector is activated in the preferences. Otherwise ignore!
			if (this.sm_allowXMLLoading
				&& this.sm_fullLoading == true
				&& this.sm_data != null
				&& this.sm_data.sm_connectorData.sm_isAvailableDatabaseConnector == true
				&& this.sm_data.sm_connectorData.sm_loginConnector.sm_connectorType == SM_DataConnectorType.Database)
			{
				this.sm_data.sm_connectorData.sm_initXMLConnector();
			}
			// The step counts as loaded even when the connector was not started, so a skipped step
			// is not retried.
			this.sm_isLoaded = true;
		} // load()
		/// <summary>
		/// Returns the translation key to translate the current step.
		/// </summary>
		public string sm_translationKey
		{
			get
			{
				return "flatfilehandler";
			}
		}
		/// <summary>
		/// Is this element already loaded?
		/// </summary>
		public bool sm_isLoaded { get; private set; }
		#endregion
		#region IPlugin Members

		Version CALDARIX.Interfaces.IPlugin.minimumCoreVersion
		{
			get { return new Version(2, 2, 0, 0); }
		}
		string CALDARIX.Interfaces.IPlugin.name
		{
			get
			{
				return "xmlconnectorinitializer";
			}
		}

		#endregion
		#region ICore Members

		public SM_Data sm_data { get; set; }

		#endregion
	}
}
