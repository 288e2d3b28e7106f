using System;
using System.Collections.Generic;
using SMD = SocialMap.SocialMapPerspective2.Data;
using CALDARIX.Models;
using CALDARIX.Helpers;
using System.Drawing;
using SM = SocialMap.SocialMapPerspective2;
using SocialMap.SocialMapPerspective2.Models;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace SocialMap.SocialMapPerspective2.Functions
{
    /// <summary>
    /// Stellt allgemeine und einfache Funktionen für FaCoSys zur Verfügung
    /// Provides general and simple FaCoSys functions
    /// </summary>
    public static class SM_SocialMapFunctions
    {
        #region Object type classification

        /// <summary>
        /// Verwenden Sie diese Methode, um zu bestimmen ob der FaCo-Typ ein FaCo-Objekt ist
        /// Use this method to determine whether the FaCo type is a FaCo object
        /// </summary>
        /// <param name="typ">Zu prüfender Typ
        /// Tested Type</param>
        /// <returns>Gibt wahr zurück, wenn es sich um einen gültigen Typ handelt
        /// Returns true if it is a valid type</returns>
        public static bool sm_isObjectElementType(SM.Data.SM_ElementTypes typ)
        {
            // objekt and the four objects_ kinds count as objects. The container_ kinds are left
            // out.
            if (typ == SM.Data.SM_ElementTypes.objekt || typ == SM.Data.SM_ElementTypes.objects_data || typ == SM.Data.SM_ElementTypes.objects_events || typ == SM.Data.SM_ElementTypes.objects_hypothesis || typ == SM.Data.SM_ElementTypes.objects_results)
                return true;
            return false;
        } //sm_isObjectElementType

        /// <summary>
        /// Verwenden Sie diese Methode, um zu bestimmen ob der FaCo-Typ eine Linie ist
        /// Use this method to determine whether the FaCo type is a line
        /// </summary>
        /// <param name="typ">Zu prüfender Typ
        /// Tested Type</param>
        /// <returns>Gibt wahr zurück, wenn es sich um einen gültigen Typ handelt
        /// Returns true if it is a valid type</returns>
        public static bool sm_isRelationElementType(SM.Data.SM_ElementTypes typ)
        {
            // Figures, lines and all three line point kinds count as relations.
            if (typ == SM.Data.SM_ElementTypes.figures || typ == SM.Data.SM_ElementTypes.linien_startpunkt || typ == SM.Data.SM_ElementTypes.linien_endpunkt || typ == SM.Data.SM_ElementTypes.linien_dimensionpunkt || typ == SM.Data.SM_ElementTypes.linie)
                return true;
            return false;
        } //sm_isRelationElementType

        /// <summary>
        /// Verwenden Sie diese Methode, um zu bestimmen ob der FaCo-Typ ein Linienstart- oer ein Linienendpunkt ist
        /// Use this method to determine whether the FaCo type is a line start- or a line end-point
        /// </summary>
        /// <param name="typ">Zu prüfender Typ
        /// Tested Type</param>
        /// <returns>Gibt wahr zurück, wenn es sich um einen gültigen Typ handelt
        /// Returns true if it is a valid type</returns>
        public static bool sm_isRelationStartEndElementType(SM.Data.SM_ElementTypes typ)
        {
            if (typ == SM.Data.SM_ElementTypes.linien_startpunkt || typ == SM.Data.SM_ElementTypes.linien_endpunkt)
                return true;
            return false;
        } //sm_isRelationStartEndElementType

        /// <summary>
        /// Verwenden Sie diese Methode, um zu bestimmen ob der FaCo-Typ einem FaCo-Objekt zugeordnet werden kann
        /// Use this method to determine whether the FaCo type can be assigned to a FaCo object
        /// </summary>
        /// <param name="typ">Zu prüfender Typ
        /// Tested Type</param>
        /// <returns>Gibt wahr zurück, wenn es sich um einen gültigen Typ handelt
        /// Returns true if it is a valid type</returns>
        public static bool sm_isAttachableElementType(SM.Data.SM_ElementTypes typ)
        {
            if (typ == SM.Data.SM_ElementTypes.symptom || typ == SM.Data.SM_ElementTypes.todgeburt || typ == SM.Data.SM_ElementTypes.schwangerschaft)
                return true;
            return false;
        } //sm_isAttachableElementType

        /// <summary>
        /// Verwenden Sie diese Methode, um zu bestimmen ob der FaCo-Typ ein Ergebnis ist
        /// Use this method to determine whether the FaCo type is a result
        /// </summary>
        /// <param name="typ">Zu prüfender Typ
        /// Tested Type</param>
        /// <returns>Gibt wahr zurück, wenn es sich um einen gültigen Typ handelt
        /// Returns true if it is a valid type</returns>
        public static bool sm_isResultElementType(SM.Data.SM_ElementTypes typ)
        {
            if (typ == SM.Data.SM_ElementTypes.container_results || typ == SM.Data.SM_ElementTypes.objects_results)
                return true;
            return false;
        } //sm_isResultElementType

        /// <summary>
        /// Verwenden Sie diese Methode, um zu bestimmen ob der FaCo-Typ ein Datenelement ist
        /// Use this method to determine whether the FaCo type is a data element
        /// </summary>
        /// <param name="typ">Zu prüfender Typ
        /// Tested Type</param>
        /// <returns>Gibt wahr zurück, wenn es sich um einen gültigen Typ handelt
        /// Returns true if it is a valid type</returns>
        public static bool sm_isDataElementType(SM.Data.SM_ElementTypes typ)
        {
            if (typ == SM.Data.SM_ElementTypes.container_data || typ == SM.Data.SM_ElementTypes.objects_data)
                return true;
            return false;
        } //sm_isDataElementType

        /// <summary>
        /// Verwenden Sie diese Methode, um zu bestimmen ob der FaCo-Typ ein Ereignis ist
        /// Use this method to determine whether the FaCo type is a event
        /// </summary>
        /// <param name="typ">Zu prüfender Typ
        /// Tested Type</param>
        /// <returns>Gibt wahr zurück, wenn es sich um einen gültigen Typ handelt
        /// Returns true if it is a valid type</returns>
        public static bool sm_isEventElementType(SM.Data.SM_ElementTypes typ)
        {
            if (typ == SM.Data.SM_ElementTypes.container_events || typ == SM.Data.SM_ElementTypes.objects_events)
                return true;
            return false;
        } //sm_isEventElementType

        /// <summary>
        /// Verwenden Sie diese Methode, um zu bestimmen ob der FaCo-Typ eine Hypothese ist
        /// Use this method to determine whether the FaCo type is a hypothesis
        /// </summary>
        /// <param name="typ">Zu prüfender Typ
        /// Tested Type</param>
        /// <returns>Gibt wahr zurück, wenn es sich um einen gültigen Typ handelt
        /// Returns true if it is a valid type</returns>
        public static bool sm_isHypothesisElementType(SM.Data.SM_ElementTypes typ)
        {
            if (typ == SM.Data.SM_ElementTypes.container_hypothesis || typ == SM.Data.SM_ElementTypes.objects_hypothesis)
                return true;
            return false;
        } //sm_isHypothesisElementType

        /// <summary>
        /// Verwenden Sie diese Methode, um zu bestimmen ob der FaCo-Typ ein Dimensionspunkt ist
        /// Use this method to determine whether the FaCo type is a dimension point
        /// </summary>
        /// <param name="typ">Zu prüfender Typ
        /// Tested Type</param>
        /// <returns>Gibt wahr zurück, wenn es sich um einen gültigen Typ handelt
        /// Returns true if it is a valid type</returns>
        public static bool sm_isDimensionsPointElementType(SM.Data.SM_ElementTypes typ)
        {
            // Both the objects_ and container_ kinds of data, events, hypothesis and results
            // count, and so does helfer_auftrag.
            if (typ == SM.Data.SM_ElementTypes.objects_data || typ == SM.Data.SM_ElementTypes.objects_events || typ == SM.Data.SM_ElementTypes.objects_hypothesis || typ == SM.Data.SM_ElementTypes.objects_results || typ == SM.Data.SM_ElementTypes.container_results || typ == SM.Data.SM_ElementTypes.container_data || typ == SM.Data.SM_ElementTypes.container_events || typ == SM.Data.SM_ElementTypes.container_hypothesis || typ == SM.Data.SM_ElementTypes.helfer_auftrag)
                return true;
            return false;
        } //sm_isDimensionsPointElementType

        /// <summary>
        /// Verwenden Sie diese Methode, um zu bestimmen ob der FaCo-Typ ein Container ist
        /// Use this method to determine whether the FaCo type is a container
        /// </summary>
        /// <param name="typ">Zu prüfender Typ
        /// Tested Type</param>
        /// <returns>Gibt wahr zurück, wenn es sich um einen gültigen Typ handelt
        /// Returns true if it is a valid type</returns>
        public static bool sm_isContainerElementType(SM.Data.SM_ElementTypes typ)
        {
            if (typ == SM.Data.SM_ElementTypes.container || typ == SM.Data.SM_ElementTypes.container_data || typ == SM.Data.SM_ElementTypes.container_events || typ == SM.Data.SM_ElementTypes.container_hypothesis || typ == SM.Data.SM_ElementTypes.container_results)
                return true;
            return false;
        } //sm_isContainerElementType

        /// <summary>
        /// Wandelt einen Text in einen FaCo-Typ um
        /// Converts a text to a FaCo type
        /// </summary>
        /// <param name="typ">Typ in Form eines Textes
        /// Type as text</param>
        /// <returns>FaCo-Typ</returns>
        public static SM.Data.SM_ElementTypes sm_convertStringToElementType(string typ)
        {
            // Unknown names map to empty instead of throwing. IsDefined is case-sensitive, so
            // "Objekt" returns empty. A null string makes IsDefined throw.
            if (Enum.IsDefined(typeof(SM.Data.SM_ElementTypes), typ) == true)
                return (SM.Data.SM_ElementTypes)Enum.Parse(typeof(SM.Data.SM_ElementTypes), typ);
            return SM.Data.SM_ElementTypes.empty;
        } //sm_convertStringToElementType
        #endregion

        #region Image helper

        /// <summary>
        /// Zeichnet eine Bildumrandung und liefert das Rechteck
        /// Draws a picture border and returns the rectangle
        /// </summary>
        /// <param name="grafik">Grafik
        /// Graph</param>
        /// <param name="AusgangRechteck">Originalbildgröße
        /// Original image size</param>
        /// <param name="info">Umrandung
        /// Border</param>
        /// <returns>Verkleinerte Bildgröße
        /// Reduced image size</returns>
        public static RectangleF sm_drawImageBorder(Graphics grafik, RectangleF AusgangRechteck, SM_ImageExportInformation info)
        {
            RectangleF bild = new RectangleF();
            // Größe der Ecke
            int eck = 5;
            // Zeichenstift für die Umrandung
            Pen stift = new Pen(info.sm_borderColor, 2);
            // Both pens are set to the same miter limit, so the shadow and the border get the same
            // corners.
            stift.MiterLimit = 0;
            // Zeichenstift für die Umrandung Schatten
            Pen schattenstift = new Pen(info.sm_borderShadowColor, stift.Width * 2);
            schattenstift.MiterLimit = 0;

            // Gibt es eine Titelzeile, zeichnen wir sie auch
            SizeF TABPageTitleSize = SizeF.Empty;
            float iconHeightTemp = 0;
            bool mitTitel = false;
            // The title is drawn only if the flag is set, the text is not empty and a font is
            // given. Otherwise the title size stays empty and the outline skips the tab.
            if (info.sm_drawTitle == true && String.IsNullOrEmpty(info.sm_title) == false && info.sm_titleFont != null)
            {
                TABPageTitleSize = grafik.MeasureString(info.sm_title, info.sm_titleFont);
                iconHeightTemp = TABPageTitleSize.Height;
                // The tab width gains four times the corner plus the shadow pen width. With eck 5
                // and a shadow pen of 4, that adds 36.
                TABPageTitleSize.Width += (eck + schattenstift.Width) * 4;
                TABPageTitleSize.Height += schattenstift.Width * 2;
                if (info.sm_drawTabPageIcon == true)
                    TABPageTitleSize.Width += TABPageTitleSize.Height / info.sm_tabPageIcon.Height * info.sm_tabPageIcon.Width;
                mitTitel = true;

                // The frame is moved down and made taller by the tab height, so the title area
                // sits above the image.
                AusgangRechteck.Offset(0, TABPageTitleSize.Height);
                AusgangRechteck.Size = new SizeF(AusgangRechteck.Width, AusgangRechteck.Height + TABPageTitleSize.Height);
            } //if

            // Bild in Schatten legen und zeichnen
            PointF oben = AusgangRechteck.Location;
            // The frame grows up and left by both pen widths, 2 + 4 = 6, so the border lies
            // outside the image.
            AusgangRechteck.Location = new PointF(oben.X - stift.Width - schattenstift.Width, AusgangRechteck.Location.Y - stift.Width - schattenstift.Width);
            AusgangRechteck.Size = new SizeF(AusgangRechteck.Width + stift.Width + schattenstift.Width, AusgangRechteck.Size.Height + stift.Width + schattenstift.Width);

            //Rechteck mit abgebrochenen Ecken haben wir nun schon
            List<PointF> Punkte = new List<PointF>();

            // Beginn links oben am Rand Referänz
            Punkte.Add(new PointF(AusgangRechteck.X, AusgangRechteck.Y - TABPageTitleSize.Height + eck));
            // links unten an Rand
            Punkte.Add(new PointF(AusgangRechteck.X, AusgangRechteck.Height - eck));
            // linke Kante abschräge nach unten
            Punkte.Add(new PointF(AusgangRechteck.X + eck, AusgangRechteck.Height));
            // nach rechts unten und die rechte Kante etwas kürzer
            Punkte.Add(new PointF(AusgangRechteck.Width - eck, AusgangRechteck.Height));
            // ein Wenig hinunter gehen
            Punkte.Add(new PointF(AusgangRechteck.Width, AusgangRechteck.Height - eck));
            // ein Wenig links am unteren Rand
            Punkte.Add(new PointF(AusgangRechteck.Width, AusgangRechteck.Y + eck));

            // With a title, the top edge steps up around the tab from its right end to its left
            // corner.
            if (mitTitel == true)
            {
                // oben rechts über Rand
                Punkte.Add(new PointF(AusgangRechteck.Width - eck, AusgangRechteck.Y));
                // über Rand links wo die Titelzeile ist
                Punkte.Add(new PointF(AusgangRechteck.X + (int)TABPageTitleSize.Width + eck, AusgangRechteck.Y));
                // links unten an der Titelzeile am Rand
                Punkte.Add(new PointF(AusgangRechteck.X + (int)TABPageTitleSize.Width, AusgangRechteck.Y - (int)TABPageTitleSize.Height));
                // oben noch ganz links wegen der abgeschrägten Ecke
                Punkte.Add(new PointF(AusgangRechteck.X + eck, AusgangRechteck.Y - (int)TABPageTitleSize.Height));
            }
            else
            {
                // oben rechts über Rand
                Punkte.Add(new PointF(AusgangRechteck.Width - eck, AusgangRechteck.Y));
                // oben noch ganz links wegen der abgeschrägten Ecke
                Punkte.Add(new PointF(AusgangRechteck.X + eck, AusgangRechteck.Y - (int)TABPageTitleSize.Height));
            }

            // The returned rectangle is the area inside the border and below the title, where the
            // caller draws the image.
            bild.Location = new PointF(AusgangRechteck.X + stift.Width + schattenstift.Width, AusgangRechteck.Y + stift.Width + schattenstift.Width);
            bild.Size = new SizeF(AusgangRechteck.Width - (schattenstift.Width + stift.Width), AusgangRechteck.Height - (schattenstift.Width + stift.Width + TABPageTitleSize.Height));

            using (Matrix normeMatrix = new Matrix())
            {
                //Neue Szene herstellen
                normeMatrix.Translate(schattenstift.Width - stift.Width, schattenstift.Width - stift.Width);
                // This replaces any transform the caller had set. It is reset at the end.
                grafik.Transform = normeMatrix;
                //Umrandung des Schatten
                grafik.DrawClosedCurve(schattenstift, Punkte.ToArray(), info.sm_curveTension, FillMode.Alternate);
                if (mitTitel == true)
                {
                    //Linie zwischen Diagram und Titel - Schatten
                    grafik.DrawLine(schattenstift, new PointF(AusgangRechteck.X, AusgangRechteck.Y), new PointF(AusgangRechteck.Width - eck, AusgangRechteck.Y));
                } //if

                grafik.Flush();

                //Neue Szene herstellen
                normeMatrix.Reset();
                grafik.Transform = normeMatrix;

                //Umrandung
                grafik.DrawClosedCurve(stift, Punkte.ToArray(), info.sm_curveTension, FillMode.Alternate);
                if (mitTitel == true)
                {
                    //Linie zwischen Diagram und Titel
                    grafik.DrawLine(stift, new PointF(AusgangRechteck.X, AusgangRechteck.Y), new PointF(AusgangRechteck.Width - eck, AusgangRechteck.Y));

                    // Titel 
                    if (info.sm_drawTabPageIcon == true)
                    {
                        //Icon eintragen
                        Rectangle titleIconRectangle = new Rectangle((int)(AusgangRechteck.X + eck + schattenstift.Width), (int)(AusgangRechteck.Y - iconHeightTemp - stift.Width), (int)(iconHeightTemp / info.sm_tabPageIcon.Height * info.sm_tabPageIcon.Width), (int)iconHeightTemp);
                        grafik.DrawImage(info.sm_tabPageIcon, titleIconRectangle);

                        //Text
                        grafik.DrawString(info.sm_title, info.sm_titleFont, stift.Brush, new RectangleF(new PointF(titleIconRectangle.X + titleIconRectangle.Width + eck, AusgangRechteck.Y - iconHeightTemp - stift.Width), new SizeF(TABPageTitleSize.Width - titleIconRectangle.Width + eck, TABPageTitleSize.Height)));
                    }
                    else
                    {
                        //Text
                        grafik.DrawString(info.sm_title, info.sm_titleFont, stift.Brush, new RectangleF(new PointF(AusgangRechteck.X + eck + schattenstift.Width, AusgangRechteck.Y - iconHeightTemp - stift.Width), TABPageTitleSize));
                    }
                } //if

                // The footer uses the title font family, or a generic sans-serif family if no title font is set.
                using (Font drawFont = new Font(info.sm_titleFont != null ? info.sm_titleFont.FontFamily : FontFamily.GenericSansSerif, 10))
                {
                    //Fußzeile zeichnen.
                    SizeF groesse = Size.Empty;
                    PointF untenLinks = Point.Empty;
                    string txt = String.Empty;
                    if (!String.IsNullOrEmpty(info.sm_applicationName))
                    {
                        txt = info.sm_applicationName;
                        groesse = grafik.MeasureString(txt, drawFont);
                        untenLinks = new PointF(AusgangRechteck.X + eck, AusgangRechteck.Height + schattenstift.Width);
                        grafik.DrawString(txt, drawFont, stift.Brush, new RectangleF(untenLinks, groesse));
                    }
                    if (info.sm_drawCreationDate == true)
                    {
                        DateTime zeit = DateTime.Now;
                        txt = zeit.ToString() + " " + Language.Instance().SM_GetText("clock", "words");
                        groesse = grafik.MeasureString(txt, drawFont);
                        // The date is right-aligned by subtracting its measured width from the
                        // right edge.
                        untenLinks = new PointF(AusgangRechteck.Width - eck - groesse.Width, AusgangRechteck.Height + schattenstift.Width);
                        grafik.DrawString(txt, drawFont, stift.Brush, new RectangleF(untenLinks, groesse));
                    }
                    if (!String.IsNullOrEmpty(info.sm_userName))
                    {
                        txt = info.sm_userName;
                        groesse = grafik.MeasureString(txt, drawFont);
                        // The user name goes one font line below the date, on the right.
                        untenLinks = new PointF(AusgangRechteck.Width - eck - groesse.Width, AusgangRechteck.Height + drawFont.Height + schattenstift.Width);
                        grafik.DrawString(txt, drawFont, stift.Brush, new RectangleF(untenLinks, groesse));
                    }


                    // An unset save date, MinValue, is shown as unsaved. Because " -> " is always
                    // added, txt is never empty here.
                    if (info.sm_historySaveDate != DateTime.MinValue)
                        txt = info.sm_caseName + " -> " + info.sm_historySaveDate.ToString() + " " + Language.Instance().SM_GetText("clock", "words");
                    else
                        txt = info.sm_caseName + " -> " + Language.Instance().SM_GetText("unsaved");

                    if (txt != String.Empty)
                    {
                        StringFormat format = new StringFormat();
                        //keine Änderung der Zeilenumbrücke erlauben
                        format.Trimming = StringTrimming.Word;
                        // The width uses the last measured groesse, so this text leaves room for
                        // the user name or date on the right.
                        groesse = new SizeF(AusgangRechteck.Width - groesse.Width - eck, groesse.Height);
                        untenLinks = new PointF(AusgangRechteck.X + eck, AusgangRechteck.Height + drawFont.Height + schattenstift.Width);
                        grafik.DrawString(txt, drawFont, stift.Brush, new RectangleF(untenLinks, groesse), format);
                        format.Dispose();
                    }

                    //Logo und Produktnamen einsetzen falls angegeben
                    if (info.sm_applicationLogo != null)
                    {
                        // The logo's height is the tab height plus half the border width, and its
                        // width keeps the logo's aspect ratio. With no title, the tab height is
                        // zero, so the logo is only 1 px tall.
                        groesse = new SizeF((TABPageTitleSize.Height + stift.Width / 2) / info.sm_applicationLogo.Size.Height * info.sm_applicationLogo.Size.Width, TABPageTitleSize.Height + stift.Width / 2);
                        untenLinks = new PointF(AusgangRechteck.Width - groesse.Width - eck, AusgangRechteck.Y - stift.Width - groesse.Height);
                        grafik.DrawImage(info.sm_applicationLogo, new RectangleF(untenLinks, groesse));
                    }
                }
            }

            //Szene sichern, falls einer später nocheinmal auf die bisherige Zeichnung zugreift
            grafik.ResetTransform();
            grafik.Flush();

            //Umrandung absichtlich geschlossen lassen, dann versucht der Drucker noch am zeichnen und bei der Vorschau gibts die Fehlermeldung 0 = generiecher Fehler beim drucken!

            schattenstift.Dispose();
            stift.Dispose();
            Punkte = null;
            TABPageTitleSize = SizeF.Empty;
            return bild;
            
        } //sm_DrawImageBorder

        /// <summary>
        /// Widens the path by the pen, as GraphicsPath.Widen. libgdiplus (Mono) has no
        /// GdipWidenPath and leaves the path as it is: there each segment of the flattened path
        /// becomes a quadrangle of the pen's width, so a line keeps an area for its region and
        /// its hit test.
        /// </summary>
        public static void sm_widen(GraphicsPath path, Pen pen)
        {
            if (Type.GetType("Mono.Runtime") == null)
            {
                path.Widen(pen);
            }
            else
            {
                path.Flatten();
                PointF[] points = path.PathPoints;
                byte[] types = path.PathTypes;
                float half = pen.Width / 2f;
                path.Reset();
                path.FillMode = FillMode.Winding;
                for (int i = 1; i < points.Length; i++)
                {
                    float dx = points[i].X - points[i - 1].X;
                    float dy = points[i].Y - points[i - 1].Y;
                    float length = (float)Math.Sqrt(dx * dx + dy * dy);
                    // a new figure starts here: no segment from the previous point
                    if (length == 0 || (types[i] & (byte)PathPointType.PathTypeMask) == (byte)PathPointType.Start)
                        continue;
                    float ox = -dy / length * half;
                    float oy = dx / length * half;
                    path.AddPolygon(new PointF[] {
                        new PointF(points[i - 1].X + ox, points[i - 1].Y + oy), new PointF(points[i].X + ox, points[i].Y + oy),
                        new PointF(points[i].X - ox, points[i].Y - oy), new PointF(points[i - 1].X - ox, points[i - 1].Y - oy) });
                }
            }
        } //sm_widen
        #endregion
    }// SM_SocialMapFunctions
} //namespace
