/*
 * Represents one panel of an exchange bar, with its caption, image, script, hosted control name
 * and an ordered collection of items. The constructor subscribes to the item collection's insert,
 * remove and clearing events. Through them, each item's Owner is set to this panel when it enters
 * the collection and reset to null when it leaves. ExchangeItem's hierarchy properties depend on
 * that link to find neighbouring items. The panel's own link to its bar is set by the constructor
 * or by the owning panel collection.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Web;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;
using BraleTra.Design;

namespace BraleTra
{
	[TypeConverter(typeof(BraleTra.Design.ExchangePanelConverter))]
	public class ExchangePanel : ICloneable
	{
		ExchangeBar owner;
		ExchangeItemCollection itemsCollection;
		string name = String.Empty;
		string text = String.Empty;
		int tag = 0;
		string image = String.Empty;
		string script = String.Empty;
		string control = String.Empty;

		/// <summary>
		/// Construct a default panel.
		/// </summary>
		public ExchangePanel()
		{
			// The collection is created without an owner, so item ownership is kept by the event
			// handlers below and not by the collection's Owner property.
			itemsCollection = new ExchangeItemCollection();
			itemsCollection.OnClearing += new EventHandler(CollectionClearing);
			itemsCollection.OnInserted += new CollectionChangeEventHandler(ItemAdded);
			itemsCollection.OnRemoved += new CollectionChangeEventHandler(ItemRemoved);
		}

		/// <summary>
		/// Only the bar link is set, and the item collection still starts empty.
		/// </summary>
		public ExchangePanel(ExchangeBar owner) : this()
		{
			this.owner = owner;
		}

		/// <summary>
		/// The name of the panel.
		/// </summary>
		[
		Description("The name of the panel."),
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
		/// The text rendered in the panel's button.
		/// </summary>
		[
		Description("The text rendered in the panel's button."),
		Category("Appearance"),
		NotifyParentProperty(true),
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

		/// <summary>
		/// The image to display to the left of the panel's caption.
		/// </summary>
		[
		Description("The image to display to the left of the panel's caption."),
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
		/// Script executed when user has opened a panel.
		/// </summary>
		[
        ScriptEventParam("PanelClick (p = PanelIndex)"),
		Description("Script executed when user has opened a panel."),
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
		/// The control displayed in the panel.
		/// </summary>
		[
		Description("The control displayed in the panel."),
		Category("Misc"),
		NotifyParentProperty(true),
		Editor(typeof(BraleTra.Design.ExchangeBarControlEditor), typeof(UITypeEditor)),
		DefaultValue("")
		]
		public string Control
		{
			get
			{
				return this.control;
			}
			set
			{
				this.control = value;
			}
		}

		[
		Description(""),
		Category("Misc"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Browsable(true),
		PersistenceMode(PersistenceMode.InnerProperty),
		DefaultValue(""),
		Editor(typeof(BraleTra.Design.ExchangeItemCollectionEditor), typeof(UITypeEditor))
		]
		public ExchangeItemCollection Items
		{
			// There is no setter, so the collection instance and the handlers attached in the
			// constructor stay for as long as the panel exists.
			get
			{
				return this.itemsCollection;
			}
		}

		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public ExchangeBar Owner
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

		public object Clone()
		{
			// Passing Owner to the constructor gives the clone the same bar. Its item collection
			// is new and empty, and Name and Control are not copied.
			ExchangePanel panel = new ExchangePanel(Owner);
			panel.Text = Text;
			panel.ImageUrl = ImageUrl;
			panel.Script = Script;
			panel.Tag = Tag;
			return panel;
		}

		/// <summary>
		/// Clears the Owner link of every item, so cleared items no longer report this panel or
		/// resolve Parent and sibling lookups against it.
		/// </summary>
		protected void CollectionClearing(Object sender, EventArgs args) 
		{
			for (int i = 0; i < itemsCollection.Count; i++)
				((ExchangeItem)itemsCollection[i]).Owner = null;
		}
		/// <summary>
		/// Runs on each insert. After this, a later Level assignment on the item is clamped against
		/// its predecessor in this collection, while an item given its level before insertion keeps
		/// that level unchanged.
		/// </summary>
		protected void ItemAdded(Object sender, CollectionChangeEventArgs args) 
		{
			((ExchangeItem)args.Value).Owner = this;
		}
		/// <summary>
		/// A removed item loses its Owner, so its Level setter stores values unclamped and its
		/// navigation properties return null or false.
		/// </summary>
		protected void ItemRemoved(Object sender, CollectionChangeEventArgs args) 
		{
			((ExchangeItem)args.Value).Owner = null;
		}
	}
}
