/*
 * Checks how AdvWebGrid renders its columns, cells, pager, footers and hidden fields, and how
 * posted fields and postback arguments such as "sort0", "next", "page9", "edit1", "cncl" or
 * "cmov0,1" change its cells, selection, page and events. Host builds grid "g" in a delegate that
 * runs on every request, so setup values are applied again before each post. Grid then finds the
 * instance built for the latest request. Cells are addressed as g[column, row].
 */
using System;
using System.Collections.Specialized;
using System.Data;
using Xunit;

namespace BraleTra.Tests
{
	public class GridTests
	{
		/// <summary>A page with grid "g": setup adds its columns and cells before it joins the form.</summary>
		static PageHost Host(Action<AdvWebGrid> setup)
		{
			return new PageHost((page, form) =>
			{
				AdvWebGrid g = new AdvWebGrid();
				g.ID = "g";
				setup(g);
				form.Controls.Add(g);
			});
		}

		/// <summary>
		/// Looks the grid up on the page the host holds now, so assertions made after a post read
		/// that post's instance.
		/// </summary>
		static AdvWebGrid Grid(PageHost host) { return (AdvWebGrid)host.Page.Form1.FindControl("g"); }

		static Column Col(AdvWebGrid g, string title, Column.ColumnType type)
		{
			Column c = new Column();
			c.Title = title;
			c.Type = type;
			g.Columns.Add(c);
			return c;
		}

		/// <summary>
		/// TotalRows is set to the number of values before writing. A later Fill of another column
		/// sets it again, so columns filled with equal counts keep all their rows.
		/// </summary>
		static void Fill(AdvWebGrid g, int col, params string[] values)
		{
			g.TotalRows = values.Length;
			for (int r = 0; r < values.Length; r++) g[col, r] = values[r];
		}

		/// <summary>
		/// Keys and values alternate, key first, so ("gCB", "010||") sets field gCB. An even count
		/// is needed.
		/// </summary>
		static NameValueCollection Fields(params string[] kv)
		{
			NameValueCollection f = new NameValueCollection();
			for (int i = 0; i < kv.Length; i += 2) f[kv[i]] = kv[i + 1];
			return f;
		}

		[Fact]
		public void ScrollingGridRendersWithoutADisplay()
		{
			PageHost host = Host(g =>
			{
				Col(g, "Fruit", Column.ColumnType.Normal);
				Fill(g, 0, "apple", "pear");
				g.Scroll.Enable = true;
			});
			Assert.Contains("SyncScroll(", host.Get());
		}

		[Fact]
		public void GridRendersHeaderCellsPagerFooterAndFields()
		{
			PageHost host = Host(g =>
			{
				Col(g, "Fruit", Column.ColumnType.Normal);
				Col(g, "Done", Column.ColumnType.Checkbox).ForeColor = System.Drawing.Color.Red;
				Col(g, "Mail", Column.ColumnType.Email).FooterText = "the foot";
				// With two rows per page, "plum" in row 2 falls on page two. It is left out of the
				// page, and a 'next' postback link is written.
				g.RowCount = 2;
				Fill(g, 0, "apple", "pear", "plum");
				// Selecting row 0 renders its checkbox cell checked. The column's red ForeColor
				// comes out as color:#FF0000.
				g.Selected[0] = true;
				g[2, 1] = "a@b.org";
			});
			string html = host.Get();
			Assert.Contains(">Fruit<", html);
			Assert.Contains("<div id=\"gR0C0\" style=\"width:100px;overflow:hidden;\">apple</div>", html);
			Assert.Contains("<input type=\"checkbox\" id=\"gR0C1\" checked>", html);
			Assert.Contains("style=\"width:100px;color:#FF0000;\"", html);
			Assert.Contains("<a id=\"gR1C2\" href=\"mailto:a@b.org\">a@b.org</a>", html);
			Assert.DoesNotContain("plum", html);
			Assert.Contains("__doPostBack('g','next')", html);
			Assert.Contains("the foot", html);
			foreach (string f in new[] { "DE", "HT", "CB", "RC", "SR" })
				Assert.NotNull(host.Field("g" + f));

			// Subtitles render beside a last column whose title spans both header rows.
			html = Host(g =>
			{
				Col(g, "Fruit", Column.ColumnType.Normal).SubTitle = "kind";
				Col(g, "Mail", Column.ColumnType.Normal).TitleRowSpan = true;
			}).Get();
			// The last column's title spans both header rows with rowspan 2, beside the subtitle
			// "kind".
			Assert.Contains("rowspan=\"2\"", html);
			Assert.Contains("kind", html);
		}

		[Fact]
		public void FooterSumsTheShownPageOnly()
		{
			PageHost host = Host(g =>
			{
				Column c = Col(g, "Qty", Column.ColumnType.Normal);
				c.FooterType = Column.Footer.PageSum;
				c.DynPrecision = 1;
				c.FooterFormat = "'sum='0.0";
				g.RowCount = 3;
				g.StartPage = 2;
				// Page 2 at three rows a page covers rows 3 to 5: "2.5", "" and "4". The empty
				// cell adds nothing, so the sum is 6.5, and the 100s on pages one and three are
				// left out.
				Fill(g, 0, "100", "100", "100", "2.5", "", "4", "100");
			});
			Assert.Contains("sum=6.5", host.Get());
		}

		[Fact]
		public void FooterMaxAndMinSeedFromTheFirstNumberAndSkipText()
		{
			PageHost host = Host(g =>
			{
				Column max = Col(g, "Max", Column.ColumnType.Normal), min = Col(g, "Min", Column.ColumnType.Normal);
				max.FooterType = Column.Footer.PageMax;
				max.FooterFormat = "0'|max'";
				min.FooterType = Column.Footer.PageMin;
				min.FooterFormat = "0'|min'";
				// Column 0's max skips "n/a" and "" and comes out as -1. Had it started from 0
				// instead of the first number, -3, it would show 0. Column 1's min is 0.
				Fill(g, 0, "-3", "-1", "n/a", "-7", "");
				Fill(g, 1, "4", "0", "7", "2", "9");
			});
			string html = host.Get();
			Assert.Contains(">-1|max", html);
			Assert.Contains(">0|min", html);
		}

		[Fact]
		public void FooterAverageOfAnEmptyGridIsZero()
		{
			PageHost host = Host(g =>
			{
				Column c = Col(g, "Qty", Column.ColumnType.Normal);
				c.FooterType = Column.Footer.PageAvg;
				c.FooterFormat = "'avg='0";
				// With no rows, the average footer prints 0.
				g.TotalRows = 0;
			});
			Assert.Contains("avg=0", host.Get());
		}

		[Fact]
		public void RowAndColumnCallsTakeCellsNeverSet()
		{
			PageHost host = Host(g =>
			{
				Col(g, "A", Column.ColumnType.Normal);
				Col(g, "B", Column.ColumnType.Button);
				Fill(g, 0, "a0", "a1");
				// Rows 2 and 3 exist only through TotalRows and were never written. After the
				// calls below, swapping rows 0 and 3 leaves column 0 as "", "a1", "", "a0", with
				// unwritten cells read as "".
				g.TotalRows = 4;
				g.InsertRows(3, 1);
				g.RemoveRows(3, 1);
				g.SwapRows(0, 3);
				g.ClearColumns(1, 1);
				g.InsertColumns(2, 1);
				g.RemoveColumns(1, 1);
			});
			host.Get();
			Assert.Equal(new[] { "", "a1", "", "a0" }, Rows(Grid(host), 0));
		}

		[Fact]
		public void SortOrdersByFormatAndTogglesDirection()
		{
			PageHost host = Host(g =>
			{
				Col(g, "N", Column.ColumnType.Normal).SortFormat = ESortFormat.Numeric;
				Col(g, "A", Column.ColumnType.Normal).SortFormat = ESortFormat.Alphabetic;
				Fill(g, 0, "10", "9", "100");
				for (int r = 0; r < 3; r++) g[1, r] = g[0, r];
			});
			host.Get();
			// The first "sort0" orders column 0 numerically: 9, 10, 100. The same argument again
			// reverses the order to 100, 10, 9.
			host.Post(Fields(), "g", "sort0");
			Assert.Equal(new[] { "9", "10", "100" }, Rows(Grid(host), 0));
			Assert.Contains("<font face=\"webdings\">5</font>", host.Html);
			host.Post(Fields(), "g", "sort0");
			Assert.Equal(new[] { "100", "10", "9" }, Rows(Grid(host), 0));
			// Column 1 holds the same strings but sorts alphabetically, so "100" comes before "9".
			host.Post(Fields(), "g", "sort1");
			Assert.Equal(new[] { "10", "100", "9" }, Rows(Grid(host), 1));
		}

		[Fact]
		public void TickFollowsItsRowThroughASort()
		{
			PageHost host = Host(g =>
			{
				Col(g, "Fruit", Column.ColumnType.Normal);
				Col(g, "Qty", Column.ColumnType.Normal).SortFormat = ESortFormat.Numeric;
				Col(g, "Sel", Column.ColumnType.Checkbox);
				Fill(g, 0, "Apple", "Pear", "Plum");
				Fill(g, 1, "5", "1", "3");
			});
			host.Get();
			// In gCB "010||", the first part ticks row 1, Pear, which has quantity 1. Sorting by
			// Qty moves Pear to row 0, and the tick must move with it to gR0C2.
			host.Post(Fields("gCB", "010||"), "g", "sort1");
			Assert.Equal("Pear", Grid(host)[0, 0]);
			Assert.Contains("<input type=\"checkbox\" id=\"gR0C2\" checked>", host.Html);
			Assert.DoesNotContain("<input type=\"checkbox\" id=\"gR1C2\" checked>", host.Html);
		}

		static string[] Rows(AdvWebGrid g, int col)
		{
			string[] r = new string[g.TotalRows];
			for (int i = 0; i < r.Length; i++) r[i] = g[col, i];
			return r;
		}

		[Fact]
		public void PostedEditsChangeCellsAndRaiseCellChange()
		{
			string log = "";
			PageHost host = Host(g =>
			{
				Col(g, "A", Column.ColumnType.Normal);
				Col(g, "B", Column.ColumnType.Normal).Editor = Column.ColumnEditor.Edit;
				Col(g, "C", Column.ColumnType.Normal).Editor = Column.ColumnEditor.Edit;
				Fill(g, 0, "a0", "a1");
				g.EditRow = 1;
				g.BeforeCellChange += (s, e) => log += "before" + e.Row + e.Column + ";";
				g.AfterCellChange += (s, e) => log += "after" + e.Row + e.Column + ";";
			});
			host.Get();
			// gDE lists R<row>C<col>^value edits. R0C0 changes "a0" to "x". R5 lies past the two
			// rows and is dropped. R1C0 repeats the value already held, so neither of those two
			// raises events. gHT fills edit row 1's editable columns B and C in order.
			host.Post(Fields("gDE", "R0C0^x|R5C0^out|R1C0^a1|", "gHT", "b1|c1|"));
			AdvWebGrid grid = Grid(host);
			Assert.Equal("x", grid[0, 0]);
			Assert.Equal("b1", grid[1, 1]);
			Assert.Equal("c1", grid[2, 1]);
			Assert.Equal("before00;after00;before11;after11;before12;after12;", log);
		}

		[Fact]
		public void PostedCheckBoxesSelectRowsAndOpenDetails()
		{
			string selects = "";
			PageHost host = Host(g =>
			{
				Col(g, "A", Column.ColumnType.Normal);
				Col(g, "Sel", Column.ColumnType.Checkbox);
				Fill(g, 0, "a0", "a1", "a2");
				g.RowSelect += (s, e) => selects += e.Row + e.Type + ";";
			});
			host.Get();
			// gCB has three '|'-separated parts: one selection flag per row, one open-detail flag
			// per row, then cell edits. Here, rows 1 and 2 get selected, row 0's details open, and
			// cell 0,0 becomes "cb".
			host.Post(Fields("gCB", "011|100|R0C0^cb|"));
			AdvWebGrid grid = Grid(host);
			Assert.Equal("1Select;2Select;", selects);
			Assert.False(grid.Selected[0]);
			Assert.True(grid.Selected[2]);
			Assert.True(grid.DetailStates[0]);
			Assert.False(grid.DetailStates[1]);
			// Row 2's selection also writes "1" into its checkbox-column cell.
			Assert.Equal("1", grid[1, 2]);
			Assert.Equal("cb", grid[0, 0]);
			selects = "";
			// A later post with no fields keeps the selection and open details, and raises no
			// RowSelect.
			host.Post(Fields());
			Assert.True(Grid(host).Selected[2]);
			Assert.True(Grid(host).DetailStates[0]);
			Assert.Equal("", selects);
		}

		[Fact]
		public void PagerMovesWithinThePageCountAndRaisesPageEvents()
		{
			string log = "";
			PageHost host = Host(g =>
			{
				Col(g, "A", Column.ColumnType.Normal);
				g.RowCount = 2;
				Fill(g, 0, "r0", "r1", "r2", "r3", "r4");
				g.BeforePageChange += (s, e) => log += "before" + e.Page + ";";
				g.AfterPageChange += (s, e) => log += "after" + e.Page + ";";
			});
			host.Get();
			host.Post(Fields(), "g", "next");
			Assert.Contains(">r2<", host.Html);
			Assert.DoesNotContain(">r0<", host.Html);
			// Five rows at two a page make three pages, so asking for page 9 stops at page 3. Each
			// move logs the new page before and after.
			host.Post(Fields(), "g", "page9");
			Assert.Equal(3, Grid(host).StartPage);
			host.Post(Fields(), "g", "first");
			Assert.Equal(1, Grid(host).StartPage);
			Assert.Equal("before2;after2;before3;after3;before1;after1;", log);
		}

		[Fact]
		public void RowCountSelectChangesTheRowsShown()
		{
			PageHost host = Host(g =>
			{
				Col(g, "A", Column.ColumnType.Normal);
				g.RowCount = 2;
				Fill(g, 0, "r0", "r1", "r2", "r3");
				g.Controller.RowCountSelect = true;
				foreach (string v in new[] { "2", "20" }) g.Controller.RowCountValues.Add(v);
			});
			host.Get();
			Assert.DoesNotContain(">r2<", host.Html);
			Assert.Contains("VALUE=\"2\" selected", host.Html);
			Assert.DoesNotContain("VALUE=\"20\" selected", host.Html);
			// "slct3" sets RowCount to 3 even though only 2 and 20 are offered, and row r2 then
			// shows.
			host.Post(Fields(), "g", "slct3");
			Assert.Equal(3, Grid(host).RowCount);
			Assert.Contains(">r2<", host.Html);
		}

		[Fact]
		public void EditPostAndCancelARow()
		{
			PageHost host = Host(g =>
			{
				Col(g, "A", Column.ColumnType.Normal).Editor = Column.ColumnEditor.Edit;
				Fill(g, 0, "r0", "r1");
			});
			host.Get();
			host.Post(Fields(), "g", "edit1");
			Assert.Equal(1, Grid(host).EditRow);
			Assert.Contains("<input type=\"text\" id=\"gR1C0\" value=\"r1\"", host.Html);
			// Cancel drops the typed text, keeps "r1" and sets EditRow back to -1.
			host.Post(Fields("gHT", "typed|"), "g", "cncl");
			Assert.Equal("r1", Grid(host)[0, 1]);
			Assert.Equal(-1, Grid(host).EditRow);
			host.Post(Fields(), "g", "edit1");
			// A click on another row while editing does not move the edit to it.
			host.Post(Fields("gSR", "0"), "g", "rclk0");
			// "post" saves gHT into row 1, the row still being edited, although gSR names row 0,
			// and then ends the edit.
			host.Post(Fields("gHT", "typed|", "gSR", "0"), "g", "post");
			Assert.Equal("r0", Grid(host)[0, 0]);
			Assert.Equal("typed", Grid(host)[0, 1]);
			Assert.Equal(-1, Grid(host).EditRow);

			// Cancel with moved columns takes a saved value holding the separator.
			host = Host(g =>
			{
				g.ColumnMoving = true;
				Col(g, "A", Column.ColumnType.Normal).Editor = Column.ColumnEditor.Edit;
				// The cell holds '|', the same character that separates gHT values. With
				// ColumnMoving on, cancel must still end the edit.
				Fill(g, 0, "x|y");
			});
			host.Get();
			host.Post(Fields(), "g", "edit0");
			host.Post(Fields("gHT", "typed|"), "g", "cncl");
			Assert.Equal(-1, Grid(host).EditRow);
		}

		[Fact]
		public void EditedRowsPopupMemoCarriesTheCellsValue()
		{
			PageHost host = Host(g =>
			{
				Col(g, "A", Column.ColumnType.Normal).Editor = Column.ColumnEditor.PopupEdit;
				Fill(g, 0, "a & b");
			});
			host.Get();
			host.Post(Fields(), "g", "edit0");
			// The popup memo holds the cell's text HTML-encoded, with '&' written as &amp;.
			Assert.Contains(">a &amp; b</textarea>", host.Html);
		}

		[Fact]
		public void ClientClicksAndColumnMovesRaiseTheirEvents()
		{
			string log = "";
			PageHost host = Host(g =>
			{
				Col(g, "A", Column.ColumnType.Normal);
				Col(g, "B", Column.ColumnType.Normal);
				g.ColumnMoving = true;
				Fill(g, 0, "r0", "r1");
				g.RowClick += (s, e) => log += "row" + e.Row + ";";
				g.CellClick += (s, e) => log += "cell" + e.Col + "," + e.Row + ";";
				g.GridDoubleClick += (s, e) => log += "dbl" + e.Row + ";";
				g.ColumnMoved += (s, e) => log += "moved" + e.From + e.To + ";";
			});
			host.Get();
			Assert.Contains("this.RowClick = true;", host.Html);
			host.Post(Fields(), "g", "rclk1");
			host.Post(Fields(), "g", "cclk0,1");
			host.Post(Fields(), "g", "dclk0");
			host.Post(Fields(), "g", "cmov0,1");
			Assert.Equal("row1;cell0,1;dbl0;moved01;", log);
			// "cmov0,1" moves column 0 to index 1. Column A's cell "r1" is now read at [1, 1], and
			// title B comes before title A in the header.
			Assert.Equal("r1", Grid(host)[1, 1]);
			Assert.Contains(">B<", host.Html.Substring(0, host.Html.IndexOf(">A<")));
		}

		[Fact]
		public void DataBindFillsRowsFromTheDataMembersTable()
		{
			DataSet set = new DataSet();
			set.Tables.Add("first").Columns.Add("Name");
			set.Tables["first"].Rows.Add("decoy");
			DataTable t = set.Tables.Add("fruit");
			t.Columns.Add("Name");
			t.Columns.Add("Qty", typeof(int));
			t.Rows.Add("apple", 3);
			t.Rows.Add("pear", 4);
			PageHost host = Host(g =>
			{
				Col(g, "Name", Column.ColumnType.Normal).DataField = "Name";
				Col(g, "Qty", Column.ColumnType.Normal).DataField = "Qty";
				// The grid reads the table named by DataMember, "fruit", rather than the set's
				// first table, and writes the int Qty as the text "4".
				g.DataSource = set;
				g.DataMember = "fruit";
				g.DataBind();
			});
			host.Get();
			AdvWebGrid grid = Grid(host);
			Assert.Equal(2, grid.TotalRows);
			Assert.Equal("pear", grid[0, 1]);
			Assert.Equal("4", grid[1, 1]);
			Assert.Equal("Name|Qty", grid.GetFieldNames());
		}

		[Fact]
		public void BoundDetailsStayWithTheirRowsAcrossASortPostback()
		{
			DataTable t = new DataTable();
			t.Columns.Add("Name");
			t.Columns.Add("Info");
			t.Rows.Add("pear", "pear details");
			t.Rows.Add("apple", "apple details");
			PageHost host = new PageHost((page, form) =>
			{
				AdvWebGrid g = new AdvWebGrid();
				g.ID = "g";
				Column c = Col(g, "Name", Column.ColumnType.Normal);
				c.DataField = "Name";
				c.DetailField = "Info";
				c.DetailSpan = 1;
				form.Controls.Add(g);
				// The grid binds only on the first request, so after the sort its details come
				// from kept state. A post carrying "rm" removes sorted row 0, apple, so only
				// pear's details remain.
				page.Load += (s, e) => { if (!page.IsPostBack) { g.DataSource = t; g.DataBind(); } else if (page.Request["rm"] != null) g.RemoveRows(0, 1); };
			});
			host.Get();
			host.Post(Fields(), "g", "sort0");
			Assert.Equal("apple", Grid(host)[0, 0]);
			Assert.Contains(">apple details<", host.Html);
			Assert.True(host.Html.IndexOf(">apple details<") < host.Html.IndexOf(">pear details<"));
			host.Post(Fields("rm", "1"));
			Assert.Contains(">pear details<", host.Html);
			Assert.DoesNotContain(">apple details<", host.Html);
		}

		[Fact]
		public void StreamToCSVWritesTheGivenGridsRows()
		{
			PageHost host = new PageHost((page, form) =>
			{
				AdvWebGrid g = new AdvWebGrid(), other = new AdvWebGrid();
				g.ID = "g";
				Col(g, "A", Column.ColumnType.Normal);
				Col(g, "B", Column.ColumnType.Normal);
				Fill(g, 0, "a;0", "a\"1");
				g[1, 0] = "b0";
				form.Controls.Add(g);
				// The CSV holds the rows of g, the grid passed in, not those of other. Cells are
				// joined by ';'. Cells containing ';' or '"' are quoted, with '"' doubled. Each
				// row ends in '\n', and the page's own markup follows.
				page.Load += (s, e) => { if (page.IsPostBack) other.StreamToCSV(g, "out", page); };
			});
			host.Get();
			host.Post(Fields());
			Assert.StartsWith("\"a;0\";b0\n\"a\"\"1\";\n<", host.Context.Response.Output.ToString());
		}
	}
}
