/*
 * Implements one drawn element of the map as a Windows Forms control: its state fields, its
 * constructors, the drag-over protocol that turns dropping one element on another into a relation
 * line, and its cut, copy, paste, select-all and delete handlers. While an element is dragged,
 * sm_OverlayCheck finds the control under the pointer and calls sm_onOverlayEnter or
 * sm_onOverLayLost on it. The target then calls sm_createableCheck and keeps the result in
 * _RelationDrawInformation. On mouse up, sm_onMouseUp reads that stored result to re-show a hidden
 * line or to run create commands, then clears the state. Every constructor goes through
 * SM_ObjekteCtor, and sm_create registers the element in the objects data once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

using CALDARIX.Helpers;
using CALDARIX.Functions;
using CALDARIX.Models;
using CALDARIX.Controls.Forms;

using SocialMap.Core.Functions;
using SocialMap.SocialMapPerspective2.Models;
using SocialMap.SocialMapPerspective2.Controls.Popups;
using SocialMap.SocialMapPerspective2.Data;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts;
using SocialMap.SocialMapPerspective2.Controls.Commands;
using SocialMap.Core.Interfaces;

namespace SocialMap.SocialMapPerspective2.Controls.Maincontrols
{
    /// <summary>
    /// Diese Klasse zeichnet den klassichen Strukturbaum Schaubild (Schaubaum)
    /// <para>Dieser Schaubild ist das "Herz" der Informationenorganisation für die Familientherapie </para>
    /// <para>Es existiert zwei Darstellungsform, eine für Genogramm und andere für einfache Strukturbaum </para>
    /// </summary>
    [Serializable]
    public partial class SM_Objekte : SM_SocialMapElementDraft, IGenogram, IOverlay, IImageable, IContextMenu, IDisposable, CALDARIX.Interfaces.IClipboardHandler, CALDARIX.Interfaces.ISelectable, CALDARIX.Interfaces.IPasteable
    {
        #region Properties öffentlich (Strukturbaum - Darsteller)
        /// <summary>
        /// Backing field for sm_iconData, bound to this element and built on first read.
        /// </summary>
        private SM_Objekte.SM_IconData _sm_iconData;
        /// <summary>
        /// Lazy getter, so the constructor's call to sm_iconData.sm_load() at creation always finds
        /// an instance; repeated reads return the same object.
        /// </summary>
        public SM_Objekte.SM_IconData sm_iconData
        {
            get
            {
                if (_sm_iconData == null)
                {
                    _sm_iconData = new SM_Objekte.SM_IconData(this);
                }
                return _sm_iconData;
            }
        }
        /// <summary>
        /// Gibt den abcenstand (Location) der Schaubild als ungültig
        /// </summary>
        public Point SM_BasisLocationImContainer = Point.Empty;

        private SM_UserDirectivesOnElementsModel _sm_directives;

        /// <summary>
        /// sagt welche aktion gerade die Maus bearbeitent (Resizing oder move oder over)
        /// </summary>
        SM_MouseActions _sm_currentMouseAction;

        private bool _sm_horizontalMove = true;
        private bool _sm_verticalmove = true;

        private string _sm_objectsID;

        private bool _sm_showSubText = true;

        private Bitmap _sm_thirdPartyIcon;

        private bool _sm_isDisposing;

        private GraphicsPath _sm_imageGraphicsPath;

        private string _sm_ContainerAsString;

        private SM_Objekte _sm_container;

        Bit _sm_isThirdPartyObjekt = Bit.True;

        SM_Objekte _sm_original;
        string _sm_originalGuid;

        private SM_Objekte _sm_expectingObjekt;

        private GraphicsPath _focusStylePath = null;

        private GraphicsPath _sm_indexGraphicsPath;

        private Metafile _sm_imageRawWithoutText;

        /// <summary>
        /// The IOverlay control that this element, while being dragged, last reported entering.
        /// sm_OverlayCheck compares against it so that enter and lost are sent only when the
        /// control under the pointer changes.
        /// </summary>
        private SocialMap.Core.Interfaces.IOverlay _overlayEnterControl = null;

        private List<SM_Objekte> _sm_attachedObjekts = new List<SM_Objekte>();

        /// <summary>
        /// Filled by sm_addToGroup; entries are only appended, never checked for duplicates here.
        /// </summary>
        private List<SM_ObjekteGroupResult> _sm_objekteGroupResult = new List<SM_ObjekteGroupResult>();

        private SM_ObjektDrawingModel _sm_objectDrawingData;

        private RectangleF _sm_size = RectangleF.Empty;

        /// <summary>
        /// Four slots, each null until a dimension point is assigned.
        /// </summary>
        private SM_DimensionPoint[] _sm_dimensionsPoints = new SM_DimensionPoint[4];

        private RectangleF _sm_imagePathBounds;

        private Point _InformationLabelStart = Point.Empty;

        private Point _sm_contextMenuLocation = Point.Empty;

        private AnchorStyles _sm_textLabelPosition = AnchorStyles.Bottom;

        private SM_NewDrawed _newDrawed;
        private SM_Objekte.SM_MenuItems _sm_menuItems;
        private List<SM_TrackDataDefinition> _sm_defaultTrackDataDefinitions;
        private Point _startpunkt = new Point(0, 0);
        private bool _isRepaint = false;
        private Bitmap _sm_iconSmall;
        private Bitmap _sm_iconBaseSmall;
        private DateCALDARIX _sm_birthdate = null;
        private DateCALDARIX _sm_deathdate = null;
        private bool _addingCoreEvents;

        /// <summary>
        /// Maps a native window handle back to its element; returns null for a zero handle, for a
        /// handle with no control, or when the control is not an SM_Objekte.
        /// </summary>
        public static SM_Objekte SM_FromHandle(IntPtr handle)
        {
            if (handle != IntPtr.Zero)
            {
                return Control.FromHandle(handle) as SM_Objekte;
            }
            return null;
        }
        #endregion

        #region Designer Controls
        private IContainer components;
        private ContextMenuStrip _contextMenuStrip;
        private ToolStripMenuItemCALDARIX _ToolStripMenuItem_Objekte_Remove;
        private Label _LabelText;
        private Label _labelBirthDate;
        private Label _labelDeathDate;
        private Label _labelAlter;
        private ToolStripMenuItemCALDARIX _ToolStripMenuItem_Objekte_MoveTo;
        private ToolStripMenuItemCALDARIX _ToolStripMenuItem_Objekte_CloneTo;
        private ToolStripMenuItemCALDARIX _ToolStripMenuItem_Objekte_GoToClone;
        private ToolStripMenuItemCALDARIX _ToolStripMenuItem_Objekte_ShowAnamnesis;
        private ToolStripMenuItemCALDARIX _ToolStripMenuItem_Objekte_AddToGenogram;
        private ToolStripMenuItemCALDARIX _ToolStripMenuItem_Objekte_Helplines;
        private ToolStripMenuItemCALDARIX _ToolStripMenuItem_Groups;
        private ToolStripMenuItemCALDARIX _ToolStripMenuItem_CreateGroupFrom;
        private ToolStripMenuItemCALDARIX _ToolStripMenuItem_GroupDraftManagment;
        private ToolStripMenuItemCALDARIX _ToolStripMenuItem_Container_ShowContent;
        private ToolStripMenuItemCALDARIX _ToolStripMenuItem_AttachTo;
        private ToolStripMenuItemCALDARIX _ToolStripMenuItem_Bearing_ConvertTo;
        private ToolStripMenuItemCALDARIX _ToolStripMenuItem_ConvertToBoy;
        private ToolStripMenuItemCALDARIX _ToolStripMenuItem_ConvertToGirl;
        private ToolStripMenuItemCALDARIX _ToolStripMenuItem_ConvertToAbbort;
        private ToolStripMenuItemCALDARIX _ToolStripMenuItem_ConvertToDeathBirth;
        private ToolStripMenuItemCALDARIX _ToolStripMenuItem_Debug;
        private ToolStripMenuItemCALDARIX _ToolStripMenuItem_Debug_Refresh;
        private ToolStripMenuItemCALDARIX _ToolStripMenuItem_RemoveFromGroup;
        private ToolStripMenuItemCALDARIX _ToolStripMenuItem_AddToGroup;
        private ToolStripSeparator toolStripMenuItem3;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripMenuItem _ToolStripMenuItem_Debug_SaveImage;
        private ToolStripMenuItemCALDARIX _ToolStripMenuItem_Objekte_Invisible;
        private ToolStripMenuItemCALDARIX _ToolStripMenuItem_Objekte_Cut;
        private ToolStripMenuItemCALDARIX _ToolStripMenuItem_Objekte_Copy;
        private ToolStripMenuItemCALDARIX _ToolStripMenuItem_Objekte_Paste;
        private ToolStripMenuItemCALDARIX _ToolStripMenuItem_Properties;
        private ToolStripMenuItemCALDARIX _ToolStripMenuItem_IsCareGiver;
        #endregion

        #region IOverlay Members

        /// <summary>
        /// The element currently dragged over this one; it is set only when sm_createableCheck
        /// allowed a relation, and sm_onMouseUp does nothing while it is null.
        /// </summary>
        private Control _overlayControl = null;


        /// <summary>
        /// The result of the last sm_createableCheck on this target. sm_onMouseUp reads it and
        /// sm_onOverLayLost sets it to null, so it is only valid between an accepted overlay enter
        /// and the following mouse up or lost.
        /// </summary>
        SM_RelationDrawInformation _RelationDrawInformation = null;
        /// <summary>
        /// immer wenn Maus auf dieses Schaubild liegt.
        /// /// <para>z.b wenn ein Schaubild, die auf dieser Schaubild legt</para>
        /// </summary>
        /// <param name="ControlOver"></param>
        public void sm_onOverlayEnter(Control ControlOver)
        {
            // Only another element of exactly this runtime type can start a relation; null, other
            // types and this element itself are ignored.
            if (ControlOver == null)
            {
                return;
            }
            if (ControlOver.GetType() != GetType())
            {
                return;
            }
            if (ControlOver == this)
            {
                return;
            }
            // Repeated enter calls from the same dragged element are skipped, so the relation
            // check runs once per entry.
            if (_overlayControl != ControlOver)
            {
                // The return value is not used here because sm_createableCheck also stores it in
                // _RelationDrawInformation, which the next line reads.
                sm_createableCheck(this, ControlOver as SM_Objekte);
                if (_RelationDrawInformation.sm_drawable || _RelationDrawInformation.sm_activedHiddenRelationLine)
                {
                    // The overlay highlight and the remembered source are set only if a new line
                    // may be drawn or a hidden one may be re-shown; otherwise the drop has no
                    // effect.
                    sm_focusStyle = SM_BackGroundDrawState.Overlay;
                    _overlayControl = ControlOver;
                }
            }
        }

        /// <summary>
        /// Starts from a not-drawable result and asks the relation line data only for two distinct
        /// elements that both allow relations. When both ends are in genogram view and emotional
        /// relations are hidden on the genogram, the result is narrowed to genogram lines. A hidden
        /// line to re-activate is swapped for its genogram duplicate, or else the result is
        /// drawable only without a duplicate on this tab page. The view style is then forced to
        /// Genogram. The result is both returned and kept in _RelationDrawInformation.
        /// </summary>
        public SM_RelationDrawInformation sm_createableCheck(SM_Objekte start, SM_Objekte end)
        {
            _RelationDrawInformation = new SM_RelationDrawInformation() { sm_drawable = false };
            if (start != null && end != null && start != end && start.sm_canRelate && end.sm_canRelate)
            {
                _RelationDrawInformation = sm_perspectiveData.sm_relationLineData.sm_creatable(start, end);

                if (_RelationDrawInformation.sm_drawable && start.sm_viewStyle == SM_ViewStyles.Genogram && end.sm_viewStyle == SM_ViewStyles.Genogram && !sm_workArea.sm_showEmotionalRelationsOnGenogram)
                {
                    if (_RelationDrawInformation.sm_activedHiddenRelationLine)
                    {
                        if (_RelationDrawInformation.sm_relationLineForActivation != null)
                        {
                            // Find returns null when no genogram duplicate exists, and then
                            // sm_onMouseUp skips the re-activation path.
                            _RelationDrawInformation.sm_relationLineForActivation = _RelationDrawInformation.sm_relationDuplicates.Find(match => { return match.sm_viewStyle == SM_ViewStyles.Genogram; });
                        }
                    }
                    else
                    {
                        // Example: if the same pair is already joined on this tab page,
                        // sm_relationDuplicateOnThisTabpage is not null and drawable becomes
                        // false.
                        _RelationDrawInformation.sm_drawable = _RelationDrawInformation.sm_relationDuplicateOnThisTabpage == null;
                    }
                    _RelationDrawInformation.sm_viewStyle = SM_ViewStyles.Genogram;
                }
            }
            return _RelationDrawInformation;
        }

        /// <summary>
        /// immer wenn Maus von dieser Schaubild wieder weg.
        /// /// <para>d.h Maus wieder weg von dieser Schaubild</para>
        /// </summary>
        /// <param name="ControlAway"></param>
        public void sm_onOverLayLost(Control ControlAway)
        {
            // Only the Overlay style is reset, so any other focus style set on the element stays;
            // the source and stored check result are cleared whichever control is passed.
            if (sm_focusStyle == SM_BackGroundDrawState.Overlay)
            {
                sm_focusStyle = SM_BackGroundDrawState.None;
            }
            _overlayControl = null;
            _RelationDrawInformation = null;
        }
        #endregion

        /// <summary>
        /// Completes a drop on this target using the state saved by sm_onOverlayEnter; the dragged
        /// element is _overlayControl. It returns early without a source, for an element locked in
        /// both directions, or for a check that allowed nothing.
        /// </summary>
        public void sm_onMouseUp()
        {
            if (_overlayControl == null)
            {
                return;
            }

            if (!sm_horizontalMove && !sm_verticalmove)
            {
                return;
            }
            if (!_RelationDrawInformation.sm_drawable && !_RelationDrawInformation.sm_activedHiddenRelationLine)
            {
                return;
            }

            // Re-activation path: the hidden line is made visible, optionally shown in the
            // property window, and the overlay state is cleared; no command is run and the work
            // state is not touched.
            if (_RelationDrawInformation.sm_activedHiddenRelationLine && _RelationDrawInformation.sm_relationLineForActivation != null)
            {
                sm_perspectiveData.sm_relationLineData.sm_setVisiblity(_RelationDrawInformation.sm_relationLineForActivation, true, false);
                if (_RelationDrawInformation.sm_relationLineForActivation.sm_visible && SM_Variablen.LINE_ONCREATE_SHOW_DATA_IN_PROPERTYWINDOW)
                {
                    sm_propertyWindow.sm_setControls(_RelationDrawInformation.sm_relationLineForActivation);
                }
                sm_onOverLayLost(_overlayControl);
                return;
            }

            // Sammelt die aktuelle Arbeitstatus und setzt den Arbeitsstatus auf Couple/Related
            SM_WorkStates workState = sm_workArea.sm_workState;

            // Wait cursors and the tab page layout freeze are switched on for the whole creation.
            // All exceptions are caught, logged and shown, so the restore steps after the catch
            // run on success and on failure alike.
            try
            {
                this.sm_useWaitCursor = true;
                sm_parentTabpage.sm_waitOnLayout = true;
                sm_parentTabpage.sm_useWaitCursor = true;
                sm_workArea.sm_workState = SM_WorkStates.couple;
                Boolean ShowMessageBox = false;

                SM_ViewStyles viewstyle;
                // Only when both EcoMap and Genogram flags are set does the user pick. Example:
                // the flags are EcoMap|Genogram and the user picks Genogram, so only the genogram
                // branch below runs. A cancelled popup returns 0, which matches neither branch,
                // and nothing is created.
                if (((_RelationDrawInformation.sm_viewStyle & SM_ViewStyles.EcoMap) == SM_ViewStyles.EcoMap) && ((_RelationDrawInformation.sm_viewStyle & SM_ViewStyles.Genogram) == SM_ViewStyles.Genogram))
                {
                    viewstyle = sm_relationTypePopup();
                }
                else
                {
                    viewstyle = _RelationDrawInformation.sm_viewStyle;
                }

                SM_RelationLine rellinie = null;
                // For an EcoMap line, an invisible EcoMap duplicate is re-shown before a new line
                // is created.
                if ((viewstyle & SM_ViewStyles.EcoMap) == SM_ViewStyles.EcoMap)
                {
                    if (_RelationDrawInformation.sm_activedHiddenRelationLine)
                    {
                        rellinie = _RelationDrawInformation.sm_relationDuplicates.Find(match =>
                        {
                            return !match.sm_visible && match.sm_viewStyle == SM_ViewStyles.EcoMap;
                        });
                        if (rellinie != null)
                        {
                            sm_perspectiveData.sm_relationLineData.sm_setVisiblity(rellinie, true, false);
                        }
                    }

                    if (rellinie == null)
                    {
                        // The dragged element is passed as the start and this target as the end;
                        // running through executeAndAdd puts the creation in the command manager's
                        // list.
                        SM_RelationLineCreateCommand cmd = new SM_RelationLineCreateCommand((_overlayControl as SM_Objekte), this, SM_ViewStyles.EcoMap, ShowMessageBox);
                        cmd.sm_socialmapPerspective = sm_socialmapPerspective;
                        sm_workArea.sm_commandManager.executeAndAdd(cmd);
                        rellinie = cmd.sm_resultRelation;
                    }
                }
                if ((viewstyle & SM_ViewStyles.Genogram) == SM_ViewStyles.Genogram)
                {
                    // Reset so that the EcoMap line from the branch above is not taken as a
                    // genogram result; when both styles are created, the property window shows the
                    // genogram line.
                    rellinie = null;
                    if (_RelationDrawInformation.sm_activedHiddenRelationLine)
                    {
                        rellinie = _RelationDrawInformation.sm_relationDuplicates.Find(match =>
                        {
                            return !match.sm_visible && match.sm_viewStyle == SM_ViewStyles.Genogram;
                        });
                        if (rellinie != null)
                        {
                            sm_perspectiveData.sm_relationLineData.sm_setVisiblity(rellinie, true, false);
                        }
                    }

                    if (rellinie == null)
                    {
                        SM_RelationLineCreateCommand cmd = new SM_RelationLineCreateCommand((_overlayControl as SM_Objekte), this, SM_ViewStyles.Genogram, ShowMessageBox);
                        cmd.sm_socialmapPerspective = sm_socialmapPerspective;
                        sm_workArea.sm_commandManager.executeAndAdd(cmd);
                        rellinie = cmd.sm_resultRelation;
                    }
                }

                // Overlay state is cleared before the property window is filled, so a later mouse
                // up without a new enter returns at the first check.
                sm_onOverLayLost(_overlayControl);
                if (rellinie != null && SM_Variablen.LINE_ONCREATE_SHOW_DATA_IN_PROPERTYWINDOW)
                {
                    sm_propertyWindow.sm_setControls(rellinie);
                }
                rellinie = null;

            }
            catch (Exception exc)
            {
                DebugLogbook.write(exc);
                SM_MessageBoxFunctions.showMessageBox(exc);
            }

            // set die Arbeitsstatus auf letzte Status
            sm_workArea.sm_workState = workState;

            #region Freeze Resets
            this.sm_parentTabpage.sm_waitOnLayout = false;
            this.sm_parentTabpage.sm_useWaitCursor = false;

            this.sm_useWaitCursor = false;
            #endregion
        }

        #region Relationline create

        /// <summary>
        /// Asks which line type to create and anchors the dialog at the right edge of the image
        /// path, offset down by sm_size.Y. Example: Left 100, image bounds X 10 and Width 40 give
        /// an anchor x of 150. Any result other than OK yields 0, which selects no view style.
        /// </summary>
        SM_ViewStyles sm_relationTypePopup()
        {
            using (SM_PopupRelationType PRT = new SM_PopupRelationType())
            {
                PRT.sm_parentControl = this;
                PRT.sm_parentAnchorPoint = new Point((int)(Left + sm_imagePathBounds.Width + sm_imagePathBounds.X), (int)(Top + sm_size.Y));
                if (PRT.ShowDialog() == DialogResult.OK)
                {
                    return PRT.sm_viewStyle;
                }
            }
            return (SM_ViewStyles)0;
        }
        #endregion

        /// <summary>
        /// Called with the pointer location on the parent while this element is dragged. A visible
        /// IOverlay control found there that differs from the remembered one gets an enter call,
        /// after the old one gets a lost call. No control, or a hidden or non-overlay one, sends
        /// lost to the remembered control and forgets it.
        /// </summary>
        void sm_OverlayCheck(Point LocationOnParent)
        {
            Control control = sm_workArea.sm_getOverlayControlAtPoint(sm_workArea.sm_getParentTabPage(this), this, LocationOnParent);
            if (control != null && control is IOverlay && control.Visible)
            {
                if ((control as IOverlay) != _overlayEnterControl)
                {
                    if (_overlayEnterControl != null)
                    {
                        _overlayEnterControl.sm_onOverLayLost(this);
                    }
                    (control as IOverlay).sm_onOverlayEnter(this);
                    _overlayEnterControl = control as IOverlay;
                }
            }
            else
            {
                if (_overlayEnterControl != null)
                {
                    _overlayEnterControl.sm_onOverLayLost(this);
                }
                _overlayEnterControl = null;
            }
        }

        #region IClipboardHandler Members
        /// <summary>
        /// Containers can be cut only when the work area allows containers inside containers; any
        /// other element can be cut only when it is not attached to a parent element.
        /// </summary>
        public Boolean CanCut
        {
            get
            {
                if (sm_elementType == SM_ElementTypes.container)
                {
                    return sm_workArea.sm_allowContainerInContainer;
                }
                else
                {
                    return sm_attachedParent == null;
                }
            }
        }

        public void Cut()
        {
            if (CanCut)
            {
                // The element goes onto the clipboard before the cut command runs, so a later
                // Paste can find it.
                sm_workArea.sm_clipboardManager.sm_set(this);
                SM_ObjektCutCommand cmd = new SM_ObjektCutCommand(this);
                sm_currentPerspective.sm_commandManager.executeAndAdd(cmd);
            }
        }

        /// <summary>
        /// Copy is allowed exactly when the element may be cloned.
        /// </summary>
        public Boolean CanCopy => sm_isCloneable;

        public void Copy()
        {
            if (CanCopy)
            {
                sm_workArea.sm_clipboardManager.sm_set(this);
            }
        }

        /// <summary>
        /// Only a container accepts a paste, and only when the clipboard holds elements. The result
        /// is true at the first clipboard element that fits. A container fits when it is not this
        /// container (compared by guid) and may be moved to this tab page. Any other element fits
        /// when it is hidden on this tab page or does not exist there yet.
        /// </summary>
        public Boolean CanPaste
        {
            get
            {
                if (sm_elementType == SM_ElementTypes.container && sm_workArea.sm_clipboardManager.sm_contains(typeof(SM_Objekte)))
                {
                    List<SM_Objekte> clipboardObjects = sm_workArea.sm_clipboardManager.sm_getObjekte();
                    if (clipboardObjects != null)
                    {
                        for (int i = 0; i < clipboardObjects.Count; i++)
                        {
                            if (clipboardObjects[i].sm_elementType == SM_ElementTypes.container)
                            {
                                if (sm_guid != clipboardObjects[i].sm_guid && sm_perspectiveData.sm_objektsData.sm_canMoveContainerTo(sm_workArea.sm_getTabPage(this), clipboardObjects[i]))
                                {
                                    return true;
                                }
                            }
                            else
                            {
                                if (!clipboardObjects[i].sm_visible && clipboardObjects[i].sm_parentTabpage == sm_workArea.sm_getTabPage(this))
                                {
                                    return true;
                                }
                                else if (!clipboardObjects[i].sm_existsIn(sm_workArea.sm_getTabPage(this)))
                                {
                                    return true;
                                }
                            }
                        }

                    }
                    clipboardObjects = null;
                }
                return false;
            }
        }

        /// <summary>
        /// The whole clipboard list goes into one paste command, so one command-manager entry
        /// covers all pasted elements.
        /// </summary>
        public void Paste()
        {
            if (CanPaste)
            {
                if (sm_elementType == SM_ElementTypes.container)
                {
                    List<SM_Objekte> objekte = sm_workArea.sm_clipboardManager.sm_getObjekte();
                    if (objekte != null)
                    {
                        if (objekte.Count > 0)
                        {
                            SM_ObjektPasteCommand cmd = new SM_ObjektPasteCommand(objekte);
                            // The first element's saving-ignore state decides for the whole list:
                            // set means a Paste action, otherwise a Copy action onto this
                            // container's tab page.
                            if (objekte[0].sm_savingIgnoreState)
                            {
                                cmd.sm_setParameter(sm_workArea.sm_getTabPage(this), SM_ObjektPastCommandAction.Paste);
                            }
                            else
                            {
                                cmd.sm_setParameter(sm_workArea.sm_getTabPage(this), SM_ObjektPastCommandAction.Copy);
                            }
                            sm_workArea.sm_commandManager.executeAndAdd(cmd);
                            cmd = null;
                        }
                    }
                }
            }
        }
        #endregion
        #region SM_ISelectable Members
        /// <summary>
        /// Attached elements are left out of select-all; they cannot be selected on their own by
        /// it.
        /// </summary>
        public bool CanSelectAll => sm_attachedParent == null;

        /// <summary>
        /// Adds this element to the work area's activated elements, passing true as the flag.
        /// </summary>
        public void SelectAll()
        {
            sm_workArea.sm_addActivatedElement(this, true);
        }
        #endregion

        #region IDeletable Members
        /// <summary>
        /// Needs the deletable directive and no attached parent. An element without a genogram copy
        /// can then be deleted. The genogram copy itself can be deleted only while it is the last
        /// one. Example: with sm_copies.Count 2 the result is false.
        /// </summary>
        public Boolean CanDelete
        {
            get
            {
                if (sm_directives.sm_deleteable && sm_attachedParent == null)
                {
                    if (sm_genogramCopy == null)
                    {
                        return true;
                    }
                    else if (this == sm_genogramCopy && sm_copies.Count == 1)
                    {
                        // letzte Kopie 
                        return true;
                    }
                }
                return false;
            }
        }

        public void Delete()
        {
            if (CanDelete)
            {
                SM_ObjektDeleteCommand cmd = new SM_ObjektDeleteCommand(this);
                // The activated element is removed only when the command manager reports that the
                // delete command ran.
                if (sm_currentPerspective.sm_commandManager.executeAndAdd(cmd))
                {
                    sm_workArea.sm_removeActivatedElement();
                }
            }
        }
        #endregion

        /// <summary>
        /// The guid is set first because the drawing data is looked up through this element.
        /// Visibility is written straight to base.Visible after the shared setup, and the icons and
        /// back color are loaded last.
        /// </summary>
        public SM_Objekte(SM_ObjectCreationModel creationdata, SM_SocialMapPerspective2 socialmapPerspective)
        {
            sm_guid = creationdata.sm_objectscaseGuid;
            SM_ObjektDrawingModel data = socialmapPerspective.sm_perspectiveData.sm_objektsData.sm_getObjectsDrawingData(this);
            SM_ObjekteCtor(data, socialmapPerspective, creationdata.sm_viewStyle);
            sm_originalGuid = creationdata.sm_parentObjectsGuid;
            _sm_visible = creationdata.sm_visible;
            base.Visible = _sm_visible;
            sm_iconData.sm_load();
            sm_setBackColor();
        }

        /// <summary>
        /// Looks up the drawing data by object guid and builds the element in the EcoMap view
        /// style.
        /// </summary>
        public SM_Objekte(String objectguid, SM_SocialMapPerspective2 socialmapPerspective, SM_ViewStyles ViewStyle)
        {
            SM_ObjektDrawingModel data = socialmapPerspective.sm_perspectiveData.sm_getObjectDrawingData(objectguid);
            SM_ObjekteCtor(data, socialmapPerspective, SM_ViewStyles.EcoMap);
        }

        public SM_Objekte(SM_ObjektDrawingModel objectdata, SM_SocialMapPerspective2 socialmapPerspective, SM_ViewStyles ViewStyle)
        {
            SM_ObjekteCtor(objectdata, socialmapPerspective, SM_ViewStyles.EcoMap);
        }

        /// <summary>
        /// Builds a second element over the same drawing data and perspective as the original, in
        /// the given view style, with the original's back color and third-party icon.
        /// </summary>
        private SM_Objekte(SM_Objekte original, SM_ViewStyles ViewStyle)
        {
            SM_ObjekteCtor(original.sm_objectDrawingData, original.sm_socialmapPerspective, ViewStyle);
            BackColor = original.BackColor;
            sm_thirdPartyIcon = original.sm_thirdPartyIcon;
        }

        /// <summary>
        /// Shared constructor body. Three common language files are always added, plus one chosen
        /// by element type; a type value of 0 loads the Groups file, and a type with no branch adds
        /// none. The designer controls are then built, the perspective and work-area links are set,
        /// and painting is configured. Drawing data and view style come last, followed by the
        /// double buffer sized to the client area.
        /// </summary>
        void SM_ObjekteCtor(SM_ObjektDrawingModel objectdata, SM_SocialMapPerspective2 socialmapPerspective, SM_ViewStyles ViewStyle)
        {
            sm_addLanguageFile("SocialMap.Core.Controls.Maincontrols.SM_Objects.ContextMenu.lang.xml");
            sm_addLanguageFile("SocialMap.Core.Controls.Maincontrols.SM_Objects.Object.lang.xml");
            sm_addLanguageFile("SocialMap.Core.Controls.Maincontrols.SM_Objects.Messages.lang.xml");

            if (objectdata.sm_elementType == 0)
            {
                sm_addLanguageFile("SocialMap.Core.Controls.Maincontrols.SM_Objects.Object.Groups.lang.xml");
            }
            else if (objectdata.sm_elementType == SM_ElementTypes.pet)
            {
                sm_addLanguageFile("SocialMap.Core.Controls.Maincontrols.SM_Objects.Pet.lang.xml");
            }
            else if (objectdata.sm_elementType == SM_ElementTypes.container)
            {
                sm_addLanguageFile("SocialMap.Core.Controls.Maincontrols.SM_Objects.Container.lang.xml");
            }
            else if (objectdata.sm_elementType == SM_ElementTypes.helfer)
            {
                sm_addLanguageFile("SocialMap.Core.Controls.Maincontrols.SM_Objects.Helper.lang.xml");
            }
            else if (objectdata.sm_elementType == SM_ElementTypes.todgeburt)
            {
                sm_addLanguageFile("SocialMap.Core.Controls.Maincontrols.SM_Objects.deathbirth.lang.xml");
            }
            else if (objectdata.sm_elementType == SM_ElementTypes.schwangerschaft)
            {
                sm_addLanguageFile("SocialMap.Core.Controls.Maincontrols.SM_Objects.Expecting.lang.xml");
            }
            else if (objectdata.sm_elementType == SM_ElementTypes.symptom)
            {
                sm_addLanguageFile("SocialMap.Core.Controls.Maincontrols.SM_Objects.Symptom.lang.xml");

            }
            else if (objectdata.sm_elementType == SM_ElementTypes.sign)
            {
                sm_addLanguageFile("SocialMap.Core.Controls.Maincontrols.SM_Objects.Sign.lang.xml");
            }
            InitializeComponent();
            // The four text labels are registered in components along with the designer-built
            // items.
            components.Add(_LabelText);
            components.Add(_labelBirthDate);
            components.Add(_labelDeathDate);
            components.Add(_labelAlter);

            sm_window = socialmapPerspective.sm_window;
            sm_socialmapPerspective = socialmapPerspective;
            sm_propertyWindow = socialmapPerspective.sm_workArea.sm_propertyWindow;
            Font = sm_workArea.Font;
            sm_historyGuid = socialmapPerspective.sm_workArea.sm_historyGuid;
            sm_caseGuid = socialmapPerspective.sm_workArea.sm_caseGuid;
            SetStyle(ControlStyles.ContainerControl, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.Selectable, true);
            // Windows Forms rejects a transparent BackColor unless SupportsTransparentBackColor is
            // set, so this must come before the Transparent assignment below.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            DoubleBuffered = true;
            this.BackColor = Color.Transparent;
            sm_setObjectsDrawingData(objectdata);
            _sm_viewStyle = ViewStyle;
            SM_Graphcis.CreateDoubleBuffer(base.ClientRectangle.Width, base.ClientRectangle.Height);
        }

        #region Custom functions

        /// <summary>
        /// ändert die Hintergrundfarbe der Labels, wenn die Schaubild-Kopie einfärbt wurd, so soll auch die Labels farbig werden.
        /// /// <para>dieses sieht dann schöner aus</para>
        /// </summary>
        /// <param name="farbe"></param>
        public void sm_changeLabelBackColor(Color farbe)
        {
            _labelDeathDate.BackColor = farbe;
            _labelBirthDate.BackColor = farbe;
            _labelAlter.BackColor = farbe;
            _LabelText.BackColor = farbe;
        }

        void sm_addToGroup(SM_ObjekteGroupResult group)
        {
            _sm_objekteGroupResult.Add(group);
        }


        /// <summary>
        /// gibt die Version von SocialMap zurück.
        /// <para>z.B SocialMap2, ToDo3 usw.</para>
        /// </summary>
        private IPerspectivePlugin _sm_currentPerspective = null;
        /// <summary>
        /// Read from the window on first access and then kept; a later change of the window's
        /// current perspective is not seen by this element.
        /// </summary>
        public IPerspectivePlugin sm_currentPerspective
        {
            get
            {
                if (_sm_currentPerspective == null)
                {
                    _sm_currentPerspective = sm_window.sm_currentPerspective;
                }
                return _sm_currentPerspective;
            }
        }

        /// <summary>
        /// Fetches this element's drawing data from the objects data and compares it with the
        /// current data using !=. On a difference, the cached text-free image is dropped, the new
        /// data is applied and the control is repainted at once.
        /// </summary>
        void sm_refreshImageOnChange()
        {
            SM_ObjektDrawingModel currentImageData = sm_perspectiveData.sm_objektsData.sm_getObjectsDrawingData(this);
            if (currentImageData != sm_objectDrawingData)
            {
                _sm_imageRawWithoutText = null;
                sm_changeObjectsDrawingData(sm_perspectiveData.sm_objektsData.sm_getObjectsDrawingData(this));
                this.Refresh();
            }
        }
        #endregion

        #region Schaubild - Control - Properties
        /// <summary>
        /// Ist für die wichtigste Funktion in diese Klasse
        /// <para>Schaubild wird erstellt und in die Stammdaten gesichert</para>
        /// <para>Alle Voreinstellung wird als default gespeichert</para>
        /// </summary>
        public void sm_create()
        {
            if (_sm_created)
            { return; }
            // The control, and with it its handle, is created before it is registered in the
            // objects data. CreateControl skips a hidden control, so an element opened hidden gets
            // its handle here too: the first paint sets the drawing's offset that sm_setLocation
            // subtracts.
            if (!Created) CreateControl();
            if (!IsHandleCreated) CreateHandle();
            // Registers with sm_original and an empty string as the third argument.
            sm_perspectiveData.sm_objektsData.sm_create(this, sm_original, String.Empty);
            sm_addCoreEvents();
            _sm_created = true;
            sm_raisePaint();
            sm_perspectiveData.sm_objektsData.sm_raiseObjektAdd(this);
            BringToFront();
        }

        /// <summary>
        /// Delegates to the three-argument overload with Point.Empty as the location.
        /// </summary>
        public void sm_create(Interfaces.IObjektPositioning PositionInst, SM_SocialMapTabPageDraft ParentContainer)
        {
            sm_create(Point.Empty, PositionInst, ParentContainer);
        }

        /// <summary>
        /// Delegates to the three-argument overload with no positioning instance and returns that
        /// overload's result.
        /// </summary>
        public SM_Objekte sm_create(Point location, SM_SocialMapTabPageDraft ParentContainer)
        {
            return sm_create(location, null, ParentContainer);
        }
        #endregion
    }
}
