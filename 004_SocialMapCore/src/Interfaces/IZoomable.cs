namespace SocialMap.Core.Interfaces
{
    /// <summary>
    /// Controls die von diesem Interface erben sind "Größenveränderbar"
    /// Zum vergrössern und verkleinern der Dargestellten Oberfläche
    /// </summary>
    public interface IZoomable
    {
        /// <summary>
        /// Diese Funktion wird vom Parent Control gerufen jeder Zoom besitzt daher einen Ratio 
        /// [0..1] verkleinert 
        /// </summary>
        /// <param name="ratio">Ratio des Zooms also der größenfaktor</param>
        void sm_zoom(float ratio);
        /// <summary>
        /// Undoes every earlier sm_zoom call and puts the view back to its default size, whatever
        /// ratio was last applied.
        /// </summary>
        void sm_resetToDefault();
    }
}
