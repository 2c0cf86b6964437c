/*
 * Renders a collapsible caption bar whose drop-down area lists text messages, for ASP.NET Web
 * Forms pages. Display settings live in view state under fixed keys with defaults from the
 * constructor. The message list is kept in session state instead: SaveViewState stores it, and
 * TrackViewState (on postback) and LoadViewState read it back. Render turns the settings into CSS
 * filter strings and writes the messages into a hidden SELECT. It then emits script that reads
 * those options, writes the caption and drop-down tables with document.write, and defines the
 * per-control expandlist function that toggles the drop-down. Client element ids and script
 * variable names take the UniqueID with ':' removed as a prefix, so several panels can share a
 * page.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.Design;
using System.Web.SessionState;
using System.Drawing.Design;

 
namespace BraleTra
{
	/// <summary>
	/// ParseChildren(true, "MessageList") makes the page parser treat the control's inner markup as
	/// items of MessageList rather than as child controls, and DefaultProperty points the
	/// designer's property grid at the same list.
	/// </summary>
	[  
	DefaultProperty("MessageList"),	
	ToolboxData("<{0}:SmartPanel runat=server></{0}:SmartPanel>"),
	ParseChildren(true, "MessageList")
	]
	public class SmartPanel: WebControl 
	{
		/// <summary>
		/// Initial state of the drop-down. Render and the emitted script act only on Expanded; any
		/// other value shows the caption with the drop-down hidden.
		/// </summary>
		public enum FState
      {
         Collapsed = 0,
         Expanded = 1
      }

      /// <summary>
      /// Orientation of the caption and drop-down gradients. Render casts it to int and passes it
      /// as the Gradient filter's GradientType, so 0 gives a vertical gradient and 1 a horizontal
      /// one.
      /// </summary>
      public enum FGradientOr
      {  				
         Vertical = 0,
         Horizontal = 1
       }

		/// <summary>
		/// Messages shown in the drop-down. LoadFromViewState can swap this reference for the
		/// collection stored in session, so callers should always read it through MessageList.
		/// </summary>
		private ListItemCollection messageList;
		
		/// <summary>
		/// Cached on the first GetSession call that finds an HttpContext, then reused for the rest
		/// of the control's life.
		/// </summary>
		private HttpSessionState session ;
    
		/// <summary>
		/// Filled from Request.Browser during Render; the emitted script updates gradient filter
		/// colours only when this equals "IE".
		/// </summary>
		private string browserName = "IE";

		/// <summary>
		/// Sets defaults for every view-state key the properties and Render read, so their casts
		/// never meet a missing entry. These writes happen before view-state tracking starts, so
		/// they act as defaults and are not saved; only later assignments are round-tripped.
		/// </summary>
		public SmartPanel()
		{		   

         ViewState["FState"] = FState.Collapsed;	
			ViewState["FDDGradientOr"] = FGradientOr.Vertical;
			ViewState["FCGradientOr"] = FGradientOr.Vertical;
         ViewState["FBExpanded"] =  "";
         ViewState["FBCollapsed"] =  "";
			ViewState["FBackColor"] = Color.Gainsboro;
			ViewState["FBackColorTo"] = Color.Empty;
			ViewState["FBackColorExpanded"] = Color.Gainsboro;
			ViewState["FBackColorExpandedTo"] = Color.Empty;
			ViewState["FDropDownColor"] = Color.Gainsboro;
			ViewState["FDropDownColorTo"] = Color.Empty;
	      ViewState["FBorderColor"] = Color.DodgerBlue;
			ViewState["FBorderWidth"] = 1;
			ViewState["FBorderStyle"] = BorderStyle.Solid;
			ViewState["FOpacity"] = 100;
			ViewState["FDropDownHeight"] = 0;
			ViewState["FTitle"] = "";
			messageList = new ListItemCollection();

			// The caption table takes these values (30 and 150 pixels unless changed) for its
			// height and width.
			this.Height = 30;
			this.Width = 150;
		}

		/// <summary>
		/// Returns the current request's session, or null when no HttpContext exists or no session
		/// was cached earlier.
		/// </summary>
		internal HttpSessionState GetSession()
        {
			 if ((session) == null && HttpContext.Current != null)
            {
                session = HttpContext.Current.Session;
            }
            return session;
		}
 
		[Category("Appearance"),		
		Browsable(true),
		Description("Set title text of caption.")]
		public string TitleText
		{
			get
			{
				return (string)ViewState["FTitle"];
			}

			set
			{ 
				ViewState["FTitle"] = value;
			}
		}
      
		[Browsable(true),
		Category("Appearance"),
		Description("Set bordercolor of dropdown element.")]
		public Color DropDownBorderColor
		{
			get
			{
				return (Color)ViewState["FBorderColor"];
			}

			set
			{ 
				ViewState["FBorderColor"] = value;
			}
		}
      
		[Browsable(true),
		Category("Appearance"),
		Description("Set borderwidth of dropdown element.")]      
		public int DropDownBorderWidth
		{
			get
			{
				return (int)ViewState["FBorderWidth"];
			}

			set
			{ 
				ViewState["FBorderWidth"] = value;
			}
		}
      
		/// <summary>
		/// A value of 0 or less leaves the drop-down at its natural height; a positive value sets
		/// that height and turns on scrolling.
		/// </summary>
		[Browsable(true),
		Category("Layout"),
		Description("Set height dropdown element (0 = auto).")]      
		public int DropDownHeight
		{
			get
			{
				return (int)ViewState["FDropDownHeight"];
			}

			set
			{ 
				ViewState["FDropDownHeight"] = value;
			}
		}

      
		/// <summary>
		/// Written unchanged into the alpha filter's opacity argument, where 100 means fully
		/// opaque.
		/// </summary>
		[Browsable(true),
		Category("Appearance"),
		Description("Set transparency dropdown element.")]      
		public int DropDownOpacity
		{
			get
			{
				return (int)ViewState["FOpacity"];
			}

			set
			{ 
				ViewState["FOpacity"] = value;
			}
		}
		      
		/// <summary>
		/// Render writes the enum member name (for example "Solid") as the CSS border-style value.
		/// </summary>
		[Browsable(true),
		Category("Appearance"),
		Description("Set borderstyle of dropdown element.")]      
		public BorderStyle DropDownBorderStyle
		{
			get
			{
				return (BorderStyle)ViewState["FBorderStyle"];
			}

			set
			{ 
				ViewState["FBorderStyle"] = value;
			}
		}

		/// <summary>
		/// Stored under its own view-state key rather than in the base control's style, so Render
		/// reads it from view state directly.
		/// </summary>
		[Browsable(true),
		Category("Appearance"),
		Description("Set Ticker Back color.")]
		public override Color BackColor
		{
			get
			{
				return (Color)ViewState["FBackColor"];
			}

			set
			{ 
				ViewState["FBackColor"] = value;
			}
		}
      
		/// <summary>
		/// Color.Empty means no gradient: the caption gets a flat BackColor background; any other
		/// colour becomes the gradient end colour.
		/// </summary>
		[Browsable(true),
		Category("Appearance"),
		Description("Set Ticker Gradient color.")]
		public Color BackColorTo
      {
			get
			{
				return (Color)ViewState["FBackColorTo"];
			}

			set
			{ 
				ViewState["FBackColorTo"] = value;
			}
		}
      
		[Browsable(true),
		Category("Appearance"),
		Description("Set Ticker Backgroundcolor when expanded.")]
		public Color BackColorExpanded
		{
			get
			{
				return (Color)ViewState["FBackColorExpanded"];
			}

			set
			{ 
				ViewState["FBackColorExpanded"] = value;
			}
		}

		[Browsable(true),
		Category("Appearance"),
		Description("Set Ticker Gradientcolor when expanded.")]		
		public Color BackColorExpandedTo
		{
			get
			{
				return (Color)ViewState["FBackColorExpandedTo"];
			}

			set
			{ 
				ViewState["FBackColorExpandedTo"] = value;
			}
		}
      
		[Browsable(true),
		Category("Appearance"),
		Description("Set Backgroundcolor of dropdown element.")]
		public Color DropDownColor
		{
			get
			{
				return (Color)ViewState["FDropDownColor"];
			}

			set
			{ 
				ViewState["FDropDownColor"] = value;
			}
		}
      
		[Browsable(true),
		Category("Appearance"),
		Description("Set Gradientcolor of dropdown element.")]		
		public Color DropDownColorTo
		{
			get
			{
				return (Color)ViewState["FDropDownColorTo"];
			}

			set
			{ 
				ViewState["FDropDownColorTo"] = value;
			}
		}

		/// <summary>
		/// URL of the image shown while the panel is expanded, where clicking it collapses the
		/// panel; ButtonExpanded is the image shown while collapsed.
		/// </summary>
		[Browsable(true),
		Category("Appearance"),
		Description("Button when panel is collapsed."),
		Editor(typeof(BraleTra.Design.ImageUrlEditor), typeof(UITypeEditor))]		
		public string ButtonCollapsed
		{
			get
			{
				return (string)ViewState["FBCollapsed"];
			}

			set
			{ 
				ViewState["FBCollapsed"] = value;
			}
		}
      
		[Browsable(true),
		Category("Appearance"),
		Description("Button when panel is expanded."),
		Editor(typeof(BraleTra.Design.ImageUrlEditor), typeof(UITypeEditor))]		
		public string ButtonExpanded
		{
			get
			{
				return (string)ViewState["FBExpanded"];
			}

			set
			{ 
				ViewState["FBExpanded"] = value;
			}
		}

		/// <summary>
		/// Only the first render uses this value. After that, expandlist switches the panel on the
		/// client without updating it.
		/// </summary>
		[Browsable(true),
		Category("Behavior"),
		Description("Default state of the panel.")]		
		public FState State
		{
			get
			{
				return (FState)ViewState["FState"];
			}

			set
			{ 
				ViewState["FState"] = value;
			}
		}
      
		[Browsable(true),
		Category("Appearance"),
		Description("Set Gradient orientation.")]		
		public FGradientOr GradientOrientation
		{            
			get
			{
				 return (FGradientOr)ViewState["FCGradientOr"];
			}

			set
			{
				 ViewState["FCGradientOr"] = value;
			}
		}
      
		[Browsable(true),
		Category("Appearance"),
		Description("Set Gradient orientation drop down element.")]		
		public FGradientOr DropDownGradientOrientation
		{            
			get
			{
				 return (FGradientOr)ViewState["FDDGradientOr"];
			}

			set
			{
				 ViewState["FDDGradientOr"] = value;
			}
		}
      
		/// <summary>
		/// Read-only; items come from the control's inner markup or from the designer editor, and
		/// on postback from the collection stored in session.
		/// </summary>
		[Browsable(true),
		PersistenceMode(PersistenceMode.InnerDefaultProperty),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Category("Appearance"),
		Description("Specifies the list of messages"),
		Editor(typeof(BraleTra.Design.ListItemEditor),
		typeof(UITypeEditor))]
		public ListItemCollection MessageList
		{
			get
			{	
				return messageList;
			}
		}
      
		/// <summary>
		/// Looks up the message list saved by SaveViewState and replaces the field with it when
		/// found; if no entry exists, the current collection stays as it is.
		/// </summary>
		protected void LoadFromViewState()
      {        	
         // The session key is the request path plus UniqueID with ':' and '_' removed, so the key
         // must be built here exactly as SaveViewState builds it. For example, path "/a.aspx" and
         // UniqueID "ctl0:Panel_1" give "/a.aspxctl0Panel1MessageList".
         string key =  UniqueID.Replace(":", string.Empty);
         key = Page.Request.Path + key.Replace("_", string.Empty);
         object stored = GetSession()[key + "MessageList"];
			
			if (stored != null)
			{				
			  messageList = (ListItemCollection)stored;
			}
      
      }

		/// <summary>
		/// Restores the view-state properties first, then reloads the message list from session.
		/// </summary>
		protected override void LoadViewState(object savedState)
      {		
		
         base.LoadViewState(savedState);
         LoadFromViewState();
      }

   	/// <summary>
   	/// Writes the current MessageList into session under the same key LoadFromViewState reads, then
   	/// returns only the base view state, so the messages never travel in the page's view state.
   	/// </summary>
   	protected override object SaveViewState()
		{
         string key = UniqueID.Replace(":", string.Empty);
         key = Page.Request.Path + key.Replace("_", string.Empty);
         GetSession()[key + "MessageList"] = MessageList;
			return base.SaveViewState();
		}

		/// <summary>
		/// On a postback the session list is loaded here, before view state is restored. This
		/// replaces whatever collection the field held, including items parsed from markup for this
		/// request.
		/// </summary>
		protected override void TrackViewState()
      {
         if (Page.IsPostBack)
            LoadFromViewState();
         base.TrackViewState();
     }

		/// <summary>
		/// Writes the messages as options of a hidden SELECT with id prefix + "_ID"; the emitted
		/// script later copies each option's value into its message array.
		/// </summary>
		private void RenderMessageList(string id, HtmlTextWriter writer)
		{	 			
			writer.WriteLine("<SELECT style=\"visibility:hidden;display:none;\" id=\""+id+"_ID\">");	
			foreach (ListItem item in MessageList)
			{				
				// The attribute-encoded item text goes into VALUE, and that value is the string
				// the script later inserts into the drop-down.
				writer.WriteLine(" <OPTION VALUE=\""+ HttpUtility.HtmlAttributeEncode(item.Text) +"\">" + item.Text);
			}
			writer.WriteLine("</SELECT>");
		}

		/// <summary>
		/// Drops the alpha byte and formats the remaining 24 bits as six uppercase hex digits. For
		/// example, DodgerBlue (ARGB 0xFF1E90FF) becomes "#1E90FF", and Color.Empty (0) becomes
		/// "#000000".
		/// </summary>
		protected string RGBtoHex(Color myColor) 
		{
			int argb = myColor.ToArgb();
            string hex = string.Format("#{0:X6}", (argb & 16777215));   
            return hex;
        } 
      
		/// <summary>
		/// Output order matters: the style block comes first, then the hidden SELECT (outside
		/// design mode), the begin tag, a design-time preview, the script that reads the SELECT and
		/// writes the visible tables, then the contents and end tag.
		/// </summary>
		protected override void Render(HtmlTextWriter output)
		{  
			HttpBrowserCapabilities browser = Page.Request.Browser;
			browserName = browser.Browser;
		    // Both images use the same id, prefix + "button". Only one is on the page at a time,
		    // because the script swaps the lstbtn div's contents and then sets that id's src.
		    var expandedImage = "<img id=\"" + UniqueID.Replace(":","") + "button\" src=\"" + ButtonExpanded.ToString() + "\">";
			var collapsedImage = "<img id=\"" + UniqueID.Replace(":","") + "button\" src=\"" + ButtonCollapsed.ToString() + "\">";
		   var buttonHtml = "";
			// An expanded panel shows the ButtonCollapsed image, and a collapsed one shows the
			// ButtonExpanded image.
			if (State == FState.Expanded)
			{  
				buttonHtml = collapsedImage;
			}
			else if (State == FState.Collapsed)
			{  
				buttonHtml = expandedImage;
			}
			else
			{  
				buttonHtml = "Expand";
			}
			var backColorHex = RGBtoHex(BackColor);
			var captionBackground = "background:" + backColorHex + ";";
			var captionStyle = "";
      	// With no gradient end colour the caption gets a plain background. Otherwise it gets an IE
      	// Gradient filter from BackColor to BackColorTo, with the orientation enum as
      	// GradientType.
      	if ((Color)ViewState["FBackColorTo"] == Color.Empty) 
		   {
            captionStyle = "background:" + backColorHex + ";";       
         } 
			else 
			{  
				int gradientType = (int)ViewState["FCGradientOr"];          
            var backColorToHex = RGBtoHex((Color)ViewState["FBackColorTo"]);
            captionStyle =  "filter:progid:DXImageTransform.Microsoft.Gradient(GradientType="+ gradientType +", StartColorStr="+ backColorHex +", EndColorStr="+ backColorToHex +");";
         } 
			/* Opacity */
      	var dropDownStyle = "";
      	// Without a gradient, the drop-down gets a solid DropDownColor plus an alpha filter. With
      	// a gradient, the Gradient and Alpha transforms are combined in one filter declaration.
      	if ((Color)ViewState["FDropDownColorTo"] == Color.Empty) 
			{
            dropDownStyle = "filter:alpha(opacity="+ ViewState["FOpacity"].ToString() +");";
            dropDownStyle = "background:"+ RGBtoHex((Color)ViewState["FDropDownColor"]) + ";" + dropDownStyle + "";         
         } 
			else 
			{  
				int dropDownGradientType = (int)ViewState["FDDGradientOr"];            
            // The leading space separates this transform from the Gradient transform it is
            // appended to at the next step.
            var alphaFilter = " progid:DXImageTransform.Microsoft.Alpha(opacity="+ ViewState["FOpacity"].ToString() +")";
            var dropDownColorToHex = RGBtoHex((Color)ViewState["FDropDownColorTo"]);            
            dropDownStyle =  "filter:progid:DXImageTransform.Microsoft.Gradient(GradientType="+dropDownGradientType +", StartColorStr="+ RGBtoHex((Color)ViewState["FDropDownColor"])  +", EndColorStr="+ dropDownColorToHex +")"+ alphaFilter +";";            
         } 
			var dropDownHeightStyle = "";
			// Only a positive DropDownHeight produces a height and overflow:auto; 0 leaves the
			// height to the content.
			if ((int)ViewState["FDropDownHeight"] > 0) 
			{  
				dropDownHeightStyle =  "height:"+ ViewState["FDropDownHeight"].ToString() +";overflow:auto;";
			}  

			// The cursor rule targets the lstbtn div that holds the expand/collapse image.
			output.WriteLine("<style>");
			output.WriteLine("<!--");
			output.WriteLine("");
			output.WriteLine("#"+ UniqueID.Replace(":","") + "lstbtn {");
			output.WriteLine("cursor:pointer;cursor:hand;");
			output.WriteLine("}");     
			output.WriteLine("position:relative;");
			output.WriteLine("border:1px solid #FFFFFF;");
			output.WriteLine("height:"+ Height.ToString() +";");
			output.WriteLine("text-align:right;");
			output.WriteLine("");
			output.WriteLine("-->");
			output.WriteLine("</style>");

			// Outside design mode (no Site, or Site not in design mode) the hidden SELECT is
			// written so that the script below can read it.
			if (Site == null || Site.DesignMode == false)
			{
				RenderMessageList(UniqueID.Replace(":",""), output);
			}

      	RenderBeginTag(output);
      
      	// At design time a static span previews the caption style, title and ButtonExpanded image,
      	// because the designer does not run the script.
      	if (Site != null && Site.DesignMode) 
			{
				var istr = string.Empty;
				if (ButtonExpanded.Length > 0)
				{
					istr = "<img src='" + ButtonExpanded +  "' align='right'>";
				}
      		BRIRENEXDebug.OutputDebugString("designtime");
      		output.WriteLine("<span style='" + captionStyle +"width:" + Width +";height:"+ Height +";'>" + istr + TitleText + "</span>");      	
      	}
		
         // The script runs inline while the page loads. It reads the SELECT written above and uses
         // document.write, so it must stay after the SELECT in the output.
         output.WriteLine("<script language=\"JavaScript1.2\">");
         output.WriteLine("");
         // Every script variable and function name starts with the prefix, so each panel's copy of
         // this script keeps its own state.
         output.WriteLine("var " + UniqueID.Replace(":","") + "tickercontents = new Array();");
         output.WriteLine(" for (var i = 0; i< document.getElementById('"+ UniqueID.Replace(":","") + "_ID').options.length; i++)\t\t");
         output.WriteLine(" {\t\t\t\t\t\t\t\t\t\t\t\t\t");
				output.WriteLine("" + UniqueID.Replace(":","") + "tickercontents[i]= document.getElementById('"+ UniqueID.Replace(":","") + "_ID').options[i]['value'];");
         output.WriteLine(" }\t\t\t\t\t\t\t\t\t\t\t\t\t");
         output.WriteLine("");
         output.WriteLine("var " + UniqueID.Replace(":","") + "captionbgcolor = '"+ RGBtoHex(this.BackColor) + "';");
         output.WriteLine("var " + UniqueID.Replace(":","") + "ie4 = true;");
         output.WriteLine("var " + UniqueID.Replace(":","") + "ns6 = false;");
         output.WriteLine("var " + UniqueID.Replace(":","") + "ns4 = false;");
         output.WriteLine("");
         output.WriteLine("var " + UniqueID.Replace(":","") + "currentmessage = 0;");
         output.WriteLine("var " + UniqueID.Replace(":","") + "tickercontentstotal = '';");
         output.WriteLine("");
         // Toggles the display of the drop-down row (the parent of the tckrexp cell). After
         // toggling, hidden means it just collapsed: the expand image, BackColor and a flat bottom
         // border are applied. Otherwise the collapse image, BackColorExpanded and a 2-pixel
         // bottom border are applied.
         output.WriteLine("function " + UniqueID.Replace(":","") + "expandlist(e){");
			output.WriteLine("if (" + UniqueID.Replace(":","") + "ie4 || " + UniqueID.Replace(":","")  + "ns6){");
         output.WriteLine("" + UniqueID.Replace(":","") + "tickerexpand_parent= document.getElementById(\"" + UniqueID.Replace(":","") + "tckrexp\").parentNode");
         // An empty display value shows the row; the row is written with display:none, so the
         // first call expands it.
         output.WriteLine("" + UniqueID.Replace(":","") + "tickerexpand_parent.style.display=(" + UniqueID.Replace(":","") + "tickerexpand_parent.style.display==\"none\")? \"\" : \"none\"");
         output.WriteLine(" if (" + UniqueID.Replace(":","") + "tickerexpand_parent.style.display == \"none\") {");
         output.WriteLine("  document.getElementById(\"" + UniqueID.Replace(":","") + "lstbtn\").innerHTML='" + expandedImage + "';");
         output.WriteLine("  document.getElementById(\"" + UniqueID.Replace(":","") + "tckrlst\").style.color = '" + RGBtoHex(this.ForeColor) +  "';");
         output.WriteLine(" document.getElementById(\"" + UniqueID.Replace(":","") + "button\").src ='" + this.ViewState["FBExpanded"].ToString() + "';");
         output.WriteLine(" document.getElementById(\"" + UniqueID.Replace(":","") + "DDTable\").style.borderBottom = \"0 outset\";");
         output.WriteLine("  document.getElementById(\"" + UniqueID.Replace(":","") + "caption\").style.backgroundColor = '" + RGBtoHex(this.BackColor) + "';");
         // Gradient end colours are rewritten only when the caption was given a gradient filter
         // and the request reported IE, since the filters collection is used directly.
         if ((BackColorTo != System.Drawing.Color.Empty == true) & (browserName == "IE")) 
			{
				output.WriteLine("  document.getElementById(\"" + UniqueID.Replace(":","") + "caption\").filters.item(\"DXImageTransform.Microsoft.Gradient\").StartColorStr = '" + RGBtoHex(this.BackColor) + "';");
				output.WriteLine("  document.getElementById(\"" + UniqueID.Replace(":","") + "caption\").filters.item(\"DXImageTransform.Microsoft.Gradient\").EndColorStr = '" + RGBtoHex(BackColorTo) +  "';");
			}
         // Expanded branch: shows the ButtonCollapsed image and switches the caption to the
         // expanded colours.
         output.WriteLine(" }else {");
         output.WriteLine(" document.getElementById(\"" + UniqueID.Replace(":","") + "button\").src ='" + this.ViewState["FBCollapsed"].ToString() + "';");
         output.WriteLine("document.getElementById(\"" + UniqueID.Replace(":","") + "tckrlst\").style.color = '" + RGBtoHex(this.ForeColor) + "';");
         output.WriteLine(" document.getElementById(\"" + UniqueID.Replace(":","") + "DDTable\").style.borderBottom = \"2 outset\";");
         // When the expanded colours have no gradient, only the plain background colour changes.
         output.WriteLine("  document.getElementById(\"" + UniqueID.Replace(":","") + "caption\").style.backgroundColor = '" + RGBtoHex((Color)ViewState["FBackColorExpanded"]) + "';");
         if ((BackColorExpandedTo != System.Drawing.Color.Empty == true) & (browserName == "IE")) 
			{
				output.WriteLine("  document.getElementById(\"" + UniqueID.Replace(":","") + "caption\").filters.item(\"DXImageTransform.Microsoft.Gradient\").StartColorStr = '" + RGBtoHex((Color)ViewState["FBackColorExpanded"]) + "';");
				output.WriteLine("  document.getElementById(\"" + UniqueID.Replace(":","") + "caption\").filters.item(\"DXImageTransform.Microsoft.Gradient\").EndColorStr = '" + RGBtoHex((Color)ViewState["FBackColorExpandedTo"])  + "';");
			}
         output.WriteLine("}");
         output.WriteLine("} else{");
         output.WriteLine("document."+ UniqueID.Replace(":","") +"expandlayer.left = e.pageX-e.layerX");
         output.WriteLine("document."+ UniqueID.Replace(":","") +"expandlayer.top = e.pageY-e.layerY");
         output.WriteLine("document."+ UniqueID.Replace(":","") +"expandlayer.visibility=(document."+ UniqueID.Replace(":","") +"expandlayer.visibility==\"hide\")? \"show\" : \"hide\";");
         output.WriteLine("if (document."+ UniqueID.Replace(":","") +"expandlayer.visibility == \"hide\") {");
         output.WriteLine("document.getElementById(\"" + UniqueID.Replace(":","") + "lstbtn\").innerHTML='" + expandedImage + "';");
         output.WriteLine("document.getElementById(\"" + UniqueID.Replace(":","") + "outerexp\").style.color = '" + RGBtoHex(this.ForeColor) + "';");
         output.WriteLine("  document.getElementById(\"" + UniqueID.Replace(":","") + "caption\").style.backgroundColor = '" + RGBtoHex(this.BackColor) + "';");
         output.WriteLine("}else {");
         output.WriteLine("document.getElementById(\"" + UniqueID.Replace(":","") + "lstbtn\").innerHTML='" + collapsedImage + "';");
         output.WriteLine("document.getElementById(\"" + UniqueID.Replace(":","") + "outerexp\").style.color = '" + RGBtoHex(this.ForeColor) + "'; ");
         output.WriteLine("  document.getElementById(\"" + UniqueID.Replace(":","") + "caption\").style.backgroundColor = '" + RGBtoHex((Color)ViewState["FBackColorExpanded"]) + "';");
         output.WriteLine("} return false;");
         output.WriteLine("}");
         output.WriteLine("}");
         output.WriteLine("");
         // In browsers whose user agent lacks "msie", or contains "opera", the drop-down cell gets
         // a plain DropDownColor background. Otherwise it is positioned absolutely and relies on
         // the filter in the drop-down style.
         output.WriteLine("   var " + UniqueID.Replace(":","") + "bgDropDown = '';");
         output.WriteLine(" if ( (navigator.userAgent.toLowerCase().indexOf('msie') < 0) || (navigator.userAgent.toLowerCase().indexOf('opera') > 0) )");
         output.WriteLine("   "+ UniqueID.Replace(":","") +"bgDropDown = 'background:" + RGBtoHex(this.DropDownColor) + ";';");
         output.WriteLine(" else ");
         output.WriteLine("   " + UniqueID.Replace(":","") + "bgDropDown = 'position:absolute;';");
         output.WriteLine("if ("+ UniqueID.Replace(":","") + "ie4 || " + UniqueID.Replace(":","") + "ns6 )");
         // The caption table and drop-down table are emitted as one single-quoted document.write
         // string, so values inside it must not contain unescaped single quotes.
         output.Write("document.write('<table width=\"" + this.Width + "\" id=\"" + UniqueID.Replace(":","") + "caption\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" style=\"" + captionBackground + "" + captionStyle +"\">");
         output.Write(" <tr><td style=\"text-indent:3;height:"+ Height.ToString() + ";color:" + RGBtoHex(this.ForeColor) + ";font-family:"+ this.Font.ToString() +";font-size:"+ this.Font.Size.ToString() + "; \" width=\"90%\" id=\"" + UniqueID.Replace(":","")  + "tckrlst\" >");
         // The title is JavaScript-string-encoded because it sits inside the single-quoted
         // document.write literal.
         output.Write(" "+ HttpUtility.JavaScriptStringEncode((string) ViewState["FTitle"]) + "</td><td width=\"10%\" id=\"" + UniqueID.Replace(":","") + "lstbtnbg\" align=\"right\" ");
         output.Write("><div id=\"" + UniqueID.Replace(":","") +"lstbtn\" onClick=\"" + UniqueID.Replace(":","") + "expandlist()\">" + buttonHtml + "</div></td></tr></table>");
         output.Write("<table id=\"" + UniqueID.Replace(":","") + "DDTable\" style=\"border-bottom: 0 outset;border-right: 2 outset;width:" + this.Width + "\" cellspacing=\"0\" cellpadding=\"0\" >");
         // The bgDropDown script variable is spliced into the document.write string by closing the
         // literal, concatenating, and reopening it.
         output.Write(" <tr style=\"display:none;height:0;width:" + this.Width + "\"><td colspan=\"3\" id=\"" + UniqueID.Replace(":","") + "tckrexp\" style=\"width:" + this.Width +";height:0;'+" + this.UniqueID.Replace(":","") + "bgDropDown+'" + dropDownStyle + "\">");
         output.Write("</td></tr></table>');");
         output.WriteLine("");
         output.WriteLine("if ("+ UniqueID.Replace(":","") + "ns4) document."+ UniqueID.Replace(":","") + "tickernsmain.visibility=\"show\";");
         output.WriteLine("" + UniqueID.Replace(":","") + "tickerobj = document.getElementById(\"" + UniqueID.Replace(":","") + "tckrlst\");");
         output.WriteLine("" + UniqueID.Replace(":","") + "tickerexpandobj = document.getElementById(\"" + UniqueID.Replace(":","") + "tckrexp\");");
         output.WriteLine("");
         // Wraps all messages in one bordered div whose border, colour, font and optional fixed
         // height come from the drop-down properties; each message follows as its own div.
         output.WriteLine("" + UniqueID.Replace(":","") + "tickercontentstotal = '<div style=\"" + dropDownHeightStyle + "border-width:" + ViewState["FBorderWidth"].ToString() + ";border-style:" + ViewState["FBorderStyle"].ToString() + ";border-color:" + RGBtoHex((Color)ViewState["FBorderColor"]) + ";text-indent:3;color:" + RGBtoHex(ForeColor) + ";font-family:"+ Font.ToString() +";font-size:"+ Font.Size.ToString() + ";position:relative;\" id=\"" + UniqueID.Replace(":","") + "outerexp\">'");
         output.WriteLine("for (i=0;i<" + UniqueID.Replace(":","") + "tickercontents.length;i++)");
         // Message divs get ids prefix + "exp0", prefix + "exp1" and so on, in the order of the
         // SELECT options.
         output.WriteLine("" + UniqueID.Replace(":","") + "tickercontentstotal += '<div style=\"position:relative;\" id=\"" + UniqueID.Replace(":","") + "exp\"+i>'+" + UniqueID.Replace(":","") + "tickercontents[i]+'</div>';");
         output.WriteLine("" + UniqueID.Replace(":","") + "tickercontentstotal += '</div>';");
         output.WriteLine("if ("+ UniqueID.Replace(":","") + "ie4 || " + UniqueID.Replace(":","") + "ns6 )");
         // Fills the drop-down cell with the assembled HTML once, at load time; expanding or
         // collapsing later only toggles the row's visibility.
         output.WriteLine("" + UniqueID.Replace(":","") + "tickerexpandobj.innerHTML=" + UniqueID.Replace(":","") + "tickercontentstotal;");
         output.WriteLine("else{");
         output.WriteLine(""+UniqueID.Replace(":","") + "tickerexpandobj.document.write(" + UniqueID.Replace(":","") + "tickercontentstotal);");
         output.WriteLine("" + UniqueID.Replace(":","") + "tickerexpandobj.document.close();");
         output.WriteLine("}");
         // For an initially expanded panel, calling expandlist once after the tables exist turns
         // the hidden row visible and applies the expanded colours and button image.
         if ((FState)ViewState["FState"] == FState.Expanded) 
			{
				output.WriteLine(""+UniqueID.Replace(":","") + "expandlist()");
			}
         output.WriteLine("</script>");
         output.WriteLine("");
         output.WriteLine("<ilayer id=\"" + UniqueID.Replace(":","")+"tckrmain\" visibility=hide><layer id=\""+UniqueID.Replace(":","")+"tckrsub\" left=0 top=0></layer></ilayer>");  
         output.WriteLine("<layer id=\"" + UniqueID.Replace(":","")+"explyr\" visibility=hide></layer>");                        
		
      	// Child contents are written after the script and layers, just inside the end tag.
      	RenderContents(output);

			RenderEndTag(output);
		}
	}
}
