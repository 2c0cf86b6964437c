/*
 * Renders a browser-side rich-text HTML editor as an ASP.NET server control and reads the edited
 * HTML back when the page is posted. At render time it loads an embedded HTML template and
 * replaces placeholder tags in it with property values. It then writes a hidden input, an optional
 * toolbar of image buttons, an optional row of drop-down lists and a View HTML check box, a hidden
 * textarea holding the encoded starting content, and an iframe. On postback the hidden field's
 * value replaces the contents of the Lines collection kept in ViewState. Some settings live
 * directly in ViewState, while the field-backed settings are serialized to strings there in
 * SaveViewState and TrackViewState and rebuilt in LoadViewState. Every element id, field name and
 * client function name starts with the same prefix derived from UniqueID, so all of these must be
 * built the same way.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data.Sql;
using System.Drawing;
using System.Reflection;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Windows.Forms;
using System.Security.Policy;
using System.Security.Permissions;

namespace BraleTra
{
	/// <summary>
	/// ParseChildren(true) makes nested tags in the page markup set properties such as ComboBoxes,
	/// FontList, Glyphs and Lines instead of adding child controls, and ToolboxData gives the tag
	/// inserted from the toolbox.
	/// </summary>
	[
	DefaultProperty("Text"), 
	ToolboxData("<{0}:HtmlEdit runat=server></{0}:HtmlEdit>"), 
	ParseChildren(true)	
	]
	public class HtmlEdit : WebControl, IPostBackDataHandler
	{      
		/// <summary>
		/// Backing field for BackgroundColor; it only reaches ViewState when SaveViewState or
		/// TrackViewState copies it there.
		/// </summary>
		private Color BGColor;  		
		private bool EdEdit;
		/// <summary>
		/// Stays "IE" until OnPreRender replaces it with the requesting browser's name;
		/// RenderContents uses it only to choose between alt and title for the toolbar images.
		/// </summary>
		private string CurrBrowser = "IE";
		/// <summary>
		/// These three settings objects are held in fields, not ViewState, and round-trip through
		/// SaveToString and LoadFromString under the keys "Comboboxes", "FontList" and "Glyphs".
		/// </summary>
		private ComboBoxes FComboboxes = new ComboBoxes();
		private FontList FFontList = new FontList();
		private Glyphs FGlyphs = new Glyphs();
      public HtmlEdit() 
		{
			// The getters of ShowToolBar, ShowComboboxes, ViewHTML and Lines cast these entries
			// without checking, so the keys must be seeded here before any getter runs.
			this.ViewState["FShowToolBar"] = true;
			this.ViewState["FShowComboboxes"] = true;
			this.ViewState["FViewHTML"] = false;
			this.ViewState["FLines"] = new ListItemCollection();
			BackgroundColor = Color.Empty;
			EditorEditable = true;
			Font.Name = "Arial";
			Font.Size= 12;
			ForeColor = Color.Black;
			Height = 400;
			Width = 600;
			BorderWidth = 0;
			BorderColor = Color.Black;

			// The font list is filled here only in design mode; at run time RenderContents fills
			// it on first render when it is still empty.
			if (Site!=null && Site.DesignMode)
				SetDefaultFonts();
		}

		/// <summary>
		/// Clears FontList.Values and refills it with eight family names, so the font drop-down
		/// never renders without options.
		/// </summary>
		private void SetDefaultFonts()
		{
			ListItemCollection c = FFontList.Values;
      c.Clear();
			c.Add("Arial");
			c.Add("Comic Sans MS");
			c.Add("Courier New");
			c.Add("Lucida Console");
			c.Add("Tahoma");
			c.Add("Times New Roman");
			c.Add("Trebuchet MS");
			c.Add("Verdana");
		}

		/// <summary>
		/// The background color for the control.
		/// </summary>
		[
		Category("Appearance"),                           
		DefaultValue("Color.Empty"),
		Browsable(true),                
		Description("Set the background color of the editbox.")
		]    
		public Color BackgroundColor 
		{                     
		 get{ return BGColor; } 
		 set{ BGColor = value; }   
		}   

		[                     
		Browsable(true),                
		DefaultValue(true),       
		Category("Appearance"),                              
		Description("Set the content of the editor editable or not.")
		]    
		public bool EditorEditable 
		{
		 get {return EdEdit ; } 
		 set {EdEdit = value ; }
		}

		/// <summary>
		/// Set one or more comboboxes and single character values
		/// </summary>
		[
		Category("Appearance"),                              
		NotifyParentProperty(true),
		PersistenceMode(PersistenceMode.InnerProperty),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Bindable(true)
		]
		public ComboBoxes ComboBoxes
		{
			get{ return this.FComboboxes; }
			set{ this.FComboboxes = value; }
		}

		/// <summary>
		/// Set the choice of fonts in the fontlist
		/// </summary>
		[
		Category("Appearance"),                              
		NotifyParentProperty(true),
		PersistenceMode(PersistenceMode.InnerProperty),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Bindable(true)
		]
		public FontList FontList
		{
			get{ return this.FFontList; }
			set{ this.FFontList = value; }
		}

		/// <summary>
		/// Set the icons to change the selected text in the editor
		/// </summary>
		[
		Category("Appearance"),                              
		NotifyParentProperty(true),
		PersistenceMode(PersistenceMode.InnerProperty),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Bindable(true)
		]
		public Glyphs Glyphs
		{
			get{ return this.FGlyphs; }
			set{ this.FGlyphs = value; }
		}

		/// <summary>
		/// Specifies the lines displayed when running the editor.
		/// </summary>
		[
		DescriptionAttribute("Specifies the lines displayed when running the editor."),
      CategoryAttribute("Appearance"),                              
		PersistenceMode(PersistenceMode.InnerProperty),
		Editor(typeof(BraleTra.Design.ListItemEditor),typeof(System.Drawing.Design.UITypeEditor)),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
		]
		public ListItemCollection Lines
		{
			// No setter: callers change the collection in place, and LoadPostData replaces its
			// items with the posted text.
			get{ return (ListItemCollection)this.ViewState["FLines"]; }
		}
      
      /// <summary>
      /// Show or hide the comboboxes.
      /// </summary>
		[                     
		Browsable(true),                
		Category("Appearance"),                              
		Description("Show comboboxes to change the look of the text in the editor.")
		]    
      public bool ShowComboboxes
      {
         get {return (bool)this.ViewState["FShowComboboxes"];}
         set {this.ViewState["FShowComboboxes"] = value;}
      }

      /// <summary>
      /// Show or hide the toolbar of the editor.
      /// </summary>
		[                     
		Browsable(true),                
		Category("Appearance"),                              
		Description("Set the toolbar of the editor visible or not.")
		]    
      public bool ShowToolBar
      {
         get {return (bool)this.ViewState["FShowToolBar"];}
         set {this.ViewState["FShowToolBar"] = value;}
      }

      /// <summary>
      /// Show or hide the View HTML Source check box.
      /// </summary>
		[                     
		Browsable(true),                
		Category("Appearance"),                              
		Description("Show a check box that switches the editor to its HTML source.")
		]    
      public bool ViewHTML
      {
         get {return (bool)this.ViewState["FViewHTML"];}
         set {this.ViewState["FViewHTML"] = value;}
      }

		/// <summary>
		/// base.LoadViewState must run first, because it restores the ViewState bag that the reads
		/// below depend on; the keys must match the ones SaveViewState writes.
		/// </summary>
		protected override void LoadViewState(object savedState)
      {
			base.LoadViewState(savedState);
			
			string FCBoxes = null;
			FCBoxes = (string)ViewState["Comboboxes"];
			if (FCBoxes != null)
				FComboboxes.LoadFromString(FCBoxes);
			
			string FGlph = null;
			FGlph = (string)ViewState["Glyphs"];
			if (FGlph != null)
				FGlyphs.LoadFromString(FGlph);

			string FLst = null;
			FLst = (string)ViewState["FontList"];
			if (FLst != null)
				FFontList.LoadFromString(FLst);

			// Unboxes the values SaveViewState stored under these keys.
			BackgroundColor = (Color)ViewState["BackgroundColor"];

			EditorEditable = (bool) ViewState["EditorEditable"];
      }
        
      /// <summary>
      /// The field-backed settings are copied into ViewState before base.SaveViewState serializes
      /// the bag; writes made after that call would not be persisted.
      /// </summary>
      protected override object SaveViewState()
      {
			if (FComboboxes != null) 
				ViewState["Comboboxes"]=FComboboxes.SaveToString(); 
			if (FGlyphs!= null) 
				ViewState["Glyphs"]=FGlyphs.SaveToString(); 
			if (FFontList != null) 
				ViewState["FontList"]=FFontList.SaveToString(); 
			ViewState["BackgroundColor"] = BackgroundColor; 
			ViewState["EditorEditable"] = EditorEditable; 

			return base.SaveViewState();
      }

      /// <summary>
      /// Writes the same values as SaveViewState, then starts tracking, so the bag already holds
      /// these keys before any tracked change is made.
      /// </summary>
      protected override void TrackViewState()
      {
			if (FComboboxes != null) 
				ViewState["Comboboxes"]=FComboboxes.SaveToString(); 
			if (FGlyphs!= null) 
				ViewState["Glyphs"]=FGlyphs.SaveToString(); 
			if (FFontList != null) 
				ViewState["FontList"]=FFontList.SaveToString(); 
			ViewState["BackgroundColor"] = BackgroundColor; 
			ViewState["EditorEditable"] = EditorEditable; 
       base.TrackViewState();
		}

		/// <summary>
		/// Builds one option element per font, skipping items whose text is empty; for example
		/// "Arial" and "" give the single option with value and text "Arial".
		/// </summary>
		protected string GetFonts(ListItemCollection Fonts)
		{
			string f = "";
			foreach (ListItem item in Fonts)
				if (item.ToString()!="")
					f = f +	"<option value=\"" + item.ToString() + "\">" + item.ToString() + "</option>";

			return f;		
		}

      /// <summary>
      /// Reads a manifest resource from the assembly that defines the control's runtime type; a
      /// missing resource yields "".
      /// </summary>
      private string LoadScript(string s)
      {
        System.IO.Stream stream = Assembly.GetAssembly(this.GetType()).GetManifestResourceStream(s);

        if (stream == null)
            return "";
        
        int bytecount = (int)stream.Length;
        byte[] bytejava = new byte[bytecount];
        char[] charjava = new char[bytecount];

       	int x;
        stream.Read(bytejava,0,bytecount);
        // Each byte is widened to a char with the same numeric value.
        for (x=0;x<stream.Length;x++)
				charjava[x] = (char)bytejava[x];
        
		  return new string(charjava);
      }

		private string IntToStr(int AIntVal)
		{
			return AIntVal.ToString();
		}

		/// <summary>
		/// Builds its result one character at a time, with separate branches for single and double
		/// quotes; RenderContents passes each Lines item through it.
		/// </summary>
		protected string JSAdapt(string s)
		{
			int i = 0;
			string res = "";
			
    		for (i=0;i<s.Length;i++)
			{
				if (s[i] == '\'')
						res = res + "'";
				else if (s[i] == '\"')
				        res = res + "\""; 
				    else 
				res = res + s[i];      
			} 
			return res;
		}

      /// <summary>
      /// The body is empty, so no change event is raised even though LoadPostData returns true.
      /// </summary>
      void IPostBackDataHandler.RaisePostDataChangedEvent()
      {
      } 

      /// <summary>
      /// This is called on postback because OnPreRender calls RegisterRequiresPostBack, which is
      /// needed because the hidden field's name is not UniqueID.
      /// </summary>
      bool IPostBackDataHandler.LoadPostData(string postDataKey, NameValueCollection values)
      {
			// The posted field name is UniqueID with every ':', '_' and '$' removed, plus "HT";
			// RenderContents and OnPreRender build the same prefix, so all three must strip the
			// same characters or the hidden field, script names and element ids stop matching.
			string uiqname = UniqueID.Replace(":","");
			      // For example, UniqueID "ctl00$Main$Editor1" becomes "ctl00MainEditor1", and the
			      // field read is "ctl00MainEditor1HT".
			      uiqname = uiqname.Replace("_","").Replace("$","");
				
			// A non-empty post replaces Lines with a single item holding all of the posted HTML;
			// an empty post leaves Lines empty.
			string  contents = values[uiqname + "HT"];
			if (contents.Length>0)
				{
				ListItemCollection c = (ListItemCollection)this.ViewState["FLines"];
				c.Clear();
				c.Add(contents);    
				}
			else
				{
				ListItemCollection c = (ListItemCollection)this.ViewState["FLines"];
				c.Clear();
				}       
			return true;
      }

		/// <summary>
		/// The background-color style has to be added before RenderBeginTag, which writes the outer
		/// tag and its style; this uses WebControl.BackColor, not BackgroundColor.
		/// </summary>
		protected override void Render(HtmlTextWriter output)
		{
			if (BackColor!=Color.Empty)
				Style.Add("background-color", System.Drawing.ColorTranslator.ToHtml(BackColor));

			RenderBeginTag(output);
			RenderContents(output);
			RenderEndTag(output);
		}

		protected override void RenderContents(HtmlTextWriter output)
      {
			// The same prefix as in LoadPostData and OnPreRender, built the same way.
			string uiqname = UniqueID.Replace(":","");
			uiqname = uiqname.Replace("_","").Replace("$","");

			string FEDsign      = "";
		   string FEText       = "";
			string s            = "";
			
			int  iCount   			= 0;
			int saveContentsCount 	= 0;
			int iWidth   			= 0;  
			int iHeight  			= 0;
			int iHeightSpan  		= 0;

			string sBold    	= "";
         string sUnderline  	= ""; 
         string sItalic   		= "";
         string sStriked   	= "";
         string b1  			= "";
         string i1  			= "";
         string u1  			= "";
         string s1  			= "";
			string designMode   	= "";

			ListItemCollection F;

         //check if sizes are filled in ...            
			// The number of each size is taken whatever its unit, so "100%" gives 100.
			iWidth = (int)this.Width.Value;

			// iHeightSpan subtracts 22 px from this for each of the toolbar and combobox rows that
			// is switched on: Height 400 gives 356 with both, 378 with one, and 400 with neither.
			iHeight = (int)this.Height.Value;

			// An empty font list is refilled with the defaults so that the font drop-down has
			// entries.
			F = FFontList.Values;
			if (F.Count == 0)
				SetDefaultFonts();

			//Calculate the height of the textarea
         if ((bool)this.ViewState["FShowToolBar"] && (bool)this.ViewState["FShowComboboxes"])
            iHeightSpan = iHeight-44;
         else
            if ((bool)this.ViewState["FShowToolBar"] || (bool)this.ViewState["FShowComboboxes"]) iHeightSpan = iHeight-22;
                                                                                           else iHeightSpan = iHeight;

         // The two strings fill the <#CONTENTEDITABLE> and <#DESIGNMODE> placeholders in the
         // template.
         if (EditorEditable)
			{
         	FEDsign = "True";
				designMode = "On";
			}
			else
			{
            FEDsign = "False";
				designMode = "Off";
			}                                               

         //handle fonts
         if (Font.Bold) 
			{ 
            // These open and close tags wrap the starting content in the textarea; they close in
            // reverse order, so the tags nest correctly.
            sBold = "<b>"; 
            b1 = "</b>"; 
         }
         else 
			{ 
				sBold = "";
				b1 = ""; 
         }

			if (Font.Italic) 
			{ 
				sItalic = "<i>";
				i1 = "</i>"; 
			}
			else 
         { 
				sItalic = "";
				i1 = ""; 
         }

			if (Font.Underline) 
			{ 
				sUnderline = "<u>";
				u1 = "</u>"; 
			}
         else 
			{ 
				sUnderline = "";
				u1 = ""; 
         }

         if (Font.Strikeout) 
			{ 
				sStriked = "<strike>";
				s1 = "</strike>"; 
			}
         else 
			{ 
				sStriked = "";
				s1 = ""; 
         }

         // read the script in the manifest stream

        System.IO.Stream stream = Assembly.GetAssembly(this.GetType()).GetManifestResourceStream("BraleTra.HtmlArea.htm");
        
        // The template resource "BraleTra.HtmlArea.htm" is read the same way as in LoadScript, one
        // char per byte.
        int bytecount = (int)stream.Length;
        byte[] bytejava = new byte[bytecount];
        char[] charjava = new char[bytecount];

       	int x;
        stream.Read(bytejava,0,bytecount);
        for (x=0;x<stream.Length;x++)
				charjava[x] = (char)bytejava[x];

		  s = new string(charjava);

        //replace the tags with the actual properties
			s = s.Replace("<#BGCOLOR>",System.Drawing.ColorTranslator.ToHtml(BackgroundColor));
			s = s.Replace("<#FONTSIZE>",Font.Size.ToString());
			s = s.Replace("<#FONTNAME>",Font.Name);
			s = s.Replace("<#FONTCOLOR>",System.Drawing.ColorTranslator.ToHtml(ForeColor));
			// Width keeps its unit through Unit.ToString, for example "600px" or "100%", while the
			// height placeholder gets the computed pixel number.
			s = s.Replace("<#WIDTHTEXT>",this.Width.ToString());
			s = s.Replace("<#HEIGHTTEXT>",IntToStr(iHeightSpan));
			// This longer pattern must be replaced before the general <#COMPNAME> replacement on
			// the next line; otherwise its placeholder would already be gone and it would never
			// match. The template's script then writes to the hidden input whose id ends in
			// "myid".
			s = s.Replace("GSubmitter.elements['<#COMPNAME>'].value","document.getElementById(\"" + uiqname + "myid\").value");
			s = s.Replace("<#COMPNAME>",uiqname);
			s = s.Replace("<#BORDERCOLOR>",System.Drawing.ColorTranslator.ToHtml(BorderColor));
			s = s.Replace("<#CONTENTEDITABLE>",FEDsign);
			s = s.Replace("<#DESIGNMODE>",designMode);
			// <#DISPLAYHTML> receives the script literal true or false, taken from ViewHTML.
			if ((bool)this.ViewState["FViewHTML"])
			  s = s.Replace("<#DISPLAYHTML>","true");
			else
			  s = s.Replace("<#DISPLAYHTML>","false");

			// The filled template is written on its own; the editor markup below is collected in s
			// and written in one call at the end.
			output.WriteLine(s);
			
			//set the contents of the editorbox
			ListItemCollection c = (ListItemCollection)this.ViewState["FLines"];

			//determine how many lines will be added ... 
			saveContentsCount = c.Count;

        	// Joins every Lines item, after JSAdapt, into FEText in order; whichever branch runs,
        	// s is appended. After a postback this is the single posted item.
        	foreach (ListItem line in c)
            {     
				s = JSAdapt(line.ToString());
            if (iCount < saveContentsCount && 
				    s.ToUpper().IndexOf("</P>") < 0 && 
				    s.ToUpper().IndexOf("<BR>") < 0 && 				 
				    s.ToUpper().IndexOf("<LI>") < 0 && 
			       s.ToUpper().IndexOf("<UL>") < 0 && 
				    s.ToUpper().IndexOf("<OL>") < 0 && 
				    s.ToUpper().IndexOf("</H")  < 0 )
				    	FEText += s;
				else
                FEText = FEText + s ; 
			}

			// The name ends in "HT" to match the key LoadPostData reads, and the id ends in "myid"
			// to match what the rewritten template script sets; the value starts empty.
			output.WriteLine("<input type=\"hidden\" name=\"" + uiqname + "HT\" id=\"" + uiqname + "myid\" value=\"\">\n");
			s = "\n<span ID=\"" + uiqname + "myedit\">\n";
			s = s + "<body unselectable=\"on\">\n";
			// The outer table takes the numeric part of Width.
			s = s + "<table height=\"100%\" cellspacing=\"0\" cellpadding=\"0\" width=\"" + IntToStr(iWidth) + "\" border=\"0\">\n";
			s = s + "<tbody>\n";

         if ((bool)this.ViewState["FShowToolBar"])
			{
			// The toolbar row is emitted only when ShowToolBar is on and at least one of the
			// listed glyph flags is set.
			if (FGlyphs.Clear ||
				 FGlyphs.Bold || 
				 FGlyphs.Italic || 
				 FGlyphs.Underline ||
				 FGlyphs.Strike || 
				 FGlyphs.Left || 
				 FGlyphs.Center || 
				 FGlyphs.Right || 
				 FGlyphs.UnorderedList || 								
				 FGlyphs.OrderedList || 				 
				 FGlyphs.Indent || 				 
				 FGlyphs.UnIndent ||
				 FGlyphs.Cut || 
				 FGlyphs.Copy || 
				 FGlyphs.Paste || 
				 FGlyphs.Link || 	
				 FGlyphs.InsertImage || 
				 FGlyphs.InsertHorizontalRule)
				{
				s = s + "<tr style=\"HEIGHT: 22px\">\n";
				s = s + "<td>\n";
				s = s + "<table cellspacing=\"0\" cellpadding=\"2\" border=\"0\">\n";
				s = s + "<tbody>\n";
				s = s + "<tr>\n";

				// CurrBrowser has been set by OnPreRender by the time this runs, because prerender
				// comes before rendering in the page life cycle.
				string sAlt = "";
				if (CurrBrowser=="IE")
					sAlt = "alt";
				else
					sAlt = "title";

				// Each button's id is the prefix plus "i" and an index from 0 to 18, its class is
				// the prefix plus "ToolBarButton", and its image comes from FGlyphs.Folder; except
				// for Clear, every button calls the prefixed OnClickToolBarButton with a command
				// name.
				if (FGlyphs.Clear)					
					s = s + "<td>\n<img id=\"" + uiqname + "i0\" class=\"" + uiqname + "ToolBarButton\" onclick=\"" + uiqname + "ClearArea()\" " + sAlt + "=\"New\" src=\"" + FGlyphs.Folder + "/iwnew.gif\">\n</td>\n";

				if (FGlyphs.Bold)
					s = s + "<td>\n<img id=\"" + uiqname + "i1\" class=\"" + uiqname + "ToolBarButton\" onclick=\"" + uiqname + "OnClickToolBarButton('bold')\" " + sAlt + "=\"Bold\" src=\"" + FGlyphs.Folder + "/iwbold.gif\"/>\n</td>\n";

				if (FGlyphs.Italic)					
					s = s + "<td>\n<img id=\"" + uiqname + "i2\" class=\"" + uiqname + "ToolBarButton\" onclick=\"" + uiqname + "OnClickToolBarButton('italic')\" " + sAlt + "=\"Italic\" src=\"" + FGlyphs.Folder + "/iwItalic.gif\"/></td>\n";

				if (FGlyphs.Underline)					
					s = s + "<td>\n<img id=\"" + uiqname + "i3\" class=\"" + uiqname + "ToolBarButton\" onclick=\"" + uiqname + "OnClickToolBarButton('underline')\" " + sAlt + "=\"Underline\" src=\"" + FGlyphs.Folder + "/iwUnderline.gif\"/></td>\n";

				if (FGlyphs.Strike)					
					s = s + "<td>\n<img id=\"" + uiqname + "i4\" class=\"" + uiqname + "ToolBarButton\" onclick=\"" + uiqname + "OnClickToolBarButton('strikethrough')\" " + sAlt + "=\"Strike\" src=\"" + FGlyphs.Folder + "/iwstrikeout.gif\"/></td>\n";

				if (FGlyphs.Left)					
					s = s + "<td>\n<img id=\"" + uiqname + "i5\" class=\"" + uiqname + "ToolBarButton\" onclick=\"" + uiqname + "OnClickToolBarButton('justifyleft')\" " + sAlt + "=\"Left\" src=\"" + FGlyphs.Folder + "/iwalignleft.gif\"/>\n</td>\n";

				if (FGlyphs.Center)					
					s = s + "<td>\n<img id=\"" + uiqname + "i6\" class=\"" + uiqname + "ToolBarButton\" onclick=\"" + uiqname + "OnClickToolBarButton('justifycenter')\" " + sAlt + "=\"Center\" src=\"" + FGlyphs.Folder + "/iwaligncentre.gif\"/>\n</td>\n";

				if (FGlyphs.Right)					
					s = s + "<td>\n<img id=\"" + uiqname + "i7\" class=\"" + uiqname + "ToolBarButton\" onclick=\"" + uiqname + "OnClickToolBarButton('justifyright')\" " + sAlt + "=\"Right\" src=\"" + FGlyphs.Folder + "/iwalignright.gif\"/>\n</td>\n";

				if (FGlyphs.UnorderedList)					
					s = s + "<td>\n<img id=\"" + uiqname + "i8\" class=\"" + uiqname + "ToolBarButton\" onclick=\"" + uiqname + "OnClickToolBarButton('insertunorderedList')\" " + sAlt + "=\"UnorderedList\" src=\"" + FGlyphs.Folder + "/iwbullets.gif\"/>\n</td>\n";

				if (FGlyphs.OrderedList)					
					s = s + "<td>\n<img id=\"" + uiqname + "i9\" class=\"" + uiqname + "ToolBarButton\" onclick=\"" + uiqname + "OnClickToolBarButton('insertorderedList')\" " + sAlt + "=\"OrderedList\" src=\"" + FGlyphs.Folder + "/iwnumberedlist.gif\"/>\n</td>\n";

				if (FGlyphs.Indent)					
					s = s + "<td>\n<img id=\"" + uiqname + "i10\" class=\"" + uiqname + "ToolBarButton\" onclick=\"" + uiqname + "OnClickToolBarButton('indent')\" " + sAlt + "=\"Indent\" src=\"" + FGlyphs.Folder + "/iwindentincrease.gif\"/>\n</td>\n";

				if (FGlyphs.UnIndent)					
					s = s + "<td>\n<img id=\"" + uiqname + "i11\" class=\"" + uiqname + "ToolBarButton\"  onclick=\"" + uiqname + "OnClickToolBarButton('outdent')\" " + sAlt + "=\"Unindent\" src=\"" + FGlyphs.Folder + "/iwindentdecrease.gif\"/></td>\n";

				if (FGlyphs.Cut)					
					s = s + "<td>\n<img id=\"" + uiqname + "i12\" class=\"" + uiqname + "ToolBarButton\" onclick=\"" + uiqname + "OnClickToolBarButton('cut')\" " + sAlt + "=\"Cut\" src=\"" + FGlyphs.Folder + "/iwcut.gif\"/>\n</td>\n";

				if (FGlyphs.Copy)				
					s = s + "<td>\n<img id=\"" + uiqname + "i13\" class=\"" + uiqname + "ToolBarButton\" onclick=\"" + uiqname + "OnClickToolBarButton('copy')\" " + sAlt + "=\"Copy\" src=\"" + FGlyphs.Folder + "/iwcopy.gif\"/>\n</td>\n";

				if (FGlyphs.Paste)					
					s = s + "<td>\n<img id=\"" + uiqname + "i14\" class=\"" + uiqname + "ToolBarButton\" onclick=\"" + uiqname + "OnClickToolBarButton('paste')\" " + sAlt + "=\"Paste\" src=\"" + FGlyphs.Folder + "/iwpaste.gif\"/>\n</td>\n";

	         if (FGlyphs.Link)					
					s = s + "<td>\n<img id=\"" + uiqname + "i15\" class=\"" + uiqname + "ToolBarButton\" onclick=\"" + uiqname + "OnClickToolBarButton('CreateLink')\" " + sAlt + "=\"Hyperlink\" src=\"" + FGlyphs.Folder + "/iwlink.gif\"/>\n</td>\n";

				if (FGlyphs.InsertImage)					
					s = s + "<td>\n<img id=\"" + uiqname + "i16\" class=\"" + uiqname + "ToolBarButton\" onclick=\"" + uiqname + "OnClickToolBarButton('InsertImage')\" " + sAlt + "=\"Insert Image\" src=\"" + FGlyphs.Folder + "/iwimg.gif\"/>\n</td>\n";

				if (FGlyphs.InsertHorizontalRule)					
					s = s + "<td>\n<img id=\"" + uiqname + "i17\" class=\"" + uiqname + "ToolBarButton\" onclick=\"" + uiqname + "OnClickToolBarButton('InsertHorizontalRule')\" " + sAlt + "=\"Insert HorizontalRule\" src=\"" + FGlyphs.Folder + "/iwruler.gif\"/>\n</td>\n";

				if (FGlyphs.Preformat)
					s = s + "<td>\n<img id=\"" + uiqname + "i18\" class=\"" + uiqname + "ToolBarButton\" onclick=\"" + uiqname + "OnClickToolBarButton('pre')\" " + sAlt + "=\"PRE\" src=\"" + FGlyphs.Folder + "/iwpre.gif\"/>\n</td>\n";

				s = s + "</tr>\n";
				s = s + "</tbody>\n";
				s = s + "</table>\n";
				s = s + "</td>\n";
				s = s + "</tr>\n";
				}
			}

         // The combobox row appears only when ShowComboboxes is on and at least one of the four
         // combobox flags is set; the View HTML check box then goes in this row.
         if ((bool)this.ViewState["FShowComboboxes"] &&
			    (FComboboxes.Paragraph || FComboboxes.FontNames || FComboboxes.FontSizes || FComboboxes.FontColors))
				{
				s = s + "<tr style=\"HEIGHT: 22px\">\n";
				s = s + "<td>\n";
				s = s + "<table cellspacing=\"0\">\n";
				s = s + "<tbody>\n";
				s = s + "<tr>\n";

				if (FComboboxes.Paragraph)
					{
					s = s + "<td>\n";
					s = s + "<select id=\"" + uiqname + "formattingList\" onchange=\"" + uiqname + "OnSelectedIndexChangedFormattingList(this)\">\n";
					// Each option's value is a tag string such as <h1>, which the onchange handler
					// receives through this.
					s = s + "<option value=\"<body>\" selected=\"selected\">Normal</option>\n";
					s = s + "<option value=\"<h1>\">Heading 1</option>\n";
					s = s + "<option value=\"<h2>\">Heading 2</option>\n";
					s = s + "<option value=\"<h3>\">Heading 3</option>\n";
					s = s + "<option value=\"<h4>\">Heading 4</option>\n";
					s = s + "<option value=\"<h5>\">Heading 5</option>\n";
					s = s + "<option value=\"<h6>\">Heading 6</option>\n";
					s = s + "<option value=\"<pre>\">Formatted</option>\n";
				 	s = s + "</select>\n";
				 	s = s + "</td>\n";
					}

				if (FComboboxes.FontNames)
					{
					s = s + "<td>\n";
				 	s = s + "<select id=\"" + uiqname + "fontFaceList\" onchange=\"" + uiqname + "OnSelectedIndexChangedFontFaceList(this)\">\n";
				 	// The options come from FontList through GetFonts.
				 	s = s + GetFonts(FFontList.Values);		          
				 	s = s + "</select>\n";
				 	s = s + "</td>\n";
					 }

				if (FComboboxes.FontSizes)
					{
					s = s + "<td>\n";
				 	s = s + "<select id=\"" + uiqname + "fontSizeList\" onchange=\"" + uiqname + "OnSelectedIndexChangedFontSizeList(this)\">\n";
				 	// Sizes 1 to 6 are offered, with 3 preselected.
				 	s = s + "<option value=\"1\">1</option>\n";
				 	s = s + "<option value=\"2\">2</option>\n";
				 	s = s + "<option value=\"3\" selected=\"selected\">3</option>\n";
				 	s = s + "<option value=\"4\">4</option>\n";
				 	s = s + "<option value=\"5\">5</option>\n";
				 	s = s + "<option value=\"6\">6</option>\n";
				 	s = s + "</select>\n";
				 	s = s + "</td>\n";
					}

				if (FComboboxes.FontColors)
					{
					s = s + "<td>\n";
				 	s = s + "<select id=\"" + uiqname + "fontColorList\" onchange=\"" + uiqname + "OnSelectedIndexChangedFontColorList(this)\">\n";
				 	// Black is preselected; on the dark colours the text is white so that it stays
				 	// readable.
				 	s = s + "<option value=\"black\" style=\"color:white;background-color:Black\" selected=\"selected\">Black</option>\n";
				 	s = s + "<option value=\"navy\" style=\"color:white;background-color:Navy\">Navy</option>\n";
				 	s = s + "<option value=\"green\" style=\"background-color:Green\">Green</option>\n";
				 	s = s + "<option value=\"blue\" style=\"background-color:Blue\">Blue</option>\n";
				 	s = s + "<option value=\"cyan\" style=\"background-color:Cyan\">Cyan</option>\n";
				 	s = s + "<option value=\"magenta\" style=\"background-color:Magenta\">Magenta</option>\n";
				 	s = s + "<option value=\"red\" style=\"background-color:Red\">Red</option>\n";
				 	s = s + "<option value=\"yellow\" style=\"background-color:Yellow\">Yellow</option>\n";
				 	s = s + "<option value=\"white\" style=\"background-color:White\">White</option>\n";
				 	s = s + "<option value=\"silver\" style=\"background-color:Silver\">Silver</option>\n";
				 	s = s + "<option value=\"teal\" style=\"background-color:Teal\">Teal</option>\n";
				 	s = s + "</select>\n";
				 	s = s + "</td>\n";
					}

			   if ((bool)this.ViewState["FViewHTML"])
			      {
			      s = s + "<td align=\"right\" width=\"100%\">\n";
			      s = s + "<input name=\"viewHtmlCheckBox\" id=\"" + uiqname + "viewHtmlCheckBox\" onclick=\"" + uiqname + "OnClickShowHtmlCheckBox(this)\" type=\"checkbox\"/>\n";
		      	s = s + "<label unselectable=\"on\">View HTML Source</label>\n";
				 	s = s + "</td>\n";
			      }

			   s = s + "</tr>\n";
				s = s + "</tbody>\n";
				s = s + "</table>\n";
				s = s + "</td>\n";
				s = s + "</tr>\n";
			   }

			else
			if ((bool)this.ViewState["FViewHTML"])
				{
			   // When the combobox row was not emitted but ViewHTML is on, the check box gets a
			   // row of its own.
			   s = s + "<tr style=\"HEIGHT: 22px\">\n";
			   s = s + "<td>\n";
			   s = s + "<table cellspacing=\"0\" cellpadding=\"2\" width=\"100%\" border=\"0\">\n";
			   s = s + "<tbody>\n";
			   s = s + "<tr>\n";
			   s = s + "<td align=\"right\" width=\"100%\">\n";
			   s = s + "<input name=\"viewHtmlCheckBox\" id=\"" + uiqname + "viewHtmlCheckBox\" onclick=\"" + uiqname + "OnClickShowHtmlCheckBox(this)\" type=\"checkbox\"/>\n";
		   	s = s + "<label unselectable=\"on\">View HTML Source</label>\n";
			   s = s + "</td>\n";
			   s = s + "</tr>\n";
			   s = s + "</tbody>\n";
			   s = s + "</table>\n";
			   s = s + "</td>\n";
			   s = s + "</tr>\n";
				}

			// The editor row uses the same iHeightSpan as the template's <#HEIGHTTEXT>; the cell
			// is coloured only when BackgroundColor is set.
			s = s + "<tr style=\"HEIGHT:" + iHeightSpan + "px\">\n";
			if (BackgroundColor!=Color.Empty)
				s = s + "<td bgcolor=\"" + System.Drawing.ColorTranslator.ToHtml(BackgroundColor) + "\">\n";
			else
				s = s + "<td>\n";

			// The textarea is hidden and holds the starting content, HTML-encoded; for example,
			// with Bold and Italic on and Lines holding "Hi", it holds
			// "&lt;b&gt;&lt;i&gt;Hi&lt;/i&gt;&lt;/b&gt;".
			s = s + "<textarea style=\"width:" + Width.Value + "px;height:" + iHeightSpan + "px;display:none\" id=\"" + uiqname + "editorTextArea\">" + HttpUtility.HtmlEncode(sStriked + sBold + sItalic + sUnderline + FEText + u1 + i1 + b1 + s1) + "</textarea>\n";

			// The iframe's id is the prefix plus "editorDiv", and its blur handler is the prefixed
			// OnBlurEditorDiv.
			s = s + "<iframe onBlur=\"" + uiqname + "OnBlurEditorDiv();\" allowtransparency=\"true\" style=\"filter:chroma(color=#FFFFFF);border:1;height:" + iHeightSpan + "px;width:" + iWidth + "\" class=\"" + uiqname + "editorText\" id=\"" + uiqname + "editorDiv\">\n</iframe>\n";

	      s = s + "</td>\n";
			s = s + "</tr>\n";
			s = s + "</tbody>\n";
		   s = s + "</table>\n";
			s = s + "</body>\n";
			s = s + "</span>\n";
			s = s + "</body>\n";
			output.Write(s);
		}
	
		/// <summary>
		/// base.OnPreRender runs first; the browser name read afterwards replaces the "IE" default
		/// before RenderContents uses it.
		/// </summary>
		protected override void OnPreRender(EventArgs e)
		{
			string uiqname = UniqueID.Replace(":","");
			uiqname = uiqname.Replace("_","").Replace("$","");

			base.OnPreRender(e);

			if ((this.Page!=null) && (this.Page.Request!=null))
			{
         	HttpBrowserCapabilities bc = this.Page.Request.Browser;
				CurrBrowser = bc.Browser;
			}
			
			// Without this registration LoadPostData would not run, because no posted field is
			// named UniqueID.
			Page.RegisterRequiresPostBack(this);
			// Keying the script by the prefix registers it once per control instance; the script
			// calls the prefixed Initialize function once the page has loaded its markup.
			Page.RegisterStartupScript(uiqname , "<script language=\"JavaScript\">" + uiqname + "Initialize();</script>");
		}
	}
}
