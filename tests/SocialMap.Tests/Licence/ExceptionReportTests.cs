/*
 * Checks that exception reports reach the WebServicesStandIn receiver, both when they are sent
 * directly through SM_Functions.sendExceptionMail and when they are sent from the exception window
 * with a user's description. Reports arrive asynchronously as files in the fixture's reports
 * folder, so each test polls it with waitForReport for a mark that only its own report contains.
 * The folder is shared by the whole Licence collection and reports pile up in it, so every mark
 * uses a different number.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SocialMap.Core.Controls.Dialogs;
using SocialMap.Core.Functions;
using Xunit;

namespace SocialMap.Tests.Licence
{
    /// <summary>
    /// Joining the Licence collection hands in the one shared WebServicesStandIn and keeps these
    /// tests from running at the same time as the other licence tests.
    /// </summary>
    [Collection("Licence")]
    public class ExceptionReportTests
    {
        private readonly WebServicesStandIn _standIn;

        public ExceptionReportTests(WebServicesStandIn standIn)
        {
            _standIn = standIn;
        }

        [Fact]
        public void ExceptionReportsReachTheReceiver()
        {
            SM_Functions.sendExceptionMail("<p>NullReferenceException 4711</p>");
            // Without a user hash the report is expected to name the anonymous user. With a hash,
            // the report names that hash.
            SM_Functions.sendExceptionMail("<p>NullReferenceException 4712</p>", "userhash4712");

            Assert.Contains("application: SocialMap; user: anonymous", waitForReport("NullReferenceException 4711"));
            Assert.Contains("user: userhash4712", waitForReport("NullReferenceException 4712"));
        }

        [Fact]
        public void TheExceptionWindowSendsTheReportWithTheUsersDescription()
        {
            using (SM_DialogException dialog = new SM_DialogException())
            {
                dialog.sm_exception = new NullReferenceException("4713");
                dialog.Show();
                // Runs the pending window messages so that the controls are laid out before their
                // bounds are compared.
                Application.DoEvents();
                // the user reaches the button only inside the window and not under the text box
                Control send = field<Control>(dialog, "_ButtonSendMailAnonymn");
                Assert.True(dialog.ClientRectangle.Contains(send.Bounds), "the button lies outside the exception window");
                Assert.False(field<Control>(dialog, "_richTextBoxException").Bounds.IntersectsWith(send.Bounds), "the text box covers the button");

                // the description box shows its placeholder, which entering it clears
                typeof(SM_DialogException).GetMethod("EventHandler_ButtonToggleView_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dialog, new object[] { null, EventArgs.Empty });
                TextBox description = field<TextBox>(dialog, "_textBoxUserErrorDescription");
                Assert.NotEqual(string.Empty, description.Text);
                description.Focus();
                // Focus only queues the enter handling, so the messages must run before the
                // cleared text can be seen.
                Application.DoEvents();
                Assert.Equal(string.Empty, description.Text);
                description.Text = "Fall gespeichert";
                // The send handler is called with the button as sender, the same arguments a click
                // would pass.
                typeof(SM_DialogException).GetMethod("EventHandler_ButtonSendMailAnonymn_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dialog, new object[] { send, EventArgs.Empty });
            }
            Assert.Contains("Fall gespeichert", waitForReport("4713"));
        }

        /// <summary>
        /// Finds a private instance field by walking from the runtime type up through its base
        /// types. A DeclaredOnly lookup sees only one class's own fields, so a field declared on a
        /// base form class is found on a later pass. If no class in the chain declares the field,
        /// the method throws MissingFieldException.
        /// </summary>
        private static T field<T>(object owner, string name)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo info = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (info != null)
                {
                    return (T)info.GetValue(owner);
                }
            }
            throw new MissingFieldException(owner.GetType().Name, name);
        }

        /// <summary>
        /// Polls every 200 ms for up to 20 seconds, reads every report file and returns the first
        /// one whose text contains mark. On timeout it returns an empty string, so the caller's
        /// Assert.Contains fails.
        /// </summary>
        private string waitForReport(string mark)
        {
            DateTime end = DateTime.Now.AddSeconds(20);
            while (DateTime.Now < end)
            {
                foreach (string file in Directory.GetFiles(_standIn.reports))
                {
                    string report = File.ReadAllText(file);
                    if (report.Contains(mark))
                    {
                        return report;
                    }
                }
                Thread.Sleep(200);
            }
            return string.Empty;
        }
    }
}
