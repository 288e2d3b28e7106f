using System.Drawing;

namespace SocialMap.Core.Interfaces
{
    /// <summary>
    /// Für das Zeichnen ist es nicht nötig jedes mal direkt zu 
    /// zeichnen besonders das drucken des Ecomaps ist ein programmatisch-zeichnungstechnisches Prob
    /// Wer diese Schnittstelle erfüllt stellt dem Aufrufer eine Möglichkeit bereit von einem
    /// anderen Programmteil als ein Graphics element hinausgesendet zu werden
    /// </summary>
    public enum SM_ImageableMethod
    {
        /// <summary>
        /// Um ein vollständiger Bild von erfüllenden Klassen zu erhalten
        /// </summary>
        GetImage,
        /// <summary>
        /// Über den Graphic Paket Event Args
        /// </summary>
        DirectDraw
    }
}
