/*
 * Exposes a license identifier string and a read-only checkLicense flag.
 */
namespace CALDARIX.Interfaces
{
    public interface ILicenceable
    {
        // Properties
        string licenseIdentifier { get; }

        bool checkLicense { get; }
    }

}
