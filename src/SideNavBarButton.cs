/*
 * Holds the appearance settings of one side navigation button: text alignment, font, height,
 * normal, hover and active colors with their gradient end colors, and the image URLs for the
 * expanded and collapsed states. Each setting is a plain field behind a property, with its default
 * set in the field initializer, and only Height checks its input. The attributes feed the
 * design-time property grid with a category, a description and a default value.
 * NotifyParentProperty makes an edit to a sub-property mark the owning control's property as
 * changed.
 */
using System.Drawing;
using System.Drawing.Design;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using BraleTra;
using BraleTra.Design;

namespace BraleTra
{
  /// <summary>
  /// The TypeConverter attribute names the converter the designer uses when it shows or persists
  /// this object as a property of a control.
  /// </summary>
  [TypeConverter(typeof(ButtonConverter))]
	public class SideNavBarButton
	{
    /// <summary>
    /// Both image fields start as empty strings rather than null, so a button with no images set
    /// returns an empty string from ExpandedImage and CollapsedImage.
    /// </summary>
    private string collapsedimage = string.Empty;
    private string expandedimage = string.Empty;

    private Color backcolor = Color.White;
    /// <summary>
    /// Default end color of the background gradient that starts at backcolor; gds sets the
    /// direction in which the color runs from one to the other.
    /// </summary>
    private Color backcolorto = Color.FromArgb(214, 223, 247);
    private GradientDirection gds = GradientDirection.Horizontal;

    /// <summary>
    /// The hover background colors start as Color.Empty, which is also their declared default, so
    /// they read as unset until assigned.
    /// </summary>
    private Color CustomHoverColor = Color.Empty;
    private Color CustomHoverColorTo = Color.Empty; 
    /// <summary>
    /// Hover text color, used in place of forecolor while the mouse is over the button.
    /// </summary>
    private Color hoverforecolor = Color.FromArgb(66, 142, 255);

    /// <summary>
    /// All four active colors start at the same value as the default ForeColor, so an active button
    /// shows a solid fill with no visible gradient until one of them is changed.
    /// </summary>
    private Color CustomActiveColor = Color.FromArgb(30, 88, 199);
    private Color CustomActiveColorTo = Color.FromArgb(30, 88, 199);
    private Color CustomActiveHoverColor = Color.FromArgb(30, 88, 199);
    private Color CustomActiveHoverColorTo = Color.FromArgb(30, 88, 199);
    /// <summary>
    /// White text on the default active fill keeps the label readable against the darker active
    /// color.
    /// </summary>
    private Color activeforecolor = Color.White;

    /// <summary>
    /// This Style is kept only to supply a FontInfo for the Font property; nothing else in this
    /// class reads it.
    /// </summary>
    private Style MenuBtnStyle = new Style();

    private Color forecolor = Color.FromArgb(30, 88, 199);

    /// <summary>
    /// Button height, 25 by default; the Height setter keeps it at zero or above.
    /// </summary>
    private int h = 25;

    private TextAlignment ta = TextAlignment.Left;

    public SideNavBarButton() { }

    [DescriptionAttribute("The text alignment in the panel's button.")]
    [CategoryAttribute("Appearance")]
    [DefaultValue("Left")]
    [NotifyParentProperty(true)]
    public TextAlignment TextAlign
    {
      get
      {
        return ta;
      }
      set
      {
        ta = value;
      }
    }

    /// <summary>
    /// Font has no setter: callers change the returned FontInfo in place, and Content serialization
    /// makes the designer write out its sub-properties rather than one value.
    /// </summary>
    [DescriptionAttribute("The font used for text within the button.")]
    [CategoryAttribute("Appearance")]
    [NotifyParentProperty(true)]
    [DefaultValue(null)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public FontInfo Font
    {
      get
      {
        return MenuBtnStyle.Font;
      }
    }

    [DescriptionAttribute("The height of each button.")]
    [CategoryAttribute("Appearance")]
    [DefaultValue(25)]
    [NotifyParentProperty(true)]
    public int Height
    {
      get
      {
        return h;
      }
      set
      {
        // Negative heights are clamped to zero rather than rejected, so setting -5 stores 0 while
        // setting 40 stores 40.
        if (value >= 0)
          h = value;
        else h = 0;
      }
    }

    [DescriptionAttribute("Background color of the button.")]
    [CategoryAttribute("Appearance")]
    [DefaultValue(typeof(Color), "Color.White")]
    [NotifyParentProperty(true)]
    public Color BackColor
    {
      get
      {
        return backcolor;
      }
      set
      {
        backcolor = value;
      }
    }

    [DescriptionAttribute("The background color to which the button is transitioned.")]
    [CategoryAttribute("Appearance")]
    [DefaultValue(typeof(Color), "Color.FromArgb(214, 223, 247)")]
    [NotifyParentProperty(true)]
    public Color BackColorTo
    {
      get
      {
        return backcolorto;
      }
      set
      {
        backcolorto = value;
      }
    }

    [DescriptionAttribute("Color of the text within the button.")]
    [CategoryAttribute("Appearance")]
    [DefaultValue(typeof(Color), "Color.FromArgb(30, 88, 199)")]
    [NotifyParentProperty(true)]
    public Color ForeColor
    {
      get
      {
        return forecolor;
      }
      set
      {
        forecolor = value;
      }
    }

    /// <summary>
    /// One direction serves the background, hover and active color pairs alike; they cannot run in
    /// different directions.
    /// </summary>
    [DescriptionAttribute("The gradient direction of the button's ActiveColor, BackColor, and HoverColor.")]
    [CategoryAttribute("Appearance")]
    [DefaultValue(GradientDirection.Horizontal)]
    [NotifyParentProperty(true)]
    public GradientDirection GradientDirection
    {
      get
      {
        return gds;
      }
      set
      {
        gds = value;
      }
    }

    [DescriptionAttribute("The background color of the button when hovered over by the mouse.")]
    [CategoryAttribute("Appearance")]
    [DefaultValue(typeof(Color), "Color.Empty")]
    [NotifyParentProperty(true)]
    public Color HoverColor
    {
      get
      {
        return CustomHoverColor;
      }
      set
      {
        CustomHoverColor = value;
      }
    }

    [DescriptionAttribute("The background color to which the button is transitioned when hovered over by the mouse.")]
    [CategoryAttribute("Appearance")]
    [DefaultValue(typeof(Color), "Color.Empty")]
    [NotifyParentProperty(true)]
    public Color HoverColorTo
    {
      get
      {
        return CustomHoverColorTo;
      }
      set
      {
        CustomHoverColorTo = value;
      }
    }

    [DescriptionAttribute("The text color of the button when hovered over by the mouse.")]
    [CategoryAttribute("Appearance")]
    [DefaultValue(typeof(Color), "Color.FromArgb(66, 142, 255)")]
    [NotifyParentProperty(true)]
    public Color HoverForeColor
    {
      get
      {
        return hoverforecolor;
      }
      set
      {
        hoverforecolor = value;
      }
    }

    /// <summary>
    /// ActiveColor and ActiveColorTo form the gradient pair for the active panel's button, in the
    /// same way BackColor and BackColorTo do for the normal state.
    /// </summary>
    [DescriptionAttribute("Background color of an active panel's button.")]
    [CategoryAttribute("Appearance")]
    [DefaultValue(typeof(Color), "Color.FromArgb(30, 88, 199)")]
    [NotifyParentProperty(true)]
    public Color ActiveColor
    {
      get
      {
        return CustomActiveColor;
      }
      set
      {
        CustomActiveColor = value;
      }
    }

    [DescriptionAttribute("The background color to which the active panel's button is transitioned.")]
    [CategoryAttribute("Appearance")]
    [DefaultValue(typeof(Color), "Color.FromArgb(30, 88, 199)")]
    [NotifyParentProperty(true)]
    public Color ActiveColorTo
    {
      get
      {
        return CustomActiveColorTo;
      }
      set
      {
        CustomActiveColorTo = value;
      }
    }

    [DescriptionAttribute("The background color of the active panel's button when hovered over by the mouse.")]
    [CategoryAttribute("Appearance")]
    [DefaultValue(typeof(Color), "Color.FromArgb(30, 88, 199)")]
    [NotifyParentProperty(true)]
    public Color ActiveHoverColor
    {
      get
      {
        return CustomActiveHoverColor;
      }
      set
      {
        CustomActiveHoverColor = value;
      }
    }

    [DescriptionAttribute("When hovered over by the mouse, the background color to which the active panel's button is transitioned.")]
    [CategoryAttribute("Appearance")]
    [DefaultValue(typeof(Color), "Color.FromArgb(30, 88, 199)")]
    [NotifyParentProperty(true)]
    public Color ActiveHoverColorTo
    {
      get
      {
        return CustomActiveHoverColorTo;
      }
      set
      {
        CustomActiveHoverColorTo = value;
      }
    }

    [DescriptionAttribute("The text color of the active button.")]
    [CategoryAttribute("Appearance")]
    [DefaultValue(typeof(Color), "Color.White")]
    [NotifyParentProperty(true)]
    public Color ActiveForeColor
    {
      get
      {
        return activeforecolor;
      }
      set
      {
        activeforecolor = value;
      }
    }

    /// <summary>
    /// ImageUrlEditor gives the property grid a URL picker for this string; the value is stored as
    /// given.
    /// </summary>
    [DescriptionAttribute("The image displayed when an item is expanded.")]
    [CategoryAttribute("Appearance")]
    [DefaultValue("")]
    [NotifyParentProperty(true)]
    [Editor(typeof(ImageUrlEditor), typeof(UITypeEditor))]
    public string ExpandedImage
    {
      get
      {
        return expandedimage;
      }
      set
      {
        expandedimage = value;
      }
    }

    [DescriptionAttribute("The image displayed when an item is collapsed.")]
    [CategoryAttribute("Appearance")]
    [DefaultValue("")]
    [NotifyParentProperty(true)]
    [Editor(typeof(ImageUrlEditor), typeof(UITypeEditor))]
    public string CollapsedImage
    {
      get
      {
        return collapsedimage;
      }
      set
      {
        collapsedimage = value;
      }
    }

	}
}
