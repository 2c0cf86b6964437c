/*
 * Gives collection editors new items that carry a unique name. EditValue stores the collection
 * being edited before the base editor opens. CreateInstance later asks that stored collection for
 * a name and writes it into the new item's Name property through reflection, so EditValue has to
 * run before any item is created.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Web.UI;
using System.Reflection;

namespace BraleTra
{
	public class BaseCollectionEditor : CollectionEditor
	{
		/// <summary>
		/// Replaced on each EditValue call; both CreateInstance and subclasses, through
		/// EditedCollection, read it.
		/// </summary>
		private BaseCollection editedCollection;

		public BaseCollectionEditor(Type type) : base(type)
		{
		}
		protected BaseCollection EditedCollection
		{
			get
			{
				return editedCollection;
			}
		}
		public override object EditValue(ITypeDescriptorContext context,	IServiceProvider provider, object value)
		{       
			editedCollection = (BaseCollection)value;
			return base.EditValue (context, provider, value);    
		}             
		protected override object CreateInstance(Type itemType)
		{      
			object instance = base.CreateInstance (itemType);
			//
			// Look for a 'Name' property, and if we find one, provide 
			// an initial value, using the collection's GetUniqueName method:
			//
			Type instanceType = instance.GetType ();
			// The property must be public and named exactly Name; if the item type lacks it,
			// ArgumentException is thrown and no item is added.
			PropertyInfo nameProperty = instanceType.GetProperty ("Name");
			if (nameProperty == null)
			{
				throw new ArgumentException (string.Format ("Type '{0}' does not have a 'Name' property.", 
					instanceType, GetType ()));
			}
			nameProperty.SetValue (instance, editedCollection.GetUniqueName (), null);
			return instance;
		}
	}
}
