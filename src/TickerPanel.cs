/*
 * Renders a web control that shows text messages one at a time in a caption bar and can drop down
 * a panel listing them all. Settings live in ViewState: the constructor seeds defaults, and each
 * property and Render read them back by casting. At request time Render writes a style block and a
 * hidden SELECT holding the messages. It then writes a client script that copies the options into
 * an array, writes the caption and dropdown tables with document.write, fills the dropdown and
 * starts a timer that rotates the caption text. Every client id and script variable is prefixed
 * with UniqueID minus its colons, so several instances on one page stay apart.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Web.UI.Design;
using System.Web.UI;
using System.Web;
using System.Web.UI.WebControls;

namespace BraleTra
{
	/// <summary>
	/// With ParseChildren naming MessageList, inner markup items are parsed into that property.
	/// Because MessageList has only a getter, the parser adds items to the collection the
	/// constructor created rather than replacing it.
	/// </summary>
	[DefaultProperty("MessageList")]
	[ParseChildren(true, "MessageList")]
	[ToolboxData("<{0}:TickerPanel runat=server></{0}:TickerPanel>")]
	public class TickerPanel : System.Web.UI.WebControls.WebControl
	{
		/// <summary>
		/// Expanded makes Render pick the collapse image for the button and call the client
		/// expandlist function once at load, so the dropdown starts open.
		/// </summary>
		public enum FState
		{
			Collapsed,
			Expanded
		}

		/// <summary>
		/// Render casts these members to int and writes the number straight into the filter's
		/// GradientType, so Vertical gives 0 and Horizontal gives 1; reordering the members changes
		/// the emitted output.
		/// </summary>
		public enum FGradientOr
		{
			Vertical,
			Horizontal
		}

		/// <summary>
		/// Stays "IE" when rendering in the designer and is replaced by Request.Browser.Browser at
		/// runtime. Render compares it to "IE" to decide whether to emit script that retunes the
		/// caption's gradient filter.
		/// </summary>
		private string browserName = "IE";

		/// <summary>
		/// Every getter below unboxes its ViewState entry directly, so each key must be seeded
		/// here. A missing key would make the cast fail on null. Values stored before view-state
		/// tracking starts act as defaults and are not marked dirty.
		/// </summary>
		public TickerPanel()
		{			
			this.ViewState["FTickDelay"] = 3000;
			this.ViewState["FState"] = FState.Collapsed;
			this.ViewState["FDDGradientOr"] = FGradientOr.Vertical;
			this.ViewState["FCGradientOr"] = FGradientOr.Vertical;
			this.ViewState["FMessageList"] = new ListItemCollection();
			this.ViewState["FShowButton"] = true;
			this.ViewState["FBExpanded"] = "";
			this.ViewState["FBCollapsed"] = "";
			this.ViewState["FBackColorTo"] = System.Drawing.Color.Empty;
			this.ViewState["FBackColorExpanded"] = System.Drawing.Color.Gainsboro;
			this.ViewState["FBackColorExpandedTo"] = System.Drawing.Color.Empty;
			this.ViewState["FDropDownColor"] = System.Drawing.Color.Gainsboro;
			this.ViewState["FDropDownColorTo"] = System.Drawing.Color.Empty;
			this.ViewState["FBorderColor"] = System.Drawing.Color.DodgerBlue;
			this.ViewState["FBorderWidth"] = 1;
			this.ViewState["FBorderStyle"] = BorderStyle.Solid;
			this.ViewState["FOpacity"] = 100;
			this.ViewState["FDropDownHeight"] = 0;

			// BackColor lives in the WebControl style, not in these keys; it is the caption color
			// and the gradient start color.
			BackColor = Color.Gainsboro;
		}


		[Browsable(true)]
		[Category("Appearance")]
		[Description("Set bordercolor of dropdown element.")]
		public System.Drawing.Color DropDownBorderColor
		{
			// Emitted through RGBtoHex into the border-color of the dropdown's outer div.
			get{return (System.Drawing.Color)this.ViewState["FBorderColor"];}
			set{this.ViewState["FBorderColor"] = value;}
		}

		[Browsable(true)]
		[Category("Appearance")]
		[Description("Set borderwidth of dropdown element.")]
		public int DropDownBorderWidth
		{
			// Written as a bare number into border-width with no unit appended.
			get{return (int)this.ViewState["FBorderWidth"];}
			set{this.ViewState["FBorderWidth"] = value;}
		}

		[Browsable(true)]
		[Category("Layout")]
		[Description("Set height dropdown element (0 = auto).")]
		public int DropDownHeight
		{
			// Only values above zero are emitted; 150 becomes "height:150;overflow:auto;", so long
			// lists scroll inside the dropdown.
			get{return (int)this.ViewState["FDropDownHeight"];}
			set{this.ViewState["FDropDownHeight"] = value;}
		}

		[Browsable(true)]
		[Category("Appearance")]
		[Description("Set transparency dropdown element.")]
		public int DropDownOpacity
		{
			// Written unchanged into the alpha opacity filter of the dropdown; the default of 100
			// leaves it fully opaque.
			get{return (int)this.ViewState["FOpacity"];}
			set{this.ViewState["FOpacity"] = value;}
		}

		[Browsable(true)]
		[Category("Appearance")]
		[Description("Set borderstyle of dropdown element.")]
		public System.Web.UI.WebControls.BorderStyle DropDownBorderStyle
		{
			// Emitted through the enum's ToString, so Solid yields "border-style:Solid".
			get{return (BorderStyle)this.ViewState["FBorderStyle"];}
			set{this.ViewState["FBorderStyle"] = value;}
		}

		[Browsable(true)]
		[Category("Appearance")]
		[Description("Set Ticker Gradient color.")]
		public System.Drawing.Color BackColorTo
		{
			// Color.Empty means no gradient: the caption then gets only a plain background. Any
			// other color, even black, switches on the Gradient filter from BackColor to this
			// color.
			get{return (System.Drawing.Color)this.ViewState["FBackColorTo"];}
			set{this.ViewState["FBackColorTo"] = value;}
		}

		[Browsable(true)]
		[Category("Appearance")]
		[Description("Set Ticker Backgroundcolor when expanded.")]
		public System.Drawing.Color BackColorExpanded
		{
			// Applied to the caption by the client expandlist function while the dropdown is open,
			// and restored to BackColor when it closes.
			get{return (System.Drawing.Color)this.ViewState["FBackColorExpanded"];}
			set{this.ViewState["FBackColorExpanded"] = value;}
		}

		[Browsable(true)]
		[Category("Appearance")]
		[Description("Set Ticker Gradientcolor when expanded.")]
		public System.Drawing.Color BackColorExpandedTo
		{
			// Used as the gradient end color while open, but only when BackColorTo is also set and
			// the browser reported is IE.
			get{return (System.Drawing.Color)this.ViewState["FBackColorExpandedTo"];}
			set{this.ViewState["FBackColorExpandedTo"] = value;}
		}


		[Browsable(true)]
		[Category("Appearance")]
		[Description("Set Backgroundcolor of dropdown element.")]
		public System.Drawing.Color DropDownColor
		{
			// Start color of the dropdown. Browsers other than IE, and Opera, also get it as a
			// plain background through the client bgDropDown variable.
			get{return (System.Drawing.Color)this.ViewState["FDropDownColor"];}
			set{this.ViewState["FDropDownColor"] = value;}
		}

		[Browsable(true)]
		[Category("Appearance")]
		[Description("Set Gradientcolor of dropdown element.")]
		public System.Drawing.Color DropDownColorTo
		{
			// Empty gives a solid dropdown with an alpha filter. Otherwise the Gradient and Alpha
			// filters are chained in one filter declaration.
			get{return (System.Drawing.Color)this.ViewState["FDropDownColorTo"];}
			set{this.ViewState["FDropDownColorTo"] = value;}
		}


		/// <summary>
		/// Stored under FBExpanded, but Render shows this image while the panel is collapsed: it is
		/// the image the user clicks to expand.
		/// </summary>
		[Category("Appearance"),
		Description("Button when panel is expanded."),
		Editor(typeof(BraleTra.Design.ImageUrlEditor),typeof(UITypeEditor))]
		[Browsable(true)]
		public string ButtonExpanded
		{
			get 
			{
				return (string)this.ViewState["FBExpanded"];
			}
			set 
			{
				this.ViewState["FBExpanded"] = value;
			}
		}


		/// <summary>
		/// Stored under FBCollapsed and shown while the dropdown is open. With the empty default,
		/// the img gets an empty src.
		/// </summary>
		[Category("Appearance"),
		Description("Button when panel is collapsed."),
		Editor(typeof(BraleTra.Design.ImageUrlEditor),typeof(UITypeEditor))]
		[Browsable(true)]
		public string ButtonCollapsed
		{
			get 
			{
				return (string)this.ViewState["FBCollapsed"];
			}
			set 
			{
				this.ViewState["FBCollapsed"] = value;
			}
		}

		/// <summary>
		/// When false, the button cell starts empty. The button is only chosen here; the click
		/// handler sits on the surrounding div.
		/// </summary>
		[Category("Appearance"),
		Description("Show expand button.")]
		[Browsable(true)]
		public bool ShowButton
		{
			get 
			{
				return (bool)this.ViewState["FShowButton"];
			}
			set 
			{
				this.ViewState["FShowButton"] = value;
			}
		}
		#region "Properties"
		
		/// <summary>
		/// Milliseconds between caption changes; emitted as the client tickdelay variable and
		/// passed to setTimeout.
		/// </summary>
		[Bindable(true),
		Category("Behavior"),
		DefaultValue("3000"),
		Description("Delay between switching messages.")]
		public int TickDelay
		{
			get 
			{
				return (int)this.ViewState["FTickDelay"];
			}
			set 
			{
				this.ViewState["FTickDelay"] = value;
			}
		}	


		/// <summary>
		/// Read only at render time. Nothing in this control updates it from the client's open or
		/// closed state.
		/// </summary>
		[Category("Behavior"),
		Description("Default state of the panel."),
		Browsable(true)]
		public FState State
		{
			get 
			{
				return (FState)this.ViewState["FState"];
			}
			set 
			{
				this.ViewState["FState"] = value;
			}
		}


		[Category("Appearance"),
		Description("Set Gradient orientation."),
		Browsable(true)]
		public FGradientOr GradientOrientation
		{
			get 
			{
				return (FGradientOr)this.ViewState["FCGradientOr"];
			}
			set 
			{
				this.ViewState["FCGradientOr"] = value;
			}
		}


		[Category("Appearance"),
		Description("Set Gradient orientation drop down element."),
		Browsable(true)]
		public FGradientOr DropDownGradientOrientation
		{
			get 
			{
				return (FGradientOr)this.ViewState["FDDGradientOr"];
			}
			set 
			{
				this.ViewState["FDDGradientOr"] = value;
			}
		}
		
		/// <summary>
		/// Each item's Text becomes one message; item values are not used by the rendering.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[PersistenceMode(PersistenceMode.InnerDefaultProperty)]
		[Category("Appearance"),
		Description("Specifies the list of messages"),
		Editor(typeof (BraleTra.Design.ListItemEditor),typeof (UITypeEditor))]
		public ListItemCollection MessageList 
		{
			get 
			{
				return (System.Web.UI.WebControls.ListItemCollection)this.ViewState["FMessageList"];
			}
		}
		#endregion

		#region "Internal rendering"

		/// <summary>
		/// The SELECT is hidden and carries the id prefix plus "_ID". The client script looks it up
		/// by that id and copies each option's value attribute into its message array. The value is
		/// attribute-encoded, so quotes in a message do not end the attribute, and the browser
		/// decodes it back to the original text.
		/// </summary>
		private void RenderMessagelist(string strIdentifier, HtmlTextWriter output)
		{		
			output.WriteLine("<SELECT style=\"visibility:hidden;display:none;\" id=\"" + strIdentifier + "_ID\">");
			foreach(ListItem item in (System.Web.UI.WebControls.ListItemCollection)this.ViewState["FMessageList"])
			output.WriteLine(" <OPTION VALUE=\"" + HttpUtility.HtmlAttributeEncode(item.Text) + "\">" + item.Text);
			output.WriteLine("</SELECT>");	
		}


		/// <summary>
		/// Drops the alpha byte and formats the remaining 24 bits as six hex digits. DodgerBlue,
		/// 0xFF1E90FF, gives "#1E90FF"; Color.Empty has ToArgb of 0 and gives "#000000".
		/// </summary>
		protected string RGBtoHex(System.Drawing.Color myColor)
		{
			int n = myColor.ToArgb();
			string clr = string.Format("#{0:X6}", n & 0x00FFFFFF);    
			return clr;
		}

		#endregion

		#region "Runtime rendering"

	
		protected override void Render(HtmlTextWriter output)
		{
			// Outside the designer there is a real request, so the browser name comes from its
			// capabilities; in the designer the field keeps its default.
			if ((this.Site == null || !this.Site.DesignMode))
			{
				HttpBrowserCapabilities bc = this.Page.Request.Browser;
				browserName = bc.Browser;
			}

			string bi, ctSTR, ddSTR;
			// Both images share one id, since only one is in the button div at a time. ctSTR holds
			// the expand image and ddSTR the collapse image.
			ctSTR = "<img id=\"" + this.UniqueID.Replace(":","") + "button\" src=\"" + this.ViewState["FBExpanded"].ToString() +"\">";
			ddSTR = "<img id=\"" + this.UniqueID.Replace(":","") + "button\" src=\"" + this.ViewState["FBCollapsed"].ToString() +"\">";

			bi = "";
			if ((bool)this.ViewState["FShowButton"])
			{
				// Expanded starts with the collapse image, because the script later opens the
				// dropdown at load. Collapsed starts with the expand image.
				if ((FState)this.ViewState["FState"] == FState.Expanded)
					bi = ddSTR;
				else if ((FState)this.ViewState["FState"] == FState.Collapsed)
					bi = ctSTR;
				else
					bi = "Expand";
			}

			string HTMLBackgroundcolor;
			string HTMLBackgroundcolorGradient;
			string HTMLBackgroundcolorTo;
			int GradientOrientation;

			string DDHTMLBackgroundcolor;
			string DDHTMLBackgroundcolorTo;
			string DDfilter;
			int DDGradientOrientation;
			string DDstyleheight;

			HTMLBackgroundcolor = RGBtoHex(this.BackColor);
			// This plain background is always written first in the caption's style. When a
			// gradient is set, browsers that ignore the filter still show BackColor.
			HTMLBackgroundcolorGradient = "background:" + HTMLBackgroundcolor + ";";
			GradientOrientation = (int)this.ViewState["FCGradientOr"];
			// Without BackColorTo the second part repeats the plain background. With it, BackColor
			// Gainsboro, BackColorTo White and Vertical give
			// "filter:progid:DXImageTransform.Microsoft.Gradient(GradientType=0,
			// StartColorStr=#DCDCDC, EndColorStr=#FFFFFF);".
			if ((Color)this.ViewState["FBackColorTo"] == System.Drawing.Color.Empty)
			{
				HTMLBackgroundcolor = "background:" + HTMLBackgroundcolor + ";";
			}
			else
			{
				HTMLBackgroundcolorTo = RGBtoHex((Color)this.ViewState["FBackColorTo"]);			
				HTMLBackgroundcolor = "filter:progid:DXImageTransform.Microsoft.Gradient(GradientType=" +
					GradientOrientation + ", StartColorStr=" + HTMLBackgroundcolor + ", EndColorStr=" + 
					HTMLBackgroundcolorTo + ");";
			}


			DDHTMLBackgroundcolor = RGBtoHex((Color)this.ViewState["FDropDownColor"]);
			DDGradientOrientation = (int)this.ViewState["FDDGradientOr"];
			DDfilter = "";

			// Opacity goes into whichever filter is built. In the solid case it is a standalone
			// alpha filter after the background. In the gradient case it is a second progid
			// appended inside the same filter value, because a second filter declaration would
			// replace the first.
			if ((Color)this.ViewState["FDropDownColorTo"] == System.Drawing.Color.Empty)
			{	
				DDfilter = "filter:alpha(opacity=" + this.ViewState["FOpacity"].ToString() + ");";
				DDHTMLBackgroundcolor = "background:" + DDHTMLBackgroundcolor + ";" + DDfilter +"";
			}
			else
			{
				DDfilter = " progid:DXImageTransform.Microsoft.Alpha(opacity=" + this.ViewState["FOpacity"].ToString() + ")";
				DDHTMLBackgroundcolorTo = RGBtoHex((Color)this.ViewState["FDropDownColorTo"]);			
				DDHTMLBackgroundcolor = "filter:progid:DXImageTransform.Microsoft.Gradient(GradientType=" +
					DDGradientOrientation + ", StartColorStr=" + DDHTMLBackgroundcolor + ", EndColorStr=" + 
					DDHTMLBackgroundcolorTo + ")" + DDfilter + ";";
			}
			DDstyleheight = "";
			if ((int)this.ViewState["FDropDownHeight"] > 0)
				DDstyleheight = "height:" + this.ViewState["FDropDownHeight"] + ";overflow:auto;";

			// Only the lstbtn selector gets a rule here; it gives the expand button a pointer
			// cursor, using both names the browsers accept.
			output.WriteLine("<style>");
			output.WriteLine("<!--");
			output.WriteLine("");
			output.WriteLine("#" + this.UniqueID.Replace(":","") + "lstbtn {" );
			output.WriteLine("cursor:pointer;cursor:hand;" );
			output.WriteLine("}" );
			output.WriteLine("position:relative;" );
			output.WriteLine("border:1px solid #FFFFFF;" );
			output.WriteLine("height:" + Height + ";");
			output.WriteLine("text-align:right;" );
			output.WriteLine("");
			output.WriteLine("-->" );
			output.WriteLine("</style>" );

		
			if ((this.Site == null || !this.Site.DesignMode))
			{
				// The hidden message SELECT is written only at runtime and sits before the
				// control's begin tag, so it comes before the script that reads it by id.
				RenderMessagelist(this.UniqueID.Replace(":",""), output); // RENDER MESSAGES TO CLIENT <SELECT>

			}

			// The control's own element wraps the script and the layers that follow, carrying
			// WebControl's standard attributes.
			this.RenderBeginTag(output);
			output.WriteLine("<script language=\"JavaScript1.2\">");
			output.WriteLine("");
			// Builds the message array from the hidden SELECT when the script runs; an empty
			// MessageList leaves the array empty.
			output.WriteLine("var " + this.UniqueID.Replace(":","") + "tickercontents = new Array();");
			output.WriteLine(" for (var i = 0; i< document.getElementById('" + this.UniqueID.Replace(":","") + "_ID').options.length; i++)\t\t");
			output.WriteLine(" {\t\t\t\t\t\t\t\t\t\t\t\t\t");
			output.WriteLine("" + this.UniqueID.Replace(":","") + "tickercontents[i]= document.getElementById('" + this.UniqueID.Replace(":","") + "_ID').options[i]['value'];") ;
			output.WriteLine(" }\t\t\t\t\t\t\t\t\t\t\t\t\t");

			output.WriteLine("");
			output.WriteLine("var " + this.UniqueID.Replace(":","") + "tickdelay = " + this.ViewState["FTickDelay"] + ";");
			output.WriteLine("var " + this.UniqueID.Replace(":","") + "captionbgcolor = '" + RGBtoHex(this.BackColor) + "';");
			// These three browser flags are written as fixed literals, so the client checks on
			// them do not depend on the request.
			output.WriteLine("var " + this.UniqueID.Replace(":","") + "ie4 = true;");
			output.WriteLine("var " + this.UniqueID.Replace(":","") + "ns6 = false;");
			output.WriteLine("var " + this.UniqueID.Replace(":","") + "ns4 = false;");
			output.WriteLine("");
			output.WriteLine("var " + this.UniqueID.Replace(":","") + "currentmessage = 0;");
			output.WriteLine("var " + this.UniqueID.Replace(":","") + "tickercontentstotal = '';");
			output.WriteLine("");			
			// Puts the current message into the caption cell, unbolds the previous entry in the
			// dropdown and bolds the current one. It then advances the index with wraparound and
			// reschedules itself. With three messages, index 0 sets previous to 2 and next to 1,
			// and index 2 wraps next to 0. The childNodes indexing needs outerexp to have one
			// child per message.
			output.WriteLine("function " + this.UniqueID.Replace(":","") + "changetickercontent(){");
			output.WriteLine("" + this.UniqueID.Replace(":","") + "tickerobj.innerHTML = " + this.UniqueID.Replace(":","") + "tickercontents[" + this.UniqueID.Replace(":","") + "currentmessage];");
			output.WriteLine("" + this.UniqueID.Replace(":","") + "previousmessage = (" + this.UniqueID.Replace(":","") + "currentmessage ==0)? " + this.UniqueID.Replace(":","") + "tickercontents.length-1 : " + this.UniqueID.Replace(":","") + "currentmessage-1;");
			output.WriteLine(" document.getElementById(\"" + this.UniqueID.Replace(":","") + "outerexp\").childNodes[" + this.UniqueID.Replace(":","") + "previousmessage].style.fontWeight = \"\";");
			output.WriteLine(" document.getElementById(\"" + this.UniqueID.Replace(":","") + "outerexp\").childNodes[" + this.UniqueID.Replace(":","") + "currentmessage].style.fontWeight = \"bold\";");
			output.WriteLine("");
			output.WriteLine("" + this.UniqueID.Replace(":","") + "currentmessage = (" + this.UniqueID.Replace(":","") + "currentmessage == " + this.UniqueID.Replace(":","") + "tickercontents.length-1)? 0 : " + this.UniqueID.Replace(":","") + "currentmessage+1;");
			output.WriteLine("setTimeout(\"" + this.UniqueID.Replace(":","") + "changetickercontent()\", " + this.UniqueID.Replace(":","") + "tickdelay);");			
			output.WriteLine("}");
			output.WriteLine("");
			// Toggles the display of the row that holds the dropdown cell. It then restyles the
			// button, the bottom border and the caption background to match the new open or closed
			// state.
			output.WriteLine("function " + this.UniqueID.Replace(":","") + "expandlist(e){");
			output.WriteLine("if (" + this.UniqueID.Replace(":","") + "ie4 || " + this.UniqueID.Replace(":","") + "ns6){");
			output.WriteLine("" + this.UniqueID.Replace(":","") + "tickerexpand_parent= document.getElementById(\"" + this.UniqueID.Replace(":","") + "tckrexp\").parentNode");
			output.WriteLine("" + this.UniqueID.Replace(":","") + "tickerexpand_parent.style.display=(" + this.UniqueID.Replace(":","") + "tickerexpand_parent.style.display==\"none\")? \"\" : \"none\"");
			
			output.WriteLine(" if (" + this.UniqueID.Replace(":","") + "tickerexpand_parent.style.display == \"none\") {");
			output.WriteLine("  document.getElementById(\"" + this.UniqueID.Replace(":","") + "lstbtn\").innerHTML='" + ctSTR + "';");
			output.WriteLine("  document.getElementById(\"" + this.UniqueID.Replace(":","") + "tckrlst\").style.color = '" + RGBtoHex(this.ForeColor) + "';");
			output.WriteLine(" document.getElementById(\"" + this.UniqueID.Replace(":","") + "button\").src ='" + this.ViewState["FBExpanded"] + "';");
			output.WriteLine(" document.getElementById(\"" + this.UniqueID.Replace(":","") + "DDTable\").style.borderBottom = \"0 outset\";");
			output.WriteLine("  document.getElementById(\"" + this.UniqueID.Replace(":","") + "caption\").style.backgroundColor = '" + RGBtoHex(this.BackColor) + "';");
			// The filters collection is IE-specific, and the Gradient filter exists only when
			// BackColorTo was set. Both are checked before writing script that addresses that
			// filter.
			if ((this.BackColorTo != System.Drawing.Color.Empty) && (browserName == "IE"))
			{
				output.WriteLine("  document.getElementById(\"" + this.UniqueID.Replace(":","") + "caption\").filters.item(\"DXImageTransform.Microsoft.Gradient\").StartColorStr = '" + RGBtoHex(this.BackColor) + "';");
				output.WriteLine("  document.getElementById(\"" + this.UniqueID.Replace(":","") + "caption\").filters.item(\"DXImageTransform.Microsoft.Gradient\").EndColorStr = '" + RGBtoHex(this.BackColorTo) + "';");
			}
			output.WriteLine(" }else {");
			output.WriteLine(" document.getElementById(\"" + this.UniqueID.Replace(":","") + "button\").src ='" + this.ViewState["FBCollapsed"] + "';");
			output.WriteLine("document.getElementById(\"" + this.UniqueID.Replace(":","") + "tckrlst\").style.color = '" + RGBtoHex(this.ForeColor) + "';");
			output.WriteLine(" document.getElementById(\"" + this.UniqueID.Replace(":","") + "DDTable\").style.borderBottom = \"2 outset\";");
			// When opening, the caption switches to BackColorExpanded, and to the expanded
			// gradient pair when the filter is present.
			output.WriteLine("  document.getElementById(\"" + this.UniqueID.Replace(":","") + "caption\").style.backgroundColor = '" + RGBtoHex((Color)this.ViewState["FBackColorExpanded"]) + "';");
			if ((this.BackColorTo != System.Drawing.Color.Empty) && (browserName == "IE"))
			{
				output.WriteLine("  document.getElementById(\"" + this.UniqueID.Replace(":","") + "caption\").filters.item(\"DXImageTransform.Microsoft.Gradient\").StartColorStr = '" + RGBtoHex((Color)this.ViewState["FBackColorExpanded"]) + "';");
				output.WriteLine("  document.getElementById(\"" + this.UniqueID.Replace(":","") + "caption\").filters.item(\"DXImageTransform.Microsoft.Gradient\").EndColorStr = '" + RGBtoHex((Color)this.ViewState["FBackColorExpandedTo"]) + "';");
			}
			output.WriteLine("}");

			output.WriteLine("} else{");			

			output.WriteLine("document." + this.UniqueID.Replace(":","") + "expandlayer.left = e.pageX-e.layerX");
			output.WriteLine("document." + this.UniqueID.Replace(":","") + "expandlayer.top = e.pageY-e.layerY");

			output.WriteLine("document." + this.UniqueID.Replace(":","") + "expandlayer.visibility=(document." + this.UniqueID.Replace(":","") + "expandlayer.visibility==\"hide\")? \"show\" : \"hide\";");
			output.WriteLine("if (document." + this.UniqueID.Replace(":","") + "expandlayer.visibility == \"hide\") {");
			output.WriteLine("document.getElementById(\"" + this.UniqueID.Replace(":","") + "lstbtn\").innerHTML='" + ctSTR + "';");
			output.WriteLine("document.getElementById(\"" + this.UniqueID.Replace(":","") + "outerexp\").style.color = '" + RGBtoHex(this.ForeColor) + "';");
			output.WriteLine("  document.getElementById(\"" + this.UniqueID.Replace(":","") + "caption\").style.backgroundColor = '" + RGBtoHex(this.BackColor) + "';");
			output.WriteLine("}else {");
			output.WriteLine("document.getElementById(\"" + this.UniqueID.Replace(":","") + "lstbtn\").innerHTML='" + ddSTR + "';");
			output.WriteLine("document.getElementById(\"" + this.UniqueID.Replace(":","") + "outerexp\").style.color = '" + RGBtoHex(this.ForeColor) + "'; ");
			output.WriteLine("  document.getElementById(\"" + this.UniqueID.Replace(":","") + "caption\").style.backgroundColor = '" + RGBtoHex((Color)this.ViewState["FBackColorExpanded"]) + "';");
			output.WriteLine("} return false;");			
			output.WriteLine("}");
			output.WriteLine("}");
			output.WriteLine("");

			// Browsers other than IE, and Opera, get the dropdown color as a plain background. IE
			// gets absolute positioning, so the dropdown overlays the page below it instead of
			// pushing it down.
			output.WriteLine("   var " + this.UniqueID.Replace(":","") + "bgDropDown = '';");
			output.WriteLine(" if ( (navigator.userAgent.toLowerCase().indexOf('msie') < 0) || (navigator.userAgent.toLowerCase().indexOf('opera') > 0) )");
			output.WriteLine("   " + this.UniqueID.Replace(":","") + "bgDropDown = 'background:" + RGBtoHex(this.DropDownColor) + ";';");
			output.WriteLine(" else ");
			output.WriteLine("   " + this.UniqueID.Replace(":","") + "bgDropDown = 'position:absolute;';");

			output.WriteLine("if (" + this.UniqueID.Replace(":","") + "ie4 || " + this.UniqueID.Replace(":","") + "ns6 )");
			// The whole table markup is one JavaScript string passed to document.write, so it must
			// not contain an unescaped single quote. The caption style places the plain background
			// before the optional gradient filter.
			output.Write("document.write('<table width=\"" + this.Width + "\" id=\"" + this.UniqueID.Replace(":","") + "caption\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" style=\""+ HTMLBackgroundcolorGradient + "" + HTMLBackgroundcolor + "\">");
			output.Write(" <tr><td style=\"text-indent:3;height:" + this.Height + ";color:" + RGBtoHex(this.ForeColor) +";font-family:" + this.Font.ToString() +";font-size:" + this.Font.Size.ToString() + "; \" width=\"90%\" id=\"" + this.UniqueID.Replace(":","") + "tckrlst\" >");
			output.Write("</td><td width=\"10%\" id=\"" + this.UniqueID.Replace(":","") + "lstbtnbg\" align=\"right\" width=\"+" + this.UniqueID.Replace(":","") + "buttonwidth+\"");
			output.Write("><div id=\"" + this.UniqueID.Replace(":","") + "lstbtn\" onClick=\"" + this.UniqueID.Replace(":","") + "expandlist()\">" + bi + "</div></td></tr></table>");
			output.Write("<table id=\"" + this.UniqueID.Replace(":","") + "DDTable\" style=\"border-bottom: 0 outset;border-right: 2 outset;width:" + this.Width + "\" cellspacing=\"0\" cellpadding=\"0\" >");

			// The dropdown row starts hidden. Its style briefly leaves the JavaScript string to
			// splice in the runtime bgDropDown value, then adds the dropdown color or filter
			// computed on the server.
			output.Write(" <tr style=\"display:none;height:0;width:100%\"><td colspan=\"3\" id=\"" + this.UniqueID.Replace(":","") + "tckrexp\" style=\"width:" + this.Width + ";height:0;'+" + this.UniqueID.Replace(":","") + "bgDropDown+'" + DDHTMLBackgroundcolor + "\">");

			output.Write("</td></tr></table>');");

			// The tickerobj and tickerexpandobj lookups, the list build and the first timer tick
			// run only at runtime; in the designer only the static tables are written.
			if ((this.Site == null || !this.Site.DesignMode))
			{
				output.WriteLine("");
				output.WriteLine("if (" + this.UniqueID.Replace(":","") + "ns4) document." + this.UniqueID.Replace(":","") + "tickernsmain.visibility=\"show\";");
				output.WriteLine("" + this.UniqueID.Replace(":","") + "tickerobj = document.getElementById(\"" + this.UniqueID.Replace(":","") + "tckrlst\");");
				output.WriteLine("" + this.UniqueID.Replace(":","") + "tickerexpandobj = document.getElementById(\"" + this.UniqueID.Replace(":","") + "tckrexp\");");
				output.WriteLine("");
				// Builds an outer div with the border, height and font settings, then one child
				// div per message. The child order matches the message indexes that
				// changetickercontent uses to bold the current entry.
				output.WriteLine("" + this.UniqueID.Replace(":","") + "tickercontentstotal = '<div style=\"" + DDstyleheight + "border-width:" + this.ViewState["FBorderWidth"] +";border-style:" + this.ViewState["FBorderStyle"] +";border-color:" + RGBtoHex((Color)this.ViewState["FBorderColor"]) +";text-indent:3;color:" + RGBtoHex(this.ForeColor) +";font-family:" + this.Font.ToString() +";font-size:" + this.Font.Size.ToString() + ";position:relative;\" id=\"" + this.UniqueID.Replace(":","") + "outerexp\">'");
				output.WriteLine("for (i=0;i<" + this.UniqueID.Replace(":","") + "tickercontents.length;i++)");
				output.WriteLine("" + this.UniqueID.Replace(":","") + "tickercontentstotal += '<div style=\"position:relative;\" id=\"" + this.UniqueID.Replace(":","") + "exp\"+i>'+" + this.UniqueID.Replace(":","") + "tickercontents[i]+'</div>';");
				output.WriteLine("" + this.UniqueID.Replace(":","") + "tickercontentstotal += '</div>';");
				output.WriteLine("if (" + this.UniqueID.Replace(":","") + "ie4 || " + this.UniqueID.Replace(":","") + "ns6 )");
				// The list must be injected before the first changetickercontent call, because
				// that call reaches into outerexp's children.
				output.WriteLine("" + this.UniqueID.Replace(":","") + "tickerexpandobj.innerHTML=" + this.UniqueID.Replace(":","") + "tickercontentstotal;");
				output.WriteLine("else{");
				output.WriteLine("" + this.UniqueID.Replace(":","") + "tickerexpandobj.document.write(" + this.UniqueID.Replace(":","") + "tickercontentstotal);");
				output.WriteLine("" + this.UniqueID.Replace(":","") + "tickerexpandobj.document.close();");
				output.WriteLine("}");
				output.WriteLine("" + this.UniqueID.Replace(":","") + "changetickercontent();");
				// Opens the dropdown once at load for the Expanded state, which matches the
				// collapse image chosen for the button earlier.
				if ((TickerPanel.FState)this.ViewState["FState"] == FState.Expanded)
					output.WriteLine("" + this.UniqueID.Replace(":","") + "expandlist()");
			}

			output.WriteLine("</script>");
			output.WriteLine("");
			output.WriteLine("<ilayer id=\"" + this.UniqueID.Replace(":","") + "tckrmain\" visibility=hide><layer id=\"" + this.UniqueID.Replace(":","") + "tckrsub\" left=0 top=0></layer></ilayer>");
			output.WriteLine("<layer id=\"" + this.UniqueID.Replace(":","") + "explyr\" visibility=hide></layer>");

			// Child controls are rendered inside the control's element, after the script and the
			// layers.
			this.RenderContents(output);
			this.RenderEndTag(output);
		}
		#endregion

		// The list in ViewState cannot be serialized itself, so it saves and loads its own state.
		protected override void TrackViewState() { base.TrackViewState(); ((IStateManager)MessageList).TrackViewState(); }
		/// <summary>
		/// The base state and the list state are packed in that order. LoadViewState reads First
		/// and Second back into the same parts, so both methods must change together.
		/// </summary>
		protected override object SaveViewState() { return new Pair(base.SaveViewState(), ((IStateManager)MessageList).SaveViewState()); }
		/// <summary>
		/// The base state is restored before the message list, matching the packing order in
		/// SaveViewState.
		/// </summary>
		protected override void LoadViewState(object s) { base.LoadViewState(((Pair)s).First); ((IStateManager)MessageList).LoadViewState(((Pair)s).Second); }
	}
}
