using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Prosoz.SocialMap.Fall;

namespace SocialMap.SocialMapPerspective2.Importer
{
    /// <summary>
    /// Erkennt eine PROSOZ 14plus Startdatei (costart): die XML-Serialisierung der Falldaten
    /// (<see cref="SocialMapFallDaten"/>).
    /// </summary>
    public class SM_PROSOZ14plusImporter
    {
        #region properties

        /// <summary>
        /// Full path of the file to import.
        /// </summary>
        public string sm_file { get; set; }

        /// <summary>
        /// True when the file exists and its root element is that of the PROSOZ case data.
        /// </summary>
        public bool sm_isValidFile
        {
            get
            {
                if (String.IsNullOrEmpty(sm_file) || !File.Exists(sm_file))
                {
                    return false;
                }
                using (XmlReader xRead = XmlReader.Create(sm_file, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null }))
                {
                    return new XmlSerializer(typeof(SocialMapFallDaten)).CanDeserialize(xRead);
                }
            }
        }

        #endregion
    }
}
