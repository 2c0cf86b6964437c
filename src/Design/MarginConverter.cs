/*
 * Converts a Margin to and from a single string of four integers ordered Top, Right, Bottom, Left.
 * ConvertTo formats each side with the int converter and joins them with the culture's list
 * separator plus a space. ConvertFrom splits on the first character of that separator and parses
 * the tokens in the same order, so the two methods round-trip within one culture.
 */
namespace BraleTra.Design
{
	using System;
	using System.ComponentModel;
	using System.Globalization;

	/// <summary>
	/// Converts string data to Margin.
	/// </summary>
	public class MarginConverter : ExpandableObjectConverter
	{
		// Methods

		/// <summary>
		/// Converts given value to type Margin (string).
		/// </summary>
		/// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
		/// <param name="culture">A CultureInfo that specifies the culture to represent the margin.</param>
		/// <param name="value">The Object to convert.</param>
		/// <returns>The converted object.</returns>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, System.Type destinationType)
		{
			if(culture == null)
				culture = CultureInfo.CurrentCulture;

			if( value == null )
			{
				return string.Empty;
			}

			// A null value is handled above this check, so it yields an empty string whatever the
			// destination type; for a string destination, a non-null value must be a Margin or the
			// cast below throws.
			if (destinationType != typeof(string))
			{
				return base.ConvertTo(context, culture, value, destinationType);
			}

			Margin margin = (Margin)value;
			// With a list separator of "," a margin of 1, 2, 3, 4 becomes "1, 2, 3, 4".
			string separator = culture.TextInfo.ListSeparator + " ";
			TypeConverter converter = TypeDescriptor.GetConverter(typeof(int));
			return converter.ConvertToString(context, culture, margin.Top) +
				separator + converter.ConvertToString(context, culture, margin.Right) +
				separator + converter.ConvertToString(context, culture, margin.Bottom) +
				separator + converter.ConvertToString(context, culture, margin.Left);
		}

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, Object value)
		{
			if(culture == null)
				culture = CultureInfo.CurrentCulture;

			if( value == null )
			{
				return new Margin();
			}

			if (!(value is string)) 
			{
				return base.ConvertFrom(context, culture, value);
			}

			string valueString = (string)value;
			if(valueString.Length == 0)
			{
				// An empty string gives null, while a null value gives a zeroed Margin.
				return null;
			}
			
			// Only the first separator character is used for splitting, so the space added by
			// ConvertTo remains on each token and is left for the int converter to handle.
			char separatorChar = culture.TextInfo.ListSeparator[0];
			string[] tokens = valueString.Split(new char[] {separatorChar});
			TypeConverter converter = TypeDescriptor.GetConverter(typeof(int));
			
			int[] margins = new int[4];
			Margin margin = new Margin();
			for (int i=0; i<=3; i++)
			{
				if (i < tokens.Length)
				{
					margins[i] = (int)converter.ConvertFromString(context, culture, tokens[i]);
				}
				else
				{
					// -1 marks a side with no token; any tokens past the fourth are ignored.
					margins[i] = -1;
				}
			}

			// A parsed -1 is indistinguishable from a missing token and leaves that side at zero,
			// while other negative values reach the setters and throw. For example, "5;8" with ";"
			// sets Top 5 and Right 8, and Bottom and Left stay 0.
			if( margins[0] != -1 )
			{
				margin.Top = margins[0];
			}
			
			if( margins[1] != -1 )	
			{
				margin.Right = margins[1];
			}
			if( margins[2] != -1 )
			{
				margin.Bottom = margins[2];
			}
			if( margins[3] != -1 )
			{
				margin.Left = margins[3];
			}

			return margin;
		}
	}
}
