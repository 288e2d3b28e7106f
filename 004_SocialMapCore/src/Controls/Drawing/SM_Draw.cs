namespace SocialMap.Core.Controls.Drawing
{
	using System;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Drawing.Imaging;
	using System.Windows.Forms;

	using CALDARIX.Functions;

	using SocialMap.Core.Functions;

	public class SM_Draw
	{
		public static int ZeichnenAbstand4ControlButton = 4;
		private SM_Draw() : base()
		{
		}

		/// <summary>
		/// Setzt die QualitÃ¤t der ZeichenflÃ¤che.
		/// </summary>
		/// <param name="grafik"></param>
		/// <param name="quality"></param>
		public static void setQuality(Graphics grafik, SM_QualityStates quality)
		{
			if (quality == SM_QualityStates.HighQuality)
			{
				GraphicFunctions.setHighQuality(grafik);
			}
			else if (quality == SM_QualityStates.MiddleQuality)
			{
				GraphicFunctions.setMiddleQuality(grafik);
			}
			else
				GraphicFunctions.setLowQuality(grafik);
		}

		#region Checked
		/// <summary>
		/// Get Encoder
		/// </summary>
		/// <param name="mimeType"></param>
		/// <returns></returns>
		public static System.Drawing.Imaging.ImageCodecInfo GetEncoderInfo(string mimeType)
		{
			System.Drawing.Imaging.ImageCodecInfo[] encoders;
			encoders = System.Drawing.Imaging.ImageCodecInfo.GetImageEncoders();
			// Returns the first installed encoder whose MIME type matches exactly; null if none
			// matches, so callers must check.
			for (int j = 0; j < encoders.Length; ++j)
			{
				if (encoders[j].MimeType == mimeType)
				{
					return encoders[j];
				}
			}
			return null;
		}

		/// <summary>
		/// Zeichnet ein Wasserzeichen in ein Grafik-Objekt.
		/// </summary>
		/// <param name="grafik"></param>
		/// <param name="AusgangRechteck"></param>
		/// <param name="SchriftFamilie"></param>
		/// <param name="WasserZeichenText"></param>
		public static void SM_DrawWaterMark(Graphics grafik, RectangleF AusgangRechteck, System.Drawing.FontFamily SchriftFamilie, string WasserZeichenText)
		{

			// Bestimme die Textausgabe-Parameter, angelehnt an den verfÃ¼gbaren Platz
			const float ost_initSchriftgroesse = 10.0f; // Basis-Schriftgroesse um GroessenverhÃ¤ltnise zu ermitteln

			// Variabeln
			float schriftgroesse = ost_initSchriftgroesse;

			// Container fÃ¼r die Zeichenvorbereitungen
			GraphicsContainer Container = grafik.BeginContainer();

			// Grafikzeug
			grafik.ResetTransform();
			// SourceOver blends the nearly transparent fill and outline with what is already drawn
			// instead of replacing the pixels.
			grafik.CompositingMode = CompositingMode.SourceOver;

			// Formen und Font-Vorbereitung setzen
			System.Drawing.Font SchriftArt2 = new Font(SchriftFamilie, schriftgroesse);
			// Bestimme MaÃŸe des Ost-Textes bei der Basisgroesse
			System.Drawing.SizeF SchriftGroesse = grafik.MeasureString(WasserZeichenText, SchriftArt2);// Bestimme DimensionsverhÃ¤ltnis (AbmessungenVerhÃ¤ltnis) 
			// The font size is scaled by the smaller of the width and height ratios so the text
			// fits both ways; e.g. a 400x100 area with text measuring 80x16 at size 10 gives
			// ratios 5 and 6.25, so 5 is used.
			float ost_AbmVerh = AusgangRechteck.Width / SchriftGroesse.Width; // Das Verhaeltnis von Bildbreite zu Textbreite
			if (ost_AbmVerh > AusgangRechteck.Height / SchriftGroesse.Height) // Das Verhaeltnis von Bildhoehe zu Texthoehe
				ost_AbmVerh = AusgangRechteck.Height / SchriftGroesse.Height; // Passe das Verhaeltnis an
			// The result is size * ratio + ratio, so with ratio 5 the base size 10 becomes 55
			// rather than 50, widening the text along the diagonal.
			schriftgroesse = schriftgroesse * ost_AbmVerh + ost_AbmVerh; //  Passe Schriftgroesse an unter BerÃ¼cksichtigung des 
																		 //  DimensionsverhÃ¤ltnis
																		 //  Das + AbmessungenVerhÃ¤ltnis ist ein kleiner Obolus an die Darstellung:
																		 //  der Rechner geht ohne diesen Obulus bei typischen 
																		 //  Seitenverhaeltnissen von Bildschirmen (ca. 15-21") davon aus,
																		 //  dass der verfuegbare 
																		 //  Platz die Groessenberechnung nach oben drueckt:
																		 //  In Wahrheit ist der Platz bei bestimmten 
																		 //  Seitenverhaeltnissen aber nur geringfuegig erweitert.
																		 //  Ohne den Obulus deckt die Schrift bei Bildschirmen mit groÃŸer Inch-Zahl
																		 //  mit einem Seitenverhaeltniss von 4:3 nicht die Diagonale ab.
			SchriftArt2.Dispose(); // Notwendige Rechte freigeben

			// Rotationskram
			double _y = AusgangRechteck.Height - AusgangRechteck.Y;
			// Width and height are reduced by the location, so for an area not at the origin the
			// angle follows these differences rather than the true diagonal.
			double _x = AusgangRechteck.Width - AusgangRechteck.X;
			// The rotation angle in degrees comes from the area's height-to-width slope; e.g. a
			// 400x100 area at the origin gives atan(0.25), about 14 degrees.
			float w_grad = (float)(Math.Atan(_y / _x) / (Math.PI / 180));

			// The transform is set on the graphics inside a container so that the caller's
			// transform and settings are restored by EndContainer afterwards.
			using (Matrix m = new Matrix()) // Neue Matrix aufrufen
			{

				// Ermittle Groesse des Wasserzeichen-Textes
				using (System.Drawing.Font SchriftArt3 = new Font(SchriftFamilie, schriftgroesse, FontStyle.Bold | FontStyle.Italic))
				{
					RectangleF x = new RectangleF(AusgangRechteck.Location, grafik.MeasureString(WasserZeichenText, SchriftArt3));
					// The shift along x is the text height times the slope angle in radians, not
					// degrees, moving the rotated text sideways by about one line height scaled by
					// that angle.
					float x_dif = (float)(x.Height * Math.Atan(_y / _x));
					float y_dif = 0.0f;

					// Rotationskram
					m.RotateAt(w_grad, AusgangRechteck.Location, MatrixOrder.Append);
					// Appended after the rotation, so the shift is applied in the already rotated
					// coordinates of the device.
					m.Translate(x_dif, y_dif, MatrixOrder.Append);
					grafik.Transform = m;

					// Die eigentliche Zeichenroutine:
					Color TC = Color.FromArgb(14, 0, 0, 0);
					using (GraphicsPath p = new GraphicsPath(FillMode.Winding)) // Einen Figurenpfad zum auffÃ¼llen erstellen
					{
						// The path is laid out in the rectangle measured with the bold italic font
						// so its size matches what was measured.
						p.AddString(WasserZeichenText, SchriftFamilie, (int)(FontStyle.Bold | FontStyle.Italic), schriftgroesse, x, StringFormat.GenericDefault);

						grafik.FillPath(new System.Drawing.SolidBrush(TC), p);
						grafik.DrawPath(new Pen(Color.FromArgb(16, 0, 0, 0), 1), p);
					}

				}
				grafik.Flush();
			}
			// Rotation beenden
			grafik.ResetTransform();
			// Zeichenvorbereitung beenden
			grafik.EndContainer(Container);

		}

		/// <summary>
		/// Zeichnet eine Copy-Figur.
		/// </summary>
		/// <param name="grafik"></param>
		/// <param name="bereich"></param>
		/// <param name="gpath"></param>
		/// <returns></returns>
		public static Graphics CopyFigure(Graphics grafik, RectangleF bereich, out GraphicsPath gpath)
		{
			LinearGradientBrush lgb = new LinearGradientBrush(new PointF(bereich.Width / 2, 0), new PointF(bereich.Width / 2, bereich.Height), SM_Variablen.COLOR_WINDOWCONTROLS_BACKCOLOR, Color.FromArgb(180, SM_Variablen.COLOR_WINDOWCONTROLS_BACKCOLOR));
			SolidBrush br = new SolidBrush(Color.Black);
			// The returned path is drawn with a fixed pen thickness of 3 and filled black.
			gpath = CopyFigure(bereich, 3);
			grafik.FillPath(br, gpath);
			return grafik;
		}

		/// <summary>
		/// Zeichnet eine Copy-Figur.
		/// </summary>
		/// <param name="bereich"></param>
		/// <param name="PinselDicke"></param>
		/// <returns></returns>
		public static GraphicsPath CopyFigure(RectangleF bereich, int PinselDicke)
		{
			GraphicsPath path = new GraphicsPath(FillMode.Winding);

			PointF A, B, C;
			A = new PointF(bereich.Location.X + PinselDicke, bereich.Location.Y + bereich.Height / 2);
			B = new PointF(bereich.X + PinselDicke, bereich.Y + bereich.Height - PinselDicke);
			// The x end of the bottom line is the width divided by the pen thickness, so a larger
			// thickness shortens the line; e.g. width 30 and thickness 3 end at x + 10.
			C = new PointF(bereich.X + (bereich.Width / PinselDicke), bereich.Y + bereich.Height - PinselDicke);
			path.AddLines(new PointF[] { A, B, C });

			// The circle diameter is one seventh of the width, placed at the bottom left inside
			// the thickness margin.
			float EllipsenHoehe = bereich.Width / 14.0f;
			path.AddEllipse(bereich.X + PinselDicke, (bereich.Y + bereich.Height - EllipsenHoehe * 2) - PinselDicke, EllipsenHoehe * 2, EllipsenHoehe * 2);
			path.CloseAllFigures();
			return path;
		}
		#endregion
		#region Button-Region und grafische Zeichenroutinen
		/// <summary>
		/// Gibt die Elliptische Region eines Buttons bei einer vorgegebenen MaÃŸzahl wieder.
		/// </summary>
		/// <param name="ButtonMasse"></param>
		/// <returns></returns>
		public static Region Button_EllipseRegion(Size ButtonMasse)
		{
			// The corners are cut by 4 pixels each way, giving an octagon; buttons smaller than 8
			// pixels on a side yield overlapping points.
			int ZeichenBereich = 4;
			GraphicsPath GP = new GraphicsPath();
			Point[] Punkte = new Point[8];
			Punkte[0] = new Point(ZeichenBereich, 0);
			Punkte[1] = new Point(0, ZeichenBereich);
			Punkte[2] = new Point(0, ButtonMasse.Height - ZeichenBereich);
			Punkte[3] = new Point(ZeichenBereich, ButtonMasse.Height);
			Punkte[4] = new Point(ButtonMasse.Width - ZeichenBereich, ButtonMasse.Height);
			Punkte[5] = new Point(ButtonMasse.Width, ButtonMasse.Height - ZeichenBereich);
			Punkte[6] = new Point(ButtonMasse.Width, ZeichenBereich);
			Punkte[7] = new Point(ButtonMasse.Width - ZeichenBereich, 0);
			GP.AddPolygon(Punkte);
			return new Region(GP);
		}

		/// <summary>
		/// Zuordner fÃ¼r einnzelne Zeichengraph-Objekte.
		/// </summary>
		/// <param name="grafik"></param>
		/// <param name="Groesse"></param>
		/// <param name="Farbe"></param>
		/// <param name="Dicke"></param>
		/// <returns></returns>
		public static Graphics Button_Dock(Graphics grafik, Size Groesse, Color Farbe, float Dicke)
		{
			GraphicFunctions.setLowQuality(grafik);


			// Fixed pixel coordinates, all shifted by the shared margin, so the symbol does not
			// scale with the button size.
			Point[] points = new Point[]
			{
				new Point(0 + SM_Draw.ZeichnenAbstand4ControlButton,6 + SM_Draw.ZeichnenAbstand4ControlButton),
				new Point(3 + SM_Draw.ZeichnenAbstand4ControlButton, 6 + SM_Draw.ZeichnenAbstand4ControlButton),
				new Point(3 + SM_Draw.ZeichnenAbstand4ControlButton, 0 + SM_Draw.ZeichnenAbstand4ControlButton),
				new Point(8 + SM_Draw.ZeichnenAbstand4ControlButton, 0 + SM_Draw.ZeichnenAbstand4ControlButton),
				new Point(8 + SM_Draw.ZeichnenAbstand4ControlButton, 6 + SM_Draw.ZeichnenAbstand4ControlButton),
				new Point(11 + SM_Draw.ZeichnenAbstand4ControlButton, 6 + SM_Draw.ZeichnenAbstand4ControlButton),
				new Point(6 + SM_Draw.ZeichnenAbstand4ControlButton, 6 + SM_Draw.ZeichnenAbstand4ControlButton),
				new Point(5 + SM_Draw.ZeichnenAbstand4ControlButton, 13 + SM_Draw.ZeichnenAbstand4ControlButton),
				new Point(6 + SM_Draw.ZeichnenAbstand4ControlButton, 6 + SM_Draw.ZeichnenAbstand4ControlButton)
			};

			Pen dicke = new Pen(Farbe, Dicke);
			grafik.DrawPolygon(dicke, points);

			return grafik;
		}

		/// <summary>
		/// Zuordner fÃ¼r einnzelne Zeichengraph-Objekte.
		/// </summary>
		/// <param name="grafik"></param>
		/// <param name="Groesse"></param>
		/// <param name="Farbe"></param>
		/// <param name="Dicke"></param>
		public static void Button_Break(Graphics grafik, Size Groesse, Color Farbe, float Dicke)
		{
			GraphicFunctions.setLowQuality(grafik);
			// Two bars of twice the pen thickness, inset by the margin at the left and right
			// edges, filling the height minus both margins.
			grafik.FillRectangle(new SolidBrush(Farbe), new RectangleF(SM_Draw.ZeichnenAbstand4ControlButton, SM_Draw.ZeichnenAbstand4ControlButton, Dicke * 2, Groesse.Height - (SM_Draw.ZeichnenAbstand4ControlButton * 2)));
			grafik.FillRectangle(new SolidBrush(Farbe), new RectangleF(Groesse.Width - SM_Draw.ZeichnenAbstand4ControlButton - Dicke * 2, SM_Draw.ZeichnenAbstand4ControlButton, Dicke * 2, Groesse.Height - (SM_Draw.ZeichnenAbstand4ControlButton * 2)));
			// The graphics object passed in stays owned by the caller, so callers may keep drawing
			// on it after this call.
			grafik.Flush();
		}

		/// <summary>
		/// Zuordner fÃ¼r einnzelne Zeichengraph-Objekte.
		/// </summary>
		/// <param name="grafik"></param>
		/// <param name="Groesse"></param>
		/// <param name="Farbe"></param>
		/// <param name="Dicke"></param>
		/// <returns></returns>
		public static Graphics Button_Minimize(Graphics grafik, Size Groesse, Color Farbe, float Dicke)
		{
			GraphicFunctions.setLowQuality(grafik);
			// Verschachtelte SubfunktionsErgebnisse fÃ¼r die Graph-Paint-Routine Bilden
			// erst die fÃ¼r Minimize benÃ¶tigten Punkte auf ZeichenflÃ¤che setzen
			Point[] punkte = new Point[] {
			new Point((Groesse.Width / 2), Groesse.Height - SM_Draw.ZeichnenAbstand4ControlButton),
			new Point((Groesse.Width - SM_Draw.ZeichnenAbstand4ControlButton), Groesse.Height / 2),
			new Point((SM_Draw.ZeichnenAbstand4ControlButton), Groesse.Height / 2)
		};
			Pen dicke = new Pen(Farbe, Dicke);
			// Linien auf ZeichenFlÃ¤che setzen
			grafik.DrawPolygon(dicke, punkte);
			return grafik;

		}

		/// <summary>
		/// Zuordner fÃ¼r einnzelne Zeichengraph-Objekte.
		/// </summary>
		/// <param name="grafik"></param>
		/// <param name="Groesse"></param>
		/// <param name="Farbe"></param>
		/// <param name="Dicke"></param>
		/// <returns></returns>
		public static Graphics Button_Maximize(Graphics grafik, Size Groesse, Color Farbe, float Dicke)
		{
			GraphicFunctions.setLowQuality(grafik);
			// Verschachtelte SubfunktionsErgebnisse fÃ¼r die Graph-Paint-Routine Bilden
			// erst die fÃ¼r Maximize benÃ¶tigten Punkte auf ZeichenflÃ¤che setzen
			Point[] punkte = new Point[] {
			new Point((Groesse.Width / 2), (Groesse.Height / 2)),
			new Point((Groesse.Width - SM_Draw.ZeichnenAbstand4ControlButton), Groesse.Height - SM_Draw.ZeichnenAbstand4ControlButton),
			new Point((SM_Draw.ZeichnenAbstand4ControlButton), Groesse.Height - SM_Draw.ZeichnenAbstand4ControlButton)
		};
			// Linien auf ZeichenFlÃ¤che setzen
			Pen dicke = new Pen(Farbe, Dicke);
			grafik.DrawPolygon(dicke, punkte);
			return grafik;

		}

		/// <summary>
		/// Zuordner fÃ¼r einnzelne Zeichengraph-Objekte.
		/// </summary>
		/// <param name="grafik"></param>
		/// <param name="Groesse"></param>
		/// <param name="Farbe"></param>
		/// <param name="Dicke"></param>
		/// <returns></returns>
		public static Graphics Button_SendToTray(Graphics grafik, Size Groesse, Color Farbe, float Dicke)
		{
			GraphicFunctions.setLowQuality(grafik);
			Pen dicke = new Pen(Farbe, Dicke);
			// The circle's diameter is a quarter of the width, kept inside the bottom right corner
			// by the pen thickness plus one pixel.
			int RadiusBreite = Groesse.Width / 4;
			int Start_x = Groesse.Width - RadiusBreite - (int)Dicke - 1;
			int Start_y = Groesse.Height - RadiusBreite - (int)Dicke - 1;
			grafik.DrawEllipse(dicke, Start_x, Start_y, RadiusBreite, RadiusBreite);
			return grafik;
		}

		/// <summary>
		/// Zuordner fÃ¼r einnzelne Zeichengraph-Objekte.
		/// </summary>
		/// <param name="grafik"></param>
		/// <param name="bounds"></param>
		/// <param name="Farbe"></param>
		/// <param name="Dicke"></param>
		/// <returns></returns>
		public static Graphics Button_Close(Graphics grafik, Rectangle bounds, Color Farbe, float Dicke)
		{
			GraphicFunctions.setLowQuality(grafik);
			// Verschachtelte SubfunktionsErgebnisse fÃ¼r die Graph-Paint-Rout ine Bilden

			// Linien auf ZeichenFlÃ¤che setzen

			Pen dicke = new Pen(Farbe, Dicke);
			// Both diagonals are offset by the bounds location, so the cross can be drawn inside a
			// sub rectangle of the surface.
			grafik.DrawLine(dicke, new Point(SM_Draw.ZeichnenAbstand4ControlButton + bounds.X, SM_Draw.ZeichnenAbstand4ControlButton + bounds.Y),
				new Point((bounds.Width - SM_Draw.ZeichnenAbstand4ControlButton) + bounds.X, (bounds.Height) - SM_Draw.ZeichnenAbstand4ControlButton + bounds.Y));

			grafik.DrawLine(dicke, new Point((bounds.Width - SM_Draw.ZeichnenAbstand4ControlButton) + bounds.X, SM_Draw.ZeichnenAbstand4ControlButton + bounds.Y),
				new Point(SM_Draw.ZeichnenAbstand4ControlButton + bounds.X, (bounds.Height - SM_Draw.ZeichnenAbstand4ControlButton) + bounds.Y));

			return grafik;
		}
		#endregion

		#region Polygon, Linien und Kreise
		/// <summary>
		/// Zeichnet Polygone in eine Grafikobjekt.
		/// </summary>
		/// <param name="grafik"></param>
		/// <param name="pointsarray"></param>
		/// <param name="brush"></param>
		/// <param name="pen"></param>
		/// <param name="UseBrush"></param>
		/// <param name="UsePen"></param>
		public static void SM_DrawPolygon(Graphics grafik, Point[] pointsarray, Brush brush, Pen pen, bool UseBrush, bool UsePen)
		{
			// An empty array draws nothing; a null array throws here.
			if (pointsarray.Length > 0)
			{
				if (UseBrush == true)
				{
					grafik.FillPolygon(brush, pointsarray, FillMode.Winding);
				};
				if (UsePen == true)
				{
					grafik.DrawPolygon(pen, pointsarray);
				};
			}
		}

		/// <summary>
		/// Zeichnet eine einfache Einzelne Line in ein Grafikobjekt.
		/// </summary>
		/// <param name="grafik"></param>
		/// <param name="CapOnStart"></param>
		/// <param name="CapOnEnd"></param>
		/// <param name="Farbe"></param>
		/// <param name="Thickness"></param>
		/// <param name="Start"></param>
		/// <param name="End"></param>
		public static void SM_DrawLine(Graphics grafik, bool CapOnStart, bool CapOnEnd, Color Farbe, int Thickness, Point Start, Point End)
		{
			Pen p = new Pen(Farbe, Thickness);
			if (CapOnStart == true)
			{
				p.StartCap = LineCap.ArrowAnchor;
			}
			else
			{
				p.StartCap = LineCap.Flat;
			}
			if (CapOnEnd == true)
			{
				p.EndCap = LineCap.ArrowAnchor;
			}
			else
			{
				p.EndCap = LineCap.Flat;
			}
			grafik.DrawLine(p, Start, End);
		}

		/// <summary>
		/// Zeichnet eine einfache Einzelne Line in ein Grafikobjekt.
		/// </summary>
		/// <param name="grafik"></param>
		/// <param name="pointsarray"></param>
		/// <param name="pen"></param>
		public static void SM_DrawLine(Graphics grafik, Point[] pointsarray, Pen pen)
		{
			if (pointsarray.Length == 2)
			{
				grafik.DrawLine(pen, pointsarray[0], pointsarray[1]);
			}

		}

		/// <summary>
		/// Fügt einem GraphicsPath einzelne Linien hinzu.
		/// </summary>
		/// <param name="gp"></param>
		/// <param name="pointsarray"></param>
		public static void sm_addLine(GraphicsPath gp, Point[] pointsarray)
		{
			if (pointsarray.Length == 2)
			{
				gp.StartFigure();
				gp.AddLine(pointsarray[0], pointsarray[1]);
				gp.CloseFigure();
			}
		}

		/// <summary>
		/// Zeichnet einfache Linienzüge in ein Grafikobjekt.
		/// </summary>
		/// <param name="grafik"></param>
		/// <param name="pointsarray"></param>
		/// <param name="pen"></param>
		public static void SM_DrawLines(Graphics grafik, Point[] pointsarray, Pen pen)
		{
			if (pointsarray.Length > 0)
			{
				// Points are taken in pairs as separate segments, not as a connected chain; an odd
				// last point is ignored.
				for (int i = 0; i < pointsarray.Length; i += 2)
				{
					if ((i + 1) < pointsarray.Length)
					{
						grafik.DrawLine(pen, pointsarray[i], pointsarray[i + 1]);
					}
				}
			}
		}

		/// <summary>
		/// Fügt einem GraphicsPath Polygone hinzu.
		/// </summary>
		/// <param name="gp"></param>
		/// <param name="pointsarray"></param>
		public static void sm_addPolygon(GraphicsPath gp, Point[] pointsarray)
		{
			if (pointsarray.Length > 0)
			{
				gp.StartFigure();
				gp.AddPolygon(pointsarray);
				gp.CloseFigure();
			}
		}

		/// <summary>
		/// Fügt einem GraphicsPath einen Kreis hinzu.
		/// </summary>
		/// <param name="gp"></param>
		/// <param name="pointsarray"></param>
		public static void sm_addCircle(GraphicsPath gp, Point[] pointsarray)
		{
			if (pointsarray.Length == 2)
			{
				// The second point is used as width and height, not as the opposite corner.
				Rectangle rectangle = new Rectangle(pointsarray[0], (Size)pointsarray[1]);
				gp.StartFigure();
				gp.AddEllipse(rectangle);
				gp.CloseFigure();
			}
		}

		/// <summary>
		/// Zeichnet ein einfache Kreise in ein Grafikobjekt.
		/// </summary>
		/// <param name="grafik"></param>
		/// <param name="point"></param>
		/// <param name="groesse"></param>
		public static void SM_DrawCircle(Graphics grafik, Point point, float groesse)
		{
			// The pen colour and width are fixed; the size is truncated to whole pixels.
			grafik.DrawEllipse(new Pen(Color.PowderBlue, 100), point.X, point.Y, (int)groesse, (int)groesse);
		}

		/// <summary>
		/// Zeichnet einfache Kreise in ein Grafikobjekt.
		/// </summary>
		/// <param name="grafik"></param>
		/// <param name="pointsarray"></param>
		/// <param name="brush"></param>
		/// <param name="pen"></param>
		/// <param name="UseBrush"></param>
		/// <param name="UsePen"></param>
		public static void SM_DrawCircle(Graphics grafik, Point[] pointsarray, Brush brush, Pen pen, bool UseBrush, bool UsePen)
		{
			if (pointsarray.Length == 2)
			{
				Rectangle rectangle = new Rectangle(pointsarray[0], (Size)pointsarray[1]);

				// Each part is drawn only when its flag is set and the tool is not null.
				if (UseBrush == true && brush != null)
				{
					grafik.FillEllipse(brush, rectangle);
				};
				if (UsePen == true && pen != null)
				{
					grafik.DrawEllipse(pen, rectangle);
				};
			}
		}

		/// <summary>
		/// Skaliert die Zeichenflächenobjekte.
		/// </summary>
		/// <param name="points"></param>
		/// <param name="ScaleX"></param>
		/// <param name="ScaleY"></param>
		/// <returns></returns>
		public static Point[] SkalierePointArray(Point[] points, float ScaleX, float ScaleY)
		{
			GraphicsPath gp = new GraphicsPath();
			gp.AddPolygon(points);
			// Scaling is skipped when both factors are 1, leaving only the conversion to integer
			// points.
			if (ScaleX != 1 || ScaleY != 1)
			{
				Matrix matrix = new Matrix();
				// The offset recentres the scaled shape by half the growth, e.g. width 20 scaled
				// by 1.5 grows by 10, giving dx = -5; since Translate is prepended, it is applied
				// before scaling.
				float dx = (gp.GetBounds().Width * ScaleX - gp.GetBounds().Width) / -2;
				float dy = (gp.GetBounds().Height * ScaleY - gp.GetBounds().Height) / -2;
				matrix.Scale(ScaleX, ScaleY);
				matrix.Translate(dx, dy);

				gp.Transform(matrix);
			}

			Point[] Points = new Point[gp.PathPoints.Length];

			for (int i = 0; i < gp.PathPoints.Length; i++)
			{
				// Coordinates are truncated toward zero, not rounded.
				Points[i] = new Point((int)gp.PathPoints[i].X, (int)gp.PathPoints[i].Y);
			}

			return Points;
		}
		#endregion
	}
}
