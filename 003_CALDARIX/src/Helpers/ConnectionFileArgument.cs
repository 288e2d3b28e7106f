using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using CALDARIX.Helpers.Drafts;

namespace CALDARIX.Helpers
{
	/// <summary>
	/// Ein Verbindungsprofil der ConnectionFileHandler-Datei: Server, Anmeldung, Name und
	/// zusätzliche Eigenschaften (als Text gespeichert: key=value;key=value, beide URI-kodiert).
	/// Alles ist virtual, damit Connectoren ein Profil umhüllen können.
	/// </summary>
	public class ConnectionFileArgument : AuthenticationControllerBase
	{
		private readonly StringDictionary _addictionalProperties = new StringDictionary();

		public ConnectionFileArgument()
		{
		}

		/// <summary>
		/// Eindeutiger Schlüssel des Profils
		/// </summary>
		public virtual string key { get; set; }

		/// <summary>
		/// Der Connector, z.B. "SM_XMLConnector"
		/// </summary>
		public virtual string serverType { get; set; }

		public virtual string name { get; set; }

		public virtual string description { get; set; }

		/// <summary>
		/// Zeitpunkt der letzten Verbindung; DateTime.MinValue wenn nie verbunden
		/// </summary>
		public virtual DateTime lastConnected { get; set; }

		/// <summary>
		/// Die zusätzlichen Eigenschaften; die Schlüssel sind ohne Groß-/Kleinschreibung
		/// </summary>
		public virtual StringDictionary addictionalProperties
		{
			get { return _addictionalProperties; }
		}

		/// <summary>
		/// Ein Profil ist vollständig mit Schlüssel, Name und Connector; die Connectoren prüfen mehr.
		/// </summary>
		public virtual bool IsComplette
		{
			get
			{
				return !string.IsNullOrEmpty(key) && !string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(serverType);
			}
		}

		public virtual void createNewKey()
		{
			key = Guid.NewGuid().ToString();
		}

		/// <summary>
		/// Setzt eine zusätzliche Eigenschaft; der Wert wird ohne Kultur als Text gespeichert.
		/// </summary>
		public virtual void setAddictionalProperty(string key, object value)
		{
			addictionalProperties[key] = Convert.ToString(value, CultureInfo.InvariantCulture);
		}

		public virtual bool getAddictionalPropertyAsString(string key, out string value)
		{
			value = addictionalProperties[key];
			return value != null;
		}

		public virtual bool getAddictionalPropertyAsBool(string key, out bool value)
		{
			string text;
			value = false;
			return getAddictionalPropertyAsString(key, out text) && bool.TryParse(text, out value);
		}

		public virtual bool getAddictionalPropertyAsInt(string key, out int value)
		{
			string text;
			value = 0;
			return getAddictionalPropertyAsString(key, out text) && int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
		}

		public virtual bool getAddictionalPropertyAsFloat(string key, out float value)
		{
			string text;
			value = 0;
			return getAddictionalPropertyAsString(key, out text) && float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
		}

		/// <summary>
		/// Die zusätzlichen Eigenschaften als Text für die Datei
		/// </summary>
		public string getAdditionalPropertiesAsString()
		{
			List<string> pairs = new List<string>();
			foreach (string propertyKey in addictionalProperties.Keys)
			{
				pairs.Add(Uri.EscapeDataString(propertyKey) + "=" + Uri.EscapeDataString(addictionalProperties[propertyKey] ?? string.Empty));
			}
			return string.Join(";", pairs.ToArray());
		}

		/// <summary>
		/// Liest die zusätzlichen Eigenschaften aus dem Text der Datei
		/// </summary>
		public void createAdditionalPropertyFrom(string serialized)
		{
			if (string.IsNullOrEmpty(serialized))
			{
				return;
			}
			foreach (string pair in serialized.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
			{
				int separator = pair.IndexOf('=');
				if (separator > 0)
				{
					addictionalProperties[Uri.UnescapeDataString(pair.Substring(0, separator))] = Uri.UnescapeDataString(pair.Substring(separator + 1));
				}
			}
		}

		public override string ToString()
		{
			return name;
		}
	}
}
