using CALDARIX.Interfaces;
namespace SocialMap.Core.Data
{
    /// <summary>
    /// Represents the method that will handle the viewing settings changedevent of a presenter. 
    /// </summary>
    public delegate void SM_UserSettingsChanged(string parametername, IPlugin plugin);
}
