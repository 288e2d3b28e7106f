using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Management;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;

namespace CALDARIX.Functions.OperatingSystems
{
	/// <summary>
	/// Aufrufe des Betriebssystems (Win32). Fenster-Animation, Neuzeichnen und Vordergrund gibt es
	/// nur unter Windows; auf anderen Systemen (Mono) tun sie nichts bzw. das Gleiche über Windows
	/// Forms. Ini-Dateien werden ohne Win32 gelesen und geschrieben, mit den Regeln von
	/// GetPrivateProfileString/WritePrivateProfileString.
	/// </summary>
	public static class MicrosoftWindows32
	{
		#region Win32

		private const int WM_SETREDRAW = 0x000B;
		private const int SW_HIDE = 0;
		private const int SW_RESTORE = 9;
		private const int AW_HIDE = 0x00010000;
		private const int AW_ACTIVATE = 0x00020000;

		[DllImport("user32.dll")]
		private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

		[DllImport("user32.dll")]
		private static extern bool SetForegroundWindow(IntPtr hWnd);

		[DllImport("user32.dll")]
		private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

		[DllImport("user32.dll")]
		private static extern bool IsIconic(IntPtr hWnd);

		[DllImport("user32.dll")]
		private static extern bool AnimateWindow(IntPtr hWnd, int dwTime, int dwFlags);

		[DllImport("user32.dll")]
		private static extern IntPtr GetFocus();

		[DllImport("gdi32.dll")]
		private static extern uint GetEnhMetaFileBits(IntPtr hemf, uint cbBuffer, [Out] byte[] lpbBuffer);

		[DllImport("kernel32.dll", CharSet = CharSet.Auto)]
		private static extern bool GetVolumeInformation(string rootPathName, StringBuilder volumeNameBuffer, int volumeNameSize,
			out uint volumeSerialNumber, out uint maximumComponentLength, out uint fileSystemFlags, StringBuilder fileSystemNameBuffer, int nFileSystemNameSize);

		private static bool isWindows
		{
			get { return Environment.OSVersion.Platform == PlatformID.Win32NT; }
		}

		#endregion

		#region windows

		public static void bringApplicationToFront(IntPtr handle)
		{
			if (isWindows && handle != IntPtr.Zero)
			{
				if (IsIconic(handle))
				{
					ShowWindow(handle, SW_RESTORE);
				}
				SetForegroundWindow(handle);
			}
		}

		/// <summary>
		/// Schaltet das Neuzeichnen des Fensters aus (WM_SETREDRAW)
		/// </summary>
		public static void suspendLayout(IntPtr handle)
		{
			if (isWindows)
			{
				SendMessage(handle, WM_SETREDRAW, IntPtr.Zero, IntPtr.Zero);
			}
		}

		/// <summary>
		/// Schaltet das Neuzeichnen des Fensters wieder ein
		/// </summary>
		public static void resumeLayout(IntPtr handle)
		{
			if (isWindows)
			{
				SendMessage(handle, WM_SETREDRAW, new IntPtr(1), IntPtr.Zero);
			}
		}

		public static void showAnimatedWindow(IntPtr handle, int duration, WindowAnimateModes mode)
		{
			if (isWindows)
			{
				AnimateWindow(handle, duration, AW_ACTIVATE | (int)mode);
			}
		}

		public static void hideAnimatedWindow(IntPtr handle, int duration, WindowAnimateModes mode)
		{
			if (isWindows)
			{
				AnimateWindow(handle, duration, AW_HIDE | (int)mode);
			}
		}

		public static void hideWindow(IntPtr handle)
		{
			if (isWindows)
			{
				ShowWindow(handle, SW_HIDE);
				return;
			}
			Control control = Control.FromHandle(handle);
			if (control != null)
			{
				control.Hide();
			}
		}

		/// <summary>
		/// Das Fenster, das den Tastaturfokus hat
		/// </summary>
		public static IntPtr getCurrentFocusedHandle()
		{
			if (isWindows)
			{
				return GetFocus();
			}
			Control focused = Form.ActiveForm;
			while (focused is ContainerControl && ((ContainerControl)focused).ActiveControl != null)
			{
				focused = ((ContainerControl)focused).ActiveControl;
			}
			return focused == null ? IntPtr.Zero : focused.Handle;
		}

		/// <summary>
		/// Das Windows-Forms-Control zum Fenster (auch zu einem Kindfenster), sonst null
		/// </summary>
		public static Control getCurrentFrameworkControl(IntPtr handle)
		{
			return handle == IntPtr.Zero ? null : Control.FromChildHandle(handle);
		}

		#endregion

		#region files

		/// <summary>
		/// Ersetzt die Zeichen, die in Windows-Dateinamen nicht erlaubt sind; '\0' als Ersatz entfernt sie.
		/// </summary>
		public static string getCompatibleFileName(string fileName, char replacement)
		{
			if (string.IsNullOrEmpty(fileName))
			{
				return fileName;
			}
			StringBuilder result = new StringBuilder(fileName.Length);
			foreach (char c in fileName)
			{
				if (c < 32 || "<>:\"/\\|?*".IndexOf(c) >= 0)
				{
					if (replacement != '\0')
					{
						result.Append(replacement);
					}
				}
				else
				{
					result.Append(c);
				}
			}
			return result.ToString();
		}

		/// <summary>
		/// Das Symbol, das das System für die Datei zeigt; null, wenn die Datei fehlt.
		/// </summary>
		/// <param name="large">true: großes Symbol, false: kleines</param>
		public static Icon getFileIconFor(string file, bool large)
		{
			if (string.IsNullOrEmpty(file) || !File.Exists(file))
			{
				return null;
			}
			Icon icon = Icon.ExtractAssociatedIcon(file);
			if (icon == null || large)
			{
				return icon;
			}
			return new Icon(icon, SystemInformation.SmallIconSize);
		}

		/// <summary>
		/// Das Programm, das Dateien dieser Art öffnet (Befehl "open" der Dateizuordnung), sonst "".
		/// </summary>
		/// <param name="file">Datei oder Endung, z.B. ".pdf"</param>
		public static string getMainProgramFor(string file)
		{
			string command = readClassesRoot(getFileClass(file) + @"\shell\open\command");
			if (string.IsNullOrEmpty(command))
			{
				return string.Empty;
			}
			// The command is the program, quoted or not, followed by its arguments.
			command = command.Trim();
			if (command.StartsWith("\""))
			{
				int end = command.IndexOf('"', 1);
				return end > 0 ? command.Substring(1, end - 1) : command.Trim('"');
			}
			int space = command.IndexOf(' ');
			return space > 0 ? command.Substring(0, space) : command;
		}

		/// <summary>
		/// Die Beschreibung der Dateiart, z.B. "Adobe Acrobat Document", sonst ""
		/// </summary>
		public static string getFileDescriptionFor(string file)
		{
			return readClassesRoot(getFileClass(file));
		}

		private static string getFileClass(string file)
		{
			string extension = file != null && file.StartsWith(".") ? file : Path.GetExtension(file);
			return readClassesRoot(extension);
		}

		private static string readClassesRoot(string keyName)
		{
			if (string.IsNullOrEmpty(keyName) || keyName.StartsWith(@"\"))
			{
				return string.Empty;
			}
			using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(keyName))
			{
				return key == null ? string.Empty : Convert.ToString(key.GetValue(string.Empty));
			}
		}

		/// <summary>
		/// Kopiert die Daten einer Enhanced-Metafile (mit buffer null nur die Größe)
		/// </summary>
		public static uint getMetaFileBits(IntPtr hemf, uint size, byte[] buffer)
		{
			return GetEnhMetaFileBits(hemf, size, buffer);
		}

		#endregion

		#region ids

		public static string GetCPUId()
		{
			return getWmiValue("Win32_Processor", "ProcessorId");
		}

		public static string GetWinID()
		{
			return getWmiValue("Win32_OperatingSystem", "SerialNumber");
		}

		/// <summary>
		/// Die Seriennummer des Laufwerks als 8 Hex-Ziffern ohne Trennzeichen, z.B. "1A2B3C4D"
		/// </summary>
		/// <param name="drive">Laufwerksbuchstabe samt Doppelpunkt</param>
		public static string GetVolumeSerial2(string drive)
		{
			uint serial, maximumComponentLength, flags;
			if (isWindows && GetVolumeInformation(drive.TrimEnd('\\') + @"\", null, 0, out serial, out maximumComponentLength, out flags, null, 0))
			{
				return serial.ToString("X8");
			}
			return string.Empty;
		}

		private static string getWmiValue(string wmiClass, string property)
		{
			if (!isWindows)
			{
				return string.Empty;
			}
			using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT " + property + " FROM " + wmiClass))
			{
				foreach (ManagementBaseObject found in searcher.Get())
				{
					object value = found[property];
					if (value != null)
					{
						return value.ToString().Trim();
					}
				}
			}
			return string.Empty;
		}

		#endregion

		#region ini

		/// <summary>
		/// Der Wert des Schlüssels im Abschnitt der Ini-Datei, "" wenn es Datei, Abschnitt oder
		/// Schlüssel nicht gibt. Abschnitt und Schlüssel ohne Groß-/Kleinschreibung, der Wert ohne
		/// umschließende Leerzeichen und Anführungszeichen.
		/// </summary>
		public static string getIniFileValue(string path, string section, string key)
		{
			if (!File.Exists(path))
			{
				return string.Empty;
			}
			List<string> lines = new List<string>(File.ReadAllLines(path, Encoding.Default));
			int start, end;
			if (!findIniSection(lines, section, out start, out end))
			{
				return string.Empty;
			}
			int index = findIniKey(lines, start, end, key);
			if (index < 0)
			{
				return string.Empty;
			}
			string value = lines[index].Substring(lines[index].IndexOf('=') + 1).Trim();
			if (value.Length >= 2 && (value[0] == '"' || value[0] == '\'') && value[value.Length - 1] == value[0])
			{
				value = value.Substring(1, value.Length - 2);
			}
			return value;
		}

		/// <summary>
		/// Schreibt den Wert: ersetzt den Schlüssel im Abschnitt, hängt ihn sonst an den Abschnitt
		/// und den Abschnitt sonst an die Datei an; legt die Datei an, wenn es sie nicht gibt.
		/// </summary>
		public static void setIniFileValue(string path, string section, string key, string value)
		{
			List<string> lines = File.Exists(path) ? new List<string>(File.ReadAllLines(path, Encoding.Default)) : new List<string>();
			string line = key + "=" + value;
			int start, end;
			if (!findIniSection(lines, section, out start, out end))
			{
				lines.Add("[" + section + "]");
				lines.Add(line);
			}
			else
			{
				int index = findIniKey(lines, start, end, key);
				if (index >= 0)
				{
					lines[index] = line;
				}
				else
				{
					// After the section's last non-empty line, so blank lines stay between sections.
					int insert = end;
					while (insert > start + 1 && lines[insert - 1].Trim().Length == 0)
					{
						insert--;
					}
					lines.Insert(insert, line);
				}
			}
			File.WriteAllLines(path, lines.ToArray(), Encoding.Default);
		}

		/// <summary>
		/// start: die Zeile [section]; end: die erste Zeile nach dem Abschnitt
		/// </summary>
		private static bool findIniSection(List<string> lines, string section, out int start, out int end)
		{
			start = -1;
			end = lines.Count;
			for (int i = 0; i < lines.Count; i++)
			{
				string trimmed = lines[i].Trim();
				if (trimmed.StartsWith("[") && trimmed.EndsWith("]"))
				{
					if (start >= 0)
					{
						end = i;
						return true;
					}
					if (string.Equals(trimmed.Substring(1, trimmed.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase))
					{
						start = i;
					}
				}
			}
			return start >= 0;
		}

		private static int findIniKey(List<string> lines, int start, int end, string key)
		{
			for (int i = start + 1; i < end; i++)
			{
				int separator = lines[i].IndexOf('=');
				if (separator > 0 && !lines[i].TrimStart().StartsWith(";")
					&& string.Equals(lines[i].Substring(0, separator).Trim(), key, StringComparison.OrdinalIgnoreCase))
				{
					return i;
				}
			}
			return -1;
		}

		#endregion
	}
}
