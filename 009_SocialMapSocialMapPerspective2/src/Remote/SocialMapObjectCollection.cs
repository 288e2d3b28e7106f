/*
 * A typed CollectionBase of SocialMapPersonObject entries that belongs to a SocialMapRemote
 * parent. Entries can be looked up by position or by a 36-character ID. Adding also registers the
 * object in Parent.sm_objekts, and the CollectionBase hooks assign the parent on insert. Removing
 * an entry also deletes its underlying SM_Object from the perspective's objects data. Parent must
 * be set before any Add.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using CALDARIX.Functions;

namespace SocialMap.SocialMapPerspective2.Remote
{
    public class SocialMapObjectCollection : CollectionBase
    {
        private SocialMapRemote _Parent;

        public SocialMapPersonObject this[int index]
        {
            get
            {
                return ((SocialMapPersonObject)List[index]);
            }
            set
            {
                List[index] = value;
            }
        }

        /// <summary>
        /// Runs a linear scan that returns the first entry with this ID. IDs that are not 36
        /// characters long, the length of a hyphenated GUID string, and the empty GUID return null
        /// without scanning.
        /// </summary>
        public SocialMapPersonObject this[string ID]
        {
            get
            {
                if (ID.Length == 36 && ID != Guid.Empty.ToString())
                    for (int i = 0; i < List.Count; i++)
                        if (List[i] is SocialMapPersonObject
                            && (List[i] as SocialMapPersonObject).ID == ID)
                            return List[i] as SocialMapPersonObject;

                return null;
            }
            // Replaces every matching entry and adds nothing when there is no match. A replacement
            // passes OnValidate but not OnInsert, so the new object's Parent is not assigned here.
            set
            {
                if (ID.Length == 36 && ID != Guid.Empty.ToString())
                    for (int i = 0; i < List.Count; i++)
                        if (List[i] is SocialMapPersonObject
                            && (List[i] as SocialMapPersonObject).ID == ID)
                            List[i] = value;
            }
        }

        /// <summary>
        /// List.Add first runs OnValidate and then OnInsert, which assigns Parent. The object is
        /// then also added to the parent's own object list.
        /// </summary>
        public string Add(SocialMapPersonObject value)
        {
            List.Add(value);
            Parent.sm_objekts.Add(value);
            return (value.ID);
        }

        /// <summary>
        /// Wraps the defined object in a new person object bound to the shared SocialMapRemote
        /// instance. It throws when no such instance exists.
        /// </summary>
        public string Add(SocialMapDefinedPersonObjects baseobjekt)
        {
            if (SocialMapRemote.GetInstance() != null)
            {
                return Add(new SocialMapPersonObject(baseobjekt, SocialMapRemote.GetInstance()));
            }
            else
                throw new Exception("SocialMapImage Instance is empty or not available!?");
      
        }
        public int IndexOf(SocialMapPersonObject value)
        {
            return (List.IndexOf(value));
        }

        /// <summary>
        /// Does not look at this collection at all. It asks the perspective's objects data for the
        /// guid mapped to the third-party ID. The out value is set even when the result is false.
        /// </summary>
        public bool Contains(string ThirdPartyObjectsID, out string ObjectsCaseGuid)
        {
            ObjectsCaseGuid = this.Parent.sm_perspectiveData.sm_objektsData.sm_getObjektsGuidOnThirdPartyId(ThirdPartyObjectsID);
            return ObjectsCaseGuid != null && EveryDayFunctions.isValidGuid(ObjectsCaseGuid);
        }

        /// <summary>
        /// Calls the string indexer twice, so the list is scanned up to three times.
        /// </summary>
        public int IndexOf(string ID)
        {
            if (this[ID] != null)
                return (IndexOf(this[ID]));
            return -1;
        }

        public void Insert(int index, SocialMapPersonObject value)
        {
            List.Insert(index, value);
        }

        public void Remove(SocialMapPersonObject value)
        {
            List.Remove(value);
        }

        public void Remove(string ID)
        {
            // The lookup guards the call, so an unknown or malformed ID does nothing instead of
            // reaching List.Remove.
            if (this[ID] != null)
                List.Remove(this[ID]);
        }

        public SocialMapRemote Parent 
        {
            get
            {
                return _Parent;
            }
            set
            {
                _Parent = value;
            }
        }

        public bool Contains(SocialMapPersonObject value)
        {
            return (List.Contains(value));
        }

        public bool Contains(string ID)
        {
            return (this[ID] != null);
        }

        /// <summary>
        /// Runs before the item is inserted, for both Add and Insert.
        /// </summary>
        protected override void OnInsert(int index, Object value)
        {
            (value as SocialMapPersonObject).Parent = Parent;

        }

        /// <summary>
        /// Uses the removed object's own Parent to delete its SM_Object from the perspective data.
        /// Clear goes through OnClear rather than this hook, so clearing the collection does not
        /// delete these objects.
        /// </summary>
        protected override void OnRemove(int index, Object value)
        {
            (value as SocialMapPersonObject).Parent.sm_perspectiveData.sm_objektsData.sm_remove((value as SocialMapPersonObject).SM_Object, false);
        }

        /// <summary>
        /// Requires the exact type; subclasses of SocialMapPersonObject are rejected too.
        /// </summary>
        protected override void OnValidate(Object value)
        {
            if (value.GetType() != typeof(SocialMapPersonObject))
            {
                throw new ArgumentException("value must be of type SocialMapObject.", "value");
            }
        }
    }
}
