using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Web.UI;
using BraleTra.Design;


namespace BraleTra
{
	/// <summary>
	/// Appearance settings shared by every item. The converter lets the page designer edit them as
	/// one expandable property.
	/// </summary>
	[TypeConverter(typeof(SideNavItemCommonConverter))]
	public class SideNavItemCommon
	{
		// Private variables
		private string collapsedImage = "";
		private string expandedImage = "";
		/// <summary>
		/// Color.Empty leaves the hover background unset rather than painting a colour.
		/// </summary>
		private Color hoverBackColor = Color.Empty;
		/// <summary>
		/// The hover and selection foreground colours share the same default.
		/// </summary>
		private Color hoverForeColor = Color.FromArgb(66, 142, 255);
		/// <summary>
		/// Each instance gets its own Margin, so changing one settings object's margin never alters
		/// another's.
		/// </summary>
		private Margin imageMargin = new Margin();
		/// <summary>
		/// Images default to 16 by 16. There is no DefaultValue attribute, so the designer always
		/// treats this value as changed.
		/// </summary>
		private Size imageSize = new Size(16,16);
		private Color selectBackColor = Color.Empty;
		private Color selectForeColor = Color.FromArgb(66, 142, 255);
		private int spacing = 0;
		private TextAlignment textAlign = TextAlignment.Left;

        #region Properties
        /// <summary>
        /// Image displayed when an item is collapsed.
        /// </summary>
		[Editor(typeof(ImageUrlEditor), typeof(UITypeEditor)),
		NotifyParentProperty(true),
		Category("Appearance"),
		DefaultValue(""),
		Description("The image displayed when an item is collapsed.")]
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

		/// <summary>
		/// Image displayed when an item is expanded.
		/// </summary>
		[Editor(typeof(ImageUrlEditor), typeof(UITypeEditor)),
		NotifyParentProperty(true),
		Category("Appearance"),
		DefaultValue(""),
		Description("The image displayed when an item is expanded.")]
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
        /// Background color of an item over which the mouse is hovering.
        /// </summary>
		[NotifyParentProperty(true),
		Category("Appearance"),
		DefaultValue(typeof(Color), "Color.Empty"),
		Description("Background color of an item over which the mouse is hovering.")]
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

        /// <summary>
        /// Foreground color of an item over which the mouse is hovering.
        /// </summary>
		[NotifyParentProperty(true),
		Category("Appearance"),
		DefaultValue(typeof(Color), "Color.FromArgb(66, 142, 255)"),
		Description("Foreground color of an item over which the mouse is hovering.")]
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

        /// <summary>
        /// Margin surrounding each item image.
        /// </summary>
		[PersistenceMode(PersistenceMode.InnerProperty),
		NotifyParentProperty(true),
		Category("Appearance"),
		Description("The margin surrounding each item image.")]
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

        /// <summary>
        /// height and width of images displayed for items.
        /// </summary>
		[NotifyParentProperty(true),
		Category("Appearance"),
		Description("The height and width of images displayed for items.")]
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
        /// The text alignment of the items
        /// </summary>
		[NotifyParentProperty(true),
		Category("Appearance"),
		DefaultValue("Left"),
		Description("The text alignment of the items.")]
		public TextAlignment Align
		{
			get
			{
				return this.textAlign;
			}

			set
			{
				this.textAlign = value;
			}
		}

		/// <summary>
		/// The vertical spacing between items in the panel.
		/// </summary>
		[NotifyParentProperty(true),
		Category("Appearance"),
		DefaultValue(0),
		Description("The vertical spacing between items in the panel.")]
		public int Spacing
		{
			get
			{
				return this.spacing;
			}

			set
			{
				this.spacing = value;
			}
		}

        /// <summary>
        /// The background color of the currently selected item.
        /// </summary>
		[NotifyParentProperty(true),
		Category("Appearance"),
		DefaultValue(typeof(Color), "Color.Empty"),
		Description("The background color of the currently selected item.")]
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

        /// <summary>
        /// For foreground color of an item over which the mouse is Selecting.
        /// </summary>
		[NotifyParentProperty(true),
		Category("Appearance"),
		DefaultValue(typeof(Color), "Color.FromArgb(66, 142, 255)"),
		Description("For foreground color of an item over which the mouse is Selecting.")]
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
        #endregion
    }
}
