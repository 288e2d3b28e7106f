using System.Drawing;

namespace SocialMap.Core.Interfaces
{
	public interface IImageable
	{
		/// <summary>
		/// <see cref="Image"/>
		/// </summary>
		Image sm_image
		{
			get;
		}


		/// <summary>
		/// <see cref="Point"/>
		/// </summary>
		Point sm_imageLocation
		{
			get;
		}


		/// <summary>
		/// Draw order ranks images when several are drawn together.
		/// </summary>
		int sm_imageDrawOrder
		{
			get;
		}


		/// <summary>
		/// When false, the image is meant to be skipped during drawing.
		/// </summary>
		bool sm_imageDrawIt
		{
			get;
		}


		/// <summary>
		/// <see cref="SM_ImageableMethod"/>
		/// </summary>
		SM_ImageableMethod sm_imageableMethod
		{
			get;
		}


		/// <summary>
		/// <see cref="Graphics"/>
		/// </summary>
		void sm_directDraw( Graphics g );
	}
}
