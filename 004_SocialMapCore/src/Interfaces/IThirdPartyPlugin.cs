namespace SocialMap.Core.Interfaces
{
   /// <summary>
    /// Interface zwischen Sozialmap und externen Systemen
   /// </summary>
    public interface IThirdPartyPlugin
    {
        /// <summary>
        /// Name and info text of the external system this plugin links to.
        /// </summary>
        string sm_getThirdPartyName();
        string sm_getThirdPartyInfo();

    }
}
