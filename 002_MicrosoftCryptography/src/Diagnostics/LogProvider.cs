/*
 * Formats each log message with its priority and source and writes it through
 * System.Diagnostics.Trace, so whichever trace listeners are configured receive it.
 */
using System;
using System.Diagnostics;

namespace Microsoft.Cryptography.Diagnostics
{
    /// <summary>
    /// Writes the messages of the RSA classes to the trace listeners.
    /// </summary>
    public static class LogProvider
    {
        public enum LogPriorities
        {
            Trace,
            Debug,
            Error
        }

        public enum LogSources
        {
            RSA,
            RsaCalculator
        }

        public static void LogMessage(LogPriorities priority, LogSources source, string format, params object[] args)
        {
            // Without arguments the text is used as it is, so braces in a plain message do not
            // make String.Format throw.
            string message = (args == null || args.Length == 0) ? format : String.Format(format, args);
            System.Diagnostics.Trace.WriteLine(String.Format("[{0}] {1}: {2}", priority, source, message));
        }
    }
}
