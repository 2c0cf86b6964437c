using System;
using System.Drawing.Design;
using System.Web;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.ComponentModel.Design;
using BraleTra.Design;

namespace BraleTra
{
	/// <summary>
	/// A single item in an ExchangePanel.
	/// </summary>
	[TypeConverter("BraleTra.ExchangeBar.Design.ExchangeItemConverter")]
	public class ExchangeItem : ICloneable
	{
		ExchangePanel owner;
		string name = String.Empty;
		string text = String.Empty;
		string image = String.Empty;
		string hint = String.Empty;
		string link = String.Empty;
		string target = String.Empty;
		int level = 0;
		bool isDivider = false;
		bool isExpanded = true;
		string script = String.Empty;
		int tag = 0;

		/// <summary>
		/// Construct a default item.
		/// </summary>
		public ExchangeItem()
		{
		}

		/// <summary>
		/// Items built without an owner report null from Parent, FirstChild, HasChildren and the
		/// sibling walks, since each of those reads positions from the owner's collection.
		/// </summary>
		public ExchangeItem(ExchangePanel owner) : this()
		{
			this.owner = owner;
		}

		/// <summary>
		/// The nesting level of the item within the panel
		/// </summary>
		[
		Description("The nesting level of the item within the panel."),
		Category("Misc"),
		NotifyParentProperty(true),
		DefaultValue(0)
		]
		public int Level
		{
			get
			{
				return level;
			}
			set
			{
				// Zero is stored as given, so an item can always be moved back to the top level
				// even before it joins a panel.
				if (value != 0)
				{
					if (this.Owner != null)
					{
						int intPrev = 0;
						int intPrevLevel=0;
						// IndexOf returns -1 for an item not in the collection, making intPrev -2,
						// so the loop finds nothing and intPrevLevel stays 0.
						intPrev = Owner.Items.IndexOf(this) - 1;
						int index = 0;
						// The collection is walked to read the item just above this one. A level
						// may go at most one deeper than that item: if it sits at level 2, this
						// item is capped at 3.
						foreach(ExchangeItem itemPrev in Owner.Items)
						{
							if (index == intPrev)
							{
								intPrevLevel = itemPrev.Level;
								intPrevLevel = intPrevLevel + 1;
								break;	
							}
							index++;
						}

						// The first item in a panel has nothing above it to nest under, so it is
						// forced to level 0 whatever value was asked for.
						if ((Owner.Items.IndexOf(this) == 0))
						{
							level = 0;
						}
						else if (value > intPrevLevel)
						{
							level = intPrevLevel;
						}
						else if (value < 0)
						{
							level = 0;
						}
						else
						{
							level = value;
						}
					}
					else
					{
						// With no owner there is nothing to check against, so any value is kept,
						// negatives included. The check runs only on assignment, so joining a
						// panel later does not clamp it.
						level = value;
					}
				}
				else
				{
					level = value;
				}
			}
		}

		/// <summary>
		/// The text displayed for the item in the active panel.
		/// </summary>
		[
		NotifyParentProperty(true), 
		Description("The text displayed for the item in the active panel."),
		Category("Appearance"),
		DefaultValue("")
		]
		public string Text
		{
			get
			{
				return this.text;
			}
			set
			{
				this.text = value;
			}
		}

		/// <summary>
		/// The name of the item.
		/// </summary>
		[
		Description("The name of the item."),
		Category("Misc"),
		NotifyParentProperty(true),
		DefaultValue("")
		]
		public string Name
		{
			get
			{
				return this.name;
			}
			set
			{
				this.name = value;
			}
		}

		/// <summary>
		/// The image to display to the left of the ExchangeItem in the active panel.
		/// </summary>
		[
		Description("The image to display to the left of the ExchangeItem in the active panel."),
		Category("Appearance"),
		NotifyParentProperty(true),
		Editor(typeof(BraleTra.Design.ImageUrlEditor), typeof(UITypeEditor)),
		DefaultValue("")
		]
		public string ImageUrl
		{
			get
			{
				return this.image;
			}
			set
			{
				this.image = value;
			}
		}

		/// <summary>
		/// The hint displayed when the mouse moves over the item.
		/// </summary>
		[
		Description("The hint displayed when the mouse moves over the item."),
		Category("Appearance"),
		NotifyParentProperty(true),
		DefaultValue("")
		]
		public string Hint
		{
			get
			{
				return this.hint;
			}
			set
			{
				this.hint = value;
			}
		}

		/// <summary>
		/// The URL to which the browser is redirected when the item is clicked.
		/// </summary>
		[
		Description("The URL to which the browser is redirected when the item is clicked."),
		Category("Behavior"),
		NotifyParentProperty(true),
		DefaultValue("")
		]
		public string Link
		{
			get
			{
				return this.link;
			}
			set
			{
				this.link = value;
			}
		}

		/// <summary>
		/// The target frame for the URL when the item is clicked.
		/// </summary>
		[
		Description("The target frame for the URL when the item is clicked."),
		Category("Behavior"),
		NotifyParentProperty(true),
		DefaultValue(""),
		TypeConverter(typeof(TargetConverter))
		]
		public string Target
		{
			get
			{
				return this.target;
			}
			set
			{
				this.target = value;
			}
		}

		/// <summary>
		/// Script executed when user has clicked a panel item.
		/// </summary>
		[
		Description("Script executed when user has clicked a panel item."),
		Category("Behavior"),
		NotifyParentProperty(true),
		Editor(typeof(BraleTra.Design.StringEditor), typeof(UITypeEditor)),
		DefaultValue("")
		]
		public string Script
		{
			get
			{
				return this.script;
			}
			set
			{
				this.script = value;
			}
		}

		/// <summary>
		/// Indicates whether the item serves as a divider within the panel.
		/// </summary>
		[
		Description("Indicates whether the item serves as a divider within the panel."),
		Category("Behavior"),
		NotifyParentProperty(true),
		DefaultValue(false)
		]
		public bool IsDivider
		{
			get
			{
				return this.isDivider;
			}
			set
			{
				this.isDivider = value;
			}
		}

		/// <summary>
		/// Indicates whether the item's sub-items are visible.
		/// </summary>
		[
		Description("Indicates whether the item's sub-items are visible."),
		Category("Misc"),
		NotifyParentProperty(true),
		DefaultValue(true)
		]
		public bool IsExpanded
		{
			get
			{
				return this.isExpanded;
			}
			set
			{
				this.isExpanded = value;
			}
		}

		/// <summary>
		/// Convenience property provided for the developer's use.
		/// </summary>
		[
		Description("Convenience property provided for the developer's use."),
		Category("Misc"),
		NotifyParentProperty(true),
		DefaultValue(0)
		]
		public int Tag
		{
			get
			{
				return this.tag;
			}
			set
			{
				this.tag = value;
			}
		}

		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public ExchangeItem Parent
		{
			get
			{
				if (Level == 0)
				{
					return null;
				}
				if (Owner != null)
				{
					int index = Owner.Items.IndexOf(this);
					// Walks upward past deeper or equal items. For levels 0,1,2,2 the last item
					// stops at index 1, whose level 1 is lower, so that item is its parent.
					while (Owner.Items.Item(index).Level >= Level && index > 0)
					{
						index--;
					}
					// The loop also stops at index 0, and that item may not be shallower, so the
					// level is checked again before it is returned.
					if (Owner.Items.Item(index).Level < Level)
					{
						return Owner.Items.Item(index);
					}
					return null;
				}
				return null;
			}
		}

		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public ExchangeItem FirstChild
		{
			get
			{
				ExchangeItem FirstChild = null;
				// Only action if item is in an Owner collection
				if (Owner != null)
				{
					// Find where in the collection this item is.
					int intItem = Owner.Items.IndexOf(this);
					// Test whether this item is the last in a collection
					if (intItem < Owner.Items.Count - 1)
					{
						// Test for a child item
						// (we assume that a child node is going to be immediately after a parent node)
						if (Owner.Items.Item(intItem + 1).Level == Level + 1)
						{
							// It is a child!
							FirstChild = Owner.Items.Item(intItem + 1);
						}
					}
				}
				return FirstChild;
			}
		}

		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public ExchangeItem FirstSibling
		{
			get
			{
				ExchangeItem FirstSibling = null;
				// Only action if item is in an Owner collection
				if (Owner != null)
				{
					// Find where in the collection this item is.
					int intItem = Owner.Items.IndexOf(this);
					bool blnFound = false;
					// Keeps stepping upward until it meets a shallower item, which ends this
					// item's sibling group. Every equal-level item on the way replaces the last
					// one kept, so the earliest sibling wins.
					while (intItem > 0 && blnFound == false)
					{
						blnFound = Owner.Items.Item(intItem-1).Level < Level;
						if (Owner.Items.Item(intItem-1).Level == Level)
						{
							FirstSibling = Owner.Items.Item(intItem-1);
						}	
						intItem--;
					}
				}
				return FirstSibling;
			}
		}


		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public string FullPath
		{
			get
			{
				ExchangeItem curItem = this;
				string Path = curItem.Text;
				while (curItem.Parent != null)
				{
					curItem = curItem.Parent;
					// Texts are joined with a backslash from the root down; for "Mail" under
					// "Inbox" the path is "Inbox\Mail".
					Path = curItem.Text + "\\" + Path;
				}
				return Path;
			}
		}

		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public bool HasChildren 
		{
			get 
			{
				bool HasChild = false;
				// Only action if item is in an Owner collection
				if (Owner != null)
				{
					// Find where in the collection this item is.
					int intItem = Owner.Items.IndexOf(this);
					// Test whether this item is the last in a collection
					if (intItem < Owner.Items.Count - 1)
						// Test for a child item
						HasChild = Owner.Items.Item(intItem + 1).Level > Level;
				}
				return HasChild;
			}
		}

		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public ExchangeItem LastChild
		{
			get
			{
				ExchangeItem LastChild = null;
				// Only action if item is in an Owner collection
				if (Owner != null)
				{
					// Find where in the collection this item is.
					int intItem = Owner.Items.IndexOf(this) + 1;
					bool blnFound = false;
					while (intItem < Owner.Items.Count && blnFound == false)
					{
						// A direct child has level Level + 1. Deeper items are passed over, and
						// the scan ends at the first item no deeper than this one, which ends its
						// subtree.
						blnFound = Owner.Items.Item(intItem).Level <= Level;
						if (Owner.Items.Item(intItem).Level == Level + 1)
						{
							LastChild = Owner.Items.Item(intItem);
						}
						intItem++;
					}
				}
				return LastChild;
			}
		}


		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public ExchangeItem LastSibling
		{
			get
			{
				ExchangeItem LastSibling = null;
				// Only action if item is in an Owner collection
				if (Owner != null)
				{
					// Find where in the collection this item is.
					int intItem = Owner.Items.IndexOf(this) + 1;
					bool blnFound = false;
					while (intItem < Owner.Items.Count && blnFound == false)
					{
						// The scan ends at a shallower item because that closes the parent's
						// group. Each equal-level item met overwrites the result, so the last one
						// is kept.
						blnFound = Owner.Items.Item(intItem).Level < Level;
						if (Owner.Items.Item(intItem).Level == Level)
						{
							LastSibling = Owner.Items.Item(intItem);
						}
						intItem++;
					}
				}
				return LastSibling;
			}
		}

		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public ExchangeItem NextSibling
		{
			get
			{
				ExchangeItem NextSibling = null;
				// Only action if item is in an Owner collection
				if (Owner != null)
				{
					// Find where in the collection this item is.
					int intItem = Owner.Items.IndexOf(this) + 1;
					bool blnFound = false;
					while (intItem < Owner.Items.Count && blnFound == false)
					{
						// Unlike LastSibling, this stops at the first equal-level item it finds.
						blnFound = Owner.Items.Item(intItem).Level < Level;
						if (Owner.Items.Item(intItem).Level == Level)
						{
							NextSibling = Owner.Items.Item(intItem);
							break;
						}
						intItem++;
					}
				}
				return NextSibling;
			}
		}

		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public ExchangePanel Owner
		{
			get
			{
				return this.owner;
			}
			set
			{
				this.owner = value;
			}
		}

		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public ExchangeItem PrevSibling
		{
			get
			{
				ExchangeItem PrevSibling = null;
				// Only action if item is in an Owner collection
				if (Owner != null)
				{
					// Find where in the collection this item is.
					int intItem = Owner.Items.IndexOf(this);
					bool blnFound = false;
					while (intItem > 0 && blnFound == false)
					{
						blnFound = Owner.Items.Item(intItem-1).Level < Level;
						if (Owner.Items.Item(intItem-1).Level == Level)
						{
							PrevSibling = Owner.Items.Item(intItem-1);
							break;
						}	
						intItem--;
					}
				}
				return PrevSibling;
			}
		}

		public void Collapse()
		{
			this.isExpanded = false;
		}

		public object Clone()
		{
			ExchangeItem item = new ExchangeItem();
			item.Text = Text;
			item.Name = Name;
			item.Target = Target;
			item.IsDivider = IsDivider;
			// The field is set directly, skipping the property setter. Level is set before the
			// clone's owner is assigned, so the setter keeps it as given.
			item.isExpanded = IsExpanded;
			item.Hint = Hint;
			item.ImageUrl = ImageUrl;
			item.Level = Level;
			item.Link = Link;
			item.Script = Script;
			item.Tag = Tag;
			item.Owner = Owner;

			return item;
		}

		public void Expand()
		{
			this.isExpanded = true;
		}

		public void DeleteChildren()
		{
			if (Owner != null)
			{
				int intItem = Owner.Items.IndexOf(this) + 1;
				// Each RemoveAt shifts the rest of the list down, so the index stays put and the
				// next descendant moves into that slot.
				while (intItem < Owner.Items.Count && Owner.Items.Item(intItem).Level > Level)
				{
					Owner.Items.RemoveAt(intItem);
				}
			}
		}

		public ExchangeItem NextChild(ExchangeItem AItem)
		{
			ExchangeItem item = null;
			if (Owner != null)
			{
				int intItem = Owner.Items.IndexOf(AItem) + 1;
				bool blnFound = false;
				while (intItem < Owner.Items.Count && blnFound == false)
				{
					// The scan is bounded by this item's subtree, not AItem's, and stops at the
					// first item no deeper than this one.
					blnFound = Owner.Items.Item(intItem).Level <= Level;
					if (Owner.Items.Item(intItem).Level == AItem.Level)
					{
						item = Owner.Items.Item(intItem);
						break;
					}
					intItem++;
				}
			}
			return item;
		}

		public ExchangeItem PrevChild(ExchangeItem AItem)
		{
			ExchangeItem item = null;
			if (Owner != null)
			{
				int intItem = Owner.Items.IndexOf(AItem) -1;
				bool blnFound = false;
				while (intItem >= 0 && blnFound == false)
				{
					// Walks upward from AItem and stops when it reaches an item no deeper than
					// this one, such as this item itself.
					blnFound = Owner.Items.Item(intItem).Level <= Level;
					if (Owner.Items.Item(intItem).Level == AItem.Level)
					{
						item = Owner.Items.Item(intItem);
						break;
					}
					intItem--;
				}
			}
			return item;
		}

		public void Toggle()
		{
			IsExpanded = !IsExpanded;
		}
	}

	/// <summary>
	/// A collection of ExchangeItem objects.
	/// </summary>
	[Serializable]
	public class ExchangeItemCollection : BaseCollection, ICloneable
	{
		public ExchangeItemCollection() :
			base()
		{

		}

		public ExchangeItemCollection(object owner) : 
			base(owner)
		{
		}

		public override object Owner
		{
			get
			{
				return base.Owner;
			}
			set
			{
				// The new owner is pushed to every item already held so they point at the same
				// panel. This cast throws if the owner is not an ExchangePanel.
				if (base.Owner != value)
				{
					base.Owner = value;
					foreach(ExchangeItem item in this)
					{
						item.Owner = (ExchangePanel)value;
					}
				}
			}
		}

		protected override string BaseName
		{
			get
			{
				return "Item";
			}
		}
	
		public int Add(ExchangeItem value)
		{
			return base.Add(value);
		}

		public ExchangeItem AddChild(ExchangeItem item, string text)
		{
			ExchangeItem newItem = new ExchangeItem();
			newItem.Text = text;
			if (item != null)
			{
				int index = this.IndexOf(item);
				if (index != -1)
				{
					int curIndex = index + 1;
					// Moves past this item's whole subtree so the new child goes after any
					// existing children. The level is set before insertion, while the new item has
					// no owner and is stored unclamped.
					while (curIndex < this.Count && item.Level + 1 <= (this.Item(curIndex).Level))
						curIndex++;
					newItem.Level = item.Level + 1;
					if (curIndex == this.Count)
					{
						this.Add(newItem);
					}
					else
					{
						this.Insert(curIndex, newItem);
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

		public ExchangeItem AddChildFirst(ExchangeItem item, string text)
		{
			ExchangeItem newItem = new ExchangeItem();
			newItem.Text = text;
			if (item != null)
			{
				int index = this.IndexOf(item);
				if (index != -1)
				{
					// The new child goes straight after its parent, ahead of any existing
					// children.
					newItem.Level = item.Level + 1;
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

		public ExchangeItem AddNode(ExchangeItem item, string text)
		{
			ExchangeItem newItem = new ExchangeItem();
			newItem.Text = text;
			if (item != null)
			{
				int index = this.IndexOf(item);
				if (index != -1)
				{
					int curIndex = index;
					// Skips the run of equal-level items that starts at this item. If the run
					// reaches the end, the new item is appended after the last item.
					while (curIndex < this.Count && item.Level == (this.Item(curIndex).Level))
						curIndex++;
					newItem.Level = item.Level;
					if (curIndex == this.Count)
						this.Add(newItem);
					else
						this.Insert(curIndex, newItem);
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

		public void AddRange(ExchangeItem[] values)
		{
			// Enumerating mode is held for the whole batch and always cleared in finally, even if
			// an Add throws.
			base.SetEnumerating(true);
			try
			{
				foreach(ExchangeItem item in values)
				{
					this.Add(item);
				}
			}
			finally
			{
				base.SetEnumerating(false);
			}
		}

		public object Clone()
		{
			ExchangeItemCollection newItems = new ExchangeItemCollection();
			// The owner is set while the copy is empty, so there are no items to reassign yet.
			// Each cloned item keeps the owner of the item it came from.
			newItems.Owner = Owner;
			for (int index = 0; index < Count; index++)
			{
				newItems.Add(((ExchangeItem)this[index]).Clone());
			}
			return newItems;
		}

		public bool Contains(ExchangeItem value)
		{
			return base.Contains(value);
		}

		public void CollapseAll()
		{
			foreach(ExchangeItem item in this)
			{
				item.IsExpanded = false;
			}
		}

		public void DeleteNode(ExchangeItem item)
		{
			int index = this.IndexOf(item);
			// The level is read before the null-index check, so passing null throws here.
			int level = item.Level;
			if (index != -1)
			{
				this.RemoveAt(index);

				// After the removal, the item's descendants shift into the same index and are
				// removed one by one until a shallower or equal item is reached.
				while (index < this.Count && this.Item(index).Level > level)
				{
					this.RemoveAt(index);
				}
			}
		}

		public ExchangeItem Item(int index)
		{
			if ( index < 0 )
				throw new System.ArgumentOutOfRangeException("Parameter 'index' must be greater than or equal to zero.");

			// An index past the end returns null instead of throwing, and the tree walks depend on
			// that.
			if (index < Count)
			{
				return (ExchangeItem)this[index];
			}
			else
			{
				return null;
			}
		}

		public void ExpandAll()
		{
			foreach(ExchangeItem item in this)
			{
				item.IsExpanded = true;
			}
		}

		public int IndexOf(ExchangeItem value)
		{
			return base.IndexOf(value);
		}

		public void Insert(int index, ExchangeItem value)
		{
			base.Insert(index, value);
		}

		public ExchangeItem InsertNode(ExchangeItem item, string text)
		{
			ExchangeItem newItem = new ExchangeItem();
			newItem.Text = text;
			if (item != null)
			{
				int index = this.IndexOf(item);
				if (index != -1)
				{
					newItem.Level = item.Level;
					// The new item is placed right after this one at the same level, so it lands
					// ahead of this item's children and takes them over as its own.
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
		
		public void Remove(ExchangeItem value)
		{
			base.Remove(value);
		}
	}
}
