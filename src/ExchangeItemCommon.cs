/*
 * Holds display and behavior settings for items: the collapsed and expanded node images, hover and
 * selection colors, image size, image and node margins, vertical spacing and what an item click
 * does. Each property reads and writes one field with no validation or side effects. The
 * attributes only tell the designer and property grid how to show, edit, default and persist each
 * value.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Web;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;
using BraleTra.Design;

namespace BraleTra
{
	/// <summary>
	/// NotifyParentProperty(true) on the properties below makes an edit here refresh the parent
	/// property in the property grid.
	/// </summary>
	[TypeConverter(typeof(BraleTra.Design.ExchangeItemCommonConverter))]
	public class ExchangeItemCommon
	{
		string collapsedImage;
		string expandedImage;
		/// <summary>
		/// These four color defaults match the DefaultValue attributes on their properties, so the
		/// designer treats Blue backgrounds and White foregrounds as unchanged and does not persist
		/// them.
		/// </summary>
		Color hoverBackColor = Color.Blue;
		Color hoverForeColor = Color.White;
		Color selectBackColor = Color.Blue;
		Color selectForeColor = Color.White;
		Margin imageMargin;
		/// <summary>
		/// Size is a struct, so an unset image size is 0 by 0 rather than null.
		/// </summary>
		Size imageSize;
		Margin nodeMargin;
		/// <summary>
		/// Starts as None, the first enum member.
		/// </summary>
		NodeActions nodeAction;
		int spacing;

		/// <summary>
		/// Declaration order gives None, Open and OpenClick the underlying values 0, 1 and 2, so
		/// reordering the members changes their numeric values.
		/// </summary>
		public enum NodeActions
		{
			None,
			Open,
			OpenClick
		};

		[
		Description("The image displayed when an item is collapsed."),
		Category("Appearance"),
		NotifyParentProperty(true),
		Editor(typeof(BraleTra.Design.ImageUrlEditor), typeof(UITypeEditor)),
		DefaultValue("")
		]
		public string CollapsedImage
		{
			get
			{
				return this.collapsedImage;
			}
			set
			{
				this.collapsedImage = value;
			}
		}

		[
		Description("The image displayed when an item is expanded."),
		Category("Appearance"),
		NotifyParentProperty(true),
		Editor(typeof(BraleTra.Design.ImageUrlEditor), typeof(UITypeEditor)),
		DefaultValue("")
		]
		public string ExpandedImage
		{
			get
			{
				return this.expandedImage;
			}
			set
			{
				this.expandedImage = value;
			}
		}

		/// <summary>
		/// WebColorConverter lets the property grid and the markup read and write the color as an
		/// HTML color string, such as a color name or a hex value.
		/// </summary>
		[
		Description("Background color of an item over which the mouse is hovering."),
		Category("Appearance"),
		NotifyParentProperty(true),
		DefaultValue(typeof(System.Drawing.Color), "Blue") ,
		TypeConverter(typeof(System.Web.UI.WebControls.WebColorConverter))
		]
		public Color HoverBackColor
		{
			get
			{
				return this.hoverBackColor;
			}
			set
			{
				this.hoverBackColor = value;
			}
		}

		[
		Description("Foreground color of an item over which the mouse is hovering."),
		Category("Appearance"),
		NotifyParentProperty(true),
		DefaultValue(typeof(System.Drawing.Color), "White") ,
		TypeConverter(typeof(System.Web.UI.WebControls.WebColorConverter))
		]
		public Color HoverForeColor
		{
			get
			{
				return this.hoverForeColor;
			}
			set
			{
				this.hoverForeColor = value;
			}
		}

		[
		Description("For foreground color of an item over which the mouse is Selecting."),
		Category("Appearance"),
		NotifyParentProperty(true),
		DefaultValue(typeof(System.Drawing.Color), "White") ,
		TypeConverter(typeof(System.Web.UI.WebControls.WebColorConverter))
		]
		public Color SelectForeColor
		{
			get
			{
				return this.selectForeColor;
			}
			set
			{
				this.selectForeColor = value;
			}
		}

		[
		Description("The background color of the currently selected item."),
		Category("Appearance"),
		NotifyParentProperty(true),
		DefaultValue(typeof(System.Drawing.Color), "Blue") ,
		TypeConverter(typeof(System.Web.UI.WebControls.WebColorConverter))
		]
		public Color SelectBackColor
		{
			get
			{
				return this.selectBackColor;
			}
			set
			{
				this.selectBackColor = value;
			}
		}

		[
		Description("The height and width of images displayed for items."),
		Category("Appearance"),
		NotifyParentProperty(true)
		]
		public Size ImageSize
		{
			get
			{
				return this.imageSize;
			}
			set
			{
				this.imageSize = value;
			}
		}

		/// <summary>
		/// InnerProperty persistence writes the margin as a nested element inside the control's tag
		/// instead of as an attribute.
		/// </summary>
		[
		PersistenceMode(PersistenceMode.InnerProperty),
		Description("The margin surrounding each item image."),
		Category("Appearance"),
		NotifyParentProperty(true)
		]
		public Margin ImageMargin
		{
			get
			{
				return this.imageMargin;
			}
			set
			{
				this.imageMargin = value;
			}
		}

		[
		PersistenceMode(PersistenceMode.InnerProperty),
		Description("The margin surrounding each item node."),
		Category("Appearance"),
		NotifyParentProperty(true)
		]
		public Margin NodeMargin
		{
			get
			{
				return this.nodeMargin;
			}
			set
			{
				this.nodeMargin = value;
			}
		}

		[
		Description("The vertical spacing between items in the panel."),
		Category("Appearance"),
		NotifyParentProperty(true),
		DefaultValue(0)
		]
		public int Spacing
		{
			get
			{
				return this.spacing;
			}
			// Any int is accepted here, including negative values.
			set
			{
				this.spacing = value;
			}
		}

		[
		Description("Indicates if an itemclick should be used to open/close the item's node and if an ItemClick event is fired."),
		Category("Appearance"),
		NotifyParentProperty(true),
		DefaultValue("none")
		]
		public NodeActions NodeAction
		{
			get
			{
				return this.nodeAction;
			}
			set
			{
				this.nodeAction = value;
			}
		}

	}
}
