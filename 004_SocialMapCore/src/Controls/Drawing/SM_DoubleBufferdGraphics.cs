/*
 * Keeps an off-screen 32-bit ARGB bitmap with a Graphics bound to it, so callers draw into memory
 * and then copy the result onto a target Graphics in one step. CreateDoubleBuffer sizes the
 * buffer: it recreates the bitmap only when the size changes, and otherwise clears it to
 * transparent. Render then copies the DrawRectangle region across. The public repaint flag is
 * shared state: CreateDoubleBuffer and a Render with no usable bitmap set it, while reading g,
 * GetBmp and a successful Render clear it.
 */
using System;
using System.Drawing;
using CALDARIX.Helpers;
using System.Windows.Forms;

namespace SocialMap.Core.Controls.Drawing
{
    public class SM_DoubleBufferdGraphics:IDisposable
    {
        private Graphics graphics;
        private Bitmap memoryBitmap;
        private int width;
        private int height;

        /// <summary>
        /// True means the buffer was just cleared or could not be rendered, and nothing has yet
        /// been fetched through g.
        /// </summary>
        public bool repaint;

        /// <summary>
        /// Region that Render uses as both source and destination. It is reset to the full buffer
        /// only when the size changes, so a narrower value set through DrawRectangle survives
        /// same-size calls.
        /// </summary>
        private Rectangle _DrawRectangle;
        /// <summary>
        /// Counts drawing failures in Render(g, control), so that only the first failure is
        /// rethrown.
        /// </summary>
        private uint _exceptionCounter;
        public SM_DoubleBufferdGraphics()
        {
            width = 0;
            height = 0; 
            repaint = false;
        }

        /// <summary>
        ///     Creates a paint background
        /// </summary>
        /// <returns>
        /// false = no redraw needed
        /// true = redraw complete
        /// </returns>
        public bool CreateDoubleBuffer(Size size)
        {
            return CreateDoubleBuffer(size.Width, size.Height);
        }

        /// <summary>
        ///     Creates a paint background
        /// </summary>
        /// <returns>
        /// false = no redraw needed
        /// true = redraw complete
        /// </returns>
        public bool CreateDoubleBuffer(int width,int height)
        {
                // A zero dimension returns false and leaves the existing buffer, its size and the
                // flag untouched.
                if(width ==0 || height==0)
                {
                    return false;
                }
                // For example, going from 100x50 to 100x60 rebuilds the bitmap, while a second
                // 100x60 call reuses it and only clears it.
                if(width != this.width || height != this.height)
                {                    
                    this.width = width;
                    this.height = height;
                    _DrawRectangle = new Rectangle(0, 0, this.width, this.height);
                    CreateNewImage();
                }
                if(graphics != null)
                {
                    graphics.Clear(Color.Transparent);
                }
                repaint = true;
            repaint = true;
            return true;
        }

        public Rectangle DrawRectangle
        {
            get { return _DrawRectangle; }
            set { _DrawRectangle = value; }
        }

        /// <summary>
        /// Builds the buffer from the width and height fields, so those fields must already hold
        /// the new size.
        /// </summary>
        private void CreateNewImage()
        {
            // The previous buffer is released before a new one replaces it.
            if (graphics != null) graphics.Dispose();
            if (memoryBitmap != null) memoryBitmap.Dispose();
            memoryBitmap = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            memoryBitmap.MakeTransparent();
            graphics = Graphics.FromImage(memoryBitmap);
            
        }

        /// <summary>
        /// Always allocates a fresh bitmap, even at an unchanged size, then fills it with the given
        /// color. It leaves repaint as it is.
        /// </summary>
        public void Clear(Color clearfarbe)
        {
            CreateNewImage();
            graphics.Clear(clearfarbe);

        }
        public void Render(Graphics g)
        {
            if (memoryBitmap != null)
            {
                repaint = false;

                // Passing the same rectangle as destination and source copies the pixels unscaled
                // to the same coordinates.
                g.DrawImage(memoryBitmap, _DrawRectangle,
                           _DrawRectangle.X,
                           _DrawRectangle.Y,
                           _DrawRectangle.Width,
                           _DrawRectangle.Height,
                           GraphicsUnit.Pixel);
                return;
            }

            
            // With no bitmap, the flag tells callers that a redraw is still needed.
            repaint = true;

        }

        public void Render(Graphics g,Control control)
        {

            if (memoryBitmap != null )
            {
              if(memoryBitmap.Size.Width > 0)
                {
                  if(memoryBitmap.Size.Height>0)
                  {
                      repaint = false;
                      try
                      {
                          // Rectangle.Empty is (0,0,0,0). In that case nothing is drawn and the
                          // condition is only logged.
                          if(_DrawRectangle!= Rectangle.Empty)
                          g.DrawImage(memoryBitmap, _DrawRectangle,
                                                    _DrawRectangle.X,
                                                    _DrawRectangle.Y,
                                                    _DrawRectangle.Width,
                                                    _DrawRectangle.Height,
                                                    GraphicsUnit.Pixel);
                          else
                              DebugLogbook.write(new NullReferenceException("drawrectangle is null"));

                      } catch (Exception e)
                      {
                          DebugLogbook.write(e);
                          _exceptionCounter++;
                          if (DebugLogbook.useLog)
                          {
                              Exception tmp = new Exception("MemoryBitmapSize" + memoryBitmap.Size +"\n, sourceRectangle: "+ _DrawRectangle+ "\n, \n" + e.Message, e);

                              // The first failure is rethrown, wrapped with the bitmap size and
                              // rectangle. Later failures are only logged, and when logging is off
                              // every failure is swallowed.
                              if (_exceptionCounter == 1)
                                  throw tmp;
                              else
                                  DebugLogbook.write(tmp);
                          }
                          

                      }
                      return;
                  }

                }
	        }
            // Reached when the bitmap is null or has a zero width or height.
            repaint = true;

        }


        /// <summary>
        /// Get the bitmap and don't draw
        /// </summary>
        public Bitmap GetBmp()
        {
            // Returns the live buffer field itself, so later CreateNewImage or Dispose calls will
            // dispose the object the caller holds. The flag is cleared even when null is returned.
            if (memoryBitmap != null)
            {
                repaint = false;
                return memoryBitmap;
            }
            repaint = false;
            return null;
        }
        /// <summary>
        /// True when no buffer or Graphics exists yet, or when the flag still marks a pending
        /// redraw.
        /// </summary>
        public bool CanDoubleBuffer()
        {
            if(memoryBitmap == null)
            {
                return true;
            }
            if(graphics == null)
            {
                return true;
            }
            return repaint;
        }


        /// <summary>
        /// After clear is the return false
        /// </summary>
        public bool IsAnythingDrawed
        {
            // Simply the inverse of repaint.
            get
            {
                if (repaint)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Reading this property counts as drawing, because it clears repaint. It returns null
        /// before a buffer has been created.
        /// </summary>
        public Graphics g
        {
            get
            {
                repaint = false;
                return graphics;
            }
        }
        /// <summary>
        /// Setting both fields to null makes Render and CanDoubleBuffer treat the buffer as absent
        /// afterwards.
        /// </summary>
        public void Dispose()
        {
            if (graphics != null)
            {
                graphics.Dispose();
            }
            if (memoryBitmap != null)
            {
                memoryBitmap.Dispose();
            }
            memoryBitmap = null;
            graphics = null;
        }

    }
}
