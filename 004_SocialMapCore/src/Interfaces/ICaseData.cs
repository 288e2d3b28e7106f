/*
 * Exposes a readable and writable case guid and history guid, both as strings.
 */
namespace SocialMap.Core.Interfaces
{
	public interface ICaseData
	{
		string sm_historyGuid {
			get;
			set;
		}

		string sm_caseGuid {
			get;
			set;
		}
	}
}
