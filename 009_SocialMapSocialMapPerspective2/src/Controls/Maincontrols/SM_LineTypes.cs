
namespace SocialMap.SocialMapPerspective2.Controls.Maincontrols
{
    /// <summary>
    /// RelationLien Art.
    /// </summary>
    public enum SM_LineTypes
    {

        /// <summary>
        /// Durchgezogene Linie.
        /// </summary>
        Normal,

        /// <summary>
        /// Eine Ecke.
        /// </summary>
        Cornered,

        /// <summary>
        /// Wird Rund gezogen.
        /// </summary>
        ContainerEllipse,

        /// <summary>
        /// Genogram
        /// </summary>
        Genogram,
        /// <summary>
        /// Doppelte Beziehungslinie
        /// </summary>
        Double,
        /// <summary>
        /// Quadruple Beziehungslinie
        /// </summary>
        Quad,

        /// <summary>
        /// Coalition / Kollusionslinie
        /// </summary>
        Coalition
    }
}
