using System;

namespace SocialMap.SocialMapPerspective2.Controls.Maincontrols
{
    /// <summary>
    /// Soll der Aufruf mit Scrolling-Offset oder ohne Scrolling-Offset vorgenommen werden.
    /// </summary>
    [Flags()]
    public enum SM_LocationPoint : byte
    {

        /// <summary>
        /// unter Berücksichtigung des Scrolling-Offset
        /// </summary>
        WithScrollPosition = 0x1,

        /// <summary>
        /// Linke obere Ecke vom Bild
        /// </summary>
        ImageStartLocation = 0x2,

        /// <summary>
        /// Linke obere Ecke vom Text
        /// </summary>
        TopTextLocation = 0x4,

        /// <summary>
        /// Linke obere Ecke vom gesamten Control
        /// </summary>
        ControlStartLocation = 0x8,

        /// <summary>
        /// Mittelpunkt des Bildes
        /// </summary>
        ImageCenterLocation = 0x10,
    }
}
