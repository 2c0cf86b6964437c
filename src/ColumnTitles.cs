/*
 * Holds the settings of a title row as designer-visible properties: a visibility flag, back and
 * fore colors, a font, and a list of title texts. The columntitlesConverter type converter lets
 * property grids expand it, and PersistChildren(false) keeps it from being persisted as child
 * controls.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace BraleTra
{
  [ 
    TypeConverter(typeof(columntitlesConverter)),
    PersistChildren(false)
  ]
  public class ColumnTitles
  {
		private System.Drawing.Color backColor=System.Drawing.Color.Empty;
    private System.Drawing.Color foreColor=System.Drawing.Color.Empty;
    /// <summary>
    /// Used only to supply the FontInfo returned by Font; its colors are not linked to backColor or
    /// foreColor.
    /// </summary>
    private Style style = new Style();
    private ListItemCollection titles = new ListItemCollection();
    /// <summary>
    /// The title row starts hidden until Visible is set to true.
    /// </summary>
    private bool visible=false;

    [
    NotifyParentProperty(true),
    Description("Show TitleRow.")
    ]
    public bool Visible
    {
      get {return visible;}
      set {visible = value;}
    }

    [
    PersistenceMode(PersistenceMode.Attribute),
    Editor(typeof(BraleTra.Design.ListItemEditor), typeof(UITypeEditor)),
    Description("Specifies the list of messages"),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
    Category("Appearance")
    ]
    public ListItemCollection Titles
    {
      // Read-only, so callers and the designer edit the collection's contents rather than replace
      // the instance.
      get  {return titles;}
    }
    /// <summary>
    /// AddTitle
    /// </summary>
    /// <param name="ATitle">string</param>    
    public void AddTitle(string ATitle )
    {
      // Each call appends, so duplicate titles are kept; the new ListItem takes ATitle as its
      // text.
      Titles.Add(new ListItem(ATitle));
    }

		[
    NotifyParentProperty(true),
		Description("Set Titlerow BackColor.")
		]
		public Color BackColor
		{
			get
			{
				return backColor;
			}
			set
			{
				backColor = value;
			}
		}

	  [
    NotifyParentProperty(true),
    Description("Set Titlerow ForeColor.")
    ]
	  public Color ForeColor
	  {
		  get { return foreColor;}
		  set {foreColor = value;}
	  } 

		[
    NotifyParentProperty(true),
    Description("Set the Titlerow Font."),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		DefaultValue(null)
		]
		public FontInfo Font
		{
			// No setter, so font changes modify the Style's FontInfo in place.
			get	{return style.Font;}
			
		}


  }
}
