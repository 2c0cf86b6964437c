/*
 * Appearance settings for a splitter bar: a gradient from BackColor to BackColorTo, a height in
 * pixels, and an image URL picked in the designer with ImageUrlEditor. Each property is a plain
 * field accessor, and the field initializers match the DefaultValue attributes, so the designer
 * treats untouched values as defaults.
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
	[
	TypeConverter(typeof(SplitterConverter))
	]
	public class ExchangeBarSplitter
		{
	Color BackColorMember = Color.SkyBlue;
	Color BackColorToMember = Color.SlateGray;
	/// <summary>
	/// Height starts at 5; the setter stores zero or negative values unchanged.
	/// </summary>
	int HeightMember = 5;
	/// <summary>
	/// Image starts as an empty string, and the setter keeps whatever string it is given.
	/// </summary>
	string ImageMember = string.Empty;

	[
	DefaultValue(typeof(Color),"SkyBlue"),
	NotifyParentProperty(true),
	Category("Appearance"),
	TypeConverter(typeof(WebColorConverter)),
	Description("Background color of the splitter.")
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
	DefaultValue(typeof(Color),"SlateGray"),
	NotifyParentProperty(true),
	Category("Appearance"),
	TypeConverter(typeof(WebColorConverter)),
	Description("The color to which the splitter's background is transitioned.")
	]
	public Color BackColorTo 
	{
		get 
		{
			return this.BackColorToMember;
		}
		set 
		{
			BackColorToMember = value;
		}
	}

	[
	DefaultValue(5),
	NotifyParentProperty(true),
	Category("Appearance"),
	Description("The height of the splitter in pixels.")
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
	NotifyParentProperty(true),
	Category("Appearance"),
	Description("The image to be displayed in the splitter."),
	EditorAttribute(typeof(ImageUrlEditor), typeof(UITypeEditor))
	]
	public string Image 
	{
		get 
		{
			return this.ImageMember;
		}
		set 
		{
			this.ImageMember = value;
		}
	}
	}
}
