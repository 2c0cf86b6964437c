/*
 * Exercises Outlookbar and AdvSelector through PageHost. Each test builds the control in the page
 * form, checks script fragments of the first GET, then posts hidden fields named from the control
 * ID (barAP, selSI, selSST, selSSL) with an event target and argument. It then checks the raised
 * events and the state kept over postbacks. Several tests add content only when the page is not a
 * postback, and a second PageHost that shares the session under another path shows that stored
 * state is kept per page. The last test also checks designer serialization of the dropdown colours
 * through TypeDescriptor.
 */
using System.Collections.Specialized;
using System.ComponentModel;
using Xunit;

namespace BraleTra.Tests
{
	public class SelectorAndBarTests
	{
		[Fact]
		public void OutlookbarFillsDefaultPanelsAndChangesPanelOnPostback()
		{
			Outlookbar bar = null;
			ExchangeBarEventArgs changed = null;
			PageHost host = new PageHost((page, form) =>
			{
				bar = new Outlookbar(); bar.ID = "bar"; form.Controls.Add(bar);
				bar.OnPanelChange += (s, e) => changed = e;
			});
			string html = host.Get();
			Assert.DoesNotContain("outlookbar", html);
			Assert.DoesNotContain("<#SETTINGS>", html);
			// With no panels added, the bar supplies its own; one is captioned Panel 2 and its tab
			// calls activepanel_bar_2.
			Assert.Contains("outlooktab_start('','Panel 2','JSCRIPT:activepanel_bar_2()')", html);
			Assert.Contains("__doPostBack('bar','CHANGE1#", html);
			Assert.Contains("bar_activateTab(0,true)", html);

			// Posting barAP 1 with argument CHANGE1#0 raises OnPanelChange; the event reports
			// panel 2 while activateTab gets 1.
			html = host.Post(new NameValueCollection { { "barAP", "1" } }, "bar", "CHANGE1#0");
			Assert.Equal(2, changed.PanelIndex);
			Assert.Contains("bar_activateTab(1,true)", html);
			// An empty barAP keeps the last active tab rather than resetting it to 0.
			html = host.Post(new NameValueCollection { { "barAP", "" } });
			Assert.Contains("bar_activateTab(1,true)", html);
		}

		[Fact]
		public void OutlookbarKeepsPanelsInSessionAndRaisesItemClick()
		{
			Outlookbar bar = null;
			ExchangeBarEventArgs clicked = null;
			PageHost host = new PageHost((page, form) =>
			{
				bar = new Outlookbar(); bar.ID = "bar"; form.Controls.Add(bar);
				bar.OnItemClick += (s, e) => clicked = e;
				// Panels are added only on the first request, so the postback asserts depend on
				// the bar restoring them from session.
				if (page.IsPostBack) return;
				OutlookPanel panel = new OutlookPanel(); panel.Caption = "Mail"; bar.Panels.Add(panel);
				panel = new OutlookPanel(); panel.Caption = "Jim's notes"; bar.Panels.Add(panel);
				// The empty caption in the middle is still added as an item, so C is the third
				// item.
				foreach (string c in new[] { "A", "", "C" })
				{
					OutlookItem item = new OutlookItem(); item.Caption = c; item.Script = "run" + c + "();"; panel.Items.Add(item);
				}
			});
			string html = host.Get();
			// An item's own Script runs before its postback, whose argument ITEMCLICK1#2 names
			// panel 1 and item 2.
			Assert.Contains("runC();__doPostBack('bar','ITEMCLICK1#2')", html);

			html = host.Post(new NameValueCollection { { "barAP", "0" } }, "bar", "ITEMCLICK1#2");
			Assert.Equal(2, clicked.PanelIndex);
			// For ITEMCLICK1#2 the event reports PanelIndex 2 and ItemIndex 3, each one more than
			// the number in the argument.
			Assert.Equal(3, clicked.ItemIndex);
			// The apostrophe in the caption is escaped as \' inside the single-quoted script
			// string.
			Assert.Contains("outlooktab_start('','Jim\\'s notes'", html);
			Assert.Contains("bar_activateTab(1,true)", html);
			// A barAP of 0 with no event target switches the active tab back to 0.
			html = host.Post(new NameValueCollection { { "barAP", "0" } });
			Assert.Contains("bar_activateTab(0,true)", html);

			// A bar with the same id on another page of the same visit keeps its own panels apart.
			new PageHost((page, form) => { Outlookbar other = new Outlookbar(); other.ID = "bar"; form.Controls.Add(other); })
				{ Session = host.Session, Path = "Other.aspx" }.Get();
			// The other page rendered a bar with the same id and no panels, yet this page still
			// renders its own panels.
			Assert.Contains("outlooktab_start('','Jim\\'s notes'", host.Post(new NameValueCollection { { "barAP", "1" } }));
		}

		/// <summary>
		/// The third item is Custom with value "b", which selCV echoes once that item is picked.
		/// </summary>
		static void AddColors(AdvSelector sel)
		{
			sel.AddItem(AdvSelectorItem.ItemType.Color, "Automatic", "", "", System.Drawing.Color.Black, "", AdvSelectorItem.ItemSize.Full);
			sel.AddItem(AdvSelectorItem.ItemType.Color, "", "", "Red", System.Drawing.Color.Red, "", AdvSelectorItem.ItemSize.Normal);
			sel.AddItem(AdvSelectorItem.ItemType.Custom, "Blue's", "b", "", System.Drawing.Color.Blue, "", AdvSelectorItem.ItemSize.Normal);
		}

		[Fact]
		public void AdvSelectorTakesThePickedItemAndRaisesClick()
		{
			AdvSelector sel = null;
			bool clicked = false;
			PageHost host = new PageHost((page, form) =>
			{
				sel = new AdvSelector(); sel.ID = "sel"; sel.ShowSelectedText = true; sel.Hint = "it's"; AddColors(sel);
				sel.AddItem(AdvSelectorItem.ItemType.Font, "Mono", "Courier New", "", System.Drawing.Color.Empty, "", AdvSelectorItem.ItemSize.Normal);
				sel.Click += (s, e) => clicked = true;
				form.Controls.Add(sel);
			});
			string html = host.Get();
			Assert.Contains("function asi_Create(", html);
			Assert.Contains("'Automatic','#000000');selcef('sel');", html);
			Assert.Contains("asi_Create('AdvSelector',", html);
			Assert.Contains(",3,'Mono','Courier New');selcef('sel');", html);
			// The apostrophe in Hint is escaped inside the single-quoted script argument.
			Assert.Contains(",true,true,'it\\'s','');", html);
			// selSI holds -1 while nothing is picked.
			Assert.Equal("-1", host.Field("selSI"));

			// Target sel with argument btnclick raises Click, and selSI 2 picks the third item,
			// whose value b then appears in selCV.
			html = host.Post(new NameValueCollection { { "selSI", "2" } }, "sel", "btnclick");
			Assert.True(clicked);
			Assert.Equal(2, sel.SelectedIndex);
			Assert.Equal("b", host.Field("selCV"));
			Assert.Contains("asi_Create('Blue\\'s',", html);
		}

		[Fact]
		public void AdvSelectorInAUserControlHasIdsThatItsStylesAndPostMatch()
		{
			AdvSelector sel = null;
			PageHost host = new PageHost((page, form) =>
			{
				System.Web.UI.UserControl uc = new System.Web.UI.UserControl(); uc.ID = "uc"; form.Controls.Add(uc);
				sel = new AdvSelector(); sel.ID = "sel"; AddColors(sel); uc.Controls.Add(sel);
			});
			// Inside uc the generated ids join the prefix without a separator, as the style class
			// ucselcolor and the posted field ucselSI show.
			Assert.Contains(".ucselcolor{", host.Get());
			host.Post(new NameValueCollection { { "ucselSI", "1" } });
			Assert.Equal(1, sel.SelectedIndex);
		}

		[Fact]
		public void AdvSelectorKeepsItemsDropDownAndPopupPositionOverPostbacks()
		{
			AdvSelector sel = null;
			PageHost host = new PageHost((page, form) =>
			{
				sel = new AdvSelector(); sel.ID = "sel";
				// Items and column count are set only on the GET, so the asserts check that they
				// are restored on postback.
				if (!page.IsPostBack) { AddColors(sel); sel.DropDown.Columns = 3; }
				form.Controls.Add(sel);
			});
			host.Get();
			string html = host.Post(new NameValueCollection { { "selSI", "1" }, { "selSST", "40px" }, { "selSSL", "" } });
			Assert.Equal(3, sel.Items.Count);
			// The dropdown width is 80 per column plus 2 per column plus 9, so 3 columns give 240
			// + 6 + 9 = 255.
			Assert.Contains("width:" + (80 * 3 + 2 * 3 + 9) + ";", html);
			// The posted selSST top is written back into the popup's position script and into its
			// hidden field.
			Assert.Contains("document.getElementById('selpopup').style.top = '40px';", html);
			Assert.Equal("40px", host.Field("selSST"));

			// A selector with the same id on another page of the same visit keeps its own items apart.
			new PageHost((page, form) => { AdvSelector other = new AdvSelector(); other.ID = "sel"; form.Controls.Add(other); })
				{ Session = host.Session, Path = "Other.aspx" }.Get();
			host.Post(new NameValueCollection { { "selSI", "1" } });
			Assert.Equal(3, sel.Items.Count);

			// The designer writes a dropdown colour exactly when it differs from the one a new dropdown starts with.
			PropertyDescriptorCollection props = TypeDescriptor.GetProperties(sel.DropDown);
			// A fresh dropdown's colours match the starting ones, so they are not serialized;
			// after White and WhiteSmoke are assigned, both are.
			Assert.False(props["BackColor"].ShouldSerializeValue(new AdvSelectorDropDown()));
			Assert.False(props["BackColorTo"].ShouldSerializeValue(new AdvSelectorDropDown()));
			sel.DropDown.BackColor = System.Drawing.Color.White;
			sel.DropDown.BackColorTo = System.Drawing.Color.WhiteSmoke;
			Assert.True(props["BackColor"].ShouldSerializeValue(sel.DropDown));
			Assert.True(props["BackColorTo"].ShouldSerializeValue(sel.DropDown));
		}
	}
}
