/*
 * Gives a typed view of BaseCollection for AdvSelectorItem entries by forwarding each typed call
 * to the untyped base member. It also keeps every item's Owner equal to the collection's owner
 * whenever that owner changes.
 */
using System;

namespace BraleTra
{
    [Serializable]
    public class AdvSelectorItemCollection : BaseCollection
    {
        public AdvSelectorItemCollection()
        {
        }

        public AdvSelectorItemCollection(object owner) : base(owner)
        {
        }

        protected override string BaseName
        {
            get { return "Item"; }
        }

        public override object Owner
        {
            get { return base.Owner; }
            // Items are re-pointed only when the owner really changes. The base owner is replaced
            // before the loop, so a non-null owner that is not an AdvSelector throws
            // InvalidCastException with the new owner already stored.
            set
            {
                if (base.Owner != value)
                {
                    base.Owner = value;
                    foreach (AdvSelectorItem item in this)
                    {
                        item.Owner = (AdvSelector)value;
                    }
                }
            }
        }

        public int Add(AdvSelectorItem value)
        {
            return base.Add(value);
        }

        public void AddRange(AdvSelectorItem[] values)
        {
            // Updating stays true for the whole batch. The finally block resets it even if an Add
            // throws partway, and any items added before the failure stay in the collection.
            Updating = true;
            try
            {
                foreach (AdvSelectorItem item in values)
                {
                    Add(item);
                }
            }
            finally
            {
                Updating = false;
            }
        }

        public bool Contains(AdvSelectorItem value)
        {
            return base.Contains(value);
        }

        public int IndexOf(AdvSelectorItem value)
        {
            return base.IndexOf(value);
        }

        public void Insert(int index, AdvSelectorItem value)
        {
            base.Insert(index, value);
        }

        public void Remove(AdvSelectorItem value)
        {
            base.Remove(value);
        }

        public AdvSelectorItem Item(int Index)
        {
            // An Index at or past Count returns null here. A negative Index reaches the base
            // indexer, which also returns null, so no out-of-range index throws.
            if (Index < Count)
            {
                return (AdvSelectorItem)this[Index];
            }
            return null;
        }
    }
}
