/*
 * Implements a WinForms tab page that hosts map element controls and draws shaded outlines around
 * groups of objects behind them. Selection, clipboard and delete requests act on the work area's
 * list of activated elements and become command objects, which are handed to the work area's
 * command manager. A drag and drop either creates a new object, copies or moves an existing one,
 * or passes a single dropped file to the one importer that accepts it. Group outlines are cached
 * per group result as convex-hull points, rebuilt by handlers subscribed to the perspective data's
 * events, and painted in OnPaint and during image export. Assigning sm_socialmapPerspective wires
 * those subscriptions, so it must happen before data events can reach the page.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using SocialMap.SocialMapPerspective2.Controls.Commands;
using SocialMap.SocialMapPerspective2.Data;
using SocialMap.SocialMapPerspective2.Interfaces;
using SocialMap.SocialMapPerspective2.Models;
using CALDARIX.Functions;
using CALDARIX.Helpers;
using CALDARIX.Interfaces;
using CALDARIX.Controls.Forms;
using DevComponents.DotNetBar;
using SocialMap.Core.Controls.Drawing;
using SocialMap.Core.Controls.Window;
using SocialMap.Core.Functions;
using SocialMap.Core.Interfaces;
using SocialMap.Core.Interfaces.Import;
using SocialMap.Core.Properties;

namespace SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts
{
 
    public class SM_SocialMapTabPageDraft : SuperTabControlPanel, IGenogram, IImageable, IContextMenu, IDisposable, IClipboardHandler, ISelectable, IPasteable, IxSocialMapPerspective, IxPropertyWindow
    {
        #region Selection
        /// <summary>
        /// Adds each direct child that is an SM_SocialMapElementDraft to the work area's activated
        /// elements, passing true for each one; children of other types and controls nested deeper
        /// are not touched.
        /// </summary>
        public virtual void SelectAll()
        {
            for (int i = 0; i < Controls.Count; i++)
            {
                if (Controls[i] is SM_SocialMapElementDraft)
                    sm_workArea.sm_addActivatedElement(Controls[i] as SM_SocialMapElementDraft, true);
            }
        }

        /// <summary>
        /// True as soon as one direct child is an SM_SocialMapElementDraft; a page with no such
        /// child returns false.
        /// </summary>
        public virtual bool CanSelectAll
        {
            get
            {
                for (int i = 0; i < Controls.Count; i++)
                {
                    if (Controls[i] is SM_SocialMapElementDraft)
                        return true;
                }

                return false;
            }
        }

        #endregion
        #region IPasteable Members

        /// <summary>
        /// Guarded by CanPaste, so the clipboard list is read only when at least one non-null
        /// object qualifies; the mode for the whole batch is chosen from the first object alone.
        /// </summary>
        public virtual void Paste()
        {
            if (CanPaste)
            {
                List<SM_Objekte> list = sm_workArea.sm_clipboardManager.sm_getObjekte();
                if (list.Count > 0)
                {
                    SM_ObjektPasteCommand command = new SM_ObjektPasteCommand(list);
                    // When the first object has sm_savingIgnoreState set, the command runs in
                    // Paste mode, otherwise in Copy mode; the flags of the other objects in the
                    // list do not affect this choice.
                    if (list[0].sm_savingIgnoreState)
                    {
                        command.sm_setParameter(this, SM_ObjektPastCommandAction.Paste);
                    }
                    else
                    {
                        command.sm_setParameter(this, SM_ObjektPastCommandAction.Copy);
                    }
                    // The command is handed to the work area's command manager, which runs it; the
                    // page never places the pasted objects itself.
                    sm_workArea.sm_commandManager.executeAndAdd(command);
                }
            }
        }

        /// <summary>
        /// Returns true if any clipboard object is either hidden and already owned by this page, or
        /// has no copy on this page according to sm_existsCopyIn. Example: a single visible object
        /// that already has a copy here gives false; adding a second object with no copy here makes
        /// it true.
        /// </summary>
        public virtual bool CanPaste
        {
            get
            {
                // A missing work area, or a clipboard without SM_Objekte content, short-circuits
                // to false before the list is read.
                if (sm_workArea != null && sm_workArea.sm_clipboardManager.sm_contains(typeof (SM_Objekte)))
                {
                    List<SM_Objekte> list = sm_workArea.sm_clipboardManager.sm_getObjekte();
                    for (int i = 0; i < list.Count; i++)
                    {
                        if (list[i] != null)
                        {
                            if (!list[i].sm_visible && list[i].sm_parentTabpage == this)
                                return true;
                            // The page passed to sm_existsCopyIn is looked up through sm_guid,
                            // which is this control's Name, rather than passing this directly.
                            if (!sm_perspectiveData.sm_objektsData.sm_existsCopyIn(list[i], sm_workArea.sm_getTabPage(sm_guid)))
                                return true;
                        }
                    }
                }
                return false;
            }
        }

        #endregion

        #region IClipboardHandler Members

        /// <summary>
        /// True when at least one activated element implements IClipboardHandler and reports
        /// CanCut; an empty selection gives false. Unlike Delete, elements owned by other pages are
        /// not filtered out here.
        /// </summary>
        public virtual bool CanCut
        {
            get
            {
                for (int i = 0; i < sm_workArea.sm_currentActivatedElements.Count; i++)
                {
                    if (sm_workArea.sm_currentActivatedElements[i] is IClipboardHandler &&
                        (sm_workArea.sm_currentActivatedElements[i] as IClipboardHandler).CanCut)
                        return true;
                }
                return false;
            }
        }

        public virtual void Cut()
        {
            if (CanCut)
            {
                // The whole activated list goes onto the clipboard, including elements that are
                // not SM_Objekte, before the command is built.
                sm_workArea.sm_clipboardManager.sm_set(sm_workArea.sm_currentActivatedElements);
                // The selection size is only the capacity bound; only SM_Objekte entries are
                // added.
                List<SM_Objekte> list = new List<SM_Objekte>(sm_workArea.sm_currentActivatedElements.Count);

                for (int i = 0; i < sm_workArea.sm_currentActivatedElements.Count; i++)
                {
                    if (sm_workArea.sm_currentActivatedElements[i] is SM_Objekte)
                        list.Add(sm_workArea.sm_currentActivatedElements[i] as SM_Objekte);
                }

                // If the selection held no SM_Objekte, for example only relation lines, the
                // clipboard is still filled but no cut command runs and the selection stays as it
                // was.
                if (list.Count > 0)
                {
                    SM_ObjektCutCommand command = new SM_ObjektCutCommand(list);
                    sm_workArea.sm_commandManager.executeAndAdd(command);
                    // The selection is cleared after the command has run, so the cut objects are
                    // not left activated.
                    sm_workArea.sm_removeActivatedElement();
                }
            }
        }

        /// <summary>
        /// Same rule as CanCut: any activated IClipboardHandler that reports CanCopy is enough, and
        /// an empty selection gives false.
        /// </summary>
        public virtual bool CanCopy
        {
            get
            {
                for (int i = 0; i < sm_workArea.sm_currentActivatedElements.Count; i++)
                {
                    if (sm_workArea.sm_currentActivatedElements[i] is IClipboardHandler &&
                        (sm_workArea.sm_currentActivatedElements[i] as IClipboardHandler).CanCopy)
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Copy only puts the activated elements on the clipboard; no command is created, so the
        /// page does not change until a later Paste.
        /// </summary>
        public virtual void Copy()
        {
            if (CanCopy)
            {
                sm_workArea.sm_clipboardManager.sm_set(sm_workArea.sm_currentActivatedElements);
            }
        }

        /// <summary>
        /// The answer comes from the first activated element that implements IClipboardHandler;
        /// later elements are not consulted, so the order of the activated list decides. An empty
        /// selection, or one without such an element, gives false.
        /// </summary>
        public bool CanDelete
        {
            get
            {
                if (sm_workArea.sm_currentActivatedElements.Count > 0)
                {
                    for (int i = 0; i < sm_workArea.sm_currentActivatedElements.Count; i++)
                    {
                        if (sm_workArea.sm_currentActivatedElements[i] is IClipboardHandler)
                            return (sm_workArea.sm_currentActivatedElements[i] as IClipboardHandler).CanDelete;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Splits the selection into objects and relation lines that belong to this page and issues
        /// up to two separate commands, objects first, then lines.
        /// </summary>
        public void Delete()
        {
            if (CanDelete)
            {
                List<SM_Objekte> olist = new List<SM_Objekte>(sm_workArea.sm_currentActivatedElements.Count);
                List<SM_RelationLine> rlist = new List<SM_RelationLine>(sm_workArea.sm_currentActivatedElements.Count);

                for (int i = 0; i < sm_workArea.sm_currentActivatedElements.Count; i++)
                {
                    // Null entries and elements whose sm_parentTabpage is another page are
                    // skipped, so a selection spanning pages only deletes the part on this page.
                    if (sm_workArea.sm_currentActivatedElements[i] != null &&
                        sm_workArea.sm_currentActivatedElements[i].sm_parentTabpage == this)
                    {
                        if (sm_workArea.sm_currentActivatedElements[i] is SM_Objekte)
                            olist.Add(sm_workArea.sm_currentActivatedElements[i] as SM_Objekte);
                        else if (sm_workArea.sm_currentActivatedElements[i] is SM_RelationLine)
                            rlist.Add(sm_workArea.sm_currentActivatedElements[i] as SM_RelationLine);
                    }
                }

                // Each kind gets its own command, so a mixed selection produces two
                // command-manager entries, while an empty list produces none.
                if (olist.Count > 0)
                {
                    SM_ObjektDeleteCommand command = new SM_ObjektDeleteCommand(olist);
                    sm_workArea.sm_commandManager.executeAndAdd(command);
                }

                if (rlist.Count > 0)
                {
                    SM_RelationLineDeleteCommand command = new SM_RelationLineDeleteCommand(rlist);
                    sm_workArea.sm_commandManager.executeAndAdd(command);
                }
            }
        }

        #endregion


        #region Drawing

        /// <summary>
        /// Double buffer created in sm_addCoreEvents at the client size and released in Dispose,
        /// which then sets it to null so a second Dispose skips it.
        /// </summary>
        protected SM_DoubleBufferdGraphics SM_Graphics = new SM_DoubleBufferdGraphics();
        /// <summary>
        /// Maps each SM_ObjekteGroupResult to the Point[] convex hull of its visible members on
        /// this page; only groups with an entry here are painted, hit-tested and included in
        /// exported images.
        /// </summary>
        private Hashtable _groupHullPoints = new Hashtable();
        #endregion

        public event SM_ObjektGroupMouseDown sm_objektGroupMouseDown;
        protected void sm_onObjektGroupMouseDown(SM_ObjekteGroupResult group, MouseEventArgs e)
        {
            // Copying the delegate to a local first means a handler removed between the null check
            // and the call cannot make the call fail.
            SM_ObjektGroupMouseDown tmp = sm_objektGroupMouseDown;
            if (tmp != null)
                tmp(group, e);
        }

        #region Standard Methoden
        public SM_SocialMapTabPageDraft():base()
        {
            // Selectable lets the page take the focus in OnClick, and UserPaint with
            // AllPaintingInWmPaint routes all painting, background included, through the paint
            // handlers.
            this.SetStyle(ControlStyles.Selectable, true);
            AllowDrop = true;
            base.SetStyle(ControlStyles.UserPaint, true);
            base.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
        }

        /// <summary>
        /// The finalizer passes false, so child controls are left alone and only the graphics
        /// buffer, this page's group results and the data-event subscriptions are released.
        /// </summary>
        ~SM_SocialMapTabPageDraft()
        {
            Dispose(false);
        }

        protected override void Dispose(bool disposing)
        {
            // Unsubscribing from the data events comes first, so no handler runs on a page that is
            // being torn down.
            sm_removeCoreEvents();
            // Group results owned by this page are removed from the shared perspective list, which
            // every page reads.
            sm_objekteGroupResults.RemoveAll(group => group.sm_parentTabpage == this);
            if (SM_Graphics != null)
                SM_Graphics.Dispose();
            SM_Graphics = null;

            if (disposing)
            {
                // Disposing a child removes it from Controls and shifts the later children down
                // one index; the i-- keeps the loop on the same index so no child is skipped.
                for (int i = 0; i < Controls.Count; i++)
                {
                    if (Controls[i] != null)
                    {
                        Controls[i].Dispose();
                        i--;
                    }
                }
                Controls.Clear();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Explicit IDisposable path: disposes the children too, and suppresses the finalizer
        /// because everything has already been released.
        /// </summary>
        void IDisposable.Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
            }
        }
        /// <summary>
        /// Returns the tab caption, so lists that display this page show its title.
        /// </summary>
        public override string ToString()
        {
            return Text;
        }

        /// <summary>
        /// Reads the caption from the owning TabItem when the page is attached to one, falling back
        /// to the control's own text; assignments are discarded.
        /// </summary>
        public override string Text
        {
            get
            {
                if (TabItem != null)
                    return TabItem.Text;
                else 
                    return base.Text;
            }
            set { }
        }
        #endregion


        public virtual Image sm_iconBig
        {
            get { return Resources.res_bitmap_WorkArea500; }
        }

        public virtual Bitmap sm_icon
        {
            get { return Resources.res_bitmap_WorkArea; }
        }

        #region -> Mouse Events

        /// <summary>
        /// Start and last points are kept in screen coordinates because the reversible frame is
        /// drawn on the screen; int.MinValue in X marks a point as unset.
        /// </summary>
        private Point _rubberBandStartPoint = new Point();
        private Point _rubberBandLastPoint = new Point();
        private bool _drawRubberRectangle;

        /// <summary>
        /// Last rubber-band rectangle in screen coordinates, rebuilt on every mouse move.
        /// </summary>
        private Rectangle _sm_rubberBandRectangle = new Rectangle();

        /// <summary>
        /// Converts the stored screen rectangle to client coordinates so it can be compared with
        /// child control bounds; the size is unchanged.
        /// </summary>
        public Rectangle sm_rubberBandRectangle
        {
            get { return new Rectangle(PointToClient(_sm_rubberBandRectangle.Location), _sm_rubberBandRectangle.Size); }
        }

        /// <summary>
        /// Recomputes the whole selection from the current band: every live object whose bounds
        /// touch the rectangle is activated and every other live object is deactivated, so
        /// shrinking the band unselects objects again.
        /// </summary>
        private void sm_markObjektsOnRubberBand()
        {
            Rectangle r;
            for (int i = 0; i < Controls.Count; i++)
            {
                if (Controls[i] is SM_Objekte && SM_SocialMapElementDraft.sm_isAlive(Controls[i] as SM_Objekte))
                {
                    // Bounds are sm_size rounded up with Rectangle.Ceiling and then shifted by the
                    // child control's location.
                    r = Rectangle.Ceiling((Controls[i] as SM_Objekte).sm_size);
                    r.Offset(Controls[i].Location);
                    if (sm_rubberBandRectangle.IntersectsWith(r))
                    {
                        sm_workArea.sm_addActivatedElement(Controls[i] as SM_Objekte, true);
                    }
                    else
                    {
                        sm_workArea.sm_removeActivatedElement(Controls[i] as SM_Objekte);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the band rectangle between the start point and mousepos, clamped to the visible
        /// client area, and draws it with DrawReversibleFrame. That frame inverts the screen, so
        /// drawing the same rectangle twice erases it, which is why callers redraw the previous
        /// point before drawing a new one.
        /// </summary>
        private void sm_drawRubberBandRectangle(Point mousepos)
        {
            // tL and bR are the page corners on screen; bR is pulled in by the border and by any
            // visible, enabled scroll bar so the band never covers them.
            Point tL = PointToScreen(new Point(0, 0));
            Point bR = PointToScreen(new Point(Width, Height));
            Size borderSize = SystemInformation.BorderSize;
            bR.Offset(borderSize.Width*-1, SystemInformation.BorderSize.Height*-1);
            if (VerticalScroll.Visible && VerticalScroll.Enabled)
                bR.Offset(SystemInformation.VerticalScrollBarWidth*-1, 0);
            if (HorizontalScroll.Visible && HorizontalScroll.Enabled)
                bR.Offset(0, SystemInformation.HorizontalScrollBarHeight*-1);
            _sm_rubberBandRectangle = new Rectangle();

            // Dragging right: the band starts at the start point and its width is capped at the
            // right edge. Example: start X 100, mouse X 900 and right edge 700 give X 100 and
            // width 600.
            if (_rubberBandStartPoint.X < mousepos.X)
            {
                _sm_rubberBandRectangle.X = _rubberBandStartPoint.X;
                _sm_rubberBandRectangle.Width = Math.Min(bR.X - _rubberBandStartPoint.X,
                                                         mousepos.X - _rubberBandStartPoint.X);
            }
            else
            {
                // Dragging left: the left side is the mouse X but not beyond the page's left edge,
                // and the width reaches back to the start. Example: start X 300, mouse X 50 and
                // left edge 120 give X 120 and width 180.
                _sm_rubberBandRectangle.X = Math.Max(tL.X, mousepos.X);
                _sm_rubberBandRectangle.Width = _rubberBandStartPoint.X - _sm_rubberBandRectangle.X;
            }

            // The same rule applies vertically, clamped to the top and bottom edges.
            if (_rubberBandStartPoint.Y < mousepos.Y)
            {
                _sm_rubberBandRectangle.Y = _rubberBandStartPoint.Y;
                _sm_rubberBandRectangle.Height = Math.Min(bR.Y - _rubberBandStartPoint.Y,
                                                          mousepos.Y - _rubberBandStartPoint.Y);
            }
            else
            {
                _sm_rubberBandRectangle.Y = Math.Max(tL.Y, mousepos.Y);
                _sm_rubberBandRectangle.Height = _rubberBandStartPoint.Y - _sm_rubberBandRectangle.Y;
            }

            if (_sm_rubberBandRectangle != Rectangle.Empty)
                ControlPaint.DrawReversibleFrame(_sm_rubberBandRectangle, Color.White, FrameStyle.Dashed);
        }

        /// <summary>
        /// Filled on drag enter and on drop and cleared on drag leave; it carries what was dragged
        /// and the target page into OnDragDrop.
        /// </summary>
        protected SM_TreeViewDragData _dragData;

        /// <summary>
        /// Null when the page has no work area.
        /// </summary>
        private List<IImportConnector> sm_importerList
        {
            get
            {
                if (sm_workArea != null)
                {
                    return sm_workArea.sm_importerList;
                }
                return null;
            }
        }

        /// <summary>
        /// The payload is parsed again at drop time, not reused from DragEnter, then exactly one
        /// branch runs: tree template, existing object, user entry or file list, checked in that
        /// order.
        /// </summary>
        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            sm_dragAndDropData(this, drgevent);
            base.OnDragDrop(drgevent);

            // A payload that matched nothing, or one whose sm_allowDragDrop is false, ends the
            // drop here.
            if (_dragData == null || !_dragData.sm_allowDragDrop)
                return;

            SM_Objekte o = null;
            if (_dragData.sm_objectsdata != null)
            {
                // A new object is built from the template's drawing data; layout stays suspended
                // while it is placed at the drop point converted from screen to client
                // coordinates.
                o = new SM_Objekte(_dragData.sm_objectsdata.sm_objektDrawingData, sm_socialmapPerspective, _dragData.sm_forViewStyle);
                o.sm_waitOnLayout = true;
                Point loc = PointToClient(new Point(drgevent.X, drgevent.Y));
                o.sm_create(loc, _dragData.sm_targetPage);
                sm_perspectiveData.sm_objektsData.sm_setObjectName(o, _dragData.sm_objectsdata.sm_text);
                // The new object becomes the index object only when the template asks for it and
                // no index exists yet for the work area's history guid, so an existing index is
                // not replaced.
                if (_dragData.sm_objectsdata.sm_useAsIndex)
                {
                    if (!sm_perspectiveData.sm_objektsData.sm_containsIndex(sm_workArea.sm_historyGuid))
                    {
                        sm_perspectiveData.sm_objektsData.sm_setIndex(o);
                    }
                }
            }
            else if (_dragData.sm_objects != null)
            {
                bool create = true;
                // A copy drop runs a paste command in Copy mode at the drop point; the first copy
                // produced, if any, becomes o for the activation step, and no further creation
                // happens.
                if (_dragData.sm_dragDropEffects == DragDropEffects.Copy)
                {
                    create = false;
                    SM_ObjektPasteCommand command = new SM_ObjektPasteCommand(_dragData.sm_objects);
                    SM_ObjektPasteCommand obc = command;
                    Point? point = PointToClient(new Point(drgevent.X, drgevent.Y));
                    obc.sm_setParameter(this, SM_ObjektPastCommandAction.Copy, point);
                    sm_workArea.sm_commandManager.executeAndAdd(command);
                    if (command.sm_copyObjects.Count > 0)
                        o = command.sm_copyObjects[0];
                }
                else if (_dragData.sm_dragDropEffects == DragDropEffects.Move)
                {
                    // A move drop reuses the dragged object itself and creates it again on the
                    // target page at the drop point.
                    o = _dragData.sm_objects;
                }

                if (create)
                {
                    o.sm_waitOnLayout = true;
                    Point loc = PointToClient(new Point(drgevent.X, drgevent.Y));
                    o.sm_create(loc, _dragData.sm_targetPage);
                }
            }
            else if (_dragData.sm_user != null)
            {
                // A dragged user entry becomes a new object named after its drawing text.
                o = new SM_Objekte(_dragData.sm_user.sm_objektDrawing, sm_socialmapPerspective, _dragData.sm_forViewStyle);
                o.sm_waitOnLayout = true;
                Point loc = PointToClient(new Point(drgevent.X, drgevent.Y));
                o.sm_create(loc, _dragData.sm_targetPage);
                sm_perspectiveData.sm_objektsData.sm_setObjectName(o, _dragData.sm_user.sm_objektDrawing.sm_text);
                // Five user fields (first name, last name, company name, company city and title)
                // are stored on the new object under fixed keys.
                sm_perspectiveData.sm_objektsData.sm_setValue(o, "dbd0941e-e40f-4388-96d9-67979e64abc6", _dragData.sm_user.sm_user.sm_firstName);
                sm_perspectiveData.sm_objektsData.sm_setValue(o, "43b3943a-60bd-43e7-9e4f-69c1420848d4", _dragData.sm_user.sm_user.sm_lastName);
                sm_perspectiveData.sm_objektsData.sm_setValue(o, "62c17061-b755-4b68-b825-ee551fad22ba", _dragData.sm_user.sm_user.sm_companyName);
                sm_perspectiveData.sm_objektsData.sm_setValue(o, "87508298-ba25-4593-b38a-6b0bee4ce408", _dragData.sm_user.sm_user.sm_companyCity);
                sm_perspectiveData.sm_objektsData.sm_setValue(o, "a333bb1f-b723-470b-b95c-912da7944210", _dragData.sm_user.sm_user.sm_title);
            }
            else if (_dragData.sm_fileList != null)
            {
                // Each importer is probed with the first dropped file; the file is opened only
                // when exactly one importer accepts it, and every file drop returns before the
                // activation step.
                List<IImportConnector> fileconnectors = new List<IImportConnector>();
                int ct = 0;
                for (int i = 0; i < sm_importerList.Count; i++)
                {
                    sm_importerList[i].sm_file = _dragData.sm_fileList[0];
                    if (sm_importerList[i].sm_isValidFile)
                    {
                        ct++;
                        fileconnectors.Add(sm_importerList[i]);
                    }
                }
                if (fileconnectors.Count == 1)
                {
                    fileconnectors[0].sm_window = sm_window;
                    fileconnectors[0].sm_open();
                }
                return;
            }

            if (o != null)
            {
                 // A simulated mouse down activates the object only when it landed on the page
                 // currently shown; layout is resumed in either case.
                 if (_dragData.sm_targetPage == sm_workArea.sm_currentTabPage)
                {
                    o.sm_raiseMouseDown();
                }
                o.sm_waitOnLayout = false;
                // Once the drop is handled, the drag payload is overwritten with a plain object.
                drgevent.Data.SetData(new object());
            }
        }

        /// <summary>
        /// Public entry point that lets other controls forward a drop to this page's protected
        /// handler.
        /// </summary>
        public void sm_dragDrop(DragEventArgs drgevent)
        {
            OnDragDrop(drgevent);
        }

        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            // The effect shown to the user comes from the parsed payload's sm_dragDropEffects.
            sm_dragAndDropData(this, drgevent);

            base.OnDragEnter(drgevent);
            drgevent.Effect = _dragData.sm_dragDropEffects;
        }

        /// <summary>
        /// Public entry point that lets other controls forward a drag enter to this page's
        /// protected handler.
        /// </summary>
        public void sm_dragEnter(DragEventArgs drgevent)
        {
            OnDragEnter(drgevent);
        }

        protected override void OnDragLeave(EventArgs e)
        {
            // Clearing the payload on leave means a later drop always works from freshly parsed
            // data.
            _dragData = null;
            base.OnDragLeave(e);
        }

        /// <summary>
        /// Builds a new SM_TreeViewDragData on each call and fills at most one payload field: a
        /// tree node's tag (template, existing object or user entry), an SM_Objekte dragged
        /// directly, or a single file that some importer accepts. When sender is not a
        /// SM_SocialMapTabPageDraft, every payload field stays empty.
        /// </summary>
        protected virtual void sm_dragAndDropData(object sender, System.Windows.Forms.DragEventArgs e)
        {
            _dragData = new SM_TreeViewDragData();
            _dragData.sm_socialmapPerspective = sm_socialmapPerspective;
            _dragData.sm_targetPage = sender as SM_SocialMapTabPageDraft;

            if (_dragData.sm_targetPage != null)
            {
                if (e.Data.GetDataPresent(typeof(TreeNode)))
                {
                    TreeNode node = e.Data.GetData(typeof(TreeNode)) as TreeNode;
                    if (node.Tag != null)
                    {
                        if (node.Tag is SM_ObjektTreeNodeData)
                            _dragData.sm_objectsdata = node.Tag as SM_ObjektTreeNodeData;
                        else if (node.Tag is SM_Objekte)
                            _dragData.sm_objects = node.Tag as SM_Objekte;
                        else if (node.Tag is SM_UserObjektDrawingViewModel)
                            _dragData.sm_user = node.Tag as SM_UserObjektDrawingViewModel;
                    }
                    node = null;
                }
                else if (e.Data.GetDataPresent(typeof(SM_Objekte)))
                {
                    _dragData.sm_objects = e.Data.GetData(typeof(SM_Objekte)) as SM_Objekte;
                }
                else if (e.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    string[] filelist = ((string[]) e.Data.GetData(DataFormats.FileDrop));
                    // Only a single-file drop is considered; dropping two or more files leaves
                    // sm_fileList null.
                    if (filelist != null && filelist.Length == 1)
                    {
                        // The list is stored as soon as any importer accepts the file; the loop
                        // keeps going and may store it again.
                        for (int i = 0; i < sm_importerList.Count; i++)
                        {
                            sm_importerList[i].sm_file = filelist[0];
                            if (sm_importerList[i].sm_isValidFile)
                            {
                                _dragData.sm_fileList = filelist;
                            }
                        }
                    }
                }
            }
            return;
        }

        protected override void PaintStyled(PaintEventArgs e)
        {
            // Both styled and themed painting force a borderless panel style before the base class
            // draws.
            PanelStyle.Border = eStyleBorderType.None;
            base.PaintStyled(e);
        }

        protected override void PaintThemed(PaintEventArgs e)
        {
            PanelStyle.Border = eStyleBorderType.None;
            base.PaintThemed(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Group outlines are drawn over the base background with high-quality settings; child
            // element controls paint themselves on top of them.
            base.OnPaint(e);
            GraphicFunctions.setHighQuality(e.Graphics);
            sm_drawGroups(e.Graphics, false);
        }

        /// <summary>
        /// The list lives in the shared perspective data and holds the groups of every page; which
        /// ones apply here is decided by sm_parentTabpage or by the Controls check in
        /// sm_computeGroupPoints.
        /// </summary>
        public List<SM_ObjekteGroupResult> sm_objekteGroupResults
        {
            get { return sm_perspectiveData.sm_objectsGroupsData.sm_objekteGroupResults; }
        }

        /// <summary>
        /// Rebuilds the cached hull for one group and returns true when the group has something to
        /// draw on this page; groups with neither brush nor pen, or with no visible member with a
        /// size, are dropped from the cache.
        /// </summary>
        private bool sm_computeGroupPoints(SM_ObjekteGroupResult result)
        {

            if (result.sm_objekteGroupDefinition.sm_brush == null && result.sm_objekteGroupDefinition.sm_pen == null)
            {
                _groupHullPoints.Remove(result);
                return false;
            }

            // On the genogram page, groups of type 0 or IdenticalMultiples are never outlined.
            if (this == sm_workArea.sm_genoGramTabPage)
            {
                if (result.sm_objekteGroupDefinition.sm_groupTypes == 0 ||
                    result.sm_objekteGroupDefinition.sm_groupTypes ==
                    SM_ObjekteGroupDefinitionModel.SM_GroupTypes.IdenticalMultiples)
                {
                    _groupHullPoints.Remove(result);
                    return false;
                }
            }

            Rectangle r;
            int rb = 0, bb = 0, lb = 0, tb = 0;
            List<Point> points = new List<Point>();

            for (int i = 0; i < result.sm_objekte.Count; i++)
            {
                if (SM_SocialMapElementDraft.sm_isAlive(result.sm_objekte[i]) && sm_perspectiveData.sm_objektsData.sm_getVisiblity(result.sm_objekte[i]))
                {
                    // If a live, visible member is not a child of this page, false is returned at
                    // once and any cached hull for the group is left as it was.
                    if (!Controls.Contains(result.sm_objekte[i]))
                        return false;

                    // Each member adds the four corners of its bounds, placed at the location
                    // sm_getLocation returns for the combined flags. Example: bounds 40 x 30 at
                    // (100, 50) add (100,50), (100,80), (140,50) and (140,80).
                    r = Rectangle.Ceiling(result.sm_objekte[i].sm_size);
                    r.Offset(result.sm_objekte[i].sm_getLocation(SM_LocationPoint.ControlStartLocation | SM_LocationPoint.ImageCenterLocation));

                    // Members with zero width or height add no corners; if every member is like
                    // that, the group is removed from the cache below.
                    if (r.Height > 0 && r.Width > 0)
                    {
                        lb = r.X;
                        tb = r.Y;
                        rb = r.X + r.Width;
                        bb = r.Y + r.Height;
                        points.Add(new Point(lb, tb));
                        points.Add(new Point(lb, bb));
                        points.Add(new Point(rb, tb));
                        points.Add(new Point(rb, bb));
                    }
                }
            }

            if (points.Count == 0)
            {
                _groupHullPoints.Remove(result);
                return false;
            }

            // The new hull replaces any earlier entry, so the cache keeps one hull per group.
            if (!_groupHullPoints.Contains(result))
            {
                _groupHullPoints.Add(result, SocialMap.Core.Controls.Drawing.SM_Convexhull.convexhull(points.ToArray()));
            }
            else
            {
                _groupHullPoints[result] = SocialMap.Core.Controls.Drawing.SM_Convexhull.convexhull(points.ToArray());
            }

            return true;
        }

        /// <summary>
        /// Recomputes the hulls of every group result in the shared list, including groups whose
        /// members sit on other pages, which stop at the Controls check.
        /// </summary>
        private void sm_computeGroupPoints()
        {
            bool asone = false;
            bool b = false;
            for (int i = 0; i < sm_objekteGroupResults.Count; i++)
            {
                b = sm_computeGroupPoints(sm_objekteGroupResults[i]);
                if (!asone)
                    asone = b;
            }
        }

        /// <summary>
        /// Width needed to show all content: the larger of the client width and the scroll range,
        /// plus a 20-pixel margin. Example: client 800 and scroll maximum 1200 give 1220.
        /// </summary>
        public int sm_width
        {
            get
            {
                return Math.Max(ClientRectangle.Width, HorizontalScroll.Maximum) + 20;
            }
        }

        /// <summary>
        /// Height computed the same way as sm_width, from the client height and the vertical scroll
        /// range.
        /// </summary>
        public int sm_height
        {
            get
            {
                return Math.Max(ClientRectangle.Height, VerticalScroll.Maximum) + 20;
            }
        }

        /// <summary>
        /// Paints every cached hull as a smooth closed curve with tension 0.7, filled with a
        /// vertical gradient and outlined with the group's pen, then writes the group caption below
        /// the curve's centre. When drawBackColor is true, g is cleared to the page background
        /// first.
        /// </summary>
        private void sm_drawGroups(Graphics g, bool drawBackColor)
        {
            if (_groupHullPoints.Count == 0)
                return;

            IEnumerator enumerator = this._groupHullPoints.Keys.GetEnumerator();
            SM_ObjekteGroupResult group = null;
            Point[] points;
            Font font = new Font(Font, FontStyle.Bold);

            if (drawBackColor)
                g.Clear(BackColor);

            while (enumerator.MoveNext())
            {
                group = (SM_ObjekteGroupResult)enumerator.Current;
                points = (Point[])_groupHullPoints[group];


                if (points != null && points.Length > 0)
                {
                    SizeF s;
                    int xt = 0, yt = 0;
                    int xm = points[0].X, ym = points[0].Y;
                    int sx = 0;
                    int sy = 0;

                    // The curve is also stored on the group as sm_graphicsPath, which
                    // sm_groupsOnPoint and sm_isGroupOnPoint hit-test, so a group can only be hit
                    // after it has been painted once.
                    group.sm_graphicsPath = new GraphicsPath(FillMode.Winding);
                    group.sm_graphicsPath.AddClosedCurve(points, 0.7f);

                    // sx and sy sum the path points for their average, which places the caption;
                    // yt tracks the lowest point on screen (largest Y) and ym the topmost, which
                    // bound the gradient.
                    for (int i = 0; i < group.sm_graphicsPath.PathPoints.Length; i++)
                    {
                        sx += (int)group.sm_graphicsPath.PathPoints[i].X;
                        sy += (int)group.sm_graphicsPath.PathPoints[i].Y;
                        if (group.sm_graphicsPath.PathPoints[i].Y > yt)
                        {
                            yt = (int)group.sm_graphicsPath.PathPoints[i].Y;
                            xt = (int)group.sm_graphicsPath.PathPoints[i].X;
                        }
                        if (group.sm_graphicsPath.PathPoints[i].Y < ym)
                        {
                            ym = (int)group.sm_graphicsPath.PathPoints[i].Y;
                            xm = xt;
                        }
                    }

                    // The averages use integer division: path points at X 10, 20 and 31 sum to 61,
                    // which gives sx 61 / 3 = 20.
                    sx = sx / group.sm_graphicsPath.PathPoints.Length;
                    sy = sy / group.sm_graphicsPath.PathPoints.Length;

                    Brush brush = group.sm_objekteGroupDefinition.sm_brush;
                    if (group.sm_objekteGroupDefinition.sm_brush != null)
                    {
                        // The gradient runs from a threefold-lightened tint of the back colour at
                        // the top to the full colour at the bottom; the group's own brush only
                        // decides whether a fill happens, and the gradient is used in its place.
                        Color c = group.sm_objekteGroupDefinition.sm_brushBackColor;
                        Color c2 = ControlPaint.LightLight(
                                ControlPaint.LightLight(
                                ControlPaint.LightLight(c)));
                        brush = new LinearGradientBrush(new Point(xm, ym), new Point(xm, yt), c2, c);
                        g.FillClosedCurve(brush, points, FillMode.Winding, 0.7f);
                    }

                    if (group.sm_objekteGroupDefinition.sm_pen != null)
                        g.DrawClosedCurve(group.sm_objekteGroupDefinition.sm_pen, points, 0.7f, FillMode.Winding);

                    if (brush != null || group.sm_objekteGroupDefinition.sm_pen != null)
                    {
                        s = g.MeasureString(group.sm_objekteGroupDefinition.sm_text, font);
                        // The caption sits on a box in the group's back colour, centred
                        // horizontally on the average point and 28 pixels below it.
                        g.FillRectangle(new SolidBrush(group.sm_objekteGroupDefinition.sm_brushBackColor), new Rectangle(sx - (int)(s.Width / 2), sy + 28, (int)s.Width, (int)s.Height));
                        g.DrawString(group.sm_objekteGroupDefinition.sm_text, font, Brushes.Black, new PointF(sx-s.Width/2 , sy + 28));
                    }
                }
            }
            font.Dispose(); 
            group = null;
            enumerator = null;
        }

        /// <summary>
        /// Detaches the page from the perspective data's object and group events; without
        /// perspective data it does nothing, so calling it before any perspective is assigned has
        /// no effect.
        /// </summary>
        protected virtual void sm_removeCoreEvents()
        {
            if (sm_perspectiveData == null)
                return;
            sm_perspectiveData.sm_objektsData.sm_objektVisibilityChanged -= EventHandler_objektsData_objektVisibilityChanged;
            sm_perspectiveData.sm_objektsData.sm_objektLocationChanged-=EventHandler_SM_Data_objektLocationChanged;
            sm_perspectiveData.sm_objektsData.sm_objektParentChanged-=EventHandler_SM_Data_objektParentChanged;
            sm_perspectiveData.sm_objectsGroupsData.sm_objektsGroupObjektAdded-=EventHandler_SM_Data_objektsGroupObjektAdded;
            sm_perspectiveData.sm_objectsGroupsData.sm_objektsGroupObjektRemoved-=EventHandler_SM_Data_objektsGroupObjektRemoved;
            sm_perspectiveData.sm_objectsGroupsData.sm_objektsGroupChanged-=EventHandler_SM_Data_objektsGroupChanged;
            sm_perspectiveData.sm_objectsGroupsData.sm_objektsGroupAdded-=EventHandler_SM_Data_objektsGroupAdded;
            sm_perspectiveData.sm_objectsGroupsData.sm_objektsGroupRemoving-=EventHandler_SM_Data_objektsGroupRemoving;
            sm_perspectiveData.sm_objectsGroupsData.sm_objektsGroupRemoved -= EventHandler_SM_Data_objektsGroupRemoved;

        }

        /// <summary>
        /// Creates the double buffer at the current client size and subscribes the handlers that
        /// keep the hull cache in step with the data. It is paired with sm_removeCoreEvents in the
        /// perspective setter, so each assignment leaves one subscription per event on the current
        /// data.
        /// </summary>
        protected virtual void sm_addCoreEvents()
        {
            if (sm_perspectiveData == null)
                return;

            SM_Graphics.CreateDoubleBuffer(ClientRectangle.Width, ClientRectangle.Height);

            sm_perspectiveData.sm_objektsData.sm_objektVisibilityChanged += EventHandler_objektsData_objektVisibilityChanged;
            sm_perspectiveData.sm_objektsData.sm_objektLocationChanged += EventHandler_SM_Data_objektLocationChanged;
            sm_perspectiveData.sm_objektsData.sm_objektParentChanged += EventHandler_SM_Data_objektParentChanged;
            sm_perspectiveData.sm_objectsGroupsData.sm_objektsGroupObjektAdded += EventHandler_SM_Data_objektsGroupObjektAdded;
            sm_perspectiveData.sm_objectsGroupsData.sm_objektsGroupObjektRemoved += EventHandler_SM_Data_objektsGroupObjektRemoved;
            sm_perspectiveData.sm_objectsGroupsData.sm_objektsGroupChanged += EventHandler_SM_Data_objektsGroupChanged;
            sm_perspectiveData.sm_objectsGroupsData.sm_objektsGroupAdded += EventHandler_SM_Data_objektsGroupAdded;
            sm_perspectiveData.sm_objectsGroupsData.sm_objektsGroupRemoving += EventHandler_SM_Data_objektsGroupRemoving;
            sm_perspectiveData.sm_objectsGroupsData.sm_objektsGroupRemoved += EventHandler_SM_Data_objektsGroupRemoved;
        }

        /// <summary>
        /// A member left the group: the hull is rebuilt only when the group was already drawn on
        /// this page.
        /// </summary>
        private void EventHandler_SM_Data_objektsGroupObjektRemoved(SM_ObjekteGroupResult group, SM_Objekte objekt)
        {
            if (_groupHullPoints.ContainsKey(group))
            {
                sm_computeGroupPoints(group);
                Refresh();
            }
        }

        /// <summary>
        /// A visibility change matters only for objects in a group of this page; then all hulls are
        /// recomputed and the page repaints once, and the loop stops at the first such group.
        /// </summary>
        private void EventHandler_objektsData_objektVisibilityChanged(SM_Objekte sender, SM_VisibilityChangedEventArgs e)
        {
            if (sender.sm_objekteGroupResult.Count > 0)
            {
                foreach (SM_ObjekteGroupResult group in sender.sm_objekteGroupResult)
                {
                    if (group.sm_parentTabpage == this)
                    {
                        sm_computeGroupPoints();
                        Refresh();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns whether the removal may go ahead: for a group drawn on this page the user
        /// confirms in a yes/no box with the group name inserted, and for any other group this page
        /// answers false.
        /// </summary>
        private bool EventHandler_SM_Data_objektsGroupRemoving(SM_ObjekteGroupResult group)
        {
            if (_groupHullPoints.ContainsKey(group))
            {
                Hashtable values = new Hashtable();
                values.Add("$groupname$", group.sm_objekteGroupDefinition.sm_text);
                return (MessageBoxFunctions.showMessageBox("message108", MessageBoxenTypes.QuestionYesNo, values) == DialogResult.Yes);
            }
            return false;
        }

        /// <summary>
        /// Drops the cached hull and repaints; groups not drawn here are ignored.
        /// </summary>
        private void EventHandler_SM_Data_objektsGroupRemoved(SM_ObjekteGroupResult group)
        {
            if (_groupHullPoints.ContainsKey(group))
            {
                _groupHullPoints.Remove(group);
                Refresh();
            }
        }

        /// <summary>
        /// When an object changes parent, its groups' hulls are dropped from this page, it is taken
        /// out of every group result in the shared list, its own group list is emptied, and the
        /// remaining hulls are recomputed.
        /// </summary>
        private void EventHandler_SM_Data_objektParentChanged(SM_Objekte sender, SM_ObjektParentChangedEventArgs e)
        {
            for (int i = 0; i < sender.sm_objekteGroupResult.Count; i++)
            {
                SM_ObjekteGroupResult group = sender.sm_objekteGroupResult[i];
                EventHandler_SM_Data_objektsGroupRemoved(group);
            }

            for (int i = 0; i < sm_objekteGroupResults.Count; i++)
            {
                if (sm_objekteGroupResults[i].sm_objekte.Contains(sender))
                    sm_objekteGroupResults[i].sm_objekte.Remove(sender);
            }
            sender.sm_objekteGroupResult.Clear();
            sm_computeGroupPoints();
        }

        /// <summary>
        /// Moves of objects that are not children of this page are ignored; the page repaints if
        /// any of the object's groups has a hull here or if the object is a direct child.
        /// </summary>
        private void EventHandler_SM_Data_objektLocationChanged(SM_Objekte sender)
        {
            if (!Controls.Contains(sender))
                return;

            bool b = false;
            for (int i = 0; i < sender.sm_objekteGroupResult.Count; i++)
            {
                if (_groupHullPoints.ContainsKey(sender.sm_objekteGroupResult[i]))
                {
                    sm_computeGroupPoints(sender.sm_objekteGroupResult[i]);
                    b = true;
                }
            }
            if (sender.Parent == this)
                b = true;

            if (b)
                Refresh();
        }

        /// <summary>
        /// A new member can make a group drawable here for the first time, so the recompute result
        /// decides whether to repaint.
        /// </summary>
        private void EventHandler_SM_Data_objektsGroupObjektAdded(SM_ObjekteGroupResult group, SM_Objekte objekt)
        {
            if (sm_computeGroupPoints(group))
                Refresh();
        }

        /// <summary>
        /// A changed group may have a new brush, pen or type, so all hulls are recomputed, but only
        /// when this group was drawn here.
        /// </summary>
        private void EventHandler_SM_Data_objektsGroupChanged(SM_ObjekteGroupResult group)
        {
            if (_groupHullPoints.ContainsKey(group))
            {
                sm_computeGroupPoints();
                Refresh();
            }
        }

        private void EventHandler_SM_Data_objektsGroupAdded(SM_ObjekteGroupResult group)
        {
            // The selection is cleared after a group is added, even when the group is not drawn on
            // this page.
            if (sm_computeGroupPoints(group))
                Refresh();
            sm_workArea.sm_removeActivatedElement();
        }
        #endregion

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // A single left click starts a rubber band at the screen point and marks the last
            // point as unset, so the first move draws without erasing anything.
            if (e.Button == MouseButtons.Left && e.Clicks == 1)
            {
                _rubberBandStartPoint = PointToScreen(e.Location);
                _rubberBandLastPoint = new Point(int.MinValue, int.MinValue);
                _drawRubberRectangle = true;
            }
            // With more than one element selected, a click on the page re-activates the property
            // window's clicked element with false as second argument, or clears the selection when
            // there is none.
            if (sm_workArea.sm_currentActivatedElements.Count > 1)
            {
                if (sm_propertyWindow.sm_clickedElement != null)
                {
                    sm_workArea.sm_addActivatedElement(sm_propertyWindow.sm_clickedElement, false);
                }
                else

                sm_workArea.sm_removeActivatedElement();
            }

            // The click position is stored for the context menu, which looks up the groups under
            // it.
            sm_contextMenuLocation = e.Location;

            if (e.Button == MouseButtons.Right)
            {
                sm_workArea.sm_showContextMenu(this);
            }

            base.OnMouseDown(e);
        }

        /// <summary>
        /// Returns every drawn group whose stored curve contains p in client coordinates;
        /// overlapping groups all appear, and groups never painted have no path and are skipped.
        /// </summary>
        public List<SM_ObjekteGroupResult> sm_groupsOnPoint(Point p)
        {
            List<SM_ObjekteGroupResult> result = new List<SM_ObjekteGroupResult>();

            IEnumerator enumerator = this._groupHullPoints.Keys.GetEnumerator();

            while (enumerator.MoveNext())
            {
                if (enumerator.Current is SM_ObjekteGroupResult && (enumerator.Current as SM_ObjekteGroupResult).sm_graphicsPath != null)
                {
                    if ((enumerator.Current as SM_ObjekteGroupResult).sm_graphicsPath.IsVisible(p))
                        result.Add(enumerator.Current as SM_ObjekteGroupResult);
                }
            }
            return result;
        }

        /// <summary>
        /// Same test as sm_groupsOnPoint, but stops at the first hit.
        /// </summary>
        public bool sm_isGroupOnPoint(Point p)
        {
            IEnumerator enumerator = this._groupHullPoints.Keys.GetEnumerator();

            while (enumerator.MoveNext())
            {
                if (enumerator.Current is SM_ObjekteGroupResult && (enumerator.Current as SM_ObjekteGroupResult).sm_graphicsPath != null)
                {
                    if ((enumerator.Current as SM_ObjekteGroupResult).sm_graphicsPath.IsVisible(p))
                        return true;
                }
            }
            return false;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Any move over the page hides the object silhouette and clears the connecting element
            // before the base handler runs.
            if (sm_workArea.sm_objektSilhouette != null)
                sm_workArea.sm_objektSilhouette.sm_hide();

            sm_workArea.sm_currentConnectingElement = null;
            base.OnMouseMove(e);
            // While a band is active, the previous frame is drawn again to erase it, then the new
            // frame is drawn and the selection is recomputed on every move.
            if (_drawRubberRectangle && _rubberBandStartPoint.X >= int.MinValue)
            {
                if (_rubberBandLastPoint.X > int.MinValue)
                    sm_drawRubberBandRectangle(_rubberBandLastPoint);
                _rubberBandLastPoint = PointToScreen(e.Location);
                sm_drawRubberBandRectangle(_rubberBandLastPoint);
                sm_markObjektsOnRubberBand();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // The last frame is drawn once more to erase it from the screen, and the start point
            // goes back to the unset marker.
            if (_drawRubberRectangle && _rubberBandLastPoint.X > int.MinValue)
                sm_drawRubberBandRectangle(_rubberBandLastPoint);
            _drawRubberRectangle = false;
            _rubberBandStartPoint = new Point(int.MinValue, int.MinValue);
        }
        #region Properties

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public CALDARIX.Helpers.Language sm_language
        {
            get
            {
                // Null in design mode or when no window is set.
                if (!sm_isDesigneMode && sm_window != null)
                    return this.sm_window.sm_data.sm_language;
                else return null;
            }
        }

        [Browsable(true)]
        [Category("SocialMap")]
        public bool sm_isDesigneMode
        {
            get
            {
                return SystemFunctions.isDesignMode;
            }
        }

        [Category("SocialMap")]
        public SM_Window sm_window { get; set; }

        [Browsable(true)]
        [Category("SocialMap")]
        public SM_PropertyWindow sm_propertyWindow { get; set; }


        /// <summary>
        /// Always reports EcoMap and ignores assignments; being virtual, subclasses can override
        /// it.
        /// </summary>
        public virtual SM_ViewStyles sm_viewStyle
        {
            get
            {
                return SM_ViewStyles.EcoMap;
            }
            set
            {
            }
        }

        #endregion

        #region Events

        public void sm_setText(string text, bool p)
        {
            // When p is true, the text is passed through trimText with a limit of 30 before it is
            // assigned.
            if (p)
                this.Text = StringFunctions.trimText(text, 30);
            else this.Text = text;
        }

        /// <summary>
        /// The page's identity is its control Name; CanPaste uses it to look the page up in the
        /// work area.
        /// </summary>
        public string sm_guid
        {
            get
            {
                return this.Name;
            }
        }

        public string sm_longText
        {
            get { return this.Text; }
        }

        private void InitializeComponent()
        {
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // Focus is taken after the base click handling; this relies on the Selectable style
            // set in the constructor.
            Focus();
        }

        #endregion


        #region IxSocialMapPerspective Members
        private SM_SocialMapPerspective2 _sm_socialmapPerspective = null;
        /// <summary>
        /// Switching perspective moves the data subscriptions: handlers are removed from the old
        /// perspective's data before the field changes and added to the new one afterwards, so the
        /// order of these three lines matters.
        /// </summary>
        public SM_SocialMapPerspective2 sm_socialmapPerspective
        {
            get
            {
                return _sm_socialmapPerspective;
            }
            set
            {
                sm_removeCoreEvents();
                _sm_socialmapPerspective = value;
                sm_addCoreEvents();
            }
        }

        /// <summary>
        /// Both sm_perspectiveData and sm_workArea are derived from the perspective and are null
        /// until one is assigned.
        /// </summary>
        public SM_SocialMapPerspectiveData sm_perspectiveData
        {
            get
            {
                if (sm_socialmapPerspective != null)
                    return sm_socialmapPerspective.sm_perspectiveData;
                else return null;
            }
        }

        [Category("SocialMap")]
        [Browsable(true)]
        public SM_WorkArea sm_workArea
        {
            get
            {
                if (sm_socialmapPerspective != null)
                    return sm_socialmapPerspective.sm_workArea;
                else return null;
            }
        }


        #endregion

        /// <summary>
        /// Null means never set; the getter treats it as false.
        /// </summary>
        private bool? _sm_waitOnLayout = null;

        /// <summary>
        /// Setting true shows the wait cursor and suspends layout; setting false restores the
        /// cursor and resumes layout with a pending layout pass. Repeating the current value does
        /// nothing, which keeps suspend and resume paired, and in design mode assignments are
        /// ignored.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(null)]
        [Category("CALDARIX")]
        public bool sm_waitOnLayout
        {
            get
            {
                return (_sm_waitOnLayout.HasValue && _sm_waitOnLayout.Value);
            }
            set
            {
                if (!sm_isDesigneMode)
                {
                    if (_sm_waitOnLayout != value)
                    {
                        _sm_waitOnLayout = value;
                        if (_sm_waitOnLayout.HasValue && _sm_waitOnLayout.Value == true)
                        {
                            sm_useWaitCursor = value;
                            // Layout calls go through execute so that they run on the thread that
                            // owns the control.
                            execute(() => SuspendLayout());
                            if (sm_useSystemLayoutSuspend)
                                SystemFunctions.suspendLayout(this);
                        }
                        else
                        {
                            sm_useWaitCursor = value;
                            execute(() => ResumeLayout(true));
                            if (sm_useSystemLayoutSuspend)
                                SystemFunctions.resumeLayout(this);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Runs action on the control's owning thread, blocking the caller through Invoke when it
        /// is called from another thread.
        /// </summary>
        public void execute(MethodInvoker action)
        {
            if (this.InvokeRequired)
            {
                this.Invoke((Delegate)action);
            }
            else action.Invoke();
        }

        [Category("CALDARIX")]
        [DefaultValue(false)]
        public bool sm_useSystemLayoutSuspend { get; set; }

        [Category("CALDARIX")]
        [DefaultValue(false)]
        [Browsable(false)]
        public bool sm_useWaitCursor
        {
            get
            {
                return this.UseWaitCursor;
            }
            set
            {
                // Returns early when the value is unchanged; otherwise the flag and the matching
                // cursor are set together on the UI thread.
                if (UseWaitCursor == value)
                    return;
                execute(() =>
                {
                    UseWaitCursor = value;
                    if (value)
                        this.Cursor = Cursors.WaitCursor;
                    else this.Cursor = Cursors.Default;
                });
            }
        }

        #region IImageable Members

        public Image sm_image
        {
            get
            {
                Graphics g;
                // Records only the group curves into a metafile created for this control; g is
                // disposed before returning, which ends the metafile recording.
                Metafile img = GraphicFunctions.CreateMetaFile(this, out g);
                sm_drawGroups(g, false);
                g.Dispose();
                return img;
            }
        }

        public Point sm_imageLocation
        {
            get
            {
                // Top-left corner of all cached hull points; with no hulls both coordinates stay
                // at int.MaxValue. Example: hull points (30, 90) and (75, 20) give (30, 20).
                int left = int.MaxValue;
                int top = int.MaxValue;

                if (_groupHullPoints != null && _groupHullPoints.Count > 0)
                {
                    Point[] points;
                    foreach (object o in _groupHullPoints.Values)
                    {
                        if (o != null && o.GetType() == typeof(Point[]))
                        {
                            points = (Point[])o;
                            for (int i = 0; i < points.Length; i++)
                            {
                                left = Math.Min(left, points[i].X);
                                top = Math.Min(top, points[i].Y);
                            }
                        }
                    }
                }
                return new Point(left, top);
            }
        }

        public void sm_directDraw(Graphics g)
        {
            sm_drawGroups(g, false);
        }

        public int sm_imageDrawOrder
        {
            get { return 0; }
        }

        public SM_ImageableMethod sm_imageableMethod
        {
            get { return SM_ImageableMethod.DirectDraw; }
        }

        public bool sm_imageDrawIt
        {
            // The page takes part in image export only while at least one hull is cached.
            get { return (_groupHullPoints != null && _groupHullPoints.Count > 0); }
        }

        #endregion
        #region IContextMenu Members

        /// <summary>
        /// For each group under the stored context-menu point, returns the group's own menu item
        /// with a remove entry appended to its drop-down; a new remove item, tagged with the group,
        /// is added on every call.
        /// </summary>
        private ToolStripItem[] sm_getContextMenuForGroups()
        {

            List<SM_ObjekteGroupResult> list = sm_groupsOnPoint(sm_contextMenuLocation);
            List<ToolStripItem> items = new List<ToolStripItem>();

            for (int i = 0; i < list.Count; i++)
            {
                ToolStripMenuItem _itemgroup = list[i].sm_toolStripMenuItem;
                items.Add(_itemgroup);


                ToolStripMenuItemCALDARIX _ToolStripMenuItem_Group_delete =
                    new ToolStripMenuItemCALDARIX();

                _ToolStripMenuItem_Group_delete.Name = "_ToolStripMenuItem_Group_delete";
                _ToolStripMenuItem_Group_delete.Image = Resources.res_bitmap_DeleteRed16x16;
                _ToolStripMenuItem_Group_delete.translationKey = "remove";
                _ToolStripMenuItem_Group_delete.translationNameSpace = "socialmap.objectgroups.contextmenu.group";
                _ToolStripMenuItem_Group_delete.Tag = list[i];
                _ToolStripMenuItem_Group_delete.Click += EventHandler_ToolStripMenuItem_Group_Remove_Click;

                _itemgroup.DropDownItems.Add(_ToolStripMenuItem_Group_delete);
            }
            return items.ToArray();
        }

        private void EventHandler_ToolStripMenuItem_Group_Remove_Click(object sender, EventArgs e)
        {
            // Senders that are not menu items tagged with a group are ignored; errors raised by
            // the removal are shown in a message box.
            if (!(sender is ToolStripMenuItemCALDARIX))
                return;
            if (!((sender as ToolStripMenuItemCALDARIX).Tag is SM_ObjekteGroupResult))
                return;
            try
            {
                sm_perspectiveData.sm_objectsGroupsData.sm_removeGroupResult((sender as ToolStripMenuItemCALDARIX).Tag as SM_ObjekteGroupResult);
            }
            catch (Exception ex)
            {
                SM_MessageBoxFunctions.showMessageBox(ex);
            }
        }

        /// <summary>
        /// Group entries come first, followed by a separator only when there are any, then Select
        /// All, Paste, and, only when no group lies under the menu point, the Move and Couple
        /// work-state items. The four fixed items are created once and reused, while the separators
        /// are new on each build.
        /// </summary>
        public virtual ToolStripItem[] sm_contextMenuItems
        {
            get
            {
                List<ToolStripItem> list = new List<ToolStripItem>();
                list.AddRange(sm_getContextMenuForGroups());

                bool useGroupMenu = (list.Count > 0);

                ToolStripSeparator _ToolStripSeparator3 = new ToolStripSeparator();

                if(useGroupMenu)
                    list.Add(_ToolStripSeparator3);

                if (_ToolStripMenuItem_SelectAll == null)
                {
                    _ToolStripMenuItem_SelectAll = new ToolStripMenuItemCALDARIX();

                    _ToolStripMenuItem_SelectAll.Name = "_ToolStripMenuItem_SelectAll";
                    _ToolStripMenuItem_SelectAll.translationKey = "mark";
                    _ToolStripMenuItem_SelectAll.translationNameSpace = "caldarix.contextmenu";
                    _ToolStripMenuItem_SelectAll.ShortcutKeys = Keys.A | Keys.Control;
                    _ToolStripMenuItem_SelectAll.ShowShortcutKeys = true;
                    _ToolStripMenuItem_SelectAll.Click += EventHandlerToolStripMenuItem_SelectAll_Click;
                }
                list.Add(_ToolStripMenuItem_SelectAll);


                ToolStripSeparator _ToolStripSeparator2 = new ToolStripSeparator();
                list.Add(_ToolStripSeparator2);

                if (_ToolStripMenuItem_Paste == null)
                {
                    _ToolStripMenuItem_Paste = new ToolStripMenuItemCALDARIX();
                    _ToolStripMenuItem_Paste.Image = CALDARIX.Properties.Resources.res_Bitmap_Paste16x16;
                    _ToolStripMenuItem_Paste.Name = "_ToolStripMenuItem_SelectAll";
                    _ToolStripMenuItem_Paste.translationKey = "Paste";
                    _ToolStripMenuItem_Paste.translationNameSpace = "caldarix.contextmenu";
                    _ToolStripMenuItem_Paste.ShortcutKeys = Keys.V | Keys.Control;
                    _ToolStripMenuItem_Paste.ShowShortcutKeys = true;
                    _ToolStripMenuItem_Paste.Click += new EventHandler(EventHandler_ToolStripMenuItem_Paste_Click);

                }
                // Paste is enabled or disabled from CanPaste each time the menu is built.
                _ToolStripMenuItem_Paste.Enabled = CanPaste;
                list.Add(_ToolStripMenuItem_Paste);

                ToolStripSeparator _ToolStripSeparator1 = new ToolStripSeparator();
                list.Add(_ToolStripSeparator1);

                if (!useGroupMenu)
                {
                    if (_ToolStripMenuItem_Move == null)
                    {
                        _ToolStripMenuItem_Move = new ToolStripMenuItemCALDARIX();
                        _ToolStripMenuItem_Move.Image = Resources.res_Bitmap_Move16x16;
                        _ToolStripMenuItem_Move.Name = "_ToolStripMenuItem_Move";
                        _ToolStripMenuItem_Move.Size = new System.Drawing.Size(180, 22);
                        _ToolStripMenuItem_Move.translationKey = "move";
                        _ToolStripMenuItem_Move.translationNameSpace = "socialmap.workarea.actioncontextmenu";
                        _ToolStripMenuItem_Move.Tag = SM_WorkStates.move;
                        // Visibility is read from the work area only when the item is first
                        // created.
                        _ToolStripMenuItem_Move.Visible = sm_workArea.sm_showActionMenuItems;
                        _ToolStripMenuItem_Move.Click += EventHandler_StatusToolStripMenuItem_Click;

                    }
                    list.Add(_ToolStripMenuItem_Move);

                    if (_ToolStripMenuItem_Couple == null)
                    {
                        _ToolStripMenuItem_Couple = new ToolStripMenuItemCALDARIX();
                        _ToolStripMenuItem_Couple.Image = Resources.res_Bitmap_Connect16x16;
                        _ToolStripMenuItem_Couple.Name = "_ToolStripMenuItem_Couple";
                        _ToolStripMenuItem_Couple.Size = new System.Drawing.Size(180, 22);
                        _ToolStripMenuItem_Couple.translationKey = "couple";
                        _ToolStripMenuItem_Couple.Visible = sm_workArea.sm_showActionMenuItems;
                        _ToolStripMenuItem_Couple.translationNameSpace = "socialmap.workarea.actioncontextmenu";
                        _ToolStripMenuItem_Couple.Click += EventHandler_StatusToolStripMenuItem_Click;
                        _ToolStripMenuItem_Couple.Tag = SM_WorkStates.couple;
                    }
                    list.Add(_ToolStripMenuItem_Couple);

                    // Check marks follow the current work state on every build; each item's Tag
                    // holds the state its click switches to.
                    _ToolStripMenuItem_Couple.Checked = (sm_workArea.sm_workState == SM_WorkStates.couple);
                    _ToolStripMenuItem_Move.Checked = (sm_workArea.sm_workState == SM_WorkStates.move);
                }

                return list.ToArray();
            }
        }

        private Point _sm_contextMenuLocation = new Point();
        public Point sm_contextMenuLocation
        {
            get
            {
                return this._sm_contextMenuLocation;
            }
            set
            {
                this._sm_contextMenuLocation = value;
            }
        }

        /// <summary>
        /// The menu's check margin is shown only when no group lies under the context-menu point.
        /// </summary>
        public bool sm_contextMenuCheckMargin
        {
            get
            {
                return (sm_groupsOnPoint(sm_contextMenuLocation).Count == 0);
            }
        }

        private void EventHandlerToolStripMenuItem_SelectAll_Click(object sender, EventArgs e)
        {
            // Exceptions are logged and shown in a message box instead of escaping the click
            // handler.
            try
            {
                SelectAll();
            }
            catch (Exception eq)
            {
                DebugLogbook.write(eq);
                SM_MessageBoxFunctions.showMessageBox(eq);
            }
        }

        private void EventHandler_ToolStripMenuItem_Paste_Click(object sender, EventArgs e)
        {
            // Exceptions are logged and shown in a message box instead of escaping the click
            // handler.
            try
            {
                Paste();
            }
            catch (Exception eq)
            {
                DebugLogbook.write(eq);
                SM_MessageBoxFunctions.showMessageBox(eq);
            }
        }

        private void EventHandler_StatusToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (sender is ToolStripMenuItem)
                {
                    // The target work state is read from the clicked item's Tag, which is set when
                    // Move and Couple are created.
                    sm_workArea.sm_workState = (SM_WorkStates)(sender as ToolStripMenuItem).Tag;
                }
            }
            catch (Exception ex)
            {
                SM_MessageBoxFunctions.showMessageBox(ex);
            }
        }
        #endregion

        #region Context Menüs

        /// <summary>
        /// Menu items created lazily in sm_contextMenuItems and reused for every later menu.
        /// </summary>
        private ToolStripMenuItemCALDARIX _ToolStripMenuItem_Couple = null;
        private ToolStripMenuItemCALDARIX _ToolStripMenuItem_Move = null;
        private ToolStripMenuItemCALDARIX _ToolStripMenuItem_Paste = null;
        private ToolStripMenuItemCALDARIX _ToolStripMenuItem_SelectAll = null;

        #endregion
    }
}
