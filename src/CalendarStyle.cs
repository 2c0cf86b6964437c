/*
 * Extends the web Style with a second background colour and a gradient direction, both plain
 * get/set properties with no extra logic. BackColorTo starts as Color.Empty and GradientDirection
 * as gdHorizontal, and CalendarStyleConverter is registered as the converter for the whole object.
 */
using FGradientDirection = BraleTra.Outlookbar.FGradientDirection;
using System.Drawing;
using System.Drawing.Design;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.Security.Permissions;
using BraleTra;

namespace BraleTra
{
	[TypeConverter(typeof(BraleTra.Design.CalendarStyleConverter))]
	public class CalendarStyle: Style
	{ 
        /// <summary>
        /// Color.Empty matches the DefaultValue attribute on BackColorTo, so an untouched value
        /// counts as the default.
        /// </summary>
        private Color backColorTo = Color.Empty;
      
        private FGradientDirection fgradientdirection = FGradientDirection.gdHorizontal;

		public CalendarStyle():base()
		{
		}
        [ 
		DefaultValue(typeof(Color), "Empty"),
		NotifyParentProperty(true),
		Description("The second background color for the gradient.") 
		] 
        public Color BackColorTo
		{
			get
			{
				return backColorTo;
			}
			set
			{
				backColorTo = value;
			}
		}

        [ 
		NotifyParentProperty(true),
		Description("The direction of the gradient.") 
		] 
        public FGradientDirection GradientDirection
		{
			get
			{
				return fgradientdirection;
			}
			set
			{
				fgradientdirection = value;
			}
		}

	}
}
