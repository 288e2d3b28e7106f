/*
 * A WinForms control that draws one horizontal generation line on the genogram tab page, with a
 * bold label holding the generation number and/or name, and keeps the list of objects docked to
 * that line. The control's Region is a widened band around the line combined with the label
 * bounds, so only that area takes mouse input. A right-button drag in the left grab area moves the
 * line. While an object is dragged over the line, the overlay methods record it and highlight the
 * band, and on mouse-up the genogram is asked to add the object to this generation. Handlers on
 * the genogram and object data keep sm_objekte in sync. When the tab page reports the lines as
 * sorted, the label is renumbered and the docked objects are repositioned.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using CALDARIX.Helpers;
using SocialMap.Core.Functions;
using SocialMap.Core.Interfaces;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts;
using SocialMap.SocialMapPerspective2.Data;
using SocialMap.SocialMapPerspective2.Functions;
using SocialMap.SocialMapPerspective2.Models;

#endregion

namespace SocialMap.SocialMapPerspective2.Controls.Maincontrols
{
    public class SM_GenerationLine : SM_SocialMapElementDraft, IOverlay, IImageable, IDisposable
    {
        #region Constants

        public const int HELPLINE_THICKNESS = 1;
        public const int CONTROL_RECTANGLE_WIDTH = 20;
        public const int CONTROL_PEN_WIDTH = 1;
        public const int CONTROL_RECTANGLE_HEIGHT = 10;
        /// <summary>
        /// Color is not a compile-time constant type, so the two colours are static fields rather
        /// than const.
        /// </summary>
        public static Color HELPLINE_COLOR = Color.Green;
        public static Color HELPLINE_SHADE_COLOR = ControlPaint.Light(Color.LightGreen);
        public const int HELPLINE_SHADE_THICKNESS = 3;
        /// <summary>
        /// Outline of the line before it is widened; sm_createRegion rebuilds it and
        /// OnPaintBackground fills it for the overlay and mouse-over highlights.
        /// </summary>
        private GraphicsPath _graphicsPath;
        /// <summary>
        /// Cursor of the object being dragged over, saved so sm_onOverLayLost(Control) can restore
        /// it.
        /// </summary>
        private Cursor _OverlayCursor;
        /// <summary>
        /// Object currently hovering over the line that passed the docking checks; sm_onMouseUp
        /// docks it, and it is reset to null whenever the overlay ends.
        /// </summary>
        private SM_Objekte _OverlayObjekt;
        private List<SM_Objekte> _sm_objekte;
        private Orientation _sm_orientation;


        #endregion

        #region Fields
        /// <summary>
        /// Mouse coordinate along the move axis captured on a right-button press; it stays at -1
        /// until the first press.
        /// </summary>
        private int _currentLocation = -1;
        private bool _sm_moveable = true;
        private Label label1;
        #endregion

        #region Declarations
        private SM_GenerationResultModel _sm_generationResult;
        #endregion

        #region IImageable

        public Image sm_image { get { return null; } }

        public Point sm_imageLocation { get { return this.Location; } }

        public int sm_imageDrawOrder { get { return 1; } }

        public bool sm_imageDrawIt { get { return true; } }

        public SM_ImageableMethod sm_imageableMethod { get { return SM_ImageableMethod.DirectDraw; } }

        /// <summary>
        /// Paints the line and label onto an outside Graphics (the image export path) instead of
        /// the control surface, moved down by Top plus the tab page's vertical scroll so they land
        /// at page coordinates rather than visible ones.
        /// </summary>
        public void sm_directDraw(Graphics g)
        {
            int offsetY = this.Top + this.sm_parentTabpage.VerticalScroll.Value;

            Point start = this.sm_lineStart;
            start.Offset(0, offsetY);

            Point end = this.sm_lineEnd;
            // The offset sets end.X to the clip width, so the exported line runs the full drawing
            // width. Example: clip width 800 and end.X 409 give an X offset of 391, so end.X
            // becomes 800.
            end.Offset((int)g.ClipBounds.Width - end.X, offsetY);

            Rectangle labelBounds = this.label1.Bounds;
            labelBounds.Offset(2, offsetY);

            // Each getter returns a new Pen, so narrowing it here leaves the on-screen pens alone:
            // the shade goes from 3 to 2 and the main line from 1 to 0.
            Pen shadePen = this.sm_shadePen;
            shadePen.Width -= 1;

            Pen pen = this.sm_pen;
            pen.Width -= 1;

            g.DrawString(this.label1.Text, this.label1.Font, new SolidBrush(this.label1.ForeColor), labelBounds);
            g.DrawLine(shadePen, start, end);
            g.DrawLine(pen, start, end);
        }

        #endregion

        #region Initialization

        public SM_GenerationLine()
        {
            this.InitializeComponent();

            // Created here because the data event handlers and sm_addObjekt use the list before or
            // without Load.
            this._sm_objekte = new List<SM_Objekte>();

            if (DebugLogbook.useLog)
            {
                // When the debug log is on, the label gets a visible background so its bounds,
                // which take part in the hit region, can be seen.
                this.label1.BackColor = Color.Firebrick;
            }
        }

        #endregion

        #region Methods


      
        #region Overrided
        ~SM_GenerationLine()
        {
            this.Dispose(false);
        }

        /// <summary>
        /// Managed cleanup removes the data subscriptions through sm_removeCoreEvents and detaches
        /// from the tab page's sort event, so the data sources no longer reach this control after
        /// disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.sm_removeCoreEvents();

                if (this.label1 != null)
                {
                    this.label1.Dispose();
                }

                if (this._graphicsPath != null)
                {
                    this._graphicsPath.Dispose();
                }

                this._OverlayObjekt = null;

                if (this.sm_workArea != null)
                {
                    this.sm_workArea.sm_genoGramTabPage.sm_generationLinesSorted -=
                        this.EventHandler_genoGramTabPage_generationLinesSorted;
                }
            }

            base.Dispose(disposing);
        }

        void IDisposable.Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Eventhandler
        /// <summary>
        /// Runs for every generation line subscribed to the genogram, so each one first ignores
        /// events meant for another line. If the object already belongs to this line, nothing
        /// happens. Otherwise the object is taken out of every generation's list, so it belongs to
        /// one line at most, placed at x, and then locked against vertical movement.
        /// </summary>
        private void EventHandler_SM_Data_objektAddToGeneration(SM_Objekte objekt, SM_GenerationLine Generation, int x)
        {
            if (Generation != this)
            {
                return;
            }

            if (!this.sm_objekte.Contains(objekt))
            {
                foreach (SM_GenerationLine g in
                    this.sm_perspectiveData.sm_genogram.sm_generationLines.Where(g => g.sm_objekte.Contains(objekt)))
                {
                    g.sm_objekte.Remove(objekt);
                }

                objekt.Left = x;
                this.sm_objekte.Add(objekt);
                objekt.sm_moveMe(this, x);
                objekt.sm_verticalmove = false;
            }
        }

        /// <summary>
        /// Same docking steps as the genogram event handler, called directly without an event, and
        /// the line is also moved behind its sibling controls so that docked objects draw on top.
        /// </summary>
        public void sm_addObjekt(SM_Objekte objekt, int x)
        {
            if (!this.sm_objekte.Contains(objekt))
            {
                foreach (SM_GenerationLine g in
                    this.sm_perspectiveData.sm_genogram.sm_generationLines.Where(g => g.sm_objekte.Contains(objekt)))
                {
                    g.sm_objekte.Remove(objekt);
                }

                objekt.Left = x;
                this.sm_objekte.Add(objekt);
                objekt.sm_moveMe(this, x);
                objekt.sm_verticalmove = false;
                this.SendToBack();
                this.SendToBack();
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Never)]
        public override SM_ElementTypes sm_elementType { get { return base.sm_elementType; } set { } }

        /// <summary>
        /// Taken from the generation result, so reading it before sm_generationResult is set fails;
        /// assigned values are ignored.
        /// </summary>
        public override string sm_guid { get { return this.sm_generationResult.sm_guid; } set { } }

        private void EventHandler_SM_Data_objektRemoved(SM_Objekte sender)
        {
            if (this.sm_objekte.Contains(sender))
            {
                this.sm_objekte.Remove(sender);
            }
        }

        /// <summary>
        /// Objects removed from any generation are dropped here only if this line holds them, and
        /// are then free to move vertically again.
        /// </summary>
        private void EventHandler_SM_Data_objektRemovedFromGeneration(SM_Objekte objekt, SM_GenerationLine Generation)
        {
            if (this.sm_objekte.Contains(objekt))
            {
                this.sm_objekte.Remove(objekt);
                objekt.sm_verticalmove = true;
            }
        }

        /// <summary>
        /// Removing the handlers first means a repeated call never subscribes them twice, because
        /// removing a handler that is not attached has no effect in C#.
        /// </summary>
        public void sm_addCustomEvents(SM_SocialMapPerspectiveData perspectiveData)
        {
            this.sm_removeCustomEvents(perspectiveData);

            perspectiveData.sm_genogram.sm_objektAddToGeneration +=
                this.EventHandler_SM_Data_objektAddToGeneration;
            perspectiveData.sm_genogram.sm_objektRemovedFromGeneration +=
                this.EventHandler_SM_Data_objektRemovedFromGeneration;

            perspectiveData.sm_objektsData.sm_objektRemoved += this.EventHandler_SM_Data_objektRemoved;
        }

        public void sm_removeCustomEvents(SM_SocialMapPerspectiveData perspectiveData)
        {
            perspectiveData.sm_genogram.sm_objektAddToGeneration -=
                this.EventHandler_SM_Data_objektAddToGeneration;
            perspectiveData.sm_genogram.sm_objektRemovedFromGeneration -=
                this.EventHandler_SM_Data_objektRemovedFromGeneration;

            perspectiveData.sm_objektsData.sm_objektRemoved -= this.EventHandler_SM_Data_objektRemoved;
        }

        /// <summary>
        /// With no perspective data there is nothing to subscribe to, so the base events are
        /// skipped as well.
        /// </summary>
        protected override void sm_addCoreEvents()
        {
            if (this.sm_perspectiveData == null)
            {
                return;
            }

            this.sm_removeCustomEvents(this.sm_perspectiveData);
            this.sm_addCustomEvents(this.sm_perspectiveData);

            base.sm_addCoreEvents();
        }

        /// <summary>
        /// Undoes sm_addCoreEvents in reverse order: base events first, then the genogram and
        /// object handlers.
        /// </summary>
        protected override void sm_removeCoreEvents()
        {
            if (this.sm_perspectiveData == null)
            {
                return;
            }

            base.sm_removeCoreEvents();
            this.sm_removeCustomEvents(this.sm_perspectiveData);
        }
        #endregion
        #endregion

        #region Properties
        /// <summary>
        /// Both guids come from the work area, so sm_workArea must be set before they are read;
        /// setters are ignored.
        /// </summary>
        public override string sm_historyGuid { get { return this.sm_workArea.sm_historyGuid; } set { } }

        public override string sm_caseGuid { get { return this.sm_workArea.sm_caseGuid; } set { } }

        [Category("SocialMap"), Browsable(true)]
        public List<SM_Objekte> sm_objekte { get { return this._sm_objekte; } }

        /// <summary>
        /// Changing this moves the label between Top 0 and Top 5. Because sm_drawLineStartY is
        /// measured from the label, the line moves 5 pixels with it, and the region is rebuilt once
        /// the handle exists.
        /// </summary>
        [Browsable(true), DefaultValue(true), Category("SocialMap")]
        public bool sm_moveable
        {
            get { return this._sm_moveable; }
            set
            {
                if (this._sm_moveable != value)
                {
                    this._sm_moveable = value;

                    if (value)
                    {
                        this.label1.Top = 0;
                    }
                    else
                    {
                        this.label1.Top = 5;
                    }

                    if (this.Created)
                    {
                        this.Refresh();
                        this.sm_createRegion();
                    }
                }
            }
        }

        [Browsable(true), DefaultValue(Orientation.Horizontal), Category("SocialMap")]
        public Orientation sm_orientation { get { return this._sm_orientation; } set { this._sm_orientation = value; } }

        

        
        /// <summary>
        /// Setting the result also refreshes the label text from it; null clears the label.
        /// </summary>
        [Category("SocialMap"), DefaultValue(null), Browsable(true)]
        public SM_GenerationResultModel sm_generationResult
        {
            get { return this._sm_generationResult; }
            set
            {
                this._sm_generationResult = value;
                this.sm_setText();
            }
        }


        /// <summary>
        /// The line runs 5 pixels below the label. Example: with the label at Top 0 and 13 pixels
        /// high, the line sits at y 18; when the line is not moveable it sits at y 23.
        /// </summary>
        [Category("SocialMap"), Browsable(true)]
        public int sm_drawLineStartY
        {
            get { return this.label1.Top + this.label1.Height + 5; }
        }

        /// <summary>
        /// A 20x10 box starting 5 pixels above the line, e.g. y 13 to 23 when the line is at 18.
        /// The mouse handlers check only its width against e.X.
        /// </summary>
        [Category("SocialMap"), Browsable(true)]
        public Rectangle sm_controlRectangle
        {
            get
            {
                return new Rectangle(0, this.sm_drawLineStartY - 5, CONTROL_RECTANGLE_WIDTH,
                                     CONTROL_RECTANGLE_HEIGHT);
            }
        }

        /// <summary>
        /// Each getter creates a new Pen on every access. sm_widenPen's width of 6 sets how thick
        /// the hit and highlight band around the line is.
        /// </summary>
        public Pen sm_pen { get { return new Pen(HELPLINE_COLOR, HELPLINE_THICKNESS); } }
        public Pen sm_shadePen { get { return new Pen(HELPLINE_SHADE_COLOR, HELPLINE_SHADE_THICKNESS); } }
        public Pen sm_widenPen { get { return new Pen(HELPLINE_SHADE_COLOR, 6); } }
        /// <summary>
        /// Overlay and mouse-over states fill the widened path and recolour the label to match; any
        /// other state puts the label back to black.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);

            if (this.sm_focusStyle == SM_BackGroundDrawState.Overlay)
            {
                this.label1.ForeColor = SM_Variablen.COLOR_OVERLAY;

                e.Graphics.FillPath(new SolidBrush(SM_Variablen.COLOR_OVERLAY), this._graphicsPath);
            }

            else if (this.sm_focusStyle == SM_BackGroundDrawState.Overflow)
            {
                this.label1.ForeColor = SM_Variablen.COLOR_MOUSEOVER;

                e.Graphics.FillPath(new SolidBrush(SM_Variablen.COLOR_MOUSEOVER), this._graphicsPath);
            }
            else
            {
                this.label1.ForeColor = Color.Black;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            this.sm_drawIt(e.Graphics);

            // Rebuilds the hit region whenever the path's bounds width no longer equals the
            // control width, for example after the control was resized to its parent.
            if (this._graphicsPath != null)
            {
                if (this.Width != this._graphicsPath.GetBounds().Width)
                {
                    this.sm_createRegion();
                }
            }
        }

        private void sm_drawIt(Graphics g)
        {
            // The on-screen line always reaches the control's right edge, whatever sm_lineEnd.X
            // is.
            PointF p = new PointF(this.Width, this.sm_lineEnd.Y);

            g.DrawLine(this.sm_shadePen, this.sm_lineStart, p);
            g.DrawLine(this.sm_pen, this.sm_lineStart, p);
        }

        private Point sm_lineStart
        {
            get
            {
                // The start X adds the tab page's horizontal scroll to Left. sm_moveObjects sets
                // Left to 0, so it is usually just the scroll offset.
                return new Point(this.Left + this.sm_parentTabpage.HorizontalScroll.Value, this.sm_drawLineStartY);
            }
        }

        private Point sm_lineEnd
        {
            get { return new Point(this.Width, this.sm_drawLineStartY); }
        }


        /// <summary>
        /// Refreshes only on a real change, so repeated overlay or hover notifications do not cause
        /// extra repaints.
        /// </summary>
        public override SM_BackGroundDrawState sm_focusStyle
        {
            get { return this._sm_focusStyle; }
            set
            {
                if (this._sm_focusStyle != value)
                {
                    this._sm_focusStyle = value;
                    this.Refresh();
                }
            }
        }

        /// <summary>
        /// Widens the single line segment with the 6-pixel pen and XORs the label bounds into it.
        /// Areas inside exactly one of the two shapes become hit-testable, so the band and label
        /// respond to the mouse and the rest of the control lets input through.
        /// </summary>
        private void sm_createRegion()
        {
            this._graphicsPath = new GraphicsPath(SM_Variablen.DEFAULT_GRAPHICSPATH_FILLMODE);

            this._graphicsPath.StartFigure();
            this._graphicsPath.AddLine(this.sm_lineStart, this.sm_lineEnd);
            this._graphicsPath.CloseFigure();

            SM_SocialMapFunctions.sm_widen(this._graphicsPath, this.sm_widenPen);

            Region newRegion = new Region(this._graphicsPath);
            newRegion.Xor(this.label1.Bounds);

            this.Region = newRegion;
        }
        #endregion

        #region Eventhandler
        /// <summary>
        /// Order matters: events are subscribed first, then the width is taken from the parent. The
        /// text and region are built after that, because both depend on the work area and on the
        /// final width.
        /// </summary>
        private void Eventhandler_Load(object sender, EventArgs e)
        {
            this._sm_created = true;

            this.sm_addCoreEvents();

            this.Width = this.Parent.Width;
            this.sm_setText();
            this.sm_createRegion();

            this.sm_workArea.sm_genoGramTabPage.sm_generationLinesSorted +=
                this.EventHandler_genoGramTabPage_generationLinesSorted;
        }

        /// <summary>
        /// Sorting can change this line's index, so the label number and the docked objects are
        /// refreshed.
        /// </summary>
        private void EventHandler_genoGramTabPage_generationLinesSorted()
        {
            this.sm_moveObjects();
        }

        /// <summary>
        /// Starts a drag only for a right-button press inside the 20-pixel-wide grab area of a
        /// moveable line. It stores the press coordinate along the move axis as the anchor for
        /// Eventhandler_MouseMove.
        /// </summary>
        private void Eventhandler_MouseDown(object sender, MouseEventArgs e)
        {
            if (!this.sm_moveable)
            {
                return;
            }

            if (e.X > CONTROL_RECTANGLE_WIDTH)
            {
                return;
            }

            if (e.Button != MouseButtons.Right)
            {
                return;
            }

            this.sm_setMoveCursor();

            if (this.sm_orientation == Orientation.Horizontal)
            {
                this._currentLocation = e.Y;
            }
            else
            {
                this._currentLocation = e.X;
            }
        }

        private void Eventhandler_MouseHover(object sender, EventArgs e)
        {
            this.sm_workArea.sm_showToolTip(this);
        }

        private void Eventhandler_MouseLeave(object sender, EventArgs e)
        {
            if (!this.sm_moveable)
            {
                return;
            }

            this.sm_setStandardCursor();
        }

        private void sm_setMoveCursor()
        {
            if (this.sm_orientation == Orientation.Horizontal)
            {
                this.Cursor = Cursors.HSplit;
            }
            else
            {
                this.Cursor = Cursors.VSplit;
            }
        }

        private void sm_setStandardCursor()
        {
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Outside the grab area the cursor goes back to default. Inside it, a held right button
        /// moves the control by the distance from the anchor. Example: anchor 15 and e.Y 25 move
        /// Top down by 10. Because the control moves under the mouse, e.Y returns near the anchor
        /// on the next event.
        /// </summary>
        private void Eventhandler_MouseMove(object sender, MouseEventArgs e)
        {
            if (!this.sm_moveable)
            {
                return;
            }

            if (e.X > CONTROL_RECTANGLE_WIDTH)
            {
                this.sm_setStandardCursor();
                return;
            }

            this.sm_setMoveCursor();
            if (e.Button == MouseButtons.Right)
            {
                if (this.sm_orientation == Orientation.Horizontal)
                {
                    this.Top = this.Top + (e.Y - this._currentLocation);
                }
                else
                {
                    this.Left = this.Left + (e.X - this._currentLocation);
                }
            }
        }

        public int sm_middleY
        {
            get { return this.sm_drawLineStartY; }
        }

        /// <summary>
        /// The label is always cleared first, so a missing generation result leaves it empty.
        /// AsGenerationCount and AsBoth use the 1-based position in the tab page's line list.
        /// Example: the third line shows "3. " plus sm_textb, and AsBoth adds " (" sm_textc ")".
        /// </summary>
        public void sm_setText()
        {
            this.label1.Text = string.Empty;

            if (this._sm_generationResult == null)
            {
                return;
            }

            this.label1.Font = new Font(this.label1.Font, FontStyle.Bold);

            if (SM_Defaults.GENERATIONLINES_TABPAGE_SHOWTEXTTYPE == SM_GenerationLineTextType.AsGenerationCount)
            {
                this.label1.Text = (this.sm_workArea.sm_genoGramTabPage.sm_generationLines.IndexOf(this) + 1) +
                                   ". " + this._sm_generationResult.sm_generationData.sm_textb;
            }
            else if (SM_Defaults.GENERATIONLINES_TABPAGE_SHOWTEXTTYPE == SM_GenerationLineTextType.AsName)
            {
                this.label1.Text = this._sm_generationResult.sm_generationData.sm_textc;
            }
            else if (SM_Defaults.GENERATIONLINES_TABPAGE_SHOWTEXTTYPE == SM_GenerationLineTextType.AsBoth)
            {
                this.label1.Text = (this.sm_workArea.sm_genoGramTabPage.sm_generationLines.IndexOf(this) + 1) +
                                   ". " + this._sm_generationResult.sm_generationData.sm_textb +
                                   " (" + this._sm_generationResult.sm_generationData.sm_textc + ")";
            }
        }

        /// <summary>
        /// The line is reset to Left 0 and renumbered. Each docked object then moves to this line
        /// again at its own current Left, so only its vertical position follows the line.
        /// </summary>
        private void sm_moveObjects()
        {
            this.Left = 0;
            this.sm_setText();

            for (int i = 0; i < this.sm_objekte.Count; i++)
            {
                this.sm_objekte[i].sm_moveMe(this, this.sm_objekte[i].Left);
            }
        }


        /// <summary>
        /// The control takes the new font and the label gets a bold copy of it, which matches what
        /// sm_setText applies.
        /// </summary>
        private void sm_setFont(Font newFont)
        {
            this.Font = newFont;
            this.label1.Font = new Font(newFont, FontStyle.Bold);
        }

        /// <summary>
        /// Text mirrors the label's text; setting it has no effect.
        /// </summary>
        public override string Text
        {
            get { return this.label1.Text; }
            set { }
        }

        public void sm_onOverlayEnter()
        {
            this.sm_focusStyle = SM_BackGroundDrawState.Overlay;
        }

        /// <summary>
        /// Only SM_Objekte instances that are dockable in the genogram and not already on this line
        /// are accepted. The object's cursor is saved and replaced by a hand cursor before the line
        /// is highlighted.
        /// </summary>
        public void sm_onOverlayEnter(Control ControlOver)
        {
            DebugLogbook.write(LogbookActions.MethodStart);

            if (!(ControlOver is SM_Objekte))
            {
                return;
            }

            if (this.sm_objekte.Contains(ControlOver as SM_Objekte))
            {
                return;
            }

            if (!(ControlOver as SM_Objekte).sm_isDockableInGenogram)
            {
                return;
            }

            this._OverlayObjekt = ControlOver as SM_Objekte;

            this._OverlayCursor = ControlOver.Cursor;
            ControlOver.Cursor = Cursors.Hand;
            this.sm_onOverlayEnter();
            DebugLogbook.write(LogbookActions.MethodEnd);
        }

        public void sm_onOverLayLost()
        {
            DebugLogbook.write(LogbookActions.MethodStart);
            this._OverlayObjekt = null;
            this.sm_focusStyle = SM_BackGroundDrawState.None;
            DebugLogbook.write(LogbookActions.MethodEnd);
        }

        /// <summary>
        /// Puts back the cursor saved in sm_onOverlayEnter(Control), if one was saved, then clears
        /// the overlay state.
        /// </summary>
        public void sm_onOverLayLost(Control ControlOver)
        {
            DebugLogbook.write(LogbookActions.MethodStart, LogbookStates.Warning, "OverLayControl = {0}", ControlOver.ToString());

            if (this._OverlayCursor != null)
            {
                ControlOver.Cursor = this._OverlayCursor;
            }

            this.sm_onOverLayLost();
            DebugLogbook.write(LogbookActions.MethodEnd, LogbookStates.Warning, "OverLayControl = {0}", ControlOver.ToString());
        }

        /// <summary>
        /// Docks the recorded object only if it is in genogram view. The x position comes from the
        /// work area's object silhouette, so the drop lands where the dragged outline was. Either
        /// way, the overlay state is cleared afterwards.
        /// </summary>
        public void sm_onMouseUp()
        {
            DebugLogbook.write(LogbookActions.MethodStart);

            if (this._OverlayObjekt != null)
            {
                if (this._OverlayObjekt.sm_viewStyle == SM_ViewStyles.Genogram)
                {
                    this.sm_perspectiveData.sm_genogram.sm_addObjektToGeneration(this, this._OverlayObjekt, this.sm_workArea.sm_objektSilhouette.Left);
                }
            }

            this.sm_onOverLayLost();
            DebugLogbook.write(LogbookActions.MethodEnd);
        }

        /// <summary>
        /// The handler is removed from the current parent before it is added again, so that parent
        /// holds it at most once. The control then takes the new parent's font.
        /// </summary>
        protected override void OnParentChanged(EventArgs e)
        {
            if (this.Parent != null)
            {
                this.Parent.FontChanged -= this.EventHandler_Parent_FontChanged;
            }

            base.OnParentChanged(e);

            if (this.Parent != null)
            {
                this.sm_setFont(this.Parent.Font);
                this.Parent.FontChanged += this.EventHandler_Parent_FontChanged;
            }
        }

        /// <summary>
        /// Copies the parent's font only while the control is still alive and the font really
        /// differs.
        /// </summary>
        private void EventHandler_Parent_FontChanged(object sender, EventArgs e)
        {
            if ((this.Parent != null) && !this.IsDisposed)
            {
                if (this.Font != this.Parent.Font)
                {
                    this.sm_setFont(this.Parent.Font);
                }
            }
        }
        #endregion

        #region Designer
        /// <summary>
        /// Puts the label at the origin and sets the control's default size of 409x30, with a 30x30
        /// minimum and AllowDrop on. It also wires the load and mouse handlers that drive drawing
        /// and dragging.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.SuspendLayout();

            this.label1.AutoSize = true;
            this.label1.Location = new Point(0, 0);
            this.label1.Margin = new Padding(0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(35, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "label1";

            this.AllowDrop = true;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.MinimumSize = new Size(30, 30);
            this.Name = "SM_GenerationLine";
            this.Size = new Size(409, 30);
            this.Load += new EventHandler(this.Eventhandler_Load);
            this.MouseLeave += new EventHandler(this.Eventhandler_MouseLeave);
            this.MouseMove += new MouseEventHandler(this.Eventhandler_MouseMove);
            this.MouseDown += new MouseEventHandler(this.Eventhandler_MouseDown);
            this.MouseHover += new EventHandler(this.Eventhandler_MouseHover);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
