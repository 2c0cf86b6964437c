using System.Collections.Specialized;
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
			Assert.Contains("outlooktab_start('','Panel 2','JSCRIPT:activepanel_bar_2()')", html);
			Assert.Contains("__doPostBack('bar','CHANGE1#", html);
			Assert.Contains("bar_activateTab(0,true)", html);

			html = host.Post(new NameValueCollection { { "barAP", "1" } }, "bar", "CHANGE1#0");
			Assert.Equal(2, changed.PanelIndex);
			Assert.Contains("bar_activateTab(1,true)", html);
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
				if (page.IsPostBack) return;
				OutlookPanel panel = new OutlookPanel(); panel.Caption = "Mail"; bar.Panels.Add(panel);
				panel = new OutlookPanel(); panel.Caption = "Notes"; bar.Panels.Add(panel);
				foreach (string c in new[] { "A", "", "C" })
				{
					OutlookItem item = new OutlookItem(); item.Caption = c; item.Script = "run" + c + "();"; panel.Items.Add(item);
				}
			});
			string html = host.Get();
			Assert.Contains("runC();__doPostBack('bar','ITEMCLICK1#2')", html);

			html = host.Post(new NameValueCollection { { "barAP", "0" } }, "bar", "ITEMCLICK1#2");
			Assert.Equal(2, clicked.PanelIndex);
			Assert.Equal(3, clicked.ItemIndex);
			Assert.Contains("outlooktab_start('','Notes'", html);
			Assert.Contains("bar_activateTab(1,true)", html);
			html = host.Post(new NameValueCollection { { "barAP", "0" } });
			Assert.Contains("bar_activateTab(0,true)", html);
		}
	}
}
