/*
 * Holds an XML document and a response message id. Each read of sm_xmlDocumentAsStream builds a
 * new memory stream from the document's inner XML, and it throws NullReferenceException if no
 * document is set.
 */
namespace SocialMap.Connector.Osci.Controller
{
        struct SM_ControllerReadCommand
        {
            public System.Xml.XmlDocument sm_xmlDocument
            {
                get;
                set;
            }
            public string sm_responseMessageId
            {
                get;
                set;
            }
            public System.IO.Stream sm_xmlDocumentAsStream
            {
                get
                {
                    return CALDARIX.Functions.StringFunctions.convertStringToMemoryStream(sm_xmlDocument.InnerXml);
                }
            }
        }
}
