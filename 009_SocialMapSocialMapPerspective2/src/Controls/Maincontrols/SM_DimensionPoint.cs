/*
 * Draws a single dimension point as a WinForms control. Most types draw a small gradient circle
 * attached to an object, container, helper or relation line end. The figures type draws a
 * relation-type badge instead: a text label, an optional round image and a label with dates and
 * description. SM_ZeichneElement draws into the shared double buffer and at the same time fills
 * _GraphicsPath; OnPaint then sizes the control and sets its Region from that path, so the visible
 * and clickable area follows the drawn shape. sm_create must run first, either through Load or
 * through the direct calls in SM_GetImage and sm_directDraw, because it sets the color, the
 * enabled state, the content flag and the data subscriptions. Guids, clipboard actions and most
 * mouse input go to the parent element, and data events update the content flag or the relation
 * result and then repaint.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using CALDARIX.Functions;
using CALDARIX.Interfaces;
using CALDARIX.Helpers;
using SocialMap.Core.Controls.Drawing;
using SocialMap.Core.Functions;
using SocialMap.Core.Interfaces;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts;
using SocialMap.SocialMapPerspective2.Data;
using SocialMap.SocialMapPerspective2.Functions;
using SocialMap.SocialMapPerspective2.Models;
using SM = SocialMap.Core.Controls.Drawing.SM_Draw;

namespace SocialMap.SocialMapPerspective2.Controls.Maincontrols
{
	/// <summary>
	/// Dimensionspunkt eines Objektes, Containers, Helfers oder einer Beziehungslinie
	/// </summary>
	public class SM_DimensionPoint :
		SM_SocialMapElementDraft,
		IImageable,
		IDisposable,
		IClipboardHandler,
		ISelectable,
		IPasteable
	{
		#region properties

		/// <summary>
		/// Combined with "_" and the element type, this forms the license module key that sm_create
		/// checks for types that have no work-area visibility setting.
		/// </summary>
		public const string MODULENAME = "DimensionPoint";

		public static Size NULLSIZE = new Size(1, 1);

		private IContainer components;
		private Label _LabelAbbrivation;
		private Label _LabelDates;
		/// <summary>
		/// Location of the last non-right mouse press, in this control's own coordinates, stored by
		/// EventHandler_MouseDown.
		/// </summary>
		private Point _startpunkt;

		/// <summary>
		/// Reset to the fixed default diameter every time a normal point is drawn, and exposed
		/// through SM_DrawSize.
		/// </summary>
		private Size
			_DrawSize = new Size(1, 1);

		/// <summary>
		/// Cache for sm_maxSize, where Size.Empty means not yet measured; OnFontChanged clears it
		/// so the next read measures again with the new font.
		/// </summary>
		private Size
			_sm_maxSize = Size.Empty;
		/// <summary>
		/// These three offsets are recomputed by sm_computeLabelLocations on every figures draw and
		/// are relative to the control origin.
		/// </summary>
		private Point
			_dateLabelLocation = new Point(0, 0);
		private Point
			_descriptionLabelLocation = new Point(0, 0);
		private Point
			_imageLocation = new Point(0, 0);

		/// <summary>
		/// Bounds of _GraphicsPath after the last buffered paint; OnPaint sets the control Size to
		/// the ceiling of this rectangle.
		/// </summary>
		private RectangleF _sm_size = RectangleF.Empty;
		/// <summary>
		/// the bounds of the drawn path
		/// </summary>
		public RectangleF sm_size
		{
			get { return _sm_size; }
		}

		/// <summary>
		/// defines if the image of the relation type is shown
		/// </summary>
		[Category("SocialMap")]
		public Boolean sm_imageShow
		{
			get {
				// An image is shown only when the relation result, its type definition and a
				// parent relation line all exist and the definition carries drawing data, so a
				// point without a relation line never shows one.
				if(sm_relationTypeResult == null || sm_relationTypeResult.sm_realtionTypeDef == null || sm_parentRelationLine == null)
					return false;

				return sm_relationTypeResult.sm_realtionTypeDef.sm_objectDrawingData != null;
			}
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			// Only the figures badge sizes itself from the font, and clearing the cache before
			// assigning Size forces a new measurement; normal points keep their size.
			if (sm_elementType == SM_ElementTypes.figures)
			{
				_sm_maxSize = Size.Empty;
				Size = sm_maxSize;
			}
		}
		/// <summary>
		/// the bounds of the image
		/// </summary>
		[Category("SocialMap")]
		public Rectangle sm_imageBounds
		{
			get {
				// The image area is a square whose side is sm_relationStateSize, placed at
				// _imageLocation, or Rectangle.Empty when no image is shown.
				return sm_imageShow ? new Rectangle(_imageLocation, new Size((int) sm_relationStateSize, (int) sm_relationStateSize)) : Rectangle.Empty;
			}
		}

		private void sm_drawLinesState(Graphics grafik)
		{
			if (sm_imageShow)
			{
				// A white disc with the default pen outline forms the image background.
				Rectangle canvas = sm_imageBounds;
				grafik.FillEllipse(Brushes.White, canvas);
				grafik.DrawEllipse(SM_Variablen.DEFAULT_DIMENSION_POINT_PEN, canvas);
				// The path gets the ellipse grown by 1 pixel so the region also covers the
				// outline; the image area then shrinks by 5, 4 pixels inside the original circle.
				// With a state size of 24 at (x,y), the path ellipse is 26x26 at (x-1,y-1) and the
				// image area is 16x16 at (x+4,y+4).
				canvas.Inflate(1, 1);
				_GraphicsPath.AddEllipse(canvas);
				canvas.Inflate(-5, -5);
				// Do the image stretch as needed
				// create a rectangle to be used to fit image into
				float targetLeft;
				float targetTop;
				float targetWidth;
				float targetHeight;
				// Picks the longer image side to fit; a square image takes the else branch, where
				// the fitted width equals the height.
				if(sm_relationTypeResult.sm_realtionTypeDef.sm_objectDrawingData.sm_image.Width > sm_relationTypeResult.sm_realtionTypeDef.sm_objectDrawingData.sm_image.Height)
				{
					targetWidth = canvas.Width;
					// Aspect-fit of the image into the canvas: the larger side of the image is
					// mapped to the canvas side. The canvas/image ratio gives the scale factor whether the image
					// is smaller or larger than the canvas. Example: canvas width 20 and an image
					// of 40x30 gives 20/40*30 = 15 for the height, centred with (20-15)/2 = 2.5
					// added to the top.
					targetHeight = targetWidth / sm_relationTypeResult.sm_realtionTypeDef.sm_objectDrawingData.sm_image.Width *
					               sm_relationTypeResult.sm_realtionTypeDef.sm_objectDrawingData.sm_image.Height;
					targetLeft = canvas.X;
					targetTop = (canvas.Height - targetHeight)/2 + canvas.Y;
				}
				else
				{
					targetHeight = canvas.Height;
					targetWidth = targetHeight / sm_relationTypeResult.sm_realtionTypeDef.sm_objectDrawingData.sm_image.Height *
					              sm_relationTypeResult.sm_realtionTypeDef.sm_objectDrawingData.sm_image.Width;
					targetTop = canvas.Y;
					targetLeft = (canvas.Width - targetWidth) / 2 + canvas.X;
				}

				// With sm_relationStateSize of 8 or less the shrunk area has no positive side, so
				// no image is drawn and only the disc remains.
				if (targetWidth > 0f && targetHeight > 0f)
				{
					// Drawing goes through a temporary Bitmap built from the definition's image,
					// and that copy is disposed right after the call.
					using (var bmp = new Bitmap(sm_relationTypeResult.sm_realtionTypeDef.sm_objectDrawingData.sm_image))
						grafik.DrawImage(bmp,
									 new RectangleF(targetLeft, targetTop, targetWidth, targetHeight));
				}
			}
		}

		private void sm_drawNormalPoint(Graphics grafik)
		{
			// The normal point is a circle between (0,0) and (size,size), so it always sits at the
			// control's top-left corner.
			_DrawSize = new Size(SM_Variablen.DEFAULT_DIMESIONPOINT_SIZE, SM_Variablen.DEFAULT_DIMESIONPOINT_SIZE);
			Point[] Points = new[]
			                 {
			                 	new Point(0, 0),
			                 	new Point(_DrawSize)
			                 };

			Brush InnerBrush;
			// Enabled points with content use a gradient from the type color to WhiteSmoke over
			// three times the control size, so the color dominates; enabled points without content
			// fade from WhiteSmoke to the color over 1.5 times the size and look mostly light;
			// disabled points fade from transparent to the color at alpha 130. The gradient ends
			// use the control's Width and Height, not _DrawSize.
			if (sm_enable)
			{
				if (_ContainInhalt)
				{
					InnerBrush = new LinearGradientBrush(Points[0],
					                                         new Point((int)(Width * 3), (int)(Height * 3)),
					                                         _DrawColorTemp, Color.WhiteSmoke);
				}
				else
				{
					InnerBrush = new LinearGradientBrush(Points[0],
					                                         new Point((int)(Width * 1.5f), (int)(Height*1.5f)),
					                                         Color.WhiteSmoke, _DrawColorTemp);
				}
			}
			else
			{
				InnerBrush = new LinearGradientBrush(Points[0],
				                                         new Point((int) (Width*2.0f), (int) (Height*2.0f)),
				                                         Color.Transparent, Color.FromArgb(130, _DrawColorTemp));
			}
			SM.SM_DrawCircle(grafik, Points,
			                 InnerBrush, null, true, false);
			// The same circle goes into the path so OnPaint shrinks the control and its region to
			// the circle.
			if(_GraphicsPath != null)
				SM.sm_addCircle(_GraphicsPath, Points);

			// Normal points show no text, so the abbreviation label is hidden and disabled.
			sm_labelEnable(ref _LabelAbbrivation, false);
		}

		/// <summary>
		/// Zeichnet den DimensionsPunkt auf die Zeichenoberfläche (beim erzeugen wird erkannt ob das Object bereits Inhalte hat. Wenn dem so ist, wird eine volle Farbe gewählt
		/// </summary>
		/// <param name="grafik">Graphics Objekt</param>
		public void SM_ZeichneElement(Graphics grafik)
		{
			// The figures steps depend on their order. The texts are set first so the AutoSize
			// labels get their sizes. Locations are then computed from those sizes, and showing
			// the labels adds their bounds to the path. The image comes last, at its computed
			// place.
			switch (sm_elementType)
			{
				case SM_ElementTypes.figures:
					sm_datesLabelSetText();
					sm_relationLabelSetText();
					sm_computeLabelLocations();
					sm_relationLabelShowIt();
					sm_datesLabelShowIt();
					sm_drawLinesState(grafik);
					break;
				#region DimensionPoints
				default:
					sm_drawNormalPoint(grafik);
					break;
				#endregion
			}
		}

		private void sm_drawDescriptionText(Graphics grafik)
		{
			// The label text is drawn straight into a Graphics for image output, where the child
			// label controls are not painted. The width is widened by half the text length, so a
			// 20-character text gets 10 extra pixels of slack.
			if (sm_relationLabelShow)
			{
				grafik.DrawString(_LabelAbbrivation.Text,
				                  _LabelAbbrivation.Font,
				                  new SolidBrush(_LabelAbbrivation.ForeColor),
				                  new RectangleF(_LabelAbbrivation.Location.X,
				                                 _LabelAbbrivation.Location.Y,
				                                 _LabelAbbrivation.Size.Width + _LabelAbbrivation.Text.Length/2,
				                                 _LabelAbbrivation.Size.Height));
			}
		}

		private void sm_drawDates(Graphics grafik)
		{
			if (sm_datesLabelShow)
			{
				// Same direct drawing for the dates label, with the same extra width.
				grafik.DrawString(_LabelDates.Text,
				                  _LabelDates.Font,
				                  new SolidBrush(_LabelDates.ForeColor),
				                  new RectangleF(_LabelDates.Location.X,
				                                 _LabelDates.Location.Y,
				                                 _LabelDates.Size.Width + _LabelDates.Text.Length/2,
				                                 _LabelDates.Size.Height));
			}
		}
		/// <summary>
		/// Holt ein Bild des Elementes als Metafile. (Hauptsächlich zum drucken
		/// </summary>
		/// <param name="Quality"> beschreibt die Qualität (Dekoration) des Images </param>
		/// <returns>das berechnete bild</returns>
		public override Metafile SM_GetImage(SM_QualityStates Quality)
		{
			// Creates a metafile for this control, draws the element and then both label texts
			// into it; any exception gives null instead of an image.
			try
			{
				Graphics grafik;
				Metafile Datei = GraphicFunctions.CreateMetaFile(this, out grafik);
				// When the control has no window yet, Load_Event is called directly so sm_create
				// has set the color, the enabled state and the content flag before drawing.
				if (!Created) Load_Event(null, null);
				
				SM.setQuality(grafik, Quality);
				SM_ZeichneElement(grafik);

				sm_drawDescriptionText(grafik);
				sm_drawDates(grafik);

				grafik.Dispose();
				grafik = null;

				return Datei;
			}
			catch (Exception) { }
			return null;
		}
		#endregion

		/// <summary>
		/// A single parent field serves both sm_parentObjekt and sm_parentRelationLine; each
		/// returns null when the parent is of the other kind, and setting either one replaces the
		/// parent.
		/// </summary>
		private SM_SocialMapElementDraft _sm_parentSocialMapElement = null;

		/// <summary>
		/// the parentnobjekt as a sm_objkt
		/// </summary>
		public SM_Objekte sm_parentObjekt
		{
			get { return _sm_parentSocialMapElement as SM_Objekte; }
			set { _sm_parentSocialMapElement = value; }
		}

		/// <summary>
		/// Initialisieren des DimensionPoint-Elements
		/// </summary>
		public SM_DimensionPoint(SM_ElementTypes typ)
		{
			// The type is stored and a language file is chosen before figures is rejected;
			// relation badges must come from the SM_RelationTypeResult constructor.
			sm_elementType = typ;

			if (SM_SocialMapFunctions.sm_isRelationElementType(sm_elementType))
				sm_addLanguageFile("SocialMap.Core.Controls.Maincontrols.SM_RelationLine.DimensionPoints.lang.xml");
			else if (sm_elementType == SM_ElementTypes.helfer_auftrag)
				sm_addLanguageFile("SocialMap.Core.Controls.Maincontrols.SM_Objects.Helper.DimensionPoints.lang.xml");
			else if (SM_SocialMapFunctions.sm_isContainerElementType(sm_elementType))
				sm_addLanguageFile("SocialMap.Core.Controls.Maincontrols.SM_Objects.Container.DimensionPoints.lang.xml");
			else
				sm_addLanguageFile("SocialMap.Core.Controls.Maincontrols.SM_Objects.Object.DimensionPoints.lang.xml");

			if (typ == SM_ElementTypes.figures)
				throw new Exception("this type is not allowed, use the other ctor");

			ctor();
		}

		/// <summary>
		/// occurs, when a new control was added to the collection
		/// </summary>
		/// <param name="e"></param>
		protected override void OnControlAdded(ControlEventArgs e)
		{
			// Every child control, here the two labels, has its mouse and click events wired to
			// the SubControls handlers, so input on a label is handled together with the point.
			base.OnControlAdded(e);

			e.Control.DoubleClick += EventHandler_SubControls_DoubleClick;
			e.Control.MouseMove += EventHandler_SubControls_MouseMove;
			e.Control.MouseUp += EventHandler_SubControls_MouseUp;
			e.Control.MouseLeave += EventHandler_SubControls_MouseLeave;
			e.Control.Click += EventHandler_SubControls_Click;
			e.Control.MouseDown += EventHandler_SubControls_MouseDown;
			e.Control.MouseEnter += EventHandler_SubControls_MouseEnter;
			e.Control.MouseHover += EventHandler_SubControls_MouseHover;
		}

		/// <summary>
		/// Initialisieren des DimensionPoint-Elements für eine Beziehungslinie
		/// </summary>
		/// <param name="relationtyperesult">the relation type result</param>
		public SM_DimensionPoint(SM_RelationTypeResult relationtyperesult)
		{
			// ctor runs afterwards and sets ContainerControl back to false, so the final style is
			// not a container.
			SetStyle(ControlStyles.ContainerControl, true);
			SetStyle(ControlStyles.ResizeRedraw, true);

			sm_elementType = SM_ElementTypes.figures;
			#region init drawing elements

			// The relation result is only stored here; labels, image and sizing use it from the
			// first draw onward.
			_sm_relationTypeResult = relationtyperesult;

			#endregion

			// Besides the OnFontChanged override, this handler repaints after a font change once
			// the control exists and sm_create has run.
			FontChanged += EventHandler_FontChanged;

			ctor();
		}

		private void ctor()
		{
			// Shared setup for both constructors: user painting with double buffering, and the two
			// labels registered in components. The off-screen buffer is created for the initial
			// client size from InitializeComponent, and Refresh recreates it at the current size
			// before each paint.
			SetStyle(ControlStyles.ContainerControl, false);
			SetStyle(ControlStyles.ResizeRedraw, true);
			SetStyle(ControlStyles.UserPaint, true);
			
			DoubleBuffered = true;

			//
			// SM_DimensionPoint
			//
			InitializeComponent();

			components.Add(_LabelAbbrivation);
			components.Add(_LabelDates);

			SM_Graphcis.CreateDoubleBuffer(ClientRectangle.Width, ClientRectangle.Height);
		}

		private void EventHandler_GotFocus(object sender, EventArgs e)
		{
			// Focus received by this point is passed on to sm_focusControl when one is set.
			if (sm_focusControl != null)
				sm_focusControl.Focus();
			else
				sm_focusControl = null;
		}

		private Control _sm_focusControl = null;

		public Control sm_focusControl
		{
			get { return _sm_focusControl; }
			set {
				// The old handler is detached before the value is replaced, so GotFocus is
				// subscribed at most once. A non-null target also makes this control unselectable;
				// setting null only detaches the handler and leaves Selectable unchanged.
				if(_sm_focusControl != null)
					GotFocus -= EventHandler_GotFocus;

				_sm_focusControl = value;

				if(_sm_focusControl != null)
				{
					SetStyle(ControlStyles.Selectable, false);
					GotFocus += EventHandler_GotFocus;
				}
			}
		}

		/// <summary>
		/// re-draws this element
		/// </summary>
		public override void Refresh()
		{
			Refresh(false);
		}
		bool _isRepaint = false;
		/// <summary>
		/// re-draws this element
		/// </summary>
		public void Refresh(bool force)
		{
			// With the debug log active, refreshing a disposed control throws at once instead of
			// painting.
			if(DebugLogbook.useLog)
			{
				if (Disposing || IsDisposed)
					throw new NullReferenceException("don't call a dead object");
			}
			// The buffer is resized to the current size first, because the previous OnPaint may
			// have changed Size.
			SM_Graphcis.CreateDoubleBuffer(Width, Height);
			
			// Without force, base.Refresh repaints synchronously. If that paint did the buffered
			// drawing, _isRepaint is set and no second paint happens; otherwise a direct paint
			// through CreateGraphics follows. With force, the direct paint always runs. The flag
			// is cleared afterwards so the next call starts fresh.
			if(!force)
				base.Refresh();

			if (force || !_isRepaint)
				using (var paintGraphics = CreateGraphics())
					OnPaint(new PaintEventArgs(paintGraphics, Bounds));

			_isRepaint = false;
		}

		private Size sm_maxSize
		{
			get {
				// The sample string repeats "wWac" until it reaches at least 30 characters, which
				// is 8 repeats and 32 characters. Its width gives the badge width, and the height
				// is two text lines plus the state size; a line height of 13 with a state size of
				// 24 gives 50. This is only the starting size, since the first paint shrinks the
				// control to its path.
				if (_sm_maxSize == Size.Empty)
				{
					String BORDER = string.Empty;
					while(BORDER.Length < 30)
						BORDER += "wWac";
					SizeF Groesse = CreateGraphics().MeasureString(BORDER, Font);
					_sm_maxSize = new Size((int)Groesse.Width,
											(int)(Groesse.Height * 2) + sm_relationStateSize);
				}

				return _sm_maxSize;
			}
		}


		/// <summary>
		/// Die Grösse der Status-Darstellung
		/// </summary>
		public Byte sm_relationStateSize
		{
			// Read from the work area, so sm_workArea must be set whenever this is used.
			get { return sm_workArea.sm_relationStateSize; }
		}

		#region Properties

		#region property - defines if the object contains content

		private Color _DrawColorTemp;
		private Boolean _ContainInhalt;

		/// <summary>
		/// Ermittelt die Farbe welche beim zeichnen verwendet werden soll
		/// </summary>
		private void sm_setCurrentColors()
		{
			// Object and container points of the same dimension share one color, line start, line
			// end and helper points have their own, and any other type is black. Figures leaves
			// the color unchanged because the badge never draws a point circle.
			switch (sm_elementType)
			{
				case SM_ElementTypes.objects_data:
					_DrawColorTemp = SM_Variablen.COLOR_OBJEKTE_DIMPOINT_DATA_DARK;
					break;
				case SM_ElementTypes.container_data:
					_DrawColorTemp = SM_Variablen.COLOR_OBJEKTE_DIMPOINT_DATA_DARK;
					break;
				case SM_ElementTypes.objects_hypothesis:
					_DrawColorTemp = SM_Variablen.COLOR_OBJEKTE_DIMPOINT_HYPOTHESIS_DARK;
					break;
				case SM_ElementTypes.container_hypothesis:
					_DrawColorTemp = SM_Variablen.COLOR_OBJEKTE_DIMPOINT_HYPOTHESIS_DARK;
					break;
				case SM_ElementTypes.container_events:
					_DrawColorTemp = SM_Variablen.COLOR_OBJEKTE_DIMPOINT_EVENTS_DARK;
					break;
				case SM_ElementTypes.objects_events:
					_DrawColorTemp = SM_Variablen.COLOR_OBJEKTE_DIMPOINT_EVENTS_DARK;
					break;
				case SM_ElementTypes.objects_results:
					_DrawColorTemp = SM_Variablen.COLOR_OBJEKTE_DIMPOINT_RESULTS_DARK;
					break;
				case SM_ElementTypes.container_results:
					_DrawColorTemp = SM_Variablen.COLOR_OBJEKTE_DIMPOINT_RESULTS_DARK;
					break;
				case SM_ElementTypes.linien_endpunkt:
					_DrawColorTemp = SM_Variablen.COLOR_LINES_DIMPOINT_END_DARK;
					break;
				case SM_ElementTypes.linien_startpunkt:
					_DrawColorTemp = SM_Variablen.COLOR_LINES_DIMPOINT_START_DARK;
					break;
				case SM_ElementTypes.helfer_auftrag:
					_DrawColorTemp = SM_Variablen.COLOR_HELPER_DIMPOINT_MISSON_DARK;
					break;
				case SM_ElementTypes.figures:
					break;
				default:
					_DrawColorTemp = Color.Black;
					break;
			}
		}
		#endregion

		/// <summary>
		/// Erzeugt das Control und setzt die Events sowie erstellt das Datenobjekt
		/// </summary>
		/// <returns>ob bereits alles erstellt wurde (eigene methode)</returns>
		public bool sm_create()
		{
			// Runs only once per instance. The flag is set before any work, so a re-entrant call,
			// for example through Load_Event, returns at once.
			if(!_sm_created)
			{
				try
				{
					_sm_created = true;
					// The badge takes its measured maximum size before its first paint; OnPaint
					// later shrinks it to the drawn path.
					if (sm_elementType == SM_ElementTypes.figures)
					{
						Size = sm_maxSize;
					}

					sm_setCurrentColors();

					// The control Name is the parent's guid, because sm_guid reads it from the
					// parent, or is empty without a parent.
					Name = sm_guid;
					// Container and object points follow the work area's visibility setting for
					// their dimension. Other types, and every type when there is no work area,
					// depend on the license check of "DimensionPoint_<type>". sm_enable repaints
					// only when the value actually changes.
					if (sm_workArea != null)
					{
						if (sm_elementType == SM_ElementTypes.container_events)
							sm_enable = sm_workArea.sm_showEventsDimensionPointOnContainer;
						else if(sm_elementType == SM_ElementTypes.container_data)
							sm_enable = sm_workArea.sm_showDataDimensionPointOnContainer;
						else if (sm_elementType == SM_ElementTypes.container_results)
							sm_enable = sm_workArea.sm_showResultsDimensionPointOnContainer;
						else if (sm_elementType == SM_ElementTypes.container_hypothesis)
							sm_enable = sm_workArea.sm_showHypothesisDimensionPointOnContainer;
						else if (sm_elementType == SM_ElementTypes.objects_events)
							sm_enable = sm_workArea.sm_showEventsDimensionPointOnObjekts;
						else if (sm_elementType == SM_ElementTypes.objects_data)
							sm_enable = sm_workArea.sm_showDataDimensionPointOnObjekts;
						else if (sm_elementType == SM_ElementTypes.objects_results)
							sm_enable = sm_workArea.sm_showResultsDimensionPointOnObjekts;
						else if (sm_elementType == SM_ElementTypes.objects_hypothesis)
							sm_enable = sm_workArea.sm_showHypothesisDimensionPointOnObjekts;
						else
							sm_enable = (sm_license != null && sm_license.IsModuleRegistered(MODULENAME + "_" + sm_elementType));
					}
					else
						sm_enable = (sm_license != null && sm_license.IsModuleRegistered(MODULENAME + "_" + sm_elementType));

					sm_addCoreEvents();

					#region Settings for draw the elements
					// Object dimension points look up content by the parent object's original
					// guid, so points on copies of one object share the flag; relation start and
					// end points use the parent guid. Other types keep false, and the dimension
					// branch needs a parent object.
					if (SM_SocialMapFunctions.sm_isDimensionsPointElementType(sm_elementType))
						_ContainInhalt = sm_perspectiveData.sm_isDefinedContent(sm_elementType, sm_parentObjekt.sm_original.sm_guid);
					else if (SM_SocialMapFunctions.sm_isRelationStartEndElementType(sm_elementType))
						_ContainInhalt = sm_perspectiveData.sm_isDefinedContent(sm_elementType, SM_ParentGuid);
					#endregion
					CreateControl();
				}
				catch (Exception Ex)
				{
					DebugLogbook.write(Ex);
					// The error is logged and then thrown again to the caller.
					throw Ex;
				}
			}
			return _sm_created;
		}


		/// <summary>
		/// ermittelt den pfad des elementes
		/// </summary>
		public override GraphicsPath SM_GraphicsPath
		{
			get {
				// Returns a clone of the path moved by Location, which puts it in parent
				// coordinates; the caller owns the clone. The result is null until the first paint
				// has created the path.
				if(_GraphicsPath != null)
				{
					var path = (GraphicsPath)_GraphicsPath.Clone();
					using (var mat = new Matrix())
					{
						mat.Translate(Location.X, Location.Y);
						path.Transform(mat);
					}
					return path;
				}
				return null;
			}
		}

		/// <summary>
		/// Gibt an ob in dem Object Inhalte existieren
		/// </summary>
		/// <param name="ForImage"> wird nicht ausgewertet</param>
		/// <returns></returns>
		public Boolean SM_ContainInhalt(Boolean ForImage)
		{
			// The ForImage argument is ignored; the flag comes from sm_create or the
			// content-changed handlers.
			return _ContainInhalt;
		}

		/// <summary>
		/// liefert immer false
		/// </summary>
		/// <returns></returns>
		private Boolean SM_ContainReglerInhalt()
		{
			return false;
		}
		/// <summary>
		/// returns the text for the control
		/// </summary>
		public override String Text
		{
			get {
				// A parent object supplies its own text. For a relation line, the end point asks
				// the line's end object, the start point asks its start object and other types ask
				// the line itself; with no parent the text is empty.
				if (sm_parentObjekt != null)
					return sm_perspectiveData.SM_Dimensionen.SM_GetTextForDimensionpunkt(sm_parentObjekt, sm_elementType);
				else if (sm_parentRelationLine != null)
				{
					if (sm_elementType == SM_ElementTypes.linien_endpunkt)
						return sm_perspectiveData.SM_Dimensionen.SM_GetTextForDimensionpunkt(sm_parentRelationLine.sm_endObjekt, sm_elementType);
					if(sm_elementType == SM_ElementTypes.linien_startpunkt)
						return sm_perspectiveData.SM_Dimensionen.SM_GetTextForDimensionpunkt(sm_parentRelationLine.sm_startObjekt, sm_elementType);
					return sm_perspectiveData.SM_Dimensionen.SM_GetTextForDimensionpunkt(sm_parentRelationLine, sm_elementType);
				}
				return String.Empty;
			}
		}

		public String SM_ParentGuid
		{
			get {
				// Guid of the stored parent, whichever kind it is, or empty without one.
				if (_sm_parentSocialMapElement != null)
					return _sm_parentSocialMapElement.sm_guid;
				return String.Empty;
			}
		}

		#endregion

		#region relation label
		private Boolean sm_relationLabelSetText()
		{
			if (sm_relationLabelShow)
			{
				// Visibility depends on the abbreviation or the description, while the text shown
				// is the relation type's text, cut with trimText(30) and padded with one space on
				// each side.
				_LabelAbbrivation.Text = @" " + sm_relationText.trimText(30) + @" ";
				_LabelAbbrivation.ForeColor = Color.Black;
				return true;
			}
			_LabelAbbrivation.Text = String.Empty;
			return false;
		}

		private Boolean sm_relationLabelShowIt()
		{
			if (sm_relationLabelShow)
			{
				// The label is moved to its computed place and given the control's background. Its
				// bounds are added to the path so the region and size include it.
				_LabelAbbrivation.Location = _descriptionLabelLocation;
				_LabelAbbrivation.BackColor = BackColor;
				sm_labelEnable(ref _LabelAbbrivation, true);
				_GraphicsPath.AddRectangle(_LabelAbbrivation.Bounds);
				return true;
			}

			sm_labelEnable(ref _LabelAbbrivation, false);
			return false;
		}

		/// <summary>
		/// defines if the relation label is shown
		/// </summary>
		[Category("SocialMap")]
		public Boolean sm_relationLabelShow
		{
			get {
				// The label shows when there is a relation result and either its type abbreviation
				// or its description is non-empty.
				return sm_relationTypeResult != null &&
				       (!String.IsNullOrEmpty(sm_relationTypeResult.sm_realtionTypeDef.sm_abbreviation) ||
					   !String.IsNullOrEmpty(sm_relationTypeResult.sm_description));
			}
		}

		/// <summary>
		/// the label bounds
		/// </summary>
		[Category("SocialMap")]
		public Rectangle sm_relationLabelBounds
		{
			get
			{
				// Uses the label's current AutoSize size, so the text must be set before the
				// bounds are read.
				return sm_relationLabelShow ? new Rectangle(_descriptionLabelLocation, _LabelAbbrivation.Size) : Rectangle.Empty;
			}
		}

		/// <summary>
		/// the description of the relation type result
		/// </summary>
		[Category("SocialMap")]
		[Description("returns den text für das descriptionlabel")]
		public String sm_descriptionText
		{
			get
			{
				return sm_relationTypeResult.sm_description;
			}
		}

		/// <summary>
		/// the text of the relation type
		/// </summary>
		[Description("returns den text für das descriptionlabel")]
		[Category("SocialMap")]
		public String sm_relationText
		{
			get {
				return sm_relationTypeResult.sm_realtionTypeDef.sm_text;
			}
		}
		#endregion

		#region dates label
		/// <summary>
		/// the text of the dates label
		/// </summary>
		[Description("returns den text für das dateslabel")]
		[Category("SocialMap")]
		public String sm_datesText
		{
			get {
				String Datum = String.Empty;
				// For period types, an empty end date gives "since <start>" and otherwise "<start>
				// - <end>". Other types give "since <start>" only when a start date exists. The
				// description follows on a new line, or stands alone when there is no date text.
				if(sm_datesLabelShow)
				{
					if (sm_relationTypeResult.sm_realtionTypeDef.sm_hasPeriod)
					{
						if (sm_relationTypeResult.sm_endDate.isEmpty)
							Datum = sm_language.SM_GetText("since", "words") + " " + sm_relationTypeResult.sm_startDate.ToString(sm_workArea.sm_dateFormat);
						else
							Datum = sm_relationTypeResult.sm_startDate.ToString(sm_workArea.sm_dateFormat) + @" - " + sm_relationTypeResult.sm_endDate.ToString(sm_workArea.sm_dateFormat);
					}
					else if (!sm_relationTypeResult.sm_startDate.isEmpty)
						Datum = sm_language.SM_GetText("since", "words") + " " + sm_relationTypeResult.sm_startDate.ToString(sm_workArea.sm_dateFormat);
					if (!String.IsNullOrEmpty(Datum))
						Datum += Environment.NewLine + sm_descriptionText;
					else
						Datum = sm_descriptionText;
				}
				return Datum;
			}
		}

		/// <summary>
		/// the bounds of the dates label
		/// </summary>
		[Category("SocialMap")]
		public Rectangle sm_datesLabelBounds
		{
			get {
				return sm_datesLabelShow ? new Rectangle(_dateLabelLocation, _LabelDates.Size) : Rectangle.Empty;
			}
		}

		/// <summary>
		/// defines if the dates label is shown
		/// </summary>
		[Category("SocialMap")]
		public Boolean sm_datesLabelShow
		{
			get
			{
				// For period types only a showable start date or a description counts, and an end
				// date alone does not; other types also accept a showable end date.
				if(sm_relationTypeResult == null)
					return false;

				if (sm_relationTypeResult.sm_realtionTypeDef.sm_hasPeriod)
					return sm_relationTypeResult.sm_startDate.showable || 
						   !String.IsNullOrEmpty(sm_descriptionText);
				
				return sm_relationTypeResult.sm_startDate.showable ||
						sm_relationTypeResult.sm_endDate.showable ||
					   !String.IsNullOrEmpty(sm_descriptionText);
			}
		}

		private Boolean sm_datesLabelSetText()
		{
			if (sm_datesLabelShow)
			{
				// The dates text is padded with one space on each side, like the relation label.
				_LabelDates.Text = @" " + sm_datesText + @" ";
				return true;
			}
			_LabelDates.Text = String.Empty;
			return false;
		}
		private Boolean sm_datesLabelShowIt()
		{
			if (sm_datesLabelShow)
			{
				_LabelDates.Location = _dateLabelLocation;
				_LabelDates.BackColor = BackColor;
				sm_labelEnable(ref _LabelDates, true);
				_GraphicsPath.AddRectangle(_LabelDates.Bounds);
				return true;
			}

			sm_labelEnable(ref _LabelDates, false);
			return false;
		}
		#endregion

		#region Drawing Section
		/// <summary>
		/// Stacks the relation label, then the image, then the dates label, centring the narrower
		/// items on the wider label. Hidden labels have empty bounds of width 0. Example with a
		/// relation label 80x13, dates 40 wide, state size 24 and an image: relation at (0,0),
		/// image at ((80-24)/2 = 28, 13), dates at ((80-40)/2 = 20, 13+24+2 = 39).
		/// </summary>
		private void sm_computeLabelLocations()
		{
			_dateLabelLocation = new Point(0, 0);
			_descriptionLabelLocation = new Point(0, 0);
			_imageLocation = new Point(0, 0);

			// _descriptionLabelLocation was just reset to (0,0), so range.Top is 0 and the image
			// and dates are placed below a label at the top.
			Rectangle range = sm_relationLabelBounds;
			Rectangle date = sm_datesLabelBounds;

			if (range.Width > date.Width)
			{
				_descriptionLabelLocation = new Point(0, 0);

				if (sm_imageShow)
				{
					_imageLocation = new Point(Math.Max((range.Width - sm_relationStateSize)/2, 0), range.Top + range.Height);
					_dateLabelLocation = new Point((range.Width - date.Width)/2,
													sm_imageBounds.Height + sm_imageBounds.Top + 2);
				}
				else
					_dateLabelLocation = new Point((range.Width - date.Width) / 2, range.Height + range.Y);
			}
			else
			{
				// When the dates label is at least as wide, it stays at x 0 and the relation label
				// is centred over it; Math.Max stops negative offsets.
				_descriptionLabelLocation = new Point(Math.Max((date.Width - range.Width) / 2, 0), 0);

				if (sm_imageShow)
				{
					_imageLocation = new Point(Math.Max((date.Width - sm_relationStateSize)/2, 0),
												range.Top + range.Height);
					_dateLabelLocation = new Point(0, sm_imageBounds.Height + sm_imageBounds.Top + 2);
				}
				else
					_dateLabelLocation = new Point(0, range.Height + range.Y);
			}
		}

		private void sm_labelEnable(ref Label l, Boolean value)
		{
			// Enabled and Visible always change together for both labels.
			l.Enabled = value;
			l.Visible = value;
		}

		private void sm_resetGraphicsPath()
		{
			// The path is created once and reset on every draw, so shapes and label bounds from an
			// earlier paint do not pile up.
			if (_GraphicsPath == null)
				_GraphicsPath = new GraphicsPath(SM_Variablen.DEFAULT_GRAPHICSPATH_FILLMODE);
			else
				_GraphicsPath.Reset();
		}

		/// <summary>
		/// Drawing happens only when the shared buffer is available. After drawing, the control is
		/// shrunk to the path bounds and clipped by a Region built from the path, so transparent
		/// parts neither cover neighbours nor take clicks. Render copies the buffer to the screen
		/// on every paint, even when nothing was redrawn. Errors are logged and shown in a message
		/// box.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			try
			{
				if (SM_Graphcis.CanDoubleBuffer())
				{
					sm_resetGraphicsPath();
					GraphicFunctions.setHighQuality(SM_Graphcis.g);
					SM_ZeichneElement(SM_Graphcis.g);

					#region resize the window

					if (_GraphicsPath != null)
					{
						_sm_size = _GraphicsPath.GetBounds();
						Size = Rectangle.Ceiling(_sm_size).Size;
						Region = new Region(_GraphicsPath);
					}
					else
						Enabled = false;
					#endregion

					// Tells Refresh that a buffered paint took place, so it skips its extra direct
					// paint.
					_isRepaint = true;
				}

				SM_Graphcis.Render(e.Graphics);
			}
			catch(Exception Ex)
			{
				DebugLogbook.write(Ex);
				SM_MessageBoxFunctions.showMessageBox(Ex); 
			}
		}
		#endregion

		#region initialize component
		/// <summary>
		/// Designer-style setup: both labels start hidden and disabled with placeholder texts that
		/// the draw code replaces. Load and MouseDown are wired here, and sm_removeEvents detaches
		/// them.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			_LabelAbbrivation = new Label();
			_LabelDates = new Label();
			SuspendLayout();
			// 
			// _LabelAbbrivation
			// 
			_LabelAbbrivation.AutoEllipsis = true;
			_LabelAbbrivation.AutoSize = true;
			_LabelAbbrivation.BackColor = Color.Transparent;
			_LabelAbbrivation.Enabled = false;
			_LabelAbbrivation.Location = new Point(0, 0);
			_LabelAbbrivation.Name = "_LabelAbbrivation";
			_LabelAbbrivation.Size = new Size(63, 13);
			_LabelAbbrivation.TabIndex = 0;
			_LabelAbbrivation.Text = "abkuerzung";
			_LabelAbbrivation.Visible = false;
			//
			// _LabelDates
			// 
			_LabelDates.AutoEllipsis = true;
			_LabelDates.AutoSize = true;
			_LabelDates.BackColor = Color.Transparent;
			_LabelDates.Enabled = false;
			_LabelDates.Location = new Point(0, 58);
			_LabelDates.Name = "_LabelDates";
			_LabelDates.Size = new Size(33, 13);
			_LabelDates.TabIndex = 1;
			_LabelDates.Text = "dates";
			_LabelDates.Visible = false;
			// 
			// SM_DimensionPoint
			// 
			BackColor = Color.Transparent;
			Controls.Add(_LabelDates);
			Controls.Add(_LabelAbbrivation);
			Margin = new Padding(0);
			Name = "SM_DimensionPoint";
			Size = new Size(81, 77);
			Load += Load_Event;
			MouseDown += EventHandler_MouseDown;
			ResumeLayout(false);
			PerformLayout();

		}
		#endregion

        #region Interfaces

        #region IDisposeable

		~SM_DimensionPoint()
		{
			// The finalizer passes false, so only base cleanup runs and no events or resources of
			// this class are touched.
			Dispose(false);
		}

        /// <summary>
        /// destroyed das element
        /// </summary>
        protected override void Dispose(Boolean disposing)
        {
          // Managed cleanup runs only when disposing and components exists: events are detached,
          // the path is disposed and cleared, the tracked results are cleared and the off-screen
          // buffer is disposed.
          if (disposing && components != null)
          {
            sm_removeEvents();
            sm_removeCoreEvents();
            if (_GraphicsPath != null)
            {
              _GraphicsPath.Dispose();
            }

            _GraphicsPath = null;
			if(_sm_trackDataResults != null)
				_sm_trackDataResults.Clear();

			_sm_trackDataResults = null;
			if (SM_Graphcis != null)
				SM_Graphcis.Dispose();
		  }

          base.Dispose(disposing);
        }

		/// <summary>
		/// Removes the events.
		/// </summary>
		private void sm_removeEvents()
		{
			Load -= Load_Event;
			MouseDown -= EventHandler_MouseDown;
		}

        void IDisposable.Dispose()
        {
			Dispose(true);
            GC.SuppressFinalize(this);
        }

		public void sm_dispose()
		{
			// Core events are removed here and removed again inside Dispose(true).
			sm_removeCoreEvents();
			((IDisposable) this).Dispose();
		}

		private void Load_Event(Object sender, EventArgs e)
		{
			// Load and the direct calls in SM_GetImage and sm_directDraw all lead to sm_create,
			// which returns early after its first run.
			sm_create();
		}

		#region Events

		private void EventHandler_FontChanged(object sender, EventArgs e)
		{
			// Repaints only after the window exists and sm_create has run, so no drawing uses an
			// unset color or missing state.
			if (Created && _sm_created)
				Refresh();

		}

		private void EventHandler_MouseDown(object sender, MouseEventArgs e)
		{
			try
			{
				// Any press on a point marks the work area content as changed, even when the press
				// goes on to the parent.
				sm_workArea.sm_isChangedContent = true;
				// Right presses go to the parent. For object dimension points, the parent is first
				// added to the activated elements, with Control or Shift passed as the flag.
				// Outside the couple state, drawing status 2 and the anheften state, the data is
				// shown and a move of the parent starts from the press point in parent
				// coordinates; in those states the press goes to the parent. Line end points only
				// show data, and other types forward the press.
				if (e.Button == MouseButtons.Right)
					EventHandler2_MouseDownToParent(e);
				else
				{
					_startpunkt = e.Location;
					if (SM_SocialMapFunctions.sm_isDimensionsPointElementType(sm_elementType))
					{
						if (!sm_workArea.sm_currentActivatedElements.Contains(_sm_parentSocialMapElement))
						{
							sm_workArea.sm_addActivatedElement(_sm_parentSocialMapElement, ModifierKeys == Keys.Control ||
																		 ModifierKeys == Keys.Shift);
						}
						if (sm_workArea.sm_workState != SM_WorkStates.couple && sm_workArea.SM_ZeichnenStatus != 2 &&
						    sm_workArea.sm_workState != SM_WorkStates.anheften)
						{
							Cursor = Cursors.Arrow;
							SM_ShowDatenImEigenschaftenFenster();
							sm_parentObjekt.SM_SetStartpunktOnMouseDown(new Point(e.X + Location.X, e.Y + Location.Y));
						}
						else
							EventHandler2_MouseDownToParent(e);
					}
						#region Linien
					else if (sm_elementType == SM_ElementTypes.linien_startpunkt ||
							 sm_elementType == SM_ElementTypes.linien_endpunkt)
					{
						Cursor = Cursors.Arrow;
						SM_ShowDatenImEigenschaftenFenster();
					}
						#endregion
					else
					{
						Cursor = Cursors.Arrow;
						EventHandler2_MouseDownToParent(e);
					}
				}
			}
			catch(Exception Ex)
			{
				DebugLogbook.write(Ex);
				SM_MessageBoxFunctions.showMessageBox(Ex); 
			}
		}

		private void EventHandler2_MouseDownToParent(MouseEventArgs e)
		{
			// Adds Location to turn control coordinates into parent coordinates, and forwards only
			// while the parent is still alive.
			var Args = new MouseEventArgs(e.Button, e.Clicks, e.X + Location.X, e.Y + Location.Y, e.Delta);
			if (SM_SocialMapElementDraft.sm_isAlive(_sm_parentSocialMapElement))
				_sm_parentSocialMapElement.sm_raiseMouseDown(Args);
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			// Badges ignore this. In the couple state with drawing status 2, an object point hands
			// the enter to its parent's handler; otherwise the cursor is reset to an arrow.
			if (sm_elementType != SM_ElementTypes.figures)
			{
				sm_workArea.SM_SetInformationLabel(this);
				if (sm_workArea.sm_workState == SM_WorkStates.couple && sm_workArea.SM_ZeichnenStatus == 2 && sm_parentObjekt != null)
				{
					sm_parentObjekt.EventHandler_MouseEnter(sm_parentObjekt, e);
				}
				else
                    Cursor = Cursors.Arrow;
			}
			base.OnMouseEnter(e);
		}

		protected override void OnMouseHover(EventArgs e)
		{
			base.OnMouseHover(e);
			// Tooltips appear only for normal points, not for relation badges.
			if (sm_elementType != SM_ElementTypes.figures)
				sm_showToolTip();
		}
		#endregion

		#region relationTypeResult
		/// <summary>
		/// the case guid of the parent object
		/// </summary>
		/// <remarks>
		/// for relation start and end point is parent always a relationship
		/// </remarks>
		public override string sm_caseGuid
		{
			get
			{
				// Case and history guids come from the parent when there is one; the base value
				// that the setter writes is read only when there is no parent.
				if (_sm_parentSocialMapElement != null)
					return _sm_parentSocialMapElement.sm_caseGuid;
				return base.sm_caseGuid;
			}
			set
			{
				base.sm_caseGuid = value;
			}
		}

		/// <summary>
		/// the history guid of the parent object
		/// </summary>
		/// <remarks>
		/// for relation start and end point is parent always a relationship
		/// </remarks>
		public override string sm_historyGuid
		{
			get
			{
				if (_sm_parentSocialMapElement != null)
					return _sm_parentSocialMapElement.sm_historyGuid;
				return base.sm_historyGuid;
			}
			set
			{
				base.sm_historyGuid = value;
			}
		}

		/// <summary>
		/// the guid of the current element
		/// </summary>
		public override String sm_guid
		{
			get {
				// The guid is always the parent's, or empty without one, and the setter discards
				// the value it gets.
				if (_sm_parentSocialMapElement != null)
					return _sm_parentSocialMapElement.sm_guid;
				return string.Empty;
			}
			set { ; }
		}

		private SM_RelationTypeResult _sm_relationTypeResult;
		[Category("SocialMap")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public SM_RelationTypeResult sm_relationTypeResult
		{
			get { return _sm_relationTypeResult; }
			set { _sm_relationTypeResult = value; }
		}
		#endregion

		#region parent sm__relatiolineme
		public SM_RelationLine sm_parentRelationLine
		{
			get { return _sm_parentSocialMapElement as SM_RelationLine; }
			set { _sm_parentSocialMapElement = value; }
		}
		#endregion

		#region property controlenable automatisieren
		public Boolean sm_enable
		{
			// Wraps Enabled and repaints only on a real change, because the enabled state chooses
			// the brush in sm_drawNormalPoint.
			get { return Enabled; }
			set { 
				if(value != Enabled)
				{
					Enabled = value;
					Refresh(); 
				}
			}
		}
		#endregion

		public System.Drawing.Size SM_DrawSize
		{
			get { return _DrawSize; }
		}

		#region IClipboardHandler
		public bool CanCut
		{
			// All clipboard actions go to a parent object. With a relation line parent or no
			// parent, every Can property is false and the actions do nothing.
			get { return sm_parentObjekt != null && sm_parentObjekt.CanCut; }
		}

		public void Cut()
		{
			if (sm_parentObjekt != null)
				sm_parentObjekt.Cut();
		}

		public bool CanCopy
		{
			get { return sm_parentObjekt != null && sm_parentObjekt.CanCopy; }
		}

		public void Copy()
		{
			if (sm_parentObjekt != null)
				sm_parentObjekt.Copy();
		}

		public bool CanPaste
		{
			get { return sm_parentObjekt != null && sm_parentObjekt.CanPaste; }
		}

		public void Paste()
		{
			if (sm_parentObjekt != null)
				sm_parentObjekt.Paste();
		}

		public bool CanSelectAll
		{
			get { return sm_parentObjekt != null && sm_parentObjekt.CanSelectAll; }
		}

		public void SelectAll()
		{
			if (sm_parentObjekt != null)
				sm_parentObjekt.SelectAll();
		}

		public bool CanDelete
		{
			get { return sm_parentObjekt != null && sm_parentObjekt.CanDelete; }
		}

		public void Delete()
		{
			if (sm_parentObjekt != null)
				sm_parentObjekt.Delete();
		}
		#endregion
		
		#endregion

		protected override void sm_addCoreEvents()
		{
			// Subscriptions depend on the type. Badges follow relation type changes and user
			// settings, object dimension points follow object content changes, and relation start
			// and end points follow relation content changes. sm_removeCoreEvents detaches all
			// four regardless of type.
			base.sm_addCoreEvents();

			if (sm_elementType == SM_ElementTypes.figures)
			{
				sm_perspectiveData.sm_relationLineData.sm_relationTypeChanged += EventHandler_SM_Data_relationTypeChanged;
				sm_workArea.sm_userSettingsChanged += EventHandler_WorkArea_userSettingsChanged;
			}
			else if (SM_SocialMapFunctions.sm_isDimensionsPointElementType(sm_elementType))
				sm_perspectiveData.sm_objektsData.sm_dimensionPointContentChanged += EventHandler_SM_Data_objectsDimensionPointContentChanged;
			else if (SM_SocialMapFunctions.sm_isRelationStartEndElementType(sm_elementType))
				sm_perspectiveData.sm_relationLineData.sm_DimensionPointContentChanged += EventHandler_SM_Data_RelationDimensionPointContentChanged;
		}

		protected override void sm_removeCoreEvents()
		{
			base.sm_removeCoreEvents();

			sm_perspectiveData.sm_relationLineData.sm_relationTypeChanged -= EventHandler_SM_Data_relationTypeChanged;
			sm_perspectiveData.sm_objektsData.sm_dimensionPointContentChanged -= EventHandler_SM_Data_objectsDimensionPointContentChanged;
			sm_perspectiveData.sm_relationLineData.sm_DimensionPointContentChanged -= EventHandler_SM_Data_RelationDimensionPointContentChanged;
			sm_workArea.sm_userSettingsChanged -= EventHandler_WorkArea_userSettingsChanged;
		}

		private void EventHandler_WorkArea_userSettingsChanged(SM_SocialMapSettings setting)
		{
			// Only a change of the relation state size matters here, because it sets the image
			// circle and therefore the layout.
			if (setting == SM_SocialMapSettings.RelationLineStateSize)
				Refresh();
		}

		private void EventHandler_SM_Data_objectsDimensionPointContentChanged(SM_DimensionPoint sender, Boolean ContainsContent)
		{
			// Updates are taken only from a point of the same type whose parent shares this
			// parent's original object, so copies of one object stay in sync. The point repaints
			// only when the flag actually changes.
			if (sender.sm_elementType != sm_elementType)
				return;
			if (sm_parentObjekt == null)
				return;
			if (sender.sm_parentObjekt == null)
				return;
			if (sm_parentObjekt.sm_original != sender.sm_parentObjekt.sm_original)
				return;

			if (_ContainInhalt != ContainsContent)
			{
				_ContainInhalt = ContainsContent;
				Refresh();
			}
		}

		private void EventHandler_SM_Data_RelationDimensionPointContentChanged(SM_DimensionPoint sender, Boolean ContainsContent)
		{
			if (sender.sm_elementType != sm_elementType)
				return;
			if (sm_parentRelationLine == null)
				return;
			if (sender.sm_parentRelationLine == null)
				return;
			// When this line is not synchronized with its original, the sender must sit on this
			// same line; when it is synchronized, the two lines must share the same original.
			if (!sm_parentRelationLine.sm_synchronizeWithOriginal && sm_parentRelationLine != sender.sm_parentRelationLine)
				return;
			if (sm_parentRelationLine.sm_synchronizeWithOriginal && sm_parentRelationLine.sm_original != sender.sm_parentRelationLine.sm_original)
				return;

			if (_ContainInhalt != ContainsContent)
			{
				_ContainInhalt = ContainsContent;
				Refresh();
			}
		}

		private void EventHandler_SM_Data_relationTypeChanged(SM_RelationLine sender, SM_RelationTypeResult relationResult)
		{
			try
			{
				// Only a change for the same original line and the same relation result guid is
				// taken. The new result replaces the old one and the badge repaints.
				if (sm_parentRelationLine != null && 
					sender.sm_original == sm_parentRelationLine.sm_original &&
					relationResult.sm_guid == sm_relationTypeResult.sm_guid)
				{
					sm_relationTypeResult = relationResult;
					// The size is saved before Refresh, because OnPaint resizes the control to the
					// new path bounds.
					var oldSize = Size;
					Refresh();
					//if size changed then inform the parent
					if (Size != oldSize)
						sm_parentRelationLine.Refresh();
				}
			}
			catch (Exception Ex)
			{
				DebugLogbook.write(Ex);
				SM_MessageBoxFunctions.showMessageBox(Ex);
			}
		}

		#endregion

		#region IImageable
		public Image sm_image
		{
			// Each read renders a new metafile at middle quality through SM_GetImage, which may be
			// null on error.
			get { return SM_GetImage(SM_QualityStates.MiddleQuality); }
		}

		public Point sm_imageLocation
		{
			get { throw new System.Exception("The method or operation is not implemented."); }
		}

		public int sm_imageDrawOrder
		{
			get { return 4; }
		}

		public bool sm_imageDrawIt
		{
			get { return true; }
		}

		public SM_ImageableMethod sm_imageableMethod
		{
			get { return SM_ImageableMethod.DirectDraw; }
		}

		public void sm_directDraw(Graphics g)
		{
			// The caller's transform is kept and this point's Location is applied before it, so drawing
			// happens in the caller's coordinates at the control's position. It is restored
			// afterwards.
			var saveMatrix = g.Transform.Clone();
			// The path is rebuilt by this draw, so Region and SM_GraphicsPath use these shapes
			// until the next paint.
			sm_resetGraphicsPath();
			using (var targetMatrix = new Matrix())
			{
				var x = Location.X;
				var y = Location.Y;
				g.ResetTransform();

				targetMatrix.Multiply(saveMatrix);
				// Prepend applies the offset before the caller's transform. With Location (10,5)
				// and a caller scale of 2, the local point (0,0) ends up at (20,10).
				targetMatrix.Translate(x, y, MatrixOrder.Prepend);

				g.Transform = targetMatrix;

				// Makes sure sm_create has run when the control has no window, just as SM_GetImage
				// does.
				if (!Created) Load_Event(null, null);
				SM_ZeichneElement(g);

				sm_drawDescriptionText(g);
				sm_drawDates(g);

				g.ResetTransform();
				g.Transform = saveMatrix;
			}
		}
		#endregion IImageable
	}
}
