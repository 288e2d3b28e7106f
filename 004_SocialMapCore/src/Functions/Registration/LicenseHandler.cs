namespace SocialMap.Core.Functions.Registration
{
	public delegate void LicenseTypeChanged(LicenseHandler handler, LicenseTypes newType);

	/// <summary>
	/// Signed byte so the unchecked and unavailable states can be negative while InValid stays
	/// zero.
	/// </summary>
	public enum LicenseTypes : sbyte
	{
		InValid = 0,

		Valid = 1,

		Demo = 99,

		Trial = 100,

		UnChecked = -1,

		UnAvailbale = -2,
	}
}
