/*
 * Exercises the trial, demo and online-registration paths of LicenseHandler, using the trial file
 * and the registry start counter that WebServicesStandIn.removeTrial clears. The handler is a
 * shared singleton, so each test calls loadLicense to rebuild its state from those stores, and
 * Dispose clears them again after each test. registerWithTestButton plays the user at the
 * registration dialog that registerUser shows: a timer running while registerUser works finds the
 * dialog and presses its test button.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using CALDARIX.Controls.Forms;
using SocialMap.Core.Controls.Dialogs;
using SocialMap.Core.Functions.Registration;
using Xunit;

namespace SocialMap.Tests.Licence
{
    [Collection("Licence")]
    public class LicenceTests : IDisposable
    {
        /// <summary>
        /// Binding flags for reaching the dialogs' private fields and handlers through reflection.
        /// </summary>
        private const BindingFlags PRIVATE = BindingFlags.Instance | BindingFlags.NonPublic;

        /// <summary>the next start (another test's session) begins a fresh trial</summary>
        public void Dispose()
        {
            WebServicesStandIn.removeTrial();
        }

        [Fact]
        public void UnlicensedStartRunsAsTrialWhoseStartsGoDown()
        {
            WebServicesStandIn.removeTrial();
            LicenseHandler licence = LicenseHandler.getInstance;

            licence.loadLicense();
            Assert.False(licence.isRegistered());
            Assert.Equal(LicenseTypes.Trial, licence.licenseType);
            Assert.Equal((byte?)30, licence.availableStarts);
            Assert.True(licence.IsModuleRegistered("OnlineUpdate"));

            // A run with the test button uses up one start, so 30 becomes 29.
            Assert.Equal(RegisterResult.TryOut, registerWithTestButton(licence));
            Assert.Equal((byte?)29, licence.availableStarts);

            // the next start
            licence.loadLicense();
            Assert.Equal(LicenseTypes.Trial, licence.licenseType);
            // The reload still gives 29, which shows the count is stored and not just held in
            // memory; the next run takes it to 28.
            Assert.Equal((byte?)29, licence.availableStarts);
            Assert.Equal(RegisterResult.TryOut, registerWithTestButton(licence));
            Assert.Equal((byte?)28, licence.availableStarts);
        }

        [Fact]
        public void TrialWithoutItsFileOrWithAllStartsUsedRunsAsDemo()
        {
            LicenseHandler licence = LicenseHandler.getInstance;

            WebServicesStandIn.removeTrial();
            licence.loadLicense();
            // The load after removeTrial has begun a trial. Deleting only its file, without the
            // rest of removeTrial, must turn that trial into Demo with no start count and without
            // OnlineUpdate.
            File.Delete(WebServicesStandIn.trialFile);
            licence.loadLicense();
            Assert.Equal(LicenseTypes.Demo, licence.licenseType);
            Assert.Null(licence.availableStarts);
            Assert.False(licence.IsModuleRegistered("OnlineUpdate"));

            WebServicesStandIn.removeTrial();
            SM_TrialHandler trial = new SM_TrialHandler();
            trial.sm_readFile();
            // Calls sm_update once for each allowed start, which uses up every start of the new
            // trial; the next load must then give Demo as well.
            for (int start = 0; start < trial.sm_maxStarts; start++)
            {
                trial.sm_update();
            }
            licence.loadLicense();
            Assert.Equal(LicenseTypes.Demo, licence.licenseType);
            Assert.False(licence.isRegistered());
        }

        [Fact]
        public void OnlineRegistrationIsRefused()
        {
            LicenseHandler licence = LicenseHandler.getInstance;
            licence.loadLicense();

            using (SM_DialogRegistration dialog = new SM_DialogRegistration("registration"))
            {
                setText(dialog, "_textBoxFirstName", "Erika");
                setText(dialog, "_textBoxLastName", "Mustermann");
                setText(dialog, "_textBoxEmail", "erika@sample.example");
                setText(dialog, "_textBoxInstution", "Beratungsstelle");
                setText(dialog, "_textBoxSerialNum1", "abc");
                setText(dialog, "_textBoxSerialNum2", "def");
                setText(dialog, "_textBoxSerialNum3", "ghi");
                setText(dialog, "_textBoxSerialNum4", "jkl");

                // Calls the private online-registration step directly with the fields set above.
                // It must not return OK, and afterwards neither a licence file nor a registration
                // may exist.
                typeof(SM_DialogRegistration).GetMethod("sm_makeInternetRegistration", PRIVATE).Invoke(dialog, null);

                Assert.NotEqual(RegisterResult.OK, dialog.sm_registrationResult);
            }
            Assert.False(licence.existsLicenseFile);
            Assert.False(licence.isRegistered());
        }

        /// <summary>
        /// Sets the text of one of the dialog's private text boxes, found by its field name.
        /// </summary>
        private static void setText(SM_DialogRegistration dialog, string field, string text)
        {
            ((TextBoxCALDARIX)typeof(SM_DialogRegistration).GetField(field, PRIVATE).GetValue(dialog)).Text = text;
        }

        /// <summary>
        /// Runs the registration dialog as the start does and presses its test button once the
        /// dialog shows it; a dialog without it is cancelled.
        /// </summary>
        private static RegisterResult registerWithTestButton(LicenseHandler licence)
        {
            // After this deadline each tick closes any open form that is not the visible
            // registration dialog, so a different window does not keep the test waiting.
            DateTime end = DateTime.Now.AddSeconds(30);
            bool testButtonInside = false;
            // A Windows Forms timer ticks on the UI thread, so it keeps firing while a dialog
            // shown by registerUser runs its own message loop, and it can act on that dialog from
            // inside that loop.
            using (Timer timer = new Timer())
            {
                timer.Interval = 200;
                timer.Tick += (sender, e) =>
                {
                    // Copies OpenForms first, because closing a form while enumerating
                    // Application.OpenForms would change the collection.
                    List<Form> forms = new List<Form>();
                    foreach (Form form in Application.OpenForms)
                    {
                        forms.Add(form);
                    }
                    foreach (Form form in forms)
                    {
                        SM_DialogRegistration dialog = form as SM_DialogRegistration;
                        if (dialog != null && dialog.Visible)
                        {
                            // The timer is stopped before acting, so a single call presses the
                            // button or cancels at most once, even if the dialog stays open for
                            // another tick.
                            timer.Stop();
                            if (dialog.sm_testModeEnable)
                            {
                                // the user reaches the button only inside the dialog's window
                                Control testButton = (Control)typeof(SM_DialogRegistration).GetField("_buttonTestIt", PRIVATE).GetValue(dialog);
                                // The bounds check is recorded here and asserted only after
                                // registerUser returns TryOut, the result the test button leads
                                // to.
                                testButtonInside = dialog.ClientRectangle.Contains(testButton.Bounds);
                                typeof(SM_DialogRegistration).GetMethod("EventHandler_buttonTestIt_Click", PRIVATE).Invoke(dialog, new object[] { dialog, EventArgs.Empty });
                            }
                            else
                            {
                                dialog.Close();
                            }
                            return;
                        }
                        if (DateTime.Now > end)
                        {
                            form.Close();
                        }
                    }
                };
                timer.Start();
                RegisterResult result = licence.registerUser(true, null);
                if (result == RegisterResult.TryOut)
                {
                    Assert.True(testButtonInside, "the test button lies outside the registration dialog");
                }
                return result;
            }
        }
    }
}
