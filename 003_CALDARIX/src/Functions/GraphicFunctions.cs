using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.IO;
using System.Drawing.Text;

namespace CALDARIX.Functions {
  /// <summary>
  /// Static helpers only; the protected constructor blocks direct instances but still allows
  /// subclasses.
  /// </summary>
  public class GraphicFunctions {

    /// <summary>
    /// Shared by getBrighterColor, which divides each channel by 0.7, so 100 becomes 142 and 200 is
    /// capped at 255.
    /// </summary>
    protected const float COLOR_DARKER_LIGHTER_FACTOR = 0.7f;

    protected GraphicFunctions() {
    }

    /// <summary>
    /// returns a random color using a static seed
    /// </summary>
    /// <returns></returns>
    public static Color getRandomColor() {
      // The fixed seed of 5 means every call returns the same colour. Random.Next's upper bound is
      // exclusive, so each channel lies between 0 and 254.
      Random random = new Random(5);
      return Color.FromArgb(random.Next(0, 255), random.Next(0, 255), random.Next(0, 255));
    }

    /// <summary>
    /// resizes a graphics path by the given value
    /// </summary>
    /// <param name="graphicsPath"></param>
    /// <param name="factor"></param>
    public static void resizeGraphicsPath(GraphicsPath graphicsPath, float factor) {
      if (graphicsPath != null) {
        if (graphicsPath.PointCount != 0) {
          // A factor of 1 or below zero leaves the path unchanged. Zero also fails the check, so a
          // path is never collapsed to a point.
          if ((factor != 1f) && (factor > 0f)) {
            // These bounds are taken before scaling, so the re-centring below can compare the old
            // box with the new one.
            RectangleF actualBounds = graphicsPath.GetBounds();
            //wenn der Buchstabe "schmaler" als 30 Pixel ist, muss der Faktor etwas erhöht werden, sonst erreicht
            //der Buchstabe die Ränder des Graphicsobj nicht.
            if (actualBounds.Width < 30) {
              // Paths narrower than 30 units get a larger factor, which makes them reach the edges
              // of the drawing area.
              factor += 0.12f;
            }

            using (Matrix resizeMatrix = new Matrix()) {
              graphicsPath.StartFigure();
              resizeMatrix.Scale(factor, factor);
              graphicsPath.Transform(resizeMatrix);

              RectangleF transformedBounds = graphicsPath.GetBounds();
              // The same matrix is reused for the translation, so it has to be reset first or the
              // scale would be applied a second time.
              resizeMatrix.Reset();

              // The offset splits the size change evenly on both sides and then cancels how far
              // the origin moved during scaling. This keeps the figure centred on its old box.
              float SpaceDifferenceWidth = actualBounds.Width - transformedBounds.Width;
              float SpaceDifferenceHeight = actualBounds.Height - transformedBounds.Height;
              float diffX = transformedBounds.X - actualBounds.X;
              float diffY = transformedBounds.Y - actualBounds.Y;

              SpaceDifferenceWidth /= 2;
              SpaceDifferenceHeight /= 2;

              SpaceDifferenceWidth -= diffX;
              SpaceDifferenceHeight -= diffY;

              // A path with exactly three points is pushed up by a further half of the vertical
              // origin shift.
              if (graphicsPath.PointCount == 3) //open arrow xD
                SpaceDifferenceHeight -= diffY / 2;

              resizeMatrix.Translate(SpaceDifferenceWidth, SpaceDifferenceHeight);
              graphicsPath.Transform(resizeMatrix);

              graphicsPath.CloseFigure();
            }
          }
        }
      }
    }

    /// <summary>
    /// saves the given metafile as emf
    /// </summary>
    /// <param name="file"></param>
    /// <param name="targetLocation"></param>
    public static void saveMetafileAsEmf(Metafile file,string targetLocation) {
      if (file != null) {
        IntPtr hmf = file.GetHenhmetafile();
        // The first call, with a null buffer, only asks for the size. The second call fills an
        // array of exactly that size.
        uint bufferSize = OperatingSystems.MicrosoftWindows32.getMetaFileBits(hmf, 0, null);
        Byte[] bytes = new Byte[bufferSize];
        OperatingSystems.MicrosoftWindows32.getMetaFileBits(hmf, bufferSize, bytes);

        // ".emf" is always appended, so the target location must be passed without an extension.
        using (var fs = System.IO.File.Create(targetLocation + ".emf")) {
          fs.Write(bytes, 0, (int)bufferSize);
        }
      }
    }

    /// <summary>
    /// Returns null for a null metafile. Otherwise it returns the raw enhanced-metafile bits
    /// encoded as Base64.
    /// </summary>
    public static String convertMetafileToString(Metafile mf) {
      if (mf == null) {
        return null;
      }
      else {
        IntPtr hmf = mf.GetHenhmetafile();
        uint bufferSize = OperatingSystems.MicrosoftWindows32.getMetaFileBits(hmf, 0, null);
        Byte[] bytes = new Byte[bufferSize];
        OperatingSystems.MicrosoftWindows32.getMetaFileBits(hmf, bufferSize, bytes);
        return Convert.ToBase64String(bytes);
      }
    }

    public static byte[] convertImageToByteArray(Image imageIn, ImageFormat format) {
      if (imageIn == null) {
        // A null image gives an empty array rather than null, so callers can check the length
        // without a null test.
        return (new Byte[] { });
      }
      else {
        using (MemoryStream ms = new MemoryStream()) {
          imageIn.Save(ms, format);
          return ms.ToArray();
        }
      }
    }

    /// <summary>
    /// Defaults to PNG.
    /// </summary>
    public static byte[] convertImageToByteArray(Image imageIn) {
      return (convertImageToByteArray(imageIn, ImageFormat.Png));
    }

    public static Image convertByteArrayToImage(Byte[] byteArrayIn) {
      var ms = new MemoryStream(byteArrayIn);
      return (Image.FromStream(ms));
    }

    /// <summary>
    /// returns an image which contains a big red X
    /// </summary>
    /// <param name="width">the width of the red error X</param>
    /// <param name="height">the height of the red error X</param>
    /// <returns></returns>
    public static Bitmap getErrorImage(Int32 width, Int32 height) {
      // Both sides must be at least 5 pixels, otherwise a NotSupportedException is thrown.
      if (width < 5) {
        throw new NotSupportedException("the width should greater than 5 pixel");
      }
      if (height < 5) {
        throw new NotSupportedException("the height should greater than 5 pixel");
      }
      Bitmap errorBitmap = new Bitmap(width, height);

      using (Graphics graphics = Graphics.FromImage(errorBitmap)) {
        // The frame starts at 2,2 but keeps most of the full size. Its right and bottom edges
        // reach the bitmap's size, so the last pixel row and column of the frame fall outside the
        // image.
        Rectangle rec = new Rectangle(2, 2, width - 2, height - 2);
        graphics.DrawRectangle(Pens.Red, rec);
        graphics.DrawLine(Pens.Red, rec.Left, rec.Top, rec.Right, rec.Bottom);
        graphics.DrawLine(Pens.Red, rec.Right, rec.Top, rec.Left, rec.Bottom);
      }
      return errorBitmap;
    }

    /// <summary>
    /// Erzeugt ein Graphics Objekt von schlechter Qualität
    /// Verwendung: für neue Graphics Objekte
    /// </summary>
    public static void setLowQuality(Graphics grafik) {
      if (grafik == null) {
        return;
      }
      grafik.SmoothingMode = SmoothingMode.HighSpeed;
      grafik.CompositingMode = CompositingMode.SourceOver;
      grafik.CompositingQuality = CompositingQuality.HighSpeed;
      grafik.InterpolationMode = InterpolationMode.Bicubic;
      grafik.TextRenderingHint = TextRenderingHint.SystemDefault;
    }

    /// <summary>
    /// Erzeugt ein Graphics Objekt von mittlerer Qualität
    /// Verwendung: für neue Graphics Objekte
    /// </summary>
    public static void setMiddleQuality(Graphics grafik) {
      if (grafik == null) {
        return;
      }
      grafik.SmoothingMode = SmoothingMode.Default;
      grafik.CompositingMode = CompositingMode.SourceOver;
      grafik.CompositingQuality = CompositingQuality.AssumeLinear;
      grafik.InterpolationMode = InterpolationMode.Default;
      grafik.TextRenderingHint = TextRenderingHint.SystemDefault;
    }

    /// <summary>
    /// Erzeugt ein Graphics Objekt von hoher Qualität
    /// Verwendung: für neue Graphics Objekte
    /// </summary>
    public static void setHighQuality(Graphics grafik) {
      if (grafik == null) {
        return;
      }
      grafik.SmoothingMode = SmoothingMode.HighQuality;
      grafik.CompositingMode = CompositingMode.SourceOver;
      grafik.CompositingQuality = CompositingQuality.HighQuality;
      grafik.InterpolationMode = InterpolationMode.HighQualityBilinear;
      grafik.TextRenderingHint = TextRenderingHint.SingleBitPerPixelGridFit;
    }

    /// <summary>
    /// Fügt ein Bild an die obere linke Ecke eines quadratischen png Bildes
    /// an bzw resized es
    /// liefert ein Bild mit dem originalen Ratio
    /// Verwendung: KeyImage, BackgroundImage
    /// </summary>
    /// <param name="image">Image welches bearbeitet werden soll</param>
    /// <param name="NewSize">Größe des quadratischen Bildes</param>
    /// <returns></returns>
    public static Bitmap getIcon(Image image, int NewSize) {
      return getIcon(image, NewSize, VerticalAlignment.Top, HorizontalAlignment.Left, Color.Transparent);
    }

    /// <summary>
    /// GetThumbnailImage requires an abort callback. Returning false means the thumbnail is never
    /// cancelled.
    /// </summary>
    public static bool thumbnailCallback() {
      return false;
    }
    /// <summary>
    /// Fügt ein Bild an die obere linke Ecke eines quadratischen png Bildes
    /// an bzw resized es
    /// liefert ein Bild mit dem originalen Ratio
    /// Verwendung: KeyImage, BackgroundImage
    /// </summary>
    /// <param name="image">Image welches bearbeitet werden soll</param>
    /// <param name="NewSize">Größe des quadratischen Bildes</param>
    /// <returns></returns>
    public static Bitmap getIcon(Image image, int NewSize, VerticalAlignment VerticalAlignment, HorizontalAlignment HorizontalAlignment) {
      return getIcon(image, NewSize, VerticalAlignment, HorizontalAlignment, Color.Transparent);
    }
    /// <summary>
    /// Fügt ein Bild an die obere linke Ecke eines quadratischen png Bildes
    /// an bzw resized es
    /// liefert ein Bild mit dem originalen Ratio
    /// Verwendung: KeyImage, BackgroundImage
    /// </summary>
    /// <param name="image">Image welches bearbeitet werden soll</param>
    /// <param name="NewSize">Größe des quadratischen Bildes</param>
    /// <returns></returns>
    public static Bitmap getIcon(Image image, int NewSize, VerticalAlignment VerticalAlignment, HorizontalAlignment HorizontalAlignment, Color BackgroundColor) {
      if (image == null)
        throw new ArgumentNullException("image");
      if (image.PixelFormat == PixelFormat.Undefined)
        throw new ArgumentException("image", "perhaps image is disposed?");
      if (NewSize < 4)
        throw new ArgumentException("NewSize", "the new size should be greater than 4");

      //wenns schon quadratisch ist (png?) geht alles viel einfacher :-)
      if (image.Width == NewSize && image.Height == NewSize)
        return new Bitmap(image);

      // Square input only needs scaling, so alignment and background colour are ignored here
      // (scaled by the Bitmap constructor: libgdiplus has no GetThumbnailImage).
      if (image.Width == image.Height) {
        return new Bitmap(image, NewSize, NewSize);
      }

      int ActualWidth, ActualHeight;
      int imgStartPosX = 0;
      int imgStartPosY = 0;


      //Formatiert den eigentlichen Bitmap auf
      if (image.Width > image.Height) {
        //setze die breite auf den max wert und rechne die höhe
        ActualWidth = NewSize;
        // The wider side becomes NewSize and the other side keeps the aspect ratio. For example,
        // 200x100 at NewSize 50 gives 50x25, and Center alignment then starts it at Y 12.
        ActualHeight = (int)Math.Round((ActualWidth / (float)image.Width) * image.Height, 0, MidpointRounding.AwayFromZero);
        if (VerticalAlignment == VerticalAlignment.Center) {
          imgStartPosY = (NewSize - ActualHeight) / 2;
        }
        else if (VerticalAlignment == VerticalAlignment.Bottom) {
          imgStartPosY = NewSize - ActualHeight;
        }
      }
      else {
        //setze die höhe auf den max wert und rechne die breite
        ActualHeight = NewSize;
        // Same as above for tall images. For example, 100x200 at NewSize 50 gives 25x50, and Right
        // alignment places it at X 25.
        ActualWidth = (int)Math.Round((ActualHeight / (float)image.Height) * image.Width, 0, MidpointRounding.AwayFromZero);
        if (HorizontalAlignment == HorizontalAlignment.Center) {
          imgStartPosX = (NewSize - ActualWidth) / 2;
        }
        else if (HorizontalAlignment == HorizontalAlignment.Right) {
          imgStartPosX = NewSize - ActualWidth;
        }
      }


      //Erstellt das Bitmap
      Bitmap FormattedImage = new Bitmap(NewSize, NewSize, PixelFormat.Format32bppArgb);
      // Both Transparent and Empty count as "no background". In that case the canvas is left
      // transparent and no fill is drawn.
      if (BackgroundColor == Color.Transparent || BackgroundColor == Color.Empty) {
        FormattedImage.MakeTransparent();
      }

      using (Graphics graphics = Graphics.FromImage(FormattedImage)) {
        setHighQuality(graphics);
        if (BackgroundColor != Color.Transparent && BackgroundColor != Color.Empty) {
          graphics.FillRectangle(new SolidBrush(BackgroundColor), 0, 0, NewSize, NewSize);
        }
        // The source rectangle is the whole input image, scaled into the aspect-correct target
        // area inside the square.
        graphics.DrawImage(new Bitmap(image),
        new Rectangle(imgStartPosX, imgStartPosY, ActualWidth, ActualHeight),
        new Rectangle(0, 0, image.Width, image.Height),// der quell ausschnitt beim reinkopieren
        GraphicsUnit.Pixel);
      }
      return FormattedImage;
    }

    /// <summary>
    /// Liefert das Bild auf die prozentuale Größe skaliert
    /// </summary>
    /// <param name="FullsizeImage"></param>
    /// <param name="precent"></param>
    /// <returns></returns>
    public static Bitmap getResizedImage(Image FullsizeImage, byte precent) {
      if (FullsizeImage == null) {
        return null;
      }
      if ((precent < 1) && (precent > 99)) {
        throw new NotSupportedException("the percentage value sould be between 1 and 99");
      }

      // Ceiling keeps each side at least 1 pixel for any positive percentage. For example, 10
      // pixels at 5 % gives 1.
      int NewWidth = (int)Math.Ceiling((float)FullsizeImage.Width * (float)precent / 100);
      int MaxHeight = (int)Math.Ceiling((float)FullsizeImage.Height * (float)precent / 100);
      return new Bitmap(FullsizeImage, NewWidth, MaxHeight);
    }

    public static Bitmap getResizedImage(Image FullsizeImage, ushort NewWidth, ushort MaxHeight, bool OnlyResizeIfWider) {
      // Square images always become NewWidth x NewWidth, and MaxHeight and OnlyResizeIfWider are
      // ignored.
      if (FullsizeImage.Width == FullsizeImage.Height) {
        return new Bitmap(FullsizeImage, NewWidth, NewWidth);
      }

      if (OnlyResizeIfWider)
        if (FullsizeImage.Width <= NewWidth)
          NewWidth = (ushort)FullsizeImage.Width;

      // The height follows from the aspect ratio. If it would exceed MaxHeight, the width is
      // recalculated from MaxHeight instead, so both limits hold.
      ushort NewHeight = (ushort)Math.Ceiling(((float)FullsizeImage.Height * NewWidth) / FullsizeImage.Width);

      if (NewHeight > MaxHeight) {
        // Resize with height instead
        NewWidth = (ushort)Math.Ceiling((float)FullsizeImage.Width * MaxHeight / FullsizeImage.Height);
        NewHeight = MaxHeight;
      }

      return new Bitmap(FullsizeImage, NewWidth, NewHeight);
    }

    /// <summary>
    /// Liefert das übergebene Bitd in schwarzweiß
    /// </summary>
    /// <param name="image"></param>
    /// <returns></returns>
    public static Bitmap getGrayScaleImageFrom(Image image) {
      Bitmap bm = new Bitmap(image);
      using (Graphics gr = Graphics.FromImage(bm)) {
        // The image is drawn disabled over a copy of itself, which produces the greyed look used
        // for disabled controls.
        ControlPaint.DrawImageDisabled(gr, bm, 0, 0, Color.Transparent);
      }
      return bm;
    }

    /// <summary>
    /// Liefert ein aktuelles Bild vom Bildschrim
    /// </summary>
    /// <returns></returns>
    public static Bitmap getScreenShot() {
      return SystemFunctions.getScreenShot();
    }

    public static Image convertBase64StringToImage(String Base64String) {
      if (String.IsNullOrEmpty(Base64String)) {
        throw new NotSupportedException("base64string is empty or null");
      }
      byte[] Bytes = Convert.FromBase64String(Base64String);

      // Input that decodes to zero bytes returns null instead of an image.
      if (Bytes.Length > 0) {
        MemoryStream ms = new MemoryStream(Bytes);
        return Image.FromStream(ms);
      }
      return null;
    }

    private static Boolean colorsMatch(Color color1, Color color2, Int32 tolerance) {
      if (tolerance < 0) {
        tolerance = 0;
      }
      return ((Math.Abs(color1.R - color2.R) <= tolerance) &&
              (Math.Abs(color1.G - color2.G) <= tolerance) &&
              (Math.Abs(color1.B - color2.B) <= tolerance));
    }

    private static unsafe Boolean colorsMatch(UInt32* pixelPtr, Color color1, Int32 tolerance) {
      if (tolerance < 0) {
        tolerance = 0;
      }

      //fast get pixel
      byte A = (byte)(*pixelPtr >> 24);
      byte R = (byte)(*pixelPtr >> 16);
      byte G = (byte)(*pixelPtr >> 8);
      byte B = (byte)(*pixelPtr);

      Color color2 = Color.FromArgb(A, R, G, B);

      // Unlike the overload that takes two Colors, this one also compares alpha.
      return ((Math.Abs(color1.A - color2.A) <= tolerance) &&
              (Math.Abs(color1.R - color2.R) <= tolerance) &&
              (Math.Abs(color1.G - color2.G) <= tolerance) &&
              (Math.Abs(color1.B - color2.B) <= tolerance));
    }

    /// <summary>
    /// Liefert den Umriss eines Bildes: alle Pixel, die nicht der transparenten Farbe entsprechen,
    /// zeilenweise als Rechtecke in einem GraphicsPath. Ein Bild ohne solche Pixel gibt null.
    /// </summary>
    /// <param name="bmp">das Bild</param>
    /// <param name="transparent">die Farbe, die nicht zum Umriss gehört (Color.Empty = voll transparent)</param>
    /// <param name="tolerance">erlaubte Abweichung je Farbkanal</param>
    /// <returns></returns>
    public static unsafe GraphicsPath getImageBounds(Bitmap bmp, Color transparent, Int32 tolerance) {
      GraphicsPath path = new GraphicsPath();
      Rectangle rect = new Rectangle(0, 0, bmp.Width, bmp.Height);
      BitmapData data = bmp.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
      try {
        for (int y = 0; y < data.Height; y++) {
          UInt32* row = (UInt32*)((byte*)data.Scan0 + y * data.Stride);
          int start = -1;
          for (int x = 0; x <= data.Width; x++) {
            // x == Width closes a run that reaches the right edge.
            bool inside = x < data.Width && !colorsMatch(row + x, transparent, tolerance);
            if (inside && start < 0) {
              start = x;
            } else if (!inside && start >= 0) {
              path.AddRectangle(new Rectangle(start, y, x - start, 1));
              start = -1;
            }
          }
        }
      } finally {
        bmp.UnlockBits(data);
      }
      if (path.PointCount == 0) {
        path.Dispose();
        return null;
      }
      return path;
    }

    /// <summary>
    /// Liefert die hellere Farbe zu der Übergebenen zurück 
    /// </summary>
    /// <param name="color"></param>
    /// <returns></returns>
    public static Color getBrighterColor(Color color) {
      return Color.FromArgb(((Int32)(Math.Min((color.R * (1 / COLOR_DARKER_LIGHTER_FACTOR)), 255F))), ((Int32)(Math.Min((color.G * (1 / COLOR_DARKER_LIGHTER_FACTOR)), 255F))), ((Int32)(Math.Min((color.B * (1 / COLOR_DARKER_LIGHTER_FACTOR)), 255F))));
    }

    /// <summary>
    /// Erstellt ein Image mit einem nice 3D Hintergrund, ähnlich dem alten Buttonhintergrund in WinXP Zeiten
    /// </summary>
    /// <param name="Bounds">Allgemeine Größe des Rechtecks (Returncontrol.Bounds)</param>
    /// <param name="BGColor">Hintergrundfarbe (Returncontrol.BackColor)</param>
    /// <param name="DarkColor">Dunkle Farbe (Returncontrol.ParentForm.BackColor)</param>
    /// <returns></returns>
    [Obsolete("Keine Ahnung ob die function funzt")]
    public static Bitmap Get3DBackground(Rectangle Bounds, Color BGColor, Color DarkColor) {
      return Get3DBackground(Bounds, BGColor, DarkColor, 0);
    }

    [Obsolete("Keine Ahnung ob die function funzt")]
    public static Bitmap Get3DBackground(Rectangle Bounds, Color BGColor, Color DarkColor, Int32 Verschiebung) {
      Bitmap image = new Bitmap(Bounds.Width, Bounds.Height);
      Graphics g = Graphics.FromImage(image);

      //Coolitude
      Rectangle rect = new Rectangle(new Point(0, (Bounds.Height / 2) + (Verschiebung)), new Size(Bounds.Width, ((Bounds.Height / 2) - (Verschiebung))));
      g.FillRectangle(new LinearGradientBrush(rect, BGColor, DarkColor, -90.0F), rect);

      //Coolitude
      Rectangle ret = new Rectangle(new Point(0, 0), new Size(Bounds.Width, (Bounds.Height / 2) + 1 + (Verschiebung)));
      g.FillRectangle(new LinearGradientBrush(ret, Color.FromArgb(150, BGColor), Color.FromArgb(225, DarkColor), 90.0F), ret);

      return image;
    }

    /// <summary>
    /// Erstellt ein Image mit einer Hintergrundfarbe
    /// </summary>
    /// <param name="width">Breite</param>
    /// <param name="height">Höhe</param>
    /// <param name="backcolor">Hintergrundfarbe</param>
    /// <returns></returns>
    public static Image GetEmptyBitmap(int width, int height, Color backcolor) {
      Bitmap image = new Bitmap(width, height);
      image.MakeTransparent(backcolor);
      using (Graphics g = Graphics.FromImage(image)) {
        g.Clear(backcolor);
        g.FillRectangle(new SolidBrush(backcolor), 0, 0, width, height);
      }
      return image;
    }

    /// <summary>
    /// RulerColor 0-200
    /// </summary>
    /// <param name="Percent"></param>
    /// <returns></returns>
    public static Color GetGradient(int Percent) {
      return GetGradient(Percent, 255);
    }

    /// <summary>
    /// RulerColor 0-200
    /// </summary>
    /// <param name="Percent"></param>
    /// <param name="Alpha"></param>
    /// <returns></returns>
    public static Color GetGradient(int Percent, int Alpha) {
      int red=0;
      int green=0;
      int blue=0;

      // Values 0 to 49 go from red to yellow, and 50 to 100 go from yellow to green. For example,
      // 25 gives (255,127,0) and 75 gives (128,255,0).
      if (0 <= Percent && Percent < 50) {
        red = (255);
        green = Percent * 255 / 50;
        blue = 0;
      }

      if (50 <= Percent && Percent <= 100) {
        red = 255 - (Percent - 50) * 255 / 50;
        green = (255);
        blue = 0;
      }

      // 200 is a special value that gives a fixed blue. Any other value outside 0 to 100 gives
      // black.
      if (Percent == 200) {
        red = 0;
        green = 150;
        blue = (255);
      }



      return Color.FromArgb(Alpha, red, green, blue);
    }

    /// <summary>
    /// Liefert das Bild mit einer heleren Farbe zurück
    /// </summary>
    /// <param name="baseImage">Bild</param>
    /// <param name="brightNess">Helligkeintswert (0-255)</param>
    /// <returns></returns>
    public static Bitmap getLightImage(Bitmap baseImage, int brightNess) {
      //http://www.codeproject.com/KB/GDI-plus/CsTranspTutorial2.aspx

      if (brightNess == 0) {
        return null;
      }




      // The brightness is scaled to 0 to 1 and added to R, G and B through the translation row of
      // the matrix. For example, 51 adds 0.2 to each channel.
      float cVal = ((float)brightNess / (float)255);

      float[][] matrix = { 
            new float[] {1, 0, 0, 0, 0},
            new float[] {0, 1, 0, 0, 0},
            new float[] {0, 0, 1, 0, 0},
            new float[] {0, 0, 0, 1, 0},
            new float[] {cVal, cVal, cVal, 0, 1}};


      // The result is a new bitmap, so the caller's bitmap is not changed.
      Bitmap img = new Bitmap(baseImage);
      using (ImageAttributes attributes = new ImageAttributes()) {
        Rectangle rectangle = new Rectangle(0, 0, img.Width, img.Height);

        ColorMatrix colorMatrix = new ColorMatrix(matrix);

        // create a graphics object from the image
        using (Graphics gp = Graphics.FromImage(img)) {
          gp.InterpolationMode = InterpolationMode.HighQualityBicubic;

          attributes.SetColorMatrix(colorMatrix);

          // draw the image recangle the image transparent being set with the color matrix.
          gp.DrawImage(img, rectangle, 0, 0, img.Width, img.Height, GraphicsUnit.Pixel, attributes);
        }
      }
      return img;
    }

    public static Bitmap LightImage(Image image, bool moreLight) {
      Bitmap OwnImage = new Bitmap(image);
      for (int x = 0; x < OwnImage.Width; x++) {
        for (int y = 0; y < OwnImage.Height; y++) {
          Color cur = OwnImage.GetPixel(x, y);
          // Only pixels that are fully transparent black are skipped. Every other pixel is
          // lightened.
          if (!(cur.A == 0 && cur.R == 0 && cur.G == 0 && cur.B == 0)) {
            if (moreLight == false) {
              cur = ControlPaint.Light(cur);
            }
            else {
              cur = ControlPaint.LightLight(cur);
            }
            OwnImage.SetPixel(x, y, cur);
          }
        }
      }
      return OwnImage;
    }

    public static Metafile CreateMetaFile(out Graphics grafik) {
      return CreateMetaFile(new Control(), out grafik);
    }

    public static Metafile CreateMetaFile(Control BaseControl, out Graphics grafik, RectangleF frame = default(RectangleF)) {
      Stream stream = new MemoryStream();
        grafik = BaseControl.CreateGraphics();
        IntPtr ipGrafik = grafik.GetHdc();

        // The stream only gives the constructor something to write to. The HDC is borrowed from
        // the control solely to set the reference device. A frame (in pixels) gives the metafile
        // its size; without one the size comes from what is drawn (not under Mono's GDI+, where
        // it stays 0 x 0).
        Metafile metafile = frame.IsEmpty ? new Metafile(stream, ipGrafik, EmfType.EmfPlusOnly) : new Metafile(stream, ipGrafik, frame, MetafileFrameUnit.Pixel, EmfType.EmfPlusOnly);
        grafik.ReleaseHdc(ipGrafik);
        grafik.Dispose();

        // The out parameter is replaced by a Graphics that draws into the metafile. The caller
        // owns it and must dispose it.
        grafik = Graphics.FromImage(metafile);
        return metafile;
    }

    public static Color intToColor(object InZahl) {
      int zahl;
      if (int.TryParse(InZahl.ToString(), out zahl)){
        // The value is range-checked first. Text that does not parse, or a value outside the
        // range, gives Transparent.
        if (zahl >= -16777512 && zahl <= 16777512) {
            return Color.FromArgb(zahl);
        }
      }
      return Color.Transparent;
    }

    /// <summary>
    /// Erzeugt eine dunkle Farbe zu der Übergebenen
    /// </summary>
    /// <param name="BaseColor">Basis Farbe, dunkel zu erstellende Farbe</param>
    /// <returns></returns>
    public static Color getDarkColor(Color BaseColor) {
      return ControlPaint.Dark(BaseColor);
    }
  }
}
