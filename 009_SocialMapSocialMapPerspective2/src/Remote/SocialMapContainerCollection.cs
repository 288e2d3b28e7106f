/*
 * Typed list of SocialMapContainer objects belonging to one SocialMapRemote Parent. Entries can be
 * reached by position or by a 36-character ID string. The CollectionBase hooks give each inserted
 * container the collection's Parent, dispose each removed one, and reject any value whose type is
 * not exactly SocialMapContainer. Add also registers the container in the Parent's sm_objekts
 * list, so Parent must be set before adding.
 */
namespace SocialMap.SocialMapPerspective2.Remote {
    using System;
    using System.Collections;

    using CALDARIX.Functions;

    using SocialMap.Core.Data;
    using SocialMap.Core.Functions;

    public class SocialMapContainerCollection : CollectionBase {
        // methods
        public SocialMapContainerCollection() {
        }



        // properties
        public SocialMapContainer this[int index] {
            get { return (SocialMapContainer)base.List[index]; }
            set { base.List[index] = value; }
        }
        public SocialMapContainer this[string ID] {
            get {
                // Only a 36-character string other than the empty GUID is searched. Any other ID
                // returns null, as does an ID that no entry has.
                if ((ID.Length == 36) && (ID != Guid.Empty.ToString())) {
                    for (int i = 0; i < base.List.Count; i++) {
                        if ((base.List[i] as SocialMapContainer) is SocialMapContainer && ((base.List[i] as SocialMapContainer).ID == ID)) {
                            return (base.List[i] as SocialMapContainer);
                        }
                    }
                }
                return null;
            }
            set {
                // Every entry with a matching ID is replaced; a malformed or unmatched ID changes
                // nothing.
                if ((ID.Length == 36) && (ID != Guid.Empty.ToString())) {
                    for (int i = 0; i < base.List.Count; i++) {
                        if ((base.List[i] as SocialMapContainer) is SocialMapContainer && ((base.List[i] as SocialMapContainer).ID == ID)) {
                            base.List[i] = value;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Goes through OnInsert, which sets the container's Parent, and then adds the container to
        /// Parent.sm_objekts. Insert does only the first of these steps.
        /// </summary>
        public string Add(SocialMapContainer value) {
            base.List.Add(value);
            this.Parent.sm_objekts.Add(value);
            return value.ID;

        }

        /// <summary>
        /// Wraps the defined container together with the SocialMapRemote instance, and throws when
        /// no instance is available.
        /// </summary>
        public string Add(SocialMapDefinedContainer BaseContainer) {
            if (SocialMapRemote.GetInstance() != null) {
                return this.Add(new SocialMapContainer(BaseContainer, SocialMapRemote.GetInstance()));
            }
            else {
                throw new Exception("SocialMapImage Instance is empty or not available!?");
            }
        }

        public int IndexOf(SocialMapContainer value) {
            return base.List.IndexOf(value);
        }

        public int IndexOf(string ID) {
            if (this[ID] != null) { return this.IndexOf(this[ID]); }
            return -1;
        }

        public void Insert(int index, SocialMapContainer value) {
            base.List.Insert(index, value);
        }

        public void Remove(SocialMapContainer value) {
            base.List.Remove(value);
        }

        public void Remove(string ID) {
            if (this[ID] != null) { base.List.Remove(this[ID]); }
        }

        public SocialMapRemote Parent {
            get { return _Parent; }
            set { _Parent = value; }
        }

        public bool Contains(SocialMapContainer value) {
            return base.List.Contains(value);
        }

        public bool Contains(string ID) {
            return ((this[ID] == null) == false);
        }

        /// <summary>
        /// Looks up the third-party ID in the Parent's object data rather than in this list.
        /// Returns true only when a non-null, valid GUID comes back, and that GUID is also handed
        /// out.
        /// </summary>
        public bool Contains(string ThirdPartyObjectsID, out string ObjectsCaseGuid) {
            ObjectsCaseGuid = Parent.sm_perspectiveData.sm_objektsData.sm_getObjektsGuidOnThirdPartyId(ThirdPartyObjectsID);
            return ((ObjectsCaseGuid != null) && EveryDayFunctions.isValidGuid(ObjectsCaseGuid));
        }


        protected override void OnInsert(int index, object value) {
            (value as SocialMapContainer).Parent = Parent;
        }

        /// <summary>
        /// Runs as an entry is removed through Remove or RemoveAt, and disposes the container as it
        /// leaves the list.
        /// </summary>
        protected override void OnRemove(int index, object value) {
            (value as SocialMapContainer).Dispose();
        }

        protected override void OnValidate(object value) {
            // The type comparison is exact, so subclasses of SocialMapContainer are rejected as
            // well.
            if ((value.GetType() == typeof(SocialMapContainer)) == false) {
                throw new ArgumentException("value must be of type SocialMapContainer.", "value");
            }
        }


        // fields
        private SocialMapRemote _Parent;
    }
}
