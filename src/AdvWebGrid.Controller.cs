/*
 * Renders the HTML pieces of the grid control that sit outside the plain cell text: the in-place
 * editor or popup markup for a single cell, and the controller row that carries the caption,
 * pager, page indicator and row-count selector. Both renderers build element ids and the client
 * object name from the control's UniqueID with ':' and '_' removed, so the emitted script can find
 * them again. Pager links and selects post back string arguments ("first", "prev", "page3",
 * "slct20" and so on) built through PostBackEvent. Colors pass through RGBtoHex, and two helpers
 * fill the date picker's day and month name lists.
 */
using FOrientation = BraleTra.Controller.FOrientation;
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

namespace BraleTra
{
	public partial class AdvWebGrid : WebControl, IPostBackEventHandler, IPostBackDataHandler
	{
		/// <summary>
		/// Gets the Cellvalue for a defined Column
		/// </summary>
		private string GetInputCell(int ARow,int ACol,string AOrg)
		{
            // Used as the prefix of every element id written below and of the client object
            // variable named id + "Obj".
            String	id = this.UniqueID.Replace(":",String.Empty);
            id = id.Replace("_",String.Empty);
			string tmp = this.GetCellValue(ARow, ACol);
			string style = "";
			string id_text = String.Empty;
			string tmp_div="";
			int line_count;
			int tmp_u;
			Column col= (Column)Columns[ACol];
			// A font size is only written into the inline style when the column sets one;
			// otherwise the style text stays empty.
			if (col.Font.Size.IsEmpty == false)
			{
				style = "font-size:"+ col.Font.Size.ToString() + ";";
			}
			Column.ColumnEditor edt = col.Editor;
			// Handlers of OnGetCellEditor may replace the editor for this one cell, so the value
			// read afterwards from e.ColumnEditor decides the markup, not col.Editor.
			CellEditorEventArgs e = new CellEditorEventArgs(ARow,ACol,edt);
			OnGetCellEditor(e);
			// Only the row stored as "FEditRow" in ViewState gets an editor, and only when the
			// chosen editor is not None; otherwise the cell falls through to the column-type
			// branch below. An editor type not handled in this switch yields an empty string.
			if (ARow == (int)ViewState["FEditRow"] && e.ColumnEditor!=Column.ColumnEditor.None)
			{
				id_text = id + "R" + ARow + "C" + ACol;
				switch (e.ColumnEditor)
				{
					case Column.ColumnEditor.DatePicker:
                    {
                        // z-order
                        tmp_u = TotalRows - ARow;
                        // z-index falls as the row index rises, so a picker dropped down from an
                        // upper row stays above the rows below it. For example, with 20 total
                        // rows, row 3 gets z-index 17.
                        tmp_div = "<div style=\"z-index:" + tmp_u + ";\">";
						tmp_div = tmp_div + GetDatePicker(tmp,ACol,ARow,id_text,col.Width,col.WidthType,false);
						tmp_div = tmp_div + "</div>";
                        break;
                    }
					case Column.ColumnEditor.PopupEdit:
					{
                        string color = System.Drawing.ColorTranslator.ToHtml(col.PopupColor);
                        string gradient = String.Empty;
                        string backcolor = "background:" + System.Drawing.ColorTranslator.ToHtml(col.PopupColor) + ";";
                        int type = 0;
                        // With no end color the popup is a flat background, or none when
                        // PopupColor is also empty. With an end color it uses the legacy Internet
                        // Explorer gradient filter, where GradientType 1 is horizontal and 0
                        // vertical.
                        if (col.PopupColorTo == System.Drawing.Color.Empty)
                        {
                            if (col.PopupColor != System.Drawing.Color.Empty)
                            {
                                gradient = "background:" + System.Drawing.ColorTranslator.ToHtml(col.PopupColor) + ";";
                            }
						}
                        else
						{
                            if (col.PopupGradientOrientation == FOrientation.Horizontal)
                            {
                                type = 1;
                            }
                            string colorto = System.Drawing.ColorTranslator.ToHtml(col.PopupColorTo);
                            gradient = "filter:progid:DXImageTransform.Microsoft.Gradient(GradientType=" + type + ", StartColorStr=" + color + ", EndColorStr=" + colorto + ");";
                        }
                        // The outer div has no offsets, and the inner div starts hidden and is
                        // sized by the column's popup width and height. Client script shows it by
                        // the id "popupeditR{row}C{col}".
                        tmp_div = tmp_div + "<div style=\"position:absolute;\">";
                        tmp_div = tmp_div + "<DIV style=\"" + gradient + backcolor;
                        tmp_div = tmp_div + "z-index:10;position:absolute;overflow:hidden;width:";
                        tmp_div = tmp_div + col.PopupWidth.ToString();
                        tmp_div = tmp_div + ";height:";
                        tmp_div = tmp_div + col.PopupHeight.ToString();
                        tmp_div = tmp_div + ";visibility:hidden;border-color:#000000;border-width:1px;border-bottom:2 outset;border-right:2 outset;border-style:solid;padding:4px;\" id=\"" + id;
                        tmp_div = tmp_div + "popupeditR" + ARow + "C" + ACol + "\">";
                        // The textarea id uses the same "R{row}C{col}" pattern as the other
                        // editors, and its value is HTML-encoded before it goes inside the
                        // element.
                        tmp_div = tmp_div + "<textarea ID=\"" + id + "R" + ARow + "C" + ACol;
                        tmp_div = tmp_div + "\" style=\"border-style:none;border-width:0px;border-color:'';background:'';width:100%;" + style;
                        tmp_div = tmp_div + "font-family:" + col.Font.Name.ToString();
                        tmp_div = tmp_div + ";height:70%;\">" + System.Web.HttpUtility.HtmlEncode(tmp) + "</textarea><br>";
                        // OK passes the column index to PopupEditClose, while Cancel passes '-1';
                        // both receive the popup div and the grid's client object.
                        tmp_div = tmp_div + "<input type=\"button\" value=\"OK\" onClick=\"PopupEditClose(document.getElementById('" + id + "popupeditR" + ARow + "C" + ACol + "'),'ok','" + ACol + "'," + id + "Obj)\">";
                        tmp_div = tmp_div + "<input type=\"button\" value=\"Cancel\" onClick=\"PopupEditClose(document.getElementById('" + id + "popupeditR" + ARow + "C" + ACol + "'),'cancel','-1'," + id + "Obj)\">";
                        tmp_div = tmp_div + "</div></div>";
						break;
					}
				}
			}
			else
			{
				// Same z-order scheme as the date picker editor: the lower the row, the lower its
				// z-index.
				line_count = TotalRows - ARow;
				switch (col.Type) 
				{
					case Column.ColumnType.Progress:
					{
						// Progress columns produce no extra markup here, so an empty string is
						// returned.
						break;		
					}
					case Column.ColumnType.Popup: 
					{
						string color1 = RGBtoHex(col.PopupColor);
						string gradient1 = "";
						string backcolor1 = "background:" + RGBtoHex(col.PopupColor) + ";";
						int temp1 = 0;
						if (col.PopupGradientOrientation.ToString() == "Horizontal") 
						{ 
							temp1 =1;
						}
						if (col.PopupColorTo == System.Drawing.Color.Empty) 
						{
							if (col.PopupColor != System.Drawing.Color.Empty) 
							{
								gradient1 = "background:" + RGBtoHex(col.PopupColor) + ";";
							}
						}
						else 
						{
							string colorto= RGBtoHex(col.PopupColorTo);
							gradient1 = "filter:progid:DXImageTransform.Microsoft.Gradient(GradientType=" + temp1 + ", StartColorStr=" + color1 + ", EndColorStr=" + colorto + ");";
						}
						tmp_div = tmp_div + "<div style=\"position:absolute;\">";
						// Builds the same hidden, absolutely placed box as the popup editor, but
						// with overflow:auto and the column font, and the cell value written
						// straight inside it.
						tmp_div = tmp_div + "<DIV style=\"" + style + "font-family:" + col.Font.Name.ToString() + ";" + gradient1 +  "" + backcolor1 + "z-index:10;position:absolute;overflow:auto;width:";
						tmp_div = tmp_div + col.PopupWidth.ToString();
						tmp_div = tmp_div + ";height:";
						tmp_div = tmp_div + col.PopupHeight.ToString();
						tmp_div = tmp_div + ";visibility:hidden;border-color:#000000;border-width:1px;border-bottom:2 outset;border-right:2 outset;border-style:solid;padding:4px;\" id=\"" + id;
						tmp_div = tmp_div + "popupR" + ARow + "C" + ACol + "\">";
						tmp_div = tmp_div + tmp;
						tmp_div = tmp_div + "</div></div>";
						break;

					}
					case Column.ColumnType.PopupImage: 
					{
						// The thumbnail fits inside the cell by subtracting the grid border width.
						// With RowHeight 20 and a border width of 1, the image is 19 pixels high
						// and is lifted 11 pixels by the negative margin-top.
						int img_width = col.Width - GridBorders.Width;
						int img_height = RowHeight - GridBorders.Width;
						int img_y = (RowHeight/2) + 1;
						
						// A RowHeight of zero would give a useless image height, so a fixed 18
						// pixels is used and the vertical offset is worked out from that.
						if (RowHeight == 0) 
						{
							img_height = 18;
							img_y = (img_height/2) + 1;
						}
						tmp_div = "<DIV style=\"z-index:" + line_count.ToString() + ";margin-top:-" + img_y + "px;\">";
						tmp_div = tmp_div + "<DIV style=\"position:absolute;\" onmouseover=\"this.style.zIndex='10'\" onmouseout=\"this.style.zIndex='0'\">";
						// Hovering grows the image to the column's popup size through ImgPopup and
						// mouse-out shrinks it back to the cell size. A click calls the grid's
						// ImageClick function with row, column and the confirmation text, which is
						// JavaScript-encoded first and then attribute-encoded.
						tmp_div = tmp_div + "<img src=\"" + System.Web.HttpUtility.HtmlAttributeEncode(tmp) + "\" name=\"fG\" border=\"0\" width=\"" + img_width + "\" height=\"" + img_height + "\" align=\"top\" onmouseover=\"ImgPopup(this," + col.PopupWidth.ToString() + "," + col.PopupHeight.ToString()+ ",true)\" onmouseout=\"ImgPopup(this," + img_width + "," + img_height + ",false)\" onClick=\"" + id + "ImageClick(this," + ARow + "," + ACol + ",'" + System.Web.HttpUtility.HtmlAttributeEncode(System.Web.HttpUtility.JavaScriptStringEncode(col.ClickConfirm)) + "')\">";
						tmp_div = tmp_div + "</DIV></DIV>";
						break;
					}
					// Unlike the DatePicker editor, this picker is written for every row, not only
					// the row being edited.
					case Column.ColumnType.DynDatePicker:
					{
						id_text = id + "R" + ARow + "C" + ACol;
						tmp_div = "<div style=\"z-index:" + line_count + ";\">";
						tmp_div = tmp_div + GetDatePicker(tmp,ACol,ARow,id_text,col.Width,col.WidthType,false);
						tmp_div = tmp_div + "</div>";
                        break;
                    }
				}
			}
			return tmp_div;
		}

		/// <summary>
		/// Returns the client script that posts this control back with EventName as its argument.
		/// When the control is not on a page the empty result leaves the onClick handlers empty.
		/// </summary>
		public string PostBackEvent(string EventName)
		{
			if(Page != null)
			{
				return Page.GetPostBackEventReference(this, EventName);
			}
			return "";
		}

		public void GetController(HtmlTextWriter output)
		{
            String id = this.UniqueID.Replace(":",String.Empty);
            id = id.Replace("_",String.Empty);
			// Page count is the rows divided by rows per page, rounded up. For example, 45 rows at
			// 10 per page give 4 plus 1, which is 5 pages; with RowCount 0 or less it stays 1.
			int fmax = 1;
			if (RowCount>0)
			{
				fmax = (this.TotalRows / this.RowCount);
				if (TotalRows % RowCount > 0)
				{
					fmax++;
				}
			}
			string slinkFirst;
			string slinkPrev;
			string slinkNext;
			string slinkLast; 
			string simgFirst;
			string simgPrev;
			string simgNext;
			string simgLast;
			// Each button comes in two forms: slink posts back, and simg is the inactive form
			// shown at a boundary. Image mode pairs a linked image with a bare image, Button mode
			// pairs an enabled button with a disabled one, and the default pairs a text link with
			// plain text.
			switch(controller.PagerType)
			{
				case PType.Image:
					slinkFirst = " <a href=\"#\" onClick=\"" + this.PostBackEvent("first") + "\"><img alt=\"" + controller.HintFirst + "\" border=0 src=\"" + controller.ImgFirst + "\"></a> ";
					simgFirst = " <img alt=\"" + controller.HintFirst + "\" border=0 src=\"" + controller.ImgFirst + "\"> ";
					slinkPrev = " <a href=\"#\" onClick=\"" + this.PostBackEvent("prev") + "\"><img alt=\"" + controller.HintPrev + "\" border=0 src=\"" + controller.ImgPrev + "\"></a> ";
					simgPrev = " <img alt=\"" + controller.HintPrev + "\" border=0 src=\"" + controller.ImgPrev + "\"> ";
					slinkNext = " <a href=\"#\" onClick=\"" + this.PostBackEvent("next") + "\"><img alt=\"" + controller.HintNext + "\" border=0 src=\"" + controller.ImgNext + "\"></a> ";
					simgNext = " <img alt=\"" + controller.HintNext + "\" border=0 src=\"" + controller.ImgNext + "\"> ";
					slinkLast = " <a href=\"#\" onClick=\"" + this.PostBackEvent("last") + "\"><img alt=\"" + controller.HintLast + "\" border=0 src=\"" + controller.ImgLast + "\"></a> ";
					simgLast = " <img alt=\"" + controller.HintLast + "\" border=0 src=\"" + controller.ImgLast + "\"> ";
					break;
				case PType.Button:
				{
					// A title attribute is only added when the hint text is non-empty, and it is
					// reset before each button so that one hint never carries over to the next.
					string atitle="";
					if (controller.HintFirst.Length > 0) 
					{
						atitle = "title=\"" + controller.HintFirst + "\"";
					}
					slinkFirst = " <input type=\"button\" " + atitle + " onClick=\"" + this.PostBackEvent("first") + "\" value=\"" + controller.TextFirst + "\"> ";
					simgFirst = " <input type=\"button\" " + atitle + " disabled value=\"" + controller.TextFirst + "\"> ";
					atitle = "";
					if (controller.HintPrev.Length > 0) 
					{
						atitle = "title=\"" + controller.HintPrev + "\"";
					}
					slinkPrev = " <input type=\"button\" " + atitle + " onClick=\"" + this.PostBackEvent("prev") + "\" value=\"" + controller.TextPrev + "\"> ";
					simgPrev = " <input type=\"button\" " + atitle + " disabled value=\"" + controller.TextPrev + "\"> ";
					atitle = "";
					if (controller.HintNext.Length > 0) 
					{
						atitle = "title=\"" + controller.HintNext + "\"";
					}
					slinkNext = " <input type=\"button\" " + atitle + " onClick=\"" + this.PostBackEvent("next") + "\" value=\"" + controller.TextNext + "\"> ";
					simgNext = " <input type=\"button\" " + atitle + " disabled value=\"" + controller.TextNext + "\"> ";
					atitle = "";
					if (controller.HintLast.Length > 0) 
					{
						atitle = "title=\"" + controller.HintLast + "\"";
					}
					slinkLast = " <input type=\"button\" " + atitle + " onClick=\"" + this.PostBackEvent("last") + "\" value=\"" + controller.TextLast + "\"> ";
					simgLast = " <input type=\"button\" " + atitle + " disabled value=\"" + controller.TextLast + "\"> ";
					break;
				}
				default:
					slinkFirst = " <a href=\"#\" onClick=\"" + this.PostBackEvent("first") + "\">" + controller.TextFirst + "</a> ";
					simgFirst = " " + controller.TextFirst + " ";
					slinkPrev = " <a href=\"#\" onClick=\"" + this.PostBackEvent("prev") + "\">" + controller.TextPrev + "</a> ";
					simgPrev = " " + controller.TextPrev + " ";
					slinkNext = " <a href=\"#\" onClick=\"" + this.PostBackEvent("next") + "\">" + controller.TextNext + "</a> ";
					simgNext = " " + controller.TextNext + " ";
					slinkLast = " <a href=\"#\" onClick=\"" + this.PostBackEvent("last") + "\">" + controller.TextLast + "</a> ";
					simgLast = " " + controller.TextLast + " ";
					break;
			}
			string calign ="";
			switch(controller.Alignment)
			{
				// Left alignment writes no attribute and relies on the cell's default alignment.
				case Controller.ControlAl.Left:
					calign = "";
					break;
				case Controller.ControlAl.Right:
					calign = "align=\"right\"";
					break;
				case Controller.ControlAl.Center:
					calign = "align=\"center\"";
					break;
			}
			string backcolor = this.RGBtoHex(controller.BackColor);
			int type = 0;
			string calcbackcolor ="";
			if (controller.GradientOrientation.ToString() == "Horizontal") 
			{ 
				type =1;
			}
			if (controller.BackColorTo == System.Drawing.Color.Empty) 
			{
				if (controller.BackColor == System.Drawing.Color.Empty) 
				{
					calcbackcolor = "";
				}
				else 
				{
					calcbackcolor = "background:" + backcolor + ";";
				}
			}
			else 
			{
				string colorto = this.RGBtoHex(controller.BackColorTo );
				// The gradient filter is followed by a plain background in the start color, so
				// renderers that ignore the filter still show a color.
				calcbackcolor  = "filter:progid:DXImageTransform.Microsoft.Gradient(GradientType=" + type + ", StartColorStr=" + backcolor + ", EndColorStr=" + colorto + ");background:" + backcolor + ";";
			}
			string cspans = "";
			// The controller row spans every grid column; a one-column grid needs no colspan.
			if (Columns.Count>1) 
			{
				cspans = "colspan=\"" + Columns.Count + "\"";
			}
			output.WriteLine("<tr><td " + calign + " valign=\"middle\" style=\"text-indent:1;Height:" + controller.Height.ToString() + ";Overflow:hidden;" + calcbackcolor + "\" " + cspans + ">" + controller.Caption + "");
			switch(controller.Pager)
			{
				case Controller.Pagers.PrevNextFirstLast:
					// "FStartPage" holds the current 1-based page. First and Prev are active only
					// after page 1, and Next and Last only before the final page.
					if ((int)ViewState["FStartPage"] > 1) 
					{
						output.WriteLine(slinkFirst);
						output.WriteLine(slinkPrev);
					}
					else 
					{
						output.WriteLine(simgFirst);
						output.WriteLine(simgPrev);
					}
					if ((int)ViewState["FStartPage"] < fmax) 
					{
						output.WriteLine(slinkNext);
						output.WriteLine(slinkLast);
					}
					else 
					{
						output.WriteLine(simgNext);
						output.WriteLine(simgLast);
					}
					break;
				case Controller.Pagers.PrevNext:
					if ((int)ViewState["FStartPage"] > 1) 
					{
						output.WriteLine(slinkPrev);
					}
					else 
					{
						output.WriteLine(simgPrev);
					}
					if ((int)ViewState["FStartPage"] < fmax) 
					{
						output.WriteLine(slinkNext);
					}
					else 
					{
						output.WriteLine(simgNext);
					}
					break;
				case Controller.Pagers.Pagelist:
					// When there are more pages than MaxPages, a window of MaxPages numbered links
					// starts at the current page, with "<" and ">" links posting "rite" and "left"
					// on either side. When everything fits, the else branch lists every page.
					if (controller.MaxPages < fmax) 
					{
						if ((int)ViewState["FStartPage"] > 1) 
						{
							if (controller.PagerType == PType.Button) 
							{
								output.WriteLine("<input type=\"button\" onClick=\"" + this.PostBackEvent("rite") + "\" value=\"<\">");
							}
							else 
							{
								output.WriteLine("<a href=\"#\" onClick=\"" + this.PostBackEvent("rite") + "\">&lt;</a>");
							}
						}
						else 
						{
							for (int i = 1 ; i<(int)ViewState["FStartPage"]; i++)
							{
								if (controller.PagerType == PType.Button) 
								{
									output.WriteLine("<input type=\"button\" onClick=\"" + this.PostBackEvent("page" + i) + "\" value=\"" + i + "\">");
								}
								else 
								{
									output.WriteLine("<a href=\"#\" onClick=\"" + this.PostBackEvent("page" + i) + "\">" + i + "</a>");
								}
							}
						}
						// Last page in the window, clamped to the page count. For example, with
						// MaxPages 5, start page 3 and 12 pages, maxpage is 7 and the ">" link is
						// written because 7 is less than 12.
						int maxpage = controller.MaxPages + (int)ViewState["FStartPage"] -1;
						if (maxpage > fmax) 
						{
							maxpage = fmax;
						}
						for (int i = (int)ViewState["FStartPage"]; i <= maxpage; i++)
						{
							if (controller.PagerType == PType.Button) 
							{
								output.WriteLine("<input type=\"button\" onClick=\"" + this.PostBackEvent("page" + i) + "\" value=\"" + i + "\">");
							}
							else 
							{
								output.WriteLine("<a href=\"#\" onClick=\"" + this.PostBackEvent("page" + i) + "\">" + i + "</a>");
							}
						}
						if (controller.MaxPages + (int)ViewState["FStartPage"] -1 < fmax) 
						{
							if (controller.PagerType == PType.Button) 
							{
								output.WriteLine("<input type=\"button\" onClick=\"" + this.PostBackEvent("left") + "\" value=\">\">");
							}
							else 
							{
								output.WriteLine("<a href=\"#\" onClick=\"" + this.PostBackEvent("left") + "\">&gt;</a>");
							}
						}
					}
					else 
					{
						for (int i = 1 ; i<=fmax; i++)
						{
							if (controller.PagerType == PType.Button) 
							{
								output.WriteLine("<input type=\"button\" onClick=\"" + this.PostBackEvent("page" + i) + "\" value=\"" + i + "\">");
							}
							else 
							{
								output.WriteLine("<a href=\"#\" onClick=\"" + this.PostBackEvent("page" + i) + "\">" + i + "</a>");
							}
						}
					}
						break;
				case Controller.Pagers.DropDownList:
					// The select's change handler is a per-grid script function. It pushes the
					// grid's client state with UpdatePostData before posting back "page" plus the
					// chosen number.
					output.WriteLine("<select onChange=\"" + id + "PageSelectChange(this.options[this.selectedIndex].value)\" id=\"PageSelect" + id + "\">");
					for (int i = 1 ; i<=fmax; i++)
					{
						string selected = "";
						// Selection is compared with the StartPage property, while the other
						// pagers read "FStartPage" from ViewState directly.
						if (this.StartPage == i)
						{
							selected = "selected";
						}
						output.WriteLine("<option value=\"" + i + "\" " + selected + ">" + i + "</option>");
					}
					output.WriteLine("</select>");
					output.WriteLine("<SCRIPT LANGUAGE=\"JavaScript\">");
					output.WriteLine("function " + id + "PageSelectChange(sel) {");					
					output.WriteLine(" UpdatePostData(" + id + "Obj);");
					output.WriteLine(" __doPostBack('" + this.UniqueID + "','page'+sel)");
					output.WriteLine("}");
					output.WriteLine("</SCRIPT>");
					break;
			}
			// fstart and fend are 0-based indexes of the first and last rows on the current page,
			// with fend clamped to the last row. For example, page 5 at 10 rows with 45 total
			// gives fstart 40 and fend 44.
			int fstart = ((int)ViewState["FStartPage"] -1) * this.RowCount;
			int fend;
			if ((((int)ViewState["FStartPage"] -1) * this.RowCount + this.RowCount - 1) < TotalRows - 1) 
			{
				fend = fstart + this.RowCount -1;
			}
			else 
			{
				fend = TotalRows -1;
			}
			switch(controller.IndicatorType)
			{
				case Controller.FIndicatorType.PageNo:
					// IndicatorFormat is used as a composite format string, so {0}, {1} and {2} in
					// it receive the values passed here. RecordNoFromTo passes the total as a
					// string.
					output.WriteLine(" " + controller.IndicatorFormat + "", (int)ViewState["FStartPage"],fmax);
					break;
				case Controller.FIndicatorType.RecordNo:
					output.WriteLine(" " + controller.IndicatorFormat + "", fstart+1,TotalRows);
					break;
				case Controller.FIndicatorType.RecordNoFromTo:
					output.WriteLine(" " + controller.IndicatorFormat + "", fstart + 1, fend + 1, TotalRows + "");
					break;
			}
			if (controller.RowCountSelect == true)
			{
				output.WriteLine("<SELECT onChange=\"" + id + "RowCountSelectChange(this.options[this.selectedIndex].value)\" id=\"RowCountSelect" + id + "\">");
				// Options are only listed when more than one row-count value is configured;
				// otherwise an empty select is written.
				if (controller.RowCountValues.Count>1)
				{
					foreach (ListItem LI in controller.RowCountValues)
					{
						string rowselected ="";
						// An option is marked selected when its value text equals the current
						// RowCount.
						if (this.RowCount.ToString() == LI.Value)
						{
							rowselected = "selected";
						}
						output.WriteLine(" <OPTION VALUE=\"" + LI.Value + "\" " + rowselected + ">" + LI.Text + "");
					}
				}
				output.WriteLine("</SELECT>");
				output.WriteLine("<SCRIPT LANGUAGE=\"JavaScript\">");
				output.WriteLine("function " + id + "RowCountSelectChange(sel) {");					
				output.WriteLine(" UpdatePostData(" + id + "Obj);");
				// Posts "slct" followed by the chosen row count, after first syncing client data
				// the same way as the page dropdown does.
				output.WriteLine(" __doPostBack('" + this.UniqueID + "','slct'+sel)");
				output.WriteLine("}");
				output.WriteLine("</SCRIPT>");
			}
			
			output.WriteLine("</td></tr>");
		}
		/// <summary>
		/// Maps Sunday to 0 through Saturday to 6, the same order SetupDaysOfWeek fills the day
		/// names in. Any value outside the enum also returns 0.
		/// </summary>
		protected int DayOfWeekToInt(DayOfWeek day)
		{
			switch(day)
			{
					case DayOfWeek.Sunday:
					return 0;

					case DayOfWeek.Monday:
					return 1;

					case DayOfWeek.Tuesday:
					return 2;

					case DayOfWeek.Wednesday:
					return 3;

					case DayOfWeek.Thursday:
					return 4;

					case DayOfWeek.Friday:
					return 5;

					case DayOfWeek.Saturday:
					return 6;

			default:
					return 0;


			} 

		}
		/// <summary>
		/// Alpha is dropped by masking to the low 24 bits. For example, an ARGB value of 0xFF123456
		/// becomes "#123456", and Color.Empty (ARGB 0) becomes "#000000".
		/// </summary>
		protected string RGBtoHex(Color myColor)
		{
			//get the color as an integer value
			int myColorValue = myColor.ToArgb();
			string hexValue;

			//format our string
			hexValue = String.Format("#{0:X6}", myColorValue & 0xFFFFFF);

			//return the string
			return hexValue;
		}


		/// <summary>
		/// The day names are always cleared and refilled, so any earlier names are replaced. The
		/// list starts with Sunday, matching DayOfWeekToInt.
		/// </summary>
		private void SetupDaysOfWeek()
		{
			ListItemCollection lic;
			lic = datePickerEditor.NameOfDays;
			lic.Clear();
			lic.Add("Sun"); 
			lic.Add("Mon");
			lic.Add("Tue");
			lic.Add("Wed");
			lic.Add("Thu");
			lic.Add("Fri");
			lic.Add("Sat");
		}


		private void SetupMonths()
		{
			ListItemCollection lic;
			lic = datePickerEditor.NameOfMonths;
			// The defaults are only loaded when the list does not already hold exactly 12 entries,
			// so a full custom set of month names is kept.
			if (lic.Count != 12)
			{
				lic.Clear();
				lic.Add("January"); 
				lic.Add("February"); 
				lic.Add("March"); 
				lic.Add("April"); 
				lic.Add("May"); 
				lic.Add("June"); 
				lic.Add("July"); 
				lic.Add("August"); 
				lic.Add("September"); 
				lic.Add("October"); 
				lic.Add("November"); 
				lic.Add("December");
			}
		
		}


	}
}
