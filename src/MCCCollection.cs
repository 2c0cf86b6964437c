using System;
using System.ComponentModel;

namespace BraleTra
{
	/// <summary>
	/// Strongly typed collection of <see cref="ColumnStyles"/> items. This class inherits <see cref="BaseCollection"/>
	/// </summary>
	[ToolboxItem(false)]
	[Serializable]
	public class ColumnsCollection : BaseCollection
	{
		#region Cunstructors

		/// <summary>
		/// Default paramater less constructor.
		/// </summary>
		public ColumnsCollection()
			: base()
		{ /* Empty */ }

		/// <summary>
		/// Value paramater constructor.
		/// </summary>
		/// <param name="owner">A <see cref="System.Object"/> responsible for this collection creation.</param>
		public ColumnsCollection(object owner)
			: base(owner)
		{ /* Empty */ }

		#endregion
	
		/// <summary>
		/// Base name the collection uses when naming its items, for example when the designer
		/// creates new columns.
		/// </summary>
		protected override string BaseName
		{
			get { return "Column"; }
		}

		/// <summary>
		/// Changing the owner also moves every column in the collection to the new owner.
		/// </summary>
		public override object Owner
		{
			get { return base.Owner; }
			set
			{
				// Setting the same owner again does nothing, so the columns are not walked again.
				if (base.Owner != value)
				{
					base.Owner = value;

					// The cast throws InvalidCastException if the new owner is not a
					// MultiColumnComboBox, but only after base.Owner has already been changed. A
					// null owner casts without error and clears every column's owner.
					foreach (ColumnStyles item in this)
						item.Owner = (MultiColumnComboBox)value;
				}
			}
		}

		#region Methods

		/// <summary>
		/// Adds the value of a <see cref="ColumnStyles"/> object to the end of the collection.
		/// </summary>
		/// <param name="value">A <see cref="ColumnStyles"/> to be added to the end of the collection.</param>
		/// <returns>An <see cref="Int32"/> that represents the index of the newly added element.</returns>
		public int Add(ColumnStyles value)
		{
			// This typed overload accepts only ColumnStyles items at compile time.
			return base.Add(value);
		}
		/// <summary>
		/// Determines whether a specified value is in the <see cref="ColumnsCollection"/>.
		/// </summary>
		/// <param name="value">The . to locate in the <see cref="ColumnsCollection"/>.</param>
		/// <returns>true if the value is found in the <see cref="ColumnsCollection"/>; otherwise, false.</returns>
		public bool Contains(ColumnStyles value)
		{
			return base.Contains(value);
		}

		/// <summary>
		/// Determines the index of a specific item in the <see cref="ColumnsCollection"/>.
		/// </summary>
		/// <param name="value">The . to locate in the <see cref="ColumnsCollection"/>.</param>
		/// <returns>The index of value if found in the list; otherwise, -1.</returns>
		public int IndexOf(ColumnStyles value)
		{
			return base.IndexOf(value);
		}

		/// <summary>
		/// Inserts a <see cref="ColumnStyles"/> item into the <see cref="ColumnsCollection"/> at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index at which value should be inserted.</param>
		/// <param name="value">The <see cref="ColumnStyles"/> to insert into the <see cref="ColumnsCollection"/>.</param>
		public void Insert(int index, ColumnStyles value)
		{
			base.Insert(index, value);
		}

		/// <summary>
		/// Removes the first occurrence of a specific object from the <see cref="ColumnsCollection"/> .
		/// </summary>
		/// <param name="value">The object to remove from the <see cref="ColumnsCollection"/>.</param>
		public void Remove(ColumnStyles value)
		{
			base.Remove(value);
		}
		#endregion
	}
}
