using System;

namespace BraleTra
{
	public class ColumnStylesCollectionEditor : BraleTra.BaseCollectionEditor
	{
		public ColumnStylesCollectionEditor(Type type) : base(type)
		{}

			/// <summary>
			/// Gets the data type of the items in the collection
			/// </summary>
		protected override Type CreateCollectionItemType() 
		{
			return typeof(ColumnStyles);
		}

			/// <summary>
			/// Create a ColumnStyles instance with a unique name
			/// </summary>
		protected override object CreateInstance(Type itemType) 
		{
            object cloneObject = null;

            // Items get a ColumnStyles tied to the MultiColumnComboBox being edited. For any other
            // instance cloneObject stays null and GetType throws.
            if (this.Context.Instance is MultiColumnComboBox)
            {
                MultiColumnComboBox ownerMultiColumnComboBox = (MultiColumnComboBox)this.Context.Instance;
                cloneObject = new ColumnStyles(ownerMultiColumnComboBox).Clone();
            }

            Type objectType = cloneObject.GetType();

			// Set the Name property of the new object
            System.Reflection.PropertyInfo nameProperty = objectType.GetProperty("Name");
			if (nameProperty == null)
				throw new ArgumentException(
					string.Format("Type '{0}' does not have a 'Name' property.", objectType, this.GetType()));

            // Each new item gets a name that is unique within the edited collection.
            nameProperty.SetValue(cloneObject, EditedCollection.GetUniqueName(), null);

			// Return the initialized item
            return cloneObject;
		}
	}
}
