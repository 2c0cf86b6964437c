/*
 * Holds the settings and the selected day, month and year of a date picker with a drop-down
 * calendar, and turns the date into a display string or a DateTime. The public constructor gives
 * every field a default. The setters of Day, Month, Year, DateFormat and DateSeparator rebuild the
 * cached text in strDate through preComputeString, and EditText exposes that text. Settings move
 * between instances in two ways: ISerializable writes scalar fields and colours as named entries
 * that the protected constructor reads back, and SaveToString with LoadFromString round-trips
 * through the type converter named in the class attribute, copying values property by property.
 * The styles, name lists and font are not among the serialized entries.
 */
using System;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Data;
using System.Drawing.Design;
using System.Data.OleDb;
using System.ComponentModel.Design;

namespace BraleTra
{
	/// <summary>
	/// The calendar grid with datetime picker.
	/// </summary>
	[Serializable(),TypeConverterAttribute( typeof( datepickerConverter))]
	public class DatePickerEditor : ISerializable
	{
		/// <summary>
		/// Save DatePickerEditor settings in a string.
		/// </summary>
		public string SaveToString()
		{
			// TypeDescriptor resolves the converter from the TypeConverterAttribute on this class,
			// datepickerConverter. The invariant-culture string it produces is what LoadFromString
			// expects back.
			TypeConverter converter = TypeDescriptor.GetConverter(typeof(DatePickerEditor)); 
			return converter.ConvertToInvariantString(this);
		}		

		#region serialization
		void ISerializable.GetObjectData(SerializationInfo info,StreamingContext context)
		{
			// Writes one named entry per setting, and the protected constructor reads the same
			// keys. A key renamed here must also be renamed there, or reading throws
			// SerializationException for the missing name. The style objects, Hints, GlyphImages,
			// name lists and font are not written, so a deserialized instance keeps their
			// constructor defaults.
			info.AddValue("Width", this.intWidth);
			info.AddValue("Height", this.intHeight);
			info.AddValue("CalendarBorderWidth",this.intCalendarBorderWidth );
			info.AddValue("BackgroundImage", this.strBackgroundImage);
			info.AddValue("BorderWidth", this.intBorderWidth);
			info.AddValue("AutoFocus", this.blnAutoFocus);
			info.AddValue("DropDownImage", this.strDropDownImage);
			// The enums are stored with their enum type, while the reading side fetches them with
			// GetInt32 and casts. This relies on the formatter converting the stored enum to its
			// underlying integer.
			info.AddValue("DateFormat", this.DateFormat, typeof(DateFormatEnum));
			info.AddValue("DateSeparator", this.DateSeparator, typeof(DateSeparatorEnum));
			info.AddValue("Flat", this.blnFlat);
			// Colours are stored as their Name string, not as the Color struct, and
			// ColorSerializer.Deserialize turns that entry back into a Color on load.
			info.AddValue("BackColor", this.BackColor.Name);
			info.AddValue("FromYear", this.intFromYear);
			info.AddValue("FocusBorderColor", this.FocusBorderColor.Name);
			info.AddValue("FocusColor",  this.FocusColor.Name);
			info.AddValue("GridLineWidth" , this.intGridLineWidth);
			info.AddValue("GridLineColor", this.GridLineColor.Name);
			info.AddValue("HoverColor", this.HoverColor.Name);
			info.AddValue("NavigationMode", this.NavigationMode, typeof(enumNavigationMode));
			info.AddValue("ShowNextMonth", this.ShowNextMonth);
			info.AddValue("ShowPrevMonth", this.ShowPrevMonth);
			info.AddValue("ShowNextYear", this.ShowNextYear);
			info.AddValue("ShowPrevYear", this.ShowPrevYear);			
			info.AddValue("StartDay", this.intStartDay);
			info.AddValue("Transparency", this.intTransparency);
			info.AddValue("Day", this.intDay);
			info.AddValue("Month", this.intMonth);
			info.AddValue("Year", this.intYear);
			// The key is spelled "Zindex", and the reading side uses the same spelling. The value
			// comes from vZIndex through intZIndex.
			info.AddValue("Zindex", this.intZIndex());
			// The last five entries are read back only when present (see the guarded reads in the
			// deserializing constructor), so data written without them still loads.
			info.AddValue("Enabled", this.blnEnabled);
			info.AddValue("ToYear", this.intToYear);
			info.AddValue("BorderCollapse", this.blnBorderCollapse);
			info.AddValue("BorderStyle", this.BorderStyle, typeof(System.Web.UI.WebControls.BorderStyle));
			info.AddValue("BorderColor", this.BorderColor.Name);
		}
		/// <summary>
		/// This constructor is used by the runtime formatter. It first runs the public one, so the
		/// styles, hints, name lists and font style fields get their defaults before the stored
		/// values are read.
		/// </summary>
		protected DatePickerEditor(SerializationInfo info, StreamingContext context) : this()
		{
			// These reads are unconditional. If any of these keys is missing, SerializationInfo
			// throws SerializationException and the object is not created.
			this.intWidth = info.GetInt32("Width");
			this.intHeight = info.GetInt32("Height");
			this.intCalendarBorderWidth = info.GetInt32("CalendarBorderWidth");
			this.strBackgroundImage = info.GetString("BackgroundImage");
			this.intBorderWidth = info.GetInt32("BorderWidth");
			this.blnAutoFocus = info.GetBoolean("AutoFocus");
			this.strDropDownImage = info.GetString("DropDownImage");
			// Assigns the backing fields directly rather than through the DateFormat and
			// DateSeparator setters, so no display string is built here. The single
			// preComputeString call at the end does that once every date field is in place.
			this.intDateFormat =(DateFormatEnum) info.GetInt32("DateFormat");	
			this.intDateSeparator= (DateSeparatorEnum)info.GetInt32("DateSeparator");
			this.blnFlat = info.GetBoolean("Flat");
			this.colorBackColor = ColorSerializer.Deserialize(info,"BackColor");
			this.intFromYear = info.GetInt32("FromYear");
			this.colorFocusBorderColor = ColorSerializer.Deserialize(info,"FocusBorderColor");
			this.colorFocusColor =  ColorSerializer.Deserialize(info,"FocusColor");
			this.intGridLineWidth = info.GetInt32("GridLineWidth")  ;
			this.colorGridLineColor =  ColorSerializer.Deserialize(info,"GridLineColor");
			this.colorHoverColor = ColorSerializer.Deserialize(info,"HoverColor");
			// Goes through the property setters, which only store the value. It has the same
			// effect as writing the fields.
			this.NavigationMode = (enumNavigationMode)info.GetInt32("NavigationMode");
			this.ShowNextMonth = info.GetBoolean("ShowNextMonth");
			this.ShowPrevMonth = info.GetBoolean("ShowPrevMonth");
			this.ShowNextYear = info.GetBoolean("ShowNextYear");
			this.ShowPrevYear = info.GetBoolean("ShowPrevYear");
			this.intStartDay = info.GetInt32("StartDay")  ;
			this.intTransparency = info.GetInt32("Transparency") ;
			this.intDay = info.GetInt32("Day") ;
			this.intMonth = info.GetInt32("Month") ;
			this.intYear = info.GetInt32("Year") ;
			// Restores the stacking order into the same field that the zIndex property reads.
			this.vZIndex = info.GetInt32("Zindex");
			// Each of these five reads runs only when SerializationEntries.Has reports the entry.
			// Otherwise the value set by the chained public constructor stays: enabled, current
			// year, false, NotSet and Black.
			if (SerializationEntries.Has(info, "Enabled")) this.blnEnabled = info.GetBoolean("Enabled");
			if (SerializationEntries.Has(info, "ToYear")) this.intToYear = info.GetInt32("ToYear");
			if (SerializationEntries.Has(info, "BorderCollapse")) this.blnBorderCollapse = info.GetBoolean("BorderCollapse");
			if (SerializationEntries.Has(info, "BorderStyle")) this.eBorderStyle = (System.Web.UI.WebControls.BorderStyle)info.GetInt32("BorderStyle");
			if (SerializationEntries.Has(info, "BorderColor")) this.colorBorderColor = ColorSerializer.Deserialize(info,"BorderColor");
			// Needed because intDay, intMonth, intYear and the format fields were set without
			// their setters. Without this call strDate would still hold the empty text built by
			// the public constructor.
			preComputeString();
		}

		/// <summary>
		/// Returns vZIndex, the same field the public zIndex property reads and writes.
		/// </summary>
		private int intZIndex()
		{
			return vZIndex;
		}

		#endregion

		#region constructor
		/// <summary>
		/// Constructor
		/// </summary>
		public DatePickerEditor()
		{
			// Sets every field that the serializing and loading code reads, then builds the
			// display string once at the end. The deserializing constructor chains here first, so
			// anything not stored in serialized data comes only from these defaults.
			System.DateTime datNow = DateTime.Now;
			colNames = new ListItemCollection();
			colDays = new ListItemCollection();
			// A default stacking order of 200 for the control, later stored under the "Zindex"
			// entry.
			vZIndex = 200;
			// Creates the Hints object with English tooltip texts for the four navigation buttons.
			// The Hints setter or LoadFromString can replace this object entirely.
			cHints = new BraleTra.Hints();
			cHints.NextMonth = "Next Month";
			cHints.NextYear = "Next Year";
			cHints.PrevMonth = "Prev Month";
			cHints.PrevYear = "Prev Year";

			// Each style object is created here and exposed only through a read-only property.
			// Callers change these instances in place; they are never replaced, so these defaults
			// are the starting point for every instance.
			cDayStyle =  new CalendarStyle();
			cDayStyle.BackColor = Color.White;
			cDayStyle.Font.Name = "Verdana";
			cDayStyle.Font.Size = FontUnit.Point(10);			

			cTitleStyle =  new CalendarStyle();
			cTitleStyle.BackColor = Color.PowderBlue;
			cTitleStyle.Font.Name = "Verdana";
			cTitleStyle.ForeColor = Color.Black;			

			cDayHeaderStyle = new Style();
			cDayHeaderStyle.Font.Name = "Verdana";
			cDayHeaderStyle.Font.Size = FontUnit.Point(10);			

			cWeekendDayStyle = new Style();
			cWeekendDayStyle.Font.Name = "Verdana";
			cWeekendDayStyle.Font.Size = FontUnit.Point(10);			

			// Limit days get italic silver text, which distinguishes them from the normal day
			// style above.
			cLimitDayStyle = new Style();
			cLimitDayStyle.Font.Name = "Verdana";
			cLimitDayStyle.Font.Italic = true;
			cLimitDayStyle.ForeColor = Color.Silver;
			cLimitDayStyle.Font.Size = FontUnit.Point(10);			

		    cTodayDayStyle = new Style();
			cTodayDayStyle.Font.Name = "Verdana";
			cTodayDayStyle.BackColor = Color.Red;			
			cTodayDayStyle.Font.Size = FontUnit.Point(10);			
								
			// Width and height defaults match the fallback values in the CalendarWidth and
			// CalendarHeight getters.
			intWidth=200;
			intHeight=140;
			intBorderWidth = 1;
			intCalendarBorderWidth = 1;
			blnEnabled = true;
			blnAutoFocus = true;
			// Day 0 marks "no date selected". preComputeString then yields an empty string, and
			// the Date getter returns DateTime.MinValue.
			intDay = 0;
			strDropDownImage = string.Empty;
			// The DateFormat and DateSeparator setters already call preComputeString while other
			// fields are still unset. This is harmless because Day is 0, and the final call below
			// rebuilds the string anyway.
			this.DateFormat = DateFormatEnum.dmy;
			this.DateSeparator = DateSeparatorEnum.Slash;
			this.Flat = false;
			this.BackColor = System.Drawing.Color.Empty;
			this.FocusColor = System.Drawing.Color.Empty;
			this.FocusBorderColor = System.Drawing.Color.Empty;
			// FromYear and ToYear both start at the current year, so by default the year range
			// holds a single year.
			this.FromYear = System.DateTime.Today.Year;
			this.GridLineColor = System.Drawing.Color.Empty;
			this.GridLineWidth = 0;
			this.HoverColor = System.Drawing.Color.Navy;
			this.Month = 0;
			this.NavigationMode = enumNavigationMode.PreviousNext;
			this.ShowNextMonth = true;
			this.ShowPrevMonth = true;
			this.ShowNextYear = true;
			this.ShowPrevYear = true;
			// Goes through the StartDay setter, which accepts only 1 to 7. The value 1 passes that
			// check.
			this.StartDay = 1;
			this.ToYear = System.DateTime.Today.Year;
			// Goes through the Transparency setter, which accepts only 0 to 100.
			this.Transparency = 100;
			this.Year = 0;		
			this.BorderStyle = System.Web.UI.WebControls.BorderStyle.NotSet;
			// The Font property reads cFontStyle.Font, so this Style must exist before Font is
			// accessed.
			this.cFontStyle = new Style();
			this.BorderColor = System.Drawing.Color.Black;

			// Builds strDate from the defaults. With Day 0 the result is the empty string.
			preComputeString();
		}
		#endregion

		#region props
		/// <summary>
		/// Specifies a background image for the calendar.
		/// </summary>				
		[Editor(typeof(BraleTra.Design.ImageUrlEditor),typeof(System.Drawing.Design.UITypeEditor)),
		Category("Calendar Appearance"),Browsable(true),Description("Specifies a background image for the calendar.")]
		public string BackgroundImage
		{
			// Returns the stored image path, or an empty string when the field is null.
			get {
				object o = this.strBackgroundImage;
				if (o!= null) return strBackgroundImage;
				else return string.Empty;
			}
			set {
				strBackgroundImage = value;
			}
		}

		/// <summary>
		/// Specifies the calendar grid border collapse.
		/// </summary>		
		[Category("Calendar Appearance"),Browsable(true),Description("Specifies the calendar grid border collapse.")]
		public bool BorderCollapse
		{
			// The constructor never assigns blnBorderCollapse, so a new instance starts with
			// false.
			get {
				object o = this.blnBorderCollapse;
				if (o == null) return true;
				else return (bool)(o);
			}
			set {
				blnBorderCollapse = value;
			}
		}
		
		/// <summary>
		/// Specifies the calendar grid border style.
		/// </summary>		
		[Category("Calendar Appearance"),Browsable(true),Description("Specifies the calendar grid border style.")]
		public System.Web.UI.WebControls.BorderStyle BorderStyle
		{
			get {
				object o = this.eBorderStyle;
				if (o == null) return System.Web.UI.WebControls.BorderStyle.NotSet;
				else return (System.Web.UI.WebControls.BorderStyle)o;
			}
			set { this.eBorderStyle = value; }
		}
		
		/// <summary>
		/// Specifies the calendar grid border width.
		/// </summary>		
		[Category("Calendar Appearance"),Browsable(true),Description("Specifies the calendar grid border width.")]
		public int BorderWidth
		{
			get {
				object o = this.intBorderWidth;
				if (o == null) return 1;
				else return (int)o;
			}
			set	{ this.intBorderWidth = value;	}
		}
		
		/// <summary>
		/// Specifies the calendar grid border color.
		/// </summary>
		[Category("Calendar Appearance"),Browsable(true),Description("Specifies the calendar grid border color.")]
		public Color BorderColor
		{
			get {
				object o = this.colorBorderColor;
				if (o == null) return Color.Black;
				else return (Color)o;
			}
			set	{ this.colorBorderColor = value;	}
		}		
		
		/// <summary>
		/// Returns the font information of the control.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		NotifyParentProperty(true),DefaultValue((string)null)]
		public FontInfo Font
		{
			// Returns the FontInfo owned by the private cFontStyle. Changes made through it alter
			// that style in place, and there is no setter to replace it.
			get { return this.cFontStyle.Font; }
		}

		/// <summary>
		/// Specifies the width of the calendar.
		/// </summary>		
		[Category("Calendar Appearance"),Browsable(true),Description("Specifies the width of the calendar.")]
		public int CalendarBorderWidth
		{
			get {
				object o = this.intCalendarBorderWidth;
				if (o == null) return 1;
				else return (int)o;				
			}
			set	{ this.intCalendarBorderWidth = value;	}
		}
		
		/// <summary>
		/// Set the height of the calendar.
		/// </summary>
		[Category("Calendar Appearance"),Browsable(true),Description("Set the height of the calendar.")]
		public int CalendarHeight
		{
			get {
				object o = this.intHeight;
				if (o == null) return 140;
				else return (int)o;				
			}
			set	{ this.intHeight = value;	}
		}
		
		/// <summary>
		/// Set the width of the calendar.
		/// </summary>
		[Category("Calendar Appearance"),Browsable(true),Description("Set the width of the calendar.")]
		public int CalendarWidth
		{
			get {
				object o = this.intWidth;
				if (o == null) return 200;
				else return (int)o;				
			}
			set	{ this.intWidth = value;	}
		}
		
		/// <summary>
		/// Defines wether the edit control is editable or not
		/// </summary>
		[Bindable(true),Category("Behavior"),Description("Defines wether the edit control is editable or not")]
		public bool EditorEnabled
		{
			get {
				object o = this.blnEnabled;
				if (o == null) return true;
				else return (bool)o;
			}
			set {
				blnEnabled = value;
			}
		}
		
		/// <summary>
		/// Automatic focus when mouse is over control
		/// </summary>
		[Bindable(true),Category("Behavior"),Description("Automatic focus when mouse is over control")]
		public bool AutoFocus
		{
			get {
				object o = this.blnAutoFocus;
				if (o == null) return true;
				else return (bool)o;
			}
			set {
				blnAutoFocus = value;
			}
		}
		
		/// <summary>
		/// Set the selected day.
		/// </summary>
		[Category("Appearance"),Browsable(false),Description("Set the selected day.")]
		public int Day
		{
			get {
				object o = this.intDay;
				if (o == null) return 0;
				else return (int)o;				
			}
			set	
			{ 
				// No range check is made. The assignment rebuilds strDate at once, and a value of
				// 0 turns both the text and the Date property into the "no date" state.
				intDay = value;
				preComputeString();
			}
		}
		
		/// <summary>
		/// The style used to display the days of the month.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		DefaultValue((string)null),Category("Style"),Description("The style used to display the days of the month.")]
		public CalendarStyle DayStyle
		{
			get {return cDayStyle;}
		}		
		
		
		/// <summary>
		/// The style used to display the days of the month.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		DefaultValue((string)null),Category("Style"),Description("The style used to display the days of the month.")]
		public Style DayHeaderStyle
		{
			get {return cDayHeaderStyle;}
		}		

		
		/// <summary>
		/// Set the image for the datepicker dropdown.
		/// </summary>
		[Editor(typeof(BraleTra.Design.ImageUrlEditor),typeof(System.Drawing.Design.UITypeEditor)),Browsable(true),Category("Appearance"),Description("Set the image for the datepicker dropdown.")]
		public string DropDownImage
		{
			get {
				object o = this.strDropDownImage;
				if (o!= null) return strDropDownImage;
				else return string.Empty;
			}
			set {
				strDropDownImage = value;
			}
		}
		
		/// <summary>
		/// Specifies the chosen date format
		/// </summary>
		[Bindable(true),Category("Appearance"),Description("Specifies the chosen date format")]
		public DateFormatEnum DateFormat
		{
			get {
				object o = this.intDateFormat;
				if (o == null) return DateFormatEnum.dmy;
				else return (DateFormatEnum)o;
			}
			set {
				// Changing the format re-renders strDate right away. Text written earlier through
				// EditText is overwritten by the rebuilt string.
				intDateFormat = value;
				preComputeString();
			}
		}
		
		/// <summary>
		/// Specifies the Date Separator token
		/// </summary>
		[Bindable(true),Category("Appearance"),Description("Specifies the Date Separator token")]
		public DateSeparatorEnum DateSeparator
		{
			get {
				object o = this.intDateSeparator;
				if (o == null) return DateSeparatorEnum.Slash;
				else return (DateSeparatorEnum)o;
			}
			set {
				// Changing the separator also rebuilds strDate, so the edit text always follows
				// the current separator.
				intDateSeparator = value;
				preComputeString();
			}
		}
		
		/// <summary>
		/// Specifies if the edit should be flat
		/// </summary>
		[Bindable(true),Category("Appearance"),Description("Specifies if the edit should be flat")]
		public bool Flat
		{
			get {
				object o = this.blnFlat;
				if (o == null) return false;
				else return (bool)o;
			}
			set {
				blnFlat = value;
			}
		}
		
		/// <summary>
		/// Set the calender background color.
		/// </summary>
		[Browsable(true),Category("Appearance"),Description("Set the calender background color.")]
		public Color BackColor
		{
			get {
				object o = this.colorBackColor;
				if (o == null) return Color.Empty;
				else return (Color)o;
			}
			set {
				colorBackColor = value;
			}
		}
		
		/// <summary>
		/// Set the focus color.
		/// </summary>
		[Browsable(true),Category("Appearance"),Description("Set the focus color.")]
		public Color FocusColor
		{
			get {
				object o = this.colorFocusColor;
				if (o == null) return Color.Empty;
				else return (Color)o;
			}
			set {
				colorFocusColor = value;
			}
		}
		
		/// <summary>
		/// Set the focus border color.
		/// </summary>
		[Browsable(true),Category("Appearance"),Description("Set the focus border color.")]
		public Color FocusBorderColor
		{
			get {
				object o = this.colorFocusBorderColor;
				if (o == null) return Color.Empty;
				else return (Color)o;
			}
			set {
				colorFocusBorderColor = value;
			}
		}
		
		/// <summary>
		/// First year displayed in the dropdownlist.
		/// </summary>
		[Browsable(true),Category("Appearance"),Description("First year displayed in the dropdownlist.")]
		public int FromYear
		{
			get {
				object o = this.intFromYear;
				if (o == null) return System.DateTime.Today.Year;
				else return (int)o;				
			}
			set	{ this.intFromYear = value;	}
		}

		/// <summary>
		/// Sets the images used in the datepicker
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content),BindableAttribute(true),
		NotifyParentProperty(true),PersistenceMode ( PersistenceMode.InnerProperty),Category("Calendar Appearance"),Description("Sets the images used in the datepicker")]
		#region GlyphImages
		public GlyphImages GlyphImages 
		{
			// The field starts with a new GlyphImages object. The setter stores whatever reference
			// it is given, including the shared one assigned by LoadFromString.
			get {return cGlyphImages;}
			set {cGlyphImages = value;}
		}
		#endregion

		/// <summary>
		/// Specifies the color of the gridlines between the days of the month.
		/// </summary>
		[Category("Calendar Appearance"),Browsable(true),Description("Specifies the color of the gridlines between the days of the month.")]
		public Color GridLineColor
		{
			get {
				object o = this.colorGridLineColor;
				if (o == null) return Color.Empty;
				else return (Color)o;
			}
			set	{ this.colorGridLineColor = value; }
		}
		
		/// <summary>
		/// Specifies the width of the gridlines between the days of the month.
		/// </summary>
		[Category("Calendar Appearance"),Browsable(true),Description("Specifies the width of the gridlines between the days of the month.")]
		public int GridLineWidth
		{
			get {
				object o = this.intGridLineWidth;
				if (o == null) return 0;
				else return (int)o;				
			}
			set	{ this.intGridLineWidth = value;	}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content),BindableAttribute(true)
		,PersistenceMode(PersistenceMode.InnerProperty ),Category("Appearance")]
		public Hints Hints
		{
			// Replacing Hints swaps the whole object. Partial changes should go through the
			// properties of the existing instance.
			get {return cHints;}
			set {cHints = value;}
		}

		/// <summary>
		/// Set the color of the day when mous is hovering.
		/// </summary>
		[Category("Calendar Appearance"),Browsable(true),Description("Set the color of the day when mous is hovering.")]
		public Color HoverColor
		{
			get {
				object o = this.colorHoverColor;
				if (o == null) return Color.Navy;
				else return (Color)o;
			}
			set	{ this.colorHoverColor = value; }
		}
		
		/// <summary>
		/// Set the selected month.
		/// </summary>
		[Browsable(false),Category("Appearance"),Description("Set the selected month.")]
		public int Month
		{
			get {
				object o = this.intMonth;
				if (o == null) return 0;
				else return (int)o;				
			}
			set	
			{ 
				// Like Day and Year, there is no range check here. A month outside 1 to 12 only
				// fails later, when the Date getter builds a DateTime.
				intMonth = value;
				preComputeString();
			}
		}
		
		/// <summary>
		/// The style used to display the days of the month.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		DefaultValue((string)null),Category("Style"),Description("The style used to display the days of the month.")]
		public Style LimitDayStyle
		{
			get {return cLimitDayStyle;}
		}		
		
		/// <summary>
		/// Specifies the name of the days.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content),EditorAttribute(typeof(BraleTra.Design.ListItemEditor),typeof(System.Drawing.Design.UITypeEditor)),
		NotifyParentProperty(true),PersistenceMode(PersistenceMode.InnerProperty),RefreshProperties(RefreshProperties.All),Category("Appearance"),Description("Specifies the name of the days.")]
		public ListItemCollection NameOfDays
		{
			// Returns the live collection created empty in the constructor. Callers add items to
			// it directly, and LoadFromString does not copy it.
			get { return colDays; }
		}
		
		/// <summary>
		/// Specifies the name of the months.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content),EditorAttribute(typeof(BraleTra.Design.ListItemEditor),typeof(System.Drawing.Design.UITypeEditor)),
		NotifyParentProperty(true),PersistenceMode ( PersistenceMode.InnerProperty),RefreshProperties(RefreshProperties.All),Category("Appearance"),Description("Specifies the name of the months.")]
		public ListItemCollection NameOfMonths
		{
			// Returns the live month-name collection created empty in the constructor. It is
			// edited in place and is not copied by LoadFromString.
			get { return colNames; }
		}
		
		/// <summary>
		/// Navigation with previous/next buttons or via comboboxes.
		/// </summary>
		[Browsable(true),Category("Appearance"),Description("Navigation with previous/next buttons or via comboboxes.")]
		public enumNavigationMode NavigationMode
		{
			get {
				object o = this.intNavigationMode;
				if (o == null) return enumNavigationMode.PreviousNext;
				else return (enumNavigationMode)o;
			}
			set {
				intNavigationMode = value;
			}
		}
		
		
		/// <summary>
		/// Specifies if the button to browse to the next month is visible.
		/// </summary>
		[Category("Calendar Appearance"),Browsable(true),Description("Specifies if the button to browse to the next month is visible.")]
		public bool ShowNextMonth
		{
			get {
				object o = this.blnShowNextMonth;
				if (o == null) return true;
				else return (bool)o;
			}
			set {blnShowNextMonth = value;}
		}
		
		/// <summary>
		/// Specifies if the button to browse to the previous month is visible.
		/// </summary>
		[Category("Calendar Appearance"),Browsable(true),Description("Specifies if the button to browse to the previous month is visible.")]
		public bool ShowPrevMonth
		{
			get {
				object o = this.blnShowPrevMonth;
				if (o == null) return true;
				else return (bool)o;
			}
			set {blnShowPrevMonth = value;}
		}
		
		/// <summary>
		/// Specifies if the button to browse to the next year is visible.
		/// </summary>
		[Category("Calendar Appearance"),Browsable(true),Description("Specifies if the button to browse to the next year is visible.")]
		public bool ShowNextYear
		{
			get {
				object o = this.blnShowNextYear;
				if (o == null) return true;
				else return (bool)o;
			}
			set {blnShowNextYear = value;}
		}
		
		/// <summary>
		/// Specifies if the button to browse to the previous year is visible.
		/// </summary>
		[Category("Calendar Appearance"),Browsable(true),Description("Specifies if the button to browse to the previous year is visible.")]
		public bool ShowPrevYear
		{
			get {
				object o = this.blnShowPrevYear;
				if (o == null) return true;
				else return (bool)o;
			}
			set {blnShowPrevYear = value;}
		}
		
		/// <summary>
		/// Specifies the day to start a week.
		/// </summary>
		[Category("Calendar Appearance"),Browsable(true),Description("Specifies the day to start a week.")]
		public int StartDay
		{
			get {
				object o = this.intStartDay;
				if (o == null) return 1;
				else return (int)o;				
			}
			set	{ 
				// Values outside 1 to 7 are ignored without an error. For example, 0 or 8 leaves
				// the previous start day.
				if (value>0 && value <8 )
					intStartDay = value;	
			}
		}
		
		/// <summary>
		/// The style used to display the name of the month.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		DefaultValue((string)null),Category("Style"),Description("The style used to display the name of the month.")]
		public CalendarStyle TitleStyle
		{
			get {return cTitleStyle;}
		}		

		/// <summary>
		/// The style used to display the days of the month.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		DefaultValue((string)null),Category("Style"),Description("The style used to display the days of the month.")]
		public Style TodayDayStyle
		{
			get {return cTodayDayStyle;}
		}		
		
		/// <summary>
		/// Last year displayed in the dropdownlist.
		/// </summary>
		[Browsable(true),Category("Appearance"),Description("Last year displayed in the dropdownlist.")]
		public int ToYear
		{
			get {
				object o = this.intToYear;
				if (o == null) return System.DateTime.Today.Year + 10;
				else return (int)o;				
			}
			set	{  this.intToYear = value;	}		
		}
		
		
		/// <summary>
		/// Set the transparency of the calendar. 100 is fully transparent.
		/// </summary>
		[Category("Calendar Appearance"),Browsable(true),Description("Set the transparency of the calendar. 100 is fully transparent.")]
		public int Transparency
		{
			get {
				object o = this.intTransparency;
				if (o == null) return 100;
				else return (int)o;				
			}
			set	{ 
				// Accepts 0 to 100 inclusive. A value such as 101 or -1 is ignored and the
				// previous value stays.
				if (value >-1 && value < 101)
						intTransparency = value;	
			}
		}

		/// <summary>
		/// The style used to display the days of the month.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		DefaultValue((string)null),Category("Style"),Description("The style used to display the days of the month.")]
		public Style WeekendDayStyle
		{
			get {return cWeekendDayStyle;}
		}		
		
		
		/// <summary>
		/// Set the selected year.
		/// </summary>
		[Browsable(false),Category("Appearance"),Description("Set the selected year.")]
		public int Year
		{
			get {
				object o = this.intYear;
				if (o == null) return 0;
				else return (int)o;				
			}
			set	
			{ 
				// Rebuilds strDate like the Day and Month setters do.
				intYear = value;
				preComputeString();
			}
		}
		
		/// <summary>
		/// Set the zIndex of the control.
		/// </summary>
		[Category("Appearance"),Browsable(true),Description("Set the zIndex of the control.")]
		public int zIndex
		{
			// Reads and writes vZIndex directly, the same field that GetObjectData stores through
			// intZIndex.
			get {return vZIndex;}
			set {vZIndex = value;}
		}
		#endregion

		#region loadand save
	/// <summary>
		/// Reads default properties from a string
		/// </summary>
		/// <param name="value"></param>
		public void LoadFromString(string value)
		{
			// An empty string leaves every setting unchanged. A null argument throws at this
			// Length check before any conversion.
			if (value.Length != 0) 
			{            
				System.ComponentModel.TypeConverter converter = TypeDescriptor.GetConverter(typeof(DatePickerEditor)); 
				// The converter builds a temporary instance, and its values are then copied here
				// through the public setters. Range checks in the StartDay and Transparency
				// setters still apply, so out-of-range values in cnv are ignored.
				DatePickerEditor cnv = (DatePickerEditor)converter.ConvertFromInvariantString(value);

				this.BackgroundImage = cnv.BackgroundImage;
				this.BorderCollapse= cnv.BorderCollapse ;
				this.BorderStyle= cnv.BorderStyle;
				this.BorderWidth= cnv.BorderWidth;
				this.BorderColor= cnv.BorderColor;
				this.CalendarBorderWidth= cnv.CalendarBorderWidth; 
				this.CalendarHeight=cnv.CalendarHeight;
				this.CalendarWidth= cnv.CalendarWidth; 
				this.EditorEnabled=cnv.EditorEnabled;
				this.AutoFocus= cnv.AutoFocus; 
				// Day, Year and Month are copied at different points, and each setter rebuilds
				// strDate. The intermediate strings mix old and new parts, but Month is assigned
				// last of the date-related setters, so the final string reflects all copied
				// values.
				this.Day=cnv.Day;
				this.DropDownImage= cnv.DropDownImage;
				this.DateFormat=cnv.DateFormat;		
				this.DateSeparator = cnv.DateSeparator;
				this.Flat= cnv.Flat;
				this.BackColor= cnv.BackColor;
				this.FocusColor=cnv.FocusColor;
				this.FocusBorderColor =cnv.FocusBorderColor;
				this.Year= cnv.Year;
				this.FromYear= cnv.FromYear ;
				// GlyphImages and Hints are copied as references, so this instance takes over the
				// objects built by the converter rather than filling its own.
				this.GlyphImages =cnv.GlyphImages;
				this.GridLineColor =cnv.GridLineColor;
				this.GridLineWidth =cnv.GridLineWidth;
				this.Hints = cnv.Hints; 
				this.HoverColor =cnv.HoverColor;
				this.Month =cnv.Month;
				this.NavigationMode =cnv.NavigationMode;
				this.ShowNextMonth = cnv.ShowNextMonth;
				this.ShowPrevMonth= cnv.ShowPrevMonth;
				this.ShowNextYear =cnv.ShowNextYear;
				this.ShowPrevYear= cnv.ShowPrevYear;
				// Copied through the range-checked setter, so the value is taken only if it lies
				// between 1 and 7.
				this.StartDay =cnv.StartDay;
				this.ToYear = cnv.ToYear;
				this.Transparency =cnv.Transparency;
				// The styles, Font and the name lists have no setters and keep their current
				// contents after loading.
				this.zIndex = cnv.zIndex;
			}
		}
		#endregion

		
		#region internal variables
		private Hints cHints;
		/// <summary>
		/// The cached display text. preComputeString rebuilds it after date or format changes, and
		/// EditText can overwrite it directly.
		/// </summary>
		private string strDate;
		/// <summary>
		/// Day, month and year are kept as separate integers. Day 0 means no date, regardless of
		/// the other two.
		/// </summary>
		private int intDay;
		private int intMonth;
		private int intYear;
		/// <summary>
		/// Initialized inline, so GlyphImages is non-null on every construction path, including
		/// deserialization.
		/// </summary>
		private GlyphImages cGlyphImages = new GlyphImages();

		private CalendarStyle cDayStyle;
		private CalendarStyle cTitleStyle;
		private Style cDayHeaderStyle;
		private Style cWeekendDayStyle;
		private Style cLimitDayStyle;		
		private Style cTodayDayStyle;
		private int intWidth;
		private int intHeight;
		private int intCalendarBorderWidth;
		private string strBackgroundImage;
		private int  intBorderWidth;

		private bool blnBorderCollapse;
		private bool blnEnabled;
		private bool blnAutoFocus;
		private string strDropDownImage;

		private ListItemCollection colNames;
		private ListItemCollection colDays;

		/// <summary>
		/// Set to 200 by the constructor, and read by both zIndex and intZIndex.
		/// </summary>
		private int vZIndex;

		private DateFormatEnum intDateFormat;
		private DateSeparatorEnum intDateSeparator;
		private System.Boolean blnFlat;
		private System.Drawing.Color colorBackColor;
		private System.Drawing.Color colorGridLineColor;
		private System.Drawing.Color colorFocusBorderColor;
		private int intFromYear;
		private System.Drawing.Color colorFocusColor;
		private System.Drawing.Color colorHoverColor;
		private enumNavigationMode intNavigationMode;
		private System.Boolean blnShowNextMonth;
		private System.Boolean blnShowPrevMonth ;
		private System.Boolean blnShowNextYear;
		private System.Boolean blnShowPrevYear;
		private int intStartDay;
		private int intToYear;
		private int intTransparency;
		private int intGridLineWidth;
		private System.Web.UI.WebControls.BorderStyle eBorderStyle;
		/// <summary>
		/// Created in the constructor and used only to hold the FontInfo exposed by Font.
		/// </summary>
		private Style cFontStyle;
		private System.Drawing.Color colorBorderColor;
		/// <summary>

		/// Precompute the edit string value
		/// </summary>
		private void preComputeString()
		{
			// Maps the separator setting to one character. Any value other than Slash, Point or
			// Minus falls back to '/'.
			char Sep;
			switch (this.DateSeparator)
			{
				case DateSeparatorEnum.Slash:
					Sep ='/';
					break;
				case DateSeparatorEnum.Point:
					Sep ='.';
					break;
				case DateSeparatorEnum.Minus:
					Sep ='-';
					break;
				default:
					Sep ='/';
					break;						
			}
			// Joins the three parts in the chosen order with no zero padding. A format value
			// outside these four cases leaves strDate as it was.
			switch (this.DateFormat)
			{
				case DateFormatEnum.dmy:
					// For example, with Day 5, Month 3, Year 12 and the Point separator, this case
					// gives "5.3.12", while ymd would give "12.3.5".
					strDate = this.Day.ToString() + Sep.ToString() + this.Month.ToString() + Sep.ToString() + this.Year.ToString();
					break;
				case DateFormatEnum.mdy:
					strDate = this.Month.ToString() + Sep.ToString() + this.Day.ToString() + Sep.ToString() + this.Year.ToString();
					break;					
				case DateFormatEnum.ydm:
					strDate = this.Year.ToString() + Sep.ToString() + this.Day.ToString() + Sep.ToString() + this.Month.ToString();
					break;					
				case DateFormatEnum.ymd:
					strDate = this.Year.ToString() + Sep.ToString() + this.Month.ToString() + Sep.ToString() + this.Day.ToString();		
					break;
			}
			// Applied after formatting, so whenever Day is 0 the text is empty, whatever Month and
			// Year hold.
			if (this.Day == 0)
				strDate = "";
		}
			
		#endregion
		/// <summary>
		/// Set or get the selected Date
		/// </summary>
		[Browsable(true)]
		[DefaultValue("1-1-1")]
		public DateTime Date
		{
			get {
				// Day 0 is the "no date" marker and maps to DateTime.MinValue without looking at
				// Month or Year.
				if (this.Day ==0) 
					return(System.DateTime.MinValue); 
				
				// If Day is set but Month or Year is 0, or the three do not form a real date (for
				// example Day 31 with Month 2), the DateTime constructor throws
				// ArgumentOutOfRangeException.
				return new DateTime(Year,Month, Day);
			}
			set {
				// The value with day, month and year all equal to 1 (the date part of
				// DateTime.MinValue) clears the selection. Only Day is reset to 0, and Year and
				// Month keep their earlier values.
				if (value.Day==1 && value.Month==1 && value.Year==1)
				{
					this.Day=0;
				}
				else
				{
					// Year is set first and Day last. Each setter rebuilds strDate, so only the
					// string built after Day reflects the full new date.
					Year = value.Year;
					Month = value.Month;
					Day = value.Day;
				}
				// The extra rebuild also covers the clearing branch, although the Day setter there
				// has already produced the empty string.
				preComputeString();
			}
		}

		/// <summary>
		/// Sets or gets the text associated with the edit
		/// </summary>
		[Browsable(false)]
		public string EditText
		{
			// Returns the cached text, which is empty when no day is selected.
			get {return strDate;}
			// Writes the text directly without parsing it, so Day, Month, Year and Date do not
			// change. The next date or format change replaces this text.
			set { strDate = value;}
		}
		
	}	
}
