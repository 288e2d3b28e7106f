/*
 * Collects the settings for exporting a tab page as an image: what to draw, colours, title, font,
 * logo and the source tab page. The two watermark setters keep their flags opposite to each other.
 * Assigning sm_tabpage seeds the title font and title text if they are still unset.
 * sm_getDrawableControls gathers the tab page and its direct IImageable children in draw order.
 * sm_drawTabPageIcon depends on the tab page, its icon and sm_drawTitle.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;

using SocialMap.Core.Interfaces;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts;

namespace SocialMap.SocialMapPerspective2.Models
{
	public class SM_ImageExportInformation
	{
		#region PARAMS
		string _sm_caseName = string.Empty;
		bool _sm_drawApplicationNameAsWaterMark = true;
		bool _sm_drawApplicationImageAsWaterMark = false;
		bool _sm_drawRelations = true;
		Color _sm_drawBackcolor = Color.White;
		bool _sm_drawBorder = true;
		bool _sm_drawObjectGroups = true;
		string _sm_applicationName = string.Empty;
		/// <summary>
		/// Stays DateTime.MinValue until a caller sets it.
		/// </summary>
		DateTime _sm_historySaveDate;
		float _sm_curveTension = 0.1f;
		bool _sm_drawTabPageIcon = true;
		bool _sm_drawCreationDate = true;
		bool _sm_isCaseChanged;
		SM_SocialMapTabPageDraft _sm_tabpage;
		string _sm_userName; 
		/// <summary>
		/// Both border colours are Color.Empty unless set.
		/// </summary>
		Color _sm_borderShadowColor;
		Color _sm_borderColor;
		string _sm_title = string.Empty;
		Font _sm_titleFont;
		bool _sm_drawTitle = true;
		Image _sm_applicationLogo = null; 
		bool _sm_drawObjekts = true;
		bool _sm_drawGenerationLines = true;
		#endregion

		#region PROPERTIES
		public SM_ImageExportInformation() { }
		public string sm_caseName
		{
			get { return _sm_caseName; }
			set { _sm_caseName = value; }
		}

		/// <summary>
		/// Each watermark setter writes the negation into the other flag, so after either setter
		/// exactly one is true; setting this one to false turns the image watermark on.
		/// </summary>
		public bool sm_drawApplicationNameAsWaterMark
		{
			get { return _sm_drawApplicationNameAsWaterMark; }
			set 
			{
				_sm_drawApplicationNameAsWaterMark = value;
				_sm_drawApplicationImageAsWaterMark = !value;
			}
		}

		public bool sm_drawRelations
		{
			get { return _sm_drawRelations; }
			set { _sm_drawRelations = value; }
		}

		public Color sm_drawBackcolor
		{
			get { return _sm_drawBackcolor; }
			set { _sm_drawBackcolor = value; }
		}

		public bool sm_drawBorder
		{
			get { return _sm_drawBorder; }
			set { _sm_drawBorder = value; }
		}

		public bool sm_drawObjectGroups
		{
			get { return _sm_drawObjectGroups; }
			set { _sm_drawObjectGroups = value; }
		}

		public bool sm_drawApplicationImageAsWaterMark
		{
			get { return _sm_drawApplicationImageAsWaterMark; }
			set 
			{
				_sm_drawApplicationImageAsWaterMark = value;
				_sm_drawApplicationNameAsWaterMark = !value; 
			}
		}

		public DateTime sm_historySaveDate
		{
			get { return _sm_historySaveDate; }
			set { _sm_historySaveDate = value; }
		}

		public string sm_applicationName
		{
			get { return _sm_applicationName; }
			set { _sm_applicationName = value; }
		}

		public bool sm_isCaseChanged
		{
			get { return _sm_isCaseChanged; }
			set { _sm_isCaseChanged = value; }
		}

		/// <summary>
		/// Returns an empty list without a tab page. Only direct children are scanned, not nested
		/// controls. The tab page itself is included if it implements IImageable.
		/// </summary>
		public List<IImageable> sm_getDrawableControls()
		{
			List<IImageable> controls = new List<IImageable>();
			if (_sm_tabpage != null)
			{
				if (_sm_tabpage is IImageable) controls.Add(_sm_tabpage as IImageable);
				
				for(int i=0; i < _sm_tabpage.Controls.Count;i++)
					if(_sm_tabpage.Controls[i] is IImageable)
						controls.Add(_sm_tabpage.Controls[i] as IImageable);
				
				// Sorts ascending by sm_imageDrawOrder; List.Sort is unstable, so controls with
				// equal order may come in any order.
				controls.Sort(delegate(IImageable x1, IImageable x2) 
					{ return x1.sm_imageDrawOrder.CompareTo(x2.sm_imageDrawOrder); });
			}
			return controls;
		}

		[DefaultValue("SM_Variablen.STANDARD_EXPORT_TENSION")]
		public float sm_curveTension
		{
			get { return _sm_curveTension; }
			set { _sm_curveTension = value; }
		}

		public bool sm_drawTabPageIcon
		{
			get
			{
				// The tab page is tested first because sm_tabPageIcon reads through sm_tabpage.
				// The stored flag counts only when a tab page and icon exist and titles are drawn.
				if (_sm_tabpage == null || sm_tabPageIcon == null) return false;
				if (!sm_drawTitle) return false;
				return _sm_drawTabPageIcon;
			}
			set { _sm_drawTabPageIcon = value; }
		}

		public Image sm_tabPageIcon
		{
			// Throws if no tab page is set; sm_drawTabPageIcon checks for that before reading it.
			get	{ return sm_tabpage.sm_iconBig;	}
		}

		public SM_SocialMapTabPageDraft sm_tabpage
		{
			get { return _sm_tabpage; }
			set 
			{
				_sm_tabpage = value;
				if (value != null)
				{
					// The font and title are filled in only while unset, so values assigned before
					// the tab page are kept. The font is bold 14 in the tab page's font family.
					if (_sm_titleFont == null) _sm_titleFont = new Font(value.Font.FontFamily, 14, FontStyle.Bold);
					// Only an empty title is replaced by the tab text; a title set to null stays
					// null.
					if (_sm_title == string.Empty) _sm_title = value.Text;
				}
			}
		}

		public string sm_userName
		{
			get { return _sm_userName; }
			set { _sm_userName = value; }
		}

		public bool sm_drawCreationDate
		{
			get { return _sm_drawCreationDate; }
			set { _sm_drawCreationDate = value; }
		}

		public Color sm_borderShadowColor
		{
			get { return _sm_borderShadowColor; }
			set { _sm_borderShadowColor = value; }
		}

		public Color sm_borderColor
		{
			get { return _sm_borderColor; }
			set { _sm_borderColor = value; }
		}

		public string sm_title
		{
			get { return _sm_title; }
			set { _sm_title = value; }
		}

		public Font sm_titleFont
		{
			get { return _sm_titleFont; }
			set { _sm_titleFont = value; }
		}

		public bool sm_drawTitle
		{
			get { return _sm_drawTitle; }
			set { _sm_drawTitle = value; }
		}

		public Image sm_applicationLogo
		{
			get { return _sm_applicationLogo; }
			set { _sm_applicationLogo = value; }
		}

		[DefaultValue(true)]
		public bool sm_drawObjekts
		{
			get { return _sm_drawObjekts; }
			set { _sm_drawObjekts = value; }
		}

		[DefaultValue(true)]
		public bool sm_drawGenerationLines
		{
			get { return _sm_drawGenerationLines; }
			set { _sm_drawGenerationLines = value; }
		}
		#endregion
	}
}
