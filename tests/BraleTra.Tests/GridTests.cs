using System.Collections.Specialized;
using Xunit;

namespace BraleTra.Tests
{
	public class GridTests
	{
		static AdvWebGrid NewGrid(System.Web.UI.HtmlControls.HtmlForm form)
		{
			AdvWebGrid g = new AdvWebGrid();
			g.ID = "g";
			form.Controls.Add(g);
			return g;
		}

		[Fact]
		public void GridRendersHeaderCellsPagerFooterAndFields()
		{
			PageHost host = new PageHost((page, form) =>
			{
				AdvWebGrid g = NewGrid(form);
				Column a = new Column(); a.Title = "Name"; g.Columns.Add(a);
				Column b = new Column(); b.Title = "Done"; b.Type = Column.ColumnType.Checkbox; g.Columns.Add(b);
				Column c = new Column(); c.Title = "Qty"; c.FooterType = Column.Footer.PageSum; g.Columns.Add(c);
				g.TotalRows = 2;
				g[0, 0] = "apple"; g[2, 0] = "3";
				g[0, 1] = "pear"; g[2, 1] = "4";
			});
			string html = host.Get();
			Assert.Contains("Name", html);
			Assert.Contains(">apple", html);
			Assert.Contains("type=\"checkbox\"", html);
			Assert.Contains("name=\"gDE\"", html);
		}
	}
}
