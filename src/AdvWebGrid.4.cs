using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Windows.Forms;
using System.Web.UI;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Drawing;
using System.Collections;
using System.Collections.Specialized;
using System.Globalization;
using System.Drawing.Design;
using System.Xml.Serialization;
using System.Net.Mail;
using System.Security.Principal;
using System.IO.Compression; 

namespace BraleTra
{
	public partial class AdvWebGrid : System.Web.UI.WebControls.WebControl, IPostBackEventHandler, IPostBackDataHandler
	{
		private void DoComboBoxColors()
		{
			
			ComboBoxColor columncolorwhite = new ComboBoxColor();
			ComboBoxColor columncolormaroon = new ComboBoxColor();
			ComboBoxColor columncolorgreen = new ComboBoxColor();
			ComboBoxColor columncolornavy = new ComboBoxColor();
			ComboBoxColor columncolorpurple = new ComboBoxColor();
			ComboBoxColor columncolorsilver = new ComboBoxColor();
			ComboBoxColor columncolorred = new ComboBoxColor();
			ComboBoxColor columncolorlime = new ComboBoxColor();
			ComboBoxColor columncoloryellow = new ComboBoxColor();
			ComboBoxColor columncolorblue = new ComboBoxColor();
			ComboBoxColor columncolorfuchsia = new ComboBoxColor();
			ComboBoxColor columncoloraqua = new ComboBoxColor();
			ComboBoxColor columncolorblack = new ComboBoxColor();
			ComboBoxColor columncolorgray = new ComboBoxColor();
			
			columncolorwhite.Color = System.Drawing.Color.White;
			columncolorwhite.ColorName = "White";
			columncolorwhite.TextColor = System.Drawing.Color.Black;
			de.Add(columncolorwhite);

			columncolormaroon.Color = System.Drawing.Color.Maroon;
			columncolormaroon.ColorName = "Maroon";
			columncolormaroon.TextColor = System.Drawing.Color.White;
			de.Add(columncolormaroon);

			columncolorgreen.Color = System.Drawing.Color.Green;
			columncolorgreen.ColorName = "Green";
			columncolorgreen.TextColor = System.Drawing.Color.White;
			de.Add(columncolorgreen);

			columncolornavy.Color = System.Drawing.Color.Navy;
			columncolornavy.ColorName = "Navy";
			columncolornavy.TextColor = System.Drawing.Color.White;
			de.Add(columncolornavy);
			
			columncolorpurple.Color = System.Drawing.Color.Purple;
			columncolorpurple.ColorName = "Purple";
			columncolorpurple.TextColor = System.Drawing.Color.White;
			de.Add(columncolorpurple);

			columncolorsilver.Color = System.Drawing.Color.Silver;
			columncolorsilver.ColorName = "Silver";
			de.Add(columncolorsilver);

			columncolorred.Color = System.Drawing.Color.Red;
			columncolorred.ColorName = "Red";
			de.Add(columncolorred);

			columncolorlime.Color = System.Drawing.Color.Lime;
			columncolorlime.ColorName = "Lime";
			de.Add(columncolorlime);
			
			columncoloryellow.Color = System.Drawing.Color.Yellow;
			columncoloryellow.ColorName = "Yellow";
			de.Add(columncoloryellow);

			columncolorblue.Color = System.Drawing.Color.Blue;
			columncolorblue.ColorName = "Blue";
			de.Add(columncolorblue);

			columncolorfuchsia.Color = System.Drawing.Color.Fuchsia;
			columncolorfuchsia.ColorName = "Fuchsia";
			de.Add(columncolorfuchsia);

			columncoloraqua.Color = System.Drawing.Color.Aqua;
			columncoloraqua.ColorName = "Aqua";
			de.Add(columncoloraqua);

			columncolorblack.Color = System.Drawing.Color.Black;
			columncolorblack.TextColor = System.Drawing.Color.White;
			columncolorblack.ColorName = "Black";
			de.Add(columncolorblack);

		}

		public string GetString()
		{
			string returnString = "this is the string";
			returnString = thefields;
			return returnString;
		}

		public string GetFieldNames() 
		{
			System.ComponentModel.PropertyDescriptor[] Props = null;

			IEnumerable dataSource = GetDataSource();

			// Props ends up holding the properties of the last data item only; the names are
			// joined with "|" and no separator follows the last.
			if (du != null) 
			{
				foreach (object dataItem in dataSource) 
				{
					Props = GetItemProperties(dataItem);					
				}
				int fieldcount = 0;
				if (Props == null)
					return "";
				
				foreach (PropertyDescriptor pd in Props)
				{
					string field = pd.Name;
					fieldcount++;
				}
				string[] list = new string[fieldcount];
				int ctr = 0;
				string zalllijstjes = "";
				foreach (PropertyDescriptor pd in Props) 
				{
					string field = pd.Name.ToString();
					list[ctr] = field;
					if (ctr < Props.GetUpperBound(0))
					{
						zalllijstjes = zalllijstjes + field + "|";
					}
					else
					{
						zalllijstjes = zalllijstjes + field;
					}
					ctr++;
				}
				string tekst = "";
				foreach ( string lijstje in list )
				{
					tekst = tekst + lijstje;
				}
				return zalllijstjes;
			}
			return null;
		}

		/// <summary>
		///  Represents the value of a specific cell in the grid, accessible by the Indexer.
		/// </summary>
		public string this[ int Col, int Row ]
		{
			get
			{
				return GetCellValue(Row,Col);
			}
			set
			{
				SetCellValue(Row, Col, value);
			}
		}

		[Browsable(false)]
		public ArrayList Cells 
		{
			get
			{
				return es;
			}
		}

		/// <summary>
		/// Clears the contents of the grid
		/// </summary>
		public void Clear()
		{
			es.Clear();
		}
		/// <summary>
		/// Inserts a Count rows in the grid at position Row
		/// </summary>
		/// <param name="Row"></param>
		/// <param name="Count"></param>

		public void InsertRows(int Row, int Count)
		{
			for (int i = 0; i < Count; i++) 
			{
				es.Insert(Row, null);
			}
		}

		/// <summary>
		/// Removes a Count rows from the grid on position Row
		/// </summary>
		/// <param name="Row"></param>
		/// <param name="Count"></param>
		public void RemoveRows(int Row, int Count)
		{
			for (int i = 0; i < Count; i++) 
			{
				es.RemoveAt(Row);
			}
		}

		/// <summary>
		/// Inserts a Count columns in the grid on position Col
		/// </summary>
		/// <param name="Col"></param>
		/// <param name="Count"></param>

		public void InsertColumns(int Col, int Count)
		{
			for (int i = 0; i < es.Count; i++) 
			{
				if (es[i] != null) 
				{
					int j;
					StringCollection strlist = (StringCollection)es[i];
					for (j = 0; j < Count; j++) 
					{
						strlist.Insert(Col, "");
					}
				}
			}
			for (int j = 0; j < Count; j++) 
			{
				Column c = new Column();
				Columns.Insert(Col,c);
			}
		}
		
		/// <summary>
		/// Removes a Count columns from the grid on position Col
		/// </summary>
		/// <param name="Col"></param>
		/// <param name="Count"></param>
		public void RemoveColumns(int Col, int Count)
		{
			for (int i = 0; i < es.Count; i++) 
			{
				if (es[i] != null) 
				{
					int j;
					StringCollection strlist = (StringCollection)es[i];
					for (j = 0; j < Count; j++) 
					{
						strlist.RemoveAt(Col);
					}
				}
			}
			for (int j = 0; j < Count; j++) 
			{
				Columns.Remove(Columns[Col]);
			}
		}
		
		/// <summary>
		/// Clears the contents of a Count rows in the grid on position Row
		/// </summary>
		/// <param name="Row"></param>
		/// <param name="Count"></param>

		public void ClearRows(int Row, int Count)
		{
			for (int i = 0; i < Count; i++) 
			{
				if (i + Row < es.Count) 
				{
					es[i+Row] = null;
				}
			}
		}

		/// <summary>
		/// Clears the contents of a Count columns in the grid on position Col
		/// </summary>
		/// <param name="Col"></param>
		/// <param name="Count"></param>
		public void ClearColumns(int Col, int Count)
		{
			for (int i = 0; i < es.Count; i++) 
			{
				if (es[i] != null) 
				{
					int j;
					StringCollection strlist = (StringCollection)es[i];
					for (j = 0; j < Count; j++) 
					{
						strlist[Col + j] = "";
					}
				}
			}
		}
		/// <summary>
		/// Swaps rows Row1 and Row2
		/// </summary>
		/// <param name="Row1"></param>
		/// <param name="Row2"></param>
		public void SwapRows(int Row1, int Row2)
		{
			object temp = es[Row1];
			es[Row1] = es[Row2];
			es[Row2] = temp;
		}

		/// <summary>
		/// Compares two rows on a specific column
		/// </summary>
		/// <param name="Col"></param>
		/// <param name="Row1"></param>
		/// <param name="Row2"></param>
		/// <returns></returns>
		public int CompareRows(int Col, int Row1, int Row2)
		{
			int fSortResult;
			int iCompInt1, iCompInt2;
			DateTime dtCompDate1, dtCompDate2;
			float flCompFloat1, flCompFloat2;
			
			string stringX = (string)this[Col, Row1];
			string stringY = (string)this[Col, Row2];

			fSortResult = 0; 
			Column c = (Column)Columns[Col];
			//*** Strip pre & suffix
			if (c.SortPrefix.Length != 0)
			{
				stringX = stringX.Substring(c.SortPrefix.Length, stringX.Length - c.SortPrefix.Length);
				stringY = stringY.Substring(c.SortPrefix.Length, stringY.Length - c.SortPrefix.Length);
			}
			if (c.SortSuffix.Length != 0)
			{
				
				stringX = stringX.Substring(0, stringX.Length - c.SortSuffix.Length);
				stringY = stringY.Substring(0, stringY.Length - c.SortSuffix.Length);
			}
			      
			// Each format compares the stripped text; when parsing fails in Date, Numeric or Float
			// the result stays 0, so those rows count as equal.
			switch (c.SortFormat.ToString())
			{
				case "Alphabetic":
					fSortResult = stringX.CompareTo(stringY);
					break;
				case "Date":
					try
					{
						dtCompDate1 = DateTime.Parse(stringX);
						dtCompDate2 = DateTime.Parse(stringY);
						if (dtCompDate1 > dtCompDate2) 
						{
							fSortResult = 1;
						} 
						else if (dtCompDate1 == dtCompDate2) 
						{
							fSortResult = 0;
						} 
						else 
						{
							fSortResult = -1;
						}
					}
					catch (Exception e)
					{
						//*** if something goes wrong, invalid date format maybe, do nothing
					}
					break;
				case "Numeric":
					try
					{
						iCompInt1 = Int32.Parse(stringX);
						iCompInt2 = Int32.Parse(stringY);

						if (iCompInt1 > iCompInt2)
						{
							fSortResult = 1;
						}
						else if (iCompInt1 == iCompInt2)
						{
							fSortResult = 0;
						}
						else
						{
							fSortResult = -1;
						}
					}
					catch (Exception e) 
					{
						//*** if something goes wrong, invalid number format maybe, do nothing
					}
					break;
				case "Float":
					try
					{
						flCompFloat1 = float.Parse(stringX);
						flCompFloat2 = float.Parse(stringY);

						if (flCompFloat1 > flCompFloat2)
						{
							fSortResult = 1;
						}
						else if (flCompFloat1 == flCompFloat2)
						{
							fSortResult = 0;
						}
						else
						{
							fSortResult = -1;
						}
					}
					catch 
					{
						//*** if something goes wrong, invalid number format maybe, do nothing
					}
					break;
				default:
					break;
			}

			// Descending order is produced by negating the result, so every format shares one
			// comparison.
			if (SortSettings.Direction == FSortOrder.Descending)
			{
				fSortResult = (-fSortResult);
			}
			return fSortResult;
		}

		/// <summary>
		/// Performs the quicksort on a specific column
		/// </summary>
		/// <param name="Col"></param>
		/// <param name="Left"></param>
		/// <param name="Right"></param>
		public void QuickSortRows(int Col, int Left, int Right)
		{
			
			int fLeft = Left; 
			int fRight = Right; 
			int fMiddle = (Left + Right) / 2;
			
			for (int i = 0; i < Columns.Count; i++)
			{
				// The last row (TotalRows-1) is a scratch row holding a copy of the pivot, so the
				// pivot value survives swaps that move its original row. QSort reserves this row
				// by raising TotalRows by one before sorting.
				this[i, TotalRows-1] = this[i, fMiddle]; 
			}
			
			do
			{
				// Scans right while the pivot sorts after the left row; the explicit bound at
				// Right stops the scan because CompareRows returns 0 on parse failure and could
				// otherwise keep returning a positive result.
				while (CompareRows(Col, TotalRows-1, fLeft) > 0)
				{ 
				
					if (fLeft < Right)
					{
						fLeft ++;
					}
					else
					{
						break;
					}
				}	
				// Scans left while the right row sorts after the pivot, never passing Left.
				while (CompareRows(Col, fRight, TotalRows-1)  > 0 && fRight > Left)
				{ 
				
					fRight --;
				}
				
				if (fLeft <= fRight)
				{
					// Rows that compare equal are not swapped, which avoids needless moves; the
					// indices still advance so the loop ends.
					if (fLeft != fRight && CompareRows(Col, fLeft, fRight) != 0)
					{
						SwapRows(fLeft, fRight);
					}
					fLeft ++;
					fRight --;
				}
			} 
			while (fLeft <= fRight);

			
			// Recurses on each side only when it holds at least two rows.
			if (Left < fRight)
			{
				QuickSortRows(Col, Left, fRight);
			}
			if (fLeft < Right)
			{
				QuickSortRows(Col, fLeft, Right);
			}
		}

		/// <summary>
		/// Sorts the grid according to the settings in SortSettings
		/// </summary>
		public void QSort()
		{
			// Pads the row list up to TotalRows with empty rows so every index the sort touches
			// exists in es.
			while (es.Count < TotalRows)
			{
				es.Add(null);
			}
			// Adds one extra row past the data to serve as the pivot scratch row used by
			// QuickSortRows; the sort range stops at TotalRows-2, the last data row, and the count
			// is restored afterwards. For TotalRows 10, rows 0 to 9 are sorted and row 10 holds
			// the pivot.
			TotalRows = TotalRows + 1;
			this.QuickSortRows(dp.Column, 0, TotalRows - 2);
			TotalRows = TotalRows - 1;


		}

		/// <summary>
		/// Sorts the grid according to the settings in SortSettings
		/// </summary>
		public void DoSort()
		{
			QSort();
		}

		public void RemoveSelectedRows()
		{
			int RowNr = 0;
			int RowCounter = 0;
			// RowNr indexes the shrinking row list while RowCounter indexes Selected, which keeps
			// its original numbering; RowNr only advances when nothing was removed, because
			// removal shifts the next row into the same position. Example: rows 0..3 with 1 and 2
			// selected remove index 1 twice, at RowCounter 1 and 2.
			while (RowNr < TotalRows)
			{
				if ( Selected[RowCounter] )
				{
					RemoveRows( RowNr , 1 );
					TotalRows = TotalRows - 1;;
				} else {
					RowNr = RowNr + 1;
				}
				RowCounter = RowCounter + 1;
			}
		}


	    /// <summary>
		/// Sets a cell value (per page per user session)
		/// </summary>
		/// <param Name="Row"></param>
		/// <param Name="Col"></param>
		/// <param Name="Value"></param>
		protected void SetCellValue(int Row, int Col, string Value) 
		{			//<sub name="SetCellValue" type="Protected" access="">
			
			// With column moving on, the display column index is mapped through its Column's
			// DataIndex so values stay with their data column after a reorder.
			if (ColumnMoving) 
			{
				Column tmp = (Column)dd[Col];
				Col = tmp.DataIndex;
				
			}
			
			// A non-null result from the set handler replaces the value being stored; a null
			// result keeps the original value.
			if (SetCellDataEvent(Col, Row, Value) != null) 
			{
				Value = SetCellDataEvent(Col, Row, Value);
			}
			
			// Rows are stored sparsely; missing rows are padded with null and created on first
			// write, and short rows are padded with empty strings up to Col.
			while (es.Count <= Row) 
			{
				es.Add(null);
			}
			
			StringCollection newlist;
			if (es[Row] != null) 
			{
				newlist = (StringCollection)es[Row];
			} 
			else 
			{
				newlist = new StringCollection();
			}
			
			es[Row] = newlist;
			
			while (newlist.Count <= Col) 
			{
				newlist.Add("");
			}
			
			newlist[Col] = Value;
		}

		/// <summary>
		/// Sets default cell values
		/// </summary>
		/// <param name="Row"></param>
		/// <param name="Col"></param>
		/// <param name="Value"></param>
		protected void InitCellValue(int Row, int Col, string Value) 
		{
			//<sub name="InitCellValue" type="Protected" access="">
			while (es.Count <= Row) 
			{
				es.Add(null);
			}
			StringCollection newlist;
			if (es[Row] != null) 
			{
                newlist = (StringCollection)es[Row];
			} 
			else 
			{
				newlist = new StringCollection();
			}
			es[Row] = newlist;
			while (newlist.Count <= Col) 
			{
				newlist.Add("");
			}
			newlist[Col] = Value;
		}

		/// <summary>
		/// Gets cell values
		/// </summary>
		/// <param name="Row"></param>
		/// <param name="Col"></param>
		/// <returns></returns>
		protected string GetCellValue(int Row, int Col)  
		{
			//<function name="GetCellValue" type="Protected" access="String">
			if (ColumnMoving) 
			{
				Column tmp = (Column)dd[Col];
				Col = tmp.DataIndex;
			}
			StringCollection stringlist;
			string cellvalue = "";
			// Missing rows or columns read as an empty string, which the get handler may then
			// replace.
			if (Row < es.Count && es[Row] != null) 
			{
				stringlist = (StringCollection)es[Row];
				if (Col < stringlist.Count) 
				{
					cellvalue = stringlist[Col];
				}
			}
			if (GetCellDataEvent(Row, Col, cellvalue) !=null) 
			{
				cellvalue = GetCellDataEvent(Row, Col, cellvalue);
			}
			return cellvalue;
		}

		/// <summary>
		/// Sets detail value (Row detail functionality, per page per user session)
		/// </summary>
		/// <param name="Row"></param>
		/// <param name="Col"></param>
		/// <param name="Value"></param>

		protected void SetDetailValue(int Row, int Col, string Value) 
		{
			//<sub name="SetDetailValue" type="Protected" access="">
			
			if (SetCellDataEvent(Col, Row, Value) != null) 
			{
				Value = SetCellDataEvent(Col, Row, Value);
			}
			
			while (er.Count <= Row) 
			{
				er.Add(null);
			}
			
			StringCollection newlist;
			if (er[Row] != null) 
			{
				newlist = (StringCollection)er[Row];
			} 
			else 
			{
				newlist = new StringCollection();
			}
			
			er[Row] = newlist;
			
			while (newlist.Count <= Col) 
			{
				newlist.Add("");
			}
			
			newlist[Col] = Value;
		}

		/// <summary>
		/// Initializes detail values 
		/// </summary>
		/// <param name="Row"></param>
		/// <param name="Col"></param>
		/// <param name="Value"></param>
		protected void InitDetailValue(int Row, int Col, string Value) 
		{
			//<sub name="InitDetailValue" type="Protected" access="">
			while (er.Count <= Row) 
			{
				er.Add(null);
			}
			StringCollection newlist;
			if (er[Row] != null) 
			{
				newlist = (StringCollection)er[Row];
			} 
			else 
			{
				newlist = new StringCollection();
			}
			er[Row] = newlist;
			while (newlist.Count <= Col) 
			{
				newlist.Add("");
			}
			newlist[Col] = Value;
		}

		//protected string GetDetailValue(int Row, int  Col) := function GetDetailValue protected string
		/// <summary>
		/// Gets detail values
		/// </summary>
		/// <param name="Row"></param>
		/// <param name="Col"></param>
		/// <returns></returns>
		protected string GetDetailValue(int Row, int  Col) 
		{
			//<function name="GetDetailValue" type="Protected" access="String">
			StringCollection stringlist;
			string cellvalue = "";
			if (Row < er.Count && er[Row] != null) 
			{
				stringlist = (StringCollection)er[Row];
				if (Col < stringlist.Count) 
				{
					cellvalue = stringlist[Col];
				}
			}
			return cellvalue;
		}

		//procedure AddDefaultColumns := sub AddDefaultColumns private
		private void AddDefaultColumns() 
		{
			//<sub name="AddDefaultColumns" type="Private" access="">
			Columns.Add(new Column());
			Columns.Add(new Column());
			Columns.Add(new Column());
		}

		//protected string setseparator(string thisval, int action) := function setseparator protected string
		protected string setseparator(string thisval, int action) 
		{
			//<function name="setseparator" type="Protected" access="String">
			//1/1,000,000.00
			//1.000.000,00
    		string ret="";
    		for (int i=0; i < thisval.Length; i++) 
			{ 
				if(action == 0) 
				{
					if ( (thisval.Substring(i, 1)) == (NumberFormatInfo.CurrentInfo.NumberGroupSeparator.ToString()) ) 
					{
						ret = ret + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator.ToString();
					} 
					else 
					{
						ret = ret + thisval.Substring(i, 1);
					}
				} 
				else if(action == 1) 
				{
					if ( (thisval.Substring(i, 1)) == (NumberFormatInfo.CurrentInfo.NumberDecimalSeparator.ToString()) ) 
					{
						ret = ret + NumberFormatInfo.CurrentInfo.NumberGroupSeparator.ToString();
					} 
					else 
					{
						ret = ret + thisval.Substring(i, 1);
					}
				}
			}
    		return ret;
		}

		//public function GetColumnByID(string ID) public Column
		public Column GetColumnByID(string ID) 
		{
			//<function name="GetColumnByID" type="Public" access="Column">
			Column ret=null;
			// Searches every column, so with duplicate IDs the last match is returned; null when
			// none matches.
			foreach(Column _col in Columns) 
			{
				if (ID == _col.ID) 
				{
					ret = _col;
				}
			}
			return ret;
		}
		// added to STREAM to CSV
		//public void StreamToCSV(AdvWebGrid AdvWebGrid, string FileName, Page Page) := sub StreamToCSV public void
		public void StreamToCSV(AdvWebGrid AdvWebGrid, string FileName, Page Page) 
		{
			//<sub name="StreamToCSV" type="Public" access="">
			if (Page != null)
			{
				string contentwriter = string.Empty;

				string name = "advwebgrid";
				if (FileName != string.Empty)
				{
					name = FileName;
				}

				// Headers and buffered output are cleared first so the response carries only the
				// file.
				Page.Response.ClearHeaders();
				Page.Response.ContentType = "text/csv";
				Page.Response.Clear();
				Page.Response.AddHeader("content-disposition", "attachment; filename=" + name + ".csv");
            
				for (int i = 0; i < AdvWebGrid.TotalRows; i++)
				{
					for (int j = 0; j < AdvWebGrid.Columns.Count; j++)
					{
						string tmpVal = GetCellValue(i,j);
						// Quotes are doubled, and a value holding a quote or a semicolon is
						// wrapped in quotes, so the semicolon separator stays unambiguous. For
						// example a"b becomes "a""b".
						bool hasQuote = tmpVal.IndexOf("\"") >= 0;
						if (hasQuote)
						{
							tmpVal = tmpVal.Replace("\"", "\"\"");
						}
						if (hasQuote || tmpVal.IndexOf(";") >= 0)
						{
							tmpVal = "\"" + tmpVal + "\"";
						}
						tmpVal = tmpVal + ";";
						contentwriter = contentwriter + tmpVal;
					}
					// Drops the trailing separator of the row.
					contentwriter = contentwriter.Substring(0, contentwriter.Length-1);
					contentwriter = contentwriter + "\n";
				}

				Page.Response.Write(contentwriter);
				// Ends the response so no page markup follows the file content.
				Page.Response.End();
			}
		}

		//public function HideColumn(int Col) void
		public void HideColumn(int Col) {
			Column tmp = (Column)Columns[Col];
            tmp.Visible=false;

		}

		//public function UnHideColumn(int Col) void
		public void UnHideColumn(int Col) {
			Column tmp = (Column)Columns[Col];
            tmp.Visible=true;

		}

		//public function AddComboItem(int Col, string ItemValue) void
		public void AddComboItem(int Col, string ItemValue) 
		{
			//<function name="AddComboItem" type="Public" access="void">
			Column tmp = (Column)Columns[Col];
			ListItem tmpItem = new ListItem();
			tmpItem.Value = ItemValue;
			tmpItem.Text = ItemValue;
			tmp.ComboItems.Add(tmpItem);
		}

		//public function ClearComboItems(int Col) void
		public void ClearComboItems(int Col) 
		{
			//<function name="ClearComboItems" type="Public" access="void">
			Column tmp = (Column)Columns[Col];
			tmp.ComboItems.Clear();	
		}

		//public function Post() void
		public void Post() 
		{
			//<function name="Post" type="Public" access="void">
			EditRow = -1;
		}

		//public function Edit(int Row) void
		public void Edit(int Row) 
		{
			//<function name="Edit" type="Public" access="void">
			ActiveRow  = Row;
			EditRow = Row;
		}

		//public function Cancel() void
		public void Cancel() 
		{
			//<function name="Cancel" type="Public" access="void">
			System.Web.SessionState.HttpSessionState s=System.Web.HttpContext.Current.Session;
			// The session entry holds the values saved for the edited row, separated by "|"; each
			// is written back to EditRow, and extra entries beyond the column list are ignored.
			string el = (string) s[this.UniqueID.Replace(":","") + "CE"];
			string[] _edprops = el.Split('|');;
			for(int i=0;i <= Columns.Count; i++) 
			{
				if((i) < _edprops.Length) 
				{
					SetCellValue(EditRow, i, _edprops[i]);
				}
			}
			EditRow=-1;
		}

		//public bool HasDynFunc() := function HasDynFunc public boolean
		public bool HasDynFunc() 
		{
			//<function name="HasDynFunc" type="Public" access="Boolean">
			bool ret=false;
			foreach(Column _col in Columns) 
			{
				if(  
					 _col.Type.Equals(Column.ColumnType.DynCheckBox) 
					 || _col.Type.Equals(Column.ColumnType.DynEdit) 
					 || _col.Type.Equals(Column.ColumnType.DynText) 
					 || _col.Type.Equals(Column.ColumnType.DynCombo) 
					 || _col.FooterType.Equals(Column.Footer.DynAvg) 
					 || _col.FooterType.Equals(Column.Footer.DynMax) 
					 || _col.FooterType.Equals(Column.Footer.DynMin) 
					 || _col.FooterType.Equals(Column.Footer.DynSum)) 
				{
					ret = true;
				}
			}
			return ret;
		}

		//protected bool HasDetail() := function HasDetail protected boolean
		protected bool HasDetail() 
		{
			//<function name="HasDetail" type="protected" access="Boolean">
			bool ret=false;
			foreach(Column _col in Columns) 
			{
				if(_col.DetailSpan > 0) 
				{
					ret = true;
				}
			}
			return ret;
		}

		//protected bool HasPerc() := function HasPErc protected boolean
		protected bool HasPerc() 
		{
			//<function name="HasPerc" type="Protected" access="Boolean">
			bool ret = Columns.Count == 0;
			foreach(Column _col in Columns) 
			{
				if(_col.WidthType == WType.Percent) 
				{
					ret = true;
				}
			}
			return ret;
		}

		//protected bool HasNoFields() := function HasNoFields protected boolean
		protected bool HasNoFields() 
		{
			//<function name="HasNoFields" type="Protected" access="Boolean">
			bool ret=true;
			foreach(Column _col in Columns) 
			{
				if(_col.DataField!=string.Empty) 
				{
					ret=false;
				}
			}
			return ret;
		}

		//public void MakeScrollable(HtmlTextWriter output)
		public void MakeScrollable(HtmlTextWriter output) 
		{
			//<sub name="MakeScrollable" type="Public">
			if(Scroll.Persistent) 
			{
				// The scroll div id is the UniqueID with ":" and "_" removed and "div1" appended,
				// which the rendered markup must match.
				string scrolldiv = this.UniqueID.ToString().Replace(":",string.Empty);
				scrolldiv = scrolldiv.Replace("_",string.Empty);
				output.WriteLine("<script language=\"Javascript\">");
				// Restores the scroll offsets kept in ViewState; both keys must be set before
				// rendering, or ToString on null throws.
				output.WriteLine("document.getElementById('" + scrolldiv + "div1').scrollTop = " + ViewState["TableScrollTop"].ToString() + "; ");
				output.WriteLine("document.getElementById('" + scrolldiv + "div1').scrollLeft = " + ViewState["TableScrollLeft"].ToString() + "; ");
				output.WriteLine("</script>");
			}
			if(Scroll.Enable) 
			{
				if (!Scroll.Persistent && Scroll.Position!=0) 
				{
					string scrolldiv = this.UniqueID.ToString().Replace(":",string.Empty);
					scrolldiv = scrolldiv.Replace("_",string.Empty);
					// Position is a percentage of the scroll height; 50 scrolls halfway.
					output.WriteLine("<script language=\"Javascript\">\n var el = document.getElementById('" + scrolldiv + "div1');\n var spos = el.scrollHeight * (" + Scroll.Position.ToString() + "/100);\n el.scrollTop = spos;\n</script>\n");
				}
			}
		}

		//protected override HtmlTextWriterTag TagKey() := function TagKey protected HtmlTextWriterTag
		/// <summary>
		/// The tag type to use for this server control.
		/// </summary>
		protected override HtmlTextWriterTag TagKey 
		{
			//<function name="TagKey" type="Protected" access="HtmlTextWriterTag">
			get
			{
				return HtmlTextWriterTag.Div;
			}
		}
		//</class>

	}
}
