using System;
using CALDARIX.Interfaces;
using System.Data;
using SocialMap.Core.Data;

namespace SocialMap.Core.Interfaces.Connector.XMLConnector.Interfaces
{
    /// <summary>
    /// Interface zum implementieren von Plugins, um gespeicherte SocialMaps
    /// auf neuere Versionen zu aktualisieren
    /// </summary>
    interface IXMLFileUpdater: IPlugin, IDisposable
    {
        /// <summary>
        /// Auf welche Versionnummer bestehende SocialMap geupdatet wird
        /// </summary>
        Version sm_version
        {
            get;
        }

        /// <summary>
        /// Nicht reference keine Loops
        /// Unterscheidungsmerkmal für alte SocialMaps
        /// Erst in den Neuen wird dieses Property gesetzt
        /// da die gesamten Core Daten vorhanden sind.
        /// </summary>
        SM_Data sm_core
        {
            // SM_Update2000 and SM_Update2340 read this inside sm_update, so it has to be set
            // before that call. When it is null, SM_Update2340 returns without changes.
            set;
            get;
        }
        /// <summary>
        /// Methode je datei update aufzurufen.
        /// DataSet-Container ist eine temporäre Kopie
        /// </summary>
        /// <param name="daten">Dataset welches aktualisert werden soll</param>
        void sm_update(DataSet daten);
    }
}
