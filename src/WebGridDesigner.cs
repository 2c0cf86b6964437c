using System.Web.UI.Design;

namespace BraleTra
{
	/// <summary>
	/// Design-time helper for AdvWebGrid.
	/// </summary>
	public class WebGridDesigner : System.Web.UI.Design.ControlDesigner
	{
	}
}
