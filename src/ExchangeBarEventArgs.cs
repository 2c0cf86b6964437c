/*
 * Carries a panel index and an item index to event handlers. Both are fixed in the constructor and
 * exposed read-only, without any range check, so handlers receive exactly what the raiser passed.
 */
using System;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Web.UI.Design;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI;
using BraleTra.Design;
using System.Web.SessionState;
using System.Web;
using System.Web.Caching;
using System.Security.Permissions;
namespace BraleTra
{
	/// <summary>
	/// Summary description for ExchangeBarEventArgs
	/// </summary>

	public class ExchangeBarEventArgs : EventArgs
	{
		public ExchangeBarEventArgs(int panelIndex, int itemIndex)
		{
		   _PanelIndex = panelIndex;
		   _ItemIndex  = itemIndex;
		}

		private int _PanelIndex;
		private int _ItemIndex;

		public int PanelIndex
		   {
			 get{ return _PanelIndex;}
		   }

		public int ItemIndex
		   {
			 get{ return _ItemIndex;}
		   }
	}
}
