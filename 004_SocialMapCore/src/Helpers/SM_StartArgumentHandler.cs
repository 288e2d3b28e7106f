using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using CALDARIX.Functions;
using CALDARIX.Helpers;

namespace SocialMap.Core.Helpers
{
    public class SM_StartArgumentHandler : ApplicationStartArgumentHandler
    { 
        #region "Deklarationen"
        #region "Prefix's"
        /// <summary>Präfix für das Öffnen einer vorhandenen .Cas</summary>
        public const string PrefixExistingCaseFile = "/e:";
        /// <summary>Präfix für den DebugModus an oder Aus</summary>
        private const String PREFIX_DEBUG = "/debug:";

        /// <summary>String-Array für das Startargument /f: für das Öffnen Cas-Datei</summary>
        private readonly string[] PREFIX_FILE = { "/f:", "/file:" };
        /// <summary>String-Array für das Startargument /u: für den Benutzernamen</summary>
        private readonly string[] PREFIX_USERNAME = { "/u:", "/user:" };
        /// <summary>String-Array für das Startargument /p: für das Paßwort</summary>
        private readonly string[] PREFIX_PASSWORD = { "/p:", "/password:" };
        /// <summary>String-Array für das Startargument /s: für die Station</summary>
        private readonly string[] PREFIX_STATION = { "/s:", "/station:" };
        /// <summary>String-Array für das Startargument /w: für den Windowstate</summary>
        private readonly string[] PREFIX_WINDOWSTATE = { "/w:", "/windowstate:" };
        /// <summary>String-Array für das Startargument /a: für den Aspect</summary>
        private readonly string[] PREFIX_ASPECT = { "/a:", "/aspect:" };
        /// <summary>String-Array für das Startargument /l: für die Lizenz</summary>
        private readonly string[] PREFIX_LICENSE = { "/l:", "/license:" };
        /// <summary>String-Array für das Startargument /DebugStates: für die Log-Events</summary>
        private readonly string[] PREFIX_DEBUG_STATES = { "/ds:", "/DebugStates:" };
        #endregion

        /// <summary>Merker, ob Login 1 für SocialMap aktiv</summary>
        private string _sm_userName;
        /// <summary>Merker, ob Paßwort 1 für SocialMap aktiv</summary>
        private string _sm_userPassword;
        /// <summary>Merker, ob Aspect 1 für SocialMap aktiv</summary>
        private string _sm_aspect;
        /// <summary>Merker, ob Datei 1 zu öffnen für SocialMap aktiv</summary>
        private string _sm_openfile;
        /// <summary>Merker, ob Datei 2 zu öffnen für SocialMap aktiv</summary>
        private string _openExistingFile;
        /// <summary>Merker, ob Station 1 für SocialMap aktiv</summary>
        private string _station;
        /// <summary>Merker, ob Lizenz 1 für SocialMap aktiv</summary>
        private string _licenseName;
        /// <summary>Merker, ob ein Startargument angegeben wurde</summary>
        private bool _sm_containsArgs;
        /// <summary>Merker, ob DebugLog 1 für SocialMap aktiv</summary>
        private bool _sm_isDebugMode;
        /// <summary>Merker, ob und welcher WindowState 1 für SocialMap aktiv</summary>
        private FormWindowState _WindowState;
        #endregion

        #region "Instanz"
        /// <summary>
        /// Erstellt eine Instanz.
        /// </summary>
        /// <remarks>ACHTUNG nicht die Methode <see cref="ApplicationStartArgumentHandler.createInstance"/> verwenden, sondern diese.<br/> 
        /// Die anderen besitzt einen einfacheren Aufbau der Klasse.
        /// </remarks>
        public static SM_StartArgumentHandler createInstance(string[] args)
        {
            // Stores the new handler in the base class's shared slot, so the base accessor returns
            // this same object afterwards.
            SM_StartArgumentHandler newInstance = new SM_StartArgumentHandler(args);

            ApplicationStartArgumentHandler._instance = newInstance;

            return newInstance as SM_StartArgumentHandler;
        }

        /// <summary>
        /// Holt die Instanz zurück.
        /// </summary>
        /// <returns></returns>
        /// <remarks>ACHTUNG Nur die Instanze der Klasse zurückgeben ohne Try Catch !!!</remarks>
        public static SM_StartArgumentHandler getInstance()
        {
            // Returns null when no instance was created yet or when the stored one was made by the
            // base class's own factory.
            return ApplicationStartArgumentHandler._instance as SM_StartArgumentHandler;
        }
        #endregion

        #region "Konstruktor"
        /// <summary>
        /// Arguments use ':' between key and value and '/' as the prefix. The debug switch is read
        /// first, so the logbook is set up before the Info writes that follow.
        /// </summary>
        public SM_StartArgumentHandler(string[] args)
            : base(args, ':', '/')
        {
            _licenseName = string.Empty;

            // sollen Debuginformationen erzeugt werden
            if (this.compare(SM_StartArgumentHandler.PREFIX_DEBUG, new string[] { "1","true","on","an"}))
            {
                sm_isDebugMode = true;
                _sm_containsArgs = true;
            }


            // Log states are set before any file or login logging, so those writes are already
            // filtered by the chosen states.
            if (this.containsKey(this.PREFIX_DEBUG_STATES))
            {
                sm_setDebugLogModes(this.getValue(this.PREFIX_DEBUG_STATES));
            }

            // gibt es einen Parameter mit einer SocialMap-Datei
            if (this.containsKey(this.PREFIX_FILE))
            {
                this.FileCheck(this.getValue(this.PREFIX_FILE), false);
                DebugLogbook.write(LogbookActions.MethodContent, LogbookStates.Information, "OpenFile = {0}", _sm_openfile);
                _sm_containsArgs = true;
            }
            else if (this.isMainArgumentAnExistingFile)
            {
                this.FileCheck(this.mainArgument, false);
                DebugLogbook.write(LogbookActions.MethodContent, LogbookStates.Information, "OpenFile = {0}", _sm_openfile);
                _sm_containsArgs = true;
            }

            // An existing case file is kept apart from the file to open, so both can be given at
            // once.
            if (this.containsKey(SM_StartArgumentHandler.PrefixExistingCaseFile))
            {
                this.FileCheck(this.getValue(SM_StartArgumentHandler.PrefixExistingCaseFile), true);
                DebugLogbook.write(LogbookActions.MethodContent, LogbookStates.Information, "OpenFile = {0}", _openExistingFile);
                _sm_containsArgs = true;
            }

            // gibt es einen Parameter mit einem Passwort
            if (this.containsKey(this.PREFIX_PASSWORD))
            {
                _sm_userPassword = this.getValue(this.PREFIX_PASSWORD);
                // Only whether a non-blank password was given goes to the log, never the password
                // itself.
                DebugLogbook.write(LogbookActions.MethodContent, LogbookStates.Information, "Password = {0}", _sm_userPassword.Trim() != string.Empty);
                _sm_containsArgs = true;
            }

            // gibt es einen Parameter mit einem Benutzername
            if (this.containsKey(this.PREFIX_USERNAME))
            {
                _sm_userName = this.getValue(this.PREFIX_USERNAME);
                DebugLogbook.write(LogbookActions.MethodContent, LogbookStates.Information, "UserName = {0}", _sm_userName);
                _sm_containsArgs = true;
            }

            // gibt es einen Parameter mit einem WindowState
            if (this.containsKey(this.PREFIX_WINDOWSTATE))
            {
                this.CheckWindowState(this.getValue(this.PREFIX_WINDOWSTATE));
                DebugLogbook.write(LogbookActions.MethodContent, LogbookStates.Information, "WindowState = {0}", _WindowState);
                _sm_containsArgs = true;
            }

            // gibt es einen Parameter mit einem Aspect
            if (this.containsKey(this.PREFIX_ASPECT))
            {
                _sm_aspect = this.getValue(this.PREFIX_ASPECT);
                DebugLogbook.write(LogbookActions.MethodContent, LogbookStates.Information, "Aspect = {0}", _sm_aspect);
                _sm_containsArgs = true;
            }

            // gibt es einen Parameter mit der anzuwendenen Station
            if (this.containsKey(this.PREFIX_STATION))
            {
                _station = this.getValue(this.PREFIX_STATION);
                DebugLogbook.write(LogbookActions.MethodContent, LogbookStates.Information, "Station = {0}", _station);
                _sm_containsArgs = true;
            }

            // gibt es einen Parameter mit einer Lizenz
            if (this.containsKey(this.PREFIX_LICENSE))
            {
                _licenseName = this.getValue(this.PREFIX_LICENSE);
                DebugLogbook.write(LogbookActions.MethodContent, LogbookStates.Information, "License = {0}", _licenseName);
                _sm_containsArgs = true;
            }

            // gibt es einen Parameter mit einer schon bestehenden Lizenz im Autologin hinterlegt
            if (this.sm_isLicenseLANREDEX14plus || this.sm_isLicenseECase)
            {
                _sm_userName = "socialmap";
                _sm_userPassword = "<password>";
            }


            // This must run after all login values are set, because it clears a password that came
            // without a username.
            UserAndPassCheck();
        }

        /// <summary> Hält Benutzername und Passwort in Konsistenz  </summary>
        private void UserAndPassCheck()
        {
            // A username of one character counts as not given, so its password is dropped as well.
            if (this.sm_containsPassword && (!this.sm_containsUserName))
            {
                _sm_userPassword = string.Empty;
            }
        }

        /// <summary> Überprüft die Checkroutinen zu WindowsState </summary>
        private void CheckWindowState(string windowstate)
        {
            DebugLogbook.write(LogbookActions.MethodContent);

            // An empty value leaves the window state at its default.
            if (string.IsNullOrEmpty(windowstate))
            {
                return;
            }

            _sm_containsArgs = true;

            // When the value cannot be converted, the window falls back to Normal. The warning
            // logs whatever the converter left in the out parameter.
            if (!CALDARIX.Functions.EveryDayFunctions.convertStringToWindowState(windowstate, out this._WindowState))
            {
                DebugLogbook.write(LogbookActions.MethodContent, LogbookStates.Warning, "Can't Convert WindowState = {0}", _WindowState.ToString());
                _WindowState = FormWindowState.Normal;
            }

            DebugLogbook.write(LogbookActions.MethodContent, LogbookStates.Information, "WindowState = {0}", _WindowState.ToString());
        }

        /// <summary> Überprüft die Checkroutinen zu Dateinamen </summary>
        /// <param name="file">angegebender Dateiname</param>
        private bool FileCheck (string file, bool mergeWithExisting)
        {
            // Returns false and leaves both file fields unchanged when the name is empty or the
            // file cannot be read.
            if (String.IsNullOrEmpty(file))
            {
                return false;
            }

            if (!mergeWithExisting)
            {

                // das Startargument /f: entfernen
                for (int i = 0; i < this.PREFIX_FILE.Length; i++)
                {
                    if (file.StartsWith(this.PREFIX_FILE[i]))
                    {
                        file = file.Remove(0, this.PREFIX_FILE[i].Length);
                    }
                }
            }
            else
            {
                if (file.StartsWith(PrefixExistingCaseFile))
                {
                    file = file.Remove(0, PrefixExistingCaseFile.Length);
                }
            }
           
            // Datei öffnbar ??

            if (FileFunctions.canAccessFile(ref file, System.Security.Permissions.FileIOPermissionAccess.Read))
            {
                if (!mergeWithExisting)
                {
                    _sm_openfile = file;
                    _sm_containsArgs = true;
                }
                else
                {
                    _openExistingFile = file;
                    _sm_containsArgs = true;
                }

                return true;
            }

            return false;
        }
        #endregion

        #region "Properties"
        /// <summary>Gibt zurück, ob erfolgreich Startargumente <see cref=" ApplicationStartArgumentHandler.mainArgument"/> für SocialMap empfangen</summary>
        public bool sm_containsArgs { get { return _sm_containsArgs; } }

        /// <summary>True, wenn das Programm im Debugmodus gestartet wurde</summary>
        /// <example>SocialMap.exe /debug:1</example>
        public bool sm_isDebugMode
        {
            get
            {
                return _sm_isDebugMode;
            }
            set
            {
                // The logbook is set up only on a change to true. Setting true a second time
                // writes no new header.
                if (_sm_isDebugMode != value)
                {
                    _sm_isDebugMode = value;

                    if (_sm_isDebugMode)
                    {
                        DebugLogbook.init();
                        // The configuration header is written once per activation: the raw
                        // arguments, CPU, OS and CLR version.
                        DebugLogbook.write(LogbookActions.MethodContent, LogbookStates.Configuration, "Startarguments = {0}", string.Join(", ", this._basearguments));
                        DebugLogbook.write(LogbookActions.MethodContent, LogbookStates.Configuration, "ProcessorArchitecture = {0}, Count = {1}", SystemFunctions.getProcessorArchitectur(), Environment.ProcessorCount);
                        DebugLogbook.write(LogbookActions.MethodContent, LogbookStates.Configuration, "Operating System = {0}", Environment.OSVersion);
                        DebugLogbook.write(LogbookActions.MethodContent, LogbookStates.Configuration, ".Net Framework = {0}", Environment.Version);
                    }
                }
            }
        }

        /// <summary>
        /// Setzt die Einstellung für die Debuglogdateninformationen.
        /// </summary>
        public void sm_setDebugLogModes(string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                // "all", in any case, replaces the current states outright. Every other form adds
                // to them with OR.
                if (string.Compare(value, "all", true) == 0)
                {
                    DebugLogbook.LOGSTATES = LogbookStates.All;
                    return;
                }

                // Example: "Warning,Info" adds Warning|Info|Configuration. Empty pieces such as in
                // "Warning,,Info" are skipped. A name in the list that is not in LogbookStates
                // is skipped as well.
                if (value.Contains(","))
                {
                    string [] values = value.Split(new char[] { Char.Parse(",") }, StringSplitOptions.RemoveEmptyEntries);

                    foreach (string v in values)
                    {
                        try
                        {
                            DebugLogbook.LOGSTATES |= (LogbookStates)Enum.Parse(typeof(LogbookStates), v, true);
                        }
                        catch (ArgumentException)
                        {
                        }
                    }
                    DebugLogbook.LOGSTATES |= LogbookStates.Configuration;
                }
                else
                {
                    // IsDefined is case-sensitive even though Parse ignores case. A single
                    // "warning" in lower case is therefore ignored, while "Warning" adds
                    // Warning|Configuration.
                    if (Enum.IsDefined(typeof(LogbookStates), value))
                    {
                        DebugLogbook.LOGSTATES |= (LogbookStates)Enum.Parse(typeof(LogbookStates), value, true) | LogbookStates.Configuration;
                    }
                }
            }
        }

        /// <summary>Läßt den Benutzernamen zurückgeben, wenn Benutzername im Land der Startargumenten übergeben wurde</summary>
        public string sm_userName { get { return _sm_userName; } }

        /// <summary>Gibt zurück, ob ein Benutzername zum Login übergeben wurde</summary>
        public bool sm_containsUserName { get { return (!string.IsNullOrEmpty(_sm_userName)) && (_sm_userName.Length > 1);  } }

        /// <summary>Läßt den Aspect zurückgeben, wenn ein Aspeckt im Land der Startargumenten übergeben wurde</summary>
        public string sm_aspect { get { return _sm_aspect; } }

        /// <summary>Gibt zurück, ob ein Aspect übergeben wurde</summary>
        public bool sm_containsAspect { get { return (!string.IsNullOrEmpty(_sm_aspect)) && (_sm_aspect.Length > 1); } }

        /// <summary>Läßt die Datenquelle zurückgeben, wenn Datenquelle im Land der Startargumenten übergeben wurde</summary>
        public string sm_station { get { return _station; } }

        /// <summary>Gibt zurück, ob eine Datenquelle übergeben wurde</summary>
        public bool sm_containsStation { get { return (!string.IsNullOrEmpty(_station)) && (_station.Length > 1); } }

        /// <summary>Gibt zurück, ob das Info-Startargument übergeben wurde</summary>
        public bool ShowOnlyInfo { get { return this.containsInfoArgument; } }
      
        /// <summary>Gibt vorhandene Cas-Datei zurück.</summary>
        public string sm_existingCaseFile { get { return _openExistingFile; } set { _openExistingFile = value; } }

        /// <summary>Läßt das Passwort zurückgeben, wenn Passwort im Land der Startargumenten übergeben wurde</summary>
        public string sm_password { get { return _sm_userPassword; } }

        /// <summary>Gibt zurück, ob ein Passwort übergeben wurde</summary>
        public bool sm_containsPassword { get { return (!string.IsNullOrEmpty(_sm_userPassword)) && (_sm_userPassword.Length > 1); } }

        /// <summary>True wenn Lizenz LANREDEX 1.4 usw. übergeben wurde</summary>
        public bool sm_isLicenseLANREDEX14plus { get { return false;} }

        /// <summary>True wenn Lizenz E-Case übergeben wurde</summary>
        public bool sm_isLicenseECase { get { return false; } }

        /// <summary>True wenn Lizenz Demo übergeben wurde</summary>
        public bool sm_isLicenseDEMO { get { return true; } }

        /// <summary>Gibt zurück, ob ein Lizenz übergeben wurde</summary>
        public bool sm_containsLicense { get { return (this.sm_isLicenseLANREDEX14plus || this.sm_isLicenseECase); } }

        /// <summary>Gibt Datei für ein Startargument zurück, welches die Datei öffnet</summary>
        public string sm_openFile { get { return _sm_openfile; } }
        #endregion

        #region "Methods"
        /// <summary>
        /// Writes one table row for an option and then an empty spacer row. Aliases are joined with
        /// &lt;br/&gt;. The description and values go in as raw HTML, so they must already be valid
        /// markup.
        /// </summary>
        private void sm_getArgumentText (ref StringBuilder sb, string[] Command, string description, params string [] values)
        {
            sb.AppendLine("\t\t\t<tr>");
            sb.AppendLine("\t\t\t\t<td width=\"40%\" valign=\"top\">");
            sb.AppendLine(string.Join("<br/>", Command));
            sb.AppendLine("\t\t\t\t</td>");
            sb.AppendLine("\t\t\t\t<td width=\"60%\" valign=\"top\">");
            sb.AppendLine(description);
            foreach (string s in values)
            {
                sb.AppendFormat("\t\t\t\t<li>{0}&nbsp;&nbsp;</li>", s).AppendLine();
            }
            sb.AppendLine("\t\t\t\t</td>");
            sb.AppendLine("\t\t\t</tr>");
            sb.AppendLine("\t\t\t<tr>");
            sb.AppendLine("\t\t\t\t<td colspan=\"2\">&nbsp;</td>");
            sb.AppendLine("\t\t\t</tr>");
        }
        /// <summary> Liefert alle möglichen Startargumente als HTML-Seite </summary>
        public string sm_infoAsHTML
        {
            get
            {
                // The first call to the helper writes the header row with the same layout as the
                // option rows.
                StringBuilder builder = new StringBuilder(4000);

                builder.AppendLine("<html>");
                builder.AppendLine("\t<head>");
                builder.AppendLine("\t\t<style> body { font-family: Verdana; font-size: 8pt; } </style>");
                builder.AppendLine("\t\t<title>StartArguments</title>");
                builder.AppendLine("\t</head>");
                builder.AppendLine("\t<body>");

                builder.AppendLine("\t\t<table border=\"0\" width=\"100%\">");

                sm_getArgumentText(ref builder, new string[] { "<b>Option</b>" }, "<b>Beschreibung</b>");

                sm_getArgumentText(ref builder, PREFIX_ASPECT, "Setzen des Modules, mit der SocialMap arbeiten soll ");

                sm_getArgumentText(ref builder, PREFIX_STATION, "Setzen der Datenquelle, mit der SocialMap arbeiten soll");

                sm_getArgumentText(ref builder, PREFIX_USERNAME, "Setzen des Benutzername");

                sm_getArgumentText(ref builder, PREFIX_PASSWORD, "Setzen Sie das Passwort für den SocialMap-Login, SocialMap meldet sich damit automatisch an der Datenquelle");

                sm_getArgumentText(ref builder, PREFIX_WINDOWSTATE, "Setzen der Fenstergröße",
                    string.Format("{0} - {1} im Vollbildmodus starten", FormWindowState.Maximized.ToString(), Application.ProductName),
                    string.Format("{0} - {1} minimiert starten", FormWindowState.Minimized.ToString(), Application.ProductName),
                    string.Format("{0} - {1} Normal starten (Fensterposition wird durch die gespeicherten Einstellungen geregelt)", FormWindowState.Normal.ToString(), Application.ProductName));

                sm_getArgumentText(ref builder, PREFIX_FILE, "Öffnen einer Datei");

                sm_getArgumentText(ref builder, new String[] { PREFIX_DEBUG }, "Erstellt ein Logfile mit alles Ereignissen, <br>Warnung: Kann die Geschwindigkeit des Programm verringern!");

                sm_getArgumentText(ref builder, PREFIX_DEBUG_STATES, "Welche Ereignisse sollen protokoliert werden? Werte sind auch kombinierbar!",
                    string.Format("{0} - Fehler", LogbookStates.Error.ToString()),
                    string.Format("{0} - Warnungen", LogbookStates.Warning.ToString()),
                    string.Format("{0} - Sonstige Informationen", LogbookStates.Information.ToString()));

                builder.AppendLine("\t\t</table>");

                builder.AppendLine("\t</body>");
                builder.AppendLine("</html>");

                return builder.ToString();
            }
        }
        #endregion
    }
}
