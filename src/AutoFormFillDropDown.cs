/*
 * Groups the look of AutoFormFill's drop-down into two expandable objects for the property grid:
 * the drop-down's border, colours, gradient and entry format, and, nested inside it, the style of
 * the matched text. Each property carries NotifyParentProperty, so editing a sub-value is reported
 * as a change of the property that owns it. The fields only hold defaults; no member checks or
 * combines them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Web.UI.WebControls;

namespace BraleTra
{
    /// <summary>
    /// How AutoFormFill draws its drop-down of stored entries.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class AutoFormFillDropDown
    {
        private Unit borderWidth = Unit.Pixel(1);
        private BorderStyle borderStyle = BorderStyle.Solid;
        private Color borderColor = Color.Black;
        private Color backColor = Color.White;
        /// <summary>
        /// In this class it is the only colour that starts as Color.Empty; GradientDirection says
        /// which way the background runs from BackColor to it.
        /// </summary>
        private Color backColorTo = Color.Empty;
        private Color foreColor = Color.Black;
        private Color hoverColor = Color.Navy;
        private Color hoverForeColor = Color.White;
        /// <summary>
        /// Of the two directions that GradientDirection defines, Vertical is the default.
        /// </summary>
        private GradientDirection gradientDirection = GradientDirection.Vertical;
        /// <summary>
        /// While it is empty, the joined-fields form described on Format is used.
        /// </summary>
        private string format = string.Empty;
        /// <summary>
        /// Created once together with its owner and never replaced, since HighlightStyle has no
        /// setter.
        /// </summary>
        private AutoFormFillHighlightStyle highlightStyle = new AutoFormFillHighlightStyle();

        [NotifyParentProperty(true), Description("Border width of the dropdown.")]
        public Unit BorderWidth { get { return borderWidth; } set { borderWidth = value; } }

        [NotifyParentProperty(true), Description("Border style of the dropdown.")]
        public BorderStyle BorderStyle { get { return borderStyle; } set { borderStyle = value; } }

        [NotifyParentProperty(true), Description("Border color of the dropdown.")]
        public Color BorderColor { get { return borderColor; } set { borderColor = value; } }

        [NotifyParentProperty(true), Description("Background color of the dropdown.")]
        public Color BackColor { get { return backColor; } set { backColor = value; } }

        [NotifyParentProperty(true), Description("The background color to which the dropdown is transitioned.")]
        public Color BackColorTo { get { return backColorTo; } set { backColorTo = value; } }

        [NotifyParentProperty(true), Description("Text color of the dropdown entries.")]
        public Color ForeColor { get { return foreColor; } set { foreColor = value; } }

        [NotifyParentProperty(true), Description("Background color of the entry under the mouse.")]
        public Color HoverColor { get { return hoverColor; } set { hoverColor = value; } }

        [NotifyParentProperty(true), Description("Text color of the entry under the mouse.")]
        public Color HoverForeColor { get { return hoverForeColor; } set { hoverForeColor = value; } }

        [NotifyParentProperty(true), Description("Direction of the gradient from BackColor to BackColorTo.")]
        public GradientDirection GradientDirection { get { return gradientDirection; } set { gradientDirection = value; } }

        /// <summary>
        /// Empty shows the fields joined by ", "; otherwise %1, %2, ... stand for the fields.
        /// </summary>
        [NotifyParentProperty(true), Description("Format of an entry, with %1, %2, ... for the field values.")]
        public string Format { get { return format; } set { format = value; } }

        /// <summary>
        /// Content serialization makes the designer write the highlight's own sub-properties
        /// instead of assigning a new object, which this getter-only property could not accept.
        /// </summary>
        [NotifyParentProperty(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        Description("Style of the typed part inside an entry.")]
        public AutoFormFillHighlightStyle HighlightStyle { get { return highlightStyle; } }
    }

    /// <summary>
    /// Style of the part of a drop-down entry that matches the typed text.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class AutoFormFillHighlightStyle
    {
        /// <summary>
        /// Both highlight colours start as Color.Empty, and of the five highlight settings only
        /// Bold is on by default.
        /// </summary>
        private Color backColor = Color.Empty;
        private Color foreColor = Color.Empty;
        private bool bold = true;
        private bool italic = false;
        private bool underline = false;

        [NotifyParentProperty(true)]
        public Color BackColor { get { return backColor; } set { backColor = value; } }

        [NotifyParentProperty(true)]
        public Color ForeColor { get { return foreColor; } set { foreColor = value; } }

        [NotifyParentProperty(true)]
        public bool Bold { get { return bold; } set { bold = value; } }

        [NotifyParentProperty(true)]
        public bool Italic { get { return italic; } set { italic = value; } }

        [NotifyParentProperty(true)]
        public bool Underline { get { return underline; } set { underline = value; } }
    }
}
