using SocialMap.SocialMapPerspective2.Models;

namespace SocialMap.SocialMapPerspective2.Exporter
{
    /// <summary>
    /// Raised when the image exporter needs a named pipe, with the details passed in e.
    /// </summary>
    public delegate void SM_ImageExporterNamePipeNeeded(SM_SocialMapImageExporter sender, SM_NamedPipeEventArgs e);
}
