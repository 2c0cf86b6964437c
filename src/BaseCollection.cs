/*
 * Wraps an ArrayList as a non-generic IList and raises paired before and after events around each
 * insert, removal and clear. It also holds an owner object and an internal Updating flag for
 * subclasses. Subclasses supply BaseName, which GetUniqueName joins with a counter to propose a
 * name that no current item has. Out-of-range reads through the indexer return null instead of
 * throwing.
 */
using System;
using System.Collections;
using System.Reflection;

namespace BraleTra
{
    public class BaseCollection : IList, ICollection, IEnumerable
    {
        private ArrayList items;
        private object owner;
        private bool updating = false;

        public event EventHandler OnClearing;
        public event EventHandler OnCleared;
        public event CollectionChangeEventHandler OnRemoving;
        public event CollectionChangeEventHandler OnRemoved;
        public event CollectionChangeEventHandler OnInserting;
        public event CollectionChangeEventHandler OnInserted;

        public BaseCollection()
        {
            items = new ArrayList();
        }

        public BaseCollection(object collectionOwner)
        {
            owner = collectionOwner;
            items = new ArrayList();
        }

        /// <summary>
        /// Throws unless a subclass overrides it, so GetUniqueName fails on any subclass that does
        /// not.
        /// </summary>
        protected virtual string BaseName
        {
            get
            {
                throw new NotImplementedException("Must implement BaseName property for class " + GetType().FullName);
            }
        }

        /// <summary>
        /// AddRange sets this for the length of a batch and resets it in a finally block.
        /// </summary>
        internal bool Updating
        {
            get { return updating; }
            set { updating = value; }
        }

        public int Count
        {
            get { return items.Count; }
        }

        public virtual object Owner
        {
            get { return owner; }
            set
            {
                if (owner != value)
                {
                    owner = value;
                }
            }
        }

        /// <summary>
        /// Reads outside 0 to Count-1 return null, and writes there are ignored without error. A
        /// stored null therefore looks the same as an index that is out of range.
        /// </summary>
        public object this[int index]
        {
            get
            {
                if (index >= 0 && items.Count > index)
                {
                    return items[index];
                }
                return null;
            }
            set
            {
                if (index >= 0 && items.Count > index)
                {
                    items[index] = value;
                }
            }
        }

        public bool IsEmpty
        {
            get { return items.Count == 0; }
        }

        public bool IsFixedSize
        {
            get { return items.IsFixedSize; }
        }

        public bool IsReadOnly
        {
            get { return items.IsReadOnly; }
        }

        public bool IsSynchronized
        {
            get { return items.IsSynchronized; }
        }

        public virtual object SyncRoot
        {
            get { return items.SyncRoot; }
        }

        /// <summary>
        /// OnInserting gets the index the item is expected to take, the current Count, and
        /// OnInserted gets the index ArrayList actually returned. A handler that throws from
        /// OnInserting stops the add before the list changes.
        /// </summary>
        public virtual int Add(object value)
        {
            int index;
            CollectionChangeEventArgs args = new CollectionChangeEventArgs(items.Count, value);
            RaiseInserting(args);
            index = items.Add(value);
            args = new CollectionChangeEventArgs(index, value);
            RaiseInserted(args);
            return index;
        }

        /// <summary>
        /// Walks the array from its lower to its upper bound, so an empty array adds nothing; each
        /// item still raises its own insert events.
        /// </summary>
        public virtual void AddRange(object[] value)
        {
            updating = true;
            try
            {
                for (int i = value.GetLowerBound(0); i <= value.GetUpperBound(0); i++)
                {
                    Add(value[i]);
                }
            }
            finally
            {
                updating = false;
            }
        }

        /// <summary>
        /// Both events receive the same EventArgs instance, and OnClearing fires while the items
        /// are still present.
        /// </summary>
        public virtual void Clear()
        {
            EventArgs args = new EventArgs();
            RaiseClearing(args);
            items.Clear();
            RaiseCleared(args);
        }

        /// <summary>
        /// Compares by reference, while IndexOf uses ArrayList.IndexOf and thus Equals. An equal
        /// but distinct object can therefore have an index while Contains returns false.
        /// </summary>
        public bool Contains(object value)
        {
            for (int i = 0; i < items.Count; i++)
            {
                if (items[i] == value)
                {
                    return true;
                }
            }
            return false;
        }

        public void CopyTo(Array array, int arrayIndex)
        {
            items.CopyTo(array, arrayIndex);
        }

        public void CopyTo(object[] array, int arrayIndex)
        {
            items.CopyTo(array, arrayIndex);
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }

        /// <summary>
        /// Reads Name by reflection, using the first item's type, and tries BaseName plus 1, 2, 3
        /// and so on until no item's Name matches case-sensitively. With BaseName "Item" and items
        /// Item1 and Item2, it returns Item3. An empty collection returns BaseName plus "1" without
        /// any check.
        /// </summary>
        public string GetUniqueName()
        {
            bool unique = false;
            int counter = 0;
            string name = null;
            if (Count > 0)
            {
                Type itemType = this[0].GetType();
                PropertyInfo nameProperty = itemType.GetProperty("Name");
                if (nameProperty == null)
                {
                    throw new ArgumentException(string.Format("Type '{0}' managed by collection '{1}' does not have a 'Name' property.", itemType, GetType()));
                }
                do
                {
                    counter++;
                    name = BaseName + counter.ToString();
                    unique = true;
                    foreach (object item in this)
                    {
                        string itemName = (string)nameProperty.GetValue(item, null);
                        unique = string.Compare(itemName, name) != 0;
                        if (!unique)
                        {
                            break;
                        }
                    }
                }
                while (!unique);
            }
            else
            {
                name = BaseName + "1";
            }
            return name;
        }

        public int IndexOf(object value)
        {
            return items.IndexOf(value);
        }

        /// <summary>
        /// The same event args go to both events. If ArrayList.Insert throws for an index outside 0
        /// to Count, OnInserting has already fired.
        /// </summary>
        public void Insert(int index, object value)
        {
            CollectionChangeEventArgs args = new CollectionChangeEventArgs(index, value);
            RaiseInserting(args);
            items.Insert(index, value);
            RaiseInserted(args);
        }

        /// <summary>
        /// Removes only the first item that is the same reference, with OnRemoving and OnRemoved
        /// raised around it; if none matches, nothing changes and no event fires.
        /// </summary>
        public virtual void Remove(object value)
        {
            for (int i = 0; i <= items.Count - 1; i++)
            {
                if (items[i] == value)
                {
                    CollectionChangeEventArgs args = new CollectionChangeEventArgs(i, value);
                    OnRemove(args);
                    items.RemoveAt(i);
                    RaiseRemoved(args);
                    return;
                }
            }
        }

        /// <summary>
        /// Reading items[index] throws for an invalid index before any event is raised.
        /// </summary>
        public virtual void RemoveAt(int index)
        {
            object item = items[index];
            CollectionChangeEventArgs args = new CollectionChangeEventArgs(index, item);
            OnRemove(args);
            items.RemoveAt(index);
            RaiseRemoved(args);
        }

        private void RaiseClearing(EventArgs e)
        {
            if (OnClearing != null)
            {
                OnClearing(this, e);
            }
        }

        private void RaiseCleared(EventArgs e)
        {
            if (OnCleared != null)
            {
                OnCleared(this, e);
            }
        }

        private void RaiseInserting(CollectionChangeEventArgs e)
        {
            if (OnInserting != null)
            {
                OnInserting(this, e);
            }
        }

        private void RaiseInserted(CollectionChangeEventArgs e)
        {
            if (OnInserted != null)
            {
                OnInserted(this, e);
            }
        }

        protected void OnRemove(CollectionChangeEventArgs e)
        {
            if (OnRemoving != null)
            {
                OnRemoving(this, e);
            }
        }

        private void RaiseRemoved(CollectionChangeEventArgs e)
        {
            if (OnRemoved != null)
            {
                OnRemoved(this, e);
            }
        }
    }
}
