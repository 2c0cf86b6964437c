/*
 * Models one entry of a side navigation panel and works out its place in a tree from a flat list.
 * The owning SideNavPanel's Items holds the entries in display order, and each entry's Level gives
 * its depth. An item's children are the items right after it with a greater Level, ending at the
 * first item no deeper than itself. Every tree property (parent, children, siblings, path) rescans
 * Owner.Items from this item's index, and these lookups return null when Owner is null. The Level
 * setter clamps values only while an owner is set, so a level assigned before the item has an
 * owner is stored unchecked.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Windows.Forms.Design;
using BraleTra.Design;

namespace BraleTra
{
	/// <summary>
	/// Settings object with a designer type converter; the tree properties are hidden from the
	/// designer and not serialized, because they are recomputed from the owner's list on every
	/// read.
	/// </summary>
	[TypeConverter(typeof(SideNavItemConverter))]
	public class SideNavItem : ICloneable
	{
		#region Member Fields

		/// <summary>
		/// Panel whose Items list holds this item; the panel's collection handlers set and clear
		/// it, and every tree lookup depends on it.
		/// </summary>
		private SideNavPanel mOwner;

		string mName = string.Empty;
		string mText = string.Empty;
		string mImageUrl = string.Empty;
		string mHint = string.Empty;
		string mLink = string.Empty;
		string mTarget = string.Empty;
		/// <summary>
		/// Depth in the flat list, 0 for top-level items; a child sits at exactly one more than its
		/// parent.
		/// </summary>
		int mLevel = 0;
		bool mIsDivider = false;
		bool mIsExpanded = true;
		string mScript = string.Empty;
		int mTag = 0;

		#endregion

		public SideNavItem() { }
		/// <summary>
		/// Only records the owner; it does not add the item to the owner's Items.
		/// </summary>
		public SideNavItem(SideNavPanel owner) : this()
		{
			mOwner = owner;
		}

		#region Properties

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public SideNavItem FirstChild
		{
			// Only the very next item can be a first child, and only if its level is exactly Level
			// + 1; the bounds check keeps the last item from reading past the end.
			get
			{
				SideNavItem result = null;

				if (Owner != null)
				{
					int pos = Owner.Items.IndexOf(this);

					if (pos < Owner.Items.Count - 1)
					{
						if (Owner.Items[pos + 1].Level == (Level + 1))
						{
							result = Owner.Items[pos + 1];
						}
					}
				}

				return result;
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public SideNavItem FirstSibling
		{
			// Walks backward, overwriting result with each same-level item, and stops after
			// reaching a shallower item, which is the parent. With levels [0,1,1,1], the item at
			// index 3 yields index 1. An item that is already first at its level gets null, not
			// itself.
			get
			{
				SideNavItem result = null;

				if (Owner != null)
				{
					int pos = Owner.Items.IndexOf(this);
					bool found = false;
					
					for (; pos > 0 && !found; pos--)
					{
						found = (Owner.Items[pos - 1].Level < Level);

						if (Owner.Items[pos - 1].Level == Level)
						{
							result = Owner.Items[pos - 1];
						}
					}
				}

				return result;
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string FullPath
		{
			// Prepends each ancestor's Text with a backslash, so item C under B under A gives
			// A\B\C, and a top-level item gives just its own Text.
			get
			{
				SideNavItem temp = this;
				string path = temp.Text;

				while (temp.Parent != null)
				{
					temp = temp.Parent;
					path = temp.Text + "\\" + path;
				}

				return path;
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasChildren
		{
			// True when the next item is deeper; false for the last item or when there is no
			// owner.
			get
			{
				bool result = false;

				if (Owner != null)
				{
					int pos = Owner.Items.IndexOf(this);

					if (pos < Owner.Items.Count - 1)
					{
						result = (Owner.Items[pos + 1].Level > Level);
					}
				}

				return result;
			}
		}

		[NotifyParentProperty(true)]
		[Category("Appearance")]
		[DefaultValue("")]
		[Description("The hint displayed when the mouse moves over the item.")]
		public string Hint
		{
			get { return mHint; }
			set { mHint = value; }
		}

		[NotifyParentProperty(true)]
		[Editor(typeof(ImageUrlEditor), typeof(UITypeEditor))]
		[Category("Appearance")]
		[DefaultValue("")]
		[Description("The image to display to the left of the SideNavItem in the active panel.")]
		public string ImageUrl
		{
			get { return mImageUrl; }
			set { mImageUrl = value; }
		}

		[NotifyParentProperty(true)]
		[Category("Behavior")]
		[DefaultValue(false)]
		[Description("Indicates whether the item serves as a divider within the panel.")]
		public bool IsDivider
		{
			get { return mIsDivider; }
			set { mIsDivider = value; }
		}

		[NotifyParentProperty(true)]
		[Category("Misc")]
		[DefaultValue(true)]
		[Description("Indicates whether the item's sub-items are visible.")]
		public bool IsExpanded
		{
			get { return mIsExpanded; }
			set { mIsExpanded = value; }
		}
		
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public SideNavItem LastChild
		{
			// Scans forward through the subtree, keeping the last item at exactly Level + 1, and
			// stops at the first item no deeper than this one. With levels [0,1,2,1,0], scanning
			// from index 0 returns index 3; the level-2 grandchild is skipped.
			get
			{
				SideNavItem result = null;

				if (Owner != null)
				{
					int pos = Owner.Items.IndexOf(this)+1;
					bool Found = false;
                    
					while (pos < Owner.Items.Count && !Found)
					{
						Found = (Owner.Items[pos].Level <= Level);
						if (Owner.Items[pos].Level == (Level + 1))
						{
							result = Owner.Items[pos];
						}
						pos++;
					}
				}

				return result;
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public SideNavItem LastSibling
		{
			// Forward counterpart of FirstSibling: keeps the last same-level item found before a
			// shallower item ends the parent's range.
			get
			{
				SideNavItem result = null;

				if (Owner != null)
				{
					int pos = Owner.Items.IndexOf(this) + 1;
					bool Found = false;

					while (pos < Owner.Items.Count && !Found)
					{
						Found = (Owner.Items[pos].Level < Level);
						if (Owner.Items[pos].Level == Level)
						{
							result = Owner.Items[pos];
						}
						pos++;
					}
				}
                
				return result;
			}
		}

		[NotifyParentProperty(true)]
		[Category("Misc")]
		[DefaultValue(0)]
		[Description("The nesting level of the item within the panel.")]
		public int Level
		{
			get { return mLevel; }
			// The upper bound comes only from the item directly before this one. A value above
			// that item's Level + 1 is cut down to it, negatives become 0, and index 0 is forced
			// to 0. For example, after an item at level 1, setting 5 stores 2. A value of zero, or
			// any value on an item without an owner, bypasses these checks. Items that follow are
			// not adjusted.
			set
			{
				if (value != 0) //if level is 0, no other checks are required
				{
					if (Owner != null)
					{
						int pos = 0;
						int itemLevel = 0;

						// The foreach finds the item at this index by counting; if no index
						// matches, itemLevel stays 0 and any positive value is cut to 0.
						pos = Owner.Items.IndexOf(this) - 1; //index of the item before this
						
						int nCounter = 0;
						foreach (SideNavItem temp in Owner.Items)
						{
							if (nCounter == pos)
							{
								//get the level of the item before this
								itemLevel = temp.Level;

                                //level needs to be increased to be a subitem of the owner
								itemLevel++;
								break;
							}
							nCounter++;
						}

						//deal with the first item as a special case since it has no parent
						if (Owner.Items.IndexOf(this) == 0)
						{
							mLevel = 0;
							return;
						}

						//max level is the level of the preceding item + 1
						if (value > itemLevel)
						{
							mLevel = itemLevel;
							return;
						}
						else if (value < 0)
						{
							mLevel = 0;
							return;
						}
						else
						{
							mLevel = value;
							return;
						}
					}
					else
					{
						mLevel = value;
					}
				}
				else
				{
					mLevel = value;
				}
			}
		}

		[NotifyParentProperty(true)]
		[Category("Behavior")]
		[DefaultValue("")]
		[Description("The URL to which the browser is redirected when the item is clicked.")]
		public string Link
		{
			get { return mLink; }
			set { mLink = value; }
		}

		[NotifyParentProperty(true)]
		[Category("Misc")]
		[DefaultValue("")]
		[Description("The name of the item.")]
		public string Name
		{
			get { return mName; }
			set { mName = value; }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public SideNavItem NextSibling
		{
			// Returns the nearest following item at the same level, stopping at the first match;
			// returns null once a shallower item closes the parent's range or the list ends.
			get
			{
				SideNavItem result = null;
				
				if (Owner != null)
				{
					int pos = Owner.Items.IndexOf(this) + 1;
					bool Found = false;

					while (pos < Owner.Items.Count && !Found)
					{
						Found = (Owner.Items[pos].Level < Level);
						if (Owner.Items[pos].Level == Level)
						{
							result = Owner.Items[pos];
							break;
						}
						pos++;
					}
				}

				return result;
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public SideNavPanel Owner
		{
			get { return mOwner; }
			set { mOwner = value; }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public SideNavItem Parent
		{
			// Walks back to the nearest earlier item with a smaller Level, which need not be
			// exactly Level - 1.
			get
			{
				if (Level == 0)
				{
					return null;
				}
				else if (Owner != null)
				{
					int pos = Owner.Items.IndexOf(this);
					while ((Owner.Items[pos].Level >= Level) && pos > 0) { pos--; }

					// The loop also stops at index 0, so this check rejects index 0 when it is not
					// actually shallower.
					if (Owner.Items[pos].Level < Level)
					{
						return Owner.Items[pos];
					}
					else
					{
						return null;
					}
				}
				else
				{
					return null;
				}
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public SideNavItem PrevSibling
		{
			// Mirror of NextSibling going backward: returns the nearest preceding same-level item,
			// or null if a shallower item comes first.
			get
			{
				SideNavItem result = null;

				if (Owner != null)
				{
					int pos = Owner.Items.IndexOf(this);
					bool Found = false;

					for (; pos > 0 && !Found; pos--)
					{
						Found = (Owner.Items[pos - 1].Level < Level);

						if (Owner.Items[pos - 1].Level == Level)
						{
							result = Owner.Items[pos - 1];
							break;
						}
					}
				}

				return result;
			}
		}

		[NotifyParentProperty(true)]
		[Editor(typeof(StringEditor), typeof(UITypeEditor))]
		[Category("Behavior")]
		[DefaultValue("")]
		[Description("Script executed when user has clicked a panel item.")]
		public string Script
		{
			get { return mScript; }
			set { mScript = value; }
		}

		[NotifyParentProperty(true)]
		[Category("Misc")]
		[DefaultValue(0)]
		[Description("Convenience property provided for the developer's use.")]
		public int Tag
		{
			get { return mTag; }
			set { mTag = value; }
		}

		[NotifyParentProperty(true)]
		[TypeConverter(typeof(TargetConverter))]
		[Category("Behavior")]
		[DefaultValue("")]
		[Description("The target frame for the URL when the item is clicked.")]
		public string Target
		{
			get { return mTarget; }
			set { mTarget = value; }
		}

		[NotifyParentProperty(true)]
		[Category("Appearance")]
		[DefaultValue("")]
		[Description("The text displayed for the item in the active panel.")]
		public string Text
		{
			get { return (mText); }
			set { mText = value; }
		}

		#endregion

		#region Methods

		public void Collapse()
		{
			mIsExpanded = false;
		}

		public object Clone()
		{
			// The copy is not added to Owner.Items; it only points at the same owner.
			SideNavItem copy = new SideNavItem (Owner);

			copy.Text = Text;
			copy.Name = Name;
			copy.Target = Target;
			copy.IsDivider = IsDivider;
			copy.mIsExpanded = IsExpanded;
			copy.Hint = Hint;
			copy.ImageUrl = ImageUrl;
			// Level is copied into the field directly, since the copy is outside the list and the
			// Level setter would clamp it.
			copy.mLevel = mLevel;
			copy.Link = Link;
			copy.Script = Script;
			copy.Tag = Tag;
			copy.Owner = Owner;

			return copy;
		}
		
		public void Expand()
		{
			mIsExpanded = true;
		}

		/// <summary>
		/// Removes the whole subtree, grandchildren included, by deleting at the same index over
		/// and over. Each removal shifts the next item into that slot, until an item no deeper than
		/// this one arrives or the list ends.
		/// </summary>
		public void DeleteChildren()
		{
			if (Owner != null)
			{
				int nStartIndex = Owner.Items.IndexOf(this) + 1;

				while (nStartIndex < Owner.Items.Count && Owner.Items[nStartIndex].Level > Level)
				{
					Owner.Items.RemoveAt(nStartIndex);
				}
			}
		}

		/// <summary>
		/// Given an item inside this item's subtree, returns the next item after it at the same
		/// level. The scan stops at the end of this subtree, the first item whose Level is not
		/// above this one's. AItem must not be null, since its Level is read.
		/// </summary>
		public SideNavItem NextChild (SideNavItem AItem)
		{
			SideNavItem result = null;

			if (Owner != null)
			{
				int pos = Owner.Items.IndexOf(AItem) + 1;
				bool Found = false;

				while (pos < Owner.Items.Count && !Found)
				{
					Found = (Owner.Items[pos].Level <= Level);
					if (Owner.Items[pos].Level == AItem.Level)
					{
						result = Owner.Items[pos];
						break;
					}
					pos++;
				}
			}

			return result;
		}

		/// <summary>
		/// Backward version of NextChild; the scan stops at the first item not deeper than this
		/// one, which for a descendant is at the latest this item itself.
		/// </summary>
		public SideNavItem PrevChild (SideNavItem AItem)
		{
			SideNavItem result = null;

			if (Owner != null)
			{
				int pos = Owner.Items.IndexOf(AItem) - 1;
				bool Found = false;

				while (pos >= 0 && !Found)
				{
					Found = (Owner.Items[pos].Level <= Level);
					if (Owner.Items[pos].Level == AItem.Level)
					{
						result = Owner.Items[pos];
						break;
					}
					pos--;
				}
			}

			return result;
		}

		/// <summary>
		/// Goes through the IsExpanded property, whereas Collapse and Expand write the field
		/// directly.
		/// </summary>
		public void Toggle()
		{
			IsExpanded = !IsExpanded;
		}

		#endregion
	}
}
