using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text;
using CALDARIX.Helpers;
using CALDARIX.Functions;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using SocialMap.Core.Data;
using DevComponents.DotNetBar;
using SocialMap.SocialMapPerspective2.Functions;
using CALDARIX.Models;
using SocialMap.Core.Models;
using DevComponents.DotNetBar.Controls;
using SocialMap.SocialMapPerspective2.Models;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols;

namespace SocialMap.SocialMapPerspective2.Data
{
    /// <summary>
    /// Datamodel for objects
    /// </summary>
    public class SM_ObjektsData
    {
        /// <summary>
        /// name of the thirdpartyobjectsid column
        /// </summary>
        public const string COLUMN_THIRDPARTYID = "thirdpartyobjectsid";
        /// <summary>
        /// Parent datamodel
        /// </summary>
        private SM_SocialMapPerspectiveData sm_perspectiveData;
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="daten"></param>
        public SM_ObjektsData(SM_SocialMapPerspectiveData daten)
        {
            this.sm_perspectiveData = daten;
        }

        #region Private Methods

        /// <summary>
        /// Returns the dataset which contains all relevant data
        /// </summary>
        private DataSet sm_elementData
        {
            get { return this.sm_perspectiveData.sm_elementData; }
        }

        /// <summary>
        /// returns the datatable for objects
        /// </summary>
        public DataTable sm_tableObjects
        {
            get { return this.sm_perspectiveData.sm_elementData.Tables[SM_DataTables.objects.ToString()]; }
        }

        /// <summary>
        /// returns the datatable for objects_case
        /// </summary>
        public DataTable sm_tableObjectsCase
        {
            get { return this.sm_perspectiveData.sm_elementData.Tables[SM_DataTables.objects_case.ToString()]; }
        }

        /// <summary>
        /// returns the datatable for objects_anamnesis
        /// </summary>
        public DataTable sm_tableObjectsAnamnesis
        {
            get { return this.sm_perspectiveData.sm_elementData.Tables[SM_DataTables.objects_anamnesis.ToString()]; }
        }

        #endregion

        #region Events

        /// <summary>
        /// Raise event. but the objekt must be initalized before
        /// </summary>
        /// <param name="objekt"></param>
        public void sm_raiseObjektAdd(SM_Objekte objekt)
        {
            this.sm_onObjektAdded(objekt);
        }


        /// <summary>
        /// Occurs after the content (with data) in the dimension poit object has been changed
        /// </summary>
        public event SM_DimensionPointContentChanged sm_dimensionPointContentChanged;

        /// <summary>
        /// Call the dimension point changed event, if there is one
        /// </summary>
        /// <param name="dimpoint"></param>
        /// <param name="value"></param>
        protected void sm_onDimensionPointContentChanged(SM_DimensionPoint dimpoint, object value)
        {
            if (this.sm_dimensionPointContentChanged != null)
            {
                if (value == null || value.ToString() == String.Empty)
                {
                    this.sm_dimensionPointContentChanged.Invoke(dimpoint, this.sm_perspectiveData.sm_isDefinedContent(dimpoint.sm_elementType, dimpoint.sm_parentObjekt.sm_guid));
                }
                else
                {
                    this.sm_dimensionPointContentChanged.Invoke(dimpoint, true);
                }
            }
        }


        /// <summary>
        /// Occurs after a objekt has been initalized and is ready to draw on the sheet
        /// </summary>
        public event SM_ObjektAdded sm_objektAdded;

        /// <summary>
        /// Call the objekt-added event, if there is one
        /// </summary>
        /// <param name="objekt"></param>
        protected void sm_onObjektAdded(SM_Objekte objekt)
        {
            if (this.sm_objektAdded != null) this.sm_objektAdded.Invoke(objekt);
        }


        /// <summary>
        /// Occurs after the base data for a objekt has been changed
        /// </summary>
        public event SM_ObjektBaseDrawingDataChanged sm_objektBaseDrawingDataChanged;

        /// <summary>
        /// Call the objekt-DrawingDataChanged event, if there is one
        /// </summary>
        /// <param name="objekt">The objekt</param>
        /// <param name="basedata">The new Drawing Data</param>
        protected void sm_onObjektBaseDrawingDataChanged(SM_Objekte objekt, SM_ObjektDrawingModel basedata)
        {
            if (this.sm_objektBaseDrawingDataChanged != null) this.sm_objektBaseDrawingDataChanged.Invoke(objekt, basedata);
        }


        /// <summary>
        /// Occurs if a objekt will be removed
        /// </summary>
        public event SM_ObjektRemoving sm_objektRemoving;

        /// <summary>
        /// Call the objekt-Removing event, if there is one
        /// </summary>
        /// <param name="objekt">The objekt</param>
        /// <returns>True if remove can be excuted, false if its rejected</returns>
        protected bool sm_onObjektRemoving(SM_Objekte objekt)
        {
            if (this.sm_objektRemoving != null)
            {
                SM_RemovingEventArgs argument = new SM_RemovingEventArgs();
                this.sm_objektRemoving.Invoke(objekt, argument);
                return !argument.sm_cancel;
            }
            else
            {
                return true;
            }
        }


        /// <summary>
        /// Occurs after a objekt has been removed
        /// </summary>
        public event SM_ObjektRemoved sm_objektRemoved;

        /// <summary>
        /// Call the objekt-removed event, if there is one
        /// </summary>
        /// <param name="objekt"></param>
        protected void sm_onObjektRemoved(SM_Objekte objekt)
        {
            try
            {
                if (this.sm_objektRemoved != null) this.sm_objektRemoved.Invoke(objekt);
            }
            catch (Exception ex) 
            {
                DebugLogbook.write(ex);
            }
        }


        /// <summary>
        /// Occurs after the location of an objekt has been changed
        /// </summary>
        /// <remarks>Can be an absolute or relating change! This include the change-indicator</remarks>
        public event SM_ObjektLocationChanged sm_objektLocationChanged;

        /// <summary>
        /// Call the objekt-location-changed event, if there is one
        /// </summary>
        /// <param name="objekt"></param>
        protected void sm_onObjektLocationChanged(SM_Objekte objekt)
        {
            if (this.sm_objektLocationChanged != null) this.sm_objektLocationChanged.Invoke(objekt);
        }


        /// <summary>
        /// Occurs after the parent of an objekt has been changed
        /// </summary>
        public event SM_ObjektParentChanged sm_objektParentChanged;

        /// <summary>
        /// Call the objekt-parent-changed event, if there is one
        /// </summary>
        /// <param name="objekt"></param>
        /// <param name="oldPage"></param>
        /// <param name="newPage"></param>
        protected void sm_onObjektParentChanged(SM_Objekte objekt, SM_SocialMapTabPageDraft oldPage, SM_SocialMapTabPageDraft newPage)
        {
            if (this.sm_objektParentChanged != null)
            {
                SM_ObjektParentChangedEventArgs args = new SM_ObjektParentChangedEventArgs();
                args.sm_newTabPage = newPage;
                args.sm_oldTabPage = oldPage;
                this.sm_objektParentChanged.Invoke(objekt, args);
            }
        }


        /// <summary>
        /// occurs after the content of an objekt has been changed
        /// </summary>
        public event SM_ObjektContentChanged sm_objektContentChanged;


        /// <summary>
        /// occurs if the content of an objekt should be changed
        /// </summary>
        public event SM_ObjektContentChanging sm_objektContentChanging;

        /// <summary>
        /// change the contents for an objekt but first: call events to ask for changes
        /// </summary>
        /// <param name="objekt">The objekt witch changed</param>
        /// <param name="changingArgument">is the objekt changing or has changed?</param>
        /// <param name="oldValue">old value</param>
        /// <param name="newValue">new value</param>
        /// <returns>true when the value can be changed</returns>
        private bool sm_oncontentChanged(SM_Objekte objekt, SM_ContentChanger changingArgument, SM_PropertyWindowValueData oldValue, SM_PropertyWindowValueData newValue)
        {
            // Falls die Objekte bereits in der Löschwarteschlange sind, dann die Änderung ignorieren
            if (!SM_SocialMapElementDraft.sm_isAlive(objekt)) return false;

            // A null newValue means a removal, so the old value decides which property is
            // affected; at least one of the two must be non-null or this line throws.
            SM_PropertyWindowValueData checkValue = newValue != null ? newValue : oldValue;
            // Properties with no GUI content identifier that are also not drawn are not announced
            // at all, so no subscriber is asked and no changed event fires for them.
            if (checkValue.sm_propertyWindowData.sm_contentIdentifier == SM_ContentIdentifierForGUIChanges.None
                && !checkValue.sm_propertyWindowData.sm_isDrawable) return false;

            // After a change, the handler whose target is the object itself runs first, so the
            // object is updated before any other subscriber reacts to the same change.
            if (changingArgument == SocialMap.SocialMapPerspective2.Data.SM_ObjektsData.SM_ContentChanger.Changed)
            {
                SM_ObjektContentChangedEventArgs arg = new SM_ObjektContentChangedEventArgs(checkValue.sm_propertyWindowData, oldValue, newValue);
                if (this.sm_objektContentChanged != null)
                {
                    //weiterreichen an SM_SocialMapPerspectiveClass, der nur das Event vom Oben kennt
                    foreach (Delegate del in this.sm_objektContentChanged.GetInvocationList())
                    {
                        SM_ObjektContentChanged radar = ((SM_ObjektContentChanged)del);
                        if (radar.Target == objekt)
                        {
                            radar.DynamicInvoke(new object[] { objekt, arg });
                            break;
                        }
                    }
                    // Second pass: every other subscriber gets the same argument; the object's own
                    // handler is skipped because it already ran.
                    foreach (Delegate del in this.sm_objektContentChanged.GetInvocationList())
                    {
                        SM_ObjektContentChanged radar = ((SM_ObjektContentChanged)del);
                        if (radar.Target != objekt) radar.DynamicInvoke(new object[] { objekt, arg });
                    }
                }

                return true;
            }
            else
            {
                // Before a change only the object's own handler is asked; other subscribers of the
                // changing event are never consulted here.
                SM_ObjektContentChangingEventArgs e = new SM_ObjektContentChangingEventArgs(checkValue.sm_propertyWindowData, oldValue, newValue);
                if (this.sm_objektContentChanging != null)
                {
                    //weiterreichen an SM_SocialMapPerspectiveClass, der nur das Event vom Oben kennt
                    foreach (Delegate del in this.sm_objektContentChanging.GetInvocationList())
                    {
                        SM_ObjektContentChanging radar = ((SM_ObjektContentChanging)del);
                        if (radar.Target == objekt)
                        {
                            radar.DynamicInvoke(new object[] { objekt, e });
                            // The first handler belonging to the object decides alone, and its
                            // cancel flag turns into the return value.
                            return !e.sm_cancel;
                        }
                    }
                }
                // With no handler for this object the change is always allowed.
                return true;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Zählt alle registrierten Event-Subscribers.
        /// </summary>
        public int sm_eventCheck()
        {
            int count = 0;

            if (this.sm_dimensionPointContentChanged != null)
            {
                count += this.sm_dimensionPointContentChanged.GetInvocationList().Length;
            }

            if (this.sm_objektAdded != null)
            {
                count += this.sm_objektAdded.GetInvocationList().Length;
            }

            if (this.sm_objektBaseDrawingDataChanged != null)
            {
                count += this.sm_objektBaseDrawingDataChanged.GetInvocationList().Length;
            }

            if (this.sm_objektContentChanged != null)
            {
                count += this.sm_objektContentChanged.GetInvocationList().Length;
            }

            if (this.sm_objektContentChanging != null)
            {
                count += this.sm_objektContentChanging.GetInvocationList().Length;
            }

            if (this.sm_objektLocationChanged != null)
            {
                count += this.sm_objektLocationChanged.GetInvocationList().Length;
            }

            if (this.sm_objektParentChanged != null)
            {
                count += this.sm_objektParentChanged.GetInvocationList().Length;
            }

            if (this.sm_objektRemoved != null)
            {
                count += this.sm_objektRemoved.GetInvocationList().Length;
            }

            if (this.sm_objektRemoving != null)
            {
                count += this.sm_objektRemoving.GetInvocationList().Length;
            }

            if (this.sm_objektVisibilityChanged != null)
            {
                count += this.sm_objektVisibilityChanged.GetInvocationList().Length;
            }

            if (this.sm_objektVisibilityChanging != null)
            {
                count += this.sm_objektVisibilityChanging.GetInvocationList().Length;
            }

            return count;
        }

        /// <summary>
        /// Holder for all created Objekts on the active page
        /// </summary>
        private List<SM_Objekte> _sm_objekts = new List<SM_Objekte>();
        /// <summary>
        /// Holder for all created Objekts on the active page
        /// </summary>
        public List<SM_Objekte> sm_objekts
        {
            get { return _sm_objekts; }
        }

        /// <summary>
        /// Möglichkeit für Tabelle mit Daten zum Öffnen befüllen
        /// </summary>
        public enum ArbeitsbereichLayer : int
        {
            /// <summary>
            /// Gebe alle Elemente zurück!
            /// </summary>
            AllElements = 1,
            /// <summary>
            /// Gebe nur die Elemente zurück, die nicht in einem Container liegen!
            /// </summary>
            NoneInContainer = 2,
            /// <summary>
            /// Gebe nur die Elemente zurück, die in einem Container liegen!
            /// </summary>
            AllInContainer = 3
        }

        /// <summary>
        /// Gibt an, ob eine Änderung gerade angefragt wird oder bereits erfolgt ist
        /// </summary>
        private enum SM_ContentChanger : int
        {
            Changing = 0,
            Changed = 1
        }

        /// <summary>
        /// Erstelle eine List mit den Objekten der History in der Reihenfolge, in der sie gezeichnet werden sollen:
        /// zuerst die Container nach Level, dann Original vor Kopie, dann nach Sortierung und Y-Position
        /// </summary>
        /// <param name="historyguid">Die Guid der History</param>
        /// <returns>List mit ObjektCreationModeln</returns>
        public List<SM_ObjectCreationModel> sm_getCreatingList(String historyguid)
        {

            // The history guid is placed directly inside the filter string, so a quote in it would
            // break the expression.
            DataRow[] rows =
                 this.sm_tableObjectsCase.Select("fk_history='" + historyguid + "'");
            List<SM_ObjectCreationModel> completelist = new List<SM_ObjectCreationModel>();
            SM_ObjectCreationModel tempob;
            DataRow objectsdatarow;
            StringCollection ContainerGuidCollection = new StringCollection();
            for (int i = 0; i < rows.Length; i++)
            {
                tempob = new SM_ObjectCreationModel();
                tempob.sm_objectscaseGuid = rows[i]["guid"].ToString();
                tempob.sm_container = rows[i]["fk_container"].ToString();
                // position_x and position_y must be stored as int; a null or another numeric type
                // fails the cast.
                tempob.sm_loaction = new Point((int)rows[i]["position_x"], (int)rows[i]["position_y"]);
                if (rows[i]["fk_orginal"] != System.DBNull.Value) tempob.sm_parentObjectsGuid = (String)rows[i]["fk_orginal"];

                objectsdatarow = rows[i].GetParentRow("objects.guid:objects_case.fk_objects");
                // Rows whose base object is missing are logged and skipped, so the list can be
                // shorter than the history.
                if (objectsdatarow == null)
                {
                    DebugLogbook.write(new Exception("can't get objects row for this guid=" + rows[i]["guid"].ToString()));
                    continue;
                }
                tempob.sm_objectsGuid = objectsdatarow["guid"].ToString();
                tempob.sm_elementTyp = (SM_ElementTypes)Enum.Parse(typeof(SM_ElementTypes), objectsdatarow["role"].ToString());
                tempob.sm_sort = (short)objectsdatarow["creation_order_on_open"];
                tempob.sm_visible = (bool)rows[i]["visible"];
                // Only top-level containers start a chain; they get level 0 and are numbered in
                // the order found.
                if (tempob.sm_container == "00000000-0000-0000-0000-000000000000" && tempob.sm_elementTyp == SM_ElementTypes.container)
                {
                    ContainerGuidCollection.Add(tempob.sm_objectscaseGuid);
                    // Nested containers get their level in sm_setLevelToList; non-containers keep
                    // the default level.
                    tempob.sm_level = 0;
                }
                completelist.Add(tempob);
            }
            for (int i = 0; i < ContainerGuidCollection.Count; i++)
            {
                // Each top-level container passes i + 1 as the level for its direct child
                // containers, so nested levels depend on the order of top-level containers.
                // Example: with two top-level containers, children of the second get level 2,
                // grandchildren 3.
                this.sm_setLevelToList(ref completelist, (short)(i + 1), ContainerGuidCollection[i]);
            }
            objectsdatarow = null;
            tempob = null;
            rows = null;
            //Sortiere die Liste:
            completelist.Sort(
            delegate(SM_ObjectCreationModel x, SM_ObjectCreationModel y)
            {
                // Objects with a level of 0 or more are ordered by level and all come before those
                // with a negative level, so containers are drawn before what they hold.
                if (x.sm_level >= 0 && y.sm_level >= 0)
                {
                    return x.sm_level.CompareTo(y.sm_level);
                }
                else if (x.sm_level >= 0 && y.sm_level < 0)
                {
                    return -1;
                }
                else if (x.sm_level < 0 && y.sm_level >= 0)
                {
                    return 1;
                }
                //sicherstellen das Orginal vor Kopie:
                if (x.sm_isOriginal.CompareTo(y.sm_isOriginal) != 0)
                {
                    // Reversed comparison: true sorts before false, so originals come before their
                    // copies.
                    return y.sm_isOriginal.CompareTo(x.sm_isOriginal);
                }
                //orderbykey
                if (x.sm_sort.CompareTo(y.sm_sort) == 0)
                {
                    //orderby y ASC
                    return x.sm_loaction.Y.CompareTo(y.sm_loaction.Y);
                }
                else
                {
                    return x.sm_sort.CompareTo(y.sm_sort);
                }
            });
            return completelist;
        }

        /// <summary>
        /// setzt rekursiv für den Container und für die Elemente im Container das Level, sodass beim Zeichnen der visuellen Elemente geprüft werden kann, ob sie schon existieren
        /// </summary>
        /// <param name="list"></param>
        /// <param name="level"></param>
        /// <param name="parentguid"></param>
        /// <returns></returns>
        private int sm_setLevelToList(ref List<SM_ObjectCreationModel> list, short level, string parentguid)
        {
            // Only the value of the last container found is kept, so the return is not the maximum
            // over all branches.
            int maxlevel = level;
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].sm_container == parentguid && list[i].sm_elementTyp == SM_ElementTypes.container)
                {
                    list[i].sm_level = level;
                    // Recursion follows container nesting; a container that lists itself or a
                    // cycle as parent would never end.
                    maxlevel = this.sm_setLevelToList(ref list, (short)(level + 1), list[i].sm_objectscaseGuid);
                }
            }
            return maxlevel;
        }

        /// <summary>
        /// if there are any graphical changes to save
        /// </summary>
        private bool _ContentChangedGrafics = false;
        /// <summary>
        /// if there are any graphical changes to save
        /// </summary>
        public bool SM_ContentChangedGrafics
        {
            get { return _ContentChangedGrafics; }
        }

        /// <summary>
        /// Check if the original objekt has a copy in a CheckingTabpage
        /// </summary>
        /// <param name="original">The original objekt</param>
        /// <param name="CheckingTabpage">Tab page to check copies</param>
        /// <returns>true, wenn sich eine Kopie in dieser Tabpage befindet</returns>
        public bool sm_existsCopyIn(SM_Objekte original, SM_SocialMapTabPageDraft CheckingTabpage)
        {
            return this.sm_existsCopyIn(original, CheckingTabpage, false);
        }
        /// <summary>
        /// Check if the original objekt has a copy in a CheckingTabpage
        /// </summary>
        /// <param name="original">The original objekt</param>
        /// <param name="CheckingTabpage">Tab page to check copies</param>
        /// <returns>true, wenn sich eine Kopie in dieser Tabpage befindet</returns>
        public bool sm_existsCopyIn(SM_Objekte original, SM_SocialMapTabPageDraft CheckingTabpage, Boolean visibleCopyOnly)
        {
            // The original's own page counts as containing a copy, even when visibleCopyOnly is
            // set.
            if (original.sm_original.sm_parentTabpage == CheckingTabpage) return true;
            return original.sm_copies.Exists(delegate(SM_Objekte copy)
            {
                if (visibleCopyOnly)
                {
                    return ((copy.sm_parentTabpage == CheckingTabpage) && copy.sm_visible);
                }
                return (copy.sm_parentTabpage == CheckingTabpage);
            });
        }

        #region conversion
        /// <summary>
        /// Convert a object from one type to another type
        /// </summary>
        /// <param name="ObjectsCaseGuid">the objectscaseguid which is the link to the object with informations like position, title, gender</param>
        /// <param name="Ziel">Target type</param>
        /// <returns>true if it's done</returns>
        public Boolean SM_Convert(String ObjectsCaseGuid, SM_AllObjects Ziel)
        {
            String ObjectsGuid = this.SM_GetBaseGuid(Ziel);
            if (!EveryDayFunctions.isValidGuid(ObjectsGuid)) return false;
            // The target base row must exist before anything is changed, so a bad type leaves the
            // data untouched.
            if (this.sm_perspectiveData.sm_elementData.Tables[SM_DataTables.objects.ToString()].Rows.Find(ObjectsGuid) == null) return false;

            SM_ElementTypes newType = SM_SocialMapFunctions.sm_convertStringToElementType(
                this.sm_perspectiveData.sm_elementData.Tables[SM_DataTables.objects.ToString()].Rows.Find(ObjectsGuid)["role"].ToString());
            // Converting to the type the object already has is refused and reported as false.
            if (this.SM_GetElementTyp(ObjectsCaseGuid) == newType) return false;
            DataRow objectscaserow;
            objectscaserow = this.sm_perspectiveData.sm_elementData.Tables[SM_DataTables.objects_case.ToString()].Rows.Find(ObjectsCaseGuid);
            if (objectscaserow == null) return false;
            objectscaserow.BeginEdit();
            objectscaserow["fk_objects"] = ObjectsGuid;
            objectscaserow.EndEdit();
            // AcceptChanges marks the new base as already saved, so it no longer counts as a
            // pending change of this row.
            objectscaserow.AcceptChanges();
            // Each property row is moved to the matching property of the new type via
            // propertywindow_link; rows with no link keep their old property.
            DataRow[] rowsOAnamnesisrow = objectscaserow.GetChildRows("objects_case.guid:objects_anamnesis.fk_objectscase");
            DataRow[] rows = null;
            for (int i = 0; i < rowsOAnamnesisrow.Length; i++)
            {
                rows = this.sm_elementData.Tables[SM_DataTables.property_window_mapping.ToString()].Select(
                    "fk_propertywindow_from = '" + rowsOAnamnesisrow[i]["fk_propertywindow"].ToString() + "' AND elementtyp = '" + newType.ToString() + "'");
                if (rows != null && rows.Length > 0)
                {
                    rowsOAnamnesisrow[i].BeginEdit();
                    rowsOAnamnesisrow[i]["fk_propertywindow"] = rows[0]["fk_propertywindow_to"];
                    rowsOAnamnesisrow[i].EndEdit();
                    rowsOAnamnesisrow[i].AcceptChanges();
                }
            }
            objectscaserow = null;
            rowsOAnamnesisrow = null;
            rows = null;
            return true;
        }
        #endregion

        #region base

        /// <summary>
        /// Hole Informationen über die Basisdaten
        /// </summary>
        /// <param name="Objects_guid">ObjektGuid der Basen</param>
        /// <param name="spalte">Spalte, in der der Wert steht</param>
        /// <returns></returns>
        private Object SM_GetBaseData(string Objects_guid, String spalte)
        {
            // Several base rows with the same guid are possible in the filter; the lowest
            // draworder wins.
            DataRow[] tempDataRow = this.sm_tableObjects.Select("guid='" + Objects_guid + "'", "draworder ASC");
            if (tempDataRow.Length > 0)
            {
                if (!tempDataRow[0].IsNull(spalte))
                {
                    if (tempDataRow[0][spalte] != null) return tempDataRow[0][spalte];
                }
            }
            return null;
        }

        /// <summary>
        /// Hole das Image der Basis
        /// </summary>
        /// <param name="Objects_guid">ObjektGuid der Basis</param>
        /// <returns></returns>
        public Image SM_GetBaseImage(String Objects_guid)
        {
            return this.sm_perspectiveData.sm_getObjectDrawingData(Objects_guid).sm_image;
        }
        /// <summary>
        /// gibt ein small-thumbnail für die base-deffinition zurück (50x50)
        /// </summary>
        /// <param name="Objects_guid">ObjektGuid der Basis</param>
        /// <returns></returns>
        public Image SM_GetBaseThumbnail(String Objects_guid)
        {
            Image i = this.SM_GetBaseImage(Objects_guid);
            // Results are always 50 by 50 pixels, without keeping the aspect ratio.
            return i.GetThumbnailImage(50, 50, new Image.GetThumbnailImageAbort(GraphicFunctions.thumbnailCallback), IntPtr.Zero);
        }

        /// <summary>
        /// gibt den typ des objektes zurück
        /// </summary>
        /// <param name="ObjectsCaseGuid"></param>
        /// <returns></returns>
        public SM_ElementTypes SM_GetElementTyp(string ObjectsCaseGuid)
        {
            SM_Objekte objekt = this.sm_getAsObjekt(ObjectsCaseGuid);
            if (SM_SocialMapElementDraft.sm_isAlive(objekt)) return objekt.sm_elementType;
            return SM_ElementTypes.empty;
        }

        /// <summary>
        /// gibt den Typ des Elementes zurück
        /// </summary>
        /// <param name="Objects_guid">Die Guid der Basis</param>
        /// <returns>Enum-Datentyp</returns>
        public SM_ElementTypes SM_GetBaseElementTyp(String Objects_guid)
        {
            return this.sm_perspectiveData.sm_getObjectDrawingData(Objects_guid).sm_elementType;
        }

        /// <summary>
        /// gibt das geburtsdatum des objektes zurück
        /// </summary>
        /// <param name="objekt">das objekt</param>
        /// <returns>das datum als DateCALDARIX-Model</returns>
        public DateCALDARIX sm_getBirthdate(SM_Objekte objekt)
        {
            if (objekt.sm_elementType == SM_ElementTypes.objekt)
            {
                return DateCALDARIX.sm_parse(this.sm_perspectiveData.sm_objektsData.sm_getValueAsString(objekt.sm_guid, "96c51e36-a5ff-421e-b774-ce115b84d585"));
            }
            else if (objekt.sm_elementType == SM_ElementTypes.schwangerschaft)
            {
                return DateCALDARIX.sm_parse(this.sm_perspectiveData.sm_objektsData.sm_getValueAsString(objekt.sm_guid, "2f4857a1-35d6-4c79-bd82-919a61db2cd4"));
            }
            else if (objekt.sm_elementType == SM_ElementTypes.pet)
            {
                return DateCALDARIX.sm_parse(this.sm_perspectiveData.sm_objektsData.sm_getValueAsString(objekt.sm_guid, "769fecf5-579e-4917-81ba-2438fe49b264"));
            }
            return DateCALDARIX.sm_empty;
        }

        /// <summary>
        /// gibt die drawing-daten des objektes zurück (abhängig vom geschlecht des objektes)
        /// </summary>
        /// <param name="objekt">das objekt</param>
        /// <returns>die drawing-daten oder null</returns>
        public SM_ObjektDrawingModel sm_getObjectsDrawingData(SM_Objekte objekt)
        {
            if (objekt.sm_elementType == SM_ElementTypes.symptom)
            {
                String haserror = this.sm_perspectiveData.sm_objektsData.sm_getValueAsString(objekt.sm_guid, "055eb3f8-2aa1-4eb2-ae33-b83de286375c");
                // A symptom with any value in this property takes the first base image, otherwise
                // the second; gender is not considered.
                if (haserror.Length > 0)
                {
                    return this.sm_perspectiveData.sm_getObjectDrawingData("536f65e6-ff1c-4959-9496-aa09da010159");
                }
                else
                {
                    return this.sm_perspectiveData.sm_getObjectDrawingData("821aaae5-0894-40f2-82e0-982ba19db722");
                }
            }
            DataRow rowObjektCase = sm_tableObjectsCase.Rows.Find(objekt.sm_guid);
            if (rowObjektCase == null) return null;
            DataRow rowObject = rowObjektCase.GetParentRow("objects.guid:objects_case.fk_objects");
            if (rowObject == null) return null;
            String object_guid = rowObjektCase["fk_objects"].ToString();
            string gender = sm_getGender(objekt);
            // If the gender of the object differs from its base, a drawing variant of the same
            // base with that gender is used, else the base drawing.
            if (gender != rowObject["gender"].ToString())
            {
                SM_ObjektDrawingModel newData =
                    this.sm_perspectiveData.sm_objektDrawingDatas.Find(delegate(SM_ObjektDrawingModel drawdata)
                    {
                        if (drawdata.sm_parentObjectsGuid == object_guid && gender == drawdata.sm_gender)
                        {
                            return true;
                        }
                        return false;
                    });
                if (newData != null) return newData;
            }
            return this.sm_perspectiveData.sm_getObjectDrawingData(object_guid);
        }
        /// <summary>
        /// setzt die drawing-daten des objektes
        /// ACHTUNG! Geschlecht wird in Table-Objects und Table-Objects-Anamnesis gespeichert!!! Nur in Objects-Table wird der Wert hier gesetzt.
        /// </summary>
        /// <param name="objekt">Das Objekt</param>
        /// <param name="basedata">DrawingData</param>
        public void sm_setObjectsDrawingData(SM_Objekte objekt, SM_ObjektDrawingModel basedata)
        {
            // Only objects_case is changed; the base row is just checked to exist, and gender in
            // objects_anamnesis stays as it was.
            DataRow rowCase = sm_tableObjectsCase.Rows.Find(objekt.sm_guid);
            DataRow rowObject = sm_tableObjects.Rows.Find(basedata.sm_guid);
            if (rowCase == null || rowObject == null) return;
            rowCase.BeginEdit();
            rowCase["fk_objects"] = basedata.sm_guid;
            rowCase.EndEdit();
            rowCase = null;
            rowObject = null;
            this.sm_onObjektBaseDrawingDataChanged(objekt, basedata);
        }
        /// <summary>
        /// setzt das geburtsdatum des objektes
        /// </summary>
        /// <param name="objekt">das objekt</param>
        /// <param name="birthdate">das geburtsdatum</param>
        public void sm_setBirthdate(SM_Objekte objekt, DateCALDARIX birthdate)
        {
            // Only these three types have a birth date; for any other type nothing is stored and
            // no error is raised.
            if (objekt.sm_elementType == SM_ElementTypes.objekt)
            {
                this.sm_perspectiveData.sm_objektsData.sm_setValue(objekt, "96c51e36-a5ff-421e-b774-ce115b84d585", birthdate);
                return;
            }
            else if (objekt.sm_elementType == SM_ElementTypes.schwangerschaft)
            {
                this.sm_perspectiveData.sm_objektsData.sm_setValue(objekt, "2f4857a1-35d6-4c79-bd82-919a61db2cd4", birthdate);
                return;
            }
            else if (objekt.sm_elementType == SM_ElementTypes.pet)
            {
                this.sm_perspectiveData.sm_objektsData.sm_setValue(objekt, "769fecf5-579e-4917-81ba-2438fe49b264", birthdate);
                return;
            }
        }
        /// <summary>
        /// gibt das todesdatum des objektes zurück
        /// </summary>
        /// <param name="objekt">das objekt</param>
        /// <returns>das datum als DateCALDARIX-Model</returns>
        public DateCALDARIX sm_getDeathdate(SM_Objekte objekt)
        {
            if (objekt.sm_elementType == SM_ElementTypes.objekt)
            {
                return DateCALDARIX.sm_parse(this.sm_perspectiveData.sm_objektsData.sm_getValueAsString(objekt.sm_guid, "5d1af06a-f082-45dc-9852-e0390af8d8c8"));
            }
            else if (objekt.sm_elementType == SM_ElementTypes.todgeburt)
            {
                return DateCALDARIX.sm_parse(this.sm_getValueAsString(objekt.sm_guid, "8e17cf77-5a23-4c8e-86e4-1a7f450fbc94"));
            }
            else if (objekt.sm_elementType == SM_ElementTypes.pet)
            {
                return DateCALDARIX.sm_parse(this.sm_getValueAsString(objekt.sm_guid, "966d3a9c-817b-430c-83ce-67e8dd20afea"));
            }
            return DateCALDARIX.sm_empty;
        }
        /// <summary>
        /// setzt das todesdatum des objektes
        /// </summary>
        /// <param name="objekt">das objekt</param>
        /// <param name="deathdate">das todesdatum</param>
        public void sm_setDeathdate(SM_Objekte objekt, DateCALDARIX deathdate)
        {
            if (objekt.sm_elementType == SM_ElementTypes.objekt)
            {
                this.sm_perspectiveData.sm_objektsData.sm_setValue(objekt, "5d1af06a-f082-45dc-9852-e0390af8d8c8", deathdate);
                return;
            }
            else if (objekt.sm_elementType == SM_ElementTypes.todgeburt)
            {
                this.sm_perspectiveData.sm_objektsData.sm_setValue(objekt, "8e17cf77-5a23-4c8e-86e4-1a7f450fbc94", deathdate);
                return;
            }
            else if (objekt.sm_elementType == SM_ElementTypes.pet)
            {
                this.sm_perspectiveData.sm_objektsData.sm_setValue(objekt, "966d3a9c-817b-430c-83ce-67e8dd20afea", deathdate);
                return;
            }
        }

        /// <summary>
        /// gibt das alter aus geburts- und todesdatum an zu gegebenem zeitpunkt zurück (=today)
        /// </summary>
        /// <param name="objekt">objekt</param>
        /// <returns>int alter in jahren (-1 = fehler)</returns>
        public int sm_getAge(SM_Objekte objekt)
        {
            return this.sm_getAge(this.sm_getBirthdate(objekt), this.sm_getDeathdate(objekt));
        }

        /// <summary>
        /// gibt das alter aus geburts- und todesdatum an zu gegebenem zeitpunkt zurück (=today)
        /// </summary>
        /// <param name="birthdate">das geburtsdatum</param>
        /// <param name="deathdate">das todesdatum</param>
        /// <returns>int alter in jahren (-1 = fehler)</returns>
        public int sm_getAge(DateCALDARIX birthdate, DateCALDARIX deathdate)
        {
            // Without a birth year the age is -1.
            if (birthdate.year < 1)
            {
                return -1;
            }
            // A death year of 0 means still alive, so the age is measured up to today.
            if (deathdate.year == 0)
            {
                deathdate = new DateCALDARIX(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
            }
            // The year difference drops by one if the birthday has not yet come in the final year.
            // Example: born 1990-05-10, today 2020-03-01 gives 30 - 1 = 29.
            int result = deathdate.year - birthdate.year;
            if (deathdate.month < birthdate.month || (deathdate.month == birthdate.month && deathdate.day < birthdate.day))
            {
                result -= 1;
            }
            return result;
        }

        /// <summary>
        /// gibt die Guid für das Symbol zurück
        /// </summary>
        /// <param name="objekt">Der Typ, für den die Guid ermittelt werden soll</param>
        /// <returns>string</returns>
        public String SM_GetBaseGuid(SM_AllObjects objekt)
        {
            switch (objekt)
            {
                case SM_AllObjects.Family: return "9fb2a1b7-5ba5-4851-98fb-dc2e52ba698b";
                case SM_AllObjects.Mother: return "deda166b-9e38-437b-8850-80dbe13c703f";
                case SM_AllObjects.Father: return "1650e302-173f-4e7a-8810-7000d09b2980";
                case SM_AllObjects.Son: return "9003fd9c-94ed-469a-85db-edae29769ff5";
                case SM_AllObjects.Parents: return "5b5f572f-5cae-4d2a-b053-cb9942da8c60";
                case SM_AllObjects.FamilyChild: return "7d938e65-0910-4949-a5e3-0cc3c6466692";
                case SM_AllObjects.Daugther: return "7dd4754c-855e-4c50-8c95-b454bc0c4063";
                case SM_AllObjects.Grandmother: return "d21143d9-0e4c-4207-b238-00f7c811dbc7";
                case SM_AllObjects.Grandfather: return "6bc07937-6b8e-434b-aea6-2d5090c89660";
                case SM_AllObjects.GrandParents: return "2d69b083-a227-495e-8f4c-bf7c56e05391";
                case SM_AllObjects.School: return "7e89c13e-cd68-4829-aff4-8d4689ebc030";
                case SM_AllObjects.Work: return "b9382360-b161-40e8-a955-792853d40461";
                case SM_AllObjects.Asylumm: return "54b15c13-1abe-47d4-ab7b-2632f6300de9";
                case SM_AllObjects.CircleOfFriends: return "30fb6b4d-4250-4454-9e97-f52e0eb1f713";
                case SM_AllObjects.Others: return "0f389415-2ae7-4726-8dc0-f6f8f58a6a2f";
                case SM_AllObjects.Man: return "6c98d3e3-5716-4aa0-b51a-e76b941a2ab8";
                case SM_AllObjects.Woman: return "f3765330-6354-4cc2-824a-76c108dee7f8";
                case SM_AllObjects.Boy: return "1e5e7fad-0155-4196-bbe0-9710231b4e80";
                case SM_AllObjects.Girl: return "c81bab99-6d87-4315-8877-69539c95363f";
                case SM_AllObjects.HelperMale: return "a9505c4b-8956-4968-a96c-fdee443fd2cf";
                case SM_AllObjects.HelperFeMale: return "a17acc70-f157-4d1c-85a8-7f4096f40d0b";
                case SM_AllObjects.Childbearing: return "9fcd7e9b-acaf-42e6-b75e-3bee9d6141c5";
                case SM_AllObjects.Stillbirth: return "01766050-e751-4ea6-8521-36411f0a0978";
                case SM_AllObjects.Abortion: return "6f0217df-0940-471b-86e5-2dc1026ffa92";
                case SM_AllObjects.ProblemTarget: return "536f65e6-ff1c-4959-9496-aa09da010159";
                case SM_AllObjects.Adult: return "30f3fc88-6759-44a2-8a58-bf2d4122ae72";
                case SM_AllObjects.Child: return "ca4e9566-0c50-4144-8de1-cf58290e482a";
                // Unknown types give an empty string, which SM_Convert rejects as no valid guid.
                default: return string.Empty;
            }
        }

        /// <summary>
        /// does the history contain someone index-person
        /// </summary>
        /// <param name="HistoryGuid">the history guid. always look into the active history</param>
        /// <returns>true if found an index-person</returns>
        public bool sm_containsIndexPerson(String HistoryGuid)
        {
            DataRow[] rows;
            DataRow r2;
            // Unlike sm_getIndexFromHistory, this matches only the exact Boolean.TrueString text
            // and ignores visibility, so the two can disagree.
            rows = this.sm_tableObjectsAnamnesis.Select("fk_propertywindow ='1daf98bd-f2a8-4616-9e7d-4501a9689576' AND value='" + Boolean.TrueString + "'");
            for (int i = 0; i < rows.Length; i++)
            {
                r2 = rows[i].GetParentRow("objects_case.guid:objects_anamnesis.fk_objectscase");
                // GetParentRow can return null for an orphaned property row, which would throw
                // here.
                if (r2["fk_history"].ToString() == HistoryGuid)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// General method to check if there is any important input inside a group / checks only the first entry for each realestate object
        /// </summary>
        /// <param name="group">property window group data</param>
        /// <param name="objekt">objektguid or null if the object isn't important</param>
        /// <returns></returns>
        public bool sm_isDefinedContent(SM_PropertyWindowGroupData group, SM_Objekte objekt)
        {
            if (group == null) return false;
            // A group without controls would give "IN()", which the filter syntax rejects, so it
            // returns early.
            if (group.sm_controlslist.Count == 0) return false;

            StringBuilder sb = new StringBuilder();
            sb.Append("fk_propertywindow IN(");
            for (int i = 0; i < group.sm_controlslist.Count; i++)
            {
                sb.AppendFormat("'{0}'", group.sm_controlslist[i].sm_guid);
                if (i+1 < group.sm_controlslist.Count) sb.Append(", ");
            }
            sb.Append(") AND value <> ''");
            // The clause starts with no space; it relies on the closing quote before it to keep
            // the filter parseable.
            if (objekt != null) sb.AppendFormat("AND fk_objectscase = '{0}'", objekt.sm_guid);
            return this.sm_tableObjectsAnamnesis.Select(sb.ToString()).Length > 0;
        }

        #region get-set-Objekt

        /// <summary>
        /// Hole ein Objekt aus der Objekte-Gesamt-Liste (der Sheet)
        /// </summary>
        /// <param name="objectsguid">objectsguid</param>
        /// <returns>Objekt</returns>
        public SM_Objekte sm_getObjekt(String objectsguid)
        {
            return sm_objekts.Find(delegate(SM_Objekte ob) { return StringFunctions.isEqual(ob.sm_guid, objectsguid); });
        }

        /// <summary>
        /// Hole die Objekte aus der Objekte-Gesamt-Liste (der Sheet), die in der Liste objectsguids vorhanden sind
        /// </summary>
        /// <param name="objectsguids">liste von objectsguids</param>
        /// <returns>Liste mit Objekten</returns>
        public List<SM_Objekte> sm_getObjekts(List<String> objectsguids)
        {
            // Objects are returned in the order of sm_objekts, not in the order of the guid list.
            return sm_objekts.FindAll(delegate(SM_Objekte ob) { return objectsguids.Contains(ob.sm_guid); });
        }

        /// <summary>
        /// Holt alle Objekte aus einem Container
        /// </summary>
        /// <param name="container">Holt alle Objekte aus einem Container</param>
        /// <returns>Liste mit Objekten</returns>
        public List<SM_Objekte> sm_getContainerObjekts(SM_Objekte container, bool IncludeInvisibles)
        {
            List<string> guids = new List<string>();
            string filter = string.Format("fk_container = '{0}'", container.sm_guid);
            // Filtering on the text 'true' depends on the boolean column comparing with that
            // string.
            if (!IncludeInvisibles) filter += " AND visible='true'";
            DataRow[] rows = this.sm_tableObjectsCase.Select(filter);
            for (int i = 0; i < rows.Length; i++) guids.Add(rows[i]["guid"].ToString());
            return this.sm_getObjekts(guids);
        }

        /// <summary>
        /// Holt alle Objekte die den angegebenen als Kopie haben
        /// </summary>
        /// <param name="org">Holt alle Objekte die den angegebenen als Original haben</param>
        /// <returns>Liste mit Objekten</returns>
        public List<SM_Objekte> sm_getCopies(SM_Objekte org)
        {
            List<string> guids = new List<string>();
            // Copies are found through the original, so passing any copy gives all copies of the
            // same original.
            DataRow[] rows = this.sm_tableObjectsCase.Select("fk_orginal='" + org.sm_original.sm_guid + "'");
            for (int i = 0; i < rows.Length; i++) guids.Add(rows[i]["guid"].ToString());
            return this.sm_getObjekts(guids);
        }

        /// <summary>
        /// Gibt für ein Objekt, das angegebene Kopie zurück wo sich die Kopie befindet
        /// </summary>
        /// <param name="objekt">Das Objekt</param>
        /// <param name="page">Die TabPage der Suche</param>
        /// <returns>objekt</returns>
        public SM_Objekte sm_getCopyIn(SM_Objekte objekt, SM_SocialMapTabPageDraft page)
        {
            return this.sm_objekts.Find(delegate(SM_Objekte ob) { return ob.sm_parentTabpage == page && ob.sm_original == objekt.sm_original; });
        }


        #endregion

        /// <summary>
        /// Entscheide, ob ein Objekt eine Kopie ist
        /// </summary>
        /// <param name="copyobjekt">Das Objekt, das auf die Eigenschaft geprüft werden soll</param>
        /// <returns>true, wenn das Objekt eine Kopie ist</returns>
        public bool sm_isCopy(SM_Objekte copyobjekt)
        {
            return this.sm_isCopy(copyobjekt.sm_guid);
        }

        /// <summary>
        /// Entscheide, ob ein Objekt eine Kopie ist
        /// </summary>
        /// <param name="guid_objectscase">Die ObjectsCase-Guid die geprüft werden soll</param>
        /// <returns>true, wenn das Objekt eine Kopie ist</returns>
        public bool sm_isCopy(string guid_objectscase)
        {
            DataRow row = this.sm_tableObjectsCase.Rows.Find(guid_objectscase);
            if (row != null)
            {
                return EveryDayFunctions.isValidGuid(row["fk_orginal"]);
            }
            return false;
        }

        /// <summary>
        /// gibt zurück, ob das Objekt aus dem Register-Index ist
        /// </summary>
        /// <param name="guid_objectscase">Die ObjectsCase-Guid die geprüft werden soll</param>
        /// <returns>true, wenn es Index ist</returns>
        public bool sm_isIndex(string guid_objectscase)
        {
            Boolean? wert = this.sm_getValueAsBool(guid_objectscase, "1daf98bd-f2a8-4616-9e7d-4501a9689576");
            // True only when a value exists and it is true; a missing value counts as not index.
            return (wert.GetValueOrDefault() ? wert.HasValue : false);
        }

        /// <summary>
        /// setzt ein objekt als index. man sollte aber prüfen ob noch ein anderes objekt angelegt ist, denn dann wird nix überschrieben)
        /// </summary>
        /// <param name="indexObject">index objekt</param>
        public void sm_setIndex(SM_Objekte indexObject)
        {
            // An existing visible index person in the same history blocks this call silently; it
            // never replaces the current index.
            if (!this.sm_containsIndex(indexObject.sm_historyGuid)) this.sm_setValue(indexObject, "1daf98bd-f2a8-4616-9e7d-4501a9689576", true);
        }

        /// <summary>
        /// gibt die index-person anhand der history-guid heraus. das objekt muss sichtbar sein!
        /// </summary>
        /// <param name="historyguid">history-guid zum finden der index person</param>
        /// <returns>datarow: objects_case der index-person</returns>
        private DataRow sm_getIndexFromHistory(string historyguid)
        {
            DataRow[] rows;
            DataRow r2;
            // The flag is matched in three spellings because values may be stored as True, true or
            // 1.
            rows = this.sm_tableObjectsAnamnesis.Select("fk_propertywindow = '1daf98bd-f2a8-4616-9e7d-4501a9689576' AND (value = 'true' OR value = 'True' OR value = '1')");
            for (int i = 0; i < rows.Length; i++)
            {
                r2 = rows[i].GetParentRow("objects_case.guid:objects_anamnesis.fk_objectscase");
                if (r2 != null)
                {
                    // A missing visible value counts as visible; hidden objects are never returned
                    // as index person.
                    if (r2["visible"] == System.DBNull.Value || (bool)r2["visible"])
                    {
                        if (r2["fk_history"].ToString() == historyguid)
                        {
                            rows = null;
                            return r2;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// gibt die index-person anhand der history-guid heraus. das objekt muss sichtbar sein!
        /// </summary>
        /// <param name="historyguid">history-guid zum finden der index person</param>
        /// <returns>true wenn vorhanden</returns>
        public bool sm_containsIndex(string historyguid)
        {
            return (this.sm_getIndexFromHistory(historyguid) != null);
        }

        /// <summary>
        /// gibt die index-person anhand der history-guid heraus. das objekt muss sichtbar sein!
        /// </summary>
        /// <param name="historyguid">history-guid zum finden der index person</param>
        /// <returns>das index-objekt oder null</returns>
        public SM_Objekte sm_getIndex(string historyguid)
        {
            DataRow r = this.sm_getIndexFromHistory(historyguid);
            if (r != null)
            {
                return this.sm_getAsObjekt(r["guid"].ToString());
            }
            return null;
        }

        /// <summary>
        /// erstellt eine liste mit allen iconeigenschaften des objektes
        /// </summary>
        /// <param name="Objekt"></param>
        /// <returns></returns>
        public List<SM_PropertyWindowIconData> sm_getPropertyWindowIconData(SM_Objekte Objekt)
        {
            List<SM_PropertyWindowIconData> list = new List<SM_PropertyWindowIconData>();
            if (!EveryDayFunctions.isValidGuid(Objekt.sm_guid)) return list;
            DataRow[] rows = this.sm_tableObjectsAnamnesis.Select(String.Format("show_icon = 'true' AND fk_objectscase='{0}'", Objekt.sm_guid));
            if (rows.Length > 0)
            {
                SM_PropertyWindowIconData model;
                foreach (DataRow row in rows)
                {
                    model = new SM_PropertyWindowIconData(this.sm_perspectiveData.sm_getPropertyWindowData(row["fk_propertywindow"].ToString()), Objekt);
                    list.Add(model);
                }
                model = null;
            }
            return list;
        }

        /// <summary>
        /// Setze die Location des Objektes in objects_case
        /// </summary>
        /// <param name="objekt">Das Objekt</param>
        public void sm_setLocation(SM_Objekte objekt)
        {
            DataRow row = this.sm_tableObjectsCase.Rows.Find(objekt.sm_guid);
            if (row == null) return;
            Point newLoc = objekt.sm_getLocation(true);
            // The location event only fires when the stored position really changes, but the
            // graphics flag is set every time.
            if ((int)row["position_x"] != newLoc.X || (int)row["position_y"] != newLoc.Y)
            {
                row["position_x"] = newLoc.X;
                row["position_y"] = newLoc.Y;
                this.sm_onObjektLocationChanged(objekt);
            }
            this._ContentChangedGrafics = true;
            row = null;
        }

        /// <summary>
        /// gibt das Original einer Kopie zurück
        /// </summary>
        /// <param name="copy">Die Kopie</param>
        /// <returns>das Original oder das übergebene Objekt, wenn es keine Kopie ist</returns>
        public SM_Objekte sm_getOriginal(SM_Objekte copy)
        {
            DataRow row = this.sm_tableObjectsCase.Rows.Find(copy.sm_guid);
            if (row != null && row["fk_orginal"] != DBNull.Value)
            {
                // An empty guid in fk_orginal counts as no original.
                if (row["fk_orginal"].ToString() != Guid.Empty.ToString())
                {
                    return this.sm_getAsObjekt(row["fk_orginal"].ToString());
                }
            }
            return copy;
        }

        /// <summary>
        /// gibt die ObjectsCase-Guid des Originals zurück
        /// </summary>
        /// <param name="Check_ObjectscaseGuid">Die ObjectsCase-Guid die geprüft werden soll</param>
        /// <returns>die Guid des Originals oder die übergebene Guid, wenn es keine Kopie ist</returns>
        public string sm_getOriginal(string Check_ObjectscaseGuid)
        {
            DataRow row = this.sm_tableObjectsCase.Rows.Find(Check_ObjectscaseGuid);
            if (row != null && row["fk_orginal"] != DBNull.Value && row["fk_orginal"] != null)
            {
                if (row["fk_orginal"].ToString() != Guid.Empty.ToString())
                {
                    return row["fk_orginal"].ToString();
                }
            }
            return Check_ObjectscaseGuid;
        }

        /// <summary>
        /// gibt die Sichtbarkeit des Objektes zurück
        /// </summary>
        /// <param name="objectsCaseGuid">ObjectsCase-Guid</param>
        /// <returns>true, wenn sichtbar</returns>
        public bool sm_getVisiblity(string objectsCaseGuid)
        {
            if (String.IsNullOrEmpty(objectsCaseGuid)) return false;
            DataRow row = this.sm_tableObjectsCase.Rows.Find(objectsCaseGuid);
            if (row == null)
            {
                DebugLogbook.write(new NullReferenceException("can't find objekt in objects_case for this guid " + objectsCaseGuid));
                return false;
            }
            // A null visible value fails this cast, unlike sm_getIndexFromHistory, which treats
            // null as visible.
            return (bool)row["visible"];
        }

        /// <summary>
        /// gibt die Sichtbarkeit des Objektes zurück
        /// </summary>
        /// <param name="Objekt">Das Objekt</param>
        /// <returns>true, wenn sichtbar</returns>
        public bool sm_getVisiblity(SM_Objekte Objekt)
        {
            if (Objekt == null) return false;
            return this.sm_getVisiblity(Objekt.sm_guid);
        }

        /// <summary>
        /// setzt die Sichtbarkeit des Objektes
        /// </summary>
        /// <param name="Objekt">Das Objekt</param>
        /// <param name="Visible">neue Sichtbarkeit</param>
        /// <param name="AskUser">sollen die Subscriber vorher gefragt werden?</param>
        public void sm_setVisiblity(SM_Objekte Objekt, bool Visible, bool AskUser)
        {
            if (Objekt == null) return;
            DebugLogbook.write(LogbookActions.MethodStart, LogbookStates.Information, "ObjektGuid = {0}, ObjektVisible = {1}, AskUser = {2}", new object[] { Objekt.sm_guid, Visible, AskUser });
            DataRow row = this.sm_tableObjectsCase.Rows.Find(Objekt.sm_guid);
            if (row == null)
            {
                DebugLogbook.write(new NullReferenceException("can't find objekt in objects_case for this guid " + Objekt.sm_guid));
                return;
            }
            // Setting the same visibility does nothing and raises no event.
            if ((bool)row["visible"] != Visible)
            {
                // Subscribers are only asked when AskUser is set; without it the change always
                // goes through.
                if ((AskUser && this.sm_onObjektVisibilityChanging(Objekt, Visible)) || !AskUser)
                {
                    row.BeginEdit();
                    row["visible"] = Visible;
                    row.EndEdit();
                    this.sm_onObjektVisibilityChanged(Objekt, Visible);
                }
                else
                {
                    DebugLogbook.write(LogbookActions.MethodEnd, LogbookStates.Warning, "Didn't set Visibilty, ObjektGuid = {0}, ObjektVisible = {1}, AskUser = {2}", new object[] { Objekt.sm_guid, Visible, AskUser });
                }
            }
            row = null;
            DebugLogbook.write(LogbookActions.MethodEnd, LogbookStates.Information, "ObjektGuid = {0}, ObjektVisible = {1}, AskUser = {2}", new object[] { Objekt.sm_guid, Visible, AskUser });
        }


        /// <summary>
        /// Occurs after the visibility of an objekt has been changed
        /// </summary>
        public event SM_objektVisibilityChanged sm_objektVisibilityChanged;

        /// <summary>
        /// Call the objekt-visibility-changed event, if there is one
        /// </summary>
        private void sm_onObjektVisibilityChanged(SM_Objekte objekt, bool Visibility)
        {
            if (this.sm_objektVisibilityChanged != null)
            {
                SM_VisibilityChangedEventArgs args = new SM_VisibilityChangedEventArgs(Visibility);
                this.sm_objektVisibilityChanged.Invoke(objekt, args);
            }
        }


        /// <summary>
        /// Occurs if the visibility of an objekt should be changed
        /// </summary>
        public event SM_objektVisibilityChanging sm_objektVisibilityChanging;

        /// <summary>
        /// Call the objekt-visibility-changing event, if there is one
        /// </summary>
        /// <returns>true if the change can be executed</returns>
        private bool sm_onObjektVisibilityChanging(SM_Objekte objekt, bool Visibility)
        {
            if (this.sm_objektVisibilityChanging != null)
            {
                SM_VisibilityChangingEventArgs args = new SM_VisibilityChangingEventArgs(Visibility);
                this.sm_objektVisibilityChanging.Invoke(objekt, args);
                return !args.sm_cancel;
            }
            return true;
        }

        /// <summary>
        /// erstellt einen Hinweistext für Objekte aus einem Fremdsystem
        /// </summary>
        /// <param name="CaseGuid">Guid des Falls</param>
        /// <param name="ObjectsCaseGuid">ObjectsCase-Guid</param>
        /// <returns>der Hinweistext oder string.empty</returns>
        public string sm_getThirdPartyNoticeForFields(string CaseGuid, string ObjectsCaseGuid)
        {
            string thirdpartyobjectsid;
            if (this.sm_getThirdPartyId(ObjectsCaseGuid, out thirdpartyobjectsid))
            {
                string notice = this.sm_perspectiveData.sm_language.SM_GetToolTipText("objekt.thirdparty.notice") + "\n";
                notice += this.sm_perspectiveData.sm_language.SM_GetToolTipText("objekt.thirdparty.program") + ": \"" + this.sm_perspectiveData.sm_caseData.SM_GetThirdPartyApplication(CaseGuid) + "\"\n";
                notice += this.sm_perspectiveData.sm_language.SM_GetToolTipText("objekt.thirdparty.caseid") + ": \"" + this.sm_perspectiveData.sm_caseData.SM_GetThirdPartySystemID(CaseGuid) + "\"\n";
                notice += this.sm_perspectiveData.sm_language.SM_GetToolTipText("objekt.thirdparty.person") + ": \"" + thirdpartyobjectsid + "\"\n";
                return notice;
            }
            return String.Empty;
        }

        /// <summary>
        /// gibt zurück, ob das Objekt aus einem Fremdsystem stammt
        /// </summary>
        /// <param name="ObjectsCaseGuid">ObjectsCase-Guid</param>
        /// <returns>true, wenn eine thirdpartyobjectsid vorhanden ist</returns>
        public bool sm_isThirdParty(string ObjectsCaseGuid)
        {
            string thirdpartyobjectsid;
            return this.sm_getThirdPartyId(ObjectsCaseGuid, out thirdpartyobjectsid);
        }

        /// <summary>
        /// holt die thirdpartyobjectsid des Objektes (bei Kopien die des Originals)
        /// </summary>
        /// <param name="ObjectsCaseGuid">ObjectsCase-Guid</param>
        /// <param name="thirdpartyobjectsid">die gefundene id</param>
        /// <returns>true, wenn eine id vorhanden ist</returns>
        public bool sm_getThirdPartyId(string ObjectsCaseGuid, out string thirdpartyobjectsid)
        {
            thirdpartyobjectsid = String.Empty;
            // Copies carry no own third-party id; the original's id is used.
            if (this.sm_isCopy(ObjectsCaseGuid)) ObjectsCaseGuid = this.sm_getOriginal(ObjectsCaseGuid);
            DataRow row = this.sm_tableObjectsCase.Rows.Find(ObjectsCaseGuid);
            if (row == null) return false;
            thirdpartyobjectsid = row[COLUMN_THIRDPARTYID].ToString();
            // An empty id means the object is not from another system.
            return !String.IsNullOrEmpty(thirdpartyobjectsid);
        }

        /// <summary>
        /// holt den Wert einer Eigenschaft als Boolean
        /// </summary>
        public Boolean? sm_getValueAsBool(SM_Objekte objekt, SM_PropertyWindowModel data)
        {
            return this.sm_getValueAsBool(objekt.sm_guid, data.sm_guid);
        }

        /// <summary>
        /// holt den Wert einer Eigenschaft als Boolean
        /// </summary>
        /// <returns>null, wenn kein Wert vorhanden ist</returns>
        public Boolean? sm_getValueAsBool(string objectCaseGuid, string propertyWindowGuid)
        {
            string value = this.sm_getValueAsString(objectCaseGuid, propertyWindowGuid);
            if (!String.IsNullOrEmpty(value))
            {
                // Anything other than "true" in any case, or "1", reads as false; only an empty or
                // unreadable value gives null.
                return (value.ToLower() == "true" || value == "1");
            }
            return null;
        }

        /// <summary>
        /// holt den Wert einer Eigenschaft als String, wenn Leserechte bestehen
        /// </summary>
        /// <returns>der Wert oder string.empty</returns>
        public string sm_getValueAsString(string objectCaseGuid, string propertyWindowGuid)
        {
            DataRow row = this.sm_getValueAsDataRow(objectCaseGuid, propertyWindowGuid);
            SM_AccessRightViewModel accessRight = this.sm_perspectiveData.sm_getAccessRights(propertyWindowGuid);
            // A missing access-right entry is treated like no read right, and the caller gets an
            // empty string, as for a missing value.
            if (row != null && accessRight != null && !row.IsNull("value") && accessRight.Read)
            {
                return row["value"].ToString();
            }
            return String.Empty;
        }

        /// <summary>
        /// holt den Wert einer Eigenschaft als String, wenn Leserechte bestehen
        /// </summary>
        public string sm_getValueAsString(SM_Objekte objekt, SM_PropertyWindowModel data)
        {
            return this.sm_getValueAsString(objekt.sm_guid, data.sm_guid);
        }

        /// <summary>
        /// holt den Wert einer Eigenschaft als Integer
        /// </summary>
        public int? sm_getValueAsInt(SM_Objekte objekt, SM_PropertyWindowModel data)
        {
            return this.sm_getValueAsInt(objekt.sm_guid, data.sm_guid);
        }

        /// <summary>
        /// holt den Wert einer Eigenschaft als Integer
        /// </summary>
        /// <returns>null, wenn kein gültiger Wert vorhanden ist</returns>
        public int? sm_getValueAsInt(string objectCaseGuid, string propertyWindowGuid)
        {
            string value = this.sm_getValueAsString(objectCaseGuid, propertyWindowGuid);
            int result;
            if (!String.IsNullOrEmpty(value) && int.TryParse(value, out result))
            {
                return result;
            }
            return null;
        }

        /// <summary>
        /// befüllt die Zugriffsrechte und den Wert einer Eigenschaft
        /// </summary>
        /// <param name="objekt">Das Objekt</param>
        /// <param name="data">wird mit Rechten und Wert befüllt</param>
        public void sm_getValue(SM_Objekte objekt, SM_PropertyWindowValueAccessData data)
        {
            if (objekt == null) return;
            if (data == null) return;
            DataRow row = this.sm_getValueAsDataRow(objekt.sm_guid, data.sm_propertyWindowData.sm_guid);
            data.sm_accessRights = this.sm_perspectiveData.sm_getAccessRights(data.sm_propertyWindowData.sm_guid);
            // Anonymous reads without the pseudo right get no value: the model is built with a
            // null row.
            if (data.sm_accessRights.Read && !data.sm_accessRights.Anonym && !data.sm_accessRights.Pseudo)
            {
                data.sm_valueData = new SM_PropertyWindowValueData(data.sm_propertyWindowData, row);
                return;
            }
            if (data.sm_accessRights.Read && data.sm_accessRights.Pseudo)
            {
                data.sm_valueData = new SM_PropertyWindowValueData(data.sm_propertyWindowData, row);
                return;
            }
            data.sm_valueData = new SM_PropertyWindowValueData(data.sm_propertyWindowData, (DataRow)null);
        }

        /// <summary>
        /// holt den Wert einer Eigenschaft mit den Zugriffsrechten
        /// </summary>
        /// <param name="objekt">Das Objekt</param>
        /// <param name="data">Die Eigenschaft</param>
        /// <returns>Wert und Zugriffsrechte</returns>
        public SM_PropertyWindowValueAccessData sm_getValue(SM_Objekte objekt, SM_PropertyWindowModel data)
        {
            DataRow row = this.sm_getValueAsDataRow(objekt.sm_guid, data.sm_guid);
            SM_AccessRightViewModel accessRight = this.sm_perspectiveData.sm_data.sm_getAccessRights(data.sm_guid);
            SM_PropertyWindowValueAccessData result;
            if (accessRight.Read && !accessRight.Anonym && !accessRight.Pseudo)
            {
                result = new SM_PropertyWindowValueAccessData(data, row, accessRight);
            }
            else if (accessRight.Read && accessRight.Pseudo)
            {
                result = new SM_PropertyWindowValueAccessData(data, row, accessRight);
            }
            else
            {
                result = new SM_PropertyWindowValueAccessData(data, (DataRow)null, accessRight);
            }
            return result;
        }

        /// <summary>
        /// holt die Zeile einer Eigenschaft (bei Kopien die des Originals)
        /// </summary>
        /// <returns>die Zeile oder null</returns>
        private DataRow sm_getValueAsDataRow(string objectsCaseGuid, string propertyWindowGuid)
        {
            DataRow caseRow = this.sm_tableObjectsCase.Rows.Find(objectsCaseGuid);
            // Reads follow fk_orginal to the original, matching sm_setValue, which writes through
            // to the original.
            if (caseRow != null && EveryDayFunctions.isValidGuid(caseRow["fk_orginal"]))
            {
                return this.sm_getValueAsDataRow(caseRow["fk_orginal"].ToString(), propertyWindowGuid);
            }
            // If duplicate rows exist, only the first one Select returns is used.
            DataRow[] rows = this.sm_tableObjectsAnamnesis.Select(String.Format("fk_objectscase='{0}' AND fk_propertywindow='{1}'", objectsCaseGuid, propertyWindowGuid));
            if (rows.Length == 0) return null;
            return rows[0];
        }

        /// <summary>
        /// setzt die Hintergrundfarbe des Objektes
        /// </summary>
        public void sm_setBackColor(SM_Objekte ob, Color backcolor)
        {
            // The color is stored as a packed ARGB integer, and without the third-party mark.
            this.sm_setValue(ob, "19aff10e-84a0-47fb-af88-30411ea984d3", backcolor.ToArgb(), false);
            this._ContentChangedGrafics = true;
        }

        /// <summary>
        /// holt die Hintergrundfarbe des Objektes
        /// </summary>
        /// <returns>die Farbe oder Transparent</returns>
        public Color sm_getBackColor(SM_Objekte ob, SM_ElementTypes typ)
        {
            int? color = this.sm_getValueAsInt(ob.sm_guid, "19aff10e-84a0-47fb-af88-30411ea984d3");
            // No stored value, or one that is not an integer, gives Transparent.
            if (color.HasValue) return Color.FromArgb(color.Value);
            return Color.Transparent;
        }

        /// <summary>
        /// setzt die neue TabPage (Container) des Objektes
        /// </summary>
        /// <param name="Object">Das Objekt</param>
        /// <param name="newParentTabPage">Die neue TabPage</param>
        public void sm_setParent(SM_Objekte Object, SM_SocialMapTabPageDraft newParentTabPage)
        {
            // An object cannot become its own parent page, compared by guid and page name.
            if (SM_SocialMapElementDraft.sm_isAlive(Object) && newParentTabPage != null && Object.sm_guid != newParentTabPage.Name)
            {
                DataRow row = this.sm_tableObjectsCase.Rows.Find(Object.sm_guid);
                SM_SocialMapTabPageDraft oldPage = Object.sm_parentTabpage;
                // The event only fires when the container really changes.
                if (row != null && row["fk_container"].ToString() != newParentTabPage.Name)
                {
                    row["fk_container"] = newParentTabPage.Name;
                    this._ContentChangedGrafics = true;
                    this.sm_onObjektParentChanged(Object, oldPage, newParentTabPage);
                }
                row = null;
            }
        }

        /// <summary>
        /// gibt die Container-Guid des Objektes zurück
        /// </summary>
        public string sm_getContainerGuid(string objektguid)
        {
            DataRow row = this.sm_tableObjectsCase.Rows.Find(objektguid);
            if (row != null) return row["fk_container"].ToString();
            return String.Empty;
        }

        /// <summary>
        /// gibt die objects_case-Zeile zurück
        /// </summary>
        public DataRow sm_getAsDataRow(string objectsCaseGuid)
        {
            return this.sm_tableObjectsCase.Rows.Find(objectsCaseGuid);
        }

        /// <summary>
        /// Hole ein Objekt anhand der ObjectsCase-Guid
        /// </summary>
        public SM_Objekte sm_getAsObjekt(string objectsCaseGuid)
        {
            return this.sm_objekts.Find(delegate(SM_Objekte ob) { return ob.sm_guid == objectsCaseGuid; });
        }

        /// <summary>
        /// Holt alle lebenden Objekte der History, die auf dem Arbeitsbereich (in keinem Container) liegen
        /// </summary>
        public List<SM_Objekte> sm_getWorkAreaObjects(string historyguid)
        {
            return this._sm_objekts.FindAll(delegate(SM_Objekte match)
            {
                // The all-zero guid marks the work area, meaning not inside any container.
                return SM_SocialMapElementDraft.sm_isAlive(match) && match.sm_ContainerAsString == "00000000-0000-0000-0000-000000000000" && match.sm_historyGuid == historyguid;
            });
        }

        /// <summary>
        /// Holt alle lebenden Objekte eines Containers
        /// </summary>
        /// <returns>Liste mit Objekten oder null</returns>
        public List<SM_Objekte> sm_getObjektsInContainer(string containerGuid)
        {
            // An empty guid returns null, not an empty list, so callers must check for null.
            if (String.IsNullOrEmpty(containerGuid)) return null;
            return this._sm_objekts.FindAll(delegate(SM_Objekte match)
            {
                return SM_SocialMapElementDraft.sm_isAlive(match) && match.sm_ContainerAsString == containerGuid;
            });
        }

        /// <summary>
        /// Holt alle lebenden Objekte eines Containers
        /// </summary>
        /// <returns>Liste mit Objekten oder null</returns>
        public List<SM_Objekte> sm_getObjektsInContainer(SM_Objekte container)
        {
            if (container == null) return null;
            return this.sm_getObjektsInContainer(container.sm_guid);
        }

        /// <summary>
        /// Holt alle Objekte eines Typs in der History
        /// </summary>
        public List<SM_Objekte> sm_getAsObjekts(SM_ElementTypes typ, string historyguid)
        {
            return this.sm_objekts.FindAll(delegate(SM_Objekte ob) { return ob.sm_elementType == typ && ob.sm_historyGuid == historyguid; });
        }

        /// <summary>
        /// Setzt Eigenschaft für das Objekt eines Dimensionspunktes
        /// </summary>
        /// <param name="objektDimensionPoint">Der Dimensionspunkt</param>
        /// <param name="newValue">Der neue Wert</param>
        /// <returns></returns>
        public SM_DataChangeStates sm_setValue(SM_DimensionPoint objektDimensionPoint, SM_PropertyWindowValueData newValue)
        {
            if (objektDimensionPoint == null) return SM_DataChangeStates.ParameterError;
            if (objektDimensionPoint.sm_parentObjekt == null) return SM_DataChangeStates.ParameterError;
            SM_DataChangeStates output = this.sm_setValue(objektDimensionPoint.sm_parentObjekt, newValue);
            // The dimension point event only fires when the value really changed; attribute-only
            // changes do not raise it.
            if ((output & SM_DataChangeStates.DataChanged) == SM_DataChangeStates.DataChanged)
            {
                this.sm_onDimensionPointContentChanged(objektDimensionPoint, newValue);
            }
            return output;
        }

        /// <summary>
        /// Setzt Eigenschaft für das Objekt eines Dimensionspunktes
        /// </summary>
        /// <param name="objektDimensionPoint">Der Dimensionspunkt</param>
        /// <param name="propertyWindowData">Die Art der Eigenschaft, die geändert werden soll</param>
        /// <param name="newValue">Der neue Wert</param>
        /// <returns></returns>
        public SM_DataChangeStates sm_setValue(SM_DimensionPoint objektDimensionPoint, SM_PropertyWindowModel propertyWindowData, object newValue)
        {
            if (objektDimensionPoint == null) return SM_DataChangeStates.ParameterError;
            if (objektDimensionPoint.sm_parentObjekt == null) return SM_DataChangeStates.ParameterError;
            SM_DataChangeStates output = this.sm_setValue(objektDimensionPoint.sm_parentObjekt, new SM_PropertyWindowValueData(propertyWindowData, newValue, false, false));
            if ((output & SM_DataChangeStates.DataChanged) == SM_DataChangeStates.DataChanged)
            {
                this.sm_onDimensionPointContentChanged(objektDimensionPoint, newValue);
            }
            return output;
        }

        /// <summary>
        /// Setzt Eigenschaft für ein Objekt
        /// </summary>
        /// <param name="objekt">Das zu ändernde Objekt</param>
        /// <param name="propertyWindowData">Die Art der Eigenschaft, die geändert werden soll</param>
        /// <param name="newValue">Der neue Wert</param>
        /// <returns></returns>
        public SM_DataChangeStates sm_setValue(SM_Objekte objekt, SM_PropertyWindowModel propertyWindowData, object newValue)
        {
            return this.sm_setValue(objekt, new SM_PropertyWindowValueData(propertyWindowData, newValue));
        }

        /// <summary>
        /// Setzt Eigenschaft für ein Objekt
        /// </summary>
        /// <param name="objekt">Das zu ändernde Objekt</param>
        /// <param name="propertyWindowDataGuid">Die Art der Eigenschaft, die geändert werden soll</param>
        /// <param name="newValue">Der neue Wert</param>
        /// <param name="MarkContentAsForeignData">Marks if the content is data from an other system</param>
        /// <returns></returns>
        public SM_DataChangeStates sm_setValue(SM_Objekte objekt, String propertyWindowDataGuid, object newValue, bool MarkContentAsForeignData)
        {
            return this.sm_setValue(objekt, new SM_PropertyWindowValueData(this.sm_perspectiveData.sm_getPropertyWindowData(propertyWindowDataGuid), newValue, MarkContentAsForeignData, false));
        }
        /// <summary>
        /// Setzt Eigenschaft für ein Objekt
        /// </summary>
        /// <param name="objekt">Das zu ändernde Objekt</param>
        /// <param name="propertyWindowDataGuid">Die Art der Eigenschaft, die geändert werden soll</param>
        /// <param name="newValue">Der neue Wert</param>
        /// <returns></returns>
        public SM_DataChangeStates sm_setValue(SM_Objekte objekt, String propertyWindowDataGuid, object newValue)
        {
            return this.sm_setValue(objekt, new SM_PropertyWindowValueData(this.sm_perspectiveData.sm_getPropertyWindowData(propertyWindowDataGuid), newValue));
        }
        /// <summary>
        /// Setzt Eigenschaft für ein Objekt
        /// </summary>
        /// <param name="objekt">Das zu ändernde Objekt</param>
        /// <param name="newValue">Der neue Wert</param>
        /// <returns></returns>
        public SM_DataChangeStates sm_setValue(SM_Objekte objekt, SM_PropertyWindowValueData newValue)
        {
            if (newValue == null) return SM_DataChangeStates.ParameterError;
            if (!SM_SocialMapElementDraft.sm_isAlive(objekt)) return SM_DataChangeStates.ParameterError;
            if (newValue.sm_propertyWindowData == null) return SM_DataChangeStates.ParameterError;

            // Copies hold no values of their own: every write is redirected to the original, so
            // all copies share one value.
            if (objekt.sm_isCopy)
            {
                return this.sm_setValue(objekt.sm_original, newValue);
            }

            SM_AccessRightViewModel accessRight = this.sm_perspectiveData.SM_GetAccess(newValue.sm_access);
            // Either change or create right is enough; the same right governs both updates and new
            // rows.
            if (!accessRight.Change && !accessRight.Create) return SM_DataChangeStates.AccessDenied;

            SM_PropertyWindowValueData oldData = null;
            SM_DataChangeStates output = SM_DataChangeStates.Empty;

            DataRow[] rows = sm_tableObjectsAnamnesis.Select(String.Format("fk_objectscase='{0}' AND fk_propertywindow='{1}'",
                objekt.sm_guid, newValue.sm_propertyWindowData.sm_guid));
            DataRow newRow;
            // Exactly one existing row counts as an update; zero rows, and also two or more
            // duplicate rows, fall through to creating a new row.
            if (rows.Length == 1)
            {
                /*
                 * Änderung
                 * ------------------------
                 */
                oldData = new SM_PropertyWindowValueData(newValue.sm_propertyWindowData, rows[0]);

                //nur ändern, wenn es auch ein anderer Wert ist
                if (oldData.sm_value == null || newValue.sm_value == null || oldData.sm_value.ToString() != newValue.sm_value.ToString())
                {
                    if (newValue.sm_callEvents)
                    {
                        // When events are suppressed by the value, an update is written without
                        // asking subscribers; a new row is always announced.
                        if (!this.sm_oncontentChanged(objekt, SM_ContentChanger.Changing, oldData, newValue)) return SM_DataChangeStates.ChangingAbort;
                    }
                    rows[0].BeginEdit();
                    rows[0]["value"] = newValue.sm_value;
                    rows[0]["t_lastchange"] = DateTime.Now;
                    rows[0].EndEdit();
                    output = SM_DataChangeStates.DataChanged;
                }
                else
                {
                    output = SM_DataChangeStates.SameData;
                }

                if (newValue.sm_markAsThirdParty.HasValue)
                {
                    // The third-party flag can only go from false to true here; a false request,
                    // or a null old flag, leaves the row unchanged.
                    if (newValue.sm_markAsThirdParty.GetValueOrDefault() == true && newValue.sm_markAsThirdParty.HasValue == true
                        && oldData.sm_markAsThirdParty.GetValueOrDefault() == false && oldData.sm_markAsThirdParty.HasValue == true)
                    {
                        rows[0].BeginEdit();
                        rows[0]["thirdpartycontent"] = newValue.sm_markAsThirdParty;
                        rows[0].EndEdit();

                        output = output | SM_DataChangeStates.AttributeChanged;
                    }
                }
                else
                {
                    // Without a requested flag the stored one is copied back into newValue, so the
                    // changed event reports the current state.
                    newValue.sm_markAsThirdParty = (bool)rows[0]["thirdpartycontent"];
                }

                if (newValue.sm_showIcon.HasValue)
                {
                    // Only drawable properties may switch their icon; a different request for a
                    // non-drawable property is ignored without error.
                    if (newValue.sm_showIcon != oldData.sm_showIcon && newValue.sm_propertyWindowData.sm_isDrawable)
                    {
                        rows[0].BeginEdit();
                        rows[0]["show_icon"] = newValue.sm_showIcon;
                        rows[0].EndEdit();

                        output = output | SM_DataChangeStates.AttributeChanged;
                    }
                }
                else newValue.sm_showIcon = (bool)rows[0]["show_icon"];
            }
            else
            {
                // Creation asks the object's handler even if sm_callEvents is false, unlike an
                // update.
                if (!this.sm_oncontentChanged(objekt, SM_ContentChanger.Changing, null, newValue)) return SM_DataChangeStates.ChangingAbort;
                // A new row shows its icon exactly when the property is drawable, whatever the
                // caller requested.
                newValue.sm_showIcon = newValue.sm_propertyWindowData.sm_isDrawable;
                /*
                 * Erstellung
                 * ------------------------
                 */
                newRow = this.sm_tableObjectsAnamnesis.NewRow();
                newRow.BeginEdit();
                newRow["guid"] = Guid.NewGuid().ToString();
                newRow["fk_objectscase"] = objekt.sm_guid;
                newRow["fk_propertywindow"] = newValue.sm_propertyWindowData.sm_guid;
                newRow["value"] = newValue.sm_value;
                newRow["thirdpartycontent"] = (newValue.sm_markAsThirdParty.GetValueOrDefault() && newValue.sm_markAsThirdParty.HasValue);
                newRow["somapuser"] = this.sm_perspectiveData.sm_userData.SM_UserGuid;
                newRow["t_save"] = DateTime.Now;
                newRow["t_lastchange"] = DateTime.Now;
                newRow["show_icon"] = (newValue.sm_showIcon.GetValueOrDefault() && newValue.sm_showIcon.HasValue);
                newRow.EndEdit();

                this.sm_tableObjectsAnamnesis.Rows.Add(newRow);

                // Creating a row reports all three flags, so callers testing for DataChanged or
                // AttributeChanged both see it.
                output = SM_DataChangeStates.DataChanged | SM_DataChangeStates.DataCreated | SM_DataChangeStates.AttributeChanged;
            }

            if (newValue.sm_callEvents)
            {
                if ((output & SM_DataChangeStates.DataChanged) == SM_DataChangeStates.DataChanged || (output & SM_DataChangeStates.AttributeChanged) == SM_DataChangeStates.AttributeChanged)
                {
                    this.sm_oncontentChanged(objekt, SM_ContentChanger.Changed, oldData, newValue);
                }
            }

            return output;
        }
        /// <summary>
        /// entferne einen datensatz in der "anamnesis-tabelle" für ein objekt
        /// </summary>
        /// <param name="objekt">das objekt aus denen der eintrag entfernt werden soll</param>
        /// <param name="propertywindowdata">propertywindow-data</param>
        /// <returns>das ergebnis der operation</returns>
        /// <exception cref="NullReferenceException">wenn objektparam null oder objekt-is-alive = false</exception>
        /// <exception cref="NullReferenceException">wenn propertywindowdata null</exception>
        public SM_DataChangeStates sm_removeAnamnesisRow(SM_Objekte objekt, SM_PropertyWindowModel propertywindowdata)
        {
            // A null or dead object is reported with an exception here, unlike sm_setValue, which
            // returns ParameterError.
            if (objekt == null || !objekt.sm_isalive)
            {
                throw new NullReferenceException("the objekt is null or dead");
            }
            if (propertywindowdata == null)
            {
                throw new NullReferenceException("the propertywindow control is null");
            }

            SM_AccessRightViewModel accessRight = this.sm_perspectiveData.SM_GetAccess(propertywindowdata.sm_access);
            if (!accessRight.Change && !accessRight.Create) return SM_DataChangeStates.AccessDenied;

            DataRow[] rows = sm_tableObjectsAnamnesis.Select(
                "fk_objectscase='" + objekt.sm_guid + "' AND fk_propertywindow='" + propertywindowdata.sm_guid + "'");
            // Nothing to remove is reported as Empty, not as an error.
            if (rows.Length == 0) return SM_DataChangeStates.Empty;


            SM_PropertyWindowValueData oldValue = new SM_PropertyWindowValueData(propertywindowdata, rows[0]);
            rows[0].Delete();
            rows = null;

            // Removal is announced with a null new value; sm_oncontentChanged then uses the old
            // value's property.
            this.sm_oncontentChanged(objekt, SM_ContentChanger.Changed, oldValue, null);
            return SM_DataChangeStates.DataDeleted;
        }

        #endregion

        /// <summary>
        /// check: is the given gender defined in base of the objekt?
        /// </summary>
        /// <param name="objectscaseguid">objectscaseguid</param>
        /// <returns>true/false</returns>
        public bool SM_IsDefinedGenderByBase(String objectscaseguid)
        {
            if (EveryDayFunctions.isValidGuid(objectscaseguid))
            {
                DataRow objectscaserow = this.sm_tableObjectsCase.Rows.Find(objectscaseguid);
                if (objectscaserow != null)
                {
                    DataRow objectrow = objectscaserow.GetParentRow("objects.guid:objects_case.fk_objects");
                    if (objectrow != null)
                    {
                        // A blank or whitespace-only gender counts as undefined.
                        return !(objectrow["gender"] == System.DBNull.Value || objectrow["gender"].ToString().Trim() == String.Empty);
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// get genderinformation from base for a objekt
        /// </summary>
        /// <param name="objectscaseguid">objectscaseguid</param>
        /// <returns>"m" oder "w" oder string.empty</returns>
        public String SM_GetDefinedGenderByBase(String objectscaseguid)
        {
            if (EveryDayFunctions.isValidGuid(objectscaseguid))
            {
                DataRow objectscaserow = this.sm_tableObjectsCase.Rows.Find(objectscaseguid);
                if (objectscaserow != null)
                {
                    DataRow objectrow = objectscaserow.GetParentRow("objects.guid:objects_case.fk_objects");
                    if (objectrow != null)
                    {
                        if (objectrow["gender"] != System.DBNull.Value)
                        {
                            if (objectrow["gender"].ToString().Trim() == "m")
                            {
                                return "m";
                            }
                            else if (objectrow["gender"].ToString().Trim() == "w")
                            {
                                return "w";
                            }
                        }
                    }
                }
            }

            // nichts gefunden
            return String.Empty;
        }

        /// <summary>
        /// fügt der Collector-Tabelle die Spalten für Ergebnisse hinzu
        /// </summary>
        /// <param name="table"></param>
        private void sm_addResultColumnsToCollectorTable(ref DataTable table)
        {
        }

        /// <summary>
        /// fügt DatenZeilen in die noch nicht gefüllte CollectorTabelle rein
        /// </summary>
        /// <param name="history"></param>
        /// <param name="FillTable"></param>
        private void sm_fillCollectorData(String history, ref DataTable FillTable, Boolean OnlyThirdPartyData, SM_ElementTypes BaseType)
        {

            DataRow[] rows;
            if (OnlyThirdPartyData)
            {
                // Only originals are listed; copies would show the same person twice.
                rows = this.sm_tableObjectsCase.Select("fk_history = '" + history + "' AND thirdpartyobjectsid <> '' AND fk_orginal is null");
            }
            else
            {
                rows = this.sm_tableObjectsCase.Select("fk_history = '" + history + "' AND fk_orginal is null");
            }


            DataRow row;


            String lastID = null;
            SM_Objekte objektTemp = null;
            Image objektImage = null;

            for (int i = 0; i < rows.Length; i++)
            {
                // lastID is reset after every added row, so each row loads its own base row and
                // image.
                if (lastID == null || lastID != rows[i]["guid"].ToString())
                {
                    row = rows[i].GetParentRow("objects.guid:objects_case.fk_objects");
                    // Rows whose base role does not match the wanted type are skipped, compared
                    // without case.
                    if (row == null || BaseType.ToString().ToLower() != row["role"].ToString().ToLower())
                        continue;
                    row = null;

                    lastID = rows[i]["guid"].ToString();
                    objektTemp = this.sm_getAsObjekt(lastID);

                    if (!SM_SocialMapElementDraft.sm_isAlive(objektTemp)) continue;
                    objektImage = GraphicFunctions.getResizedImage(objektTemp.sm_imageRaw, 60, 60, false);
                }

                if (SM_SocialMapElementDraft.sm_isAlive(objektTemp))
                {
                    row = FillTable.NewRow();
                    row[0] = lastID;
                    // Fixed column positions: 0 guid, 1 image, 2 type, 3 text; guid-named columns
                    // after these are filled with the property value.
                    if (FillTable.Columns.Count > 1) row[1] = objektImage;
                    if (FillTable.Columns.Count > 2) row[2] = Language.Instance().SM_GetText("elementtypen." + this.SM_GetElementTyp(lastID));
                    if (FillTable.Columns.Count > 3) row[3] = this.sm_getText(objektTemp, false);
                    for (int columnindex = 4; columnindex < FillTable.Columns.Count; columnindex++)
                    {
                        if (FillTable.Columns[columnindex].DataType == typeof(String) && EveryDayFunctions.isValidGuid(FillTable.Columns[columnindex].ColumnName))
                        {
                            // Values come through sm_getValueAsString, so missing read rights show
                            // an empty cell.
                            row[FillTable.Columns[columnindex].ColumnName] = this.sm_getValueAsString(lastID, FillTable.Columns[columnindex].ColumnName);
                        }
                    }

                    FillTable.Rows.Add(row);

                    lastID = string.Empty;
                }
            }
            objektImage = null;
            objektTemp = null;
        }

        /// <summary>
        /// erstelle die basis-tabelle für collector
        /// </summary>
        /// <param name="typ"></param>
        /// <returns></returns>
        private DataTable sm_createCollectorDataTable(SM_ElementTypes typ)
        {
            List<SM_PropertyWindowGroupData> List = this.sm_perspectiveData.sm_getProperties(typ, SM_PropertywindowDataSelector.SocialMapAnamnesis);
            DataTable collector = new DataTable("collector");
            collector.PrimaryKey = new DataColumn[] {EveryDayFunctions.createDataColumn(
                ref collector, string.Empty, "guid", typeof(String), 
                0, new object[]{"visible", "translation"}, new object[]{false, false}
            )};
            EveryDayFunctions.createDataColumn(
                ref collector, string.Empty, "image", typeof(System.Drawing.Image), 
                1, new object[]{"translation"}, new object[]{true}
                );
            EveryDayFunctions.createDataColumn(
                ref collector, string.Empty, "elementtyp", typeof(String), 
                2, new object[]{"translation"}, new object[]{true}
                );
            EveryDayFunctions.createDataColumn(
                ref collector, string.Empty, "description", typeof(String), 
                3, new object[]{"translation"}, new object[]{true}
                );
            for (int i = 0; i < List.Count; i++)
            {
                for (int ii = 0; ii < List[i].sm_controlslist.Count; ii++)
                {
                    // Only controls without a schema get a column.
                    if (List[i].sm_controlslist[ii].sm_schema == string.Empty)
                    {
                        EveryDayFunctions.createDataColumn(
                            ref collector, List[i].sm_controlslist[ii].sm_labelText, List[i].sm_controlslist[ii].sm_guid, typeof(String), 
                            collector.Columns.Count, new object[]{"translation"}, new object[]{false}
                        );
                    }
                }
            }

            List = null;
            return collector;
        }

        /// <summary>
        /// gebe die DataTable mit den Collector-Day zurück
        /// </summary>
        /// <param name="typ"></param>
        /// <param name="historyguid"></param>
        public DataTable sm_getCollectorData(SM_ElementTypes typ, String historyguid)
        {
            DataTable dt = this.sm_createCollectorDataTable(typ);
            if (SM_SocialMapFunctions.sm_isObjectElementType(typ))
            {
                if (typ == SM_ElementTypes.objects_results) this.sm_addResultColumnsToCollectorTable(ref dt);
                this.sm_fillCollectorData(historyguid, ref dt, false, SM_ElementTypes.objekt);

            }
            else if (SM_SocialMapFunctions.sm_isContainerElementType(typ))
            {
                if (typ == SM_ElementTypes.container_results) this.sm_addResultColumnsToCollectorTable(ref dt);
                this.sm_fillCollectorData(historyguid, ref dt, false, SM_ElementTypes.container);
            }
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                // Guid-named columns are renamed to their caption unless that caption is already
                // used, which keeps column names unique.
                if (EveryDayFunctions.isValidGuid(dt.Columns[i].ColumnName) && dt.Columns[i].Caption != String.Empty && !dt.Columns.Contains(dt.Columns[i].Caption))
                {
                    dt.Columns[i].ColumnName = dt.Columns[i].Caption;
                }
            }
            return dt;
        }

        /// <summary>
        /// erstelle einen Text für das Objekt
        /// </summary>
        /// <param name="objekt"></param>
        /// <param name="fillEmptyValues">sollen leere werte mit noinformation aufgefüllt werden?</param>
        /// <returns></returns>
        public String sm_getTextForObjekts(SM_Objekte objekt, Boolean fillEmptyValues)
        {
            return this.sm_getTextForObjekts(objekt, String.Empty, fillEmptyValues);
        }

        /// <summary>
        /// erstelle einen Text für das Objekt
        /// </summary>
        /// <param name="objektsGuid">Die ObjectsGuid des Objektes</param>
        /// <param name="fillEmptyValues"></param>
        /// <returns></returns>
        public String sm_getTextForObjekts(String objektsGuid, Boolean fillEmptyValues)
        {
            return this.sm_getTextForObjekts(objektsGuid, String.Empty, fillEmptyValues);
        }
        public String sm_getText(SM_Objekte objekt, Boolean fillEmptyValues)
        {
            return this.sm_getText(objekt, String.Empty, fillEmptyValues);
        }

        public System.Drawing.Image sm_getImage(string objectscaseguid)
        {
            SM_Objekte o = this.sm_getAsObjekt(objectscaseguid);
            if (SM_SocialMapElementDraft.sm_isAlive(o)) return o.sm_imageRaw;
            return null;
        }

        public String sm_getText(SM_Objekte objekt, String Trenner, Boolean fillEmptyValues)
        {
            switch (objekt.sm_elementType)
            {
                case SM_ElementTypes.container:
                    return this.sm_getTextForContainer(objekt, Trenner);
                case SM_ElementTypes.helfer:
                    return this.sm_getTextForHelper(objekt, Trenner);
                case SM_ElementTypes.symptom:
                    return this.sm_getTextForSymptoms(objekt, Trenner);
                case SM_ElementTypes.todgeburt:
                    return this.sm_getTextForDeathbirth(objekt, Trenner);
                case SM_ElementTypes.schwangerschaft:
                    return this.sm_getTextForExpecting(objekt, Trenner);
                case SM_ElementTypes.pet:
                    return this.sm_getTextForPet(objekt, Trenner);
                case SM_ElementTypes.sign:
                    return this.sm_getTextForSign(objekt);
                case SM_ElementTypes.empty:
                    return string.Empty;
                default:
                    return this.sm_getTextForObjekts(objekt, Trenner, fillEmptyValues);
            }
        }

        private string sm_getTextForSign(SM_Objekte objekt)
        {
            string content = this.sm_getValueAsString(objekt.sm_guid, "934c3458-d173-4d2f-96bc-de4550ea4cce");
            if (!String.IsNullOrEmpty(content)) return content.Trim();
            return this.sm_getValueAsString(objekt.sm_guid, "39294f72-09e1-40cd-be04-fd0b8b2ba374");
        }

        /// <summary>
        /// Ändere den Name des Objektes in die richtige Eigenschaft
        /// </summary>
        /// <param name="objekt">Das zu ändernde Objekt</param>
        /// <param name="newObjectName">Der vom User eingegebene Wert</param>
        public void sm_setObjectName(SM_Objekte objekt, String newObjectName)
        {
            if (objekt.sm_elementType == SM_ElementTypes.container)
            {
                this.sm_setValue(objekt, "96cd1b24-6c1e-473d-8b50-172530299807", newObjectName);
                return;
            }
            else if (objekt.sm_elementType == SM_ElementTypes.objekt)
            {
                this.sm_setValue(objekt, "2a155d76-87e5-44aa-b11d-85aa9c147b32", newObjectName);
                return;
            }
            else if (objekt.sm_elementType == SM_ElementTypes.helfer)
            {
                this.sm_setValue(objekt, "df9a8f98-6586-4a07-9779-e8ed9a0d916e", newObjectName);
                return;
            }
            else if (objekt.sm_elementType == SM_ElementTypes.pet)
            {
                this.sm_setValue(objekt, "379b1a6b-f5b6-4855-948f-77e7d4a81dc7", newObjectName);
                return;
            }
        }

        /// <summary>
        /// erstelle einen Text für das Objekt
        /// </summary>
        /// <param name="objekt">Das Objekt</param>
        /// <param name="Trenner"></param>
        /// <param name="fillEmptyValues"></param>
        /// <returns></returns>
        public String sm_getTextForObjekts(SM_Objekte objekt, String Trenner, Boolean fillEmptyValues)
        {
            return this.sm_getTextForObjekts(objekt.sm_guid, Trenner, fillEmptyValues);
        }

        /// <summary>
        /// erstelle einen Text für das Objekt
        /// </summary>
        /// <param name="objektsGuid">Die ObjectsGuid des Objektes</param>
        /// <param name="Trenner"></param>
        /// <param name="fillEmptyValues"></param>
        /// <returns></returns>
        public String sm_getTextForObjekts(String objektsGuid, String Trenner, Boolean fillEmptyValues)
        {
            if (!EveryDayFunctions.isValidGuid(objektsGuid)) return string.Empty;

            String text = string.Empty, vorname = string.Empty, nachname = string.Empty;
            text = this.sm_getValueAsString(objektsGuid, "2a155d76-87e5-44aa-b11d-85aa9c147b32");
            vorname = this.sm_getValueAsString(objektsGuid, "1f57cd62-630e-4748-8664-85503f18807b");
            nachname = this.sm_getValueAsString(objektsGuid, "712c4321-8641-4c27-b48b-9a92dfb9bf65");

            /*
             * Wenn der Trenner leer wurde, auf : setzen.
             * ------------------------------------------------
             */
            if (Trenner == null || Trenner == String.Empty) Trenner = ": ";

            if (fillEmptyValues)
            {
                // This condition is always true since the view state cannot equal both, so
                // placeholders fill every view state.
                if (this.sm_perspectiveData.sm_currentViewState != SM_ViewStates.Edit || this.sm_perspectiveData.sm_currentViewState != SM_ViewStates.viewCreate)
                {
                    if (String.IsNullOrEmpty(vorname) && String.IsNullOrEmpty(nachname))
                    {
                        vorname = this.sm_perspectiveData.sm_language.SM_GetText("first_name", "objekt");
                        nachname = this.sm_perspectiveData.sm_language.SM_GetText("last_name", "objekt");
                    }
                }
            }

            // The result is "name: last, first", leaving out separators for missing parts.
            // Example: "Mother", "Anna", "Meyer" gives "Mother: Meyer, Anna".
            return ((String.IsNullOrEmpty(text) == false ? text : String.Empty) +
                (text != String.Empty && (String.IsNullOrEmpty(nachname) == false || String.IsNullOrEmpty(vorname) == false) ? Trenner : String.Empty) +
                (String.IsNullOrEmpty(nachname) == false ? nachname : String.Empty) +
                (String.IsNullOrEmpty(nachname) == false && String.IsNullOrEmpty(vorname) == false ? ", " : String.Empty) +
                (String.IsNullOrEmpty(vorname) == false ? vorname : String.Empty)).Trim();
        }

        /// <summary>
        /// erstelle einen Text für das Objekt
        /// </summary>
        /// <param name="expecting"></param>
        /// <returns></returns>
        public String sm_getTextForExpecting(SM_Objekte expecting)
        {
            return this.sm_getTextForExpecting(expecting, String.Empty);
        }
        /// <summary>
        /// erstelle einen Text für das Objekt
        /// </summary>
        /// <param name="expecting"></param>
        /// <returns></returns>
        public String sm_getTextForExpecting(SM_Objekte expecting, String Trenner)
        {
            String text = string.Empty, text2 = string.Empty;
            text = this.sm_getValueAsString(expecting.sm_guid, "236d9884-62f5-40a5-a854-e58042b14d0e");
            if (expecting.sm_attachedParent != null)
            {
                text2 = expecting.sm_attachedParent.Text;
            }

            if (Trenner == String.Empty) Trenner = " -> ";
            // Without its own text only the parent text is returned, without separator.
            return (String.IsNullOrEmpty(text) == false ? text : String.Empty) + (text != String.Empty && text2 != String.Empty ? Trenner + text2 : text2);
        }

        /// <summary>
        /// erstelle einen Text für das Objekt
        /// </summary>
        /// <param name="pet"></param>
        /// <returns></returns>
        public String sm_getTextForPet(SM_Objekte pet, String Trenner)
        {
            string petname = this.sm_getValueAsString(pet.sm_guid, "379b1a6b-f5b6-4855-948f-77e7d4a81dc7");
            string petsort = this.sm_getValueAsString(pet.sm_guid, "9f471c1b-0996-4b40-8b0b-9411f083d734");
            string petbreed = this.sm_getValueAsString(pet.sm_guid, "912dc56f-96e0-4351-b9d1-de5a52d2f942");

            if (Trenner == String.Empty) Trenner = " ";
            // Example: name "Rex", sort "Dog", breed empty gives "Rex Dog".
            petsort += ((petsort != string.Empty && petbreed != string.Empty) ? Trenner : string.Empty);
            petname += ((petsort != string.Empty || petbreed != string.Empty) ? Trenner : string.Empty);
            return (petname + petsort + petbreed).Trim();
        }
        /// <summary>
        /// erstelle einen Text für das Objekt
        /// </summary>
        /// <param name="pet"></param>
        /// <returns></returns>
        public String sm_getTextForPet(SM_Objekte pet)
        {
            return this.sm_getTextForPet(pet, String.Empty);
        }

        /// <summary>
        /// erstelle einen Text für das Objekt
        /// </summary>
        /// <param name="deathbirth"></param>
        /// <returns></returns>
        public String sm_getTextForDeathbirth(SM_Objekte deathbirth)
        {
            return this.sm_getTextForDeathbirth(deathbirth, String.Empty);
        }
        /// <summary>
        /// erstelle einen Text für das Objekt
        /// </summary>
        /// <param name="deathbirth"></param>
        /// <returns>text, ergänzt um den Text des zugehörigen Objektes</returns>
        public String sm_getTextForDeathbirth(SM_Objekte deathbirth, String Trenner)
        {
            String text = string.Empty, text2 = string.Empty, text3 = string.Empty;
            text = this.sm_getValueAsString(deathbirth.sm_guid, "fdbcb52f-cb97-43e8-a04e-a8a4de48f9d6");
            text3 = this.sm_getValueAsString(deathbirth.sm_guid, "bb62f897-2553-4848-b96d-2c5ea16bbaa6");
            String text5 = string.Empty;
            if (deathbirth.sm_attachedParent != null)
            {
                text5 = deathbirth.sm_attachedParent.Text;
            }
            if (text5 != String.Empty) text5 = " -> " + text5;

            if (Trenner == String.Empty) Trenner = ": ";
            // text2 is always empty here, so only the text3 branch or the plain text can be
            // returned.
            if (text3 != String.Empty && text2 != String.Empty) return text + Trenner + text3 + ", " + text2 + text5;
            if (text2 != String.Empty && text3 == String.Empty) return text + Trenner + text2 + text5;
            if (text2 == String.Empty && text3 != String.Empty) return text + Trenner + text3 + text5;

            return text + text5;
        }

        /// <summary>
        /// erstelle einen Text für das Objekt
        /// </summary>
        /// <param name="symptom">Das Objekt mit den Symptom-Informationen</param>
        /// <returns>String</returns>
        public String sm_getTextForSymptoms(SM_Objekte symptom)
        {
            return this.sm_getTextForSymptoms(symptom, String.Empty);
        }
        /// <summary>
        /// erstelle einen Text für das Objekt
        /// </summary>
        /// <param name="symptom">Das Objekt mit den Symptom-Informationen</param>
        /// <returns>String</returns>
        public String sm_getTextForSymptoms(SM_Objekte symptom, String Trenner)
        {
            String text = string.Empty;
            List<String> descriptions = this.sm_perspectiveData.SM_TrackBarsObjects.sm_getDescriptions(symptom);
            for (int i = 0; i < descriptions.Count; i++)
            {
                text += descriptions[i] + Environment.NewLine;
            }
            return text.Trim();
        }
        /// <summary>
        /// erstelle einen Text für das Objekt
        /// </summary>
        /// <param name="container"></param>
        /// <returns></returns>
        public String sm_getTextForContainer(SM_Objekte container)
        {
            return this.sm_getTextForContainer(container.sm_guid, String.Empty);
        }
        /// <summary>
        /// erstelle einen Text für das Objekt
        /// </summary>
        /// <param name="containerGuid"></param>
        /// <returns></returns>
        public String sm_getTextForContainer(String containerGuid)
        {
            return this.sm_getTextForContainer(containerGuid, String.Empty);
        }
        /// <summary>
        /// erstelle einen Text für das Objekt
        /// </summary>
        /// <param name="containerGuid">id des containers</param>
        /// <param name="Trenner">trenner</param>
        /// <returns>wenn guid ungültig ist: empty string. ansonsten den text</returns>
        public String sm_getTextForContainer(String containerGuid, String Trenner)
        {
            if (!EveryDayFunctions.isValidGuid(containerGuid)) return string.Empty;
            String name = this.sm_getValueAsString(containerGuid, "96cd1b24-6c1e-473d-8b50-172530299807");
            String tage = this.sm_getValueAsString(containerGuid, "cec9e028-f2a6-4d7b-976a-e575a1e9aad2");
            if (Trenner == String.Empty) Trenner = ": ";
            // Days are only appended when present; a container with no name gives just the
            // separator and days.
            if (tage != String.Empty) return name + Trenner + tage;
            return name;
        }
        /// <summary>
        /// erstelle einen Text für das Objekt
        /// </summary>
        /// <param name="container">der container</param>
        /// <param name="Trenner">trenner</param>
        /// <returns>wenn guid ungültig ist: empty string. ansonsten den text</returns>
        public String sm_getTextForContainer(SM_Objekte container, String Trenner)
        {
            return this.sm_getTextForContainer(container.sm_guid, Trenner);
        }
        /// <summary>
        /// holt den Text für die Helfer
        /// </summary>
        /// <param name="helper"></param>
        /// <returns></returns>
        public String sm_getTextForHelper(SM_Objekte helper)
        {
            return this.sm_getTextForHelper(helper, String.Empty);
        }
        /// <summary>
        /// holt den Text für die Helfer
        /// </summary>
        /// <param name="helper"></param>
        /// <returns></returns>
        public String sm_getTextForHelper(SM_Objekte helper, String Trenner)
        {
            String text = this.sm_getValueAsString(helper.sm_guid, "df9a8f98-6586-4a07-9779-e8ed9a0d916e");
            String text2 = this.sm_getValueAsString(helper.sm_guid, "95d5c144-7c84-4064-aa61-1d57f5d54c98");
            String text4 = this.sm_getValueAsString(helper.sm_guid, "43b3943a-60bd-43e7-9e4f-69c1420848d4");
            if (Trenner == String.Empty) Trenner = ": ";
            // Example: "Tom", "Doctor", "Clinic" gives "Tom: Doctor (Clinic)".
            if (text4 != String.Empty && text2 != String.Empty) return text + Trenner + text2 + " (" + text4 + ")";
            if (text2 != String.Empty && text4 == String.Empty) return text + Trenner + text2;
            if (text2 == String.Empty && text4 != String.Empty) return text + Trenner + text4;

            return text;
        }
        /// <summary>
        /// gibt das geschlecht der person zurück
        /// </summary>
        /// <param name="objekt">objekt</param>
        /// <returns>"m" oder "w"</returns>
        public string sm_getGender(SM_Objekte objekt)
        {
            return this.sm_getValueAsString(objekt.sm_guid, "7cbeaedf-33d9-45b2-b558-bcd272f06bd1");

        }
        /// <summary>
        /// gibt das geschlecht der person zurück
        /// </summary>
        /// <param name="ObjectsCaseGuid">ID des objektes aus objects_case</param>
        /// <returns>m oder w</returns>
        public String sm_getGender(String ObjectsCaseGuid)
        {
            return this.sm_getValueAsString(ObjectsCaseGuid, "7cbeaedf-33d9-45b2-b558-bcd272f06bd1");
        }

        /// <summary>
        /// verbindet die beiden übergebenen objekte
        /// </summary>
        /// <param name="Parent"></param>
        /// <param name="AttachingObjekt"></param>
        public Boolean sm_createAttaching(SM_Objekte Parent, SM_Objekte AttachingObjekt)
        {
            // Attaching an already attached pair does nothing and returns false.
            if (!this.sm_perspectiveData.sm_attached.sm_isAttached(Parent, AttachingObjekt))
            {
                this.sm_perspectiveData.sm_attached.sm_attach(Parent, AttachingObjekt);
                return true;
            }
            return false;
        }

        /// <summary>
        /// sagt aus, ob eine person schwanger ist
        /// </summary>
        /// <param name="objects_guid">objectscase-guid des objektes</param>
        /// <returns>boolean</returns>
        public bool sm_isExpecting(string objects_guid)
        {
            DataRow[] rows;

            rows = this.sm_tableObjectsAnamnesis.Select("fk_objectscase='" + objects_guid + "' AND fk_propertywindow ='adf15a08-9b22-49e4-9c67-fe50c9989939'");
            if (rows.Length > 0)
            {
                if (rows[0]["value"] == System.DBNull.Value) return false;
                return (rows[0]["value"].ToString().ToLower() == "true");
            }

            return false;
        }
        /// <summary>
        /// setzt den schwangerschafts-wert an einem objekt
        /// </summary>
        /// <param name="ParentObjekt"></param>
        public void sm_setExpecting(SM_Objekte ParentObjekt, Boolean state)
        {
            this.sm_setValue(ParentObjekt, "adf15a08-9b22-49e4-9c67-fe50c9989939", state);
        }
        /// <summary>
        /// gibt das zugehörige schwangerschaftsobjekt zurück
        /// </summary>
        /// <param name="ParentObjekt"></param>
        /// <returns></returns>
        public SM_Objekte sm_getExpecting(SM_Objekte ParentObjekt)
        {
            if (!this.sm_isExpecting(ParentObjekt.sm_guid)) return null;
            DataRow[] rows = this.sm_elementData.Tables[SM_DataTables.symptoms.ToString()].Select("fk_objectscase='" + ParentObjekt.sm_guid + "'");
            // An expecting flag without an attachment row is a data conflict and throws instead of
            // returning null.
            if (rows.Length == 0) throw new Exception("can't find the expecting-object, although the parent-object is expecting (1)");
            DataRow temp;
            for (int i = 0; i < rows.Length; i++)
            {
                temp = rows[i].GetParentRow("objects_case.guid:symptoms.fk_symptom_objectscase");
                if (temp != null)
                {
                    // Only attachments whose base is the childbearing base count as the expecting
                    // object.
                    if (temp["fk_objects"].ToString() != "9fcd7e9b-acaf-42e6-b75e-3bee9d6141c5")
                    {
                        continue;
                    }
                    return this.sm_getAsObjekt(temp["guid"].ToString());
                }
            }
            throw new Exception("can't find the expecting-object, although the parent-object is expecting (2)");
        }

        #region objekt-base functions

        /// <summary>
        /// Erstelle ein neues Objekt
        /// </summary>
        /// <param name="NewObjekt">Das neue Objekt</param>
        public void sm_create(SM_Objekte NewObjekt)
        {
            this.sm_create(NewObjekt, DBNull.Value, "00000000-0000-0000-0000-000000000000");
        }

        public void sm_create(SM_Objekte NewObjekt, SM_Objekte OrginalObjekt, string TargetContainer)
        {
            if (SM_SocialMapElementDraft.sm_isAlive(OrginalObjekt))
            {
                this.sm_create(NewObjekt, (object)OrginalObjekt.sm_guid, (object)TargetContainer);
            }
            else
            {
                this.sm_create(NewObjekt, DBNull.Value, (object)TargetContainer);
            }
        }

        public void sm_create(SM_Objekte NewObjekt, string OrginalObjekt, SM_Objekte TargetContainer)
        {
            if (SM_SocialMapElementDraft.sm_isAlive(TargetContainer))
            {
                this.sm_create(NewObjekt, (object)OrginalObjekt, (object)TargetContainer.sm_guid);
            }
            else
            {
                this.sm_create(NewObjekt, (object)OrginalObjekt, (object)"00000000-0000-0000-0000-000000000000");
            }
        }
        /// <summary>
        /// Erstelle ein neues Objekt mit einer Container-Zugehörigkeit
        /// </summary>
        /// <param name="NewObjekt">Das neue Objekt</param>
        /// <param name="OrginalObjekt">Das Objekt, das kopiert werden soll</param>
        /// <param name="TargetContainer">Der Zielcontainer</param>
        public void sm_create(SM_Objekte NewObjekt, SM_Objekte OrginalObjekt, SM_Objekte TargetContainer)
        {
            if (SM_SocialMapElementDraft.sm_isAlive(OrginalObjekt))
            {
                if (SM_SocialMapElementDraft.sm_isAlive(TargetContainer))
                {
                    this.sm_create(NewObjekt, (object)OrginalObjekt.sm_guid, (object)TargetContainer.sm_guid);
                }
                else
                {
                    this.sm_create(NewObjekt, (object)OrginalObjekt.sm_guid, (object)"00000000-0000-0000-0000-000000000000");
                }
            }
            else
            {
                this.sm_create(NewObjekt, DBNull.Value, (object)"00000000-0000-0000-0000-000000000000");
            }
        }

        /// <summary>
        /// Erstelle ein neues Objekt mit einer Container-Zugehörigkeit
        /// </summary>
        /// <param name="NewObjekt">Das neue Objekt</param>
        /// <param name="OriginalObjektGuid">ID des Objektes, das kopiert werden soll</param>
        /// <param name="TargetContainerGuid">ID des Zielcontainers</param>
        public void sm_create(SM_Objekte NewObjekt, object OriginalObjektGuid, object TargetContainerGuid)
        {
            if (!SM_SocialMapElementDraft.sm_isAlive(NewObjekt)) return;

            //Erstelle einen Eintrag für objects_case nur wenn es eine Neuanlage ist!
            if (String.IsNullOrEmpty(NewObjekt.sm_guid))
            {
                // An invalid original guid becomes a database null so the object is created as an
                // original.
                if (!EveryDayFunctions.isValidGuid(OriginalObjektGuid)) OriginalObjektGuid = DBNull.Value;
                // An invalid container guid puts the object on the work area.
                if (!EveryDayFunctions.isValidGuid(TargetContainerGuid)) TargetContainerGuid = "00000000-0000-0000-0000-000000000000";

                this.sm_createObjectsCaseEntry(NewObjekt, OriginalObjektGuid, TargetContainerGuid, true);


            }

            this._ContentChangedGrafics = true;

            // Guards against adding the same object twice.
            if (!this._sm_objekts.Contains(NewObjekt))
            {
                this._sm_objekts.Add(NewObjekt);
            }
        }


        public void sm_createObjectsCaseEntry(SM_Objekte NewObjekt, object OriginalObjekt, object TargetContainer, Boolean visible)
        {
            DataRow orow = this.sm_tableObjects.Rows.Find(NewObjekt.sm_objectsGuid);
            // A new object needs its base row; without it creation throws before any row or guid
            // is written.
            if (orow == null) throw new Exception("Can't find objects.guid in table objects");
            NewObjekt.sm_guid = Guid.NewGuid().ToString();
            DataRow drow = this.sm_tableObjectsCase.NewRow();
            drow["fk_objects"] = NewObjekt.sm_objectsGuid;
            drow["guid"] = NewObjekt.sm_guid;
            drow["fk_history"] = NewObjekt.sm_historyGuid;
            drow["fk_orginal"] = OriginalObjekt;
            drow["fk_container"] = TargetContainer;
            drow["visible"] = visible;
            // objects_id starts equal to the case guid.
            drow["objects_id"] = NewObjekt.sm_guid;
            drow["somapuser"] = this.sm_perspectiveData.sm_userData.SM_UserGuid;
            // The open order is copied from the base so loading sorts like the base.
            drow["creation_order_on_open"] = orow["creation_order_on_open"];
            this.sm_tableObjectsCase.Rows.Add(drow);
            orow = null;
            // Copies get no basic values because reads and writes go to the original.
            if (OriginalObjekt == DBNull.Value)
            {
                this.sm_setBasics(NewObjekt);
            }
        }


        /// <summary>
        /// setzt die Basisdaten eines objektes (schwangerschaft-name, ...)
        /// </summary>
        /// <param name="NewObjekt">neues objekt</param>
        private void sm_setBasics(SM_Objekte NewObjekt)
        {
            if (NewObjekt.sm_elementType == SM_ElementTypes.objekt)
            {
                this.sm_setValue(NewObjekt, new SM_PropertyWindowValueData(this.sm_perspectiveData.sm_propertyData.sm_objektName, NewObjekt.sm_objectDrawingData.sm_text, false, false, false));
                this.sm_setValue(NewObjekt, new SM_PropertyWindowValueData(this.sm_perspectiveData.sm_propertyData.sm_objektGender, NewObjekt.sm_objectDrawingData.sm_gender, false, false, false));
            }
            else if (NewObjekt.sm_elementType == SM_ElementTypes.container)
            {
                this.sm_setValue(NewObjekt, new SM_PropertyWindowValueData(this.sm_perspectiveData.sm_propertyData.sm_containerName, NewObjekt.sm_objectDrawingData.sm_text, false, false, false));
            }
            else if (NewObjekt.sm_elementType == SM_ElementTypes.helfer)
            {
                this.sm_setValue(NewObjekt, sm_perspectiveData.sm_propertyData.sm_helperName, NewObjekt.sm_objectDrawingData.sm_text);
            }
            else if (NewObjekt.sm_elementType == SM_ElementTypes.schwangerschaft)
            {
                this.sm_setValue(NewObjekt, sm_perspectiveData.sm_propertyData.sm_expectingName, NewObjekt.sm_objectDrawingData.sm_text);
            }
            else if (NewObjekt.sm_elementType == SM_ElementTypes.todgeburt)
            {
                this.sm_setValue(NewObjekt, "fdbcb52f-cb97-43e8-a04e-a8a4de48f9d6", NewObjekt.sm_objectDrawingData.sm_text);
            }
            else if (NewObjekt.sm_elementType == SM_ElementTypes.symptom)
            {
                this.sm_setValue(NewObjekt, "c5cd02b8-3e2b-4fec-9913-7d9007d74111", NewObjekt.sm_objectDrawingData.sm_text);
            }
            else if (NewObjekt.sm_elementType == SM_ElementTypes.pet)
            {
                this.sm_setValue(NewObjekt, "379b1a6b-f5b6-4855-948f-77e7d4a81dc7", NewObjekt.sm_objectDrawingData.sm_text);
            }
            else if (NewObjekt.sm_elementType == SM_ElementTypes.sign)
            {
                this.sm_setValue(NewObjekt, "39294f72-09e1-40cd-be04-fd0b8b2ba374", NewObjekt.sm_objectDrawingData.sm_text);
            }
            
        }

        #endregion

        #region postload

        /// <summary>
        /// holt die objects_id aus table objects_case
        /// </summary>
        /// <param name="ObjectsCaseGuid"></param>
        /// <returns></returns>
        public string SM_GetObjectsID(string ObjectsCaseGuid)
        {
            if (this.sm_tableObjectsCase.Rows.Find(ObjectsCaseGuid) != null)
            {
                return this.sm_tableObjectsCase.Rows.Find(ObjectsCaseGuid)["objects_id"].ToString();
            }
            else
            {
                return String.Empty;
            }
        }
        /// <summary>
        /// setze objects_id als nach-erfassung (von 3rd-Party programs)
        /// </summary>
        /// <param name="ObjectsCaseGuid"></param>
        /// <param name="ThirdPartyObjectsID"></param>
        public void SM_SetThirdPartyObjectsID(string ObjectsCaseGuid, string ThirdPartyObjectsID)
        {
            if (String.IsNullOrEmpty(ObjectsCaseGuid)) return;
            if (this.sm_tableObjectsCase != null
                && this.sm_tableObjectsCase.Columns.Contains(COLUMN_THIRDPARTYID)
                && EveryDayFunctions.isValidGuid(ObjectsCaseGuid)
                && this.sm_tableObjectsCase.Rows.Find(ObjectsCaseGuid) != null)
            {
                this.sm_tableObjectsCase.Rows.Find(ObjectsCaseGuid)[COLUMN_THIRDPARTYID] = ThirdPartyObjectsID;
            }
        }
        /// <summary>
        /// hole das objekt in history mit passender thirdpartyobjectsid
        /// </summary>
        /// <param name="ThirdPartyObjectsID"></param>
        /// <returns></returns>
        public String sm_getObjektsGuidOnThirdPartyId(String ThirdPartyObjectsID)
        {
            if (this.sm_tableObjectsCase != null && this.sm_tableObjectsCase.Columns.Contains(COLUMN_THIRDPARTYID))
            {
                DataRow[] rows = this.sm_tableObjectsCase.Select(String.Format("{0} = '{1}'", COLUMN_THIRDPARTYID, ThirdPartyObjectsID));
                if (rows.Length > 0)
                {
                    return rows[0]["guid"].ToString();
                }
            }
            return String.Empty;
        }

        #endregion

        #region ignore saving

        /// <summary>
        /// ignoriere alle daten des objektes mit dieser id beim speichern
        /// </summary>
        /// <param name="objectscase"></param>
        /// <param name="ignore"></param>
        public void sm_setSavingIgnoreState(SM_Objekte objectscase, Boolean ignore)
        {
            DataRow r = this.sm_tableObjectsCase.Rows.Find(objectscase.sm_guid);
            if (r == null) throw new NullReferenceException("objects_case(" + objectscase.sm_guid + ") row isn't available");

            // Setting the same state again does nothing and raises no event.
            if ((Boolean)r["saving_ignore"] != ignore)
            {
                StringBuilder sb = new StringBuilder();
                // The object, everything directly in it and its attached objects share the ignore
                // state; deeper nesting is not included.
                sb.AppendFormat("guid = '{0}' OR fk_container = '{0}'", objectscase.sm_guid);
                for (int i = 0; i < objectscase.sm_attachedObjekts.Count; i++)
                {
                    sb.AppendFormat(" OR guid = '{0}'", objectscase.sm_attachedObjekts[i].sm_guid);
                }

                DataRow[] rows =
                    this.sm_tableObjectsCase.Select(sb.ToString());
                for (int i = 0; i < rows.Length; i++)
                {
                    rows[i].BeginEdit();
                    rows[i]["saving_ignore"] = ignore;
                    rows[i].EndEdit();
                }

                // The old value is passed as the opposite of the new one, which holds because
                // equal values returned earlier.
                this.sm_onSavingIgnoreStateChanged(objectscase, !ignore, ignore);
            }
        }

        /// <summary>
        ///  Delegate function for the Objekt-SavingIgnoreStateChanged event handler
        /// </summary>
        /// <param name="sender">changed objekt</param>
        /// <param name="e">the new page</param>
        public delegate void SM_ObjektSavingIgnoreStateChanged(SM_Objekte sender, SM_SavingIgnoreStateChangedEventArgs e);
        /// <summary>
        /// Occurs if the ignore state for a table is changed
        /// </summary>
        public event EventHandler<SM_SavingIgnoreStateChangedEventArgs> sm_ignoreStateChanged;
        /// <summary>
        /// Call the objekt event, if there is one
        /// </summary>
        protected void sm_onSavingIgnoreStateChanged(SM_Objekte objekt, Boolean oldValue, Boolean newValue)
        {
            if (this.sm_ignoreStateChanged != null)
            {
                SocialMap.SocialMapPerspective2.Models.SM_SavingIgnoreStateChangedEventArgs args = new SM_SavingIgnoreStateChangedEventArgs(oldValue, newValue);
                this.sm_ignoreStateChanged((object)objekt, args);
            }
        }

        /// <summary>
        /// frage an, ob daten ignoriert werden sollen
        /// </summary>
        /// <param name="objectscase"></param>
        /// <returns></returns>
        public Boolean sm_getSavingIgnoreState(SM_Objekte objectscase)
        {
            DataRow r = this.sm_tableObjectsCase.Rows.Find(objectscase.sm_guid);
            if (r == null) return false;
            if (r.IsNull("saving_ignore")) return false;
            return (Boolean)r["saving_ignore"];
        }

        #endregion

        #region remove

        /// <summary>
        /// Gibt an, ob der komplette Containerinhalt inkl. der Container in der übergebenen TabPage abgelegt werden können
        /// </summary>
        /// <param name="page">Zielpage</param>
        /// <param name="container">Übergebenes Objekt</param>
        /// <returns>Status</returns>
        public bool sm_canMoveContainerTo(SM_SocialMapTabPageDraft page, SM_Objekte container)
        {
            return sm_canMoveContainerTo(this.sm_tableObjectsCase, container.sm_guid);
        }

        private bool sm_canMoveContainerTo(DataTable daten, string containerGuid)
        {
            using (DataView dv = new DataView(daten))
            {
                dv.RowFilter = String.Format("fk_container = '{0}'", containerGuid);
                DataTable DistinctValues = dv.ToTable(true, new string[] { "guid" });
                try
                {
                    if (DistinctValues.Rows.Count == 0)
                        return true;

                    for (int i = 0; i < DistinctValues.Rows.Count; i++)
                    {
                        string guids = DistinctValues.Rows[i]["guid"].ToString();
                        if (!sm_canMoveContainerTo(daten, guids))
                            return false;
                    }

                    return true;
                }
                finally
                {
                    if (DistinctValues != null)
                        DistinctValues.Dispose();
                }
            }
        }

        /// <summary>
        /// removes all attachment objekts from this objekt
        /// </summary>
        /// <param name="parentobject"></param>
        private void sm_removeAttachedObjects(SM_Objekte parentobject)
        {
            if (parentobject.sm_attachedObjekts == null) return;
            SM_Objekte temp;
            // The first item is taken each time because sm_remove may change the list itself.
            while (parentobject.sm_attachedObjekts.Count > 0)
            {
                temp = parentobject.sm_attachedObjekts[0];

                // An attached symptom with results that is not a copy is kept; only its value
                // change display is switched off.
                if (parentobject.sm_elementType == SM_ElementTypes.symptom && parentobject.sm_attachedParent != null && parentobject.sm_trackDataResults.Count > 0 && parentobject.sm_isCopy == false)
                {
                    parentobject.sm_trackDataResults[0].sm_showValueChange = false;
                }
                else
                {
                    this.sm_remove(temp, false);
                }
                parentobject.sm_attachedObjekts.Remove(temp);
                temp = null;
            }
            parentobject.sm_attachedObjekts.Clear();
        }
        /// <summary>
        /// removes all relations from this objekt
        /// </summary>
        /// <param name="parentobject"></param>
        private void sm_removeRelations(SM_Objekte parentobject)
        {
            if (parentobject.sm_relationLines == null) return;
            for (int i = 0; i < parentobject.sm_relationLines.Count; i++)
            {
                SM_RelationLine temp = parentobject.sm_relationLines[i];
                if (temp != null)
                {
                    this.sm_perspectiveData.sm_relationLineData.sm_remove(temp, false);
                    // A removed line may have left the list, so the index is stepped back to not
                    // skip the next line.
                    if (temp.IsDisposed || temp.Disposing)
                    {
                        i--;
                    }
                }
            }
        }

        /// <summary>
        /// remves this copy-data from objectscase, propertywindow, ...
        /// </summary>
        /// <param name="parentobject"></param>
        private void sm_removeCopies(SM_Objekte parentobject)
        {
            if (!parentobject.sm_isCopy)
            {
                SM_Objekte temp;
                while (parentobject.sm_copies.Count > 0)
                {
                    temp = parentobject.sm_copies[0];
                    this.sm_perspectiveData.sm_objektsData.sm_remove(temp, false);
                    parentobject.sm_copies.Remove(temp);
                    temp = null;
                }
                parentobject.sm_copies.Clear();
            }
        }

        private void sm_removeContainerObjekts(SM_Objekte container)
        {
            if (container.sm_elementType == SM_ElementTypes.container)
            {
                List<SM_Objekte> list = container.sm_containerObjekts(true);
                SM_Objekte temp;
                while (list.Count > 0)
                {
                    temp = list[0];
                    this.sm_remove(temp, false);
                    list.Remove(temp);
                    temp = null;
                }
                list.Clear();
                list = null;
            }
        }

        /// <summary>
        /// set this objekt as original for all his copys
        /// </summary>
        /// <param name="copy">this object should stand as the original</param>
        /// <returns>objekte gefunden = true</returns>
        public Boolean sm_setCopyAsOriginal(SM_Objekte copy)
        {
            if (!copy.sm_isCopy) return false;
            String originalGuid = copy.sm_original.sm_guid;
            DataRow[] tempCopyRows = this.sm_tableObjectsCase.Select(String.Format("fk_orginal = '{0}'", originalGuid));
            for (int i = 0; i < tempCopyRows.Length; i++)
            {
                // oh! den copy zu einem original hochwandeln!
                object v;
                if (tempCopyRows[i]["guid"].ToString() == copy.sm_guid)
                {
                    v = DBNull.Value;
                }
                else
                {
                    v = copy.sm_guid;
                }
                tempCopyRows[i].BeginEdit();
                try
                {
                    tempCopyRows[i]["fk_orginal"] = v;
                }
                catch (Exception ex)
                {
                    DebugLogbook.write(ex);
                    throw ex;
                }
                tempCopyRows[i].EndEdit();
            }
            return tempCopyRows.Length > 0;
        }

        /// <summary>
        /// removes the objekt-data
        /// </summary>
        /// <param name="objectscase"></param>
        public void sm_remove(SM_Objekte objectscase, Boolean UserAsk)
        {
            // wenn UserAsk - dann frage ihn
            if (UserAsk && !this.sm_onObjektRemoving(objectscase)) return;


            // Dependants go first: attachments, contained objects and relations, while the object
            // still exists.
            this.sm_removeAttachedObjects(objectscase);
            this.sm_removeContainerObjekts(objectscase);
            this.sm_removeRelations(objectscase);
            // Before removing an original, its first copy is promoted so the other copies keep an
            // original.
            if (!objectscase.sm_isCopy && objectscase.sm_copies.Count > 0)
            {
                this.sm_setCopyAsOriginal(objectscase.sm_copies[0]);
            }


            // The object leaves the list before the removed event, so handlers no longer find it
            // there.
            this.sm_objekts.Remove(objectscase);
            String key = objectscase.sm_guid;
            this.sm_onObjektRemoved(objectscase);

            DataRow[] rows;
            //Symptome
            rows = this.sm_elementData.Tables[SM_DataTables.symptoms.ToString()].Select("fk_objectscase='" + key + "'");
            for (int i = 0; i < rows.Length; i++) rows[i].Delete();
            rows = null;


            //Eigenschaftswerte
            rows = this.sm_tableObjectsAnamnesis.Select("fk_objectscase='" + key + "'");
            for (int i = 0; i < rows.Length; i++) rows[i].Delete();

            //Objekt-Vorgang
            DataRow objobj;
            objobj = this.sm_tableObjectsCase.Rows.Find(key);
            if (objobj != null)
            {
                objobj.Delete();
                this._ContentChangedGrafics = true;
            }
            


            objobj = null;
            rows = null;
        }

        #endregion

        #endregion
    }
}
