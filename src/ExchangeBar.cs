/*
 * Carries a clicked menu item's caption and index to event handlers, and registers the "menuitem"
 * markup tag with the MenuItem type for the filtering control builder.
 */
using System;
using System.Drawing.Design;
using System.Web;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;
using System.ComponentModel.Design;
using BraleTra.Design;

namespace BraleTra
{
	public class ExchangeBarMenuEventArgs : EventArgs
	{
		string clickCaption;
		int clickIndex;

		/// <summary>
		/// Both values are stored without checks, so a null caption or a negative index reaches
		/// handlers as given.
		/// </summary>
		public ExchangeBarMenuEventArgs(string ClickCaption, int ClickItemIndex)
		{
			clickCaption = ClickCaption;
			clickIndex = ClickItemIndex;
		}

		public string Caption
		{
			get
			{
				return clickCaption;
			}
		}

		public int ItemIndex
		{
			get
			{
				return clickIndex;
			}
		}
	}

	internal class ExchangeBarMenuItemControlBuilder : FilterControlBuilder 
	{
		protected override void FillTagTypeTable()
		{
			Add("menuitem", typeof(MenuItem));
		}
	}
}
