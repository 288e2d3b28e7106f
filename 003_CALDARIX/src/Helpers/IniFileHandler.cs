using CALDARIX.Functions.OperatingSystems;

namespace CALDARIX.Helpers
{
	/// <summary>
	/// Klasse um Einstellungen in einer .ini Datei abzulegen und abzurfen
	/// </summary>
	/// <example>
	/// Zum Schreiben:
	///     IniFileHandler iniFileHandler = new IniFileHandler(@"c:\test.ini");
	///     iniFileHandler.write("Startpage", "Hauptmenu", "MainMenu.htm");
	/// Zum Lesen:
	///     IniFileHandler iniFileHandler = new IniFileHandler(@"c:\test.ini");
	///     startpage = iniFileHandler.read("Startpage", "Hauptmenu");
	/// </example>
	public sealed class IniFileHandler
	{
		/// <summary>
		/// Der Pfad der .Ini Datei 
		/// </summary>
		string _path;

		/// <summary>
		/// Erstellt eine neue Instanz der <see cref="IniFileHandler"/> Klasse
		/// </summary>
		/// <param name="INIPath">Der Pfad der .Ini Datei</param>
		public IniFileHandler(string INIPath)
		{
			// The path is not checked here; an empty or missing file only shows up when reading or
			// writing.
			_path = INIPath;
		}

		/// <summary>
		/// Der Pfad der .Ini Datei 
		/// </summary>
		public string path
		{
			get {
				return _path;
			}
		}

		/// <summary>
		/// Schreibt einen wert in die .Ini Datei
		/// </summary>
		public void write(string Section, string Key, string Value)
		{
			// Each call goes straight to the operating system's ini functions, so nothing is
			// cached and every write reaches the file immediately.
			MicrosoftWindows32.setIniFileValue(path, Section, Key, Value);
		}

		/// <summary>
		/// Liest einen wert aus der .Ini Datei
		/// </summary>
		public string read(string Section, string Key)
		{
			// Each read comes straight from the file, so changes made by another process are
			// picked up.
			return MicrosoftWindows32.getIniFileValue(path, Section, Key);
		}
	}
}
