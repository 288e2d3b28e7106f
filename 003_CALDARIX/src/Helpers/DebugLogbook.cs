/*
 * Appends diagnostic lines to a log file in the temp folder once init has run. The write overloads
 * check an entry's state against the shared mask, format it, and hand it to writeLine, which adds
 * time, thread, state, action and calling method, then appends under the shared lock. _useLog and
 * _logFile are set together once, under that lock; until then, only exception messages go
 * anywhere.
 */
namespace CALDARIX.Helpers
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Reflection;
    using System.Text;
    using System.Threading;

    /// <summary>
    /// Das Debug-Logbuch. Nach init() (Start mit /debug:1) schreibt es jede Zeile, deren Zustand in
    /// LOGSTATES steht, mit Zeit, Thread, Zustand, Aktion und aufrufender Methode in die Datei
    /// %TEMP%\&lt;Programm&gt;.log. Ohne init() gehen nur Exceptions an System.Diagnostics.Trace.
    /// </summary>
    public static class DebugLogbook
    {
        static readonly object _lock = new object();
        static bool _useLog;
        static string _logFile;
        /// <summary>
        /// An entry passes the filter when its state and this mask share at least one bit (state
        /// &amp; mask is non-zero).
        /// </summary>
        static LogbookStates _logStates = LogbookStates.Error | LogbookStates.Configuration;

        /// <summary>
        /// Wird geschrieben? (true nach init())
        /// </summary>
        public static bool useLog
        {
            get { return _useLog; }
        }

        /// <summary>
        /// Die Zustände, die geschrieben werden; Fehler und Konfiguration ohne weitere Angabe.
        /// </summary>
        public static LogbookStates LOGSTATES
        {
            get { return _logStates; }
            set { _logStates = value; }
        }

        /// <summary>
        /// Startet das Logbuch; ein zweiter Aufruf ändert nichts.
        /// </summary>
        public static void init()
        {
            lock (_lock)
            {
                if (_useLog)
                {
                    return;
                }
                // The file name is the app domain's friendly name with ".log" appended, placed in
                // the user's temp folder.
                _logFile = Path.Combine(Path.GetTempPath(), AppDomain.CurrentDomain.FriendlyName + ".log");
                _useLog = true;
            }
            // Uses Configuration, which the default mask includes, so the log file's path is
            // recorded as the first entry unless LOGSTATES was changed beforehand.
            write(LogbookActions.ApplicationStart, LogbookStates.Configuration, "Logbook {0}", _logFile);
        }

        public static void write(Exception ex)
        {
            write(ex, null);
        }

        public static void write(Exception ex, string context)
        {
            string message = string.IsNullOrEmpty(context) ? Convert.ToString(ex) : context + Environment.NewLine + ex;
            if (!_useLog)
            {
                Trace.WriteLine(message);
                return;
            }
            // Exceptions skip the LOGSTATES filter, so they are written as Error even when Error
            // has been removed from the mask.
            writeLine(LogbookActions.MethodContent, LogbookStates.Error, message);
        }

        public static void write(LogbookActions action)
        {
            write(action, LogbookStates.Information, null);
        }

        public static void write(LogbookActions action, LogbookStates state)
        {
            write(action, state, null);
        }

        public static void write(LogbookActions action, LogbookStates state, string format, params object[] args)
        {
            if (!_useLog || (state & _logStates) == 0)
            {
                return;
            }
            string message = format ?? string.Empty;
            // string.Format runs only when arguments are given, so a plain message containing
            // braces is written unchanged instead of throwing FormatException.
            if (args != null && args.Length > 0)
            {
                message = string.Format(format, args);
            }
            writeLine(action, state, message);
        }

        static void writeLine(LogbookActions action, LogbookStates state, string message)
        {
            string line = string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} {1,3} {2} {3} {4}: {5}",
                DateTime.Now, Thread.CurrentThread.ManagedThreadId, state, action, getCaller(), message);
            // The lock keeps appends from different threads whole and in order. Only IOException
            // is caught and sent to Trace; any other failure reaches the caller.
            lock (_lock)
            {
                try
                {
                    File.AppendAllText(_logFile, line + Environment.NewLine, Encoding.UTF8);
                }
                catch (IOException ex)
                {
                    Trace.WriteLine(ex);
                }
            }
        }

        /// <summary>
        /// Die erste Methode außerhalb dieser Klasse auf dem Stack.
        /// </summary>
        static string getCaller()
        {
            // Skipping two frames drops getCaller and writeLine; the loop then passes over the
            // remaining write overloads. For example, X.Load → write(ex) → write(ex, null) →
            // writeLine yields "X.Load".
            StackTrace trace = new StackTrace(2, false);
            for (int i = 0; i < trace.FrameCount; i++)
            {
                MethodBase method = trace.GetFrame(i).GetMethod();
                if (method != null && method.DeclaringType != typeof(DebugLogbook))
                {
                    return (method.DeclaringType == null ? string.Empty : method.DeclaringType.Name + ".") + method.Name;
                }
            }
            return string.Empty;
        }
    }
}
