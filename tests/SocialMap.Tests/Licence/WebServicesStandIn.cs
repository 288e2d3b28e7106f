/*
 * Provides the fixture shared by the Licence collection: one running process of the web services
 * executable, given a new temporary root folder with updates and reports subfolders. The
 * constructor blocks until the process prints a line starting with "listening". Dispose resets the
 * trial, stops the process and deletes the root folder. removeTrial and trialFile are static, so
 * LicenceTests can reset the trial without a fixture instance.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using CALDARIX.Helpers;
using Microsoft.Win32;
using SocialMap.Core.Functions;
using Xunit;

namespace SocialMap.Tests.Licence
{
    /// <summary>
    /// Starts the stand-in of the web services (bin/stubs/WebServices) with its own folders of
    /// update descriptions and reports, and sets up the language the dialogs read.
    /// </summary>
    public sealed class WebServicesStandIn : IDisposable
    {
        private readonly Process _process;
        private readonly string _root;

        public WebServicesStandIn()
        {
            Language.Instance(SM_Enviroment.getFolderLanguage(), SM_Enviroment.getLanguageString(), false);

            // A new GUID for each fixture keeps separate runs from sharing or deleting each
            // other's folders.
            _root = Path.Combine(Path.GetTempPath(), "socialmap-standin-" + Guid.NewGuid().ToString("N"));
            updates = Path.Combine(_root, "updates");
            reports = Path.Combine(_root, "reports");
            Directory.CreateDirectory(updates);
            Directory.CreateDirectory(reports);

            string exe = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "stubs", "WebServices", "SocialMap.Stubs.WebServices.exe"));
            ProcessStartInfo start = new ProcessStartInfo();
            // Under Mono the executable is started through the mono command with its path as the
            // first argument; otherwise it is started directly.
            bool mono = Type.GetType("Mono.Runtime") != null;
            start.FileName = mono ? "mono" : exe;
            start.Arguments = (mono ? "\"" + exe + "\" " : "") + "--updates \"" + updates + "\" --reports \"" + reports + "\"";
            start.UseShellExecute = false;
            // Standard output is redirected to watch for the ready line, and standard error to
            // explain a failed start.
            start.RedirectStandardOutput = true;
            start.RedirectStandardError = true;
            _process = Process.Start(start);

            ManualResetEvent listening = new ManualResetEvent(false);
            // The handler is attached before BeginOutputReadLine, so the ready line cannot be read
            // before anything listens for it.
            _process.OutputDataReceived += (sender, e) =>
            {
                if (e.Data != null && e.Data.StartsWith("listening"))
                {
                    listening.Set();
                }
            };
            _process.BeginOutputReadLine();
            if (!listening.WaitOne(TimeSpan.FromSeconds(30)))
            {
                // Error output is read only from a process that has exited, since ReadToEnd on a
                // live process would block until its stream closes.
                string error = _process.HasExited ? _process.StandardError.ReadToEnd() : "no answer";
                Dispose();
                throw new InvalidOperationException("the web services stand-in did not start: " + error);
            }
        }

        /// <summary>
        /// The folder of update descriptions the stand-in answers from.
        /// </summary>
        public string updates { get; private set; }

        /// <summary>
        /// The folder in which the stand-in stores the reports it receives.
        /// </summary>
        public string reports { get; private set; }

        /// <summary>
        /// A first start on this machine: no trial file and no start counter.
        /// </summary>
        public static void removeTrial()
        {
            File.Delete(trialFile);
            // Opens the application's HKCU key for writing. A missing key is skipped, and
            // DeleteValue with false ignores a missing value.
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(string.Join("\\", SM_Enviroment.getHKCURegistryPath), true))
            {
                if (key != null)
                {
                    key.DeleteValue("starts", false);
                }
            }
        }

        public static string trialFile
        {
            get { return Path.Combine(SM_Enviroment.getAllUserSettingsDirectory(), "trial.dat"); }
        }

        public void Dispose()
        {
            removeTrial();
            // If the process is still running it is killed, and the code waits at most 5 seconds
            // before releasing it and deleting the folders with their contents.
            if (!_process.HasExited)
            {
                _process.Kill();
                _process.WaitForExit(5000);
            }
            _process.Dispose();
            Directory.Delete(_root, true);
        }
    }

    /// <summary>
    /// xUnit builds one WebServicesStandIn for all classes in the Licence collection and disposes
    /// it after the last of them.
    /// </summary>
    [CollectionDefinition("Licence")]
    public class LicenceCollection : ICollectionFixture<WebServicesStandIn>
    {
    }
}
