/*
 * Holds the settings for a paging controller and for grid borders, colour bands and a row header,
 * with each default set in a field initializer. Each class implements ISerializable by writing its
 * fields under fixed string keys and reading the same keys back in a protected constructor. Enums
 * are carried as their integer values and colours as their Name strings. Each class also
 * round-trips through its declared TypeConverter: SaveToString produces an invariant string, and
 * LoadFromString parses one into a temporary instance and copies its values onto the current
 * object. Controller and RowHeader each own a nested Borders instance.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Design;
using System.Resources;
using System.Runtime.Serialization;
using System.Web.UI;
using System.Web.UI.WebControls;

		
namespace BraleTra
{	
	/// <summary>
	/// ParseChildren(true, "RowCountValues") makes the page parser treat markup nested inside the
	/// tag as property values, and sends untagged inner items to RowCountValues.
	/// PersistChildren(false) keeps the designer from writing them back as child controls.
	/// </summary>
	[ParseChildren(true, "RowCountValues"), TypeConverter(typeof(ControllerConverter)), PersistChildren(false)]
	[Serializable] public class Controller: ISerializable 
	{
		// Methods

		public Controller()
		{
		} 

		/// <summary>
		/// Every key read here must match a key written in GetObjectData, and a missing required
		/// key makes the Get call throw SerializationException. Enums come back as Int32 and are
		/// cast, so reordering the members of PType, Pagers, ControlPos, ControlAl, FOrientation or
		/// FIndicatorType would change what saved data means. For example, a stored 2 for Pagers is
		/// Pagelist.
		/// </summary>
		protected Controller(SerializationInfo info, StreamingContext context) 
		{
			_FirstText = info.GetString("First");
			_LastText = info.GetString("Last");
			_NextText = info.GetString("Next");
			_PrevText = info.GetString("Prev");
			// The cast accepts any integer, including one that matches no enum member; nothing
			// here checks the range.
			_Type = (PType)info.GetInt32("PagerType");
			_Pager = (Pagers)info.GetInt32("Pagers");
			_Position = (ControlPos)info.GetInt32("ControlPos");
			_Alignment = (ControlAl)info.GetInt32("ControlAl");
			_Orientation = (FOrientation)info.GetInt32("ControlOr");
			// Colours were written as Color.Name strings, and ColorSerializer reads them back
			// under the same key.
			_BackColor = ColorSerializer.Deserialize(info, "ControlColor");
			_BackColorTo = ColorSerializer.Deserialize(info, "ControlColorTo");
			_ImgFirst = info.GetString("ImgFirst");
			_ImgLast = info.GetString("ImgLast");
			_ImgNext = info.GetString("ImgNext");
			_ImgPrev = info.GetString("ImgPrev");
			_Height = info.GetInt32("Height");
			_Caption = info.GetString("Caption");
			_IndicatorType = (FIndicatorType)info.GetInt32("IndicatorType");
			_IndicatorFormat = info.GetString("IndicatorFormat");
			_MaxPages = info.GetInt32("MaxPages");
			_rowCountSelect = info.GetBoolean("RowCountSelect");
			_keyboardEnabled = info.GetBoolean("KeyboardEnabled");
			// The hint entries are optional so that data without them still loads. All four are
			// read together because GetObjectData writes all four together. When they are absent,
			// the fields keep their empty-string defaults.
			if (SerializationEntries.Has(info, "HintFirst"))
			{
				_HintFirst = info.GetString("HintFirst");
				_HintLast = info.GetString("HintLast");
				_HintNext = info.GetString("HintNext");
				_HintPrev = info.GetString("HintPrev");
			}
			// Field initializers run before this constructor body, so without a Borders entry the
			// field keeps its fresh default Borders.
			if (SerializationEntries.Has(info, "Borders"))
				_borders = (Borders)info.GetValue("Borders", typeof(Borders));
		}		


		/// <summary>
		/// This is an explicit interface implementation, so it can be called only through
		/// ISerializable. RowCountValues is not written, so a deserialized Controller starts with
		/// an empty collection.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) 
		{
			info.AddValue("First", _FirstText);
			info.AddValue("Last", _LastText);
			info.AddValue("Next", _NextText);
			info.AddValue("Prev", _PrevText);
			// Passing the enum type stores the enum value itself; the constructor's GetInt32
			// converts it to its underlying integer.
			info.AddValue("PagerType", _Type, typeof(PType));
			info.AddValue("Pagers", _Pager, typeof(Pagers));
			info.AddValue("ControlPos", _Position, typeof(ControlPos));
			info.AddValue("ControlAl", _Alignment, typeof(ControlAl));
			info.AddValue("ControlOr", _Orientation, typeof(FOrientation));
			// Only the colour's Name string is stored; for named or system colours that is the
			// colour name rather than an ARGB value.
			info.AddValue("ControlColor", _BackColor.Name);
			info.AddValue("ControlColorTo", _BackColorTo.Name);
			info.AddValue("ImgFirst", _ImgFirst);
			info.AddValue("ImgLast", _ImgLast);
			info.AddValue("ImgNext", _ImgNext);
			info.AddValue("ImgPrev", _ImgPrev);
			info.AddValue("Height", _Height);
			info.AddValue("Caption", _Caption);
			info.AddValue("IndicatorType", _IndicatorType, typeof(FIndicatorType));
			info.AddValue("IndicatorFormat", this._IndicatorFormat);
			info.AddValue("MaxPages", this._MaxPages);
			info.AddValue("RowCountSelect", this._rowCountSelect);
			info.AddValue("KeyboardEnabled", this._keyboardEnabled);
			// The four hints are always written, so anything this method produces satisfies the
			// constructor's HintFirst check.
			info.AddValue("HintFirst", _HintFirst);
			info.AddValue("HintLast", _HintLast);
			info.AddValue("HintNext", _HintNext);
			info.AddValue("HintPrev", _HintPrev);
			// Borders is written as a nested object that serializes through its own GetObjectData.
			info.AddValue("Borders", _borders, typeof(Borders));
		}		

		
		// Properties

		/// <summary>
		/// Enable keyboard paging support
		/// </summary>
		[Description("Enable keyboard paging support."), Browsable(true), NotifyParentProperty(true)]
		public bool KeyboardEnabled
		{
			get {return _keyboardEnabled;}
			set { _keyboardEnabled = value;}
		}

		/// <summary>
		/// Show dropdownbox for RowCount
		/// </summary>
		[Description("Set dropdownbox with RowCount values."), NotifyParentProperty(true), Browsable(true)]
		public bool RowCountSelect
		{
			get {return _rowCountSelect;}
			set { _rowCountSelect = value;}
		}

		/// <summary>
		/// Collection with rows per page values
		/// </summary>
		[Editor(typeof(BraleTra.Design.ListItemEditor), typeof(UITypeEditor)), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), NotifyParentProperty(true)]
		[Description("Set the RowCountSelect values."), PersistenceMode(PersistenceMode.InnerDefaultProperty)]
		public ListItemCollection RowCountValues { get { return(_RowCountValues); } }

		/// <summary>
		/// Number of pages shown with Pagelist pager type
		/// </summary>
		[Description("Set number of pages shown with Pagelist pager type."), Browsable(true), NotifyParentProperty(true)]
		public int MaxPages
		{
			// The setter stores any integer without a range check.
			get{return _MaxPages;}
			set{ _MaxPages = value;}
		}

		/// <summary>
		/// Page indicator format
		/// </summary>
		[Browsable(true), NotifyParentProperty(true), Description("Set format of indicators.")]
		public string IndicatorFormat
		{
			get {return _IndicatorFormat;}
			set {_IndicatorFormat = value;} 
		}

		/// <summary>
		/// Page indicator type
		/// </summary>
		[Description("Set type of indicators."), NotifyParentProperty(true), Browsable(true)]
		public FIndicatorType IndicatorType
		{
			get{return _IndicatorType;}
			set{_IndicatorType = value;}
		}


		/// <summary>
		/// Controller Caption
		/// </summary>
		[Description("Set caption text.")]
		[Browsable(true),NotifyParentProperty(true)]
		public string Caption
		{
			get {return _Caption;}
			set {_Caption = value;}
		}

		/// <summary>
		/// Controller Height
		/// </summary>
		[Description("Set page controller height."),Browsable(true),NotifyParentProperty(true)]
		public int Height
		{
			get {return _Height;}
			set {_Height = value;}
		}

        /// <summary>
		/// Controller First Image
		/// </summary>
		[Description("Image for First pager."),Browsable(true),NotifyParentProperty(true),Editor(typeof(BraleTra.Design.ImageUrlEditor), typeof(UITypeEditor))]
		public string ImgFirst
		{
			get {return _ImgFirst;}
			set {_ImgFirst = value;}
		}

		/// <summary>
		/// Controller Last Image
		/// </summary>
		[Description("Image for Last pager."),Browsable(true),NotifyParentProperty(true),Editor(typeof(BraleTra.Design.ImageUrlEditor), typeof(UITypeEditor))]
		public string ImgLast
		{
			get {return _ImgLast;}
			set {_ImgLast = value;}
		}

		/// <summary>
		/// Controller Next Image
		/// </summary>
		[Description("Image for Next pager."),Browsable(true),NotifyParentProperty(true),Editor(typeof(BraleTra.Design.ImageUrlEditor), typeof(UITypeEditor))]
		public string ImgNext
		{
			get {return _ImgNext;}
			set {_ImgNext = value;}
		}

		/// <summary>
		/// Controller Prev Image
		/// </summary>
		[Description("Image for Prev pager."),Browsable(true),NotifyParentProperty(true),Editor(typeof(BraleTra.Design.ImageUrlEditor), typeof(UITypeEditor))]
		public string ImgPrev
		{
			get {return _ImgPrev;}
			set {_ImgPrev = value;}
		}

		/// <summary>
		/// Controller Hint First
		/// </summary>
		[Description("Set First pager hint."),Browsable(true),NotifyParentProperty(true)]
		public string HintFirst
		{
			get {return _HintFirst;}
			set {_HintFirst = value;}
		}

		/// <summary>
		/// Controller Hint Last
		/// </summary>
		[Description("Set Last pager hint."),Browsable(true),NotifyParentProperty(true)]
		public string HintLast
		{
			get {return _HintLast;}
			set {_HintLast = value;}
		}

		/// <summary>
		/// Controller Hint Next
		/// </summary>
		[Description("Set Next pager hint."),Browsable(true),NotifyParentProperty(true)]
		public string HintNext
		{
			get {return _HintNext;}
			set {_HintNext = value;}
		}

		/// <summary>
		/// Controller Hint Prev
		/// </summary>
		[Description("Set Prev pager hint."),Browsable(true),NotifyParentProperty(true)]
		public string HintPrev
		{
			get {return _HintPrev;}
			set {_HintPrev = value;}
		}

		/// <summary>
		/// Controller First Text
		/// </summary>
		[Description("Set First pager text."),Browsable(true),NotifyParentProperty(true)]
		public string TextFirst
		{
			get{return(_FirstText);}
			set{ _FirstText = value;}
		}

		/// <summary>
		/// Controller Last Text
		/// </summary>
		[Description("Set Last pager text."),Browsable(true),NotifyParentProperty(true)]
		public string TextLast
		{
			get{return(_LastText);}
			set{ _LastText = value;}
		}

		/// <summary>
		/// Controller Next Text
		/// </summary>
		[Description("Set Next pager text."),Browsable(true),NotifyParentProperty(true)]
		public string TextNext
		{
			get{return(_NextText);}
			set{ _NextText = value;}
		}

		/// <summary>
		/// Controller Prev Text
		/// </summary>
		[Description("Set Prev pager text."),Browsable(true),NotifyParentProperty(true)]
		public string TextPrev
		{
			get{return(_PrevText);}
			set{ _PrevText = value;}
		}

		/// <summary>
		/// Controller Control Type
		/// </summary>
		[Description("Select the desired type of pager."),NotifyParentProperty(true)]
		public PType PagerType
		{
			get{return _Type;}
			set{ _Type = value;} 
		}

		/// <summary>
		/// Controller Pager Type
		/// </summary>
		[Description("Select the desired pagers."), NotifyParentProperty(true)]
		public Pagers Pager
		{
			get{return(_Pager);}
			set{ _Pager = value;}
		}

		/// <summary>
		/// Controller Position
		/// </summary>
		[Description("Select the page controller position."), NotifyParentProperty(true)]
		public ControlPos Position
		{
			get{return(_Position);}
			set{ _Position = value;}
		}

		/// <summary>
		/// Controller Alignment
		/// </summary>
		[Description("Select the page controller text alignment."), NotifyParentProperty(true)]
		public ControlAl Alignment
		{
			get{return(_Alignment);}
			set{ _Alignment = value;}
		}

		/// <summary>
		/// Controller Orientation
		/// </summary>
		[Description("Set the page controller gradient orientation."), NotifyParentProperty(true)]
		public FOrientation GradientOrientation
		{
			get{return(_Orientation);}
			set{ _Orientation = value;}
		}

		/// <summary>
		/// Controller BackColor
		/// </summary>
		[Description("Set background color."),Browsable(true),NotifyParentProperty(true)]
		public System.Drawing.Color BackColor
		{
			// BackColor and BackColorTo together with GradientOrientation describe the controller
			// background, and both are persisted by Name.
			get{return(_BackColor);}
			set{ _BackColor = value;}
		}

		/// <summary>
		/// Controller BackColorTo
		/// </summary>
		[Description("Set gradient color."),Browsable(true),NotifyParentProperty(true)]
		public System.Drawing.Color BackColorTo
		{
			get{return(_BackColorTo);}
			set{ _BackColorTo = value;}
		}

		/// <summary>
		/// Controller Borders
		/// </summary>
		[Category("Appearance"), Bindable(true), NotifyParentProperty(true), PersistenceMode(PersistenceMode.Attribute), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Borders Borders
		{
			// The getter returns the owned instance itself, so changing its properties changes
			// this controller's borders directly without calling the setter.
			get{return(_borders);}
			set{ _borders = value;}
		}

		/// <summary>
		/// Every public setting is copied through its property setter, plus the private row-count
		/// collection. A new property must also be added to this list or it will not be restored.
		/// </summary>
		public void LoadFromString(string value)
		{
			if(value.Length!=0)
			{
				// Parsing goes through the converter named in the TypeConverter attribute, and
				// every parsed setting is copied onto this instance. A null value throws at
				// value.Length. An empty string returns without changing anything.
				Controller pc = (Controller)TypeDescriptor.GetConverter(typeof(Controller)).ConvertFromInvariantString(value);
				ImgFirst = pc.ImgFirst;
				ImgLast = pc.ImgLast; 
				ImgNext = pc.ImgNext;
				ImgPrev = pc.ImgPrev;
				KeyboardEnabled = pc.KeyboardEnabled;
				RowCountSelect = pc.RowCountSelect;
				MaxPages = pc.MaxPages;
				IndicatorFormat = pc.IndicatorFormat;
				IndicatorType = pc.IndicatorType;
				Caption = pc.Caption;
				Height = pc.Height;
				HintFirst = pc.HintFirst;
				HintLast = pc.HintLast;
				HintNext = pc.HintNext;
				HintPrev = pc.HintPrev;
				TextFirst = pc.TextFirst;
				TextLast = pc.TextLast;
				TextNext = pc.TextNext;
				TextPrev = pc.TextPrev;
				PagerType = pc.PagerType;
				Pager = pc.Pager;
				Position = pc.Position;
				Alignment = pc.Alignment;
				GradientOrientation = pc.GradientOrientation;
				BackColor = pc.BackColor;
				BackColorTo = pc.BackColorTo;
				// Borders and the row-count collection are taken by reference from the temporary
				// parsed instance, which is discarded when this method returns, rather than being
				// copied item by item.
				Borders = pc.Borders;
				_RowCountValues = pc._RowCountValues;
			}
		}
		
		public string SaveToString()
		{
			// ConvertToInvariantString formats with the invariant culture, so the text does not
			// depend on the server's current culture and can be read back by LoadFromString.
			return(TypeDescriptor.GetConverter(typeof(Controller)).ConvertToInvariantString(this));
		} 

		// Enums

		public enum ControlAl
		{
			/// <summary>
			/// Members are persisted by integer value (Left = 0, Right = 1, Center = 2), so new
			/// members belong at the end.
			/// </summary>
			Left,
			Right,
			Center
		}
		
		public enum ControlPos
		{
			/// <summary>
			/// Persisted as integers like the other enums here, so member order is part of the
			/// stored format.
			/// </summary>
			None,
			Top,
			Bottom,
			Both
		}
		
		public enum FIndicatorType
		{
			/// <summary>
			/// None is 0, PageNo is 1, RecordNo is 2 and RecordNoFromTo is 3; the controller
			/// defaults to PageNo.
			/// </summary>
			None,
			PageNo,
			RecordNo,
			RecordNoFromTo
		}
		
		public enum FOrientation
		{
			Vertical,
			Horizontal
		}
		
		public enum Pagers
		{
			/// <summary>
			/// PrevNext = 0 up to DropDownList = 3; the controller's default is PrevNextFirstLast.
			/// </summary>
			PrevNext,
			PrevNextFirstLast,
			Pagelist,
			DropDownList
		}
		
		// Fields

		private string _FirstText = "First";
		private string _LastText = "Last";
		private string _NextText = "Next";
		private string _PrevText = "Prev";
		private PType _Type = PType.Button;
		private Pagers _Pager = Pagers.PrevNextFirstLast;
		private ControlPos _Position  = ControlPos.Top;
		private ControlAl _Alignment = ControlAl.Left;
		private FOrientation _Orientation = FOrientation.Horizontal;
		/// <summary>
		/// KnownColor.Control is a system colour, so its Name is "Control" and its actual RGB comes
		/// from the system palette.
		/// </summary>
		private System.Drawing.Color _BackColor = System.Drawing.Color.FromKnownColor(KnownColor.Control);
		private System.Drawing.Color _BackColorTo = System.Drawing.Color.White;
		private string _ImgFirst = "";
		private string _ImgLast = "";
		private string _ImgNext = "";
		private string _ImgPrev = "";
		private string _HintFirst = "";
		private string _HintLast = "";
		private string _HintNext = "";
		private string _HintPrev = "";
		/// <summary>
		/// Height defaults to 20, and the property setter accepts any integer.
		/// </summary>
		private int _Height = 20;
		private string _Caption = "";
		private FIndicatorType _IndicatorType = FIndicatorType.PageNo;
		private string _IndicatorFormat = "";
		/// <summary>
		/// Five pages is the default count for the Pagelist pager type, according to the property
		/// description.
		/// </summary>
		private int _MaxPages = 5;
		private bool _rowCountSelect = false;
		/// <summary>
		/// RowCountValues has no setter, so only LoadFromString replaces this instance; items added
		/// before a load are dropped along with the old collection.
		/// </summary>
		private ListItemCollection _RowCountValues = new ListItemCollection();
		private bool _keyboardEnabled = false;
    
		/// <summary>
		/// Each Controller creates its own Borders, so two controllers never share one unless
		/// Borders is assigned or loaded.
		/// </summary>
		private Borders _borders = new Borders();		
	}

	/// <summary>
	/// The declared BordersConverter is what SaveToString and LoadFromString use to turn a Borders
	/// into text and back.
	/// </summary>
	[Serializable] [TypeConverter(typeof(BordersConverter))]
	public class Borders:ISerializable 
	{

		// Methods

		public Borders()
		{
		}

		/// <summary>
		/// Padding and Spacing are optional as a pair; when they are absent they keep their
		/// initializer defaults of 2 and 0. Every other key is required and throws if it is
		/// missing.
		/// </summary>
		protected Borders(SerializationInfo info, StreamingContext context) 
		{
			_Color = ColorSerializer.Deserialize(info, "Color");
			_ColorLight = ColorSerializer.Deserialize(info, "ColorLight");
			_ColorDark = ColorSerializer.Deserialize(info, "ColorDark");
			_Width = info.GetInt32("Width");
			_Collapse = (FBCollapse)info.GetInt32("Collapse");
			_Inner = (FRules)info.GetInt32("Inner");
			_Outer = (FFrame)info.GetInt32("Outer");
			if (SerializationEntries.Has(info, "Padding"))
			{
				_Padding = info.GetInt32("Padding");
				_Spacing = info.GetInt32("Spacing");
			}
		}		


		/// <summary>
		/// All nine fields are written, so output from this method always contains the optional
		/// Padding and Spacing pair.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) 
		{
			info.AddValue("Color", _Color.Name);
			info.AddValue("ColorLight", _ColorLight.Name);
			info.AddValue("ColorDark", _ColorDark.Name);
			info.AddValue("Width", _Width);
			info.AddValue("Collapse", _Collapse, typeof(FBCollapse));
			info.AddValue("Inner", _Inner, typeof(FRules));
			info.AddValue("Outer", _Outer, typeof(FFrame));
			info.AddValue("Padding", _Padding);
			info.AddValue("Spacing", _Spacing);
		}		

		
		// Properties

		/// <summary>
		/// Grid OuterSides
		/// </summary> 
		[NotifyParentProperty(true), Description("Set grid outer borders.")]
		public FFrame Outer
		{
			get{return(_Outer);}
			set{_Outer = value;}
		}

		/// <summary>
		/// Grid InnerSides
		/// </summary>
		[Description("Set grid inner borders."), NotifyParentProperty(true)]
		public FRules Inner
		{
			get{return(_Inner);}
			set{ _Inner = value;}
		}

		/// <summary>
		/// Grid BorderCollapse
		/// </summary>
		[Description("Set grid border collapse."), NotifyParentProperty(true)]
		public FBCollapse Collapse
		{
			get{return(_Collapse);}
			set{ _Collapse = value;}
		}

		/// <summary>
		/// Grid CellSpacing
		/// </summary>
		[Description("Set grid cellspacing."), NotifyParentProperty(true)]
		public int Spacing
		{
			get{return(_Spacing);}
			set{ _Spacing = value;}
		}

		/// <summary>
		/// Grid CellPadding
		/// </summary>
		[Description("Set grid cellpadding."), NotifyParentProperty(true)]
		public int Padding
		{
			get{return(_Padding);}
			set{ _Padding = value;}
		}

		/// <summary>
		/// Grid BorderWidth
		/// </summary>
		[Description("Set grid borderwidth."), NotifyParentProperty(true)]
		public int Width
		{
			get{return(_Width);}
			set{ _Width = value;}
		}

		/// <summary>
		/// Grid BorderColor
		/// </summary>
		[Description("Set grid bordercolor."), NotifyParentProperty(true)]
		public System.Drawing.Color Color
		{
			get{return(_Color);}
			set{ _Color = value;}
		}

		/// <summary>
		/// Grid BorderColorLight
		/// </summary>
		[Description("Set grid bordercolor light."), NotifyParentProperty(true)]
		public System.Drawing.Color ColorLight
		{
			get{return(_ColorLight);}
			set{ _ColorLight = value;}
		}

		/// <summary>
		/// Grid BorderColorDark
		/// </summary>
		[Description("Set grid bordercolor dark."), NotifyParentProperty(true)]
		public System.Drawing.Color ColorDark
		{
			get{return(_ColorDark);}
			set{ _ColorDark = value;}
		}
		
		
		/// <summary>
		/// Fields are copied directly rather than through properties. A null value throws at
		/// value.Length, and an empty string leaves the instance unchanged.
		/// </summary>
		public void LoadFromString(string value)
		{
			if(value.Length!=0)
			{
				Borders b = (Borders)TypeDescriptor.GetConverter(typeof(Borders)).ConvertFromInvariantString(value);
				_Color = b._Color;
				_ColorLight = b._ColorLight;
				_ColorDark = b._ColorDark;
				_Width = b._Width;
				_Padding = b._Padding;
				_Spacing = b._Spacing;
				_Collapse = b._Collapse;
				_Inner = b._Inner;
				_Outer = b._Outer;
			}
		}

		public string SaveToString()
		{
			// The result is the text form that LoadFromString parses back through the same
			// converter.
			return(TypeDescriptor.GetConverter(typeof(Borders)).ConvertToInvariantString(this));
		}

		// Enums

		public enum FBCollapse
		{
			/// <summary>
			/// Collapse is 0 and Separate is 1; the stored integer selects the member.
			/// </summary>
			Collapse,
			Separate
		}
		
		public enum FFrame
		{
			/// <summary>
			/// The names are spelled exactly like the HTML table frame attribute keywords, and
			/// their order fixes the integers persisted by GetObjectData.
			/// </summary>
			above,
			below,
			hsides,
			lhs,
			rhs,
			vsides,
			box,
			border
		}
		
		public enum FRules
		{
			/// <summary>
			/// The names match the HTML table rules attribute keywords and are persisted by
			/// position, from none = 0 to all = 3.
			/// </summary>
			none,
			rows,
			cols,
			all
		}
		
		// Fields

		private System.Drawing.Color _Color = System.Drawing.Color.LightGray;
		/// <summary>
		/// The light and dark colours default to the same LightGray as the main border colour.
		/// </summary>
		private System.Drawing.Color _ColorLight = System.Drawing.Color.LightGray;
		private System.Drawing.Color _ColorDark = System.Drawing.Color.LightGray;
		private int _Width = 1;
		/// <summary>
		/// This default of 2 is also what Padding keeps when the deserialization constructor finds
		/// no Padding entry.
		/// </summary>
		private int _Padding = 2;
		private int _Spacing = 0;
		private FBCollapse _Collapse = FBCollapse.Collapse;
		private FRules _Inner = FRules.all;
		private FFrame _Outer = FFrame.border;
	}

	/// <summary>
	/// Bands is stored through the bandsConverter named in its TypeConverter attribute, and
	/// persisted as attributes rather than as child controls.
	/// </summary>
	[Serializable] [PersistChildren(false)]
	[TypeConverter(typeof(bandsConverter))]
	public class Bands:ISerializable
	{
		// Methods

		public Bands()
		{
		}
		/// <summary>
		/// All three keys are required here, with no optional entries, so a missing one throws
		/// SerializationException.
		/// </summary>
		protected Bands(SerializationInfo info, StreamingContext context) 
		{
			_PrimaryColor = ColorSerializer.Deserialize(info, "PrimaryColor");
			_SecondaryColor = ColorSerializer.Deserialize(info, "SecondaryColor");
			_active = info.GetBoolean("Active");
		}		


		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) 
		{
			info.AddValue("PrimaryColor", _PrimaryColor.Name);
			info.AddValue("SecondaryColor", _SecondaryColor.Name);
			info.AddValue("Active", _active);
		}		
		/// <summary>
		/// A null value throws at value.Length, and an empty string keeps the current colours and
		/// flag.
		/// </summary>
		public void LoadFromString(string value)
		{
			if(value.Length!=0)
			{
				Bands b = (Bands)TypeDescriptor.GetConverter(typeof(Bands)).ConvertFromInvariantString(value);
				_PrimaryColor = b._PrimaryColor;
				_SecondaryColor = b._SecondaryColor;
				_active = b._active;
			}
		}

		public string SaveToString()
		{
			// The invariant-culture text can be fed back to LoadFromString to restore the same
			// three values.
			return(TypeDescriptor.GetConverter(typeof(Bands)).ConvertToInvariantString(this));
		}

		//Properties

		/// <summary>
		/// Grid Secondary Color
		/// </summary>
		[Description("Set grid bands secondary color."), NotifyParentProperty(true)]
		public System.Drawing.Color SecondaryColor
		{
			get{return(_SecondaryColor);}
			set{ _SecondaryColor = value;}
		}

		/// <summary>
		/// Grid Primary Color
		/// </summary>
		[Description("Set grid bands primary color."), NotifyParentProperty(true)]
		public System.Drawing.Color PrimaryColor
		{
			get{return(_PrimaryColor);}
			set{ _PrimaryColor = value;}
		}

		/// <summary>
		/// Grid Bands
		/// </summary>
		[Description("Enable bands."), NotifyParentProperty(true)]
		public bool Active
		{
			// Bands are off by default, so the colours have no stated effect until Active is set.
			get{return(_active);}
			set{ _active = value;}
		}

		// Fields

		private bool _active = false;
		private System.Drawing.Color _PrimaryColor = System.Drawing.Color.White;
		/// <summary>
		/// KnownColor.Info is a system colour, so it is persisted by its name rather than a fixed
		/// RGB value.
		/// </summary>
		private System.Drawing.Color _SecondaryColor = System.Drawing.Color.FromKnownColor(KnownColor.Info);

	}

	/// <summary>
	/// RowHeader converts to and from text through rowheaderConverter, and its children are not
	/// persisted as controls.
	/// </summary>
	[Serializable][TypeConverter(typeof(rowheaderConverter)), PersistChildren(false)]
	public class RowHeader:ISerializable
	{
		// Properties

		/// <summary>
		/// Grid Row Header Borders
		/// </summary>
		[Category("Appearance"), PersistenceMode(PersistenceMode.Attribute), Bindable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), NotifyParentProperty(true)]
		public Borders Borders
		{
			// The getter returns the owned instance, so edits through it change this header's
			// borders in place.
			get{return(_borders);}
			set{ _borders = value;}
		}

		/// <summary>
		/// Grid Row Header Gradient Orientation
		/// </summary>
		[Browsable(true),NotifyParentProperty(true), Description("Set Gradient Orientation."), Category("Appearance")]
		public Controller.FOrientation GradientOrientation
		{
			get{return(_Orientation);}
			set{ _Orientation = value;}
		}

		/// <summary>
		/// Grid Row Header Font
		/// </summary>
		[DefaultValue((string)null), Description("Set Row Header Font."), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), NotifyParentProperty(true)]
		public System.Web.UI.WebControls.FontInfo Font
		{
			// A private Style object is used here only for its Font. There is no setter, so
			// callers change the font through the returned FontInfo's own properties.
			get{return(RowHeaderFont.Font);}
		}
		
		/// <summary>
		/// Grid Row Header Gradient Color
		/// </summary>
		[Browsable(true), NotifyParentProperty(true), Description("Set Row Header Gradient Color."), Category("Appearance")]
		public System.Drawing.Color BackColorTo
		{
			get{return(_RowBackColorTo);}
			set{ _RowBackColorTo = value;}
		}

		/// <summary>
		/// Grid Row Header Background Color
		/// </summary>
		[Browsable(true), NotifyParentProperty(true), Description("Set Row Header Background Color."), Category("Appearance")]
		public System.Drawing.Color BackColor
		{
			get{return(_RowBackColor);}
			set{ _RowBackColor = value;}
		}

		/// <summary>
		/// Grid Row Header Width
		/// </summary>
		[Browsable(true), NotifyParentProperty(true), Description("Set Row Header Width.")]
		public int Width
		{
			get{return(_RowWidth);}
			set{ _RowWidth = value;}
		}

		/// <summary>
		/// Show grid Row Header
		/// </summary>
		[Browsable(true), NotifyParentProperty(true), Description("Display Row Header.")]
		public bool Visible
		{
			get{return(_rowheader);}
			set{ _rowheader = value;}
		}

		// Methods

		public RowHeader()
		{
		}

		/// <summary>
		/// Every key is required. Borders is neither written nor read, so a deserialized RowHeader
		/// keeps the default Borders from its initializer.
		/// </summary>
		protected RowHeader(SerializationInfo info, StreamingContext context) 
		{
			_rowheader = info.GetBoolean("Visible");
			_RowWidth = info.GetInt32("Width");
			_RowBackColor = ColorSerializer.Deserialize(info, "BackColor");
			_RowBackColorTo = ColorSerializer.Deserialize(info, "BackColorTo");
			_Orientation = (Controller.FOrientation)info.GetInt32("Orientation");
			// FontSerializer fills the existing RowHeaderFont, which the field initializer has
			// already created before this line runs.
			FontSerializer.Deserialize(info, RowHeaderFont, "Font");
		}		

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) 
		{
			info.AddValue("Visible", _rowheader);
			info.AddValue("Width", _RowWidth);
			info.AddValue("BackColor", _RowBackColor.Name);
			info.AddValue("BackColorTo", _RowBackColorTo.Name);
			info.AddValue("Orientation", _Orientation, typeof(Controller.FOrientation));
			// The font is written by FontSerializer under the "Font" key, which the constructor
			// reads back with the same key.
			FontSerializer.Serialize(info, RowHeaderFont, "Font");
		}		

		public void LoadFromString(string value)
		{
			if(value.Length!=0)
			{
				// A null value throws at value.Length, and an empty string returns without
				// changes.
				RowHeader rh = (RowHeader)TypeDescriptor.GetConverter(typeof(RowHeader)).ConvertFromInvariantString(value);
				_rowheader = rh._rowheader;
				// Borders is taken by reference from the temporary parsed instance.
				_borders = rh._borders;
				_RowWidth = rh._RowWidth;
				_RowBackColor = rh._RowBackColor;
				_RowBackColorTo = rh._RowBackColorTo;
				_Orientation = rh._Orientation;
				// Font has no setter and its FontInfo belongs to the Style, so the parsed values
				// are copied into the existing FontInfo instead of replacing the object.
				RowHeaderFont.Font.CopyFrom(rh.RowHeaderFont.Font);
			}
		}

		public string SaveToString()
		{
			// The text goes through rowheaderConverter with the invariant culture, pairing with
			// LoadFromString.
			return(TypeDescriptor.GetConverter(typeof(RowHeader)).ConvertToInvariantString(this));
		}
		
		private bool _rowheader = false;
		private Borders _borders = new Borders();
		private int _RowWidth = 25;
		private System.Drawing.Color _RowBackColor = System.Drawing.Color.FromKnownColor(KnownColor.Control);
		/// <summary>
		/// Color.Empty means no gradient colour is set by default, unlike the Controller, whose
		/// BackColorTo defaults to White.
		/// </summary>
		private System.Drawing.Color _RowBackColorTo = System.Drawing.Color.Empty;
		private System.Web.UI.WebControls.Style RowHeaderFont = new System.Web.UI.WebControls.Style();
		/// <summary>
		/// The row header defaults to Vertical, whereas Controller defaults its gradient to
		/// Horizontal.
		/// </summary>
		private Controller.FOrientation _Orientation = Controller.FOrientation.Vertical;
	}

}
