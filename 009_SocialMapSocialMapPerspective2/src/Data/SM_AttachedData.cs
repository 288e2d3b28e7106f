/*
 * Keeps parent–child links between objects as rows of the symptoms table in the perspective's
 * element DataSet. Each row pairs a parent GUID (fk_objectscase) with an attached GUID
 * (fk_symptom_objectscase). Attaching adds a row only when the pair is missing and can raise
 * sm_attachObjekt. Detaching first asks the sm_detachingObjekt handler whose target is the parent
 * for consent, then deletes the row and raises sm_detachedObjekt. Lookups build DataTable.Select
 * filters from GUIDs escaped by sm_escapeFilterValue, and GUIDs are turned back into objects
 * through sm_perspectiveData.sm_objektsData.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using SocialMap.Core.Data;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols;



namespace SocialMap.SocialMapPerspective2.Data
{
	public class SM_AttachedData
    {
        /// <summary>
        /// Every query reads its table through this reference, so the results reflect whatever
        /// element DataSet the perspective holds at call time.
        /// </summary>
        private SM_SocialMapPerspectiveData sm_perspectiveData;

        public SM_AttachedData(SM_SocialMapPerspectiveData perspectiveData)
        {
            sm_perspectiveData = perspectiveData;
        }

        public event SM_AttachObjekt sm_attachObjekt;
        public event SM_DetachedObjekt sm_detachedObjekt;
        public event SM_DetachingObjekt sm_detachingObjekt;

        private DataSet sm_elementData
        {
            get { return sm_perspectiveData.sm_elementData; }
        }

        private DataTable sm_symptomTable 
        {
            get { return sm_perspectiveData.sm_elementData.Tables[SM_DataTables.symptoms.ToString()]; }
        }

        /// <summary>
        /// Doubles each single quote so a value cannot end the quoted literal in a Select filter.
        /// For example, "a'b" becomes "a''b". A null value is returned as null, which the string
        /// concatenation then treats as empty.
        /// </summary>
        private static string sm_escapeFilterValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Represent the attaching a symptom to another symptom (after the call of sm_attach())
        /// </summary>
        protected void sm_onAttachObjekt(SM_Objekte ParentObjekt, SM_Objekte AttachingObjekt)
        {
            if (sm_attachObjekt != null)
            {
                sm_attachObjekt.Invoke(ParentObjekt, AttachingObjekt);
            }
        }

        protected void sm_onDetachedObjekt(SM_Objekte ParentObjekt, SM_Objekte DetachingObjekt)
        {
            if (sm_detachedObjekt != null)
            {
                sm_detachedObjekt.Invoke(ParentObjekt, DetachingObjekt);
            }
        }

        /// <summary>
        /// Only a handler whose Target is the parent object itself is asked, and its bool result is
        /// returned. With no subscribers or no matching handler the result is false, which makes
        /// sm_detach do nothing.
        /// </summary>
        protected bool sm_onDetachingObjekt(SM_Objekte ParentObjekt, SM_Objekte DetachingObjekt)
        {
            if (sm_detachingObjekt == null) return false;

            foreach (Delegate d in sm_detachingObjekt.GetInvocationList())
            {
                SM_DetachingObjekt sm_DetachingObjekt = (SM_DetachingObjekt)d;
                if (sm_DetachingObjekt.Target == ParentObjekt)
                {
                    return (bool)sm_DetachingObjekt.DynamicInvoke(new object[] { ParentObjekt,DetachingObjekt});
                }
            }
            return false;
        }

        /// <summary>
        /// Does nothing if the exact pair is not linked or if consent is refused. Otherwise only
        /// the first matching row is deleted. DataRow.Delete removes a newly added row outright;
        /// any other row is marked Deleted until changes are accepted.
        /// </summary>
        public void sm_detach(SM_Objekte ParentObjekt, SM_Objekte SymptomObjekt)
        {
            DataRow[] ParentDataRows = sm_symptomTable.Select("fk_objectscase='" + sm_escapeFilterValue(ParentObjekt.sm_guid) + "' AND fk_symptom_objectscase='" + sm_escapeFilterValue(SymptomObjekt.sm_guid) + "'");

            if (ParentDataRows.Length == 0) return;
            if (!sm_onDetachingObjekt(ParentObjekt, SymptomObjekt)) return;

            ParentDataRows[0].Delete();
            sm_onDetachedObjekt(ParentObjekt, SymptomObjekt);
        }

        /// <summary>
        /// Single-argument overload: true if the object is attached to any parent at all.
        /// </summary>
        public bool sm_isAttached(SM_Objekte AttachObjekt)
        {
            DataRow[] ParentDataRows = sm_symptomTable.Select("fk_symptom_objectscase='" + sm_escapeFilterValue(AttachObjekt.sm_guid) + "'");
            
            return (ParentDataRows.Length > 0);
        }

        /// <summary>
        /// If the object is attached to several parents, only the parent of the first row Select
        /// returns is resolved.
        /// </summary>
        public SM_Objekte sm_getParentObjekt(SM_Objekte SymptomObjekt)
        {
            DataRow[] ParentDataRows = sm_symptomTable.Select("fk_symptom_objectscase='" + sm_escapeFilterValue(SymptomObjekt.sm_guid) + "'");
            if (ParentDataRows.Length > 0)
                return sm_perspectiveData.sm_objektsData.sm_getAsObjekt(ParentDataRows[0]["fk_objectscase"].ToString());
            
            return null;
        }

        /// <summary>
        /// Returns the GUIDs of objects attached to the given parent, read from the
        /// fk_symptom_objectscase column.
        /// </summary>
        public string[] sm_getAsStringArray(string guid_objectscase)
        {
            return CALDARIX.Functions.EveryDayFunctions.DataRowArray2StringArray(sm_elementData.Tables[SM_DataTables.symptoms.ToString()].Select(
                        "fk_objectscase='" + sm_escapeFilterValue(guid_objectscase) + "'"), "fk_symptom_objectscase");
            
        }

        /// <summary>
        /// get all symptom from baseobjekt 
        /// </summary>
        public List<SM_Objekte> sm_get(SM_Objekte baseobjekt)
        {
            // Collects all attached GUIDs first and then resolves them in one sm_getObjekts call.
            DataRow[] symptomRows = sm_symptomTable.Select("fk_objectscase='" + sm_escapeFilterValue(baseobjekt.sm_guid) + "'");
            
            List<string> stringList = new List<string>();
            
            for (int i = 0; i < symptomRows.Length; i++)
            {
                stringList.Add(symptomRows[i]["fk_symptom_objectscase"].ToString());
            }

            return sm_perspectiveData.sm_objektsData.sm_getObjekts(stringList);
        }







        /// <summary>
        /// Follows the named DataRelations from the objects_case row to its symptom rows, then back
        /// to the objects_case row of each attached object. It therefore returns the attached
        /// objects' rows, not the link rows. Rows.Find requires objects_case to have a primary key.
        /// The method returns null, not an empty array, when there is no parent row or no attached
        /// rows.
        /// </summary>
        public DataRow[] SM_GetObjectCaseRows(string guid_objectscase)
        {
            ArrayList rowList = new ArrayList();

            DataRow ObjectCaseRow = sm_elementData.Tables[SM_DataTables.objects_case.ToString()].Rows.Find(guid_objectscase);
            if (ObjectCaseRow != null)
            {
                DataRow[] SymptomRow = ObjectCaseRow.GetChildRows("objects_case.guid:symptoms.fk_objectscase");
                if (SymptomRow != null)
                {
                    for (int i = 0; i < SymptomRow.Length; i++)
                    {
                        DataRow ReturnRow = SymptomRow[i].GetParentRow("objects_case.guid:symptoms.fk_symptom_objectscase");
                        if (ReturnRow != null)
                        {
                            rowList.Add(ReturnRow);
                        }

                    }
                }
            }

            return rowList.Count > 0 ? (DataRow[])rowList.ToArray(typeof(DataRow)) : null;
        }



        /// <summary>
        /// Attach symptom to another symptom/parent => symptom die vom current symptom abhängig sind
        /// Event => sm_attachObjekt
        /// </summary>
        public void sm_attach(SM_Objekte ParentObjekt, SM_Objekte AttachingObjekt)
        {
            sm_attach(ParentObjekt, AttachingObjekt, true);
        }

        /// <summary>
        /// An existing pair adds no row and raises no event. A new row gets its own fresh GUID plus
        /// the current user's GUID. The event fires only when a row was added and WithEvent is
        /// true.
        /// </summary>
        public void sm_attach(SM_Objekte ParentObjekt, SM_Objekte AttachingObjekt, bool WithEvent)
        {
            DataRow[] ParentDataRows = sm_symptomTable.Select("fk_objectscase = '" + sm_escapeFilterValue(ParentObjekt.sm_guid) + "' AND fk_symptom_objectscase = '" + sm_escapeFilterValue(AttachingObjekt.sm_guid) + "'");
            if (ParentDataRows.Length == 0)
            {
                DataRow NewRow = sm_symptomTable.NewRow();
                NewRow["fk_objectscase"] = ParentObjekt.sm_guid;
                NewRow["guid"] = Guid.NewGuid().ToString();
                NewRow["fk_symptom_objectscase"] = AttachingObjekt.sm_guid;
                NewRow["somapuser"] = sm_perspectiveData.sm_userData.SM_UserGuid;
               
                sm_symptomTable.Rows.Add(NewRow);
                if (WithEvent) sm_onAttachObjekt(ParentObjekt, AttachingObjekt);
            }
        }

        public bool sm_isAttached(SM_Objekte ParentObjekt, SM_Objekte SymptomObjekt)
        {
            return sm_isAttached(ParentObjekt.sm_guid, SymptomObjekt.sm_guid);
        }

        /// <summary>
        /// Uses the same exact-pair filter as sm_detach, so a true result here means sm_detach will
        /// find a row.
        /// </summary>
        public bool sm_isAttached(string ParentObjektGuid, string SymptomObjektGuid)
        {
            DataRow[] ParentDataRows = sm_elementData.Tables[SM_DataTables.symptoms.ToString()].Select("fk_objectscase='" + sm_escapeFilterValue(ParentObjektGuid) + "' AND fk_symptom_objectscase='" + sm_escapeFilterValue(SymptomObjektGuid) + "'");

            return (ParentDataRows.Length > 0);
        }
    }
}
