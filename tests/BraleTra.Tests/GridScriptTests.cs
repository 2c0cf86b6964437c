/*
 * Checks the client script an AdvWebGrid writes: the shared grid and date-picker functions, the
 * per-grid wrappers named from the grid id, and where formula recalculation updates the post data.
 * The tests find substrings in the rendered HTML and compare their positions.
 */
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

		/// <summary>
		/// Builds a one-row grid with one column per given type, each with the formula "C0*2", and
		/// a date string in cell 0,0.
		/// </summary>
		static string Render(params Column.ColumnType[] types)
		{
			return new PageHost((page, form) =>
			{
				AdvWebGrid g = new AdvWebGrid();
				g.ID = "g";
				form.Controls.Add(g);
				foreach (Column.ColumnType t in types) { Column c = new Column(); c.Type = t; c.Formula = "C0*2"; g.Columns.Add(c); }
				g.TotalRows = 1;
				g[0, 0] = "01/02/2024";
			}).Get();
		}

		[Fact]
		public void DoCalcFillsThePostDataAfterTheFormulas()
		{
			string html = Render(Column.ColumnType.DynEdit, Column.ColumnType.DynText);
			int calc = html.IndexOf("gObj.prototype.DoCalc");
			// After the start of the DoCalc prototype, UpdatePostData must come after the formula
			// result is written, so the post data carries the computed values.
			Assert.True(html.IndexOf("UpdatePostData(gObj);", calc) > html.IndexOf(".innerHTML = result;", calc));
		}

		[Fact]
		public void TypedDynDatePickerDateRunsDoCalc()
		{
			string html = Render(Column.ColumnType.DynDatePicker);
			Assert.Contains("this.HasDynFunc = true;", html);
			// A DynDatePicker column marks the grid as having dynamic functions, and its cell
			// input, with id grid id plus R0C0 and 76px wide, calls DoCalc on change.
			Assert.Contains("id=\"gR0C0\" value=\"01/02/2024\" style=\"width:76px\" onChange=\"gObj.DoCalc(gObj);\">", html);
		}
	}
}
