// Part of the stand-in for the program's web services (see Program.cs): reads a SOAP 1.1 request
// and writes the answers in the two forms the proxies of SocialMap.Core expect, RPC/encoded
// (SimpleService) and document/literal (AvailableCheck, Updates, MailSender).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

namespace SocialMap.Stubs.WebServices
{
    internal sealed class SoapRequest
    {
        private const string SOAP = "http://schemas.xmlsoap.org/soap/envelope/";
        private const string ENCODING = "http://schemas.xmlsoap.org/soap/encoding/";
        private const string XSI = "http://www.w3.org/2001/XMLSchema-instance";
        private const string XSD = "http://www.w3.org/2001/XMLSchema";

        private readonly Dictionary<string, string> _parameters = new Dictionary<string, string>();

        /// <summary>
        /// The operation: the name of the first element in the body.
        /// </summary>
        public string operation { get; private set; }

        /// <summary>
        /// The value of a parameter element of the operation, null if it is missing or nil.
        /// </summary>
        public string get(string name)
        {
            string value;
            return _parameters.TryGetValue(name, out value) ? value : null;
        }

        public static SoapRequest read(Stream stream)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(stream);
            XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("soap", SOAP);
            XmlNode body = doc.SelectSingleNode("/soap:Envelope/soap:Body", ns);
            if (body == null)
            {
                throw new InvalidDataException("no SOAP body");
            }

            SoapRequest request = new SoapRequest();
            foreach (XmlNode call in body.ChildNodes)
            {
                if (call.NodeType != XmlNodeType.Element)
                {
                    continue;
                }
                request.operation = call.LocalName;
                foreach (XmlNode parameter in call.ChildNodes)
                {
                    if (parameter.NodeType != XmlNodeType.Element)
                    {
                        continue;
                    }
                    XmlAttribute nil = parameter.Attributes["nil", XSI];
                    request._parameters[parameter.LocalName] = (nil != null && nil.Value == "true") ? null : parameter.InnerText;
                }
                break;
            }
            if (request.operation == null)
            {
                throw new InvalidDataException("no operation in the SOAP body");
            }
            return request;
        }

        /// <summary>
        /// An RPC/encoded answer: operation + "Response" holding one string part "return".
        /// </summary>
        public static string rpcAnswer(string operation, string serviceNamespace, string value)
        {
            return envelope(delegate(XmlWriter w)
            {
                w.WriteAttributeString("soap", "encodingStyle", SOAP, ENCODING);
                w.WriteStartElement("tns", operation + "Response", serviceNamespace);
                w.WriteStartElement("return");
                w.WriteAttributeString("xsi", "type", XSI, "xsd:string");
                w.WriteString(value ?? string.Empty);
                w.WriteEndElement();
                w.WriteEndElement();
            });
        }

        /// <summary>
        /// A document/literal answer: operation + "Response" holding operation + "Result". A null
        /// result is left out; a result with parts gets one element per part.
        /// </summary>
        public static string literalAnswer(string operation, string serviceNamespace, object result)
        {
            return envelope(delegate(XmlWriter w)
            {
                w.WriteStartElement(operation + "Response", serviceNamespace);
                if (result is IDictionary<string, string>)
                {
                    w.WriteStartElement(operation + "Result", serviceNamespace);
                    foreach (KeyValuePair<string, string> part in (IDictionary<string, string>)result)
                    {
                        w.WriteElementString(part.Key, serviceNamespace, part.Value);
                    }
                    w.WriteEndElement();
                }
                else if (result is bool)
                {
                    w.WriteElementString(operation + "Result", serviceNamespace, XmlConvert.ToString((bool)result));
                }
                else if (result != null)
                {
                    w.WriteElementString(operation + "Result", serviceNamespace, result.ToString());
                }
                w.WriteEndElement();
            });
        }

        public static string fault(string message)
        {
            return envelope(delegate(XmlWriter w)
            {
                w.WriteStartElement("soap", "Fault", SOAP);
                w.WriteElementString("faultcode", "soap:Server");
                w.WriteElementString("faultstring", message);
                w.WriteEndElement();
            });
        }

        private static string envelope(Action<XmlWriter> body)
        {
            StringBuilder text = new StringBuilder();
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.OmitXmlDeclaration = true;
            using (XmlWriter w = XmlWriter.Create(text, settings))
            {
                w.WriteStartElement("soap", "Envelope", SOAP);
                w.WriteAttributeString("xmlns", "xsi", null, XSI);
                w.WriteAttributeString("xmlns", "xsd", null, XSD);
                w.WriteStartElement("soap", "Body", SOAP);
                body(w);
                w.WriteEndElement();
                w.WriteEndElement();
            }
            return text.ToString();
        }
    }
}
