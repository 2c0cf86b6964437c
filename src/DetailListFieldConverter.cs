/*
 * Supplies a sorted dropdown of field names for a DetailList string property, while still
 * accepting typed values.
 */
using System;
using System.ComponentModel;

namespace BraleTra
{
  internal class DetailListFieldConverter : StringConverter
  {
    public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
    {
      return true;
    }

    public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
    {
      // False makes the list a suggestion, so names not in it stay valid.
      return false;
    }

    public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
    {
      string[] strArr = null;

      DetailList dl = ((DetailList)(context.Instance));

      if (dl != null)
      {
        // Names come as one pipe-separated string, so "B|A" yields B and A, sorted below.
        strArr = dl.GetFieldNames().Split(Convert.ToChar('|'));
      }
      else
      {
        strArr = new string[0];
      }

      Array.Sort(strArr);

      return new TypeConverter.StandardValuesCollection(strArr);
    }
  }
}
