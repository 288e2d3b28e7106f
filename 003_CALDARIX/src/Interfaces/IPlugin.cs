/*
 * Plugin contract: a name and a minimumCoreVersion of type System.Version.
 */
namespace CALDARIX.Interfaces
{
    using System;

    public interface IPlugin
    {
        // Properties
        Version minimumCoreVersion { get; }

        string name { get; }
    }

}
