using System;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;

namespace BraleTra.Design
{
	/// <summary>
	/// Collection editor that names each new item with a unique name from the edited
	/// BaseCollection.
	/// </summary>
	public class BaseCollectionEditor : CollectionEditor
	{
		private BaseCollection EditedColl;

		public BaseCollectionEditor(Type type) : base(type) {}

#region Properties

		protected BaseCollection EditedCollection
		{
			get{ return EditedColl; }
		}

#endregion

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider  provider, object value)
		{
			// The collection is captured before the base call because CreateInstance runs during
			// the dialog and needs it for unique names.
			EditedColl = (BaseCollection) value;
			return base.EditValue(context, provider, value);
		}

		protected override object CreateInstance(System.Type itemType)
		{
			// For other classes, we can just assume they have a Name property
			// and that our base collection will give us a unique name.  
			object item = base.CreateInstance(itemType);
			Type instanceType = item.GetType();

			System.Reflection.PropertyInfo pi = instanceType.GetProperty("Name");

			// Every item type must expose a Name property; a type without one fails here instead
			// of being added unnamed.
			if(pi==null)
				throw new ArgumentException(string.Format("Type '{0}' does not have a 'Name' property.", instanceType, this.GetType()));
			
			pi.SetValue(item, EditedColl.GetUniqueName(), null);

			return item;
		}
	}

	/// <summary>
	/// Builds ExchangePanel items bound to the ExchangeBar being edited.
	/// </summary>
	public class ExchangePanelCollectionEditor : BaseCollectionEditor
	{
		public ExchangePanelCollectionEditor(Type type) : base(type) {}

#region Properties

		protected override Type CreateCollectionItemType()
		{
			return typeof(ExchangePanel);
		}

#endregion

		protected override object CreateInstance(Type itemType)
		{
			// For other classes, we can just assume they have a Name property
			// and that our base collection will give us a unique name.  
			object item = null;

			// A panel can only be built when the edited instance is an ExchangeBar; otherwise null
			// is returned and no item is created.
			if(Context.Instance is ExchangeBar)
			{
				ExchangeBar bar = (ExchangeBar) Context.Instance;
				item = new ExchangePanel(bar);
				Type instanceType = item.GetType();

				System.Reflection.PropertyInfo pi = instanceType.GetProperty("Name");

				if(pi==null)
					throw new ArgumentException(string.Format("Type '{0}' does not have a 'Name' property.", instanceType, this.GetType()));
			
				string uniqueName = EditedCollection.GetUniqueName();
				pi.SetValue(item, uniqueName, null);

				// some ExchangePanels have a Text property as well, which should be reset as well.
				pi = instanceType.GetProperty("Text");

				// should return null if not found, so shouldn't need the Try/Catch mechanism
				if (pi != null)
				{
					// Text is given the same unique name so a new panel's caption matches its
					// Name.
					pi.SetValue(item, uniqueName, null);
				}
			}

			return item;
		}

	}

	/// <summary>
	/// Builds ExchangeItem items for the ExchangePanel being edited.
	/// </summary>
	public class ExchangeItemCollectionEditor : BaseCollectionEditor
	{
		public ExchangeItemCollectionEditor(Type type) : base(type) {}
		
#region Properties

		protected override Type CreateCollectionItemType()
		{
			return typeof(ExchangeItem);
		}

#endregion

		protected override object CreateInstance(Type itemType)
		{
			// For other classes, we can just assume they have a Name property
			// and that our base collection will give us a unique name.  
			object item = null;
			
			// Only an ExchangePanel context yields a new item; any other context returns null.
			if (Context.Instance is ExchangePanel)
			{
				ExchangePanel panel = (ExchangePanel)Context.Instance;
				item = new ExchangeItem();

				Type instanceType = item.GetType();

				System.Reflection.PropertyInfo pi = instanceType.GetProperty("Name");

				if(pi==null)
					throw new ArgumentException(string.Format("Type '{0}' does not have a 'Name' property.", instanceType, this.GetType()));
			
				string uniqueName = EditedCollection.GetUniqueName();
				pi.SetValue(item, uniqueName, null);

				// some ExchangePanels have a Text property as well, which should be reset as well.
				pi = instanceType.GetProperty("Text");

				// should return null if not found, so shouldn't need the Try/Catch mechanism
				if (pi != null)
				{
					// Text mirrors the unique Name so the new item shows a caption.
					pi.SetValue(item, uniqueName, null);
				}
			}
			
			return item;
		}
	}
}
