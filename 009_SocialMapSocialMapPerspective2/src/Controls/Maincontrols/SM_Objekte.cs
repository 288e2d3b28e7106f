/*
 * Places an element control on a tab page, keeps its position in step with the perspective's
 * object data, and copies or moves it between pages. Callers pass drawing coordinates, meaning the
 * top-left of the element's image. The location methods turn these into control coordinates by
 * subtracting the image path bounds offset, clamp them so the image stays at or right of and below
 * the page origin, and report each change to the objekt data store. On genogram pages elements are
 * snapped onto generation lines. Other methods manage the attached expecting element, the small
 * dimension-point child controls, drag silhouettes, cursors and the text of delete or hide
 * questions.
 */
#region using

using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using CALDARIX.Functions;
using CALDARIX.Helpers;

using SocialMap.Core.Functions;
using SocialMap.Core.Interfaces;

using SocialMap.SocialMapPerspective2.Interfaces;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts;
using SocialMap.SocialMapPerspective2.Models;
using SocialMap.SocialMapPerspective2.Data;



#endregion

namespace SocialMap.SocialMapPerspective2.Controls.Maincontrols
{
    public partial class SM_Objekte : SM_SocialMapElementDraft, IGenogram
    {
        #region new Objekte from DrawDimensionsPoint

        /// <summary>
        /// Puts this element on a page and positions it, then returns it so callers can chain, as
        /// sm_makeExpecting and sm_cloneTo do. A null container falls back to the work area's tab
        /// page. The element is added to the page before it is built, built only once per instance,
        /// placed, snapped to its generation line, and only then registered with the objekt data.
        /// Attached elements and relation lines follow last, so they are computed from the final
        /// position.
        /// </summary>
        private SM_Objekte sm_create(Point location, IObjektPositioning PositionInst,
            SM_SocialMapTabPageDraft ParentContainer)
        {
            if (ParentContainer is null)
            { ParentContainer = sm_workArea.sm_workAreaTabPage; }
            // The page's view style is taken over first, so a copy made for a genogram or eco map
            // page gets that page's style before it is built and positioned.
            _sm_viewStyle = ParentContainer.sm_viewStyle;
            // Layout is released before the control is added to the container, so the first layout
            // on the page is not held back. It goes onto the page before sm_create(), whose first
            // paint draws the page's back colour behind it (under Mono, hiding a symptom's still
            // empty label paints at once).
            base.sm_waitOnLayout = false;
            ParentContainer.Controls.Add(this);
            // The _sm_created flag stops a second call on the same instance from building it
            // again; the later steps still run, so sm_create also works as a re-placement.
            if (_sm_created == false)
            {
                sm_create();
            }
            // A bare point is treated as a drawing point. For example, (120,40) with image bounds
            // at (4,6) gives the control location (116,34).
            if (PositionInst is null)
            {
                sm_setLocation(location, true);
            }
            else
            {
                sm_setLocation(PositionInst);
            }
            // On the genogram page the element was docked onto its generation line when it was
            // added; the location keeps its x, the element stands on that line again.
            if (sm_generationLine != null)
            {
                sm_moveMe(sm_generationLine, Left);
            }
            // The parent page is recorded in the data only after the position is final, so the
            // stored entry matches what is shown.
            sm_perspectiveData.sm_objektsData.sm_setParent(this, ParentContainer);
            sm_moveAttached();
            // Passing true asks every relation line for a full refresh, because both ends of the
            // line may have moved.
            sm_refreshLines(true);
            return this;
        } // sm_create

        /// <summary>
        /// Adds an expecting element to this element, but only when there is none yet and
        /// sm_isExpecting is set. Returns true only when one was created and attached. Returns
        /// false when nothing was needed, or on an exception, which is logged and shown.
        /// </summary>
        private bool sm_makeExpecting()
        {

            try
            {
                if (_sm_expectingObjekt is null 
                    && sm_isExpecting)
                {
                    // A pregnancy element the work area is holding for attaching is taken over
                    // instead of creating a new one. The work area's reference is cleared so the
                    // same element is not attached twice.
                    if(!(sm_workArea.sm_attachingObjekt is null) && sm_workArea.sm_attachingObjekt.sm_elementType == SM_ElementTypes.schwangerschaft)
                    {
                        _sm_expectingObjekt = sm_workArea.sm_attachingObjekt;
                        sm_workArea.sm_attachingObjekt = null;
                    }
                    else
                    {
                        _sm_expectingObjekt = new SM_Objekte("9fcd7e9b-acaf-42e6-b75e-3bee9d6141c5",
                            this.sm_socialmapPerspective, this.sm_viewStyle);
                    }
                    // The expecting element is placed at this element's top-right corner on the
                    // same page, then linked through the attached data, so it follows this element
                    // when it moves.
                    _sm_expectingObjekt.sm_create(new Point(this.Right, this.Top),
                        this.sm_parentTabpage);
                    sm_perspectiveData.sm_attached.sm_attach(this, _sm_expectingObjekt);
                    return true;
                }

            }
            catch (Exception err)
            {
                DebugLogbook.write(err);
                SM_MessageBoxFunctions.showMessageBox(err);
            }
            return false;
        }

        /// <summary>
        /// Detaches the expecting element. Returns true when there is none, or when the detach
        /// happened. On Yes the element is also removed from the objekt data; on No it is only
        /// detached and stays on the page.
        /// </summary>
        private bool sm_removeExpecting()
        {
            try
            {
                // Ignore is the starting value, so any dialog answer other than Yes or No skips
                // both branches and the method returns false with the link kept.
                DialogResult result = DialogResult.Ignore;
                if (_sm_expectingObjekt is null) { return true;}
                // no dialog when DISPOSING
                if (!_sm_expectingObjekt.sm_isDisposing)
                {
                    // The $parentname$ placeholder in the localized question is filled with this
                    // element's Text.
                    Hashtable values = new Hashtable();
                    values.Add("$parentname$", this.Text);
                    result = MessageBoxFunctions.showMessageBox("endexpecting", "socialmap.objekte.messages",
                        MessageBoxenTypes.QuestionYesNo, values);
                }
                else
                {
                    // While the expecting element is being disposed, no dialog is shown. This
                    // counts as No, so only the link is dropped.
                    result = DialogResult.No;
                }
                
                if (result == DialogResult.Yes)
                {
                    sm_perspectiveData.sm_attached.sm_detach(this, _sm_expectingObjekt);
                    sm_perspectiveData.sm_objektsData.sm_remove(_sm_expectingObjekt, false);
                    _sm_expectingObjekt = null;
                    return true;
                }
                else if(result == DialogResult.No)
                {
                    sm_perspectiveData.sm_attached.sm_detach(this, _sm_expectingObjekt);
                    _sm_expectingObjekt = null;
                    return true;
                }
            }
            catch (Exception err)
            {
                DebugLogbook.write(err);
                SM_MessageBoxFunctions.showMessageBox(err);
            }
            return false;
        } // sm_removeExpecting

        /// <summary>
        /// Installs a drawing model and takes the element type from it. A model with no draw data
        /// throws the localized message101, and in that case the element type is not updated.
        /// </summary>
        private void sm_setObjectsDrawingData(SM_ObjektDrawingModel data)
        {
            _sm_objectDrawingData = data;
            if (_sm_objectDrawingData.sm_containsDrawData == false)
            {
                throw new Exception(sm_language.SM_GetText("message101"));
            }
            this.sm_elementType = _sm_objectDrawingData.sm_elementType;
        } // sm_setObjectsDrawingData

        /// <summary>
        /// Switches to another drawing model. A null model, or one equal to the current model,
        /// returns at once without any work.
        /// </summary>
        public void sm_changeObjectsDrawingData(SM_ObjektDrawingModel data)
        {
            if(data is null || data == sm_objectDrawingData)
            { return; }
            // The focus style is set to None for the refresh and then restored, so the new drawing
            // is painted without the selection background.
            var unselectCode = this.sm_focusStyle;
            this.sm_focusStyle = SM_BackGroundDrawState.None;
            
            sm_setObjectsDrawingData(data);
            this.Refresh();
            this.sm_focusStyle = unselectCode;
            // The cached image without text is cleared after the repaint, so the next use builds
            // it from the new model.
            _sm_imageRawWithoutText = null;

            // On a genogram, the element is put back on its generation line, because the new
            // drawing can have a different height. The horizontal position is kept.
            if (!(sm_generationLine is null))
            { sm_moveMe(sm_generationLine, this.Left); }
        } // sm_changeObjectsDrawingData

        /// <summary>
        /// Looks up the drawing model by guid in the perspective data. The same draw-data check as
        /// in sm_setObjectsDrawingData applies.
        /// </summary>
        private void sm_loadObjectsData(string objects_guid)
        {
            sm_setObjectsDrawingData(this.sm_perspectiveData.sm_getObjectDrawingData(objects_guid));
        }

        /// <summary>
        /// Builds the text of the delete or hide question. Any option other than Delete or Hide
        /// throws NotSupportedException. The first line comes from the key prefix plus the
        /// identifier plus "question.one", so "delete" gives
        /// "socialmap.objekt.messages.deletequestion.one", filled with Text. A blank line follows.
        /// Then there is one "* " line each for relation lines, attached elements and contained
        /// elements, present only when that count is above zero.
        /// </summary>
        private string sm_getRemovingOrHidingMessage(string ActionLanguageIdentifier,
            SM_AllowedDeleteOptions options)
        {
            if(!(options == SM_AllowedDeleteOptions.Delete ||
                options == SM_AllowedDeleteOptions.Hide))
            {
                throw new NotSupportedException("only delete ad hide are supported");
            }
            // 21 is only the starting capacity; the builder grows as the localized texts are
            // appended.
            StringBuilder relationData = new StringBuilder(21);
            relationData.Append(this.sm_language.sm_getText2("socialmap.objekt.messages." + ActionLanguageIdentifier +
                "question.one", new string[] { this.Text }));
            relationData.Append(Environment.NewLine);
            relationData.Append(Environment.NewLine);

            if (this.sm_relationLines.Count > 0)
            {
                relationData.Append("* ");
                if (this.sm_relationLines.Count == 1)
                {
                    relationData.Append(this.sm_language.sm_getText2("socialmap.objekt.messages." + ActionLanguageIdentifier +
                        ".containsrelation"));
                }
                else if (this.sm_relationLines.Count > 1)
                {
                    // With several relations the plural key gets the count. For example, three
                    // lines with "delete" use "socialmap.objekt.messages.delete.containsrelations"
                    // with "3".
                    relationData.Append(this.sm_language.sm_getText2("socialmap.objekt.messages." + ActionLanguageIdentifier +
                        ".containsrelations", new string[] { this.sm_relationLines.Count.ToString() }));
                }
                relationData.Append(Environment.NewLine);
            }

            if (this.sm_attachedObjekts.Count > 0)
            {
                relationData.Append("* ");
                if (this.sm_attachedObjekts.Count == 1)
                {
                    relationData.Append(this.sm_language.sm_getText2("socialmap.objekt.messages." + ActionLanguageIdentifier +
                        ".containsattached"));
                }
                else if (this.sm_attachedObjekts.Count > 1)
                {
                    relationData.Append(this.sm_language.sm_getText2("socialmap.objekt.messages." + ActionLanguageIdentifier +
                        ".containsattacheds", new string[] { this.sm_attachedObjekts.Count.ToString() }));
                }
                relationData.Append(Environment.NewLine);
            }

            List<SM_Objekte> objectsIn = this.sm_containerObjekts(false);
            if (objectsIn.Count > 0)
            {
                relationData.Append("* ");
                if (objectsIn.Count == 1)
                {
                    relationData.Append(this.sm_language.sm_getText2("socialmap.objekt.messages." + ActionLanguageIdentifier +
                        ".containsobjekt"));
                }
                else if (objectsIn.Count > 1)
                {
                    // Unlike relations and attachments, the plural text for contained elements is
                    // given no count.
                    relationData.Append(this.sm_language.sm_getText2("socialmap.objekt.messages." + ActionLanguageIdentifier +
                        ".containsobjekts"));
                }
                relationData.Append(Environment.NewLine);
            }

            return relationData.ToString();
        } // sm_getRemovingOrHidingMessage

        /// <summary>
        /// Stores the mouse-down point; sm_moveSilhouette measures every drag step from it.
        /// </summary>
        public void SM_SetStartpunktOnMouseDown(Point mouse)
        {
            _startpunkt = mouse;
        }

        /// <summary>
        /// Chooses the cursor. Nothing changes while the base wait cursor is active. An element
        /// that can move on neither axis shows Hand. In the default work state, the allowed axes
        /// pick the vertical, horizontal or two-way move cursor. In couple mode it shows Cross, in
        /// anheften mode Hand, and in none mode WaitCursor.
        /// </summary>
        public void sm_showCursor()
        {
            if (base.sm_useWaitCursor == true) { return; }
            if (!this.sm_horizontalMove && !this.sm_verticalmove)
            {
                this.Cursor = Cursors.Hand;

            }
            else
            {
                if (this.sm_workArea.sm_workState == default(SM_WorkStates))
                {
                    if (!this.sm_horizontalMove && this.sm_verticalmove)
                    {
                        this.Cursor = Cursors.NoMoveVert;
                    }
                    else if (this.sm_horizontalMove && !this.sm_verticalmove)
                    {
                        this.Cursor = Cursors.NoMoveHoriz;
                    }
                    else if (this.sm_horizontalMove && this.sm_verticalmove)
                    {
                        this.Cursor = Cursors.NoMove2D;
                    }
                }
                else
                {
                    if (this.sm_workArea.sm_workState == SM_WorkStates.couple)
                    {
                        this.Cursor = Cursors.Cross;
                    }
                    else if (this.sm_workArea.sm_workState == SM_WorkStates.anheften)
                    {
                        this.Cursor = Cursors.Hand;
                    }
                    else if (this.sm_workArea.sm_workState == SM_WorkStates.none)
                    {
                        this.Cursor = Cursors.WaitCursor;
                    }
                }
            }
        }

        /// <summary>
        /// A null positioning instance leaves the location unchanged. Otherwise its point is
        /// applied as a drawing point.
        /// </summary>
        public void sm_setLocation(IObjektPositioning PositionInst)
        {
            if (!(PositionInst is null))
            {
                Point newLocation = PositionInst.sm_getPosition(this);
                sm_setLocation(newLocation, true);
            }
        }

        /// <summary>
        /// Sets the control location. The call is ignored once the element is no longer alive. With
        /// WithZeichenBasis, the point is first clamped to non-negative and then shifted by the
        /// image offset. For example, (-5,30) with bounds at (4,6) becomes (0,30) and then (-4,24).
        /// </summary>
        public void sm_setLocation(Point NeueLocationDerZeichnung, bool WithZeichenBasis)
        {
            if (sm_isalive == false) { return; }
            Point NeueLocation = NeueLocationDerZeichnung;
            if (WithZeichenBasis)
            {
                if (NeueLocation.X < 0)
                { NeueLocation.X = 0; }
                if (NeueLocation.Y < 0)
                { NeueLocation.Y = 0; }

                NeueLocation.X -= (int)this._sm_imagePathBounds.Location.X;
                NeueLocation.Y -= (int)this._sm_imagePathBounds.Location.Y;
            }
            // The location and the data store are only touched when the value really changes,
            // which avoids a second paint for the same position.
            if (this.Location != NeueLocation)
            {
                this.Location = NeueLocation;
                this.sm_perspectiveData.sm_objektsData.sm_setLocation(this);
            } // nicht doppelt zuweisen zum vermeiden doppeltem zeichnen
        }

        /// <summary>
        /// Places the element so that its image's bottom-left lands on the target. For example,
        /// target (100,200) with bounds X=4, Y=6, Height=50 gives the location (96,144), and the
        /// image bottom is 144+6+50=200. A Y smaller than the image height is raised to that height
        /// first.
        /// </summary>
        public void sm_setBottomLocation(Point Ziellocation)
        {
            if (Ziellocation.X < (_sm_imagePathBounds.X * -1)) { Ziellocation.X = (int)(_sm_imagePathBounds.X * -1); }
            if (Ziellocation.Y - (_sm_imagePathBounds.Height) < 0) { Ziellocation.Y = (int)(_sm_imagePathBounds.Height); }
            this.Location = new Point(Ziellocation.X - (int)_sm_imagePathBounds.X,
                Ziellocation.Y - (int)_sm_imagePathBounds.Y - (int)_sm_imagePathBounds.Height);
            sm_perspectiveData.sm_objektsData.sm_setLocation(this);
        }

        /// <summary>
        /// Sets only the left edge, keeping the image's left side at or right of the page origin.
        /// With bounds X=4, a request of -10 becomes -4.
        /// </summary>
        public void sm_setLeft(int newX)
        {
            if (newX < (_sm_imagePathBounds.X * -1)) { newX = (int)(_sm_imagePathBounds.X * -1); }
            base.Left = newX;
            sm_perspectiveData.sm_objektsData.sm_setLocation(this);
        }

        /// <summary>
        /// Adds up offsets chosen by flags, starting from (0,0): the control location, then the
        /// scroll values, then one image or text offset. Image start wins over image center, which
        /// wins over top text. A disposed element gives (0,0). For example, location (50,20) with
        /// bounds (4,6,40,30) and ControlStart|ImageCenter gives (74,41).
        /// </summary>
        public Point sm_getLocation(SM_LocationPoint kind)
        {
            int X = 0;
            int Y = 0;
            if (!base.IsDisposed && !this.IsDisposed)
            {
                if ((kind & SM_LocationPoint.ControlStartLocation) == SM_LocationPoint.ControlStartLocation)
                {
                    X = X + this.Location.X;
                    Y = Y + this.Location.Y;
                }

                // Scroll values are added only for bars that are visible, and only when a parent
                // tab page is set.
                if ((kind & SM_LocationPoint.WithScrollPosition) == SM_LocationPoint.WithScrollPosition)
                {
                    if (sm_parentTabpage != null)
                    {
                        if (this.sm_parentTabpage.HorizontalScroll.Visible)
                        { X += this.sm_parentTabpage.HorizontalScroll.Value; }
                        if (this.sm_parentTabpage.VerticalScroll.Visible)
                        { Y += this.sm_parentTabpage.VerticalScroll.Value; }
                    }
                }

                if ((kind & SM_LocationPoint.ImageStartLocation) == SM_LocationPoint.ImageStartLocation)
                {
                    X = X + (int)(sm_imagePathBounds.X);
                    Y = Y + (int)(sm_imagePathBounds.Y);
                }
                else if ((kind & SM_LocationPoint.ImageCenterLocation) == SM_LocationPoint.ImageCenterLocation)
                {
                    X = X + (int)(_sm_imagePathBounds.X + _sm_imagePathBounds.Width / 2);
                    Y = Y + (int)(_sm_imagePathBounds.Y + _sm_imagePathBounds.Height / 2);
                }
                else if ((kind & SM_LocationPoint.TopTextLocation) == SM_LocationPoint.TopTextLocation)
                {
                    // For TopTextLocation the offset is sm_size's X and Y, not the image bounds.
                    X = X + (int)sm_size.X;
                    Y = Y + (int)sm_size.Y;
                }
            }
            return new Point(X, Y);
        }

        /// <summary>
        /// True gives the image's top-left in page coordinates, the same point that sm_create and
        /// sm_setLocation accept as a drawing point. False gives the plain control location.
        /// </summary>
        public Point sm_getLocation(bool WithZeichnungsBasis)
        {
            if (WithZeichnungsBasis == true)
            {
                return this.sm_getLocation(SM_LocationPoint.ControlStartLocation |
                    SM_LocationPoint.ImageStartLocation);
            }
            else
            {
                return this.sm_getLocation(SM_LocationPoint.ControlStartLocation);
            }
        }

        /// <summary>
        /// Refreshes every relation line attached to this element, passing the full-refresh flag on
        /// to each one.
        /// </summary>
        public void sm_refreshLines(bool FullRefresh)
        {
            for (int i = 0; i < sm_relationLines.Count; i++)
            {
                sm_relationLines[i].Refresh(FullRefresh);
            }
        }
        #endregion

        #region dimensions points
        /// <summary>
        /// Lays out the dimension-point child controls created by sm_createDimensionsPoints;
        /// genogram elements have none. For an objekt, the four 14-pixel points sit above, right,
        /// below and left of the middle. With middle (50,50) they land at (43,30), (56,43), (43,56)
        /// and (30,43). A helfer's single point is centred on the middle.
        /// </summary>
        private void SM_CheckDimensionsPunkte()
        {
            if (this.sm_viewStyle == SM_ViewStyles.Genogram) { return; }
            if (sm_elementType == SM_ElementTypes.objekt)
            {
                if (_sm_dimensionsPoints[0] != null && _sm_dimensionsPoints[3] != null)
                {
                    Point[] DimentionPointsLocation = new Point[4];

                    Point middlePointOfControl = this.sm_middlePointOfControl;
                    DimentionPointsLocation[0] = new Point(middlePointOfControl.X - 7,
                                        middlePointOfControl.Y - 14 - 6);
                    DimentionPointsLocation[1] = new Point(middlePointOfControl.X + 6,
                                        middlePointOfControl.Y - 7);
                    DimentionPointsLocation[2] = new Point(middlePointOfControl.X - 7,
                            middlePointOfControl.Y + 6);
                    DimentionPointsLocation[3] = new Point(middlePointOfControl.X - 6 -
                                                14, middlePointOfControl.Y - 7);

                    // Point 0 is only reassigned when its location differs, so an unchanged layout
                    // causes no move.
                    if (_sm_dimensionsPoints[0].Location != DimentionPointsLocation[0])
                    { _sm_dimensionsPoints[0].Location = DimentionPointsLocation[0]; }
                    if (_sm_dimensionsPoints[0].Location != DimentionPointsLocation[1])
                    { _sm_dimensionsPoints[1].Location = DimentionPointsLocation[1]; }
                    if (_sm_dimensionsPoints[0].Location != DimentionPointsLocation[2])
                    { _sm_dimensionsPoints[2].Location = DimentionPointsLocation[2]; }
                    if (_sm_dimensionsPoints[0].Location != DimentionPointsLocation[3])
                    { _sm_dimensionsPoints[3].Location = DimentionPointsLocation[3]; }
                    // The points are brought to the front so they stay above the element's other
                    // child controls.
                    _sm_dimensionsPoints[0].BringToFront();
                    _sm_dimensionsPoints[1].BringToFront();
                    _sm_dimensionsPoints[2].BringToFront();
                    _sm_dimensionsPoints[3].BringToFront();
                }
            }
            else if (sm_elementType == SM_ElementTypes.helfer)
            {
                if (_sm_dimensionsPoints[0] != null)
                {
                    Point middlePointOfControl = this.sm_middlePointOfControl;
                    _sm_dimensionsPoints[0].Location = new Point(middlePointOfControl.X -
                        _sm_dimensionsPoints[0].Width / 2,
                        middlePointOfControl.Y - _sm_dimensionsPoints[0].Height / 2);
                    _sm_dimensionsPoints[0].BringToFront();
                }
            }
            else if (sm_elementType == SM_ElementTypes.container)
            {
                // A container's points form a 2x2 grid near the bottom-left of its image, 17
                // pixels apart (14 plus a 3-pixel gap). With bounds (0,0,100,100), x=13 and y=60,
                // giving (13,60), (30,60), (13,77) and (30,77).
                int x = (int)(_sm_imagePathBounds.X + 14 - 1);
                int y = (int)(_sm_imagePathBounds.Y + _sm_imagePathBounds.Height - 14 * 2 - 12);

                if (_sm_dimensionsPoints[0] != null && _sm_dimensionsPoints[3] != null)
                {
                    Point[] DimentionPointsLocation = new Point[4];

                    DimentionPointsLocation[0] = new Point(x, y);
                    DimentionPointsLocation[1] = new Point(x + 14 + 3, y);
                    DimentionPointsLocation[2] = new Point(x, y + 14 + 3);
                    DimentionPointsLocation[3] = new Point(x + 14 + 3, y + 14 + 3);

                    if (_sm_dimensionsPoints[0].Location != DimentionPointsLocation[0])
                    { _sm_dimensionsPoints[0].Location = DimentionPointsLocation[0]; }
                    if (_sm_dimensionsPoints[1].Location != DimentionPointsLocation[1])
                    { _sm_dimensionsPoints[1].Location = DimentionPointsLocation[1]; }
                    if (_sm_dimensionsPoints[1].Location != DimentionPointsLocation[2])
                    { _sm_dimensionsPoints[2].Location = DimentionPointsLocation[2]; }
                    if (_sm_dimensionsPoints[3].Location != DimentionPointsLocation[3])
                    { _sm_dimensionsPoints[3].Location = DimentionPointsLocation[3]; }
                    _sm_dimensionsPoints[0].BringToFront();
                    _sm_dimensionsPoints[1].BringToFront();
                    _sm_dimensionsPoints[2].BringToFront();
                    _sm_dimensionsPoints[3].BringToFront();
                }
            }
        }

        /// <summary>
        /// Creates the dimension points for the element type: four for an objekt or container, one
        /// for a helfer, and none for a genogram element or any other type. Each point gets the
        /// window, perspective and property window, and uses this element as focus control and
        /// parent. It is sized 14x14, added to components and then to Controls. Layout is suspended
        /// while they are added.
        /// </summary>
        private void sm_createDimensionsPoints()
        {
            if (this.sm_viewStyle == SM_ViewStyles.Genogram) { return; }
            if (sm_elementType == SM_ElementTypes.objekt)
            {

                _sm_dimensionsPoints[0] = new SM_DimensionPoint(SM_ElementTypes.objects_events);
                _sm_dimensionsPoints[1] = new SM_DimensionPoint(SM_ElementTypes.objects_data);
                _sm_dimensionsPoints[2] = new SM_DimensionPoint(SM_ElementTypes.objects_hypothesis);
                _sm_dimensionsPoints[3] = new SM_DimensionPoint(SM_ElementTypes.objects_results);

            }

            else if (sm_elementType == SM_ElementTypes.container)
            {

                _sm_dimensionsPoints[0] = new SM_DimensionPoint(SM_ElementTypes.container_events);
                _sm_dimensionsPoints[1] = new SM_DimensionPoint(SM_ElementTypes.container_data);
                _sm_dimensionsPoints[2] = new SM_DimensionPoint(SM_ElementTypes.container_hypothesis);
                _sm_dimensionsPoints[3] = new SM_DimensionPoint(SM_ElementTypes.container_results);

            }
            else if (sm_elementType == SM_ElementTypes.helfer)
            {
                _sm_dimensionsPoints[0] = new SM_DimensionPoint(SM_ElementTypes.helfer_auftrag);
            }

            this.SuspendLayout();
            for (int i = 0; i < _sm_dimensionsPoints.Length; i++)
            {
                if (_sm_dimensionsPoints[i] != null)
                {
                    components.Add(_sm_dimensionsPoints[i]);
                    _sm_dimensionsPoints[i].sm_window = sm_window;

                    _sm_dimensionsPoints[i].sm_socialmapPerspective = sm_socialmapPerspective;
                    _sm_dimensionsPoints[i].sm_propertyWindow = sm_propertyWindow;
                    _sm_dimensionsPoints[i].sm_focusControl = this;
                    _sm_dimensionsPoints[i].sm_parentObjekt = this;
                    _sm_dimensionsPoints[i].Size = new Size(14, 14);
                    this.Controls.Add(_sm_dimensionsPoints[i]);
                }
            }
            this.ResumeLayout(true);
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// RefreshBaseObjekt
        /// </summary>
        public void RefreshBase()
        {
            base.Refresh();
        } // RefreshBaseObjekt

        #region relations lines
        /// <summary>
        /// Straight-line distance between two points; for example, (0,0) and (3,4) give 5.
        /// </summary>
        private double sm_computeDistance(Point p1, Point p2)
        {
            double dx = Math.Abs(p1.X - p2.X);
            double dy = Math.Abs(p1.Y - p2.Y);
            double dxsq = dx * dx;
            double dysq = dy * dy;
            double ds = Math.Sqrt(dxsq + dysq);
            return ds;
        }

        /// <summary>
        /// Returns false as soon as the point is too close to the far end of a non-genogram
        /// relation line, and sets the No cursor. The hit radius is the larger side of each end
        /// element's bounds added together, plus the number of relation-type dimension points times
        /// the hypotenuse of the first point's size. For example, 60x40 and 50x50 give 110, and two
        /// points with hypotenuse 20 raise it to 150. Returns true when no line is hit or there are
        /// none.
        /// </summary>
        private bool sm_checkRelationsDistance(Point chkPoint)
        {
            for (int i = 0; i < this.sm_relationLines.Count; i++)
            {
                if (this.sm_relationLines[i].sm_lineType != SM_LineTypes.Genogram)
                {
                    Size linesEndSize = this.sm_relationLines[i].sm_startObjekt.SM_Bounds.Size;
                    Size linesStartSize = this.sm_relationLines[i].sm_endObjekt.SM_Bounds.Size;
                    int maxHitSpot = Math.Max(linesEndSize.Width, linesEndSize.Height) +
                        Math.Max(linesStartSize.Width, linesStartSize.Height);
                    Point targetPoint = Point.Empty;
                    // The far end is the line's start, unless the start equals this element's
                    // middle, in which case the line's end is used.
                    if (this.sm_middlePointToParent != this.sm_relationLines[i].sm_startLocation)
                    {
                        targetPoint = this.sm_relationLines[i].sm_startLocation;
                    }
                    else
                    {
                        targetPoint = this.sm_relationLines[i].sm_endLocation;
                    }
                    if (this.sm_relationLines[i].sm_relationTypesDimensionPoints.Count > 0)
                    {
                        Size dimSize = new Size((int)this.sm_relationLines[i].sm_relationTypesDimensionPoints[0].sm_size.Width,
                            (int)sm_relationLines[i].sm_relationTypesDimensionPoints[0].sm_size.Height);
                        int lineLength = (int)this.sm_relationLines[i].sm_computeHypothenuse(dimSize);
                        maxHitSpot += this.sm_relationLines[i].sm_relationTypesDimensionPoints.Count * lineLength;
                    }

                    double distance = sm_computeDistance(chkPoint, targetPoint);

                    if (distance < maxHitSpot)
                    {
                        this.Cursor = Cursors.No;
                        return false;
                    }
                    else
                    {
                        this.Cursor = Cursors.NoMove2D;
                    }
                }
            }
            return true;
        }
        #endregion

        /// <summary>
        /// The element's middle in parent coordinates: the control location shifted by the middle
        /// point inside the control.
        /// </summary>
        public Point sm_middlePointToParent
        {
            get
            {
                Point parentMiddle = this.sm_getLocation(SM_LocationPoint.ControlStartLocation);
                parentMiddle.Offset(this.sm_middlePointOfControl);
                return parentMiddle;
            }
        }

        public void sm_raiseMouseDown()
        {
            // A single left click at the element's middle is built and sent straight to the
            // mouse-down handler, so the same path runs as for a real click.
            MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, sm_middlePointOfControl.X, sm_middlePointOfControl.Y, 0);
            this.EventHandler_MouseDown(this, e);
            e = null;
        }

        /// <summary>
        /// checks if this objekt exists in target tabpage
        /// </summary>
        /// <param name="page"></param>
        /// <returns></returns>
        public bool sm_existsIn(SM_SocialMapTabPageDraft page)
        {
            return sm_perspectiveData.sm_objektsData.sm_existsCopyIn(this, page, true);
        }

        /// <summary>
        /// checks for possibilty to move this objekt to target tabpage
        /// </summary>
        /// <param name="page"></param>
        /// <returns></returns>
        public bool sm_allowMoveTo(SM_SocialMapTabPageDraft page)
        {
            // A container cannot move onto the page whose Name equals its own guid.
            if (this.sm_elementType == SM_ElementTypes.container && this.sm_guid == page.Name)
            {
                return false;
            }
            if (page.sm_viewStyle != this.sm_viewStyle)
            {
                return false;
            }
            return !this.sm_existsIn(page);
        }

        /// <summary>
        /// Moves the element and its attached elements to another page when sm_allowMoveTo permits
        /// it. Adding a control to the target's Controls takes it out of its old parent in Windows
        /// Forms. Afterwards the attached elements are placed again and the relation lines get a
        /// partial refresh. Errors are logged and shown.
        /// </summary>
        public void sm_moveTo(SM_SocialMapTabPageDraft zieltabpage)
        {
            try
            {
                if (this.sm_allowMoveTo(zieltabpage) == false) { return; }
                zieltabpage.Controls.Add(this);

                for (int i = 0; i < this.sm_attachedObjekts.Count; i++)
                {
                    zieltabpage.Controls.Add(sm_attachedObjekts[i]);
                }

                sm_moveAttached();
                sm_refreshLines(false);
            }
            catch (Exception error)
            {
                DebugLogbook.write(error);
                SM_MessageBoxFunctions.showMessageBox(error);
            }
        }

        public bool sm_isGenogramable
        {
            get
            {
                // Only these four types may stand on a genogram; sm_cloneTo refuses the others for
                // genogram pages.
                return this.sm_elementType == SM_ElementTypes.objekt ||
                    this.sm_elementType == SM_ElementTypes.pet ||
                    this.sm_elementType == SM_ElementTypes.schwangerschaft ||
                    this.sm_elementType == SM_ElementTypes.todgeburt;
            }
        }

        public bool sm_isCloneable
        {
            get
            {
                // Pets can go on genograms but are not in this list, so sm_cloneTo returns null
                // for them; symptoms and helfers can be cloned but not onto a genogram.
                return this.sm_elementType == SM_ElementTypes.objekt ||
                    this.sm_elementType == SM_ElementTypes.schwangerschaft ||
                    this.sm_elementType == SM_ElementTypes.todgeburt ||
                    this.sm_elementType == SM_ElementTypes.symptom ||
                    this.sm_elementType == SM_ElementTypes.helfer;
            }
        }

        public void sm_checkThirdPartyState()
        {
            // The flag is set to Bit.False whatever the element's state.
            _sm_isThirdPartyObjekt = Bit.False;
        }


        /// <summary>
        /// clone this objekt to target tabpage
        /// </summary>
        /// <param name="zieltabpage"></param>
        /// <returns></returns>
        public SM_Objekte sm_cloneTo(SM_SocialMapTabPageDraft zieltabpage, 
            Point? Location = null)
        {
            // Returns null when a copy already exists on the target, when the type is not
            // cloneable, when a genogram target gets a type it does not allow, or when an
            // exception occurs. On eco map pages every attached element is cloned and attached at
            // its own drawing point. On genogram pages only the expecting element comes along.
            try
            {
                if (sm_existsIn(zieltabpage))
                { return null; }

                if (!sm_isCloneable)
                { return null; }

                if (zieltabpage.sm_viewStyle == SM_ViewStyles.Genogram &&
                    !this.sm_isGenogramable)
                { return null; }

                SM_Objekte copy = this.sm_clone(zieltabpage.sm_viewStyle);
                
                // An explicit Location of Point.Empty counts as no location, so the copy lands on
                // this element's own drawing point; (0,0) cannot be requested.
                copy.sm_create(Location.HasValue && Location.Value != Point.Empty ? 
                    Location.Value : sm_getLocation(true), zieltabpage);
                copy.Refresh();

                if(zieltabpage.sm_viewStyle == SM_ViewStyles.EcoMap)
                {
                    for (int i = 0; i < this.sm_attachedObjekts.Count; i++)
                    {
                        SM_Objekte anhangCopy = this.sm_attachedObjekts[i].sm_clone(zieltabpage.sm_viewStyle);
                        anhangCopy.sm_create(this.sm_attachedObjekts[i].sm_getLocation(true), zieltabpage);
                        sm_perspectiveData.sm_attached.sm_attach(copy, anhangCopy);
                    }
                }
                else if (zieltabpage.sm_viewStyle == SM_ViewStyles.Genogram &&
                    !(this.sm_expectingObjekt is null))
                {
                    SM_Objekte expectingCopy = this.sm_expectingObjekt.sm_clone(zieltabpage.sm_viewStyle);
                    expectingCopy.sm_create(this.sm_expectingObjekt.sm_getLocation(true), zieltabpage);
                    sm_perspectiveData.sm_attached.sm_attach(copy, expectingCopy);
                }
                
                return copy;

            }
            catch (Exception err)
            {
                DebugLogbook.write(err);
                SM_MessageBoxFunctions.showMessageBox(err);
            }
            return null;
        } // sm_cloneTo

        /// <summary>
        /// clone this objekt - attached object are not cloned!
        /// </summary>
        /// <returns></returns>
        public SM_Objekte sm_clone()
        {
            // Without a style argument, the clone is always made for the eco map style.
            return this.sm_clone(SM_ViewStyles.EcoMap);
        } // sm_clone

        public SM_Objekte sm_clone(SM_ViewStyles targetstyle, string ZielContainer)
        {
            SM_Objekte clone = this.sm_clone(targetstyle);
            clone.sm_ContainerAsString = ZielContainer;
            // A clone that has no graphics path yet is painted once so the path exists before
            // callers use it.
            if(clone.SM_GraphicsPath is null)
            {
                clone.sm_raisePaint();
            }
            return clone;
        }

        public SM_Objekte sm_clone(SM_ViewStyles targetstyle)
        {
            SM_Objekte clone = new SM_Objekte(this, targetstyle);
            // The clone keeps a reference to the element it was copied from.
            clone._sm_original = this;
            return clone;
        } // sm_clone

        public Color sm_backColor
        {
            get
            {
                // Without perspective data the getter returns Transparent and the setter does
                // nothing.
                if (sm_perspectiveData != null)
                {
                    return this.sm_perspectiveData.sm_objektsData.sm_getBackColor(this, sm_elementType);
                }
                else { return Color.Transparent; }
            }
            set
            {
                if (sm_perspectiveData != null)
                {
                    this.sm_perspectiveData.sm_objektsData.sm_setBackColor(this, value);
                }
            }
        }

        /// <summary>
        /// check control position - to prevent location outside of tabpage bounds
        /// </summary>
        /// <param name="CheckPoint"></param>
        /// <param name="oldPoint"></param>
        /// <returns></returns>
        private Point sm_checkLocationOnTabpageBounds
            (Point CheckPoint, Point oldPoint)
        {
            // Clamps a control location so the image's top-left is never left of or above the page
            // origin. With bounds at (4,6), (-10,-2) becomes (-4,-2). Only the image offset is
            // used here.
            RectangleF clientBounds = this._sm_imagePathBounds;

            CheckPoint.X = Math.Max((int)(clientBounds.X * -1), CheckPoint.X);
            CheckPoint.Y = Math.Max((int)(clientBounds.Y * -1), CheckPoint.Y);

            return CheckPoint;
        }

        /// <summary>
        /// Moves relative to the current position. The target is clamped, and any axis the element
        /// may not move on goes back to its old value. The result then goes to the absolute
        /// sm_moveMe.
        /// </summary>
        public void sm_moveMe(int additionX, int additionY)
        {
            Point newLocation = new Point(this.Left + additionX,
                this.Top + additionY);
            Point oldLocation = base.Location;
            newLocation = sm_checkLocationOnTabpageBounds(newLocation,
                oldLocation);
            if (!this.sm_verticalmove)
            {
                newLocation.Y = oldLocation.Y;
            }
            if (!this.sm_horizontalMove)
            {
                newLocation.X = oldLocation.X;
            }

            sm_moveMe(newLocation);
        } // sm_moveMe

        /// <summary>
        /// Moves the drag silhouette, not the element itself. Nothing happens for a fixed element,
        /// for moves under 3 pixels on both axes from the mouse-down point, or after the user
        /// aborted the silhouette. For example, location (100,50), start (10,10) and mouse (30,15)
        /// give (120,55).
        /// </summary>
        private void sm_moveSilhouette(Point mausposition)
        {
            if (!sm_horizontalMove && !sm_verticalmove) { return; }
            if (Math.Abs(mausposition.X - _startpunkt.X) < 3 &&
                   Math.Abs(mausposition.Y - _startpunkt.Y) < 3)
            { return; }
            if (sm_workArea.sm_objektSilhouette != null)
            {
                if (sm_workArea.sm_objektSilhouette.sm_userAbort)
                { return; }
            }
            Point Neulocation;
            Neulocation = new Point(this.Location.X + mausposition.X - _startpunkt.X,
               this.Location.Y + mausposition.Y - _startpunkt.Y);

            Neulocation = this.sm_checkLocationOnTabpageBounds(Neulocation, this.Location);
            sm_workArea.sm_showObjektSilhouette(this, Neulocation);
            // The overlap check gets the image's top-left at the silhouette position, not the
            // control location.
            this.sm_OverlayCheck(new Point(Neulocation.X + (int)_sm_imagePathBounds.X,
                Neulocation.Y + (int)_sm_imagePathBounds.Y));
            sm_workArea.SM_ZeichnenStatus = 0;
        }

        /// <summary>
        /// check pacement on genogram
        /// </summary>
        /// <param name="zielgen"></param>
        /// <param name="x"></param>
        public void sm_moveMe(SM_GenerationLine zielgen, int x)
        {
            // The image bottom is placed 3 pixels below the line's middle. With line top 200,
            // middleY 10, bounds Y=6 and Height 50, y is 157, and the image bottom is
            // 157+6+50=213.
            int y = zielgen.Top + zielgen.sm_middleY;
            y = y + 3 -
                (int)sm_imagePathBounds.Height -
                (int)sm_imagePathBounds.Location.Y;

            bool verticalMove = this.sm_verticalmove;
            // Vertical moves are switched on for this call so the snap can change Y even on a
            // horizontal-only element, then the old setting is restored.
            this.sm_verticalmove = true;

            // X may go left by at most half of sm_size.X; with sm_size.X of 80 the lowest x is
            // -40.
            int nmin = (int)(this.sm_size.X / -2f);
            x = x < nmin ? nmin : x;

            sm_moveMe(new Point(x, y));
            this.sm_verticalmove = verticalMove;
        }
    }//class
} // namespace
