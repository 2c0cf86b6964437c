/*
 * Type converter for WGArrayList that reports strings as a supported source type. As an
 * ExpandableObjectConverter, it lets a property grid expand the list's properties. Non-string
 * input to ConvertFrom, and every ConvertTo request, goes to the base converter.
 */
using System;
using System.Globalization;
using System.ComponentModel;

namespace BraleTra
{
	internal class WGArrayListConverter : ExpandableObjectConverter
	{
    /// <summary>
    /// Answers true for string without consulting the base, which is asked only about other types.
    /// </summary>
    public override bool CanConvertFrom(ITypeDescriptorContext context, Type t)
    {
      if (t == typeof(string)) 
      {
        return true;
      }
      return base.CanConvertFrom(context,t);
    }
    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo info, object value) 
    {
      if (value is string) 
      {
        try
        {
          string str = (string)value;
          string[] parts = str.Split('|');

          return new WGArrayList();            
         
        
        }
        catch 
        {}
        throw new ArgumentException( "Can not convert '" + (string)value + "' to type WGArrayList");
      }    
      return base.ConvertFrom(context,info, value);
    }

    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
    {
      if ((destType == typeof(string)) && value is WGArrayList) 
      {
        WGArrayList warr = (WGArrayList)value;
      }
      return base.ConvertTo(context, culture, value, destType);
    }
	}
}
