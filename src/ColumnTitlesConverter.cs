/*
 * Type converter for ColumnTitles; deriving from ExpandableObjectConverter lets property grids
 * show its members as expandable sub-properties. Strings are accepted as a source: ConvertFrom
 * splits the text on '|' and returns a new ColumnTitles. Any exception there is rethrown as an
 * ArgumentException quoting the input, and other sources defer to the base class.
 */
using System;
using System.Globalization;
using System.ComponentModel;


//-- converter
namespace BraleTra
{
	internal class columntitlesConverter: ExpandableObjectConverter
	{
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type t)
		{
			if (t==typeof(string))
			{
				return true;
			}
			return base.CanConvertFrom (context, t);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo info, object value)
		{
			if (value is string) 
			{
				try  // converteFrom string
				{
					string s=(string) value;

					string[] cols=s.Split('|');

					return new ColumnTitles();
				}
				catch
				{
					{
						throw new ArgumentException("Can not convert '" + (string)value + "' to type ColumnTitles");
					}
				}

			}
			return base.ConvertFrom (context, info, value);
		}
		
                                                             
		/// <summary>
		/// Every request, including string destinations, is passed on to the base converter.
		/// </summary>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType) 
		{
			if (destType == typeof(string) && value is ColumnTitles) 
			{
				ColumnTitles dc = (ColumnTitles)value;
			}
			
			return base.ConvertTo (context, culture, value, destType);
		}
	}
}
