/*
 * Three editors specialise the base editor for side-nav panels, side-nav items and combo rows.
 * Each names the item type it creates. Each CreateInstance builds the item itself instead of
 * calling the base, then gives it the edited collection's next unique name. The side-nav editors
 * also copy that name into Text when the type has such a property, and they create nothing unless
 * the object being edited is the expected parent.
 */
using System;
using System.ComponentModel.Design;
using System.Reflection;
using System.Web.UI.WebControls;


namespace BraleTra
{
  public class SideNavPanelCollectionEditor : BaseCollectionEditor
	{
		public SideNavPanelCollectionEditor(Type type) : base(type)
		{
		}

		protected override Type CreateCollectionItemType()
		{
			return typeof(SideNavPanel);
		}

		protected override object CreateInstance(Type itemType)
		{      
			object instance = null;

			// Only a SideNavBar being edited produces a panel, built with that bar as its
			// argument; for any other object the method returns null.
			if (Context.Instance is SideNavBar)
			{
				SideNavBar c = (SideNavBar)Context.Instance;

				instance = new BraleTra.SideNavPanel(c);
				
				Type instanceType = instance.GetType ();

				PropertyInfo nameProperty = instanceType.GetProperty ("Name");

				if (nameProperty == null)
				{
					throw new ArgumentException (string.Format ("Type '{0}' does not have a 'Name' property.", 
						instanceType, GetType ()));
				}

				string uname = EditedCollection.GetUniqueName ();
				
				nameProperty.SetValue (instance, uname, null);

				// Text is optional; when present, it gets the same string as Name, so a new
				// panel's caption starts as its unique name.
				nameProperty = instanceType.GetProperty ("Text");

				if (nameProperty != null) 
				    nameProperty.SetValue (instance, uname, null);			
			}

			return instance;
		}
	} 
	
	public class SideNavItemCollectionEditor : BaseCollectionEditor
	{
		public SideNavItemCollectionEditor(Type type) : base(type)
		{
		}

		protected override Type CreateCollectionItemType()
		{
			return typeof(SideNavItem);
		}

		protected override object CreateInstance(Type itemType)
		{      
			object instance = null;

			// An item is made only while a SideNavPanel is the object being edited; otherwise null
			// is returned.
			if (Context.Instance is SideNavPanel)
			{
				instance = new BraleTra.SideNavItem();
				
				Type instanceType = instance.GetType ();

				PropertyInfo nameProperty = instanceType.GetProperty ("Name");

				if (nameProperty == null)
				{
					throw new ArgumentException (string.Format ("Type '{0}' does not have a 'Name' property.", 
						instanceType, GetType ()));
				}

				string uname = EditedCollection.GetUniqueName ();
				
				nameProperty.SetValue (instance, uname, null);

				// As with panels, Text, when present, starts as the same unique name given to
				// Name.
				nameProperty = instanceType.GetProperty ("Text");

				if (nameProperty != null) 
				    nameProperty.SetValue (instance, uname, null);			
			}

			return instance;
		}
	}

	public class ComboRowCollectionEditor : BaseCollectionEditor
	{
		public ComboRowCollectionEditor(Type type) : base(type)
		{
		}

		protected override Type CreateCollectionItemType()
		{
		  BRIRENEXDebug.OutputDebugString("CreateCollectionItemType");
			return typeof(ComboRow);
		}

		protected override object CreateInstance(Type itemType)
		{      
			object instance = null;

			if (Context.Instance is MultiColumnComboBox)
			{
				// The row is the Clone of a fresh ComboRow, and it is made only while a
				// MultiColumnComboBox is being edited.
				instance = new ComboRow().Clone();
			}

			Type instanceType = instance.GetType ();

			PropertyInfo nameProperty = instanceType.GetProperty ("Name");

			if (nameProperty == null)
			{
				throw new ArgumentException (string.Format ("Type '{0}' does not have a 'Name' property.", 
					instanceType, GetType ()));
			}

			nameProperty.SetValue (instance, EditedCollection.GetUniqueName (), null);

			return instance;
		}
	}
}
