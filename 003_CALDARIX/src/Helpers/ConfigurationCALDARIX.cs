/*
 * Opens an arbitrary .config file through ConfigurationManager and reads and writes its
 * appSettings key/value pairs. Values from set stay in memory until save writes them to the file.
 * After Dispose clears the reference, every member throws NullReferenceException.
 */
using System;
using System.Configuration;

namespace CALDARIX.Helpers
{
	public class ConfigurationCALDARIX : IDisposable
	{
		Configuration _configuration;

		public ConfigurationCALDARIX(string configFile)
		{
			// Einlesen der Einstellungen aus der angegebenen .config Datei
			ExeConfigurationFileMap configFileMap = new ExeConfigurationFileMap();
			configFileMap.ExeConfigFilename = configFile;
			// ConfigurationUserLevel.None opens only the mapped file, without per-user
			// configuration.
			_configuration = ConfigurationManager.OpenMappedExeConfiguration(configFileMap, ConfigurationUserLevel.None);
			if (_configuration == null)
				throw new NullReferenceException("can't load .config file, ConfigurationManager is null");
		}
		public string get(string key)
		{
			if (_configuration == null)
				throw new NullReferenceException("ConfigurationManager is null");
			// A missing key gives null rather than an exception.
			KeyValueConfigurationElement element = _configuration.AppSettings.Settings[key];
			if (element == null)
				return null;
			return element.Value;
		}
		public void set(string key, string value)
		{
			if (_configuration == null)
				throw new NullReferenceException("ConfigurationManager is null");
			KeyValueConfigurationElement element = _configuration.AppSettings.Settings[key];
			// Adds a new key or overwrites an existing one. Nothing is persisted until save.
			if (element == null)
				_configuration.AppSettings.Settings.Add(key, value);
			else
				element.Value = value;
		}
		public string filePath
		{
			get
			{
				if (_configuration == null)
					throw new NullReferenceException("ConfigurationManager is null");
				return _configuration.FilePath;
			}
		}
		public void save()
		{
			if (_configuration == null)
				throw new NullReferenceException("ConfigurationManager is null");
			_configuration.Save();
		}

		public void Dispose()
		{
			// Only drops the reference. Later calls then fail with NullReferenceException.
			_configuration = null;
		}
	}
}
