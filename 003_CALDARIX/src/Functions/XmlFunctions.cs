#region UsingDirectives

using System.Windows.Forms;
using System.Data;
using System.Xml;
using System.Xml.Schema;
#endregion

namespace CALDARIX.Functions
{
    public class XmlFunctions
    {
        protected XmlFunctions() { }
        /// <summary>
        /// validates if the xml text is valid
        /// </summary>
        /// <param name="text">The text to validate</param>
        /// <returns>true if the text is valid</returns>
        public static bool isValidXhtml(string text)
        {
            // Only error-severity events count, and each event overwrites the flag, so a warning
            // after an error resets it to valid.
            bool errored = false;

            // The text is parsed as an element fragment with no DTD or namespace context. Setting
            // the resolver to null stops external resources from being fetched.
            XmlValidatingReader reader = new XmlValidatingReader(text, XmlNodeType.Element, new XmlParserContext(null, new XmlNamespaceManager(new NameTable()), null, XmlSpace.None));
            reader.XmlResolver = null;

            reader.ValidationEventHandler += (object sender, ValidationEventArgs e) =>
                {
                    errored = e.Severity == XmlSeverityType.Error;
                };

            try
            {
                while (reader.Read()) ;
            }
            catch (XmlException)
            {
                errored = true;
            }
            finally
            {
                reader.Close();
            }
            reader = null;
            return !errored;
        }

        /// <summary>
        /// fills the dataset with the content of the xmldocument
        /// </summary>
        /// <param name="xmlDocument">The xmldocument to load from</param>
        /// <param name="dataset">The dataset to fill</param>
        public static void fillDataSet(XmlDocument xmlDocument, DataSet dataset)
        {
            // Nothing happens if either argument is null.
            if (dataset != null && xmlDocument != null)
            {
                dataset.ReadXml(new XmlNodeReader(xmlDocument));
            }
        }

        /// <summary>
        /// Removes all xml/html tags from the text
        /// </summary>
        /// <param name="text">the text to process</param>
        /// <returns>The text without xml/html tags</returns>
        public static string stripHtml(string text)
        {
            return StringFunctions.stripHtml(text);
        }

        /// <summary>
        /// Returns true if the text contains xml tags
        /// </summary>
        /// <param name="Text"></param>
        /// <param name="CheckIfStartAndEndTag"></param>
        /// <returns></returns>
        public static bool containsXml(string Text, bool CheckIfStartAndEndTag = false)
        {
            return StringFunctions.containsXml(Text, CheckIfStartAndEndTag);
        }
    }
}
