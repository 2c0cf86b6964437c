/*
 * Holds the divider's appearance: a two-color background gradient and its direction, defaulting to
 * WhiteSmoke to Silver, vertical. Each property is a plain accessor over its field with no
 * validation. Each DefaultValue matches its initializer, so the designer persists only changed
 * values. NotifyParentProperty makes an edit mark the owning property as changed.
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
	///  Summary description for ExchangeBarDivider
	/// </summary>

	[TypeConverter(typeof(BraleTra.Design.DividerConverter))]
	public class ExchangeBarDivider
	{
		/// <summary>
		/// Start of the gradient; _BackColorTo is its end color.
		/// </summary>
		private Color _BackColor                        = System.Drawing.Color.WhiteSmoke;
		private Color _BackColorTo                      = System.Drawing.Color.Silver;
		/// <summary>
		/// Direction of the BackColor-to-BackColorTo blend; any enum value is accepted.
		/// </summary>
		private GradientDirection _GradientDirection    = BraleTra.GradientDirection.Vertical;

		/// <summary>
		/// Divider Initial Gradient Color
		/// </summary>
		[NotifyParentProperty(true)]
		[Category("Appearance")]
		[DefaultValue(typeof(Color),"WhiteSmoke")]
		[Description("Background color of the divider.")]
		[TypeConverter(typeof(WebColorConverter))]
		public Color BackColor
		{
			get {return _BackColor;}
			set {_BackColor = value;}
		}

		/// <summary>
		/// Divider Initial Gradient Color To
		/// </summary>
		[NotifyParentProperty(true)]
		[Category("Appearance")]
		[DefaultValue(typeof(Color),"Silver")]
		[Description("The background color to which the divider is transitioned.")]
		[TypeConverter(typeof(WebColorConverter))]
		public Color BackColorTo
		{
			get {return _BackColorTo;}
			set {_BackColorTo = value;}
		}

		/// <summary>
		/// Gradient Direction
		/// </summary>
		[NotifyParentProperty(true)]
		[Category("Appearance")]
		[DefaultValue(BraleTra.GradientDirection.Vertical)]
		[Description("The gradient direction of the divider's BackColor.")]
		public GradientDirection GradientDirection
		{
			get {return _GradientDirection;}
			set {_GradientDirection = value;}
		}
	}
}
