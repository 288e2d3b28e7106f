/*
 * A user control that hosts the social map pages in a tab control and manages what happens on
 * them. When sm_socialmapPerspective is set it subscribes to the perspective data so container
 * objects get, lose, show, hide and rename their own pages. User settings are read lazily from the
 * user data and cached in tri-state Bit fields, byte or string fields; a setter clears the cache
 * so the next read goes back to the settings. It also tracks the selected and hovered elements,
 * fills tooltips and status strip labels, builds context and "add tab page" menus, and renders
 * pages to metafiles for export.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Text;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using CALDARIX.Controls.DotNetBar;
using CALDARIX.Controls.Forms;
using CALDARIX.Functions;
using CALDARIX.Helpers;
using SocialMap.Core.Controls.Drawing;
using SocialMap.Core.Functions;
using SocialMap.Core.Interfaces;
using SocialMap.Core.Interfaces.Import;
using SocialMap.Core.Properties;
using SocialMap.SocialMapPerspective2.Controls.Dialogs;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts;
using SocialMap.SocialMapPerspective2.Data;
using SocialMap.SocialMapPerspective2.Functions;
using SocialMap.SocialMapPerspective2.Helpers;
using SocialMap.SocialMapPerspective2.Interfaces;
using SocialMap.SocialMapPerspective2.Models;

namespace SocialMap.SocialMapPerspective2.Controls.Maincontrols
{
    /// <summary>
    ///     diese Klasse ist die Arbeitsflaeche
    /// </summary>
    public partial class SM_WorkArea : SM_ControlDraft, IxSocialMapPerspective
    {
        /// <summary>
        /// Pixel size used for tab item icons in sm_createTab.
        /// </summary>
        public const byte TABITEM_IMAGE_SIZE = 16;
        /// <summary>
        /// Cached date format; null or empty means it has not been read from the settings yet.
        /// </summary>
        private string _sm_dateFormat;
        /// <summary>
        /// Cached line state size; 0 means not yet read from the settings.
        /// </summary>
        private byte _sm_relationStateSize;

        #region membervariables

        private IContainer components;

        private ToolTip _ToolTip;

        /// <summary>
        /// Each Bit cache starts as Empty, meaning "not read yet"; the getter fills it from the
        /// user data or a default on first access.
        /// </summary>
        private Bit _sm_allowMultipleRelationData = Bit.Empty;

        private Bit _sm_showActionMenuItems = Bit.Empty;

        private Bit _sm_allowContainerInContainer = Bit.Empty;

        private Bit _sm_allowThreading = Bit.Empty;

        private ContextMenuStrip _ContextMenuStrip;

        private TabControlCALDARIX _tabControl;

        private Bit _sm_showObjektDeathDate = Bit.Empty;

        private Bit _sm_showObjektBirthDate = Bit.Empty;

        private Bit _sm_showObjektAge = Bit.Empty;

        private Bit _sm_showHypothesisDimensionPointOnContainer = Bit.Empty;

        private Bit _sm_showHypothesisDimensionPointOnObjekt = Bit.Empty;

        private Bit _sm_createCopyRelationOnPasteObjekt = Bit.Empty;

        private Bit _sm_showDataDimensionPointOnObjekts = Bit.Empty;

        private Bit _sm_showDataDimensionPointOnContainer = Bit.Empty;

        private Bit _sm_showResultsDimensionPointOnObjekts = Bit.Empty;

        private Bit _sm_showResultsDimensionPointOnContainer = Bit.Empty;

        private Bit _sm_showEventsDimensionPointOnObjekts = Bit.Empty;

        private Bit _sm_showEventsDimensionPointOnContainer = Bit.Empty;

        private Bit _sm_showEmotionalRelationsOnGenogram = Bit.Empty;

        /// <summary>
        /// Object currently being attached; setting it also switches the work state.
        /// </summary>
        private SM_Objekte _sm_attachingObjekt;

        /// <summary>
        /// Element under the mouse that carries the Overflow highlight.
        /// </summary>
        private SM_SocialMapElementDraft _sm_currentOverflowElement;

        /// <summary>
        /// Element shown with the Overlay highlight while a connection is being made.
        /// </summary>
        private SM_SocialMapElementDraft _sm_currentConnectingElement;

        /// <summary>
        /// NotSet means the delete option has not been read from the settings yet.
        /// </summary>
        private SM_AllowedDeleteOptions _sm_allowDeleteOption = SM_AllowedDeleteOptions.NotSet;

        /// <summary>
        /// Current selection; elements in it carry the Actived focus style until removed.
        /// </summary>
        private List<SM_SocialMapElementDraft> _sm_currentActivatedElements = new List<SM_SocialMapElementDraft>();

        /// <summary>
        /// Reset to 0 on every mouse down on a page.
        /// </summary>
        public int SM_ZeichnenStatus;

        /// <summary>
        /// Changed only through sm_workState, which raises sm_workStateChangend.
        /// </summary>
        private SM_WorkStates _sm_workState = SM_WorkStates.none;

        private SM_SocialMapPerspective2 _sm_socialmapPerspective;

        #endregion

        #region constructor / destructor / dispose

        /// <summary>
        /// InitializeComponent must run first because the tooltip configured below is created
        /// there.
        /// </summary>
        public SM_WorkArea()
        {
            this.InitializeComponent();
            // Two language resources are loaded, one for the work area and one for its genogram
            // texts.
            this.sm_addLanguageFile("SocialMap.Core.Controls.Maincontrols.SM_WorkArea.lang.xml");
            this.sm_addLanguageFile("SocialMap.Core.Controls.Maincontrols.SM_WorkArea.Genogram.lang.xml");
            // Tooltips stay up to 10000 ms, i.e. ten seconds, before they close.
            this._ToolTip.AutoPopDelay = 10000;
            // Marks the control as a container control for Windows Forms focus handling.
            this.SetStyle(ControlStyles.ContainerControl, true);
            this.sm_objektSilhouette = new SM_ObjektSilhouette();
        }

        #endregion

        #region perspective

        /// <summary>
        /// A null value is ignored so the current perspective is never cleared.
        /// </summary>
        public override SM_SocialMapPerspective2 sm_socialmapPerspective
        {
            get
            {
                return this._sm_socialmapPerspective;
            }
            set
            {
                // Each non-null assignment subscribes the data event handlers once more through
                // sm_addCoreEvents.
                if (value != null)
                {
                    this._sm_socialmapPerspective = value;
                    this.sm_addCoreEvents();
                }
            }
        }

        /// <summary>
        /// Null until a perspective is set; all the lazy setting getters check this before reading.
        /// </summary>
        public override SM_SocialMapPerspectiveData sm_perspectiveData
        {
            get
            {
                if (this.sm_socialmapPerspective != null)
                {
                    return this.sm_socialmapPerspective.sm_perspectiveData;
                }
                return null;
            }
        }

        [Browsable(true)]
        [DefaultValue((DotNetBarManager)null)]
        public DotNetBarManager sm_dotNetBarManager { get; set; }

        #endregion

        #region EventHandler

        /// <summary>
        /// The application controlling decides whether the menu may open; a false answer cancels
        /// the opening.
        /// </summary>
        private void EventHandler_ContextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            if (sender is ContextMenuStrip)
            {
                // Cancel is the inverse of the returned permission.
                e.Cancel = !this.sm_perspectiveData.sm_applicationControlling.sm_openingContextMenu(sender as ContextMenuStrip);
            }
        }

        /// <summary>
        /// Clones each selected object to the page stored in the clicked menu item's Tag.
        /// </summary>
        private void EventHandler_ToolStripMenuItem_CloneTo_Click(object sender, EventArgs e)
        {
            // Only items whose Tag is a page, as set by sm_extendsMenuItemAddTabpage, are handled.
            if (!(((sender as ToolStripMenuItem).Tag) is SM_SocialMapTabPageDraft))
            {
                return;
            }
            this._sm_currentActivatedElements.ForEach((SM_SocialMapElementDraft element) =>
            {
                // The exact type check skips null entries and subclasses of SM_Objekte.
                if (element != null && element.GetType() == typeof(SM_Objekte))
                {
                    (element as SM_Objekte).sm_cloneTo((sender as ToolStripMenuItem).Tag as SM_SocialMapTabPageDraft);
                }
            });
        }

        /// <summary>
        /// Forwards tab changes as sm_tabPageChanging, but only while a case is open.
        /// </summary>
        private void EventHandler_tabControl_SelectedTabChanging(object sender, SuperTabStripSelectedTabChangingEventArgs e)
        {
            if (this.sm_tabPageChanging != null && this.sm_isCaseOpen)
            {
                this.sm_tabPageChanging(this, new SM_WorkAreaTabChangedEventArgs(e.OldValue as SuperTabItem, e.NewValue as SuperTabItem));
            }
        }

        /// <summary>
        /// Raises sm_tabPageChanged after a change, but not in design mode, with no case open or
        /// when the selection is empty.
        /// </summary>
        private void EventHandler_tabControl_SelectedTabChanged(object sender, SuperTabStripSelectedTabChangedEventArgs e)
        {
            if (this.sm_tabControl.SelectedTab == null)
            {
                return;
            }
            if (!this.sm_isDesigneMode && this.sm_tabPageChanged != null && this.sm_isCaseOpen)
            {
                this.sm_tabPageChanged(this, new SM_WorkAreaTabChangedEventArgs(e.OldValue as SuperTabItem, e.NewValue as SuperTabItem));
            }
        }


        /// <summary>
        /// Page mouse down: resets the drawing status, hides any tooltip, opens the work area menu
        /// on right click and shows the click position.
        /// </summary>
        public void EventHandler_TabPage_MouseDown(object sender, MouseEventArgs e)
        {
            this.SM_ZeichnenStatus = 0;
            this.sm_hideToolTip();
            // Only the right button opens the menu; other buttons just update the status bar.
            if (e.Button == MouseButtons.Right)
            {
                this._ContextMenuStrip.Show(this._tabControl, e.Location);
            }
            this.SM_SetLocationLabel(e.Location);
        }

        /// <summary>
        /// The tab is never really closed: the event is always cancelled and the tab is hidden
        /// instead, so its page and objects remain.
        /// </summary>
        private void EventHandler_tabControl_TabItemClose(object sender, SuperTabStripTabItemCloseEventArgs e)
        {
            // Cancelling first keeps the tab even if the steps below return early.
            e.Cancel = true;
            if (!(e.Tab as SuperTabItemCALDARIX).CloseButtonVisible)
            {
                return;
            }
            // Hides both the tab item and its panel.
            this.sm_setTabVisibility(e.Tab.Name, false);
            // If the hidden tab was selected, the one to its left is selected; at index 0 the
            // selection stays.
            if (e.Tab == this._tabControl.SelectedTab)
            {
                this.sm_selectPreviousTabItem(this._tabControl.SelectedTab);
            }
        }

        /// <summary>
        /// Keeps the main page first and the genogram second: neither can be dragged, and no tab
        /// may be dropped before them.
        /// </summary>
        private void EventHandler_tabControl_TabMoving(object sender, SuperTabStripTabMovingEventArgs e)
        {
            // The main page tab itself cannot be moved.
            if (e.MoveTab == this.sm_workAreaTabPage.TabItem)
            {
                e.CanMove = false;
                return;
            }
            // Dropping in front of the main tab would push it off index 0.
            if (e.InsertTab == this.sm_workAreaTabPage.TabItem && e.InsertBefore)
            {
                e.CanMove = false;
                return;
            }
            // The genogram checks apply only once that page exists.
            if (this.sm_genoGramTabPage != null)
            {
                if (e.MoveTab == this.sm_genoGramTabPage.TabItem)
                {
                    e.CanMove = false;
                    return;
                }
                if (e.InsertTab == this.sm_genoGramTabPage.TabItem && e.InsertBefore)
                {
                    e.CanMove = false;
                    return;
                }
            }
        }

        /// <summary>
        /// Adds the current page's scroll offsets so the status bar shows content coordinates; e.g.
        /// mouse at (10, 20) with horizontal scroll 100 shows X 110, Y 20.
        /// </summary>
        private void EventHandler_MouseMove(object sender, MouseEventArgs e)
        {
            // Uses the selected page's scroll values, not those of the sender.
            this.SM_SetLocationLabel(new Point(e.Location.X + this.sm_currentTabPage.HorizontalScroll.Value, e.Location.Y + this.sm_currentTabPage.VerticalScroll.Value));
        }

        #endregion

        #region properties

        /// <summary>
        /// Lazily read setting; pattern repeated by the setting properties below.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool sm_allowMultipleRelationData
        {
            get
            {
                // Reads only while the cache is Empty and perspective data exists; otherwise the
                // cached value, or false while still Empty, is returned.
                if (this.sm_perspectiveData != null && this._sm_allowMultipleRelationData == Bit.Empty)
                {
                    bool tempisAllowed;
                    // The setting is stored per perspective of the window; if it cannot be read as
                    // bool, the compiled-in default is used.
                    if (this.sm_perspectiveData.sm_userData.sm_getAsBool(SM_SocialMapSettings.MultipleRelationData.ToString(), this.sm_window.sm_currentPerspective, out tempisAllowed))
                    {
                        this._sm_allowMultipleRelationData = (Bit)Convert.ToByte(tempisAllowed);
                    }
                    else
                    {
                        // The bool is stored as its byte value 0 or 1 cast to Bit.
                        this._sm_allowMultipleRelationData = (Bit)Convert.ToByte(SM_Variablen.DEFAULT_ALLOW_MULTIPLE_RELATION_DATA);
                    }
                }
                // Only Bit.True counts as true; an Empty cache reads as false.
                return this._sm_allowMultipleRelationData == Bit.True;
            }
        }


        /// <summary>
        /// Whether action menu items are shown; read once from the settings and cached.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool sm_showActionMenuItems
        {
            get
            {
                if (this.sm_perspectiveData != null && this._sm_showActionMenuItems == Bit.Empty)
                {
                    bool tempisAllowed;
                    if (this.sm_perspectiveData.sm_userData.sm_getAsBool(SM_SocialMapSettings.ShowActionMenuItems.ToString(), this.sm_window.sm_currentPerspective, out tempisAllowed))
                    {
                        this._sm_showActionMenuItems = (Bit)Convert.ToByte(tempisAllowed);
                    }
                    else
                    {
                        this._sm_showActionMenuItems = (Bit)Convert.ToByte(SM_Variablen.DEFAULT_SHOW_CONTAINERDATA_ON_TABPAGE_CLICK);
                    }
                }
                return this._sm_showActionMenuItems == Bit.True;
            }
            set
            {
                // The value itself is not stored here: on a change the cache is emptied and
                // sm_userSettingsChanged is raised, so the next read comes from the settings
                // again.
                if (this.sm_showActionMenuItems != value)
                {
                    this._sm_showActionMenuItems = Bit.Empty;
                    this.sm_onUserSettingsChanged(SM_SocialMapSettings.ShowActionMenuItems);
                }
            }
        }

        /// <summary>
        /// Whether containers may be placed inside containers; read from the settings once and
        /// cached.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool sm_allowContainerInContainer
        {
            get
            {
                if (this.sm_perspectiveData != null && this._sm_allowContainerInContainer == Bit.Empty)
                {
                    bool tempisAllowed = SM_Variablen.DEFAULT_ALLOW_CONTAINER_IN_CONTAINER;
                    this.sm_perspectiveData.sm_userData.sm_getAsBool(SM_SocialMapSettings.UseContainerInContainer.ToString(), this.sm_window.sm_currentPerspective, out tempisAllowed);
                    this._sm_allowContainerInContainer = (Bit)Convert.ToByte(tempisAllowed);
                }
                return this._sm_allowContainerInContainer == Bit.True;
            }
            set
            {
                if (this.sm_allowContainerInContainer != value)
                {
                    this._sm_allowContainerInContainer = Bit.Empty;
                    this.sm_onUserSettingsChanged(SM_SocialMapSettings.UseContainerInContainer);
                }
            }
        }

        /// <summary>
        /// Whether threading is allowed; read from the settings once and cached.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool sm_allowThreading
        {
            get
            {
                if (this.sm_perspectiveData != null && this._sm_allowThreading == Bit.Empty)
                {
                    //der wert ist noch nicht bekannt .. er muss aus den einst. geholt werden
                    bool tempisAllowed;
                    if (this.sm_perspectiveData.sm_userData.sm_getAsBool(SM_SocialMapSettings.AllowThreading.ToString(), this.sm_window.sm_currentPerspective, out tempisAllowed))
                    {
                        this._sm_allowThreading = (Bit)Convert.ToByte(tempisAllowed);
                    }
                    else
                    {
                        this._sm_allowThreading = (Bit)Convert.ToByte(SM_Variablen.DEFAULT_ALLOW_THREADING);
                    }
                }
                return this._sm_allowThreading == Bit.True;
            }
            // The assigned value is discarded; setting only empties the cache so the next read
            // goes to the settings.
            set
            {
                this._sm_allowThreading = Bit.Empty;
            }
        }

        /// <summary>
        /// Date format from the settings, with a fixed fallback string when no value can be read.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string sm_dateFormat
        {
            get
            {
                if (this.sm_perspectiveData != null && string.IsNullOrEmpty(this._sm_dateFormat))
                {
                    string wert;
                    // When the read fails, the fallback string is used and cached like a read
                    // value.
                    if (!this.sm_perspectiveData.sm_userData.sm_getAsString(SM_SocialMapSettings.DateFormat.ToString(), this.sm_window.sm_currentPerspective, out wert))
                    {
                        wert = "yyyy-mm";
                    }
                    this._sm_dateFormat = wert;
                }
                return this._sm_dateFormat;
            }
            // Setting any value clears the cache and announces a DateFormat change; the value is
            // not kept.
            set
            {
                this._sm_dateFormat = null;
                this.sm_onUserSettingsChanged(SM_SocialMapSettings.DateFormat);
            }
        }


        /// <summary>
        /// Size used for relation line states; 0 marks "not loaded".
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public byte sm_relationStateSize
        {
            get
            {
                // The out argument writes straight into the cache field.
                if (this.sm_perspectiveData != null && this._sm_relationStateSize == 0)
                {
                    //der wert ist noch nicht bekannt 
                    //er muss aus den einst. geholt werden (sonst bleibt der wert auf 0)
                    if (!this.sm_perspectiveData.sm_userData.sm_getAsByte(SM_SocialMapSettings.RelationLineStateSize.ToString(), this.sm_window.sm_currentPerspective, out this._sm_relationStateSize))
                    {
                        // Falls back to 25 when the settings hold no readable byte.
                        this._sm_relationStateSize = 25;
                    }
                }
                return this._sm_relationStateSize;
            }
            // Only a differing value empties the cache and raises the change event; the new value
            // is not stored.
            set
            {
                if (this._sm_relationStateSize != value)
                {
                    this._sm_relationStateSize = 0;
                    this.sm_onUserSettingsChanged(SM_SocialMapSettings.RelationLineStateSize);
                }
            }
        }

        /// <summary>
        /// Whether death dates are shown on objects; defaults to true when the setting is missing.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool sm_showObjektDeathDate
        {
            get
            {
                if (this.sm_perspectiveData != null && this._sm_showObjektDeathDate == Bit.Empty)
                {
                    bool tempisAllowed;
                    if (this.sm_perspectiveData.sm_userData.sm_getAsBool(SM_SocialMapSettings.ShowDeathDateOnObjekts.ToString(), this.sm_window.sm_currentPerspective, out tempisAllowed))
                    {
                        this._sm_showObjektDeathDate = (Bit)Convert.ToByte(tempisAllowed);
                    }
                    else
                    {
                        this._sm_showObjektDeathDate = (Bit)Convert.ToByte(true);
                    }
                }
                // Converts the cached byte back to bool instead of comparing with Bit.True.
                return Convert.ToBoolean((byte)this._sm_showObjektDeathDate);
            }
            set
            {
                this._sm_showObjektDeathDate = Bit.Empty;
            }
        }

        /// <summary>
        /// Whether birth dates are shown on objects; defaults to true when the setting is missing.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool sm_showObjektBirthDate
        {
            get
            {
                if (this.sm_perspectiveData != null && this._sm_showObjektBirthDate == Bit.Empty)
                {
                    bool tempisAllowed;
                    if (this.sm_perspectiveData.sm_userData.sm_getAsBool(SM_SocialMapSettings.ShowBirthdateOnObjekts.ToString(), this.sm_window.sm_currentPerspective, out tempisAllowed))
                    {
                        this._sm_showObjektBirthDate = (Bit)Convert.ToByte(tempisAllowed);
                    }
                    else
                    {
                        this._sm_showObjektBirthDate = (Bit)Convert.ToByte(true);
                    }
                }
                return Convert.ToBoolean((byte)this._sm_showObjektBirthDate);
            }
            set
            {
                this._sm_showObjektBirthDate = Bit.Empty;
            }
        }

        /// <summary>
        /// Whether the age is shown on objects; defaults to true when the setting is missing.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool sm_showObjektAge
        {
            get
            {
                if (this.sm_perspectiveData != null && this._sm_showObjektAge == Bit.Empty)
                {
                    bool tempisAllowed;
                    if (this.sm_perspectiveData.sm_userData.sm_getAsBool(SM_SocialMapSettings.ShowAgeOnObjekts.ToString(), this.sm_window.sm_currentPerspective, out tempisAllowed))
                    {
                        this._sm_showObjektAge = (Bit)Convert.ToByte(tempisAllowed);
                    }
                    else
                    {
                        this._sm_showObjektAge = (Bit)Convert.ToByte(true);
                    }
                }
                return Convert.ToBoolean((byte)this._sm_showObjektAge);
            }
            set
            {
                this._sm_showObjektAge = Bit.Empty;
            }
        }


        /// <summary>
        /// Whether hypothesis dimension points are shown on containers.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool sm_showHypothesisDimensionPointOnContainer
        {
            get
            {
                if (this.sm_perspectiveData != null && this._sm_showHypothesisDimensionPointOnContainer == Bit.Empty)
                {
                    bool tempisAllowed;
                    if (this.sm_perspectiveData.sm_userData.sm_getAsBool(SM_SocialMapSettings.ShowHypothesisDimensionPointOnContainer.ToString(), this.sm_window.sm_currentPerspective, out tempisAllowed))
                    {
                        this._sm_showHypothesisDimensionPointOnContainer = (Bit)Convert.ToByte(tempisAllowed);
                    }
                    else
                    {
                        // Without a stored setting, the point is shown only if the licence has the
                        // "DimensionPoint_" + element type module registered.
                        this._sm_showHypothesisDimensionPointOnContainer = (Bit)Convert.ToByte(this.sm_perspectiveData.sm_license.IsModuleRegistered("DimensionPoint_" + SM_ElementTypes.container_hypothesis.ToString()));
                    }
                }
                return Convert.ToBoolean((byte)this._sm_showHypothesisDimensionPointOnContainer);
            }
            // Only with that module registered is the cache emptied; without it the cached value
            // stays as it is.
            set
            {
                //hier wird geprüft ob eine lizenz gesetzt ist
                if (this.sm_perspectiveData.sm_license.IsModuleRegistered("DimensionPoint_" + SM_ElementTypes.container_hypothesis.ToString()))
                {
                    this._sm_showHypothesisDimensionPointOnContainer = Bit.Empty;
                }
            }
        }

        /// <summary>
        /// Same pattern as the container variant, for hypothesis points on objects.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool sm_showHypothesisDimensionPointOnObjekts
        {
            get
            {
                if (this.sm_perspectiveData != null && this._sm_showHypothesisDimensionPointOnObjekt == Bit.Empty)
                {
                    bool tempisAllowed;
                    if (this.sm_perspectiveData.sm_userData.sm_getAsBool(SM_SocialMapSettings.ShowHypothesisDimensionPointOnObjekts.ToString(), this.sm_window.sm_currentPerspective, out tempisAllowed))
                    {
                        this._sm_showHypothesisDimensionPointOnObjekt = (Bit)Convert.ToByte(tempisAllowed);
                    }
                    else
                    {
                        this._sm_showHypothesisDimensionPointOnObjekt = (Bit)Convert.ToByte(this.sm_perspectiveData.sm_license.IsModuleRegistered("DimensionPoint_" + SM_ElementTypes.objects_hypothesis.ToString()));
                    }
                }
                return Convert.ToBoolean((byte)this._sm_showHypothesisDimensionPointOnObjekt);
            }
            set
            {
                //hier wird geprüft ob eine lizenz gesetzt ist
                if (this.sm_perspectiveData.sm_license.IsModuleRegistered("DimensionPoint_" + SM_ElementTypes.objects_hypothesis.ToString()))
                {
                    this._sm_showHypothesisDimensionPointOnObjekt = Bit.Empty;
                }
            }
        }


        /// <summary>
        /// Whether pasting an object also copies its relations; defaults to false when the setting
        /// is missing.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool sm_createCopyRelationOnPasteObjekt
        {
            get
            {
                if (this.sm_perspectiveData != null && this._sm_createCopyRelationOnPasteObjekt == Bit.Empty)
                {
                    bool tempisAllowed;
                    if (this.sm_perspectiveData.sm_userData.sm_getAsBool(SM_SocialMapSettings.CreateCopyRelationOnPasteObjekt.ToString(), this.sm_window.sm_currentPerspective, out tempisAllowed))
                    {
                        this._sm_createCopyRelationOnPasteObjekt = (Bit)Convert.ToByte(tempisAllowed);
                    }
                    else
                    {
                        this._sm_createCopyRelationOnPasteObjekt = (Bit)Convert.ToByte(false);
                    }
                }
                return Convert.ToBoolean((byte)this._sm_createCopyRelationOnPasteObjekt);
            }
            set
            {
                this._sm_createCopyRelationOnPasteObjekt = Bit.Empty;
            }
        }

        /// <summary>
        /// Data dimension points on objects; defaults to the licence state of the matching module.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool sm_showDataDimensionPointOnObjekts
        {
            get
            {
                if (this.sm_perspectiveData != null && this._sm_showDataDimensionPointOnObjekts == Bit.Empty)
                {
                    bool tempisAllowed;
                    if (this.sm_perspectiveData.sm_userData.sm_getAsBool(SM_SocialMapSettings.ShowDataDimensionPointOnObjekts.ToString(), this.sm_window.sm_currentPerspective, out tempisAllowed))
                    {
                        this._sm_showDataDimensionPointOnObjekts = (Bit)Convert.ToByte(tempisAllowed);
                    }
                    else
                    {
                        this._sm_showDataDimensionPointOnObjekts = (Bit)Convert.ToByte(this.sm_perspectiveData.sm_license.IsModuleRegistered("DimensionPoint_" + SM_ElementTypes.objects_data.ToString()));
                    }
                }
                return Convert.ToBoolean((byte)this._sm_showDataDimensionPointOnObjekts);
            }
            set
            {
                //hier wird geprüft ob eine lizenz gesetzt ist
                if (this.sm_perspectiveData.sm_license.IsModuleRegistered("DimensionPoint_" + SM_ElementTypes.objects_data.ToString()))
                {
                    this._sm_showDataDimensionPointOnObjekts = Bit.Empty;
                }
            }
        }


        /// <summary>
        /// Data dimension points on containers; defaults to the licence state of the matching
        /// module.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool sm_showDataDimensionPointOnContainer
        {
            get
            {
                if (this.sm_perspectiveData != null && this._sm_showDataDimensionPointOnContainer == Bit.Empty)
                {
                    bool tempisAllowed;
                    if (this.sm_perspectiveData.sm_userData.sm_getAsBool(SM_SocialMapSettings.ShowDataDimensionPointOnContainer.ToString(), this.sm_window.sm_currentPerspective, out tempisAllowed))
                    {
                        this._sm_showDataDimensionPointOnContainer = (Bit)Convert.ToByte(tempisAllowed);
                    }
                    else
                    {
                        this._sm_showDataDimensionPointOnContainer = (Bit)Convert.ToByte(this.sm_perspectiveData.sm_license.IsModuleRegistered("DimensionPoint_" + SM_ElementTypes.container_data.ToString()));
                    }
                }
                return Convert.ToBoolean((byte)this._sm_showDataDimensionPointOnContainer);
            }
            set
            {
                //hier wird geprüft ob eine lizenz gesetzt ist
                if (this.sm_perspectiveData.sm_license.IsModuleRegistered("DimensionPoint_" + SM_ElementTypes.container_data.ToString()))
                {
                    this._sm_showDataDimensionPointOnContainer = Bit.Empty;
                }
            }
        }


        /// <summary>
        /// Result dimension points on objects; defaults to the licence state of the matching
        /// module.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool sm_showResultsDimensionPointOnObjekts
        {
            get
            {
                if (this.sm_perspectiveData != null && this._sm_showResultsDimensionPointOnObjekts == Bit.Empty)
                {
                    bool tempisAllowed;
                    if (this.sm_perspectiveData.sm_userData.sm_getAsBool(SM_SocialMapSettings.ShowResultsDimensionPointOnObjekts.ToString(), this.sm_window.sm_currentPerspective, out tempisAllowed))
                    {
                        this._sm_showResultsDimensionPointOnObjekts = (Bit)Convert.ToByte(tempisAllowed);
                    }
                    else
                    {
                        this._sm_showResultsDimensionPointOnObjekts = (Bit)Convert.ToByte(this.sm_perspectiveData.sm_license.IsModuleRegistered("DimensionPoint_" + SM_ElementTypes.objects_results.ToString()));
                    }
                }
                return Convert.ToBoolean((byte)this._sm_showResultsDimensionPointOnObjekts);
            }
            set
            {
                //hier wird geprüft ob eine lizenz gesetzt ist
                if (this.sm_perspectiveData.sm_license.IsModuleRegistered("DimensionPoint_" + SM_ElementTypes.objects_results.ToString()))
                {
                    this._sm_showResultsDimensionPointOnObjekts = Bit.Empty;
                }
            }
        }


        /// <summary>
        /// Result dimension points on containers; defaults to the licence state of the matching
        /// module.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool sm_showResultsDimensionPointOnContainer
        {
            get
            {
                if (this.sm_perspectiveData != null && this._sm_showResultsDimensionPointOnContainer == Bit.Empty)
                {
                    bool tempisAllowed;
                    if (this.sm_perspectiveData.sm_userData.sm_getAsBool(SM_SocialMapSettings.ShowResultsDimensionPointOnContainer.ToString(), this.sm_window.sm_currentPerspective, out tempisAllowed))
                    {
                        this._sm_showResultsDimensionPointOnContainer = (Bit)Convert.ToByte(tempisAllowed);
                    }
                    else
                    {
                        this._sm_showResultsDimensionPointOnContainer = (Bit)Convert.ToByte(this.sm_perspectiveData.sm_license.IsModuleRegistered("DimensionPoint_" + SM_ElementTypes.container_results.ToString()));
                    }
                }
                return Convert.ToBoolean((byte)this._sm_showResultsDimensionPointOnContainer);
            }
            set
            {
                //hier wird geprüft ob eine lizenz gesetzt ist
                if (this.sm_perspectiveData.sm_license.IsModuleRegistered("DimensionPoint_" + SM_ElementTypes.container_results.ToString()))
                {
                    this._sm_showResultsDimensionPointOnContainer = Bit.Empty;
                }
            }
        }


        /// <summary>
        /// Event dimension points on objects; defaults to the licence state of the matching module.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool sm_showEventsDimensionPointOnObjekts
        {
            get
            {
                if (this.sm_perspectiveData != null && this._sm_showEventsDimensionPointOnObjekts == Bit.Empty)
                {
                    bool tempisAllowed;
                    if (this.sm_perspectiveData.sm_userData.sm_getAsBool(SM_SocialMapSettings.ShowEventsDimensionPointOnObjekts.ToString(), this.sm_window.sm_currentPerspective, out tempisAllowed))
                    {
                        this._sm_showEventsDimensionPointOnObjekts = (Bit)Convert.ToByte(tempisAllowed);
                    }
                    else
                    {
                        this._sm_showEventsDimensionPointOnObjekts = (Bit)Convert.ToByte(this.sm_perspectiveData.sm_license.IsModuleRegistered("DimensionPoint_" + SM_ElementTypes.objects_events.ToString()));
                    }
                }
                return Convert.ToBoolean((byte)this._sm_showEventsDimensionPointOnObjekts);
            }
            set
            {
                //hier wird geprüft ob eine lizenz gesetzt ist
                if (this.sm_perspectiveData.sm_license.IsModuleRegistered("DimensionPoint_" + SM_ElementTypes.objects_events.ToString()))
                {
                    this._sm_showEventsDimensionPointOnObjekts = Bit.Empty;
                }
            }
        }


        /// <summary>
        /// Event dimension points on containers; defaults to the licence state of the matching
        /// module.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool sm_showEventsDimensionPointOnContainer
        {
            get
            {
                if (this.sm_perspectiveData != null && this._sm_showEventsDimensionPointOnContainer == Bit.Empty)
                {
                    bool tempisAllowed;
                    if (this.sm_perspectiveData.sm_userData.sm_getAsBool(SM_SocialMapSettings.ShowEventsDimensionPointOnContainer.ToString(), this.sm_window.sm_currentPerspective, out tempisAllowed))
                    {
                        this._sm_showEventsDimensionPointOnContainer = (Bit)Convert.ToByte(tempisAllowed);
                    }
                    else
                    {
                        this._sm_showEventsDimensionPointOnContainer = (Bit)Convert.ToByte(this.sm_perspectiveData.sm_license.IsModuleRegistered("DimensionPoint_" + SM_ElementTypes.container_events.ToString()));
                    }
                }
                return Convert.ToBoolean((byte)this._sm_showEventsDimensionPointOnContainer);
            }
            set
            {
                //hier wird geprüft ob eine lizenz gesetzt ist
                if (this.sm_perspectiveData.sm_license.IsModuleRegistered("DimensionPoint_" + SM_ElementTypes.container_events.ToString()))
                {
                    this._sm_showEventsDimensionPointOnContainer = Bit.Empty;
                }
            }
        }


        /// <summary>
        /// Whether emotional relations appear on the genogram; defaults to true when the setting is
        /// missing.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool sm_showEmotionalRelationsOnGenogram
        {
            get
            {
                if (this.sm_perspectiveData != null && this._sm_showEmotionalRelationsOnGenogram == Bit.Empty)
                {
                    bool tempisAllowed;
                    if (this.sm_perspectiveData.sm_userData.sm_getAsBool(SM_SocialMapSettings.ShowEmotionalRelationOnGenogram.ToString(), this.sm_window.sm_currentPerspective, out tempisAllowed))
                    {
                        this._sm_showEmotionalRelationsOnGenogram = (Bit)Convert.ToByte(tempisAllowed);
                    }
                    else
                    {
                        this._sm_showEmotionalRelationsOnGenogram = (Bit)Convert.ToByte(true);
                    }
                }
                return Convert.ToBoolean((byte)this._sm_showEmotionalRelationsOnGenogram);
            }
            set
            {
                this._sm_showEmotionalRelationsOnGenogram = Bit.Empty;
            }
        }

        /// <summary>
        /// Delete option from the settings; NotSet marks "not loaded".
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SM_AllowedDeleteOptions sm_allowedDeleteOption
        {
            get
            {
                if (this.sm_perspectiveData != null && this._sm_allowDeleteOption == SM_AllowedDeleteOptions.NotSet)
                {
                    string opt;
                    // The stored string must name a defined member of SM_AllowedDeleteOptions;
                    // anything else uses SM_Defaults.DEFAULT_ALLOWED_DELETE_OPTION.
                    if (this.sm_perspectiveData.sm_userData.sm_getAsString(SM_SocialMapSettings.ElementDeleteOption.ToString(), this.sm_window.sm_currentPerspective, out opt) && Enum.IsDefined(typeof(SM_AllowedDeleteOptions), opt))
                    {
                        this._sm_allowDeleteOption = (SM_AllowedDeleteOptions)Enum.Parse(typeof(SM_AllowedDeleteOptions), opt, true);
                    }
                    else
                    {
                        this._sm_allowDeleteOption = SM_Defaults.DEFAULT_ALLOWED_DELETE_OPTION;
                    }
                }
                return this._sm_allowDeleteOption;
            }
            set
            {
                this._sm_allowDeleteOption = SM_AllowedDeleteOptions.NotSet;
            }
        }

        /// <summary>
        /// Direct access to the inner tab control.
        /// </summary>
        [Category("SocialMap")]
        [Browsable(true)]
        public TabControlCALDARIX sm_tabControl
        {
            get
            {
                return this._tabControl;
            }
        }

        [Browsable(true)]
        [Category("SocialMap")]
        public SM_PropertyWindow sm_propertyWindow { get; set; }

        [Category("SocialMap")]
        [Browsable(true)]
        public SM_ObjectExplorer sm_objectExplorer { get; set; }

        [DefaultValue(false)]
        public bool sm_created { get; private set; }

        [DefaultValue((SM_CaseModel)null)]
        public SM_CaseModel sm_caseController { get; set; }

        [DefaultValue((SM_HistoryModel)null)]
        public SM_HistoryModel sm_historyController { get; set; }

        [DefaultValue((CommandManagerCALDARIX)null)]
        public CommandManagerCALDARIX sm_commandManager { get; set; }

        #endregion

        #region dispose

        /// <summary>
        /// Disposes the designer container, which owns the tooltip, tab control and context menu.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region component designer generated code

        /// <summary>
        ///     Required method for Designer support - do not modify
        ///     the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._ToolTip = new ToolTip(this.components);
            this._tabControl = new TabControlCALDARIX(this.components);
            this._ContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this._tabControl)).BeginInit();
            this.SuspendLayout();
            // 
            // _tabControl
            // 
            this._tabControl.AllowDrop = true;
            this._tabControl.CloseButtonOnTabsVisible = true;
            // 
            // 
            // 
            this._tabControl.ControlBox.CloseBox.Name = "CloseBox";
            this._tabControl.ControlBox.CloseBox.Visible = true;
            // 
            // 
            // 
            this._tabControl.ControlBox.MenuBox.Name = "";
            this._tabControl.ControlBox.Name = "";
            this._tabControl.ControlBox.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this._tabControl.ControlBox.MenuBox,
            this._tabControl.ControlBox.CloseBox});
            this._tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tabControl.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this._tabControl.Location = new System.Drawing.Point(0, 0);
            this._tabControl.Margin = new System.Windows.Forms.Padding(0);
            this._tabControl.Name = "_tabControl";
            this._tabControl.ReorderTabsEnabled = true;
            this._tabControl.SelectedTabFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this._tabControl.SelectedTabIndex = -1;
            this._tabControl.Size = new System.Drawing.Size(700, 500);
            this._tabControl.TabFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this._tabControl.TabHorizontalSpacing = 2;
            this._tabControl.TabIndex = 0;
            this._tabControl.TabStyle = DevComponents.DotNetBar.eSuperTabStyle.OneNote2007;
            this._tabControl.TabVerticalSpacing = 2;
            this._tabControl.TabItemClose += new System.EventHandler<DevComponents.DotNetBar.SuperTabStripTabItemCloseEventArgs>(this.EventHandler_tabControl_TabItemClose);
            this._tabControl.TabMoving += new System.EventHandler<DevComponents.DotNetBar.SuperTabStripTabMovingEventArgs>(this.EventHandler_tabControl_TabMoving);
            this._tabControl.SelectedTabChanging += new System.EventHandler<DevComponents.DotNetBar.SuperTabStripSelectedTabChangingEventArgs>(this.EventHandler_tabControl_SelectedTabChanging);
            this._tabControl.SelectedTabChanged += new System.EventHandler<DevComponents.DotNetBar.SuperTabStripSelectedTabChangedEventArgs>(this.EventHandler_tabControl_SelectedTabChanged);
            // 
            // _ContextMenuStrip
            // 
            this._ContextMenuStrip.Name = "contextMenuStrip1";
            this._ContextMenuStrip.ShowCheckMargin = true;
            this._ContextMenuStrip.Size = new System.Drawing.Size(83, 4);
            this._ContextMenuStrip.Text = "actioncontextmenu";
            this._ContextMenuStrip.Opening += new CancelEventHandler(this.EventHandler_ContextMenuStrip_Opening);
            // 
            // SM_WorkArea
            // 
            this.Controls.Add(this._tabControl);
            this.Name = "SM_WorkArea";
            this.Size = new System.Drawing.Size(700, 500);
            ((System.ComponentModel.ISupportInitialize)(this._tabControl)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        #region objektsilhouette

        /// <summary>
        /// Floating outline that follows an object being dragged; recreated on demand if disposed.
        /// </summary>
        public SM_ObjektSilhouette sm_objektSilhouette { get; set; }

        /// <summary>
        /// Shows the outline for an object at a location; does nothing while the user has aborted
        /// the drag.
        /// </summary>
        public void sm_showObjektSilhouette(SM_Objekte objekt, Point location)
        {
            // A missing or disposed outline is replaced before use.
            if (this.sm_objektSilhouette == null || this.sm_objektSilhouette.IsDisposed)
            {
                this.sm_objektSilhouette = new SM_ObjektSilhouette();
            }
            // Once aborted, it stays suppressed until sm_resetObjektSilhouette clears the flag.
            if (this.sm_objektSilhouette.sm_userAbort)
            {
                return;
            }
            // The object is assigned and the outline shown only when it is hidden, so the object
            // cannot change mid-drag.
            if (!this.sm_objektSilhouette.Visible)
            {
                this.sm_objektSilhouette.sm_parentObjekt = objekt;
                this.sm_objektSilhouette.sm_show();
            }
            // On a move the status text is refreshed and the outline repositioned and repainted at
            // once.
            if (this.sm_objektSilhouette.Location != location)
            {
                this.SM_SetInformationLabel(this.sm_objektSilhouette);
                this.sm_objektSilhouette.Location = location;
                this.sm_objektSilhouette.Update();
            }
        }

        /// <summary>
        /// Readies the outline for the next drag: clears the abort flag, the object and the
        /// position.
        /// </summary>
        public void sm_resetObjektSilhouette()
        {
            if (this.sm_objektSilhouette != null && !this.sm_objektSilhouette.IsDisposed)
            {
                this.sm_objektSilhouette.sm_userAbort = false;
                this.sm_objektSilhouette.sm_parentObjekt = null;
                this.sm_objektSilhouette.Location = Point.Empty;
            }
        }

        /// <summary>
        /// Hides the outline but keeps the instance for reuse.
        /// </summary>
        public void sm_hideObjektSilhouette()
        {
            if (this.sm_objektSilhouette != null)
            {
                this.sm_objektSilhouette.sm_hide();
            }
        }

        #endregion

        #region selectable elements methods

        /// <summary>
        /// Moves the selection by the difference of two points, e.g. from (10, 10) to (15, 8) by
        /// (5, -2).
        /// </summary>
        public void sm_moveSelectedObjekts(Point locationbefor, Point locationafter)
        {
            int additionX = locationafter.X - locationbefor.X;
            int additionY = locationafter.Y - locationbefor.Y;

            this.sm_moveSelectedObjekts(additionX, additionY);
        }

        /// <summary>
        /// Moves every live selected object by the given offset.
        /// </summary>
        public void sm_moveSelectedObjekts(int additionX, int additionY)
        {
            // A zero offset returns at once without touching the selection.
            if (additionX == 0 && additionY == 0)
            {
                return;
            }

            for (int i = 0; i < this._sm_currentActivatedElements.Count; i++)
            {
                //nur lebendige objekte erlauben
                if (!SM_SocialMapElementDraft.sm_isAlive(this._sm_currentActivatedElements[i]))
                {
                    // Dead entries are removed from the selection in place; decrementing i keeps
                    // the next entry from being skipped.
                    this._sm_currentActivatedElements.RemoveAt(i);
                    i--;
                    continue;
                }
                // Only exact SM_Objekte elements move; other selected elements stay where they
                // are.
                if (this._sm_currentActivatedElements[i] != null &&
                             this._sm_currentActivatedElements[i].GetType() == typeof(SM_Objekte))
                {
                    (this._sm_currentActivatedElements[i] as SM_Objekte).sm_moveMe(additionX, additionY);
                    // Repaints after each object so the move is visible while it happens.
                    this.Update();
                }
            }
        }

        /// <summary>
        /// True only with two or more selected elements.
        /// </summary>
        public bool sm_isMultiSelected { get { if (this._sm_currentActivatedElements != null) { return this._sm_currentActivatedElements.Count > 1; } return false; } }

        /// <summary>
        /// Object being attached; setting it switches the work state to anheften, and clearing it
        /// switches back to move.
        /// </summary>
        [Category("SocialMap")]
        [Browsable(true)]
        [DefaultValue((SM_Objekte)null)]
        public SM_Objekte sm_attachingObjekt
        {
            get
            {
                return this._sm_attachingObjekt;
            }
            set
            {
                // Equal values change nothing and raise no work state event.
                if (this._sm_attachingObjekt != value)
                {
                    if (value == null)
                    {
                        this.sm_workState = SM_WorkStates.move;
                    }
                    else
                    {
                        this.sm_workState = SM_WorkStates.anheften;
                    }
                    this._sm_attachingObjekt = value;
                }
            }
        }

        /// <summary>
        /// Hover highlight: at most one element has the Overflow style at a time.
        /// </summary>
        [Category("SocialMap")]
        [Browsable(false)]
        [DefaultValue((SM_SocialMapElementDraft)null)]
        public SM_SocialMapElementDraft sm_currentOverflowElement
        {
            get
            {
                return this._sm_currentOverflowElement;
            }
            set
            {
                if (this._sm_currentOverflowElement != value)
                {
                    // The previous element is reset only if it still shows Overflow, so a
                    // selection or overlay style it got meanwhile is kept.
                    if (this._sm_currentOverflowElement != null &&
                        this._sm_currentOverflowElement.sm_focusStyle ==
                        SM_BackGroundDrawState.Overflow)
                    {
                        if (SM_SocialMapElementDraft.sm_isAlive(this._sm_currentOverflowElement))
                        {
                            this._sm_currentOverflowElement.sm_focusStyle = SM_BackGroundDrawState.None;
                        }
                        else
                        {
                            this._sm_currentOverflowElement = null;
                        }
                    }
                    this._sm_currentOverflowElement = value;
                    // The new element is highlighted only if it has no other focus style; a dead
                    // element is dropped instead.
                    if (this._sm_currentOverflowElement != null &&
                        this._sm_currentOverflowElement.sm_focusStyle == SM_BackGroundDrawState.None)
                    {
                        if (SM_SocialMapElementDraft.sm_isAlive(this._sm_currentOverflowElement))
                        {
                            this._sm_currentOverflowElement.sm_focusStyle = SM_BackGroundDrawState.Overflow;
                        }
                        else
                        {
                            this._sm_currentOverflowElement = null;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Element marked as a connection target; the old one loses its style and the new one gets
        /// Overlay.
        /// </summary>
        [Category("SocialMap")]
        [Browsable(false)]
        [DefaultValue((SM_SocialMapElementDraft)null)]
        public SM_SocialMapElementDraft sm_currentConnectingElement
        {
            get
            {
                return this._sm_currentConnectingElement;
            }
            set
            {
                if (this._sm_currentConnectingElement != value)
                {
                    if (this._sm_currentConnectingElement != null)
                    {
                        this._sm_currentConnectingElement.sm_focusStyle = SM_BackGroundDrawState.None;
                    }
                    this._sm_currentConnectingElement = value;
                    if (this._sm_currentConnectingElement != null)
                    {
                        this._sm_currentConnectingElement.sm_focusStyle = SM_BackGroundDrawState.Overlay;
                    }
                }
            }
        }

        /// <summary>
        /// The live selection list, not a copy; changes made by callers bypass the focus style
        /// handling.
        /// </summary>
        public List<SM_SocialMapElementDraft> sm_currentActivatedElements
        {
            get
            {
                return this._sm_currentActivatedElements;
            }
        }

        /// <summary>
        /// Reference check against the selection list.
        /// </summary>
        public bool sm_containsActivedElement(SM_SocialMapElementDraft ActivatedElement)
        {
            return this._sm_currentActivatedElements.Contains(ActivatedElement);
        }

        /// <summary>
        ///     fügt einen aktiven Zeichenbereich (bsp. ein Objekt) hinzu
        /// </summary>
        private void sm_addActivatedElement(SM_SocialMapElementDraft ActivatedElement)
        {
            // The list is recreated if it was set to null.
            if (this._sm_currentActivatedElements == null)
            {
                this._sm_currentActivatedElements = new List<SM_SocialMapElementDraft>();
            }
            // Duplicates are ignored, so an element is in the list and marked Actived at most
            // once.
            if (!this._sm_currentActivatedElements.Contains(ActivatedElement))
            {
                this._sm_currentActivatedElements.Add(ActivatedElement);
                ActivatedElement.sm_focusStyle = SM_BackGroundDrawState.Actived;
            }
        }

        /// <summary>
        ///     entfernt einen aktiven Zeichenbereich (bsp. ein objekt) aus der stack
        /// </summary>
        public void sm_removeActivatedElement(SM_SocialMapElementDraft ActivatedElement)
        {
            // Removes one element from the selection; its focus style is reset only if it is still
            // alive.
            if (this._sm_currentActivatedElements == null)
            {
                return;
            }
            if (this._sm_currentActivatedElements.Contains(ActivatedElement))
            {
                this._sm_currentActivatedElements.Remove(ActivatedElement);
                // Dead elements are just dropped from the list.
                if (SM_SocialMapElementDraft.sm_isAlive(ActivatedElement))
                {
                    ActivatedElement.sm_focusStyle = SM_BackGroundDrawState.None;
                }
            }
        }

        /// <summary>
        /// Empties the whole selection.
        /// </summary>
        public void sm_removeActivatedElement()
        {
            if (this._sm_currentActivatedElements != null)
            {
                // Always works on index 0; each pass removes that entry, so the loop ends when the
                // list is empty.
                for (int i = 0; i < this._sm_currentActivatedElements.Count;)
                {
                    if (!SM_SocialMapElementDraft.sm_isAlive(this._sm_currentActivatedElements[0]))
                    {
                        this._sm_currentActivatedElements.RemoveAt(0);
                    }
                    else
                    {
                        this.sm_removeActivatedElement(this._sm_currentActivatedElements[0]);
                    }
                }
            }
        }

        /// <summary>
        ///     fügt einen aktiven Zeichenbereich (bsp. ein objekt) hinzu
        /// </summary>
        public void sm_addActivatedElement(SM_SocialMapElementDraft ActivatedElement, bool MultiSelect)
        {
            // Without multi-select the whole selection is replaced by this element.
            if (!MultiSelect)
            {
                //ist etwas gesetzt ?
                if (this._sm_currentActivatedElements != null && this._sm_currentActivatedElements.Count > 0)
                {
                    // Removing index 0 repeatedly clears the list and resets each element's style.
                    for (int i = 0; i < this._sm_currentActivatedElements.Count;)
                    {
                        this.sm_removeActivatedElement(this._sm_currentActivatedElements[0]);
                    }
                }
                this.sm_addActivatedElement(ActivatedElement);
            }
            else if (ActivatedElement != null && ActivatedElement.sm_isElementTyp_MultiSelectable)
            {
                // With multi-select only elements whose type allows it are added; others are
                // ignored and the selection stays.
                this.sm_addActivatedElement(ActivatedElement);
            }
        }

        #endregion

        #region events

        /// <summary>
        /// Raised after the selected tab changed, only while a case is open.
        /// </summary>
        [Category("SocialMap")]
        [Browsable(true)]
        public event EventHandler<SM_WorkAreaTabChangedEventArgs> sm_tabPageChanged;

        [Category("SocialMap")]
        [Browsable(true)]
        public event EventHandler<SM_WorkAreaTabChangedEventArgs> sm_tabPageChanging;

        /// <summary>
        ///     dieses Event tritt auf wenn der Modus im Arbeitsbereich geändert wird
        /// </summary>
        [Browsable(true)]
        [Category("SocialMap")]
        [Description("Der modus im arbeitsbereich wurde geändert")]
        public event EventHandler sm_workStateChangend;

        /// <summary>
        /// Raised by the sm_workState setter on every real change.
        /// </summary>
        protected virtual void sm_onWorkStateChangend()
        {
            if (this.sm_workStateChangend != null)
            {
                this.sm_workStateChangend(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Assigning the same state raises no event.
        /// </summary>
        [Category("SocialMap")]
        [DefaultValue(SM_WorkStates.none)]
        [Browsable(true)]
        public SM_WorkStates sm_workState
        {
            get
            {
                return this._sm_workState;
            }
            set
            {
                if (this._sm_workState != value)
                {
                    this._sm_workState = value;
                    this.sm_onWorkStateChangend();
                }
            }
        }

        /// <summary>
        /// Raised by the setting setters and sm_onUserSettingsChanged with the setting that
        /// changed.
        /// </summary>
        [Category("SocialMap")]
        [Browsable(true)]
        [Description("eine einstellung wurde vom benutzer geändert")]
        public event SM_UserSettingChanged sm_userSettingsChanged;

        [Browsable(true)]
        [Category("SocialMap")]
        [Description("Ein Eigenschaftenfenter wurde erzeugt")]
        public event SM_PropertyWindowCreated sm_propertyWindowCreated;

        /// <summary>
        /// Handlers are forwarded to the inner tab strip's mouse click event, so the sender is the
        /// tab control.
        /// </summary>
        public event EventHandler<MouseEventArgs> sm_tabControlClick
        {
            add
            {
                this._tabControl.TabStripMouseClick += value;
            }
            remove
            {
                this._tabControl.TabStripMouseClick -= value;
            }
        }

        /// <summary>
        /// Raises sm_propertyWindowCreated with the new window as sender.
        /// </summary>
        public void sm_raisePropertyWindowCreated(SM_PropertyWindow sender)
        {
            if (this.sm_propertyWindowCreated != null)
            {
                this.sm_propertyWindowCreated(sender, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Announces a changed setting; does nothing without subscribers.
        /// </summary>
        public void sm_onUserSettingsChanged(SM_SocialMapSettings setting)
        {
            if (this.sm_userSettingsChanged != null)
            {
                this.sm_userSettingsChanged(setting);
            }
        }

        #endregion

        #region methods

        /// <summary>
        /// Fills the dropdown of data.sm_baseItem with one entry per page and returns how many
        /// enabled entries were made visible; returns -1 without a base item.
        /// </summary>
        public int sm_extendsMenuItemAddTabpage(SM_ControllerExtendsMenuItemsAddTabPage data)
        {
            if (data.sm_baseItem == null)
            {
                return -1;
            }

            // Pages come from the tab control's child controls, in that order.
            List<SM_SocialMapTabPageDraft> tabpages = this.sm_tabpages;

            //alle vorhandenen menuItems im menu ausblenden
            //da hier array index benutzt wird funktioniert hier auch kein foreach
            for (int j = 0; j < data.sm_baseItem.DropDownItems.Count; j++)
            {
                //nur das Item ausblenden .. es wird nicht entfernt
                data.sm_baseItem.DropDownItems[j].Visible = false;
            }

            // Counts only entries that end up visible and enabled.
            int addedItems = 0;

            ToolStripMenuItem besucherItem = null;

            // The genogram and main page may each be left out by parameter; other pages are shown
            // only if sm_showInVisibleTabPages is set or their stored visibility is true.
            for (int i = 0; i < tabpages.Count; i++)
            {
                //das genogramm nur in das menu aufnehmen .. wenn entsprechende param. daür gesetzt sind.
                if ((tabpages[i] is SM_GenoGramTabPage && !data.sm_includeGenogramObjekts))
                {
                    continue;
                }

                //Den Arbeitsbereich nur anzeigen wenn dies von den Parametern nicht ausgeschlossen wurde
                if (tabpages[i] == this.sm_workAreaTabPage && !data.sm_includeMainAreaObjekts)
                {
                    continue;
                }

                //die arbeitsfläche und das genogramm immer einfügen
                if (!(
                       tabpages[i] is SM_GenoGramTabPage
                    || tabpages[i] is SM_WorkAreaTabPage

                    //bei showInVisibleTabPags sollen auch die 
                    //unsichtbaren tabpages angezeigt werden
                    || data.sm_showInVisibleTabPages
                    || this.sm_perspectiveData.sm_objektsData.sm_getVisiblity(tabpages[i].sm_guid)))
                {
                    // A page is kept if it is the genogram or main page, if
                    // sm_showInVisibleTabPages is true, or if its stored visibility is true. So
                    // without sm_showInVisibleTabPages, hidden container pages are left out.
                    continue;
                }

                //ist das Item vorhanden wenn ja den Namen in der Text-Eigenschaft speichern
                //der Control-Name ist schließlich die guid der casetabpages
                if (!data.sm_baseItem.DropDownItems.ContainsKey(tabpages[i].Name))
                {
                    //existiert noch nicht wird hinzugefügt
                    //die Control-Namen des BaseItems und des neuen MenuItems müssen übereinstimmen
                    besucherItem = new ToolStripMenuItem();

                    // The entry is keyed by the page name, so the next call finds and reuses it
                    // via ContainsKey.
                    besucherItem.Name = tabpages[i].Name;

                    // The caller's click handler is attached only when a new entry is created, so
                    // reused entries are not subscribed twice.
                    if (data.sm_eventHandler != null)
                    {
                        besucherItem.Click += data.sm_eventHandler;
                    }

                    //nur verwenden wenn von der tabpage möglich 
                    if (tabpages[i].TabItem != null && tabpages[i].TabItem.Image.PixelFormat != PixelFormat.Undefined)
                    {
                        // Only images with a defined pixel format are copied from the tab item.
                        besucherItem.Image = tabpages[i].TabItem.Image;
                    }

                    besucherItem.Visible = true;

                    //die tabpage als tag abspeichern ..so lässt sich der anzuzeigende tabpage
                    //nach der anklicken der besucherItems schnell ermitteln
                    besucherItem.Tag = tabpages[i];

                    data.sm_baseItem.DropDownItems.Add(besucherItem);
                }
                else
                {
                    // Reused entries were hidden at the start and are made visible again below.
                    besucherItem = data.sm_baseItem.DropDownItems[tabpages[i].Name] as ToolStripMenuItem;
                }
                //den text neu setzen
                if (besucherItem != null)
                {
                    // Text is refreshed on every call so renamed pages show their current name.
                    besucherItem.Visible = true;
                    besucherItem.Text = tabpages[i].Text;
                    besucherItem.ToolTipText = besucherItem.Text;
                    // Entries disabled elsewhere stay visible but are not counted.
                    if (besucherItem.Enabled)
                    {
                        addedItems++;
                    }
                }
            }
            besucherItem = null;
            tabpages = null;
            return addedItems;
        }

        /// <summary>
        ///     zeigt an was der tooltip enthalten soll
        /// </summary>
        public void sm_showToolTip(SM_GenerationLine genline)
        {
            // Uses the generation line's own text as tooltip, with a localized title, and copies
            // it to its labels and picture boxes.
            string tt = genline.Text;
            this._ToolTip.ToolTipTitle = this.sm_language.SM_GetText("generation","words");
            this._ToolTip.ToolTipIcon = ToolTipIcon.Info;
            this._ToolTip.SetToolTip(genline, tt);

            this.sm_setToolTipOnChildsControls(genline, tt);
        }

        /// <summary>
        /// Copies the tooltip of one element onto another control and its label and picture box
        /// children.
        /// </summary>
        public void sm_toolTipShow(SM_SocialMapElementDraft BaseControl, Control GetSameToolTipControl)
        {
            string tt = this._ToolTip.GetToolTip(BaseControl);
            this._ToolTip.SetToolTip(GetSameToolTipControl, tt);
            this.sm_setToolTipOnChildsControls(GetSameToolTipControl, tt);
        }

        /// <summary>
        /// Applies the same tooltip to direct children of exactly type Label or PictureBox, so
        /// hovering them shows the parent's text; deeper children are not visited.
        /// </summary>
        public void sm_setToolTipOnChildsControls(Control BaseControl, string tooltip)
        {
            //dies dürfen nur labels und pictureboxen sein

            if (!EveryDayFunctions.isAlive(BaseControl))
            {
                return;
            }

            // Dead base controls are skipped by the check above; only one level of children is
            // handled.
            for (int i = 0; i < BaseControl.Controls.Count; i++)
            {
                if (BaseControl.Controls[i].GetType() == typeof(Label) ||
                    BaseControl.Controls[i].GetType() == typeof(PictureBox))
                {
                    this._ToolTip.SetToolTip(BaseControl.Controls[i], tooltip);
                }
            }
        }

        /// <summary>
        /// Hidden property window used only to render tooltip text; created on first use and
        /// reused.
        /// </summary>
        private SM_PropertyWindow _sm_toolTipPropertyWindow;

        public SM_PropertyWindow sm_toolTipPropertyWindow
        {
            get { return this._sm_toolTipPropertyWindow; }
        }

        /// <summary>
        /// Wraps a single group in a list; a null group means all data of the element.
        /// </summary>
        public void sm_showToolTip(SM_SocialMapElementDraft con, SM_PropertyWindowGroupData Group)
        {
            List<SM_PropertyWindowGroupData> tempGroups = null;
            if (Group != null)
            {
                tempGroups = new List<SM_PropertyWindowGroupData>();
                tempGroups.Add(Group);
            }
            this.sm_showToolTip(con, tempGroups);
        }

        /// <summary>
        /// Shows all data of the element as tooltip.
        /// </summary>
        public void sm_showToolTip(SM_SocialMapElementDraft con)
        {
            List<SM_PropertyWindowGroupData> data = null;
            this.sm_showToolTip(con, data);
        }

        /// <summary>
        /// Builds the tooltip text by filling the hidden property window and reading it back as a
        /// string.
        /// </summary>
        public void sm_showToolTip(SM_SocialMapElementDraft con, List<SM_PropertyWindowGroupData> Groups)
        {
            // No tooltip while the context menu is open.
            if (this._ContextMenuStrip.Visible)
            {
                return;
            }

            // Created once; sm_visualisation is off so filling it does not change the element's
            // appearance.
            if (this._sm_toolTipPropertyWindow == null)
            {
                this._sm_toolTipPropertyWindow = new SM_PropertyWindow();
                this._sm_toolTipPropertyWindow.sm_window = this.sm_window;
                this._sm_toolTipPropertyWindow.sm_socialmapPerspective = this.sm_socialmapPerspective;
                this._sm_toolTipPropertyWindow.sm_showTitleLabel = false;
                this._sm_toolTipPropertyWindow.sm_visualisation = false; //visualisierung nicht ändern
            }
            // Without groups the window shows all of the element's data; otherwise only the given
            // groups.
            if (Groups == null)
            {
                this._sm_toolTipPropertyWindow.sm_setControls(con);
            }
            else
            {
                this._sm_toolTipPropertyWindow.sm_setControls(Groups, con);
            }

            // The title is the element text with typewriter characters and doubled spaces removed.
            this._ToolTip.ToolTipTitle = StringFunctions.RemoveDoubleSpaceCharacters(StringFunctions.RemoveTypeWriterCharacters(con.Text));

            this._ToolTip.ToolTipIcon = ToolTipIcon.Info;

            // The text comes from the window after sm_setControls, so the call order above
            // matters.
            string tt = this._sm_toolTipPropertyWindow.sm_asString;
            this._ToolTip.SetToolTip(con, tt);

            this.sm_setToolTipOnChildsControls(con, tt);
        }

        /// <summary>
        /// Hides the tooltip relative to the parent form.
        /// </summary>
        public void sm_hideToolTip()
        {
            this._ToolTip.Hide(this.ParentForm);
        }

        #endregion

        #region eventhandler

        /// <summary>
        /// Runs for controls added to any page wired by sm_setDefaultsToTabPage.
        /// </summary>
        private void EventHandler_ControlAdded(object sender, ControlEventArgs e)
        {
            DebugLogbook.write(LogbookActions.MethodStart);
            //merken, wenn es ein objekt ist
            if (e.Control != null && e.Control.GetType() == typeof(SM_Objekte))
            {
                // Only exact SM_Objekte controls are recorded; other control types leave
                // sm_latestCreatedElement unchanged.
                this.sm_latestCreatedElement = e.Control as SM_Objekte;
            }
            DebugLogbook.write(LogbookActions.MethodEnd);
        }

        #endregion

        #region import

        /// <summary>
        /// Import connectors are loaded on first access and kept for the control's lifetime.
        /// </summary>
        public List<IImportConnector> sm_importerList
        {
            get
            {
                if (this._sm_importerList == null)
                {
                    this.sm_loadImporters();
                }
                return this._sm_importerList;
            }
        }

        /// <summary>
        /// Builds one connector per plugin type found by the plugin loader.
        /// </summary>
        private void sm_loadImporters()
        {
            // The field is set before the loop, so the sm_importerList getter used inside it
            // returns this list and does not load again.
            this._sm_importerList = new List<IImportConnector>();
            List<Type> importerlist = PluginLoader.instance().getPlugins(typeof(IImportConnector));
            foreach (Type t in importerlist)
            {
                // Each type needs a public parameterless constructor for Activator.CreateInstance.
                IImportConnector imp = ((IImportConnector)Activator.CreateInstance(t));
                imp.sm_window = this.sm_window;
                this.sm_importerList.Add(imp);
            }
        }

        /// <summary>
        /// Null until sm_importerList is first read.
        /// </summary>
        private List<IImportConnector> _sm_importerList;

        #endregion

        #region new data tab

        /// <summary>
        /// A case counts as open only when both the case and the history guid are valid.
        /// </summary>
        public bool sm_isCaseOpen
        {
            get
            {
                return EveryDayFunctions.isValidGuid(this.sm_caseGuid) && EveryDayFunctions.isValidGuid(this.sm_historyGuid);
            }
        }

        /// <summary>
        ///     zeigt den Datentabpage an ..hier können diverse erhebungsdaten in textform erfasst werden
        /// </summary>
        private void SM_ShowNewDataTable()
        {
            // Opens the data collector modally with only the new-data tab; the using block
            // disposes it when it closes.
            using (SM_DialogDataCollector dialog = new SM_DialogDataCollector())
            {
                dialog.sm_caseGuid = this.sm_caseGuid;
                dialog.sm_historyGuid = this.sm_historyGuid;
                dialog.sm_window = this.sm_window;
                dialog.sm_socialmapPerspective = this.sm_socialmapPerspective;

                dialog.SM_ShowHypothesisForObjectsTabPage = false;
                dialog.SM_ShowHypothesisForRelationTabPage = false;
                dialog.SM_ShowDataTabPage = false;
                dialog.SM_ShowEventTabPage = false;
                dialog.SM_ShowResultTabPage = false;
                dialog.SM_ShowNewDataTabPage = true;
                dialog.sm_showPersonDataTabPage = false;
                dialog.Icon = this.ParentForm.Icon;

                dialog.ShowDialog();
            }
        }

        #endregion

        #region closing process

        /// <summary>
        ///     schließt die Sozialmap vollständig und setzt die Sozialmap auf den Ursprungszustand zurück
        /// </summary>
        public void sm_close()
        {
            //Zuletzt geöffnete FallDaten löschen
            this.sm_historyGuid = string.Empty;
            // With both guids emptied first, sm_isCaseOpen is false while sm_clear runs, so the
            // tab handlers raise no change events for tabs being removed.
            this.sm_caseGuid = string.Empty;

            // Disposes all pages and nulls the main and genogram references.
            this.sm_clear();

            this.sm_isChangedContent = false;
            this.sm_isSaved = false;

            // Clears the window title and repaints the form.
            this.ParentForm.Text = string.Empty;
            this.ParentForm.Refresh();
        }

        #endregion

        #region label refreshs

        /// <summary>
        /// Writes the coordinates to the status strip; the "0,000" format pads to four digits with
        /// a group separator, e.g. 42 becomes "0,042" and 1234 "1,234" in a culture using commas.
        /// </summary>
        public void SM_SetLocationLabel(Point location)
        {
            this.sm_window.sm_statusStripOtherText = "X: " + location.X.ToString("0,000") + " Y: " + location.Y.ToString("0,000");
        }

        /// <summary>
        /// Adds the mouse position within an object to the object's location.
        /// </summary>
        public void SM_SetLocationLabel(SM_Objekte element, Point MausLocation)
        {
            // Location is read with true here; the dimension point variant reads it with false.
            Point location = element.sm_getLocation(true);
            location.Offset(MausLocation);

            this.SM_SetLocationLabel(location);
        }

        /// <summary>
        /// Coordinates for a dimension point: on an object the object, point and mouse offsets are
        /// added; elsewhere only point and mouse.
        /// </summary>
        public void SM_SetLocationLabel(SM_DimensionPoint dim, Point MausLocation)
        {
            if (dim.Parent != null && !dim.Parent.IsDisposed)
            {
                // The exact type check excludes subclasses of SM_Objekte, which take the plain
                // branch.
                if (dim.Parent.GetType() == typeof(SM_Objekte))
                {
                    Point location = (dim.Parent as SM_Objekte).sm_getLocation(false);
                    location.Offset(dim.Location);
                    location.Offset(MausLocation);
                    this.SM_SetLocationLabel(location);
                }
                else
                {
                    Point location = dim.Location;
                    location.Offset(MausLocation);
                    this.SM_SetLocationLabel(location);
                }
            }
            else
            {
                // A point without a live parent shows (-1, -1), printed as "-0,001".
                this.SM_SetLocationLabel(new Point(-1, -1));
            }
        }

        /// <summary>
        /// Line location plus mouse offset.
        /// </summary>
        public void SM_SetLocationLabel(SM_RelationLine linie, Point MausLocation)
        {
            Point location = linie.Location;
            location.Offset(MausLocation);

            this.SM_SetLocationLabel(location);
        }

        /// <summary>
        /// With logging active the object's guid is put before its text.
        /// </summary>
        public void SM_SetInformationLabel(SM_Objekte element)
        {
            if (DebugLogbook.useLog)
            {
                this.SM_SetInformationLabel(element.sm_getLocation(true), element.sm_guid + " -- " + element.Text);
            }
            else
            {
                this.SM_SetInformationLabel(element.sm_getLocation(true), element.Text);
            }
        }

        /// <summary>
        /// Nothing is shown when there is no outline or it has no object.
        /// </summary>
        public void SM_SetInformationLabel(SM_ObjektSilhouette objektsilhouette)
        {
            if (objektsilhouette == null || objektsilhouette.sm_parentObjekt == null)
            {
                return;
            }
            if (DebugLogbook.useLog)
            {
                this.SM_SetInformationLabel(objektsilhouette.sm_getLocation(), objektsilhouette.sm_parentObjekt.sm_guid + "-" + objektsilhouette.sm_parentObjekt.Text);
            }
            else
            {
                this.SM_SetInformationLabel(objektsilhouette.sm_getLocation(), objektsilhouette.sm_parentObjekt.Text);
            }
        }


        /// <summary>
        /// Relation lines show no coordinates; with logging the line name comes first.
        /// </summary>
        public void SM_SetInformationLabel(SM_RelationLine linie)
        {
            this.SM_SetInformationLabel(Point.Empty, DebugLogbook.useLog ? linie.Name + " " + linie.Text : linie.Text);
        }

        /// <summary>
        /// Text only, without a coordinate prefix.
        /// </summary>
        public void SM_SetInformationLabel(string text)
        {
            this.SM_SetInformationLabel(Point.Empty, text);
        }

        /// <summary>
        /// Point.Empty means "no position", so an element at exactly (0, 0) is also shown without
        /// coordinates.
        /// </summary>
        public void SM_SetInformationLabel(Point location, string text)
        {
            if (location != Point.Empty)
            {
                StringBuilder sb = new StringBuilder();

                sb.Append("X: ");
                sb.Append(location.X.ToString("0,000"));

                sb.Append(" Y: ");
                sb.Append(location.Y.ToString("0,000"));

                sb.Append(" :: ");
                // Line breaks become spaces only in the prefixed form; the text-only branch passes
                // them through.
                sb.Append(text.Replace("\r\n", " "));

                this.sm_window.sm_statusTripInfoText = sb.ToString();
                sb = null;
            }
            else
            {
                this.sm_window.sm_statusTripInfoText = text;
            }
        }

        /// <summary>
        /// Information for a dimension point depends on its parent; points with a missing or
        /// disposed parent, or other parent types, leave the text unchanged.
        /// </summary>
        public void SM_SetInformationLabel(SM_DimensionPoint dim)
        {
            if (dim.Parent != null && !dim.Parent.IsDisposed)
            {
                if (dim.Parent.GetType() == typeof(SM_Objekte))
                {
                    this.SM_SetInformationLabel((dim.Parent as SM_Objekte).sm_getLocation(true), dim.Text);
                }
                else if (dim.Parent.GetType() == typeof(SM_RelationLine))
                {
                    // Start and end points of a line show their own position; other points show
                    // the line's information.
                    if (dim.sm_elementType == SM_ElementTypes.linien_endpunkt || dim.sm_elementType == SM_ElementTypes.linien_startpunkt)
                    {
                        this.SM_SetInformationLabel(dim.Location, dim.Text);
                    }
                    else
                    {
                        this.SM_SetInformationLabel(dim.Parent as SM_RelationLine);
                    }
                }
            }
        }

        #endregion

        #region context/tooltip menu strip

        /// <summary>
        ///     hides the contextmenu and removes its content
        /// </summary>
        public void sm_hideContextMenu()
        {
            // Items are cleared after hiding, so the next sm_showContextMenu starts from an empty
            // menu.
            this._ContextMenuStrip.Hide();
            this._ContextMenuStrip.Visible = false;
            this._ContextMenuStrip.Items.Clear();
        }

        /// <summary>
        /// Fills the shared menu with the control's items and shows it at the control's location.
        /// </summary>
        public void sm_showContextMenu(IContextMenu control)
        {
            this.sm_hideToolTip();
            this._ContextMenuStrip.Items.Clear();

            // The IContextMenu must also be a Control, because the menu is shown relative to it.
            if (control != null && control is Control)
            {
                this._ContextMenuStrip.DropShadowEnabled = true;

                this._ContextMenuStrip.ShowCheckMargin = control.sm_contextMenuCheckMargin;
                this._ContextMenuStrip.ShowImageMargin = true;
                this._ContextMenuStrip.ShowItemToolTips = true;

                // Items are taken from the control for each opening, after the old ones were
                // cleared above.
                this._ContextMenuStrip.Items.AddRange(control.sm_contextMenuItems);

                this._ContextMenuStrip.Show(control as Control, control.sm_contextMenuLocation);
            }
        }

        /// <summary>
        /// Adds an item to the shared menu; sm_showContextMenu clears it again when it opens.
        /// </summary>
        public void sm_addDefaultContextMenuStrip(ToolStripMenuItemCALDARIX menuItem)
        {
            this._ContextMenuStrip.Items.Add(menuItem);
        }

        public void sm_removeDefaultContextMenuStrip(ToolStripMenuItemCALDARIX menuItem)
        {
            this._ContextMenuStrip.Items.Remove(menuItem);
        }

        #endregion

        #region property window

        /// <summary>
        ///     zeigt alle Daten der Arbeitsfläche im Eigenschaftenfenster an
        /// </summary>
        public void sm_showPropertyWindowData()
        {
            // Skipped while the control is disposing or disposed.
            if (this.sm_propertyWindow != null && !this.IsDisposed && !this.Disposing)
            {
                this.sm_propertyWindow.sm_setControls(this);
            }
        }

        #endregion

        #region FindControlAtPoint

        /// <summary>
        /// Finds the first IOverlay child of parent, other than CurrentControl, whose region
        /// contains the point given in parent coordinates.
        /// </summary>
        public Control sm_getOverlayControlAtPoint(Control parent, Control CurrentControl, Point CurrentControlLocation)
        {
            if (parent != null)
            {
                for (int i = 0; i < parent.Controls.Count; i++)
                {
                    //hier einsteigen wenn es sich um ein IOverlay-info handelt
                    //exakt das zu überprüfende element darf nicht überprüft werden
                    if (parent.Controls[i] is IOverlay && parent.Controls[i] != CurrentControl && parent.Controls[i].Region != null)
                    {
                        // Converts to the child's coordinates; e.g. a child at (100, 50) and a
                        // point (120, 60) give (20, 10).
                        Point pt = new Point(CurrentControlLocation.X - parent.Controls[i].Location.X, CurrentControlLocation.Y - parent.Controls[i].Location.Y);

                        // Points on the left or top edge, outside the bounds or outside the
                        // visible region are rejected; children without a region never match.
                        if (pt == Point.Empty ||
                            pt.X <= 0 ||
                            pt.Y <= 0 ||
                            pt.X >= parent.Controls[i].Width ||
                            pt.Y >= parent.Controls[i].Height ||
                            parent.Controls[i].Region.IsVisible(pt) == false)
                        {
                            continue;
                        }
                        // Children are tested in Controls order, so the first match wins even if
                        // others overlap it.
                        return parent.Controls[i];
                    }
                }
            }
            return null;
        }

        #endregion

        #region workarea elemente eigenschaften

        /// <summary>
        /// Set by callers on changes and reset by sm_close.
        /// </summary>
        [DefaultValue(false)]
        [Browsable(true)]
        [Category("SocialMap")]
        public bool sm_isChangedContent { get; set; }

        [DefaultValue(false)]
        [Browsable(true)]
        [Category("SocialMap")]
        public bool sm_isSaved { get; set; }

        #endregion

        #region elemente methods

        /// <summary>
        ///     erzeugt alle wesentlichen arbeitselemente
        /// </summary>
        /// <param name="casename"></param>
        /// <param name="recordkey"></param>
        public bool sm_create(string casename, string recordkey)
        {
            // Builds the main page and starts the move work state; errors are logged and shown and
            // the method returns false.
            try
            {
                //3 status
                //den progressbar auf 0 zurücksetzen
                this.sm_window.sm_progressBar.start(3);

                //die Elemente erzeugen
                this.sm_createMainTabPage();
                // The progress bar was started with three steps, one after each stage.
                this.sm_window.sm_progressBar.step();

                this.Dock = DockStyle.Fill;

                // Editing starts in the move state.
                this.sm_workState = SM_WorkStates.move;
                this.sm_window.sm_progressBar.step();
                this.sm_showPropertyWindowData();
                this.sm_window.sm_progressBar.step();

                // The bar is ended only on success; after an exception it is not ended here.
                this.sm_window.sm_progressBar.end();

                return true;
            }
            catch (Exception ex)
            {
                // Logged and shown to the user; the caller gets false.
                DebugLogbook.write(ex);
                SM_MessageBoxFunctions.showMessageBox(ex);
            }
            return false;
        }

        /// <summary>
        /// Flags that the control has been loaded.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.sm_created = true;
        }

        #endregion

        #region image export

        /// <summary>
        /// Exports one page with the default export settings.
        /// </summary>
        public Metafile sm_getImage(SM_SocialMapTabPageDraft page)
        {
            return this.sm_getImage(this.sm_getImageExportInformation(page));
        }

        /// <summary>
        /// Default settings: watermark, relations and groups on, white background, black border
        /// with light grey shadow, plus case, user, history date and application details.
        /// </summary>
        public SM_ImageExportInformation sm_getImageExportInformation(SM_SocialMapTabPageDraft page)
        {
            return new SM_ImageExportInformation
            {
                sm_tabpage = page,
                sm_drawApplicationNameAsWaterMark = true,
                sm_drawRelations = true,
                sm_drawObjectGroups = true,
                sm_caseName = this.sm_perspectiveData.sm_caseData.sm_getTitle(this.sm_caseController),
                sm_userName = this.sm_perspectiveData.sm_userData.SM_UserDescription,
                sm_historySaveDate = this.sm_perspectiveData.sm_historyData.SM_GetCreationDate(this.sm_historyGuid),
                sm_applicationName = this.sm_window.sm_textBase,
                sm_applicationLogo = Resources.res_Bitmap_SocialMapLogo200,
                sm_isCaseChanged = this.sm_isChangedContent,
                sm_drawBackcolor = Color.White,
                sm_borderColor = Color.Black,
                sm_borderShadowColor = Color.LightGray
            };
        }

        /// <summary>
        /// Renders a page into a metafile; null for a missing info or page, otherwise the caller
        /// owns the result.
        /// </summary>
        public Metafile sm_getImage(SM_ImageExportInformation info)
        {
            if (info == null || info.sm_tabpage == null)
            {
                return null;
            }

            // The image is at least as large as the main page, so every export shares a minimum
            // size.
            int width = Math.Max(info.sm_tabpage.Width, this.sm_workArea.sm_workAreaTabPage.Width);
            int height = Math.Max(info.sm_tabpage.Height, this.sm_workArea.sm_workAreaTabPage.Height);
            // Scroll maxima enlarge the size for content beyond the visible area.
            Size imageSize = new Size(Math.Max(width, info.sm_tabpage.HorizontalScroll.Maximum), Math.Max(height, info.sm_tabpage.VerticalScroll.Maximum));

            //ist der inhalt kleiner als die arbeitsfläche, dann die arbeitsfläche nehmen
            if (imageSize.Width + 20 < this.sm_workArea.Width)
            {
                // Small content uses the work area size instead, less 26 pixels of height; e.g.
                // content 600 wide in a 700-wide area, since 620 < 700, gives 700 × (height − 26).
                imageSize = new Size(this.sm_workArea.Width, this.sm_workArea.Height - 26);
            }

            // Room for the border is added to both sides; e.g. a factor of 1 and a 3D border width
            // of 2 add 4 pixels.
            int borderSize = SystemInformation.BorderMultiplierFactor * SystemInformation.Border3DSize.Width * 2;
            imageSize.Height += borderSize;
            imageSize.Width += borderSize;

            Graphics graphics;
            // The metafile is created for this control with a graphics object that draws into it.
            Metafile metafile = GraphicFunctions.CreateMetaFile(this, out graphics, new RectangleF(0f, 0f, imageSize.Width, imageSize.Height));
            SM_Draw.setQuality(graphics, SM_QualityStates.HighQuality);
            graphics.Clear(info.sm_drawBackcolor);

            RectangleF drawArea;
            // With a border, drawing is limited to the area inside the frame that
            // sm_drawImageBorder returns.
            if (info.sm_drawBorder)
            {
                drawArea = SM_SocialMapFunctions.sm_drawImageBorder(graphics, new RectangleF(0f, 0f, imageSize.Width, imageSize.Height), info);
            }
            else
            {
                drawArea = new RectangleF(0f, 0f, imageSize.Width, imageSize.Height);
            }
            graphics.Flush();

            using (Matrix matrix = new Matrix())
            {
                // Clip and translation put content origin (0, 0) at the corner of the draw area.
                graphics.SetClip(drawArea);
                matrix.Translate(drawArea.X, drawArea.Y);
                graphics.Transform = matrix;

                // Elements come from the info object; each is checked against its own flag and the
                // export switches.
                List<IImageable> drawables = info.sm_getDrawableControls();
                foreach (IImageable drawable in drawables)
                {
                    if (!drawable.sm_imageDrawIt)
                    {
                        continue;
                    }
                    // The type checks are exact, so subclasses are not filtered by these switches.
                    if (!info.sm_drawRelations && drawable.GetType() == typeof(SM_RelationLine))
                    {
                        continue;
                    }
                    if (!info.sm_drawObjekts && drawable.GetType() == typeof(SM_Objekte))
                    {
                        continue;
                    }
                    if (!info.sm_drawGenerationLines && drawable.GetType() == typeof(SM_GenerationLine))
                    {
                        continue;
                    }

                    // Elements are either drawn from a prepared bitmap at their location or draw
                    // themselves onto the graphics.
                    if (drawable.sm_imageableMethod == SM_ImageableMethod.GetImage)
                    {
                        graphics.DrawImage(drawable.sm_image, drawable.sm_imageLocation);
                    }
                    else if (drawable.sm_imageableMethod == SM_ImageableMethod.DirectDraw)
                    {
                        drawable.sm_directDraw(graphics);
                    }
                }
            }

            // The watermark is drawn last, over the content, with this control's font family.
            if (info.sm_drawApplicationNameAsWaterMark)
            {
                SM_Draw.SM_DrawWaterMark(graphics, drawArea, this.Font.FontFamily, Application.ProductName);
            }

            graphics.ResetTransform();
            // The Tag lets callers of the list overloads tell which page each metafile belongs to.
            metafile.Tag = info.sm_tabpage;
            graphics.Dispose();
            graphics = null;
            return metafile;
        }

        /// <summary>
        /// Looks the page up by tab name; an unknown name yields null.
        /// </summary>
        public Metafile sm_getImage(string GuidContainer)
        {
            return this.sm_getImage(this.sm_getTabPage(GuidContainer));
        }

        public Metafile[] sm_getImage(List<SM_SocialMapTabPageDraft> pages, SM_ImageExportInformation BaseInformation, bool allowEmpty)
        {
            // Returns an empty array when the workarea is hidden or the main page has no controls,
            // whatever the other pages contain. BaseInformation is reused and changed for each
            // page, so afterwards it holds the last page and title. Visible, not sm_visible
            // (Enabled): the export wizard and the print dialog are modal, and under Mono a modal
            // dialog disables the main window and so every control in it.
            List<Metafile> images = new List<Metafile>();
            if (this.Visible && this.sm_workAreaTabPage != null && this.sm_workAreaTabPage.Controls.Count > 0)
            {
                foreach (SM_SocialMapTabPageDraft page in pages)
                {
                    // Without allowEmpty, pages with no controls are skipped, so the array can be
                    // shorter than the list.
                    if (!allowEmpty && page.Controls.Count == 0)
                    {
                        continue;
                    }
                    BaseInformation.sm_tabpage = page;
                    BaseInformation.sm_title = page.Text;
                    images.Add(this.sm_getImage(BaseInformation));
                }
            }
            return images.ToArray();
        }

        /// <summary>
        /// Uses default settings and fills in each page's details in turn.
        /// </summary>
        public Metafile[] sm_getImage(List<SM_SocialMapTabPageDraft> pages, bool allowEmpty)
        {
            return this.sm_getImage(pages, this.sm_getImageExportInformation(null), allowEmpty);
        }

        /// <summary>
        /// Exports all pages with the default settings.
        /// </summary>
        public Metafile[] sm_getImage(bool allowEmpty)
        {
            return this.sm_getImage(allowEmpty, this.sm_getImageExportInformation(null));
        }

        /// <summary>
        /// Exports every page returned by sm_tabpages with the given settings.
        /// </summary>
        public Metafile[] sm_getImage(bool allowEmpty, SM_ImageExportInformation BaseInformation)
        {
            return this.sm_getImage(this.sm_tabpages, BaseInformation, allowEmpty);
        }

        #endregion

        #region core events

        /// <summary>
        /// Subscribes to the perspective data events; skipped in design mode or without data.
        /// </summary>
        private void sm_addCoreEvents()
        {
            if (this.sm_isDesigneMode || this.sm_perspectiveData == null)
            {
                return;
            }
            // Each call adds the handlers again; no removal is made here.
            this.sm_perspectiveData.sm_objektsData.sm_objektContentChanged += new SM_ObjektContentChanged(this.EventHandler_SM_Data_ObjectContentChanged);
            this.sm_perspectiveData.sm_objektsData.sm_objektAdded += new SM_ObjektAdded(this.EventHandler_SM_Data_ObjectsAdded);
            this.sm_perspectiveData.sm_objektsData.sm_objektVisibilityChanged += new SM_objektVisibilityChanged(this.EventHandler_SM_Data_VisibilityChanged);
            this.sm_perspectiveData.sm_objectsGroupsData.sm_objektsGroupObjektAdded += new SM_ObjektsGroupObjektAdded(this.EventHandler_SM_Data_objektsGroupObjektAdded);
        }

        /// <summary>
        /// Only container visibility changes affect tabs; other objects are ignored.
        /// </summary>
        private void EventHandler_SM_Data_VisibilityChanged(SM_Objekte sender, SM_VisibilityChangedEventArgs e)
        {
            if (sender.sm_elementType != SM_ElementTypes.container)
            {
                return;
            }
            this.sm_setTabVisibility(sender, e.sm_visibility);
        }

        /// <summary>
        /// Forming a group clears a multi-selection; a single selected element is kept.
        /// </summary>
        private void EventHandler_SM_Data_objektsGroupObjektAdded(SM_ObjekteGroupResult group, SM_Objekte objekt)
        {
            if (this.sm_currentActivatedElements != null && this.sm_currentActivatedElements.Count > 1)
            {
                this.sm_removeActivatedElement();
            }
        }

        /// <summary>
        /// Every new container gets its own page; other new objects are ignored.
        /// </summary>
        private void EventHandler_SM_Data_ObjectsAdded(SM_Objekte sender)
        {
            if (sender == null)
            {
                return;
            }
            if (sender.sm_elementType != SM_ElementTypes.container)
            {
                return;
            }
            this.sm_createTabPageContainer(sender);
        }

        /// <summary>
        /// Renaming or a new notation on a container updates its tab text, found by the container
        /// guid.
        /// </summary>
        private void EventHandler_SM_Data_ObjectContentChanged(SM_Objekte sender, SM_ObjektContentChangedEventArgs e)
        {
            if (sender.sm_elementType == SM_ElementTypes.container)
            {
                if (e.sm_contentIdentifier == SM_ContentIdentifierForGUIChanges.Notation || e.sm_contentIdentifier == SM_ContentIdentifierForGUIChanges.Objectname)
                {
                    this.sm_setText(sender.sm_guid, sender.Text);
                }
            }
        }

        #endregion

        #region clipboard

        /// <summary>
        /// Created on first access with the current window and perspective and then reused.
        /// </summary>
        public SM_ClipboardManager sm_clipboardManager
        {
            get
            {
                if (this._sm_clipboardManager == null)
                {
                    this._sm_clipboardManager = new SM_ClipboardManager(this.sm_window);
                    this._sm_clipboardManager.sm_socialmapPerspective = this.sm_socialmapPerspective;
                }

                return this._sm_clipboardManager;
            }
        }

        /// <summary>
        /// Null until sm_clipboardManager is first read.
        /// </summary>
        private SM_ClipboardManager _sm_clipboardManager;

        #endregion
    }
}
