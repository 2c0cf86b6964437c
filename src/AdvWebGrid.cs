/*
 * Renders hidden inputs that client script fills and, on postback, reads them back into the grid:
 * cell edits, editor values, checkbox, selection and detail states, page size, active row and
 * scroll position. GetPBContainer and LoadPostData build the same id from UniqueID and add a
 * two-letter suffix per field, so the two must stay in step. Most list fields are '|'-separated,
 * and cell entries take the form "R<row>C<col>^value". LoadPostData returns true on every call,
 * and RaisePostDataChangedEvent does nothing.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Design;
using System.Net.Mail;
using System.Net.Mime;
using System.Web;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;
using System.Web.SessionState;
using System.Web.UI.HtmlControls;

namespace BraleTra
{
	public partial class AdvWebGrid : WebControl, IPostBackEventHandler, IPostBackDataHandler
	{
		public void GetPBContainer(HtmlTextWriter output)
		{
			// Dropping ':' and '_' turns a UniqueID such as "ctl00:Grid_1" into "ctl00Grid1", the
			// prefix of every field name.
			string id = this.UniqueID.Replace(":", String.Empty);
			id = id.Replace("_",String.Empty);

			output.Write("<input type=\"hidden\" value=\"\" name=\"" + id + "DE\" id=\"" + id + "DE\">");
			output.Write("<input type=\"hidden\" value=\"\" name=\"" + id + "HT\" id=\"" + id + "HT\">");
			output.Write("<input type=\"hidden\" value=\"\" name=\"" + id + "CB\" id=\"" + id + "CB\">");		
			output.Write("<input type=\"hidden\" value=\"\" name=\"" + id + "RC\" id=\"" + id + "RC\">");		
			output.Write("<input type=\"hidden\" value=\"\" name=\"" + id + "SR\" id=\"" + id + "SR\">");		
			// The ST field exists only when scrolling is enabled, and LoadPostData reads it only
			// under the same check.
			if(Scroll.Enable)
			{
				output.Write("<input type=\"hidden\" value=\"\" name=\"" + id + "ST\" id=\"" + id + "ST\">");
			}
		}

		void IPostBackDataHandler.RaisePostDataChangedEvent(){}

		/// <summary>
		/// Skips the first character, takes the digits before the first 'C' as the row and the rest
		/// as the column: "R12C3" gives last=3, row 12, column 3. It fails if 'C' is missing or at
		/// index 0, if either part is not a number, or if the cell lies outside TotalRows or
		/// Columns.Count.
		/// </summary>
		private bool TryGetCellIndex(string cellRef, out int row, out int col)
		{
			row = -1;
			col = -1;
			int last = cellRef.IndexOf("C");
			if (last < 1)
				return false;
			if (!int.TryParse(cellRef.Substring(1, last - 1), out row) ||
				!int.TryParse(cellRef.Substring(last + 1), out col))
				return false;
			return row >= 0 && row < TotalRows && col >= 0 && col < Columns.Count;
		}

		bool IPostBackDataHandler.LoadPostData(string postDataKey, NameValueCollection values)
		{
			string id = this.UniqueID.Replace(":", String.Empty);
			   id = id.Replace("_",String.Empty);

			// FStartPage is 1-based: page 3 with RowCount 10 gives offset 20 and lastrow 29, cut
			// to TotalRows-1 on a short last page.
			int offset = ((int)ViewState["FStartPage"] - 1) * RowCount;
			int lastrow = offset + RowCount - 1;
			if ( lastrow > (TotalRows - 1)) 
				lastrow = TotalRows - 1;
			
			string strCellValues = "";
			
			if (!String.IsNullOrEmpty(values[id + "DE"]))
				strCellValues = values[id + "DE"];

			if ( strCellValues.Length > 0 && (strCellValues.IndexOf('|') > -1) )
			{
				string[] Cell = strCellValues.Split(Convert.ToChar('|'));	
			
					// The list ends with '|', so the last element is empty and skipped:
					// "R0C1^a|R2C0^b|" splits into three parts, two of them used. Entries with no
					// '^' or a bad cell are ignored.
					for(int j=0; j < Cell.Length-1; j++)
					{
						string[] CellValues = Cell[j].Split(Convert.ToChar('^'));
							
						int CellRow;
						int CellCol;
						if (CellValues.Length > 1 && TryGetCellIndex(CellValues[0], out CellRow, out CellCol))
							PostCellValue(CellRow, CellCol, CellValues[1]);
					} 
			}
			
			
			strCellValues = "";
			if (!String.IsNullOrEmpty(values[id + "HT"]))
				strCellValues = values[id + "HT"];

			if ( strCellValues.Length > 0 && (strCellValues.IndexOf('|') > -1) )
			{
				String[] Cell = strCellValues.Split(Convert.ToChar('|'));
				// The HT entries are consumed in order, one for each column that has an editor,
				// and all of them apply to EditRow.
				int nextEntry = 0;
				
				// HT values are taken in column order, one per column with an editor, and all of
				// them are written to EditRow.
				for(int i=0; i < Columns.Count; i++)
				{
					Column col = (Column)Columns[i];
					if (col.Editor != Column.ColumnEditor.None) 
					{
						if (nextEntry >= Cell.Length)
							break;
						
						if(col.Editor == Column.ColumnEditor.TimeEdit)
						{
							string _TimeText = string.Empty;
							string _seperator = ":";
							if(this.DateTimeEditor.TimeSeparator == TimeSeparatorEnum.Point)
								_seperator = ".";
							else if(this.DateTimeEditor.TimeSeparator == TimeSeparatorEnum.Minus)
								_seperator = "-";

							// Time parts arrive joined by '~'. With the Point separator, "10~30"
							// becomes "10.30". The entry is consumed even when it has too few
							// parts, so later columns keep their own values.
							string[] _TimeValues = Cell[nextEntry++].Split(Convert.ToChar(@"~"));
							if (_TimeValues.Length < (this.DateTimeEditor.ShowSeconds ? 3 : 2))
								continue;
							if(this.DateTimeEditor.ShowSeconds)
								_TimeText = _TimeValues[0] + _seperator + _TimeValues[1] + _seperator + _TimeValues[2];
							else
								_TimeText = _TimeValues[0] + _seperator + _TimeValues[1];

							
							PostCellValue(EditRow, i, _TimeText);
						}
						else if(col.Editor == Column.ColumnEditor.DateEdit)
						{
							string _DateText = string.Empty;
							string _seperator = "/";
							if(this.DateTimeEditor.DateSeparator == DateSeparatorEnum.Point)
								_seperator = ".";
							else if(this.DateTimeEditor.DateSeparator == DateSeparatorEnum.Minus)
								_seperator = "-";

							// Dates follow the same rule, with a third part only when ShowYear is
							// set.
							string[] _DateValues = Cell[nextEntry++].Split(Convert.ToChar(@"~"));
							if (_DateValues.Length < (this.DateTimeEditor.ShowYear ? 3 : 2))
								continue;
							if(this.DateTimeEditor.ShowYear)
								_DateText = _DateValues[0] + _seperator + _DateValues[1] + _seperator + _DateValues[2];
							else
								_DateText = _DateValues[0] + _seperator + _DateValues[1];

							
							PostCellValue(EditRow, i, _DateText);

						}
						else
							PostCellValue(EditRow, i, Cell[nextEntry++]);
						
					}
				}
			}
			
			
			//Selected Row Checkboxes
			strCellValues = values[id + "CB"];
			if ( !String.IsNullOrEmpty(strCellValues) )
			{
				// Segment 0 holds one character per row of the current page, and '1' means
				// checked. Segment 1 holds detail states in the same layout. Segments 2 onward are
				// cell entries as in DE, with the trailing empty element skipped.
				String[] Cell = strCellValues.Split(Convert.ToChar('|'));
				
				int j = 0;
				for(int i=0; i < Columns.Count; i++)
				{
					Column col = (Column)Columns[i];
					if(col.Type == Column.ColumnType.ImageCheckBox ||
						col.Type == Column.ColumnType.Checkbox) 
					{
						// j restarts for each checkbox column, so every such column reads segment
						// 0 from its first character.
						j = 0;
						 for(int k= offset; k<= lastrow; k++)
						 {
							if (j >= Cell[0].Length)
								break;
							SetCellValue(k, i, Cell[0].Substring(j,1));
							j++;
						 }
					}
				}
			
				j = 0;

                for(int k= offset; k<= lastrow; k++)
				{
					if (j >= Cell[0].Length)
						break;
					// RowSelect fires only when a row's state changes, with column -1 and "Select"
					// or "Unselect".
					bool wasSelected = Selected[k];
					if (Cell[0].Substring(j,1).CompareTo("1") == 0)
						Selected[k] = true;
					else
						Selected[k] = false;
					if (Selected[k] != wasSelected && RowSelect != null)
						RowSelect(this, new ModEventArgs(k, -1, Selected[k] ? "Select" : "Unselect"));
					j++;
				}

				j = 0;

				for(int k= offset; k<= lastrow; k++)
				{
					// The detail segment is optional, and a shorter string leaves the remaining
					// rows unchanged.
					if (Cell.Length < 2 || j >= Cell[1].Length)
						break;
					if (Cell[1].Substring(j,1).CompareTo("1") == 0)
						DetailStates[k] = true;
					else
						DetailStates[k] = false;
					j++;
				}
				
				for(int i=2; i < (Cell.Length-1); i++)
				{
						string[] CellValues = Cell[i].Split(Convert.ToChar('^'));
							
						int CellRow;
						int CellCol;
						if (CellValues.Length > 1 && TryGetCellIndex(CellValues[0], out CellRow, out CellCol))
							PostCellValue(CellRow, CellCol, CellValues[1]);
				
				}
			}
			
			strCellValues = values[id + "RC"];
			int postedRowCount;
			// Only a positive number replaces the stored page size.
			if (!String.IsNullOrEmpty(strCellValues) && int.TryParse(strCellValues, out postedRowCount) && postedRowCount > 0)
				ViewState["FRowCount"] = postedRowCount;

			strCellValues = values[id + "SR"];
			int postedActiveRow;
			// The active row changes only when the posted index lies in 0..TotalRows-1.
			if ( !String.IsNullOrEmpty(strCellValues) && int.TryParse(strCellValues, out postedActiveRow)
				&& postedActiveRow >= 0 && postedActiveRow < TotalRows ) 
				ActiveRow = postedActiveRow;

			if(Scroll.Enable)
			{
				strCellValues = values[id + "ST"];
				if ( !String.IsNullOrEmpty(strCellValues) && strCellValues.IndexOf('|') > -1 ) 
				{
					// The field holds "top|left". This local hides the Scroll property inside the
					// block.
					String[] Scroll = strCellValues.Split(Convert.ToChar('|'));
							ViewState["TableScrollTop"] = Scroll[0].ToString();
					ViewState["TableScrollLeft"] = Scroll[1].ToString();
				}
			}
			// Returning true makes ASP.NET call RaisePostDataChangedEvent, which is empty here.
			return true;
		}
	}
}
