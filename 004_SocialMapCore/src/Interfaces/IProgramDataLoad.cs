/*
 * A data-loading plugin receives its IDataConnector, user key and aspect key through setters. It
 * exposes loaded, loadable and full-loading flags and a DataSet for its element data, and sm_load
 * performs the load.
 */
using System;
using System.Data;

namespace SocialMap.Core.Interfaces {
    public interface IProgramDataLoad : CALDARIX.Interfaces.IPlugin, IDisposable , ICore {

        void sm_load();

        string sm_translationKey { get; }
        bool sm_isLoaded { get; }
        bool sm_isLoadable { get; }
        /// <summary>
        /// Der Priotity wert Bestimmt die Aufrufreihenfolge der Interface methoden
        /// </summary>
        ushort sm_priotity { get; }
        bool sm_fullLoading { get; set; }
        DataSet sm_elementData { get; set; }
        /// <summary>
        /// Anwenderschlüssel
        /// </summary>
        string sm_userGuid { get; set; }
        
        string sm_aspectGuid { get; set; }
        /// <summary>
        /// The connector is settable, so the caller decides which data source the plugin loads
        /// from.
        /// </summary>
        SocialMap.Core.Interfaces.Connector.IDataConnector sm_connector { get; set; }
    }

}
