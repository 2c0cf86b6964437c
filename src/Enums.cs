/*
 * Declares the enumerations the controls use as property types. They hold no logic; the order of
 * their members fixes their numeric values.
 */
namespace BraleTra
{
	/// <summary>Key filter of AdvEdit; AdvEdit writes the position as the script's code 0-6.</summary>
	public enum EType { String, Numeric, Float, UpperCase, MixedCase, LowerCase, Hex }

	/// <summary>Written as the CSS text-align value.</summary>
	public enum ETextAlign { Left, Center, Right }

	/// <summary>
	/// Each member's numeric value is its position counting from 0; for example, YearMonthDay is 2.
	/// </summary>
	public enum EDateFormat { DayMonthYear, MonthDayYear, YearMonthDay, YearDayMonth }

	public enum ELabelPosition { TopLeft, TopRight, BottomLeft, BottomRight }

	public enum TCodeType { ctScript, ctCSS, ctRaw }

	public enum PType { Button, Image }

	public enum WType { Absolute, Percent }

	public enum ESortFormat { Alphabetic, Date, Numeric, Float }

	public enum FStyle { Flat }

	public enum FMouseSelect { None, Edit }

	public enum DetailRow { Normal, AllOpen }

	public enum DateFormatEnum { dmy, mdy, ymd, ydm }

	public enum DateSeparatorEnum { Slash, Point, Minus }

	public enum DateTimeFormatEnum { dmy }

	public enum TimeSeparatorEnum { DoublePoint, Point, Minus }

	public enum enumNavigationMode { PreviousNext }

	/// <summary>
	/// AutoFormFillDropDown uses this for its gradient and defaults to Vertical.
	/// </summary>
	public enum GradientDirection { Vertical, Horizontal }
}
