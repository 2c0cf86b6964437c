/*
 * Renders a web control made of a button, a preview block and a hidden 4×4 popup palette of
 * sixteen colors taken from its Colors property, along with inline script that shows, places and
 * hides the popup. Clicking a palette cell writes the cell's index into a hidden field and
 * recolors the preview. On the next postback, LoadPostData reads that index and stores the
 * matching color as Color. When an OnColorChanged handler was attached at render time, the click
 * also posts back, and RaisePostBackEvent raises the event with the color and index. Simple
 * settings live in ViewState keys filled in the constructor. The Button and Colors objects are
 * turned into strings in ViewState when state is tracked or saved, and reloaded when state is
 * loaded.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using System.Web;

namespace BraleTra
{
  /// <summary>
  /// Takes part in postback both as a data handler, which reads the hidden index field, and as an
  /// event handler, which raises OnColorChanged. The interface methods depend on the client ids
  /// built from UniqueID that Render writes.
  /// </summary>
  [DefaultProperty("Button")]
  [ToolboxData("<{0}:ColorPicker runat=server></{0}:ColorPicker>")]
  public class ColorPicker : WebControl,IPostBackEventHandler,IPostBackDataHandler
  {
    #region Protected Methods

    /// <summary>
    /// Finds the position of a color by comparing its Color.ToString() text with the first sixteen
    /// '|'-separated parts of the Colors string stored in ViewState. That string must already be in
    /// ViewState, which happens during TrackViewState or SaveViewState, and it must have at least
    /// sixteen parts. The first match wins. When nothing matches, the result is 0, the same as a
    /// match on the first part.
    /// </summary>
    protected int ColorIndex(Color Col)
    {
      string[] ct;
      string t = ViewState["Colors"].ToString();

      ct = t.Split('|');
      if (Col.ToString() == ct[0]) return 0;
      if (Col.ToString() == ct[1]) return 1;
      if (Col.ToString() == ct[2]) return 2;
      if (Col.ToString() == ct[3]) return 3;
      if (Col.ToString() == ct[4]) return 4;
      if (Col.ToString() == ct[5]) return 5;
      if (Col.ToString() == ct[6]) return 6;
      if (Col.ToString() == ct[7]) return 7;
      if (Col.ToString() == ct[8]) return 8;
      if (Col.ToString() == ct[9]) return 9;
      if (Col.ToString() == ct[10]) return 10;
      if (Col.ToString() == ct[11]) return 11;
      if (Col.ToString() == ct[12]) return 12;
      if (Col.ToString() == ct[13]) return 13;
      if (Col.ToString() == ct[14]) return 14;
      if (Col.ToString() == ct[15]) return 15;
      return 0;
   }

    /// <summary>
    /// Turns a color into a CSS hex string. ToArgb packs alpha into the top byte, and masking with
    /// 0xFFFFFF drops it. For example, opaque red gives 0xFFFF0000, which becomes 0xFF0000 and then
    /// "#FF0000". The X6 format pads short values, so blue (0x0000FF) prints as "#0000FF".
    /// </summary>
    protected string RGBtoHex(Color myColor) 
    {
      int myRGB;      
      string myHex;
      
      myRGB = myColor.ToArgb();
      myHex = String.Format("#{0:X6}", myRGB  & 0xFFFFFF);        
      return myHex;      
    }
    #endregion

    #region Events

    /// <summary>
    /// Backing delegate for OnColorChanged. Render also checks it: the client script posts back on
    /// a click only when this is non-null at render time.
    /// </summary>
    private ColorPickerEventHandler onpclick;

    public event ColorPickerEventHandler OnColorChanged
    {
      add { onpclick += value; }
      remove { onpclick -= value; }
    }

    /// <summary>
    /// Raises OnColorChanged when at least one handler is attached. With no handlers, this does
    /// nothing.
    /// </summary>
    [DescriptionAttribute("Fires when the user selected a color."),
    BrowsableAttribute(true)]
    protected virtual void OnClick(ColorPickerEventArgs e)
    {
      if (onpclick != null)  onpclick(this,e);
    }
    #endregion

    #region IPostBackEventHandler Members

    /// <summary>
    /// Receives the argument that the generated ColorChange script passes to __doPostBack, which is
    /// the clicked cell's index as text. int.Parse throws if the text is not a number. ASP.NET
    /// calls LoadPostData before this method, so Color already holds the new value when the event
    /// fires.
    /// </summary>
    void IPostBackEventHandler.RaisePostBackEvent(string eventArgument) 
    {
      int index = int.Parse(eventArgument);
      // Any index outside 0–15 matches no case, so the event carries Color.Empty along with that
      // index.
      Color colorpick = Color.Empty;
      ColorPickerEventArgs e = null;
      switch(index)
      {
        case 0: colorpick = Colors.Color1; break;
        case 1: colorpick = Colors.Color2; break;
        case 2: colorpick = Colors.Color3; break;
        case 3: colorpick = Colors.Color4; break;
        case 4: colorpick = Colors.Color5; break;
        case 5: colorpick = Colors.Color6; break;
        case 6: colorpick = Colors.Color7; break;
        case 7: colorpick = Colors.Color8; break;
        case 8: colorpick = Colors.Color9; break;
        case 9: colorpick = Colors.Color10; break;
        case 10: colorpick = Colors.Color11; break;
        case 11: colorpick = Colors.Color12; break;
        case 12: colorpick = Colors.Color13; break;
        case 13: colorpick = Colors.Color14; break;
        case 14: colorpick = Colors.Color15; break;
        case 15: colorpick = Colors.Color16; break;
      }
      e = new ColorPickerEventArgs(colorpick,index);
      OnClick(e);
    }
    #endregion

    #region Testproperties

    /// <summary>
    /// These two objects are created once per control instance. LoadViewState fills them in place
    /// rather than replacing them, so the setters below are the only way to swap them out.
    /// </summary>
    private Colors colors = new Colors();
    private BRIRENEXButton button = new BRIRENEXButton();

    /// <summary>
    /// Kept as inner markup content and saved to ViewState as a string by SaveViewState. The
    /// sixteen entries Color1..Color16 fill the palette in row-major order.
    /// </summary>
    [PersistenceMode(PersistenceMode.InnerProperty)]
    [Category("Appearance")]
    [BindableAttribute(true)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [NotifyParentProperty(true)]
    public Colors Colors
    {
      get { return colors; }
      set { colors = value; }
    }

    /// <summary>
    /// Supplies the caption, height and background color of the rendered button. Its height is also
    /// subtracted from the control's Height to get the preview height.
    /// </summary>
    [BindableAttribute(true)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [NotifyParentProperty(true)]
    [PersistenceMode(PersistenceMode.InnerProperty)]
    [Category("Appearance")]
    public BRIRENEXButton Button
    {
      get { return button; }
      set { button = value;}
    }
    #endregion

    #region ViewState
    /// <summary>
    /// The Button and Colors strings are written before base.TrackViewState. Values written before
    /// tracking starts are not marked dirty, but they are still readable, for example by
    /// ColorIndex, during the request.
    /// </summary>
    protected override void TrackViewState()
    {
      if (button != null) ViewState["Button"] = button.SaveToString();
      if (colors != null) ViewState["Colors"] = colors.SaveToString();
      base.TrackViewState ();
    }

    /// <summary>
    /// The strings are rewritten just before saving, so they are marked dirty and the current
    /// contents of Button and Colors are persisted, including changes made after tracking began.
    /// </summary>
    protected override object SaveViewState()
    {
      if (button != null) ViewState["Button"] = button.SaveToString();
      if (colors != null) ViewState["Colors"] = colors.SaveToString();
      return base.SaveViewState ();
    }

    /// <summary>
    /// The base state must be restored first, because the Button and Colors strings are read back
    /// out of the ViewState it fills. A missing key leaves that object at its current contents.
    /// </summary>
    protected override void LoadViewState(object savedState)
    {
      string s = null;
      // Restore base control state.
      base.LoadViewState(savedState);
      s = (string)ViewState["Button"];
      if (s != null)
      {
        button.LoadFromString(s); 
      }
      s = (string)ViewState["Colors"];
      if (s != null)
      {
        colors.LoadFromString(s); 
      }
    }
    #endregion 

    /// <summary>
    /// These defaults are written before ViewState tracking begins, so they are not saved unless
    /// changed later. The property getters cast these keys directly, so every key must be present
    /// here.
    /// </summary>
    public ColorPicker()
    {
      ViewState["FColor"] = Color.White;
      ViewState["FLineWidth"] = 1;
      ViewState["FLineColor"] = Color.Gray;
      ViewState["FPickerVisible"] = false;
      ViewState["FPreviewVisible"] = true;
      ViewState["FDefaultColWidth"] = 25;
      ViewState["FDefaultRowHeight"] = 25;
      // Render takes the number before "px" from Width and the whole-number part of Height, so
      // both are given as plain pixel values here.
      this.Width = 100;
      this.Height = 50;
      this.ForeColor = Color.Black;
      this.Font.Size = 10;
    }

    #region Properties
    /// <summary>
    /// The color shown as the preview's background. LoadPostData overwrites it when the user picks
    /// a palette cell.
    /// </summary>
    [Category("Appearance")]
    [DescriptionAttribute("Color displayed in the preview."),
    BrowsableAttribute(true)]
    public Color Color
    {
      get {return (Color)ViewState["FColor"];}
      set {ViewState["FColor"] = value;}
    }

    /// <summary>
    /// Used as the border width of both the preview table and the palette table.
    /// </summary>
    [Category("Appearance")]
    [DescriptionAttribute("Width of the lines between the colors."),
    BrowsableAttribute(true)]
    public int LineWidth
    {
      get {return (int)ViewState["FLineWidth"];}
      set {ViewState["FLineWidth"] = value;}
    }

    [Category("Appearance")]
    [DescriptionAttribute("Color of the lines between the colors."),
    BrowsableAttribute(true)]
    public Color LineColor
    {
      get {return (Color)ViewState["FLineColor"];}
      set {ViewState["FLineColor"] = value;}
    }

    /// <summary>
    /// Sets the starting visibility of the inner palette box. The client script toggles it
    /// afterwards.
    /// </summary>
    [Category("Appearance")]
    [DescriptionAttribute("Set the picker visible or not."),
    BrowsableAttribute(true)]
    public bool PickerVisible
    {
      get {return (bool)ViewState["FPickerVisible"];}
      set {ViewState["FPickerVisible"] = value;}
    }

    [Category("Appearance")]
    [DescriptionAttribute("Set the preview visible or not."),
    BrowsableAttribute(true)]
    public bool PreviewVisible
    {
      get {return (bool)ViewState["FPreviewVisible"];}
      set {ViewState["FPreviewVisible"] = value;}
    }



    /// <summary>
    /// The palette is four cells wide, so the picker box width is this value times 4. With the
    /// default of 25, that gives 100.
    /// </summary>
    [Category("Behavior")]
    [DescriptionAttribute("Set the width of the cell in which the colors appear."),
    BrowsableAttribute(true)]
    public int DefaultColWidth
    {
      get {return (int)ViewState["FDefaultColWidth"];}
      set {ViewState["FDefaultColWidth"] = value;}
    }
    
    [Category("Behavior")]
    [DescriptionAttribute("Set the height of the cell in which the colors appear."),
    BrowsableAttribute(true)]
    public int DefaultRowHeight
    {
      get {return (int)ViewState["FDefaultRowHeight"];}
      set {ViewState["FDefaultRowHeight"] = value;}
    }
    #endregion

    #region IPostBackDataHandler Members

    /// <summary>
    /// The picked color is already stored in LoadPostData, so no change event is raised from here.
    /// </summary>
    void IPostBackDataHandler.RaisePostDataChangedEvent() {}
    /// <summary>
    /// Called on every postback because OnPreRender registers the control with
    /// RegisterRequiresPostBack. It always returns true.
    /// </summary>
    bool IPostBackDataHandler.LoadPostData(string postDataKey,
                                           System.Collections.Specialized.NameValueCollection values) 
    {
      // The hidden field is named with the UniqueID without colons plus "HT". This name matches
      // the input that Render writes.
      string val = values[this.UniqueID.Replace(":","") + "HT"];
      if(val.Length > 0) 
      {
        if (val != null) 
        {	
          // The field holds the palette index that ColorChange wrote on the client. Text outside
          // "0"–"15" leaves Color unchanged.
          switch(val)
          {
            case "0": ViewState["FColor"] = Colors.Color1; break;
            case "1": ViewState["FColor"] = Colors.Color2; break;
            case "2": ViewState["FColor"] = Colors.Color3; break;
            case "3": ViewState["FColor"] = Colors.Color4; break;
            case "4": ViewState["FColor"] = Colors.Color5; break;
            case "5": ViewState["FColor"] = Colors.Color6; break;
            case "6": ViewState["FColor"] = Colors.Color7; break;
            case "7": ViewState["FColor"] = Colors.Color8; break;
            case "8": ViewState["FColor"] = Colors.Color9; break;
            case "9": ViewState["FColor"] = Colors.Color10; break;
            case "10": ViewState["FColor"] = Colors.Color11; break;
            case "11": ViewState["FColor"] = Colors.Color12; break;
            case "12": ViewState["FColor"] = Colors.Color13; break;
            case "13": ViewState["FColor"] = Colors.Color14; break;
            case "14": ViewState["FColor"] = Colors.Color15; break;
            case "15": ViewState["FColor"] = Colors.Color16; break;
          } 
        }
      }
      return true;
    }

    #endregion

    /// <summary>
    /// Builds inline CSS for the font flags. For example, Bold and Italic together give
    /// "font-weight: bolder; font-style: italic; ", and neither gives an empty string.
    /// </summary>
    protected string MakeFontTags(bool Bold,bool Italic)
    {
      string s = "";
      if(Bold==true)
      {
        s += "font-weight: bolder; ";
      }
      if(Italic==true)
      {
        s += "font-style: italic; ";
      }
      return s;
    }

    /// <summary>
    /// Writes everything inside the control's own wrapper tag in this order: the hidden index
    /// field, the button, the script block, the preview table, and then the absolutely positioned
    /// palette box. Script functions and element ids all start with the UniqueID without colons, so
    /// several pickers on one page do not collide.
    /// </summary>
    protected override void Render(HtmlTextWriter output)
    {
      // maxRow and maxCol fix the palette at 4×4, which matches the sixteen Colors entries.
      // indexref walks through those entries as cells are written.
      int maxRow=4, maxCol=4,cw,indexref=0;
      // With the default column width of 25, cw is 100. This value is used as every cell's width
      // attribute.
      cw = (int)ViewState["FDefaultColWidth"] * maxCol;
/* palette order */
      Color[] colorref = new Color[16];
      // Flattens Color1..Color16 into an array so the cell loop can index them. Position n here is
      // the index sent back on a click.
      colorref[0] = Colors.Color1;
      colorref[1] = Colors.Color2;
      colorref[2] = Colors.Color3;
      colorref[3] = Colors.Color4;
      colorref[4] = Colors.Color5;
      colorref[5] = Colors.Color6;
      colorref[6] = Colors.Color7;
      colorref[7] = Colors.Color8;
      colorref[8] = Colors.Color9;
      colorref[9] = Colors.Color10;
      colorref[10] = Colors.Color11;
      colorref[11] = Colors.Color12;
      colorref[12] = Colors.Color13;
      colorref[13] = Colors.Color14;
      colorref[14] = Colors.Color15;
      colorref[15] = Colors.Color16;

      RenderBeginTag(output);

 /* Script begin */
      // Hidden field to store the Color Index
      output.Write("<input type=\"hidden\" value=\"\" name=\"" +this.UniqueID.Replace(":","") + "HT\" + id=\"" + this.UniqueID.Replace(":","") + "myid\">");

      // The button's id is "Button" plus the prefix. getPositionDiv measures this element to place
      // the popup. Clicking it calls the ShowPicker function.
      output.WriteLine("<INPUT type=\"button\" id=\"Button"+ this.UniqueID.Replace(":","") + "\" value=\"" + HttpUtility.HtmlAttributeEncode(Button.Caption) + "\" onclick=\"" + this.UniqueID.Replace(":","") + "ShowPicker()\"");
      // The button takes its text color and font from the control, its height and background from
      // Button, and its width from the control's Width.
      output.WriteLine("style=\"" + MakeFontTags(this.Font.Bold,this.Font.Italic) + " color:" + RGBtoHex(this.ForeColor) + "; font-size:" + this.Font.Size + "; font-family:"+ this.Font.Name.ToString() + "; height: " + Button.Height.ToString() + "; width:" + this.Width.ToString() +
                      "; background-color:" + RGBtoHex(Button.Color) + "; cursor:pointer;cursor:hand; \">");
      
     output.WriteLine("<SCRIPT>");
      // These per-control globals hold the popup's page rectangle, which getPositionDiv sets.
      // showWindowedObjects and onMouseUp read them.
      output.WriteLine("var " + this.UniqueID.Replace(":","") + "hideWindowedControls = true;"); 
      output.WriteLine("var " + this.UniqueID.Replace(":","") + "DivStartLeft;");
      output.WriteLine("var " + this.UniqueID.Replace(":","") + "DivEndLeft;");
      output.WriteLine("var " + this.UniqueID.Replace(":","") + "DivStartTop;");
      output.WriteLine("var " + this.UniqueID.Replace(":","") + "DivEndTop;");
      output.WriteLine("var " + this.UniqueID.Replace(":","") + "isIE;");
      // Hides SELECT, IFRAME, OBJECT, APPLET and EMBED elements that overlap the popup rectangle
      // when show is false. When show is true, it makes all of them visible again. It recomputes
      // the rectangle first, and it sets the isIE and isOP flags that the other functions read.
      output.WriteLine("function " + this.UniqueID.Replace(":","") + "showWindowedObjects(show) {");
      output.WriteLine(this.UniqueID.Replace(":","") + "getPositionDiv();");
      output.WriteLine(this.UniqueID.Replace(":","") + "isIE = navigator.appName.indexOf(\"Microsoft\") != -1;");
      output.WriteLine(this.UniqueID.Replace(":","") + "isOP = navigator.userAgent.toLowerCase().indexOf(\"opera\") != -1;");
      output.WriteLine("if (" + this.UniqueID.Replace(":","") + "hideWindowedControls) {");
      output.WriteLine("  var windowedObjectTags = new Array(\"SELECT\", \"IFRAME\", \"OBJECT\", \"APPLET\",\"EMBED\");");
      output.WriteLine("  var windowedObjects = new Array();");
      output.WriteLine("  var j=0;");
      // document.all.tags is used when the browser name contains "Microsoft". Otherwise
      // getElementsByTagName is used. Both fill the same windowedObjects list.
      output.WriteLine("  if (" + this.UniqueID.Replace(":","") + "isIE == true) {");
      output.WriteLine("    for (var i=0; i<windowedObjectTags.length; i++) {");
      output.WriteLine("      var tmpTags = document.all.tags(windowedObjectTags[i]);");
      output.WriteLine("      if (tmpTags.length > 0) {");
      output.WriteLine("        for (var k=0; k<tmpTags.length; k++) {");
      output.WriteLine("          windowedObjects[j++] = tmpTags[k];");
      output.WriteLine("        }");
      output.WriteLine("      }");
      output.WriteLine("    }");
      output.WriteLine("  }");
      output.WriteLine("  else {");
      output.WriteLine("    for (var i=0; i<windowedObjectTags.length; i++) {");
      output.WriteLine("      var tmpTags = document.getElementsByTagName(windowedObjectTags[i]);");
      output.WriteLine("      if (tmpTags.length > 0) {");
      output.WriteLine("        for (var k=0; k<tmpTags.length; k++) {");
      output.WriteLine(" \t\t\twindowedObjects[j++] = tmpTags[k];");
      output.WriteLine("        }");
      output.WriteLine("      }");
      output.WriteLine("    }");
      output.WriteLine("  }");
      output.WriteLine("\tfor (var i=0; i<windowedObjects.length; i++) {");
      output.WriteLine(" \t  if (show)");
      output.WriteLine("      windowedObjects[i].style.visibility = \"visible\";");
      output.WriteLine("    else {");
      // Each element's page position is found by adding offsetLeft and offsetTop up the
      // offsetParent chain. The element is looked up again by its id.
      output.WriteLine("\t\tvar cell = document.getElementById(windowedObjects[i].id);");
      output.WriteLine("      var lb = 0;");
      output.WriteLine("      var tb = 0;");
      output.WriteLine("      var elem = cell;");
      output.WriteLine("      do");
      output.WriteLine("      {");
      output.WriteLine("        lb += elem.offsetLeft;");
      output.WriteLine("        tb += elem.offsetTop;");
      output.WriteLine("      }");
      output.WriteLine("      while ((elem = elem.offsetParent));");
      output.WriteLine("      var topInt = tb;");
      output.WriteLine("      var leftInt = lb;");
      output.WriteLine(" \t    if (" + this.UniqueID.Replace(":","") + "isIE == true) {");
      output.WriteLine(" \t      var widthObject = document.getElementById(windowedObjects[i].id).offsetWidth;");
      output.WriteLine("        var heightObject = document.getElementById(windowedObjects[i].id).offsetHeight;");
      output.WriteLine("        var rightInt = leftInt + parseInt(widthObject);");
      output.WriteLine("        var bottomInt = topInt + parseInt(heightObject);");
      output.WriteLine("\t\t}");
      output.WriteLine("\t\telse {");
      output.WriteLine("        var widthObject = document.getElementById(windowedObjects[i].id).offsetWidth;");
      output.WriteLine("        var heightObject = document.getElementById(windowedObjects[i].id).offsetHeight;");
      output.WriteLine("        var rightInt = leftInt + parseInt(widthObject);");
      output.WriteLine("        var bottomInt = topInt + parseInt(heightObject);");
      output.WriteLine("\t    }");
      // Hides an element when it overlaps the popup in both directions. Horizontally, its left or
      // right edge must fall inside the popup, or it must span the popup's left edge. Vertically,
      // its top or bottom edge must fall inside the popup.
      output.WriteLine(" \t    if ((((leftInt >= " + this.UniqueID.Replace(":","") + "DivStartLeft) && (leftInt <= " + this.UniqueID.Replace(":","") + "DivEndLeft)) | ((rightInt >= " + this.UniqueID.Replace(":","") + "DivStartLeft) && (rightInt <= " + this.UniqueID.Replace(":","") + "DivEndLeft)) | ((leftInt <= " + this.UniqueID.Replace(":","") + "DivStartLeft) && (rightInt >= " + this.UniqueID.Replace(":","") + "DivStartLeft))) && (((topInt >= " + this.UniqueID.Replace(":","") + "DivStartTop) && (topInt <= " + this.UniqueID.Replace(":","") + "DivEndTop)) | ((bottomInt >= " + this.UniqueID.Replace(":","") + "DivStartTop) && (bottomInt <= " + this.UniqueID.Replace(":","") + "DivEndTop))))");
      output.WriteLine("        windowedObjects[i].style.visibility = \"hidden\";");
      output.WriteLine("      }");
      output.WriteLine("    }");
      output.WriteLine("  }");
      output.WriteLine("}");      
      
      // Runs when a palette cell is clicked. It receives the cell's hex color and index, stores
      // the index in the hidden field for LoadPostData, hides the palette, and paints the preview
      // table.
      output.WriteLine(" function " + this.UniqueID.Replace(":","")+ "ColorChange(color,colorpick)");
      output.WriteLine(" {");
      output.WriteLine("   document.getElementById(\"" + this.UniqueID.Replace(":","") + "myid\").value=colorpick;");
      output.WriteLine("   var pickerObj = document.getElementById(\"Picker" + this.UniqueID.Replace(":","") + "\");");
      output.WriteLine("   pickerObj.style.visibility = \"hidden\";");
      output.WriteLine("   var rectObj = document.getElementById(\"Rect"+ this.UniqueID.Replace(":","")+"\");");
      output.WriteLine("   rectObj.style.backgroundColor = color;");
      // The postback call is written only when a handler is attached at render time. Otherwise the
      // chosen index travels with the next postback.
      if (this.onpclick!=null)
      {
      output.WriteLine("__doPostBack('"+ this.UniqueID +"',colorpick)" );
      // The returned string is not used. The call makes the page emit the __doPostBack function
      // that the line above calls.
      this.Page.GetPostBackEventReference(this,"");
      }
      output.WriteLine(" }");

      // Shows the palette, hides overlapping windowed elements, and hooks document mouseup to
      // onMouseUp so a click elsewhere can close it. The isIE and isOP flags are read after
      // showWindowedObjects has set them.
      output.WriteLine(" function " + this.UniqueID.Replace(":","") + "ShowPicker() {");
      output.WriteLine("   var obj = document.getElementById(\"Picker" + this.UniqueID.Replace(":","") + "\");");
      output.WriteLine("   obj.style.visibility = \"visible\";");
      output.WriteLine(this.UniqueID.Replace(":","") + "showWindowedObjects(false);");
      output.WriteLine("   if (" + this.UniqueID.Replace(":","") + "isIE == false) {");
      output.WriteLine("     document.captureEvents(Event.MOUSEUP);");
      output.WriteLine("   }");
      output.WriteLine("   if (" + this.UniqueID.Replace(":","") + "isOP == false) {");
      output.WriteLine("     document.onmouseup=" + this.UniqueID.Replace(":","")+ "onMouseUp;");
      output.WriteLine("   }");
      output.WriteLine(" }");

      // Works out the popup rectangle. It starts at the button's page position, shifted right by
      // the control's pixel Width, and extends by the palette's rendered size. For example, a
      // button at page left 40 with Width "100px" gives a start of 140, and a palette 100 wide
      // gives an end of 240.
      output.WriteLine(" function " + this.UniqueID.Replace(":","") + "getPositionDiv() {");
      output.WriteLine("   var divObject = document.getElementById(\"Button" + this.UniqueID.Replace(":","") + "\");");
      output.WriteLine("   var ColorPicker = document.getElementById(\"Picker" + this.UniqueID.Replace(":","") + "\");");   
      output.WriteLine("   var cell = divObject;");
      output.WriteLine("   var left = 0;");
      output.WriteLine("   var el = cell;");
      output.WriteLine("   do");
      output.WriteLine("     left += el.offsetLeft;");
      output.WriteLine("   while ((el = el.offsetParent));");
      output.WriteLine("   var top = 0;");
      output.WriteLine("   var el = cell;");
      output.WriteLine("   do");
      output.WriteLine("     top += el.offsetTop;");
      output.WriteLine("   while ((el = el.offsetParent));");
      string s;
      int i;
      // Width's text must contain "px". The digits before it are copied into the script. For
      // example, "100px" becomes 100.
      s = Width.ToString();
      i = s.IndexOf ("px");
      s = s.Substring(0,i);
      output.WriteLine(this.UniqueID.Replace(":","") + "DivStartLeft = parseInt(left + " + s + ");");
      output.WriteLine(this.UniqueID.Replace(":","") + "DivStartTop = top;");
      output.WriteLine(this.UniqueID.Replace(":","") + "DivEndLeft = " + this.UniqueID.Replace(":","") + "DivStartLeft + ColorPicker.offsetWidth;");
      output.WriteLine(this.UniqueID.Replace(":","") + "DivEndTop = " + this.UniqueID.Replace(":","") + "DivStartTop + ColorPicker.offsetHeight;");   
      output.WriteLine(" }");

      // On mouseup, closes a visible palette when the pointer lies outside the stored rectangle,
      // using page coordinates (client position plus scroll offset). It then shows the windowed
      // elements again on every mouseup.
      output.WriteLine(" function " + this.UniqueID.Replace(":","") + "onMouseUp(e) {");
      output.WriteLine("   var pickerObj = document.getElementById(\"Picker" + this.UniqueID.Replace(":","") + "\");");
      output.WriteLine("  if (" + this.UniqueID.Replace(":","") + "isIE == true) {");
      output.WriteLine("     if ((pickerObj.style.visibility == \"visible\") & ((window.event.clientX + document.body.scrollLeft < " + this.UniqueID.Replace(":","")+ "DivStartLeft) | (" + this.UniqueID.Replace(":","") + "DivEndLeft < window.event.clientX + document.body.scrollLeft) | (window.event.clientY + document.body.scrollTop < " + this.UniqueID.Replace(":","") + "DivStartTop) | (" + this.UniqueID.Replace(":","") + "DivEndTop < window.event.clientY + document.body.scrollTop)))  {");
      output.WriteLine("       pickerObj.style.visibility = \"hidden\";");
      output.WriteLine("     }");
      output.WriteLine("   }");
      output.WriteLine("   else {");
      output.WriteLine("     if ((pickerObj.style.visibility == \"visible\") & ((e.clientX + window.pageXOffset < " + this.UniqueID.Replace(":","") + "DivStartLeft) | (" + this.UniqueID.Replace(":","") + "DivEndLeft < e.clientX + window.pageXOffset) | (e.clientY + window.pageYOffset < " + this.UniqueID.Replace(":","")+ "DivStartTop) | (" + this.UniqueID.Replace(":","")+ "DivEndTop < e.clientY + window.pageYOffset)))  {");
      output.WriteLine("       pickerObj.style.visibility = \"hidden\";");
      output.WriteLine("     }");
      output.WriteLine("   }");
      output.WriteLine(this.UniqueID.Replace(":","") + "showWindowedObjects(true);");
      output.WriteLine(" }");
	  // Called once at startup from OnPreRender. It adds the control's page position to the DIV's
	  // inline left and top, so the absolutely placed picker sits next to the control. The
	  // rendered wrapper element's id is the ClientID, unlike the other ids.
	  output.WriteLine("function " + 	UniqueID.Replace(":",string.Empty) +  "getLeftTop() {" );
      // Only a wrapper without absolute positioning is adjusted. The DIV's left and top are given
      // "px" values by Render, and stripping the last two characters turns them back into numbers
      // before the page offset is added.
      output.WriteLine("  var obj = document.getElementById(\"" + ClientID + "\");") ;
      output.WriteLine("  if (obj.style.position != \"absolute\") {");
      output.WriteLine("    var cell = obj;");
      output.WriteLine("    var leftBegin = 0;");
      output.WriteLine("    var topBegin = 0;");
      output.WriteLine("    var elem = cell;");
      output.WriteLine("    do {");
      output.WriteLine("      leftBegin += elem.offsetLeft;");
      output.WriteLine("      topBegin += elem.offsetTop;");
      output.WriteLine("    }");
      output.WriteLine("    while ((elem = elem.offsetParent));");
      output.WriteLine("    var obj2 = document.getElementById(\"DIV" +UniqueID.Replace(":",string.Empty) +"\");") ;
      output.WriteLine("\t  obj2.style.left = parseInt(obj2.style.left.substring(0,obj2.style.left.length - 2)) + leftBegin;" );
      output.WriteLine("    obj2.style.top = parseInt(obj2.style.top.substring(0,obj2.style.top.length - 2)) + topBegin;" );
      output.WriteLine("  }");
      output.WriteLine("}");
      output.WriteLine(" </SCRIPT>");
 
      // Height must also be given in pixels; its whole-number part is used. The preview height
      // is whatever is left after the button. For example, 50px minus a 20
      // button gives 30.
      i = (int)Height.Value;
      // Render code below uses this value as the preview table's height.
      int he = i -  Button.Height;


      // Opens Color Rectangle 
      output.WriteLine(" <TABLE id=\"Rect" + this.UniqueID.Replace(":","")+ "\" border=\"" + (int)ViewState["FLineWidth"] +
                      "\" bordercolor=" + RGBtoHex((Color)ViewState["FLineColor"]) +
                      " style=\"height:" + he.ToString() + "; border-collapse:collapse; border-width:" + (int)ViewState["FLineWidth"] +
                      "; background-color:" + RGBtoHex((Color)ViewState["FColor"]) +"; width:" + this.Width.ToString()+ ";");
      // Only the preview's CSS visibility changes here, so the table still takes up its space when
      // hidden.
      if(this.PreviewVisible == true)
      {
        output.WriteLine("visibility:visible");
      }
      else
      {
        output.WriteLine("visibility:hidden");
      }
      output.WriteLine("\">");
      output.WriteLine("<TR>");
      output.WriteLine("<TD>&nbsp;</TD>");
      output.WriteLine("</TR>");
      output.WriteLine("</TABLE>");


      // Opens Color Picker; the box stays hidden, so it takes no clicks, and only the picker in it
      // shows when visible.
      output.WriteLine("<DIV id=\"DIV" + this.UniqueID.Replace(":","") + "\" style=\"position:absolute;visibility:hidden;left:" + this.Width.ToString() + ";top:0\">");      
      // The inner box with id "Picker" plus the prefix is what ShowPicker, ColorChange and
      // onMouseUp toggle. Its size is rows × row height by columns × column width, for example 4 ×
      // 25 = 100 each way.
      string visi = "<DIV id=\"Picker" + this.UniqueID.Replace(":","") + "\" style=\"background-color:#ffffff;";
      if(this.PickerVisible == true)
      {
        visi = visi + "visibility:visible;";
      }
      else
      {
        visi = visi + "visibility:hidden;";
      }
      output.WriteLine(visi + " zIndex:0;height:" + (int)ViewState["FDefaultRowHeight"]*maxRow + ";width:" + (int)ViewState["FDefaultColWidth"]*maxCol + ";\">");      
      output.WriteLine("<TABLE cellpadding=\"0\" cellspacing=\"1\" border=\"" + (int)ViewState["FLineWidth"] + 
                       "\" bordercolor=\"" + RGBtoHex((Color)ViewState["FLineColor"]) + "\" style=\" height:"+ (int)ViewState["FDefaultRowHeight"]*maxRow + ";width:" + (int)ViewState["FDefaultColWidth"]*maxCol + ";\">");
              /* the hole part form First to Last index */
      for (int row=0; row < maxRow; row++)
      {
        output.WriteLine("<TR>");        
        for (int col=0; col < maxCol; col++)
        {
          // Each cell passes its hex color and its index to ColorChange. Because indexref counts
          // row by row, the cell at row 1, column 2 sends 6, which is Color7.
          output.WriteLine("<TD width=\"" + cw.ToString() + "px\" onclick=\"" + this.UniqueID.Replace(":","") + "ColorChange('"
                            + RGBtoHex(colorref[indexref]) + "'," + indexref + ")\"style=\"cursor:pointer;cursor:hand;background-color:" + RGBtoHex(colorref[indexref]) + ";\">&nbsp;</TD>");
          indexref++;
        }//inner-for
        output.WriteLine("</TR>");
      }//outer-for
      // This closes the palette table, the inner Picker box and the outer positioned DIV, in that
      // order.
      output.WriteLine("</TABLE></DIV></div>");

      this.RenderContents(output);
      RenderEndTag(output);
    }
   /// <summary>
   /// RegisterRequiresPostBack makes ASP.NET call LoadPostData on postbacks even though no form
   /// field is named exactly by UniqueID. The startup script runs getLeftTop after the page loads,
   /// so the popup DIV is placed next to the control.
   /// </summary>
   protected override void OnPreRender(EventArgs e)
   {
      base.OnPreRender (e);
      this.Page.RegisterRequiresPostBack (this);
      if ((this.Page != null) && (this.Page.Request != null))
      {
      this.Page.RegisterStartupScript(this.UniqueID.Replace(":","") + "SetPositionScript","<script>" + UniqueID.Replace(":",string.Empty) +  "getLeftTop();</script>");
      }
   }
  }
}
