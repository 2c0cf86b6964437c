/*
 * Renders an ASP.NET server control that draws a gradient-coloured selector button and, hidden
 * beside it, a popup grid of colour, font, image or custom items that client script shows and
 * hides. Scalar settings live in ViewState, while the item collection and the dropdown settings
 * are stored in the session by SaveViewState and read back on postback under a key built from the
 * request path and the control's id. The posted selected index and drag position come in through
 * LoadPostData, and a postback to this control raises the server Click event. OnPreRender
 * registers the shared client script, either from an embedded resource or as a script file
 * reference. Render then writes the hidden inputs that the generated markup and that script read
 * and write.
 */
namespace BraleTra 
{
   using System;
   using System.IO;
   using System.ComponentModel;
   using System.Drawing;
   using System.Drawing.Design;
   using System.Web;
   using System.Web.UI;
   using System.Web.UI.WebControls;
   using System.Web.UI.HtmlControls;
   using System.Collections.Specialized;
   using System.Security.Permissions;
   using System.Data.SqlTypes;
   using System.Reflection;

  /// <summary>
  /// Acts as both postback event handler and postback data handler, so one postback can both
  /// restore the selection and raise Click.
  /// </summary>
  [Designer(typeof(AdvSelectorDesigner)),
   DefaultProperty("Click")]
   public class AdvSelector: WebControl, IPostBackEventHandler, IPostBackDataHandler
   {
      /// <summary>
      /// The numeric values are emitted through GetHashCode as the filter GradientType and as
      /// asi_Create arguments, so Vertical must stay 0 and Horizontal 1.
      /// </summary>
      public enum EGradientDirection 
      {
         Vertical = 0,
         Horizontal = 1
      }
      /// <summary>
      /// Member names reach asi_Create through ToString(), and RenderDesign treats BeforeText (and
      /// any unlisted value) as its fallback layout.
      /// </summary>
      public enum EImagePosition 
      {
         BeforeText = 0,
         AfterText = 1,
         AboveText = 2,
         BelowText = 3
      }
      /// <summary>
      /// Lowercased member names are written directly as the CSS text-align value, so renaming a
      /// member changes the emitted style.
      /// </summary>
      public enum EAlignment 
      {
         Center = 0,
         Left = 1,
         Right = 2        
      }
      /// <summary>
      /// Lowercased member names are written directly as the CSS vertical-align value.
      /// </summary>
      public enum EVAlignment 
      {
         Bottom = 0,
         Middle = 1,
         Top = 2
      }
      
      /// <summary>
      /// Replaced wholesale by the session copy on postback, so a reference to the old collection
      /// held elsewhere stops reflecting the control's items.
      /// </summary>
      private AdvSelectorItemCollection FItems;

      /// <summary>
      /// Overwritten in Render with the browser name from the request, and only the exact string
      /// "IE" switches the IE-specific sizing and script.
      /// </summary>
      private string viewmode = "IE";

      /// <summary>
      /// Like FItems, swapped for the session copy on postback rather than merged with it.
      /// </summary>
      private AdvSelectorDropDown FDropDown = new AdvSelectorDropDown();

      /// <summary>
      /// Cached on first successful lookup by GetSession so later calls skip HttpContext.
      /// </summary>
      private System.Web.SessionState.HttpSessionState FSession;

      /// <summary>
      /// These ViewState writes happen before view-state tracking starts, so they act as defaults
      /// that are not persisted; only later property sets are saved. Most getters cast their entry
      /// directly and depend on it having been seeded here.
      /// </summary>
      public AdvSelector()
      {
        ViewState["FText"] = "AdvSelector";
        ViewState["FHint"] = "";
        ViewState["FGlyph"] = string.Empty;
        ViewState["FBackColor"] = Color.LightCyan;
        ViewState["FBackColorTo"] = Color.LightSteelBlue;
        ViewState["FBackColorGradientDirection"] = EGradientDirection.Vertical;
        ViewState["FHotColor"] = Color.Azure;
        ViewState["FHotColorTo"] = Color.Azure;
        ViewState["FHotColorGradientDirection"] = EGradientDirection.Vertical;
        ViewState["FHotBorderColor"] = Color.SteelBlue;
        ViewState["FDownColor"] = Color.LightSteelBlue;
        ViewState["FDownColorTo"] = Color.LightSteelBlue;
        ViewState["FDownColorGradientDirection"] = EGradientDirection.Vertical;
        ViewState["FDownBorderColor"] = Color.SteelBlue;
        ViewState["FClientEvent"] = string.Empty;
        ViewState["FImagePosition"] = EImagePosition.BeforeText;
        ViewState["FAlignment"] = EAlignment.Center;
        ViewState["FVAlignment"] = EVAlignment.Middle;
        ViewState["FColumns"] = 1;
        // -1 is the "nothing selected" marker that Render and RenderDesign test before indexing
        // Items.
        ViewState["FSelectedIndex"] = -1;        
        ViewState["FShowDropDownButton"] = true;
        ViewState["FShowSelectedColor"] = false;
        ViewState["FShowSelectedItem"] = false;
        ViewState["FShowSelectedText"] = false;
        ViewState["FCachedScript"] = false;

        BorderWidth = 1;
        BorderStyle = BorderStyle.Solid;
        FItems = new AdvSelectorItemCollection();
        Width = 150;
        Height = 25;
        Font.Size = FontUnit.XSmall;
      }
      
      /// <summary>
      /// Exposes the collection without a setter; the designer and markup fill it through content
      /// serialization, and session restore replaces the backing field.
      /// </summary>
      [PersistenceMode(PersistenceMode.InnerProperty)]
      [DefaultValue("")]
      [Description("The columns in the AdvSelectorPopup.")]
      [Browsable(true)]
      [Category("Misc")]
      [Editor(typeof(AdvSelectorItemCollectionEditor), typeof(UITypeEditor))]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
      public AdvSelectorItemCollection Items
      {
         get { return FItems; }
      }

      [DefaultValue(false)]
      [Category("Behavior")]
      [Description("Cache the javascript file or not.  If true, the js file should be copied to the iis projectfolder.")]
      [Browsable(true)]
      public bool CachedScript
      {
        // Treats a missing entry as false instead of throwing.
        get { 
          object tmp = ViewState["FCachedScript"];
          return ((tmp != null) && (bool)tmp);
        }
        set { ViewState["FCachedScript"] = value; }
      }

      [PersistenceMode(PersistenceMode.InnerProperty)]
      [Bindable(true)]
      [Category("Appearance")]
      [DefaultValue("")]
      [Description("Properties applicable to the rendering of dropdown.")]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
      [NotifyParentProperty(true)]
      public AdvSelectorDropDown DropDown
      {
        get { return FDropDown; }
        set { FDropDown = value; }
      }


      [Category("Appearance")]
      [Description("Show the dropdown button.")]
      public bool ShowDropDownButton
      {
        get { return (bool)ViewState["FShowDropDownButton"]; }
        set { ViewState["FShowDropDownButton"] = value; }
      }

      [Category("Appearance")]
      [Description("Show the selected color glyph.")]
      [DefaultValue(false)]
      public bool ShowSelectedColor
      {
        get { return (bool)ViewState["FShowSelectedColor"]; }
        set { ViewState["FShowSelectedColor"] = value; }
      }

      [Category("Appearance")]
      [Description("Show the selected item.")]
      [DefaultValue(false)]
      public bool ShowSelectedItem
      {
        get { return (bool)ViewState["FShowSelectedItem"]; }
        set { ViewState["FShowSelectedItem"] = value; }
      }

      [Category("Appearance")]
      [Description("Show the selected color glyph.")]
      [DefaultValue(false)]
      public bool ShowSelectedText
      {
        get { return (bool)ViewState["FShowSelectedText"]; }
        set { ViewState["FShowSelectedText"] = value; }
      }
      
      /// <summary>
      /// Read by Render to pick the item whose value, text and glyph the button shows, and written
      /// from the posted SI field.
      /// </summary>
      [Category("Behavior")]
      [Description("Sets the selected item.")]
      [DefaultValue(-1)]
      public int SelectedIndex
      {
        get {
          object tmp = (int)ViewState["FSelectedIndex"];
          if (tmp != null)
          {
            return Convert.ToInt32(tmp);
          }
          else
          {
            return -1;
          }
        }
        // Only the lower bound is clamped: for example -5 is stored as -1. Render reads
        // Items[SelectedIndex] whenever the value is not -1, so it must index an existing item by
        // render time.
        set {
          int val = value;
          if (val < -1)
          {
            ViewState["FSelectedIndex"] = -1;
          }
          else
          {
            ViewState["FSelectedIndex"] = val;
          }
        }
      }

      /// <summary>
      /// Returns null when there is no current HttpContext; LoadFromViewState and SaveViewState
      /// index the result directly.
      /// </summary>
      internal System.Web.SessionState.HttpSessionState GetSession()
      {
        if ((FSession == null) && (HttpContext.Current != null))
        {
          FSession = HttpContext.Current.Session;
        }
        return FSession;
      }
      
      /// <summary>
      /// The code is inserted verbatim as the body of the generated ctlid + "cef" script function,
      /// where val, txt and idx hold the hidden CV, CT and SI field values.
      /// </summary>
      [ScriptEventParam("Click(idx=Index,txt=Text,val=Value)"),
      Editor(typeof(BraleTra.Design.StringEditor), typeof(UITypeEditor)),
      Category("Behavior"),
      Description("The code executed on Click.")
      ]
      public string ClientEvent
      {
        get { return (string)ViewState["FClientEvent"]; }
        set { ViewState["FClientEvent"] = value; }
      }    

      /// <summary>
      /// A value of a single space is treated as empty text by both Render and RenderDesign.
      /// </summary>
      [Category("Appearance"),
      DefaultValue("AdvSelector"),
      Description("The text to be shown on the button.")
      ]
      public string Text
      {
        get { return (string)ViewState["FText"]; }
        set { ViewState["FText"] = value; }
      }

      [Category("Appearance"),
      Description("The hint to be shown on the button.")
      ]
      public string Hint
      {
        get { return (string)ViewState["FHint"]; }
        set { ViewState["FHint"] = value; }
      }

      /// <summary>
      /// Used as the button glyph when no selected item supplies one, and also passed on its own as
      /// the last asi_Create argument.
      /// </summary>
      [Category("Appearance"),
      Editor(typeof(BraleTra.Design.ImageUrlEditor), typeof(UITypeEditor)),
      Description("The image to be shown on the button.")]
      public string Image
      {
        get { return (string)ViewState["FGlyph"];}
        set { ViewState["FGlyph"] = value; }
      }

      /// <summary>
      /// Stores the colour in ViewState instead of the base control style; Render reads it into the
      /// script arguments and then clears it.
      /// </summary>
      [Category("Appearance"),
      DefaultValue("Color.LightCyan"),
      Description("Background gradient end color.")
      ]
      public override Color BackColor
      {
        get { return (Color)ViewState["FBackColor"]; }
        set { ViewState["FBackColor"] = value; }
      }
      
      [Category("Appearance"),
      DefaultValue("Color.LightSteelBlue"),
      Description("Background gradient end color.")
      ]
      public Color BackColorTo
      {
        get { return (Color)ViewState["FBackColorTo"]; }
        set { ViewState["FBackColorTo"] = value; }
      }

      [Category("Appearance"),
      Description("Background gradient direction.")
      ]
      public EGradientDirection BackColorGradientDirection
      {
        get { return (EGradientDirection)ViewState["FBackColorGradientDirection"]; }
        set { ViewState["FBackColorGradientDirection"] = value; }
      }
      
      [Category("Appearance"),
      Description("Background hot color.")
      ]
      public Color HotColor
      {
        get { return (Color)ViewState["FHotColor"]; }
        set { ViewState["FHotColor"] = value; }
      }

      [Category("Appearance"),
      Description("Background gradient end hot color.")
      ]
      public Color HotColorTo
      {
        get { return (Color)ViewState["FHotColorTo"]; }
        set { ViewState["FHotColorTo"] = value; }
      }

      [Category("Appearance"),
      Description("Hot gradient direction.")
      ]
      public EGradientDirection HotColorGradientDirection
      {
        get { return (EGradientDirection)ViewState["FHotColorGradientDirection"]; }
        set { ViewState["FHotColorGradientDirection"] = value; }
      }

      [Category("Appearance"),
      Description("Border hot color.")
      ]
      public Color HotBorderColor
      {
        get { return (Color)ViewState["FHotBorderColor"]; }
        set { ViewState["FHotBorderColor"] = value; }
      }

      [Category("Appearance"),
      Description("Background down color.")
      ]
      public Color DownColor
      {
        get { return (Color)ViewState["FDownColor"]; }
        set { ViewState["FDownColor"] = value; }
      }

      [Category("Appearance"),
      Description("Background gradient end down color.")
      ]
      public Color DownColorTo
      {
        get { return (Color)ViewState["FDownColorTo"]; }
        set { ViewState["FDownColorTo"] = value; }
      }

      [Category("Appearance"),
      Description("Down gradient direction.")
      ]
      public EGradientDirection DownColorGradientDirection
      {
        get { return (EGradientDirection)ViewState["FDownColorGradientDirection"]; }
        set { ViewState["FDownColorGradientDirection"] = value; }
      }

      [Category("Appearance"),
      Description("Border down color.")
      ]
      public Color DownBorderColor
      {
        get { return (Color)ViewState["FDownBorderColor"]; }
        set { ViewState["FDownBorderColor"] = value; }
      }

      [Category("Appearance"),
      DefaultValue(EImagePosition.BeforeText),
      Description("The position of the Image relative to the Text.")
      ]
      public EImagePosition ImagePosition
      {
        get { return (EImagePosition)ViewState["FImagePosition"];}
        set { ViewState["FImagePosition"] = value; }
      }

      [Category("Appearance"),
      DefaultValue(EAlignment.Center),
      Description("The alignment of the text.")
      ]
      public EAlignment Alignment
      {
        get { return (EAlignment)ViewState["FAlignment"];}
        set { ViewState["FAlignment"] = value; }
      }
      
      [Category("Appearance"),
      DefaultValue(EVAlignment.Middle),
      Description("The vertical alignment of the text.")
      ]
      public EVAlignment VerticalAlignment
      {
        get { return (EVAlignment)ViewState["FVAlignment"];}
        set { ViewState["FVAlignment"] = value; }
      }

      /// <summary>
      /// Write-only; each case from 0 to 7 rewrites the button, hot and down colours and the
      /// dropdown colours, and any other value leaves every setting unchanged. Every case also
      /// removes the border by setting style None with empty width and colour.
      /// </summary>
      [Browsable(false)]
      public int ColorPreset
      {
        set 
        {
          int val = value;
          switch (val)
          {
            case 0: // default
              ForeColor = System.Drawing.Color.Black;
              BorderStyle = BorderStyle.None;
              BorderWidth = Unit.Empty;
              BorderColor = Color.Empty;
              BackColor = Color.LightCyan;
              BackColorTo = Color.LightSteelBlue;
              BackColorGradientDirection = EGradientDirection.Vertical;
              DownBorderColor = Color.SteelBlue;
              DownColor = Color.LightSteelBlue;
              DownColorTo = Color.LightSteelBlue;
              DownColorGradientDirection = EGradientDirection.Vertical;
              HotBorderColor = Color.SteelBlue;
              HotColor = Color.Azure;
              HotColorTo = Color.Azure;
              HotColorGradientDirection = EGradientDirection.Vertical;
              DropDown.BackColor = Color.Azure;
              DropDown.BackColorTo = Color.White;
              DropDown.CaptionColor = SystemColors.ControlLight;
              DropDown.CaptionColorTo = Color.Empty;
              DropDown.CaptionForeColor = Color.Black;
              DropDown.CaptionDragGripColor = SystemColors.InactiveBorder;       
              break;
            case 1: // XP Blue
              ForeColor = System.Drawing.Color.Black;
              BorderStyle = BorderStyle.None;
              BorderWidth = Unit.Empty;
              BorderColor = Color.Empty;
              BackColor = Color.AliceBlue;
              BackColorTo = Color.LightSkyBlue;
              BackColorGradientDirection = EGradientDirection.Vertical;
              DownBorderColor = Color.LightSteelBlue;
              DownColor = Color.Yellow;
              DownColorTo = Color.Orange;
              DownColorGradientDirection = EGradientDirection.Vertical;
              HotBorderColor = Color.LightSteelBlue;
              HotColor = Color.Gold;
              HotColorTo = Color.Orange;
              HotColorGradientDirection = EGradientDirection.Vertical;
              DropDown.BackColor = Color.Azure;
              DropDown.BackColorTo = Color.White;
              DropDown.CaptionColor = Color.DeepSkyBlue;
              DropDown.CaptionColorTo = Color.FromArgb(1, 3, 206);
              DropDown.CaptionForeColor = Color.White;
              DropDown.CaptionDragGripColor = Color.FromArgb(1, 3, 206);       
              break;
            case 2: // office cool
              ForeColor = System.Drawing.Color.Black;
              BorderStyle = BorderStyle.None;
              BorderWidth = Unit.Empty;
              BorderColor = Color.Empty;
              BackColor = SystemColors.Control;
              BackColorTo = SystemColors.Control;
              BackColorGradientDirection = EGradientDirection.Vertical;
              DownBorderColor = SystemColors.InactiveCaption;
              DownColor = SystemColors.InactiveCaptionText;
              DownColorTo = SystemColors.InactiveCaptionText;
              DownColorGradientDirection = EGradientDirection.Vertical;
              HotBorderColor = SystemColors.InactiveCaption;
              HotColor = SystemColors.InactiveCaptionText;
              HotColorTo = SystemColors.InactiveCaptionText;
              HotColorGradientDirection = EGradientDirection.Vertical;
              DropDown.BackColor = Color.WhiteSmoke;
              DropDown.BackColorTo = Color.Empty;
              DropDown.CaptionColor = SystemColors.ControlLight;
              DropDown.CaptionColorTo = Color.Empty;
              DropDown.CaptionForeColor = Color.Black;
              DropDown.CaptionDragGripColor = SystemColors.InactiveBorder;    
              break;
            case 3: // Blue
              ForeColor = System.Drawing.Color.Black;
              BorderStyle = BorderStyle.None;
              BorderWidth = Unit.Empty;
              BorderColor = Color.Empty;
              BackColor = Color.AliceBlue;
              BackColorTo = Color.LightSteelBlue;
              BackColorGradientDirection = EGradientDirection.Vertical;
              DownBorderColor = Color.SteelBlue;
              DownColor = Color.GhostWhite;
              DownColorTo = Color.WhiteSmoke;
              DownColorGradientDirection = EGradientDirection.Vertical;
              HotBorderColor = Color.SteelBlue;
              HotColor = Color.GhostWhite;
              HotColorTo = Color.WhiteSmoke;
              HotColorGradientDirection = EGradientDirection.Vertical;
              DropDown.BackColor = Color.AliceBlue;
              DropDown.BackColorTo = Color.White;
              DropDown.CaptionColor = Color.AliceBlue;
              DropDown.CaptionColorTo = Color.LightSteelBlue;
              DropDown.CaptionForeColor = Color.Black;
              DropDown.CaptionDragGripColor = Color.Black;     
              break;
            case 4: // green
              ForeColor = System.Drawing.Color.LimeGreen;
              BorderStyle = BorderStyle.None;
              BorderWidth = Unit.Empty;
              BorderColor = Color.Empty;
              BackColor = Color.Honeydew;
              BackColorTo = Color.Honeydew;
              BackColorGradientDirection = EGradientDirection.Vertical;
              DownBorderColor = Color.Black;
              DownColor = Color.Gray;
              DownColorTo = Color.Gray;
              DownColorGradientDirection = EGradientDirection.Vertical;
              HotBorderColor = Color.Black;
              HotColor = Color.Honeydew;
              HotColorTo = Color.Honeydew;
              HotColorGradientDirection = EGradientDirection.Vertical;
              DropDown.BackColor = Color.Honeydew;
              DropDown.BackColorTo = Color.Empty;
              DropDown.CaptionColor = Color.Honeydew;
              DropDown.CaptionColorTo = Color.Empty;
              DropDown.CaptionForeColor = Color.LimeGreen;
              DropDown.CaptionDragGripColor = Color.LimeGreen;   
              break;
            case 5: // xp beachwood
              ForeColor = System.Drawing.Color.DarkRed;
              BorderStyle = BorderStyle.None;
              BorderWidth = Unit.Empty;
              BorderColor = Color.Empty;
              BackColor = Color.Gold;
              BackColorTo = Color.SandyBrown;
              BackColorGradientDirection = EGradientDirection.Vertical;
              DownBorderColor = Color.IndianRed;
              DownColor = Color.SeaShell;
              DownColorTo = Color.LightSalmon;
              DownColorGradientDirection = EGradientDirection.Vertical;
              HotBorderColor = Color.IndianRed;
              HotColor = Color.SandyBrown;
              HotColorTo = Color.Tan;
              HotColorGradientDirection = EGradientDirection.Vertical;
              DropDown.BackColor = Color.SeaShell;
              DropDown.BackColorTo = Color.LightSalmon;
              DropDown.CaptionColor = Color.Gold;
              DropDown.CaptionColorTo = Color.SandyBrown;
              DropDown.CaptionForeColor = Color.DarkRed;
              DropDown.CaptionDragGripColor = Color.DarkRed;     
              break;
            case 6: // flat blue
              ForeColor = System.Drawing.Color.White;
              BorderStyle = BorderStyle.None;
              BorderWidth = Unit.Empty;
              BorderColor = Color.Empty;
              BackColor = Color.RoyalBlue;
              BackColorTo = Color.MidnightBlue;
              BackColorGradientDirection = EGradientDirection.Horizontal;
              DownBorderColor = Color.White;
              DownColor = Color.Black;
              DownColorTo = Color.Black;
              DownColorGradientDirection = EGradientDirection.Horizontal;
              HotBorderColor = Color.White;
              HotColor = Color.MediumBlue;
              HotColorTo = Color.Black;
              HotColorGradientDirection = EGradientDirection.Horizontal;
              DropDown.BackColor = Color.RoyalBlue;
              DropDown.BackColorTo = Color.Empty;
              DropDown.CaptionColor = Color.RoyalBlue;
              DropDown.CaptionColorTo = Color.MidnightBlue;
              DropDown.CaptionForeColor = Color.White;
              DropDown.CaptionDragGripColor = Color.White;         
              break;
            case 7: // flat nude
              ForeColor = System.Drawing.Color.SlateGray;
              BorderStyle = BorderStyle.None;
              BorderWidth = Unit.Empty;
              BorderColor = Color.Empty;
              BackColor = SystemColors.InactiveCaptionText;
              BackColorTo = Color.White;
              BackColorGradientDirection = EGradientDirection.Vertical;
              DownBorderColor = Color.Gray;
              DownColor = Color.WhiteSmoke;
              DownColorTo = Color.White;
              DownColorGradientDirection = EGradientDirection.Vertical;
              HotBorderColor = Color.SlateGray;
              HotColor = SystemColors.InactiveCaptionText;
              HotColorTo = Color.White;
              HotColorGradientDirection = EGradientDirection.Vertical;
              DropDown.BackColor = Color.White;
              DropDown.BackColorTo = SystemColors.InactiveCaptionText;
              DropDown.CaptionColor = SystemColors.InactiveCaptionText;
              DropDown.CaptionColorTo = Color.White;
              DropDown.CaptionForeColor = Color.SlateGray;
              DropDown.CaptionDragGripColor = Color.SlateGray;         
              break;
           }
        }
      }

      /// <summary>
      /// The item name is taken from the count before the add, so the first item is "Item0", the
      /// second "Item1", and so on.
      /// </summary>
      public void AddItem(AdvSelectorItem.ItemType type, string text, string itemValue, string hint, Color color, string image, AdvSelectorItem.ItemSize size)
      {
        AdvSelectorItem item = new AdvSelectorItem();
        item.Color = color;
        item.ImageUrl = image;
        item.Size = size;
        item.Type = type;
        item.Name = "Item" + Items.Count;
        item.Text = text;
        item.Value = itemValue;
        item.Hint = hint;
        Items.Add(item);
      }

      /// <summary>
      /// Clears any existing items and lays out one column of font entries that show the chosen
      /// item's text on the button.
      /// </summary>
      public void PresetFont()
      {
        ShowSelectedColor = false;
        ShowSelectedItem = false;
        ShowSelectedText = true;
        DropDown.Columns = 1;
        DropDown.ItemHeight = 25;
        DropDown.ItemWidth = 180;
        Items.Clear();
        AddItem(AdvSelectorItem.ItemType.Font, "Arial", "Arial", "Arial", Color.Empty, "", AdvSelectorItem.ItemSize.Normal);
        AddItem(AdvSelectorItem.ItemType.Font, "Comic Sans MS", "Comic Sans MS", "Comic Sans MS", Color.Empty, "", AdvSelectorItem.ItemSize.Normal);
        AddItem(AdvSelectorItem.ItemType.Font, "Courier New", "Courier New", "Courier New", Color.Empty, "", AdvSelectorItem.ItemSize.Normal);
        AddItem(AdvSelectorItem.ItemType.Font, "Tahoma", "Tahoma", "Tahoma", Color.Empty, "", AdvSelectorItem.ItemSize.Normal);
        AddItem(AdvSelectorItem.ItemType.Font, "Times New Roman", "Times New Roman", "Times New Roman", Color.Empty, "", AdvSelectorItem.ItemSize.Normal);
        AddItem(AdvSelectorItem.ItemType.Font, "Verdana", "Verdana", "Verdana", Color.Empty, "", AdvSelectorItem.ItemSize.Normal);
        // This entry has an empty value, so selecting it posts an empty CV value while the text
        // still shows "Webdings".
        AddItem(AdvSelectorItem.ItemType.Font, "Webdings", "", "Webdings", Color.Empty, "", AdvSelectorItem.ItemSize.Normal);      
      }

      /// <summary>
      /// Replaces the items with a colour palette in eight 21-pixel-wide columns and shows the
      /// chosen colour as a swatch on the button.
      /// </summary>
      public void PresetColor()
      {
        ShowSelectedColor = true;
        ShowSelectedItem = false;
        ShowSelectedText = false;
        DropDown.Columns = 8;
        DropDown.GlyphHeight = 15;
        DropDown.GlyphWidth = 15;
        DropDown.ItemHeight = 23;
        DropDown.ItemWidth = 21;
        DropDown.GlyphMarginX = 2;
        DropDown.GlyphMarginY = 2;
        Items.Clear();
        // The first entry is Full size, so it spans the whole row above the grid of Normal
        // swatches.
        AddItem(AdvSelectorItem.ItemType.Color, "Automatic", "", "Automatic Color", Color.Black, "", AdvSelectorItem.ItemSize.Full);
        AddItem(AdvSelectorItem.ItemType.Color, "", "", "Black", Color.Black, "", AdvSelectorItem.ItemSize.Normal);
        AddItem(AdvSelectorItem.ItemType.Color, "", "", "Brown", Color.Brown, "", AdvSelectorItem.ItemSize.Normal);
        AddItem(AdvSelectorItem.ItemType.Color, "", "", "Olive Green", Color.FromArgb(51, 51, 0), "", AdvSelectorItem.ItemSize.Normal);
        AddItem(AdvSelectorItem.ItemType.Color, "", "", "Dark Green", Color.FromArgb(0, 51, 0), "", AdvSelectorItem.ItemSize.Normal);
        AddItem(AdvSelectorItem.ItemType.Color, "", "", "Dark Teal", Color.FromArgb(0, 51, 102), "", AdvSelectorItem.ItemSize.Normal);
        AddItem(AdvSelectorItem.ItemType.Color, "", "", "Dark Blue", Color.Navy, "", AdvSelectorItem.ItemSize.Normal);
        AddItem(AdvSelectorItem.ItemType.Color, "", "", "Indigo", Color.FromArgb(51, 51, 153), "", AdvSelectorItem.ItemSize.Normal);
        AddItem(AdvSelectorItem.ItemType.Color, "", "", "Gray-80%", Color.FromArgb(51, 51, 0), "", AdvSelectorItem.ItemSize.Normal);
        AddItem(AdvSelectorItem.ItemType.Color, "", "", "Gray-80%", Color.FromArgb(51, 51, 0), "", AdvSelectorItem.ItemSize.Normal);
        AddItem(AdvSelectorItem.ItemType.Color, "", "", "Dark Red", Color.Maroon, "", AdvSelectorItem.ItemSize.Normal);
        AddItem(AdvSelectorItem.ItemType.Color, "", "", "Orange", Color.Orange, "", AdvSelectorItem.ItemSize.Normal);
        AddItem(AdvSelectorItem.ItemType.Color, "", "", "Dark Yellow", Color.Olive, "", AdvSelectorItem.ItemSize.Normal);
        AddItem(AdvSelectorItem.ItemType.Color, "", "", "Green", Color.Green, "", AdvSelectorItem.ItemSize.Normal);
        AddItem(AdvSelectorItem.ItemType.Color, "", "", "Teal", Color.Teal, "", AdvSelectorItem.ItemSize.Normal);
        AddItem(AdvSelectorItem.ItemType.Color, "", "", "Blue", Color.Blue, "", AdvSelectorItem.ItemSize.Normal);
        AddItem(AdvSelectorItem.ItemType.Color, "", "", "Blue-Gray", Color.FromArgb(102, 102, 153), "", AdvSelectorItem.ItemSize.Normal);
        AddItem(AdvSelectorItem.ItemType.Color, "", "", "Gray-50%", Color.Gray, "", AdvSelectorItem.ItemSize.Normal);
        AddItem(AdvSelectorItem.ItemType.Color, "", "", "Red", Color.Red, "", AdvSelectorItem.ItemSize.Normal);
        AddItem(AdvSelectorItem.ItemType.Color, "", "", "Light Orange", Color.FromArgb(255, 153, 0), "", AdvSelectorItem.ItemSize.Normal);
        AddItem(AdvSelectorItem.ItemType.Color, "", "", "Lime", Color.FromArgb(153, 204, 0), "", AdvSelectorItem.ItemSize.Normal);
        AddItem(AdvSelectorItem.ItemType.Color, "", "", "Sea Green", Color.FromArgb(51, 153, 102), "", AdvSelectorItem.ItemSize.Normal);
        AddItem(AdvSelectorItem.ItemType.Color, "", "", "Aqua", Color.FromArgb(51, 204, 204), "", AdvSelectorItem.ItemSize.Normal);
        AddItem(AdvSelectorItem.ItemType.Color, "", "", "Light Blue", Color.FromArgb(51, 102, 255), "", AdvSelectorItem.ItemSize.Normal);
        AddItem(AdvSelectorItem.ItemType.Color, "", "", "Violet", Color.Purple, "", AdvSelectorItem.ItemSize.Normal);
        AddItem(AdvSelectorItem.ItemType.Color, "", "", "Gray-40%", Color.FromArgb(153, 153, 153), "", AdvSelectorItem.ItemSize.Normal);
        AddItem(AdvSelectorItem.ItemType.Color, "", "", "Pink", Color.Fuchsia, "", AdvSelectorItem.ItemSize.Normal);
        AddItem(AdvSelectorItem.ItemType.Color, "", "", "Gold", Color.Gold, "", AdvSelectorItem.ItemSize.Normal);
        AddItem(AdvSelectorItem.ItemType.Color, "", "", "Yellow", Color.Yellow, "", AdvSelectorItem.ItemSize.Normal);
        AddItem(AdvSelectorItem.ItemType.Color, "", "", "Bright Green", Color.Lime, "", AdvSelectorItem.ItemSize.Normal);
        AddItem(AdvSelectorItem.ItemType.Color, "", "", "Turquoise", Color.Cyan, "", AdvSelectorItem.ItemSize.Normal);
        AddItem(AdvSelectorItem.ItemType.Color, "", "", "Sky Blue", Color.SkyBlue, "", AdvSelectorItem.ItemSize.Normal);
        AddItem(AdvSelectorItem.ItemType.Color, "", "", "Plum", Color.FromArgb(153, 51, 102), "", AdvSelectorItem.ItemSize.Normal);
        AddItem(AdvSelectorItem.ItemType.Color, "", "", "Gray-25%", Color.Silver, "", AdvSelectorItem.ItemSize.Normal);
        AddItem(AdvSelectorItem.ItemType.Color, "", "", "Rose", Color.FromArgb(255, 153, 204), "", AdvSelectorItem.ItemSize.Normal);
        AddItem(AdvSelectorItem.ItemType.Color, "", "", "Tan", Color.FromArgb(255, 204, 153), "", AdvSelectorItem.ItemSize.Normal);
        AddItem(AdvSelectorItem.ItemType.Color, "", "", "Light Yellow", Color.FromArgb(255, 255, 153), "", AdvSelectorItem.ItemSize.Normal);
        AddItem(AdvSelectorItem.ItemType.Color, "", "", "Light Green", Color.FromArgb(204, 255, 204), "", AdvSelectorItem.ItemSize.Normal);
        AddItem(AdvSelectorItem.ItemType.Color, "", "", "Light Turquoise", Color.FromArgb(204, 255, 255), "", AdvSelectorItem.ItemSize.Normal);
        AddItem(AdvSelectorItem.ItemType.Color, "", "", "Pale Blue", Color.FromArgb(153, 204, 255), "", AdvSelectorItem.ItemSize.Normal);
        AddItem(AdvSelectorItem.ItemType.Color, "", "", "Lavender", Color.FromArgb(204, 153, 255), "", AdvSelectorItem.ItemSize.Normal);
        AddItem(AdvSelectorItem.ItemType.Color, "", "", "White", Color.White, "", AdvSelectorItem.ItemSize.Normal);
      }
      
      /// <summary>
      /// Popup drag position as posted back in the SST and SSL fields; a non-empty value makes
      /// Render reopen the popup at that spot.
      /// </summary>
      private string dragTop = string.Empty;
      private string dragLeft = string.Empty;
      
      /// <summary>
      /// Backing delegate for Click; Render also checks it for null to decide whether the client
      /// script gets this control's id.
      /// </summary>
      private event EventHandler OnClickEvent;
      
      [Description("Fires when the user clicks the button."),
      Browsable(true) ]
      protected virtual void OnClick(EventArgs e)
      {
          if (OnClickEvent != null)
              OnClickEvent(this, e);
      }
      
      public event EventHandler Click
      {
          add { OnClickEvent += value; }
          remove { OnClickEvent -= value; }
      }

      /// <summary>
      /// The argument is ignored, so any postback addressed to this control raises Click once.
      /// </summary>
      void IPostBackEventHandler.RaisePostBackEvent(string eventArgument)
      {
        EventArgs e = new EventArgs();
        OnClick(e);
      }
      
      /// <summary>
      /// Runs on every postback because LoadPostData always returns true, and has nothing to do.
      /// </summary>
      void IPostBackDataHandler.RaisePostDataChangedEvent()
      {
      }
      /// <summary>
      /// Called on every postback because OnPreRender registers the control with
      /// RegisterRequiresPostBack, even though no form field carries the UniqueID name.
      /// </summary>
      bool IPostBackDataHandler.LoadPostData(string postDataKey, NameValueCollection values)
      {      
        
        // Strips ':', '_' and '$' to match the ids Render gives the hidden inputs; for example
        // "Form1$Sel_1" becomes "Form1Sel1", read here as "Form1Sel1SI".
        string ctlid = this.UniqueID.Replace(":",String.Empty);
        ctlid = ctlid.Replace("_", string.Empty).Replace("$", string.Empty);

        string s = values[ctlid + "SI"];
        if ((s != null) && (s.Length > 0))
        {
          // int.Parse throws on a non-numeric SI value; a numeric one passes through the
          // SelectedIndex setter, which clamps anything below -1.
          this.SelectedIndex = int.Parse(s);
        }
        s = values[""+ctlid + "SST"];
        if ((s != null) && (s.Length > 0))
        {
          dragTop = s;
        }
        s = values[""+ctlid + "SSL"];
        if ((s != null) && (s.Length > 0))
        {
          dragLeft = s;
        }
        // Returning true makes the page call RaisePostDataChangedEvent afterwards.
        return true;
      }

      /// <summary>
      /// Despite the name, reads from the session: the Items and DropDown objects that
      /// SaveViewState stored replace the current fields when present.
      /// </summary>
      protected void LoadFromViewState()
      {
        string ctlid = this.UniqueID.Replace(":",String.Empty);
        // The key keeps '$' unlike the form-field ids; for example path "/app/page.aspx" and
        // UniqueID "Form1$Sel_1" give "/app/page.aspxForm1$Sel1", then "Items" or "DropDown" is
        // appended.
        ctlid = Page.Request.Path + ctlid.Replace("_", string.Empty);

        Object vs = GetSession()[ctlid + "Items"];
        if (vs != null)
        {
          FItems = (AdvSelectorItemCollection)vs;
        }
        vs = GetSession()[ctlid + "DropDown"];
        if (vs != null)
        {
          FDropDown = (AdvSelectorDropDown)vs;
        }
      }

      /// <summary>
      /// Restores ViewState first, then the session-held objects, so both kinds of state come back
      /// together.
      /// </summary>
      protected override void LoadViewState(object savedState)
      {
        base.LoadViewState(savedState);
        LoadFromViewState();
      }

      /// <summary>
      /// Writes the current DropDown and Items objects into the session under the same path-plus-id
      /// keys LoadFromViewState reads, then returns the normal ViewState.
      /// </summary>
      protected override object SaveViewState()
      {
        string ctlid = this.UniqueID.Replace(":",String.Empty);
        ctlid = Page.Request.Path + ctlid.Replace("_", string.Empty);

        GetSession()[ctlid + "DropDown"] = DropDown;
        GetSession()[ctlid + "Items"] = Items;        
        return base.SaveViewState();
      }

      /// <summary>
      /// On postback, pulls the session copies in before tracking starts, because LoadViewState
      /// only runs when there is saved ViewState to load.
      /// </summary>
      protected override void TrackViewState()
      {
        if (Page.IsPostBack)
          LoadFromViewState();
        base.TrackViewState();       

      }
            
      /// <summary>
      /// Wraps text as a single-quoted script literal; backslashes are doubled first so the escapes
      /// added afterwards are not doubled again. '&lt;' and '&gt;' become \x3c and \x3e, so the
      /// text cannot close the surrounding script element, and U+2028/U+2029 are escaped because
      /// script treats them as line breaks. For example it's becomes 'it\'s'.
      /// </summary>
      private static string ToScriptString(string s)
      {
        return "'" + s.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\"", "\\\"")
          .Replace("<", "\\x3c").Replace(">", "\\x3e").Replace("\r", "\\r").Replace("\n", "\\n")
          .Replace("\u2028", "\\u2028").Replace("\u2029", "\\u2029") + "'";
      }

      /// <summary>
      /// Masks off the alpha byte and prints the remaining 24 bits as six hex digits;
      /// Color.FromArgb(51, 51, 0) gives 0x333300, which becomes "#333300".
      /// </summary>
      protected string RGBtoHex (System.Drawing.Color myColor)
      {
        int k;
        string hrgb;
      
        k = myColor.ToArgb();
        hrgb = String.Format("#{0:X6}", k & 0x00FFFFFF);
        return hrgb;
      }

      /// <summary>
      /// Registers postback handling and the shared client script that defines asi_Create,
      /// asi_popup and the other functions the rendered markup calls.
      /// </summary>
      protected override void OnPreRender(EventArgs e)
      {
        string extra = string.Empty;
        base.OnPreRender (e);
        
        if (this.Page != null)
        {
          // Without this registration LoadPostData would not run, because no posted field is named
          // after this control's UniqueID.
          this.Page.RegisterRequiresPostBack(this);
        }  
        // Called for its side effect of making the page emit its postback script; the returned
        // reference string is not used.
        this.Page.GetPostBackEventReference(this,"btnclick");

        if (!CachedScript)
        {
          // Reads the embedded script resource in full so it can be inlined into the page.
          Stream s = Assembly.GetAssembly(this.GetType()).GetManifestResourceStream("BraleTra.brirenex_advselector.js");
          String res;
          int i, size = (int)s.Length;
          byte[] byData = new byte[size];
          char[] charData = new char[size];

          // Each byte becomes one char with the same code, so only single-byte characters in the
          // resource come through unchanged.
          s.Read(byData, 0, size);
          for(i = 0;i<s.Length;i++)
          {
            charData[i] = (char)byData[i];
          }

          res = new string(charData);

          // The shared key means several selectors on one page add the script only once.
          if (!(this.Page.IsClientScriptBlockRegistered("brirenex_advselector")) && (this.Page != null))
          {
             this.Page.RegisterClientScriptBlock("brirenex_advselector", "\n<script>\n" + res + "\n</script>");          
          }
        }
        else
        {        
          if (!(this.Page.IsClientScriptBlockRegistered("brirenex_advselector")) && (this.Page != null))
          {
            // With CachedScript set, the page references brirenex_advselector.js by relative path,
            // so the file has to be reachable from the page's folder.
            this.Page.RegisterClientScriptBlock("brirenex_advselector", "\n<script src=\"brirenex_advselector.js\"></script>\n");
          }
        }
        
        // Registers the "asiscript" key once per page; the content is the empty string set at the
        // top of the method.
        if ((this.Page != null) && (!(this.Page.IsClientScriptBlockRegistered("asiscript"))))
        {
          this.Page.RegisterClientScriptBlock("asiscript",extra);
        }
      }
      /// <summary>
      /// Builds the static design-time preview as nested tables; fs is a font style string, and
      /// icolor, itext and iimage carry the selected item's swatch, text and image.
      /// </summary>
      protected void RenderDesign(HtmlTextWriter output, string fs, string icolor, string itext, string iimage)
      {
        string alldesign = string.Empty;
        // The control's own Image wins over the selected item's image; only one of them is shown.
        if (Image != string.Empty)
        {
          alldesign = "<IMG src=\"" + Image + "\" align=\"absmiddle\">";
        }
        else
        if (iimage != string.Empty)
        {
          alldesign = "<IMG src=\"" + iimage + "\" align=\"absmiddle\">";
        }
        
        string colorglyph = string.Empty;
        // With both an Image and a colour swatch, the two are placed side by side in a one-row
        // table; without an Image the swatch span is used alone.
        if (icolor != string.Empty)
        {
          if (Image != string.Empty)
          {
            alldesign = "<table cellpadding=0 cellspacing=0 border=0><tr><td>" + alldesign + "&nbsp;";
          }
          colorglyph = colorglyph + "<span id='" + this.UniqueID + "image'>" + icolor + "</span>";
          if (Image != string.Empty)
          {
            alldesign = alldesign + "</td><td>";
          }
          alldesign = alldesign + colorglyph;
          if (Image != string.Empty)
          {
            alldesign = alldesign + "</td><tr></table>";
          }
        }
        
        // The border width is only written when a border colour is set; otherwise the cell gets a
        // width of "0".
        string BorderW = "0";
        if (BorderColor != Color.Empty)
        {
          BorderW = BorderWidth.ToString();
        }
        
        // Reserves 15 pixels for the dropdown button cell; with the default width of 150 the
        // caption cell gets 135.
        int ctlW = (int)Width.Value;
        if (this.ShowDropDownButton == true)
        {
          ctlW = ctlW - 15;
        }
        
        // Leaves 4 pixels of height, so the default 25 becomes 21; heights of 4 or less are used
        // as they are.
        int ctlH = (int)Height.Value;
        if (ctlH > 4)
        {
          ctlH = ctlH - 4;
        }
        // Unlike Render, which only copies the text, this assigns the property and so clears a
        // stored single-space Text.
        if (Text == " ") 
        {
          Text = string.Empty;
        }
        string caption = Text;
        if (itext != string.Empty)
        {
          caption = itext;
        }
        // The outer cell carries the border, alignment and the reduced size computed above, with
        // the font style prefixed to the table style.
        output.Write("<table cellspacing=0 cellpadding=0 border=0 style=\"" + fs + "overflow:hidden;width:100%;height:100%;\"><tr><td style=\"padding-right:4;padding-left:4;overflow:hidden;border:" + BorderW + " " + BorderStyle + " " + RGBtoHex(BorderColor) + ";text-align:" +
          this.Alignment.ToString().ToLower() + ";vertical-align:" + this.VerticalAlignment.ToString().ToLower() + 
          ";\" height=" + ctlH + " width=" + ctlW + ">");

        // With no caption only the glyph is written; otherwise the image position picks
        // side-by-side tables or a line break above or below the caption.
        if (caption != string.Empty)
        {
          if (this.ImagePosition == EImagePosition.AfterText)
          {
            output.Write("<table cellspacing=0 cellpadding=0 border=0 style=\"" + fs + "\"><tr><td>&nbsp;" + caption + "&nbsp;</td><td>" + alldesign + "</td></tr></table>");
          }
          else
          if (this.ImagePosition == EImagePosition.AboveText)
          {
            output.Write(alldesign + "<br>" + caption);
          }
          else
          if (this.ImagePosition == EImagePosition.BelowText)
          {
            output.Write(caption + "<br>" + alldesign);
          } 
          else
          {
            output.Write("<table  cellspacing=0 cellpadding=0 border=0 style=\"" + fs + "\"><tr><td>" + alldesign + "</td><td>&nbsp;" + caption + "&nbsp;</td></tr></table>");
          }
        }
        else
        {
          output.Write(alldesign);
        }
        // Adds the 15-pixel button cell whose width was subtracted from ctlW.
        if (this.ShowDropDownButton == true)
        {
          output.WriteLine("</td><td valign=\"middle\" style=\"width:15px;position:relative;\"><font face=\"webdings\">6</font>");
        }
        output.Write("</td></tr></table>");

      }
   
      /// <summary>
      /// At design time writes a static preview and returns; at run time writes a style block, the
      /// button plus its asi_Create call, the hidden popup grid, hidden state fields and, after a
      /// dragged postback, a startup script reopening the popup.
      /// </summary>
      protected override void Render(HtmlTextWriter output)
      {
        // Same id rule as LoadPostData, so the hidden field names here match the keys read there.
        string ctlid = this.UniqueID.Replace(":",String.Empty);
        ctlid = ctlid.Replace("_", string.Empty).Replace("$", string.Empty);

        Style.Add("border","0");
        Style.Add("height",Height.ToString());
        Style.Add("width",Width.ToString());

        string advscript = string.Empty;
        string cid = string.Empty;
        string number = string.Empty;
        BRIRENEXUtil ut = new BRIRENEXUtil();      

        int ctlwidth = 0;
        int ctlheight = 0;      
        ctlwidth = (int)Width.Value;
        ctlheight = (int)Height.Value;

        // Passes this control's UniqueID to asi_Create only when a server Click handler is
        // attached, and an empty literal otherwise.
        if (OnClickEvent != null)   
        {
          cid = "'" + this.UniqueID + "'";
        }
        else
        {
          cid = "''";
        }
        number = "'" + this.UniqueID + "'";
        string bgcolor = "";
        if (BackColor != Color.Empty)
        {
          bgcolor = RGBtoHex(BackColor);
        }
        // The gradient end colour is only passed when a start colour exists, so a lone BackColorTo
        // is ignored.
        string bgcolorto = "";
        if ((BackColorTo != Color.Empty) && (BackColor != Color.Empty))
        {
          bgcolorto = RGBtoHex(BackColorTo);
        }

        string BorderC = "";
        if (BorderColor != Color.Empty)
        {
          BorderC = RGBtoHex(BorderColor);
        }

        string BorderW = "0";
        BorderW = BorderWidth.ToString();

        string Hints;
        string Texts;
        string Glyph;
        string Values;

        // The button shows Text unless a selected item supplies text below; a single space counts
        // as empty.
        Texts = this.Text;
        if (Texts == " ") 
        {
          Texts = string.Empty;
        }
        Glyph = string.Empty;
        Hints = string.Empty;
        Values = string.Empty;
        // Derives what the hidden CV field and button show from the selected item: colour hex by
        // default, the item Value for Font and Custom, the forward-slashed image URL for Image.
        if (SelectedIndex != -1)
        {
          AdvSelectorItem Item = (AdvSelectorItem)(Items[this.SelectedIndex]);
          Values = RGBtoHex(Item.Color);
          if ((Item.Type == AdvSelectorItem.ItemType.Font) || (Item.Type == AdvSelectorItem.ItemType.Custom))
          {
            Values = Item.Value;
          }
          else
          if (Item.Type == AdvSelectorItem.ItemType.Image)
          {
            Values = Item.ImageUrl.Replace("\\", "/");
          }
          Hints = Item.Text;
          if (this.ShowSelectedText)
          {
            Texts = Item.Text;
          }
          // A colour swatch only applies to Color items and an item image only to non-Color items,
          // so at most one of these two glyphs is built.
          if ((this.ShowSelectedColor == true) && (Item.Type == AdvSelectorItem.ItemType.Color))
          {
            Glyph = "<div class=\"" + ctlid + "color\" style=\"background:" + 
              RGBtoHex(Item.Color) + ";border:1px solid gray;\"></div>";
          }
          if ((this.ShowSelectedItem == true) && (Item.Type != AdvSelectorItem.ItemType.Color) && (Item.ImageUrl != string.Empty))
          {
            Glyph = "<img src=\"" + Item.ImageUrl.Replace("\\", "/") + "\" align=\"absmiddle\">";
          }

        }

        // The control's own Image is only the fallback glyph when the selected item supplied none.
        if ((Glyph == string.Empty) && (Image != string.Empty))
        {
          Glyph = "<img src=\"" + Image.Replace("\\", "/") + "\" align=\"absmiddle\">";
        }
        // The button is drawn client-side from these positional arguments, so their order must
        // match the asi_Create signature in the script resource. The gradient directions are sent
        // as their numeric values, and the hint has double quotes turned into &quot; before being
        // made a script literal.
        advscript = "asi_Create(" + ToScriptString(Texts) + ",'" + Glyph + "','" + ut.FontToString(this.ControlStyle.Font, this.ForeColor) +
             "','" + bgcolor + "','" + bgcolorto + "','" + BackColorGradientDirection.GetHashCode() +
             "','" + RGBtoHex(HotColor) + "','" + RGBtoHex(HotColorTo) + "','" + HotColorGradientDirection.GetHashCode() +
             "','" + RGBtoHex(HotBorderColor) + "','" + RGBtoHex(DownColor) + "','" + RGBtoHex(DownColorTo) + 
             "','" + DownColorGradientDirection.GetHashCode() +
             "','" + RGBtoHex(DownBorderColor) + "','" + this.Alignment.ToString().ToLower() + 
             "','" + ctlwidth.ToString() + "','" + ctlheight.ToString() + "'," + cid + "," + number + ",'" + BorderW + 
             "','" + BorderStyle.ToString().ToLower() + 
             "','" + BorderC + "','" + ImagePosition.ToString() +
             "','" + VerticalAlignment.ToString().ToLower() + "','" + this.UniqueID.Replace(":","_") + 
             "','" + ctlid + "'," + this.ShowDropDownButton.ToString().ToLower() + "," + DropDown.AllowDrag.ToString().ToLower() +
             "," + ToScriptString(this.Hint.Replace("\"","&quot;")) + ",'" + (Image != string.Empty ? "<img src=\"" + Image.Replace("\\", "/") + "\" align=\"absmiddle\">" : "") + "');";
       
        // Design-time rendering uses an IE gradient filter and RenderDesign instead of client
        // script, then returns without writing the popup.
        if ((this.Site != null) && (this.Site.DesignMode))
        {
          if (BackColor != Color.Empty)
          {
            output.AddStyleAttribute("background-color", RGBtoHex(BackColor));
          }
          if ((BackColorTo != Color.Empty) && (BackColor != Color.Empty))
          {
            string fil = string.Empty;
            // GradientType is the enum's numeric value: 0 for Vertical, 1 for Horizontal.
            fil = "progid:DXImageTransform.Microsoft.Gradient(GradientType=" +
              BackColorGradientDirection.GetHashCode() + ",StartColorStr=" +
              RGBtoHex(BackColor) + ",EndColorStr=" +
              RGBtoHex(BackColorTo) + ");";

            output.AddStyleAttribute("FILTER",fil);
                
          }
          string dglyph = string.Empty;
          string dimage = string.Empty;
          string dtext = string.Empty;
          // The preview swatch uses the dropdown glyph size, and the item image shows whenever
          // ShowSelectedItem is set, whatever the item type.
          if (SelectedIndex != -1)
          {
            AdvSelectorItem it = (AdvSelectorItem)(Items[this.SelectedIndex]);
            if ((this.ShowSelectedColor == true) && (it.Type == AdvSelectorItem.ItemType.Color))
            {
              dglyph = "<div class=\"" + ctlid + "color\" style=\"background:" + 
                RGBtoHex(it.Color) + ";border:1px solid gray;width:" + 
                this.DropDown.GlyphWidth + ";height:" + this.DropDown.GlyphHeight + ";\"></div>";
            }
            if (this.ShowSelectedText)
            {
              dtext = it.Text;
            }
            if ((this.ShowSelectedItem == true) && (it.ImageUrl != string.Empty))
            {
              dimage = it.ImageUrl;
            }
          }
          this.RenderBeginTag(output);
          RenderDesign(output, ut.FontToString(this.ControlStyle.Font, this.ForeColor),dglyph,dtext,dimage);
          this.RenderEndTag(output);
          return;
        }
        
        // Records the browser name for the "IE" checks below that adjust spacer heights, item
        // sizes and the startup script.
        HttpBrowserCapabilities browser = this.Page.Request.Browser;    
        viewmode = browser.Browser;

        // Cleared after its colour was copied into the script arguments; ViewState is already
        // saved before Render, so the stored colour is kept for the next request.
        BackColor = Color.Empty;

        // Defines the per-control border and color classes that every popup cell and swatch
        // references, using the dropdown glyph margins and size.
        output.WriteLine("<style>\n." + ctlid + "border{\n  overflow: hidden;\n  padding: " + 
          this.DropDown.GlyphMarginY + "px " + this.DropDown.GlyphMarginX + "px;\n" );
        output.WriteLine("}\n." + ctlid + "color{\n  height: " + this.DropDown.GlyphHeight + ";\n  width: " + this.DropDown.GlyphWidth + 
          ";\n position:relative;top:1;left:1;  overflow: hidden;\n}\n</style>\n");

        this.RenderBeginTag(output);
        RenderContents(output);
        // The asi_Create call runs inline right after the control's opening tag, followed by the
        // per-control cef function.
        output.WriteLine("<script>\n" + advscript);
        // Generates ctlid + "cef", which reads the hidden CV, CT and SI fields into val, txt and
        // idx and then runs the ClientEvent code; each item's mousedown handler calls it.
        output.WriteLine("function " + ctlid + "cef(id){\nvar val = document.getElementById(id + \"CV\").value;\nvar txt = document.getElementById(id + \"CT\").value;\nvar idx = document.getElementById(id + \"SI\").value;\n" + 
          this.ClientEvent + "\n}");
        output.WriteLine("</script>");
        this.RenderEndTag(output);

        string poptable = string.Empty;
        // The gradient filter is only added when both dropdown colours are set; Horizontal maps to
        // GradientType 1, anything else to 0.
        if ((DropDown.BackColor != Color.Empty) &&
            (DropDown.BackColorTo != Color.Empty))
        {
          int temp = 0;
          if (DropDown.GradientDirection == BraleTra.GradientDirection.Horizontal)
          {
            temp = 1;
          }
          poptable = "FILTER:progid:DXImageTransform.Microsoft.Gradient(GradientType=" +
            temp + 
            ",StartColorStr=" +
            RGBtoHex(DropDown.BackColor) +
            ",EndColorStr=" +
            RGBtoHex(DropDown.BackColorTo) +
            ");";
        }      

        // Each column takes its item width plus 2 pixels of cell spacing, plus 9 pixels overall;
        // for eight 21-pixel columns that is 168 + 16 + 9 = 193.
        int popupwidth = DropDown.ItemWidth*DropDown.Columns + 2*(DropDown.Columns) + 9;
        // Starts hidden; client script shows it, and the startup script below reopens it after a
        // dragged postback.
        output.WriteLine("<div id=\"" + ctlid + "popup\"  style=\"cursor:pointer;cursor:default;background:" + RGBtoHex(DropDown.BackColor) + ";" + poptable + "display:none;border:1px solid black;padding:2;height:;width:" + popupwidth + ";position:absolute;z-index:3001;\">");
        
        // Draggable popups get two caption strips: dragdiv1 is a thin grip shown at first,
        // dragdiv2 a taller caption with text and a close glyph that starts hidden.
        if (DropDown.AllowDrag)
        {
          string captiontable = string.Empty;
          if ((DropDown.CaptionColor != Color.Empty) &&
              (DropDown.CaptionColorTo != Color.Empty))
          {
            int temp = 0;
            if (DropDown.CaptionGradientDirection == BraleTra.GradientDirection.Horizontal)
            {
              temp = 1;
            }
            captiontable = "FILTER:progid:DXImageTransform.Microsoft.Gradient(GradientType=" +
              temp + 
              ",StartColorStr=" +
              RGBtoHex(DropDown.CaptionColor)  +
              ",EndColorStr=" +
              RGBtoHex(DropDown.CaptionColorTo) +
              ");";

          }

          string gripcolor = string.Empty;
          if (DropDown.CaptionDragGripColor != Color.Empty)
          {
            gripcolor = "background:" + RGBtoHex(DropDown.CaptionDragGripColor) + ";";
          }
          // A default grip bar tinted with the grip colour is used unless a grip image is set,
          // which then replaces it.
          string grip = "<center><div style=\"" + gripcolor + "width:30;height:7;overflow:hidden;\"></div></center>";
          if (DropDown.CaptionDragGripGlyph != string.Empty)
          {
            grip = "<img ondragstart=\"ASI_cancelEvent()\" src=\"" + DropDown.CaptionDragGripGlyph.Replace("\\", "/") + "\">";
          }

          output.Write("<div id=\"" + ctlid + "dragdiv1\"  style=\"" + captiontable + "background: " + RGBtoHex(DropDown.CaptionColor) + ";cursor:pointer;cursor:move;height:7;width:100%;\"  onmousedown=\"ASIStartDrag('" + ctlid + "',event);\"><table cellspacing=0 cellpadding=0 border=0 width=100% height=100%><tr><td align=center valign=middle>" + grip + "</td></tr></table> </div>");
          // The close glyph calls asi_popup with "captionclose", passing the same ids and
          // AllowDrag flag that the item handlers use.
          output.Write("<div id=\"" + ctlid + "dragdiv2\"  style=\"cursor:pointer;cursor:move;height:12;width:100%;display:none;\"  onmousedown=\"ASIStartDrag('" + ctlid + "',event);\"><table cellspacing=0 cellpadding=0 border=0 style=\"" + captiontable + "background: " + RGBtoHex(DropDown.CaptionColor) + ";overflow:hidden;height:12;width:100%;\"><tr><td nowrap style=\"font-family:" + Font.Name + ";font-size:" + Font.Size + ";color:" + RGBtoHex(DropDown.CaptionForeColor) + ";\"><b>&nbsp;" + DropDown.CaptionText + "</b></td><td align=\"right\"><font face=\"webdings\" size=\"2\" color=\"" + RGBtoHex(DropDown.CaptionForeColor) + "\" style=\"cursor:pointer;cursor:hand;\" onclick=\"asi_popup(null,'" + this.UniqueID.Replace(":","_") + "','captionclose'," + DropDown.AllowDrag.ToString().ToLower() + ",'" + ctlid + "');\"><b>r</b></font></td></tr></table> </div>");
      
          // The spacer under the caption is 2 high for IE and 8 high otherwise.
          if (viewmode == "IE")
          {  
            output.WriteLine("<div style=\"width:100%;height:2;overflow:hidden;\"></div>");
          }
          else
          {
            output.WriteLine("<div style=\"width:100%;height:8;overflow:hidden;\"></div>");
          }

        }

        // Items are laid out left to right, DropDown.Columns per row, with cellspacing 2 matching
        // the 2 per column in the popup width.
        output.WriteLine("<table border=0 cellpadding=0 cellspacing=2 ><tr>\n");          
        int colcount = 0;
        foreach(AdvSelectorItem tgl in this.Items)
        {
          int colinter = 0;
          string colspan = string.Empty;
          string endrow = string.Empty;
          
          int itemwidth = DropDown.ItemWidth;
          int itemheight = DropDown.ItemHeight;
          string selectionstyle = string.Empty;        
          string noselectionstyle = string.Empty;

          noselectionstyle = RGBtoHex(DropDown.SelectionColor);
             
          string itemtext = string.Empty;
          if (tgl.Text != string.Empty)
          {
            itemtext = "&nbsp;" + tgl.Text + "&nbsp;";
          }

          // Starts a new row once a row holds Columns items; with 8 columns the ninth item begins
          // row two.
          if (colcount == DropDown.Columns)
          {
            output.WriteLine("</tr><tr>\n");
            colcount = 0;
          }

          // A Full item spans Columns*2 columns and takes the whole row width: for eight 21-pixel
          // columns, 21*8 + 2*8 - 1 = 183. It then closes its row.
          if (tgl.Size == AdvSelectorItem.ItemSize.Full)
          {
            colinter = DropDown.Columns * 2;
            if (colinter > 0)
            {
              colspan = "colspan=\"" + colinter + "\"";
              itemwidth = itemwidth*DropDown.Columns + 2*DropDown.Columns - 1;
            }
            endrow = "</tr><tr>\n";
            // Together with the increment after the item, this leaves colcount unchanged by a Full
            // item, so a Full item at the start of a row leaves the next row starting at 0.
            colcount--;
          }

          // Only the item whose position equals SelectedIndex gets the selection colour and
          // border.
          if (Items.IndexOf(tgl) == SelectedIndex)
          {
            selectionstyle = "background:" + RGBtoHex(DropDown.SelectionColor) + ";" +
              "border:1px solid " + RGBtoHex(DropDown.SelectionBorderColor) + ";"; 
          }
          
          // The display argument for the client: colour hex by default, item Text for Font and
          // Custom, forward-slashed image URL for Image.
          string grad;
          grad = RGBtoHex(tgl.Color);

          if ((tgl.Type == AdvSelectorItem.ItemType.Font) || (tgl.Type == AdvSelectorItem.ItemType.Custom))
          {
            grad = tgl.Text;
          }
          else
          if (tgl.Type == AdvSelectorItem.ItemType.Image)
          {
            grad = tgl.ImageUrl.Replace("\\", "/");
          }

          // The value sent to the client, matching the CV rule in the selection block: colour hex
          // by default, Value for Font and Custom, image URL for Image.
          string value;
          value = RGBtoHex(tgl.Color);

          if (tgl.Type == AdvSelectorItem.ItemType.Font)
          {
            value = tgl.Value;
          }
          if (tgl.Type == AdvSelectorItem.ItemType.Custom)
          {
            value = tgl.Value;
          }
          else
          if (tgl.Type == AdvSelectorItem.ItemType.Image)
          {
            value = tgl.ImageUrl.Replace("\\", "/");
          }

          string glyph;
          glyph = string.Empty;
          // Any item type with an ImageUrl gets an image glyph sized through the per-control color
          // class.
          if (tgl.ImageUrl != string.Empty)
          {
            glyph = "<img src=\"" + tgl.ImageUrl.Replace("\\", "/") + "\" class=\""
               + ctlid + "color\">";
          }

          string glyphrow;
          string glyphalign;
          string glyphwidth;
          glyphrow = string.Empty;
          glyphalign = string.Empty;
          glyphwidth = "width=\"" + DropDown.GlyphWidth + "\"";
          // For any glyph position other than BeforeText, the glyph gets its own row and is
          // centred, and the fixed glyph width is dropped.
          if ((DropDown.GlyphPosition != AdvSelectorDropDown.EGlyphPosition.BeforeText))
          {
            glyphrow = "</tr><tr>";
            glyphalign = "text-align:center;";
            glyphwidth = string.Empty;
          }
          
          // Outside IE the item box shrinks by the glyph margins on each side; 21 by 23 with
          // margins of 2 becomes 17 by 19.
          if (viewmode != "IE")
          {
            itemwidth = itemwidth - DropDown.GlyphMarginX*2;
            itemheight = itemheight - DropDown.GlyphMarginY*2;
          }

          // Each item is a div whose element id is ctlid plus the item's index. Its mousedown
          // calls asi_popup with the item's text, colour, display string, type, image, index and
          // value, then the cef function. The inner table's width subtracts twice the horizontal
          // margin and 2 more from the item width, for example 21 - 4 - 2 = 15. Its height uses
          // the unreduced ItemHeight in the same way.
          output.WriteLine("<td " + colspan + " class=\"" + ctlid + "td\">\n" +
             "<div class=\"" + ctlid + "border\" title=\"" + tgl.Hint + "\" id=\"" + ctlid + "" + Items.IndexOf(tgl) + "\"" +
             "style=\"" + selectionstyle + "position:relative;top:0;left:0;width:" + 
             itemwidth + ";height:" + itemheight + ";\"" +
             "  onmouseover=\"asi_me(event,'" + this.UniqueID.Replace(":","_") + 
             "','or',this,'" + RGBtoHex(DropDown.HoverColor) + "','" + ctlid + "')\"" +
             "  onmouseout=\"asi_me(event,'" + this.UniqueID.Replace(":","_") +
             "','ot',this,'" + noselectionstyle + "','" + ctlid + "')\"" +
             "  onmousedown=\"asi_popup(event,'" + this.UniqueID.Replace(":","_") + 
             "','itemclick'," + DropDown.AllowDrag.ToString().ToLower() + ",'" + ctlid + "',this,'" + noselectionstyle + "'," + ToScriptString(tgl.Text) +
             ",'" + RGBtoHex(tgl.Color) + "'," + this.ShowSelectedColor.ToString().ToLower() + "," +
              this.ShowSelectedItem.ToString().ToLower() + "," + this.ShowSelectedText.ToString().ToLower() + "," + ToScriptString(grad) + ",'" + tgl.Type + "','" + tgl.ImageUrl.Replace("\\", "/") + "'," + Items.IndexOf(tgl) + "," + ToScriptString(tgl.Text) + "," + ToScriptString(value) + ");" + ctlid + 
              "cef('" + ctlid + "');\" >\n" +              
              "<table border=0 cellpadding=0 cellspacing=0 style=\"" + glyphalign + "" +
              ut.FontToString(this.ControlStyle.Font, this.ForeColor) + "position:relative;top:0;left:0;width:" + 
              (itemwidth - 2*DropDown.GlyphMarginX - 2) + ";height:" + (DropDown.ItemHeight - 2*DropDown.GlyphMarginY - 2) + ";\"><tr>");
          
          // Opens the centred glyph cell; the switch below closes it for Color items, and for
          // Font, Custom and Image items only when they have a glyph.
          if ((glyph != string.Empty) || (tgl.Type == AdvSelectorItem.ItemType.Color))
          {
            output.WriteLine("<td " + glyphwidth + "><center>\n");
          }
          switch(tgl.Type)
          {
            // The font face is the item Value, and only when the item has text; the text itself is
            // rendered in that face.
            case AdvSelectorItem.ItemType.Font:
              string ffont;
              ffont = string.Empty;
              if (tgl.Text != string.Empty)
              {
                ffont = tgl.Value;
              }
              if (glyph != string.Empty)
              {
                output.WriteLine(glyph + "</center></td>" + glyphrow);
              }
              output.WriteLine("<td><font face=\"" + ffont + "\">" + itemtext +
                 "</font>&nbsp;</td>");
              break;
            case AdvSelectorItem.ItemType.Custom:
            case AdvSelectorItem.ItemType.Image:
              if (glyph != string.Empty)
              {
                output.WriteLine(glyph + "</center></td>" + glyphrow);
              }
              output.WriteLine("<td>" + itemtext + "&nbsp;</td>");
              break;
            // Colour items always get a swatch div with the item colour, followed by any text in
            // its own centred cell.
            case AdvSelectorItem.ItemType.Color:
              output.WriteLine("<div class=\"" + ctlid + "color\"  style=\"background:" + 
                RGBtoHex(tgl.Color) + ";border:1px solid silver;\"></div></center></td>" + glyphrow
                + "<td align=center>" + itemtext + "&nbsp;</td>");
              break;
          }
          colcount++;          
          output.WriteLine("</tr></table>\n</div>\n</td>\n" + endrow + "");
        }

        output.WriteLine("</tr></table></div>");

        // SI is posted back and read by LoadPostData; CV and CT are read client-side by the cef
        // function.
        output.WriteLine("<input type=\"hidden\" id=\"" + ctlid + "SI\" name=\"" + ctlid + "SI\" value=\"" + SelectedIndex + "\">");
        output.WriteLine("<input type=\"hidden\" id=\"" + ctlid + "CV\" name=\"" + ctlid + "CV\" value=\"" + Values + "\">");
        output.WriteLine("<input type=\"hidden\" id=\"" + ctlid + "CT\" name=\"" + ctlid + "CT\" value=\"" + Texts + "\">");

        // The drag-position fields are only written for draggable popups, and their values are
        // HTML-encoded because they come from the previous post.
        if (DropDown.AllowDrag)
        {       
          output.Write("<input type=\"hidden\" value=\"" + HttpUtility.HtmlEncode(dragTop) + "\" name=\"" + ctlid + "SST\" id=\"" + ctlid + "SST\">");
          output.Write("<input type=\"hidden\" value=\"" + HttpUtility.HtmlEncode(dragLeft) + "\" name=\"" + ctlid + "SSL\" id=\"" + ctlid + "SSL\">");
        }
       
        // After a postback that carried a drag position, reopens the popup with the full caption
        // strip and moves it to the posted top and left.
        if ((dragTop != string.Empty) || (dragLeft != string.Empty))
        {
          string setdrag = string.Empty;
          setdrag = setdrag + " document.getElementById('" + ctlid 
            + "popup').style.display = \"\"; \n";
          setdrag = setdrag + " document.getElementById('" + ctlid 
            + "dragdiv1').style.display = \"none\"; \n";
          setdrag = setdrag + " document.getElementById('" + ctlid 
            + "dragdiv2').style.display = \"\"; \n";
          if (dragTop != string.Empty)
          {
            setdrag = setdrag + " document.getElementById('" + ctlid + "popup').style.top = " 
            + ToScriptString(dragTop) + "; \n";
          }
          if (dragLeft != string.Empty)
          {
            setdrag = setdrag + " document.getElementById('" + ctlid + "popup').style.left = " 
            + ToScriptString(dragLeft) + "; \n";
          }
          // For IE only, the startup script also calls ASIshowWindowedObjects with false and the
          // popup element.
          if (viewmode == "IE")
          {
            setdrag = setdrag + " ASIshowWindowedObjects(false,document.getElementById('" + ctlid + "popup')); \n";
          }
          // Keyed per control, so several selectors on one page each register their own startup
          // script.
          this.Page.RegisterStartupScript(ctlid + "SSTL","<script>\n" + setdrag + "</script>\n");
        }
      }
   }
}
