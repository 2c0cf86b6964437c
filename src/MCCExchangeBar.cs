/*
 * Declares enumerations for open behaviour (click or hover), design-time display mode, and eight
 * space saver positions.
 */
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web;

namespace BraleTra
{
	#region Enumerations
	public enum OpenTypes { OpenOnClick, OpenOnMouseOver }
	public enum DesignTimeShow { ExchangeBar, SpaceSaver }
	public enum SpaceSaverPosition { TopLeft, TopRight, LeftTop, RightTop, BottomLeft, BottomRight, LeftBottom, RightBottom }
	#endregion
}
