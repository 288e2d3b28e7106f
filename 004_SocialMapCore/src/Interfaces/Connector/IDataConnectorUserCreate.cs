using System;

namespace SocialMap.Core.Interfaces.Connector
{
    /// <summary>
    /// Optional extra contract for connectors that can create users and manage their groups. Each
    /// method reports success with its bool result.
    /// </summary>
    public interface IDataConnectorUserCreate
    {

        /// <summary>
        /// Ordnet einem Benutzer seine Benutzergruppen zu
        /// </summary>
        bool SM_ManageUserGroups(String UserGuid, String[] UserGroupsGuids);
        /// <summary>
        /// Erstellt einen neuen Benutzer
        /// </summary>
        bool SM_CreateUser(String username, String password);
        /// <summary>
        /// Erstellt einen neuen Benutzer
        /// </summary>
        bool SM_CreateUser(String username, String password, String Guid);
        /// <summary>
        /// Erstellt einen Admin (Anmeldung) Benutzer für den Datei-Import
        /// </summary>
        /// <param name="user">User</param>
        /// <param name="password">Password</param>
        /// <returns>Erfolg der Operation</returns>
        bool sm_setAdminAccount(String user, String password);
    }
    
}
