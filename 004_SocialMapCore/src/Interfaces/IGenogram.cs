/*
 * Exposes a single read-write SM_ViewStyles property named sm_viewStyle.
 */
namespace SocialMap.Core.Interfaces
{
	public interface IGenogram
	{
		SM_ViewStyles sm_viewStyle
		{
			get;
			set;
		}
	}
}
