using System;
using System.IO;
using System.Threading;
using SocialMap.Core.Functions;
using Xunit;

namespace SocialMap.Tests.Licence
{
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
            SM_Functions.sendExceptionMail("<p>NullReferenceException 4712</p>", "userhash4712");

            Assert.Contains("application: SocialMap; user: anonymous", waitForReport("4711"));
            Assert.Contains("user: userhash4712", waitForReport("4712"));
        }

        private string waitForReport(string mark)
        {
            DateTime end = DateTime.Now.AddSeconds(20);
            while (DateTime.Now < end)
            {
                foreach (string file in Directory.GetFiles(_standIn.reports))
                {
                    string report = File.ReadAllText(file);
                    if (report.Contains("NullReferenceException " + mark))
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
