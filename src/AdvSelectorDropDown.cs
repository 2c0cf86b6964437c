/*
 * Holds the appearance and layout settings of an AdvSelector dropdown as a plain object that the
 * property grid edits through DropDownConverter. Every property carries
 * NotifyParentProperty(true), so an edit here is reported as a change of the parent property on
 * the owning control; this is why the designer announces these settings through DropDown. Most
 * backing fields start at the value named in the property's DefaultValue attribute, which lets the
 * property grid and serializer treat unchanged values as defaults. The integer size, count and
 * margin setters clamp any value below 1 up to 1, so these properties never hold zero or a
 * negative number.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using BraleTra.Design;

namespace BraleTra
{
    /// <summary>
    /// AdvSelectorDropDown for an AdvSelector control
    /// </summary>
    [TypeConverter(typeof(BraleTra.Design.DropDownConverter))]
    public class AdvSelectorDropDown
	{                
    /// <summary>
    /// Starts true, matching the DefaultValue attribute, so dragging is on unless turned off.
    /// </summary>
    private bool _allowdrag = true;

    /// <summary>
    /// Enable/disable dropdown dragging.
    /// </summary>
    [DefaultValueAttribute(true)]			
    [CategoryAttribute("Appearance")]
    [NotifyParentProperty(true)]
    [DescriptionAttribute("Enable/disable dropdown dragging.")]
    public bool AllowDrag 
    {
      get { return _allowdrag; }
      set { _allowdrag = value; }
    }


    /// <summary>
    /// Starting colour of the dropdown background; it pairs with BackColorTo, and GradientDirection
    /// gives the direction of the transition between them.
    /// </summary>
    Color _bgcolor = Color.Azure;
    /// <summary>
    /// Background color of the dropdown.
    /// </summary>
    [DefaultValueAttribute(typeof(Color), "Azure")]
    [CategoryAttribute("Appearance")]
    [NotifyParentProperty(true)]
    [DescriptionAttribute("Background color of the dropdown.")]
    public Color BackColor 
    {
      get { return _bgcolor; }
      set { _bgcolor = value; }
    }

    /// <summary>
    /// End colour of the background transition; White is also the value named by the DefaultValue
    /// attribute.
    /// </summary>
    private Color _bgcolorto = Color.White;
    /// <summary>
    /// The background color to which the dropdown is transitioned.
    /// </summary>
    [DefaultValueAttribute(typeof(Color), "White")]
    [CategoryAttribute("Appearance")]
    [NotifyParentProperty(true)]
    [DescriptionAttribute("The background color to which the dropdown is transitioned.")]
    public Color BackColorTo 
    {
      get { return _bgcolorto; }
      set { _bgcolorto = value; }
    }

    /// <summary>
    /// ControlLight is a system colour, so the colour it shows follows the system settings rather
    /// than a fixed RGB value.
    /// </summary>
    private Color _captioncolor = System.Drawing.SystemColors.ControlLight;
    /// <summary>
    /// Background color of the dropdown caption.
    /// </summary>
    [DefaultValueAttribute(typeof(Color), "ControlLight")]
    [CategoryAttribute("Appearance")]
    [NotifyParentProperty(true)]
    [DescriptionAttribute("Background color of the dropdown caption.")]
    public Color CaptionColor 
    {
      get { return _captioncolor; }
      set { _captioncolor = value; }
    }

    /// <summary>
    /// Color.Empty marks the caption's end colour as not set.
    /// </summary>
    private Color _captioncolorto = Color.Empty;
    /// <summary>
    /// Background color to which the dropdown caption is transitioned.
    /// </summary>
    [DefaultValueAttribute("")]
    [CategoryAttribute("Appearance")]
    [NotifyParentProperty(true)]
    [DescriptionAttribute("Background color to which the dropdown caption is transitioned.")]
    public Color CaptionColorTo 
    {
      get { return _captioncolorto; }
      set { _captioncolorto = value; }
    }

    /// <summary>
    /// Another system colour, InactiveBorder, used as the default behind the caption's drag grip.
    /// </summary>
    private Color _captiondraggripcolor = System.Drawing.SystemColors.InactiveBorder;
    /// <summary>
    /// Backcolor of the DragGrip on the dropdown caption.
    /// </summary>
	[DefaultValueAttribute(typeof(Color), "InactiveBorder")]    
    [CategoryAttribute("Appearance")]
    [NotifyParentProperty(true)]    
    [DescriptionAttribute("Backcolor of the DragGrip on the dropdown caption.")]
    public Color CaptionDragGripColor 
    {
      get { return _captiondraggripcolor; }
      set { _captiondraggripcolor = value; }
    }

    /// <summary>
    /// Starts as an empty string, the same value the DefaultValue attribute names.
    /// </summary>
    private string _captiondraggripglyph = String.Empty;
    /// <summary>
    /// Glyph used as the DragGrip on the dropdown caption.
    /// </summary>
	[DefaultValueAttribute("")]    
    [CategoryAttribute("Appearance")]
    [NotifyParentProperty(true)]    
    [DescriptionAttribute("Glyph used as the DragGrip on the dropdown caption.")]
    public string CaptionDragGripGlyph
    {
      get { return _captiondraggripglyph; }
      set { _captiondraggripglyph = value; }
    }

    /// <summary>
    /// Caption text colour, Black by default to match the attribute.
    /// </summary>
    private Color _captionforecolor = System.Drawing.Color.Black;
    /// <summary>
    /// Forecolor of the dropdown caption.
    /// </summary>
    [DefaultValueAttribute(typeof(Color), "Black")]
    [CategoryAttribute("Appearance")]
    [NotifyParentProperty(true)]
    [DescriptionAttribute("Forecolor of the dropdown caption.")]
    public Color CaptionForeColor 
    {
      get { return _captionforecolor; }
      set { _captionforecolor = value; }
    }

    /// <summary>
    /// The caption gradient defaults to Vertical while the dropdown body's GradientDirection
    /// defaults to Horizontal.
    /// </summary>
    private GradientDirection _captiongdir = GradientDirection.Vertical;
    /// <summary>
    /// The gradient direction of the dropdown's caption BackColor.
    /// </summary>
	[DefaultValueAttribute(GradientDirection.Vertical)]    
    [CategoryAttribute("Appearance")]
    [NotifyParentProperty(true)]    
    [DescriptionAttribute("The gradient direction of the dropdown's caption BackColor.")]   
    public GradientDirection CaptionGradientDirection
    {
      get { return _captiongdir; }
      set { _captiongdir = value; }
    }

    /// <summary>
    /// Empty by default, so the caption carries no text until one is set.
    /// </summary>
    private string _captiontext = String.Empty;
    /// <summary>
    /// The text displayed on the caption.
    /// </summary>
    [DefaultValueAttribute("")]				
    [CategoryAttribute("Appearance")]
    [NotifyParentProperty(true)]
    [DescriptionAttribute("The text displayed on the caption.")]
    public string CaptionText 
    {
      get { return _captiontext; }
      set { _captiontext = value; }
    }

    /// <summary>
    /// Column count; the setter keeps it at 1 or more.
    /// </summary>
    private int _columns = 1;
    /// <summary>
    /// The number of columns.
    /// </summary>
     [DefaultValueAttribute(1)]					   	
    [CategoryAttribute("Misc")]
    [NotifyParentProperty(true)]
    [DescriptionAttribute("The number of columns.")]
    public int Columns 
    {
      get 
      {
				// The field is boxed and converted back with Convert.ToInt32, so the getter
				// returns the stored number.
				object val = _columns;

        if (val == null)
          return 1;
        else
          return Convert.ToInt32(val);
      }
      set
      {
				int val = value;

        // Zero and negative counts are clamped rather than rejected: Columns = 0 or -3 stores 1,
        // Columns = 4 stores 4, and the setter never throws.
        if (val < 1)
          this._columns = 1;
        else
          _columns = val;
      }
    }

    /// <summary>
    /// Direction of the BackColor to BackColorTo transition of the dropdown body.
    /// </summary>
    private GradientDirection _gdir = GradientDirection.Horizontal;

    /// <summary>
    /// The gradient direction of the dropdown's BackColor.
    /// </summary>
    [DefaultValueAttribute(GradientDirection.Horizontal)]			
    [CategoryAttribute("Appearance")]
    [NotifyParentProperty(true)]
    [DescriptionAttribute("The gradient direction of the dropdown's BackColor.")]   
    public GradientDirection GradientDirection 
    {
      get { return _gdir; }
      set { _gdir = value; }
    }

    /// <summary>
    /// Item width, 80 by default; the setter keeps it at 1 or more.
    /// </summary>
    private int _iwidth = 80;
    /// <summary>
    /// Sets the width of an item.
    /// </summary>
    [DefaultValueAttribute(80)]
    [CategoryAttribute("Appearance")]
    [NotifyParentProperty(true)]
    [DescriptionAttribute("Sets the width of an item.")]
    public int ItemWidth 
    {
      get 
      {
				object val = _iwidth;

        if (val == null)
          return 80;
        else
          return Convert.ToInt32(val);
      }
      set
      {
				int val = value;

        // A width below 1 is stored as 1, so ItemWidth = 0 reads back as 1.
        if (val < 1)
          this._iwidth = 1;
        else
          _iwidth = val;
      }
    }

    /// <summary>
    /// Item height, 30 by default, clamped to at least 1 in the setter.
    /// </summary>
    private int _iheight = 30;
    /// <summary>
    /// Sets the height of an item.
    /// </summary>
     	[DefaultValueAttribute(30)]
    [CategoryAttribute("Appearance")]
    [NotifyParentProperty(true)]
    [DescriptionAttribute("Sets the height of an item.")]
    public int ItemHeight 
    {
      get 
      {
				object val = _iheight;

        if (val == null)
          return 30;
        else
          return Convert.ToInt32(val);
      }
      set
      {
				int val = value;

        if (val < 1)
          this._iheight = 1;
        else
          _iheight = val;
      }
    }

    /// <summary>
    /// Glyph width, 20 by default, clamped to at least 1 in the setter.
    /// </summary>
    private int _glyphwidth = 20;
    /// <summary>
    /// Sets the width of an glyph.
    /// </summary>
    [DefaultValueAttribute(20)]
    [CategoryAttribute("Appearance")]
    [NotifyParentProperty(true)]
    [DescriptionAttribute("Sets the width of an glyph.")]
    public int GlyphWidth 
    {
      get 
      {
				object val = _glyphwidth;

        if (val == null)
          return 20;
        else
          return Convert.ToInt32(val);
      }
      set
      {
				int val = value;

        if (val < 1)
          this._glyphwidth = 1;
        else
          _glyphwidth = val;
      }
    }

    /// <summary>
    /// Glyph height, 20 by default, clamped to at least 1 in the setter.
    /// </summary>
    private int _glyphheight = 20;
    /// <summary>
    /// Sets the height of an glyph.
    /// </summary>
    [DefaultValueAttribute(20)]
    [CategoryAttribute("Appearance")]
    [NotifyParentProperty(true)]
    [DescriptionAttribute("Sets the height of an glyph.")]
    public int GlyphHeight 
    {
      get 
      {
				object val = _glyphheight;

        if (val == null)
          return 20;
        else
          return Convert.ToInt32(val);
      }
      set
      {
				int val = value;

        if (val < 1)
          this._glyphheight = 1;
        else
          _glyphheight = val;
      }
    }

    /// <summary>
    /// Horizontal glyph margin, 3 by default.
    /// </summary>
    private int _glyphmarginx = 3;
    /// <summary>
    /// Sets the right/left margin of an glyph.
    /// </summary>
    [DefaultValueAttribute(3)]
    [CategoryAttribute("Appearance")]
    [NotifyParentProperty(true)]
    [DescriptionAttribute("Sets the right/left margin of an glyph.")]
    public int GlyphMarginX 
    {
      get 
      {
				object val = _glyphmarginx;

        if (val == null)
          return 3;
        else
          return Convert.ToInt32(val);
      }
      set
      {
				int val = value;

        // The same clamp as the size properties applies here, so a margin of 0 cannot be stored:
        // GlyphMarginX = 0 reads back as 1.
        if (val < 1)
          this._glyphmarginx = 1;
        else
          _glyphmarginx = val;
      }
    }

    /// <summary>
    /// Vertical glyph margin, 3 by default, also clamped to at least 1.
    /// </summary>
    private int _glyphmarginy = 3;
    /// <summary>
    /// Sets the top/bottom margin of an glyph.
    /// </summary>
    [DefaultValueAttribute(3)]
    [CategoryAttribute("Appearance")]
    [NotifyParentProperty(true)]
    [DescriptionAttribute("Sets the top/bottom margin of an glyph.")]
    public int GlyphMarginY 
    {
      get 
      {
				object val = _glyphmarginy;
				if (val == null)
					return 3;
				else			
					return Convert.ToInt32(val);        
      }
      set
      {
				int val = value;
				// GlyphMarginY = -2 stores 1; any value of 1 or more is stored unchanged.
				if (val < 1)
					this._glyphmarginy = 1;
				else			
					_glyphmarginy = val;
      }
    }

    /// <summary>
    /// Enumerates the glyph position styles for an item.
    /// </summary>
    public enum EGlyphPosition
    {
      /// <summary>
      /// AboveText
      /// </summary>
      AboveText,
			/// <summary>
      /// BeforeText
			/// </summary>
			BeforeText
    }

    /// <summary>
    /// Glyphs sit before the text unless set to AboveText.
    /// </summary>
    private EGlyphPosition _glyphposition = EGlyphPosition.BeforeText;
    /// <summary>
    /// Sets the position of the glyph.
    /// </summary>
    [DefaultValueAttribute(EGlyphPosition.BeforeText)]
    [CategoryAttribute("Appearance")]
    [NotifyParentProperty(true)]
    [DescriptionAttribute("Sets the position of the glyph.")]
    public EGlyphPosition GlyphPosition 
    {
      get { return _glyphposition; }
      set { _glyphposition = value; }
    }

    /// <summary>
    /// Background of an item under the mouse pointer, PapayaWhip by default.
    /// </summary>
    private Color _hovercolor = System.Drawing.Color.PapayaWhip;
    /// <summary>
    /// Sets the Item backcolor on mouseover
    /// </summary>
    [DefaultValueAttribute(typeof(Color), "PapayaWhip")]
    [CategoryAttribute("Appearance")]
    [NotifyParentProperty(true)]
    [DescriptionAttribute("Sets the Item backcolor on mouseover")]
    public Color HoverColor 
    {
      get { return _hovercolor; }
      set { _hovercolor = value; }
    }

    /// <summary>
    /// Background of the selected item; SelectionBorderColor draws its border.
    /// </summary>
    private Color _selectioncolor = System.Drawing.Color.Orange;
    /// <summary>
    /// Sets the backcolor of the selected item
    /// </summary>
    [DefaultValueAttribute(typeof(Color), "Orange")]
    [CategoryAttribute("Appearance")]
    [NotifyParentProperty(true)]
    [DescriptionAttribute("Sets the backcolor of the selected item")]
    public Color SelectionColor 
    {
      get { return _selectioncolor; }
      set { _selectioncolor = value; }
    }

    /// <summary>
    /// Border colour of the selected item, Black by default to match the attribute.
    /// </summary>
    private Color _selectionbordercolor = System.Drawing.Color.Black;
    /// <summary>
    /// Sets the bordercolor of the selected item
    /// </summary>
    [DefaultValueAttribute(typeof(Color), "Black")]
    [CategoryAttribute("Appearance")]
    [NotifyParentProperty(true)]
    [DescriptionAttribute("Sets the bordercolor of the selected item")]
    public Color SelectionBorderColor 
    {
      get { return _selectionbordercolor; }
      set { _selectionbordercolor = value; }
    }   
  }
}
