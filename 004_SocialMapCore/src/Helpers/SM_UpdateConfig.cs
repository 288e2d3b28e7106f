/*
 * Keeps a downloaded update's version, installer size in bytes and download start and end times in
 * a small XML file, and reads them back. sm_saveFile writes one child element per value under an
 * "update" root. sm_loadFile accepts the file only if version and size parse, and fills the
 * properties only then. Dates use round-trip form so their DateTimeKind survives saving and
 * loading.
 */
#region

using System;
using System.Globalization;
using System.Xml;

#endregion

namespace SocialMap.Core.Helpers
{
    /// <summary>
    /// Die lokale Beschreibung eines heruntergeladenen Updates (SM_UpdateManager.INSTALLER_CONFIG):
    /// Version und Größe der Installationsdatei, Beginn und Ende des Downloads
    /// </summary>
    public sealed class SM_UpdateConfig
    {
        private const string ROOT = "update";
        private const string VERSION = "version";
        private const string SIZE = "size";
        private const string DOWNLOAD_START = "downloadstart";
        private const string DOWNLOAD_END = "downloadend";

        /// <summary>
        /// Die Version des Updates
        /// </summary>
        public Version sm_version { get; set; }

        /// <summary>
        /// Die Größe der Installationsdatei in Bytes
        /// </summary>
        public long sm_size { get; set; }

        /// <summary>
        /// Beginn des Downloads
        /// </summary>
        public DateTime sm_downloadStart { get; set; }

        /// <summary>
        /// Ende des Downloads
        /// </summary>
        public DateTime sm_downloadEnd { get; set; }

        /// <summary>
        /// Liest die Datei
        /// </summary>
        /// <returns>true wenn sie Version und Größe enthält</returns>
        public bool sm_loadFile(string file)
        {
            XmlDocument doc = new XmlDocument();
            // XmlDocument.Load throws on a missing file or malformed XML, and this method does not
            // catch it.
            doc.Load(file);
            XmlElement root = doc.DocumentElement;

            Version version;
            long size;
            // Both version and size must be present and parsable, and size is read with the
            // invariant culture so the same digits parse on any locale. On failure nothing is
            // assigned, so the previous property values remain.
            if (root[VERSION] == null || !Version.TryParse(root[VERSION].InnerText, out version) ||
                root[SIZE] == null || !long.TryParse(root[SIZE].InnerText, NumberStyles.Integer, CultureInfo.InvariantCulture, out size))
            {
                return false;
            }
            sm_version = version;
            sm_size = size;
            sm_downloadStart = sm_getDate(root, DOWNLOAD_START);
            sm_downloadEnd = sm_getDate(root, DOWNLOAD_END);
            return true;
        }

        /// <summary>
        /// Schreibt die Datei
        /// </summary>
        public void sm_saveFile(string file)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement(ROOT);
            doc.AppendChild(root);
            // A null version is written as an empty element, and sm_loadFile then returns false
            // for that file.
            sm_add(root, VERSION, sm_version == null ? string.Empty : sm_version.ToString());
            sm_add(root, SIZE, sm_size.ToString(CultureInfo.InvariantCulture));
            sm_add(root, DOWNLOAD_START, XmlConvert.ToString(sm_downloadStart, XmlDateTimeSerializationMode.RoundtripKind));
            sm_add(root, DOWNLOAD_END, XmlConvert.ToString(sm_downloadEnd, XmlDateTimeSerializationMode.RoundtripKind));
            doc.Save(file);
        }

        private static void sm_add(XmlElement root, string name, string value)
        {
            // The element is created from the root's own document because a node can only be
            // appended within the document that created it.
            XmlElement element = root.OwnerDocument.CreateElement(name);
            element.InnerText = value;
            root.AppendChild(element);
        }

        private static DateTime sm_getDate(XmlElement root, string name)
        {
            // A missing or empty date yields DateTime.MinValue, so a file without dates still
            // loads.
            if (root[name] == null || string.IsNullOrEmpty(root[name].InnerText))
            {
                return DateTime.MinValue;
            }
            return XmlConvert.ToDateTime(root[name].InnerText, XmlDateTimeSerializationMode.RoundtripKind);
        }
    }
}
