/*
 * Abstract base control for every element placed on the work area, holding the references and
 * per-element data that derived element types build on. The perspective reference is the hub:
 * perspective data, work area, trackbar management and indicator data are all read through it on
 * demand, so it must be assigned before those members are used. Trackbar and indicator results are
 * loaded from the perspective data on first read and cached, and sm_addCoreEvents subscribes once
 * to the trackbar management events, remembering that instance so that sm_removeCoreEvents and
 * Dispose detach from the same one. Mouse events raised on child controls are re-raised on the
 * element, with positions converted into the element's client coordinates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using CALDARIX.Helpers;
using SocialMap.Core.Controls.Drawing;
using SocialMap.Core.Controls.Window;
using SocialMap.Core.Functions.Registration;
using SocialMap.Core.Interfaces;
using SocialMap.SocialMapPerspective2.Data;
using SocialMap.SocialMapPerspective2.Functions;
using SocialMap.SocialMapPerspective2.Interfaces;
using SocialMap.SocialMapPerspective2.Models;

namespace SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts
{
    /// <summary>
    /// Basisklasse aller Elemente der Arbeitsfläche: Objekte (Personen, Container, Helfer,
    /// Symptome ...), Beziehungslinien, Generationslinien und Dimensionspunkte. Sie hält die
    /// Perspektive, das Fenster, die Fall- und Verlaufsguid, die Trackbar-Werte und Indikatoren
    /// des Elementes und reicht Maus-Ereignisse der Unter-Controls an das Element weiter.
    /// </summary>
    public abstract class SM_SocialMapElementDraft : UserControl, IxSocialMapPerspective, IxSocialMapPerspectiveData, IxWorkArea, IxPropertyWindow, IxElementType
    {
        #region Felder

        /// <summary>
        /// The only source of perspective data, work area and trackbar management for this element;
        /// while it is null those properties all return null.
        /// </summary>
        private SM_SocialMapPerspective2 _sm_socialmapPerspective;
        private SM_Window _sm_window;
        private SM_PropertyWindow _sm_propertyWindow;
        /// <summary>
        /// Empty until the element is stored: the relation line tells a new line by sm_guid == string.Empty.
        /// </summary>
        private string _sm_guid = string.Empty;
        /// <summary>
        /// Unlike _sm_guid, the case and history guids start as null.
        /// </summary>
        private string _sm_caseGuid;
        private string _sm_historyGuid;
        /// <summary>
        /// Also decides which trackbar set sm_trackbarManagement returns, so it should be set
        /// before sm_trackDataResults is first read, because that result is cached.
        /// </summary>
        private SM_ElementTypes _sm_elementType = SM_ElementTypes.empty;
        /// <summary>
        /// Null means never set; the getter reads null as false.
        /// </summary>
        private bool? _sm_waitOnLayout;
        /// <summary>
        /// Guards sm_addCoreEvents so the trackbar handlers are attached at most once.
        /// </summary>
        private bool _sm_coreEventsAdded;
        /// <summary>
        /// The management instance the handlers were attached to, so removal detaches from that
        /// instance even if the element type or perspective has changed since.
        /// </summary>
        private SM_TrackbarManagement _sm_trackbarManagementWithEvents;
        /// <summary>
        /// Cache for sm_indicatorResults; null until the first read.
        /// </summary>
        private List<SM_IndicatorResultModel> _sm_indicatorResults;

        /// <summary>
        /// true, sobald das Element auf einer Seite der Arbeitsfläche angelegt ist.
        /// </summary>
        protected bool _sm_created;

        /// <summary>
        /// Die Sichtbarkeit des Elementes in den Daten (unabhängig davon, ob das Control gerade
        /// gezeigt wird).
        /// </summary>
        protected bool _sm_visible = true;

        protected SM_ViewStyles _sm_viewStyle = SM_ViewStyles.EcoMap;

        /// <summary>
        /// The setter repaints only when this value actually changes.
        /// </summary>
        protected SM_BackGroundDrawState _sm_focusStyle = SM_BackGroundDrawState.None;

        /// <summary>
        /// Die Trackbar-Werte des Elementes, beim ersten Zugriff aus den Daten geladen.
        /// </summary>
        protected List<SM_TrackDataResultModel> _sm_trackDataResults;

        /// <summary>
        /// Der Umriss des Elementes, in den die Unterklassen beim Zeichnen ihre Figur legen.
        /// </summary>
        protected GraphicsPath _GraphicsPath = new GraphicsPath();

        /// <summary>
        /// Der Zeichenpuffer des Elementes.
        /// </summary>
        protected SM_DoubleBufferdGraphics SM_Graphcis = new SM_DoubleBufferdGraphics();

        #endregion

        #region CTOR

        /// <summary>
        /// Protected because the class is abstract; derived element types call it.
        /// </summary>
        protected SM_SocialMapElementDraft()
            : base()
        {
            // OptimizedDoubleBuffer together with AllPaintingInWmPaint draws into an off-screen
            // buffer and skips the separate background erase, which reduces flicker;
            // SupportsTransparentBackColor lets BackColor carry an alpha below 255.
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.SupportsTransparentBackColor, true);
        }

        #endregion

        #region isAlive

        /// <summary>
        /// true, solange das Element existiert und nicht verworfen ist.
        /// </summary>
        public static bool sm_isAlive(SM_SocialMapElementDraft element)
        {
            // Null-safe form of sm_isalive for callers that hold a possibly null element.
            return element != null && element.sm_isalive;
        }

        /// <summary>
        /// true, solange das Control nicht verworfen ist.
        /// </summary>
        [Browsable(false)]
        public bool sm_isalive
        {
            // Disposing is true while Dispose runs and IsDisposed afterwards, so the element
            // counts as dead in both phases.
            get { return !this.IsDisposed && !this.Disposing; }
        }

        #endregion

        #region Perspektive

        [DefaultValue(null)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual SM_SocialMapPerspective2 sm_socialmapPerspective
        {
            get { return this._sm_socialmapPerspective; }
            set { this._sm_socialmapPerspective = value; }
        }

        [Browsable(false)]
        public SM_SocialMapPerspectiveData sm_perspectiveData
        {
            get
            {
                // Read through the perspective on every access and never cached, so reassigning
                // the perspective takes effect at once.
                if (this.sm_socialmapPerspective != null)
                {
                    return this.sm_socialmapPerspective.sm_perspectiveData;
                }
                return null;
            }
        }

        [Browsable(false)]
        public SM_WorkArea sm_workArea
        {
            get
            {
                if (this.sm_socialmapPerspective != null)
                {
                    return this.sm_socialmapPerspective.sm_workArea;
                }
                return null;
            }
        }

        [DefaultValue(null)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SM_Window sm_window
        {
            get { return this._sm_window; }
            set { this._sm_window = value; }
        }

        /// <summary>
        /// Das Eigenschaftenfenster, in dem das Element seine Daten zeigt.
        /// </summary>
        [DefaultValue(null)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SM_PropertyWindow sm_propertyWindow
        {
            get { return this._sm_propertyWindow; }
            set { this._sm_propertyWindow = value; }
        }

        [Browsable(false)]
        public Language sm_language
        {
            get { return Language.Instance(); }
        }

        [Browsable(false)]
        public LicenseHandler sm_license
        {
            get { return LicenseHandler.getInstance; }
        }

        [Browsable(false)]
        public SM_TrackbarManagement sm_trackbarManagement
        {
            get
            {
                // Without perspective data there is no management; sm_addCoreEvents and
                // sm_trackDataResults both handle this null.
                if (this.sm_perspectiveData == null)
                {
                    return null;
                }
                // Linien haben ihre eigenen Trackbars, alle anderen Elemente die der Objekte.
                if (SM_SocialMapFunctions.sm_isRelationElementType(this.sm_elementType))
                {
                    return this.sm_perspectiveData.SM_TrackBarsLines;
                }
                return this.sm_perspectiveData.SM_TrackBarsObjects;
            }
        }

        [Browsable(false)]
        public bool sm_isDesigneMode
        {
            get { return CALDARIX.Functions.SystemFunctions.isDesignMode; }
        }

        #endregion

        #region Identität

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual string sm_guid
        {
            get { return this._sm_guid; }
            set { this._sm_guid = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual string sm_caseGuid
        {
            get { return this._sm_caseGuid; }
            set { this._sm_caseGuid = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual string sm_historyGuid
        {
            get { return this._sm_historyGuid; }
            set { this._sm_historyGuid = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual SM_ElementTypes sm_elementType
        {
            get { return this._sm_elementType; }
            set { this._sm_elementType = value; }
        }

        [Browsable(false)]
        public virtual SM_ViewStyles sm_viewStyle
        {
            get { return this._sm_viewStyle; }
            set { this._sm_viewStyle = value; }
        }

        /// <summary>
        /// Die Seite der Arbeitsfläche, auf der das Element liegt.
        /// </summary>
        [Browsable(false)]
        public virtual SM_SocialMapTabPageDraft sm_parentTabpage
        {
            // Null when the parent is not a work area page or the control has no parent.
            get { return this.Parent as SM_SocialMapTabPageDraft; }
        }

        [Browsable(false)]
        public bool sm_created
        {
            get { return this._sm_created; }
        }

        [Browsable(false)]
        public bool sm_visible
        {
            get { return this._sm_visible; }
        }

        /// <summary>
        /// Darf das Element mit anderen zusammen markiert werden?
        /// </summary>
        [Browsable(false)]
        public virtual bool sm_isElementTyp_MultiSelectable
        {
            // False by default; element types that allow multi-selection override it.
            get { return false; }
        }

        /// <summary>
        /// Kann das Element an ein anderes angeheftet werden (Symptome)?
        /// </summary>
        [Browsable(false)]
        public bool sm_isAttachable
        {
            get { return SM_SocialMapFunctions.sm_isAttachableElementType(this.sm_elementType); }
        }

        #endregion

        #region Darstellung

        /// <summary>
        /// Wie das Element umrandet wird (markiert, überfahren ...).
        /// </summary>
        [Browsable(false)]
        public virtual SM_BackGroundDrawState sm_focusStyle
        {
            get { return this._sm_focusStyle; }
            set
            {
                // Refresh invalidates and repaints synchronously, so skipping unchanged values
                // avoids needless repaints.
                if (this._sm_focusStyle != value)
                {
                    this._sm_focusStyle = value;
                    this.Refresh();
                }
            }
        }

        /// <summary>
        /// Der Umriss des Elementes.
        /// </summary>
        [Browsable(false)]
        public virtual GraphicsPath SM_GraphicsPath
        {
            get { return this._GraphicsPath; }
            set { this._GraphicsPath = value; }
        }

        /// <summary>
        /// Das kleine Bild des Elementes (Listen, Baum).
        /// </summary>
        [Browsable(false)]
        public virtual Bitmap sm_iconSmall
        {
            // Null by default; callers must handle an element without an icon.
            get { return null; }
        }

        /// <summary>
        /// Zeichnet das Element in ein Metafile (Export, Druck).
        /// </summary>
        public virtual Metafile SM_GetImage(SM_QualityStates Quality)
        {
            // Null by default; only element types that can export themselves override it.
            return null;
        }

        /// <summary>
        /// Zeichnet das Element sofort, ohne auf die Nachrichtenschleife zu warten.
        /// </summary>
        public void sm_raisePaint()
        {
            // Nothing is drawn for a disposed element or before its window handle exists.
            if (!this.sm_isalive || !this.IsHandleCreated)
            {
                return;
            }
            // Invoke runs this method again synchronously on the UI thread, where the checks above
            // are repeated.
            if (this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)this.sm_raisePaint);
                return;
            }
            // OnPaint is called directly with a temporary Graphics, which is disposed afterwards,
            // instead of waiting for invalidation to produce a WM_PAINT.
            using (Graphics g = this.CreateGraphics())
            {
                this.OnPaint(new PaintEventArgs(g, this.ClientRectangle));
            }
        }

        [Browsable(false)]
        public bool sm_useWaitCursor
        {
            get { return this.UseWaitCursor; }
            set
            {
                // Skips disposed controls and leaves the property untouched when the value is
                // unchanged.
                if (this.sm_isalive && this.UseWaitCursor != value)
                {
                    this.UseWaitCursor = value;
                }
            }
        }

        /// <summary>
        /// true hält das Layout an, false setzt es fort.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool sm_waitOnLayout
        {
            get { return this._sm_waitOnLayout == true; }
            set
            {
                // Ignoring repeated values keeps SuspendLayout and ResumeLayout paired: setting
                // true twice suspends only once, so a single false resumes the layout.
                if (this.sm_isDesigneMode || this._sm_waitOnLayout == value)
                {
                    return;
                }
                this._sm_waitOnLayout = value;
                // The wait cursor is shown exactly while the layout is suspended.
                this.sm_useWaitCursor = value;
                if (value)
                {
                    this.SuspendLayout();
                }
                else
                {
                    // Passing true performs any layout that was deferred during the suspension
                    // immediately.
                    this.ResumeLayout(true);
                }
            }
        }

        /// <summary>
        /// Der Text des Elementes hat sich geändert.
        /// </summary>
        public event SM_SocialMapElementTextChanged sm_textChanged;

        protected void sm_onTextChanged()
        {
            // No handler is subscribed when the event is null.
            if (this.sm_textChanged != null)
            {
                this.sm_textChanged(this);
            }
        }

        #endregion

        #region Sprache

        protected void sm_addLanguageFile(string file)
        {
            // In the designer no language files are loaded.
            if (this.sm_isDesigneMode)
            {
                return;
            }
            if (Language.Instance() != null)
            {
                Language.Instance().sm_loadFile(file);
            }
        }

        #endregion

        #region Eigenschaftenfenster, Tooltip

        /// <summary>
        /// Zeigt die Daten des Elementes im Eigenschaftenfenster.
        /// </summary>
        public void SM_ShowDatenImEigenschaftenFenster()
        {
            // Nothing is shown without a property window or on a disposed element.
            if (this.sm_propertyWindow != null && this.sm_isalive)
            {
                this.sm_propertyWindow.sm_setControls(this);
            }
        }

        /// <summary>
        /// Zeigt die Daten des Elementes als Tooltip.
        /// </summary>
        public void sm_showToolTip()
        {
            // The work area owns the tooltip; without one nothing is shown.
            if (this.sm_workArea != null)
            {
                this.sm_workArea.sm_showToolTip(this);
            }
        }

        /// <summary>
        /// Zeigt die Daten der Gruppe eines gezeichneten Eigenschaftssymbols als Tooltip.
        /// </summary>
        public void sm_showToolTip(SM_PropertyWindowIconData iconData)
        {
            if (this.sm_workArea == null)
            {
                return;
            }
            // Without icon data, or icon data that has no property window data, the element's
            // general tooltip is shown instead of a group tooltip.
            if (iconData == null || iconData.sm_propertyWindowData == null)
            {
                this.sm_workArea.sm_showToolTip(this);
                return;
            }
            this.sm_workArea.sm_showToolTip(this, iconData.sm_propertyWindowData.sm_parentGroup);
        }

        #endregion

        #region Maus

        /// <summary>
        /// Löst MouseDown aus, als hätte der Benutzer auf das Element geklickt.
        /// </summary>
        public void sm_raiseMouseDown(MouseEventArgs e)
        {
            // The arguments are passed unchanged, so their position must already be in element
            // coordinates.
            this.OnMouseDown(e);
        }

        /// <summary>
        /// Der Menüpunkt "Entfernen" des Elementes.
        /// </summary>
        public virtual void sm_raiseRemoveClick()
        {
        }

        // Die Unter-Controls (Beschriftungen, Bilder) reichen ihre Maus-Ereignisse an das
        // Element weiter; die Koordinaten werden dabei in die des Elementes umgerechnet.

        private MouseEventArgs sm_toElement(object sender, MouseEventArgs e)
        {
            // Events raised by the element itself, or by a sender that is not a control, keep
            // their coordinates.
            Control child = sender as Control;
            if (child == null || child == this)
            {
                return e;
            }
            // Converts through screen coordinates so any nesting depth works; for a child whose
            // client area starts at (10, 20) inside the element, a press at (5, 5) in the child
            // becomes (15, 25).
            Point p = this.PointToClient(child.PointToScreen(e.Location));
            // Button, click count and wheel delta are kept; only the position changes.
            return new MouseEventArgs(e.Button, e.Clicks, p.X, p.Y, e.Delta);
        }

        /// <summary>
        /// Click, double-click, enter, leave and hover carry no position, so they are forwarded
        /// without conversion.
        /// </summary>
        protected void EventHandler_SubControls_Click(object sender, EventArgs e)
        {
            this.OnClick(e);
        }

        protected void EventHandler_SubControls_DoubleClick(object sender, EventArgs e)
        {
            this.OnDoubleClick(e);
        }

        protected void EventHandler_SubControls_MouseDown(object sender, MouseEventArgs e)
        {
            this.OnMouseDown(this.sm_toElement(sender, e));
        }

        protected void EventHandler_SubControls_MouseMove(object sender, MouseEventArgs e)
        {
            this.OnMouseMove(this.sm_toElement(sender, e));
        }

        protected void EventHandler_SubControls_MouseUp(object sender, MouseEventArgs e)
        {
            this.OnMouseUp(this.sm_toElement(sender, e));
        }

        protected void EventHandler_SubControls_MouseEnter(object sender, EventArgs e)
        {
            this.OnMouseEnter(e);
        }

        protected void EventHandler_SubControls_MouseLeave(object sender, EventArgs e)
        {
            this.OnMouseLeave(e);
        }

        protected void EventHandler_SubControls_MouseHover(object sender, EventArgs e)
        {
            this.OnMouseHover(e);
        }

        #endregion

        #region Ereignisse der Daten

        /// <summary>
        /// Meldet das Element bei den Daten der Perspektive an (Trackbars); Unterklassen melden
        /// ihre eigenen Ereignisse dazu an.
        /// </summary>
        protected virtual void sm_addCoreEvents()
        {
            // Already subscribed, so the handlers are not attached a second time.
            if (this._sm_coreEventsAdded)
            {
                return;
            }
            SM_TrackbarManagement management = this.sm_trackbarManagement;
            // Without perspective data nothing is subscribed and the flag stays false, so a later
            // call can try again.
            if (management == null)
            {
                return;
            }
            // The handlers are virtual, so derived element types react by overriding them rather
            // than by subscribing again.
            management.sm_trackDataAdded += this.EventHandler_trackbarManagement_trackDataAdded;
            management.sm_trackDataValueChanged += this.EventHandler_trackbarManagement_trackDataValueChanged;
            management.sm_trackDataElementChanged += this.EventHandler_trackbarManagement_trackDataElementChanged;
            management.sm_trackDataShowItChanging += this.EventHandler_trackbarManagement_trackDataShowItChanging;
            management.sm_trackDataShowItChanged += this.EventHandler_trackbarManagement_trackDataShowItChanged;
            management.sm_trackDataDescriptionChanged += this.EventHandler_trackbarManagement_trackDataDescriptionChanged;
            management.sm_trackDataRemoving += this.EventHandler_trackbarManagement_trackDataRemoving;
            management.sm_trackDataRemoved += this.EventHandler_trackbarManagement_trackDataRemoved;
            // Stored together with the flag only after every handler is attached.
            this._sm_trackbarManagementWithEvents = management;
            this._sm_coreEventsAdded = true;
        }

        /// <summary>
        /// Meldet das Element von den Daten der Perspektive ab.
        /// </summary>
        protected virtual void sm_removeCoreEvents()
        {
            // Uses the remembered instance, not the current sm_trackbarManagement, which may
            // differ by now.
            SM_TrackbarManagement management = this._sm_trackbarManagementWithEvents;
            if (management != null)
            {
                management.sm_trackDataAdded -= this.EventHandler_trackbarManagement_trackDataAdded;
                management.sm_trackDataValueChanged -= this.EventHandler_trackbarManagement_trackDataValueChanged;
                management.sm_trackDataElementChanged -= this.EventHandler_trackbarManagement_trackDataElementChanged;
                management.sm_trackDataShowItChanging -= this.EventHandler_trackbarManagement_trackDataShowItChanging;
                management.sm_trackDataShowItChanged -= this.EventHandler_trackbarManagement_trackDataShowItChanged;
                management.sm_trackDataDescriptionChanged -= this.EventHandler_trackbarManagement_trackDataDescriptionChanged;
                management.sm_trackDataRemoving -= this.EventHandler_trackbarManagement_trackDataRemoving;
                management.sm_trackDataRemoved -= this.EventHandler_trackbarManagement_trackDataRemoved;
            }
            // Reset so that sm_addCoreEvents can subscribe again afterwards.
            this._sm_trackbarManagementWithEvents = null;
            this._sm_coreEventsAdded = false;
        }

        #endregion

        #region Trackbars

        /// <summary>
        /// Die Trackbar-Werte des Elementes.
        /// </summary>
        [Browsable(false)]
        public virtual List<SM_TrackDataResultModel> sm_trackDataResults
        {
            get
            {
                // Loaded once and kept; a perspective assigned after the first read does not
                // refill the list.
                if (this._sm_trackDataResults == null)
                {
                    SM_TrackbarManagement management = this.sm_trackbarManagement;
                    // Without management an empty list is cached, so the getter never returns
                    // null.
                    this._sm_trackDataResults = management != null ? management.sm_getResults(this) : new List<SM_TrackDataResultModel>();
                }
                return this._sm_trackDataResults;
            }
        }

        /// <summary>
        /// Die Trackbars, die das Element ohne Auswahl zeigt.
        /// </summary>
        [Browsable(false)]
        public virtual List<SM_TrackDataDefinition> sm_defaultTrackDataDefinitions
        {
            // Returns a new empty list on each read, so adding items to it has no effect; element
            // types override it.
            get { return new List<SM_TrackDataDefinition>(); }
        }

        /// <summary>
        /// Die Trackbar-Gruppen, aus denen das Element wählen kann.
        /// </summary>
        [Browsable(false)]
        public virtual List<SM_TrackDataGroupsDefinition> sm_trackDataGroupsDefinitions
        {
            // Also a fresh empty list per read, overridden by element types that offer trackbar
            // groups.
            get { return new List<SM_TrackDataGroupsDefinition>(); }
        }

        /// <summary>
        /// Der eigene Wert zu derselben Trackbar-Definition wie trackdata, sonst null.
        /// </summary>
        public SM_TrackDataResultModel sm_isMyTrackData(SM_TrackDataResultModel trackdata)
        {
            // A missing argument or definition yields null instead of a search.
            if (trackdata == null || trackdata.sm_trackDataDefinition == null)
            {
                return null;
            }
            // Matches the same object, or a result with both the same definition guid and the same
            // result guid as trackdata.
            return this.sm_trackDataResults.Find(match => match == trackdata ||
                (match.sm_trackDataDefinition != null && match.sm_trackDataDefinition.sm_guid == trackdata.sm_trackDataDefinition.sm_guid && match.sm_guid == trackdata.sm_guid));
        }

        /// <summary>
        /// true, wenn das Element schon einen Wert zur Trackbar-Definition von trackdata hat.
        /// </summary>
        public bool sm_containsTrackDataresult(SM_TrackDataResultModel trackdata)
        {
            if (trackdata == null || trackdata.sm_trackDataDefinition == null)
            {
                return false;
            }
            // Compares only the definition guid, so any of the element's results for that
            // definition counts, whatever its own guid.
            return this.sm_trackDataResults.Exists(match => match.sm_trackDataDefinition != null && match.sm_trackDataDefinition.sm_guid == trackdata.sm_trackDataDefinition.sm_guid);
        }

        /// <summary>
        /// Empty hooks; derived element types override the trackbar events they need.
        /// </summary>
        protected virtual void EventHandler_trackbarManagement_trackDataAdded(SM_TrackDataResultModel trackdata)
        {
        }

        protected virtual void EventHandler_trackbarManagement_trackDataValueChanged(SM_TrackDataResultModel trackdata)
        {
        }

        protected virtual void EventHandler_trackbarManagement_trackDataElementChanged(SM_TrackDataResultModel trackdata)
        {
        }

        /// <summary>
        /// Returns true by default; derived types may return false for a change they refuse.
        /// </summary>
        protected virtual bool EventHandler_trackbarManagement_trackDataShowItChanging(SM_TrackDataResultModel trackdata)
        {
            return true;
        }

        protected virtual void EventHandler_trackbarManagement_trackDataShowItChanged(SM_TrackDataResultModel trackdata)
        {
        }

        protected virtual void EventHandler_trackbarManagement_trackDataDescriptionChanged(SM_TrackDataResultModel trackdata)
        {
        }

        /// <summary>
        /// Returns true by default; derived types may return false for a removal they refuse.
        /// </summary>
        protected virtual bool EventHandler_trackbarManagement_trackDataRemoving(SM_TrackDataResultModel trackdata)
        {
            return true;
        }

        protected virtual void EventHandler_trackbarManagement_trackDataRemoved(SM_TrackDataResultModel trackdata)
        {
        }

        #endregion

        #region Indikatoren

        /// <summary>
        /// Die Indikatoren, die das Element wählen kann.
        /// </summary>
        [Browsable(false)]
        public virtual List<SM_IndicatorGroupDefinition> sm_indicatorGroupDefinitions
        {
            // A fresh empty list per read; element types that offer indicators override it.
            get { return new List<SM_IndicatorGroupDefinition>(); }
        }

        /// <summary>
        /// Die gewählten Indikatoren des Elementes, beim ersten Zugriff aus den Daten geladen.
        /// </summary>
        [Browsable(false)]
        public List<SM_IndicatorResultModel> sm_indicatorResults
        {
            get
            {
                if (this._sm_indicatorResults == null)
                {
                    // Both the perspective data and its indicator data must exist; otherwise an
                    // empty list is cached and not reloaded later.
                    if (this.sm_perspectiveData != null && this.sm_perspectiveData.sm_indicatorsData != null)
                    {
                        this._sm_indicatorResults = this.sm_perspectiveData.sm_indicatorsData.sm_getResults(this);
                    }
                    else
                    {
                        this._sm_indicatorResults = new List<SM_IndicatorResultModel>();
                    }
                }
                return this._sm_indicatorResults;
            }
        }

        #endregion

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Detaches from the trackbar management first, so it no longer calls handlers on a
                // disposed element.
                this.sm_removeCoreEvents();
                if (this.SM_Graphcis != null)
                {
                    // The buffer and the outline are disposed and set to null, so a second Dispose
                    // call skips them.
                    this.SM_Graphcis.Dispose();
                    this.SM_Graphcis = null;
                }
                if (this._GraphicsPath != null)
                {
                    this._GraphicsPath.Dispose();
                    this._GraphicsPath = null;
                }
            }
            // The base class is disposed in both the managed and the finalizer path.
            base.Dispose(disposing);
        }

        #endregion
    }
}
