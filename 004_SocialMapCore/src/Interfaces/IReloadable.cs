namespace SocialMap.Core.Interfaces
{
    /// <summary>
    /// Jedes Control welches ein neuladen seiner Elemente untersützt sollten das IReloadable Interface implementieren.
    /// </summary>
    public interface IReloadable
    {
        /// <summary>
        /// Führt das Neuladen der Elemente durch
        /// </summary>
        void sm_loadData();

    }
}
