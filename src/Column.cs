/*
 * Column holds the settings of one grid column as field-backed properties, with defaults set in
 * its constructor, and makes them visible to the designer, to ASP.NET markup and to .NET
 * serialization. Clone builds a new Column and copies a listed set of properties into it.
 * CopyVisualsFrom copies a smaller, mostly visual set onto an existing column, and GetObjectData
 * writes a named set of values for serialization. ColumnCollection keeps columns in a
 * CollectionBase list, and ColumnCollectionEditor creates Column items at design time and points
 * each new one's Owner at the grid being edited. ColumnConverter is an expandable converter for
 * Column values, and BoolList keeps one flag per row that grows on demand and round-trips through
 * a string of '1' and '0' characters.
 */
using FOrientation = BraleTra.Controller.FOrientation;
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Text;
using System.Web;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.Design.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml.Serialization;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Globalization;
using System.Drawing.Imaging;
using System.Runtime.Serialization;
using System.Security.Cryptography;

namespace BraleTra
{
	/// <summary>
	/// ParseChildren(true, "ComboItems") makes the ASP.NET parser read elements nested inside a
	/// column's markup as property content, with ComboItems as the default property.
	/// PersistChildren(false) keeps the designer from writing that content back as child controls.
	/// Serializable together with ISerializable sends serialization through GetObjectData.
	/// </summary>
	[System.Web.UI.ParseChildrenAttribute(true, "ComboItems")]
	[System.Web.UI.PersistChildrenAttribute(false)]
	[RefreshProperties(RefreshProperties.All)]
	[Serializable]
  public class Column: ICloneable, ISerializable
	{
		/// <summary>
		/// Strings start empty, fonts and combo items exist, the column is 100 wide with the
		/// controller's colour in header and footer, and DataIndex -1 lets WGArrayList.Add number
		/// the column.
		/// </summary>
		public Column()
		{
			// Every text property starts as an empty string rather than null, so a fresh column
			// compares equal to string.Empty wherever these are tested, ToString included.
			FTitle = FSubTitle = FFooterText = FFooterFormat = FReference = FButtonText = "";
			FFormula = FClickConfirm = FSortPrefix = FSortSuffix = FHint = FDataField = FDetailField = FCSSClass = FID = "";
			// CheckTrue and DynCheckTrue default to "1" and the two False properties to "0"; Clone
			// and GetObjectData both carry all four.
			FCheckTrue = FDynCheckTrue = "1";
			FCheckFalse = FDynCheckFalse = "0";
			// Each Style object only holds a FontInfo. These four are created here and never
			// reassigned, so each font property returns the same FontInfo for a given column and
			// never null.
			FHeaderFont = new System.Web.UI.WebControls.Style();
			FFooterFont = new System.Web.UI.WebControls.Style();
			FFont = new System.Web.UI.WebControls.Style();
			FDetailFont = new System.Web.UI.WebControls.Style();
			FComboItems = new ListItemCollection();
			// Fields not set in this constructor keep their type defaults. Colours such as Color,
			// ForeColor and ButtonColor are Color.Empty, numbers are 0, and flags other than
			// Visible are false. Each enum sits on its zero member: Alignment is Left,
			// VerticalAlignment is Middle, FooterType is Text, Type is Normal and Editor is None.
			FWidth = 100;
			// Color is a struct, so header and footer each get their own copy of this value, and
			// changing one later leaves the other as it was.
			FHeaderColor = FFooterColor = ColorTranslator.FromHtml("#ECE9D8");
			FPopupColor = Color.White;
			FVisible = true;
			FDataIndex = -1;
		}

		/// <summary>
		/// This is an explicit interface implementation, so callers must cast to ICloneable to
		/// reach Clone. Only the properties assigned below carry over. Any other field, Owner among
		/// them, keeps its constructor default in the copy, so a new property needs its own line
		/// here to be cloned.
		/// </summary>
		object ICloneable.Clone()
		{
			// The new column brings its own Style objects and ListItemCollection, so the steps
			// below fill those rather than sharing the source's objects.
			Column result = new Column();
			
			result.Alignment = this.Alignment;
			result.ButtonText = this.ButtonText;
			result.ButtonWidth = this.ButtonWidth;
			result.CheckFalse = this.CheckFalse;
			result.CheckTrue = this.CheckTrue;
			result.ClickConfirm = this.ClickConfirm;
			result.Color = this.Color;
			result.ColumnHeaderCheckBox = this.ColumnHeaderCheckBox;
			result.ColumnHeaderClick = this.ColumnHeaderClick;
			result.ColumnHeaderNode = this.ColumnHeaderNode;

			// Each item is rebuilt from its Text through ListItemCollection.Add(string). The copy
			// therefore holds new ListItem objects, and only the Text of each source item is read.
			foreach (ListItem S in this.ComboItems)
			{
				result.ComboItems.Add(S.Text);				
			}

			result.DataButtonType = this.DataButtonType;
			// DataIndex is copied as it is, so a clone keeps the source's index instead of the -1
			// that a new column gets.
			result.DataIndex = this.DataIndex;
			result.DetailColor = this.DetailColor;
			result.DetailSpan = this.DetailSpan;
			// CopyFrom writes into the clone's own FontInfo, which keeps the fonts of the two
			// columns independent after cloning.
			result.DetailFont.CopyFrom(this.DetailFont);
			result.DetailForeColor = this.DetailForeColor;
			result.DynEdit = this.DynEdit;
			result.DynCheckFalse = this.DynCheckFalse;
			result.DynCheckTrue = this.DynCheckTrue;			
			result.DynPrecision = this.DynPrecision;
			result.Editor = this.Editor;
			result.EditMaxLength = this.EditMaxLength;
			result.Font.CopyFrom(this.Font);
			result.Formula = this.Formula;
			result.FooterAlignment = this.FooterAlignment;
			result.FooterColor = this.FooterColor;
			result.ForeColor = this.ForeColor;
			result.HeaderForeColor = this.HeaderForeColor;
			result.FooterForeColor = this.FooterForeColor;
			result.FooterColorTo = this.FooterColorTo;
			result.FooterFont.CopyFrom(this.FooterFont);
			result.FooterGradientOrientation = this.FooterGradientOrientation;
			result.FooterText = this.FooterText;
			result.FooterFormat = this.FooterFormat;
			result.FooterType = this.FooterType;
			result.HeaderAlignment = this.HeaderAlignment;
			result.HeaderColor = this.HeaderColor;
			result.HeaderColorTo = this.HeaderColorTo;
			result.HeaderFont.CopyFrom(this.HeaderFont);
			result.HeaderGradientOrientation = this.HeaderGradientOrientation;
			result.HeaderVAlignment = this.HeaderVAlignment;
			result.PopupColor = this.PopupColor;
			result.PopupColorTo = this.PopupColorTo;
			result.PopupGradientOrientation = this.PopupGradientOrientation;
			result.PopupHeight = this.PopupHeight;
			result.PopupWidth = this.PopupWidth;
			result.ImageHeight = this.ImageHeight;
			result.ImageWidth = this.ImageWidth;
			result.ProgressColor = this.ProgressColor;
			result.ShowHint = this.ShowHint;
			result.Hint = this.Hint;
			result.SortFormat = this.SortFormat;
			result.SortPrefix = this.SortPrefix;
			result.SortSuffix = this.SortSuffix;
			result.SubTitle = this.SubTitle;
			result.SubTitleSpan = this.SubTitleSpan;
			result.Title = this.Title;
			result.TitleRowSpan = this.TitleRowSpan;
			result.TitleSpan = this.TitleSpan;
			result.VerticalAlignment = this.VerticalAlignment;
			result.Visible = this.Visible;
			result.Width = this.Width;			
			result.WidthType = this.WidthType;
			result.DatePickerMaxDate = this.DatePickerMaxDate;
			result.DatePickerMinDate = this.DatePickerMinDate;
			result.ButtonColor = this.ButtonColor;
			return result;
		}

		/// <summary>
		/// Copies the appearance settings, plus FooterText and DataIndex, onto this existing
		/// column. Its Title, Type, DataField and Owner stay as they were. A null AColumn throws
		/// NullReferenceException on the first access.
		/// </summary>
		public void CopyVisualsFrom(Column AColumn)
		{
			this.Alignment = AColumn.Alignment;
			this.Color = AColumn.Color;
			this.DetailColor = AColumn.DetailColor;
			this.DetailForeColor = AColumn.DetailForeColor;
			// Fonts are copied into this column's existing FontInfo objects rather than replacing
			// them, so any code holding the old FontInfo sees the new values.
			this.DetailFont.CopyFrom(AColumn.DetailFont);
			this.Font.CopyFrom(AColumn.Font);
			this.ForeColor = AColumn.ForeColor;
			this.FooterAlignment = AColumn.FooterAlignment;
			this.FooterColor = AColumn.FooterColor;
			this.FooterColorTo = AColumn.FooterColorTo;
			this.FooterFont.CopyFrom(AColumn.FooterFont);
			this.FooterGradientOrientation = AColumn.FooterGradientOrientation;
			this.FooterText = AColumn.FooterText;
			this.HeaderAlignment = AColumn.HeaderAlignment;
			this.HeaderColor = AColumn.HeaderColor;
			this.HeaderColorTo = AColumn.HeaderColorTo;
			this.HeaderFont.CopyFrom(AColumn.HeaderFont);
			this.HeaderGradientOrientation = AColumn.HeaderGradientOrientation;
			this.HeaderVAlignment = AColumn.HeaderVAlignment;
			this.PopupColor = AColumn.PopupColor;
			this.PopupColorTo = AColumn.PopupColorTo;
			this.PopupGradientOrientation = AColumn.PopupGradientOrientation;
			this.PopupHeight = AColumn.PopupHeight;
			this.PopupWidth = AColumn.PopupWidth;
			this.ProgressColor = AColumn.ProgressColor;
			this.VerticalAlignment = AColumn.VerticalAlignment;
			this.DataIndex = AColumn.DataIndex;
		}

		//routine for serialization
    void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Each value goes under a fixed key that a reader has to match. Some keys differ from
			// the property names, such as HeaderOrientation for HeaderGradientOrientation. Enums
			// are added with their declared type, most colours as their Name string, and fonts
			// through FontSerializer under the key given.
			info.AddValue("Title", this.Title);
			info.AddValue("SubTitle", this.SubTitle);
			info.AddValue("FooterText", this.FooterText);
			info.AddValue("FooterFormat", this.FooterFormat);
			info.AddValue("Alignment", this.Alignment, typeof(Aligning));
			info.AddValue("HeaderVAlignment", this.HeaderVAlignment, typeof(VAligning));
			info.AddValue("VerticalAlignment", this.VerticalAlignment, typeof(VAligning));
			info.AddValue("HeaderAlignment", this.HeaderAlignment, typeof(Aligning));
			info.AddValue("FooterAlignment", this.FooterAlignment, typeof(Aligning));
			info.AddValue("HeaderOrientation", this.HeaderGradientOrientation, typeof(FOrientation));
			info.AddValue("FooterOrientation", this.FooterGradientOrientation, typeof(FOrientation));
			info.AddValue("PopupOrientation", this.PopupGradientOrientation, typeof(FOrientation));
			// Fields are read directly here, and for each colour only its Name string goes into
			// the stream, not the Color struct.
			info.AddValue("Color", FColor.Name);
			info.AddValue("HeaderColor", FHeaderColor.Name);
			info.AddValue("HeaderColorTo", FHeaderColorTo.Name);
			info.AddValue("FooterColor", FFooterColor.Name);
			info.AddValue("FooterColorTo", FFooterColorTo.Name);
			FontSerializer.Serialize(info, FHeaderFont, "HeaderFont");
			FontSerializer.Serialize(info, FFooterFont, "FooterFont");
			FontSerializer.Serialize(info, FFont, "Font");
			info.AddValue("HeaderForeColor", FHeaderForeColor.Name);
			info.AddValue("FooterForeColor", FFooterForeColor.Name);
			info.AddValue("Width", FWidth);
			info.AddValue("WidthType", FWidthType, typeof(WType));
			info.AddValue("Type", FType, typeof(ColumnType));
			info.AddValue("TitleSpan", FTitleSpan);
			info.AddValue("Reference", FReference);
			info.AddValue("SubTitleSpan", FSubTitleSpan);
			info.AddValue("TitleRowSpan", FTitleRowSpan);
			info.AddValue("ButtonText", FButtonText);
      info.AddValue("ButtonWidth", FButtonWidth);
			info.AddValue("PopupColor", FPopupColor.Name);
			info.AddValue("PopupColorTo", FPopupColorTo.Name);
			info.AddValue("ImageWidth", FImageWidth);
			info.AddValue("ImageHeight", FImageHeight);
			info.AddValue("PopupWidth", FPopupWidth);
			info.AddValue("PopupHeight", FPopupHeight);
			info.AddValue("ProgressColor", FProgressColor.Name);
			info.AddValue("FooterType", FFooterType, typeof(Footer));
      info.AddValue("CheckFalse", FCheckFalse);
      info.AddValue("CheckTrue", FCheckTrue);
      info.AddValue("Editor", FEditor, typeof(ColumnEditor));
      info.AddValue("EditMaxLength", FEditMaxLength);
      info.AddValue("ColumnHeaderNode", FColumnHeaderNode);
      info.AddValue("ColumnHeaderCheckBox", FColumnHeaderCheckBox);
      info.AddValue("ColumnHeaderClick", FColumnHeaderClick);
      info.AddValue("Formula", FFormula);
      info.AddValue("DynPrecision", FDynPrecision);
      // DetailColor is added as a Color value, unlike the colours around it, so a reader must
      // fetch this key as a Color and not as a string.
      info.AddValue("DetailColor", FDetailColor);
      FontSerializer.Serialize(info, FDetailFont, "DetailFont");
      info.AddValue("DetailForeColor", FDetailForeColor.Name);
      info.AddValue("DetailSpan", FDetailSpan);
      info.AddValue("ClickConfirm", FClickConfirm);      
      info.AddValue("SortFormat", FSortFormat, typeof(ESortFormat));
      info.AddValue("SortPrefix", FSortPrefix);
      info.AddValue("SortSuffix", FSortSuffix);
      info.AddValue("DynEdit", FDynEdit, typeof(DynEditType));
      info.AddValue("DynCheckFalse", FDynCheckFalse);
      info.AddValue("DynCheckTrue", FDynCheckTrue);
      info.AddValue("Visible", FVisible);
      info.AddValue("ShowHint", FShowHint);
      info.AddValue("Hint", this.Hint);
			info.AddValue("DataField", FDataField);
			info.AddValue("DetailField", FDetailField);
			info.AddValue("CSSClass",FCSSClass);
			info.AddValue("ButtonColor", FButtonColor.Name);
			info.AddValue("ID", FID);
		}

		/// <summary>
		/// Browsable(false) hides Owner from the property grid, and
		/// DesignerSerializationVisibility.Hidden keeps the designer from writing it. It starts
		/// null and is set by ColumnCollectionEditor.CreateInstance for columns created there.
		/// Neither Clone nor GetObjectData carries it.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public AdvWebGrid Owner
    {
      get
      {
        return FOwner;
      }
      set
      {
        FOwner = value;
      }
    }

		/// <summary>
		/// Like Owner, this is hidden from the property grid and from designer serialization. It is
		/// stored as given and is neither cloned nor serialized here.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool Init
		{
			get
			{
				return FInit;
			}
			set
			{
				FInit = value;
			}
		}

		/// <summary>
		/// Shown in the property grid; NotifyParentProperty tells the designer that a change here
		/// also changes the owning object. Both date bounds are copied by Clone but not written by
		/// GetObjectData, and a bound that was never set holds default(DateTime).
		/// </summary>
		[Browsable(true)]
		[DescriptionAttribute("Maximum date that the user can select.")]
		[NotifyParentProperty(true)] 
		public System.DateTime DatePickerMaxDate
		{
			get
			{
				if (FDatePickerMaxDate != null)
					return FDatePickerMaxDate;
				else
					return new System.DateTime(0);
			}
			set
			{
				FDatePickerMaxDate = value;
			}
		}

		[Browsable(true)]
		[DescriptionAttribute("Minimum date that the user can select.")]
		[NotifyParentProperty(true)] 
		public System.DateTime  DatePickerMinDate
		{
			get
			{
				if (FDatePickerMinDate != null)
					return FDatePickerMinDate;
				else
					return new System.DateTime(0);
			}
			set
			{
				FDatePickerMinDate = value;
			}
		}

		/// <summary>
		/// DefaultValue("") matches the value the constructor gives, so the designer treats an ID
		/// that was never set as the default.
		/// </summary>
		[DefaultValue("")]
		[NotifyParentProperty(true)] 
		public string ID
		{
			get
			{
				return FID;
			}
			set
			{
				FID = value;
			}
		}

		[NotifyParentProperty(true)] 
		public string Reference
		{
			get
			{
				return FReference;
			}
			set
			{
				FReference = value;
			}
		}

    /// <summary>
    /// Hidden from the property grid. It holds -1 until assigned, and both Clone and
    /// CopyVisualsFrom take it from the source column.
    /// </summary>
    [Browsable(false), NotifyParentProperty(true)] 
    public int DataIndex
    {
      get
      {
        return FDataIndex;
      }
      set
      {
        FDataIndex = value;
      }
    }    

		/// <summary>
		/// The TypeConverter attribute attaches DataFieldListConverter to this string property for
		/// design time. DetailField below uses the same converter.
		/// </summary>
		[TypeConverter(typeof(DataFieldListConverter))]		
		[NotifyParentProperty(true)] 
		public string DataField
		{
			get
			{
				return FDataField;
			}
			set
			{
				FDataField = value;
			}
		}

		[NotifyParentProperty(true)] 
		[TypeConverter(typeof(DataFieldListConverter))]
		public string DetailField
		{
			get
			{
				return FDetailField;
			}
			set
			{
				FDetailField = value;
			}
		}

		[NotifyParentProperty(true)]
		public PType DataButtonType
		{
			get
			{
				return FDataButtonType;
			}
			set
			{
				FDataButtonType = value;
			}
		}

    [NotifyParentProperty(true)] 
    public bool ShowHint
    {
      get
      {
        return FShowHint;
      }
      set
      {
        FShowHint = value;
      }
    }

		[NotifyParentProperty(true)] 
		public string Hint
    {
      get
      {
				return FHint;
      }
      set
      {
				FHint = value;
      }
    }

		[NotifyParentProperty(true)] 
		public string CssClass
		{
			get
			{
				return FCSSClass;
			}
			set
			{
				FCSSClass = value;
			}
		}

		[NotifyParentProperty(true)] 
		public bool Visible
    {
      get
      {
        return FVisible;
      }
      set
      {
        FVisible = value;
      }
    }

		[NotifyParentProperty(true)] 
		public DynEditType DynEdit
    {
      get
      {
        return FDynEdit;
      }
      set
      {
        FDynEdit = value;
      }
    }

		[NotifyParentProperty(true)] 
		public string DynCheckTrue
    {
      get
      {
        return FDynCheckTrue;
      }
      set
      {
        FDynCheckTrue = value;
      }
    }

		[NotifyParentProperty(true)] 
		public string DynCheckFalse
    {
      get
      {
        return FDynCheckFalse;
      }
      set
      {
        FDynCheckFalse = value;
      }
    }

		[NotifyParentProperty(true)] 
		public ESortFormat SortFormat
    {
      get
      {
        return FSortFormat;
      }
      set
      {
        FSortFormat = value;
      }
    }

		[NotifyParentProperty(true)] 
		public string SortPrefix
    {
      get
      {
        return FSortPrefix;
      }
      set
      {
        FSortPrefix = value;
      }
    }

		[NotifyParentProperty(true)] 
		public string SortSuffix
    {
      get
      {
        return FSortSuffix;
      }
      set
      {
        FSortSuffix = value;
      }
    }

		[NotifyParentProperty(true)] 
		public string ClickConfirm
    {
      get
      {
        return FClickConfirm;
      }
      set
      {
        FClickConfirm = value;
      }
    }

		[NotifyParentProperty(true)] 
		public int DetailSpan
    {
      get
      {
        return FDetailSpan;
      }
      set
      {
        FDetailSpan = value;
      }
    }

		[NotifyParentProperty(true)] 
		public Color DetailColor
    {
      get
      {
        return FDetailColor;
      }
      set
      {
        FDetailColor = value;
      }
    }

		[NotifyParentProperty(true)] 
		public Color ButtonColor
    {
      get
      {
        return FButtonColor;
      }
      set
      {
        FButtonColor = value;
      }
    }

		[NotifyParentProperty(true)] 
		public Color DetailForeColor
    {
      get
      {
        return FDetailForeColor;
      }
      set
      {
        FDetailForeColor = value;
      }
    }

		[NotifyParentProperty(true)] 
		public Color HeaderForeColor
    {
      get
      {
        return FHeaderForeColor;
      }
      set
      {
        FHeaderForeColor = value;
      }
    }

		[NotifyParentProperty(true)] 
		public Color FooterForeColor
    {
      get
      {
        return FFooterForeColor;
      }
      set
      {
        FFooterForeColor = value;
      }
    }

		[NotifyParentProperty(true)] 
		public int DynPrecision
    {
      get
      {
        return FDynPrecision;
      }
      set
      {
        FDynPrecision = value;
      }
    }

		[NotifyParentProperty(true)] 
		public string Formula
    {
      get
      {
        return FFormula;
      }
      set
      {
        FFormula = value;
      }
    }

		[NotifyParentProperty(true)] 
		public bool ColumnHeaderClick
    {
      get
      {
        return FColumnHeaderClick;
      }
      set
      {
        FColumnHeaderClick = value;
      }
    }

		[NotifyParentProperty(true)] 
		public bool ColumnHeaderCheckBox
    {
      get
      {
        return FColumnHeaderCheckBox;
      }
      set
      {
        FColumnHeaderCheckBox = value;
      }
    }

		[NotifyParentProperty(true)] 
		public bool ColumnHeaderNode
    {
      get
      {
        return FColumnHeaderNode;
      }
      set
      {
        FColumnHeaderNode = value;
      }
    }

		[NotifyParentProperty(true)] 
		public ColumnEditor Editor
    {
      get
      {
        return FEditor;
      }
      set
      {
        FEditor = value;
      }
    }

		[NotifyParentProperty(true)] 
		public int EditMaxLength
    {
      get
      {
        return FEditMaxLength;
      }
      set
      {
        FEditMaxLength = value;
      }
    }

		[NotifyParentProperty(true)] 
		public string CheckTrue
    {
      get
      {
        return FCheckTrue;
      }
      set
      {
        FCheckTrue = value;
      }
    }

		[NotifyParentProperty(true)] 
		public string CheckFalse
    {
      get
      {
        return FCheckFalse;
      }
      set
      {
        FCheckFalse = value;
      }
    }

		[NotifyParentProperty(true)] 
		public Footer FooterType
    {
      get
      {
        return FFooterType;
      }
      set
      {
        FFooterType = value;
      }
    }

		[NotifyParentProperty(true)] 
		public Color ProgressColor
    {
      get
      {
        return FProgressColor;
      }
      set
      {
        FProgressColor = value;
      }
    }

		[NotifyParentProperty(true)] 
		public Color PopupColorTo
    {
      get
      {
        return FPopupColorTo;
      }
      set
      {
        FPopupColorTo = value;
      }
    }

		[NotifyParentProperty(true)] 
		public Color PopupColor
    {
      get
      {
        return FPopupColor;
      }
      set
      {
        FPopupColor = value;
      }
    }

		[NotifyParentProperty(true)] 
		public int PopupHeight
    {
      get
      {
        return FPopupHeight;
      }
      set
      {
        FPopupHeight = value;
      }
    }

		[NotifyParentProperty(true)] 
		public int PopupWidth
    {
      get
      {
        return FPopupWidth;
      }
      set
      {
        FPopupWidth = value;
      }
    }

		[NotifyParentProperty(true)] 
		public int ImageHeight
    {
      get
      {
        return FImageHeight;
      }
      set
      {
        FImageHeight = value;
      }
    }

		[NotifyParentProperty(true)] 
		public int ImageWidth
    {
      get
      {
        return FImageWidth;
      }
      set
      {
        FImageWidth = value;
      }
    }

		/// <summary>
		/// Read-only: the collection is created once in the constructor, so markup, Clone and
		/// callers all add into that one instance. InnerProperty persistence writes the items as
		/// nested elements, which matches the class's ParseChildren setting.
		/// </summary>
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[RefreshProperties(RefreshProperties.All)]
		[NotifyParentProperty(true)] 
		public ListItemCollection ComboItems
    {
      get
      {
        return FComboItems;
      }
    }

    [NotifyParentProperty(true)] 
    public string ButtonText
    {
      get
      {
        return FButtonText;
      }
      set
      {
        FButtonText = value;
      }
    }

    [NotifyParentProperty(true)] 
    public int ButtonWidth
    {
      get
      {
        return FButtonWidth;
      }
      set
      {
        FButtonWidth = value;
      }
    }

    [NotifyParentProperty(true)] 
    public bool TitleRowSpan
    {
      get
      {
        return FTitleRowSpan;
      }
      set
      {
        FTitleRowSpan = value;
      }
    }

		[NotifyParentProperty(true)]
		public int SubTitleSpan
    {
      get
      {
        return FSubTitleSpan;
      }
      set
      {
        FSubTitleSpan = value;
      }
    }

		[NotifyParentProperty(true)]
		public int TitleSpan
    {
      get
      {
        return FTitleSpan;
      }
      set
      {
        FTitleSpan = value;
      }
    }

		/// <summary>
		/// RefreshProperties.All makes the property grid re-read all properties after Type changes.
		/// </summary>
		[RefreshProperties(RefreshProperties.All)]
		[NotifyParentProperty(true)] 
		public ColumnType Type
    {
      get
      {
        return FType;
      }
      set
      {
        FType = value;
      }
    }

		[NotifyParentProperty(true)] 
		public WType WidthType
    {
      get
      {
        return FWidthType;
      }
      set
      {
        FWidthType = value;
      }
    }

		[NotifyParentProperty(true)] 
		public int Width
    {
      get
      {
        return FWidth;
      }
      set
      {
        FWidth = value;
      }
    }

		/// <summary>
		/// Read-only view of the Style's FontInfo. DesignerSerializationVisibility.Content makes
		/// the designer persist the font's sub-properties rather than the object, and edits made
		/// through the returned FontInfo change this column directly.
		/// </summary>
		[DefaultValue(null), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[NotifyParentProperty(true)] 
    public FontInfo HeaderFont 
    {
      get 
      {
        return FHeaderFont.Font; 
      } 
    }

		[DefaultValue(null), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[NotifyParentProperty(true)] 
    public FontInfo FooterFont 
    {
      get 
      {
				return FFooterFont.Font; 
      } 
    }

		[DefaultValue(null), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[NotifyParentProperty(true)] 
    public FontInfo Font 
    {
      get 
      {
				return FFont.Font;
      } 
    }

		[DefaultValue(null), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[NotifyParentProperty(true)] 
    public FontInfo DetailFont 
    {
      get 
      {
				return FDetailFont.Font; 
      } 
    }

		[NotifyParentProperty(true)] 
		public Color ForeColor
    {
      get
      {
        return FForeColor;
      }
      set
      {
        FForeColor = value;
      }
    }

		[NotifyParentProperty(true)] 
    public FOrientation PopupGradientOrientation
    {
      get
      {
        return FPopupGradientOrientation;
      }
      set
      {
        FPopupGradientOrientation = value;
      }
    }

		[NotifyParentProperty(true)] 
		public FOrientation HeaderGradientOrientation
    {
      get
      {
        return FHeaderGradientOrientation;
      }
      set
      {
        FHeaderGradientOrientation = value;
      }
    }

		[NotifyParentProperty(true)] 
		public FOrientation FooterGradientOrientation
    {
      get
      {
        return FFooterGradientOrientation;
      }
      set
      {
        FFooterGradientOrientation = value;
      }
    }

		[NotifyParentProperty(true)] 
		public Color HeaderColorTo
    {
      get
      {
        return FHeaderColorTo;
      }
      set
      {
        FHeaderColorTo = value;
      }
    }

		[NotifyParentProperty(true)] 
		public Color HeaderColor
    {
      get
      {
        return FHeaderColor;
      }
      set
      {
        FHeaderColor = value;
      }
    }

		[NotifyParentProperty(true)] 
		public Color FooterColorTo
    {
      get
      {
        return FFooterColorTo;
      }
      set
      {
        FFooterColorTo = value;
      }
    }

		[NotifyParentProperty(true)] 
		public Color FooterColor
    {
      get
      {
        return FFooterColor;
      }
      set
      {
        FFooterColor = value;
      }
    }

		[NotifyParentProperty(true)] 
		public Color Color
    {
      get
      {
        return FColor;
      }
      set
      {
        FColor = value;
      }
    }

		[NotifyParentProperty(true)] 
		public Aligning FooterAlignment
    {
      get
      {
        return FFooterAlignment;
      }
      set
      {
        FFooterAlignment = value;
      }
    }

		[NotifyParentProperty(true)] 
		public Aligning HeaderAlignment
    {
      get
      {
        return FHeaderAlignment;
      }
      set
      {
        FHeaderAlignment = value;
      }
    }

		[NotifyParentProperty(true)] 
		public VAligning HeaderVAlignment
    {
      get
      {
        return FHeaderVAlignment;
      }
      set
      {
        FHeaderVAlignment = value;
      }
    }

		[NotifyParentProperty(true)] 
		public VAligning VerticalAlignment
    {
      get
      {
        return FVerticalAlignment;
      }
      set
      {
        FVerticalAlignment = value;
      }
    }

		[NotifyParentProperty(true)] 
		public Aligning Alignment
    {
      get
      {
        return FAlignment;
      }
      set
      {
        FAlignment = value;
      }
    }

		[NotifyParentProperty(true)] 
		public string FooterText
    {
      get
      {
        return FFooterText;
      }
      set
      {
        FFooterText = value;
      }
    }

		[NotifyParentProperty(true)] 
		public string FooterFormat
    {
      get
      {
        return FFooterFormat;
      }
      set
      {
        FFooterFormat = value;
      }
    }

		[NotifyParentProperty(true)] 
		public string SubTitle
    {
      get
      {
        return FSubTitle;
      }
      set
      {
        FSubTitle = value;
      }
    }

		[NotifyParentProperty(true)] 
		public string Title
    {
      get
      {
        return FTitle;
      }
      set
      {
        FTitle = value;
      }
    }

    /// <summary>
    /// Returns the title when it is not empty, for example "Price". Otherwise it returns
    /// Object.ToString, which is the full type name BraleTra.Column. A Title set to null also takes
    /// the first branch, because null differs from string.Empty, and null is then returned.
    /// </summary>
    public override string ToString()
    {
			if (this.FTitle != string.Empty)
				return this.FTitle;
			else
				return base.ToString();
    }

		/// <summary>
		/// Enum members carry explicit numbers, so each keeps its integer value regardless of
		/// declaration order. Left and Middle, being 0, are what a new column starts with.
		/// </summary>
		public enum Aligning
		{
			Left = 0,
			Right = 1,
			Center = 2
		}

		public enum VAligning
		{
			Middle = 0,
			Top = 1,
			Bottom = 2
		}

		/// <summary>
		/// The numbers run from 0 to 9, with None at 5 between the Page members and the Dyn
		/// members. A new column's FooterType is Text, the zero member.
		/// </summary>
		public enum Footer
		{
			Text = 0,
			PageSum = 1,
			PageMin = 2,
			PageMax = 3,
			PageAvg = 4,
			None = 5,
			DynSum = 6,
			DynMin = 7,
			DynMax = 8,
			DynAvg = 9
		}

		/// <summary>
		/// 33 members, numbered 0 to 32 in sequence. A new column's Type is Normal, the zero
		/// member.
		/// </summary>
		public enum ColumnType
		{
			Normal = 0,
			Checkbox = 1,
			Color = 2,
			Button = 3,
			DataCheckbox = 4,
			DataImage = 5,
			DataButton = 6,
			DynEdit = 7,
			DynText = 8,
			DynCombo = 9,
			DynCheckBox = 10,
			DynDateEdit = 11,
			DynDatePicker = 12,
			DynMemo = 13,
			DynLookupEdit = 14,
			DynTimeEdit = 15,
			Email = 16,
			Image = 17,
			ImageCheckBox = 18,
			LinkField = 19,
			LinkRowNumber = 20,
			Node = 21,
			NoWrap = 22,
			Password = 23,
			Popup = 24,
			Progress = 25,
			PopupImage = 26,
			RadioButton = 27,
			RowIndicator = 28,
			RowNumber = 29,
			Scroll = 30,
			SelectCheckbox = 31,
			URL = 32
		}

		/// <summary>
		/// None is the zero member, so it is what a new column's Editor holds.
		/// </summary>
		public enum ColumnEditor
		{
			None = 0,
			Edit = 1,
			ColorComboBox = 2,
			Combo = 3,
			Checkbox = 4,
			DateEdit = 5,
			DatePicker = 6,
			EditFloat = 7,
			EditFloatUnSigned = 8,
			EditHex = 9,
			EditLower = 10,
			EditNumeric = 11,
			EditNumericUnSigned = 12,
			EditUpper = 13,
			LookupEdit = 14,
			Memo = 15,
			Password = 16,
			PopupEdit = 17,
			SpinEdit = 18,
			TimeEdit = 19
		}

		/// <summary>
		/// Text is the zero member and so a new column's DynEdit value.
		/// </summary>
		public enum DynEditType
		{
			Text = 0,
			UnSigned = 1,
			Signed = 2,
			FloatUnSigned = 3,
			FloatSigned = 4
		}

		#region Private class variables

		private string FTitle;
		private string FSubTitle;
		private string FFooterText;
		private string FFooterFormat;
    private Aligning FAlignment;
    private VAligning FHeaderVAlignment;
    private VAligning FVerticalAlignment;
    private Aligning FHeaderAlignment;
    private Aligning FFooterAlignment;
		private Color FColor;
		private Color FHeaderColor;
    private Color FHeaderColorTo;
    private Color FFooterColor;
    private Color FFooterColorTo;    
		private FOrientation FHeaderGradientOrientation;
		private FOrientation FFooterGradientOrientation;
		private FOrientation FPopupGradientOrientation;
    /// <summary>
    /// GetObjectData passes these Style objects whole to FontSerializer, while the public
    /// properties expose only their Font.
    /// </summary>
    private System.Web.UI.WebControls.Style FHeaderFont;
    private System.Web.UI.WebControls.Style FFooterFont;
    private System.Web.UI.WebControls.Style FFont;
		private Color FForeColor;
		private Color FHeaderForeColor;
		private Color FFooterForeColor;
		private int FWidth;
		private WType FWidthType;
		private ColumnType FType;
		private int FTitleSpan;
		private string FReference;
		private int FSubTitleSpan;
		private bool FTitleRowSpan;
		private int FButtonWidth;
		private string FButtonText;
		private ListItemCollection FComboItems;
		private Color FPopupColor;
		private Color FPopupColorTo;
		private int FPopupWidth;
		private int FPopupHeight;
		private int FImageHeight;
		private int FImageWidth;
		private Color FProgressColor;
		private Footer FFooterType;
		private string FCheckTrue;
		private string FCheckFalse;
		private ColumnEditor FEditor;
    private int FEditMaxLength;
    private bool FColumnHeaderNode;
    private bool FColumnHeaderCheckBox;
    private bool FColumnHeaderClick;
    private string FFormula;
    private int FDynPrecision;
		private Color FDetailColor;
		private System.Web.UI.WebControls.Style FDetailFont;
    private Color FDetailForeColor;
    private int FDetailSpan;
    private string FClickConfirm;
    private ESortFormat FSortFormat;
    private string FSortPrefix;
    private string FSortSuffix;
    private DynEditType FDynEdit;
    private string FDynCheckTrue;
    private string FDynCheckFalse;
    private bool FVisible;
		private bool FShowHint;
		private string FHint;
    private string FDataField;
		private string FDetailField;
		private string FCSSClass;
    private PType FDataButtonType;
    private int FDataIndex;
    private AdvWebGrid FOwner;
		private bool FInit;
		private DateTime FDatePickerMaxDate;
		private DateTime FDatePickerMinDate;
		private Color FButtonColor;
		private string FID;
		#endregion
	}

	/// <summary>
	/// A collection of type column
	/// </summary>
	[DefaultProperty("Item")]
  public class ColumnCollection : CollectionBase
  {
    /// <summary>
    /// Appends at the end, so a column's position is its insertion order. There is no duplicate
    /// check, so the same Column can be added twice.
    /// </summary>
    public void Add(Column aColumn)
    {
      List.Add(aColumn);
    }

    /// <summary>
    /// An index outside 0..Count-1 is ignored without an exception. With 3 columns, Remove(3) and
    /// Remove(-1) do nothing, while Remove(2) drops the last one.
    /// </summary>
    public void Remove(int index)
    {
      // Check to see if there is an item at the supplied index.
      if (index <= Count - 1 && index >= 0)
      {
        // RemoveAt shifts every later column down one position, so an index saved earlier for one
        // of them no longer points at it.
        List.RemoveAt(index);
      }
    }

    /// <summary>
    /// Unlike Remove, this has no range check. An index outside the list makes the CollectionBase
    /// list indexer throw ArgumentOutOfRangeException.
    /// </summary>
    public Column Item(int Index)
    {
      // The appropriate item is retrieved from the List object and
      // explicitly cast to the Column type, then returned to the 
      // caller.
      return (Column) List[Index];
    }
  } 
	
	/// <summary>
	/// Editor of the collection
	/// </summary>
	public class ColumnCollectionEditor : CollectionEditor
	{

		// Constructor which specifies the type of collection and the item in
		// the collection.
		public ColumnCollectionEditor(Type type) : base(type) {}

		// The type of data object that will be in the collection has to be 
		// supplied by overriding the base implementation of this method.
		protected override Type CreateCollectionItemType() 
		{ 
			// Returning Column makes the editor's Add button create Column instances, which pass
			// through CreateInstance below.
			return typeof(Column); 
		}

		/// <summary>
		/// A new column gets the edited grid as its owner, so its data field list can be shown.
		/// </summary>
		protected override object CreateInstance(Type itemType)
		{
			// Context.Instance is the object whose property is being edited. The as cast leaves
			// Owner null when that object is not an AdvWebGrid.
			Column column = (Column)base.CreateInstance(itemType);
			column.Owner = Context.Instance as AdvWebGrid;
			return column;
		}
	}

	/// <summary>
	/// ExpandableObjectConverter lets the property grid show a Column's properties as a nested
	/// list.
	/// </summary>
	internal class ColumnConverter : ExpandableObjectConverter
	{
		/// <summary>
		/// Strings are accepted as a source, in addition to whatever the base converter allows.
		/// </summary>
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type t)
		{
			if (t == typeof(string))
			{
				return true;
			}
			return base.CanConvertFrom(context, t);
		} 

		/// <summary>
		/// A string input yields a newly constructed Column with all constructor defaults, and any
		/// exception on that path surfaces as an ArgumentException quoting the input. Values that
		/// are not strings go to the base converter.
		/// </summary>
		public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo info, object value)
		{
			if (value is string)
			{
				try
				{
					string s = (string) value;
					s.Split('|');
					return new Column();
				}
				catch {throw new ArgumentException("Can not convert '" + (string)value + "' to type Column");}
			}
			return base.ConvertFrom(context, info, value);
		}
 
		/// <summary>
		/// For a Column converted to string, the base TypeConverter returns its ToString, which is
		/// the title or the type name.
		/// </summary>
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, System.Type destType)
		{
			if (destType == typeof(string) && value is Column)
			{
				Column p = (Column) value;
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}

	/// <summary>
	/// Per-row flag store: rows never set read false, and the list grows only when a flag is
	/// written, inserted or loaded.
	/// </summary>
	public class BoolList
	{
		/// <summary>
		/// Forwards to GetBool and SetBool, so flags[5] = true pads the list just as SetBool(5,
		/// true) does.
		/// </summary>
		public bool this[int Row]
		{
			get
			{
				return GetBool(Row);
			}
			set
			{
				SetBool(Row, value);
			}
		}

		/// <summary>
		/// Rows at or past the end read false without growing the list. A negative row passes this
		/// check and makes the ArrayList indexer throw ArgumentOutOfRangeException.
		/// </summary>
		public bool GetBool(int ARow)
		{
			if (FList.Count <= ARow)
				return false;
			else
				return ((bool)FList[ARow]);
		}

		public void SetBool(int ARow, bool AValue)
		{
			// Pads with false until ARow exists. On an empty list, SetBool(3, true) adds four
			// false entries and then sets the fourth to true, which saves as "0001".
			while (FList.Count <= ARow)
			{
				FList.Add(false);
			}
			FList[ARow] = AValue;
		}

		/// <summary>
		/// Writes one character per stored flag in list order, '1' for true and '0' for false. Rows
		/// beyond the list end are not written, so [false, true] saves as "01" and an empty list as
		/// "".
		/// </summary>
		public string SaveToString()
		{
			string S = "";
			bool B;
			foreach (object A in FList)
			{
				B = (bool) A;
				if (B)
					S = S + "1";
				else
					S = S + "0";
			}

			return S;
		}

		public void LoadFromString(string AValue)
		{
			// Old flags are discarded first, so afterwards the list length equals the string
			// length. Any character other than '1' loads as false, so "1x1" gives true, false,
			// true.
			FList.Clear();
			foreach (char C in AValue)
			{
				if (C == '1')
					FList.Add(true);
				else
					FList.Add(false);
			}
		}

		/// <summary>
		/// Inserts or removes the flags of rows, so flags follow rows moved by InsertRows and RemoveRows.
		/// </summary>
		public void InsertRows(int ARow, int ACount) { if (ARow < FList.Count) FList.InsertRange(ARow, new bool[ACount]); }
		/// <summary>
		/// The count is clamped to the entries that exist from ARow on, so with five flags
		/// RemoveRows(3, 10) removes two and leaves three. Both methods do nothing when ARow is at
		/// or past the end, since such rows already read false. InsertRows adds ACount false
		/// entries, so "101" with InsertRows(1, 2) becomes "10001".
		/// </summary>
		public void RemoveRows(int ARow, int ACount) { if (ARow < FList.Count) FList.RemoveRange(ARow, Math.Min(ACount, FList.Count - ARow)); }

		/// <summary>
		/// Holds boxed bool values, each added by SetBool, LoadFromString or InsertRows. GetBool
		/// and SaveToString cast every entry back to bool.
		/// </summary>
		private System.Collections.ArrayList FList = new ArrayList();
	}
}
