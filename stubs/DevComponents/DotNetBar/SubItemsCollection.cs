// Stand-in for the DevComponents DotNetBar library: the collections of items and of shortcuts.
using System;
using System.Collections;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>
    /// The sub-items of an item (also Bar.Items and SuperTabControl.Tabs). Adding an item makes
    /// the owner its Parent; every change is passed on to the owner, which shows its items again.
    /// </summary>
    public class SubItemsCollection : CollectionBase
    {
        private readonly BaseItem _owner;
        private BaseItem[] _cleared;

        internal SubItemsCollection(BaseItem owner)
        {
            _owner = owner;
        }

        public BaseItem this[int index]
        {
            get { return (BaseItem)List[index]; }
        }

        /// <summary>The first item with the given Name, or null.</summary>
        public BaseItem this[string name]
        {
            get
            {
                foreach (BaseItem item in InnerList)
                {
                    if (item != null && item.Name == name)
                    {
                        return item;
                    }
                }
                return null;
            }
        }

        public int Add(BaseItem item)
        {
            return List.Add(item);
        }

        public void AddRange(BaseItem[] items)
        {
            foreach (BaseItem item in items)
            {
                List.Add(item);
            }
        }

        public void Insert(int index, BaseItem item)
        {
            List.Insert(index, item);
        }

        public void Remove(BaseItem item)
        {
            List.Remove(item);
        }

        public int IndexOf(BaseItem item)
        {
            return List.IndexOf(item);
        }

        public bool Contains(BaseItem item)
        {
            return List.Contains(item);
        }

        /// <summary>True when an item has the given Name.</summary>
        public bool Contains(string name)
        {
            return this[name] != null;
        }

        /// <summary>Moves an item to another index without removing it from the owner.</summary>
        internal void Move(BaseItem item, int newIndex)
        {
            InnerList.Remove(item);
            InnerList.Insert(Math.Min(newIndex, InnerList.Count), item);
            _owner.OnSubItemsChanged();
        }

        protected override void OnValidate(object value)
        {
            if (!(value is BaseItem))
            {
                throw new ArgumentException("Only items can be added.", "value");
            }
        }

        protected override void OnInsertComplete(int index, object value)
        {
            ((BaseItem)value).SetParent(_owner);
            _owner.OnSubItemsChanged();
        }

        protected override void OnRemoveComplete(int index, object value)
        {
            BaseItem item = (BaseItem)value;
            if (item.Parent == _owner)
            {
                item.SetParent(null);
            }
            _owner.OnSubItemsChanged();
        }

        protected override void OnSetComplete(int index, object oldValue, object newValue)
        {
            BaseItem old = (BaseItem)oldValue;
            if (old.Parent == _owner)
            {
                old.SetParent(null);
            }
            ((BaseItem)newValue).SetParent(_owner);
            _owner.OnSubItemsChanged();
        }

        protected override void OnClear()
        {
            _cleared = (BaseItem[])InnerList.ToArray(typeof(BaseItem));
        }

        protected override void OnClearComplete()
        {
            if (_cleared != null)
            {
                foreach (BaseItem item in _cleared)
                {
                    if (item.Parent == _owner)
                    {
                        item.SetParent(null);
                    }
                }
                _cleared = null;
            }
            _owner.OnSubItemsChanged();
        }
    }

    /// <summary>The keyboard shortcuts of an item; the first one is shown and runs the item.</summary>
    public class ShortcutsCollection : CollectionBase
    {
        private readonly BaseItem _owner;

        internal ShortcutsCollection(BaseItem owner)
        {
            _owner = owner;
        }

        public eShortcut this[int index]
        {
            get { return (eShortcut)List[index]; }
        }

        public int Add(eShortcut key)
        {
            return List.Add(key);
        }

        protected override void OnInsertComplete(int index, object value)
        {
            _owner.UpdateView();
        }

        /// <summary>The WinForms keys of a shortcut.</summary>
        internal static Keys ToKeys(eShortcut shortcut)
        {
            // Only these shortcuts have keys in this stub, and any other eShortcut value gives
            // Keys.None, whereas DotNetBar maps its whole list of shortcuts to keys.
            switch (shortcut)
            {
                case eShortcut.AltF4: return Keys.Alt | Keys.F4;
                case eShortcut.CtrlA: return Keys.Control | Keys.A;
                case eShortcut.CtrlC: return Keys.Control | Keys.C;
                case eShortcut.CtrlN: return Keys.Control | Keys.N;
                case eShortcut.CtrlO: return Keys.Control | Keys.O;
                case eShortcut.CtrlP: return Keys.Control | Keys.P;
                case eShortcut.CtrlS: return Keys.Control | Keys.S;
                case eShortcut.CtrlV: return Keys.Control | Keys.V;
                case eShortcut.CtrlX: return Keys.Control | Keys.X;
                case eShortcut.CtrlY: return Keys.Control | Keys.Y;
                case eShortcut.CtrlZ: return Keys.Control | Keys.Z;
                case eShortcut.Del: return Keys.Delete;
                case eShortcut.F1: return Keys.F1;
                case eShortcut.F2: return Keys.F2;
                case eShortcut.Ins: return Keys.Insert;
                default: return Keys.None;
            }
        }
    }
}
