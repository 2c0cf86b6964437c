/*
 * Offers a drop-down of field names for a Column property. It asks the column's owning grid for a
 * '|'-separated string, then splits and sorts it. Because the list is not exclusive, the user can
 * still type another value.
 */
using System;
using System.ComponentModel;


namespace BraleTra
{
	internal class DataFieldListConverter : StringConverter
	{
    public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
    {
      return true;
    }

    public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
    {
      return false;
    }

    public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
    {
      Column ctrl = (Column)context.Instance;

      string[] items = null;
      AdvWebGrid grd = ctrl.Owner;
      string DataItems = grd.GetString();

      items = DataItems.Split('|');

      // For "Name|Age|City" the list shows Age, City, Name; Array.Sort uses the current culture's
      // ordering.
      Array.Sort(items);
      return new StandardValuesCollection(items);

    }	
	}
}
