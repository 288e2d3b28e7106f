using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Reflection;
using System.Security.AccessControl;
using Microsoft.Win32;
using System.Globalization;
using System.Threading;
using System.Diagnostics;
using System.Collections.Generic;

using CALDARIX.Functions.OperatingSystems;
using CALDARIX.Helpers;

namespace CALDARIX.Functions
{
	public static class SystemFunctions
	{
		/// <summary>
		/// Ermittelt die Prozessorarchitektur aus der Umgebungsvariable
		/// </summary>
		/// <returns>Die Prozessorarchitektur</returns>
		public static ProcessorArchitecture getProcessorArchitectur()
		{
			// Throws NullReferenceException when PROCESSOR_ARCHITECTURE is not set. Any value
			// other than the three listed, for example ARM64, falls through to None.
			switch (Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE").ToString().ToUpper())
			{
				case "AMD64":
					return ProcessorArchitecture.Amd64;

				case "IA64":
					return ProcessorArchitecture.IA64;

				case "X86":
					return ProcessorArchitecture.X86;
			}

			return ProcessorArchitecture.None;
		}

		public static bool existsAssembliesInGAC(string assemblyName, Version assemblyVersion)
		{
			RegistryKey rk;

			rk = Registry.LocalMachine;
			// Opened read-only with QueryValues rights only. If the key is missing the result is
			// null, and the method then returns false instead of throwing.
			rk = rk.OpenSubKey(@"SOFTWARE\Microsoft\Fusion\GACChangeNotification\Default",
												 RegistryKeyPermissionCheck.ReadSubTree,
												 System.Security.AccessControl.RegistryRights.QueryValues);

			if (rk != null)
			{
				foreach (string fileEntry in rk.GetValueNames())
				{
					if (rk.GetValueKind(fileEntry) == RegistryValueKind.Binary)
					{
						// Value names are comma separated, with the assembly name first and the
						// version second. Only those two fields are compared here.
						string[] fileEntryParts = fileEntry.Split(",".ToCharArray());

						if (fileEntryParts.Length >= 2 && assemblyName == fileEntryParts[0] && assemblyVersion == new Version(fileEntryParts[1]))
						{
							return true;
						}
					}
				}
			}

			return false;
		}

		public static bool isWindows7
		{
			get
			{
				// Matches only NT 6.1. Without an application manifest, newer Windows versions can
				// also report 6.x, so the result depends on the manifest.
				return Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major == 6 && Environment.OSVersion.Version.Minor == 1;
			}
		}

		public static bool isWindowsVista
		{
			get
			{
				// Matches only NT 6.0.
				return Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major == 6 && Environment.OSVersion.Version.Minor == 0;
			}
		}

		public static List<AssemblyName> getAssembliesFromGAC()
		{
			List<AssemblyName> assemblyList = new List<AssemblyName>();
			RegistryKey rk;

			rk = Registry.LocalMachine;
			// As in existsAssembliesInGAC, a missing key yields an empty list.
			rk = rk.OpenSubKey(@"SOFTWARE\Microsoft\Fusion\GACChangeNotification\Default");
			if (rk == null)
				return assemblyList;

			foreach (string fileEntry in rk.GetValueNames())
			{
				if (rk.GetValueKind(fileEntry) == RegistryValueKind.Binary)
				{
					string[] fileEntryParts = fileEntry.Split(",".ToCharArray());

					// This check only guarantees two fields, but indexes 2 and 3 are read below,
					// so an entry with fewer than four fields throws IndexOutOfRangeException.
					if (fileEntryParts.Length >= 2)
					{
						// Name, Version, Kulturinformation und KeyPair aus dem Registry-Eintrag ziehen
						AssemblyName assemblyName = new AssemblyName(fileEntryParts[0]);
						assemblyName.Version = new Version(fileEntryParts[1]);

						if (!String.IsNullOrEmpty(fileEntryParts[2]))
							assemblyName.CultureInfo = new CultureInfo(fileEntryParts[2]);

						// The fourth registry field holds the public key token as hex digits.
						assemblyName.SetPublicKeyToken(hexToBytes(fileEntryParts[3]));

						// Architektur steht nicht bei .Net 2.0 SP1
						if (fileEntryParts.Length > 4)
						{
							if (String.IsNullOrEmpty(fileEntryParts[4]))
								assemblyName.ProcessorArchitecture = ProcessorArchitecture.None;
							else
							{
								// An unknown architecture string leaves ProcessorArchitecture at
								// its default value.
								switch (fileEntryParts[4].ToUpper())
								{
									case "AMD64":
										assemblyName.ProcessorArchitecture = ProcessorArchitecture.Amd64;
										break;

									case "IA64":
										assemblyName.ProcessorArchitecture = ProcessorArchitecture.IA64;
										break;

									case "MSIL":
										assemblyName.ProcessorArchitecture = ProcessorArchitecture.MSIL;
										break;

									case "X86":
										assemblyName.ProcessorArchitecture = ProcessorArchitecture.X86;
										break;
								}
							}
						}

						// Hinzufügen
						assemblyList.Add(assemblyName);
					}
				}
			}

			return assemblyList;
		}

		private static byte[] hexToBytes(string hex)
		{
			byte[] bytes = new byte[hex.Length / 2];
			for (int i = 0; i < bytes.Length; i++)
				bytes[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
			return bytes;
		}

		public static Process startProcess(string ExecutablePathAndName, string Username, string Password, string StartArguments)
		{
			ProcessStartInfo startInfo;

			if (!String.IsNullOrEmpty(StartArguments))
				startInfo = new ProcessStartInfo(ExecutablePathAndName, StartArguments);
			else
				startInfo = new ProcessStartInfo(ExecutablePathAndName);

			// Major >= 5 covers every NT release from Windows 2000 on. Credentials require
			// UseShellExecute to be false.
			if (Environment.OSVersion.Version.Major >= 5)
			{
				startInfo.UseShellExecute = false;

				// Credentials are applied only when both the user name and the password are
				// non-empty. Otherwise the process starts under the current account.
				if (!String.IsNullOrEmpty(Username) && !String.IsNullOrEmpty(Password))
				{
					startInfo.Verb = "runas";
					startInfo.Password = StringFunctions.getSecureStringFrom(Password);
					startInfo.UserName = Username;

					return Process.Start(startInfo);
				}
				else
					return Process.Start(startInfo);
			}
			else
				return Process.Start(startInfo);
		}

		public static void startProcessAsync(string filename)
		{
			// Runs on the thread pool so the caller does not block. An exception from
			// Process.Start is logged here.
			ThreadPool.QueueUserWorkItem(delegate
			{
				try
				{
					Process.Start(filename);
				}
				catch (Exception ex)
				{
					CALDARIX.Helpers.DebugLogbook.write(ex);
				}
			});
		}

		/// <summary>
		/// Die aktuelle Anwendung läuft bereits in einem weiteren Prozess
		/// </summary>
		/// <returns>Wahr, wenn gefunden und Falsch, wenn nicht</returns>
		public static bool isApplicationRunning()
		{
			return isApplicationRunning(Process.GetCurrentProcess().ProcessName);
		}

		/// <summary>
		/// Die Anwendung, die den Anwendungsnamen enthält ist am laufen
		/// </summary>
		/// <param name="applicationName">Der Anwendungsname, der gesucht wird</param>
		/// <returns>Wahr, wenn gefunden und Falsch, wenn nicht</returns>
		public static bool isApplicationRunning(string applicationName)
		{
			// Excludes the calling process itself, so finding only the own process returns false.
			int current = Process.GetCurrentProcess().Id;

			Process[] pArr = Process.GetProcessesByName(applicationName);

			foreach (Process p in pArr)
				if (current != p.Id && !(Debugger.IsAttached && p.MainModule.ModuleName.Contains("vshost")))
					return true;

			return false;
		}

		/// <summary>
		/// Bringt ein vorhandenes Application-Window nach vorne
		/// </summary>
		/// <param name="handle">Handle des Application-Windows</param>
		public static void bringApplicationToFront(IntPtr handle)
		{
			MicrosoftWindows32.bringApplicationToFront(handle);
		}

		/// <summary>
		/// Sperrt ein Controll für Änderungen
		/// </summary>
		/// <param name="con"></param>
		public static void suspendLayout(this System.Windows.Forms.Control con)
		{
			// Reading Handle creates the window handle if none exists yet, so the zero check
			// rarely fails.
			if (con != null && !con.Disposing && !con.IsDisposed && con.Handle != IntPtr.Zero)
			{
				MethodInvoker method = delegate
				{
					MicrosoftWindows32.suspendLayout(con.Handle);
				};

				// Wenn das Control einen seperaten Thread hat...
				if (con.InvokeRequired)
					con.Invoke(method, null);
				else
					method();
			}
		}

		/// <summary>
		/// Zeigt ein Fenster an
		/// </summary>
		/// <param name="window">Das Window, das angezeigt werden soll</param>
		/// <param name="duration">Die Dauer der Animation in Millisekunden</param>
		/// <param name="mode">Der Animationsmodus</param>
		public static void showWindow(System.Windows.Forms.Form window, int duration, WindowAnimateModes mode)
		{
			// Calls without a usable window are silently ignored. hideWindow below uses the same
			// guard.
			if (window != null && !window.IsDisposed && !window.Disposing)
				MicrosoftWindows32.showAnimatedWindow(window.Handle, duration, mode);
		}

		/// <summary>
		/// Blendet ein Fenster aus
		/// </summary>
		/// <param name="window">Das Window, das ausgeblendet werden soll</param>
		/// <param name="duration">Die Dauer der Animation in Millisekunden</param>
		/// <param name="mode">Der Animationsmodus</param>
		public static void hideWindow(System.Windows.Forms.Form window, int duration, WindowAnimateModes mode)
		{
			if (window != null && !window.IsDisposed && !window.Disposing)
				MicrosoftWindows32.hideAnimatedWindow(window.Handle, duration, mode);
		}

		public static void hideWindow(System.IntPtr pointer)
		{
			MicrosoftWindows32.hideWindow(pointer);
		}

		public static IntPtr getMainWindowHandle()
		{
			return Process.GetCurrentProcess().MainWindowHandle;
		}

		public static Control getCurrentFocusedControl()
		{
			return MicrosoftWindows32.getCurrentFrameworkControl(MicrosoftWindows32.getCurrentFocusedHandle());
		}

		/// <summary>
		/// Entsperrt ein Control
		/// </summary>
		/// <param name="con"></param>
		public static void resumeLayout(this Control con)
		{
			if (con != null && !con.Disposing && !con.IsDisposed && con.Handle != IntPtr.Zero)
			{
				MethodInvoker method = delegate
				{
					MicrosoftWindows32.resumeLayout(con.Handle);
					// Forces a repaint of everything that was drawn while redraw was paused.
					con.Refresh();
				};

				// Wenn das Control einen seperaten Thread hat...
				if (con.InvokeRequired)
					con.Invoke(method, null);
				else
					method();
			}
		}

		/// <summary>
		/// Sorgt dafür dass ein Dateiname für die Benutzung in Windows Kompatible ist
		/// </summary>
		/// <param name="CheckedFileName">Der zu prüfende Dateiname</param>
		/// <param name="ErsatzZeichen">Ein beliebiges Ersatzzeichen, wo ungütlige Zeichen entfernt werden, entweder '\0' oder ' '</param>
		/// <returns>Der gültige Dateinamen</returns>
		public static string getOSCompatibleFileName(String CheckedFileName, char ErsatzZeichen)
		{
			return MicrosoftWindows32.getCompatibleFileName(CheckedFileName, ErsatzZeichen);
		}

		/// <summary>
		/// Sorgt dafür dass ein Dateiname für die Benutzung in Windows Kompatible ist
		/// </summary>
		/// <param name="CheckedFileName">Der zu prüfende Dateiname</param>
		/// <returns>Der gültige Dateinamen</returns>
		public static string getOSCompatibleFileName(String CheckedFileName)
		{
			// A space is the default replacement character.
			return MicrosoftWindows32.getCompatibleFileName(CheckedFileName, ' ');
		}

		/// <summary>
		/// Ruft den Pfad zum eigenen Verzeichnis des Users ab
		/// </summary>
		/// <returns>Vollständige Pfadangabe</returns>
		public static string myDocumentsDirectory
		{
			get
			{
				return Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			}
		}

		/// <summary>
		/// Ruft den Pfad für allgemeine Anwendungsdaten
		/// </summary>
		/// <returns>Vollständige Pfadangabe</returns>
		public static string allUserApplicationDataDirectory
		{
			get
			{
				return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
			}
		}

		/// <summary>
		/// Ruft den Pfad für die Anwendungsdaten des Users
		/// </summary>
		/// <returns>Vollständige Pfadangabe</returns>
		public static string userApplicationDataDirectory
		{
			get
			{
				return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
			}
		}

		/// <summary>
		/// Ruft den Verzeichnispfad zum  MyComputer-Ordner
		/// </summary>
		/// <returns>MyComputer-Ordner</returns>
		public static string myComputerFolder
		{
			get
			{
				return Environment.GetFolderPath(Environment.SpecialFolder.MyComputer);
			}
		}

		public static System.Drawing.Bitmap getScreenShot()
		{
			// Only the primary screen is captured. The caller owns and must dispose the returned
			// bitmap.
			Bitmap image = new Bitmap(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height, PixelFormat.Format32bppArgb);

			// This Graphics object is never disposed here.
			Graphics gfx = Graphics.FromImage(image);
			gfx.CopyFromScreen(Screen.PrimaryScreen.Bounds.X, Screen.PrimaryScreen.Bounds.Y, 0, 0, Screen.PrimaryScreen.Bounds.Size, CopyPixelOperation.SourceCopy);

			return image;
		}

		/// <summary>
		/// Holt den TempPfad wo sich alle temp-Daten des Users ablegen können
		/// </summary>
		/// <returns></returns>
		public static string tempFolder
		{
			get
			{
				return Path.GetTempPath();
			}
		}

		/// <summary>
		/// Holt einen Temporären Dateipfad der für Datei-Dateien genutzt werden kann
		/// </summary>
		/// <returns></returns>
		public static string tempFile
		{
			get
			{
				// Each read creates a new empty file on disk, so reading the property twice gives
				// two different files.
				return Path.GetTempFileName();
			}
		}

		/// <summary>
		/// Gibt einen String mit Betriebsystem und Releases.
		/// </summary>
		/// <returns></returns>
		public static string operatingSystemString
		{
			get
			{
				try
				{
					return System.Environment.OSVersion.VersionString;
				}
				catch (Exception ex)
				{
 					CALDARIX.Helpers.DebugLogbook.write(ex);
				}

				return String.Empty;
			}
		}

		public static System.Drawing.Icon getFileIconFor(string filename, bool big)
		{
			return MicrosoftWindows32.getFileIconFor(filename, big);
		}

		public static string getMainProgramFor(string filename)
		{
			return MicrosoftWindows32.getMainProgramFor(filename);
		}

		public static string getFileDescriptionFor(string filename)
		{
			return MicrosoftWindows32.getFileDescriptionFor(filename);
		}

		/// <summary>
		/// Gibt an ob eine Anwendung nach wie vor gestartet ist
		/// </summary>
		/// <param name="applicationname">Der Dateiname der Anwendung</param>
		/// <returns></returns>
		public static bool isApplicationStillRunning(string applicationname)
		{
			try
			{
				FileInfo fileInfo = new FileInfo(applicationname);
				// The extension is stripped from the file name, for example "C:\\x\\tool.exe"
				// becomes "tool", because process names have no extension. Errors are logged and
				// reported as false.
				return Process.GetProcessesByName(fileInfo.Name.Substring(0, fileInfo.Name.Length - fileInfo.Extension.Length)).Length > 0;
			}
			catch (Exception ex)
			{
				CALDARIX.Helpers.DebugLogbook.write(ex);
			}

			return false;
		}

		public static string GetCPUId()
		{
			return MicrosoftWindows32.GetCPUId();
		}

		public static string getOperatingSystemId()
		{
			return MicrosoftWindows32.GetWinID();
		}

		/// <summary>
		/// Gibt die VolumeID zum Angeforderten Laufwerk wieder, jedoch ohne Formatierungszeichen
		/// </summary>
		/// <param name="driveLetter">Der Laufwerkbuchstabe samt Doppelpunkt</param>
		/// <returns>Die VolumeId</returns>
		public static string getVolumeId(string driveLetter)
		{
			return MicrosoftWindows32.GetVolumeSerial2(driveLetter);
		}

		/// <summary>
		/// null means not yet determined. The result is computed once per process.
		/// </summary>
		static bool? _isDesignMode = null;
		public static bool isDesignMode
		{
			get
			{
				// Cachen um Rechezeit einzusparen...
				if (_isDesignMode == null)
					_isDesignMode = Process.GetCurrentProcess().ProcessName == "devenv";

				return _isDesignMode ?? false;
			}
		}

		/// <summary>
		/// Gibt zurück, ob ein Debugger angehangen ist.
		/// </summary>
		public static bool isDebugMode
		{
			get
			{
				return Debugger.IsAttached;
			}
		}
	}
}
