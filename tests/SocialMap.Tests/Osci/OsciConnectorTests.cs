/*
 * Tests the OSCI connector's settings object and its wait dialog. The settings test fills every
 * certificate path, PIN and intermediary address of a station, then breaks one setting at a time.
 * A fresh settings object over the same station must report the station as complete only when
 * nothing was broken. The polling test checks the defaults and which values are kept. The
 * wait-dialog test drives the progress steps and a cancel through private members. A per-instance
 * temporary folder holds the certificate files and is deleted in Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CALDARIX.Helpers;
using SocialMap.Connector.Osci.Controller;
using SocialMap.Connector.Osci.Controls.Dialogs;
using SocialMap.Tests.Perspective.Jobs;
using Xunit;

namespace SocialMap.Tests.Osci
{
    /// <summary>
    /// The parts of the OSCI connector that are built: the station's OSCI settings (certificates,
    /// PINs, intermediary) and the wait dialog of a transfer.
    /// </summary>
    public class OsciConnectorTests : IDisposable
    {
        readonly string _folder = Path.Combine(Path.GetTempPath(), "socialmap-osci-" + Guid.NewGuid());

        public OsciConnectorTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Writes a small file named after the certificate and returns its path; only the file's
        /// existence matters to the settings check.
        /// </summary>
        string Certificate(string name)
        {
            string file = Path.Combine(_folder, name);
            File.WriteAllText(file, name);
            return file;
        }

        /// <summary>
        /// A station is complete with its seven certificate files, the intermediary's address and
        /// both PINs; each one missing makes it incomplete. The settings are kept in the station.
        /// </summary>
        [Fact]
        public void AStationIsCompleteOnlyWithAllCertificatesTheIntermediaryAndBothPins()
        {
            ConnectionFileArgument station = new ConnectionFileArgument();
            SM_OsciConnectionFileArgument osci = new SM_OsciConnectionFileArgument(station);
            // Each of the ten setters breaks exactly one setting. The breaking value is a path to
            // a file that does not exist, an empty string or a null PIN.
            List<Action<SM_OsciConnectionFileArgument>> unset = new List<Action<SM_OsciConnectionFileArgument>>
            {
                a => a.osci_publicSignatureFile = Path.Combine(_folder, "missing.cer"),
                a => a.osci_privateSignatureFile = "",
                a => a.osci_privateSignaturePin = "",
                a => a.osci_publicCipherFile = Path.Combine(_folder, "missing.cer"),
                a => a.osci_privateCipherFile = Path.Combine(_folder, "missing.p12"),
                a => a.osci_privateCipherPin = null,
                a => a.osci_intermediaryAddress = "",
                a => a.osci_intermediaryCipherFile = Path.Combine(_folder, "missing.cer"),
                a => a.osci_recipientCipherFile = Path.Combine(_folder, "missing.cer"),
                a => a.osci_recipientSignatureFile = Path.Combine(_folder, "missing.cer"),
            };
            // Pass -1 leaves everything set; passes 0 to 9 each apply one setter from the list.
            for (int missing = -1; missing < unset.Count; missing++)
            {
                // All values are set again on every pass, so exactly one setting is broken per
                // pass.
                osci.osci_publicSignatureFile = Certificate("own-signature.cer");
                osci.osci_privateSignatureFile = Certificate("own-signature.p12");
                osci.osci_privateSignaturePin = "1234";
                osci.osci_publicCipherFile = Certificate("own-cipher.cer");
                osci.osci_privateCipherFile = Certificate("own-cipher.p12");
                osci.osci_privateCipherPin = "5678";
                osci.osci_intermediaryAddress = "http://localhost:8080/osci-manager-entry/externalentry";
                osci.osci_intermediaryCipherFile = Certificate("intermediary-cipher.cer");
                osci.osci_recipientCipherFile = Certificate("recipient-cipher.cer");
                osci.osci_recipientSignatureFile = Certificate("recipient-signature.cer");
                if (missing >= 0)
                {
                    unset[missing](osci);
                }

                // A new settings object built over the same station reads the values back, which
                // shows they were stored in the station. The message names the pass that failed.
                Assert.True((missing < 0) == new SM_OsciConnectionFileArgument(station).IsComplette, "missing " + missing);
            }
        }

        /// <summary>
        /// Missing or negative polling values read as the defaults (every second, 35 s timeout);
        /// zero is kept.
        /// </summary>
        [Fact]
        public void PollingFallsBackToTheDefaultsWhenUnsetOrNegative()
        {
            SM_OsciConnectionFileArgument osci = new SM_OsciConnectionFileArgument(new ConnectionFileArgument());
            Assert.Equal(1, osci.cache_PollingInterval);
            Assert.Equal(SM_OsciConnectionFileArgument.DEFAULT_POLLING_TIMEOUT, osci.cache_PollingTimeout);

            // A negative interval falls back to 1, while a zero timeout is kept as zero.
            osci.cache_PollingInterval = -5;
            osci.cache_PollingTimeout = 0;
            Assert.Equal(1, osci.cache_PollingInterval);
            Assert.Equal(0, osci.cache_PollingTimeout);
        }

        /// <summary>
        /// The wait dialog follows the transfer's steps until the user cancels; from then on it
        /// tells the transfer to stop and takes no more steps.
        /// </summary>
        [Fact]
        public void TheWaitDialogFollowsTheStepsUntilTheUserCancels()
        {
            SM_DialogWait dialog = new SM_DialogWait();
            try
            {
                // The dialog is shown before it is driven, so its controls have been created.
                dialog.Show();
                // The progress bar is private, so it is read by reflection through the session
                // helper.
                DevComponents.DotNetBar.Controls.ProgressBarX progress = PerspectiveSession.Field<DevComponents.DotNetBar.Controls.ProgressBarX>(dialog, "_progressBar");

                // sm_start(3, null) sets up three steps and, like sm_step, returns the dialog
                // itself while the transfer may go on.
                Assert.Same(dialog, dialog.sm_start(3, null));
                Assert.Same(dialog, dialog.sm_step());
                Assert.Equal(1, progress.Value);
                Assert.False(dialog.sm_isAborting);

                // The cancel click handler is called directly, in place of a real button press.
                PerspectiveSession.Invoke(dialog, "EventHandler_ButtonCancel_Click", dialog, EventArgs.Empty);

                Assert.True(dialog.sm_isAborting);
                // Once aborting, sm_step and sm_end return null, which tells the caller to stop;
                // the progress value stays at 1.
                Assert.Null(dialog.sm_step());
                Assert.Null(dialog.sm_end(null));
                Assert.Equal(1, progress.Value);
            }
            finally
            {
                // The dialog is disposed in finally so its window is released even when an
                // assertion fails.
                dialog.Dispose();
            }
        }
    }
}
