/*
 * Stores ColorPicker's sixteen-colour palette in a single array and exposes each slot as Color1 to
 * Color16. ColorsConverter turns the whole array into one '|'-separated string and back.
 * SaveToString and LoadFromString go through the registered type converter, so a palette
 * round-trips as text. Loading parses into a temporary Colors and copies its array into this one,
 * instead of replacing the object.
 */
using System;
using System.ComponentModel;
using System.Drawing;

namespace BraleTra
{
	/// <summary>
	/// The sixteen colours of ColorPicker's 4x4 palette, Color1 at the top left, row by row.
	/// </summary>
	[TypeConverter(typeof(ColorsConverter))]
	public class Colors
	{
		/// <summary>
		/// Index i backs property Color(i+1). With four colours to a row, slots 0 to 3 form the top
		/// row, so Color5 (index 4) starts the second row as Green.
		/// </summary>
		private Color[] c = { Color.Black, Color.Gray, Color.Maroon, Color.Red, Color.Green, Color.Lime, Color.Olive, Color.Yellow,
			Color.Navy, Color.Blue, Color.Purple, Color.Fuchsia, Color.Teal, Color.Aqua, Color.Silver, Color.White };

		[NotifyParentProperty(true)] public Color Color1 { get { return c[0]; } set { c[0] = value; } }
		[NotifyParentProperty(true)] public Color Color2 { get { return c[1]; } set { c[1] = value; } }
		[NotifyParentProperty(true)] public Color Color3 { get { return c[2]; } set { c[2] = value; } }
		[NotifyParentProperty(true)] public Color Color4 { get { return c[3]; } set { c[3] = value; } }
		[NotifyParentProperty(true)] public Color Color5 { get { return c[4]; } set { c[4] = value; } }
		[NotifyParentProperty(true)] public Color Color6 { get { return c[5]; } set { c[5] = value; } }
		[NotifyParentProperty(true)] public Color Color7 { get { return c[6]; } set { c[6] = value; } }
		[NotifyParentProperty(true)] public Color Color8 { get { return c[7]; } set { c[7] = value; } }
		[NotifyParentProperty(true)] public Color Color9 { get { return c[8]; } set { c[8] = value; } }
		[NotifyParentProperty(true)] public Color Color10 { get { return c[9]; } set { c[9] = value; } }
		[NotifyParentProperty(true)] public Color Color11 { get { return c[10]; } set { c[10] = value; } }
		[NotifyParentProperty(true)] public Color Color12 { get { return c[11]; } set { c[11] = value; } }
		[NotifyParentProperty(true)] public Color Color13 { get { return c[12]; } set { c[12] = value; } }
		[NotifyParentProperty(true)] public Color Color14 { get { return c[13]; } set { c[13] = value; } }
		[NotifyParentProperty(true)] public Color Color15 { get { return c[14]; } set { c[14] = value; } }
		[NotifyParentProperty(true)] public Color Color16 { get { return c[15]; } set { c[15] = value; } }

		/// <summary>
		/// Copies the parsed colours into this instance, so the control's reference stays valid.
		/// An empty string leaves the palette unchanged.
		/// </summary>
		public void LoadFromString(string value)
		{
			// value must not be null, since its Length is read first. A string without exactly
			// sixteen parts makes the converter throw and leaves the palette untouched, because
			// the copy only happens after a full parse.
			if (value.Length != 0)
				((Colors)TypeDescriptor.GetConverter(typeof(Colors)).ConvertFromInvariantString(value)).c.CopyTo(c, 0);
		}

		public string SaveToString()
		{
			return TypeDescriptor.GetConverter(typeof(Colors)).ConvertToInvariantString(this);
		}

		/// <summary>
		/// Returns the live array, not a copy, so the converter can fill a new palette by writing
		/// straight into its slots.
		/// </summary>
		internal Color[] All { get { return c; } }
	}

	/// <summary>
	/// Turns the palette into its sixteen colours separated by '|', each in the invariant text of
	/// the Color converter, and back.
	/// </summary>
	internal class ColorsConverter : ExpandableObjectConverter
	{
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type t)
		{
			if (t == typeof(string))
				return true;
			return base.CanConvertFrom(context, t);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo info, object value)
		{
			if (value is string)
			{
				string[] v = ((string)value).Split('|');
				// Only exactly sixteen parts are accepted. A string with fifteen or seventeen
				// parts, or any colour text the Color converter rejects, ends in an exception.
				if (v.Length == 16)
				{
					Colors cs = new Colors();
					for (int i = 0; i < 16; i++)
						cs.All[i] = (Color)TypeDescriptor.GetConverter(typeof(Color)).ConvertFromInvariantString(v[i]);
					return cs;
				}
				throw new ArgumentException("Can not convert '" + (string)value + "' to type Colors");
			}
			return base.ConvertFrom(context, info, value);
		}

		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is Colors)
			{
				string[] v = new string[16];
				for (int i = 0; i < 16; i++)
					v[i] = TypeDescriptor.GetConverter(typeof(Color)).ConvertToInvariantString(((Colors)value).All[i]);
				// Writing reverses the parse: sixteen invariant colour texts in slot order, joined
				// by '|', so the default palette begins "Black|Gray|Maroon|".
				return string.Join("|", v);
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
}
