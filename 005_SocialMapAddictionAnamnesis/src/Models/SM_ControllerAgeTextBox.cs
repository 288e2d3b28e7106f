/*
 * Holds an age number and a text, read from and written as a small XML fragment. sm_load trims the
 * input and hands it to sm_xmlParse, which fills both fields. sm_getXmlText writes them back as an
 * agetextbox root wrapping a value element, so its output loads again through the first-child
 * branch.
 */
using System;
using System.Text;
using System.Xml;

namespace SocialMap.AddictionAnamnesis.Models
{
    public class SM_ControllerAgeTextBox
    {
        private string _sm_text = string.Empty;
        /// <summary>
        /// Stays -1 until a parse has run, since only sm_xmlParse changes it outside the setter.
        /// </summary>
        private int _sm_age = -1;
        public SM_ControllerAgeTextBox(object value)
        {
            sm_load(value);
        }

        public SM_ControllerAgeTextBox()
        { }

        /// <summary>
        /// Get Or Set the Text
        /// </summary>
        public string sm_text
        {
            get { return this._sm_text; }
            set { this._sm_text = value; }
        }

        /// <summary>
        /// Get Or Set the Age
        /// </summary>
        public int sm_age
        {
            get { return this._sm_age; }
            set { this._sm_age = value; }
        }

        /// <summary>
        /// XML Reading
        /// </summary>
        private void sm_xmlParse(string xmlString)
        {
            if (!string.IsNullOrEmpty(xmlString))
            {
                // Any input of five characters or fewer is skipped and leaves both fields as they
                // were.
                if (xmlString.Length > 5)
                {
                    XmlDocument xmlDocument = new XmlDocument();
                    xmlDocument.XmlResolver = null;
                    xmlDocument.LoadXml(xmlString);
                    XmlNode xmlNode;
                    // An age attribute on the root means the root itself carries the data;
                    // otherwise the first child does, as in the layout sm_getXmlText writes.
                    if (xmlDocument.DocumentElement.Attributes["age"] != null)
                    {
                        xmlNode = xmlDocument.DocumentElement;
                    }
                    else
                    {
                        xmlNode = xmlDocument.DocumentElement.FirstChild;
                    }
                    if (xmlNode != null)
                    {
                        if (xmlNode.Attributes["age"] != null)
                        {
                            XmlAttribute xmlAttribute = xmlNode.Attributes["age"];
                            if (xmlAttribute != null)
                            {
                                if (!string.IsNullOrEmpty(xmlAttribute.InnerXml))
                                {
                                    // A failed TryParse, as for age="x", ends with age 0.
                                    if (!int.TryParse(xmlAttribute.InnerText, out this._sm_age)) sm_age = 0;
                                }
                                else
                                {
                                    this._sm_age = 0;
                                }
                                xmlAttribute = null;
                            }
                            else
                            {
                                this._sm_age = 0;
                            }
                        }
                        else
                        {
                            this._sm_age = 0;
                        }
                        // An empty body keeps the earlier text instead of clearing it.
                        if (!string.IsNullOrEmpty(xmlNode.InnerText)) this.sm_text = xmlNode.InnerText;
                    }
                    xmlDocument = null;
                    xmlNode = null;
                }
            }
        }

        /// <summary>
        /// Load de Value and parse the XML
        /// </summary>
        public void sm_load(object value)
        {
            // Null or a database null is ignored, so the current values stay.
            if (value == null || value == DBNull.Value) return;
            sm_xmlParse(value.ToString().Trim());
        }

        /// <summary>
        /// Return the XmlText From Class
        /// </summary>
        public string sm_getXmlText()
        {
            StringBuilder xmlDocument = new StringBuilder();
            XmlWriter xmlWriter = XmlWriter.Create(xmlDocument);
            xmlWriter.WriteStartElement("agetextbox");
            xmlWriter.WriteStartElement("value");
            // For age 42 and text " abc " the output body is <agetextbox><value
            // age="42">abc</value></agetextbox>.
            xmlWriter.WriteAttributeString("age", sm_age.ToString());
            xmlWriter.WriteValue(sm_text.Trim());
            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndElement();
            xmlWriter.Flush();
            // The builder holds the complete text only after Flush and Close.
            xmlWriter.Close();
            xmlWriter = null;
            return xmlDocument.ToString();
        }
    }
}
