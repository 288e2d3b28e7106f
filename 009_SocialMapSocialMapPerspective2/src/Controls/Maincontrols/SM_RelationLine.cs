/*
 * Draws one relation between two map elements as a transparent WinForms control, or, in a
 * genogram, between a parent relation line and a child element. Creation asks the perspective's
 * relation-line data whether the line may exist, then reads thickness, color and relation types
 * from it and builds one dimension-point child control per shown relation type. Each paint runs
 * the same chain: sm_parentCheck, sm_calculateLoactions for control position and local draw
 * points, sm_draw building a GraphicsPath through the line-type specific sm_drawLine,
 * sm_moveDimensionPoints, sm_createRegion and sm_calculateBounds, and finally setting the
 * location. Genogram parent lines also compute docking points that their child lines start from.
 * Changes arrive as events from the relation, object and group data; each handler filters by line,
 * original or end object and then redraws.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using CALDARIX.Functions;
using CALDARIX.Helpers;
using CALDARIX.Interfaces;
using SocialMap.Core.Controls.Drawing;
using SocialMap.Core.Functions;
using SocialMap.Core.Interfaces;
using SocialMap.SocialMapPerspective2.Controls.Commands;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts;
using SocialMap.SocialMapPerspective2.Data;
using SocialMap.SocialMapPerspective2.Functions;
using SocialMap.SocialMapPerspective2.Models;
using CALDARIX.Controls.Forms;

namespace SocialMap.SocialMapPerspective2.Controls.Maincontrols
{
    public class SM_RelationLine : SM_SocialMapElementDraft, IOverlay, IGenogram, IImageable, IContextMenu, IDisposable, IClipboardHandler, ISelectable, IPasteable
    {
        #region " data "
        /// <summary>
        /// Distance, in pixels beyond the edge of the start or end element, at which
        /// sm_moveDimensionPoints places the start and end dimension points;
        /// sm_dimensionsPointsCompute adds it to the element's half extent along the line.
        /// </summary>
        public const double DIMENSIONSPOINT_DISTANCE = 25.0;
        /// <summary>
        /// distance of the relationline of its parent additional from the origin of the genogram-line 
        /// </summary>
        private const int GENOGRAM_LINE_DISTANCE_FROM_START = 25;
        /// <summary>
        /// distance between the genogram lines
        /// </summary>
        private const int GENOGRAM_LINE_DISTANCE_BETWEEN_LINES = 7;

        //docking data of the child relationlines (genogram)
        private List<SM_RelationDockingData> _relationLineDockingData;
        //linesid, used for the genogram to get all parts of the artifical line
        private string _sm_linesID = null;
        //all relationtypes
        private List<SM_RelationTypeResult> _sm_relationtypes = null;
        /// <summary>
        /// One child control per relation type shown as an icon on the line. sm_createRelationType
        /// adds entries and refuses a second one with the same result guid; the
        /// relation-type-removed handler removes and disposes them.
        /// </summary>
        private List<SM_DimensionPoint> _sm_relationTypesDimensionPoints = new List<SM_DimensionPoint>();
        /// <summary>
        /// der aktuelle perspektiven-plugin
        /// </summary>
        private IPerspectivePlugin _sm_currentPerspective = null;
        /// <summary>
        /// ein bool-wert, der angibt, ob der punkt3 aktiviert werden soll
        /// </summary>
        private Bit _sm_isThirdParty = Bit.Empty;
        //directives...
        private SM_UserDirectivesOnElementsModel _sm_directives = null;
        //dimensions-punkte am start und am endpunkt
        private SM_DimensionPoint _sm_endDimensionsPoint;
        /// <summary>
        /// When false, sm_moveDimensionPoints returns at once. The sm_showDimensionPoints setter
        /// also pushes the value to sm_enable of every existing dimension point.
        /// </summary>
        private bool _sm_showDimisionPoints = true;
        /// <summary>
        /// Logical thickness; the pen width is 1.5 times this value (sm_drawThickness). It comes
        /// from the relation data in sm_createb or from the thickness-changed event, and the public
        /// setter accepts it only for preview lines.
        /// </summary>
        private int _sm_thickness = 1;
        /// <summary>
        /// Cache of the end object; the sm_endObjekt getter fills it from the relation data by guid
        /// when it is null.
        /// </summary>
        private SM_Objekte _sm_endElement;
        /// <summary>
        /// Created on the first sm_moveDimensionPoints call of an EcoMap line that has a start
        /// object; stays null for other view styles.
        /// </summary>
        private SM_DimensionPoint _sm_startDimensionsPoint;
        /// <summary>
        /// Holds either an SM_Objekte (the start object) or, for GenogramChild lines, the parent
        /// SM_RelationLine. sm_startObjekt and sm_parentRelationLine each cast it according to the
        /// view style, so only one of them is non-null at a time.
        /// </summary>
        private SM_SocialMapElementDraft _sm_startElement;
        /// <summary>
        /// An empty string means the original guid has not been fetched yet; sm_originalGuid
        /// fetches it on read.
        /// </summary>
        private string _sm_originalGuid = string.Empty;
        /// <summary>
        /// the activated menuitems
        /// </summary>
        private SM_MenuItems _sm_menuItems = null;

        //location
        private Point _sm_contextMenuLocation = new Point();

        /// <summary>
        /// Owns the dimension points and the lazily built menu items, so disposing the line in
        /// Dispose(true) disposes them too.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Preview lines skip the relation data: sm_create goes to sm_createForPreview, and
        /// start/end locations come straight from the control locations instead of the computed
        /// draw locations.
        /// </summary>
        private bool _sm_isPreview;
        /// <summary>
        /// Set by the private sm_dispose before teardown; sm_disposed also reports true while the
        /// control is Disposing or IsDisposed.
        /// </summary>
        private bool _sm_disposed;
        /// <summary>
        /// Outline-width override written by the double and quad line drawers; zero means
        /// sm_drawOutlineThickness falls back to the logical thickness.
        /// </summary>
        private float _sm_drawThickness;
        /// <summary>
        /// Bounds of the widened path from the last sm_draw call.
        /// </summary>
        private RectangleF _sm_linePathBounds;
        private Color _sm_color;
        /// <summary>
        /// The line this one was copied from. For an original line it refers back to itself, so
        /// sm_isCopy compares it with this. It is filled lazily from the relation data when a guid
        /// exists.
        /// </summary>
        private SM_RelationLine _sm_original;
        /// <summary>
        /// Element currently dragged over this genogram line that could be related to it; set in
        /// sm_onOverlayEnter, cleared on overlay loss, and consumed by sm_onMouseUp to create a
        /// child line.
        /// </summary>
        private SM_Objekte _overlayControl;
        /// <summary>
        /// The menu items below are created on the first sm_contextMenuItems read and added to
        /// components, so they are reused by every later menu.
        /// </summary>
        private ToolStripMenuItemCALDARIX _ToolStripMenuItemRemove;
        private ToolStripMenuItemCALDARIX _ToolStripMenuItemRelationTypes;
        private ToolStripMenuItemCALDARIX _ToolStripMenuItemHide;
        private ToolStripMenuItem _ToolStripMenuItemRefresh;
        private ToolStripMenuItem _ToolStripMenuItemDebug;
        /// <summary>
        /// Clone of the line path, widened more than the normal path, that is used for the
        /// highlight fill and for the region while the line is focused, overlaid or hovered.
        /// </summary>
        private GraphicsPath _focusStylePath;
        private Bitmap _sm_iconSmall;
        /// <summary>
        /// Control location in the parent's coordinates, computed by sm_calculateLoactions during
        /// paint; sm_calculateBounds uses it to size the control before OnPaint assigns it.
        /// </summary>
        private Point _nextLocation;
        #endregion
        /// <summary>
        /// Gate for sm_drawOutlineControlBorder; while true that method draws the frame and
        /// replaces the line path with the control rectangle.
        /// </summary>
        private bool _showOutlineControlBorder = true;

        /// <summary>
        /// Start and end of the line in this control's own coordinates. Both stay Point.Empty until
        /// sm_calculateLoactions first runs; sm_startLocation and sm_endLocation return them for
        /// non-preview lines.
        /// </summary>
        private Point _sm_startDrawLocation = Point.Empty;
        private Point _sm_endDrawLocation = Point.Empty;


        /// <summary>
        /// Initialisiert eine neue Instanz der Klasse, gibt an, ob die Linie Synchron mit der Hälfte, in der sie sich befindet, mitverschoben wird.
        /// </summary>
        public SM_RelationLine() : base()
        {
            // ContainerControl because the dimension points are child controls of the line;
            // ResizeRedraw so the control repaints when sm_calculateBounds resizes it.
            this.SetStyle(ControlStyles.ContainerControl, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);

            //languageFile
            this.sm_addLanguageFile("SocialMap.Core.Controls.MainControls.SM_RelationLine.lang.xml");
            this.sm_addLanguageFile("SocialMap.Core.Controls.Maincontrols.SM_RelationLine.Messages.lang.xml");
            this.sm_addLanguageFile("SocialMap.Core.Controls.Maincontrols.SM_RelationLine.ContextMenu.lang.xml");

            // Creates the components container that sm_dimensionsPointsAdd and the menu builder
            // add to, so it has to run before any dimension point or menu item is created.
            InitializeComponent();

            //standards
            this.Dock = DockStyle.None;
            // Double buffering plus a transparent background: only the region set from the line
            // path is visible, so the page behind shows through elsewhere.
            this.DoubleBuffered = true;
            this.BackColor = Color.Transparent;
        }

        /// <summary>
        /// Builds and registers a line from creating data. It returns early, leaving an
        /// unregistered and hidden control, when the end object is missing, when neither a start
        /// object nor a parent line is given, or when a genogram line has no original.
        /// </summary>
        public SM_RelationLine(SM_RelationLineCreatingData data): this()
        {
            
                // Without an end object nothing is set up: no core data, no events, no
                // registration.
                if (data.sm_endObjekt == null)
                    return;

                // A start object makes an ordinary line; otherwise the parent relation line
                // becomes the start element of a genogram child line.
                if (data.sm_startObjekt != null)
                    this._sm_startElement = data.sm_startObjekt;
                else
                    this._sm_startElement = data.sm_parentRelationLine;

                if (this._sm_startElement == null)
                    return;

                // Copies window, perspective, property window, history guid and case guid from the
                // start element; sm_perspectiveData and the lookups below depend on it, so it must
                // run before them.
                this.sm_setCoreData();

                this._sm_endElement = data.sm_endObjekt;

                // The backing fields are written directly so the visibility and view style are
                // known before the guid makes the data-store lookups active.
                this._sm_viewStyle = data.sm_viewStyle;
                //first visible to false, maybe if the user get the line showed later
                this._sm_visible = data.sm_visible;
                // With a non-empty guid, later assignments to sm_endObjekt and sm_startObjekt are
                // routed through the relation data instead of setting the fields.
                this.sm_guid = data.sm_guid;

                //genogram-rules
                if (this.sm_viewStyle == SM_ViewStyles.Genogram && this.sm_original == null)
                {
                    // With logging enabled a genogram line without an original throws; otherwise
                    // it is silently left unregistered.
                    if (DebugLogbook.useLog)
                        throw new NotSupportedException("a genogram-relation without an original, guid=" + this.sm_guid);
                    return;
                }

                //eventhandler benachrichtigugn
                this.sm_perspectiveData.sm_relationLineData.sm_raiseRelationLineAdded(this);

                // Subscribed only after the added event has been raised, so this line's own
                // relationLineAdded handler does not react to its own creation.
                this.sm_addCoreEvents();

                // Reads thickness and color and creates the relation-type dimension points, then
                // sm_forcePaint lays out and paints at once so the geometry exists before the line
                // is put on its tab page.
                sm_createb();

                sm_forcePaint();

                //visible
                if (data.sm_visible)
                    data.sm_tabpage.Controls.Add(this);

        }
        /// <summary>
        /// löscht die linie
        /// </summary>
        public void sm_dispose(bool AskUser)
        {
            // Asks the relation data to remove the line (optionally with a user question); the
            // actual teardown happens when the data raises relationLineRemoved and the handler
            // calls the private sm_dispose.
            this.sm_perspectiveData.sm_relationLineData.sm_remove(this, AskUser);
        }
        public override string ToString()
        {
            // Text comes from the relation data once an end object exists, so the string reflects
            // the connected elements.
            return this.Text;
        }

        #region " track data "

        public override List<SM_TrackDataResultModel> sm_trackDataResults
        {
            get
            {
                // An EcoMap copy that is synchronized with its original hands out the original's
                // list, so track data added through the copy ends up on the original.
                if (this.sm_synchronizeWithOriginal && this.sm_isCopy && this.sm_viewStyle == SM_ViewStyles.EcoMap)
                    return this.sm_original.sm_trackDataResults;
                return base.sm_trackDataResults;
            }
        }

        public override List<SM_TrackDataDefinition> sm_defaultTrackDataDefinitions
        {
            get
            {
                // Definitions are shared by all lines and come from the relation data rather than
                // from this instance.
                return this.sm_perspectiveData.sm_relationLineData.sm_defaultTrackDataDefinitions;
            }
        }

        public override List<SM_TrackDataGroupsDefinition> sm_trackDataGroupsDefinitions
        {
            get
            {
                return this.sm_perspectiveData.sm_relationLineData.sm_trackDataGroupsDefinitions;
            }
        }

        /// <summary>
        /// Ignores track data for other elements. sm_isMyTrackData returns the stored entry that
        /// matches or null, so only unknown track data is added and then applied through sm_check.
        /// </summary>
        protected override void EventHandler_trackbarManagement_trackDataAdded(SM_TrackDataResultModel trackdata)
        {
            if (trackdata.sm_element != this)
                return;

            if (this.sm_isMyTrackData(trackdata) == null)
            {
                this.sm_trackDataResults.Add(trackdata);
                this.sm_check(trackdata);
            }
        }

        /// <summary>
        /// applies the trackdata to the line
        /// </summary>
        private void sm_check(SM_TrackDataResultModel trackdata)
        {
            // Applies one track-data entry through the relation data. With sm_showValueChange the
            // entry's color, thickness or relation type is applied; without it the overload
            // without a value is called for color and thickness and the relation type is removed.
            // For line style the type is first added and then updated, so an existing type gets
            // the new value.
            if (trackdata.sm_changeMethod == SM_TrackbarChangeMethods.ChangeColor)
            {
                if (trackdata.sm_showValueChange)
                    this.sm_perspectiveData.sm_relationLineData.sm_setColor(this, trackdata.sm_currentColor);
                else
                    this.sm_perspectiveData.sm_relationLineData.sm_setColor(this);
            }
            else if (trackdata.sm_changeMethod == SM_TrackbarChangeMethods.ChangeThickness)
            {
                if (trackdata.sm_showValueChange)
                    this.sm_perspectiveData.sm_relationLineData.sm_setThickness(this, trackdata.sm_currentLineThickness);
                else
                    this.sm_perspectiveData.sm_relationLineData.sm_setThickness(this);
            }
            else if (trackdata.sm_changeMethod == SM_TrackbarChangeMethods.ChangeLineStyle)
            {
                if (trackdata.sm_showValueChange)
                {
                    this.sm_perspectiveData.sm_relationLineData.sm_addRelationType(this, trackdata.sm_relationTypeResult);
                    this.sm_perspectiveData.sm_relationLineData.sm_updateRelationType(this, trackdata.sm_relationTypeResult);
                }
                else
                    this.sm_perspectiveData.sm_relationLineData.sm_removeRelationType(this, trackdata.sm_relationTypeResult, true);
            }
        }

        /// <summary>
        /// Only track data already stored on this line is re-applied; unknown entries are ignored
        /// until an added event arrives.
        /// </summary>
        protected override void EventHandler_trackbarManagement_trackDataValueChanged(SM_TrackDataResultModel trackdata)
        {
            if (trackdata.sm_element != this)
                return;

            if (this.sm_isMyTrackData(trackdata) != null)
                this.sm_check(trackdata);
        }

        protected override void EventHandler_trackbarManagement_trackDataShowItChanged(SM_TrackDataResultModel trackdata)
        {
            // Showing or hiding the value is handled as a value change, since sm_check reads
            // sm_showValueChange itself.
            EventHandler_trackbarManagement_trackDataValueChanged(trackdata);
        }

        /// <summary>
        /// Removes the stored matching entry, which may be a different instance from the incoming
        /// one, then forces sm_showValueChange off on the incoming entry so sm_check reverts its
        /// effect on the line.
        /// </summary>
        protected override void EventHandler_trackbarManagement_trackDataRemoved(SM_TrackDataResultModel trackdata)
        {
            if (trackdata.sm_element != this)
                return;

            SM_TrackDataResultModel mine = this.sm_isMyTrackData(trackdata);
            if (mine != null)
            {
                this.sm_trackDataResults.Remove(mine);
                trackdata.sm_showValueChange = false;
                this.sm_check(trackdata);
                mine = null;
            }
        }
        #endregion

        #region " clipboard "

        /// <summary>
        /// Of the clipboard operations only Delete is offered, and only while the line is visible.
        /// </summary>
        public bool CanCopy
        {
            get { return false; }
        }

        public void Copy()
        {
        }

        public bool CanCut
        {
            get { return false; }
        }

        public void Cut()
        {
        }

        public bool CanDelete
        {
            get { return this.sm_visible; }
        }

        public void Delete()
        {
            // Deletion runs as a command through the perspective's command manager; the line is
            // dropped from the work area's activated elements only when the command reports
            // success.
            SM_RelationLineDeleteCommand command = new SM_RelationLineDeleteCommand(this);
            if (this.sm_currentPerspective.sm_commandManager.executeAndAdd(command))
                this.sm_workArea.sm_removeActivatedElement();
        }

        public bool CanSelectAll
        {
            get { return false; }
        }

        public void SelectAll()
        {
        }

        public bool CanPaste
        {
            get { return false; }
        }

        public void Paste()
        {
        }
        #endregion

        /// <summary>
        /// Create a newer SM_RelationLine
        /// </summary>
        /// <returns></returns>
        public SM_RelationLine sm_createOriginal()
        {
            // When either end is a copy, builds a hidden line between the two originals and
            // returns it; otherwise null. The start is assigned before the end because assigning
            // the end to a line without a guid triggers sm_create.
            if (sm_endObjekt.sm_isCopy || sm_startObjekt.sm_isCopy)
                return new SM_RelationLine() { _sm_visible = false, sm_startObjekt = sm_startObjekt.sm_original, sm_endObjekt = sm_endObjekt.sm_original };
            return null;
        }

        public void sm_checkRelationTypes()
        {
            // Offers every relation type of the line to sm_createRelationType, which decides
            // whether it gets a dimension point; the index loop reads the list property afresh on
            // each pass.
            for (int i = 0; i < this.sm_relationtypes.Count; i++)
            {
                SM_RelationTypeResult res = this.sm_relationtypes[i];
                sm_createRelationType(res);
            }
        }

        /// <summary>
        /// ein neuer relationtype wird erzeugt
        /// </summary>
        /// <param name="RelationResult"></param>
        public void sm_createRelationType(SM_RelationTypeResult RelationResult)
        {
            // Rejects, in order: a null result, GenogramChild lines, types whose icon is not shown
            // on relations, genogram base types of an EcoMap line on the genogram page (outside
            // preview), default SocialMap or genogram types, and types whose view-style flags do
            // not include all of this line's flags. For example, a type styled Genogram|EcoMap
            // passes an EcoMap line because (Genogram|EcoMap) & EcoMap equals EcoMap.
            if (RelationResult == null) return;

            //check style
            if (this.sm_viewStyle == SM_ViewStyles.GenogramChild)
                return;

            //visible Icon
            if (!RelationResult.sm_realtionTypeDef.sm_isIconVisibleOnRelation)
                return;

            //base-types ev. don't draw
            if (!this.sm_isPreview && sm_parentTabpage == sm_workArea.sm_genoGramTabPage && this.sm_viewStyle == SM_ViewStyles.EcoMap && ((RelationResult.sm_realtionTypeDef.sm_viewStyle & SM_ViewStyles.Genogram) == SM_ViewStyles.Genogram))
                return;

            //check default-types
            if (RelationResult.sm_realtionTypeDef.sm_defaultSocialMapType || RelationResult.sm_realtionTypeDef.sm_defaultGenogramType)
                return;

            //styles
            if ((RelationResult.sm_realtionTypeDef.sm_viewStyle & this.sm_viewStyle) != this.sm_viewStyle)
                return;

            //check exist
            if (_sm_relationTypesDimensionPoints.Exists(delegate(SM_DimensionPoint point)
            {
                // Duplicate guard: a relation-type result whose guid already has a dimension point
                // gets no second one.
                return point.sm_relationTypeResult.sm_guid == RelationResult.sm_guid;
            }))
                return;

            SM_DimensionPoint neu = new SM_DimensionPoint(RelationResult);

            // The point gets the same context as the line, so it can use the same window,
            // perspective, property window and case data.
            neu.sm_window = this.sm_window;
            neu.sm_socialmapPerspective = this.sm_socialmapPerspective;

            neu.sm_propertyWindow = this.sm_propertyWindow;
            neu.sm_historyGuid = this.sm_historyGuid;
            neu.sm_caseGuid = this.sm_caseGuid;



            neu.sm_parentRelationLine = this;
            // Placed at the midpoint of the control locations for now; sm_moveDimensionPoints
            // moves it to its final slot on the next paint.
            neu.Location = sm_midPoint;
            this.Controls.Add(neu);
            _sm_relationTypesDimensionPoints.Add(neu);

            // Outside preview, a point whose line belongs to a tab page other than the current one
            // gets an explicit full refresh right away.
            if (!this.sm_isPreview && sm_parentTabpage != sm_workArea.sm_currentTabPage)
                neu.Refresh(true);

            neu = null;
        }

        /// <summary>
        /// ein preview erzeugen, für die grafik
        /// </summary>
        /// <returns></returns>
        private bool sm_createForPreview()
        {
            //standards
            this.sm_viewStyle = SM_ViewStyles.EcoMap;
            // A preview line is always treated as a visible EcoMap line with the standard relation
            // type, and its thickness and color come from the check methods; the method always
            // reports success.
            this._sm_visible = true;

            //standartbeziehungstyp
            this.sm_relationtypes.Add(this.sm_perspectiveData.sm_relationLineData.sm_setStandardRelationType(this));

            //get thickness
            this._sm_thickness = this.sm_perspectiveData.sm_relationLineData.sm_checkThickness(this);

            //get color
            this._sm_color = this.sm_perspectiveData.sm_relationLineData.sm_checkColor(this);

            return true;
        }

        /// <summary>
        /// Erzeugt eine neue Verbindungslinie, gibt an, ob die Verbindungslinie erzeugt wurde
        /// </summary>
        /// <returns></returns>
        public bool sm_create()
        {

            // Outside preview, the relation data decides via sm_createableCheck. When it reports a
            // hidden line that was activated and an original exists, that original is shown again
            // if both its ends are visible, and no new line is made. When the result is drawable,
            // the original is chosen, events are subscribed, the line is registered and set up.
            // Every other case returns false.
            if (!this.sm_isPreview)
            {
                SM_RelationDrawInformation drawInformation = this.sm_createableCheck();

                if (drawInformation.sm_activedHiddenRelationLine && drawInformation.sm_originalRelationLine != null)
                {
                    if (drawInformation.sm_originalRelationLine.sm_startElement.sm_visible && drawInformation.sm_originalRelationLine.sm_endObjekt.sm_visible)
                        this.sm_perspectiveData.sm_relationLineData.sm_setVisiblity(drawInformation.sm_originalRelationLine, true, false);

                    return false;
                }

                if (drawInformation.sm_drawable)
                {

                    // Either a fresh hidden original is built between the originals of the copied
                    // elements, or an existing original reported by the check is used.
                    if (drawInformation.sm_createOriginalRelationLine)
                        this._sm_original = this.sm_createOriginal();
                    else if (drawInformation.sm_originalRelationLine != null)
                        this._sm_original = drawInformation.sm_originalRelationLine;

                    // Event subscription comes before registering with the relation data and
                    // before sm_createb.
                    this.sm_addCoreEvents();

                    this.sm_perspectiveData.sm_relationLineData.sm_create(this);
                    this.sm_createb();
                    return true;
                }
            }
            else
            {
                return this.sm_createForPreview();
            }

            return false;
        }

        private void sm_createb()
        {

            // Visibility is set from the stored flag before the buffer is sized, since
            // sm_createDoubleBuffer only depends on the tab page or the control size.
            this.Visible = this.sm_visible;
            this.sm_createDoubleBuffer();

            // The condition is true for every line except a synchronized copy. Such lines read
            // their own stored thickness and color, falling back to the check methods when the
            // thickness is not positive or the color is Empty or Transparent; synchronized copies
            // take the values stored for their original.
            if (this.sm_synchronizeWithOriginal && !this.sm_isCopy || !this.sm_synchronizeWithOriginal)
            {
                this._sm_thickness = this.sm_perspectiveData.sm_relationLineData.sm_getThickness(this);
                if (_sm_thickness <= 0)
                    _sm_thickness = this.sm_perspectiveData.sm_relationLineData.sm_checkThickness(this);

                this._sm_color = this.sm_perspectiveData.sm_relationLineData.sm_getColor(this);
                if (this._sm_color == Color.Empty || this._sm_color == Color.Transparent)
                    this._sm_color = this.sm_perspectiveData.sm_relationLineData.sm_checkColor(this);

            }
            else
            {
                this._sm_thickness = this.sm_perspectiveData.sm_relationLineData.sm_getThickness(this.sm_original);
                this._sm_color = this.sm_perspectiveData.sm_relationLineData.sm_getColor(this.sm_original);


            }
            //relationtypes
            this.sm_checkRelationTypes();
        }

        /// <summary>
        /// Starts as not drawable and asks the relation data only when an end object exists
        /// together with a start object or a parent line; with neither, the default result stays
        /// not drawable.
        /// </summary>
        private SM_RelationDrawInformation sm_createableCheck()
        {
            SM_RelationDrawInformation retvalue = new SM_RelationDrawInformation();
            retvalue.sm_drawable = false;
            if (this.sm_startObjekt != null && this.sm_endObjekt != null)
                retvalue = this.sm_perspectiveData.sm_relationLineData.sm_creatable(this.sm_startObjekt, this.sm_endObjekt);
            else if (this.sm_parentRelationLine != null && this.sm_endObjekt != null)
                retvalue = this.sm_perspectiveData.sm_relationLineData.sm_creatable(this.sm_parentRelationLine, this.sm_endObjekt);
            return retvalue;
        }

        /// <summary>
        /// Needs _sm_startElement to be set; both the creating constructor and the start setters
        /// assign it first.
        /// </summary>
        private void sm_setCoreData()
        {

            this.sm_window = _sm_startElement.sm_window;
            this.sm_socialmapPerspective = _sm_startElement.sm_socialmapPerspective;

            this.sm_propertyWindow = _sm_startElement.sm_propertyWindow;
            this.sm_historyGuid = _sm_startElement.sm_historyGuid;
            this.sm_caseGuid = _sm_startElement.sm_caseGuid;
        }

        /// <summary>
        /// adds a dimension-point to the line
        /// </summary>
        private void sm_dimensionsPointsAdd(SM_ElementTypes name, ref SM_DimensionPoint dim)
        {
            // Creates the point through the ref parameter, so the caller's field is assigned
            // directly. Start and end points get the default dimension-point size, figure points
            // the work area's relation-state size, and any other type keeps its default size.
            dim = new SM_DimensionPoint(name);

            if (name == SM_ElementTypes.linien_endpunkt || name == SM_ElementTypes.linien_startpunkt)
                dim.Size = new Size(SM_Variablen.DEFAULT_DIMESIONPOINT_SIZE, SM_Variablen.DEFAULT_DIMESIONPOINT_SIZE);
            else if (name == SM_ElementTypes.figures)
                dim.Size = new Size((int)this.sm_workArea.sm_relationStateSize, (int)this.sm_workArea.sm_relationStateSize);

            dim.sm_window = this.sm_window;
            dim.sm_socialmapPerspective = this.sm_socialmapPerspective;
            dim.sm_propertyWindow = this.sm_propertyWindow;
            dim.sm_socialmapPerspective = this.sm_socialmapPerspective;
            dim.sm_parentRelationLine = this;

            // Added to components so it is disposed with the line, and to Controls so it is drawn
            // over the line; sm_create and BringToFront follow once it has a parent.
            this.components.Add(dim);
            this.Controls.Add(dim);
            dim.sm_create();
            dim.BringToFront();
        }

        /// <summary>
        /// brings all dimension-points to front
        /// </summary>
        public void sm_bringToFront()
        {
            // Raises the start point, end point and every relation-type point above the line;
            // OnPaint calls this last so the points are not covered after relayout.
            if (this.sm_startDimensionPoint != null)
                this.sm_startDimensionPoint.BringToFront();
            if (this.sm_endDimensionsPoint != null)
                this.sm_endDimensionsPoint.BringToFront();

            for (int i = 0; i < this.sm_relationTypesDimensionPoints.Count; i++)
            {
                this.sm_relationTypesDimensionPoints[i].BringToFront();
            }
        }

        /// <summary>
        /// Used by a child line to find its start. It throws when asked about itself, returns a
        /// copy of the stored docking point when docking data exists, and otherwise falls back to
        /// this line's midpoint.
        /// </summary>
        public Point sm_getDockingLocation(SM_RelationLine line)
        {
            if (this == line)
                throw new Exception("the docking relation must be an other like this relation");

            SM_RelationDockingData dockingdata = this.sm_getChildRelationDockingData(line);

            if (dockingdata != null)
                return new Point(dockingdata.sm_dockingPoint.X,dockingdata.sm_dockingPoint.Y);

            return this.sm_midPoint;
        }
        /// <summary>
        /// gibt den mittelpunkt zweier Punkt zurück
        /// </summary>
        /// <param name="p1">Startpunkt</param>
        /// <param name="p2">Endpunkt</param>
        /// <returns></returns>
        public Point sm_computeMid(Point p1, Point p2)
        {
            // Integer halves of the coordinate sums, made non-negative by Math.Abs; e.g. (3,4) and
            // (8,9) give (5,6) because 11/2 truncates to 5.
            return new Point(Math.Abs((p1.X + p2.X) / 2), Math.Abs((p1.Y + p2.Y) / 2));
        }

        public override void Refresh()
        {
            // The parameterless refresh always rebuilds the double buffer.
            this.Refresh(true);
        }

        public void Refresh(bool FullRePaint)
        {
            // With logging enabled, refreshing a disposed line throws. A full repaint rebuilds the
            // buffer only after Load has set sm_created; sm_checkVisiblity then updates
            // base.Visible before the repaint, and preview lines raise their paint event
            // explicitly.
            if (DebugLogbook.useLog && this.sm_disposed)
                throw new NullReferenceException("don't call a dead object");

            if (FullRePaint && this.sm_created)
                this.sm_createDoubleBuffer();

            this.sm_checkVisiblity();
            base.Refresh();

            if (this.sm_isPreview)
                this.sm_raisePaint();
        }

        /// <summary>
        /// With a tab page the buffer covers the larger of the page's client size and its scroll
        /// maximum in each direction, e.g. an 800x600 page with a horizontal maximum of 2000 gives
        /// 2000x600; without one it matches the control.
        /// </summary>
        private void sm_createDoubleBuffer()
        {
            if (this.sm_parentTabpage != null)
            {
                this.SM_Graphcis.CreateDoubleBuffer(Math.Max(this.sm_parentTabpage.Width, this.sm_parentTabpage.HorizontalScroll.Maximum), Math.Max(this.sm_parentTabpage.Height, this.sm_parentTabpage.VerticalScroll.Maximum));
                return;
            }
            this.SM_Graphcis.CreateDoubleBuffer(this.Width, this.Height);
        }

        /// <summary>
        /// In the highlighted states the wider focus path is preferred, so the region is not
        /// narrower than the highlight fill; otherwise, or without a focus path, the plain line
        /// path is used.
        /// </summary>
        private void sm_createRegion()
        {
            if (this.sm_focusStyle == SM_BackGroundDrawState.Overlay || this.sm_focusStyle == SM_BackGroundDrawState.Overflow || this.sm_focusStyle == SM_BackGroundDrawState.Actived)
            {
                if (_focusStylePath != null)
                {
                    this.sm_createRegion(_focusStylePath);
                    return;
                }
                if (SM_GraphicsPath != null)
                    this.sm_createRegion(SM_GraphicsPath);
            }
            else if (SM_GraphicsPath != null)
                this.sm_createRegion(SM_GraphicsPath);
        }

        #region " genogram docking "

        /// <summary>
        /// calculates the docking points of the child relationlines
        /// </summary>
        public void sm_calculateDockingLocations()
        {
            // Only genogram parent lines have docked children, so other view styles leave their
            // docking data untouched.
            if (this.sm_viewStyle != SM_ViewStyles.Genogram)
                return;

            // The list is replaced on every call; with no docked lines it stays empty, so
            // sm_getChildRelationDockingData returns null and children fall back to the midpoint.
            _relationLineDockingData = new List<SM_RelationDockingData>(this.sm_dockedRelationLines.Count);

            if (this.sm_dockedRelationLines.Count == 0)
                return;

            // Docking needs the bar height from the genogram points, so without them
            // the draw locations are calculated and the line is laid out first.
            if (_genogramPoints == null)
            {
                // Also stores the freshly computed location in _nextLocation, and drawing with
                // neither graphics nor path only fills _genogramPoints.
                _nextLocation = this.sm_calculateLoactions();
                this.sm_drawLine(null, null);
            }

            List<SM_RelationLine> dockedLines = this.sm_dockedRelationLines;
            List<SM_RelationLine> handledLines = new List<SM_RelationLine>();
            SM_RelationLine sibling;

            foreach (SM_RelationLine line in dockedLines)
            {
                // Lines already pulled into a sibling group, and dead lines, are skipped, so each
                // child line appears in exactly one docking entry.
                if (handledLines.Contains(line) || !sm_isAlive(line))
                    continue;

                // Each entry starts with one docked line and may gather the siblings whose end
                // objects share a multiples group with that line's end object.
                SM_RelationDockingData data = new SM_RelationDockingData();
                data.sm_childRelationLines = new List<SM_RelationLine>();
                data.sm_childRelationLines.Add(line);

                foreach (SM_ObjekteGroupResult group in line.sm_endObjekt.sm_objekteGroupResult)
                {
                    // Only groups of type IdenticalMultiples or None are considered, and only with
                    // at least two members.
                    if (group.sm_objekteGroupDefinition.sm_groupTypes != SM_ObjekteGroupDefinitionModel.SM_GroupTypes.IdenticalMultiples && group.sm_objekteGroupDefinition.sm_groupTypes != SM_ObjekteGroupDefinitionModel.SM_GroupTypes.None)
                        continue;
                    if (group.sm_objekte.Count <= 1)
                        continue;

                    // Flags are set provisionally and kept only if the group actually yields a
                    // sibling.
                    data.sm_isIdenticalMultiples = group.sm_objekteGroupDefinition.sm_groupTypes == SM_ObjekteGroupDefinitionModel.SM_GroupTypes.IdenticalMultiples;
                    data.sm_isNonIdenticalMultiples = !data.sm_isIdenticalMultiples;

                    foreach (SM_Objekte objekt in group.sm_objekte)
                    {
                        sibling = this.sm_getChildRelationLine(objekt);
                        // A sibling counts only if it is another docked line of this parent,
                        // visible and alive; it is marked handled so it gets no entry of its own.
                        if (sibling != null && sibling != line && sibling.sm_visible && sm_isAlive(sibling))
                        {
                            data.sm_childRelationLines.Add(sibling);
                            handledLines.Add(sibling);
                        }
                    }

                    // The first group that contributes a sibling decides the entry; otherwise the
                    // flags are reset and the next group is tried.
                    if (data.sm_childRelationLines.Count > 1)
                        break;

                    data.sm_isIdenticalMultiples = data.sm_isNonIdenticalMultiples = false;
                }

                // The starting line is marked handled and its entry stored, with or without
                // siblings.
                handledLines.Add(line);
                _relationLineDockingData.Add(data);
            }
            sibling = null;

            if (_relationLineDockingData.Count > 0)
            {
                // Sorted by the left edge of each entry's first child's end object, so docking
                // points run left to right like the children.
                _relationLineDockingData.Sort(delegate(SM_RelationDockingData x, SM_RelationDockingData y)
                {
                    return x.sm_childRelationLines[0].sm_endObjekt.Left.CompareTo(y.sm_childRelationLines[0].sm_endObjekt.Left);
                });

                // The entries are spread evenly across the horizontal span between start and end
                // and centred on it. Example: start x 100, end x 400, three entries: width 300,
                // half 150, step 100; the first x is 250 − 50×2 = 150, then 250 and 350.
                int width = Math.Abs(this.sm_startControlLocation.X - this.sm_endControlLocation.X);
                int half = width / 2;
                // Docking points sit on the genogram bar, point 2 of _genogramPoints, converted
                // from local coordinates by adding the control's Top and the vertical scroll
                // value.
                int top = _genogramPoints[2].Y + this.Top + this.sm_verticalScrollValue;
                int step = width / _relationLineDockingData.Count;

                Point dockingPoint = new Point(half + Math.Min(this.sm_startControlLocation.X, this.sm_endControlLocation.X), top);
                dockingPoint.X -= step / 2 * (_relationLineDockingData.Count - 1);

                foreach (SM_RelationDockingData dockingData in _relationLineDockingData)
                {
                    // Each entry also records whether the page's scrollbars were visible at
                    // calculation time.
                    dockingData.sm_dockingPoint = new Point(dockingPoint.X, dockingPoint.Y);
                    dockingData.sm_calculatedOnHorizontalScroll = this.sm_parentTabpage.HorizontalScroll.Visible;
                    dockingData.sm_calculatedOnVerticalScroll = this.sm_parentTabpage.VerticalScroll.Visible;
                    dockingPoint.X += step;
                }
            }
        }

        /// <summary>
        /// returns the docked relationline, which ends at the given element
        /// </summary>
        private SM_RelationLine sm_getChildRelationLine(SM_Objekte child)
        {
            // Returns the first docked line ending at the given element, or null when none does.
            foreach (SM_RelationLine line in this.sm_dockedRelationLines)
            {
                if (line.sm_endObjekt == child)
                    return line;
            }
            return null;
        }

        public void sm_refreshDockedChildRelationLines()
        {
            foreach (SM_RelationLine line in this.sm_dockedRelationLines)
            {
                // Only child lines that are alive, visible and past Load are refreshed; each
                // refresh rebuilds its buffer and re-reads its docking point.
                if (sm_isAlive(line) && line.sm_visible && line.sm_created)
                    line.Refresh();
            }
        }

        public SM_RelationDockingData sm_getChildRelationDockingData(SM_RelationLine childLine)
        {
            // Returns null before the first calculation, on non-genogram lines and when nothing is
            // docked; otherwise the entry whose child list holds the line.
            if (_relationLineDockingData == null || _relationLineDockingData.Count == 0)
                return null;

            return _relationLineDockingData.Find(delegate(SM_RelationDockingData match)
            {
                return match.sm_childRelationLines.Find(match2 => match2 == childLine) != null;
            });
        }
        #endregion

        /// <summary>
        /// the angle between the symbols
        /// </summary>
        private double sm_angleAlpha
        {
            get
            {
                // Angle of the line against the vertical in radians, from Atan2(dx, dy) with both
                // differences clamped to at least 1, so it lies between 0 and π/2. dx = dy = 100
                // gives π/4; a horizontal line (dy clamped to 1) gives nearly π/2.
                Point p1_p2 = this.sm_startControlLocation;

                return Math.Atan2(Math.Max(Math.Abs(p1_p2.X - this.sm_endControlLocation.X), 1), Math.Max(Math.Abs(this.sm_startControlLocation.Y - this.sm_endControlLocation.Y), 1));
            }
        }
        /// <summary>
        /// the angle of the arrow to the orthogonale
        /// </summary>
        private double sm_angleBeta
        {
            get
            {
                // Converts alpha to degrees, takes the complement and converts back, so beta = π/2
                // − alpha, the angle against the horizontal.
                double alpha = this.sm_angleAlpha * 57.29577951308232;
                double beta = (90.0 - alpha) * 0.017453292519943295;
                return beta;
            }
        }

        private Point sm_computeDiffPoint(double diff)
        {
            // Splits a distance into non-negative horizontal and vertical parts along the line's
            // slope: y = diff·sin(beta) and x = √(diff² − y²). For dx 3, dy 4 and diff 10, sin is
            // 0.8, giving (6, 8).
            int x1 = this.sm_startControlLocation.X;
            int y1 = this.sm_startControlLocation.Y;

            int x2 = this.sm_endControlLocation.X;
            int y2 = this.sm_endControlLocation.Y;

            double dk1 = Math.Max(Math.Abs(x1 - x2), 1);
            double dk2 = Math.Max(Math.Abs(y1 - y2), 1);

            double sqk2 = Math.Pow(dk2, 2);
            double sqk1 = Math.Pow(dk1, 2);

            double beta = Math.Atan2(dk2, dk1);
            double y = diff * Math.Sin(beta);
            double x = Math.Sqrt(diff * diff - y * y);

            return new Point((int)x, (int)y);
        }

        /// <summary>
        /// compute the needed distance for the point at the relationline
        /// </summary>
        public double sm_computeHypothenuse(Size s)
        {
            // Length along the line taken up by a square of side max(width, height). Since alpha +
            // beta = π/2, dividing by the larger of the two sines gives the smaller length, and 12
            // pixels of spacing are added. A 20x10 icon on a 45° line needs 20/0.707 + 12 ≈ 40; on
            // a horizontal line about 32.
            double distance = Math.Max(s.Width, s.Height);
            double a = distance;
            double b = distance;
            double alpha = this.sm_angleAlpha;
            double beta = this.sm_angleBeta;
            double c = a / Math.Sin(beta);

            if (alpha > beta)
                c = b / Math.Sin(alpha);

            return c + 12;
        }

        public void sm_moveDimensionPoints()
        {
            // Preview lines and lines with dimension points switched off keep their points where
            // they are.
            if (this.sm_isPreview) return;
            if (!this.sm_showDimensionPoints) return;

            // Start and end points exist only on EcoMap lines with the respective object and are
            // created on first need.
            if (this.sm_startObjekt != null && this.sm_viewStyle == SM_ViewStyles.EcoMap)
            {
                if (this._sm_startDimensionsPoint == null)
                {
                    this.sm_dimensionsPointsAdd(SM_ElementTypes.linien_startpunkt, ref this._sm_startDimensionsPoint);
                }

                // The computed spot lies DIMENSIONSPOINT_DISTANCE beyond the start element's edge
                // along the line; sm_dimensionsPointsCenter turns it into a top-left corner so the
                // point is centred there.
                this._sm_startDimensionsPoint.Location = this.sm_dimensionsPointsCenter(this.sm_dimensionsPointsCompute(this.sm_startObjekt, DIMENSIONSPOINT_DISTANCE), this._sm_startDimensionsPoint.Size);

                // A point without a path gets a full refresh so it has one before sm_createRegion
                // unions it into the line's region.
                if (_sm_startDimensionsPoint.SM_GraphicsPath == null)
                    _sm_startDimensionsPoint.Refresh(true);

            }

            if (this.sm_endObjekt != null && this.sm_viewStyle == SM_ViewStyles.EcoMap)
            {
                if (this._sm_endDimensionsPoint == null)
                {
                    this.sm_dimensionsPointsAdd(SM_ElementTypes.linien_endpunkt, ref this._sm_endDimensionsPoint);
                }

                this._sm_endDimensionsPoint.Location = this.sm_dimensionsPointsCenter(this.sm_dimensionsPointsCompute(this.sm_endObjekt, DIMENSIONSPOINT_DISTANCE), this.sm_endDimensionsPoint.Size);

                if (_sm_endDimensionsPoint.SM_GraphicsPath == null)
                    _sm_endDimensionsPoint.Refresh(true);
            }
            
            // Total length the relation-type points need: plain widths on the horizontal genogram
            // bar, otherwise the slope-dependent sm_computeHypothenuse of each point.
            int lenght = 0;

            for (int i = 0; i < sm_relationTypesDimensionPoints.Count; i++)
            {
                if (sm_relationTypesDimensionPoints[i].SM_GraphicsPath == null)
                    sm_relationTypesDimensionPoints[i].Refresh(true);

                if (this.sm_lineType == SM_LineTypes.Genogram)
                    lenght += (int)sm_relationTypesDimensionPoints[i].sm_size.Width;
                else
                    lenght += (int)this.sm_computeHypothenuse(new Size((int)sm_relationTypesDimensionPoints[i].sm_size.Width, (int)sm_relationTypesDimensionPoints[i].sm_size.Height));

            }

            // Default start offset centres the points on the line: e.g. a 300 px line with points
            // needing 80 px starts at (300 − 80)/2 + 10 = 120 from the start element's edge.
            double distanceFrom_sm_RelationTypesDimensionPoint = (this.sm_lineLengthComplette - lenght) / 2f + 10f;

            //first line to start
            if (this.sm_lineType == SM_LineTypes.Genogram)
            {
                //check points
                if (_genogramPoints != null && _genogramPoints.Length == 4)
                {


                    // On a genogram line the points are laid along the bar between points 1 and 2,
                    // taken left to right, and centred on its width: a 200 px bar with 60 px of
                    // points starts 70 px from the left end.
                    Point left = _genogramPoints[1].X < _genogramPoints[2].X ? _genogramPoints[1] : _genogramPoints[2];
                    Point right = _genogramPoints[1].X < _genogramPoints[2].X ? _genogramPoints[2] : _genogramPoints[1];
                    int width = Math.Abs(right.X - left.X);
                    distanceFrom_sm_RelationTypesDimensionPoint = (width - lenght) / 2;

                    //for each point
                    for (int i = 0; i < sm_relationTypesDimensionPoints.Count; i++)
                    {
                        // Quality relation types are not placed on the bar and keep their current
                        // location.
                        if (!sm_relationTypesDimensionPoints[i].sm_relationTypeResult.sm_realtionTypeDef.sm_isQualityRelationType)
                        {
                            Point location = new Point(left.X + (int)distanceFrom_sm_RelationTypesDimensionPoint, left.Y);
                            Point dimensionsPointLocation = this.sm_dimensionsPointsCenter(location, new Size((int)sm_relationTypesDimensionPoints[i].sm_size.Width, (int)sm_relationTypesDimensionPoints[i].sm_size.Height));
                            // The x position is the running offset itself, and the y moves the
                            // point up by half its height plus one more after centring, so its
                            // bottom edge ends one pixel above the bar.
                            dimensionsPointLocation = new Point(location.X, dimensionsPointLocation.Y - ((int)sm_relationTypesDimensionPoints[i].sm_size.Height / 2 + 1));
                            sm_relationTypesDimensionPoints[i].Location = dimensionsPointLocation;
                            distanceFrom_sm_RelationTypesDimensionPoint += (int)sm_relationTypesDimensionPoints[i].sm_size.Width;
                        }
                    }
                    // Genogram lines return here; without four genogram points neither branch runs
                    // and no relation-type point is moved.
                    return;
                }
            }
            else
            {
                for (int i = 0; i < sm_relationTypesDimensionPoints.Count; i++)
                {
                    // Every other line type places each point at the running distance from the
                    // start element along the line, then advances by its slope-dependent length
                    // plus 10 pixels.
                    Point location = this.sm_dimensionsPointsCompute(this.sm_startObjekt, distanceFrom_sm_RelationTypesDimensionPoint);
                    Point dimensionsPointLocation = this.sm_dimensionsPointsCenter(location, new Size((int)sm_relationTypesDimensionPoints[i].sm_size.Width, (int)sm_relationTypesDimensionPoints[i].sm_size.Height));
                    sm_relationTypesDimensionPoints[i].Location = dimensionsPointLocation;

                    var length = this.sm_computeHypothenuse(new Size((int)sm_relationTypesDimensionPoints[i].sm_size.Width, (int)sm_relationTypesDimensionPoints[i].sm_size.Height));

                    distanceFrom_sm_RelationTypesDimensionPoint += length + 10;
                }
            }
            

        }

        /// <summary>
        /// gibt den punkt zurück, an dem die visuellen Relationen platziert werden können
        /// </summary>
        /// <param name="ausgangsobjekt">das objekt von dem der Punkt aus errechnet wird</param>
        /// <param name="distance">Distanz zum Element</param>
        /// <returns></returns>
        private Point sm_dimensionsPointsCompute(SM_Objekte ausgangsobjekt, double distance)
        {
            // Finds the spot at a given distance beyond the element's edge along the line. beta is
            // the line's angle against the horizontal and alpha that of the element's
            // half-diagonal, both in degrees. A line steeper than the diagonal leaves through the
            // top or bottom edge (half height, delta = beta); otherwise it leaves through a side
            // (half width, delta = 90 − beta). The distance from the centre to the edge is half
            // extent / sin(delta), to which the requested distance is added.
            double dk1 = Math.Max(Math.Abs(this.sm_startLocation.X - this.sm_endLocation.X), 1);
            double dk2 = Math.Max(Math.Abs(this.sm_startLocation.Y - this.sm_endLocation.Y), 1);

            double bx = ausgangsobjekt.sm_size.Width;
            double hy = ausgangsobjekt.sm_size.Height;

            double sqk2 = Math.Pow(dk2, 2);
            double sqk1 = Math.Pow(dk1, 2);

            double c = Math.Sqrt(sqk2 + sqk1);

            double p = bx;

            double alpha = Math.Atan2(hy / 2.0, bx / 2.0);
            double beta = Math.Atan2(dk2, dk1);

            alpha *= 57.29577951308232;
            beta *= 57.29577951308232;

            double delta = 90.0 - beta;

            if (beta > alpha)
            {
                p = hy;
                delta = beta;
            }

            delta *= 0.017453292519943295;

            double sinbeta = Math.Sin(delta);

            double y = p / 2.0;

            double a = (y / sinbeta);

            a += distance;

            // The two components of the total distance; in the steep case they are swapped so
            // diffa is always horizontal and diffb vertical. A 40x40 element on a nearly
            // horizontal line gives a = 20 + 25 = 45 and roughly (45, 0).
            double diffa = a * Math.Sin(delta);
            double diffb = a * Math.Cos(delta);

            if (beta > alpha)
            {
                double diffSafe = diffa;
                diffa = diffb;
                diffb = diffSafe;
            }

            // Returns the offset applied from the element's position toward the other end of the
            // line.
            return this.SM_AddDimensionPointDelta(ausgangsobjekt, diffa, diffb);
        }

        private Point SM_AddDimensionPointDelta(SM_Objekte ausgangsobjekt, double aDelta, double bDelta)
        {
            Point p = new Point();

            // From the start element the offsets point toward the end, from the end element toward
            // the start; when the coordinates are equal on an axis, the offset is subtracted.
            if (ausgangsobjekt == this.sm_startObjekt)
            {
                if (this.sm_startLocation.X < this.sm_endLocation.X)
                    p.X = (int)(this.sm_startLocation.X + aDelta);
                else
                    p.X = (int)(this.sm_startLocation.X - aDelta);

                if (this.sm_startLocation.Y < this.sm_endLocation.Y)
                    p.Y = (int)(this.sm_startLocation.Y + bDelta);
                else
                    p.Y = (int)(this.sm_startLocation.Y - bDelta);
            }
            else
            {
                if (this.sm_endLocation.X < this.sm_startLocation.X)
                    p.X = (int)(this.sm_endLocation.X + aDelta);
                else
                    p.X = (int)(this.sm_endLocation.X - aDelta);

                if (this.sm_endLocation.Y < this.sm_startLocation.Y)
                    p.Y = (int)(this.sm_endLocation.Y + bDelta);
                else
                    p.Y = (int)(this.sm_endLocation.Y - bDelta);
            }
            return p;
        }

        /// <summary>
        /// gibt den zurückgegebenen punkt für die dimensions-punkte an
        /// </summary>
        /// <param name="Ursprung"></param>
        /// <param name="groesse"></param>
        /// <returns></returns>
        public Point sm_dimensionsPointsCenter(Point Ursprung, Size groesse)
        {
            // Turns a centre point into the top-left corner for a control of the given size, with
            // integer halves: an 11-pixel width moves the point 5 pixels.
            return new Point(Ursprung.X - (groesse.Width / 2), Ursprung.Y - (groesse.Height / 2));
        }
        /// <summary>
        /// sm_startControlLocation
        /// </summary>
        public Point sm_startControlLocation
        {
            // Refreshed from sm_getStartControlLocation in every sm_calculateLoactions call;
            // sm_calculateLoactions treats it as unscrolled page coordinates and subtracts the
            // scroll values.
            get;
            set;
        }
        /// <summary>
        /// sm_endControlLocation
        /// </summary>
        public Point sm_endControlLocation
        {
            // Refreshed from sm_getEndControlLocation in the same way as the start location.
            get;
            set;
        }

        /// <summary>
        /// Gibt die Umgebung der verbindungslinie zurück
        /// </summary>
        public Point sm_getStartControlLocation()
        {
            // A top-level line starts at its start object's location for the
            // GENOGRAM_LINE_DISTANCE_FROM_START location point; a child line starts at the docking
            // point its parent assigned to it. Preview lines keep the location set from outside.
            if (!this.sm_isPreview)
            {
                if (sm_startObjekt != null && sm_parentRelationLine == null)
                    return this.sm_startObjekt.sm_getLocation((SM_LocationPoint)GENOGRAM_LINE_DISTANCE_FROM_START);
                return this.sm_parentRelationLine.sm_getDockingLocation(this);
            }
            return this.sm_startLocation;
        }
        /// <summary>
        /// Gibt die Umgebung der verbindungslinie zurück
        /// </summary>
        public Point sm_getEndControlLocation()
        {
            // Outside preview the end object's location for the same location point is used;
            // otherwise the already set location is kept.
            if (!this.sm_isPreview && sm_endObjekt != null)
                return this.sm_endObjekt.sm_getLocation((SM_LocationPoint)GENOGRAM_LINE_DISTANCE_FROM_START);
            return this.sm_endLocation;
        }

        /// <summary>
        /// generate the elements region
        /// </summary>
        /// <param name="line">the line</param>
        public void sm_createRegion(GraphicsPath line)
        {
            // The region is the line path united with the paths of the start, end and
            // relation-type points, so the control only paints and takes mouse input there; points
            // without a path are left out.
            Region region = new Region(line);

            if (this.sm_startDimensionPoint != null && this.sm_startDimensionPoint.SM_GraphicsPath != null)
                region.Union(this.sm_startDimensionPoint.SM_GraphicsPath);
            if (this.sm_endDimensionsPoint != null && this.sm_endDimensionsPoint.SM_GraphicsPath != null)
                region.Union(this.sm_endDimensionsPoint.SM_GraphicsPath);

            for (int i = 0; i < this.sm_relationTypesDimensionPoints.Count; i++)
            {
                if (this.sm_relationTypesDimensionPoints[i].SM_GraphicsPath != null)
                    region.Union(this.sm_relationTypesDimensionPoints[i].SM_GraphicsPath);
            }
            this.Region = region;
        }

        /// <summary>
        /// asks, whether the line may be removed
        /// </summary>
        public bool sm_raiseRemoving()
        {
            // Invokes this line's own removing handler directly, which shows the removal question;
            // true means the user did not answer No.
            CancelEventArgs args = new CancelEventArgs();
            EventHandler_SM_Data_relationLineRemoving(this, args);
            return !args.Cancel;
        }

        /// <summary>
        /// the current perspective plugin
        /// </summary>
        public IPerspectivePlugin sm_currentPerspective
        {
            get
            {
                // Read lazily from the window and cached for the control's lifetime.
                if (_sm_currentPerspective == null)
                    _sm_currentPerspective = sm_window.sm_currentPerspective;
                return _sm_currentPerspective;
            }
        }

        #region " destructor and disposer "

        ~SM_RelationLine ()
        {
            // Finalizer path: Dispose(false) skips all managed cleanup and only reaches the base.
            this.Dispose(false);
        }

        protected override void Dispose(bool disposing)
        {
            // Managed cleanup unsubscribes control and data events first, so no handler runs on a
            // half-disposed line, then disposes paths, the components (dimension points and menu
            // items), the track-data list and the double buffer.
            if (disposing)
            {
                sm_removeEvents();

                //base
                sm_removeCoreEvents();
                //remove graphicspath
                if (_focusStylePath != null)
                    _focusStylePath.Dispose();

                _sm_original = null;

                this._focusStylePath = null;

                if (components != null)
                    components.Dispose();

                if (this._GraphicsPath != null)
                    this._GraphicsPath.Dispose();
                this._GraphicsPath = null;

                if (this._sm_trackDataResults != null)
                    this._sm_trackDataResults.Clear();
                this._sm_trackDataResults = null;

                if (this.SM_Graphcis != null)
                    this.SM_Graphcis.Dispose();


                this._focusStylePath = null;
                this._overlayControl = null;

            }

            base.Dispose(disposing);
        }

        private void sm_removeEvents()
        {
            // Mirrors the subscriptions made in InitializeComponent.
            this.Load -= new EventHandler(this.EventHandler_Load);
            this.MouseLeave -= new EventHandler(this.EventHandler_MouseLeave);
            this.MouseMove -= new MouseEventHandler(this.EventHandler_MouseMove);
            this.FontChanged -= new EventHandler(this.EventHandler_FontChanged);
            this.MouseHover -= new EventHandler(this.EventHandler_MouseHover);
            this.MouseEnter -= new EventHandler(this.EventHandler_MouseEnter);
        }

        void IDisposable.Dispose()
        {
            // GC.SuppressFinalize after a full dispose keeps the finalizer from running
            // Dispose(false) later.
            Dispose(true);
            GC.SuppressFinalize(this);

        }



        private void sm_dispose()
        {
            // The flag is set first so refreshes and paints triggered while detaching see the line
            // as dead; the line then leaves its parent and clears the property window if that
            // shows it.
            _sm_disposed = true;

            //remove me from the control collection
            if (this.Parent != null)
                this.Parent.Controls.Remove(this);

            //remove the element from property-window
            if (this.sm_propertyWindow.sm_isShowing(this))
                this.sm_propertyWindow.sm_clearControls();

            // Data events are removed here and again in Dispose; removing a handler that is no
            // longer subscribed has no effect in C#.
            this.sm_removeCoreEvents();

            ((IDisposable)this).Dispose();
        }


        #endregion
        #region properties

        public SM_DimensionPoint sm_endDimensionsPoint
        {
            get { return this._sm_endDimensionsPoint; }
        }
        /// <summary>
        /// Object on which the visual relation ends.
        /// </summary>
        [DefaultValue(null)]
        [Category("SocialMap")]
        [Browsable(true)]
        public SM_Objekte sm_endObjekt
        {
            get
            {
                // Resolved from the relation data by guid on first read; without a guid or
                // perspective data the field is returned as it is.
                if (_sm_endElement == null && this.sm_guid != string.Empty && this.sm_perspectiveData != null)
                    this._sm_endElement = this.sm_perspectiveData.sm_relationLineData.sm_getEndElement(this);
                return this._sm_endElement;
            }
            set
            {
                //elements created from this class (the sm_relationlines ans sm_relationdimensionpoints)
                if (sm_guid == string.Empty)
                {
                    this._sm_endElement = value;
                    if (this.sm_create() && this.sm_visible)
                        this.sm_parentTabpage.Controls.Add(this);
                }
                else
                    this.sm_perspectiveData.sm_relationLineData.sm_setEndElement(this, value);
            }
        }

        /// <summary>
        /// gibt das vor das Element vorgelagerte Pixel zurück
        /// </summary>
        [Category("SocialMap")]
        [Browsable(true)]
        public float sm_endOcclusion
        {
            get
            {
                // Half the diagonal of the end element, the part of the line covered by it: a
                // 30x40 element covers 25 pixels.
                if (this.sm_endObjekt != null)
                    return (float)(Math.Pow((Math.Pow(this.sm_endObjekt.sm_size.Width, 2) + Math.Pow(this.sm_endObjekt.sm_size.Height, 2)), 0.5) / 2);
                else
                    return 0f;
            }
        }

        /// <summary>
        /// Gibt die Endkordinaten zurück
        /// </summary>
        [Category("SocialMap")]
        [Browsable(true)]
        public Point sm_endLocation
        {
            get
            {
                // Preview lines use the control location as is; other lines use the local draw
                // location from sm_calculateLoactions.
                if (this.sm_isPreview)
                    return this.sm_endControlLocation;

                return this._sm_endDrawLocation;
            }
        }

        /// <summary>
        /// events for relationline data. use self-made event because the backevent method has to much overhead may existing in the liste
        /// (0.2 sec)
        /// </summary>
        protected override void sm_addCoreEvents()
        {
            // Without perspective data nothing is subscribed. Group-membership events matter only
            // to genogram parent lines, since they change how children are docked.
            if (sm_perspectiveData == null) return;

            base.sm_addCoreEvents();

            if (this.sm_viewStyle == SM_ViewStyles.Genogram)
            {
                this.sm_perspectiveData.sm_objectsGroupsData.sm_objektsGroupObjektAdded += new SM_ObjektsGroupObjektAdded(EventHandler_SM_Data_objektsGroupObjektAdded);
                this.sm_perspectiveData.sm_objectsGroupsData.sm_objektsGroupObjektRemoved += new SM_ObjektsGroupObjektRemoved(EventHandler_SM_Data_objektsGroupObjektRemoved);
            }

            this.sm_perspectiveData.sm_objektsData.sm_objektLocationChanged += new SM_ObjektLocationChanged(this.EventHandler_SM_Data_objektLocationChanged);
            this.sm_perspectiveData.sm_objektsData.sm_objektParentChanged += new SM_ObjektParentChanged(this.EventHandler_SM_Data_objektParentChanged);
            this.sm_perspectiveData.sm_objektsData.sm_objektVisibilityChanged += new SM_objektVisibilityChanged(this.EventHandler_SM_Data_ObjektVisibilityChanged);

            this.sm_perspectiveData.sm_relationLineData.sm_relationLineAdded += new SM_RelationLineAdded(this.EventHandler_SM_Data_relationLineAdded);
            this.sm_perspectiveData.sm_relationLineData.sm_relationLineRemoving += new SM_RelationLineRemoving(this.EventHandler_SM_Data_relationLineRemoving);
            this.sm_perspectiveData.sm_relationLineData.sm_relationLineRemoved += new SM_RelationLineRemoved(this.EventHandler_SM_Data_relationLineRemoved);
            this.sm_perspectiveData.sm_relationLineData.sm_relationLineColorChanged += new SM_RelationLineColorChanged(this.EventHandler_SM_Data_ColorChanged);
            this.sm_perspectiveData.sm_relationLineData.sm_relationLineTicknessChanged += new SM_RelationLineTicknessChanged(this.EventHandler_SM_Data_TicknessChanged);
            this.sm_perspectiveData.sm_relationLineData.sm_relationLineContentChanged += new SM_RelationLineContentChanged(this.EventHandler_SM_Data_relationLineContentChanged);
            this.sm_perspectiveData.sm_relationLineData.sm_relationTypeAdded += new SM_RelationTypeAdded(this.EventHandler_SM_Data_relationTypeAdded);
            this.sm_perspectiveData.sm_relationLineData.sm_relationTypeRemoving += new SM_RelationTypeRemoving(this.EventHandler_SM_Data_relationTypeRemoving);
            this.sm_perspectiveData.sm_relationLineData.sm_relationTypeRemoved += new SM_RelationTypeRemoved(this.EventHandler_SM_Data_relationTypeRemoved);

            this.sm_perspectiveData.sm_relationLineData.sm_relationLineVisibilityChanged += new SM_RelationLineVisibilityChanged(this.EventHandler_SM_Data_relationLineVisibleChanged);
            this.sm_perspectiveData.sm_relationLineData.sm_relationLineVisibilityChanging += new SM_RelationLineVisibilityChanging(EventHandler_SM_Data_relationLineVisibilityChanging);

            if (this.sm_workArea != null)
                this.sm_workArea.sm_userSettingsChanged += new SM_UserSettingChanged(EventHandler_Arbeitsbereich_userSettingsChanged);
        }

        protected override void sm_removeCoreEvents()
        {
            // Group events are removed regardless of view style, which covers a line whose style
            // changed after subscribing.
            if (sm_perspectiveData == null) return;

            base.sm_removeCoreEvents();

            //class-elements
            this.sm_perspectiveData.sm_objectsGroupsData.sm_objektsGroupObjektAdded -= new SM_ObjektsGroupObjektAdded(EventHandler_SM_Data_objektsGroupObjektAdded);
            this.sm_perspectiveData.sm_objectsGroupsData.sm_objektsGroupObjektRemoved -= new SM_ObjektsGroupObjektRemoved(EventHandler_SM_Data_objektsGroupObjektRemoved);

            this.sm_perspectiveData.sm_objektsData.sm_objektLocationChanged -= new SM_ObjektLocationChanged(this.EventHandler_SM_Data_objektLocationChanged);
            this.sm_perspectiveData.sm_objektsData.sm_objektParentChanged -= new SM_ObjektParentChanged(this.EventHandler_SM_Data_objektParentChanged);
            this.sm_perspectiveData.sm_objektsData.sm_objektVisibilityChanged -= new SM_objektVisibilityChanged(this.EventHandler_SM_Data_ObjektVisibilityChanged);

            //other elements
            this.sm_perspectiveData.sm_relationLineData.sm_relationLineAdded -= new SM_RelationLineAdded(this.EventHandler_SM_Data_relationLineAdded);
            this.sm_perspectiveData.sm_relationLineData.sm_relationLineRemoving -= new SM_RelationLineRemoving(this.EventHandler_SM_Data_relationLineRemoving);
            this.sm_perspectiveData.sm_relationLineData.sm_relationLineRemoved -= new SM_RelationLineRemoved(this.EventHandler_SM_Data_relationLineRemoved);
            this.sm_perspectiveData.sm_relationLineData.sm_relationLineColorChanged -= new SM_RelationLineColorChanged(this.EventHandler_SM_Data_ColorChanged);
            this.sm_perspectiveData.sm_relationLineData.sm_relationLineTicknessChanged -= new SM_RelationLineTicknessChanged(this.EventHandler_SM_Data_TicknessChanged);
            this.sm_perspectiveData.sm_relationLineData.sm_relationLineContentChanged -= new SM_RelationLineContentChanged(this.EventHandler_SM_Data_relationLineContentChanged);
            this.sm_perspectiveData.sm_relationLineData.sm_relationTypeAdded -= new SM_RelationTypeAdded(this.EventHandler_SM_Data_relationTypeAdded);
            this.sm_perspectiveData.sm_relationLineData.sm_relationTypeRemoving -= new SM_RelationTypeRemoving(this.EventHandler_SM_Data_relationTypeRemoving);
            this.sm_perspectiveData.sm_relationLineData.sm_relationTypeRemoved -= new SM_RelationTypeRemoved(this.EventHandler_SM_Data_relationTypeRemoved);

            this.sm_perspectiveData.sm_relationLineData.sm_relationLineVisibilityChanged -= new SM_RelationLineVisibilityChanged(this.EventHandler_SM_Data_relationLineVisibleChanged);
            this.sm_perspectiveData.sm_relationLineData.sm_relationLineVisibilityChanging -= new SM_RelationLineVisibilityChanging(EventHandler_SM_Data_relationLineVisibilityChanging);

            //arbeitsbereich
            if (this.sm_workArea != null)
                this.sm_workArea.sm_userSettingsChanged -= new SM_UserSettingChanged(EventHandler_Arbeitsbereich_userSettingsChanged);
        }

        private void EventHandler_SM_Data_relationLineAdded(SM_RelationLine linie)
        {
            // A parent genogram line recomputes its docking points when a child docking to it is
            // added; with more than one child, the existing children are refreshed so they move to
            // the new spacing.
            if (this.sm_viewStyle == SM_ViewStyles.Genogram && linie.sm_parentRelationLine == this)
            {
                this.sm_calculateDockingLocations();
                if (this.sm_dockedRelationLines.Count > 1)
                    this.sm_refreshDockedChildRelationLines();

            }
        }

        void EventHandler_SM_Data_objektsGroupObjektRemoved(SM_ObjekteGroupResult group, SM_Objekte objekt)
        {
            // Only groups that drive sibling docking (IdenticalMultiples or None) matter, and only
            // when the removed element ends one of this line's docked children.
            if (this.sm_viewStyle != SM_ViewStyles.Genogram)
                return;
            if (group.sm_objekteGroupDefinition.sm_groupTypes != SM_ObjekteGroupDefinitionModel.SM_GroupTypes.IdenticalMultiples && group.sm_objekteGroupDefinition.sm_groupTypes != SM_ObjekteGroupDefinitionModel.SM_GroupTypes.None)
                return;

            //objekt not contained in relationline
            if (this.sm_getChildRelationLine(objekt) == null) return;
            sm_calculateDockingLocations();
            sm_refreshDockedChildRelationLines();
        }

        void EventHandler_SM_Data_objektsGroupObjektAdded(SM_ObjekteGroupResult group, SM_Objekte objekt)
        {
            if (this.sm_viewStyle != SM_ViewStyles.Genogram)
                return;
            if (group.sm_objekteGroupDefinition.sm_groupTypes != SM_ObjekteGroupDefinitionModel.SM_GroupTypes.IdenticalMultiples && group.sm_objekteGroupDefinition.sm_groupTypes != SM_ObjekteGroupDefinitionModel.SM_GroupTypes.None)
                return;
            // A group with fewer than two members cannot form siblings, so it changes no docking.
            if (group.sm_objekte.Count < 2) return;

            //objekt not contained in relationline
            if (this.sm_getChildRelationLine(objekt) == null) return;

            this.sm_calculateDockingLocations();
            this.sm_refreshDockedChildRelationLines();
        }

        private void EventHandler_SM_Data_relationTypeRemoved(SM_RelationLine linie, SM_RelationTypeResult RelationResult)
        {
            try
            {
                // Relation types are shared through the original, so the line reacts when its
                // original matches that of the changed line, which covers the copies too.
                if (linie.sm_original != this.sm_original) return;
                this.sm_relationtypes.RemoveAll(delegate(SM_RelationTypeResult delcheck)
                {
                    return delcheck.sm_guid == RelationResult.sm_guid;
                });

                // The type's dimension point is removed from the list and disposed; with no such
                // point only the type list changes.
                SM_DimensionPoint dimensionPoint;

                dimensionPoint = this.sm_relationTypesDimensionPoints.Find(delegate(SM_DimensionPoint point)
                {
                    return point.sm_relationTypeResult.sm_guid == RelationResult.sm_guid;
                });

                if (dimensionPoint != null)
                {
                    this.sm_relationTypesDimensionPoints.Remove(dimensionPoint);
                    dimensionPoint.Dispose();
                }
                dimensionPoint = null;

                // As in the added handler: a drawn path in the line's new form before the refresh.
                if (this.SM_GraphicsPath != null)
                    this.sm_draw(null);
                this.Refresh();
                this.sm_calculateDockingLocations();
                this.sm_refreshDockedChildRelationLines();

            }
            catch (Exception en)
            {
                DebugLogbook.write(en);
                SM_MessageBoxFunctions.showMessageBox(en);
            }
        }

        private void EventHandler_SM_Data_relationLineContentChanged(SM_RelationLine linie)
        {
            // Content changes are received but have no effect on the line.
            return;
        }

        private void EventHandler_SM_Data_relationLineRemoving(SM_RelationLine linie, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // Only this line's removal is confirmed here; answering No sets Cancel so the
                // removal stops.
                if (linie != this) return;


                e.Cancel = CALDARIX.Functions.MessageBoxFunctions.showMessageBox("socialmap.relation.messages.removequestion", CALDARIX.Functions.MessageBoxenTypes.QuestionYesNo, new string[] { this.Text }) == DialogResult.No;
            }
            catch (Exception en)
            {
                DebugLogbook.write(en);
                SM_MessageBoxFunctions.showMessageBox(en);
            }
        }

        private void EventHandler_SM_Data_TicknessChanged(SM_RelationLine linie, int NewThicknes)
        {
            try
            {
                // Genogram lines ignore thickness changes. Unsynchronized lines react only to
                // changes of themselves, synchronized ones to changes of any line sharing their
                // original, so the original and all its copies take the new thickness together.
                if (sm_viewStyle == SM_ViewStyles.Genogram) return;

                if (!sm_synchronizeWithOriginal)
                    if (linie != this) return;
                if (sm_synchronizeWithOriginal)
                    if (linie.sm_original != this.sm_original) return;

                // The value is stored even before Load; the rebuild only happens once the line has
                // been created.
                _sm_thickness = NewThicknes;
                if (this.sm_created)
                    this.Refresh(true);
            }
            catch (Exception en)
            {
                DebugLogbook.write(en);
                SM_MessageBoxFunctions.showMessageBox(en);
            }
        }

        private void EventHandler_SM_Data_ColorChanged(SM_RelationLine linie, Color NewColor)
        {
            // Same filtering as the thickness handler, applied before the try block.
            if (sm_viewStyle == SM_ViewStyles.Genogram) return;

            if (!sm_synchronizeWithOriginal)
                if (linie != this) return;
            if (sm_synchronizeWithOriginal)
                if (linie.sm_original != this.sm_original) return;
            try
            {
                _sm_color = NewColor;
                if (this.sm_created)
                    this.Refresh(true);
            }
            catch (Exception en)
            {
                DebugLogbook.write(en);
                SM_MessageBoxFunctions.showMessageBox(en);
            }
        }
        void EventHandler_SM_Data_relationLineRemoved(SM_RelationLine linie)
        {
            try
            {
                // Only this line's own removal leads to sm_dispose, which detaches and disposes
                // it.
                if (linie != this) return;

                if (this.sm_viewStyle == SM_ViewStyles.Genogram && this.sm_parentRelationLine == linie)
                {
                    this.sm_calculateDockingLocations();
                    this.sm_refreshDockedChildRelationLines();
                }

                this.sm_dispose();
            }
            catch (Exception en)
            {
                DebugLogbook.write(en);
                SM_MessageBoxFunctions.showMessageBox(en);
            }
        }

        private void EventHandler_SM_Data_objektLocationChanged(SM_Objekte sender)
        {
            try
            {
                // Hidden lines ignore movements; they are laid out again once shown.
                if (!this._sm_visible) return;

                //for enhancements
                if (sender == this.sm_startObjekt || sender == this.sm_endObjekt || (this.sm_parentRelationLine != null && (sm_parentRelationLine.sm_startObjekt == sender || sm_parentRelationLine.sm_endObjekt == sender)))
                {
                    this.Refresh(true);
                    sm_calculateDockingLocations();
                }
            }
            catch (Exception en)
            {
                DebugLogbook.write(en);
                SM_MessageBoxFunctions.showMessageBox(en);
            }
        }

        private void EventHandler_SM_Data_relationLineVisibilityChanging(SM_RelationLine sender, SM_VisibilityChangingEventArgs e)
        {
            try
            {
                if (sender != this) return;

                string mess;
                string title;


                // Hiding asks the removal question when hiding is the configured form of deletion,
                // otherwise the hide question; showing asks the show question. Answering No
                // cancels the change.
                if (!e.sm_visibility)
                {
                    if (this.sm_workArea.sm_allowedDeleteOption == SM_AllowedDeleteOptions.HideAsDelete)
                    {
                        mess = this.sm_language.sm_getText2("socialmap.relation.messages.removequestion", new string[] { this.Text });
                        title = this.sm_language.sm_getTooltipText2("socialmap.relation.messages.removequestion");
                    }
                    else
                    {
                        mess = this.sm_language.sm_getText2("socialmap.relation.messages.hidequestion", new string[] { this.Text });
                        title = this.sm_language.sm_getTooltipText2("socialmap.relation.messages.hidequestion");
                    }


                }
                else
                {
                    mess = this.sm_language.sm_getText2("socialmap.relation.messages.showquestion", new string[] { this.Text });
                    title = this.sm_language.sm_getTooltipText2("socialmap.relation.messages.showquestion");
                }

                e.sm_cancel = (CALDARIX.Functions.MessageBoxFunctions.showMessageBoxA(mess, title, CALDARIX.Functions.MessageBoxenTypes.QuestionYesNo) == DialogResult.No);
            }
            catch (Exception en)
            {
                DebugLogbook.write(en);
                SM_MessageBoxFunctions.showMessageBox(en);
            }
        }
        private void EventHandler_SM_Data_ObjektVisibilityChanged(SM_Objekte sender, SM_VisibilityChangedEventArgs e)
        {
            try
            {

                // Hiding either end element hides the line; making an element visible again does
                // not show the line.
                if (this.sm_startObjekt != sender && this.sm_endObjekt != sender) return;
                if (e.sm_visibility) return;
                this.sm_perspectiveData.sm_relationLineData.sm_setVisiblity(this, false, false);
            }
            catch (Exception en)
            {
                DebugLogbook.write(en);
                SM_MessageBoxFunctions.showMessageBox(en);
            }
        }
        private void EventHandler_SM_Data_relationTypeAdded(SM_RelationLine linie, SM_RelationTypeResult RelationResult)
        {
            try
            {

                // Types are shared through the original, so copies react too. The dimension point
                // is created first, the type added to the local list only if missing, and the list
                // re-sorted by display order.
                if (linie.sm_original != this.sm_original) return;
                this.sm_createRelationType(RelationResult);

                if (!sm_relationtypes.Contains(RelationResult)) this.sm_relationtypes.Add(RelationResult);

                this.sm_sortRelationTypes();

                // Only a loaded and created line is redrawn and relaid; before that, the first
                // paint picks up the new type.
                if (base.Created && this.sm_created)
                {
                    // A type may change the line type: a drawn path is drawn in the new form before
                    // the refresh, since a selected line takes its highlight and region from it first.
                    if (this.SM_GraphicsPath != null)
                        this.sm_draw(null);
                    this.Refresh();
                    this.sm_moveDimensionPoints();
                    this.sm_calculateDockingLocations();
                    this.sm_refreshDockedChildRelationLines();
                }
            }
            catch (Exception en)
            {
                DebugLogbook.write(en);
                SM_MessageBoxFunctions.showMessageBox(en);
            }
        }

        private bool EventHandler_SM_Data_relationTypeRemoving(SM_RelationLine linie, SM_RelationTypeResult RelationResult)
        {
            try
            {
                // Returns false without asking for another original, and also when every type on
                // the line has the same definition as the one being removed; otherwise the user's
                // Yes decides.
                if (linie.sm_original != this.sm_original) return false;
                if (!this.sm_relationtypes.Exists(res => { return res.sm_realtionTypeDef.sm_guid != RelationResult.sm_realtionTypeDef.sm_guid; }))
                    return false;


                if (CALDARIX.Functions.MessageBoxFunctions.showMessageBox(104, CALDARIX.Functions.MessageBoxenTypes.QuestionYesNo) == DialogResult.Yes)
                    return true;

                return false;
            }
            catch (Exception en)
            {
                DebugLogbook.write(en);
                SM_MessageBoxFunctions.showMessageBox(en);
            }

            return false;
        }
        private void EventHandler_Arbeitsbereich_userSettingsChanged(SM_SocialMapSettings setting)
        {
            try
            {
                

                // Only the relation-state size setting matters. Points whose type has drawing data
                // are refreshed, and the line itself is refreshed once, without rebuilding the
                // buffer, if any were.
                if (setting == SM_SocialMapSettings.RelationLineStateSize)
                {
                    bool refresh = false;
                    for (int i = 0; i < this.sm_relationTypesDimensionPoints.Count; i++)
                    {

                        if (this.sm_relationTypesDimensionPoints[i].sm_relationTypeResult != null && this.sm_relationTypesDimensionPoints[i].sm_relationTypeResult.sm_realtionTypeDef != null && this.sm_relationTypesDimensionPoints[i].sm_relationTypeResult.sm_realtionTypeDef.sm_objectDrawingData != null)
                        {
                            refresh = true;
                            this.sm_relationTypesDimensionPoints[i].Refresh();
                        }
                    }
                    if (refresh)
                        this.Refresh(false);
                }
            }
            catch (Exception en)
            {
                DebugLogbook.write(en);
                SM_MessageBoxFunctions.showMessageBox(en);
            }
        }

        #region " parent "
        private void EventHandler_SM_Data_objektParentChanged(SM_Objekte sender, SM_ObjektParentChangedEventArgs e)
        {
            //for enhancements
            try
            {
                // A reparented end element can change coordinates, so the line rebuilds fully.
                if (this.sm_startObjekt == sender || this.sm_endObjekt == sender)
                {
                    this.Refresh(true);
                }
            }
            catch (Exception en)
            {
                DebugLogbook.write(en);
                SM_MessageBoxFunctions.showMessageBox(en);
            }
        }
        #endregion

        private void EventHandler_SM_Data_relationLineVisibleChanged(SM_RelationLine ParentLine, SM_VisibilityChangedEventArgs e)
        {

            try
            {
                // For this line, both the control and the stored flag take the new visibility.
                if (this == ParentLine)
                {
                    this.Visible = this._sm_visible = e.sm_visibility;

                    if (e.sm_visibility)
                    {
                        // A line hidden since it was made, such as the original of a line between
                        // copies, is put on its page now.
                        if (this.Parent == null)
                            this.sm_parentTabpage.Controls.Add(this);
                        this.sm_raisePaint();


                        this.Refresh();
                    }
                }
                else if (this.sm_viewStyle == SM_ViewStyles.GenogramChild && this.sm_parentRelationLine == ParentLine && !e.sm_visibility)
                {
                    this.sm_perspectiveData.sm_relationLineData.sm_setVisiblity(this, false, false);
                }

            }
            catch (Exception en)
            {
                DebugLogbook.write(en);
                SM_MessageBoxFunctions.showMessageBox(en);
            }
        }

        #endregion

        #region " control-creation handling (private) "

        private void InitializeComponent()
        {

                this.components = new System.ComponentModel.Container();
                base.SuspendLayout();
                base.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
                base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;

                this.Name = "SM_RelationLine";
                this.Load += new System.EventHandler(this.EventHandler_Load);
                this.MouseLeave += new System.EventHandler(this.EventHandler_MouseLeave);
                this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.EventHandler_MouseMove);
                this.FontChanged += new EventHandler(EventHandler_FontChanged);
                this.MouseHover += new EventHandler(this.EventHandler_MouseHover);
                this.MouseEnter += new EventHandler(this.EventHandler_MouseEnter);
                base.ResumeLayout(false);

        }

        #endregion

        #region " properties (public) "



        /// <summary>
        /// relationtype-dimension-points
        /// </summary>
        public List<SM_DimensionPoint> sm_relationTypesDimensionPoints
        {
            // The live list is returned, so callers that add or remove change the line's own
            // bookkeeping.
            get
            {
                return _sm_relationTypesDimensionPoints;
            }
        }

        /// <summary>
        /// gibt einen identifikator zurück, der alle verbindungslinien identifiziert, die ein symbol miteinander verbindet. die id variiert nach der viewStyle!
        /// </summary>
        public string sm_linesID
        {
            get
            {
                // Fetched once with the view style at the time of the first read and cached, so a
                // later style change does not update it.
                if (_sm_linesID == null)
                    _sm_linesID = this.sm_perspectiveData.sm_relationLineData.sm_getLinesID(sm_guid, sm_viewStyle);
                return _sm_linesID;
            }
        }

        /// <summary>
        /// gibt die ingnorier-information an
        /// </summary>
        public bool sm_savingIgnoreState
        {
            get
            {
                return this.sm_perspectiveData.sm_relationLineData.sm_getSavingIgnoreState(this);
            }
        }
        #region "directives "
        public SM_UserDirectivesOnElementsModel sm_directives
        {
            get
            {
                if (_sm_directives == null)
                    _sm_directives = new SM_UserDirectivesOnElementsModel();

                return _sm_directives;
            }
        }
        #endregion

        /// <summary>
        /// gibt an, ob die daten zum orgininal synchronisiert werden sollen
        /// </summary>
        public bool sm_synchronizeWithOriginal
        {
            // True when the work area forbids separate relation data per copy; copies then share
            // thickness, color, track data and relation types with their original.
            get { return !this.sm_workArea.sm_allowMultipleRelationData; }
        }

        /// <summary>
        /// gibt an, ob es die erste verbindung zwischen zwei aktuellen elemente ist
        /// </summary>
        public bool sm_isThirdParty
        {
            get
            {
                // Tri-state cache filled once from the relation data; the result relies on the
                // numeric value of the Bit member, where zero converts to false.
                if (_sm_isThirdParty == Bit.Empty)
                {
                    if (this.sm_perspectiveData.sm_relationLineData.sm_isThirdParty(this))
                        _sm_isThirdParty = Bit.True;
                    else
                        _sm_isThirdParty = Bit.False;
                }

                return Convert.ToBoolean((int)_sm_isThirdParty);
            }
        }

        /// <summary>
        /// alle dockbaren verbindungslinien zurückgeben
        /// </summary>
        /// <returns></returns>
        public List<SM_RelationLine> sm_dockedRelationLines
        {
            get
            {
                // Queried from the relation data on every read, so loops over it fetch a fresh
                // list each time they read it.
                return this.sm_perspectiveData.sm_relationLineData.sm_getRelationsLines(this);
            }
        }

        /// <summary>
        /// gibt die beziehungstypen der linie zurück
        /// </summary>
        /// <returns></returns>
        public List<SM_RelationTypeResult> sm_relationtypes
        {
            get
            {
                // Fetched and sorted on first read; without perspective data it stays null.
                if (_sm_relationtypes == null && this.sm_perspectiveData != null)
                {
                    this._sm_relationtypes = this.sm_perspectiveData.sm_relationLineData.sm_getRelationTypes(this);
                    sm_sortRelationTypes();
                }
                return this._sm_relationtypes;
            }
        }

        private void sm_sortRelationTypes()
        {
            // Ascending display order, so sm_lineType and sm_lineStyle, which take the first
            // match, prefer the lowest display order. List.Sort does not keep equal entries in
            // their order.
            this.sm_relationtypes.Sort(delegate(SM_RelationTypeResult x, SM_RelationTypeResult y)
            {
                return x.sm_realtionTypeDef.sm_displayOrder.CompareTo(y.sm_realtionTypeDef.sm_displayOrder);
            });
        }


        [DefaultValue(SM_ViewStyles.EcoMap)]
        [Browsable(true)]
        [Category("SocialMap")]
        public override SM_ViewStyles sm_viewStyle
        {
            get
            {
                return base._sm_viewStyle;
            }
            set
            {
                base._sm_viewStyle = value;
            }
        }
        /// <summary>
        /// returns the copies of the relationline
        /// </summary>
        [Browsable(true)]
        [Category("SocialMap")]
        public List<SM_RelationLine> sm_copies
        {
            get
            {
                return sm_perspectiveData.sm_relationLineData.sm_getCopies(this);
            }
        }

        public bool sm_showGenogramDimensionPoints
        {
            get
            {
                // True for every non-EcoMap line, and for an EcoMap line unless its tab page
                // carries the fixed name compared here.
                return this.sm_viewStyle != SM_ViewStyles.EcoMap || sm_parentTabpage.Name != "11111111-1111-1111-1111-111111111111";
            }
        }
        #endregion

        [Category("SocialMap")]
        [Browsable(true)]
        public bool sm_isToShort
        {
            get
            {
                // Compares the visible length, total length minus both occlusions, with 180: a 250
                // px line between elements covering 40 and 35 px is 175 and counts as too short.
                return sm_lineLengthVisible < 180;
            }
        }

        [Browsable(true)]
        [Category("SocialMap")]
        public override SM_SocialMapTabPageDraft sm_parentTabpage
        {
            get
            {
                // The line belongs to its end element's page; in design mode or without an end
                // element there is none.
                if (this.sm_isDesigneMode)
                    return null;
                if (this.sm_endObjekt != null)
                    return this.sm_endObjekt.sm_parentTabpage;
                return null;
            }
        }

        #region " preview - properties "

        /// <summary>
        /// gibt an, ob auf der Verbindungslinie eventuelle dimensions-punkte angezeigt werden sollen, das heißt die visuellen Verbindungen (der gesetzte Pfeil am START- und am ENDpunkt, ob die verbindung asymmetrisch ist, etc.)
        /// </summary>
        [Category("SocialMap")]
        [DefaultValue(true)]
        public bool sm_showDimensionPoints
        {
            get
            {
                return _sm_showDimisionPoints;
            }
            set
            {
                // Only a real change is pushed to the existing start, end and relation-type
                // points.
                if (_sm_showDimisionPoints != value)
                {
                    _sm_showDimisionPoints = value;

                    if (this._sm_startDimensionsPoint != null)
                        this._sm_startDimensionsPoint.sm_enable = value;

                    if (this.sm_endDimensionsPoint != null)
                        this.sm_endDimensionsPoint.sm_enable = value;



                    for (int i = 0; i < this.sm_relationTypesDimensionPoints.Count; i++)
                    {
                        this.sm_relationTypesDimensionPoints[i].sm_enable = value;
                    }
                }
            }
        }

        [Category("SocialMap")]
        [Browsable(true)]
        public double sm_angle360
        {
            // Direction from end to start in degrees, measured by Atan2(dx, dy) and shifted into 0
            // to 360: start (0,0) and end (0,100) give 180, start (100,0) and end (0,0) give 90.
            get
            {
                double angle;

                //ohne imaginäre höhe/breite
                angle = Math.Atan2(this.sm_startControlLocation.X - this.sm_endControlLocation.X, this.sm_startControlLocation.Y - this.sm_endControlLocation.Y) / 0.017453292519943295;

                if (angle < 0.0)
                    angle += 360.0;
                return angle;
            }
        }

        [Category("SocialMap")]
        [Browsable(true)]
        public override string Text
        {
            get
            {
                // Design mode shows a fixed label; with language and end element the text comes
                // from the relation data, otherwise the generic translated label for a line.
                if (this.sm_isDesigneMode)
                    return "Designer";

                if (this.sm_language != null && this.sm_endObjekt != null)
                    return sm_perspectiveData.sm_relationLineData.sm_getText(this);
                return this.sm_language.SM_GetText("elementtypen.linie");
            }
        }

        /// <summary>
        /// gibt an, ob die Linie angezeigt werden soll
        /// </summary>
        [Category("SocialMap")]
        [DefaultValue(false)]
        [Browsable(true)]
        public bool sm_isPreview
        {
            get { return _sm_isPreview; }
            set
            {
                _sm_isPreview = value;
            }
        }

        /// <summary>
        /// gibt den mittelpunkt auf der Verbindungslinie an
        /// </summary>
        [Browsable(true)]
        [Category("SocialMap")]
        public Point sm_midPoint
        {
            get
            {
                // Uses control locations, not local draw locations, so the result is in the same
                // coordinates as the docking points.
                return this.sm_computeMid(this.sm_startControlLocation, this.sm_endControlLocation);
            }
        }

        /// <summary>
        /// gibt an, ob der vorgang zu ende ist
        /// </summary>
        public bool sm_disposed
        {
            // True after sm_dispose ran, during Dispose and after it.
            get { return this._sm_disposed || this.Disposing || this.IsDisposed; }
        }


        #endregion


        [DefaultValue(SM_LineTypes.Normal)]
        [Browsable(true)]
        [Category("SocialMap")]
        public SM_LineTypes sm_lineType
        {
            get
            {
                // GenogramChild is matched as Genogram. The first type with a non-Normal line type
                // and a matching style wins; otherwise the first type decides; without types the
                // line is Normal.
                SM_ViewStyles currentstyle = this.sm_viewStyle;
                if (currentstyle == SM_ViewStyles.GenogramChild)
                    currentstyle = SM_ViewStyles.Genogram;

                SM_RelationTypeResult type =this.sm_relationtypes.Find(res => res.sm_realtionTypeDef.sm_linesType != SM_LineTypes.Normal && (res.sm_realtionTypeDef.sm_viewStyle & currentstyle) == currentstyle);
                
                if (type != null)
                    return type.sm_realtionTypeDef.sm_linesType;

                if (this.sm_relationtypes.Count > 0 && this.sm_relationtypes[0] != null)
                    return this.sm_relationtypes[0].sm_realtionTypeDef.sm_linesType;


                return SM_LineTypes.Normal;
            }
        }


        [DefaultValue(System.Drawing.Drawing2D.DashStyle.Solid)]
        [Browsable(true)]
        [Category("SocialMap")]
        public System.Drawing.Drawing2D.DashStyle sm_lineStyle
        {
            get
            {
                // Same selection as sm_lineType, looking for the first non-solid dash style.
                SM_ViewStyles currentstyle = this.sm_viewStyle;
                if (currentstyle == SM_ViewStyles.GenogramChild)
                    currentstyle = SM_ViewStyles.Genogram;
                SM_RelationTypeResult type = this.sm_relationtypes.Find(res => res.sm_realtionTypeDef.sm_drawStyles != DashStyle.Solid && (res.sm_realtionTypeDef.sm_viewStyle & currentstyle) == currentstyle);

                if (type != null)
                    return type.sm_realtionTypeDef.sm_drawStyles;

                if (this.sm_relationtypes.Count > 0 && this.sm_relationtypes[0] != null)
                    return this.sm_relationtypes[0].sm_realtionTypeDef.sm_drawStyles;


                return DashStyle.Solid;
            }
        }

        /// <summary>
        /// gibt die dicke der linie an
        /// </summary>
        [Browsable(true)]
        [Category("SocialMap")]
        [DefaultValue(1)]
        public int sm_thickness
        {
            get
            {
                return _sm_thickness;
            }
            set
            {
                // Only preview lines accept a thickness directly, redrawing after Load; stored
                // lines throw and must change thickness through the relation data.
                if (this.sm_isPreview)
                {
                    if (this._sm_thickness != value)
                    {
                        this._sm_thickness = value;
                        if (sm_created && this.Created)
                            this.Refresh();
                    }
                }
                else
                {
                    throw new Exception("Not allowed, to change the color use the core methods");
                }
            }
        }

        public override SM_ElementTypes sm_elementType
        {
            get { return SM_ElementTypes.linie; }
        }



        #region " drawing (public) "

        /// <summary>
        /// Gibt an ob die linie gezeichnet werden kann
        /// </summary>
        private bool sm_drawable
        {
            get
            {
                // A stored line needs start and end elements on the same, existing tab page. A
                // preview line needs distinct endpoints; with equal ones the getter also takes the
                // line off its parent before returning false.
                if (!this.sm_isPreview)
                {

                    if (this.sm_endObjekt == null || this._sm_startElement == null || this.sm_endObjekt.sm_parentTabpage == null || this.sm_endObjekt.sm_parentTabpage != _sm_startElement.sm_parentTabpage)
                        return false;
                    return true;
                }
                else
                {
                    if (this.sm_isPreview && this.sm_startControlLocation != this.sm_endControlLocation)
                        return true;

                    this.Parent = null;
                    return false;
                }


            }
        }

        /// <summary>
        /// gibt die länge der Linie an
        /// </summary>
        public float sm_lineLengthComplette
        {
            get
            {
                // Euclidean distance of the local draw points: (0,0) to (30,40) is 50.
                return (float)Math.Pow((Math.Pow((this._sm_startDrawLocation.X - this._sm_endDrawLocation.X), 2) + Math.Pow((this._sm_startDrawLocation.Y - this._sm_endDrawLocation.Y), 2)), 0.5);
            }
        }
        /// <summary>
        /// gibt die sichtbare länge der Linie an
        /// </summary>
        public float sm_lineLengthVisible
        {
            get
            {
                // May turn negative when the elements overlap or lie close together.
                return ((float)this.sm_lineLengthComplette - this.sm_startOcclusion - this.sm_endOcclusion);
            }
        }
        /// <summary>
        /// gibt die an wie dick die linie gezeichnet wird
        /// </summary>
        public float sm_drawThickness
        {
            get
            {
                // Pen width is 1.5 times the logical thickness: thickness 2 draws 3 px wide.
                return _sm_thickness * 1.5f;
            }
        }

        /// <summary>
        /// gibt die an wie dick der rahmen des elements gezeichnet wird, wenn maus über dem element
        /// </summary>
        public float sm_drawOutlineThickness
        {
            get
            {

                // With an override from the double or quad drawer, that value times 1.5 is used: a
                // quad line with a 3 px pen sets 14 and widens by 21.
                if (this._sm_drawThickness == 0)
                    return _sm_thickness * 1.5f;

                return _sm_drawThickness * 1.5f;

            }
            set
            {
                this._sm_drawThickness = value;
            }
        }

        /// <summary>
        /// gibt den pfad des verbindungspfades an
        /// </summary>
        private RectangleF sm_linePathBounds
        {
            get
            {
                return _sm_linePathBounds;
            }
        }

        /// <summary>
        /// gibt den zeichenstyle des objekt wieder (wird für die selectierung benötigt)
        /// </summary>
        public override SM_BackGroundDrawState sm_focusStyle
        {
            get { return _sm_focusStyle; }
            set
            {
                // Repaints without rebuilding the buffer; OnPaintBackground draws the highlight
                // for the new state.
                if (_sm_focusStyle != value)
                {
                    this._sm_focusStyle = value;
                    base.Refresh();
                }
            }
        }
        #endregion
        #region public data dealing properties

        /// <summary>
        /// Access the Colore of the line
        /// </summary>
        [Category("SocialMap")]
        [Browsable(true)]
        public Color sm_color
        {
            get { return _sm_color; }
            set
            {
                // Same rule as the thickness setter: only preview lines may set the color
                // directly; stored lines throw.
                if (sm_isPreview)
                {
                    if (this._sm_color != value)
                    {
                        this._sm_color = value;

                        if (sm_created && this.Created)
                            this.Refresh();
                    }
                }
                else
                {
                    throw new Exception("Not allowed, to change the thickness use the core methods");
                }
            }
        }
        #endregion

        [Browsable(true)]
        [DefaultValue(true)]
        [Category("SocialMap")]
        public bool SM_Enable
        {
            // Enabled and Visible are set together and passed on to all dimension points; enabling
            // a created control also refreshes it.
            get
            {
                return base.Enabled;
            }
            set
            {
                base.Enabled = value;
                base.Visible = value;

                if (this.sm_endDimensionsPoint != null)
                    this.sm_endDimensionsPoint.sm_enable = value;
                if (this._sm_startDimensionsPoint != null)
                    this._sm_startDimensionsPoint.sm_enable = value;

                for (int i = 0; i < this.sm_relationTypesDimensionPoints.Count; i++)
                {
                    this.sm_relationTypesDimensionPoints[i].sm_enable = value;
                }
                if (value && this.Created)
                    this.Refresh();

            }
        }

        /// <summary>
        /// gibt an, ob diese Instanz ein copy ist
        /// </summary>
        [Browsable(true)]
        [Category("SocialMap")]
        public bool sm_isCopy
        {
            get
            {
                // Compares the original with this instance; a line without a resolved original
                // therefore counts as a copy.
                return this.sm_original != this;
            }
        }
        #region original

        [Browsable(true)]
        [Category("SocialMap")]
        public SM_RelationLine sm_original
        {
            get
            {
                // Looked up only once the line has a guid, and cached once found.
                if (sm_perspectiveData != null && this._sm_original == null && !string.IsNullOrEmpty(sm_guid))
                    this._sm_original = sm_perspectiveData.sm_relationLineData.sm_getOriginal(this);
                return this._sm_original;
            }
        }
        public bool sm_originalVisible
        {
            get
            {
                return sm_original.sm_visible;
            }
        }

        [Browsable(true)]
        [Category("SocialMap")]
        public string sm_originalGuid
        {
            get
            {
                // An empty field is fetched again on every read, so an empty result from the data
                // store is fetched repeatedly.
                if (this._sm_originalGuid == string.Empty)
                    this._sm_originalGuid = sm_perspectiveData.sm_relationLineData.sm_getOriginal(this.sm_guid);
                return this._sm_originalGuid;
            }
        }
        #endregion
        #region image

        public Image sm_image
        {
            get
            {
                // The image property always renders at high quality through SM_GetImage.
                return this.SM_GetImage(SM_QualityStates.HighQuality);
            }
        }
        public Point sm_imageLocation
        {
            get
            {
                // Top-left corner of the box spanned by the control locations, both moved up and
                // left by the pen width; when either axis has equal coordinates, no case matches
                // and p1 is returned.
                Point p1 = sm_startControlLocation;
                Point p2 = sm_endControlLocation;
                p1.Offset((int)sm_drawThickness * -1, (int)sm_drawThickness * -1);
                p2.Offset((int)sm_drawThickness * -1, (int)sm_drawThickness * -1);

                if (p1.X < p2.X && p1.Y < p2.Y)
                    return p1;

                if (p1.X < p2.X && p1.Y > p2.Y)
                    return new Point(p1.X, p2.Y);

                if (p1.X > p2.X && p1.Y > p2.Y)
                    return p2;

                if (p1.X > p2.X && p1.Y < p2.Y)
                    return new Point(p2.X, p1.Y);

                return p1;
            }
        }
        public int sm_imageDrawOrder
        {
            get
            {
                return 2;
            }
        }
        public bool sm_imageDrawIt
        {
            get
            {
                return this.sm_visible;
            }
        }
        public SM_ImageableMethod sm_imageableMethod
        {
            get
            {
                return SM_ImageableMethod.DirectDraw;
            }
        }

        public void sm_directDraw(Graphics g)
        {
            // The current transform is saved, and the drawing transform is that transform with a
            // translation to the control's location plus the scroll offsets prepended, so the
            // local draw coordinates land at the line's place in the target graphics.
            Matrix defaultMatrix = g.Transform.Clone();

            using (Matrix moveMatrix = new Matrix())
            {
                int x = this.Location.X + this.sm_horicontalScrollValue;
                int y = this.Location.Y + this.sm_verticalScrollValue;

                g.ResetTransform();

                moveMatrix.Multiply(defaultMatrix);
                moveMatrix.Translate(x, y, MatrixOrder.Prepend);


                g.Transform = moveMatrix;

                // The control is hidden around the draw call and shown again afterwards; the
                // points are then drawn under the same transform, and the saved transform is put
                // back.
                this.SetVisibleCore(false);
                this.sm_drawLine(g, null);
                this.SetVisibleCore(true);


                if (this.sm_startDimensionPoint != null)
                    this.sm_startDimensionPoint.sm_directDraw(g);

                if (this.sm_startDimensionPoint != null)
                    this.sm_endDimensionsPoint.sm_directDraw(g);

                if (this.sm_relationTypesDimensionPoints != null)
                    for (int i = 0; i < this.sm_relationTypesDimensionPoints.Count; i++)
                    {
                        this.sm_relationTypesDimensionPoints[i].sm_directDraw(g);
                    }


                g.ResetTransform();

                g.Transform = defaultMatrix;
            }

        }
        #endregion
        #region overlay
        public void sm_onOverlayEnter(Control ControlOver)
        {
            // Only genogram parent lines take overlays, and only from SM_Objekte that can relate,
            // are not already under the overlay, are not one of this line's endpoints, and that
            // the relation data accepts as a child of this line.
            if (this.sm_viewStyle != SM_ViewStyles.Genogram)
                return;

            if (ControlOver == null || !(ControlOver is SM_Objekte))
                return;
            if (!(ControlOver as SM_Objekte).sm_canRelate)
                return;
            if (this._overlayControl == ControlOver)
                return;

            if (this.sm_startObjekt == ControlOver || this.sm_endObjekt == ControlOver)
                return;

            if (this.sm_perspectiveData.sm_relationLineData.sm_creatable(this, ControlOver as SM_Objekte).sm_drawable)
            {
                _overlayControl = ControlOver as SM_Objekte;
                sm_focusStyle = SM_BackGroundDrawState.Overlay;
            }

        }

        public void sm_onOverLayLost(Control ControlAway)
        {
            // Only an Overlay highlight is cleared; other focus states stay.
            if (sm_focusStyle == SM_BackGroundDrawState.Overlay)
                sm_focusStyle = SM_BackGroundDrawState.None;
            _overlayControl = null;
        }

        public void sm_onMouseUp()
        {
            // Turns a pending overlay into a child relation. If the relation data reports a hidden
            // line that can be activated, that line is shown again; otherwise a create command
            // runs through the command manager. Layout of the parent is suspended meanwhile.
            if (_overlayControl == null) return;
            if (!sm_isAlive(this)) return;

            if (!_overlayControl.sm_canRelate) return;
            sm_focusStyle = SM_BackGroundDrawState.None;
            this.Parent.SuspendLayout();

            SM_RelationDrawInformation drawInformation = this.sm_perspectiveData.sm_relationLineData.sm_creatable(this, _overlayControl);
            if (drawInformation.sm_drawable)
            {

                if (drawInformation.sm_activedHiddenRelationLine && drawInformation.sm_relationLineForActivation != null)
                {
                    this.sm_perspectiveData.sm_relationLineData.sm_setVisiblity(drawInformation.sm_relationLineForActivation, true, false);
                }
                else
                {
                    SM_RelationLineCreateCommand _command = new SM_RelationLineCreateCommand(this, _overlayControl, true);
                    _command.sm_socialmapPerspective = this.sm_socialmapPerspective;

                    this.sm_workArea.sm_commandManager.executeAndAdd(_command);
                }

               
            }

            drawInformation = null;

            this.Parent.ResumeLayout(true);


        }
        #endregion

        #region " events dealing (private) "
        private void EventHandler_Load(object sender, EventArgs e)
        {
            // Marks the line as created; buffer rebuilds in Refresh and the later event handlers
            // depend on this flag.
            base._sm_created = true;
        }

        private void EventHandler_FontChanged(object sender, EventArgs e)
        {
            if (Created && sm_created && !this.sm_disposed)
                this.Refresh(true);
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // When the line is hidden, the property window is cleared if it shows the line or its
            // start or end point.
            if (this.sm_visible == false && this.Visible == false && this.Created && sm_created)
                if (this.sm_propertyWindow != null && (this.sm_propertyWindow.sm_clickedElement == this || this.sm_propertyWindow.sm_clickedElement == this.sm_startDimensionPoint || this.sm_propertyWindow.sm_clickedElement == this.sm_endDimensionsPoint))
                    this.sm_propertyWindow.sm_clearControls();
        }

        #region " Mouse (private) "

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (this.sm_workArea == null) return;
            // Multi-selection only when exactly Ctrl or exactly Shift is held, since the
            // comparison is by equality; any click also marks the content as changed.
            this.sm_workArea.sm_addActivatedElement(this, (ModifierKeys == Keys.Control || ModifierKeys == Keys.Shift));

            this.sm_workArea.sm_isChangedContent = true;

            if (e.Button == MouseButtons.Right)
            {
                // A right click stores the click position for the menu and shows it; any other
                // button shows the line's data in the property window.
                sm_contextMenuLocation = e.Location;
                this.sm_workArea.sm_showContextMenu(this);

                return;
            }

            SM_ShowDatenImEigenschaftenFenster();

        }

        protected override void OnClick(EventArgs e)
        {
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            // Only figure-type dimension points have their mouse and click events wired to the
            // sub-control handlers; start and end points are not.
            if (e.Control is SM_DimensionPoint)
                if ((e.Control as SM_DimensionPoint).sm_elementType == SM_ElementTypes.figures)
                {
                    e.Control.DoubleClick += new EventHandler(EventHandler_SubControls_DoubleClick);
                    e.Control.MouseMove += new MouseEventHandler(EventHandler_SubControls_MouseMove);
                    e.Control.MouseUp += new MouseEventHandler(EventHandler_SubControls_MouseUp);
                    e.Control.MouseLeave += new EventHandler(EventHandler_SubControls_MouseLeave);
                    e.Control.Click += new EventHandler(EventHandler_SubControls_Click);
                    e.Control.MouseEnter += new EventHandler(EventHandler_SubControls_MouseEnter);
                    e.Control.MouseHover += new EventHandler(EventHandler_SubControls_MouseHover);
                }
        }



        void EventHandler_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Default;
        }

        private void EventHandler_MouseEnter(object sender, EventArgs e)
        {
            if (!sm_isPreview && !sm_isDesigneMode)
            {
                // In coupling mode, entering the line finishes a pending overlay and clears the
                // element being connected.
                if (this.sm_workArea.sm_workState == SM_WorkStates.couple)
                {
                    if (this._overlayControl != null)
                        this.sm_onMouseUp();
                    this.sm_workArea.sm_currentConnectingElement = null;
                }

                this.sm_workArea.SM_SetInformationLabel(this);
                this.Cursor = Cursors.Arrow;
                this.sm_workArea.sm_currentOverflowElement = this;
            }
        }

        public void EventHandler_MouseHover(object sender, EventArgs e)
        {
            
            if (!this.sm_isPreview && !sm_isDesigneMode)
            {

                this.sm_showToolTip();
            }
        }

        private void EventHandler_MouseMove(object sender, MouseEventArgs e)
        {
            if (!sm_isPreview && !sm_isDesigneMode)
                sm_workArea.SM_SetLocationLabel(this, e.Location);
        }
        #endregion
        #endregion

        #region " context-Menu (public) "

        /// <summary>
        /// the activated menuitems
        /// </summary>
        public SM_MenuItems sm_menuItems
        {
            get
            {
                // Wrapper created on first read; its items stay null until the context menu is
                // built once.
                if (this._sm_menuItems == null)
                    this._sm_menuItems = new SM_MenuItems(this);
                return this._sm_menuItems;
            }
        }

        /// <summary>
        /// Gives outside code access to the hide and remove menu items of one line.
        /// </summary>
        public class SM_MenuItems
        {
            private SM_RelationLine _parent;
            public SM_MenuItems(SM_RelationLine parent)
            {
                _parent = parent;
            }

            public ToolStripMenuItemCALDARIX sm_hide
            {
                get
                {
                    return _parent._ToolStripMenuItemHide;
                }
            }
            public ToolStripMenuItemCALDARIX sm_remove
            {
                get
                {
                    return _parent._ToolStripMenuItemRemove;
                }
            }

        }

        public virtual ToolStripItem[] sm_contextMenuItems
        {
            get
            {
                // Rebuilt on every open. Relation-type entries skip empty texts, mismatching view
                // styles, types not visible for use, and single-use types already on the line,
                // compared by definition reference.
                List<ToolStripItem> menuitems = new List<ToolStripItem>();

                if (this._ToolStripMenuItemRelationTypes == null)
                {
                    this._ToolStripMenuItemRelationTypes = new ToolStripMenuItemCALDARIX();
                    this.components.Add(this._ToolStripMenuItemRelationTypes);

                    this._ToolStripMenuItemRelationTypes.Name = "_ToolStripMenuItemRelationTypes";
                    this._ToolStripMenuItemRelationTypes.translationKey = "relationtypes";
                    this._ToolStripMenuItemRelationTypes.translationNameSpace = "socialmap.relationline.contextmenu";

                    this._ToolStripMenuItemRelationTypes.DropDownItemClicked += new ToolStripItemClickedEventHandler(EventHandler_ToolStripMenuItemRelationTypes_DropDownItemClicked);

                }

                this._ToolStripMenuItemRelationTypes.DropDownItems.Clear();

                foreach (SM_RelationTypeDefinition item in this.sm_perspectiveData.sm_relationLineData.sm_relationTypeDefinitions)
                {
                    if (item.sm_text != "")
                    {
                        if ((item.sm_viewStyle & this.sm_viewStyle) != this.sm_viewStyle) continue;
                        if (!item.sm_isVisibleForUse) continue;
                        if (!item.sm_multiUse)
                        {
                            if (sm_relationtypes.Exists(delegate(SM_RelationTypeResult match)
                          {
                              return match.sm_realtionTypeDef == item;
                          })) continue;
                        }



                        // The definition rides in Tag so the click handler can build a result from
                        // it.
                        this._ToolStripMenuItemRelationTypes.DropDownItems.Add(new ToolStripMenuItemCALDARIX
                        {
                            useTranslation = false,
                            Text = item.sm_text,
                            Name = item.sm_guid,
                            Tag = item,
                            ImageScaling = ToolStripItemImageScaling.SizeToFit,
                            TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText,
                            ToolTipText = item.sm_text,
                            AutoToolTip = true,
                            Image = item.sm_objectDrawingData != null ? GraphicFunctions.getIcon(item.sm_objectDrawingData.sm_image, 32) : null
                        });
                    }
                }


                menuitems.Add(this._ToolStripMenuItemRelationTypes);
                menuitems.Add(new ToolStripSeparator());

                // The hide entry appears only when hiding is an allowed delete option; both it and
                // the remove entry are enabled by the line's directives.
                if (this.sm_workArea.sm_allowedDeleteOption == SM_AllowedDeleteOptions.Hide || this.sm_workArea.sm_allowedDeleteOption == SM_AllowedDeleteOptions.DeleteAndHide)
                {
                    if (this._ToolStripMenuItemHide == null)
                    {
                        this._ToolStripMenuItemHide = new ToolStripMenuItemCALDARIX();
                        this.components.Add(this._ToolStripMenuItemHide);

                        this._ToolStripMenuItemHide.Image = SocialMap.Core.Properties.Resources.res_Bitmap_Ghost32x32;
                        this._ToolStripMenuItemHide.Name = "_ToolStripMenuItemHide";
                        this._ToolStripMenuItemHide.translationKey = "hide";
                        this._ToolStripMenuItemHide.translationNameSpace = "socialmap.relationline.contextmenu";
                        this._ToolStripMenuItemHide.Click += EventHandler_ToolStripMenuItem_Hide_Click;

                    }
                    this._ToolStripMenuItemHide.Enabled = this.sm_directives.sm_deleteable;
                    menuitems.Add(this._ToolStripMenuItemHide);
                }
                if (this._ToolStripMenuItemRemove == null)
                {
                    this._ToolStripMenuItemRemove = new ToolStripMenuItemCALDARIX();
                    this.components.Add(this._ToolStripMenuItemRemove);

                    this._ToolStripMenuItemRemove.Image = CALDARIX.Properties.Resources.res_Bitmap_deleteBlack16x16;
                    this._ToolStripMenuItemRemove.Name = "_ToolStripMenuItemRemove";
                    this._ToolStripMenuItemRemove.translationKey = "remove";
                    this._ToolStripMenuItemRemove.translationNameSpace = "socialmap.relationline.contextmenu";

                    // The remove entry's click target is chosen once, from the delete option at
                    // the first menu build.
                    if (this.sm_workArea.sm_allowedDeleteOption == SM_AllowedDeleteOptions.HideAsDelete)
                        this._ToolStripMenuItemRemove.Click += EventHandler_ToolStripMenuItem_Hide_Click;
                    else
                        this._ToolStripMenuItemRemove.Click += EventHandler_ToolStripMenuItem_Entfernen_Click;
                }
                this._ToolStripMenuItemRemove.Enabled = this.sm_directives.sm_deleteable;
                menuitems.Add(this._ToolStripMenuItemRemove);

                // The debug submenu with its refresh entry appears only when the perspective runs
                // in debug mode.
                if (this.sm_perspectiveData.sm_isDebug)
                {

                    if (this._ToolStripMenuItemDebug == null)
                    {
                        _ToolStripMenuItemDebug = new System.Windows.Forms.ToolStripMenuItem();
                        this.components.Add(this._ToolStripMenuItemDebug);

                        _ToolStripMenuItemDebug.Name = "_ToolStripMenuItemRefresh";
                        _ToolStripMenuItemDebug.Text = "Debug";
                        _ToolStripMenuItemDebug.BackColor = Color.SkyBlue;



                        _ToolStripMenuItemRefresh = new System.Windows.Forms.ToolStripMenuItem();
                        this.components.Add(this._ToolStripMenuItemRefresh);

                        _ToolStripMenuItemRefresh.Name = "_ToolStripMenuItemRefresh";
                        _ToolStripMenuItemRefresh.Text = "Refresh";
                        _ToolStripMenuItemRefresh.Click += EventHandler_ToolStripMenuItemRefresh_Click;
                        _ToolStripMenuItemRefresh.BackColor = Color.SkyBlue;
                        _ToolStripMenuItemDebug.DropDownItems.Add(_ToolStripMenuItemRefresh);
                    }
                    menuitems.Add(_ToolStripMenuItemDebug);
                }

                return menuitems.ToArray();
            }
        }

        private void EventHandler_ToolStripMenuItemRelationTypes_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                if (!(e.ClickedItem is ToolStripMenuItemCALDARIX))
                    new OperationCanceledException("sender isn't a guilty type");
                SM_RelationTypeDefinition def = ((e.ClickedItem as ToolStripMenuItemCALDARIX).Tag as SM_RelationTypeDefinition);
                if (def == null)
                    new OperationCanceledException("relationtype defintion is null");
                // A new result for the clicked definition is handed to the relation data, whose
                // type-added event then creates the dimension point through the handler above.
                SM_RelationTypeResult res = new SM_RelationTypeResult(def);

                if (!this.sm_perspectiveData.sm_relationLineData.sm_addRelationType(this, res))
                    new OperationCanceledException("can't add relationtype to relation");
            }
            catch (Exception en)
            {
                DebugLogbook.write(en);
                SM_MessageBoxFunctions.showMessageBox(en);
            }
        }

        /// <summary>
        /// die position, an der das contextmenu geöffnet wird
        /// </summary>
        public System.Drawing.Point sm_contextMenuLocation
        {
            get
            {
                return _sm_contextMenuLocation;
            }
            set
            {
                _sm_contextMenuLocation = value;
            }
        }
        /// <summary>
        ///  gibt an, ob der sm_SocialMap-connector eingestellt ist und das MarginCheckingProced bearbeitet werden soll
        /// </summary>
        public bool sm_contextMenuCheckMargin
        {
            get
            {
                return false;
            }
        }

        private void EventHandler_ToolStripMenuItemRefresh_Click(object sender, EventArgs e)
        {
            DebugLogbook.write(LogbookActions.MethodStart);
            this.Refresh(true);
            DebugLogbook.write(LogbookActions.MethodEnd);
        }
        /// <summary>
        /// removeElement invoked over the contxt-menu
        /// </summary>
        public override void sm_raiseRemoveClick()
        {
            // The removal path of the context menu, entered without the menu.
            EventHandler_ToolStripMenuItem_Entfernen_Click(this._ToolStripMenuItemRemove, EventArgs.Empty);
        }
        private void EventHandler_ToolStripMenuItem_Entfernen_Click(object sender, EventArgs e)
        {
            try
            {
                // When hiding counts as deleting, removal becomes hiding.
                if (this.sm_workArea.sm_allowedDeleteOption == SM_AllowedDeleteOptions.HideAsDelete)
                {
                    EventHandler_ToolStripMenuItem_Hide_Click(sender, e);
                    return;
                }
                // Docked child lines are removed before this line, each with its own confirmation.
                for (int i = 0; i < sm_dockedRelationLines.Count; i++)
                {
                    this.sm_perspectiveData.sm_relationLineData.sm_remove(sm_dockedRelationLines[i], true);
                }
                this.sm_perspectiveData.sm_relationLineData.sm_remove(this, true);
            }
            catch (Exception en)
            {
                DebugLogbook.write(en);
                SM_MessageBoxFunctions.showMessageBox(en);
            }
        }

        private void EventHandler_ToolStripMenuItem_Hide_Click(object sender, EventArgs e)
        {
            try
            {
                // Hides the line through the data store; the last argument differs from the
                // automatic hide used when an end element disappears.
                this.sm_perspectiveData.sm_relationLineData.sm_setVisiblity(this, false, true);
            }
            catch (Exception en)
            {
                DebugLogbook.write(en);
                SM_MessageBoxFunctions.showMessageBox(en);
            }

        }




        #endregion

        #region " static (public) "
        /// <summary>
        /// The preview line is shared by all instances: one rubber-band line on screen at a time.
        /// </summary>
        private static Point _LastPreviewLinieEndLocation = Point.Empty;
        private static Point _LastPreviewLinieStartLocation = Point.Empty;
        private static Color _LastPreviewLinieBackColor = Color.Empty;

        public static SM_RelationLine SM_FromHandle(IntPtr handle)
        {
            // Returns null for a zero handle or when the handle belongs to another kind of
            // control.
            if (handle != IntPtr.Zero)
            {
                Control c;

                c = Control.FromHandle(handle);

                return c as SM_RelationLine;

            }
            return null;
        }

        /// <summary>
        /// Löscht die gezeigte Vorschaulinie
        /// </summary>
        public static void sm_clearPreviewLine()
        {
            // Drawing a reversible line a second time at the same place removes it; afterwards
            // both ends are reset so the next preview draws fresh.
            ControlPaint.DrawReversibleLine(_LastPreviewLinieStartLocation, _LastPreviewLinieEndLocation, _LastPreviewLinieBackColor);
            _LastPreviewLinieStartLocation = Point.Empty;
            _LastPreviewLinieEndLocation = Point.Empty;
        }

        public static void sm_drawPreviewLine(Control ParentControl, Point StartPoint, Point MouseLocation)
        {
            // Works in screen coordinates: the previous preview, if any, is erased by redrawing
            // it, then the new one is drawn and its end remembered.
            Point p2 = ParentControl.PointToScreen(MouseLocation);

            _LastPreviewLinieStartLocation = ParentControl.PointToScreen(StartPoint);
            _LastPreviewLinieBackColor = ParentControl.BackColor;
            if (_LastPreviewLinieEndLocation != Point.Empty)
                ControlPaint.DrawReversibleLine(_LastPreviewLinieStartLocation, _LastPreviewLinieEndLocation, _LastPreviewLinieBackColor);
            ControlPaint.DrawReversibleLine(_LastPreviewLinieStartLocation, p2, _LastPreviewLinieBackColor);
            _LastPreviewLinieEndLocation = p2;
        }



        #endregion

        /// <summary>
        /// dimension-point of the start-element
        /// </summary>
        public SM_DimensionPoint sm_startDimensionPoint
        {
            get
            {
                return _sm_startDimensionsPoint;
            }
        }
        /// <summary>
        /// start-element-abstract
        /// </summary>
        public SM_SocialMapElementDraft sm_startElement
        {
            get
            {
                return this._sm_startElement;
            }
        }

        /// <summary>
        /// sm_startObjekt
        /// </summary>
        [DefaultValue(null)]
        [Category("SocialMap")]
        [Browsable(true)]
        public SM_Objekte sm_startObjekt
        {
            get
            {
                // GenogramChild lines have a parent line instead of a start object, so they return
                // null; otherwise the start is resolved lazily like the end object.
                if (this.sm_viewStyle == SM_ViewStyles.GenogramChild)
                    return null;

                if (_sm_startElement == null && this.sm_guid != string.Empty && this.sm_perspectiveData != null)
                    this._sm_startElement = this.sm_perspectiveData.sm_relationLineData.sm_getStartElement(this);
                return _sm_startElement as SM_Objekte;
            }
            set
            {
                if (this.sm_viewStyle == SM_ViewStyles.GenogramChild)
                    return;

                // Unregistered lines set the field and copy the core data from the new start;
                // stored lines route the change through the relation data.
                if (sm_guid == string.Empty)
                {
                    this._sm_startElement = value;
                    sm_setCoreData();
                }
                else
                    this.sm_perspectiveData.sm_relationLineData.sm_setStartElement(this, value);
            }
        }

        /// <summary>
        /// gets the parent relationline
        /// </summary>
        public SM_RelationLine sm_parentRelationLine
        {
            get
            {
                // Non-null only for GenogramChild lines; the setter only works before the line has
                // a guid.
                if (this.sm_viewStyle != SM_ViewStyles.GenogramChild)
                    return null;
                return _sm_startElement as SM_RelationLine;
            }
            set
            {
                if (this.sm_viewStyle != SM_ViewStyles.GenogramChild)
                    return;

                if (sm_guid == string.Empty)
                {
                    this._sm_startElement = value;
                    sm_setCoreData();
                }
            }
        }
        /// <summary>
        /// gibt das vor das Element vorgelagerte Pixel zurück
        /// </summary>
        [Category("SocialMap")]
        [Browsable(true)]
        public float sm_startOcclusion
        {
            get
            {
                // Half the start element's diagonal; zero without a start object, such as for
                // child lines.
                if (this.sm_startObjekt != null)
                    return (float)(Math.Pow((Math.Pow(this.sm_startObjekt.sm_size.Width, 2) + Math.Pow(this.sm_startObjekt.sm_size.Height, 2)), 0.5) / 2);
                else
                    return 0f;
            }
        }

        /// <summary>
        /// Gibt die Startkoordinaten zurück
        /// </summary>
        [Browsable(true)]
        [Category("SocialMap")]
        public Point sm_startLocation
        {
            get
            {
                // Preview lines use the externally set control location; others the local draw
                // location.
                if (this.sm_isPreview)
                    return this.sm_startControlLocation;

                return this._sm_startDrawLocation;
            }
        }

        private void sm_forcePaint()
        {
            // Lays out and paints synchronously: with a visible and drawable line it rebuilds the
            // buffer and calls OnPaint with graphics covering the whole control, so path, region
            // and size exist immediately.
            if (sm_checkVisiblity())
            {

                sm_createDoubleBuffer();

                using (Graphics paintGraphics = this.CreateGraphics())
                using (PaintEventArgs args = new PaintEventArgs(paintGraphics, new Rectangle(0, 0, base.Width, base.Height)))
                {
                    OnPaint(args);
                }
            }
        }

        private bool sm_checkVisiblity()
        {
            // Assigns base.Visible and returns the same value, so every paint also hides lines
            // that are hidden or not drawable.
            return base.Visible = (sm_visible && sm_drawable);

        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);



            // Preview lines get no highlight.
            if (this.sm_isPreview) return;

            if (this.sm_focusStyle == SM_BackGroundDrawState.Overlay || this.sm_focusStyle == SM_BackGroundDrawState.Overflow || this.sm_focusStyle == SM_BackGroundDrawState.Actived)
            {
                if (SM_GraphicsPath != null)
                {
                    // Picks the brush color by state, clones the line path and widens it with a
                    // pen of outline/1.25 + 4 pixels: an outline of 3 gives 6.4. The fill is
                    // painted and the region follows the wider path so the highlight is not
                    // clipped.
                    GraphicFunctions.setHighQuality(e.Graphics);
                    SolidBrush b;
                    if (this.sm_focusStyle == SM_BackGroundDrawState.Overlay)
                        b = new SolidBrush(SM_Variablen.COLOR_OVERLAY);
                    else if (this.sm_focusStyle == SM_BackGroundDrawState.Overflow)
                        b = new SolidBrush(SM_Variablen.COLOR_MOUSEOVER);
                    else
                        b = new SolidBrush(SM_Variablen.COLOR_MOUSEDOWN);
                    if (SM_GraphicsPath != null)
                    {
                        _focusStylePath = SM_GraphicsPath.Clone() as GraphicsPath;
                    }
                    if (_focusStylePath == null)
                    {
                        _focusStylePath = new GraphicsPath(SM_GraphicsPath.FillMode);
                        sm_drawLine(null, _focusStylePath);
                    }

                    SM_SocialMapFunctions.sm_widen(_focusStylePath, new Pen(b.Color, sm_drawOutlineThickness / 1.25f + 4f));
                    e.Graphics.FillPath(b, _focusStylePath);


                    sm_createRegion(_focusStylePath);
                    this.sm_showBorderStyle();
                }

                // A highlighted child line sends its docked siblings behind it so it paints on top
                // where they overlap.
                if (this.sm_parentRelationLine != null)
                {
                    for (int i = 0; i < sm_parentRelationLine.sm_dockedRelationLines.Count; i++)
                    {
                        SM_RelationLine bubble = sm_parentRelationLine.sm_dockedRelationLines[i];
                        if (bubble != this)
                            bubble.SendToBack();
                    }
                }

            }
        }

        private void sm_showBorderStyle()
        {
        }


        public RectangleF sm_size
        {
            // Bounds of the current path; valid only after sm_draw has built it.
            get { return this.SM_GraphicsPath.GetBounds(); }
        }

        /// <summary>
        /// gibt das symbol des anfangs und des endes im icon aus.
        /// </summary>
        /// <returns></returns>
        public Bitmap sm_getIconSmall()
        {
            // A 128-pixel-wide icon as tall as the larger element icon, at least 50 for genogram
            // lines. Genogram lines draw a U-shaped bracket, others a straight line at y 16.
            int heightFirst = 0;
            int heightLast = 0;
            int height = 0;
            if (this.sm_startObjekt != null)
                heightFirst = this.sm_startObjekt.sm_iconSmall.Height;
            if (this.sm_endObjekt != null)
                heightLast = this.sm_endObjekt.sm_iconSmall.Height;
            height = Math.Max(heightFirst, heightLast);

            if (sm_lineType == SM_LineTypes.Genogram)
                height = Math.Max(height, 50);


            Bitmap ret = new Bitmap(128, height);

            using (Graphics g = Graphics.FromImage(ret))
            {

                if (sm_lineType == SM_LineTypes.Genogram)
                    g.DrawLines(sm_pen, new Point[] { 
                        new Point(16, 16), 
                        new Point(16, 48), 
                        new Point(ret.Width - 16, 48), 
                        new Point(ret.Width - 16, 16) 
                    });
                else
                    g.DrawLines(sm_pen, new Point[] { 
                        new Point(16, 16), 
                        new Point(ret.Width - 16, 16)  
                    });




                int iconWidth = 0;
                // The start icon goes to the right edge when the start lies left of the end, the
                // end icon to the opposite side; the end icon uses the start icon's width when
                // there is one.
                if (this.sm_startObjekt != null)
                {
                    using (Bitmap icon = this.sm_startObjekt.sm_iconSmall)
                    {
                        iconWidth = icon.Width;
                        g.DrawImage(icon, new Point(this.sm_startObjekt.Left < this.sm_endObjekt.Left ? ret.Width - iconWidth : 0, 0));
                    }
                }

                if (this.sm_endObjekt != null)
                {
                    using (Bitmap icon = this.sm_endObjekt.sm_iconSmall)
                    {
                        if (iconWidth == 0)
                            iconWidth = icon.Width;
                        Point p = new Point(this.sm_startObjekt != null && this.sm_startObjekt.Left < this.sm_endObjekt.Left ? 0 : ret.Width - iconWidth, 0);
                        g.DrawImage(icon, p);
                    }
                }





            }


            return ret;
        }
        /// <summary>
        /// Gibt die Grafik des Anfangselement und des Endelement + der Beziehungslinie wieder
        /// </summary>
        public override Bitmap sm_iconSmall
        {
            get
            {
                // Built once and reused, and rebuilt when the cached bitmap reports
                // PixelFormat.DontCare.
                if (_sm_iconSmall == null || _sm_iconSmall.PixelFormat == System.Drawing.Imaging.PixelFormat.DontCare)
                    _sm_iconSmall = this.sm_getIconSmall();

                return _sm_iconSmall;
            }
        }

        /// <summary>
        /// returns the image of the relationline
        /// </summary>
        /// <param name="Quality">the quality-state</param>
        /// <returns></returns>
        public override Metafile SM_GetImage(SM_QualityStates Quality)
        {
            try
            {
                Graphics newimage_grafik;
                // Renders into a metafile for this control. A line that has never been laid out
                // has equal start and end locations, so the locations are computed first; then the
                // path and all dimension points are drawn. An exception is reported and null
                // returned.
                Metafile retvalue = GraphicFunctions.CreateMetaFile(this, out newimage_grafik);



                SM_Draw.setQuality(newimage_grafik, Quality);

                if (this.sm_startLocation == this.sm_endLocation)
                    _nextLocation = sm_calculateLoactions();

                this.sm_draw(newimage_grafik);


                if (this.sm_startDimensionPoint != null)
                    this.sm_startDimensionPoint.sm_directDraw(newimage_grafik);

                if (this.sm_endDimensionsPoint != null)
                    this.sm_endDimensionsPoint.sm_directDraw(newimage_grafik);

                if (this.sm_relationTypesDimensionPoints != null)
                    for (int i = 0; i < this.sm_relationTypesDimensionPoints.Count; i++)
                    {
                        sm_relationTypesDimensionPoints[i].sm_directDraw(newimage_grafik);
                    }

                newimage_grafik.Dispose();
                newimage_grafik = null;
                return retvalue;

            }
            catch (Exception en)
            {
                DebugLogbook.write(en);
                SM_MessageBoxFunctions.showMessageBox(en);
            }

            return null;
        }



        /// <summary>
        /// zeichnet die Linie auf die Grafik
        /// </summary>
        /// <param name="grafik"></param>
        public void sm_draw(Graphics grafik)
        {


            // A new path is built on every draw. sm_drawLine runs before the widening, since the
            // double and quad drawers set the outline thickness the widening pen uses.
            this.SM_GraphicsPath = new GraphicsPath(SM_Variablen.DEFAULT_GRAPHICSPATH_FILLMODE);
            this.SM_GraphicsPath.StartFigure();

            this.sm_drawLine(grafik, this.SM_GraphicsPath);

            try
            {
                // Only visible lines widen their path; a hidden line keeps the thin centre path,
                // and its region is just as thin.
                if (this.sm_visible)
                    SM_SocialMapFunctions.sm_widen(this.SM_GraphicsPath, new Pen(this._sm_color, this.sm_drawOutlineThickness));
            }
            catch (Exception en)
            {
                SM_MessageBoxFunctions.showMessageBox(en, true);
                DebugLogbook.write(en);
            }

            this.SM_GraphicsPath.CloseFigure();

            // Cached for sm_linePathBounds.
            _sm_linePathBounds = SM_GraphicsPath.GetBounds();
        }

        /// <summary>
        /// zeichnet eine form auf die Grafik
        /// </summary>
        /// <param name="grafik"></param>
        public void sm_drawOutlineControlBorder(Graphics grafik)
        {
            //hide the form background
            if (!_showOutlineControlBorder)
                return;

            // Draws a one-pixel frame inside the control and replaces the line path with the
            // control rectangle, so hit testing then covers the whole control.
            this.BackColor = Color.Transparent;

            Rectangle rect = new Rectangle(new Point(0, 0), this.Size);

            Pen pen;

            pen = new Pen(Color.Black, 1.0f);
            pen.DashOffset = 0.0f;
            pen.MiterLimit = 0.0f;
            pen.Alignment = PenAlignment.Inset;
            //the calling-method use the GraphicsPath-object for a refrenz on the path at mouseover
            grafik.DrawRectangle(pen, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);

            this.SM_GraphicsPath.Reset();
            this.SM_GraphicsPath.AddRectangle(rect);

        }



        #region drawing style overloads

        internal void sm_drawLine(Graphics grafik, GraphicsPath fillpath)
        {
            // Draws between the local draw points.
            sm_drawLine(grafik, this.sm_startLocation, this.sm_endLocation, fillpath);
        }

        /// <summary>
        /// zeichnet die visuelle Linie linie auf die Grafik
        /// </summary>
        /// <param name="grafik"></param>
        internal void sm_drawLine(Graphics grafik, Point s, Point e, GraphicsPath fillpath)
        {
            // Picks the drawer by line type; a line type without a case draws nothing and leaves
            // the path empty.
            Pen Stift = this.sm_pen;

            switch (this.sm_lineType)
            {
                case SM_LineTypes.Normal:
                    this.sm_drawNormalLine(grafik, Stift, s, e, fillpath);

                    break;
                case SM_LineTypes.Cornered:
                    this.sm_drawCornerLine(grafik, Stift, s, e, fillpath);
                    break;
                case SM_LineTypes.Genogram:
                    this.sm_drawGenogramLine(grafik, Stift, s, e, fillpath);
                    break;
                case SM_LineTypes.ContainerEllipse:
                    this.sm_drawEllipseLine(grafik, Stift, s, e, fillpath);
                    break;
                case SM_LineTypes.Double:
                    this.sm_drawDoubleLine(grafik, Stift, s, e, fillpath);
                    break;
                case SM_LineTypes.Quad:
                    this.sm_drawQuadroLine(grafik, Stift, s, e, fillpath);
                    break;


            }
        }

        private Pen sm_pen
        {
            get
            {
                // A new pen with round caps is built on each read, using the current color, 1.5×
                // thickness and the selected dash style.
                return new Pen(this.sm_color, this.sm_drawThickness)
                {
                    DashStyle = this.sm_lineStyle,
                    EndCap = System.Drawing.Drawing2D.LineCap.Round,
                    StartCap = System.Drawing.Drawing2D.LineCap.Round,
                };
            }
        }


        /// <summary>
        /// zeichnet eine normale Linie
        /// </summary>
        /// <param name="grafik"></param>
        /// <param name="Stift"></param>
        /// <param name="startpoint"></param>
        /// <param name="endpoint"></param>
        /// <param name="path"></param>
        private void sm_drawNormalLine(Graphics grafik, Pen Stift, Point startpoint, Point endpoint, GraphicsPath path)
        {
            // Either target may be null: the path only collects geometry, the graphics only
            // paints.
            if (path != null)
            {
                path.AddLine(startpoint, endpoint);
            }
            if (grafik != null)
            {
                grafik.DrawLine(Stift, startpoint, endpoint);
            }
        }

        /// <summary>
        /// sm_computeDiffPoint
        /// </summary>
        /// <param name="c"></param>
        /// <param name="startPoint"></param>
        /// <param name="endPoint"></param>
        /// <returns></returns>
        private Point sm_computeDiffPoint(double c, Point startPoint, Point endPoint, bool reverse)
        {

            // Returns a point c pixels to the side of the line, measured perpendicular to it from
            // the start (or, with reverse, from the end). The line angle is turned by 90° and the
            // components' signs follow the direction. Horizontal line (0,0)–(100,0) with c = 3:
            // sin ≈ 1 and cos ≈ −0.01, giving about (0, 3).
            int x1 = startPoint.X;
            int y1 = startPoint.Y;

            int x2 = endPoint.X;
            int y2 = endPoint.Y;

            double dk1 = Math.Max(Math.Abs(x1 - x2), 1);
            double dk2 = Math.Max(Math.Abs(y1 - y2), 1);

            double sqk2 = Math.Pow(dk2, 2);
            double sqk1 = Math.Pow(dk1, 2);

            double diff = Math.Sqrt(sqk2 + sqk1);

            double beta = Math.Atan2(dk2, dk1);
            beta *= 57.29577951308232;
            beta += 90;
            beta *= 0.017453292519943295;

            //sin = gegenkathete/hypotenuse .. cos = ankathete / hypotenuse
            //gegenkathete = hypotenuse * sin
            double f1 = Math.Sin(beta);
            double y = c * Math.Sin(beta);

            if (y1 < y2) y = -y;

            f1 = Math.Cos(beta);
            double x = c * Math.Cos(beta);
            if (x1 < x2) x = -x;



            if (!reverse)
            {
                y += startPoint.Y;
                x += startPoint.X;
            }
            else
            {
                y += endPoint.Y;
                x += endPoint.X;
            }

            return new Point((int)x, (int)y);
        }

        /// <summary>
        /// zeichnet eine doppelte verbindungslinie
        /// </summary>
        /// <param name="grafik"></param>
        /// <param name="Stift"></param>
        /// <param name="startpoint"></param>
        /// <param name="endpoint"></param>
        /// <param name="path"></param>
        private void sm_drawDoubleLine(Graphics grafik, Pen Stift, Point startpoint, Point endpoint, GraphicsPath path)
        {
            // The two strokes run one pen width to each side of the centre; the outline thickness
            // is set to twice that distance so the widened path in sm_draw covers both.
            double c = Stift.Width;
            this.sm_drawParallelLines(grafik, Stift, ref startpoint, ref endpoint, path, c);

            this.sm_drawOutlineThickness = (float)c * 2;
            // Only the centre line goes into the path; the widening in sm_draw uses the enlarged
            // outline thickness to cover both parallel strokes. Without a path nothing is added.
            if (path != null)
                path.AddLine(startpoint, endpoint);
        }

        private void sm_drawParallelLines(Graphics grafik, Pen Stift, ref Point startpoint, ref Point endpoint, GraphicsPath path, double diff)
        {
            // Offsets to both sides at both ends; the ref parameters are not changed and the path
            // is not touched here.
            Point diffPoint1 = this.sm_computeDiffPoint(-diff, startpoint, endpoint, false);
            Point diffPoint2 = this.sm_computeDiffPoint(diff, startpoint, endpoint, false);
            Point diffPoint3 = this.sm_computeDiffPoint(-diff, startpoint, endpoint, true);
            Point diffPoint4 = this.sm_computeDiffPoint(diff, startpoint, endpoint, true);

            if (grafik != null)
            {
                grafik.DrawLine(Stift, diffPoint1, diffPoint3);
                grafik.DrawLine(Stift, diffPoint2, diffPoint4);
            }
        }

        private void sm_drawCoalitionLine(Graphics grafik, Pen Stift, Point startpoint, Point endpoint, GraphicsPath path)
        {
        }

        private void sm_drawQuadroLine(Graphics grafik, Pen Stift, Point startpoint, Point endpoint, GraphicsPath path)
        {
            // The second pair lies one pen width plus one pixel further out: a 3 px pen draws
            // pairs at 3 and 7 px and sets an outline of 14.
            double c = Stift.Width;
            this.sm_drawParallelLines(grafik, Stift, ref startpoint, ref endpoint, path, c);
            c += Stift.Width + 1;
            this.sm_drawParallelLines(grafik, Stift, ref startpoint, ref endpoint, path, c);

            this.sm_drawOutlineThickness = (float)c * 2;
            if (path != null)
                path.AddLine(startpoint, endpoint);
        }

        private void sm_drawReDirectingLine(Graphics grafik, Pen Stift, Point startpoint, Point endpoint, GraphicsPath path)
        {
        }

        /// <summary>
        /// Zeichnet eine Ellipse
        /// </summary>
        /// <param name="grafik"></param>
        /// <param name="Stift"></param>
        /// <param name="startpoint"></param>
        /// <param name="endpoint"></param>
        /// <param name="path"></param>
        private void sm_drawEllipseLine(Graphics grafik, Pen Stift, Point startpoint, Point endpoint, GraphicsPath path)
        {
            // The ellipse fills the box spanned by the two points; equal coordinates on an axis
            // give a flat ellipse.
            float x = Math.Min(startpoint.X, endpoint.X);
            float y = Math.Min(startpoint.Y, endpoint.Y);
            float width = Math.Max(startpoint.X, endpoint.X) - Math.Min(startpoint.X, endpoint.X);
            float height = Math.Max(startpoint.Y, endpoint.Y) - Math.Min(startpoint.Y, endpoint.Y);
            if (path != null)
                path.AddEllipse(x, y, width, height);
            if (grafik != null)
            {
                grafik.DrawEllipse(Stift, x, y, width, height);
            }
        }

        /// <summary>
        /// zeichnet eine eckige Verbindungslinie
        /// </summary>
        /// <param name="grafik"></param>
        /// <param name="Stift"></param>
        /// <param name="startpoint"></param>
        /// <param name="endpoint"></param>
        /// <param name="path"></param>
        private void sm_drawCornerLine(Graphics grafik, Pen Stift, Point startpoint, Point endpoint, GraphicsPath path)
        {
            // Horizontal from the start to the end's x, then vertical to the end.
            if (path != null)
            {
                path.AddLine(startpoint, new Point(endpoint.X, startpoint.Y));
                path.AddLine(new Point(endpoint.X, startpoint.Y), endpoint);
            }
            if (grafik != null)
            {
                grafik.DrawLine(Stift, startpoint, new Point(endpoint.X, startpoint.Y));
                grafik.DrawLine(Stift, new Point(endpoint.X, startpoint.Y), endpoint);
            }
        }

        private Point[] _genogramPoints;
        /// <summary>
        /// Builds a four-point polyline with point 0 at the higher end (smaller y) and point 3 at
        /// the lower one; the middle points depend on the kind of genogram line.
        /// </summary>
        private void sm_drawGenogramLine(Graphics grafik, Pen Stift, Point startpoint, Point endpoint, GraphicsPath path)
        {
            _genogramPoints = new Point[4];
            _genogramPoints[0] = startpoint.Y < endpoint.Y ? startpoint : endpoint;
            _genogramPoints[3] = startpoint.Y < endpoint.Y ? endpoint : startpoint;

            int theHeight;
            SM_RelationDockingData data;

            // Partners in the same generation: both ends move 4 px inward, and a horizontal bar is
            // drawn below at the top end's y plus half the end element's middle-point y, plus the
            // distance constant and the salt.
            if (this.sm_viewStyle == SM_ViewStyles.Genogram && this.sm_startObjekt.sm_generationLine == this.sm_endObjekt.sm_generationLine)
            {
                int x1 = _genogramPoints[0].X;
                int x2 = _genogramPoints[3].X;
                if (x1 > x2)
                {
                    _genogramPoints[0].X -= 4;
                    _genogramPoints[3].X += 4;
                }
                else
                {
                    _genogramPoints[0].X += 4;
                    _genogramPoints[3].X -= 4;
                }
                x1 = _genogramPoints[0].X;
                x2 = _genogramPoints[3].X;

                // The salt read updates the stored salt; when it differs from the previous value
                // and that value was not the initial −1, the children's docking points are
                // recalculated to follow the moved bar.
                int oldSleft = _sm_genogramParentRelationYSalt;



                int salt = this.sm_genogramParentRelationYSalt;


                int height = _genogramPoints[0].Y + ((this.sm_endObjekt.sm_middlePointOfControl).Y / 2) + GENOGRAM_LINE_DISTANCE_FROM_START + sm_genogramParentRelationYSalt;

                //top
                //starting point is higher than the middle of the controls
                _genogramPoints[1] = new Point(x1, height);
                //bottom
                //endpoint is higher than the middle of the controls
                _genogramPoints[2] = new Point(x2, height);

                if (oldSleft != _sm_genogramParentRelationYSalt)
                    if (oldSleft != -1)
                        this.sm_calculateDockingLocations();
            }
            else if (this.sm_viewStyle == SM_ViewStyles.Genogram && this.sm_startObjekt.sm_generationLine != this.sm_endObjekt.sm_generationLine)
            {

                // Different generations: an L-shape down from the higher end to the lower end's
                // height, then across; points 1 and 2 coincide.
                int x1 = _genogramPoints[0].X;


                _genogramPoints[1] = new Point(x1, _genogramPoints[3].Y);
                _genogramPoints[2] = _genogramPoints[1];
            }
            else if (this.sm_viewStyle == SM_ViewStyles.GenogramChild && this.sm_parentRelationLine != null)
            {

                // A child line needs its docking data; when the parent has none yet for it, the
                // parent calculates it first.
                data = this.sm_parentRelationLine.sm_getChildRelationDockingData(this);

                if (data == null)
                {
                    this.sm_parentRelationLine.sm_calculateDockingLocations();
                    data = this.sm_parentRelationLine.sm_getChildRelationDockingData(this);
                }




                _genogramPoints[3] = endpoint;



                if (data.sm_isIdenticalMultiples)
                {
                    #region " first in the middle connectl "

                    // Identical multiples share a vertical stem to half the height, from which
                    // each line runs straight to its child.
                    theHeight = (_genogramPoints[3].Y - _genogramPoints[0].Y) / 2;

                    _genogramPoints[2] = _genogramPoints[1] = new Point(_genogramPoints[0].X, _genogramPoints[0].Y + theHeight);
                    #endregion
                }
                else if (data.sm_isNonIdenticalMultiples)
                {
                    // Non-identical multiples run straight from the docking point to the child.
                    _genogramPoints[1] = _genogramPoints[0];
                    _genogramPoints[2] = _genogramPoints[3];
                }
                else
                {

                    #region " connect all individually "

                    // A single child: down to half the height plus the salt, across, then down to
                    // the child.
                    theHeight = (_genogramPoints[3].Y - _genogramPoints[0].Y) / 2 + sm_genogramParentRelationYSalt;

                    _genogramPoints[1] = new Point(_genogramPoints[0].X, _genogramPoints[0].Y + theHeight);
                    _genogramPoints[2] = new Point(_genogramPoints[3].X, _genogramPoints[1].Y);
                    #endregion
                }

            }



            // Lines for which no case filled the middle points leave point 2 empty and draw
            // nothing.
            if (_genogramPoints != null && _genogramPoints[2] != Point.Empty)
            {
                if (path != null)
                    path.AddLines(_genogramPoints);
                if (grafik != null)
                    grafik.DrawLines(Stift, _genogramPoints);
            }


        }
        #endregion

        /// <summary>
        /// −1 marks that no salt has been computed yet, so the first computation triggers no
        /// redocking.
        /// </summary>
        private int _sm_genogramParentRelationYSalt = -1;

        public int sm_genogramParentRelationYSalt
        {
            get
            {
                int salt;

                // Same-generation genogram lines take their salt from the page's salt manager,
                // which requires a genogram tab page. Child lines use the square root of the
                // horizontal span: below 10 it becomes −2 times its integer part (span 64 gives
                // −16); otherwise length + length/3 (span 144 gives 16). Every other line gets 0.
                if (this.sm_viewStyle == SM_ViewStyles.Genogram && this.sm_startObjekt.sm_generationLine == this.sm_endObjekt.sm_generationLine)
                {

                    salt = (this.sm_parentTabpage as SM_GenoGramTabPage).sm_saltManager.sm_getSalt(this);

                    return this._sm_genogramParentRelationYSalt = salt;

                }
                else if (this.sm_viewStyle == SM_ViewStyles.GenogramChild)
                {
                    double length = Math.Sqrt(Math.Abs(this.sm_endLocation.X - sm_startLocation.X));

                    if (length < 10)
                        return this._sm_genogramParentRelationYSalt = (int)length * -2;
                    else
                        return this._sm_genogramParentRelationYSalt = (int)(length + length / 3.0f);
                }

                return this._sm_genogramParentRelationYSalt = 0;
            }
        }

        /// <summary>
        /// checking and parenting
        /// </summary>
        private void sm_parentCheck()
        {
            // Preview lines keep the parent they are given.
            if (this.sm_isPreview)
                return;

            //in jedem fall muss das element beim endelement sein...
            //ansonsten würden sich einige visuelle effekte einstellen, wenn man das sende-element verschiebt!! 
            if (this.Parent != this.sm_endObjekt.Parent)
            {
                // The line always sits in the end element's parent, so dragging the start element
                // does not leave artefacts; both elements are brought in front of the line, and
                // sm_moveAttached raises what hangs on them in front of them again.
                this.Parent = this.sm_endObjekt.Parent;
                this.sm_endObjekt.BringToFront();
                this.sm_endObjekt.sm_moveAttached();

                if (this.sm_startObjekt != null)
                {
                    this._sm_startElement.BringToFront();
                    this.sm_startObjekt.sm_moveAttached();
                }
            }

        }
        /// <summary>
        /// Computes the control location and the local draw points. The location is the upper-left
        /// of both control locations, minus thickness, scroll values and a margin of 2, or half of
        /// the largest dimension point when the span is smaller than it. Example: (100,50) to
        /// (300,150), thickness 1, no scroll, largest point 20x20: location (97,47), start draw
        /// (3,3), end draw (203,103).
        /// </summary>
        private Point sm_calculateLoactions()
        {
            this.sm_startControlLocation = this.sm_getStartControlLocation();
            this.sm_endControlLocation = this.sm_getEndControlLocation();

            Size max = sm_getBiggestDimensionPoint();
            Point nextLocation;
            nextLocation = new Point(Math.Min(sm_startControlLocation.X, sm_endControlLocation.X) - this.sm_thickness - this.sm_horicontalScrollValue, Math.Min(this.sm_startControlLocation.Y, this.sm_endControlLocation.Y) - this.sm_thickness - this.sm_verticalScrollValue);

            int width = Math.Max(this.sm_startControlLocation.X, this.sm_endControlLocation.X) - nextLocation.X;
            int height = Math.Max(this.sm_startControlLocation.Y, this.sm_endControlLocation.Y) - nextLocation.Y;


            int xj = 2;
            int yj = 2;


            if (width < max.Width)
                xj = max.Width / 2;

            if (height < max.Height)
                yj = max.Height / 2;


            nextLocation.X -= xj;
            nextLocation.Y -= yj;

            _sm_startDrawLocation = new Point(this.sm_startControlLocation.X - nextLocation.X - this.sm_horicontalScrollValue, this.sm_startControlLocation.Y - nextLocation.Y - this.sm_verticalScrollValue);
            _sm_endDrawLocation = new Point(this.sm_endControlLocation.X - nextLocation.X - this.sm_horicontalScrollValue, this.sm_endControlLocation.Y - nextLocation.Y - this.sm_verticalScrollValue);

            return nextLocation;
        }

        public int sm_horicontalScrollValue
        {
            get
            {
                // Preview lines inside a Panel follow that panel's scrolling; other lines follow
                // their tab page; without either the offset is 0.
                if (this.sm_isPreview)
                {
                    if (this.Parent != null && this.Parent is Panel)
                        return (this.Parent as Panel).HorizontalScroll.Value;
                    else
                        return 0;
                }
                else
                    if (this.sm_parentTabpage != null)
                        return this.sm_parentTabpage.HorizontalScroll.Value;

                return 0;
            }
        }

        public int sm_verticalScrollValue
        {
            get
            {
                if (this.sm_isPreview)
                {
                    if (this.Parent != null && this.Parent is Panel)
                        return (this.Parent as Panel).VerticalScroll.Value;
                    else
                        return 0;
                }
                else
                    if (this.sm_parentTabpage != null)
                        return this.sm_parentTabpage.VerticalScroll.Value;

                return 0;
            }
        }

        /// <summary>
        /// computes the biggest dimension-point. Compute the maxima to get a complette calculation of the locations
        /// </summary>
        /// <returns></returns>
        private Size sm_getBiggestDimensionPoint()
        {
            // Considers the start point and the relation-type points; the end point does not enter
            // the maximum.
            int width = 0;
            int height = 0;

            if (this.sm_startDimensionPoint != null)
            {
                width = this.sm_startDimensionPoint.Width;
                height = this.sm_startDimensionPoint.Height;
            }

            foreach (SM_DimensionPoint point in sm_relationTypesDimensionPoints)
            {
                width = Math.Max(point.Width, width);
                height = Math.Max(point.Height, height);

            }

            return new Size(width, height);
        }

        public void sm_calculateBounds(RectangleF regionBounds)
        {
            // Size is the region size plus four times the thickness, plus the gap between the
            // control location and the lines' upper-left corner. Continuing the example: region
            // 210x110, thickness 1, gap 3 gives 217x117.
            int width = (int)regionBounds.Width + this.sm_thickness * 4;
            int height = (int)regionBounds.Height + this.sm_thickness * 4;

            int xj;
            int yj;

            xj = Math.Min(this.sm_endControlLocation.X, this.sm_startControlLocation.X) - this.sm_horicontalScrollValue - this._nextLocation.X;
            yj = Math.Min(this.sm_endControlLocation.Y, this.sm_startControlLocation.Y) - this.sm_verticalScrollValue - this._nextLocation.Y;

            base.Size = new Size(width + xj, height + yj);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The visibility check also assigns base.Visible.
            if (sm_checkVisiblity())
            {
                if (sm_disposed)
                    return;

                // When the buffer cannot be used, only its existing content is rendered and no
                // relayout happens.
                if (this.SM_Graphcis.CanDoubleBuffer())
                {
                    // The line is moved next to its end element before layout. The location is
                    // computed before drawing, the dimension points move after the path because
                    // they use the draw and genogram points, and the region follows the points,
                    // since it unites their paths.
                    this.sm_parentCheck();



                    //parent-method
                    base.OnPaint(e);


                    _nextLocation = this.sm_calculateLoactions();

                    GraphicFunctions.setHighQuality(this.SM_Graphcis.g);

                    this.sm_draw(SM_Graphcis.g);

                    this.sm_moveDimensionPoints();

                    this.sm_createRegion();

                    // Size comes from the region's bounds, and the location is assigned last so
                    // the control moves only once per paint.
                    this.sm_calculateBounds(this.Region.GetBounds(e.Graphics));



                    base.Location = _nextLocation;

                    this.sm_showBorderStyle();

                    // Dimension points come to the front after the move so the line does not cover
                    // them.
                    this.sm_bringToFront();
                }

                SM_Graphcis.Render(e.Graphics);


            }
            else
            {
                // A line that is hidden or not drawable hides its control instead of painting.
                base.Visible = false;
            }
        }

        /// <summary>
        /// docking data of the child relationlines of a genogram-relation
        /// </summary>
        public class SM_RelationDockingData
        {
            /// <summary>
            /// The children that share one docking point on a genogram parent line, ordered as they
            /// were grouped.
            /// </summary>
            public List<SM_RelationLine> sm_childRelationLines { get; set; }
            /// <summary>
            /// Stored as the bar's y in unscrolled page coordinates and the x from the even
            /// spacing; child lines start there.
            /// </summary>
            public Point sm_dockingPoint { get; set; }
            /// <summary>
            /// Scrollbar visibility of the page at calculation time.
            /// </summary>
            public bool sm_calculatedOnVerticalScroll { get; set; }
            public bool sm_calculatedOnHorizontalScroll { get; set; }
            /// <summary>
            /// At most one of the two flags is true; both false means the child docks individually.
            /// </summary>
            public bool sm_isIdenticalMultiples { get; set; }
            public bool sm_isNonIdenticalMultiples { get; set; }
        }
    }
}
