using Xunit;

namespace BraleTra.Tests
{
	public class GridScriptTests
	{
		[Fact]
		public void GridPageCarriesItsClientScripts()
		{
			PageHost host = new PageHost((page, form) =>
			{
				AdvWebGrid g = new AdvWebGrid();
				g.ID = "g";
				form.Controls.Add(g);
				Column a = new Column(); a.Title = "Name"; g.Columns.Add(a);
				g.TotalRows = 1;
				g[0, 0] = "apple";
			});
			string html = host.Get();
			// The shared grid script, the date picker script, and the per-grid functions the cells call.
			Assert.Contains("function UpdatePostData(obj)", html);
			Assert.Contains("function CellClick(e, obj)", html);
			Assert.Contains("function GDPOpen(id, box, fmt, sep, start)", html);
			Assert.Contains("function gImageClick(img,r,c,s) { ImageClick(gObj,img,r,c,s); }", html);
			Assert.Contains("function gopenallnodes(img) { openallnodes(img,gObj); }", html);
		}
	}
}
