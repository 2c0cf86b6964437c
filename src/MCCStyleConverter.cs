 /*
  * Describes how one column of the multi-column combo box is shown: cell alignment, title
  * alignment, fore and back colours, name and visibility. Each value sits in a plain field that
  * its setter assigns without checks. NotifyParentProperty makes a designer edit mark the owning
  * property as changed. ColumnsCollection assigns each style's Owner, and Clone produces an
  * independent copy that still points at the same owner.
  */
 using System;
using System.Drawing;
using System.Web.UI.WebControls;
using System.ComponentModel;

namespace BraleTra
{
	/// <summary>
	/// As an ExpandableObjectConverter it lets a property grid expand a ColumnStyles value into its
	/// individual properties, and the base class performs the conversions.
	/// </summary>
	public class ColumnStylesConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, 
						System.Globalization.CultureInfo culture, 
						object value,
						Type destType)
		{
			if (destType == typeof(string) && value is ColumnStyles)
			{
				ColumnStyles mccStyle = (ColumnStyles)value;
			}
			return base.ConvertTo (context, culture, value, destType);
		}

	}

	[TypeConverter(typeof(ColumnStylesConverter))]
	public class ColumnStyles : ICloneable
	{
		#region Private Memebrs

		private MultiColumnComboBox _owner;
		private TextAlignment _alignment = TextAlignment.Left;
		/// <summary>
		/// Color.Empty means no colour is set, and WebColorConverter turns the empty-string
		/// DefaultValue into this same value, so an unset colour counts as the default.
		/// </summary>
		private Color _backColor = Color.Empty;
		private Color _foreColor = Color.Empty;
		private string _name = String.Empty;
		private TextAlignment _titleAlignment = TextAlignment.Left;
		private bool _visible = true;

		#endregion

		#region Cunstructors

		public ColumnStyles()
			: base()
		{ /* Empty */ }

		#endregion

		#region Public Properties

		[NotifyParentProperty(true), DefaultValue("Left")]
		public TextAlignment Alignment
		{
			get { return _alignment; }
			set { _alignment = value; }
		}

		[NotifyParentProperty(true), DefaultValue(("")), TypeConverter(typeof(System.Web.UI.WebControls.WebColorConverter))]
		public Color ForeColor
		{
			get { return _foreColor; }
			set { _foreColor = value; }
		}

		[NotifyParentProperty(true), DefaultValue(("")), TypeConverter(typeof(System.Web.UI.WebControls.WebColorConverter))]
		public Color BackColor
		{
			get { return _backColor; }
			set { _backColor = value; }
		}

		/// <summary>
		/// Gets or sets the column name for each column item.
		/// </summary>
		[NotifyParentProperty(true), DefaultValue("")]
		[Description("The name of the Row.")]
		public String Name
		{
			get { return _name; }
			set { _name = value; }
		}

		/// <summary>
		/// Clone uses this to carry the owner over, while the parameterless constructor leaves the
		/// owner null.
		/// </summary>
		public ColumnStyles(MultiColumnComboBox owner)
			: base()
		{
			_owner = owner;
		}

		/// <summary>
		/// Hidden from the property grid and from designer serialization, since ColumnsCollection
		/// reassigns it on every item whenever the collection's own owner changes.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public MultiColumnComboBox Owner
		{
			get { return _owner; }
			set { _owner = value; }
		}

		[NotifyParentProperty(true), DefaultValue("Left")]
		public TextAlignment TitleAlignment
		{
			get { return _titleAlignment; }
			set { _titleAlignment = value; }
		}

		/// <summary>
		/// Indicates whether the column is visible.
		/// </summary>
		[NotifyParentProperty(true), DefaultValue("true")]
		public bool Visible
		{
			get { return _visible; }
			set { _visible = value; }
		}

		#endregion

		#region ICloneable Implementation

		/// <summary>
		/// The clone keeps the owner and copies alignment, colours, name and visibility.
		/// </summary>
		public Object Clone()
		{
			// Passing Owner shares one combo box reference between original and clone, while the
			// enum, Color, string and bool fields copied below leave the two styles independent
			// afterwards.
			ColumnStyles clone = new ColumnStyles(Owner);
			clone._alignment = _alignment;
			clone._backColor = _backColor;
			clone._foreColor = _foreColor;
			clone._name = _name;
			clone._titleAlignment = _titleAlignment;
			clone._visible = _visible;
			return clone;
		}
		#endregion
	}
}
