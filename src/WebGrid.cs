/*
 * Renders the grid as one outer HTML table whose rows hold, in order, an optional top controller,
 * the header with an optional subtitle row, the body, the footer and an optional bottom
 * controller, followed by scroll script when scrolling is on. The visible page runs from nRow1 to
 * nRow2, derived from the 1-based FStartPage in ViewState, RowCount and TotalRows. Before any
 * markup is written, checkbox cells on that page are synced from Selected, and the edit row's
 * values are stored in session. The widths (wf, fWidth, xdif), heights (rowcontrolerheight, th)
 * and background strings computed early are shared by every later section.
 */
using FOrientation = BraleTra.Controller.FOrientation;
using System;
using System.Drawing;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web;
using System.Web.SessionState;

namespace BraleTra
{
	/// <summary>
	/// Picks the sort indicator drawn beside the sorted header: Ascending and Descending each show
	/// an image or a glyph, and None matches neither branch, so nothing is drawn.
	/// </summary>
	public enum FSortOrder{ None, Descending, Ascending}

	public partial class AdvWebGrid : WebControl, IPostBackEventHandler, IPostBackDataHandler
	{
		/// <summary>
		/// Writes all markup in one pass to output. Each section reads only values computed earlier
		/// in this method plus the control's properties and ViewState.
		/// </summary>
		public void GetGrid(HtmlTextWriter output) 
		{
			string g;
			// iname prefixes every element id and the client object name iname+"Obj". Stripping
			// ':' and '_' turns, for example, "a:b_c" into "abc".
			string iname = this.UniqueID.Replace(":",string.Empty);
			iname = iname.Replace("_", string.Empty);
			// The returned reference is discarded. The call registers the page's postback script
			// so the later postback links have it.
			if (this.Page != null)
				this.Page.GetPostBackEventReference(this);

			int nRow1, nRow2;

			// FStartPage is 1-based and must already be in ViewState, since it is unboxed
			// directly. For example, FStartPage 3 and RowCount 10 give nRow1 20 and nRow2 29.
			nRow1 = ((((int)ViewState["FStartPage"])-1)*(RowCount));
			nRow2 = nRow1+RowCount-1;
  
			// The last page may be short. With TotalRows 25, nRow2 is clamped from 29 to 24, so
			// loops over nRow1..nRow2 never read past the data.
			if (nRow2 > TotalRows-1)
				nRow2 = TotalRows-1;
			int k = 0;
			// For every checkbox-type column, each cell on the current page is rewritten to "1" or
			// "0" from Selected. This makes the rendered values follow the selection rather than
			// the stored cell text. Rows outside the page are left untouched.
			for(int i = 0; i < Columns.Count; i++)
			{
				Column col = (Column)Columns[i];
				if (col.Type == Column.ColumnType.ImageCheckBox
					||col.Type == Column.ColumnType.Checkbox)
				{
					k = 0;
					for (int j=nRow1; j<= nRow2; j++)
					{
						if (Selected[j]) 
							SetCellValue(j, i, "1");
						else 
							SetCellValue(j, i, "0");
						k++;
					};
				}
			};
			// This runs after the checkbox sync, so on an empty column list that loop did nothing.
			if (Columns.Count == 0) 
				AddDefaultColumns() ;
			string facedit = "";
			// EditRow -1 means no row is being edited. Otherwise the row's cell values are joined
			// with '|' in column order, e.g. "a", "b", "c" becomes "a|b|c".
			if (EditRow != -1) 
			{
				for (int i=0; i < Columns.Count; i++) 
				{
					if (i > 0) 
						facedit = facedit + '|' + GetCellValue(EditRow, i);
					else 
						facedit = GetCellValue(EditRow, i);
				}
				// Needs a current HTTP request with session state. The key is GenerateSessionID()
				// plus "CE", so it is scoped by whatever that ID returns.
				System.Web.SessionState.HttpSessionState currentSession = System.Web.HttpContext.Current.Session;
				currentSession[GenerateSessionID()+"CE"]=facedit;
			}

			// The grid background has three cases. Without GridBackColorTo, it is either a plain
			// CSS background (only when a color is set) or an HTML background attribute when
			// BackgroundImage is given. With GridBackColorTo, it is a gradient filter plus a plain
			// background fallback.
			string fcolor= RGBtoHex(GridBackColor);
			string fBackgroundStyle = "";
			string fBackgroundAttr=String.Empty;
			// GradientType in the filter takes 1 for horizontal and 0 otherwise, matching this
			// flag.
			int forientation=0;
			if (this.GradientOrientation == FOrientation.Horizontal)
				forientation = 1;
    
			if (GridBackColorTo == System.Drawing.Color.Empty)
			{
				if (BackgroundImage =="")
				{
					if (GridBackColor != System.Drawing.Color.Empty)
						fBackgroundStyle = "background:"+fcolor+"";
				} 
				else 
					fBackgroundAttr = "background=\""+BackgroundImage+"\";";
			}
			else 
			{
				// The gradient case drops any background image attribute, so a gradient takes
				// precedence over BackgroundImage.
				fBackgroundAttr = "";
				String fcolorto = RGBtoHex(GridBackColorTo);
				fBackgroundStyle = "filter:progid:DXImageTransform.Microsoft.Gradient(GradientType="+
					forientation+", StartColorStr="+fcolor+", EndColorStr="+fcolorto+");background:"+fcolor+";";
			};

			// The row header uses the same rule as the grid background, without the image case.
			// fRowHeaderBackColor stays empty when neither color is set.
			string fColorRowHeader = RGBtoHex(this.RowHeader.BackColor);
			string fRowHeaderBackColor = "";
			int fRowHeaderGradientOrientation=0;
			if (this.RowHeader.GradientOrientation == FOrientation.Horizontal)
				fRowHeaderGradientOrientation = 1;
			if (this.RowHeader.BackColorTo == System.Drawing.Color.Empty)
			{
				if (this.RowHeader.BackColor != System.Drawing.Color.Empty)
					fRowHeaderBackColor = "background:"+fColorRowHeader+"";
			} 
			else 
			{
				string fRowHeaderBackColorTo = RGBtoHex(this.RowHeader.BackColorTo);
				fRowHeaderBackColor = "filter:progid:DXImageTransform.Microsoft.Gradient(GradientType="+
					fRowHeaderGradientOrientation+", StartColorStr="+fColorRowHeader+", EndColorStr="+
					fRowHeaderBackColorTo+");background:"+fColorRowHeader+";";
			};

			// Reads Columns[Count-1], so at least one column must exist by this point. This last
			// column's header and footer colors paint the whole header and footer cells.
			Column fLastColumn = (Column)Columns[(Columns.Count-1)];
			Color fHeaderColor = fLastColumn.HeaderColor;
			Color fFooterColor = fLastColumn.FooterColor;
			// Shared height for the header, subtitle row and footer: 25 plus the grid border width
			// plus 1. A border width of 1 gives 27.
			int rowcontrolerheight = 25+this.GridBorders.Width+1;
			// Width.Value is used without checking its unit. fWidth is the space for the data
			// columns, e.g. 600 minus a 40-wide row header gives 560.
			double fWidth = Width.Value;
			if (this.RowHeader.Visible)
				fWidth = fWidth-this.RowHeader.Width;
			int svs = 0;
			if (this.Scroll.Enable)
				svs = 17; // the browser's scroll bar; SystemInformation needs a display that a server lacks

			// wf sums the widths of visible absolute-width columns only. Percent columns and
			// hidden columns add nothing. Example: visible absolute widths 100, 150 and 150 give
			// 400.
			int wf = 0;
			foreach(Column col in Columns)
			{
				if (WType.Absolute.Equals(col.WidthType) & col.Visible)
				{
					wf += col.Width;
				}
			}
			// xdif is the width left beside the vertical scroll bar. With 560 and scrolling on it
			// is 543; with scrolling off it equals fWidth.
			double xdif = fWidth - svs;

			string fClass="";
			if (CssClass != "")
			{
				fClass="class=\""+CssClass+"\"";
			}

			// The hidden key-capture input is only emitted outside the designer.
			bool showc = true;
			if (base.Site != null && base.Site.DesignMode)
				showc = false;
			if (showc)
			{
				if (this.browserName!="IE")
					output.WriteLine("<INPUT type=\"INPUT\"  autocomplete=off style=\"width:10;height:10;visibility:hidden;position:absolute;\" id=\""+iname+"hi\" onkeypress=\"return GetEnter(event);\" onkeydown=\"return tablekey("+iname+"Obj,event);\">"); //IE has a bug so that it does not fire Enter on grid level (other browsers does)
			}
			// Every later section is a row of this outer table, which is closed only at the very
			// end. Its onkeydown routes keys to the client object named from iname.
			output.WriteLine("<table id='"+iname+"otbl' onkeydown='tablekey("+iname+"Obj, event);' "+fClass+" cellpadding=\"0\" cellspacing=\"0\" border=\"0\" width=\"100%\">");


			// tableFontSize is reassigned later by the body and per cell. The bottom controller
			// row, written after the body, therefore uses its last assigned value.
			string tableFontSize="";
			if (!Font.Size.IsEmpty)
				tableFontSize="font-size:"+Font.Size.ToString()+";";
			
			#region top control row
			// The top controller row exists only for the Both and Top positions. It spans two
			// cells when the row header column is shown, so it covers the full width.
			if (this.Controller.Position == Controller.ControlPos.Both || this.Controller.Position == Controller.ControlPos.Top)
			{
				if (this.RowHeader.Visible)
					output.WriteLine("<tr><td colspan=\"2\">");
				else 
					output.WriteLine("<tr><td>");
				// A border width of 0 drops all rule, border and color attributes, leaving only
				// frame, spacing and padding.
				string frameTopCtrl="rules=\""+this.Controller.Borders.Inner.ToString()+"\" border=\""+this.Controller.Borders.Width.ToString()+"\" bordercolor=\"" +RGBtoHex(this.Controller.Borders.Color)+"\" bordercolorlight=\"" +RGBtoHex(this.Controller.Borders.ColorLight)+"\" bordercolordark=\"" +RGBtoHex(this.Controller.Borders.ColorDark)+"\" ";	
				if (this.Controller.Borders.Width == 0)
					frameTopCtrl="";
				output.WriteLine("<table "+fClass+" id=\""+iname+"tblTopController\" frame=\""+this.Controller.Borders.Outer.ToString()+"\" "+frameTopCtrl+" cellspacing="+this.Controller.Borders.Spacing.ToString()+" cellpadding="+this.Controller.Borders.Padding.ToString()+" style=\"width:100%;color:"+RGBtoHex(this.ForeColor)+";"+tableFontSize+"border-collapse:"+this.Controller.Borders.Collapse+";"+fBackgroundStyle+"background:"+RGBtoHex(this.Controller.BackColor)+";\">");
				GetController(output);
				output.WriteLine("</table>");	
				output.WriteLine("</td></tr>");
			} 
			#endregion

			// hc becomes true if any column has a SubTitle. That adds a second header row and
			// changes how header nodes and checkboxes are placed.
			bool hc = false;
			foreach(Column col in Columns)
			{
				if (col.SubTitle != "")
					hc = true;
			}  

			// th is the header height: one row, or two rows less 2 when subtitles exist. With 27
			// per row that is 27 or 52.
			int th = rowcontrolerheight;
			if (hc)
				th = th+rowcontrolerheight;
			if (hc)
				th =th-2;
			
			#region header

			if (this.HeaderVisible)
			{
				output.WriteLine("<tr>");
				if (this.RowHeader.Visible)
				{
					if (HeaderStyle == FStyle.Flat)
						output.WriteLine("<td style=\"width:"+this.RowHeader.Width+";"+fRowHeaderBackColor+"\">&nbsp;</td>");
					else
						output.WriteLine("<td style=\"width:"+this.RowHeader.Width+";"+fRowHeaderBackColor+"border:1px solid;border-color:ButtonHighlight ButtonShadow ButtonShadow ButtonHighlight;\">&nbsp;</td>");
				}
				// The whole header cell takes the last column's HeaderColor. Each column cell then
				// paints its own background on top.
				output.WriteLine("<td style=\"background:"+this.RGBtoHex(fHeaderColor)+"\">");
				// div3 has a fixed width of xdif and hides overflow, so the header is clipped to
				// the same visible width as the scrolling body.
				if (this.Scroll.Enable)
					output.WriteLine("<div id=\""+iname+"div3\" style=\"height:"+th+";width:"+xdif+";overflow:hidden;\">");

				if (wf == 0)
					g = "100%";
				else 
					g = wf.ToString();
				if (StretchColumn != -1 && fWidth > wf)
					g = xdif.ToString();
				string headerSpacingPadding;
				string rowHeaderSpacingPadding;
				// The flat style gets border color attributes. The other style omits them because
				// each cell draws its own 3D border with system colors.
				headerSpacingPadding="frame=\""+HeaderBorders.Outer.ToString()+"\" rules=\""+HeaderBorders.Inner.ToString()+"\" border=\""+HeaderBorders.Width.ToString()+"\" bordercolor=\"" +RGBtoHex(HeaderBorders.Color)+"\" bordercolorlight=\"" +RGBtoHex(HeaderBorders.ColorLight)+"\" bordercolordark=\"" +RGBtoHex(HeaderBorders.ColorDark)+"\"";

				rowHeaderSpacingPadding="frame=\""+HeaderBorders.Outer.ToString()+"\" rules=\""+HeaderBorders.Inner.ToString()+"\" border=\""+HeaderBorders.Width.ToString()+"\" ";

				if (HeaderBorders.Width == 0)
				{
					headerSpacingPadding="";
					rowHeaderSpacingPadding="";
				}

				if (HeaderStyle == FStyle.Flat)
					output.Write("<table "+fClass+" id=\""+iname+"tbl1\" "+fBackgroundAttr+" "+headerSpacingPadding+" cellspacing="+HeaderBorders.Spacing.ToString()+" cellpadding="+HeaderBorders.Padding.ToString()+" style=\"color:"+RGBtoHex(this.ForeColor)+";"+tableFontSize+"border-collapse:"+HeaderBorders.Collapse+";"+fBackgroundStyle+"\"");
				else
					output.Write("<table "+fClass+" id=\""+iname+"tbl1\" "+fBackgroundAttr+" "+rowHeaderSpacingPadding+" cellspacing="+HeaderBorders.Spacing.ToString()+" cellpadding="+HeaderBorders.Padding.ToString()+" style=\"color:"+RGBtoHex(this.ForeColor)+";"+tableFontSize+"border-collapse:"+HeaderBorders.Collapse+";"+fBackgroundStyle+"\"");


				// HasPerc decides whether the header table stretches to 100%, matching the body
				// table's rule.
				if (HasPerc())
					output.Write(" width=\"100%\"");
				output.Write(">");


				output.WriteLine("<tr>");
				string s;
				string fwidth;
				// There is no increment in the header; i advances at the end of the body by the
				// column's TitleSpan, so spanned columns get no cell of their own.
				for (int i=0; i<(Columns.Count);)
				{
					Column col = (Column)Columns[i];
					fwidth = col.Width.ToString();
					int addwidth = col.Width;
					// A spanned header's width adds, for each extra column, its width plus two
					// paddings, one spacing and one border, and a second border when collapse is
					// Separate. Example: widths 100 and 80, padding 2, spacing 1, border 1,
					// Separate gives 100+80+2+2+1+1+1 = 187.
					if (col.TitleSpan > 1)
					{
						int n = 1;
						for (int j=2; j<=col.TitleSpan;j++)
						{
							int k2 = i + n;
							// TitleSpan must not reach past the last column, or this index is out
							// of range.
							Column col2 = (Column)Columns[k2];
							addwidth += col2.Width;
							addwidth += HeaderBorders.Padding;
							addwidth += HeaderBorders.Padding;
							addwidth += HeaderBorders.Spacing;
							addwidth += HeaderBorders.Width;
							if (HeaderBorders.Collapse == Borders.FBCollapse.Separate)
								addwidth += HeaderBorders.Width;
							n++;
						}
					}
					fwidth = addwidth.ToString();
					if (WType.Absolute.Equals(col.WidthType))
						fwidth += "px";
					else if (WType.Percent.Equals(col.WidthType))
						fwidth += "%";
					// The stretch column takes whatever fWidth leaves after wf, written without a
					// unit. For example, 560 - 400 gives 160. This overrides the spanned width and
					// its suffix.
					if (StretchColumn == i && fWidth > wf)
					{
						double va = fWidth-wf;
						fwidth = va.ToString();
					}
					string fColorCol = RGBtoHex(col.HeaderColor);
					string cbkg="";
					int orientation=0;
					if (col.HeaderGradientOrientation == FOrientation.Horizontal)
						orientation = 1;
					if (col.HeaderColorTo == System.Drawing.Color.Empty)
					{
						if (col.HeaderColor != System.Drawing.Color.Empty)
							cbkg="background:"+RGBtoHex(col.HeaderColor)+";";
					} 
					else 
					{
						string fColorColTo = RGBtoHex(col.HeaderColorTo);
						cbkg="filter:progid:DXImageTransform.Microsoft.Gradient(GradientType="+
							orientation+", StartColorStr="+fColorCol+", EndColorStr="+fColorColTo+");background:"+RGBtoHex(col.HeaderColor)+";";
					}
					string rowspan="";
					string colspan="";
					// With a subtitle row present, a TitleRowSpan header covers both rows. The
					// subtitle loop then skips that column.
					if (col.TitleRowSpan)
					{
						if (hc)
						{
							rowspan="rowspan=\"2\"";
						}
					}

					string vis ="";
					if (!col.Visible)
						vis = "display:none";


					string fBold ="";
					if (col.HeaderFont.Bold)
						fBold +="font-weight:bold;";
					if (col.HeaderFont.Italic)
						fBold +="font-style:italic;";
					if (col.HeaderForeColor != System.Drawing.Color.Empty)
						fBold +="color:"+RGBtoHex(col.HeaderForeColor)+";";

					colspan="";
					if (col.TitleSpan > 1)
					{
						colspan="colspan=\""+col.TitleSpan+"\"";
					}
					string align="";
					if (col.HeaderAlignment != Column.Aligning.Left)
						align="align=\""+col.HeaderAlignment+"\"";
					string attr = string.Empty;
					// The id uses the column index so the client colMove handler can identify the
					// header cell being dragged.
					if (this.ColumnMoving)
						attr = "id=\""+iname+"hcell"+i+"\" onmousedown=\"colMove("+iname+"Obj,this,event);\"";
					string hs = string.Empty;
					if (HeaderStyle == FStyle.Flat)
						hs="<td "+rowspan+" "+colspan+" "+align+" "+attr+" valign=\""+col.HeaderVAlignment+"\" style=\"cursor:default;width:"+fwidth+";height:25;font-size:"+col.HeaderFont.Size.ToString()+";"+fBold+"font-family:"+col.HeaderFont.Name.ToString()+";"+cbkg+""+vis+"\">";
					else
						hs="<td "+rowspan+" "+colspan+" "+align+" "+attr+" valign=\""+col.HeaderVAlignment+"\" style=\"cursor:default;border:1px solid;border-color:ButtonHighlight ButtonShadow ButtonShadow ButtonHighlight;width:"+fwidth+";height:25;font-size:"+col.HeaderFont.Size.ToString()+";"+cbkg+""+fBold+"font-family:"+col.HeaderFont.Name.ToString()+";"+cbkg+";"+vis+"\">";					
					output.WriteLine(hs);
					if (WType.Absolute.Equals(col.WidthType))
					{
						output.Write("<div style=\"width:"+col.Width+"px;overflow:hidden\">");
					}
					// The expand-all node sits here only when there is no subtitle row; otherwise
					// the subtitle row draws it. When FDetailRowShow is "AllOpen", the image is
					// NodeOpen with the close hint; in any other state it is NodeClose with the
					// open hint.
					if (col.ColumnHeaderNode && !hc)
					{
						if (ViewState["FDetailRowShow"].ToString() != "AllOpen")
						{
							s="";
							if (images.NodeOpenHint.Length>0)
								s="title=\""+images.NodeOpenHint+"\"";
							output.Write("<img id=\""+iname+"TopNode\" src=\""+images.NodeClose+"\" "+s+" onClick=\"openallnodes(this,"+iname+"Obj)\" onMouseOver=\"toHand(this);\" onMouseOut=\"this.style.cursor='pointer'\">");
						} 
						else
						{
							s="";
							if (images.NodeCloseHint.Length>0)
								s="title=\""+images.NodeCloseHint+"\"";
							output.Write("<img id=\""+iname+"TopNode\" src=\""+images.NodeOpen+"\" "+s+" onClick=\"openallnodes(this,"+iname+"Obj)\" onMouseOver=\"toHand(this);\" onMouseOut=\"this.style.cursor='pointer'\">");
						}
					}
					// Like the node, the header checkbox appears in this row only without
					// subtitles. headerchk receives the column index.
					if (col.ColumnHeaderCheckBox && !hc)
					{
						output.Write("<input type=\"checkbox\" id=\""+iname+"TopCheck\" onClick=\"headerchk("+i+","+iname+"Obj)\">");
					}
					// Clicking the title posts back with "sort" followed by the column index, e.g.
					// "sort2" for the third column. Without a Page, no link is written.
					if (col.ColumnHeaderClick)
					{
						if(Page != null)
							output.Write("<a href=\"#\" onClick=\""+this.Page.GetPostBackEventReference(this, "sort"+i+"")+"\">");
					}
					// An empty title shows "Column n" in the designer and a non-breaking space at
					// runtime, so the cell never collapses.
					if (col.Title == "" && base.Site != null && base.Site.DesignMode )
						output.Write("Column "+ i);
					else if (col.Title != "")
						output.Write(col.Title);
					else 
						output.Write("&nbsp;");

					if (col.ColumnHeaderClick)
					{
						output.WriteLine("</a>");
					}
					// The indicator shows only on the column named in sortSettings.Column. A
					// configured image URL wins; otherwise a character in the webdings font is
					// written.
					if (sortSettings.Show && sortSettings.Column == i)
					{
						if (FSortOrder.Ascending == sortSettings.Direction)
						{
							if (sortSettings.Ascending != "")
								output.WriteLine("<img src=\""+sortSettings.Ascending+"\">");
							else
								output.WriteLine("<font face=\"webdings\">5</font>");
						} 
						else if (sortSettings.Direction == FSortOrder.Descending)
						{
							if (sortSettings.Descending != "")
								output.WriteLine("<img src=\""+sortSettings.Descending+"\">");
							else
								output.WriteLine("<font face=\"webdings\">6</font>");
						}
					}
					if (WType.Absolute.Equals(col.WidthType))
					{
						output.Write("</div>");
					}
					output.WriteLine("</td>");
					// TitleSpan 0 and 1 both advance by one column. A span of 3 at index 2 makes
					// the next header cell start at index 5.
					if (col.TitleSpan==0)
						i++;
					else i=i+col.TitleSpan;

				}
				output.Write("</tr>");
			}

			#endregion
			
			#region header column less view

			if (this.HeaderVisible)
			{
				if (hc) 
				{
					// The subtitle row's style sets its height to 0, and its cells set their own
					// height from RowHeight.
					output.Write("<tr style=\"height:0\">");
					string s;

					for (int i=0; i<(Columns.Count);)
					{
						Column col = (Column)Columns[i];
						// A column whose header already spans both rows is skipped along with all
						// columns its TitleSpan covers. Example: TitleSpan 2 at index 1 moves i to
						// 3.
						if (col.TitleRowSpan)
						{
							if (col.TitleSpan > 1) 
							{
								i=i+(col.TitleSpan-1);
							}
							i++;
							continue;
						}
						Column col2 = (Column)Columns[i];
						string fwidth;
						fwidth = col2.Width.ToString();
						int addwidth = col2.Width;
						// This uses the same spanned-width formula as the title row, driven by
						// SubTitleSpan instead of TitleSpan.
						if (col2.SubTitleSpan > 1)
						{
							int n = 1;
							for (int j=2; j<=col2.SubTitleSpan;j++)
							{
								int k2 = i + n;
								Column col3 = (Column)Columns[k2];
								addwidth += col3.Width;
								addwidth += HeaderBorders.Padding;
								addwidth += HeaderBorders.Padding;
								addwidth += HeaderBorders.Spacing;
								addwidth += HeaderBorders.Width;
								if (HeaderBorders.Collapse == Borders.FBCollapse.Separate)
									addwidth += HeaderBorders.Width;
								n++;
							}
						}
						fwidth = addwidth.ToString();
						if (WType.Absolute.Equals(col2.WidthType))
							fwidth += "px";
						else if (WType.Percent.Equals(col2.WidthType))
                            fwidth += "%";
						if (StretchColumn == i && fWidth > wf)
						{
							double va = fWidth-wf;
							fwidth = va.ToString();
						}
						string fColorCol2 = RGBtoHex(col2.HeaderColor);
						string cbkg2="";
						int orientation=0;
						// Comparing the enum's name with "Horizontal" gives the same result as
						// comparing the value directly.
						if ("Horizontal" ==
							col2.HeaderGradientOrientation.ToString())
							orientation = 1;
						if (col2.HeaderColorTo == System.Drawing.Color.Empty)
						{
							if (col2.HeaderColor != System.Drawing.Color.Empty)
								cbkg2="background:"+RGBtoHex(col2.HeaderColor)+";";
						} 
						else 
						{
							string fColorColTo = RGBtoHex(col2.HeaderColorTo);
							// Unlike the title row, the subtitle gradient adds no plain background
							// fallback.
							cbkg2="filter:progid:DXImageTransform.Microsoft.Gradient(GradientType="+
								orientation+", StartColorStr="+fColorCol2+", EndColorStr="+fColorColTo+");";
						}
					
						string vis2 ="";
						if (!col2.Visible)
							vis2 = "display:none";
						string fBold ="";
						if (col2.HeaderFont.Bold)
							fBold +="font-weight:bold;";
						if (col2.HeaderFont.Italic)
							fBold +="font-style:italic;";
							
					
						string colspan="";
						if (col2.SubTitleSpan > 1)
						{
							colspan="colspan=\""+col2.SubTitleSpan+"\"";
						}
						string align="";
						if (col2.HeaderAlignment != Column.Aligning.Left)
							align="align=\""+col2.HeaderAlignment+"\"";
						if (HeaderStyle == FStyle.Flat)
							output.WriteLine("<td "+colspan+" "+align+" valign=\""+col2.HeaderVAlignment+"\" style=\"width:"+fwidth+";height:"+RowHeight+";font-size:"+col2.HeaderFont.Size.ToString()+";"+fBold+"font-family:"+col2.HeaderFont.Name.ToString()+";"+cbkg2+";"+vis2+"\">");
						else
							output.WriteLine("<td "+colspan+" "+align+" valign=\""+col2.HeaderVAlignment+"\" style=\"border:1px solid;border-color:ButtonHighlight ButtonShadow ButtonShadow ButtonHighlight;width:"+fwidth+";height:"+RowHeight+";font-size:"+col2.HeaderFont.Size.ToString()+";"+fBold+"font-family:"+col2.HeaderFont.Name.ToString()+";"+cbkg2+";"+vis2+"\">");
						if (WType.Absolute.Equals(col2.WidthType))
						{
							output.WriteLine("<div style=\""+"width:"+fwidth+";overflow:hidden;\">");
						}
						if (col2.ColumnHeaderNode)
						{
							if (ViewState["FDetailRowShow"].ToString() != "AllOpen")
							{
								s="";
								if (images.NodeOpenHint.Length>0)
									s="title=\""+images.NodeOpenHint+"\"";
								output.WriteLine("<img id=\""+iname+"TopNode\" src=\""+images.NodeClose+"\" "+s+" onClick=\""+iname+"openallnodes(this)\" onMouseOver=\"toHand(this);\" onMouseOut=\"this.style.cursor='pointer'\">");
							} 
							else
							{
								s="";
								if (images.NodeCloseHint.Length>0)
									s="title=\""+images.NodeCloseHint+"\"";
								output.WriteLine("<img id=\""+iname+"TopNode\" src=\""+images.NodeOpen+"\" "+s+" onClick=\""+iname+"openallnodes(this)\" onMouseOver=\"toHand(this);\" onMouseOut=\"this.style.cursor='pointer'\">");
							}
						}
						if (col2.ColumnHeaderCheckBox)
						{
							output.WriteLine("<input type=\"checkbox\" id=\""+iname+"TopCheck\" onClick=\"headerchk("+i+","+iname+"Obj)\">");
						}
						// An empty SubTitle writes a non-breaking space so the cell keeps its
						// height.
						if (col2.SubTitle != "")
							output.Write(col2.SubTitle);
						else
							output.Write("&nbsp;");

						if (WType.Absolute.Equals(col2.WidthType))
						{
							output.WriteLine("</div>");
						}
						output.WriteLine("</td>");
						// SubTitleSpan 0 or 1 advances by one column; larger spans skip the
						// covered columns.
						if (col2.SubTitleSpan==0)
							i++;
						else i=i+col2.SubTitleSpan;

					}
					output.Write("</tr>");
				}
				// This closes the header table, its cell and the header row, adding an empty
				// trailing cell. It is written whenever the header is visible, with or without
				// subtitles.
				output.WriteLine("</table>");
				output.WriteLine("</td><td></td></tr>");	
			} 
			#endregion
			

			// Height.Value is converted to text and parsed as an int, so a fractional height fails
			// to parse. heightout starts as the full control height.
			string theight = Height.Value.ToString();
			int heightout = int.Parse(theight);
			int heightin;
			// The body gets what remains after the header, footer and controller rows. Example:
			// height 400, header 27, footer 27 and one controller of 30 leave 316.
			if (this.HeaderVisible)
				heightout = heightout-th;
			if (this.FooterVisible)
				heightout = heightout-rowcontrolerheight;
			if (this.Controller.Position.ToString() == "Bottom" || this.Controller.Position.ToString() == "Top")
				heightout = heightout-this.Controller.Height;
			// With controllers at both top and bottom, the controller height is subtracted twice.
			if (this.Controller.Position.ToString() == "Both")
				heightout = heightout-this.Controller.Height*2;

			// heightin leaves room for a horizontal scroll bar, e.g. 316 - 17 = 299.
			heightin = heightout-svs;

			output.WriteLine("<tr>");
			if (this.RowHeader.Visible)
			{
				output.WriteLine("<td valign=\"top\" style=\"background:"+fColorRowHeader+"\">");
				if (this.Scroll.Enable)
				{
					// When the absolute columns plus the scroll bar exceed fWidth, the body shows
					// a horizontal scroll bar. The row header then uses the shorter heightin so
					// its rows stay level with the body's.
					if (fWidth < (wf+svs))
						output.WriteLine("<div id=\""+iname+"div2\" style=\"height:"+heightin+";width:"+this.RowHeader.Width+";overflow:hidden;\">");
					else
                        output.WriteLine("<div id=\"" + iname + "div2\" style=\"height:" + heightout + ";width:" + this.RowHeader.Width + ";overflow:hidden;\">");
				}
				string lHframeTable,lHnoframeTable;
				lHframeTable=" frame=\""+this.RowHeader.Borders.Outer.ToString()+"\" rules=\""+this.RowHeader.Borders.Inner.ToString()+"\" border=\""+this.RowHeader.Borders.Width.ToString()+"\" bordercolor=\"" +RGBtoHex(this.RowHeader.Borders.Color)+"\" bordercolorlight=\"" +RGBtoHex(this.RowHeader.Borders.ColorLight)+"\" bordercolordark=\"" +RGBtoHex(this.RowHeader.Borders.ColorDark)+"\"";
				lHnoframeTable=" frame=\""+this.RowHeader.Borders.Outer.ToString()+"\" rules=\""+this.RowHeader.Borders.Inner.ToString()+"\" border=\""+this.RowHeader.Borders.Width.ToString()+"\"";
				if (this.RowHeader.Borders.Width == 0)
				{
					lHframeTable="";
					lHnoframeTable="";
				}
				if (HeaderStyle == FStyle.Flat)
					output.WriteLine("<table "+fClass+" id=\""+iname+"tbl1\" "+lHframeTable+" cellspacing="+this.RowHeader.Borders.Spacing.ToString()+" cellpadding="+this.RowHeader.Borders.Padding.ToString()+" style=\"width:100%;color:"+RGBtoHex(this.ForeColor)+";font-size:"+this.RowHeader.Font.Size.ToString()+";font-family:"+this.RowHeader.Font.Name.ToString()+";border-collapse:"+this.RowHeader.Borders.Collapse+";"+fRowHeaderBackColor+"\">");
				else
					output.WriteLine("<table "+fClass+" id=\""+iname+"tblRowHeader\" valign=\"top\" "+lHnoframeTable+" cellspacing="+this.RowHeader.Borders.Spacing.ToString()+" cellpadding="+this.RowHeader.Borders.Padding.ToString()+" style=\"width:100%;color:"+RGBtoHex(this.ForeColor)+";font-size:"+this.RowHeader.Font.Size.ToString()+";font-family:"+this.RowHeader.Font.Name.ToString()+";border-collapse:"+this.RowHeader.Borders.Collapse+";"+fRowHeaderBackColor+"\">");

				// Row numbers are 1-based and follow the page, so with 10 rows per page the third
				// page shows 21 to 30.
				for (int j=nRow1; j<=nRow2; j++)
				{
					int j2 = j+1;
					if (HeaderStyle == FStyle.Flat)
						output.WriteLine("<tr><td height=\""+RowHeight+"\" width=\"100%\" align=\"center\" style=\""+fRowHeaderBackColor+"\">"+j2+"</td></tr>");
					else
						output.WriteLine("<tr><td height=\""+RowHeight+"\" width=\"100%\" align=\"center\" style=\""+fRowHeaderBackColor+"border:1px solid;border-color:ButtonHighlight ButtonShadow ButtonShadow ButtonHighlight;\">"+j2+"</td></tr>");
				}
				output.WriteLine("</table></div></td>");
			} 
			output.WriteLine("<td here id='"+iname+"mg'>");
			if (this.Scroll.Enable)
			{
				// div1 is the scrolling body. Its onScroll passes the row header, header and
				// footer visibility flags as lowercase true/false plus the iname prefix to
				// SyncScroll.
				output.WriteLine("<div id=\""+iname+"div1\" onScroll=\"SyncScroll(this,"+this.RowHeader.Visible.ToString().ToLower()+","+this.HeaderVisible.ToString().ToLower()+","+this.FooterVisible.ToString().ToLower()+",'"+iname+"')\" style=\"height:"+heightout+";width:"+fWidth+";overflow:auto;");
				if (Scroll.ScrollbarBaseColor != Color.Empty)
					output.Write("scrollbar-base-color: "+RGBtoHex(Scroll.ScrollbarBaseColor)+";");
				if (Scroll.Scrollbar3DLightColor != Color.Empty)
					output.Write("scrollbar-3dlight-color: "+RGBtoHex(Scroll.Scrollbar3DLightColor)+";");
				if (Scroll.ScrollbarArrowColor != Color.Empty)
					output.Write("scrollbar-arrow-color: "+RGBtoHex(Scroll.ScrollbarArrowColor)+";");
				if (Scroll.ScrollbarDarkshadowColor != Color.Empty)
					output.Write("scrollbar-darkshadow-color: "+RGBtoHex(Scroll.ScrollbarDarkshadowColor)+";");
				if (Scroll.ScrollbarFaceColor != Color.Empty)
					output.Write("scrollbar-face-color: "+RGBtoHex(Scroll.ScrollbarFaceColor)+";");
				if (Scroll.ScrollbarHighlightColor != Color.Empty)
					output.Write("scrollbar-highlight-color: "+RGBtoHex(Scroll.ScrollbarHighlightColor)+";");
				if (Scroll.ScrollbarShadowColor != Color.Empty)
					output.Write("scrollbar-shadow-color: "+RGBtoHex(Scroll.ScrollbarShadowColor)+";");
				if (Scroll.ScrollbarTrackColor != Color.Empty)
					output.Write("scrollbar-track-color: "+RGBtoHex(Scroll.ScrollbarTrackColor)+";");
				output.Write(" \">");
			} 

			// g is recomputed for the footer: wf with px, else 100%, or xdif when a stretch column
			// exists and fWidth exceeds wf.
			if (wf != 0)
				g = wf.ToString()+"px";
			else g = "100%";
			if (StretchColumn != -1 && fWidth > wf)
				g = xdif.ToString();

			string ftable;
			tableFontSize="";
		
			if (!Font.Size.IsEmpty)
				tableFontSize="font-size:"+Font.Size.ToString()+";";

			ftable=" frame=\""+this.GridBorders.Outer.ToString()+"\" rules=\""+this.GridBorders.Inner.ToString()+"\" border=\""+this.GridBorders.Width.ToString()+"\" bordercolor=\"" +RGBtoHex(this.GridBorders.Color)+"\" bordercolorlight=\"" +RGBtoHex(this.GridBorders.ColorLight)+"\" bordercolordark=\"" +RGBtoHex(this.GridBorders.ColorDark)+"\"";	
			if (this.GridBorders.Width == 0)
				ftable="";
			string hc2 =string.Empty;

			// Every body click goes through one table-level CellClick handler rather than per-cell
			// handlers.
			hc2 = "onClick=\"CellClick(event,"+iname+"Obj)\"";

			string hc3 ="";
			// Hover handlers are attached only when a hover background or font color is set.
			if (HoverColor != System.Drawing.Color.Empty || HoverFontColor != System.Drawing.Color.Empty)
				hc3 =" onmouseout=\"moveout(event,"+iname+"Obj)\"  onmouseover=\"movein(event,"+iname+"Obj)\"";
			output.Write("<table "+hc2+" "+hc3+" "+fClass+" id=\""+iname+"tbl1\" "+fBackgroundAttr+" "+ftable+" cellspacing="+this.GridBorders.Spacing.ToString()+" cellpadding="+this.GridBorders.Padding.ToString()+" style=\"color:"+RGBtoHex(this.ForeColor)+";"+tableFontSize+"border-collapse:"+this.GridBorders.Collapse+";"+fBackgroundStyle+"\"");

			if (HasPerc())
				output.Write(" width=\"100%\"");
			output.Write(">");

			// Banding restarts with PrimaryColor at the first row of each page, then alternates
			// every data row. Detail rows do not affect the toggle.
			int color = 0;
			for (int j=nRow1; j<=nRow2; j++)
			{
				string rowstyle="";
				string bkgcolor="";
				if (Bands.Active)
				{
					if (color == 0) 
					{
						bkgcolor = RGBtoHex(Bands.PrimaryColor);
						color = 1;
					} 
					else 
					{
						bkgcolor = RGBtoHex(Bands.SecondaryColor);
						color = 0;
					}
					rowstyle = "bgcolor=\""+bkgcolor+"\"";
				}
				string rhbkg = "";
				// Later checks overwrite rowstyle and rhbkg, so the precedence is band, then
				// active row, then edit row, then selection. An empty color at any step keeps the
				// earlier value.
				if (ActiveRow == j)
				{
					if ((((Color)ViewState["FActiveRowColor"])) != Color.Empty)
						rowstyle = "bgcolor=\""+System.Drawing.ColorTranslator.ToHtml((Color)ViewState["FActiveRowColor"])+"\"";
					if ((((Color)ViewState["FActiveRowFontColor"])) != Color.Empty)
						rhbkg = "color:"+System.Drawing.ColorTranslator.ToHtml(((Color)(ViewState["FActiveRowFontColor"])))+";";
				}
				if (EditRow == j)
				{
					if ((((Color)(ViewState["FEditRowColor"]))) != Color.Empty)
						rowstyle = "bgcolor=\""+System.Drawing.ColorTranslator.ToHtml(((Color)(ViewState["FEditRowColor"])))+"\"";
					if ((((Color)(ViewState["FEditRowFontColor"]))) != Color.Empty)
						rhbkg = "color:"+System.Drawing.ColorTranslator.ToHtml(((Color)(ViewState["FEditRowFontColor"])))+";";
				}
				if (Selected[j]==true)
				{
					if (SelectColor != System.Drawing.Color.Empty)
						rowstyle = "bgcolor=\""+RGBtoHex(SelectColor)+"\"";
					if (SelectFontColor != System.Drawing.Color.Empty)
						rhbkg = "color:"+RGBtoHex(SelectFontColor)+";";
				}
				output.Write("<tr id=\""+iname+"Row"+j+"\" "+rowstyle);
				if (RowHeight > 0)
					output.Write(" style=\"height:"+RowHeight.ToString()+"px;\">");
				else
					output.Write(">");
				int c2;
				c2 = 0;
				foreach (Column cols in this.Columns)
				{
					// The args start from the column's color, alignment, font and fore color.
					// OnGetCellProp can change them, and only the resulting caea values are used
					// for the cell.
					CellPropEventArgs caea = new CellPropEventArgs(j, c2, GetCellValue(j, c2), cols.Color, cols.Alignment, cols.Font, cols.ForeColor);
					OnGetCellProp(caea);
					string bcolor="";
					// A per-cell background applies only when banding is off, the row is not
					// active, and no active row color is set. This keeps row-level colors from
					// being hidden by cell colors.
					if (caea.Background != System.Drawing.Color.Empty && (Bands.Active == false) && ActiveRow != j && (Color)ViewState["FActiveRowColor"]==System.Drawing.Color.Empty)
						bcolor = "background:"+RGBtoHex(caea.Background)+";";
					
					string width ="";
					

					string wcalc;
					wcalc="";
					if (WType.Absolute.Equals(cols.WidthType))
						wcalc=cols.Width.ToString()+"px";
					else if (WType.Percent.Equals(cols.WidthType))
						wcalc=cols.Width.ToString()+"%";
					// The stretch column's cell width is fWidth - wf with no unit, replacing the
					// column's own width.
					if (StretchColumn == c2 && fWidth > wf)
					{
						width = (fWidth-wf).ToString();
						wcalc=width;
					}
					string dblclick="";
					// With an editor, AutoEdit and a Page, a double click posts back "edit" plus
					// the row index, e.g. "edit7". Otherwise, if a GridDoubleClick handler exists,
					// client Post receives "dclk" plus the row index.
					if (cols.Editor != Column.ColumnEditor.None && this.AutoEdit && Page != null)
						dblclick="ondblClick=\""+ this.Page.GetPostBackEventReference(this, "edit"+j.ToString()+"")+"\"";
					else if (GridDoubleClick != null)
						dblclick="ondblClick=\"Post("+iname+"Obj,'dclk"+j+"')\"";
					string V2 = "";
					if (!cols.Visible)
						V2 = "display:none";
					
					string tooltip="";
					// The column Hint takes priority over the cell text. Double quotes are turned
					// into &quot; so the value cannot end the title attribute early. An empty cell
					// with no hint gets no title.
					if (cols.ShowHint)
					{
						if (cols.Hint.Length > 0)
							tooltip = "title=\""+cols.Hint.Replace("\"","&quot;")+"\"";
						else 
							if (GetCellValue(j,c2).Length > 0)
								tooltip = "title=\""+this.GetCellValue(j,c2).Replace("\"","&quot;")+"\"";
					} 

					string fBold ="";
					if (caea.Font.Bold)
						fBold +="font-weight:bold;";
					if (caea.Font.Italic)
						fBold +="font-style:italic;";
					if (caea.ForeColor != System.Drawing.Color.Empty)
						fBold +="color:"+RGBtoHex(caea.ForeColor)+";";
					
					string linkstyle = string.Empty;
					tableFontSize="";
					if (!caea.Font.Size.IsEmpty)
						tableFontSize="font-size:"+caea.Font.Size.ToString()+";";

					string tableFontName="";
					if (caea.Font.Name != string.Empty)
						tableFontName="font-family:"+caea.Font.Name+";";
					output.Write("<td id=\""+iname+"Cellr"+j+"c"+c2+"\" "+tooltip+" "+dblclick+"");
					if (cols.VerticalAlignment != Column.VAligning.Middle)
						output.Write(" valign=\""+cols.VerticalAlignment+"\"");
					if (cols.CssClass != string.Empty)
						output.Write(" style=\"width:"+wcalc+";"+fBold+rhbkg+tableFontSize+tableFontName+""+bcolor+""+V2+"\" class=\""+cols.CssClass+"\"");
					else 
						output.Write(" style=\"width:"+wcalc+";"+fBold+rhbkg+tableFontSize+tableFontName+""+bcolor+""+V2+"\"");
					output.Write(">");
					// NoWrap cells fix their content height to RowHeight. Absolute columns also
					// clip content to the column width.
					if (RowHeight > 0 && cols.Type == Column.ColumnType.NoWrap)
						linkstyle = "height:"+RowHeight.ToString()+"px;";
					if (WType.Absolute.Equals(cols.WidthType))
					{
						int intwidth =0;
						intwidth = cols.Width;
						linkstyle = linkstyle+"width:"+intwidth.ToString()+"px;overflow:hidden;";
					}
					if (caea.Alignment != Column.Aligning.Left)
						linkstyle +="text-align:"+caea.Alignment+";";
					// The cell content comes from BeginRefLink and EndRefLink, written back to
					// back. linkstyle carries the height, clipping width and alignment into that
					// markup.
					output.Write(BeginRefLink(j, c2, cols.Type, linkstyle));
					
					output.Write(EndRefLink(j, c2, cols.Type.ToString()));
					output.WriteLine("</td>");
					c2 = c2 + 1;
				}
				output.WriteLine("</tr>");
				// Detail rows are checked against the FTotalRows value stored in ViewState.
				if (j <= (int)ViewState["FTotalRows"])
				{
					#region detail row
					if (HasDetail())
					{
						string vis="none";
						// In the "AllOpen" state, each rendered row's DetailStates entry is set to
						// true, not only displayed open.
						if (ViewState["FDetailRowShow"].ToString() == "AllOpen")
							DetailStates[j] = true;
						if (DetailStates[j] == false)
						{
							vis="none";
						}
						else 
						{
							vis="";
						}

						// The Node id plus row index lets client script show or hide the detail
						// row. A positive DetailRowHeight fixes its height.
						if (DetailRowHeight > 0)
							output.WriteLine("<tr height="+this.DetailRowHeight.ToString()+" style=\"display:"+vis+"\" id=\""+iname+"Node"+j+"\">");
						else 
							output.WriteLine("<tr style=\"display:"+vis+"\" id=\""+iname+"Node"+j+"\">");
						
						
						int n=0;
						c2 = 0;

						// Visible columns with a DetailSpan get data from GetDetailData; the rest
						// get an empty cell, and n counts the columns covered. Example with 4
						// columns and spans 0, 2, 0, 0: index 0 gives an empty cell and n=1; index
						// 1 gives colspan 2, n=3, and skips index 2; index 3 gives an empty cell
						// and n=4, so no filler is needed.
						for (;c2<this.Columns.Count;c2++)
						{
							Column col = (Column)Columns[c2];
							if (col.DetailSpan != 0 && col.Visible)
							{
								string V3 = string.Empty;
								DetailEventArgs det = GetDetailData(j, c2,col.DetailColor,col.DetailForeColor);
								if (det.Background != System.Drawing.Color.Empty)
									V3 = "background:"+RGBtoHex(det.Background)+";";
								int lspan = col.DetailSpan;
								if (det.TextColor != System.Drawing.Color.Empty)
									V3 = V3+"color:"+RGBtoHex(det.TextColor)+";";
								if (!col.DetailFont.Size.IsEmpty)
									V3 = V3+"font-size:"+col.DetailFont.Size.ToString()+";";
								if (col.DetailFont.Name != "")
									V3 = V3+"font-family:"+col.DetailFont.Name.ToString()+";";

								string span="";
								if (lspan > 1)
								{
									span="colspan=\""+lspan+"\""; 
								}
								output.Write("<td style=\""+V3+"\" "+span+">");
								// An empty detail is replaced by a non-breaking space so the cell
								// is still drawn.
								if (det.Detail == string.Empty)
									det.Detail = "&nbsp;";
								output.Write(det.Detail);
								output.Write("</td>");
							}
							else
							{
								if (col.Visible)
									output.Write("<td>&nbsp;</td>");
								n++;
							}
							n = n+col.DetailSpan;
							if (col.DetailSpan > 1)
								c2 = c2+col.DetailSpan-1;   

						}
						// Any columns not yet covered are filled by one spanning empty cell, e.g.
						// 5 columns with n=3 gives colspan 2.
						if (n<this.Columns.Count)
						{
							n=this.Columns.Count-n;
							output.Write("<td colspan='"+n.ToString()+"'>&nbsp;</td>");
						}
						output.WriteLine("</tr>");
					}
					#endregion
				}
			}

			output.WriteLine("</table>");
			output.WriteLine("</div></td></tr>");
			
			#region footer
			if (FooterVisible) 
			{
				output.WriteLine("<tr>");
				if (this.RowHeader.Visible)
				{
					if (HeaderStyle == FStyle.Flat)
						output.WriteLine("<td style=\"width:"+this.RowHeader.Width+";"+fRowHeaderBackColor+";\" >&nbsp;</td>");
					else
						output.WriteLine("<td style=\"width:"+this.RowHeader.Width+";"+fRowHeaderBackColor+";border:1px solid;border-color:ButtonHighlight ButtonShadow ButtonShadow ButtonHighlight;\" >&nbsp;</td>");
				}

				// The footer cell takes the last column's FooterColor, like the header.
				output.WriteLine("<td style=\"background:"+RGBtoHex(fFooterColor)+"\">");
				if (this.Scroll.Enable)
					output.WriteLine("<div id=\""+iname+"div4\" style=\"height:"+rowcontrolerheight+";width:"+xdif+";overflow:hidden;\">");
				if (wf != 0)
					g = wf.ToString();
				else g = "100%";
				if (StretchColumn != -1 && fWidth > wf)
					g = xdif.ToString();
				string fclassfoot="";
				if (CssClass != "")
				{
					fclassfoot="class=\""+CssClass+"\"";
				}
				string frameTableFoot,noframeTableFoot;
				frameTableFoot=" frame=\""+this.FooterBorders.Outer.ToString()+"\" rules=\""+this.FooterBorders.Inner.ToString()+"\" border=\""+this.FooterBorders.Width.ToString()+"\"  bordercolor=\"" +RGBtoHex(this.FooterBorders.Color)+"\" bordercolorlight=\"" +RGBtoHex(this.FooterBorders.ColorLight)+"\" bordercolordark=\"" +RGBtoHex(this.FooterBorders.ColorDark)+"\" ";
				noframeTableFoot=" frame=\""+this.FooterBorders.Outer.ToString()+"\" rules=\""+this.FooterBorders.Inner.ToString()+"\" border=\""+this.FooterBorders.Width.ToString()+"\" ";
				if (this.FooterBorders.Width == 0)
				{
					frameTableFoot="";
					noframeTableFoot="";
				}
				if (HeaderStyle == FStyle.Flat)
					output.WriteLine("<table "+fclassfoot+" id=\""+iname+"tbl1\"  "+frameTableFoot+" cellspacing="+this.FooterBorders.Spacing.ToString()+" cellpadding="+this.FooterBorders.Padding.ToString()+"  style=\""+fBackgroundStyle+"width:"+g+";color:"+RGBtoHex(this.ForeColor)+";font-size:"+this.Font.Size.ToString()+";border-collapse:"+this.FooterBorders.Collapse+"\"><tr>");
				else
					output.WriteLine("<table "+fclassfoot+" id=\""+iname+"tbl1\"  "+noframeTableFoot+" cellspacing="+this.FooterBorders.Spacing.ToString()+" cellpadding="+this.FooterBorders.Padding.ToString()+"  style=\""+fBackgroundStyle+"width:"+g+";color:"+RGBtoHex(this.ForeColor)+";font-size:"+this.Font.Size.ToString()+";border-collapse:"+this.FooterBorders.Collapse+"\"><tr>");

				for (int i=0; i<(Columns.Count);i++)
				{
					Column col = (Column)Columns[i];
					string fwidth;
					fwidth = "";
					// The footer's absolute widths have no px suffix, unlike the header's. Percent
					// widths keep %.
					if (WType.Absolute.Equals(col.WidthType))
						fwidth = col.Width.ToString();
					else if (WType.Percent.Equals(col.WidthType))
						fwidth = col.Width.ToString()+"%";
					if (StretchColumn == i && fWidth > wf)
					{
						double va = fWidth-wf;
						fwidth = va.ToString();
					}
					string fColorCol = RGBtoHex(col.FooterColor);
					string cbkg="";
					int orientation=0;
					if (col.FooterGradientOrientation == FOrientation.Horizontal)
						orientation = 1;
					if (col.FooterColorTo == System.Drawing.Color.Empty)
					{
						if (col.FooterColor != System.Drawing.Color.Empty)
							cbkg="background:"+RGBtoHex(col.FooterColor)+";";
					} 
					else 
					{
						string fColorColTo = RGBtoHex(col.FooterColorTo);
						cbkg="filter:progid:DXImageTransform.Microsoft.Gradient(GradientType="+
							orientation+", StartColorStr="+fColorCol+", EndColorStr="+fColorColTo+");";
					}

					string V2 ="";
					if (!col.Visible)
						V2 = "display:none";
					string fBold ="";
					if (col.FooterFont.Bold)
						fBold +="font-weight:bold;";
					if (col.FooterFont.Italic)
						fBold +="font-style:italic;";
					if (col.FooterForeColor != System.Drawing.Color.Empty)
						fBold +="color:"+RGBtoHex(col.FooterForeColor)+";";
					
					string align="";
					if (col.FooterAlignment != Column.Aligning.Left)
						align="align=\""+col.FooterAlignment+"\"";

					if (HeaderStyle == FStyle.Flat)
						output.WriteLine("<td "+align+" style=\"width:"+fwidth+";height:25;font-size:"+col.FooterFont.Size.ToString()+";"+fBold+"font-family:"+col.FooterFont.Name.ToString()+";"+cbkg+""+V2+"\">");
					else
						output.WriteLine("<td "+align+" style=\"border:1px solid;border-color:ButtonHighlight ButtonShadow ButtonShadow ButtonHighlight;width:"+fwidth+";height:25;font-size:"+col.FooterFont.Size.ToString()+";"+fBold+"font-family:"+col.FooterFont.Name.ToString()+";"+cbkg+""+V2+"\">");

					if (WType.Absolute.Equals(col.WidthType))
					{
						output.Write("<div style=\"width:"+fwidth+";overflow:hidden");
						if (col.FooterAlignment != Column.Aligning.Left)
						{
							output.Write(";text-align:"+col.FooterAlignment);
						}
						output.Write("\"");
						output.Write(">");
					}
					// Page footers compute a decimal through GetFooterValue and format it with
					// FooterFormat. Text shows FooterText or a non-breaking space. The Dyn types
					// write FooterText and an empty span with a FooterC id, whose content is not
					// filled on the server. A footer type not listed writes nothing.
					switch (col.FooterType) 
					{
						case Column.Footer.PageSum:
						case Column.Footer.PageMin:
						case Column.Footer.PageMax:
						case Column.Footer.PageAvg:
                            decimal s = GetFooterValue(i);
							output.WriteLine(s.ToString(col.FooterFormat));
							break;
						case Column.Footer.Text:
							if (col.FooterText != "")
								output.WriteLine(col.FooterText);
							else output.WriteLine("&nbsp;");
							break;
						case Column.Footer.None:
							output.WriteLine("&nbsp;");
							break;
						case Column.Footer.DynSum:
						case Column.Footer.DynMin:
						case Column.Footer.DynMax:
						case Column.Footer.DynAvg:
							int n = i -1;
							output.WriteLine(col.FooterText+" <span id=\""+iname+"FooterC"+n+"\"></span>");
							break;
					}
					if (WType.Absolute.Equals(col.WidthType))
					{
						output.WriteLine("</div>");
					}
					output.WriteLine("</td>");	
				}
				output.Write("</tr>");

				output.WriteLine("</table>");

				output.WriteLine("</div></td></tr>");
				output.WriteLine("</div>");

			} 
			#endregion
			

			#region bottom control row
			// The bottom controller row exists only for the Both and Bottom positions and is built
			// like the top one with its own table id.
			if (this.Controller.Position == Controller.ControlPos.Both || this.Controller.Position == Controller.ControlPos.Bottom)
			{
				if (this.RowHeader.Visible)
					output.WriteLine("<tr><td colspan=\"2\">");
				else 
					output.WriteLine("<tr><td>");
				string frameBottomCtrl=" frame=\""+this.Controller.Borders.Outer.ToString()+"\" rules=\""+this.Controller.Borders.Inner.ToString()+"\" border=\""+this.Controller.Borders.Width.ToString()+"\" bordercolor=\"" +RGBtoHex(this.Controller.Borders.Color)+"\" bordercolorlight=\"" +RGBtoHex(this.Controller.Borders.ColorLight)+"\" bordercolordark=\"" +RGBtoHex(this.Controller.Borders.ColorDark)+"\"";
				if (this.Controller.Borders.Width == 0)
					frameBottomCtrl="";
				output.WriteLine("<table "+fClass+" id=\""+iname+"tblBottomController\"  "+frameBottomCtrl+" cellspacing="+this.Controller.Borders.Spacing.ToString()+" cellpadding="+this.Controller.Borders.Padding.ToString()+" style=\"width:100%;color:"+RGBtoHex(this.ForeColor)+";"+tableFontSize+";border-collapse:"+this.Controller.Borders.Collapse+";"+fBackgroundStyle+";background:"+RGBtoHex(this.Controller.BackColor)+";\">");
				GetController(output);
				output.WriteLine("</table>");
				output.WriteLine("</td></tr>");
			} 
			#endregion
			output.WriteLine("</table>");

			// Scroll script is emitted only after the outer table is closed, so all div ids
			// referenced by SyncScroll already exist in the markup.
			if (this.Scroll.Enable)
				MakeScrollable(output);
            output.WriteLine("<script>document.title='BRIRENEX ASP.NET Components demo'</script>");
		}
	}
}
