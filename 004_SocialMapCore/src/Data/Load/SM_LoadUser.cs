/*
 * Reads through sm_connector the current user's records, all user groups, this user's group
 * memberships, the group rights, the rights and the user's settings for this application into
 * tables of sm_elementData. With full loading and sm_data set, it then builds display texts for
 * the users and has sm_data.sm_userData create the rights, group and user controllers. Whenever
 * sm_data is set, the login is checked last, and a user who is not logged in ends the core and
 * aborts the load with an exception.
 */
using System;
using CALDARIX.Functions;
using CALDARIX.Helpers;
using SocialMap.Core.Functions;
using SocialMap.Core.Interfaces;
using SocialMap.Core.Interfaces.Connector;

namespace SocialMap.Core.Data.Load
{
	/// <summary>
	/// für das Laden der Userdaten aus der Datenbank. Beispielsweise der Benutzer, die er gemapt ist, ob der verwalter ist
	/// </summary>
	public class SM_LoadUser : IProgramDataLoad
	{
		#region properties
		public ushort sm_priotity
		{
			get
			{
				return 5;
			}
		}

		public bool sm_isLoadable
		{
			get { return true; }
		}

		public bool sm_fullLoading
		{
			get;
			set;
		}

		/// <value>dasDataSet, in das geladen wird.</value>
		public System.Data.DataSet sm_elementData
		{
			get;
			set;
		}

		public string sm_userGuid
		{
			get;
			set;
		}

		public string sm_aspectGuid
		{
			get;
			set;
		}

		public IDataConnector sm_connector
		{
			get;
			set;
		}
		#endregion properties

		/// <summary>
		/// Laden der Benutzerdaten, Gruppen, Rechte und Einstellungen sowie Erstellen der zugehörigen Controller.
		/// </summary>
		public void sm_load()
		{

			// Anwenderdaten
			DataTableFunctions.addDataTable(this.sm_elementData, sm_connector.sm_read(SM_ReadCommands.LoadUsers, this.sm_userGuid), SM_DataTables.users.ToString());

			// Anwendergruppen
			DataTableFunctions.addDataTable(this.sm_elementData, sm_connector.sm_read(SM_ReadCommands.LoadUserGroups, null), SM_DataTables.user_groups.ToString());

			// Anwendergruppenzugehörigkeiten dieses besonderen Nutzers
			DataTableFunctions.addDataTable(this.sm_elementData, sm_connector.sm_read(SM_ReadCommands.LoadUserGroupMappingForUser, this.sm_userGuid), SM_DataTables.user_groups_mapping.ToString());

			// Rechte der Anwendergruppen
			DataTableFunctions.addDataTable(this.sm_elementData, sm_connector.sm_read(SM_ReadCommands.LoadUserGroupRightsMapping, null), SM_DataTables.user_groups_rights_mapping.ToString());

			// Rechte an sich
			DataTableFunctions.addDataTable(this.sm_elementData, sm_connector.sm_read(SM_ReadCommands.LoadRights, null), SM_DataTables.rights.ToString());

			// Settings are read per user and per application, so the command receives both values
			// as a string array instead of a single guid.
			DataTableFunctions.addDataTable(this.sm_elementData, sm_connector.sm_read(SM_ReadCommands.LoadUserSettingsForUser, new string[] { sm_userGuid, SM_Application.Name }), SM_DataTables.user_config.ToString());


			// Both conditions are needed: without full loading the display texts and controllers
			// are skipped, and without sm_data there is no user data object to create the
			// controllers on.
			if (sm_fullLoading
				&&
				sm_data != null)
			{
				//userguid auf name mappen
				sm_tranformUsers();

				sm_data.sm_userData.sm_createRightsController();
				sm_data.sm_userData.sm_createControllerUserGroups();
				sm_data.sm_userData.sm_createControllerUsers();
			}

			// This check runs regardless of sm_fullLoading. When it fails, sm_isLoaded stays false
			// because the exception leaves the method before the flag is set.
			if (sm_data != null
					&& !sm_data.sm_userData.SM_UserAngemeldet()
				)
			{
				// The core is told to exit with UserNotValid before the exception reaches the
				// caller.
				sm_data.sm_dispose(Enum_CoreExitReasons.UserNotValid);
				throw new Exception("Nicht angemeldet");
			}

			sm_isLoaded = true;
		}

		/// <summary>
		/// Writes a display text of the form "Nachname, Vorname (Username)" into each users row.
		/// For example, nachname Doe, vorname Jane and username jdoe give "Doe, Jane (jdoe)", and a
		/// DBNull field formats as empty text. It relies on the display column that SM_LoadSchema
		/// adds during full loading, and returns at once when no users table exists.
		/// </summary>
		private void sm_tranformUsers()
		{
			if (sm_elementData.Tables[SM_DataTables.users.ToString()] == null)
				return;

			for (int i = 0; i < sm_elementData.Tables[SM_DataTables.users.ToString()].Rows.Count; i++)
			{
				sm_elementData.Tables[SM_DataTables.users.ToString()].Rows[i]["display"] = string.Format("{0}, {1} ({2})", 
					sm_elementData.Tables[SM_DataTables.users.ToString()].Rows[i]["nachname"],
					sm_elementData.Tables[SM_DataTables.users.ToString()].Rows[i]["vorname"],
					sm_elementData.Tables[SM_DataTables.users.ToString()].Rows[i]["username"]
				);
			}
		}

		#region IProgramloadable-Member
		public string sm_translationKey
		{
			get { return "userdata"; }
		}

		public bool sm_isLoaded
		{
			get;
			private set;
		}
		#endregion

		#region ICoreModul Member

		/// <value>Gibt immer die aktuelle Instanz der Sprachverwaltung zurück.</value>
		public Language sm_language
		{
			get
			{
				return Language.Instance();
			}
		}
		#endregion

		#region ICore Member
		public Version minimumCoreVersion
		{
			get { return new Version(2, 3, 0, 0); }
		}

		public string name
		{
			get { return "userinitializer"; }
		}

		#endregion

		#region SM_Core Member

		public SM_Data sm_data
		{
			get;
			set;
		}

		#endregion

		#region override funktionen
		public override string ToString()
		{
			return name;
		}
		#region IDisposable

		~SM_LoadUser()
		{
			Dispose();
		}

		public void Dispose()
		{
            // Nothing is released here; the method only stops the finalizer, which itself just
            // calls Dispose.
            GC.SuppressFinalize(this);
		}
		#endregion
		#endregion
	}
}
