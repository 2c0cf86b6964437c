/*
 * Settings for a collapsed strip and the popup it opens. They cover closed and open gradient
 * colors and images, font, text color, position, strip size, what opens the popup, popup size and
 * border, slide animation and speed, and a nested ExchangeBarCaption. Every property is a plain
 * accessor over a private field, except two: SlideSpeed rejects values outside 1 to 100, and Font
 * is read-only. Starting values come from the field initializers. The DefaultValue attributes only
 * tell the designer which values count as defaults. Caption is persisted as an inner element of
 * the markup.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraleTra.Design;

namespace BraleTra
{
	[TypeConverter(typeof(SpaceSaverConverter))]
	public class ExchangeBarSpaceSaver
		{

		/// <summary>
		/// The Close colors below (SkyBlue to SteelBlue) and the Open colors (OldLace to Orange)
		/// are independent fields; by their descriptions, the Open set applies while the popup is
		/// visible.
		/// </summary>
		Color CloseBackColorMember = Color.SkyBlue;
		Color CloseBackColorToMember = Color.SteelBlue;
		Color OpenBackColorMember = Color.OldLace;
		Color OpenBackColorToMember = Color.Orange;
		/// <summary>
		/// Both images start empty, and neither setter checks the string it is given.
		/// </summary>
		string CloseImageMember = string.Empty;
		string OpenImageMember = string.Empty;
		
		/// <summary>
		/// Off and not expanded by default; nothing in this class changes either flag on its own.
		/// </summary>
		bool EnabledMember = false;
		bool ExpandedMember = false;
		/// <summary>
		/// Style held only to provide the FontInfo that the read-only Font property returns.
		/// </summary>
		Style FontMember = new Style();
		Color ForeColorMember = Color.Black;
		GradientDirection GradientDirectionMember = GradientDirection.Vertical;
		int HeightMember = 0;
		SpaceSaverPosition PositionMember = SpaceSaverPosition.LeftTop;
		/// <summary>
		/// The strip defaults to 20 wide and 0 high; neither the Width nor the Height setter checks
		/// its value.
		/// </summary>
		int WidthMember = 20;
		OpenTypes OpenTypeMember = OpenTypes.OpenOnMouseOver;
		/// <summary>
		/// Popup defaults are 400 high, 200 wide and a border width of 1 in black; like the strip
		/// size, these setters accept any value.
		/// </summary>
		int PopupHeightMember = 400;
		int PopupWidthMember = 200;
		int PopupBorderWidthMember = 1;
		Color PopupBorderColorMember = Color.Black;
		bool SlideAnimationMember = true;
		/// <summary>
		/// Field initializers bypass the SlideSpeed setter, so only later assignments are
		/// range-checked; the starting value of 5 lies inside the accepted range of 1 to 100.
		/// </summary>
		int SlideSpeedMember = 5;
		string TextMember = string.Empty;
		/// <summary>
		/// Each SpaceSaver owns a fresh caption; the Caption setter replaces it outright and stores
		/// null if given null.
		/// </summary>
		ExchangeBarCaption CaptionMember = new ExchangeBarCaption();


		[
		DefaultValue(typeof(Color), "SkyBlue"),
		Description("Background color of the SpaceSaver."),
        TypeConverter(typeof(WebColorConverter)),
		Category("Appearance"),
		NotifyParentProperty(true)
		]
		public Color CloseBackColor 
		{
			get 
			{
				return CloseBackColorMember;
			}
			set 
			{
				CloseBackColorMember = value;
			}
		}

		[
		DefaultValue(typeof(Color),"SteelBlue"),
		TypeConverter(typeof(WebColorConverter)),
		Description("The background color to which the SpaceSaver is transitioned."),
		Category("Appearance"),
		NotifyParentProperty(true)
		]
		public Color CloseBackColorTo 
		{
			get 
			{
				return CloseBackColorToMember;
			}
			set 
			{
				CloseBackColorToMember = value;
			}
		}

		[
		DefaultValue(""),
		Description("Set image used for the SpaceSaver."),
        Category("Appearance"),
		NotifyParentProperty(true)
		]
		public string CloseImage 
		{
			get 
			{
				return this.CloseImageMember;
			}
			set 
			{
				this.CloseImageMember = value;
			}
		}

		[
		DefaultValue(false),
		Description("Enable/disable the SpaceSaver."),
		Category("Appearance"),
		NotifyParentProperty(true)
		]
		public bool Enabled 
		{ 
			get 
			{
				return EnabledMember;
			}
			set 
			{
				EnabledMember = value;
			}		
		}

		/// <summary>
		/// This is a plain stored flag; no code here ties it to OpenType or Enabled.
		/// </summary>
		[
		Description("Indicates if the ExchangeBar is expanded or not."),
		DefaultValue(false),		
		Category("Appearance"),
		NotifyParentProperty(true)
		]
		public bool Expanded 
		{
			get 
			{
				return ExpandedMember; 
			}
			set 
			{
				ExpandedMember = value;
			}
		}
		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Description("The font used for text within the SpaceSaver."),
		NotifyParentPropertyAttribute(true),
		Category("Appearance"),
		DefaultValue((string)(null))
		]
		public FontInfo Font 
		{
			// Returns the live FontInfo of FontMember, so edits to its members change this
			// object's font; with no setter, the instance stays fixed.
			get 
			{
				return this.FontMember.Font;
			}
		}

		[
		DefaultValue("Color.Black"),
		NotifyParentProperty(true),
		Category("Appearance"),
		Description("Set the font color of the SpaceSaver.")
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
		Description("The gradient direction of the SpaceSaver's BackColor."),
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
		Description("Set the Height of the SpaceSaver."),
		DefaultValue("0"),
		Category("Appearance"),
		NotifyParentProperty(true)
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
		DefaultValue("20"),
		Category("Appearance"),
		Description("Set the Width of the SpaceSaver."),
		NotifyParentProperty(true)
		]
		public int Width 
		{
			get 
			{ 
				return WidthMember; 
			}
			set 
			{ 
				WidthMember = value; 
			}
		}

		[
		DefaultValue(typeof(Color), "OldLace"),
		TypeConverter(typeof(WebColorConverter)),
		Category("Appearance"),
		Description("Background color of the SpaceSaver when the popup is visible."),
		NotifyParentProperty(true)
		]
		public Color OpenBackColor 
		{
			get 
			{
				return OpenBackColorMember;
			}
			set 
			{
				OpenBackColorMember = value;
			}
		}

		[
		DefaultValue(typeof(Color), "Orange"),
        TypeConverter(typeof(WebColorConverter)),
		Category("Appearance"),
		Description("The background color to which the SpaceSaver is transitioned when the popup is visible."),
		NotifyParentProperty(true)
		]
		public Color OpenBackColorTo 
		{
			get 
			{
				return OpenBackColorToMember;
			}
			set 
			{
				OpenBackColorToMember = value;
			}
		}

		[
		DefaultValue(""),
		Category("Appearance"),
		Description("Set image used for the SpaceSaver when the popup is visible."),
		NotifyParentProperty(true)
		]
		public string OpenImage 
		{
			get 
			{
				return this.OpenImageMember;
			}
			set 
			{
				this.OpenImageMember = value;
			}
		}

		[
		DefaultValue(OpenTypes.OpenOnMouseOver),
		Category("Appearance"),
		Description("Set when the ExchangeBar should appear."),
		NotifyParentProperty(true)
		]
		public OpenTypes OpenType 
		{ 
			get 
			{ 
				return OpenTypeMember; 
			}
			set 
			{ 
				OpenTypeMember = value; 
			}
		}

		/// <summary>
		/// Default placement is SpaceSaverPosition.LeftTop, and the setter stores any value without
		/// checks.
		/// </summary>
		[
		Description("Set the position of the SpaceSaver."),
		DefaultValue(SpaceSaverPosition.LeftTop),
		Category("Appearance"),
		NotifyParentProperty(true)
		]
		public SpaceSaverPosition Position 
		{
			get 
			{
				return PositionMember;
			}
			set 
			{
				PositionMember = value;
			}
		}

		[
		Description("Set the Height of the ExchangeBar."),
		DefaultValue("400"),
		Category("Appearance"),
		NotifyParentProperty(true)
		]
		public int PopupHeight 
		{
			get 
			{
				return PopupHeightMember;
			}
			set 
			{
				PopupHeightMember = value;
			}
		}

		[
		Description("Set the Width of the ExchangeBar."),
		DefaultValue("200"),
		Category("Appearance"),
		NotifyParentProperty(true)
		]
		public int PopupWidth 
		{
			get 
			{
				return PopupWidthMember;
			}
			set 
			{
				PopupWidthMember = value;
			}
		}
		[
		Description("Set the BorderWidth of the ExchangeBar."),
		DefaultValue("1"),
		Category("Appearance"),
		NotifyParentProperty(true)
		]
		public int PopupBorderWidth 
		{
			get 
			{
				return PopupBorderWidthMember;
			}
			set 
			{
				PopupBorderWidthMember = value;
			}
		}

		/// <summary>
		/// Unlike the gradient colors, this property has no WebColorConverter attribute, so the
		/// designer falls back to the standard Color converter for it.
		/// </summary>
		[
		Description("Set the BorderColor of the ExchangeBar."),
		DefaultValue("Color.Black"),
		Category("Appearance"),
		NotifyParentProperty(true)
		]
		public Color PopupBorderColor 
		{
			get 
			{
				return PopupBorderColorMember;
			}
			set 
			{
				PopupBorderColorMember = value;
			}
		}

		/// <summary>
		/// Animation is on by default; SlideSpeed is stored separately and is range-checked even
		/// when animation is off.
		/// </summary>
		[
		Description("Enable/disable the SlideAnimation for the popup."),
		DefaultValue(true),
		Category("Appearance"),
		NotifyParentProperty(true)
		]
		public bool SlideAnimation 
		{
			get 
			{
				return SlideAnimationMember;
			}
			set 
			{
				SlideAnimationMember = value;
			}
		}

		[
		Description("Set the SlideAnimation speed."),
		DefaultValue(true),
		Category("Appearance"),
		NotifyParentProperty(true)
		]
		public int SlideSpeed 
		{
			get 
			{
				return this.SlideSpeedMember;
			}
			set 
			{
				// The value is checked before storing, so an out-of-range assignment leaves the
				// old speed in place.
				// Accepted range is 1 to 100 inclusive; for example 0 or 101 throws, while 1 and
				// 100 are kept.
				if ((value < 1) || (value > 100)) 
				{
					throw new ArgumentOutOfRangeException(("The value for the SlideSpeed property must be in the range of 1 to " + "100."));
				}
				this.SlideSpeedMember = value;
			}
		}

		[
		DefaultValue(""),
		Category("Appearance"),
		Description("Set the text of the SpaceSaver."),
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
		
		/// <summary>
		/// Persisted as a nested element in markup, so the caption's own settings appear as
		/// attributes of that element.
		/// </summary>
		[
		PersistenceMode(PersistenceMode.InnerProperty), 
		NotifyParentProperty(true),
		Category("Appearance"),
		Description("The properties of the Caption.")
		]
		public ExchangeBarCaption Caption 
		{
			get 
			{ 
				return CaptionMember; 
			}
			set 
			{ 
				CaptionMember = value; 
			}
		}
	}
}
