namespace SocialMap.Core.Interfaces.Connector {
    /// <summary>
    /// Extra contract for file-based connectors; it supplies the file dialog filter and the default
    /// file extension.
    /// </summary>
    public interface IDataConnectorFile {
        /// <summary>
        /// Gibt den Filenamenfilter zurück z.B. XML Datein und KFZ Datein (*.xml;*.kfz)
        /// </summary>
        string sm_flatFileExtensionFilter { get; }
        /// <summary>
        /// Gibt die Endung der Datei zurück
        /// z.B. kfz
        /// </summary>
        string sm_flatFileExtension { get; }

    }
   
}
