/*
 * Exposes a single read-write SM_Data property named sm_data.
 */
using SocialMap.Core.Data;
namespace SocialMap.Core.Interfaces
{
	public interface ICore
	{
		SM_Data sm_data
		{
			get;
			set;
		}
	}
}
