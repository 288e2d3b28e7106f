using SocialMap.Connector.Xml;
using SocialMap.Core.Data;
using SocialMap.Core.Interfaces.Connector;
using SocialMap.SocialMapPerspective2.Data.Loads;

namespace SocialMap.Tests.Perspective.Jobs.Cases
{
    /// <summary>
    /// Test double of a database (network) connector: the program's XML file connector that reports
    /// itself as a Database connector and keeps its cases in a store file of its own. No database
    /// connector is in the build; this lets the tests log in on a "database".
    /// </summary>
    sealed class NetworkConnector : SM_XMLConnector, IDataConnector
    {
        public NetworkConnector(string store)
        {
            sm_data = new SM_Data();
            sm_data.sm_connectorData.sm_flatFile = store;
        }

        /// <summary>
        /// The program's start-up on a database login: the login connector is a database
        /// connector (this one, with its store file), the start-up load adds the file connector
        /// beside it.
        /// </summary>
        public static void LoginOn(PerspectiveSession session, string store)
        {
            session.sm_data.sm_connectorData.sm_loginConnector = new NetworkConnector(store);
            SM_LoadXMLConnector load = new SM_LoadXMLConnector();
            load.sm_data = session.sm_data;
            load.sm_fullLoading = true;
            load.sm_load();
        }

        public new SM_DataConnectorType sm_connectorType
        {
            get { return SM_DataConnectorType.Database; }
        }
    }
}
