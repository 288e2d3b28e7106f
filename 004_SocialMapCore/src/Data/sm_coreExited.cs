namespace SocialMap.Core.Data
{
    /// <summary> 
    /// Represents the method that will handle the Exit event of this library.
    /// </summary>
    /// <param name="reason">Specifies the reason of closing this library.</param>
    public delegate void sm_coreExited(Core.Data.Enum_CoreExitReasons reason);
}
