/*
 * Holds one panel of a side navigation bar: its caption, appearance, script and control settings,
 * plus the SideNavItemCollection that stores its items as an ordered flat list. The constructor
 * subscribes to the collection's insert, remove and clear events. Inserted items get their Owner
 * set to this panel, and removed or cleared items get it set to null. The items depend on that
 * Owner for every tree lookup and for clamping Level. The containing bar is only a stored
 * reference, set by the constructor or the Owner property.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Web.UI;
using System.Windows.Forms.Design;
using System.Web.UI.WebControls;
using BraleTra.Design;

namespace BraleTra
{
	/// <summary>
	/// Settings object with a designer type converter; Items is persisted as inner content of the
	/// panel's markup, while Owner and Position are hidden from the designer.
	/// </summary>
	[TypeConverter(typeof(SideNavPanelConverter))]
	public class SideNavPanel : ICloneable
	{
		#region Member Fields

		/// <summary>
		/// Bar that contains this panel; it is set only through the constructor or the Owner
		/// setter.
		/// </summary>
		private SideNavBar mOwner;
		
		string mName = string.Empty;
		string mText = string.Empty;
		int mTag = 0;
		string mImageUrl = string.Empty;
		/// <summary>
		/// Both gradient colors start out equal, so the background shows as a single color until
		/// BackColorTo is changed.
		/// </summary>
		Color mBackColor = Color.FromArgb(214, 223, 247);
		Color mBackColorTo = Color.FromArgb(214, 223, 247); 
		GradientDirection mGradientDirection = GradientDirection.Horizontal;
		string mScript = string.Empty;
		string mControl = string.Empty;
		int mHeight = 0;
		Color mBorderColor = Color.White;
		bool mIsExpanded = true;
		SideNavItemCollection mSideNavItems;
		string mBackgroundImageUrl = string.Empty;
		int mPosition = 0;

		#endregion

		public SideNavPanel()
		{
			// The collection is created once per panel and Items has no setter, so these handlers
			// stay attached for the panel's whole lifetime.
			mSideNavItems = new SideNavItemCollection();

			mSideNavItems.OnClearing += new EventHandler (CollectionClearing);
			
			mSideNavItems.OnInserted += new CollectionChangeEventHandler (ItemAdded);
			mSideNavItems.OnRemoved += new CollectionChangeEventHandler (ItemRemoved);
		}
		public SideNavPanel(SideNavBar owner) : this()
		{
			mOwner = owner;
		}

		#region Properties

		[NotifyParentProperty(true)]
		[Category("Appearance")]
		[Description("")]
		[DefaultValue("Color.FromArgb(214, 223, 247)")]
		public Color BackColor
		{
			get { return (mBackColor); }
			set { mBackColor = value; }
		}

		[NotifyParentProperty(true)]
		[Category("Appearance")]
		[Description("")]
		[DefaultValue("Color.FromArgb(214, 223, 247)")]
		public Color BackColorTo
		{
			get { return (mBackColorTo); }
			set { mBackColorTo = value; }
		}

		[NotifyParentProperty(true)]
		[Category("Appearance")]
		[Description("")]
		[DefaultValue(GradientDirection.Horizontal)]
		public GradientDirection BackColorGradientDirection
		{
			get { return mGradientDirection; }
			set { mGradientDirection = value; }
		}

		[NotifyParentProperty(true)]
		[Editor(typeof(ImageUrlEditor), typeof(UITypeEditor))]
		[Category("Appearance")]
		[DefaultValue("")]
		[Description("The image to display as the background of the panel's items.")]
		public string BackgroundImageUrl
		{
			get { return mBackgroundImageUrl; }
			set { mBackgroundImageUrl = value; }
		}

		[NotifyParentProperty(true)]
		[Category("Appearance")]
		[Description("")]
		[DefaultValue("Color.White")]
		public Color BorderColor
		{
			get { return (mBorderColor); }
			set { mBorderColor = value; }
		}

		[NotifyParentProperty(true)]
		[Editor(typeof(ControlEditor), typeof(UITypeEditor))]
		[Category("Misc")]
		[DefaultValue("")]
		[Description("The control displayed in the panel.")]
		public string Control
		{
			get { return mControl; }
			set { mControl = value; }
		}

		[NotifyParentProperty(true)]
		[Category("Appearance")]
		[DefaultValue(0)]
		[Description("Convenience property provided for the developer's use.")]
		public int Height
		{
			get { return mHeight; }
			set { mHeight = value; }
		}

		[NotifyParentProperty(true)]
		[Category("Appearance")]
		[Editor(typeof(ImageUrlEditor), typeof(UITypeEditor))]
		[DefaultValue("")]
		[Description("The image to display to the left of the panel's caption.")]
		public string ImageUrl
		{
			get { return mImageUrl; }
			set { mImageUrl = value; }
		}

		[NotifyParentProperty(true)]
		[Category("Misc")]
		[DefaultValue(true)]
		[Description("Indicates whether the panel's items are visible.")]
		public bool IsExpanded
		{
			get { return mIsExpanded; }
			set { mIsExpanded = value; }
		}

		[Browsable(true)]
		[Category("Misc")]
		[DefaultValue("")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Editor(typeof(SideNavItemCollectionEditor), typeof(UITypeEditor))]
		[PersistenceMode(System.Web.UI.PersistenceMode.InnerProperty)]
		[Description("")]
		public SideNavItemCollection Items
		{
			get { return mSideNavItems; }
		}

		[NotifyParentProperty(true)]
		[Category("Misc")]
		[DefaultValue("")]
		[Description("The name of the panel.")]
		public string Name
		{
			get { return mName; }
			set { mName = value; }
		}

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public SideNavBar Owner
		{
			get { return mOwner; }
			set { mOwner = value; }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int Position
		{
			get { return mPosition; }
			set { mPosition = value; }
		}

		[NotifyParentProperty(true)]
		[Editor(typeof(StringEditor), typeof(UITypeEditor))]
		[Category("Behavior")]
		[DefaultValue("")]
		[ScriptEventParam("PanelClick (p = PanelIndex)")]
		[Description("Script executed when user has opened a panel.")]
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
		[Category("Appearance")]
		[DefaultValue("")]
		[Description("The text rendered in the panel's button.")]
		public string Text
		{
			get { return mText; }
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
			// Copies only BackColor, Text, ImageUrl, Script and Tag; every other setting keeps its
			// field default, and the constructor gives the copy its own new, empty item
			// collection, so items are not duplicated.
			SideNavPanel copy = new SideNavPanel(Owner);

			copy.BackColor = BackColor;
			copy.Text = Text;
			copy.ImageUrl = ImageUrl;
			copy.Script = Script;
			copy.Tag = Tag;
			
			return copy;
		}
		
		/// <summary>
		/// Sets each current item's Owner to null, so cleared items return null from their tree
		/// lookups instead of scanning this list; the cast assumes every entry is a SideNavItem.
		/// </summary>
		protected void CollectionClearing (Object sender, EventArgs args)
		{
			for (int i = 0; i < mSideNavItems.Count; i++)
			{
				((SideNavItem)mSideNavItems[i]).Owner = null;
			}
		}
		
		public void Expand()
		{
			mIsExpanded = true;
		}

		/// <summary>
		/// Lets a newly inserted item's tree properties resolve against this panel; a Level
		/// assigned before this point was stored without clamping, because the item had no owner
		/// yet.
		/// </summary>
		protected void ItemAdded (Object sender, CollectionChangeEventArgs args)
		{ 
			((SideNavItem)args.Value).Owner = this;
		}
		
		/// <summary>
		/// Detaches a removed item so its lookups no longer search this panel's list.
		/// </summary>
		protected void ItemRemoved (Object sender, CollectionChangeEventArgs args)
		{
			((SideNavItem)args.Value).Owner = null;
		}

		#endregion
	}
}
