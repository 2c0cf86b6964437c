/*
 * Renders a web menu as an HTML table with one cell per topic, and turns a click on a cell into a
 * TopicClick event. Every property is kept in ViewState with defaults seeded by the constructor,
 * while the Topics list keeps its own state, saved and loaded as the second half of a Pair. Render
 * writes a pair of JavaScript hover functions named after the control's UniqueID, then the table;
 * each cell's onClick posts back its index, which RaisePostBackEvent parses to look up the topic
 * text and call OnClick. Color.Empty in the color properties means "not set" and suppresses the
 * matching style or script line.
 */
namespace BraleTra
{
  using System;
  using System.Web.UI.WebControls;
  using System.Web.UI;
  using System.ComponentModel;
  using System.Drawing;
  using System.Drawing.Design;

  [
    ParseChildren(true,"Topics"),
    ToolboxData("<{0}:StaticMenu runat=server></{0}:StaticMenu>"),
    DefaultProperty("Text")
  ]
  public class StaticMenu : WebControl, IPostBackEventHandler
	{
    /// <summary>
    /// Backing delegate for TopicClick; it stays null until a handler is added, which is why
    /// OnClick tests it first.
    /// </summary>
    private LinkEventHandler FTopicClickHandler;

    public StaticMenu()
    {
      // The property getters cast ViewState entries without null checks, so each key must be
      // seeded here before any getter or Render runs.
      this.ViewState["FTopics"] = new ListItemCollection();
      this.ViewState["FMenuTitle"] = "";

      // Hover background defaults to a system color, while the other hover colors default to
      // Color.Empty and therefore emit no script until set.
      this.ViewState["FHoverColor"] = Color.FromKnownColor(KnownColor.InactiveCaptionText);
      this.ViewState["FHoverColorTo"] = Color.Empty;

      this.ViewState["FHoverFontColor"] = Color.Empty;
      this.ViewState["FHoverBorderColor"] = Color.Empty;
      this.ViewState["FHoverBorderShadow"] = true;
      
      this.ViewState["FBackColorTo"] = Color.Empty;

      this.ViewState["FGradientOr"] = FOrientation.Vertical;
      this.ViewState["FHoverGradientOr"] = FOrientation.Vertical;

      this.ViewState["FLayOut"] = FOrientation.Vertical;

      // Zero means no fixed topic size: Render then divides the control's height or width evenly
      // among the topics.
      this.ViewState["FTopicSize"] = 0;

      this.ViewState["FTopicAlign"] = FAlign.Left;

      this.ViewState["FInnerBorder"] = false;

      // These go through the inherited WebControl style and are written by RenderBeginTag on the
      // outer tag.
      this.BackColor = Color.FromKnownColor(KnownColor.Control);
      this.BorderColor = Color.Gray;
      this.BorderStyle = BorderStyle.Solid;
      this.BorderWidth = Unit.Pixel(1);
    }

    /// <summary>
    /// Render casts FOrientation to int and writes it as the gradient filter's GradientType, so
    /// Vertical emits 0 and Horizontal emits 1.
    /// </summary>
    public enum FAlign {Left,Right,Center}
    public enum FOrientation {Vertical,Horizontal}

    [Category("Layout"),Description("Set menu topics alignment."),Browsable(true)]
    public FAlign TopicAlign
    {
      set { this.ViewState["FTopicAlign"] = value; }
      get { return (FAlign)this.ViewState["FTopicAlign"]; }
    }

    [Category("Layout"),Description("Set menu topics size."),Browsable(true)]
    public int TopicSize
    {
      set { this.ViewState["FTopicSize"] = value; }
      get { return (int)this.ViewState["FTopicSize"]; }
    }

    [Category("Layout"),Description("Set menu position."),Browsable(true)]
    public FOrientation MenuLayOut
    {
      set { this.ViewState["FLayOut"] = value; }
      get { return (FOrientation)this.ViewState["FLayOut"]; }
    }

    [Category("Appearance"), Description("Set gradient orientation."), Browsable(true)]
    public FOrientation GradientOrientation
    { 
      set { this.ViewState["FGradientOr"] = value; }
      get { return (FOrientation)this.ViewState["FGradientOr"]; }
    }

    [Category("Appearance"),Description("Set hover gadient orientation."),Browsable(true)]
    public FOrientation HoverGradientOrientation
    {
      set { this.ViewState["FHoverGradientOr"] = value; }
      get { return (FOrientation)this.ViewState["FHoverGradientOr"]; }
    }

    [Category("Appearance"),Description("Set gradient color."),Browsable(true)]
    public Color BackColorTo
    {
      set { 
          this.ViewState["FBackColorTo"] = value;
          }
      get { return (Color)this.ViewState["FBackColorTo"]; }
    }

    [Category("Appearance"), Description("Set hover font color."), Browsable(true)]
    public Color HoverFontColor
    {
      set { this.ViewState["FHoverFontColor"] = value; }
      get { return (Color)this.ViewState["FHoverFontColor"]; }
    }

    [Category("Appearance"), Description("Set hover border color."), Browsable(true)]
    public Color HoverBorderColor
    {
      set { this.ViewState["FHoverBorderColor"] = value; }
      get { return (Color)this.ViewState["FHoverBorderColor"]; }
    }

    [Category("Appearance"), Description("Enable hover border shadow."), Browsable(true)]
    public bool HoverBorderShadow
    {
      set { this.ViewState["FHoverBorderShadow"] = value; }
      get { return (bool)this.ViewState["FHoverBorderShadow"]; }
    }

    [Category("Appearance"),Description("Set hover gradient color."),Browsable(true)]
    public Color HoverColorTo
    {
      set { this.ViewState["FHoverColorTo"] = value; }
      get { return (Color)this.ViewState["FHoverColorTo"]; }
    }

    [Category("Appearance"),Description("Set hover color."),Browsable(true)]
    public Color HoverColor
    { 
      set { this.ViewState["FHoverColor"] = value; }
      get { return(Color)this.ViewState["FHoverColor"]; }
    }

    [Category("Appearance"),Description("Set menu title text."),Browsable(true)]
    public string MenuTitle
    {
      set { this.ViewState["FMenuTitle"] = value; }
      get { return (string)this.ViewState["FMenuTitle"]; }
    }

    [Category("Appearance"),Description("Set the inner border."),Browsable(true)]
    public bool InnerBorder
    {
      set { this.ViewState["FInnerBorder"] = value; }
      get { return (bool)this.ViewState["FInnerBorder"]; }
    }

    [Category("Appearance"),Description("Set the menu topics."),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
    PersistenceMode(PersistenceMode.InnerDefaultProperty),Editor(typeof(BraleTra.Design.ListItemEditor),typeof(UITypeEditor))]
    public ListItemCollection Topics
    { get { return (ListItemCollection)this.ViewState["FTopics"]; } }

    /// <summary>
    /// Appends to the same collection the Topics getter returns, so the new topic is rendered and
    /// indexed like designer-added ones.
    /// </summary>
    public void AddTopic(string ATopic)
    {
      ListItem item = new ListItem(ATopic);
      Topics.Add(item);
    }

    /// <summary>
    /// ToArgb packs alpha into the top byte; the mask drops it and X6 pads to six hex digits.
    /// Example: Color.Red is 0xFFFF0000, masked to 0xFF0000, giving "#FF0000"; Color.Empty gives 0
    /// and so "#000000".
    /// </summary>
    protected string RGBtoHex(Color myColor)
    {     
      string strReturn;
      int col = myColor.ToArgb();
      strReturn = String.Format("#{0:X6}", col & 0x00FFFFFF);
      return strReturn;
    }  

    public event LinkEventHandler TopicClick
    {
      add { FTopicClickHandler += value; }
      remove { FTopicClickHandler -= value; }
    }

    [Browsable(true),Description("Fires when there is a mouseclick on the menu topics.")]
    protected virtual void OnClick(LinkEventArgs e)
    {
      // With no subscribers the click is silently ignored.
      if (FTopicClickHandler != null)
      {
        FTopicClickHandler(this, e);
      }
    }

    /// <summary>
    /// The argument is the index string Render passed to GetPostBackEventReference; it must parse
    /// as an int and fall within Topics, or parsing or indexing fails.
    /// </summary>
    void IPostBackEventHandler.RaisePostBackEvent(String eventArguments) 
    {
      // This is the same list object the Topics getter returns, restored by LoadViewState before
      // postback events are raised.
      ListItemCollection tlist = (ListItemCollection)this.ViewState["FTopics"];
      int i = int.Parse(eventArguments);

      System.String s = tlist[i].Text;
      LinkEventArgs ea = new LinkEventArgs(s,i);
      OnClick(ea);
    }

    protected override void Render(HtmlTextWriter output) 
    {
      string bg_c = ColorTranslator.ToHtml(BackColor);
      string topicstyle = String.Empty;

      string bg_To;
      string bg_tmp = String.Empty;
      string bg_col = String.Empty;

      // Cast to int so it can be written straight into the GradientType parameter of the filter
      // string.
      int gr_or = (int)this.ViewState["FGradientOr"];

      // bg_col is appended after topicstyle in the table style, so a plain background is written
      // even when the gradient filter is used.
      if (BackColor != Color.Empty)
        bg_col = "background:" + bg_c + ";" + bg_tmp;

      // background gradient
      if (((Color)this.ViewState["FBackColorTo"]) == Color.Empty)
      {
        // With no gradient end color, only a plain background is used, and none at all when
        // BackColor is empty.
        if (BackColor == Color.Empty)
          topicstyle = "";
        if (BackColor != Color.Empty)
          topicstyle = "background:" + bg_c + ";" + bg_tmp;
      }
      else
      {
        // Example: BackColor White, BackColorTo Gray and vertical orientation give
        // "filter:progid:DXImageTransform.Microsoft.Gradient(GradientType=0,
        // StartColorStr=#FFFFFF, EndColorStr=#808080);".
        bg_To = RGBtoHex((Color)this.ViewState["FBackColorTo"]);
        topicstyle =
          "filter:progid:DXImageTransform.Microsoft.Gradient(" +
          "GradientType=" + gr_or +
          ", StartColorStr=" + RGBtoHex(BackColor) +
          ", EndColorStr=" + bg_To + ")" + bg_tmp + ";";
      }

      string hover_bg_col=RGBtoHex((Color)this.ViewState["FHoverColor"]);
      string hover_bg_colTo="";
      int hover_gr_or = (int)this.ViewState["FHoverGradientOr"];
      
      // gradient color code
      if (((Color)this.ViewState["FHoverColorTo"])!=Color.Empty)
      {
        // Builds a script statement for movein that applies the hover gradient from HoverColor to
        // HoverColorTo on the hovered cell.
        string gr_c = RGBtoHex((Color)this.ViewState["FHoverColorTo"]);
        hover_bg_colTo = 
          "which.style.filter='" +
          "progid:DXImageTransform.Microsoft.Gradient(" +
          "GradientType=" + hover_gr_or +
          ", StartColorStr=" + hover_bg_col +
          ", EndColorStr=" + gr_c + ")';";
      }

      string mtsize = "";
      // TopicSize fixes width in horizontal layout and height in vertical layout; the number is
      // written with no unit.
      if ((int)this.ViewState["FTopicSize"]>0)
      {
        if ((int)ViewState["FLayOut"] == (int)FOrientation.Horizontal)
          mtsize = "width: " + ViewState["FTopicSize"].ToString() + ";";
        else mtsize = "height: " + ViewState["FTopicSize"].ToString() + ";";
      }

      string mtstyle = "style=\"background-color:''; " + mtsize + " cursor:pointer;cursor:hand; \" ";

      // Removing colons from UniqueID gives each control instance its own function names, so "a:b"
      // calls abmovein and abmoveout; moveout always receives an empty background color.
      string mtover = " onmouseout=\"" + this.UniqueID.Replace(":","") + "moveout(this,'')\" onmouseover=\"" + this.UniqueID.Replace(":","") + "movein(this)\" ";

      string mttopic = "";
      
      // Left and Right are tested in an else-if chain and Center separately; exactly one of the
      // three sets the attribute.
      if (TopicAlign == FAlign.Left)
        mttopic="align=\"left\"";
      else if (TopicAlign == FAlign.Right)
        mttopic="align=\"right\"";
      if (TopicAlign == FAlign.Center)
        mttopic="align=\"center\"";        
     
      //store original value
      int origWidth = 0;
      // With an inner border, the outer tag is written with zero border width so the border is
      // drawn only by the inner table.
      if (this.InnerBorder)
      {
        origWidth = (int)BorderWidth.Value;
        BorderWidth = Unit.Pixel(0);
      }

      RenderBeginTag(output);

      // Restores the width right after the begin tag, so the property value and the inner table's
      // border attribute keep the original number.
      if (this.InnerBorder)
        BorderWidth = Unit.Pixel(origWidth);


      // Script block written inside the control's outer tag, once per control instance.
      output.WriteLine(@"<script language=""javascript"">");
      output.WriteLine("<!--");

      //mouse hover script
      output.WriteLine("function " + this.UniqueID.Replace(":","") + "movein(which,html){");

      //highlight forecolor
      output.WriteLine(
        "which.style.color='" + RGBtoHex(((Color)this.ViewState["FHoverFontColor"])) + "';");
         
      //highlight background
      if (((Color)this.ViewState["FHoverColor"])!=Color.Empty)
      {
        // Sets the plain hover background; a gradient below, if any, is added on top as a filter.
        output.WriteLine(
          "which.style.backgroundColor='" +  
          RGBtoHex(((Color)this.ViewState["FHoverColor"])) + "' ;");
      }

      //gradient bg
      if (((Color)this.ViewState["FHoverColorTo"])!=Color.Empty)
      {
        // hover_bg_colTo already ends with a semicolon, so the extra one only adds an empty
        // statement.
        output.WriteLine(hover_bg_colTo + ";");
      }

      //border
      if (((Color)this.ViewState["FHoverBorderColor"])!=Color.Empty)
      {
        // Hover border is drawn only when a hover border color is set; the shadow option depends
        // on this branch too.
        output.WriteLine(
          "which.style.borderColor='" + 
          RGBtoHex(((Color)this.ViewState["FHoverBorderColor"])) + "';");
        
        output.WriteLine("which.style.borderWidth=1;");
        output.WriteLine("which.style.borderStyle='solid' ;");
        
        //shadow
        if ((bool)this.ViewState["FHoverBorderShadow"])
        {
          // Thicker outset bottom and right edges give the shadow look.
          output.WriteLine("which.style.borderBottom=' 2 outset' ;");
          output.WriteLine("which.style.borderRight=' 2 outset' ;");
        }
      }

      output.WriteLine("}");


      //mouse move script
      output.WriteLine("function " + this.UniqueID.Replace(":","") + "moveout(which,bkcol){");
      
      // Undoes every movein change: background, border, filter and font color go back to cleared
      // or ForeColor values.
      output.WriteLine("which.style.backgroundColor=bkcol;");
      output.WriteLine("which.style.borderColor='';");
      output.WriteLine("which.style.color='" + RGBtoHex(ForeColor) + "';");
      output.WriteLine("which.style.filter='';");
      output.WriteLine("which.style.borderWidth='0' ;");
      output.WriteLine("which.style.borderStyle='solid' ;");

      output.WriteLine("}");

      output.WriteLine("//-->");
      output.WriteLine("</script>");
          
      // tr/edtr wrap each topic in its own row for vertical layout, while s_tr/s_edtr wrap all
      // topics in one row for horizontal layout.
      string tr="";
      string edtr="";

      string s_tr="";
      string s_edtr="";

      //layout horizontal or vertical
      string TopicWidth="100%";
      string TopicHeight="100%";

      // Vertical: each topic spans the control's width, and its height is TopicSize or the control
      // height split evenly, e.g. Height 200px with 4 topics gives "50". The title row is not
      // counted in the split.
      if ((int)this.ViewState["FLayOut"]==(int)FOrientation.Vertical)
      {
        tr="<tr>";
        edtr="</tr>";
        s_tr="";
        s_edtr="";

        TopicWidth=Width.ToString();
        if (this.TopicSize!=0)
          TopicHeight=this.TopicSize.ToString();
        else TopicHeight=(Height.Value/this.Topics.Count).ToString();
      }
      else
      {
        // Horizontal: each topic takes the full height, and its width is TopicSize or the control
        // width divided by the topic count.
        s_tr="<tr>";
        s_edtr="</tr>";
        TopicHeight=Height.ToString();
        if (this.TopicSize!=0)
          TopicWidth=this.TopicSize.ToString();
        else TopicWidth=(Width.Value/this.Topics.Count).ToString();
      }
          
      //main table
      string inbrd="";
      // With InnerBorder, the border attributes move onto the inner table; otherwise it has none.
      if (InnerBorder)
        inbrd="border="+BorderWidth.Value+" bordercolor="+RGBtoHex(BorderColor)+" borderstyle="+BorderStyle+"";
      else
        inbrd="border=0";

      // In horizontal layout s_tr opens the single row here, and s_edtr closes it after the loop.
      output.WriteLine(
        "<table width=\"" + Width + "\" height=\"" + Height + "\" " + inbrd +
        " style=\"" + topicstyle + bg_col + 
        "color:" + RGBtoHex(ForeColor) + ";font-size:" + Font.Size + ";border-collapse:collapse;\"  cellpadding=0 cellspacing=0>" +
        s_tr);

      // The title row is written only when the title text is non-empty and uses the same size and
      // alignment as topics.
      if ((string)this.ViewState["FMenuTitle"] != "")
      {
        output.WriteLine(
          tr +
          "<td style=\"" + mtsize + " text-indent:3;\" " + mttopic + " valign=\"middle\">" +
          this.ViewState["FMenuTitle"] + "</td>" +
          edtr);
      }

      // With no topics, two placeholder items are added to Topics itself, so they are also what a
      // click on them would index.
      if (Topics.Count == 0)
      {
        ListItem li1 = new ListItem();
        li1.Text = "MenuItem 1";
        Topics.Add(li1);
        ListItem li2 = new ListItem();
        li2.Text = "MenuItem 2";
        Topics.Add(li2);
      }

      // itcount is the postback argument and matches the item's position in Topics, because the
      // loop walks that collection in order.
      int itcount = 0;
      foreach (ListItem itm in (ListItemCollection)this.ViewState["FTopics"])
      {
        output.WriteLine(
          tr +
          "<td class=\"" + this.UniqueID.Replace(":","") + "menu\" " + mtstyle + mtover + " onClick=\"" + this.Page.GetPostBackEventReference(this,itcount.ToString()) + ";\">");

        output.WriteLine(
          "<div style=\"width:" + TopicWidth + ";height:" + TopicHeight + ";\">"+
          "<table cellpadding=0 cellspacing=0 style=\"width:100%;height:100%;color:" + RGBtoHex(this.ForeColor) + ";font-size:" + this.Font.Size + "\">");

        // The inner cell repeats the hover handlers so the effect also fires when the pointer is
        // over the inner table.
        output.WriteLine(
          "<tr><td " + mtover + " style=\"width:100%;height:100%;text-indent:3;\" " + mttopic + " valign=\"middle\">"+
          itm.Text + "</td></tr></table></div></td>" + 
          edtr);
        
        itcount ++;
      }

      output.WriteLine(s_edtr + "</table>");

      // Child content goes after the menu table, inside the outer tag.
      RenderContents(output);
      RenderEndTag(output);
    }

    // The list in ViewState cannot be serialized itself, so it saves and loads its own state.
    protected override void TrackViewState()
    {
      base.TrackViewState();
      ((IStateManager)Topics).TrackViewState();
    }

    protected override object SaveViewState()
    {
      // Pair.First holds the base view state and Pair.Second the topics' state; LoadViewState
      // reads them in this same order.
      return new Pair(base.SaveViewState(), ((IStateManager)Topics).SaveViewState());
    }

    protected override void LoadViewState(object savedState)
    {
      base.LoadViewState(((Pair)savedState).First);
      ((IStateManager)Topics).LoadViewState(((Pair)savedState).Second);
    }

    protected override void OnPreRender(EventArgs e)
    {
      base.OnPreRender (e);
    }
	}
}
