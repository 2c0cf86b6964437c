/*
 * Column list for an AdvWebGrid built on ArrayList; every element must be a Column, or the foreach
 * casts throw. Insert, Remove and RemoveAt afterwards renumber each column's DataIndex to its list
 * position. MoveRemoveAt and MoveInsert skip that renumbering, so DataIndex survives a reorder.
 * Add stamps the grid owner on the column and shares out percent widths.
 */
using System;
using System.ComponentModel;
using System.Collections;

namespace BraleTra
{
	/// <summary>
	/// Summary description for WGArrayList.
	/// </summary>
	public class WGArrayList : ArrayList
	{
		private AdvWebGrid gridOwner;
    
    [Browsable(false)]
    public AdvWebGrid Owner
    {
      get {return gridOwner;}
      set {gridOwner = value;}
    }

    public void LoadFromString (string value)
    {
      // Parse the string passed in
      if ( value.Length == 0 ) return;

      TypeConverter conv = System.ComponentModel.TypeDescriptor.GetConverter(typeof(WGArrayList));
      WGArrayList columns = (WGArrayList)conv.ConvertFromInvariantString(null, value);
    }

		public override void Insert(int index, object value)
		{
			base.Insert (index, value);
			int i = 0;
			foreach(Column col in this)
			{
				col.DataIndex = i++;
			}
		}

		public override void Remove(object obj)
		{
			base.Remove (obj); 
			int i = 0;
			foreach(Column col in this)
			{
				col.DataIndex = i++;
			}
    }

		public override void RemoveAt(int index)
		{
			base.RemoveAt(index); 
			int i = 0;
			foreach(Column col in this)
			{
				col.DataIndex = i++;
			}
		}

    public void MoveRemoveAt(int index)
    {
      base.RemoveAt(index);
    }

    public void MoveInsert(int index, object value)
    {
      base.Insert(index,value);
    }

    /// <summary>
    /// Returns the position of the last column whose Reference equals the argument by ordinal,
    /// case-sensitive comparison, or -1 if none; ColumnByReference returns that same column or
    /// null.
    /// </summary>
    public int ColumnDisplayIndex(string Reference)
    {
      int i = -1;
      int c = 0;
      foreach(Column col in this)
      {
        if (col.Reference.Equals(Reference)) i=c;
        c++;
      }
      return i;
    }

    public Column ColumnByReference (string Reference)
    {
      Column c = null;

      foreach(Column col in this)
      {
        if (col.Reference.Equals(Reference)) c=col;
      }

      return c;    
    }
    public override int Add(object value)
    {
      int i = base.Add(value);
      Column col = (Column)value;
      col.Owner = this.Owner;

      // A column added with DataIndex -1 gets its own position, which is Count - 1 once base.Add
      // has run.
      if (col.DataIndex == -1)
        col.DataIndex = this.Count - 1;
      
      // Zero widths get an even share only when every column, the new one included, uses percent
      // widths: with three columns that share is 100/3 = 33 by integer division.
      bool AllPercent = true;
      foreach(Column c in this)
      {
        if (c.WidthType != WType.Percent) AllPercent = false;
      }
      if (AllPercent)
      {
        foreach(Column c in this)
        {
          c.WidthType = WType.Percent;
          if (c.Width==0)
            c.Width = 100/this.Count;
        }
      }

      return i;
    }

    public string SaveToString()
    {
      TypeConverter conv = System.ComponentModel.TypeDescriptor.GetConverter(typeof(WGArrayList));
      return conv.ConvertToInvariantString(this);
    }
	}
}
