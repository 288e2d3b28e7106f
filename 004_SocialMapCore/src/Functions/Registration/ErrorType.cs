namespace SocialMap.Core.Functions.Registration
{
	/// <summary>
	/// The status codes of the licence server's answers (item "status").
	/// </summary>
	public enum ErrorType
	{
		unknown = -1,

		ok = 0,

		serialNoLegalNotFound = 1,

		serialNoLegalNumberFound = 2,

		clientToLate = 3
	}
}
