/*
 * Release license owners; LicenseHandler.sm_licenseEditable is true only when the release's owner
 * is Empty.
 */
namespace SocialMap.Core.Functions.Registration
{
	internal enum SM_LicenseOwners
	{
	    LANREDEX14Plus,

	    ECase,
		
		Empty,
		
	}
}
