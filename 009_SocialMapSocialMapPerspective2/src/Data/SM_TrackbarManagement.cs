/*
 * Keeps per-element trackbar rows in one table of the DataSet held by the perspective data, with
 * the table name and the element foreign-key column both given to the constructor. sm_getResults
 * turns an element's rows into result models, and sm_add inserts a row for a new
 * element/definition pair. The setters and sm_remove locate a row by the model's guid through the
 * table's primary key, then edit it, set the graphics-changed flag and raise an event. The
 * visibility-changing, visibility-changed and removing events go only to a handler whose target is
 * the model's element; the other events go to every subscriber.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using CALDARIX.Helpers;
using SocialMap.Core.Data;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts;
using SocialMap.SocialMapPerspective2.Data;
using SocialMap.SocialMapPerspective2.Models;

namespace SocialMap.SocialMapPerspective2.Data
{
    /// <summary>
    /// Holds no row data itself; every read and write goes straight to the shared DataSet, so
    /// changes are visible to anything else using that DataSet.
    /// </summary>
    public class SM_TrackbarManagement
    {
        #region members

        /// <summary>
        /// Column name of the foreign key to the owning element; it is spliced unquoted into every
        /// Select filter expression.
        /// </summary>
        private string _FK_ElementCase = string.Empty;
        /// <summary>
        /// Table name, resolved again on each access of sm_tableTrackbarsCase.
        /// </summary>
        private string _Table = string.Empty;
        private string _ts_trackbars = string.Empty;
        /// <summary>
        /// Set to true by sm_add, sm_setValue, sm_setElement, sm_setShowIt and sm_remove; nothing
        /// in this class resets it to false.
        /// </summary>
        private bool _ContentChangedGrafics = false;
        /// <summary>
        /// Created lazily by its property; only sm_add appends to it.
        /// </summary>
        private List<SM_TrackDataResultModel> _sm_trackDataResult;
        #endregion

        #region functions



        /// <summary>
        /// The perspective data must not be null, because every table property dereferences it on
        /// each access.
        /// </summary>
        public SM_TrackbarManagement(SM_SocialMapPerspectiveData perspectiveData, string fk_ElementCase, string Table, string ts_trackbars)
        {
            _Table = Table;
            _FK_ElementCase = fk_ElementCase;
            sm_perspectiveData = perspectiveData;
            _ts_trackbars = ts_trackbars;
        }

        public void sm_init()
        {
        }

        public Language sm_language
        {
            get
            {
                return sm_perspectiveData.sm_language;
            }
        }

        public SM_SocialMapPerspectiveData sm_perspectiveData { get; private set; }

        private DataSet SM_ElementDaten
        {
            get
            {
                return sm_perspectiveData.sm_elementData;
            }
        }

        /// <summary>
        /// The DataTableCollection string indexer returns null for an unknown name, so a wrong
        /// table name only surfaces as a failure in the first Select or Rows.Find call.
        /// </summary>
        public DataTable sm_tableTrackbarsCase
        {
            get
            {
                return sm_perspectiveData.sm_elementData.Tables[_Table];
            }
        }

        public DataTable sm_tableTrackbarGroupsMapping
        {
            get
            {
                return sm_perspectiveData.sm_elementData.Tables[SM_DataTables.trackbars_trackbargroups_mapping.ToString()];
            }
        }

        public bool SM_ContentChangedGrafics
        {
            get
            {
                return _ContentChangedGrafics;
            }
        }

        /// <summary>
        /// Never returns null; the first read creates an empty list.
        /// </summary>
        public List<SM_TrackDataResultModel> sm_trackDataResult
        {
            get
            {
                if (_sm_trackDataResult == null)
                    _sm_trackDataResult = new List<SM_TrackDataResultModel>();
                return _sm_trackDataResult;
            }
        }

        /// <summary>
        /// Builds a new list on every call from the table rows; it neither reads nor fills
        /// sm_trackDataResult.
        /// </summary>
        public List<SM_TrackDataResultModel> sm_getResults(SM_SocialMapElementDraft element)
        {
            List<SM_TrackDataResultModel> ret = new List<SM_TrackDataResultModel>();

            // A null or no-longer-alive element yields an empty list, not null.
            if (element == null)
                return ret;

            if (!SM_SocialMapElementDraft.sm_isAlive(element))
                return ret;

            // Only the element's own guid goes into the list, so the IN filter below matches one
            // value; a guid "abc" gives the filter "<fk column> IN( 'abc')".
            List<string> instanceGuids = new List<string>();
            instanceGuids.Add(element.sm_guid);


            if (instanceGuids.Count > 0)
            {
                // Rows come back sorted by displayorder, so the returned models keep that order.
                var daten = sm_tableTrackbarsCase.Select(_FK_ElementCase + " IN( '" + string.Join("', '", instanceGuids.ToArray()) + "')", "displayorder asc");
                if (daten.Length > 0)
                {
                    // Declared outside the loop, so once set it keeps its value for later rows.
                    SM_SocialMapElementDraft elem = null;

                    for (int i = 0; i < daten.Length; i++)
                    {
                        // A row is skipped when a model with the same guid is already in the
                        // result list.
                        if (ret.Find(match => match.sm_guid == daten[i]["guid"].ToString()) == null)
                        {
                            if ((string)daten[i][_FK_ElementCase] != element.sm_guid && element is SM_Objekte)
                                elem = sm_perspectiveData.sm_objektsData.sm_getAsObjekt((string)daten[i][_FK_ElementCase]);

                            if (elem == null)
                                elem = element;

                            // Rows without a mapping produce no model at all.
                            if (daten[i]["fk_trackbarmapping"] != DBNull.Value)
                            {
                                // The definition is resolved through the perspective data using
                                // the mapping key; the row's own columns are then loaded into the
                                // model.
                                SM_TrackDataResultModel tre = new SM_TrackDataResultModel(this.sm_getTrackDataDefinition(daten[i]["fk_trackbarmapping"].ToString()), elem);
                                tre.sm_loadData(daten[i]);
                                ret.Add(tre);
                            }
                        }
                    }
                }
            }
            return ret;
        }



        /// <summary>
        /// Delegates to the perspective data, which holds the definitions.
        /// </summary>
        public SM_TrackDataDefinition sm_getTrackDataDefinition(string fk_trackbar)
        {
            return this.sm_perspectiveData.sm_getTrackDataDefinition(fk_trackbar);
        }



        public event SM_TrackDataAdded sm_trackDataAdded;
        protected virtual void sm_onTrackDataAdded(SM_TrackDataResultModel trackdata)
        {
            if (sm_trackDataAdded != null)
                sm_trackDataAdded(trackdata);
        }
        /// <summary>
        /// Allows at most one row per element and definition pair. When the pair already exists,
        /// the model takes the existing row's guid; no row is added and no event is raised, yet the
        /// graphics flag is still set and the method still returns true. The method returns true in
        /// both cases.
        /// </summary>
        public bool sm_add(SM_TrackDataResultModel trackdata)
        {

            DataRow[] datenTb = sm_tableTrackbarsCase.Select(string.Format("{0}='{1}' AND " + "fk_trackbarmapping" + " = '{2}'", _FK_ElementCase, trackdata.sm_element.sm_guid, trackdata.sm_trackDataDefinition.sm_guid));

            if (datenTb.Length == 0)
            {
                // A fresh guid becomes the row key, so later setters can find this row through
                // Rows.Find.
                trackdata.sm_guid = Guid.NewGuid().ToString();
                DataRow aNewElement = sm_tableTrackbarsCase.NewRow();
                aNewElement["guid"] = trackdata.sm_guid;
                aNewElement[_FK_ElementCase] = trackdata.sm_element.sm_guid;
                aNewElement["fk_trackbarmapping"] = trackdata.sm_trackDataDefinition.sm_guid;
                // The row is stamped with the current user from the perspective's user data.
                aNewElement["somapuser"] = sm_perspectiveData.sm_userData.SM_UserGuid;
                aNewElement["visible_on_screen"] = trackdata.sm_showValueChange;
                // The description is trimmed here; sm_setDescription stores text untrimmed.
                // sm_text must not be null or Trim throws.
                aNewElement["description"] = trackdata.sm_text.Trim();
                aNewElement["value"] = trackdata.sm_currentValue;
                aNewElement["displayorder"] = trackdata.sm_order;
                sm_tableTrackbarsCase.Rows.Add(aNewElement);
                // The model is cached before the added event fires, so handlers already see it in
                // sm_trackDataResult.
                sm_trackDataResult.Add(trackdata);
                this.sm_onTrackDataAdded(trackdata);
            }
            else
            {
                trackdata.sm_guid = datenTb[0]["guid"].ToString();
            }

            _ContentChangedGrafics = true;
            return true;
        }



        public event SM_TrackDataValueChanged sm_trackDataValueChanged;
        protected virtual void sm_onTrackDataValueChanged(SM_TrackDataResultModel trackdata)
        {
            if (sm_trackDataValueChanged != null)
                sm_trackDataValueChanged.Invoke(trackdata);
        }
        /// <summary>
        /// Returns true only when a row exists and its stored value differs; in every other case
        /// nothing is written and no event fires.
        /// </summary>
        public bool sm_setValue(SM_TrackDataResultModel trackdata)
        {
            var row = sm_tableTrackbarsCase.Rows.Find(trackdata.sm_guid);
            if (row != null)
            {
                // The column must hold a boxed float, since unboxing any other type to float
                // throws. The value is truncated before comparing, so a stored 42.7 compared with
                // a current value of 42 counts as unchanged.
                if ((int)((float)row["value"]) != trackdata.sm_currentValue)
                {
                    // BeginEdit/EndEdit apply the value and the is_changed mark as one edit.
                    row.BeginEdit();

                    row["value"] = trackdata.sm_currentValue;
                    row["is_changed"] = true;

                    row.EndEdit();
                    this.sm_onTrackDataValueChanged(trackdata);
                    _ContentChangedGrafics = true;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Uses the same truncation as sm_setValue and returns -1 when the model's guid has no row.
        /// </summary>
        public int sm_getValue(SM_TrackDataResultModel trackdata)
        {
            var row = sm_tableTrackbarsCase.Rows.Find(trackdata.sm_guid);
            if (row != null)
                return (int)((float)row["value"]);
            else
            {
                return -1;
            }
        }


        public event SM_TrackDataElementChanged sm_trackDataElementChanged;
        protected virtual void sm_onTrackDataElementChanged(SM_TrackDataResultModel trackdata)
        {
            if (sm_trackDataElementChanged != null)
                sm_trackDataElementChanged.Invoke(trackdata);
        }
        /// <summary>
        /// Moves the row to another element by rewriting the foreign-key column. Unlike the other
        /// setters it does not set is_changed.
        /// </summary>
        public bool sm_setElement(SM_TrackDataResultModel trackdata)
        {
            var row = sm_tableTrackbarsCase.Rows.Find(trackdata.sm_guid);
            if (row != null)
            {
                if ((string)row[_FK_ElementCase] != trackdata.sm_element.sm_guid)
                {
                    row.BeginEdit();


                    row[_FK_ElementCase] = trackdata.sm_element.sm_guid;
                    row.EndEdit();

                    // The flag is set before the event so handlers already see
                    // SM_ContentChangedGrafics as true.
                    _ContentChangedGrafics = true;

                    sm_onTrackDataElementChanged(trackdata);

                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Returns null when no row exists; otherwise the object is resolved from the row's stored
        /// foreign key, not from the model's element.
        /// </summary>
        public SM_Objekte sm_getElement(SM_TrackDataResultModel trackdata)
        {
            var row = sm_tableTrackbarsCase.Rows.Find(trackdata.sm_guid);
            if (row != null)
                return this.sm_perspectiveData.sm_objektsData.sm_getAsObjekt((string)row[_FK_ElementCase]);
            else
                return null;
        }



        public event SM_TrackDataShowItChanging sm_trackDataShowItChanging;
        /// <summary>
        /// Acts as a veto. Only the first handler whose delegate target is the model's element
        /// runs, and its bool result decides. A handler on another target, or a static one with a
        /// null target, is never asked. With no matching handler the change is allowed.
        /// </summary>
        protected virtual bool sm_onTrackDataShowItChanging(SM_TrackDataResultModel trackdata)
        {
            if (sm_trackDataShowItChanging != null)
            {
                foreach (SM_TrackDataShowItChanging s in sm_trackDataShowItChanging.GetInvocationList())
                {
                    if (s.Target == trackdata.sm_element)
                        return (bool)s.DynamicInvoke(trackdata);
                }
            }
            
            return true;
        }


        public event SM_TrackDataShowItChanged sm_trackDataShowItChanged;
        /// <summary>
        /// Delivers to the first handler whose target is the model's element, skipping targets that
        /// are Controls being disposed or already disposed; in that case the search continues with
        /// the next handler.
        /// </summary>
        protected virtual void sm_onTrackDataShowItChanged(SM_TrackDataResultModel trackdata)
        {
            if (sm_trackDataShowItChanged != null)
            {
                foreach (var trackevent in sm_trackDataShowItChanged.GetInvocationList())
                {
                    if (trackevent.Target != null && trackevent.Target == trackdata.sm_element)
                    {
                        if (!(trackevent.Target is Control) || (!((Control)trackevent.Target).Disposing && !((Control)trackevent.Target).IsDisposed))
                        {
                            trackevent.DynamicInvoke(trackdata);
                            return;
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Asks the changing handler before touching the row, so a veto leaves the row unchanged.
        /// Returns false when there is no row, when nothing changed, or when the change was vetoed.
        /// </summary>
        public bool sm_setShowIt(SM_TrackDataResultModel trackdata)
        {
            DataRow row = sm_tableTrackbarsCase.Rows.Find(trackdata.sm_guid);
            if (row != null)
            {
                if ((bool)row["visible_on_screen"] != trackdata.sm_showValueChange)
                {
                    if (!this.sm_onTrackDataShowItChanging(trackdata))
                    {
                        // On a veto the model's flag is reset from the row, so the model and the
                        // table agree again.
                        trackdata.sm_showValueChange = (bool)row["visible_on_screen"];
                        return false;
                    }
                    row.BeginEdit();
                    row["visible_on_screen"] = trackdata.sm_showValueChange;
                    row["is_changed"] = true;
                    row.EndEdit();
                    _ContentChangedGrafics = true;
                    sm_onTrackDataShowItChanged(trackdata);
                    return true;
                }

            }
            return false;
        }

        /// <summary>
        /// A missing row reads as not visible.
        /// </summary>
        public bool sm_getShowIt(SM_TrackDataResultModel trackdata)
        {
            DataRow row = sm_tableTrackbarsCase.Rows.Find(trackdata.sm_guid);
            return row != null && (bool)row["visible_on_screen"];
        }


        public event SM_TrackDataDescriptionChanged sm_trackDataDescriptionChanged;
        protected virtual void sm_onTrackDataTextChanged(SM_TrackDataResultModel trackdata)
        {
            if (sm_trackDataDescriptionChanged != null)
                sm_trackDataDescriptionChanged.Invoke(trackdata);
        }
        /// <summary>
        /// A DBNull description always counts as different, so the first set on an empty row always
        /// writes. Unlike the other setters, this one does not set the graphics flag.
        /// </summary>
        public bool sm_setDescription(SM_TrackDataResultModel trackdata)
        {

            var row = sm_tableTrackbarsCase.Rows.Find(trackdata.sm_guid);
            if (row != null)
            {
                if (row["description"] == DBNull.Value || (string)row["description"] != trackdata.sm_text)
                {
                    row.BeginEdit();

                    row["description"] = trackdata.sm_text;
                    row["is_changed"] = true;

                    row.EndEdit();

                    this.sm_onTrackDataTextChanged(trackdata);
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Returns an empty string both for a missing row and for a null description.
        /// </summary>
        public string sm_getDescription(SM_TrackDataResultModel trackdata)
        {
            var row = sm_tableTrackbarsCase.Rows.Find(trackdata.sm_guid);
            if (row != null && row["description"] != DBNull.Value)
                return (string)row["description"];
            else
                return string.Empty;
        }


        /// <summary>
        /// Filters on the guid of objekt.sm_original, not on objekt itself, and matches rows to
        /// objekt's result models by guid without regard to case.
        /// </summary>
        public List<string> sm_getDescriptions(SM_Objekte objekt)
        {
            List<string> ret = new List<string>();
            DataRow[] instances = sm_tableTrackbarsCase.Select(_FK_ElementCase + " = '" + objekt.sm_original.sm_guid + "'", "displayorder asc");
            for (int i = 0; i < instances.Length; i++)
            {
                string trackbarInstGuid = instances[i]["guid"].ToString();
                SM_TrackDataResultModel result = objekt.sm_trackDataResults.Find(match => string.Compare(match.sm_guid, trackbarInstGuid, true) == 0);
                if (result != null)
                {
                    // With more than one row, a description is kept only when the row's definition
                    // appears in objekt's group definitions. It is added once per matching entry,
                    // so a definition listed in two groups yields its description twice. Example:
                    // three rows, one of them with a definition in no group, give two
                    // descriptions.
                    if (instances.Length > 1)
                    {
                        for (int g = 0; g < objekt.sm_trackDataGroupsDefinitions.Count; g++)
                        {
                            for (int m = 0; m < objekt.sm_trackDataGroupsDefinitions[g].sm_trackDataDefinitions.Count; m++)
                            {
                                if (string.Compare(objekt.sm_trackDataGroupsDefinitions[g].sm_trackDataDefinitions[m].sm_guid, result.sm_trackDataDefinition.sm_guid, true) == 0)
                                {
                                    if (instances[i]["description"] != DBNull.Value)
                                        ret.Add((string)instances[i]["description"]);
                                }
                            }
                        }
                    }
                    else
                    {
                        if (instances[i]["description"] != DBNull.Value)
                            ret.Add((string)instances[i]["description"]);
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Returns false for a null element or an empty result list. Guids are compared
        /// case-sensitively here, unlike in sm_getDescriptions.
        /// </summary>
        public bool sm_contains(SM_SocialMapElementDraft element, SM_TrackDataDefinition trackdata)
        {
            if (element == null || element.sm_trackDataResults == null || element.sm_trackDataResults.Count == 0)
                return false;
            return element.sm_trackDataResults.Exists(res => res.sm_trackDataDefinition.sm_guid == trackdata.sm_guid);
        }

        public bool sm_contains(SM_SocialMapElementDraft element, SM_TrackDataResultModel trackdata)
        {
            return sm_contains(element, trackdata.sm_trackDataDefinition);
        }



        public event SM_TrackDataRemoving sm_trackDataRemoving;
        /// <summary>
        /// Unlike the visibility veto, the default is false: with no handler targeting the element,
        /// an asked removal does not happen.
        /// </summary>
        protected virtual bool sm_onTrackDataRemoving(SM_TrackDataResultModel trackdata)
        {
            if (sm_trackDataRemoving != null)
            {
                foreach (SM_TrackDataRemoving s in sm_trackDataRemoving.GetInvocationList())
                {
                    if (s.Target == trackdata.sm_element)
                        return (bool)s.DynamicInvoke(trackdata);
                }
            }
            return false;
        }

        public event SM_TrackDataRemoved sm_trackDataRemoved;
        protected virtual void sm_onTrackDataRemoved(SM_TrackDataResultModel trackdata)
        {
            if (sm_trackDataRemoved != null)
                sm_trackDataRemoved.Invoke(trackdata);
        }

        /// <summary>
        /// With AskUser the removing handler decides; without it the row is deleted directly.
        /// </summary>
        public bool sm_remove(SM_TrackDataResultModel trackdata, bool AskUser)
        {
            var row = sm_tableTrackbarsCase.Rows.Find(trackdata.sm_guid);
            if (row != null)
            {
                if (row != null)
                {
                    bool go = false;
                    if (AskUser)
                    {
                        go = this.sm_onTrackDataRemoving(trackdata);
                    }
                    else
                    {
                        go = true;
                    }

                    if (!go)
                        return false;

                    // Delete marks the row as Deleted, or drops it at once if it was still in the
                    // Added state. The model is not removed from sm_trackDataResult.
                    row.Delete();

                    this.sm_onTrackDataRemoved(trackdata);
                    _ContentChangedGrafics = true;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Defaults to asking the element's removing handler first.
        /// </summary>
        public bool sm_remove(SM_TrackDataResultModel trackdata)
        {
            return sm_remove(trackdata, true);
        }

        /// <summary>
        /// Adds up the subscriptions across all eight events; two removing handlers and three added
        /// handlers give 5.
        /// </summary>
        public int sm_eventCheck()
        {
            int count = 0;
            if (sm_trackDataRemoving != null)
            {
                object evs = sm_trackDataRemoving.GetInvocationList();
                count += (evs as Array).Length;
            }
            if (sm_trackDataDescriptionChanged != null)
            {
                object evs = sm_trackDataDescriptionChanged.GetInvocationList();
                count += (evs as Array).Length;
            }
            if (sm_trackDataElementChanged != null)
            {
                object evs = sm_trackDataElementChanged.GetInvocationList();
                count += (evs as Array).Length;
            }
            if (sm_trackDataAdded != null)
            {
                object evs = sm_trackDataAdded.GetInvocationList();
                count += (evs as Array).Length;

            }
            if (sm_trackDataRemoved != null)
            {
                object evs = sm_trackDataRemoved.GetInvocationList();
                count += (evs as Array).Length;
            }
            if (sm_trackDataShowItChanged != null)
            {
                object evs = sm_trackDataShowItChanged.GetInvocationList();
                count += (evs as Array).Length;
            }
            if (sm_trackDataShowItChanging != null)
            {
                object evs = sm_trackDataShowItChanging.GetInvocationList();
                count += (evs as Array).Length;
            }
            if (sm_trackDataValueChanged != null)
            {
                object evs = sm_trackDataValueChanged.GetInvocationList();
                count += (evs as Array).Length;
            }
            return count;
        }
        #endregion


        /// <summary>
        /// The explicit values 0, 1 and 2 fix the number each member stands for.
        /// </summary>
        public enum SM_TrackBarPossibles { for_lines = 0, for_objects = 1, for_symptoms = 2 }


    }

}
