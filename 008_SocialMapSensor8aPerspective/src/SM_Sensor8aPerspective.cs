using System;
using System.Windows.Forms;
using System.Drawing;

using SocialMap.Core.Interfaces;
using CALDARIX.Functions;
using SocialMap.Core.Functions;
using SocialMap.Core.Controls.Window;
using SocialMap.Core.Data;
using CALDARIX.Helpers;
using SocialMap.Sensor8aPerspective.Controls.Maincontrols;
using SocialMap.SocialMapPerspective2.Importer;
using System.Collections.Specialized;
using System.Text;


namespace SocialMap.Sensor8aPerspective
{
	/// <summary>
	/// Sensor 8a Implementation Class.
	/// Wraps the Sensor8PerspectivePanel.
	/// </summary>
	class SM_Sensor8aPerspective : IPerspectivePlugin
	{
		/// <summary>
		/// Sensor 8a main control
		/// </summary>
		private Controls.Maincontrols.SM_Sensor8aPerspectivePanel _mainControl = null;
		/// <summary>
		/// imported prosoz file model
		/// </summary>
		private SM_PROSOZImportFileInterpreter _prosozFileModel = null;

		#region ISM_Plugin Members

		/// <see cref="SocialMap.Core.Interfaces.IWindow.sm_window"/>
		public SM_Window sm_window { get; set; }
		/// <see cref="SocialMap.Core.Interfaces.ICoreData.sm_data"/>
		public SM_Data sm_data { get; set; }

		/// <see cref="SocialMap.Core.Interfaces.IPerspectivePlugin.sm_mainControl"/>
		public System.Windows.Forms.Control sm_mainControl
		{
			get
			{
				return (this._mainControl);
			}
		}

		/// <see cref="SocialMap.Core.Interfaces.IPerspectivePlugin.sm_deActivated"/>
		public void sm_deActivated()
		{
			if (sm_window != null)
			{
				// The panel is only detached here, not disposed, so the same instance can be
				// re-added on the next activation.
				sm_window.sm_perspectivePutInControl.Controls.Remove(this.sm_mainControl);
			}
		}

		/// <see cref="SocialMap.Core.Interfaces.IPerspectivePlugin.sm_menuDocumentItems"/>
		public CALDARIX.Controls.DotNetBar.MenuButtonItemCALDARIX[] sm_menuDocumentItems
		{
			// An empty array, unlike the null returned by sm_menuItems, tells the host there are
			// simply no document items.
			get
			{
				// this perspective does not use a menu item
				return new CALDARIX.Controls.DotNetBar.MenuButtonItemCALDARIX[0];
			}
		}

		/// <see cref="SocialMap.Core.Interfaces.IPerspectivePlugin.sm_showToolStrip"/>
		public bool sm_showToolStrip
		{
			get
			{
				return true;
			}
		}

		/// <see cref="SocialMap.Core.Interfaces.IPerspectivePlugin.sm_toolStripImage"/>
		public Bitmap sm_toolStripImage
		{
			get
			{
				return SocialMap.Core.Properties.Resources.res_Bitmap_Web16x16;
			}
		}

		/// <see cref="SocialMap.Core.Interfaces.IPerspectivePlugin.sm_close"/>
		public bool sm_close()
		{
			return true;
		}

		/// <see cref="SocialMap.Core.Interfaces.IMenuPlugin.sm_menuItems"/>
		public CALDARIX.Controls.DotNetBar.MenuButtonItemCALDARIX[] sm_menuItems { get { return null; } }

		/// <see cref="SocialMap.Core.Interfaces.IToolStripPlugin.sm_toolStripItems"/>
		public CALDARIX.Controls.DotNetBar.MenuButtonItemCALDARIX[] sm_toolStripItems { get { return null; } }

		/// <see cref="SocialMap.Core.Interfaces.IWindowPlugin.sm_createControl"/>
		public void sm_createControl()
		{
			// The panel is built once. Repeated calls keep the existing instance and its browser
			// state.
			if (!sm_created)
			{
				_mainControl = new SM_Sensor8aPerspectivePanel();
			}
			sm_created = true;
		}

		/// <see cref="SocialMap.Core.Interfaces.IWindowPlugin.sm_showable"/>
		public bool sm_showable
		{
			get { return true; }
		}

		/// <see cref="SocialMap.Core.Interfaces.IWindowPlugin.sm_commandManager"/>
		public CommandManagerCALDARIX sm_commandManager
		{
			get { return null; }
		}

		/// <see cref="SocialMap.Core.Interfaces.IWindowPlugin.sm_created"/>
		public bool sm_created { get; set; }	

		/// <see cref="SocialMap.Core.Interfaces.IPerspectivePlugin.sm_activated"/>
		public void sm_activated()
		{
			if (sm_window != null)
			{
				// The panel is docked and brought to front each time it is activated, because
				// deactivation removes it from the host control.
				this.sm_window.sm_perspectivePutInControl.Controls.Add(_mainControl);
				this._mainControl.Dock = DockStyle.Fill;
				this._mainControl.BringToFront();
				// Login sets the base URL first; the import check may then overwrite it with the
				// pre-filled form address.
				this.sm_login();
				this.sm_checkForProsozImport();
			}			
		}

		/// <summary>
		/// login to Sensor8
		/// </summary>
		private void sm_login()
		{
			// append username and password to url for auto login
			_mainControl.Url = new Uri(String.Format("{0}?Username={1}&Password={2}", 
				Properties.Settings.Default.Sensor8aUrl,
				Uri.EscapeDataString(sm_data.sm_userData.sm_currentUser.sm_loginName ?? String.Empty),
				Uri.EscapeDataString("PASSWORD_PLACEHOLDER")));
		}

		public SM_PROSOZ14plusImporter sm_currentImporter { get; set; }

		/// <summary>
		/// check for prosoz import via costart file
		/// </summary>
		private void sm_checkForProsozImport()
		{
			// The && chain keeps this order: the file is only imported when start arguments exist
			// and name a file. If the import fails, the login URL stays in place.
			if (sm_window.sm_startArguments.sm_containsArgs && !String.IsNullOrEmpty(sm_window.sm_startArguments.sm_openFile) 
				&& sm_importFile(sm_window.sm_startArguments.sm_openFile))
			{
				// cool, we created a file model of the costart file, let's go sensor8a GO!
				string urlArgs = this.sm_createParameterForSensor8a(); 

				// force navigate, the address is built new anyway
				string address = String.Format("{0}{2}?{1}",
					Sensor8aPerspective.Properties.Settings.Default.Sensor8aUrl,
					urlArgs,
					Sensor8aPerspective.Properties.Settings.Default.MessageAddressFile);
				// This replaces the login URL set just before in sm_activated, so the import
				// navigation must run after sm_login.
				_mainControl.Url = new Uri(address); 
			}
		}

		/// <summary>
		/// gets the correct fk for Sensor8
		/// </summary>
		/// <param name="gender">a Gender of type SocialMapGender</param>
		/// <returns>string with unique Sensor8 gender key or empty</returns>
		private string sm_getS8Gender(Prosoz.SocialMap.Fall.SocialMapGeschlecht gender)
		{
			// Any gender other than male or female maps to an empty string. The gender key is
			// still added, carrying an empty value.
			if (gender == Prosoz.SocialMap.Fall.SocialMapGeschlecht.male)
			{
				return "220320fc-f83d-4232-b0a4-7bfb6c485795";
			}
			else if (gender == Prosoz.SocialMap.Fall.SocialMapGeschlecht.female)
			{
				return "4c55be72-a22b-4eef-afb4-80267e1577a3";
			}
			return "";
		}

		/// <summary>
		/// creates a url parameter with all the persons with the correct mnemonics
		/// </summary>
		/// <returns></returns>
		private string sm_createParameterForSensor8a()
		{
            // StringDictionary stores keys in lower case and enumerates them in hash order, so the
            // URL arrives as "indexchild.first_name" and so on, in no fixed order. Any key the
            // form expects must match case-insensitively.
            StringDictionary dictParms = new StringDictionary();
			// iterate over all persons of the file
			int childCount = 0;
			bool indexChildSet = false;
			bool parentSet = false;
			foreach (Prosoz.SocialMap.Fall.SocialMapPerson person in _prosozFileModel.FallDaten.Personen)
			{
				// deceased ? just skip !
				if (person.Sterbedatum > person.Geburtsdatum)
					continue;

				// serve person by person :)
				if (person.Rolleninformation.Beteiligtentyp == Prosoz.SocialMap.Fall.SocialMapBeteiligtentyp.child)
				{
					// Only the first index child in file order is used. Once that slot is
					// taken, later children of that role are skipped.
					if (!indexChildSet)
					{
						indexChildSet = true;
						// add person mnemonics
						if (!String.IsNullOrEmpty(person.Vorname))
						{
							dictParms.Add("indexChild.first_name", person.Vorname);
						}
						if (!String.IsNullOrEmpty(person.Nachname))
						{
							dictParms.Add("indexChild.last_name", person.Nachname);
						}
						if (!String.IsNullOrEmpty(person.Nachname))
						{
							dictParms.Add("indexChild.fk_genders", sm_getS8Gender(person.Geschlecht));
						}

						// add prosozid
						if (!String.IsNullOrEmpty(person.ProsozId))
						{
							dictParms.Add("indexChild.prosozid", person.ProsozId);
						}
						// add address mnemonics
						if (!String.IsNullOrEmpty(person.Strasse))
						{
							dictParms.Add("indexChild.street", person.Strasse);
						}
						if (!String.IsNullOrEmpty(person.PLZ))
						{
							dictParms.Add("indexChild.zipcode", person.PLZ);
						}
						if (!String.IsNullOrEmpty(person.Ort))
						{
							dictParms.Add("indexChild.city", person.Ort);
						}
						if (!String.IsNullOrEmpty(person.Hausnummer))
						{
							dictParms.Add("indexChild.house_number", person.Hausnummer);
						}

						// DateTime.MinValue marks an unset birth date, so no date fields are sent
						// for it.
						if (person.Geburtsdatum != DateTime.MinValue)
						{
							dictParms.Add("indexChild.birthdate_year", person.Geburtsdatum.Year.ToString());
							dictParms.Add("indexChild.birthdate_month", person.Geburtsdatum.Month.ToString());
							dictParms.Add("indexChild.birthdate_day", person.Geburtsdatum.Day.ToString());
						}
					}
				}
				else if (person.Rolleninformation.Beteiligtentyp == Prosoz.SocialMap.Fall.SocialMapBeteiligtentyp.Mutter ||
					person.Rolleninformation.Beteiligtentyp == Prosoz.SocialMap.Fall.SocialMapBeteiligtentyp.Vater)
				{
					// Mother and father share one "parent" slot, so whichever comes first in the
					// file wins and the other is ignored.
					if (!parentSet)
					{
						parentSet = true;
						// add person mnemonics
						if (!String.IsNullOrEmpty(person.Vorname))
						{
							dictParms.Add("parent.first_name", person.Vorname);
						}
						if (!String.IsNullOrEmpty(person.Nachname))
						{
							dictParms.Add("parent.last_name", person.Nachname);
						}
						// add prosozid
						if (!String.IsNullOrEmpty(person.ProsozId))
						{
							dictParms.Add("parent.prosozid", person.ProsozId);
						}

						if (!String.IsNullOrEmpty(person.Nachname))
						{
							dictParms.Add("parent.fk_genders", sm_getS8Gender(person.Geschlecht));
						}

						// add address mnemonics
						if (!String.IsNullOrEmpty(person.Strasse))
						{
							dictParms.Add("parent.street", person.Strasse);
						}
						if (!String.IsNullOrEmpty(person.PLZ))
						{
							dictParms.Add("parent.zipcode", person.PLZ);
						}
						if (!String.IsNullOrEmpty(person.Ort))
						{
							dictParms.Add("parent.city", person.Ort);
						}
						if (!String.IsNullOrEmpty(person.Hausnummer))
						{
							dictParms.Add("parent.house_number", person.Hausnummer);
						}

						if (person.Geburtsdatum != DateTime.MinValue)
						{
							dictParms.Add("parent.birthdate_year", person.Geburtsdatum.Year.ToString());
							dictParms.Add("parent.birthdate_month", person.Geburtsdatum.Month.ToString());
							dictParms.Add("parent.birthdate_day", person.Geburtsdatum.Day.ToString());
						}
					}
				}
				else if (person.Rolleninformation.Beteiligtentyp == Prosoz.SocialMap.Fall.SocialMapBeteiligtentyp.weitereKinder)
				{
					// add person mnemonics
					if (!String.IsNullOrEmpty(person.Vorname))
					{
						// Siblings are numbered from 0 in file order. The index advances even when
						// no field was added, so gaps in the sequence are possible.
						dictParms.Add(String.Format("childs[{0}].first_name",childCount), person.Vorname);
					}
					if (!String.IsNullOrEmpty(person.Nachname))
					{
						dictParms.Add(String.Format("childs[{0}].last_name", childCount), person.Nachname);
					}

					if (!String.IsNullOrEmpty(person.Nachname))
					{
						dictParms.Add(String.Format("childs[{0}].fk_genders", childCount), sm_getS8Gender(person.Geschlecht));
					}

					if (person.Geburtsdatum != DateTime.MinValue)
					{
						// Age is sent as whole years counted from the birth date, with the unit
						// fixed to "years", instead of the day, month and year fields used for the
						// child and parent.
						dictParms.Add(String.Format("childs[{0}].age",childCount), DateTimeFunctions.computeDurationInYears(person.Geburtsdatum).ToString());
						dictParms.Add(String.Format("childs[{0}].ageUnit", childCount), "years");
					}
									
					childCount++;
				}
			}

			// The capacity of about 50 characters per parameter is only a sizing guess. The
			// builder grows past it as needed.
			StringBuilder args = new StringBuilder(dictParms.Count * 50);
			foreach (System.Collections.DictionaryEntry kvp in dictParms)
			{
				// Only values are escaped; keys go out as written, including the brackets of
				// "childs[0]". Every pair ends with '&', so the result keeps a trailing '&', e.g.
				// "a=1&b=2&".
				args.AppendFormat("{0}={1}&",kvp.Key, Uri.EscapeDataString(Convert.ToString(kvp.Value) ?? String.Empty));
			}
			return args.ToString();
		}

		/// <summary>
		/// bring the file into document interpretation model
		/// </summary>
		/// <param name="file">the path to the prosoz import file</param>
		/// <returns>success</returns>
		private bool sm_importFile(string file)
		{
			try
			{
				if (string.IsNullOrEmpty(file))
				{
					return false;
				}
				// The importer is created lazily and reused across imports. Only its file path
				// changes each time.
				if (this.sm_currentImporter == null)
				{
					sm_currentImporter = new SM_PROSOZ14plusImporter();
				}
				sm_currentImporter.sm_file = file;
				// The interpreter model is only built for files the importer accepts. An invalid
				// file returns false without a message.
				if (sm_currentImporter.sm_isValidFile)
				{
					_prosozFileModel = new SM_PROSOZImportFileInterpreter(file);
					return true;
				}
			}
			catch (Exception _exc)
			{
				// Import errors are logged and shown to the user, then reported as false so
				// activation can still finish.
				DebugLogbook.write(_exc);
				SM_MessageBoxFunctions.showMessageBox(_exc);
			}
			return false;
		}

		#endregion

		#region IPerspectivePlugin Members

		public string sm_perspectiveName
		{
			get
			{
				return "Sensor 8a";
			}
		}

		/// <see cref="SocialMap.Core.Interfaces.IOptionalPlugin.minimumCoreVersion"/>
		public Version minimumCoreVersion
		{
			get
			{
				// The host refuses to load this plugin on a core older than this version.
				return new Version(2,3,4,2100);
			}
		}

		#endregion

		#region ICorePlugin Members

		/// <see cref="SocialMap.Core.Interfaces.ICorePlugin.name"/>
		public string name
		{
			get
			{
				return "sensor8a_perspective";
			}
		}

		#endregion




	}
}
