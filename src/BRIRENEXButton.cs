using System;
using System.ComponentModel;
using System.Drawing;

namespace BraleTra
{
	/// <summary>
	/// The button that opens ColorPicker's palette: its caption, its height in pixels (the preview
	/// gets the rest of the control's height) and its background colour.
	/// </summary>
	[TypeConverter(typeof(BRIRENEXButtonConverter))]
	public class BRIRENEXButton
	{
		private string caption = "Pick color";
		private int height = 20;
		private Color color = Color.LightGray;

		[NotifyParentProperty(true)]
		public string Caption { get { return caption; } set { caption = value; } }

		[NotifyParentProperty(true)]
		public int Height { get { return height; } set { height = value; } }

		[NotifyParentProperty(true)]
		public Color Color { get { return color; } set { color = value; } }

		/// <summary>
		/// Copies the parsed values into this instance. An empty string leaves them unchanged.
		/// </summary>
		public void LoadFromString(string value)
		{
			if (value.Length != 0)
			{
				BRIRENEXButton b = (BRIRENEXButton)TypeDescriptor.GetConverter(typeof(BRIRENEXButton)).ConvertFromInvariantString(value);
				caption = b.Caption;
				height = b.Height;
				color = b.Color;
			}
		}

		public string SaveToString()
		{
			return TypeDescriptor.GetConverter(typeof(BRIRENEXButton)).ConvertToInvariantString(this);
		}
	}

	/// <summary>
	/// The string form is "Height|Color|Caption"; the caption comes last, so it keeps
	/// any '|' of its own.
	/// </summary>
	internal class BRIRENEXButtonConverter : ExpandableObjectConverter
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
				string s = (string)value;
				string[] v = s.Split(new char[] { '|' }, 3);
				if (v.Length == 3)
				{
					BRIRENEXButton b = new BRIRENEXButton();
					b.Height = int.Parse(v[0]);
					b.Color = (Color)TypeDescriptor.GetConverter(typeof(Color)).ConvertFromInvariantString(v[1]);
					b.Caption = v[2];
					return b;
				}
				throw new ArgumentException("Can not convert '" + s + "' to type BRIRENEXButton");
			}
			return base.ConvertFrom(context, info, value);
		}

		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is BRIRENEXButton)
			{
				BRIRENEXButton b = (BRIRENEXButton)value;
				return b.Height + "|" + TypeDescriptor.GetConverter(typeof(Color)).ConvertToInvariantString(b.Color) + "|" + b.Caption;
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
}
