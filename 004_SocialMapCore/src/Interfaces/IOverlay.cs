using System.Windows.Forms;

namespace SocialMap.Core.Interfaces
{
	/// <summary>
	/// An Interface to identify overlayable controls.
	/// </summary>
	public interface IOverlay
	{
		/// <summary>
		/// Called with the control the pointer has moved over.
		/// </summary>
		void sm_onOverlayEnter( Control ControlOver );


		/// <summary>
		/// Called with the control the pointer has left.
		/// </summary>
		void sm_onOverLayLost( Control ControlAway );


		void sm_onMouseUp( );
	}
}
