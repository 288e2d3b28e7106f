/*
 * Typed list of remote relations built on CollectionBase, with lookup by index or by relation ID.
 * Through the OnInsert and OnRemove hooks, every insertion gives the relation the collection's
 * Parent and every removal disposes the removed relation. The ID-based members search the list
 * linearly for a matching ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SocialMap.SocialMapPerspective2.Remote
{
    public class SocialMapRelationCollection : System.Collections.CollectionBase
    {
        private SocialMapRemote _Parent;

        public SocialMapRelation this[int index]
        {
            get
            {
                return ((SocialMapRelation)List[index]);
            }
            // Replacing by index goes through CollectionBase's set hooks, not OnInsert, so the new
            // relation doesn't get Parent assigned here.
            set
            {
                List[index] = value;
            }
        }
        public SocialMapRelation this[string ID]
        {
            get
            {
                // Returns the first relation whose ID matches, or null when none matches.
                for (int i = 0; i < List.Count; i++)
                {
                    if (List[i] is SocialMapRelation)
                    {
                        if ((List[i] as SocialMapRelation).ID == ID)
                        {
                            return (List[i] as SocialMapRelation);
                        }
                    }
                }
                return null;
            }
            set
            {
                // Unlike the getter, this replaces every relation with a matching ID.
                for (int i = 0; i < List.Count; i++)
                {
                    if (List[i] is SocialMapRelation)
                    {
                        if ((List[i] as SocialMapRelation).ID == ID)
                        {
                            List[i] = value;
                        }
                    }
                }
            }
        }
        public string Add(SocialMapRelation value)
        {
            List.Add(value);
            return value.ID;
        }

        public string Add(SocialMapObjectsBase StartObject, SocialMapObjectsBase EndObject, SocialMapRemote remote)
        {
            // A null remote throws NullReferenceException before any relation is built.
            if (remote == null)
            {
                throw new NullReferenceException("the remoteclass is null");
            }

            SocialMapRelation Rel = new SocialMapRelation(StartObject, EndObject, remote);
            // Only a relation that was actually created is added; otherwise its ID is still
            // returned, but nothing enters the collection.
            if (Rel.created)
            {
                return Add(Rel);
            }
            else
            {
                string result = Rel.ID;
                Rel = null;
                return result;
            }
        }

        public int IndexOf(SocialMapRelation value)
        {
            return List.IndexOf(value);
        }

        public int IndexOf(string ID)
        {
            // Returns -1 when no relation has this ID.
            if (this[ID] != null)
            {
                return IndexOf(this[ID]);
            }
            else
            {
                return -1;
            }
        }

        public void Insert(int index, SocialMapRelation value)
        {
            List.Insert(index, value);
        }

        public void Remove(SocialMapRelation value)
        {
            List.Remove(value);
        }
        public void Remove(string ID)
        {
            // Removing an ID that isn't present does nothing. Otherwise the first match is removed
            // and, through OnRemove, disposed.
            if (this[ID] != null)
            {
                List.Remove(this[ID]);
            }
        }


        public SocialMapRemote Parent
        {
            get { return _Parent; }
            set { _Parent = value; }
        }

        public bool Contains(SocialMapRelation value)
        {
            return List.Contains(value);
        }

        public bool Contains(string ID)
        {
            if (this[ID] == null)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Runs before every Add and Insert, so each added relation points to this collection's
        /// Parent as it is at the time of adding.
        /// </summary>
        protected override void OnInsert(int index, Object value)
        {
            (value as SocialMapRelation).Parent = Parent;
        }

        /// <summary>
        /// CollectionBase calls this for Remove and RemoveAt; Clear goes through OnClear instead,
        /// which isn't overridden here.
        /// </summary>
        protected override void OnRemove(int index, Object value)
        {
            (value as SocialMapRelation).Dispose();
        }

        protected override void OnValidate(Object value)
        {
            // The exact type is compared, so subclasses of SocialMapRelation are rejected as well
            // as other types.
            if (value.GetType() != typeof(SocialMapRelation))
                throw new ArgumentException("value must be of type SocialMapRelation.", "value");
        }
    }
}
