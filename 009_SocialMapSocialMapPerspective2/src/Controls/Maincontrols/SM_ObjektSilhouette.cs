using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using SocialMap.Core.Properties;

namespace SocialMap.SocialMapPerspective2.Controls.Maincontrols
{
    /// <summary>
    /// SM_ObjektSilhouette class
    /// </summary>
    public class SM_ObjektSilhouette : UserControl
    {
        /// <summary>
        /// scaled graphics path for current 
        /// </summary>
        private GraphicsPath _drawGraphicsPath;
        /// <summary>
        /// scaled rectangle for current objekt
        /// </summary>
        private RectangleF _drawRectangle;
        /// <summary>
        /// RectangleF for edge
        /// </summary>
        private RectangleF _EdgeRectange;
        /// <summary>
        /// Pen for drawing
        /// </summary>
        private Pen _stift;


        /// <summary>
        /// Initializes a new instance of the <see cref="SM_ObjektSilhouette"/> class.
        /// </summary>
        public SM_ObjektSilhouette()
        {
            // The outline starts hidden and is shown only through sm_show while an object is
            // moved.
            Visible = false;
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.SetStyle(ControlStyles.Selectable, false);
            // Opaque together with the Clear in OnPaint means the control paints its whole area
            // itself.
            this.SetStyle(ControlStyles.Opaque, true);
            _stift = new Pen(Color.DarkGray, 1.0f);
            _stift.MiterLimit =0;
            // A one-pixel dark grey dashed pen draws the moving outline.
            _stift.DashStyle = DashStyle.Dash;
        }

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether [user abort].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [user abort]; otherwise, <c>false</c>.
        /// </value>
        public bool sm_userAbort
        {
            get
            {
                return _sm_userAbort;
            }
            set
            {
                _sm_userAbort = value;
            }

        }
        /// <summary>
        /// boolean if the user abort
        /// </summary>
        private bool _sm_userAbort;



        /// <summary>
        /// Gets or sets the parent objekt.
        /// </summary>
        /// <value>
        /// The parent objekt.
        /// </value>
        public SM_Objekte sm_parentObjekt
        {
            get
            {
                return _sm_parentObjekt;
            }
            set
            {
                _sm_parentObjekt = value;
            }
        }

        /// <summary>
        /// Saves the parent object from this instance is created
        /// </summary>
        private SM_Objekte _sm_parentObjekt;

        #endregion

        #region Methods

        /// <summary>
        /// Sets size core? to workaround a DotNet bug
        /// </summary>
        /// <param name="x">The X Position.</param>
        /// <param name="y">The Y Position.</param>
        protected override void SetClientSizeCore(int x, int y)
        {
            //waroundaround autosize bug with graphicsPath
            if (_drawRectangle != RectangleF.Empty)
            {
                // Once a draw rectangle is known, its size overrides any requested client size, so
                // auto-sizing cannot change it.
                base.SetClientSizeCore((int)_drawRectangle.Width, (int)_drawRectangle.Height);
            }
            else
                base.SetClientSizeCore(x, y);
        }

        #region sm_show/hide
        /// <summary>
        /// Shows the specified SM_ObjektSilhouette.
        /// </summary>
        public void sm_show()
        {
            if (_sm_parentObjekt != null)
            {
                this.SuspendLayout();
                // Position and size are copied from the parent object so the outline starts
                // exactly over it.
                this.Location = _sm_parentObjekt.Location;
                this.Visible = true;
                this.Enabled = true;
                // Each show resets the abort flag, so an abort from an earlier move does not carry
                // over.
                sm_userAbort = false;
                this.Size = _sm_parentObjekt.Size;
                this.BackColor = _sm_parentObjekt.sm_parentTabpage.BackColor;
                if (_sm_parentObjekt.sm_isIndex)
                {
                    _drawRectangle = _sm_parentObjekt.sm_indexPathBounds;
                    // Subtracting and adding zero leaves the bounds unchanged; the copy equals the
                    // index path bounds.
                    _drawRectangle = new RectangleF(_drawRectangle.X - 0, _drawRectangle.Y - 0, _drawRectangle.Width + 0, _drawRectangle.Height + 0);
                    _drawGraphicsPath = _sm_parentObjekt.sm_indexGraphicsPath;
                }
                else
                {
                    _drawRectangle = _sm_parentObjekt.sm_imagePathBounds;
                    _drawGraphicsPath = _sm_parentObjekt.sm_imageGraphicsPath;
                }
                // The relate handle is a 12 by 12 area at the outline's top left corner.
                _EdgeRectange = new RectangleF(_drawRectangle.Location, new SizeF(12, 12));
                // The region clips the control to the path bounds so nothing outside them is
                // painted.
                this.Region = new Region(_drawRectangle);
                // The outline is added to the same tab page as the object and brought to the front
                // so it draws above it.
                this._sm_parentObjekt.sm_parentTabpage.Controls.Add(this);
                this.BringToFront();
                this.ResumeLayout(true);
            }
        }


        /// <summary>
        /// Hides this instance.
        /// </summary>
        public void sm_hide()
        {
            if (!this.Visible)
                return;

            // Hiding drops the path and detaches the control from its parent; sm_show adds it
            // again next time.
            _drawGraphicsPath = null;
            this.Visible = false;
            this.Enabled = false;
            this.Parent = null;

        }
        #endregion

        #endregion





        /// <summary>
        /// Gets or sets the SM ArbeitsFläche
        /// </summary>
        /// <value>The SM ArbeitsFläche</value>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("SocialMap")]
        public virtual SM_WorkArea SM_Arbeitsbereich
        {
            get
            {
                // This throws if no parent object has been set.
                return _sm_parentObjekt.sm_workArea;
            }
        }


        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.Paint" /> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Windows.Forms.PaintEventArgs" /> that contains the event data.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(this.BackColor);

            // Nothing but the background is drawn until sm_show has set the bounds.
            if (_drawRectangle == RectangleF.Empty)
                return;

            // Width and height are reduced by one so the right and bottom edges fall inside the
            // clipped area.
            e.Graphics.DrawRectangle(_stift, _drawRectangle.X, _drawRectangle.Y, _drawRectangle.Width - 1.0f, _drawRectangle.Height - 1.0f);
            if (_sm_parentObjekt.sm_canRelate)
            {
                e.Graphics.DrawImage(Resources.res_Bitmap_EdgeTopLeft64x64, _EdgeRectange);
            }
        }

        /// <summary>
        /// Gets the location
        /// </summary>
        /// <returns></returns>
        public Point sm_getLocation()
        {
            Point pos = this.Location;
            // Adds the path offset to the control position, giving the on-screen top-left of the
            // drawn shape.
            return new Point((int)(pos.X + _drawRectangle.Location.X), (int)(this.Location.Y + _drawRectangle.Location.Y));
        }

        /// <summary>
        /// Initializes the component.
        /// </summary>
        private void InitializeComponent()
        {
            this.Name = "SM_ObjektSilhouette";
        }


    }
}
