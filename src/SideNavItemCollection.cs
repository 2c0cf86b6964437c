using System;
using System.Drawing.Design;
using System.Web;
using System.Web.UI;
using System.ComponentModel.Design;


namespace BraleTra
{
    /// <summary>
    /// The items form a flat list that encodes a tree. Each item's descendants follow it directly,
    /// and each descendant has a higher Level, so the insert and delete methods scan forward by
    /// Level to find a subtree's end.
    /// </summary>
    [Serializable()]
	public class SideNavItemCollection : BaseCollection, ICloneable
	{
		#region Constructors
        public SideNavItemCollection() {}

        public SideNavItemCollection(object owner) : base(owner) {}
        #endregion

        #region Properties
        /// <summary>
        /// Base name used for this collection's items, presumably when the base class names them.
        /// </summary>
        protected override string BaseName 
		{
		    get 
            {
                return "Item";
            }
        }

	    public override object Owner 
		{
            get 
			{
				return base.Owner;
			}

	        set 
			{
				// Items are reassigned only when the owner actually changes. Every item is cast to
				// SideNavPanel, so a non-null owner of another type throws InvalidCastException.
				if (this.Owner != value)
				{
					base.Owner = value;

					foreach (SideNavItem item in this)
					{
						item.Owner = (SideNavPanel)value;
					}
				}
			}
        }
        #endregion

        /// <summary>
        /// add item
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
		public int Add(SideNavItem value)
		{
			return base.Add(value);
		}

        /// <summary>
        /// Add a child to a specified item. If no items are specified,
        /// the new item is added to the end of the collection.
        /// </summary>
        /// <param name="item"></param>
        /// <param name="text"></param>
        /// <returns></returns>
        public SideNavItem AddChild(SideNavItem item, string text)
        {
            // If the parent is null or not in the collection, the new item is appended and keeps
            // its default Level.
            SideNavItem newItem = new SideNavItem();
            newItem.Text = text;

            if (item != null)
            {
				int index = this.IndexOf(item);

				if (index != -1)
				{
					int i = index + 1;
					// Skip the parent's whole subtree so the new child lands after its last
					// descendant. For example, with levels [0,1,1,0] and the parent at index 0, i
					// stops at 3 and the child is inserted there with Level 1.
					while (i < this.Count && (item.Level + 1) <= this.Item(i).Level)
					{
						i++;
					}
					newItem.Level = item.Level + 1;

					// Found the end of the collection
					if (i == this.Count)
					{
						this.Add(newItem);
					}
					else
					{
						this.Insert(i, newItem);
					}
				}
				else
				{
					this.Add(newItem);
				}
            }
            else
            {
                this.Add(newItem);
            }

            return newItem;
        }

		/// <summary>
		/// Add a child to the beginning of the the parent node specified. If no items are found, 
		/// then the item is added to the end of the collection.
		/// </summary>
		/// <param name="item"></param>
		/// <param name="text"></param>
		/// <returns></returns>
		public SideNavItem AddChildFirst(SideNavItem item, string text)
		{
			SideNavItem newItem = new SideNavItem();
			newItem.Text = text;

			if (item != null)
			{
				int index = this.IndexOf(item);

				if (index != -1)
				{
					newItem.Level = item.Level + 1;
					// The slot directly after the parent makes the child its first descendant.
					this.Insert(index + 1, newItem);
				}
				else
				{
					this.Add(newItem);
				}
			}
			else
			{
				this.Add(newItem);
			}

			return newItem;
		}

        /// <summary>
        /// Add an item (node) on the same level as the specified item,
        /// after the run of items on that level. If no item is found,
        /// the new item is added to the end of the collection.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="item"></param>
        /// <returns></returns>
        public SideNavItem AddNode(SideNavItem item, string text)
        {
            SideNavItem newItem = new SideNavItem();
            newItem.Text = text;

            if (item != null)
            {
				int index = this.IndexOf(item);

				if (index != -1)
				{
					int i = index;
					// Advance past the run of consecutive items that share the given item's Level,
					// starting with the item itself.
					while (i < this.Count && item.Level == this.Item(i).Level)
					{
						i++;
					}

					newItem.Level = item.Level;

					// If at the end of the collection append the item
					if (i == this.Count)
					{
						this.Add(newItem);
					}
					else
					{
						this.Insert(i, newItem);
					}
				}
				else
				{
					this.Add(newItem);
				}
            }
            else
            {
                this.Add(newItem);
            }

            return newItem;
        }

        /// <summary>
        /// add items range
        /// </summary>
        /// <param name="values"></param>
		public void AddRange(SideNavItem[] values)
		{
			// List-changed notifications are suppressed for the whole batch. The finally block
			// turns them back on even if an Add throws partway through. A null array throws before
			// any item is added.
			this.RaiseListChangedEvents = false;
			try
			{
				foreach (SideNavItem value in values)
					this.Add(value);
			}
			finally
			{
				this.RaiseListChangedEvents = true;
			}
		}

        /// <summary>
        /// clone and object
        /// </summary>
        /// <returns></returns>
		public object Clone()
		{
			SideNavItemCollection col = new SideNavItemCollection();
			// The clone takes the same owner, so each cloned item is given that owner as the owner
			// setter describes.
			col.Owner = this.Owner;
			
			for (int i=0; i < Count; i++)
			{
				// Items are cloned one by one and added in their original order, so the levels
				// still describe the same tree.
				col.Add(((SideNavItem)this[i]).Clone());
			}

			return col;
		}

        /// <summary>
        /// check contains
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
		public bool Contains(SideNavItem value)
		{
			return(base.Contains(value));
		}

        /// <summary>
        /// collapse all items
        /// </summary>
        public void CollapseAll()
        {
			foreach (SideNavItem item in this)
			{
				item.IsExpanded = false;
			}
        }

		public void DeleteNode(SideNavItem item)
		{
			int index = IndexOf(item);
			int level = item.Level;

			if (index != -1)
			{
				// Remove the node, then keep removing at the same index while the item that slides
				// into its place is deeper than the node. This drops the whole subtree and stops
				// at the next sibling or ancestor.
				Remove(index);

				while (index < Count && Item(index).Level > level)
				{
					Remove(index);	
				}
			}
		}
        /// <summary>
		/// Retrieve an item at a specified index.
        /// </summary>
        public SideNavItem Item(int index)
        {
            // A negative index throws. An index at or past Count returns null, which the Level
            // scans depend on when they stop at the end of the list.
            if (index < 0)
            {
                throw new ArgumentOutOfRangeException("Parameter 'index' must be greater than or equal to zero.");
            }

            if (index < this.Count)
            {
                return((SideNavItem)this[index]);
            }

            return null;
        }

        /// <summary>
        /// expand all items
        /// </summary>
        public void ExpandAll()
        {
			foreach (SideNavItem item in this)
			{
				item.IsExpanded = true;
			}
        }

        /// <summary>
        /// Find the index of a specified item in the collection. If item is not found -1
        /// is returned.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
		public int IndexOf(SideNavItem value)
		{
			return(base.IndexOf(value));
		}

		public void Insert(int index, SideNavItem value) 
		{
			base.Insert(index, value);
		}

		public SideNavItem InsertNode(SideNavItem item, string text)
		{
			SideNavItem newItem = new SideNavItem();
			newItem.Text = text;

			if (item != null)
			{
				int index = this.IndexOf(item);

				if (index != -1)
				{
					newItem.Level = item.Level;
					// The new item becomes the next sibling at the same Level. If the given item
					// has children, they end up after the new item.
					this.Insert(index+1, newItem);
				}
				else
				{
					this.Add(newItem);
				}
			}
			else
			{
				this.Add(newItem);
			}

			return newItem;
		}
		
        /// <summary>
        /// remove item
        /// </summary>
        /// <param name="value"></param>
		public void Remove(SideNavItem value)
		{
			base.Remove(value);
		}
    }
}
