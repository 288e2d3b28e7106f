// Stand-in for the licence server (service SimpleService of SocialMap.Core, operations
// requestLicense and licenseReceived). It ALWAYS refuses: every answer carries the status
// "serial number not found" (ErrorType.serialNoLegalNotFound), encrypted with the serial of the
// request the way the registration dialog decrypts it (CryptFunctions.DecryptAES, key = serial).
using System;
using System.Text;
using System.Xml;

namespace SocialMap.Stubs.WebServices
{
    internal sealed class LicenceServer
    {
        private const string NAMESPACE = "http://licensing.example/services";

        /// <summary>
        /// ErrorType.serialNoLegalNotFound
        /// </summary>
        private const int REFUSED = 1;

        public string answer(SoapRequest request)
        {
            string message;
            switch (request.operation)
            {
                case "requestLicense":
                    message = request.get("value");
                    break;
                case "licenseReceived":
                    message = request.get("name");
                    break;
                default:
                    throw new InvalidOperationException("unknown operation " + request.operation);
            }
            string serial = getItem(message, "key") ?? string.Empty;
            string refusal = "<status>" + REFUSED + "</status>";
            return SoapRequest.rpcAnswer(request.operation, NAMESPACE, Convert.ToBase64String(Encoding.UTF8.GetBytes(AnswerCrypter.encrypt(refusal, serial))));
        }

        /// <summary>
        /// An item of a request message: Base64 of a list of XML elements.
        /// </summary>
        private static string getItem(string message, string key)
        {
            if (string.IsNullOrEmpty(message))
            {
                return null;
            }
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<request>" + Encoding.UTF8.GetString(Convert.FromBase64String(message)) + "</request>");
            XmlNode item = doc.DocumentElement[key];
            return item == null ? null : item.InnerText;
        }
    }
}
