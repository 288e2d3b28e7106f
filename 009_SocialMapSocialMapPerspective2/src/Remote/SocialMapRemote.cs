/*
 * Gives external applications access to one open SocialMap perspective through a static instance:
 * GetInstance(perspective) replaces that instance, and the parameterless GetInstance returns the
 * last one created. IsSocialMapOpen gates case creation, case opening and the lazy creation of the
 * wrapper collections. FillCollections clears those collections and refills them from the
 * perspective's objects and relation lines, so the map must already be open when it is called.
 * sm_getLocation hands out start positions for new objects from a per-key cursor in _Locations,
 * moving right and wrapping rows at the work area width.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CALDARIX.Helpers;
using SocialMap.Core.Interfaces;
using SocialMap.Core.Interfaces.Connector;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols;
using SocialMap.SocialMapPerspective2.Data;
using SocialMap.SocialMapPerspective2.Interfaces;
using SocialMap.SocialMapPerspective2.Models;

namespace SocialMap.SocialMapPerspective2.Remote
{
    /// <summary>
    /// Schnittstelle für die Einbindung externer Applikationen in den SocialMap
    /// </summary>
    public class SocialMapRemote : IDisposable, IxSocialMapPerspectiveData, IxSocialMapPerspective
    {
        #region Variablen und Konstanten

        /// <summary>
        /// Singleton initialisieen
        /// </summary>
        private static SocialMapRemote _instance;
        /// <summary>
        /// Horizontal gap added after each object's width when the placement cursor moves right.
        /// </summary>
        private const int MARGIN_X = 30;
        /// <summary>
        /// Vertical gap added below an object's height when the cursor wraps to a new row.
        /// </summary>
        private const int MARGIN_Y = 60;
        /// <summary>
        /// Used as the starting Y of a workspace cursor and, multiplied by a generation's order, as
        /// that generation's row Y; for example, order 2 gives Y 300.
        /// </summary>
        private const int LOCATION_X_START = 150; // 15 * 10  
        /// <summary>
        /// Left edge: the X of every new cursor and the X that a wrapped row restarts at.
        /// </summary>
        private const int LOCATION_Y_START = 40; // 4 * 10
        #endregion
        #region Felder

        /// <summary>
        /// Haelt eine Liste aller Objekte aus der Instanz Person
        /// </summary>
        private SocialMapObjectCollection _PersonObjects;

        /// <summary>
        /// Placement cursor per key, where the key is a workspace id, or a generation guid plus "+"
        /// plus workspace for family persons; each value is the next free position, not the last
        /// one returned.
        /// </summary>
        private Dictionary<string, Point> _Locations = new Dictionary<string, Point>();

        /// <summary>
        /// Backing list for sm_objekts; it is created on first access, and FillCollections does not
        /// fill it.
        /// </summary>
        private List<SocialMapObjectsBase> _sm_objekt;
        /// <summary>
        /// Haelt eine Liste aller Relations
        /// </summary>
        private SocialMapRelationCollection _Relation;
        public DateTime _InitTime;
        /// <summary>
        /// Workspace id that sm_getLocation and sm_computeNextLocation treat as a family container;
        /// callers can change it because the field is public.
        /// </summary>
        public string _FamilyContainerGuid = "00000000-0000-0000-0000-000000000000";

        public string _FamilyName = string.Empty;

        private SocialMapHelperCollection _helper;
        /// <summary>
        /// Taken from the perspective in the constructor; once Dispose sets it to null,
        /// IsSocialMapOpen returns false.
        /// </summary>
        internal SocialMap.Core.Controls.Window.SM_Window sm_window;
        private SocialMapContainerCollection _Container;
        public SM_SocialMapPerspective2 sm_socialmapPerspective { get; set; }
        /// <summary>
        /// gibt das aktuelle SM_PerspectiveData zurück.
        /// </summary>
        public SM_SocialMapPerspectiveData sm_perspectiveData
        {
            get
            {
                // Without a perspective this returns null, which makes IsSocialMapOpen false.
                if (sm_socialmapPerspective != null)
                {
                    return sm_socialmapPerspective.sm_perspectiveData;
                }
                return null;
            }
        }

        public SocialMap.Core.Controls.Window.SM_Window socialmap
        {
            get
            {
                return sm_window;
            }
            
        }

        public string sm_caseGuid { get; set; }

        public string sm_historyGuid { get; set; }
        #endregion
        #region Methoden

        #region CreateInstance

        /// <summary>
        /// gibt die aktuelle Instanz von SocialMapRemote zurück
        /// </summary>
        public static SocialMapRemote GetInstance()
        {
            // Returns null until GetInstance(perspective) has run at least once.
            return _instance;
        }
        #endregion

        #region GetInstance

        /// <summary>
        /// erstellt eine neue Instanz von SocialMapRemote für die übergebene Perspektive.
        /// </summary>
        /// <returns>remote</returns>
        public static SocialMapRemote GetInstance(SM_SocialMapPerspective2 socialMapPerspective)
        {
            // Every call builds a new instance and overwrites the static one; callers that hold
            // the old instance keep using it.
            _instance = new SocialMapRemote(socialMapPerspective);
            return _instance;
        }
        #endregion

        #region SocialMapRemote

        /// <summary>
        /// Konstruktor mit Objekt SocialMap zur Verwendung von Methoden aus SocialMap heraus 
        /// </summary>
        /// <param name="SocialMapPerspective"></param>
        private SocialMapRemote(SM_SocialMapPerspective2 SocialMapPerspective)
        {
            // The argument is dereferenced here, so a null perspective throws.
            sm_window = SocialMapPerspective.sm_window;
            sm_socialmapPerspective = SocialMapPerspective;
        }
        #endregion
        #region IsSocialMapOpen

        /// <summary>
        /// Ueberprueft, ob der SocialMap aktiv ist.
        /// </summary>
        public bool IsSocialMapOpen
        {
            get
            {
                if (sm_perspectiveData != null)
                {
                    // The map counts as open only when perspective data exists, a database or
                    // flat-file connector is available, the window is set and a login connector
                    // exists.
                    if (sm_perspectiveData.sm_connectorData.sm_isAvailableDatabaseConnector
                        || sm_perspectiveData.sm_connectorData.sm_isAvailableFlatFileConnector)
                    {
                        if (socialmap != null)
                        {
                            return !(sm_perspectiveData.sm_connectorData.sm_loginConnector == null);
                        }
                    }
                }
                return false;
            }
        }

        #endregion
        #region GetLocation
        /// <summary>
        /// Holt die Locations (X und Y) der einzelnen SoscailObjektde
        /// </summary>
        /// <param name="positionMatrix"></param>
        /// <param name="objekt"></param>
        /// <returns></returns>
        public Point sm_getLocation(IObjektPositioning positionMatrix, SocialMapObjectsBase objekt)
        {
            // Genogram objects take their position from the matrix; all other objects, and
            // genogram objects with a null matrix, use cursor placement.
            if (objekt.SM_Object.sm_viewStyle == SM_ViewStyles.Genogram && positionMatrix != null)
            {
                return positionMatrix.sm_getPosition(objekt.SM_Object);
            }
            return sm_getLocation(objekt);
        }

        public Point sm_getLocation(SocialMapObjectsBase objekt)
        {
            Point retpoint = Point.Empty;
            string key = null;
            bool useWorkSpace = true;

            SocialMapPersonObject person = objekt as SocialMapPersonObject;
            // The exact type comparison keeps subclasses of SocialMapPersonObject out of the
            // generation layout.
            if (objekt.GetType() == typeof(SocialMapPersonObject) && person != null)
            {
                if (person.WorkSpace == _FamilyContainerGuid || person.WorkSpace == "11111111-1111-1111-1111-111111111111")
                {
                    // A family person without generation data falls through to the shared
                    // workspace cursor below.
                    if (person.ObjectDrawingData.sm_generationData != null)
                    {
                        // Each generation gets its own cursor inside each family workspace, so
                        // persons of one generation line up in one row.
                        key = person.ObjectDrawingData.sm_generationData.sm_guid + "+" + person.WorkSpace;
                        if (_Locations.ContainsKey(key))
                        {
                            retpoint = _Locations[key];
                        }
                        else
                        {
                            // The first person of a generation starts at X 40 and Y order × 150;
                            // for example, order 3 gives (40, 450).
                            int generationY = person.ObjectDrawingData.sm_generationData.sm_order * LOCATION_X_START;
                            retpoint = new Point(LOCATION_Y_START, generationY);
                            _Locations.Add(key, retpoint);
                        }
                        useWorkSpace = false;
                    }
                }
            }

            if (useWorkSpace)
            {
                key = objekt.WorkSpace;
                if (_Locations.ContainsKey(key))
                {
                    retpoint = _Locations[key];
                }
                else
                {
                    // A workspace seen for the first time starts at (40, 150).
                    retpoint = new Point(LOCATION_Y_START, LOCATION_X_START);
                    _Locations.Add(key, retpoint);
                }
            }
            // The advanced cursor is stored while the position from before the move is returned,
            // so the first call for a key gets the start point and each later call gets the point
            // one object further.
            _Locations[key] = sm_computeNextLocation(objekt, retpoint);

            return retpoint;
        }

        public int sm_workAreaWidth
        {
            get
            {
                // When the work area is hidden, 70 % of the window width is used instead; for
                // example, a 1000-pixel window gives 700.
                if (!sm_socialmapPerspective.sm_workArea.sm_visible)
                {
                    return (int)(sm_socialmapPerspective.sm_window.Width * 0.7f);
                }
                return sm_socialmapPerspective.sm_workArea.Width;
            }
        }

        private Point sm_computeNextLocation(SocialMapObjectsBase objekt, Point location)
        {
            Point next = location;
            // Cursors in family workspaces never wrap; they only move right by the object's width
            // plus 30.
            if (objekt != null && (objekt.WorkSpace == _FamilyContainerGuid || objekt.WorkSpace == "11111111-1111-1111-1111-111111111111"))
            {
                next.X = next.X + (int)(objekt.SM_Object.sm_size.Width) + MARGIN_X;
                return next;
            }
            // The row wraps when X plus twice (width + 30) reaches the work area width. Example
            // with area 1000 and width 100: X 640 gives 900 and moves on to 770, then 770 gives
            // 1030 and wraps to X 40 and Y plus height plus 60.
            if (next.X + ((objekt.SM_Object.sm_size.Width + 30f) * 2) >= this.sm_workAreaWidth)
            {
                next.Y = next.Y + (int)(objekt.SM_Object.sm_size.Height) + MARGIN_Y;
                next.X = LOCATION_Y_START;
            }
            else
            {
                next.X = next.X + (int)(objekt.SM_Object.sm_size.Width) + MARGIN_X;
            }
            return next;
        }

        #endregion

        #region OpenCase

        /// <summary>
        /// Öffnet eine Falldatei im SocialMap
        /// </summary>
        /// <param name="CaseID"></param>
        /// <param name="Processing_State_ID"></param>
        public void OpenCase(string CaseID, string Processing_State_ID)
        {
            // Nothing happens when the map is not open.
            if (IsSocialMapOpen)
            {
                // The ids are stored before opening, so they stay the current case and history.
                sm_historyGuid = Processing_State_ID;
                sm_caseGuid = CaseID;
                SM_SocialMapPerspective2 sp = sm_window.sm_getPerspective(typeof(SM_SocialMapPerspective2)) as SM_SocialMapPerspective2;
                // After this check, the main control is cast to SM_SocialMapMainPanel three times:
                // loading core events are switched on, the case is opened through the login
                // connector's type, and the events are switched off again.
                if (sp == null) throw new NullReferenceException("can't find SocialMap-Perspective and can't create Case from LANREDEX");

                (sp.sm_mainControl as SocialMap.SocialMapPerspective2.Controls.Maincontrols.SM_SocialMapMainPanel).sm_addRemoveLoadingCoreEvents(true);
                (sp.sm_mainControl as SocialMap.SocialMapPerspective2.Controls.Maincontrols.SM_SocialMapMainPanel).sm_openCaseFromConnector(sm_caseGuid, sm_historyGuid, sm_perspectiveData.sm_connectorData.sm_loginConnector.sm_connectorType);
                (sp.sm_mainControl as SocialMap.SocialMapPerspective2.Controls.Maincontrols.SM_SocialMapMainPanel).sm_addRemoveLoadingCoreEvents(false);
            }
        }

        /// <summary>
        /// Öffnet eine Falldatei im SocialMap. Per Parameter wird hier lediglich die FallID übergeben. Diese Funktion sucht sich
        /// dann die entsprechende ProzessstandID zu dieser Fallnummer.
        /// </summary>
        /// <param name="CaseID"></param>
        public void OpenCase(string CaseID)
        {
            if (IsSocialMapOpen)
            {
                try
                {
                    // The connector is opened to read the latest history guid for the case; the
                    // finally block closes it again even if the read or OpenCase throws.
                    sm_perspectiveData.sm_connectorData.sm_loginConnector.sm_open();
                    object test = sm_perspectiveData.sm_connectorData.sm_loginConnector.sm_readValue(SM_ReadValueCommands.LastHistoryGuid, CaseID);
                    if (test != null)
                    {
                        // The case is opened only when the value read is a valid guid; otherwise
                        // the call does nothing.
                        if (CALDARIX.Functions.EveryDayFunctions.isValidGuid(test.ToString()))
                        {
                            OpenCase(CaseID, test.ToString());
                        }
                    }
                }
                finally
                {
                    if (sm_perspectiveData.sm_connectorData.sm_loginConnector.sm_isOpen)
                        sm_perspectiveData.sm_connectorData.sm_loginConnector.sm_close();
                }
            }
        }
        #endregion

        #region Properties Familie
        /// <summary>
        /// leert alle Sammlungen und füllt sie mit den Objekten und Beziehungen der Perspektive neu.
        /// </summary>
        public void FillCollections()
        {
            // Requires an open map, because the lazy properties create the collections only then,
            // and the loops below add to the backing fields those properties set.
            Container.Clear();
            this.PersonObjects.Clear();
            this.Helper.Clear();
            this.Relation.Clear();
            for (int i = 0; i <sm_perspectiveData.sm_objektsData.sm_objekts.Count; i++)
            {
                SM_Objekte drawObjekt = sm_perspectiveData.sm_objektsData.sm_objekts[i];
                if (drawObjekt != null)
                {
                    // Each object goes into at most one collection, chosen by element type; null
                    // entries and other types are skipped.
                    if (drawObjekt.sm_elementType == SM_ElementTypes.helfer)
                    {
                        _helper.Add(new SocialMapHelper(drawObjekt, this));
                    }
                    else if (drawObjekt.sm_elementType == SM_ElementTypes.container)
                    {
                        _Container.Add(new SocialMapContainer(drawObjekt, this));
                    }
                    else if (drawObjekt.sm_elementType == SM_ElementTypes.objekt)
                    {
                        _PersonObjects.Add(new SocialMapPersonObject(drawObjekt, this));
                    }
                }
            }
            for (int i = 0; i <sm_perspectiveData.sm_relationLineData.sm_relationLines.Count; i++)
            {
                SocialMap.SocialMapPerspective2.Controls.Maincontrols.SM_RelationLine line = sm_perspectiveData.sm_relationLineData.sm_relationLines[i];
                // Only lines for which sm_isAlive returns true are wrapped as relations.
                if (SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts.SM_SocialMapElementDraft.sm_isAlive(line))
                {
                    _Relation.Add(new SocialMapRelation(line, this));
                }
            }
        }

        #endregion
        #region NewCase

        /// <summary>
        /// Erstellt eine neue Falldatei im SocialMap
        /// </summary>
        /// <param name="CaseName"></param>
        public bool NewCase(string CaseName)
        {
            return NewCase(CaseName, string.Empty);
        }


        /// <summary>
        /// Erstellt eine neue Falldatei im SocialMap mit einem bestimmten RecordKey
        /// </summary>
        /// <param name="CaseName"></param>
        /// <param name="RecordKey"></param>
        public bool NewCase(string CaseName, string RecordKey)
        {
            if (IsSocialMapOpen)
            {
                // With RecordKey empty, this is the path that the one-argument NewCase takes.
                SM_CaseModel cCase = sm_perspectiveData.sm_caseData.sm_create(CaseName,RecordKey);
                if (cCase != null)
                {
                    // Reads index 0, so the created case must carry at least one history, which
                    // becomes the current one.
                    sm_historyGuid = cCase.sm_histories[0].sm_guid;
                    sm_caseGuid = cCase.sm_guid;
                    // The window and the work area are redrawn so the new case shows at once.
                    sm_window.Update();
                    sm_socialmapPerspective.sm_workArea.Update();
                    return true;
                }
            }
            // Returns false when the map is not open or when sm_create returns null.
            return false;
        }
        #endregion
        /// <summary>
        /// Holt alle Graphics der "Personen" aus dem SocialMap
        /// </summary>
        /// <returns>Eine Liste mit Images</returns>
        public System.Drawing.Image[] GetImages()
        {
            return null;
        }

        /// <summary>
        /// Gibt das Graphics-Element der SocialMap-PictureBox zurück
        /// </summary>
        /// <returns>Das Graphiksobjket</returns>
        public System.Drawing.Image GetImage()
        {
            return null;
        }
        #endregion
        #region Properties

        /// <summary>
        /// gibt die SM_PersonObjekte (im TabObjekte sichtbar)
        /// </summary>
        public SocialMapObjectCollection PersonObjects
        {
            get
            {
                // The collection is created only when the map is open; otherwise the getter keeps
                // returning null until a later call finds the map open.
                if (_PersonObjects == null && IsSocialMapOpen)
                {
                    _PersonObjects = new SocialMapObjectCollection();
                    _PersonObjects.Parent = this;
                }
                return _PersonObjects;
            }
        }
        /// <summary>
        /// gibt alle Socialzizelemente aus diesem socialmap zurück.
        /// </summary>
        public List<SocialMapObjectsBase> sm_objekts
        {
            get
            {
                // Unlike the other collections, this list is created without checking whether the
                // map is open.
                if (_sm_objekt == null)
                {
                    _sm_objekt = new List<SocialMapObjectsBase>();
                }
                return _sm_objekt;
            }
        }

        /// <summary>
        /// gibt die Sm-Relations (im TabObjektbeziehungen sichtbar)
        /// </summary>
        public SocialMapRelationCollection Relation
        {
            get
            {
                if (_Relation == null && IsSocialMapOpen)
                {
                    _Relation = new SocialMapRelationCollection();
                    _Relation.Parent = this;
                }
                return _Relation;
            }
        }

        public SocialMapHelperCollection Helper
        {
            get
            {
                if (_helper == null && IsSocialMapOpen)
                {
                    _helper = new SocialMapHelperCollection();
                    _helper.Parent = this;

                }
                return _helper;
            }
        }
        public SocialMapContainerCollection Container
        {
            get
            {
                if (_Container == null && IsSocialMapOpen)
                {
                    _Container = new SocialMapContainerCollection();
                    _Container.Parent = this;
                }
                return _Container;
            }
        }


        #endregion
        #region IDisposable Members

        /// <summary>
        /// Dispose aller Objekte
        /// </summary>
        public void Dispose()
        {
            // Only references are dropped here; after sm_window is null, IsSocialMapOpen reports
            // false, so the lazy collection properties create nothing new.
            _PersonObjects = null;
            _Relation = null;
            sm_window = null;
            _Container = null;
        }
        #endregion
    }
}
