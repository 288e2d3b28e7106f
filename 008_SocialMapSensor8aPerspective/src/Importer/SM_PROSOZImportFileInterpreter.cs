using System.Xml;
using System.Xml.Serialization;
using Prosoz.SocialMap.Fall;

namespace SocialMap.SocialMapPerspective2.Importer
{
    /// <summary>
    /// Liest eine PROSOZ 14plus Startdatei (costart) in das Modell der Falldaten.
    /// </summary>
    public class SM_PROSOZImportFileInterpreter
    {
        /// <param name="file">the path to the PROSOZ start file</param>
        public SM_PROSOZImportFileInterpreter(string file)
        {
            using (XmlReader xRead = XmlReader.Create(file, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null }))
            {
                FallDaten = (SocialMapFallDaten)new XmlSerializer(typeof(SocialMapFallDaten)).Deserialize(xRead);
            }
        }

        #region properties

        /// <summary>
        /// die Falldaten der Datei
        /// </summary>
        public SocialMapFallDaten FallDaten { get; private set; }

        #endregion
    }
}
