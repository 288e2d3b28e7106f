/*
 * Paints one element of the social map and handles its teardown. OnPaint rebuilds the element into
 * the SM_Graphcis off-screen buffer only when that buffer can double buffer, and then always
 * renders the buffer to the screen. A rebuild creates the image path and its bounds, places the
 * date and information labels, draws the arrow and icons, then computes the Region and resizes the
 * control. SM_GetImage draws the same pieces into a metafile for export. The fields
 * _sm_imageGraphicsPath, _sm_indexGraphicsPath, _focusStylePath, SM_GraphicsPath and _sm_size are
 * shared across these steps, so each step depends on the ones before it having run.
 */
using System.Drawing.Drawing2D;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System;

using System.Collections.Specialized;
using SocialMap.Core.Controls.Drawing;
using SocialMap.Core.Functions;
using SocialMap.Core.Interfaces;
using SocialMap.SocialMapPerspective2.Data;
using SocialMap.SocialMapPerspective2.Models;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts;

namespace SocialMap.SocialMapPerspective2.Controls.Maincontrols
{
    public partial class SM_Objekte : SM_SocialMapElementDraft, IGenogram, IOverlay, IImageable, IContextMenu, IDisposable, CALDARIX.Interfaces.IClipboardHandler, CALDARIX.Interfaces.ISelectable, CALDARIX.Interfaces.IPasteable
	{
		/// <summary>
		/// Removes a track data entry, but only when the entry belongs to this element and
		/// sm_isMyTrackData recognises it. Any exception is logged and shown in a message box
		/// instead of being thrown to the caller.
		/// </summary>
		protected override void EventHandler_trackbarManagement_trackDataRemoved(SM_TrackDataResultModel trackdata)
		{
			try
			{
				// Track data belonging to another element is ignored here.
				if (trackdata.sm_element != this)
				{
					return;
				}

				if (sm_isMyTrackData(trackdata) != null)
				{
					// The symptom is removed while the entry is still in sm_trackDataResults, and
					// only then is the entry dropped from the list.
					sm_removeSymptom(trackdata);
					sm_trackDataResults.Remove(trackdata);
				}
			}
			catch (Exception ex)
			{
                CALDARIX.Helpers.DebugLogbook.write(ex);
				SM_MessageBoxFunctions.showMessageBox(ex);
			}
		}

		/// <summary>
		/// A symptom attached to a parent shows its parent's indicator groups. Any other element,
		/// or a symptom with no parent, uses its own drawing data.
		/// </summary>
		public override List<SM_IndicatorGroupDefinition> sm_indicatorGroupDefinitions
		{
			get
			{
				if (sm_elementType == SM_ElementTypes.symptom && sm_attachedParent != null)
				{
					return sm_attachedParent.sm_objectDrawingData.sm_indicatorGroupDefinitions;
				}

				return sm_objectDrawingData.sm_indicatorGroupDefinitions;
			}
		}
		#region Finalization, Destructor
		/// <summary>
		/// Calls Dispose(false), so none of the managed cleanup in Dispose runs from the finalizer.
		/// </summary>
		~SM_Objekte()
		{
			Dispose(false);
		}
		#endregion
		#region Methods

		protected override void Dispose(bool disposing)
		{
			// Managed teardown runs only when disposing is true and components is non-null.
			// Otherwise only the base class cleanup runs.
			if (disposing && components != null)
			{
				// Event handlers are detached before the paths, bitmaps and lists below are
				// released and nulled.
				sm_removeEvents();
				sm_removeCoreEvents();

				if (this.Parent != null)
				{
					// The parent's FontChanged event keeps a reference to this control, so it is
					// unsubscribed explicitly.
					this.Parent.FontChanged -= new EventHandler(EventHandler_Parent_FontChanged);
				}

				if (_focusStylePath != null)
				{
					_focusStylePath.Dispose();
				}
				_focusStylePath = null;

				if (_GraphicsPath != null)
				{
					_GraphicsPath.Dispose();
				}
				_GraphicsPath = null;

				if (_sm_indexGraphicsPath != null)
				{
					_sm_indexGraphicsPath.Dispose();
				}
				_sm_indexGraphicsPath = null;

				if (_sm_imageGraphicsPath != null)
				{
					_sm_imageGraphicsPath.Dispose();
				}
				_sm_imageGraphicsPath = null;

				if (_sm_iconBaseSmall != null)
				{
					_sm_iconBaseSmall.Dispose();
				}
				_sm_iconBaseSmall = null;

				if (_sm_iconSmall != null)
				{
					_sm_iconSmall.Dispose();
				}
				_sm_iconSmall = null;

				if (_sm_imageRawWithoutText != null)
				{
					_sm_imageRawWithoutText.Dispose();
				}
				_sm_imageRawWithoutText = null;
				
				// Collections are cleared and then dropped. Clearing does not dispose the elements
				// they hold.
				if (_sm_attachedObjekts != null)
				{
					_sm_attachedObjekts.Clear();
				}
				_sm_attachedObjekts = null;

				if (_sm_objekteGroupResult != null)
				{
					_sm_objekteGroupResult.Clear();
				}
				_sm_objekteGroupResult = null;

				if (_sm_trackDataResults != null)
				{
					_sm_trackDataResults.Clear();
				}
				_sm_trackDataResults = null;

				if (this.SM_Graphcis != null) { this.SM_Graphcis.Dispose(); }

				_sm_expectingObjekt = null;
				_focusStylePath = null;
				_overlayControl = null;
				_overlayEnterControl = null;
				_RelationDrawInformation = null;
				_sm_objectDrawingData = null;
			}
		    base.Dispose(disposing);
		}

		/// <summary>
		/// Removing a handler with a new delegate works because delegates compare equal by target
		/// and method. Removing a handler that was never added does nothing.
		/// </summary>
		private void sm_removeEvents()
		{
			this.Load -= new EventHandler(EventHandler_Load);
			this.DoubleClick -= new EventHandler(EventHandler_DoubleClick);
			this.MouseLeave -= new EventHandler(EventHandler_MouseLeave);
			this.MouseMove -= new MouseEventHandler(EventHandler_MouseMove);
			this.Leave -= new EventHandler(SM_Objekte_Leave);
			this.DragDrop -= new DragEventHandler(EventHandler_DragDrop);
			this.FontChanged -= new EventHandler(EventHandler_FontChanged);
			this.ParentChanged -= new EventHandler(EventHandler_ParentChanged);
			this.MouseDown -= new MouseEventHandler(EventHandler_MouseDown);
			this.Enter -= new EventHandler(SM_Objekte_Enter);
			this.MouseHover -= new EventHandler(EventHandler_MouseHover);
			this.MouseUp -= new MouseEventHandler(EventHandler_MouseUp);
			this.DragEnter -= new DragEventHandler(EventHandler_DragEnter);
			this.MouseEnter -= new EventHandler(EventHandler_MouseEnter);
		}

		/// <summary>
		/// Suppresses finalization after a full Dispose(true), so the finalizer does not run a
		/// second time. sm_dispose reaches this method through a cast.
		/// </summary>
		void IDisposable.Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Acts only for a copied symptom whose attached parent exists and is not being disposed
		/// itself. It then removes sm_original from the objekts data.
		/// </summary>
		private void sm_disposeOriginal()
		{
			if (sm_isCopy == false)
			{
				return;
			}

			if (sm_elementType != SM_ElementTypes.symptom)
			{
				return;
			}

			if (sm_attachedParent == null)
			{
				return;
			}

			if (sm_attachedParent.sm_isDisposing == true)
			{
				return;
			}

			sm_perspectiveData.sm_objektsData.sm_remove(sm_original,false);
		}

		public void sm_dispose()
		{
			// The flag is set first, so code that checks sm_isDisposing during the steps below
			// sees this element as going away.
			_sm_isDisposing = true;

			// A container also owns a tab page in the work area, and that page is disposed with it
			// unless it is already disposed.
			if (sm_elementType == SM_ElementTypes.container)
			{
				SM_SocialMapTabPageDraft sm_SocialMapTabPage = sm_workArea.sm_getTabPage(this);
				if (sm_SocialMapTabPage != null)
				{
					if (sm_SocialMapTabPage.IsDisposed == false)
					{
						sm_SocialMapTabPage.Dispose();
					}
				}
				sm_SocialMapTabPage = null;
			}

			

			sm_detachMe();
			// The property window is cleared only if it is currently showing this element.
			if (sm_propertyWindow.sm_isShowing(this))
			{
				sm_propertyWindow.sm_clearControls();
			}

			sm_workArea.sm_removeActivatedElement(this);

			sm_removeCoreEvents();

			(this as IDisposable).Dispose();
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			// Needs a Parent, because the background is cleared to the parent's colour.
			e.Graphics.Clear(this.Parent.BackColor);
			CALDARIX.Functions.GraphicFunctions.setHighQuality(e.Graphics);

			// In the Overlay, Overflow and Actived states a halo is drawn. A copy of the image
			// path enlarged by 1.09 is filled in the state colour, then the image path is filled
			// in BackColor on top, so only a ring stays visible.
			if (sm_focusStyle == SM_BackGroundDrawState.Overlay || sm_focusStyle == SM_BackGroundDrawState.Overflow || 
				sm_focusStyle == SM_BackGroundDrawState.Actived)
			{
				// The halo path is cached and reused until the focus state leaves these three
				// values or the control is disposed.
				if (_focusStylePath == null)
				{
					// Requires _sm_imageGraphicsPath, which sm_paintCreateBase creates.
					_focusStylePath = _sm_imageGraphicsPath.Clone() as GraphicsPath;
					CALDARIX.Functions.GraphicFunctions.resizeGraphicsPath(_focusStylePath, 1.09f);
				}

				SolidBrush tempBrush;
				if (sm_focusStyle == SM_BackGroundDrawState.Overlay)
				{
					tempBrush = new SolidBrush(SM_Variablen.COLOR_OVERLAY);

				}
				else if (sm_focusStyle == SM_BackGroundDrawState.Overflow)
				{
					tempBrush = new SolidBrush(SM_Variablen.COLOR_MOUSEOVER);

				}
				else //Actived
				{
					tempBrush = new SolidBrush(SM_Variablen.COLOR_MOUSEDOWN);
				}

				e.Graphics.FillPath(tempBrush, _focusStylePath);
				e.Graphics.FillPath(new SolidBrush(this.BackColor), sm_imageGraphicsPath);

				// The Region is rebuilt so the clip includes the enlarged halo.
				sm_createRegion();
			}
			else
			{
				// Leaving a focus state drops the cached halo, so the next focus state builds it
				// again from the current image path.
				if (_focusStylePath != null)
				{
					_focusStylePath.Dispose();
				}
				_focusStylePath = null;
			}
			
			Rectangle bounds = _LabelText.Bounds;
			// Only a shown label is framed; a hidden one, as an attached element's, lies outside
			// the region (which Mono's rectangular window does not clip to).
			if (_LabelText.Enabled)
				e.Graphics.DrawRectangle(Pens.Gray, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
			
			//Damit die Region nicht überlappt 
			if (this.BackColor != Color.Transparent)
			{
				if (sm_imageGraphicsPath != null)
				{
					e.Graphics.FillPath(new SolidBrush(this.BackColor), sm_imageGraphicsPath);
				}
			}
		}

				
		protected override void OnPaint(PaintEventArgs e)
		{
			try
			{
				// The scene is rebuilt only when the buffer can double buffer. In every case the
				// buffer is rendered at the end.
				if (SM_Graphcis.CanDoubleBuffer())
				{
					sm_waitOnLayout = false;
					CALDARIX.Functions.GraphicFunctions.setHighQuality(this.SM_Graphcis.g);

					SM_GraphicsPath = new GraphicsPath(SM_Variablen.DEFAULT_GRAPHICSPATH_FILLMODE);
					sm_paintCreateBase(SM_Graphcis.g);

					// The label line sits above the image: image top minus font height minus 4.
					// With an index frame it moves up a further half font height plus 2 and is
					// clamped at 0. Example: top 40 and font height 14 give 22, or 22 - (7 + 2) =
					// 13 with an index frame. Without an index frame a negative value is kept as
					// it is.
					int indexOffset = (int)(sm_imagePathBounds.Y - this.Font.Height - 4);
					if (_sm_indexGraphicsPath != null)
					{
						indexOffset -= this.Font.Height / 2 + 2;
						if (indexOffset < 0)
						{
							indexOffset = 0;
						}
					}
					// The labels are placed before sm_createRegion, so their bounds are added to
					// the Region.
					sm_labelBirthDateCheck(indexOffset);
					sm_labelAgeDateCheck(indexOffset);
					sm_labelDeathDateCheck(indexOffset);
								
					// Sets _InformationLabelStart, which SM_Information reads to place _LabelText.
					SM_InformationLabelStartCompute();
					//Beziehungs-Pfeil Setzen
					sm_drawLinkArrow(SM_Graphcis.g);



					//Zusatzinformationen?
					SM_Information();

					sm_iconData.sm_drawIcons(SM_Graphcis.g);

					SM_CheckDimensionsPunkte();
					// Sets the Region and sets _sm_size from the bounds of the combined path. The
					// size computed below depends on this.
					sm_createRegion();

					// Setting Size can make the layout move child controls, so the label positions
					// computed above are saved here and restored after the resize.
					Point lastLabelTextLocation = _LabelText.Location;
					Point lastLabelTextAgeLocation = _labelBirthDate.Location;
					Point lastLabelTextAgeDeathLocation = _labelDeathDate.Location;
					Point lastLabelTextAlterLocation = _labelAlter.Location;

					// The bounds offset is used as a margin on both sides. Example: X 5 and width
					// 100 give a width of 110.
					base.Size = new Size(
						(int)(_sm_size.Width + _sm_size.X * 2),
						(int)(_sm_size.Height + _sm_size.Y * 2));

					_LabelText.Location = lastLabelTextLocation;
					_labelBirthDate.Location = lastLabelTextAgeLocation;
					_labelDeathDate.Location = lastLabelTextAgeDeathLocation;
					_labelAlter.Location = lastLabelTextAlterLocation;

					sm_paintChangeBackColor(SM_Graphcis.g);

					OnNewDrawedEventHandler();

					// Refresh reads this flag to decide whether to raise sm_raisePaint.
					_isRepaint = true;
				}

				SM_Graphcis.Render(e.Graphics);
			}
			catch (Exception ex)
			{
                CALDARIX.Helpers.DebugLogbook.write(ex);
				SM_MessageBoxFunctions.showMessageBox(ex);
			}
		}

		
		private void sm_createRegion()
		{
			// The clip shape is chosen in this order: the index frame if there is one, then the
			// halo path in a focus state, then the image path. In a focus state with no halo yet,
			// the Region is left unchanged.
			if (_sm_indexGraphicsPath == null)
			{
				if (sm_focusStyle == SM_BackGroundDrawState.Overlay || sm_focusStyle == SM_BackGroundDrawState.Overflow || 
					sm_focusStyle == SM_BackGroundDrawState.Actived)
				{
					if (_focusStylePath != null)
					{
						this.Region = new Region(sm_createRegion(_focusStylePath));
					}
				}
				else if (SM_GraphicsPath != null)
				{
					this.Region = new Region(sm_createRegion(this.sm_imageGraphicsPath));
				}
			}
			else
			{
				this.Region = new Region(sm_createRegion(_sm_indexGraphicsPath));
			}
			if (SM_GraphicsPath != null)
			{
				// SM_GraphicsPath now holds the union built by the overload, so _sm_size covers
				// the shape, the labels, the arrow and the icons.
				_sm_size = SM_GraphicsPath.GetBounds();

			} 
		}

		public override Rectangle DisplayRectangle
		{
			//Einzeldarstellung
			get { return Rectangle.Ceiling(_sm_size); }
		}

		protected override Padding DefaultMargin
		{
			// The float offsets of _sm_size are truncated to whole pixels for the margin.
			get { return new Padding((int)_sm_size.X, (int)(_sm_size.Y), (int)_sm_size.X, (int)_sm_size.Y); }
		}

		/// <summary>
		/// Erstellt eine Region für ein Path
		/// </summary>
		private GraphicsPath sm_createRegion(GraphicsPath ImagePath)
		{
			// The points and types are copied into a new path stored in SM_GraphicsPath. The path
			// passed in is not changed.
			if (ImagePath != null)
			{
				SM_GraphicsPath = new GraphicsPath(ImagePath.PathData.Points, ImagePath.PathData.Types, SM_Variablen.DEFAULT_GRAPHICSPATH_FILLMODE);
			}
			else
			{
				SM_GraphicsPath = new GraphicsPath(SM_Variablen.DEFAULT_GRAPHICSPATH_FILLMODE);
			}

			// Each enabled label, the link arrow and a non-empty icon path are added, so the
			// clipped region still shows them outside the image shape.
			SM_GraphicsPath.StartFigure();
			if (_labelBirthDate != null)
			{
				if (_labelBirthDate.Enabled == true)
				{
					SM_GraphicsPath.AddRectangle(_labelBirthDate.Bounds);
				}
			}

			if (_labelDeathDate != null)
			{
				if (_labelDeathDate.Enabled == true)
				{
					SM_GraphicsPath.AddRectangle(_labelDeathDate.Bounds);
				}
			}

			if (_LabelText != null)
			{
				if (_LabelText.Enabled == true)
				{
					SM_GraphicsPath.AddRectangle(_LabelText.Bounds);
				}
			}

			if (this.sm_hasLinkArrow == true)
			{
				SM_GraphicsPath.AddRectangle(this.sm_linkArrowBounds);
			}

			if (_labelAlter != null)
			{
				if (_labelAlter.Enabled == true)
				{
					SM_GraphicsPath.AddRectangle(_labelAlter.Bounds);
				}
			}

			if (sm_iconData.sm_iconGraphisPath != null)
			{
				if (sm_iconData.sm_iconGraphisPath.PointCount > 0)
				{
					SM_GraphicsPath.AddPath(sm_iconData.sm_iconGraphisPath, true);

				}
			}
			SM_GraphicsPath.CloseFigure();
			return SM_GraphicsPath;
		}

		private void sm_paintChangeBackColor(Graphics mygrafics)
		{
		}

		/// <summary>
		/// Used by both OnPaint and SM_GetImage. The image path and its bounds are refreshed before
		/// the index frame and the image use them, and the death mark is drawn last so it lies on
		/// top.
		/// </summary>
		public void sm_paintCreateBase(Graphics grafik)
		{
			sm_createImageGraphicsPath();
			// If sm_createImageGraphicsPath returned early, the path from an earlier call is
			// reused here.
			_sm_imagePathBounds = _sm_imageGraphicsPath.GetBounds();

		    sm_drawIndex(grafik, true, true);

			grafik.DrawImage(sm_backGroundImage, _sm_imagePathBounds);

			sm_drawDeath(grafik);
		}

		/// <summary>
		/// Builds the path from the stored path data. Scale is prepended after Translate, so points
		/// are scaled first and then shifted by half the path's size. Example: an 80 by 60 path
		/// with factor 0.5 has each point halved and then moved by (40, 30). Scaling is applied
		/// only when the image is a Bitmap.
		/// </summary>
		private void sm_createImageGraphicsPath()
		{
			if (_sm_objectDrawingData.sm_containsDrawData == false)
			{
				return;
			}

			if (_sm_objectDrawingData.sm_pathData == null)
			{
				return;
			}

			_sm_imageGraphicsPath = new GraphicsPath(_sm_objectDrawingData.sm_pathData.Points, _sm_objectDrawingData.sm_pathData.Types, SM_Variablen.DEFAULT_GRAPHICSPATH_FILLMODE);

			using (Matrix matrix = new Matrix())
			{
				SizeF s = _sm_imageGraphicsPath.GetBounds().Size;

				float x = s.Width / 2;
				float y = s.Height / 2;

				matrix.Translate(x, y);

				if (_sm_objectDrawingData.sm_image is Bitmap)
				{
					matrix.Scale(_sm_objectDrawingData.sm_imageScaleFactor, _sm_objectDrawingData.sm_imageScaleFactor);
				}

				_sm_imageGraphicsPath.Transform(matrix);
			}
		}

	    /// <summary>
	    /// A cached bitmap that a caller disposed (its PixelFormat reads as 0 on .NET Framework and
	    /// throws ArgumentException under Mono) is treated as unusable and rebuilt from
	    /// sm_imageRaw at 32 pixels.
	    /// </summary>
	    public override Bitmap sm_iconSmall
		{
			get
			{
				if ((_sm_iconSmall != null))
				{
					try
					{
						if ((int) _sm_iconSmall.PixelFormat != 0)
						{
							return _sm_iconSmall;
						}
					}
					catch (ArgumentException)
					{
					}
				}

				_sm_iconSmall = CALDARIX.Functions.GraphicFunctions.getIcon(sm_imageRaw, 32, System.Windows.Forms.VisualStyles.VerticalAlignment.Center, HorizontalAlignment.Center);
				return _sm_iconSmall;
			}
		}

		/// <summary>
		/// Returns a cached 32 pixel icon of the base drawing image and rebuilds it when the cached
		/// bitmap's PixelFormat reads 0.
		/// </summary>
		public Bitmap sm_iconBaseSmall
		{
			get
			{
				if ((_sm_iconBaseSmall != null))
				{
					if ((int)_sm_iconBaseSmall.PixelFormat != 0)
					{
						return _sm_iconBaseSmall;
					}
				}

				_sm_iconBaseSmall = CALDARIX.Functions.GraphicFunctions.getIcon(this._sm_objectDrawingData.sm_image, 32);
				return _sm_iconBaseSmall;
			}
		}

		public Image sm_imageBase
		{
			get { return this._sm_objectDrawingData.sm_image; }
		}

		/// <summary>
		/// Rendered once at middle quality without text and cached until Dispose. sm_iconSmall
		/// builds its icon from this image.
		/// </summary>
		public System.Drawing.Imaging.Metafile sm_imageRaw
		{
			get
			{
				if ((_sm_imageRawWithoutText == null))
				{
					_sm_imageRawWithoutText = SM_GetImage(SM_QualityStates.MiddleQuality, false);
				}
				return _sm_imageRawWithoutText;
			}
		}

		/// <summary>
		/// Erstellt ein Graphic aus den Grafiken und gibt ihn zurück
		/// </summary>
		public override System.Drawing.Imaging.Metafile SM_GetImage(SM_QualityStates Quality)
		{
			// The public overload always includes the text parts.
			return SM_GetImage(Quality, true);
		}

		/// <summary>
		/// A symptom with no colour of its own takes the current colour of its first track data
		/// entry. The colour is stored back into sm_backColor, so later exports use it too.
		/// </summary>
		private void sm_setBackColor()
		{
			this.BackColor = sm_backColor;

			if (sm_elementType == SM_ElementTypes.symptom)
			{
				if (this.BackColor == Color.Transparent || this.BackColor == Color.Empty)
				{
					if (sm_trackDataResults != null)
					{
						if (sm_trackDataResults.Count > 0)
						{
							sm_backColor = this.BackColor = sm_trackDataResults[0].sm_currentColor;
						}
					}
				}
			}
		}

		private System.Drawing.Imaging.Metafile SM_GetImage(SM_QualityStates Quality, bool WithText)
		{
			//Nur nach Bedarf Aktualisieren!
			if (sm_size == RectangleF.Empty || this.Created == false)
			{
				sm_create();
			}

			Graphics grafik;

			// CreateMetaFile also returns the Graphics that records into the metafile.
			System.Drawing.Imaging.Metafile myMetaFile = CALDARIX.Functions.GraphicFunctions.CreateMetaFile(this, out grafik);

			SocialMap.Core.Controls.Drawing.SM_Draw.setQuality(grafik, Quality);

			//Wenn besondere Hintergrundfarbe?
			if (sm_backColor != Color.Empty && sm_backColor != Color.Transparent)
			{
				// The image path is rebuilt before the background fill, because the fill must
				// match the current shape.
				sm_createImageGraphicsPath();
				grafik.FillPath(new SolidBrush(sm_backColor), this.sm_imageGraphicsPath);
			}

			sm_paintCreateBase(grafik);
			sm_paintChangeBackColor(grafik);
			sm_paintDrawDimensionsPoints(grafik, Quality);

			// Without text, only the shape, death mark and dimension points are recorded.
			if (WithText == true)
			{
				sm_drawAge(grafik);
				sm_drawBirthDate(grafik);
				sm_drawDeathDate(grafik);

				sm_drawLinkArrow(grafik);

				SM_DrawInformation(grafik);
			}

			// A metafile is complete only after the Graphics recording into it has been disposed,
			// so this must happen before returning it.
			grafik.Dispose();
			grafik = null;

			return myMetaFile;
		}

		/// <summary>
		/// Draws up to four dimension points and skips empty slots. A failure in one point is
		/// logged and the loop goes on to the next.
		/// </summary>
		private void sm_paintDrawDimensionsPoints(Graphics graphic, SocialMap.Core.Controls.Drawing.SM_QualityStates Quality)
		{
			//Zeichne DimensionsPoints
			for (int i = 0; i < 4; i++)
			{
				if (_sm_dimensionsPoints[i] != null)
				{
					try
					{
						_sm_dimensionsPoints[i].sm_directDraw(graphic);
					}
					catch (Exception ex)
					{
						CALDARIX.Helpers.DebugLogbook.write(ex);
					}
				}
			}
		}

		private void sm_drawLinkArrow(Graphics g)
		{
			if (sm_hasLinkArrow == false)
			{
				return;
			}

			Rectangle linkArrowBounds = this.sm_linkArrowBounds;
			int pastHeight = 0;
			// The third-party icon is scaled to the arrow's width with its aspect ratio kept.
			// Example: width 16 with a 32 by 24 icon gives 16 / 32 * 24 = 12. A value of 12.5
			// rounds away from zero to 13.
			if (this.sm_isThirdPartyObjekt == true && sm_thirdPartyIcon != null)
			{
				int width = linkArrowBounds.Width;
				double height = Math.Round((float)width / (float)sm_thirdPartyIcon.Width * (float)sm_thirdPartyIcon.Height, 0, MidpointRounding.AwayFromZero);

				Rectangle linkArrowBoundsIndicator = new Rectangle(linkArrowBounds.X, linkArrowBounds.Y + pastHeight, width, (int)height);
				g.DrawImage(sm_thirdPartyIcon, linkArrowBoundsIndicator, new Rectangle(0, 0, sm_thirdPartyIcon.Width, sm_thirdPartyIcon.Height), GraphicsUnit.Pixel);

				pastHeight += (int)height;
			}
		}

		/// <summary>
		/// The white rectangle under the text keeps the export readable on a coloured or patterned
		/// background.
		/// </summary>
		private void SM_DrawInformation(Graphics grafik)
		{
			if (_LabelText.Enabled == true && sm_showSubText == true)
			{
				PointF node = _LabelText.Location;
				RectangleF r = new RectangleF(node.X, _LabelText.Location.Y, _LabelText.Size.Width,_LabelText.Size.Height);

				//Rechteck für Sofortige Ausgabe!
				grafik.FillRectangle(new SolidBrush(Color.White), r);

				grafik.DrawString(_LabelText.Text, _LabelText.Font, new SolidBrush(_LabelText.ForeColor), r.Location);
			}
		}

		private void sm_drawDeath(Graphics grafik)
		{
			// Only objekt, pet and helfer elements get a death mark.
			if (sm_elementType != SM_ElementTypes.objekt &&
				sm_elementType != SM_ElementTypes.pet &&
				sm_elementType != SM_ElementTypes.helfer)
			{
				return;
			}

			if (sm_isDead == false)
			{
				return;
			}

			// The mark image is looked up by a fixed key and stretched over the image bounds.
			SM_ObjektDrawingModel soDrawingData = sm_perspectiveData.sm_getObjectDrawingData("07ac2e30-2b5b-4b0d-8cc3-f3b432b79ab0");

            if (soDrawingData.sm_image != null)
            {
                //Transparentes Kreuz
                grafik.DrawImage(soDrawingData.sm_image, _sm_imagePathBounds);
            }
			soDrawingData = null;

		}

		private void sm_drawDeathDate(Graphics grafik)
		{
			if (_labelDeathDate.Enabled == true)
			{
				// Right-aligns the text: the label's right edge minus the measured text width.
				// Example: X 50, width 80 and text width 30 give x = 100.
				float x = _labelDeathDate.Location.X + _labelDeathDate.Size.Width -
				grafik.MeasureString(_labelDeathDate.Text, _labelDeathDate.Font).Width;

				RectangleF r = new RectangleF(x, _labelDeathDate.Location.Y, _labelDeathDate.Size.Width, _labelDeathDate.Size.Height);

				//Rechteck für Sofortige Ausgabe!
				grafik.FillRectangle(new SolidBrush(Color.White), r);
				grafik.DrawString(_labelDeathDate.Text, _labelDeathDate.Font, new SolidBrush(_labelDeathDate.ForeColor), r);
			}
		}

		private void sm_drawAge(Graphics grafik)
		{
			if (_labelAlter.Enabled == true)
			{
				// Right-aligned the same way as the death date.
				float x = _labelAlter.Location.X + _labelAlter.Size.Width -
				grafik.MeasureString(_labelAlter.Text, _labelAlter.Font).Width;

				RectangleF r = new RectangleF(x, _labelAlter.Location.Y, _labelAlter.Size.Width, _labelAlter.Size.Height);
								
				//Rechteck für Sofortige Ausgabe!
				grafik.FillRectangle(new SolidBrush(Color.White), r);
				grafik.DrawString(_labelAlter.Text, _labelAlter.Font, new SolidBrush(_labelAlter.ForeColor), r);
			}
		}

		private void sm_drawBirthDate(Graphics grafik)
		{
			if (_labelBirthDate.Enabled == true)
			{

				// The birth date is drawn left-aligned within its label bounds.
				RectangleF r = new RectangleF(_labelBirthDate.Left, _labelBirthDate.Top, _labelBirthDate.Width, _labelBirthDate.Height);
				//Rechteck für Sofortige Ausgabe!
				grafik.FillRectangle(new SolidBrush(Color.White), r);
				grafik.DrawString(_labelBirthDate.Text, _labelBirthDate.Font, new SolidBrush(_labelBirthDate.ForeColor), r);
			}
		}

		private void sm_drawIndex(Graphics grafik, bool DrawGrafics, bool CreateIndexPath)
		{
			// Only objekt elements have an index frame. Other types return before either branch,
			// so any existing index path stays as it is.
			if (sm_elementType != SM_ElementTypes.objekt)
			{
				return;
			}

			if (sm_isIndex)
			{
				if (CreateIndexPath)
				{
					_sm_indexGraphicsPath = new GraphicsPath(SM_Variablen.DEFAULT_GRAPHICSPATH_FILLMODE);

					// An ellipse is used when sm_gender is "w" and a rectangle otherwise. Either
					// shape is drawn around the image bounds and resized by
					// OBJEKTS_INDEX_SCALE_FACTOR.
					if (sm_gender == "w")
					{
						_sm_indexGraphicsPath.AddEllipse(sm_imagePathBounds);
					}
					else
					{
						_sm_indexGraphicsPath.AddRectangle(sm_imagePathBounds);
					}

					CALDARIX.Functions.GraphicFunctions.resizeGraphicsPath(_sm_indexGraphicsPath, SM_Variablen.OBJEKTS_INDEX_SCALE_FACTOR);
				}

				if (DrawGrafics && grafik != null && _sm_indexGraphicsPath != null)
				{
					grafik.DrawPath(SM_Variablen.DEFAULT_OBJEKTS_INDEX_PEN, _sm_indexGraphicsPath);
				}
			}
			else
			{
				// Once the index frame is removed, sm_createRegion and
				// SM_InformationLabelStartCompute fall back to the halo path or the image path.
				if (_sm_indexGraphicsPath != null)
				{
					_sm_indexGraphicsPath.Dispose();
				}
				_sm_indexGraphicsPath = null;
			}
		}

		public override void Refresh()
		{
            MethodInvoker _Refresh=null;

			// The buffer is recreated at the current client size before repainting, so OnPaint
			// draws into a buffer of the right size.
			SM_Graphcis.CreateDoubleBuffer(this.ClientSize.Width, this.ClientSize.Height);

			// Called from another thread, the repaint is marshalled to the UI thread with Invoke.
			if (this.InvokeRequired)
			{
                if (_Refresh == null)
                {
                    _Refresh = () => { base.Refresh(); };
                }
				this.Invoke(_Refresh);
			}
			else
			{
				base.Refresh();
			}

			// If OnPaint has never completed a rebuild, sm_raisePaint is called instead.
			if (_isRepaint == false)
			{
				sm_raisePaint();
			}

			// Attached elements are moved after the repaint, which may have changed this control's
			// size.
			sm_moveAttached();
		}

		private Image sm_backGroundImage
		{
			get
			{
				if (_sm_objectDrawingData.sm_image != null)
				{
					return _sm_objectDrawingData.sm_image;
				}

				return null;
			}
		}

		/// <summary>
		/// Enabled and Visible are always set together. The region and export code test Enabled to
		/// decide whether a label is included.
		/// </summary>
		private void sm_labelDeathDateEnable(bool enable)
		{
			_labelDeathDate.Enabled = enable;
			_labelDeathDate.Visible = enable;
		}

		private void sm_labelBirthDateEnable(bool enable)
		{
			_labelBirthDate.Enabled = enable;
			_labelBirthDate.Visible = enable;
		}

		private void sm_labelAgeEnable(bool enable)
		{
			_labelAlter.Enabled = enable;
			_labelAlter.Visible = enable;
		}

		private void sm_labelInfoEnable(bool enable)
		{
			_LabelText.Enabled = enable;
			_LabelText.Visible = enable;
		}

			

		/// <summary>
		/// Berechnet die Position des LabelTexts (Zusatztext) aus den zurückgelieferten Bilddaten
		/// </summary>
		private void SM_InformationLabelStartCompute()
		{
			RectangleF dataImageRectangle;

			// The reference rectangle is the index frame if there is one, otherwise the halo,
			// otherwise the image bounds.
			if (_sm_indexGraphicsPath != null)
			{
				dataImageRectangle = _sm_indexGraphicsPath.GetBounds();
			}
			else if (_focusStylePath != null)
			{
				dataImageRectangle = _focusStylePath.GetBounds();
			}
			else
			{
				dataImageRectangle = sm_imagePathBounds;
			}
			

			// Example: rectangle (10, 20, 100, 60) with font size 9. Bottom gives (11, 20 + 60 +
			// 4.7) = (11, 84). Any other position gives (111, 20 + 30 - 4.5) = (111, 45).
			if (sm_textLabelPosition == AnchorStyles.Bottom)
			{
				_InformationLabelStart = new Point((int)dataImageRectangle.X + 1, (int)(dataImageRectangle.Y + dataImageRectangle.Height + (_LabelText.Font.Size / 1.9f)));
			}
			else
			{
				_InformationLabelStart = new Point((int)(dataImageRectangle.X + dataImageRectangle.Width + 1), (int)(dataImageRectangle.Y + dataImageRectangle.Height / 2 - (_LabelText.Font.Size / 2)));
			}
		}

		public StringDictionary sm_specialInformation
		{
			get
			{
				// A new empty dictionary is returned on each call.
				return new StringDictionary();
			}
		}

		private string sm_specialInformationAsString
		{
			get
			{
				string result = string.Empty;
				StringDictionary nextSpecialInformation = this.sm_specialInformation;
				// Each entry becomes "key: value" followed by a newline, passed through
				// RemoveTypeWriterCharacters.
				foreach (System.Collections.DictionaryEntry entry in nextSpecialInformation)
				{
					result += CALDARIX.Functions.StringFunctions.RemoveTypeWriterCharacters(entry.Key + ": " + entry.Value + Environment.NewLine);
				}

				return result;
			}
		}

		/// <summary>
		/// Schreibt Informationstext für den Nutzer
		/// </summary>
		private void SM_Information()
		{
			if (sm_showSubText == false)
			{
				sm_labelInfoEnable(false);
				return;
			}
			string textLabel = sm_perspectiveData.sm_objektsData.sm_getText(this, "\n", true).Trim();
			string nextSpecialInformation = sm_specialInformationAsString;
			// Special information is appended only when the main text is also non-empty.
			if (string.IsNullOrEmpty(textLabel) == false && string.IsNullOrEmpty(nextSpecialInformation) == false)
			{
				textLabel += Environment.NewLine + nextSpecialInformation;
			}

            if (!string.IsNullOrEmpty(textLabel))
			{
                if (sm_useAutoEllipse)
                {
                    // With auto ellipse, the text is split into lines and those lines are passed
                    // to trimText with 30 before being joined again.
                    _LabelText.Text = string.Join("\n", CALDARIX.Functions.StringFunctions.trimText(textLabel.Split(char.Parse("\n")),30));
                }
                else
                {
                    _LabelText.Text = textLabel;
                }
				// The label moves right past the link arrow plus 2 pixels. Example: start X 111
				// and arrow width 16 give 127.
				if (sm_hasLinkArrow == true)
				{
					_LabelText.Location = new Point(_InformationLabelStart.X + this.sm_linkArrowBounds.Width + 2, _InformationLabelStart.Y);
				}
				else
				{
					_LabelText.Location = _InformationLabelStart;
				}

				sm_labelInfoEnable(true);
				// Brought to the front so the label is not hidden behind the other child labels.
				_LabelText.BringToFront();
			}
			else
			{
				sm_labelInfoEnable(false);
			}
		}

		public CALDARIX.Models.DateCALDARIX sm_birthdate
		{
			get
			{
				// The birth date is loaded lazily from the perspective data and cached; the setter
				// writes through and clears the cache, so the next read takes the stored value.
				if (_sm_birthdate == null && sm_perspectiveData != null)
				{
					_sm_birthdate = sm_perspectiveData.sm_objektsData.sm_getBirthdate(this);
				}

				return _sm_birthdate;
			}
			set
			{
				// Without perspective data the value is dropped and the cached date stays
				// unchanged.
				if (sm_perspectiveData != null)
				{
					sm_perspectiveData.sm_objektsData.sm_setBirthdate(this, value);
					_sm_birthdate = null;
				}
			}
		}

		private void sm_labelBirthDateCheck(int y)
		{
			// The birth date label is shown only when the work area option is on and the date is
			// showable. In every other case both the birth date and the age labels are hidden.
			if (sm_workArea.sm_showObjektBirthDate)
			{
				CALDARIX.Models.DateCALDARIX nextBirthDate = sm_birthdate;

                if (nextBirthDate.showable)
				{
					float middlePoint = sm_middlePointOfControl.X;
					sm_labelBirthDateEnable(true);
					_labelBirthDate.Text = nextBirthDate.ToString(sm_workArea.sm_dateFormat);

                    if (sm_elementType == SM_ElementTypes.schwangerschaft)
                    {
                        // A schwangerschaft element centres the date under the control's middle
                        // point.
                        _labelBirthDate.Location = new Point((int)(middlePoint - _labelBirthDate.Width / 2f), y);
                    }
                    else
                    {
                        // The birth date is centred in the left half; sm_labelDeathDateCheck puts
                        // the death date on the same line, centred in the right half. Example:
                        // middle 100, width 60 gives (100 - 60) / 2 = 20.
                        _labelBirthDate.Location = new Point((int)((middlePoint - _labelBirthDate.Width) / 2f), y);
                    }
					// Clamps the left edge at -1. Example: (middle 20 - width 60) / 2 = -20
					// becomes -1.
					_labelBirthDate.Left = Math.Max(_labelBirthDate.Left, -1);
					_labelBirthDate.BringToFront();
				}
				else
				{
					sm_labelBirthDateEnable(false);
					sm_labelAgeEnable(false);
				}
			}
			else
			{
				sm_labelBirthDateEnable(false);
				sm_labelAgeEnable(false);
			}
		}

		#endregion
	}
}
