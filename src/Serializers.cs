using System.Drawing;
using System.Globalization;
using System.Runtime.Serialization;
using System.Web.UI.WebControls;

namespace BraleTra
{
	/// <summary>
	/// Reads back a colour that GetObjectData stored as Color.Name: a known colour's name
	/// ("Control"), eight hex digits of ARGB ("ff336699"), or "0" for Color.Empty.
	/// </summary>
	internal class ColorSerializer
	{
		public static Color Deserialize(SerializationInfo info, string key)
		{
			string name = info.GetString(key);
			int argb;
			if (name == null || name == "0" || name == "") return Color.Empty;
			if (name.Length == 8 && int.TryParse(name, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out argb))
				return Color.FromArgb(argb);
			return Color.FromName(name);
		}
	}

	/// <summary>
	/// Stores a Style's font under keys that start with the given prefix, and reads it back into
	/// an existing Style.
	/// </summary>
	internal class FontSerializer
	{
		public static void Serialize(SerializationInfo info, Style style, string prefix)
		{
			FontInfo f = style.Font;
			info.AddValue(prefix + "Names", string.Join(",", f.Names));
			info.AddValue(prefix + "Size", f.Size.ToString(CultureInfo.InvariantCulture));
			info.AddValue(prefix + "Bold", f.Bold);
			info.AddValue(prefix + "Italic", f.Italic);
			info.AddValue(prefix + "Underline", f.Underline);
			info.AddValue(prefix + "Strikeout", f.Strikeout);
			info.AddValue(prefix + "Overline", f.Overline);
		}

		public static void Deserialize(SerializationInfo info, Style style, string prefix)
		{
			FontInfo f = style.Font;
			string names = info.GetString(prefix + "Names");
			f.Names = names == "" ? new string[0] : names.Split(',');
			f.Size = FontUnit.Parse(info.GetString(prefix + "Size"), CultureInfo.InvariantCulture);
			f.Bold = info.GetBoolean(prefix + "Bold");
			f.Italic = info.GetBoolean(prefix + "Italic");
			f.Underline = info.GetBoolean(prefix + "Underline");
			f.Strikeout = info.GetBoolean(prefix + "Strikeout");
			f.Overline = info.GetBoolean(prefix + "Overline");
		}
	}

	/// <summary>
	/// Tells whether GetObjectData stored a key, so data saved before the key was added still reads.
	/// </summary>
	internal class SerializationEntries
	{
		public static bool Has(SerializationInfo info, string name)
		{
			foreach (SerializationEntry entry in info)
				if (entry.Name == name) return true;
			return false;
		}
	}
}
