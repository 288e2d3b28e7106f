// Stand-in for the exception report receiver (service MailSender of SocialMap.Core). It stores
// each report it is sent as a file in the folder it is given: report-<time>-<id>.html, the HTML
// of the report after a comment naming the application and the user hash (none when anonymous).
using System;
using System.IO;
using System.Text;

namespace SocialMap.Stubs.WebServices
{
    internal sealed class ReportReceiver
    {
        private const string NAMESPACE = "http://vendor.example/webservices/";

        private readonly string _folder;

        public ReportReceiver(string folder)
        {
            _folder = folder;
        }

        public string answer(SoapRequest request)
        {
            switch (request.operation)
            {
                case "sendPersonal":
                    return SoapRequest.literalAnswer(request.operation, NAMESPACE, store(request.get("htmlContent"), request.get("userHash"), request.get("application")));
                case "sendAnonym":
                    return SoapRequest.literalAnswer(request.operation, NAMESPACE, store(request.get("htmlContent"), null, request.get("application")));
                default:
                    throw new InvalidOperationException("unknown operation " + request.operation);
            }
        }

        private bool store(string html, string userHash, string application)
        {
            if (string.IsNullOrEmpty(html))
            {
                return false;
            }
            Directory.CreateDirectory(_folder);
            string name = string.Format("report-{0:yyyyMMdd-HHmmss-fff}-{1:N}.html", DateTime.Now, Guid.NewGuid());
            string header = string.Format("<!-- application: {0}; user: {1} -->", application, userHash ?? "anonymous");
            File.WriteAllText(Path.Combine(_folder, name), header + Environment.NewLine + html, new UTF8Encoding(false));
            Console.WriteLine("report stored: " + name);
            return true;
        }
    }
}
