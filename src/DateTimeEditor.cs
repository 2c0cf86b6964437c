/*
 * Holds date and time editing options: the date field order, the date and time separators, whether
 * seconds and the year are shown, and a free edit text. The settings can be stored in two ways.
 * Through ISerializable, the object writes and reads five named values. Through the TypeConverter
 * attribute, SaveToString and LoadFromString convert the object to invariant text and back. Both
 * paths carry the same five settings, and neither carries EditText.
 */
using System;
using System.ComponentModel;

namespace BraleTra
{
	/// <summary>DateTimeEditor. This class holds the date and time edit settings</summary>
	[Serializable()]
	[TypeConverter(typeof(datetimeConverter))]
	public class DateTimeEditor : System.Runtime.Serialization.ISerializable
	{
		private DateTimeFormatEnum dateFormat;
		private DateSeparatorEnum dateSeparator;
		private TimeSeparatorEnum timeSeparator;
		private bool showSeconds;
		private bool showYear;
		private string editText;
		/// <summary>Constructor of the DateTimeEditor class</summary>
		public DateTimeEditor()
		{
			// These defaults match the fallback values in the property getters, so a new instance
			// and the getters agree.
			dateFormat = DateTimeFormatEnum.dmy;
			dateSeparator = DateSeparatorEnum.Slash;
			timeSeparator = TimeSeparatorEnum.DoublePoint;
			showSeconds = false;
			showYear = true;
		}
		/// <summary>Used during the deserialization</summary>
		protected DateTimeEditor(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			// Reads the five keys written by GetObjectData. A key renamed on only one side breaks
			// deserialization. EditText is not restored, so it stays null here.
			dateFormat = ((DateTimeFormatEnum )info.GetInt32("DateFormat"));
			dateSeparator = ((DateSeparatorEnum )info.GetInt32("DateSeparator"));
			timeSeparator = ((TimeSeparatorEnum )info.GetInt32("TimeSeparator"));
			showSeconds = info.GetBoolean("ShowSeconds");
			showYear = info.GetBoolean("ShowYear");
		}
		/// <summary>
		/// This is an explicit interface implementation, so it is reachable only through an
		/// ISerializable reference. editText is not written.
		/// </summary>
		void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			info.AddValue("DateFormat", dateFormat, typeof(DateTimeFormatEnum ));
			info.AddValue("DateSeparator", dateSeparator, typeof(DateSeparatorEnum ));
			info.AddValue("TimeSeparator", timeSeparator, typeof(TimeSeparatorEnum ));
			info.AddValue("ShowSeconds", showSeconds);
			info.AddValue("ShowYear", showYear);
		}
		/// <summary>Gets or sets the date format</summary>
		[Category("Appearance"), Bindable(true), Description("Specifies the chosen date format")]
		public DateTimeFormatEnum DateFormat
		{
			get
			{
				// A boxed enum is never null, so this getter returns dateFormat; the same holds
				// for the other enum getters.
				object value = dateFormat;
				if(value != null)
				{
					return (DateTimeFormatEnum)value;
				}
				return DateTimeFormatEnum.dmy;
			}
			set
			{
				dateFormat = value;
			}
		}
		///<summary>Gets or sets the date separator</summary>
		[Category("Appearance"), Bindable(true), Description("Specifies the Date Separator token")]
		public DateSeparatorEnum DateSeparator
		{
			get
			{
				object value = dateSeparator;
				if(value != null)
				{
					return (DateSeparatorEnum)value;
				}
				return DateSeparatorEnum.Slash;
			}
			set
			{
				dateSeparator = value;
			}
		}
		/// <summary>Gets or sets the time separator</summary>
		[Category("Appearance"), Bindable(true), Description("Specifies the Time Separator token")]
		public TimeSeparatorEnum TimeSeparator
		{
			get
			{
				object value = timeSeparator;
				if(value != null)
				{
					return (TimeSeparatorEnum)value;
				}
				return TimeSeparatorEnum.DoublePoint;
			}
			set
			{
				timeSeparator = value;
			}
		}
		/// <summary>Gets or sets the show of the seconds</summary>
		[Category("Appearance"), Bindable(true), Description("Specifies if the time edit shows the Seconds value")]
		public bool ShowSeconds
		{
			get
			{
				object value = showSeconds;
				// A boxed bool is never null, so this returns showSeconds. Likewise ShowYear
				// returns showYear.
				return value != null && ((bool)value);
			}
			set
			{
				showSeconds = value;
			}
		}
		/// <summary>Gets or sets the show of the year</summary>
		[Category("Appearance"), Bindable(true), Description("Specifies if the date edit shows the Years value")]
		public bool ShowYear
		{
			get
			{
				object value = showYear;
				return value == null || ((bool)value);
			}
			set
			{
				showYear = value;
			}
		}
		/// <summary>Restore the setting from a string</summary>
		public void LoadFromString(string value)
		{
			// An empty string leaves the current settings unchanged, and a null string throws on
			// Length. A non-empty string is parsed by the converter from the class attribute, then
			// its five settings are copied through the setters, and EditText is left untouched.
			if(value.Length != 0)
			{
				DateTimeEditor converted = (DateTimeEditor)TypeDescriptor.GetConverter(typeof(DateTimeEditor)).ConvertFromInvariantString(null, value);
				DateFormat = converted.DateFormat;
				DateSeparator = converted.DateSeparator;
				TimeSeparator = converted.TimeSeparator;
				ShowSeconds = converted.ShowSeconds;
				ShowYear = converted.ShowYear;
			}
		}
		/// <summary>Saves the setting to a string</summary>
		public string SaveToString()
		{
			// The text layout is whatever the attached converter produces, and LoadFromString
			// reads back that same form.
			return TypeDescriptor.GetConverter(typeof(DateTimeEditor)).ConvertToInvariantString(this);
		}
		private void CheckValues()
		{
		}
		/// <summary>Gets or sets the editor string</summary>
		[Browsable(false)]
		public string EditText
		{
			// Hidden from property browsers and not included in either storage path, so it only
			// lives in memory.
			get
			{
				return editText;
			}
			set
			{
				editText = value;
			}
		}
	}
}
