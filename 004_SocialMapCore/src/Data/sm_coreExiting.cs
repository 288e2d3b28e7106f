namespace SocialMap.Core.Data
{
    /// <summary> 
    /// Represents the method that will handle the Exiting event of this library.
    /// </summary>
    /// <param name="reason">Specifies the reason of closing this library.</param>
    public delegate void sm_coreExiting(Core.Data.Enum_CoreExitReasons reason);
}
