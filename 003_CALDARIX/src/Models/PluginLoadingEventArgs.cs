/*
 * Cancelable event arguments for a plugin being loaded. Cancel starts as false. The licence
 * helpers return null, false or an empty name when the plugin is null or is not ILicenceable.
 */
using System.ComponentModel;
using CALDARIX.Interfaces;

namespace CALDARIX.Models
{
	public class PluginLoadingEventArgs : CancelEventArgs
	{
		IPlugin _iPlugin = null;

		public PluginLoadingEventArgs(IPlugin iplugin) : base(false)
		{
			_iPlugin = iplugin;
		}

		public IPlugin iPlugin
		{
			get
			{
				return _iPlugin;
			}
		}

		public bool isILicense
		{
			get
			{
				return _iPlugin is ILicenceable;
			}
		}

		public ILicenceable iLicence
		{
			get
			{
				if (_iPlugin is ILicenceable)
					return _iPlugin as ILicenceable;
				return null;
			}
		}

		public bool checkLicense
		{
			get
			{
				// False for a plugin that is not licensable; otherwise the plugin's own value.
				return isILicense && iLicence.checkLicense;
			}
		}

		public string licenseId
		{
			get
			{
				if (isILicense)
					return iLicence.licenseIdentifier;
				return null;
			}
		}

		public string pluginName
		{
			get
			{
				if (_iPlugin != null)
					return _iPlugin.name;
				return string.Empty;
			}
		}
	}
}
