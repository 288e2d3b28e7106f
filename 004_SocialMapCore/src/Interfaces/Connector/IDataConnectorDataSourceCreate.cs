using System;

namespace SocialMap.Core.Interfaces.Connector
{
    /// <summary>
    /// Ruft ein Callback zurück
    /// </summary>
    /// <param name="messageid">MessageID des Statustexts</param>
    /// <param name="Success">Erfolgsstatus</param>
    /// <param name="NewLine">Zeilenumbruch</param>
    public delegate void CreateSourceCallback(Int32 messageid, Int32 Success, Boolean NewLine, Int32 proscessbarstate);

    /// <summary>
    /// Optional extra contract for connectors that can create a new data source and bring an
    /// existing one up to date.
    /// </summary>
    public interface IDataConnectorDataSourceCreate
    {
        /// <summary>
        /// Legt ein neue DataSource an MySQL wird hier gemanagt
        /// </summary>
        /// <param name="callbackfunction">Delagate welcher den Text in der Statusleiste aktualisiert und die Datei über den Aktivitätsstatus informiert</param>
        /// <param name="datasourcename">Haupt Name der Datasource in diesem Falle heißt hier der FileName der Sozialmap Desktop Datei</param>
        /// <returns>bool Erfolgsstatus</returns>
        bool SM_CreateDatasource(CreateSourceCallback callbackfunction, String datasourcename);
        /// <summary>
        /// Flatfiles benötigen eine Methode um neue Tables anzulegen
        /// sollen alte Zöpfe abgeschnitten werden. So soll diese Methode hierfür genutzt werden
        /// </summary>
        /// <returns>bool Erfolgsstatus</returns>
        bool SM_Update();
    }
}
