/*
 * Holds the appearance settings for the bar's buttons: gradient start and end colors for the
 * normal, hover, active, active-hover and selected states, plus text color, font, gradient
 * direction and height. Each property is a field-backed accessor marked NotifyParentProperty, so
 * designer edits mark the owning property as changed. Each color and Height carries a DefaultValue
 * that matches its field initializer, so the designer persists only values that differ. Only
 * Height validates input. Font has no setter: its sub-properties are edited and persisted in place
 * through DesignerSerializationVisibility.Content.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Drawing;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using BraleTra.Design;
using System.Web;
using System.Web.SessionState;
using System.Web.Caching;

namespace BraleTra
{
	/// <summary>
	///  Summary description for ExchangBarButtons
	/// </summary>

	[TypeConverter(typeof(BraleTra.Design.ButtonConverter))]
	public class ExchangeBarButton
	{
		/// <summary>
		/// Leaves every setting at the field defaults below; nothing has to be assigned before the
		/// object is used.
		/// </summary>
		public ExchangeBarButton()
		{
		}

		/// <summary>
		/// Start color of the normal-state gradient; _BackColorTo is its end color.
		/// </summary>
		private Color _BackColor                       = System.Drawing.Color.SkyBlue;
		private Color _BackColorTo                     = System.Drawing.Color.SteelBlue;
		/// <summary>
		/// Shared by the gradients; the setter accepts any enum value.
		/// </summary>
		private GradientDirection _GradientDirection   = BraleTra.GradientDirection.Vertical;
		/// <summary>
		/// Hover-state gradient pair, used when the mouse is over a button that is not active.
		/// </summary>
		private Color _HoverColor                      = System.Drawing.Color.OldLace;
		private Color _HoverColorTo                    = System.Drawing.Color.Orange;
		/// <summary>
		/// Active-state gradient pair for the button of the active panel.
		/// </summary>
		private Color _ActiveColor                     = System.Drawing.Color.Gold;
		private Color _ActiveColorTo                   = System.Drawing.Color.Red;
		/// <summary>
		/// Gradient pair for the active panel's button while it is hovered.
		/// </summary>
		private Color _ActiveHoverColor                = System.Drawing.Color.Silver;
		private Color _ActiveHoverColorTo              = System.Drawing.Color.Red;
		/// <summary>
		/// Gradient pair for a selected button.
		/// </summary>
		private Color _SelectColor                     = System.Drawing.Color.LightSkyBlue;
		private Color _SelectColorTo                   = System.Drawing.Color.DodgerBlue;
		/// <summary>
		/// The Style is kept only to supply a FontInfo. The Font property returns that object, so
		/// font edits land in this Style.
		/// </summary>
		private Style _Font                            = new Style();
		private Color _ForeColor                       = System.Drawing.Color.Black;
		/// <summary>
		/// Default of 30; the Height setter keeps this non-negative.
		/// </summary>
		private int   _Height                           = 30;

		/// <summary>
		/// Button Initial Gradient Color
		/// </summary>
		[NotifyParentProperty(true)]
		[Category("Appearance")]
		[DefaultValue(typeof(Color),"SkyBlue")]
		[Description("Background color of the button.")]
		[TypeConverter(typeof(WebColorConverter))]
		public Color BackColor
		{
			get { return _BackColor;  }
			set { _BackColor = value; }
		}

		/// <summary>
		/// Button Initial Gradient Color To
		/// </summary>
		[NotifyParentProperty(true)]
		[Category("Appearance")]
		[DefaultValue(typeof(Color),"SteelBlue")]
		[Description("The background color to which the button is transitioned.")]
		[TypeConverter(typeof(WebColorConverter))]
		public Color BackColorTo
		{
			get {return _BackColorTo;}
			set {_BackColorTo = value;}
		}

		/// <summary>
		/// ForeColor of Button Font
		/// </summary>
		[NotifyParentProperty(true)]
		[Category("Appearance")]
		[DefaultValue(typeof(Color),"Black")]
		[Description("Color of the text within the button.")]
		[TypeConverter(typeof(WebColorConverter))]
		public Color ForeColor
		{
			get {return _ForeColor;}
			set {_ForeColor = value;}
		}

		/// <summary>
		/// Gradient Direction
		/// </summary>
		[NotifyParentProperty(true)]
		[Category("Appearance")]
		[DefaultValue(BraleTra.GradientDirection.Vertical)]
		[Description("The gradient direction of the button's ActiveColor, BackColor, and HoverColor.")]
		public GradientDirection GradientDirection
		{
			get {return _GradientDirection;}
			set {_GradientDirection = value;}
		}

		/// <summary>
		/// Hover Color
		/// </summary>
		[NotifyParentProperty(true)]
		[Category("Appearance")]
		[DefaultValue(typeof(Color),"OldLace")]
		[Description("The background color of the button when hovered over by the mouse.")]
		[TypeConverter(typeof(WebColorConverter))]
		public Color HoverColor
		{
			get {return _HoverColor;}
			set {_HoverColor = value;}
		}

		/// <summary>
		/// Hover Color To 
		/// </summary>
		[NotifyParentProperty(true)]
		[Category("Appearance")]
		[DefaultValue(typeof(Color),"Orange")]
		[Description("The background color to which the button is transitioned when hovered over by the mouse.")]
		[TypeConverter(typeof(WebColorConverter))]
		public Color HoverColorTo
		{
			get {return _HoverColorTo;}
			set {_HoverColorTo = value;}
		}

		/// <summary>
		/// Active Panel Initial Fill Color
		/// </summary>
		[NotifyParentProperty(true)]
		[Category("Appearance")]
		[DefaultValue(typeof(Color),"Gold")]
		[Description("Background color of an active panel's button.")]
		[TypeConverter(typeof(WebColorConverter))]
		public Color ActiveColor
		{
			get {return _ActiveColor;}
			set {_ActiveColor = value;}
		}

		/// <summary>
		/// Active Panel Fill Color - Ending Gradient
		/// </summary>
		[NotifyParentProperty(true)]
		[Category("Appearance")]
		[DefaultValue(typeof(Color),"Red")]
		[Description("The background color to which the active panel's button is transitioned.")]
		[TypeConverter(typeof(WebColorConverter))]
		public Color ActiveColorTo
		{
			get {return _ActiveColorTo;}
			set {_ActiveColorTo = value;}
		}

		/// <summary>
		/// Active Panel on Hover Gradient Color
		/// </summary>
		[NotifyParentProperty(true)]
		[Category("Appearance")]
		[DefaultValue(typeof(Color),"Silver")]
		[Description("The background color of the active panel's button when hovered over by the mouse.")]
		[TypeConverter(typeof(WebColorConverter))]
		public Color ActiveHoverColor
		{
			get {return _ActiveHoverColor;}
			set {_ActiveHoverColor = value;}
		}

		/// <summary>
		/// Active Panel on Hover Gradient Color To
		/// </summary>
		[NotifyParentProperty(true)]
		[Category("Appearance")]
		[DefaultValue(typeof(Color),"Red")]
		[Description("When hovered over by the mouse, the background color to which the active panel's button is transitioned.")]
		[TypeConverter(typeof(WebColorConverter))]
		public Color ActiveHoverColorTo
		{
			get {return _ActiveHoverColorTo;}
			set {_ActiveHoverColorTo = value;}
		}

		/// <summary>
		/// Selected Button Gradient Color 
		/// </summary>
		[NotifyParentProperty(true)]
		[Category("Appearance")]
		[DefaultValue(typeof(Color),"LightSkyBlue")]
		[Description("Background color of the button when it is selected.")]
		[TypeConverter(typeof(WebColorConverter))]
		public Color SelectColor
		{
			get {return _SelectColor;}
			set {_SelectColor = value;}
		}

		/// <summary>
		/// Selected Button Gradient Color To
		/// </summary>
		[NotifyParentProperty(true)]
		[Category("Appearance")]
		[DefaultValue(typeof(Color),"DodgerBlue")]
		[Description("Set the Selected Button Gradient Color.")]
		[TypeConverter(typeof(WebColorConverter))]
		public Color SelectColorTo
		{
			get {return _SelectColorTo;}
			set {_SelectColorTo = value;}
		}

		/// <summary>
		/// Height of Buttons
		/// </summary>
		[NotifyParentProperty(true)]
		[Category("Appearance")]
		[DefaultValue(30)]
		[Description("The height of each button.")]
		public int Height
		{
			get
			{
				return _Height;
			}
			set
			{
				// Negative input is clamped rather than rejected: setting -5 stores 0, setting 40
				// stores 40, and 0 itself is allowed.
				if(value < 0 ) 
				{				
					_Height = 0;
				}
				else
				{
					_Height = value;
				}
			}
		}
		
		/// <summary>
		/// Style of Button Font
		/// </summary>
		[NotifyParentProperty(true)]
		[Category("Appearance")]
		[DefaultValue(null)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Description("The font used for text within the button.")]
		public FontInfo Font
		{
			get
			{
				// With no setter, callers and the designer change the returned FontInfo's members
				// directly instead of replacing it.
				return _Font.Font;
			}
		}
	}	
}
