/*
 * Lets a designer's type-descriptor machinery turn a string into a ClientEventsDateSel, and, as an
 * ExpandableObjectConverter, shows that object's properties as expandable sub-items.
 */
namespace BraleTra 
{
using System;
using System.Web.UI;
using System.Globalization;
using System.ComponentModel; 
using System.Resources;

	class ClientEventsDateSelConverter : ExpandableObjectConverter
	{
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type t)
		{
			if (t == typeof(System.String))
				return true;

			return base.CanConvertFrom(context, t);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo info, object value)
		{
			// Any string, whatever its text, yields a new ClientEventsDateSel in its default
			// state; any exception inside the try is rethrown as an ArgumentException naming the
			// input.
			if (value is System.String)
				try
				{
					string strValue = (string)value;
					strValue.Split(Convert.ToChar('|'));

					return new ClientEventsDateSel();
				}
				catch	{ throw new ArgumentException("Can not convert '" + (string)value + "' to type ClientEventsDateSel"); }
			return base.ConvertFrom(context, info, value);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(System.String) && value is ClientEventsDateSel)
				{
				}

			// Conversion to string, like every other case, is left to the base converter.
			return base.ConvertTo(context, culture, value, destType);
		}		
	}
}
