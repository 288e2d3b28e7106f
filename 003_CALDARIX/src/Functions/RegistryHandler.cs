/*
 * Static helpers read, test and write registry values under one of three root hives. Every path
 * goes through getKey, which opens one subkey per path segment. Read overloads that take a path
 * plus a value name join them into one array. The params overload then splits the last element
 * back off as the value name. The string and int readers build on getRegistryValue and report
 * success through their bool result.
 */
using Microsoft.Win32;

namespace CALDARIX.Functions {
	public class RegistryHandler {
		protected RegistryHandler() {
		}

		public static bool canRead(RegistryPaths BasePath, string[] path) {
			// True only when every segment of the path opens read-only; the path is not split, so
			// all elements are treated as subkeys.
			return getKey(BasePath, path, path.Length, false) != null;
		}

		public static bool canWrite(RegistryPaths BasePath, string[] path) {
			return getKey(BasePath, path, path.Length, true) != null;
		}

		/// <summary>
		/// Setzt einen Key/Value-Pair. Sollte value auf null gesetzt sein wird der Key aus der Registry entfernt.
		/// </summary>
		/// <param name="BasePath">Der Pfad</param>
		/// <param name="path">Die Schlüssel</param>
		/// <param name="key">Der Key</param>
		/// <param name="value">Der Value</param>
		public static bool setValue(RegistryPaths BasePath, string[] path, string key, object value) {
			RegistryKey rk = getKey(BasePath, path, path.Length, true);
			if (rk == null) {
				throw new System.NullReferenceException("couldn't open registrypath\r\nBasePath: " + BasePath + "\r\nPath: " + System.String.Join("\\", path) + "\r\nKey: " + key + "\r\n");
			}

			// A null value removes the entry; passing false to DeleteValue keeps a missing entry
			// from throwing.
			if (value == null) {
				rk.DeleteValue(key, false);
			} else {
				rk.SetValue(key, value);
			}

			rk = null;

			return true;
		}

		/// <summary>
		/// Returns null for any enum value other than the three mapped hives, or as soon as one
		/// segment is missing. Only the first pathcount elements are opened, so callers can reserve
		/// the last element as a value name.
		/// </summary>
		private static RegistryKey getKey(RegistryPaths BasePath, string[] Keys, int pathcount, bool ForWrite) {
			RegistryKey rk = null;

			if (BasePath == RegistryPaths.HKEY_CURRENT_USER) {
				rk = Registry.CurrentUser;
			} else if (BasePath == RegistryPaths.HKEY_LOCAL_MACHINE) {
				rk = Registry.LocalMachine;
			} else if (BasePath == RegistryPaths.HKEY_USERS) {
				rk = Registry.Users;
			}

			if (rk == null) {
				return null;
			}

			for (int i = 0; i < pathcount; i++) {
				rk = rk.OpenSubKey(Keys[i], ForWrite);
				if (rk == null) {
					return null;
				}
			}

			return rk;
		}

		public static object getRegistryValue(RegistryPaths BasePath, string[] path, string key) {
			// Appends the value name after the subkeys, e.g. path {"Software","App"} with key
			// "Name" becomes {"Software","App","Name"}.
			string[] keys = new System.String[path.Length + 1];
			path.CopyTo(keys, 0);
			keys[(keys.Length - 1)] = key;

			return getRegistryValue(BasePath, keys);
		}

		public static object getRegistryValue(RegistryPaths BasePath, params string[] Keys) {
			// Opens every element but the last as subkeys, then reads the last as the value name.
			RegistryKey rk = getKey(BasePath, Keys, Keys.Length - 1, false);
			if (rk != null) {
				return rk.GetValue(Keys[Keys.Length - 1]);
			} else {
				return null;
			}
		}

		public static bool getRegistryValueAsString(RegistryPaths BasePath, string[] path, string key, out string value) {
			string[] keys = new System.String[path.Length + 1];
			path.CopyTo(keys, 0);
			keys[(keys.Length - 1)] = key;

			return getRegistryValueAsString(BasePath, out value, keys);
		}

		public static bool getRegistryValueAsString(RegistryPaths BasePath, out string value, params string[] Keys) {
			object val = getRegistryValue(BasePath, Keys);
			// A whitespace-only value passes this check and comes back as "" after Trim.
			if (val != null && !string.IsNullOrEmpty(val.ToString())) {
				value = val.ToString().Trim();
				return true;
			} else {
				value = null;
				return false;
			}
		}

		public static bool getRegistryValueAsInt(RegistryPaths BasePath, string[] path, string key, out int value) {
			string[] keys = new System.String[path.Length + 1];
			path.CopyTo(keys, 0);
			keys[(keys.Length - 1)] = key;

			return getRegistryValueAsInt(BasePath, out value, keys);
		}

		public static bool getRegistryValueAsInt(RegistryPaths BasePath, out int value, params string[] Keys) {
			object val = getRegistryValue(BasePath, Keys);
			if (val != null && !string.IsNullOrEmpty(val.ToString())) {
				// The string form decides the result: a DWORD 42 gives "42", so 42 and true; "abc"
				// gives 0 and false.
				return System.Int32.TryParse(val.ToString(), out value);
			} else {
				value = 0;
				return false;
			}
		}
	}
}
