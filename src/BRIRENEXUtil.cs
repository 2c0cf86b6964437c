using System.Drawing;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace BraleTra
{
	/// <summary>
	/// Turns a control's font and style into CSS text, each declaration closed by ';', for the
	/// inline styles and script arguments the controls write, finds the client ids of the
	/// buttons the list links name and reads the items they post.
	/// </summary>
	public class BRIRENEXUtil
	{
		public string FontToString(FontInfo font, Color color)
		{
			string s = "";
			if (font.Names.Length > 0) s += "font-family:" + string.Join(",", font.Names) + ";";
			if (!font.Size.IsEmpty) s += "font-size:" + font.Size.ToString() + ";";
			if (font.Bold) s += "font-weight:bold;";
			if (font.Italic) s += "font-style:italic;";
			if (font.Underline || font.Strikeout || font.Overline)
				s += "text-decoration:" + (font.Underline ? "underline " : "") + (font.Strikeout ? "line-through " : "") + (font.Overline ? "overline" : "") + ";";
			if (!color.IsEmpty) s += "color:" + ColorTranslator.ToHtml(color) + ";";
			return s;
		}

		public string StyleToString(Style style)
		{
			string s = FontToString(style.Font, style.ForeColor);
			if (!style.BackColor.IsEmpty) s += "background-color:" + ColorTranslator.ToHtml(style.BackColor) + ";";
			if (!style.BorderColor.IsEmpty) s += "border-color:" + ColorTranslator.ToHtml(style.BorderColor) + ";";
			if (style.BorderStyle != BorderStyle.NotSet) s += "border-style:" + style.BorderStyle.ToString().ToLower() + ";";
			if (!style.BorderWidth.IsEmpty) s += "border-width:" + style.BorderWidth.ToString() + ";";
			return s;
		}

		/// <summary>
		/// A button id names a control of the owner's naming container, or else an element of the page.
		/// </summary>
		public static string ButtonId(Control owner, string id)
		{
			Control c = owner.NamingContainer.FindControl(id);
			return c == null ? id : c.ClientID;
		}

		/// <summary>
		/// A list link posts each item as its URI-encoded text and value joined by ','.
		/// </summary>
		public static ListItem ParseItem(string s)
		{
			int i = s.IndexOf(',');
			if (i < 0)
				return new ListItem(System.Uri.UnescapeDataString(s));
			return new ListItem(System.Uri.UnescapeDataString(s.Substring(0, i)), System.Uri.UnescapeDataString(s.Substring(i + 1)));
		}
	}
}
