/*
 * An ASP.NET web control that shows a list of text messages in a clipped area between an up button
 * and a down button, and scrolls the list in the browser when a button is clicked or moused over.
 * Each property keeps its value in ViewState under its own key, and the constructor seeds every
 * key. Render reads those keys and builds CSS strings for the content area and both buttons: a
 * solid color, or an Internet Explorer gradient filter, with an alpha filter for opacity. It then
 * writes per-instance JavaScript, a three-row table, and a script that sets solid backgrounds for
 * other browsers. The script moves the inner content div by changing its style.top. MessageList
 * keeps its own view state, which is saved next to the base state in a Pair.
 */
namespace BraleTra
{
	using System;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.Drawing.Design;
	using System.Drawing.Text;
	using System.Windows.Forms;
	using System.ComponentModel.Design;

	/// <summary>
	/// ParseChildren with MessageList as the default property makes the parser add the tag's inner
	/// items to MessageList rather than treating them as child controls.
	/// </summary>
	[ToolboxData("<{0}:ScrollPanel runat=server></{0}:ScrollPanel>")]
	[ParseChildren(true, "MessageList")]
	[DefaultProperty("MessageList")]
	public class ScrollPanel : System.Web.UI.WebControls.WebControl
	{
		#region " Properties "

		// Scroll Panel Props
		[Browsable(false)]
		public new System.Drawing.Color BackColor
		{
			// Hidden from the designer grid. Render sets this to Color.Empty before writing the
			// outer tag, so the base control writes no background color and any value set here is
			// dropped.
			get
			{
				return base.BackColor;
			}
			set
			{
				base.BackColor = value;}
		}

		/// <summary>
		/// The URL is written as the content cell's background attribute. When it is non-empty,
		/// Render leaves out the content area's color, gradient and opacity styles, and the buttons
		/// then get no opacity filter either.
		/// </summary>
		[Description("Set Background Image.")]
		[Category("Appearance")]
		[Browsable(true)]
		[Editor(typeof(BraleTra.Design.ImageUrlEditor),typeof(System.Drawing.Design.UITypeEditor))]
		public string BackgroundImage
		{
			get
			{
				return (string) ViewState["FBGImage"];
			}
			set
			{
				ViewState["FBGImage"] = value;
			}
		}
		
		/// <summary>
		/// When true, the generated script repeats each step every 100 ms through setTimeout.
		/// Pressing the same button again stops it, and pressing the other button clears the
		/// running timer and reverses direction. When false, each click or mouse-move event moves
		/// the content by one step.
		/// </summary>
		[Description("Set auto scrolling.")]
		[Category("Behavior")]
		[Browsable(true)]
		public bool AutoScroll
		{
			get
			{
				return (bool) ViewState["FAutoScroll"];
			}
			set
			{
				ViewState["FAutoScroll"] = value;
			}
		}
		
		/// <summary>
		/// The integer value goes straight into the GradientType argument of the IE Gradient
		/// filter.
		/// </summary>
		public enum FGradientOr
		{
			Vertical = 0,
			Horizontal = 1
		}
		
		/// <summary>
		/// Render compares the stored value's ToString() with "Click" and writes an onClick
		/// attribute in that case; any other value gives onMouseMove.
		/// </summary>
		public enum FScrollStyle
		{
			Click = 0,
			MouseMove = 1
		}
		
		/// <summary>
		/// The default is Color.Empty, which has an ARGB value of 0, so RGBtoHex writes "#000000"
		/// and hovered button text turns black unless this is set.
		/// </summary>
		[Description("Set scroll text color onMouseOver.")]
		[Category("Appearance")]
		[Browsable(true)]
		public Color ScrollTextHotColor
		{
			get
			{
				return (Color) ViewState["FScrollTextHotColor"];
			}
			set
			{
				ViewState["FScrollTextHotColor"] = value;
			}
		}
		
		/// <summary>
		/// Used as each button's height, written without a unit. It is subtracted twice from Height
		/// to size the content area and to set the scroll-down limit.
		/// </summary>
		[Description("Set scroll button height.")]
		[Category("Appearance")]
		[Browsable(true)]
		public int ScrollButtonHeight
		{
			get
			{
				return (int) ViewState["FScrollButtonHeight"];
			}
			set
			{
				ViewState["FScrollButtonHeight"] = value;
			}
		}
		
		[Description("Set content text backrground color.")]
		[Category("Appearance")]
		[Browsable(true)]
		public Color ContentColor
		{
			get
			{
				return (Color) ViewState["FContentColor"];
			}
			set
			{
				ViewState["FContentColor"] = value;
			}
		}
		
		[Description("Set content text Gradient color.")]
		[Category("Appearance")]
		[Browsable(true)]
		public Color ContentColorTo
		{
			get
			{
				return (Color) ViewState["FContentColorTo"];
			}
			set
			{
				ViewState["FContentColorTo"] = value;
			}
		}
		
		/// <summary>
		/// The number of pixels style.top changes per step. It is written into the script as a
		/// number.
		/// </summary>
		[Description("Set scroll speed.")]
		[Category("Behavior")]
		[Browsable(true)]
		public int ScrollSpeed
		{
			get
			{
				return (int) ViewState["FSpeed"];
			}
			set
			{
				ViewState["FSpeed"] = value;
			}
		}
		
		/// <summary>
		/// Written into the alpha filter of the outer table, and of the content area when there is
		/// no background image. The default is 100.
		/// </summary>
		[Description("Set transparency text content.")]
		[Category("Appearance")]
		[Browsable(true)]
		public int Opacity
		{
			get
			{
				return (int) ViewState["FOpacity"];
			}
			set
			{
				ViewState["FOpacity"] = value;
			}
		}
		
		[Description("Set scroll button down background color.")]
		[Category("Appearance")]
		[Browsable(true)]
		public Color ScrollButtonColorDown
		{
			get
			{
				return (Color) ViewState["FScrollButtonColorDown"];
			}
			set
			{
				ViewState["FScrollButtonColorDown"] = value;
			}
		}
		
		[Description("Set scroll button up background color.")]
		[Category("Appearance")]
		[Browsable(true)]
		public Color ScrollButtonColorUp
		{
			get
			{
				return (Color) ViewState["FScrollButtonColorUp"];
			}
			set
			{
				ViewState["FScrollButtonColorUp"] = value;
			}
		}
		
		/// <summary>
		/// A Down or Up color is used alone as a solid background only while the matching ...To
		/// color is Color.Empty. The defaults set ...To to SystemColors.InactiveBorder, so buttons
		/// draw as gradients unless it is cleared.
		/// </summary>
		[Description("Set scroll button down gradient color.")]
		[Category("Appearance")]
		[Browsable(true)]
		public Color ScrollButtonColorDownTo
		{
			get
			{
				return (Color) ViewState["FScrollButtonColorDownTo"];
			}
			set
			{
				ViewState["FScrollButtonColorDownTo"] = value;
			}
		}
		
		[Description("Set scroll button up gradient color.")]
		[Category("Appearance")]
		[Browsable(true)]
		public Color ScrollButtonColorUpTo
		{
			get
			{
				return (Color) ViewState["FScrollButtonColorUpTo"];
			}
			set
			{
				ViewState["FScrollButtonColorUpTo"] = value;
			}
		}
		
		/// <summary>
		/// HTML-encoded in Render and shown after the optional image inside the up button.
		/// </summary>
		[Description("Set scroll button up text.")]
		[Category("Appearance")]
		[Browsable(true)]
		public string ScrollButtonTextUp
		{
			get
			{
				return (string) ViewState["FScrollButtonTextUp"];
			}
			set
			{
				ViewState["FScrollButtonTextUp"] = value;
			}
		}
		
		[Description("Set scroll button down text.")]
		[Category("Appearance")]
		[Browsable(true)]
		public string ScrollButtonTextDown
		{
			get
			{
				return (string) ViewState["FScrollButtonTextDown"];
			}
			set
			{
				ViewState["FScrollButtonTextDown"] = value;
			}
		}
		
		/// <summary>
		/// An empty string means no img element is written. A non-empty value is attribute-encoded
		/// into the src of an img with id ID + "imgup".
		/// </summary>
		[Description("Set scroll button up image.")]
		[Category("Appearance")]
		[Browsable(true)]
		[Editor(typeof(BraleTra.Design.ImageUrlEditor),typeof(System.Drawing.Design.UITypeEditor))]
		public string ScrollButtonUp
		{
			get
			{
				return (string) ViewState["FScrollButtonUp"];
			}
			set
			{
				ViewState["FScrollButtonUp"] = value;
			}
		}
		
		[Description("Set scroll button down image.")]
		[Category("Appearance")]
		[Browsable(true)]
		[Editor(typeof(BraleTra.Design.ImageUrlEditor),typeof(System.Drawing.Design.UITypeEditor))]
		public string ScrollButtonDown
		{
			get
			{
				return (string) ViewState["FScrollButtonDown"];
			}
			set
			{
				ViewState["FScrollButtonDown"] = value;
			}
		}
		
		/// <summary>
		/// Applies only to the content area's gradient. The buttons use ScrollButtonUpGradient and
		/// ScrollButtonDownGradient.
		/// </summary>
		[Description("Set Gradient orientation.")]
		[Category("Appearance")]
		[Browsable(true)]
		public FGradientOr GradientOrientation
		{
			get
			{
				return (FGradientOr) ViewState["FGradientOr"];
			}
			set
			{
				ViewState["FGradientOr"] = value;
			}
		}
		
		[Description("Set Gradient orientation scroll button up.")]
		[Category("Appearance")]
		[Browsable(true)]
		public FGradientOr ScrollButtonUpGradient
		{
			get
			{
				return (FGradientOr) ViewState["FGradientOrUp"];
			}
			set
			{
				ViewState["FGradientOrUp"] = value;
			}
		}
		
		[Description("Set Gradient orientation scroll button down.")]
		[Category("Appearance")]
		[Browsable(true)]
		public FGradientOr ScrollButtonDownGradient
		{
			get
			{
				return (FGradientOr) ViewState["FGradientOrDown"];
			}
			set
			{
				ViewState["FGradientOrDown"] = value;
			}
		}
		
		[Description("Set scrolling style.")]
		[Category("Behavior")]
		[Browsable(true)]
		public FScrollStyle ScrollStyle
		{
			get
			{
				return (FScrollStyle) ViewState["FScrollStyle"];
			}
			set
			{
				ViewState["FScrollStyle"] = value;
			}
		}

		/// <summary>
		/// There is no setter. The one collection created in the constructor lives in ViewState,
		/// and the parser and designer add items to it in place.
		/// </summary>
		[Description("Specifies the list of messages")]
		[Category("Misc")]
		[Editor(typeof(BraleTra.Design.ListItemEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public ListItemCollection MessageList
		{
			get
			{
				return (ListItemCollection) ViewState["FMessageList"];
			}
		}
		#endregion

		#region " Constructor "

		/// <summary>
		/// Every getter casts its ViewState entry without a null check, so each key must be seeded
		/// here. Without a default, reading a value-type property such as AutoScroll would throw.
		/// </summary>
		public ScrollPanel()
			:base()
		{
			//Gradient Orientation
			ViewState["FGradientOrUp"] = FGradientOr.Vertical;
			ViewState["FGradientOrDown"] = FGradientOr.Vertical;
			ViewState["FGradientOr"] = FGradientOr.Vertical;
			//Opacity
			ViewState["FOpacity"] = 100;
			//ScrollButton Text
			ViewState["FScrollButtonTextUp"] = "up";
			ViewState["FScrollButtonTextDown"] = "down";
			//ScrollButton Image
			ViewState["FScrollButtonUp"] = "";
			ViewState["FScrollButtonDown"] = "";
			//Message
			ViewState["FMessageList"] = new ListItemCollection();
			//Default color
			ViewState["FContentColor"] = System.Drawing.Color.White;
			//Default ColorTo
			ViewState["FContentColorTo"] = System.Drawing.Color.Empty;
			//Default ScrollTextHotColor
			ViewState["FScrollTextHotColor"] = System.Drawing.Color.Empty;
			//Default ScrollButton Height
			ViewState["FScrollButtonHeight"] = 20;
			//Default ScrollButtonColor
			ViewState["FScrollButtonColorUp"] = System.Drawing.SystemColors.Control;
			ViewState["FScrollButtonColorDown"] = System.Drawing.SystemColors.Control;
			ViewState["FScrollButtonColorUpTo"] = System.Drawing.SystemColors.InactiveBorder;
			ViewState["FScrollButtonColorDownTo"] = System.Drawing.SystemColors.InactiveBorder;
			//Default ScrollStyle
			ViewState["FScrollStyle"] = FScrollStyle.Click;
			ViewState["FAutoScroll"] = false;
			ViewState["FSpeed"] = 15;
			ViewState["FBGImage"] = "";
		}
		#endregion


		#region " Scroll Panel Code "
	
		/// <summary>
		/// ToArgb packs alpha into the top byte. Masking with 0xffffff drops alpha and X6 pads to
		/// six hex digits. For example, White is 0xFFFFFFFF, which gives "#FFFFFF", and
		/// Color.FromArgb(0,0,255) gives "#0000FF".
		/// </summary>
		protected string RGBtoHex(System.Drawing.Color myColor) 
		{ 
			int rgb = myColor.ToArgb(); 
			string hexcolor = String.Format("#{0:X6}", (rgb & 0xffffff)); 
			return hexcolor; 
		} 
		
		/// <summary>
		/// Builds every style string first, then writes the outer tag, the script, the table and
		/// the non-IE fallback script in that order. The fallback script must follow the table so
		/// that its getElementById calls find the cells.
		/// </summary>
		protected override void Render(HtmlTextWriter output)
		{

			//BackColor
			BackColor = System.Drawing.Color.Empty;
			//ScrollStyle
			string ScrollStyle;
			// This local string hides the ScrollStyle property and holds the HTML event attribute
			// name placed on both button cells.
			if (ViewState["FScrollStyle"].ToString() == "Click")
			{
				ScrollStyle = "onClick";
			}
			else
			{
				ScrollStyle = "onMouseMove";
			}

			//ScrollButton
			string ImgUp;
			if ((string) ViewState["FScrollButtonUp"] != "")
			{
				ImgUp = "<img id=\"" + this.ID + "imgup\" align=\"top\" src=\"" + HttpUtility.HtmlAttributeEncode((string) ViewState["FScrollButtonUp"]) + "\">";	
			}
			else
			{
				ImgUp = "";
			}

			string ImgDown;
			if ((string) ViewState["FScrollButtonDown"] != "")
			{
				ImgDown = "<img id=\"" + this.ID + "imgdown\" align=\"bottom\" src=\"" + HttpUtility.HtmlAttributeEncode((string) ViewState["FScrollButtonDown"]) + "\">";
			}
			else
			{
				ImgDown = "";
			}

			//BGImage
			string BGImage;
			// Written even when no image is set, which gives background="" on the content cell.
			BGImage = "background=\"" + HttpUtility.HtmlAttributeEncode((string) ViewState["FBGImage"]) + "\"";
			

			//Color & Gradient
			string BackColorContentGradient;
			string BackColorContent;
			string Opacity;
			// Opacity stays empty when a background image is set, and the button styles below
			// reuse it, so buttons only get an alpha filter when the content area has one.
			BackColorContent = RGBtoHex ((System.Drawing.Color) ViewState["FContentColor"]);
			int FGradient = (int) ViewState["FGradientOr"];
			Opacity = "";

			// Three cases. With a background image, no style is written. With ContentColorTo
			// empty, a solid color plus alpha filter is used, for example
			// "background:#FFFFFF;filter: progid:DXImageTransform.Microsoft.Alpha(opacity=100);".
			// Otherwise a Gradient filter from ContentColor to ContentColorTo is written, with the
			// alpha filter chained after it.
			if (ViewState["FBGImage"].ToString() != "")
			{
				BackColorContentGradient = "";
			}
			else if ((System.Drawing.Color) ViewState["FContentColorTo"] == System.Drawing.Color.Empty)
			{
				Opacity = "filter: progid:DXImageTransform.Microsoft.Alpha(opacity=" +ViewState["FOpacity"].ToString()+ ");";
				BackColorContentGradient = "background:" + BackColorContent + ";" + Opacity + "";
			}
			else
			{
				// Written without "filter:" so that it can follow the Gradient filter inside one
				// filter declaration.
				Opacity = " progid:DXImageTransform.Microsoft.Alpha(opacity=" +ViewState["FOpacity"].ToString()+ ")";
				string BackColorContentTo;
				BackColorContentTo = RGBtoHex ((System.Drawing.Color) ViewState["FContentColorTo"]);
				BackColorContentGradient = "filter:progid:DXImageTransform.Microsoft.Gradient(GradientType=" +FGradient+ ", StartColorStr=" +BackColorContent+ ", EndColorStr="+BackColorContentTo+")" +Opacity+ ";";
			}

			string BackColorUp;
			string BackColorUpGradient;
			BackColorUp = RGBtoHex ((System.Drawing.Color) ViewState["FScrollButtonColorUp"]);
			int FGradientUp = (int) ViewState["FGradientOrUp"];

			// In the solid case the content's Opacity string is appended unchanged. In the
			// gradient case "filter:" and the trailing ';' are stripped, so "
			// progid:...Alpha(opacity=100)" chains after the Gradient and one ';' closes the
			// declaration.
			if ((System.Drawing.Color) ViewState["FScrollButtonColorUpTo"] == System.Drawing.Color.Empty)
			{
				BackColorUpGradient = "background:" + BackColorUp + ";" + Opacity + "";
			}
			else
			{
				string BackColorUpTo = RGBtoHex ((System.Drawing.Color) ViewState["FScrollButtonColorUpTo"]);
				BackColorUpGradient = "filter:progid:DXImageTransform.Microsoft.Gradient(GradientType=" +FGradientUp+ ", StartColorStr=" +BackColorUp+ ", EndColorStr="+BackColorUpTo+")" +Opacity.Replace("filter:", "").TrimEnd(';')+ ";";
			}


			string BackColorDown;
			string BackColorDownGradient;
			BackColorDown = RGBtoHex ((System.Drawing.Color) ViewState["FScrollButtonColorDown"]);
			int FGradientDown = (int) ViewState["FGradientOrDown"];
			if ((System.Drawing.Color) ViewState["FScrollButtonColorDownTo"] == System.Drawing.Color.Empty)
			{
				BackColorDownGradient = "background:" + BackColorDown + ";" + Opacity + "";
			}
			else
			{
				string BackColorDownTo = RGBtoHex ((System.Drawing.Color) ViewState["FScrollButtonColorDownTo"]);
				BackColorDownGradient = "filter:progid:DXImageTransform.Microsoft.Gradient(GradientType=" +FGradientDown+ ", StartColorStr=" +BackColorDown+ ", EndColorStr="+BackColorDownTo+")" +Opacity.Replace("filter:", "").TrimEnd(';')+ ";";
			}

			// Opens the control's outer tag with its base attributes. BackColor was cleared above,
			// so the tag carries no background color.
			RenderBeginTag(output);	
			
			//Write JS-Movedown
			output.WriteLine("<script language=\"JavaScript1.2\"> ");
			// Every script name is suffixed with UniqueID with its colons removed, so several
			// panels on one page get separate functions and variables. The content div's id uses
			// the same suffix so getElementById finds it.
			output.WriteLine("var IsMoving" + this.UniqueID.Replace(":","") + "=" + "0;");
			output.WriteLine("function realmovedown"+ this.UniqueID.Replace(":","") +"()");
			output.WriteLine("{");
			output.WriteLine("var speed" + this.UniqueID.Replace(":","") + " = " + ViewState["FSpeed"].ToString() + ";");
			output.WriteLine("var crossobj" + this.UniqueID.Replace(":","") + "= document.getElementById(\"content" + this.UniqueID.Replace(":","") + "\"); ");
			output.WriteLine("var contentheight" + this.UniqueID.Replace(":","") + "=crossobj" + this.UniqueID.Replace(":","") + ".offsetHeight;");
			
			if ((bool) ViewState["FAutoScroll"])
			{
				output.WriteLine(" IsMoving" + this.UniqueID.Replace(":","") + "=1;");
				output.WriteLine(" if (window." + this.UniqueID.Replace(":","") + "moveupvar)");
				output.WriteLine(" clearTimeout(" + this.UniqueID.Replace(":","") + "moveupvar);");
			}
	
			output.WriteLine(" var ofs = contentheight" + this.UniqueID.Replace(":","") + "; ");
			// Scrolling down continues while top >= -contentHeight - 2 * buttonHeight +
			// panelHeight. For example, with content 500, buttons 20 and height "200px" the limit
			// is -500 - 40 + 200 = -340, so the last line stops at the bottom of the visible area.
			// Height's number is written into the script as pixels whatever its unit, and a panel
			// without a Height counts as 0.
			output.WriteLine("if (parseInt(crossobj" + this.UniqueID.Replace(":","") + ".style.top)>= -ofs - " + (int) ViewState["FScrollButtonHeight"] + " - " +  (int) ViewState["FScrollButtonHeight"] + " + " + (int)Height.Value + ")");
			// Moving down makes top more negative by speed pixels, which shifts the content upward
			// inside the clipped container.
			output.WriteLine("crossobj" + this.UniqueID.Replace(":","") + ".style.top=parseInt(crossobj" + this.UniqueID.Replace(":","") + ".style.top)-speed" + this.UniqueID.Replace(":","") + "; ");

			if ((bool) ViewState["FAutoScroll"])
			{
				output.WriteLine(" " + this.UniqueID.Replace(":","") + "movedownvar=setTimeout(\"realmovedown"+ this.UniqueID.Replace(":","") + "()\", 100);");
			}
			output.WriteLine("}");
			output.WriteLine("function "+ this.UniqueID.Replace(":","") +"movedown(){ ");
			// With AutoScroll, IsMoving is 1 while a down timer runs, so a second press clears
			// that timer and stops. Without AutoScroll, IsMoving never leaves 0 and the step runs
			// directly.
			output.WriteLine(" if (IsMoving" + this.UniqueID.Replace(":","") + "==1) { IsMoving" + this.UniqueID.Replace(":","") + " = 0; clearTimeout("+ this.UniqueID.Replace(":","") + "movedownvar); return;}");

			output.WriteLine("if (IsMoving" + this.UniqueID.Replace(":","") + "==1) return;");
			output.WriteLine("realmovedown"+ this.UniqueID.Replace(":","") +"()");
			output.WriteLine("} ");
			//Write JS-Moveup

			output.WriteLine("var IsMoving" + this.UniqueID.Replace(":","") + "=" + "0;");
			output.WriteLine("function realmoveup"+ this.UniqueID.Replace(":","") +"()");
			output.WriteLine("{");
			output.WriteLine("var speed" + this.UniqueID.Replace(":","") + " = " + ViewState["FSpeed"].ToString() + ";");
			output.WriteLine("var crossobj" + this.UniqueID.Replace(":","") + "= document.getElementById(\"content" + this.UniqueID.Replace(":","") + "\"); ");
			output.WriteLine("var contentheight" + this.UniqueID.Replace(":","") + "=crossobj" + this.UniqueID.Replace(":","") + ".offsetHeight;");
		
			if ((bool) ViewState["FAutoScroll"])
			{
				output.WriteLine("  IsMoving" + this.UniqueID.Replace(":","") + "=2;");
				output.WriteLine("  if (window." + this.UniqueID.Replace(":","") + "movedownvar)");
				output.WriteLine(" clearTimeout(" + this.UniqueID.Replace(":","") + "movedownvar);");
			}

			// Moving up only steps while top is at or below -speed. With speed 15 and top at -20,
			// top becomes -5, and the next call stops because -5 > -15. The content can therefore
			// rest up to speed-1 pixels above its start.
			output.WriteLine("if (parseInt(crossobj" + this.UniqueID.Replace(":","") + ".style.top)<= -speed" + this.UniqueID.Replace(":","") + ") ");
			output.WriteLine("crossobj" + this.UniqueID.Replace(":","") + ".style.top=parseInt(crossobj" + this.UniqueID.Replace(":","") + ".style.top)+speed" + this.UniqueID.Replace(":","") + " ;");

			if ((bool) ViewState["FAutoScroll"])
			{
				output.WriteLine(" " + this.UniqueID.Replace(":","") + "moveupvar=setTimeout(\"realmoveup"+ this.UniqueID.Replace(":","") + "()\", 100);");
			}
			output.WriteLine("}");
			output.WriteLine("function "+ this.UniqueID.Replace(":","") +"moveup(){ ");
			output.WriteLine(" if (IsMoving" + this.UniqueID.Replace(":","") + "==2) { IsMoving" + this.UniqueID.Replace(":","") + " = 0; clearTimeout("+ this.UniqueID.Replace(":","") + "moveupvar); return;}");

			output.WriteLine("if (IsMoving" + this.UniqueID.Replace(":","") + "==2) return;");
			output.WriteLine("realmoveup"+ this.UniqueID.Replace(":","") +"()");
			output.WriteLine("}");
		
			output.WriteLine("function "+ this.UniqueID.Replace(":","") +"getcontent_height(){ ");
			output.WriteLine("contentheight" + this.UniqueID.Replace(":","") + "=crossobj" + this.UniqueID.Replace(":","") + ".offsetHeight ;");
			output.WriteLine("}");
			output.WriteLine("</script>");


			//Write TABLE1
			output.WriteLine("<TABLE border=0 cellspacing=0 cellpadding=0 style=\"height:" + Height.ToString() + ";width:" + Width.ToString() + ";color:" + RGBtoHex(ForeColor) + ";font-size:" + Font.Size.ToString() + ";filter: progid:DXImageTransform.Microsoft.Alpha(opacity=" + ViewState["FOpacity"].ToString() + ")\">");
			//ScrollButtonUp
			output.WriteLine("<TR><TD id=\"" + this.ClientID + "upcell\" valign=\"top\" "+ ScrollStyle +"=\"" + this.UniqueID.Replace(":","") + "moveup()\" onMouseOver=\"this.style.color = '" + RGBtoHex ((System.Drawing.Color) ViewState["FScrollTextHotColor"]) + "'\" onMouseOut=\"this.style.color = '" + RGBtoHex(ForeColor) + "'\" style=\"" + BackColorUpGradient + "height:"+ ViewState["FScrollButtonHeight"] +";width:" + Width.ToString() + ";\"><div style=\"cursor:pointer;cursor:hand;overflow:hidden;height:" + ViewState["FScrollButtonHeight"] + "\">" + ImgUp + " " + HttpUtility.HtmlEncode((string) ViewState["FScrollButtonTextUp"]) + "</div></TD></TR>");

			//Content Text
			int HeightContent = (int)Height.Value - (int) ViewState["FScrollButtonHeight"] - (int) ViewState["FScrollButtonHeight"];
			// The content cell's height is Height minus both button heights. For example, "200px"
			// with buttons of 20 gives 160. The container clips with overflow hidden, and the
			// inner div, positioned relatively, is what the script moves.
			output.WriteLine("<TR><TD " + BGImage +"><div id=\"container"+this.ClientID+"\" style=\"" + BackColorContentGradient + ";position:relative;height:" + HeightContent +";width:" + (Width.ToString()) + ";top:0;overflow:hidden;\">");
			// This id is built from UniqueID rather than ClientID so that it matches the name the
			// script looks up.
			output.WriteLine("<div id=\"content" + this.UniqueID.Replace(":","") + "\" style=\"text-indent:3;position:relative;left:0;top:0;\">");
			// Each item's Text is HTML-encoded and ends with a line break. An empty list leaves
			// the content div empty and the scroll-down limit depends only on the heights.
			foreach (ListItem Item in (ListItemCollection) ViewState["FMessageList"])
			{
				output.WriteLine(""+ HttpUtility.HtmlEncode(Item.Text) +"<br>");
			}
			output.WriteLine("</div></div></td></tr>"); 

			//ScrollButtonDown
			output.WriteLine("<tr><td id=\"" + this.ClientID + "downcell\" "+ ScrollStyle +"=\"" + this.UniqueID.Replace(":","") + "movedown()\" valign=\"bottom\" onMouseOver=\"this.style.color = '" + RGBtoHex ((System.Drawing.Color) ViewState["FScrollTextHotColor"]) + "'\" onMouseOut=\"this.style.color = '" + RGBtoHex(ForeColor) + "'\" style=\"" + BackColorDownGradient + "height:"+ ViewState["FScrollButtonHeight"] +";width:" + Width.ToString() + ";\"><div style=\"cursor:pointer;cursor:hand;overflow:hidden;height:" + ViewState["FScrollButtonHeight"] + "\">" + ImgDown + " " + HttpUtility.HtmlEncode((string) ViewState["FScrollButtonTextDown"]) + "</div></td></tr>"); 

			// Closes the table before the fallback script so the cells and container exist when
			// that script runs.
			output.WriteLine("</table>");

			output.WriteLine("<script>\n //set bgcolor if browser != msie");
			// The gradient and alpha filters are IE-only. When the user agent lacks "msie", or
			// contains "opera" after its first character, the base Up, Down and Content colors are
			// set as solid backgrounds, and the ...To colors and opacity are left out.
			output.WriteLine(" if ( (navigator.userAgent.toLowerCase().indexOf('msie') < 0) || (navigator.userAgent.toLowerCase().indexOf('opera') > 0) )");
			output.WriteLine("{");
			output.WriteLine("   document.getElementById('" + this.ClientID + "upcell').style.background='" + RGBtoHex (ScrollButtonColorUp) + "';");
			output.WriteLine("   document.getElementById('container" + this.ClientID + "').style.background='" + RGBtoHex (ContentColor) + "';");
			output.WriteLine("   document.getElementById('" + this.ClientID + "downcell').style.background='" + RGBtoHex (ScrollButtonColorDown) + "';");
			output.WriteLine("}");
			output.WriteLine("</script>");

			// Writes any child controls inside the outer tag after the generated table.
			RenderContents(output);
			RenderEndTag(output);	
		}
		#endregion

		// The list in ViewState cannot be serialized itself, so it saves and loads its own state.
		protected override void TrackViewState() { base.TrackViewState(); ((IStateManager)MessageList).TrackViewState(); }
		/// <summary>
		/// Packs the base state in First and the list's own state in Second. LoadViewState must
		/// unpack them in this same order.
		/// </summary>
		protected override object SaveViewState() { return new Pair(base.SaveViewState(), ((IStateManager)MessageList).SaveViewState()); }
		/// <summary>
		/// Expects s to be the Pair built by SaveViewState. It restores the base state before the
		/// list's items.
		/// </summary>
		protected override void LoadViewState(object s) { base.LoadViewState(((Pair)s).First); ((IStateManager)MessageList).LoadViewState(((Pair)s).Second); }
	}
}
