namespace BraleTra
{
	// Stand-in until Outlookbar.cs is built: CalendarStyle names Outlookbar.FGradientDirection.
	// Delete this file when Outlookbar.cs joins the build.
	public partial class Outlookbar
	{
		public enum FGradientDirection
		{
			gdHorizontal,
			gdVertical
		};
	}
}
