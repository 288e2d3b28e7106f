namespace SocialMap.SocialMapPerspective2.Data
{
    using SocialMap.Core;
    using SocialMap.Core.Data;
    using SocialMap.SocialMapPerspective2.Controls.Maincontrols;
    using SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts;
    using SocialMap.SocialMapPerspective2.Models;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// ObjectsGroups is a Ausfaltung form of a Linkgroup
    /// It's in some kind an overview of special elements which are all conntected with each over over its parents
    /// If one Element from the objects Group is connect to a other otjects groups member there are more connections
    /// This class has all functionality for the objects groups
    /// </summary>
    public class SM_ObjectsGroupsData
    {
        /// <summary>
        /// the private refrenced content data
        /// </summary>
        private SM_SocialMapPerspectiveData sm_perspectiveData;
        /// <summary>
        /// everytime a Objekts group is removing (return false to cancel event)
        /// </summary>
        public event SM_ObjektsGroupRemoving sm_objektsGroupRemoving;
        /// <summary>
        /// everytime a Objekts group is removed (yet no chance to cancel)
        /// </summary>
        public event SM_ObjektsGroupRemoved sm_objektsGroupRemoved;
        /// <summary>
        /// after changed a objekts group this event is called
        /// </summary>
        public event SM_ObjektsGroupChanged sm_objektsGroupChanged;
        /// <summary>
        /// after adding a new Objekts group this event is called
        /// </summary>
        public event SM_ObjektsGroupAdded sm_objektsGroupAdded;
        /// <summary>
        /// after a objekt was added to a consisting objekts group this event is called
        /// </summary>
        public event SM_ObjektsGroupObjektAdded sm_objektsGroupObjektAdded;
        /// <summary>
        /// everytime a Objekts group objekt is removing (return false to cancel event)
        /// </summary>
        public event SM_ObjektsGroupObjektRemoving sm_objektsGroupObjektRemoving;
        /// <summary>
        /// after a objekt was removed from a consisting objekts group this event is called
        /// </summary>
        public event SM_ObjektsGroupObjektRemoved sm_objektsGroupObjektRemoved;
        /// <summary>
        /// for better performance during large group updates
        /// this Object holds the current updating Group
        /// Changed and add commands are only called if the current
        /// group is default null
        /// </summary>
        private SM_ObjekteGroupResult _currentUpdatingGroup = null;
        /// <summary>
        /// contents the objects group objektsGroups definitions
        /// lookup SM_ObjektsGroupsData
        /// </summary>
        private List<SM_ObjekteGroupDefinitionModel> _sm_objektsGroupsDefinitions = new List<SM_ObjekteGroupDefinitionModel>();
        /// <summary>
        /// get the avaible group definitions
        /// </summary>
        public List<SM_ObjekteGroupDefinitionModel> sm_objektsGroupsDefinitions
        {
            get { return _sm_objektsGroupsDefinitions; }
        }
        /// <summary>
        /// contents the objects group results
        /// lookup SM_ObjektsGroupsData
        /// </summary>
        private List<SM_ObjekteGroupResult> _sm_objekteGroupResults = new List<SM_ObjekteGroupResult>();
        /// <summary>
        /// get the current available group results
        /// </summary>
        public List<SM_ObjekteGroupResult> sm_objekteGroupResults
        {
            get { return _sm_objekteGroupResults; }
        }
        /// <summary>
        /// creates a new ObjectsGroupData object
        /// </summary>
        /// <param name="perspectiveData">Points to the parent content datacontainer</param>
        public SM_ObjectsGroupsData(SM_SocialMapPerspectiveData perspectiveData)
        {
            this.sm_perspectiveData = perspectiveData;
            //Bind the object remove event to check if the removed object is included in any object group
            this.sm_perspectiveData.sm_objektsData.sm_objektRemoved +=
                new SM_ObjektRemoved(EventHandler_ObjectGroups_objectsRemoved);
        }

        /// <summary>
        /// Counts subscribed handlers across all seven group events. Each subscription counts once,
        /// so with two handlers on added and one on changed the total is 3.
        /// </summary>
        public int sm_eventCheck()
        {
            int _counter = 0;

            if (sm_objektsGroupAdded != null)
            {
                Object _temp = sm_objektsGroupAdded.GetInvocationList();
                _counter += (((Array)(_temp)).Length);
            }

            if (sm_objektsGroupChanged != null)
            {
                Object _temp = sm_objektsGroupChanged.GetInvocationList();
                _counter += (((Array)(_temp)).Length);
            }

            if (sm_objektsGroupObjektAdded != null)
            {
                Object _temp = sm_objektsGroupObjektAdded.GetInvocationList();
                _counter += (((Array)(_temp)).Length);
            }

            if (sm_objektsGroupObjektRemoved != null)
            {
                Object _temp = sm_objektsGroupObjektRemoved.GetInvocationList();
                _counter += (((Array)(_temp)).Length);
            }

            if (sm_objektsGroupObjektRemoving != null)
            {
                Object _temp = sm_objektsGroupObjektRemoving.GetInvocationList();
                _counter += (((Array)(_temp)).Length);
            }

            if (sm_objektsGroupRemoved != null)
            {
                Object _temp = sm_objektsGroupRemoved.GetInvocationList();
                _counter += (((Array)(_temp)).Length);
            }

            if (sm_objektsGroupRemoving != null)
            {
                Object _temp = sm_objektsGroupRemoving.GetInvocationList();
                _counter += (((Array)(_temp)).Length);
            }

            return _counter;
        }

        /// <summary>
        /// Runs whenever an element is removed from the map. Each group holding that element loses
        /// it through the asking path, so a listener may refuse and leave the element in the group.
        /// </summary>
        void EventHandler_ObjectGroups_objectsRemoved(SM_Objekte sender)
        {
            //Look in all groups if the removed object is within any.
            //if so the object were removed from the group to keep the
            //index and reference integrity
            for (int i = 0; i < sm_objekteGroupResults.Count; i++)
            {
                if (sm_objekteGroupResults[i].sm_objekte.Contains(sender))
                {
                    sm_removeObjekt(sm_objekteGroupResults[i], sender);
                }
            }
        }

        /// <summary>
        /// Get the current selected language
        /// </summary>
        public CALDARIX.Helpers.Language sm_language
        {
            get
            {
                return this.sm_perspectiveData.sm_language;
            }
        }
        /// <summary>
        /// get the container dataset for the elements
        /// </summary>
        private DataSet SM_ElementDaten
        {
            get { return sm_perspectiveData.sm_elementData; }
        }
        /// <summary>
        /// get the datatable for the objectsgroups_case
        /// </summary>
        private DataTable sm_tableObjectsgroups_case
        {
            get { return sm_perspectiveData.sm_elementData.Tables[SM_DataTables.objectsgroups_case.ToString()]; }
        }
        /// <summary>
        /// get the datatable for the objectscase_groupcase_mapping
        /// </summary>
        private DataTable sm_tableObjectscase_groupcase_mapping
        {
            get { return sm_perspectiveData.sm_elementData.Tables[SM_DataTables.objectscase_objectsgroupscase_mapping.ToString()]; }
        }
        /// <summary>
        /// get the datatable for the objectsgroups
        /// </summary>
        private DataTable sm_tableObjectsgroups
        {
            get { return sm_perspectiveData.sm_elementData.Tables[SM_DataTables.objectsgroups.ToString()]; }
        }
        public DataTable sm_tableMapping
        {
            get
            {
                return sm_perspectiveData.sm_elementData.Tables[
                    SM_DataTables.objectscase_objectsgroupscase_mapping.ToString()];
            }
        }
        private DataTable sm_tableObjectsCase
        {
            get { return sm_perspectiveData.sm_elementData.Tables[SM_DataTables.objects_case.ToString()]; }
        }

        //########################################################################################################
        //#  EVENTS  MODULE
        //########################################################################################################

        /// <summary>
        /// Only a handler whose Target is the group being removed is consulted, and the first such
        /// handler decides. Handlers on other targets are ignored. When nothing matches, or nobody
        /// is subscribed, removal goes ahead.
        /// </summary>
        protected virtual bool sm_onObjektsGroupRemoving(SM_ObjekteGroupResult groupresult)
        {
            if (sm_objektsGroupRemoving != null)
            {
                SM_ObjektsGroupRemoving eventdelegate;
                foreach (Delegate handler in sm_objektsGroupRemoving.GetInvocationList())
                {
                    eventdelegate = (SM_ObjektsGroupRemoving)handler;
                    if (eventdelegate.Target == groupresult)
                    {
                        // DynamicInvoke returns object, so the cast to bool is needed here.
                        // Handlers must return a bool for this cast to succeed.
                        return (bool)eventdelegate.DynamicInvoke(new Object[] { (SM_ObjekteGroupResult)groupresult });
                    }
                }
            }
            return true;
        }
        protected virtual void sm_onObjektsGroupRemoved(SM_ObjekteGroupResult groupresult)
        {
            if (sm_objektsGroupRemoved != null)
                this.sm_objektsGroupRemoved((SM_ObjekteGroupResult)groupresult);
        }
        protected virtual void sm_onObjektsGroupChanged(SM_ObjekteGroupResult groupresult)
        {
            if (sm_objektsGroupChanged != null)
                this.sm_objektsGroupChanged((SM_ObjekteGroupResult)groupresult);
        }
        protected virtual void sm_onObjektsGroupAdded(SM_ObjekteGroupResult groupresult)
        {
            if (sm_objektsGroupAdded != null)
                this.sm_objektsGroupAdded((SM_ObjekteGroupResult)groupresult);
        }
        protected virtual void sm_onObjektsGroupObjektAdded(SM_ObjekteGroupResult groupresult, SM_Objekte Objekt)
        {
            if (sm_objektsGroupObjektAdded != null)
                this.sm_objektsGroupObjektAdded(
                        (SM_ObjekteGroupResult)groupresult,
                        (SM_Objekte)Objekt);
        }

        /// <summary>
        /// Same rule as for group removal: only a handler whose Target is the group itself can
        /// veto, and the answer from the first match is final. Otherwise removal of the member is
        /// allowed.
        /// </summary>
        protected virtual bool sm_onObjektsGroupObjektRemoving(SM_ObjekteGroupResult groupresult, SM_Objekte Objekt)
        {
            if (sm_objektsGroupObjektRemoving != null)
            {
                SM_ObjektsGroupObjektRemoving eventdelegate;
                foreach (Delegate handler in sm_objektsGroupObjektRemoving.GetInvocationList())
                {
                    eventdelegate = (SM_ObjektsGroupObjektRemoving)handler;
                    if (eventdelegate.Target == groupresult)
                    {
                        return (bool)eventdelegate.DynamicInvoke(new Object[] { (SM_ObjekteGroupResult)groupresult, (SM_Objekte)Objekt });
                    }
                }
            }
            return true;
        }
        protected virtual void sm_onObjektsGroupObjektRemoved(SM_ObjekteGroupResult groupresult, SM_Objekte Objekt)
        {
            if (sm_objektsGroupObjektRemoved != null)
                this.sm_objektsGroupObjektRemoved(
                        (SM_ObjekteGroupResult)groupresult,
                        (SM_Objekte)Objekt);
        }

        //########################################################################################################
        //#  DATAPHASE DATA FILLING MODULE
        //########################################################################################################

        /// <summary>
        /// fill all objectsgroup results after draft loading (selecting data from datatables object_group_case is a array of type SM_ObjekteGroupResult and contents 
        /// id,groupcase,order,drafts,historyid,somapuser)
        /// </summary>
        public void sm_fillObjectsGroupsResult(string historyguid)
        {
            // Loads only the group records stored for this one history entry. The guid is spliced
            // straight into the filter expression, so it must not contain a single quote.
            DataRow[] groupresults = sm_tableObjectsgroups_case.Select(
                "fk_history='" + historyguid + "'");
            SM_ObjekteGroupResult result;
            SM_ObjekteGroupDefinitionModel groupdef;
            DataRow[] mappings;
            SM_Objekte objekt;
            for (int i = 0; i < groupresults.Length; i++)
            {
                // A record whose definition is not in the loaded definition list is skipped
                // entirely, so its members are never read and no result object exists for it.
                groupdef = sm_getDefinition((string)groupresults[i]["fk_objectsgroups"]);
                if (groupdef != null)
                {
                    result = new SM_ObjekteGroupResult(groupdef, this);
                    result.sm_guid = (string)groupresults[i]["guid"];
                    // The grouporder and description columns may be DBNull. The result then keeps
                    // its own default priority and description.
                    if (groupresults[i]["grouporder"] != DBNull.Value)
                        result.sm_priority = (short)groupresults[i]["grouporder"];

                    if (groupresults[i]["description"] != DBNull.Value)
                        result.sm_description = (string)groupresults[i]["description"];
                    _sm_objekteGroupResults.Add(result);

                    mappings = sm_tableObjectscase_groupcase_mapping.Select("fk_objectsgroupscase='" +
                        groupresults[i]["guid"] + "'");

                    // The mapping rows come from the child rows of the DataSet relation between
                    // objectsgroups_case.guid and the mapping table's fk_objectsgroupscase. This
                    // result replaces the Select result of the line above, so the relation must
                    // exist in the DataSet.
                    mappings = groupresults[i].GetChildRows(
                    "objectsgroups_case.guid:objectscase_objectsgroupscase_mapping.fk_objectsgroupscase");

                    if (mappings != null && mappings.Length > 0)
                    {
                        for (int o = 0; o < mappings.Length; o++)
                        {
                            // A mapping whose element cannot be resolved to an object is skipped.
                            // Its mapping row is left in the table untouched.
                            objekt = sm_perspectiveData.sm_objektsData.sm_getAsObjekt((string)mappings[o]["fk_objectscase"]);

                            if (objekt != null)
                            {
                                result.sm_objekte.Add(objekt);
                                // Listeners hear about each member as it is loaded, one event per
                                // object, before the single changed event at the end.
                                sm_onObjektsGroupObjektAdded(result, objekt);
                            }
                        }
                    }
                }
            }
            result = null;
            groupdef = null;
            groupresults = null;
            objekt = null;
            // Only one changed event is raised after the whole load, and it carries the first
            // result in the list. With no results at all, no changed event is raised.
            if (_sm_objekteGroupResults.Count > 0)
                sm_onObjektsGroupChanged(_sm_objekteGroupResults[0]);
        }
        /// <summary>
        /// returns the objektsGroupsDefinition which has the same guid as the transmitted
        /// </summary>
        /// <param name="defguid"></param>
        /// <returns></returns>
        public SM_ObjekteGroupDefinitionModel sm_getDefinition(string defguid)
        {
            return _sm_objektsGroupsDefinitions.Find(def => def.sm_guid == defguid);
        }
        //########################################################################################################
        //#  MEMBER MODULE
        //########################################################################################################

        /// <summary>
        /// setting the description of a group and update the objects group case database table
        /// </summary>
        /// <param name="res"></param>
        /// <param name="description"></param>
        public bool sm_setDescription(SM_ObjekteGroupResult res, string description)
        {
            // The description is written straight into the case row by primary key, and true is
            // returned only when the value actually changes. No changed event is raised from here.
            DataRow row = sm_tableObjectsgroups_case.Rows.Find(res.sm_guid);
            if (row != null)
            {
                // A DBNull description is treated as different from any given text, so the first
                // assignment always writes.
                if (row["description"] == DBNull.Value ||
                    (string)row["description"] != description)
                {
                    row["description"] = description;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// remove a Objekt from a objektsGroup result
        /// </summary>
        /// <param name="group"></param>
        /// <param name="objekt"></param>
        /// <returns>true => Object successfully removed false => object not removed</returns>
        public bool sm_removeObjekt(SM_ObjekteGroupResult group, SM_Objekte objekt)
        {
            return this.sm_removeObjekt(group, objekt, true);
        }

        /// <summary>
        /// The askUser flag decides whether listeners are asked first. Group removal passes false,
        /// so the members of a group that is already approved for removal cannot be vetoed one by
        /// one.
        /// </summary>
        public bool sm_removeObjekt(SM_ObjekteGroupResult group, SM_Objekte objekt, Boolean askUser)
        {
            // Returns false for null input or a non-member, and also when a listener refuses. No
            // row is touched in those cases.
            if (group == null || objekt == null)
                return false;
            if (!group.sm_objekte.Contains(objekt))
                return false;

            if (askUser)
                if (!sm_onObjektsGroupObjektRemoving(group, objekt))
                    return false;
            // Only the first matching mapping row is deleted. The in-memory member is removed even
            // when no row matches, which keeps the list usable if the table and the list have
            // drifted apart.
            DataRow[] mappings = sm_tableMapping.Select("fk_objectsgroupscase='" + group.sm_guid + "' AND fk_objectscase='" + objekt.sm_guid + "'");
            if (mappings.Length > 0)
                mappings[0].Delete();
            mappings = null;
            group.sm_objekte.Remove(objekt);
            sm_onObjektsGroupObjektRemoved(group, objekt);
            return true;
        }
        /// <summary>
        /// adds an objectsgroup object to be updated. the objectsgroup changed event is not raised while adding
        /// this is some kind of performance boost to save updatetime while large group editing
        /// </summary>
        public void sm_beginGroupUpdateing(SM_ObjekteGroupResult group)
        {
            // Only one group can be in update mode at a time. A second begin call replaces the
            // first group.
            _currentUpdatingGroup = group;
        }
        /// <summary>
        /// must be called after begin group updating. the objects group changed event is now called
        /// </summary>
        /// <param name="group"></param>
        public void sm_endGroupUpdateing(SM_ObjekteGroupResult group)
        {
            // Ending an update for a group that is not the current one does nothing and raises no
            // event.
            if (_currentUpdatingGroup == group)
            {
                this.sm_onObjektsGroupChanged(group);
                _currentUpdatingGroup = null;
            }
        }
        /// <summary>
        /// adds objekts to the parents list and the database table
        /// </summary>
        /// <param name="group"></param>
        /// <param name="objekts"></param>
        public void sm_addObjekts(SM_ObjekteGroupResult group, List<SM_SocialMapElementDraft> objekts)
        {
            // Only map objects that are not symptoms are added. Other draft types are skipped
            // without notice.
            if (group == null)
                return;
            if (objekts == null || objekts.Count == 0)
                return;
            List<SM_Objekte> addedobjekts = new List<SM_Objekte>();
            for (int i = 0; i < objekts.Count; i++)
            {
                if (objekts[i] is SM_Objekte &&
                    ((SM_Objekte)objekts[i]).sm_elementType != SM_ElementTypes.symptom)
                {
                    this.sm_addObjekt(group, (SM_Objekte)objekts[i], false);
                    addedobjekts.Add((SM_Objekte)objekts[i]);
                }
            }
            // Added events are raised after every member is in place, so listeners see the
            // finished membership. Objects that were already members are reported again here as
            // well.
            for (int i = 0; i < addedobjekts.Count; i++)
            {
                sm_onObjektsGroupObjektAdded(group, addedobjekts[i]);
            }
        }
        /// <summary>
        /// adds a objekt to the parents list and the database table
        /// </summary>
        /// <param name="group"></param>
        /// <param name="objekt"></param>
        private bool sm_addObjekt(SM_ObjekteGroupResult group, SM_Objekte objekt, Boolean CallEvent)
        {
            if (group == null || objekt == null)
                return false;
            // An existing member, or an existing mapping row for the pair, counts as success and
            // adds nothing. This keeps the mapping table free of duplicate pairs.
            if (group.sm_objekte.Contains(objekt))
                return true;

            DataRow[] mappings = sm_tableMapping.Select("fk_objectsgroupscase='" + group.sm_guid + "' AND fk_objectscase='" + objekt.sm_guid + "'");
            if (mappings.Length > 0)
                return true;

            // Each new mapping gets a fresh guid and is stamped with the current user.
            DataRow row = sm_tableMapping.NewRow();
            row["fk_objectsgroupscase"] = group.sm_guid;
            row["fk_objectscase"] = objekt.sm_guid;
            row["guid"] = Guid.NewGuid().ToString();
            row["somapuser"] = sm_perspectiveData.sm_userData.SM_UserGuid;
            sm_tableMapping.Rows.Add(row);

            group.sm_objekte.Add(objekt);
            if (CallEvent)
                sm_onObjektsGroupObjektAdded(group, objekt);
            row = null;
            return true;
        }

        /// <summary>
        /// adds a objekt to the parents list and the database table
        /// </summary>
        /// <param name="group"></param>
        /// <param name="objekt"></param>
        public bool sm_addObjekt(SM_ObjekteGroupResult group, SM_Objekte objekt)
        {
            return this.sm_addObjekt(group, objekt, true);

        }
        //########################################################################################################
        //#  CREATE AND COMMIT METHODS
        //########################################################################################################

        /// <summary>
        /// create a new objekts group object
        /// </summary>
        /// <param name="definition"></param>
        /// <param name="objekts"></param>
        /// <param name="historyguid"></param>
        /// <returns></returns>
        public SM_ObjekteGroupResult sm_createGroupResult(SM_ObjekteGroupDefinitionModel definition, List<SM_SocialMapElementDraft> objekts, string historyguid)
        {
            // The case row is written before the result is listed and announced. Listeners
            // therefore always find a backing row.
            SM_ObjekteGroupResult result = new SM_ObjekteGroupResult(definition, this);
            result.sm_guid = Guid.NewGuid().ToString();
            DataRow row = sm_tableObjectsgroups_case.NewRow();
            row["guid"] = result.sm_guid;
            row["fk_objectsgroups"] = definition.sm_guid;
            row["fk_history"] = historyguid;
            row["somapuser"] = sm_perspectiveData.sm_userData.SM_UserGuid;
            sm_tableObjectsgroups_case.Rows.Add(row);

            sm_objekteGroupResults.Add(result);
            // Listeners learn of the new group while it is still empty. Its members then arrive as
            // separate added events, and a null or empty list adds none.
            sm_onObjektsGroupAdded(result);
            this.sm_addObjekts(result, objekts);
            
            return result;
        }
        /// <summary>
        /// create
        /// </summary>
        /// <param name="definition"></param>
        /// <param name="historyguid"></param>
        /// <returns></returns>
        public SM_ObjekteGroupResult sm_createGroupResult(SM_ObjekteGroupDefinitionModel definition, string historyguid)
        {
            return this.sm_createGroupResult(definition, null, historyguid);
        }
        /// <summary>
        /// removes a objectsgrouosresult from the parents list and erase it from the database (if allowed)
        /// </summary>
        /// <param name="group"></param>
        /// <returns></returns>
        public bool sm_removeGroupResult(SM_ObjekteGroupResult group)
        {
            if (sm_onObjektsGroupRemoving(group))
            {
                // A successful removal shrinks the list and shifts the next member down into slot
                // i, so i is stepped back to revisit that slot. Without this, every second member
                // would be skipped.
                for (int i = 0; i < group.sm_objekte.Count; i++)
                    if (this.sm_removeObjekt(group, group.sm_objekte[i],false))
                        i--;
                // The case row is looked up by primary key. A group with no row throws only after
                // its members have already been removed.
                DataRow row = sm_tableObjectsgroups_case.Rows.Find(group.sm_guid);
                if (row == null)
                    throw new Exception(
                        "the group dosn't have an entry in table 'objectsgroups'");
                row.Delete();
                // Listeners are told before the guid is cleared, so they can still identify the
                // group. After that the result is dropped from the list.
                sm_onObjektsGroupRemoved(group);
                group.sm_guid = string.Empty;
                _sm_objekteGroupResults.Remove(group);
                group = null;
                return true;
            }
            return false;
        }
    }
}
