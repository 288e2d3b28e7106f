using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;
using CALDARIX.Functions;
using CALDARIX.Helpers;
using SocialMap.Core.Controls.Dialogs;
using SocialMap.Core.Controls.Window;
using SocialMap.Core.WebServices.Registration;

namespace SocialMap.Core.Functions.Registration
{
	public delegate void LicenseTypeChanged(LicenseHandler handler, LicenseTypes newType);

	/// <summary>
	/// Signed byte so the unchecked and unavailable states can be negative while InValid stays
	/// zero.
	/// </summary>
	public enum LicenseTypes : sbyte
	{
		InValid = 0,

		Valid = 1,

		Demo = 99,

		Trial = 100,

		UnChecked = -1,

		UnAvailbale = -2,
	}

	/// <summary>
	/// Die Lizenz der Anwendung: liest und prüft die lokale Lizenzdatei, führt ohne gültige Lizenz
	/// die Testversion (SM_TrialHandler) und sonst die Demo, und registriert über
	/// SM_DialogRegistration.
	/// </summary>
	public sealed class LicenseHandler
	{
		#region constants

		/// <summary>
		/// Ablaufdatum einer unbefristeten Lizenz
		/// </summary>
		private const string EXPIRES_UNLIMITED = "9999-12-31";

		/// <summary>
		/// Die Module, die das Release abschalten kann
		/// </summary>
		private const string MODULE_ONLINEUPDATE = "OnlineUpdate";
		private const string MODULE_MANAGE_DATASOURCE = "manage_datasource";

		#endregion
		#region singleton

		private static readonly object _instanceLock = new object();
		private static LicenseHandler _instance;

		/// <summary>
		/// Die eine Instanz, ungeprüft bis loadLicense aufgerufen wurde
		/// </summary>
		public static LicenseHandler getInstance
		{
			get
			{
				lock (_instanceLock)
				{
					if (_instance == null)
					{
						_instance = new LicenseHandler();
					}
					return _instance;
				}
			}
		}

		private LicenseHandler()
		{
			SM_RegistrationObject = sm_getUnlicensedRegistrationObject();
		}

		#endregion
		#region fields

		private LicenseTypes _licenseType = LicenseTypes.UnChecked;
		private SM_TrialHandler _trialHandler;

		#endregion
		#region properties

		/// <summary>
		/// Wird ausgelöst, wenn sich die Art der Lizenz ändert
		/// </summary>
		public event LicenseTypeChanged licenseTypeChanged;

		/// <summary>
		/// Die Art der Lizenz: Valid mit gültiger Lizenzdatei, sonst Trial oder Demo
		/// </summary>
		public LicenseTypes licenseType
		{
			get { return _licenseType; }
			private set
			{
				if (_licenseType == value)
				{
					return;
				}
				_licenseType = value;
				DebugLogbook.write(LogbookActions.MethodContent, LogbookStates.Information, "LicenseType = {0}", value);
				if (licenseTypeChanged != null)
				{
					licenseTypeChanged(this, value);
				}
			}
		}

		/// <summary>
		/// Die Daten der geprüften Lizenz; ohne gültige Lizenz nur der Produktname
		/// </summary>
		public RegistrationObject SM_RegistrationObject { get; private set; }

		public Language language
		{
			get { return Language.Instance(); }
		}

		public string licenseFilePath
		{
			get { return SM_Enviroment.getLicenseResponceFilePath(); }
		}

		public bool existsLicenseFile
		{
			get { return File.Exists(licenseFilePath); }
		}

		/// <summary>
		/// Nur eine Lizenz ohne Lizenznehmer des Releases (LANREDEX, ECase) wird online erneuert
		/// </summary>
		public bool sm_licenseEditable
		{
			get { return SM_ReleaseData.LICENSE == SM_LicenseOwners.Empty; }
		}

		/// <summary>
		/// Die übrigen Starts der Testversion, null außerhalb der Testversion
		/// </summary>
		public byte? availableStarts
		{
			get
			{
				if (licenseType == LicenseTypes.Trial)
				{
					return _trialHandler.sm_availableStarts;
				}
				return null;
			}
		}

		#endregion
		#region check

		public bool isRegistered()
		{
			return licenseType == LicenseTypes.Valid;
		}

		/// <summary>
		/// Ein Modul gilt, wenn das Release es erlaubt und die gültige Lizenz es nennt; die
		/// Testversion testet alle Module, die Demo keines.
		/// </summary>
		public bool IsModuleRegistered(string module)
		{
			if ((module == MODULE_ONLINEUPDATE && !SM_ReleaseData.ALLOW_ONLINE_UPDATES) ||
				(module == MODULE_MANAGE_DATASOURCE && !SM_ReleaseData.ALLOW_DATASOURCE_MANAGE))
			{
				return false;
			}
			switch (licenseType)
			{
				case LicenseTypes.Valid:
					return SM_RegistrationObject.SM_ProductModuleList != null && SM_RegistrationObject.SM_ProductModuleList.Contains(module);
				case LicenseTypes.Trial:
					return true;
				default:
					return false;
			}
		}

		/// <summary>
		/// Liest die Lizenzdatei und prüft sie; ohne gültige Lizenz gilt die Testversion, solange sie
		/// läuft, danach die Demo.
		/// </summary>
		public void loadLicense()
		{
			RegistrationObject registration = null;
			if (existsLicenseFile)
			{
				try
				{
					XmlDocument license = new XmlDocument();
					license.Load(licenseFilePath);
					registration = new RegistrationObject(license);
					if (!sm_checkLicense(license, registration))
					{
						DebugLogbook.write(LogbookActions.MethodContent, LogbookStates.Error, "License file {0} is not valid", licenseFilePath);
						registration = null;
					}
				}
				catch (Exception ex)
				{
					DebugLogbook.write(ex);
					registration = null;
				}
			}

			if (registration != null)
			{
				SM_RegistrationObject = registration;
				licenseType = LicenseTypes.Valid;
			}
			else
			{
				SM_RegistrationObject = sm_getUnlicensedRegistrationObject();
				licenseType = sm_getTrialState();
			}
		}

		/// <summary>
		/// Die Seriennummer trägt ihre Prüfziffer, das Ablaufdatum ist nicht überschritten und der
		/// Lizenzschlüssel ist der SHA512-Hash der Seriennummer.
		/// </summary>
		private static bool sm_checkLicense(XmlDocument license, RegistrationObject registration)
		{
			string serial = registration.SM_ActivationKey;
			if (string.IsNullOrEmpty(serial) || !checkCheckSum(serial))
			{
				return false;
			}
			if (!string.Equals(registration.SM_ProductLicenseKeyHash, CryptFunctions.EncryptSHA512(serial), StringComparison.OrdinalIgnoreCase))
			{
				return false;
			}
			DateTime expires;
			string expiresText = getItem(license, "expires");
			return expiresText == EXPIRES_UNLIMITED ||
				(DateTime.TryParseExact(expiresText, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out expires) && expires >= DateTime.Today);
		}

		/// <summary>
		/// Prüfziffer der zwölfstelligen Seriennummer (Ziffern und Buchstaben zur Basis 36): das
		/// letzte Zeichen ist die mit der Stelle gewichtete Summe der ersten elf modulo 36.
		/// </summary>
		public static bool checkCheckSum(string serial)
		{
			if (serial == null || serial.Length != 12)
			{
				return false;
			}
			int sum = 0;
			for (int i = 0; i < 11; i++)
			{
				int value = sm_getBase36Value(serial[i]);
				if (value < 0)
				{
					return false;
				}
				sum += value * (i + 1);
			}
			return sm_getBase36Value(serial[11]) == sum % 36;
		}

		private static int sm_getBase36Value(char sign)
		{
			sign = char.ToLowerInvariant(sign);
			if (sign >= '0' && sign <= '9')
			{
				return sign - '0';
			}
			if (sign >= 'a' && sign <= 'z')
			{
				return sign - 'a' + 10;
			}
			return -1;
		}

		#endregion
		#region trial

		/// <summary>
		/// Trial, solange die Testversion läuft (beim ersten Start wird sie angelegt), sonst Demo
		/// </summary>
		private LicenseTypes sm_getTrialState()
		{
			if (SM_ReleaseData.ALLOW_TRAIL_START)
			{
				try
				{
					if (_trialHandler == null)
					{
						_trialHandler = new SM_TrialHandler();
					}
					_trialHandler.sm_readFile();
					if (_trialHandler.sm_licenseState == LicenseTypes.Trial)
					{
						return LicenseTypes.Trial;
					}
				}
				catch (Exception ex)
				{
					DebugLogbook.write(ex);
				}
			}
			return SM_ReleaseData.ALLOW_DEMO_START ? LicenseTypes.Demo : LicenseTypes.InValid;
		}

		/// <summary>
		/// Zählt einen Start der Testversion
		/// </summary>
		private void sm_countTrialStart()
		{
			try
			{
				_trialHandler.sm_update();
			}
			catch (Exception ex)
			{
				DebugLogbook.write(ex);
				licenseType = SM_ReleaseData.ALLOW_DEMO_START ? LicenseTypes.Demo : LicenseTypes.InValid;
			}
		}

		#endregion
		#region registration

		/// <summary>
		/// Zeigt den Registrierungsdialog. Testen (TryOut) zählt einen Start der Testversion; nach
		/// OK wird die neue Lizenz geladen, und ist sie nicht gültig, ist das Ergebnis Failed.
		/// </summary>
		/// <param name="showTestButton">true: der Benutzer kann die Testversion oder die Demo starten</param>
		/// <param name="owner">das Hauptfenster</param>
		public RegisterResult registerUser(bool showTestButton, SM_Window owner)
		{
			RegisterResult result;
			using (SM_DialogRegistration dialog = new SM_DialogRegistration(language.SM_GetText("defaultmessage", "dialogregistration")))
			{
				dialog.sm_window = owner;
				dialog.sm_testModeEnable = showTestButton && (licenseType == LicenseTypes.Trial || licenseType == LicenseTypes.Demo);
				dialog.sm_initializeFormData();
				if (owner != null)
				{
					dialog.ShowDialog(owner);
				}
				else
				{
					dialog.ShowDialog();
				}
				result = dialog.sm_registrationResult;
			}

			if (result == RegisterResult.OK)
			{
				loadLicense();
				if (!isRegistered())
				{
					result = RegisterResult.Failed;
				}
			}
			else if (result == RegisterResult.TryOut && licenseType == LicenseTypes.Trial)
			{
				sm_countTrialStart();
			}
			DebugLogbook.write(LogbookActions.MethodContent, LogbookStates.Information, "RegisterResult = {0}, LicenseType = {1}", result, licenseType);
			return result;
		}

		/// <summary>
		/// Holt für die gültige Lizenz eine neue beim Lizenzserver und schreibt sie in die
		/// Lizenzdatei; der Aufrufer lädt sie.
		/// </summary>
		/// <returns>true wenn der Server eine neue Lizenz geschickt hat</returns>
		public bool renewLicense()
		{
			if (!isRegistered())
			{
				return false;
			}
			RegistrationObject registration = SM_RegistrationObject;
			string serial = registration.SM_ActivationKey;
			try
			{
				using (SimpleService service = new SimpleService())
				{
					string message = generateLicenseRequestMsg(registration.SM_FirstName, registration.SM_LastName, registration.SM_Email, registration.SM_Institution,
						serial, CryptFunctions.EncryptSHA512(serial), "update", registration.SM_Newsletter == "true");
					string license = CryptFunctions.DecryptAES(CryptFunctions.Base64Decode(service.requestLicense(message)), serial);
					int status;
					if (!int.TryParse(getItemFromXML("status", license), out status) || status != (int)ErrorType.ok)
					{
						DebugLogbook.write(LogbookActions.MethodContent, LogbookStates.Error, "License renewal refused, status = {0}", status);
						return false;
					}
					writeXMLFile(license, "license", licenseFilePath);
					return true;
				}
			}
			catch (Exception ex)
			{
				DebugLogbook.write(ex);
				return false;
			}
		}

		/// <summary>
		/// Die Daten der Lizenzdatei ohne Prüfung, zum Vorbelegen des Registrierungsdialogs
		/// </summary>
		public RegistrationObject getUncheckedRegistrationObject()
		{
			if (existsLicenseFile)
			{
				try
				{
					XmlDocument license = new XmlDocument();
					license.Load(licenseFilePath);
					return new RegistrationObject(license);
				}
				catch (Exception ex)
				{
					DebugLogbook.write(ex);
				}
			}
			return new RegistrationObject();
		}

		private static RegistrationObject sm_getUnlicensedRegistrationObject()
		{
			RegistrationObject registration = new RegistrationObject();
			registration.SM_ProductName = SM_Application.Name;
			return registration;
		}

		#endregion
		#region messages

		/// <summary>
		/// Die Anfrage an den Lizenzserver: die Einträge als XML, Base64-kodiert
		/// </summary>
		/// <param name="action">"create" für eine neue Lizenz, "update" für eine erneuerte</param>
		public string generateLicenseRequestMsg(string firstname, string lastname, string email, string institution, string serial, string serialHash, string action, bool newsletter)
		{
			return sm_encodeItems(
				"firstname", firstname,
				"lastname", lastname,
				"email", email,
				"institution", institution,
				"key", serial,
				"licensekey", serialHash,
				"productname", SM_Application.Name,
				"action", action,
				"newsletter", newsletter ? "true" : "false");
		}

		/// <summary>
		/// Die Bestätigung an den Lizenzserver, dass die Lizenz angekommen ist
		/// </summary>
		public string generateLicenseReceivedMsg(string serial)
		{
			return sm_encodeItems(
				"key", serial,
				"licensekey", CryptFunctions.EncryptSHA512(serial),
				"action", "received");
		}

		private static string sm_encodeItems(params string[] keysAndValues)
		{
			StringBuilder xml = new StringBuilder();
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.ConformanceLevel = ConformanceLevel.Fragment;
			using (XmlWriter writer = XmlWriter.Create(xml, settings))
			{
				for (int i = 0; i + 1 < keysAndValues.Length; i += 2)
				{
					writer.WriteElementString(keysAndValues[i], keysAndValues[i + 1] ?? string.Empty);
				}
			}
			return Convert.ToBase64String(Encoding.UTF8.GetBytes(xml.ToString()));
		}

		public string getHTMLConform(string text)
		{
			return WebUtility.HtmlEncode(text);
		}

		/// <summary>
		/// Ein Eintrag aus einer Antwort des Lizenzservers (XML-Elemente ohne Wurzel), null wenn sie
		/// ihn nicht enthält oder kein XML ist
		/// </summary>
		public string getItemFromXML(string key, string xml)
		{
			if (string.IsNullOrEmpty(xml))
			{
				return null;
			}
			try
			{
				XmlDocument doc = new XmlDocument();
				doc.LoadXml("<items>" + xml + "</items>");
				return getItem(doc, key);
			}
			catch (XmlException ex)
			{
				DebugLogbook.write(ex);
				return null;
			}
		}

		/// <summary>
		/// Ein Eintrag der Lizenz, null wenn sie ihn nicht enthält
		/// </summary>
		public static string getItem(XmlDocument doc, string key)
		{
			XmlNodeList items = doc.GetElementsByTagName(key);
			if (items.Count > 0)
			{
				return items[0].InnerText;
			}
			return null;
		}

		/// <summary>
		/// Schreibt die Einträge unter dem Wurzelelement in eine XML-Datei
		/// </summary>
		public void writeXMLFile(string content, string rootName, string path)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml("<" + rootName + ">" + content + "</" + rootName + ">");
			doc.Save(path);
		}

		#endregion
	}
}
