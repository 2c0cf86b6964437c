/*
 * Renders a web toolbar button whose rest, hover and pressed looks (colors, gradients, borders)
 * and layout settings live in view state. At runtime, OnPreRender registers one shared client
 * script per page, and Render then writes an inline script that builds the button with
 * document.write and attaches the mouse handlers. In design mode, Render writes static HTML
 * through RenderDesign instead. A click runs the ClientEvent code in a generated per-button
 * function. That function posts back when server Click handlers exist, and the framework routes
 * the postback to RaisePostBackEvent, then OnClick, then Click.
 */
namespace BraleTra
{
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Security.Permissions;
using System.Runtime.CompilerServices;
  /// <summary>
  /// Represents the AdvToolButton server control.
  /// </summary>
  [
  DefaultProperty("Click"),
  Designer(typeof(AdvToolButtonDesigner))
  ]
  public class AdvToolButton : WebControl, IPostBackEventHandler
  {
    //
    // begin :: implement click
    //
    
    public event EventHandler Click;

    /// <summary>
    /// Raises Click with the given arguments. Because it is virtual, a subclass can run code before
    /// or after the handlers, or suppress them. The attributes apply to this method, not to the
    /// event.
    /// </summary>
    [
        BrowsableAttribute(true),
        Description("Fires when the user clicks the button.")
    ]
    protected virtual void OnClick(EventArgs e) 
    {   
        // Invoking a delegate with no subscribers would throw, so handlers are called only when at
        // least one is attached.
        if (Click != null)
        {
            Click(this,e); 
        }
    } 

    /// <summary>
    /// The page calls this when a postback names this control's UniqueID as its target; the
    /// generated client function posts back with that id. The argument, always "btnclick" from the
    /// client script, is ignored.
    /// </summary>
    void IPostBackEventHandler.RaisePostBackEvent(string eventArgument)
    {
        OnClick(new EventArgs());
    }
    // end :: implement click


    /// <summary>
    /// The type of gradient used to draw background gradients.
    /// </summary>
    public enum EGradientDirection
    {    
      /// <summary>
      /// Vertical gradient (top to bottom).
      /// </summary>
      Vertical,
      /// <summary>
      /// Horizontal gradient (left to right).
      /// </summary>
      Horizontal
    };

    /// <summary>
    /// The type of alignment used to align the image and text.
    /// </summary>
    public enum EAlignment
    {    
      /// <summary>
      /// Center alignment.
      /// </summary>
      Center,
      /// <summary>
      /// Left alignment.
      /// </summary>
      Left,
      /// <summary>
      /// Right alignment.
      /// </summary>
      Right,
    };

    /// <summary>
    /// The type of alignment used to align the image and text.
    /// </summary>
    public enum EVAlignment
    {    
      /// <summary>
      /// Bottom alignment.
      /// </summary>
      Bottom,
      /// <summary>
      /// Middle alignment.
      /// </summary>
      Middle,
      /// <summary>
      /// Top alignment.
      /// </summary>
      Top,
    };

    /// <summary>
    /// The type of alignment used to position the image relative to the text
    /// </summary>
    public enum EImagePosition
    {    
      /// <summary>
      /// The image is positioned before the Text
      /// </summary>
      BeforeText,
      /// <summary>
      /// The image is positioned after the Text
      /// </summary>
      AfterText,
      /// <summary>
      /// The image is positioned above the Text
      /// </summary>
      AboveText,
      /// <summary>
      /// The image is positioned below the Text
      /// </summary>
      BelowText,
    };


    /// <summary>
    /// AdvToolButton constructor.
    /// </summary>
    public AdvToolButton()
    {
      // Every property getter casts its view state entry directly, so each key must be seeded
      // here: a missing Color or enum entry would come back null and throw on unboxing. The Hot
      // and Down defaults match preset 0, while the Back colors start empty, which means no
      // background or gradient until set.
      ViewState["FText"] = "";
      ViewState["FHint"] = "";
      ViewState["FGlyph"] = string.Empty;
      ViewState["FBackColor"] = System.Drawing.Color.Empty;
      ViewState["FBackColorTo"] = System.Drawing.Color.Empty;
      ViewState["FBackColorGradientDirection"] = EGradientDirection.Vertical;
      ViewState["FHotColor"] = System.Drawing.Color.Azure;
      ViewState["FHotColorTo"] = System.Drawing.Color.Azure;
      ViewState["FHotColorGradientDirection"] = EGradientDirection.Vertical;
      ViewState["FHotBorderColor"] = System.Drawing.Color.SteelBlue;
      ViewState["FDownColor"] = System.Drawing.Color.LightSteelBlue;
      ViewState["FDownColorTo"] = System.Drawing.Color.LightSteelBlue;
      ViewState["FDownColorGradientDirection"] = EGradientDirection.Vertical;
      ViewState["FDownBorderColor"] = System.Drawing.Color.SteelBlue;
      ViewState["FClientEvent"] = string.Empty;
      ViewState["FImagePosition"] = EImagePosition.BeforeText;
      ViewState["FAlignment"] = EAlignment.Center;
      ViewState["FVAlignment"] = EVAlignment.Middle;

      // Width and Height are not overridden, so they go to the base control style; Render reads
      // their numeric parts as pixel counts, for example 150 and 25.
      this.Width = 150;
      this.Height = 25;
      this.Font.Size = FontUnit.XSmall;
      // The 1px solid border only shows once BorderColor is set: with an empty BorderColor, both
      // Render (through atb_Create) and RenderDesign draw the resting border at width 0.
      this.BorderWidth = 1; 
      this.BorderStyle = BorderStyle.Solid; 
    }

    /// <summary>
    /// The code executed on Click.
    /// </summary>
    [
    Category("Behavior"),
    Description("The code executed on Click."),
	  Editor(typeof(BraleTra.Design.StringEditor), typeof(System.Drawing.Design.UITypeEditor))
    ]
    public string ClientEvent
    {
      // The value is written without escaping, as JavaScript statements, at the start of the
      // per-button function that Render emits. That function runs on every mouse-up before the
      // optional postback, so a syntax error here stops the postback from running.
      set {ViewState["FClientEvent"] = value ;}
      get {return (string)ViewState["FClientEvent"]; }
    }

    /// <summary>
    /// The text to be shown on the button.
    /// </summary>
    [
    Category("Appearance"),
	  Description("The text to be shown on the button.")
    ]
    public string Text
    {
      // Render and RenderDesign replace an empty Text with "AdvToolButton" when Image is also
      // empty. Render HTML-encodes the text and then JavaScript-escapes it; RenderDesign only
      // HTML-encodes it.
      set {ViewState["FText"] = value ;}
      get {return (string)ViewState["FText"]; }
    }

    /// <summary>
    /// The hint to be shown on the button.
    /// </summary>
    [
    Category("Appearance"),
    Description("The hint to be shown on the button.")
    ]
    public string Hint
    {
      // Becomes the title attribute of the generated table, so it shows as a tooltip; Render
      // attribute-encodes it and then JavaScript-escapes it.
      set {ViewState["FHint"] = value ;}
      get {return (string)ViewState["FHint"]; }
    }

    /// <summary>
    /// The image to be shown on the button.
    /// </summary>
    [
    Category("Appearance"),
    Description("The image to be shown on the button."),
	  Editor(typeof(BraleTra.Design.ImageUrlEditor), typeof(System.Drawing.Design.UITypeEditor))
    ]
    public string Image
    {
      // Stored under the key FGlyph. An empty string means no img element is written; otherwise
      // the value is the img src, placed relative to the text by ImagePosition.
      set {ViewState["FGlyph"] = value ;}
      get {return (string)ViewState["FGlyph"]; }
    }

    /// <summary>
    /// Background gradient start color.
    /// </summary>
    [
    Category("Appearance"),
    Description("Background gradient end color."),
    DefaultValue("Color.LightCyan")
    ]
    public override System.Drawing.Color  BackColor
    {
      // Stored only in view state and never passed to the base style, so the outer tag gets no
      // background from it. Render turns it into the gradient start color; an empty color means no
      // background color and no gradient.
      set {ViewState["FBackColor"] = value ;}
      get {return (System.Drawing.Color)ViewState["FBackColor"]; }
    }

    /// <summary>
    /// Background gradient end color.
    /// </summary>
    [
    Category("Appearance"),
    Description("Background gradient end color."),
    DefaultValue("Color.LightSteelBlue")
    ]
    public System.Drawing.Color BackColorTo
    {
      // Used only when BackColor is also set; otherwise Render passes an empty end color, and the
      // client script falls back to a solid background with no filter.
      set {ViewState["FBackColorTo"] = value ;}
      get {return (System.Drawing.Color)ViewState["FBackColorTo"]; }
    }

    /// <summary>
    /// Background gradient direction.
    /// </summary>
    [
    Category("Appearance"),
    Description("Background gradient direction.")
    ]
    public EGradientDirection BackColorGradientDirection
    {
      // Render sends the enum's integer value as the filter GradientType: Vertical is 0 and
      // Horizontal is 1.
      set {ViewState["FBackColorGradientDirection"] = value ;}
      get {return (EGradientDirection)ViewState["FBackColorGradientDirection"];}
    }


    /// <summary>
    /// Background hot color.
    /// </summary>
    [
    Category("Appearance"),
    Description("Background hot color.")
    ]
    public System.Drawing.Color HotColor
    {
      // Applied by the client script on mouse-over and after mouse-up. Render always converts it
      // with RGBtoHex, so an empty color becomes #000000 rather than being skipped.
      set {ViewState["FHotColor"] = value ;}
      get {return (System.Drawing.Color)ViewState["FHotColor"]; }
    }

    
    /// <summary>
    /// Background gradient end hot color.
    /// </summary>
    [
    Category("Appearance"),
    Description("Background gradient end hot color.")
    ]
    public System.Drawing.Color HotColorTo
    {
      // End color of the hover gradient; atb_o and atb_u fall back to HotColor when this arrives
      // empty.
      set {ViewState["FHotColorTo"] = value ;}
      get {return (System.Drawing.Color)ViewState["FHotColorTo"]; }
    }

    /// <summary>
    /// Hot gradient direction.
    /// </summary>
    [
    Category("Appearance"),
    Description("Hot gradient direction.")
    ]
    public EGradientDirection HotColorGradientDirection
    {
      set {ViewState["FHotColorGradientDirection"] = value ;}
      get {return (EGradientDirection)ViewState["FHotColorGradientDirection"];}
    }


    /// <summary>
    /// Border hot color.
    /// </summary>
    [
    Category("Appearance"),
    Description("Border hot color.")
    ]
    public System.Drawing.Color HotBorderColor
    {
      // Border color applied while hovering. atb_o also nudges the inner div by the border width
      // when there is no resting border, so the content does not appear to jump.
      set {ViewState["FHotBorderColor"] = value ;}
      get {return (System.Drawing.Color)ViewState["FHotBorderColor"]; }
    }

    /// <summary>
    /// Background down color.
    /// </summary>
    [
    Category("Appearance"),
    Description("Background down color.")
    ]
    public System.Drawing.Color DownColor
    {
      // Background applied by atb_d on mouse-down; mouse-up switches back to the hot colors, not
      // to the resting ones.
      set {ViewState["FDownColor"] = value ;}
      get {return (System.Drawing.Color)ViewState["FDownColor"]; }
    }

    /// <summary>
    /// Background gradient end down color.
    /// </summary>
    [
    Category("Appearance"),
    Description("Background gradient end down color.")
    ]
    public System.Drawing.Color DownColorTo
    {
      // End color of the pressed gradient; atb_d uses DownColor alone when this arrives empty.
      set {ViewState["FDownColorTo"] = value ;}
      get {return (System.Drawing.Color)ViewState["FDownColorTo"]; }
    }

    /// <summary>
    /// Down gradient direction.
    /// </summary>
    [
    Category("Appearance"),
    Description("Down gradient direction.")
    ]
    public EGradientDirection DownColorGradientDirection
    {
      // Like the other directions, Render sends this as its integer value, 0 or 1.
      set {ViewState["FDownColorGradientDirection"] = value ;}
      get {return (EGradientDirection)ViewState["FDownColorGradientDirection"];}
    }


    /// <summary>
    /// Border down color.
    /// </summary>
    [
    Category("Appearance"),
    Description("Border down color.")
    ]
    public System.Drawing.Color DownBorderColor
    {
      // Border color written by atb_d while the button is held down.
      set {ViewState["FDownBorderColor"] = value ;}
      get {return (System.Drawing.Color)ViewState["FDownBorderColor"]; }
    }

    /// <summary>
    /// The position of the image relative to the text.
    /// </summary>
    [
    Category("Appearance"),
    Description("The position of the Image relative to the Text."),
    DefaultValue(EImagePosition.BeforeText)
    ]
    public EImagePosition ImagePosition
    {
      // Render sends the member name as is (for example "AboveText") and the script compares it
      // case-sensitively. Any value other than AfterText, AboveText or BelowText puts the image
      // before the text.
      set {ViewState["FImagePosition"] = value ;}
      get {return (EImagePosition)ViewState["FImagePosition"]; }
    }

    /// <summary>
    /// The alignment of the text.
    /// </summary>
    [
    Category("Appearance"),
    DefaultValue(EAlignment.Center),
    Description("The alignment of the text.")
    ]
    public EAlignment Alignment
    {
      // Render lowercases the name, for example Center becomes "center", and uses it as CSS
      // text-align. atb_o also reads it to decide which way to shift the inner div on hover.
      set {ViewState["FAlignment"] = value ;}
      get {return (EAlignment)ViewState["FAlignment"]; }
    }

    /// <summary>
    /// The vertical alignment of the text.
    /// </summary>
    [
    Category("Appearance"),
    DefaultValue(EVAlignment.Middle),
    Description("The vertical alignment of the text.")
    ]
    public EVAlignment VerticalAlignment
    {
      // Lowercased into CSS vertical-align ("bottom", "middle", "top"). atb_o also uses it to move
      // the inner div up or down by the border width when hovering adds a border.
      set {ViewState["FVAlignment"] = value;}
      get {return (EVAlignment)ViewState["FVAlignment"]; }
    }

    /// <summary>
    /// Sets base colors to setting as specified in the design studio.
    /// </summary>
    [
    Browsable(false)
    ]
    public int ColorPreset
    {
      // A write-only shortcut that overwrites the foreground color, the border and all twelve
      // background, hover and pressed settings in one assignment. Because it is write-only and
      // hidden from the property browser, it is only set from code.
      set
      {
        // Values 0 through 7 each select a palette; any other value falls to the default branch
        // and leaves every property unchanged.
        switch (value) 
        {
        case 0:
        { 
          // Every preset sets BorderStyle None, an empty width and an empty color, so the resting
          // button has no border and borders appear only through the hover and pressed colors.
          this.ForeColor = System.Drawing.Color.Black; 
          this.BorderStyle = BorderStyle.None; 
          this.BorderWidth = Unit.Empty; 
          this.BorderColor = System.Drawing.Color.Empty; 
          this.BackColor = System.Drawing.Color.LightCyan; 
          this.BackColorTo = System.Drawing.Color.LightSteelBlue; 
          this.BackColorGradientDirection = EGradientDirection.Vertical; 
          this.DownBorderColor = System.Drawing.Color.SteelBlue; 
          this.DownColor = System.Drawing.Color.LightSteelBlue; 
          this.DownColorTo = System.Drawing.Color.LightSteelBlue; 
          this.DownColorGradientDirection = EGradientDirection.Vertical; 
          this.HotBorderColor = System.Drawing.Color.SteelBlue; 
          this.HotColor = System.Drawing.Color.Azure; 
          this.HotColorTo = System.Drawing.Color.Azure; 
          this.HotColorGradientDirection = EGradientDirection.Vertical; 
          break; 
        }
        case 1:
        { 
          this.ForeColor = System.Drawing.Color.Black; 
          this.BorderStyle = BorderStyle.None; 
          this.BorderWidth = Unit.Empty; 
          this.BorderColor = System.Drawing.Color.Empty; 
          this.BackColor = System.Drawing.Color.AliceBlue; 
          this.BackColorTo = System.Drawing.Color.LightSkyBlue; 
          this.BackColorGradientDirection = EGradientDirection.Vertical; 
          this.DownBorderColor = System.Drawing.Color.LightSteelBlue; 
          this.DownColor = System.Drawing.Color.Yellow; 
          this.DownColorTo = System.Drawing.Color.Orange; 
          this.DownColorGradientDirection = EGradientDirection.Vertical; 
          this.HotBorderColor = System.Drawing.Color.LightSteelBlue; 
          this.HotColor = System.Drawing.Color.Gold; 
          this.HotColorTo = System.Drawing.Color.Orange; 
          this.HotColorGradientDirection = EGradientDirection.Vertical; 
          break; 
        }
        case 2:
        { 
          this.ForeColor = System.Drawing.Color.Black; 
          this.BorderStyle = BorderStyle.None; 
          this.BorderWidth = Unit.Empty; 
          this.BorderColor = System.Drawing.Color.Empty; 
          // Presets 2 and 7 use system colors; RGBtoHex resolves them with ToArgb to the system's
          // current values when the page renders.
          this.BackColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Control); 
          this.BackColorTo = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Control); 
          this.BackColorGradientDirection = EGradientDirection.Vertical; 
          this.DownBorderColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.InactiveCaption); 
          this.DownColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.InactiveCaptionText); 
          this.DownColorTo = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.InactiveCaptionText); 
          this.DownColorGradientDirection = EGradientDirection.Vertical; 
          this.HotBorderColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.InactiveCaption); 
          this.HotColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.InactiveCaptionText); 
          this.HotColorTo = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.InactiveCaptionText); 
          this.HotColorGradientDirection = EGradientDirection.Vertical; 
          break; 
        }
        case 3:
        { 
          this.ForeColor = System.Drawing.Color.Black; 
          this.BorderStyle = BorderStyle.None; 
          this.BorderWidth = Unit.Empty; 
          this.BorderColor = System.Drawing.Color.Empty; 
          this.BackColor = System.Drawing.Color.AliceBlue; 
          this.BackColorTo = System.Drawing.Color.LightSteelBlue; 
          this.BackColorGradientDirection = EGradientDirection.Vertical; 
          this.DownBorderColor = System.Drawing.Color.SteelBlue; 
          this.DownColor = System.Drawing.Color.GhostWhite; 
          this.DownColorTo = System.Drawing.Color.WhiteSmoke; 
          this.DownColorGradientDirection = EGradientDirection.Vertical; 
          this.HotBorderColor = System.Drawing.Color.SteelBlue; 
          this.HotColor = System.Drawing.Color.GhostWhite; 
          this.HotColorTo = System.Drawing.Color.WhiteSmoke; 
          this.HotColorGradientDirection = EGradientDirection.Vertical; 
          break; 
        }
        case 4:
        { 
          this.ForeColor = System.Drawing.Color.LimeGreen; 
          this.BorderStyle = BorderStyle.None; 
          this.BorderWidth = Unit.Empty; 
          this.BorderColor = System.Drawing.Color.Empty; 
          this.BackColor = System.Drawing.Color.Honeydew; 
          this.BackColorTo = System.Drawing.Color.Honeydew; 
          this.BackColorGradientDirection = EGradientDirection.Vertical; 
          this.DownBorderColor = System.Drawing.Color.Black; 
          this.DownColor = System.Drawing.Color.Gray; 
          this.DownColorTo = System.Drawing.Color.Gray; 
          this.DownColorGradientDirection = EGradientDirection.Vertical; 
          this.HotBorderColor = System.Drawing.Color.Black; 
          this.HotColor = System.Drawing.Color.Honeydew; 
          this.HotColorTo = System.Drawing.Color.Honeydew; 
          this.HotColorGradientDirection = EGradientDirection.Vertical; 
          break; 
        }
        case 5:
        { 
          this.ForeColor = System.Drawing.Color.DarkRed; 
          this.BorderStyle = BorderStyle.None; 
          this.BorderWidth = Unit.Empty; 
          this.BorderColor = System.Drawing.Color.Empty; 
          this.BackColor = System.Drawing.Color.Gold; 
          this.BackColorTo = System.Drawing.Color.SandyBrown; 
          this.BackColorGradientDirection = EGradientDirection.Vertical; 
          this.DownBorderColor = System.Drawing.Color.IndianRed; 
          this.DownColor = System.Drawing.Color.SeaShell; 
          this.DownColorTo = System.Drawing.Color.LightSalmon; 
          this.DownColorGradientDirection = EGradientDirection.Vertical; 
          this.HotBorderColor = System.Drawing.Color.IndianRed; 
          this.HotColor = System.Drawing.Color.SandyBrown; 
          this.HotColorTo = System.Drawing.Color.Tan; 
          this.HotColorGradientDirection = EGradientDirection.Vertical; 
          break; 
        }
        case 6:
        { 
          this.ForeColor = System.Drawing.Color.White; 
          this.BorderStyle = BorderStyle.None; 
          this.BorderWidth = Unit.Empty; 
          this.BorderColor = System.Drawing.Color.Empty; 
          this.BackColor = System.Drawing.Color.RoyalBlue; 
          this.BackColorTo = System.Drawing.Color.MidnightBlue; 
          // Preset 6 is the only one that uses horizontal gradients for all three states; the
          // others are all vertical.
          this.BackColorGradientDirection = EGradientDirection.Horizontal; 
          this.DownBorderColor = System.Drawing.Color.White; 
          this.DownColor = System.Drawing.Color.Black; 
          this.DownColorTo = System.Drawing.Color.Black; 
          this.DownColorGradientDirection = EGradientDirection.Horizontal; 
          this.HotBorderColor = System.Drawing.Color.White; 
          this.HotColor = System.Drawing.Color.MediumBlue; 
          this.HotColorTo = System.Drawing.Color.Black; 
          this.HotColorGradientDirection = EGradientDirection.Horizontal; 
          break; 
        }
        case 7:
        { 
          this.ForeColor = System.Drawing.Color.SlateGray; 
          this.BorderStyle = BorderStyle.None; 
          this.BorderWidth = Unit.Empty; 
          this.BorderColor = System.Drawing.Color.Empty; 
          this.BackColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.InactiveCaptionText); 
          this.BackColorTo = System.Drawing.Color.White; 
          this.BackColorGradientDirection = EGradientDirection.Vertical; 
          this.DownBorderColor = System.Drawing.Color.Gray; 
          this.DownColor = System.Drawing.Color.WhiteSmoke; 
          this.DownColorTo = System.Drawing.Color.White; 
          this.DownColorGradientDirection = EGradientDirection.Vertical; 
          this.HotBorderColor = System.Drawing.Color.SlateGray; 
          this.HotColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.InactiveCaptionText); 
          this.HotColorTo = System.Drawing.Color.White; 
          this.HotColorGradientDirection = EGradientDirection.Vertical; 
          break; 
        }
        // Any other preset number is ignored without an error.
        default:
        {
          break;
        }
        }
      }
    }

    private static string JsEncode(string s)
    {
      // Null comes back as an empty string, so callers can pass unset values directly.
      if (s == null)
        return string.Empty;
      // The escaped result is at least as long as the input; this is only the starting capacity.
      System.Text.StringBuilder sb = new System.Text.StringBuilder(s.Length);
      foreach (char c in s)
      {
        if (c < 0x20 || c == '\'' || c == '"' || c == '\\' || c == '<' || c == '>' || c == '&' || c == '\u2028' || c == '\u2029')
          sb.AppendFormat("\\u{0:x4}", (int)c);
        else
          sb.Append(c);
      }
      return sb.ToString();
    }

    /// <summary>
    /// Converts a color to a #RRGGBB string for CSS and the gradient filter. ToArgb packs the alpha
    /// value into the top byte, the mask drops it, and X6 pads the result to six uppercase digits.
    /// For example, SteelBlue (70,130,180) becomes #4682B4, and Color.Empty gives 0, which is
    /// #000000, never an empty string.
    /// </summary>
    protected string RGBtoHex(System.Drawing.Color myColor) 
    {
      // Extract the ARBG value from the color structure
      int arrgbValue = myColor.ToArgb(); 
      // Need to strip away the alpha value, then format it as a Hex string
      return String.Format("#{0:X6}", arrgbValue & 0x00FFFFFF);    
    }

    // Registers the client script used by the button
    protected override void OnPreRender(EventArgs e)
    {      
      // The script holds the shared client functions. atb_o (hover), atb_l (leave), atb_d (press)
      // and atb_u (release) each set the cell's filter, border and background for that state.
      // atb_o shifts the inner div by the border width when a hover border appears on a button
      // with no resting border, and atb_l moves it back to 0,0.
      string ctlScript = string.Empty;


      // The base call runs first so that the standard PreRender event still fires for handlers
      // before this control adds its scripts.
      base.OnPreRender(e);

      // Asking for a postback reference makes the page emit its __doPostBack function, which the
      // per-button function that Render writes calls; the returned string itself is not needed.
      Page.GetPostBackEventReference(this,"btnclick");

// atb_Create takes 25 positional parameters, and Render's call must list its arguments in exactly
// this order. It writes a table cell that carries the four mouse handlers. On mouse-up it calls
// atb_u and then, for example, Btn1cef('Btn1') when a server handler exists or Btn1cef('') when
// none does. setgrad becomes "1" when any gradient end color is non-empty, which enables the
// filter updates in the handlers.
ctlScript = @"
<SCRIPT LANGUAGE=""JavaScript"">
function atb_o(el,hot,hotto,hotgd,hotborder,setgrad,borderwidth,al,val,bc)
{  
  if (setgrad == ""1""){   
		if (hotto == """")
			hotto = hot;
		el.style.filter = ""progid:DXImageTransform.Microsoft.Gradient(GradientType=""+hotgd+"",StartColorStr=""+hot+"",EndColorStr=""+hotto+"");"";
	}

  el.style.borderColor = hotborder;
  if (hotborder == """")
    el.style.borderWidth = ""0"";
  else
  {
    el.style.borderWidth = borderwidth;
  
    if ((borderwidth != """") && (bc == """")) {
      mydiv = el.getElementsByTagName(""DIV"")[0].style;
      if(al == ""left"")
	      mydiv.left = parseInt(mydiv.left) - parseInt(borderwidth);
      if(val == ""top"")
	      mydiv.top = parseInt(mydiv.top) - parseInt(borderwidth);
      if(val == ""bottom"")
	      mydiv.top = parseInt(mydiv.top) + parseInt(borderwidth);
      
      var isIE = navigator.appName.indexOf(""Microsoft"") != -1;
      if (! isIE){
        if (al == ""center"")
	        mydiv.left = parseInt(mydiv.left) - parseInt(borderwidth);
        if(al == ""right"")
	        mydiv.left = parseInt(mydiv.left) - parseInt(borderwidth);        
      } else {
        if(al == ""right"")
	        mydiv.left = parseInt(mydiv.left) + parseInt(borderwidth);        
      }
    }
  }

  el.style.background = hot;  
  img = el.firstChild;
}

function atb_l(el,background,backgroundto,backgd,setgrad,bordercolor,borderwidth)
{
	if (setgrad == ""1""){
		if (backgroundto == """"){
			backgroundto = background;
      el.style.filter = """";
    }else{
		  el.style.filter = ""progid:DXImageTransform.Microsoft.Gradient(GradientType=""+backgd+"",StartColorStr=""+background+"",EndColorStr=""+backgroundto+"");"";
    }
	}

  el.style.borderColor = bordercolor;
  if (bordercolor == """")
    el.style.borderWidth = ""0"";
  else
    el.style.borderWidth = borderwidth;

  mydiv = el.getElementsByTagName(""DIV"")[0].style;
	mydiv.left = 0;
	mydiv.top = 0;

	el.style.background = background;
  img = el.firstChild;
}

function atb_d(el,down,downto,downgd,setgrad,downborder,borderwidth)
{
	if (setgrad == ""1""){
		if (downto == """")
			downto = down;
		  el.style.filter = ""progid:DXImageTransform.Microsoft.Gradient(GradientType=""+downgd+"",StartColorStr=""+down+"",EndColorStr=""+downto+"");"";
	}

  el.style.borderColor = downborder;
  if (downborder == """")
    el.style.borderWidth = ""0"";
  else
    el.style.borderWidth = borderwidth;
	el.style.background = down;
  img = el.firstChild;
}

function atb_u(el,hot,hotto,hotgd,setgrad,hotborder,clk,ce,borderwidth)
{
	if (setgrad == ""1""){
		if (hotto == """")
			hotto = hot;
		  el.style.filter = ""progid:DXImageTransform.Microsoft.Gradient(GradientType=""+hotgd+"",StartColorStr=""+hot+"",EndColorStr=""+hotto+"");"";
	}

  el.style.borderColor = hotborder;
  if (hotborder == """")
    el.style.borderWidth = ""0"";
  else
    el.style.borderWidth = borderwidth;
  el.style.background = hot;
  img = el.firstChild;
  
  //if (clk != """") 
  //   __doPostBack(clk,'btnclick');
}

function atb_Create(text,image,fs,background,backgroundto,backgd,hot,hotto,hotgd,hotborder,down,downto,downgd,downborder,align,width,height,clk,ce,bw,bs,bc,ip,val,hint)
{
	var bggradient = """";
	if (backgroundto != """")
		bggradient = ""FILTER:progid:DXImageTransform.Microsoft.Gradient(GradientType=""+backgd+"",StartColorStr=""+background+"",EndColorStr=""+backgroundto+"");"";
	
	var setgrad = ""0"";
	if (backgroundto != """" || hotto != """" || downto != """")
    setgrad = ""1"";  
	
	var ces = """";
  var ses = """";
  if (clk != """")
    ses = clk;
	//if (ce != """")
		ces = ce + ""cef('"" + ses + ""');"";
  
  var simage = """";
  if (image != """") 
    simage = ""<img src=\""""+image+""\"" align=\""absmiddle\"">"";  

  var bwidth = bw
  if (bc == """")
    bwidth = ""0"";

  document.write(""<table border=0 cellspacing='0' cellpadding='0' style=\""""+fs+"";\"" title=\""""+hint+""\""><tr>"");
  document.write(""<td style=\""vertical-align:""+val+"";text-align:""+align+"";width:""+width+""px;height:""+height+""px;cursor:hand;cursor:pointer;""+bggradient+""background:""+background+"";border:""+bwidth+"" ""+bs+"" ""+bc+""\"""");
	document.write(""onmouseover=\""atb_o(this,'""+hot+""','""+hotto+""','""+hotgd+""','""+hotborder+""','""+setgrad+""','""+bw+""','""+align+""','""+val+""','""+bc+""')\"" onmouseout=\""atb_l(this,'""+background+""','""+backgroundto+""','""+backgd+""','""+setgrad+""','""+bc+""','""+bw+""')\"" onmousedown=\""atb_d(this,'""+down+""','""+downto+""','""+downgd+""','""+setgrad+""','""+downborder+""','""+bw+""')\"" onmouseup=\""atb_u(this,'""+hot+""','""+hotto+""','""+hotgd+""','""+setgrad+""','""+hotborder+""','""+clk+""','""+ce+""','""+bw+""');""+ces+""\"">"");
  document.write(""<div style=\""padding:4;position:relative;top:0;left:0;\"">"");

  if (text != """"){
    if (ip == ""AfterText"")
      document.write(""&nbsp;"" + text + ""&nbsp;"" + simage);
    else if (ip == ""AboveText"")
      document.write(simage + ""<br>"" + text);
    else if (ip == ""BelowText"")
      document.write(text + ""<br>"" + simage);
    else 
      document.write(simage + ""&nbsp;"" + text + ""&nbsp;"");
  }
  else
  {
    document.write(simage);
  }

  document.write(""</div></td></tr></table>"");
  }
</SCRIPT>";

      // Uses a fixed key so that the library is emitted only once, however many buttons the page
      // contains.
      if ((Page != null) && (!Page.IsClientScriptBlockRegistered("atbscript")))
      {
          Page.RegisterClientScriptBlock("atbscript", ctlScript);
      }

    }

    /// <summary>
    /// Writes static HTML for the designer surface, with no script. It uses a cellpadding of 4 to
    /// match the runtime div's padding. The fs argument is inserted into the table's style
    /// attribute as is.
    /// </summary>
    protected void RenderDesign(System.Web.UI.HtmlTextWriter output, string fs)
    {
      // This sets the real Text property, which matches what Render shows when both Text and Image
      // are empty.
      if ((Image == string.Empty) && (Text == string.Empty))
      {
        Text = "AdvToolButton";
      }
      
      string simage = string.Empty;
      // The URL is attribute-encoded because it sits inside a double-quoted src value.
      if (Image != string.Empty)
      {
        simage = "<IMG src=\"" + HttpUtility.HtmlAttributeEncode(Image) + "\" align=\"absmiddle\">";
      }

      // As in the runtime script, the border width is only applied when BorderColor is set;
      // otherwise the cell gets a 0 border.
      string sbw = "0";
      if (this.BorderColor != System.Drawing.Color.Empty)
      {
        sbw = this.BorderWidth.ToString();
      }

      // The alignment names are lowercased into CSS values. Height and Width are written through
      // Unit's ToString, for example "25px", unlike Render, which sends bare numbers.
      output.Write("<table cellspacing=0 cellpadding=4 border=0 style=\"" + fs + "\"><tr><td style=\"border:" + sbw + " " + this.BorderStyle + " " + this.RGBtoHex(this.BorderColor) + ";text-align:" + this.Alignment.ToString().ToLower() + ";vertical-align:" + this.VerticalAlignment.ToString().ToLower() + "\" height=\"" + Height.ToString() + "\" width=\"" + Width.ToString() + "\">");

      if (Text != string.Empty)
      {
        // HTML-encoded only, because this text goes straight into the markup and not into a
        // JavaScript string.
        string stext = HttpUtility.HtmlEncode(Text);
        // These branches match atb_Create's layout choices, so the designer preview and the
        // runtime button arrange the image and text the same way.
        if (ImagePosition == EImagePosition.AfterText)
          output.Write("&nbsp;" + stext + "&nbsp;" + simage);
        else if (ImagePosition == EImagePosition.AboveText)
          output.Write(simage + "<br>" + stext);
        else if (ImagePosition == EImagePosition.BelowText)
          output.Write(stext + "<br>" + simage);
        else 
          output.Write(simage + "&nbsp;" + stext + "&nbsp;");
      }
      else
      {
        // With Text empty, the image alone is written; an empty simage leaves the cell blank.
        output.Write(simage);
      }

      // Closes the cell, row and table opened at the top of the method; the caller writes the
      // outer tag around this markup.
      output.Write("</td></tr></table>");
      
    }


    /// <summary>
    /// Builds the atb_Create call string first and then, depending on design mode, writes either
    /// static HTML or an inline script inside the control's outer tag.
    /// </summary>
    protected override void Render(HtmlTextWriter output)
    {
      // UniqueID can contain ':' or '$', which are not allowed in a JavaScript identifier. For
      // example, "ctl00$Main$Btn1" becomes "ctl00_Main_Btn1", which names the function
      // ctl00_Main_Btn1cef.
      string uid = this.UniqueID.Replace(":","_");
      uid = uid.Replace("$","_");

      // The outer tag is kept borderless because the visible border belongs to the generated table
      // cell.
      this.Style.Add("border","0");
      string fscript = string.Empty;
      string dclk = string.Empty;
      string dce = string.Empty;
      // The result of ut.FontToString is passed as the fs argument and placed in the table's style
      // attribute.
      BRIRENEXUtil ut = new BRIRENEXUtil();

      int width = 0;
      int height = 0;

      // Only the number is kept, and the script appends "px": Width 150 gives "150", and a
      // percentage such as 50% would become 50 pixels.
      width = (int)this.Width.Value;
      height = (int)this.Height.Value;

      
      // The postback target is passed only when a server handler is attached; with an empty clk,
      // the client function skips __doPostBack, and clicking just runs ClientEvent.
      if (Click != null)
      {
        dclk = "'" + uid + "'";
      }
      else
      {
        // Two quote characters, so the JavaScript argument becomes an empty string literal.
        dclk = "''";
      }

      // Always passed: atb_Create appends "cef" to this id to call the per-button function, so
      // ClientEvent runs even without server handlers.
      dce = "'" + uid + "'";
      
      // background
      string sbc1 = "";
      // An empty BackColor is sent as "", so the cell gets no background color.
      if (this.BackColor != System.Drawing.Color.Empty)
      {
        sbc1 = this.RGBtoHex(this.BackColor);
      }

      string sbc2 = "";
      // The end color is sent only when both ends are set. atb_Create builds the resting gradient
      // filter only for a non-empty end color, so a lone BackColorTo has no effect.
      if ((this.BackColorTo != System.Drawing.Color.Empty) && (this.BackColor != System.Drawing.Color.Empty))
      {
        sbc2 = this.RGBtoHex(this.BackColorTo);
      }

      // borders
      string sbc = "";
      // An empty border color makes atb_Create and atb_l use a resting border width of "0",
      // whatever BorderWidth says.
      if (this.BorderColor != System.Drawing.Color.Empty)
      {
        sbc = this.RGBtoHex(this.BorderColor);
      }
      
      string sbw = "0";
      // The "0" above is always replaced; Unit's ToString gives text such as "1px", or an empty
      // string for Unit.Empty, which the presets set.
      sbw = this.BorderWidth.ToString();

      // The default caption has to be in place before fscript is built, because fscript reads
      // Text. Render runs after view state is saved, so this value is not carried into the next
      // request.
      if ((Image == string.Empty) && (Text == string.Empty))
      {
        Text = "AdvToolButton";
      }

      // java code
      fscript = "atb_Create('"+JsEncode(HttpUtility.HtmlEncode(this.Text))+"','"+JsEncode(HttpUtility.HtmlAttributeEncode(this.Image))+"','"+ut.FontToString(this.ControlStyle.Font,this.ForeColor)+"','"+sbc1+"','"+sbc2+"','" + this.BackColorGradientDirection.GetHashCode().ToString() + "','"+this.RGBtoHex(this.HotColor)+"','" + this.RGBtoHex(this.HotColorTo) + "','" + this.HotColorGradientDirection.GetHashCode().ToString() + "','" + this.RGBtoHex(this.HotBorderColor) + "','" + this.RGBtoHex(this.DownColor) + "','" + this.RGBtoHex(this.DownColorTo) + "','" + this.DownColorGradientDirection.GetHashCode().ToString() + "','" + this.RGBtoHex(this.DownBorderColor) + "','" + this.Alignment.ToString().ToLower() + "','" + width.ToString() + "','" + height.ToString() + "'," + dclk + "," + dce + ",'" + sbw + "','" + this.BorderStyle.ToString().ToLower() + "','" + sbc + "','" + this.ImagePosition.ToString() + "','" + this.VerticalAlignment.ToString().ToLower() + "','" + JsEncode(HttpUtility.HtmlAttributeEncode(Hint)) + "');";

      // render on GUI      
      if ((Site != null) && (Site.DesignMode))
      {
        // The design-time outer tag gets the resting gradient directly, because the designer runs
        // no client script.
        output.AddStyleAttribute("text-align","center");
        if ((this.BackColorTo != System.Drawing.Color.Empty) && (this.BackColor != System.Drawing.Color.Empty))
        {
          string bggradient = string.Empty;
          bggradient = "progid:DXImageTransform.Microsoft.Gradient(GradientType=" + this.BackColorGradientDirection.GetHashCode().ToString() + 
            ",StartColorStr=" + this.RGBtoHex(this.BackColor) + ",EndColorStr=" + RGBtoHex(BackColorTo) + ");";			
          output.AddStyleAttribute("FILTER",bggradient);
        }
        // Design mode writes static markup only, so no mouse handlers are attached on the designer
        // surface.
        RenderBeginTag(output);
        RenderDesign(output, ut.FontToString(this.ControlStyle.Font,this.ForeColor));
        RenderEndTag(output);
      }
      else
      {
        // render on runtime
        this.BackColor = System.Drawing.Color.Empty;

        // The outer tag carries the base style, including the border set to 0 above.
        RenderBeginTag(output);
        RenderContents(output);

        // fscript runs while the page is parsed, and its document.write output appears at this
        // point, inside the outer tag. That is why the script is written between the begin and end
        // tags.
        output.WriteLine("<script>\n" + fscript);
        // One function per button. atb_Create passes it clk, which is the control id when server
        // handlers exist and an empty string otherwise.
        output.WriteLine("function " + uid + "cef(clk){");
        // Runs the ClientEvent statements and then posts back to UniqueID (not the underscored
        // uid) with the argument "btnclick", so the framework can find this control and call
        // RaisePostBackEvent.
        output.WriteLine(ClientEvent + "\n if ( (clk != '') && (clk != undefined) ) \n   __doPostBack('" + this.UniqueID + "','btnclick'); \n");			
        output.WriteLine("}");
        output.WriteLine("</script>");
        
        // Closes the outer tag so the generated table and script stay inside this control's
        // element.
        RenderEndTag(output);      
      }
    }
  }
}
