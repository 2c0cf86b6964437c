/*
 * Creates new AdvSelectorItem entries from a collection editor. Each new item is tied to the
 * AdvSelector being edited and gets a name from EditedCollection.GetUniqueName, and that name also
 * becomes its first text.
 */
using System;
using System.ComponentModel.Design;
using System.Reflection;
using System.Web.UI.WebControls;


namespace BraleTra
{
	public class AdvSelectorItemCollectionEditor : BaseCollectionEditor
	{
		public AdvSelectorItemCollectionEditor(Type type) : base(type)
		{
		}

		protected override Type CreateCollectionItemType()
		{
			return typeof(AdvSelectorItem);
		}

		protected override object CreateInstance(Type itemType)
		{      
			object instance = null;

			// When the edited component is not an AdvSelector, no item is built and null is
			// returned.
			if (Context.Instance is AdvSelector)
			{
				AdvSelector c = (AdvSelector)Context.Instance;

				instance = new BraleTra.AdvSelectorItem(c);
				
				Type instanceType = instance.GetType ();

				PropertyInfo nameProperty = instanceType.GetProperty ("Name");

				if (nameProperty == null)
				{
					throw new ArgumentException (string.Format ("Type '{0}' does not have a 'Name' property.", 
						instanceType, GetType ()));
				}

				string uname = EditedCollection.GetUniqueName ();
				
				nameProperty.SetValue (instance, uname, null);

				// The same unique name is reused for Text, so a fresh item shows its name until
				// someone edits it.
				nameProperty = instanceType.GetProperty ("Text");

				if (nameProperty != null) 
				    nameProperty.SetValue (instance, uname, null);			
			}

			return instance;
		}
	}
}
