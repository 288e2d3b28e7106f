/*
 * Checks SM_UpdateManager against the update description that the WebServicesStandIn serves from
 * its updates folder. The same version must count as up to date, a newer one as available, and
 * SM_DialogUpdateLoader must then download the offered installer byte for byte. offer rewrites
 * update.xml before each check, so sm_check reads whichever version was written last.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Windows.Forms;
using SocialMap.Core.Controls.Dialogs;
using SocialMap.Core.Controls.Window;
using SocialMap.Core.Functions;
using SocialMap.Core.Helpers;
using SocialMap.Core.WebServices.AvailableCheck;
using Xunit;

namespace SocialMap.Tests.Licence
{
    [Collection("Licence")]
    public class UpdateCheckTests
    {
        private readonly WebServicesStandIn _standIn;

        public UpdateCheckTests(WebServicesStandIn standIn)
        {
            _standIn = standIn;
        }

        [Fact]
        public void UpdateCheckFindsTheNewerVersionOnlyWhenOfferedAndItsFileDownloads()
        {
            Version current = SM_Application.version;
            Version newer = new Version(current.Major + 1, 0, 0, 0);

            SM_UpdateManager manager = new SM_UpdateManager();
            // the manager asks its window only for the licence; the window itself is not built
            manager.sm_window = (SM_Window)FormatterServices.GetUninitializedObject(typeof(SM_Window));
            // The object's constructor never ran, so its finalizer is suppressed to keep it from
            // running on fields that were never set.
            GC.SuppressFinalize(manager.sm_window);
            // The checks start without the manager's configuration file.
            manager.sm_deleteConfigFile();

            using (AvailableCheck checker = new AvailableCheck())
            {
                Assert.True(checker.isAvailable());
            }

            offer(current);
            Assert.Equal(SM_UpdateStates.AllreadyUpToDate, manager.sm_check());

            offer(newer);
            Assert.Equal(SM_UpdateStates.NewVersionAvailable, manager.sm_check());
            Assert.Equal(newer, new Version(manager.sm_updateOnlineData.version));

            // Yes to the offer: the download dialog fetches the file beside the description
            byte[] installer = new byte[200000];
            // A fixed seed gives the same 200000 bytes on every run. The file name matches the one
            // named in the url that offer writes.
            new Random(4711).NextBytes(installer);
            File.WriteAllBytes(Path.Combine(_standIn.updates, "socialmal_update.exe"), installer);
            string target = Path.Combine(_standIn.updates, "downloaded.exe");
            using (SM_DialogUpdateLoader loader = new SM_DialogUpdateLoader())
            {
                loader.sm_updateData = manager.sm_updateOnlineData;
                loader.sm_downloadLocalFile = target;
                // ShowDialog returns only when the loader closes, so the size and file checks see
                // the finished download.
                Assert.Equal(DialogResult.OK, loader.ShowDialog());
                Assert.Equal(installer.Length, loader.sm_downloadSize);
            }
            Assert.Equal(installer, File.ReadAllBytes(target));
        }

        /// <summary>
        /// Writes the single update entry for this application's name with the given version.
        /// </summary>
        private void offer(Version version)
        {
            File.WriteAllText(Path.Combine(_standIn.updates, "update.xml"), string.Format(
                "<update application=\"{0}\" version=\"{1}\" url=\"http://localhost:48170/socialmal_update.exe\" />",
                SM_Application.Name, version));
        }
    }
}
