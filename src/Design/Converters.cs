namespace BraleTra.Design
{
	using System.ComponentModel;

	/// <summary>Lets the designer expand Hints into its four texts.</summary>
	public class HintsConverter : ExpandableObjectConverter
	{
	}

	/// <summary>Lets the designer expand AdvSelector's DropDown settings.</summary>
	public class DropDownConverter : ExpandableObjectConverter
	{
	}

	/// <summary>Lets the designer expand a CalendarStyle.</summary>
	public class CalendarStyleConverter : ExpandableObjectConverter
	{
	}
}
