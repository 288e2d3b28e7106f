using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using CALDARIX.Helpers;
using Xunit;

namespace SocialMap.Tests.Perspective.Jobs.Files
{
    /// <summary>
    /// Printing the open case. There is no printer on the test machine, and Mono's printing needs
    /// one for every page setting, so the print path runs up to the framework's print dialog.
    /// </summary>
    public class PrintJobsTests
    {
        [Fact]
        public void PrintWithoutPrinterSaysSoAndOffersThePrintDialog()
        {
            Assert.Empty(PrinterSettings.InstalledPrinters);
            using (PerspectiveSession session = PerspectiveSession.Start())
            {
                session.NewCase("Familie Muster", "A-1");
                session.DropObject(new Point(120, 90));
                session.AnswerMessage(DialogResult.OK);
                session.Answer<Form>(dialog => DialogResult.Cancel);
                session.Click("_ToolStripMenuItem_Project_Print");
                session.AssertNoUnexpectedDialogs();
                Assert.Equal(0, session.sm_pendingAnswers);
                // the message that no printer is set up, then the framework's print dialog
                Assert.EndsWith(Language.GetText("message77"), session.sm_answeredDialogs[1]);
                Assert.StartsWith("DialogForm", session.sm_answeredDialogs[2]);
            }
        }
    }
}
