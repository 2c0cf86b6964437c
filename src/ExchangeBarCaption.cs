/*
 * Holds the look of a caption strip: a two-color gradient background and its direction, font, text
 * color, height, text, visibility, and whether dragging through the caption is allowed. Each
 * property reads or writes a private field, and the field's initializer supplies the starting
 * value. No setter checks its input. NotifyParentProperty on each property makes the designer
 * treat an edit here as a change to the owning object's property.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraleTra.Design;

namespace BraleTra
{
	[TypeConverter(typeof(CaptionConverter))]
	public class ExchangeBarCaption
		{

		bool AllowDragMember = true;
		Color BackColorMember = Color.LightSkyBlue;
		Color BackColorToMember = Color.DodgerBlue;
		/// <summary>
		/// Style instance kept only for its FontInfo, which the Font property exposes; nothing else
		/// reads this field.
		/// </summary>
		Style FontMember = new Style();
		Color ForeColorMember = Color.Black;
		GradientDirection GradientDirectionMember = GradientDirection.Vertical;
		/// <summary>
		/// Starting height is 20; the Height setter stores any int, including zero or negatives,
		/// unchanged.
		/// </summary>
		int HeightMember = 20;
		/// <summary>
		/// Text starts empty rather than null, but the setter does not stop null being stored
		/// later.
		/// </summary>
		string TextMember = string.Empty;
		bool VisibleMember = true;

		[
		DefaultValue(true),
		Category("Behavior"),
		Description("Enable/disable dragging via Caption."),
		NotifyParentProperty(true)
		]
		public bool AllowDrag 
		{
			get 
			{
				return AllowDragMember;
			}
			set 
			{
				AllowDragMember = value;
			}
		}
		[
		DefaultValue(typeof(Color), "LightSkyBlue"),
		Description("Background color of the Caption."),
		TypeConverter(typeof(WebColorConverter)),
		Category("Appearance"),
		NotifyParentProperty(true)
		]
		public Color BackColor 
		{
			get 
			{
				return BackColorMember;
			}
			set 
			{
				BackColorMember = value;
			}
		}

		[
		DefaultValue(typeof(Color), "DodgerBlue"),
		Category("Appearance"),
		Description("The background color to which the Caption is transitioned."),
		TypeConverter(typeof(WebColorConverter)),
		NotifyParentProperty(true)
		]
		public Color BackColorTo 
		{
			get 
			{
				return BackColorToMember;
			}
			set 
			{
				BackColorToMember = value;
			}
		}

		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Description("The font used for text within the Caption."),
		NotifyParentProperty(true),
		Category("Appearance"),
		DefaultValue((string)(null))
		]
		public FontInfo Font 
		{
			// There is no setter, so callers change the font through the returned FontInfo's own
			// properties, and the designer serializes those sub-properties as content instead of
			// replacing the object.
			get 
			{
				return this.FontMember.Font;
			}
		}

		[
		DefaultValue("Color.Black"),
		Category("Appearance"),
		Description("Set the font color of the Caption."),
		NotifyParentProperty(true)
		]
		public Color ForeColor 
		{
			get 
			{
				return ForeColorMember;
			}
			set 
			{
				ForeColorMember = value;
			}
		}

		[
		DefaultValue(GradientDirection.Vertical),
		Description("The gradient direction of the Caption's BackColor."),
		Category("Appearance"),
		NotifyParentProperty(true)
		]
		public GradientDirection GradientDirection 
		{
			get 
			{ 
				return GradientDirectionMember; 
			}
			set 
			{ 
				GradientDirectionMember = value; 
			}
		}

		[
		DefaultValue("20"),
		Category("Appearance"),
		NotifyParentProperty(true),
		Description("Set the Height of the Caption.")
		]
		public int Height 
		{
			get 
			{ 
				return HeightMember; 
			}
			set 
			{ 
				HeightMember = value; 
			}
		}

		[
		DefaultValue(""),
		Category("Appearance"),
		Description("Set the text of the Caption."),
		NotifyParentProperty(true)
		]
		public string Text 
		{
			get 
			{
				return TextMember;
			}
			set 
			{
				TextMember = value;
			}
		}

		[
		DefaultValue(true),
		Category("Appearance"),
		Description("Display/hide the Caption."),
		NotifyParentProperty(true)
		]
		public bool Visible 
		{
			get 
			{
				return VisibleMember;
			}
			set 
			{
				VisibleMember = value;
			}
		}
	}

}
