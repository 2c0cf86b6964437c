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
			colors.Add(columncolorwhite);

			columncolormaroon.Color = System.Drawing.Color.Maroon;
			columncolormaroon.ColorName = "Maroon";
			columncolormaroon.TextColor = System.Drawing.Color.White;
			colors.Add(columncolormaroon);

			columncolorgreen.Color = System.Drawing.Color.Green;
			columncolorgreen.ColorName = "Green";
			columncolorgreen.TextColor = System.Drawing.Color.White;
			colors.Add(columncolorgreen);

			columncolornavy.Color = System.Drawing.Color.Navy;
			columncolornavy.ColorName = "Navy";
			columncolornavy.TextColor = System.Drawing.Color.White;
			colors.Add(columncolornavy);
			
			columncolorpurple.Color = System.Drawing.Color.Purple;
			columncolorpurple.ColorName = "Purple";
			columncolorpurple.TextColor = System.Drawing.Color.White;
			colors.Add(columncolorpurple);

			columncolorsilver.Color = System.Drawing.Color.Silver;
			columncolorsilver.ColorName = "Silver";
			colors.Add(columncolorsilver);

			columncolorred.Color = System.Drawing.Color.Red;
			columncolorred.ColorName = "Red";
			colors.Add(columncolorred);

			columncolorlime.Color = System.Drawing.Color.Lime;
			columncolorlime.ColorName = "Lime";
			colors.Add(columncolorlime);
			
			columncoloryellow.Color = System.Drawing.Color.Yellow;
			columncoloryellow.ColorName = "Yellow";
			colors.Add(columncoloryellow);

			columncolorblue.Color = System.Drawing.Color.Blue;
			columncolorblue.ColorName = "Blue";
			colors.Add(columncolorblue);

			columncolorfuchsia.Color = System.Drawing.Color.Fuchsia;
			columncolorfuchsia.ColorName = "Fuchsia";
			colors.Add(columncolorfuchsia);

			columncoloraqua.Color = System.Drawing.Color.Aqua;
			columncoloraqua.ColorName = "Aqua";
			colors.Add(columncoloraqua);

			columncolorblack.Color = System.Drawing.Color.Black;
			columncolorblack.TextColor = System.Drawing.Color.White;
			columncolorblack.ColorName = "Black";
			colors.Add(columncolorblack);

		}

		public string GetString()
		{
			return thefields;
		}

		public string GetFieldNames() 
		{
			System.ComponentModel.PropertyDescriptor[] Props = null;

			IEnumerable dataSource = GetDataSource();

			// Props ends up holding the properties of the last data item only; the names are
			// joined with "|" and no separator follows the last.
			if (dataSourceObject != null) 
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
				return allCells;
			}
		}

		/// <summary>
		/// Clears the contents of the grid
		/// </summary>
		public void Clear()
		{
			allCells.Clear();
		}
		/// <summary>
		/// Inserts a Count rows in the grid at position Row
		/// </summary>
		/// <param name="Row"></param>
		/// <param name="Count"></param>

		public void InsertRows(int Row, int Count)
		{
			if (BeforeRowAdd != null) BeforeRowAdd(this, new RowEventArgs(Row));
			for (int i = 0; i < Count; i++) 
			{
				if (Row <= allCells.Count) allCells.Insert(Row, null);
				if (Row < cells.Count) cells.Insert(Row, null);
			}
			Selected.InsertRows(Row, Count); DetailStates.InsertRows(Row, Count);
			if (AfterRowAdd != null) AfterRowAdd(this, new ModEventArgs(Row, -1, "Add"));
		}

		/// <summary>
		/// Removes a Count rows from the grid on position Row
		/// </summary>
		/// <param name="Row"></param>
		/// <param name="Count"></param>
		public void RemoveRows(int Row, int Count)
		{
			if (BeforeRowDelete != null) BeforeRowDelete(this, new ModEventArgs(Row, -1, "Delete"));
			for (int i = 0; i < Count; i++) 
			{
				if (Row < allCells.Count) allCells.RemoveAt(Row);
				if (Row < cells.Count) cells.RemoveAt(Row);
			}
			Selected.RemoveRows(Row, Count); DetailStates.RemoveRows(Row, Count);
			if (AfterRowDelete != null) AfterRowDelete(this, new RowPostEventArgs(Row, ""));
		}

		/// <summary>
		/// Inserts a Count columns in the grid on position Col
		/// </summary>
		/// <param name="Col"></param>
		/// <param name="Count"></param>

		public void InsertColumns(int Col, int Count)
		{
			for (int i = 0; i < allCells.Count; i++) 
			{
				if (allCells[i] != null) 
				{
					int j;
					StringCollection strlist = (StringCollection)allCells[i];
					for (j = 0; j < Count; j++) 
					{
						if (Col <= strlist.Count) strlist.Insert(Col, "");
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
			for (int i = 0; i < allCells.Count; i++) 
			{
				if (allCells[i] != null) 
				{
					int j;
					StringCollection strlist = (StringCollection)allCells[i];
					for (j = 0; j < Count; j++) 
					{
						if (Col < strlist.Count) strlist.RemoveAt(Col);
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
				if (i + Row < allCells.Count) 
				{
					allCells[i+Row] = null;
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
			for (int i = 0; i < allCells.Count; i++) 
			{
				if (allCells[i] != null) 
				{
					int j;
					StringCollection strlist = (StringCollection)allCells[i];
					for (j = 0; j < Count; j++) 
					{
						if (Col + j < strlist.Count) strlist[Col + j] = "";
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
			while (allCells.Count <= Math.Max(Row1, Row2)) allCells.Add(null);
			object temp = allCells[Row1];
			allCells[Row1] = allCells[Row2];
			allCells[Row2] = temp;
			bool b = Selected[Row1]; Selected[Row1] = Selected[Row2]; Selected[Row2] = b;
			b = DetailStates[Row1]; DetailStates[Row1] = DetailStates[Row2]; DetailStates[Row2] = b;
			while (cells.Count <= Math.Max(Row1, Row2)) cells.Add(null);
			temp = cells[Row1]; cells[Row1] = cells[Row2]; cells[Row2] = temp;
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
			
			string stringX = this[Col, Row1];
			string stringY = this[Col, Row2];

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
			// exists in allCells.
			while (allCells.Count < TotalRows)
			{
				allCells.Add(null);
			}
			// Adds one extra row past the data to serve as the pivot scratch row used by
			// QuickSortRows; the sort range stops at TotalRows-2, the last data row, and the count
			// is restored and the scratch row emptied afterwards. For TotalRows 10, rows 0 to 9 are
			// sorted and row 10 holds the pivot.
			TotalRows = TotalRows + 1;
			this.QuickSortRows(sortSettings.Column, 0, TotalRows - 2);
			TotalRows = TotalRows - 1;
			allCells[TotalRows] = null;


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
			// RemoveRows shifts Selected with the rows, so RowNr only advances when nothing was
			// removed: removal moves the next row, and its flag, into the same position. Example:
			// rows 0..3 with 1 and 2 selected remove index 1 twice.
			while (RowNr < TotalRows)
			{
				if ( Selected[RowNr] )
				{
					RemoveRows( RowNr , 1 );
					TotalRows = TotalRows - 1;;
				} else {
					RowNr = RowNr + 1;
				}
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
				Column tmp = (Column)columns[Col];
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
			while (allCells.Count <= Row) 
			{
				allCells.Add(null);
			}
			
			StringCollection newlist;
			if (allCells[Row] != null) 
			{
				newlist = (StringCollection)allCells[Row];
			} 
			else 
			{
				newlist = new StringCollection();
			}
			
			allCells[Row] = newlist;
			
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
			while (allCells.Count <= Row) 
			{
				allCells.Add(null);
			}
			StringCollection newlist;
			if (allCells[Row] != null) 
			{
                newlist = (StringCollection)allCells[Row];
			} 
			else 
			{
				newlist = new StringCollection();
			}
			allCells[Row] = newlist;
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
				Column tmp = (Column)columns[Col];
				Col = tmp.DataIndex;
			}
			StringCollection stringlist;
			string cellvalue = "";
			// Missing rows or columns read as an empty string, which the get handler may then
			// replace.
			if (Row < allCells.Count && allCells[Row] != null) 
			{
				stringlist = (StringCollection)allCells[Row];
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
			
			while (cells.Count <= Row) 
			{
				cells.Add(null);
			}
			
			StringCollection newlist;
			if (cells[Row] != null) 
			{
				newlist = (StringCollection)cells[Row];
			} 
			else 
			{
				newlist = new StringCollection();
			}
			
			cells[Row] = newlist;
			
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
			while (cells.Count <= Row) 
			{
				cells.Add(null);
			}
			StringCollection newlist;
			if (cells[Row] != null) 
			{
				newlist = (StringCollection)cells[Row];
			} 
			else 
			{
				newlist = new StringCollection();
			}
			cells[Row] = newlist;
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
			if (Row < cells.Count && cells[Row] != null) 
			{
				stringlist = (StringCollection)cells[Row];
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
						string tmpVal = AdvWebGrid.GetCellValue(i,j);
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
			string el = (string) s[GenerateSessionID() + "CE"];
			string[] _edprops = el.Split('|');;
			for(int i=0;i < Columns.Count; i++) 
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
					 || _col.Type.Equals(Column.ColumnType.DynDatePicker) 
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

		/// <summary>
		/// Handles the arguments that the pager, the header and the client script post.
		/// </summary>
		public void RaisePostBackEvent(string eventArgument)
		{
			int fmax = PageCount();
			int page = -1;
			string arg = eventArgument;
			string[] n = (arg.Length > 4 ? arg.Substring(4) : "").Split(',');
			switch (arg == "first" || arg.Length <= 4 ? arg : arg.Substring(0, 4))
			{
				case "first": page = 1; break;
				case "prev": page = StartPage - 1; break;
				case "next": page = StartPage + 1; break;
				case "last": page = fmax; break;
				case "rite": page = StartPage - controller.MaxPages; break;
				case "left": page = StartPage + controller.MaxPages; break;
				case "page": page = int.Parse(n[0]); break;
				case "slct":
					RowCount = int.Parse(n[0]);
					if (StartPage > PageCount()) ViewState["FStartPage"] = PageCount();
					break;
				case "sort":
					int scol = int.Parse(n[0]);
					if (ColumnHeaderClick != null) ColumnHeaderClick(this, new ColumnEventArgs(scol));
					if (sortSettings.Column == scol && sortSettings.Direction == FSortOrder.Ascending)
						sortSettings.Direction = FSortOrder.Descending;
					else
						sortSettings.Direction = FSortOrder.Ascending;
					sortSettings.Column = scol;
					if (BeforeSort != null) BeforeSort(this, new PageEventArgs(StartPage));
					DoSort();
					if (AfterSort != null) AfterSort(this, new PageEventArgs(StartPage));
					break;
				case "edit": Edit(int.Parse(n[0])); break;
				case "post": Post(); break;
				case "cncl": Cancel(); break;
				case "rclk":
					if (RowClick != null) RowClick(this, new RowEventArgs(int.Parse(n[0])));
					break;
				case "dclk":
					if (GridDoubleClick != null) GridDoubleClick(this, new RowEventArgs(int.Parse(n[0])));
					break;
				case "cclk":
					if (CellClick != null) CellClick(this, new CellEventArgs(int.Parse(n[0]), int.Parse(n[1])));
					break;
				case "cmov":
					int from = int.Parse(n[0]), to = int.Parse(n[1]);
					object mc = Columns[from];
					columns.MoveRemoveAt(from);
					columns.MoveInsert(to, mc);
					if (ColumnMoved != null) ColumnMoved(this, new ColumnMovedEventArgs(from, to));
					break;
			}
			if (page != -1)
			{
				page = Math.Max(1, Math.Min(page, fmax));
				if (BeforePageChange != null) BeforePageChange(this, new PageEventArgs(page));
				ViewState["FStartPage"] = page;
				if (AfterPageChange != null) AfterPageChange(this, new PageEventArgs(page));
			}
		}

		/// <summary>
		/// The number of pages at the current RowCount, at least one.
		/// </summary>
		private int PageCount()
		{
			return RowCount > 0 ? Math.Max(1, (TotalRows + RowCount - 1) / RowCount) : 1;
		}

		/// <summary>
		/// Stores a posted value; BeforeCellChange and AfterCellChange are raised when it differs.
		/// </summary>
		private void PostCellValue(int Row, int Col, string Value)
		{
			if (GetCellValue(Row, Col) == Value) return;
			if (BeforeCellChange != null) BeforeCellChange(this, new ModEventArgs(Row, Col, "Change"));
			SetCellValue(Row, Col, Value);
			if (AfterCellChange != null) AfterCellChange(this, new ModEventArgs(Row, Col, "Change"));
		}

		/// <summary>
		/// Fills TotalRows and the cells from DataSource, each column from its DataField.
		/// </summary>
		protected override void OnDataBinding(EventArgs e)
		{
			base.OnDataBinding(e);
			IEnumerable dataSource = GetDataSource();
			if (dataSource == null) return;
			int row = 0;
			foreach (object dataItem in dataSource)
			{
				for (int i = 0; i < Columns.Count; i++)
				{
					Column col = (Column)Columns[i];
					if (col.DataField != string.Empty)
						SetCellValue(row, i, Convert.ToString(DataBinder.GetPropertyValue(dataItem, col.DataField)));
					if (col.DetailField != string.Empty)
						InitDetailValue(row, i, Convert.ToString(DataBinder.GetPropertyValue(dataItem, col.DetailField)));
				}
				row++;
			}
			TotalRows = row;
		}

		/// <summary>
		/// The rows of DataSource; an IListSource such as a DataSet gives the list named by DataMember.
		/// </summary>
		private IEnumerable GetDataSource()
		{
			IListSource listSource = dataSourceObject as IListSource;
			if (listSource == null)
				return dataSourceObject as IEnumerable;
			IList list = listSource.GetList();
			if (!listSource.ContainsListCollection)
				return list;
			PropertyDescriptorCollection props = ((ITypedList)list).GetItemProperties(new PropertyDescriptor[0]);
			PropertyDescriptor member = DataMember != string.Empty ? props.Find(DataMember, true) : (props.Count > 0 ? props[0] : null);
			return member == null ? null : (IEnumerable)member.GetValue(list[0]);
		}

		/// <summary>
		/// The properties of a data item, sorted by name.
		/// </summary>
		private PropertyDescriptor[] GetItemProperties(object dataItem)
		{
			PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(dataItem);
			PropertyDescriptor[] props = new PropertyDescriptor[pdc.Count];
			pdc.CopyTo(props, 0);
			Array.Sort(props, new PropertyDescriptorComparer());
			return props;
		}

		protected virtual void OnGetCellEditor(CellEditorEventArgs e)
		{
			if (CellEditor != null) CellEditor(this, e);
		}

		protected virtual void OnGetCellProp(CellPropEventArgs e)
		{
			if (CellFocus != null) CellFocus(this, e);
		}

		/// <summary>
		/// The GetCellData handler's value for a cell, or null when no handler is attached.
		/// </summary>
		private string GetCellDataEvent(int Row, int Col, string Value)
		{
			if (GetCellData == null) return null;
			GetCellDataEventArgs e = new GetCellDataEventArgs(Row, Col, Value);
			GetCellData(this, e);
			return e.Value;
		}

		/// <summary>
		/// The SetCellData handler's value for a cell, or null when no handler is attached.
		/// </summary>
		private string SetCellDataEvent(int Col, int Row, string Value)
		{
			if (SetCellData == null) return null;
			SetCellDataEventArgs e = new SetCellDataEventArgs(Row, Col, Value);
			SetCellData(this, e);
			return e.Value;
		}

		/// <summary>
		/// A detail row cell: its stored text and colours, as the DetailOpen handler leaves them.
		/// </summary>
		private DetailEventArgs GetDetailData(int Row, int Col, Color Background, Color TextColor)
		{
			DetailEventArgs e = new DetailEventArgs(Row, Col);
			e.Detail = GetDetailValue(Row, Col);
			e.Background = Background;
			e.TextColor = TextColor;
			if (DetailOpen != null) DetailOpen(this, e);
			return e;
		}

		private decimal GetFooterValue(int Col)
		{
			return (decimal)ColFooter(Col);
		}

		/// <summary>
		/// The options of a combo cell, as the CellComboItems handler leaves them.
		/// </summary>
		private string GetComboOptions(int Row, int Col, string Value)
		{
			ListItemCollection items = new ListItemCollection();
			foreach (ListItem item in ((Column)Columns[Col]).ComboItems) items.Add(new ListItem(item.Text, item.Value, item.Enabled));
			CellComboItemsEventArgs e = new CellComboItemsEventArgs(Row, Col, items);
			if (CellComboItems != null) CellComboItems(this, e);
			string s = "";
			foreach (ListItem item in e.ComboItems)
				s += "<option value=\"" + HttpUtility.HtmlAttributeEncode(item.Value) + "\"" + (item.Value == Value ? " selected" : "") + ">" + item.Text + "</option>";
			return s;
		}

		/// <summary>
		/// The date picker: a text input and a button that opens the calendar in the "dp" div.
		/// </summary>
		private string GetDatePicker(string Value, int ACol, int ARow, string AID, int AWidth, WType AWidthType, bool AEditor)
		{
			string uid = UniqueID.Replace(":", string.Empty).Replace("_", string.Empty);
			string input = AEditor ? AID + "dp" : AID;
			string sep = datePickerEditor.DateSeparator == DateSeparatorEnum.Point ? "." : datePickerEditor.DateSeparator == DateSeparatorEnum.Minus ? "-" : "/";
			string s = "<input type=\"text\" id=\"" + input + "\" value=\"" + HttpUtility.HtmlAttributeEncode(Value) + "\" style=\"width:" + (AWidthType == WType.Absolute ? (AWidth - 24) + "px" : "75%") + "\"";
			if (AEditor)
				s += " onBlur=\"UpdDirEdit(" + uid + "Obj,this," + ACol + "," + ARow + ");\" onKeyDown=\"return DirKeyDown(" + uid + "Obj,event,this," + ACol + "," + ARow + ");\"";
			else
				s += " onChange=\"" + uid + "Obj.DoCalc(" + uid + "Obj);\"";
			s += ">";
			string open = "GDPOpen('" + input + "','dp" + AID + "','" + datePickerEditor.DateFormat + "','" + sep + "'," + datePickerEditor.StartDay + ")";
			if (datePickerEditor.DropDownImage != string.Empty)
				s += "<img src=\"" + datePickerEditor.DropDownImage + "\" tabIndex=\"-1\" onClick=\"" + open + "\">";
			else
				s += "<input type=\"button\" value=\"...\" onClick=\"" + open + "\">";
			if (!AEditor)
				s += "<div id=\"dp" + AID + "\" style=\"position:absolute;z-index:" + datePickerEditor.zIndex + ";\"></div>";
			return s;
		}

		/// <summary>
		/// Opens a cell: its value, link, check box, image, button or, on EditRow, its editor. The
		/// element with id &lt;grid&gt;R&lt;row&gt;C&lt;col&gt; holds the value the client reads.
		/// </summary>
		private string BeginRefLink(int ARow, int ACol, Column.ColumnType AType, string ALinkStyle)
		{
			string id = UniqueID.Replace(":", string.Empty).Replace("_", string.Empty);
			string cid = " id=\"" + id + "R" + ARow + "C" + ACol + "\"";
			Column col = (Column)Columns[ACol];
			string v = GetCellValue(ARow, ACol);
			string av = HttpUtility.HtmlAttributeEncode(v);
			string s = "<div style=\"" + ALinkStyle + "\">";
			string calc = HasDynFunc() ? " onChange=\"" + id + "Obj.DoCalc(" + id + "Obj);\"" : "";
			string edit = calc != "" ? " onChange=\"" + id + "Obj.DynEditChange(this," + ARow + "," + ACol + ",this.value);" + id + "Obj.DoCalc(" + id + "Obj);\" onBlur=\"" + id + "Obj.DynEditDone(this," + ARow + "," + ACol + ",this.value);\"" : "";
			if (ARow == EditRow)
			{
				CellEditorEventArgs e = new CellEditorEventArgs(ARow, ACol, col.Editor);
				OnGetCellEditor(e);
				switch (e.ColumnEditor)
				{
					case Column.ColumnEditor.None:
						break;
					case Column.ColumnEditor.DatePicker:
						return s + GetInputCell(ARow, ACol, v);
					case Column.ColumnEditor.PopupEdit:
						return s + v + GetInputCell(ARow, ACol, v);
					case Column.ColumnEditor.Combo:
					case Column.ColumnEditor.ColorComboBox:
						return s + "<select" + cid + ">" + GetComboOptions(ARow, ACol, v) + "</select>";
					case Column.ColumnEditor.Checkbox:
						return s + "<input type=\"checkbox\"" + cid + (v == col.CheckTrue ? " checked" : "") + ">";
					case Column.ColumnEditor.Memo:
						return s + "<textarea" + cid + " style=\"width:100%\">" + HttpUtility.HtmlEncode(v) + "</textarea>";
					case Column.ColumnEditor.DateEdit:
					case Column.ColumnEditor.TimeEdit:
						// One input per part; the client joins the parts with "~" (see LoadPostData).
						bool date = e.ColumnEditor == Column.ColumnEditor.DateEdit;
						int parts = (date ? DateTimeEditor.ShowYear : DateTimeEditor.ShowSeconds) ? 3 : 2;
						string[] pv = v.Split('/', '.', '-', ':');
						for (int i = 0; i < parts; i++)
							s += (i > 0 ? (date ? "/" : ":") : "") + "<input type=\"text\" id=\"" + id + "R" + ARow + "C" + ACol + "_" + i + "\" size=\"" + (date && i == 2 ? 4 : 2) + "\" value=\"" + (i < pv.Length ? HttpUtility.HtmlAttributeEncode(pv[i]) : "") + "\">";
						return s;
					default:
						return s + "<input type=\"" + (e.ColumnEditor == Column.ColumnEditor.Password ? "password" : "text") + "\"" + cid + " value=\"" + av + "\" style=\"width:100%\">";
				}
			}
			switch (AType)
			{
				case Column.ColumnType.Checkbox:
				case Column.ColumnType.SelectCheckbox:
				case Column.ColumnType.DataCheckbox:
					return s + "<input type=\"checkbox\"" + cid + (v == col.CheckTrue ? " checked" : "") + ">";
				case Column.ColumnType.DynCheckBox:
					return s + "<input type=\"checkbox\"" + cid + (v == col.DynCheckTrue ? " checked" : "") + (calc != "" ? " onClick=\"" + id + "Obj.DoCalc(" + id + "Obj);\"" : "") + ">";
				case Column.ColumnType.RadioButton:
					return s + "<input type=\"radio\" name=\"" + id + "C" + ACol + "\"" + cid + (v == col.CheckTrue ? " checked" : "") + ">";
				case Column.ColumnType.ImageCheckBox:
					return s + "<img" + cid + " src=\"" + (v == col.CheckTrue ? images.ImgCheckBoxChecked : images.ImgCheckBox) + "\" title=\"" + (v == col.CheckTrue ? images.ImgCheckBoxCheckedHint : images.ImgCheckBoxHint) + "\">";
				case Column.ColumnType.Button:
				case Column.ColumnType.DataButton:
					if (col.DataButtonType == PType.Image)
						return s + "<img" + cid + " src=\"" + av + "\">";
					return s + "<input type=\"button\"" + cid + " value=\"" + (col.ButtonText != string.Empty ? HttpUtility.HtmlAttributeEncode(col.ButtonText) : av) + "\" style=\"" + (col.ButtonWidth > 0 ? "width:" + col.ButtonWidth + "px;" : "") + (col.ButtonColor != Color.Empty ? "background:" + RGBtoHex(col.ButtonColor) + ";" : "") + "\">";
				case Column.ColumnType.Image:
				case Column.ColumnType.DataImage:
					return s + "<img" + cid + " src=\"" + av + "\"" + (col.ImageWidth > 0 ? " width=\"" + col.ImageWidth + "\"" : "") + (col.ImageHeight > 0 ? " height=\"" + col.ImageHeight + "\"" : "") + ">";
				case Column.ColumnType.Color:
					return s + "<div" + cid + " style=\"background:" + av + ";\">&nbsp;</div>";
				case Column.ColumnType.Progress:
					return s + "<div" + cid + " style=\"width:" + av + "%;background:" + RGBtoHex(col.ProgressColor) + ";\">" + v + "%</div>";
				case Column.ColumnType.Email:
					return s + "<a" + cid + " href=\"mailto:" + av + "\">" + v;
				case Column.ColumnType.URL:
				case Column.ColumnType.LinkField:
					return s + "<a" + cid + " href=\"" + av + "\">" + v;
				case Column.ColumnType.LinkRowNumber:
					return s + "<a" + cid + " href=\"#\" onClick=\"" + PostBackEvent("rclk" + ARow) + "\">" + (ARow + 1);
				case Column.ColumnType.RowNumber:
					return s + "<div" + cid + ">" + (ARow + 1) + "</div>";
				case Column.ColumnType.RowIndicator:
					if (ARow == EditRow)
						return s + "<a href=\"#\" onClick=\"UpdatePostData(" + id + "Obj);" + PostBackEvent("post") + "\">" + (images.Post != string.Empty ? "<img border=0 src=\"" + images.Post + "\" title=\"" + images.PostHint + "\">" : images.PostHint) + "</a> <a href=\"#\" onClick=\"" + PostBackEvent("cncl") + "\">" + (images.Cancel != string.Empty ? "<img border=0 src=\"" + images.Cancel + "\" title=\"" + images.CancelHint + "\">" : images.CancelHint) + "</a>";
					return s + (ARow == ActiveRow && images.ActiveRow != string.Empty ? "<img src=\"" + images.ActiveRow + "\">" : "") + "<a href=\"#\" onClick=\"" + PostBackEvent("edit" + ARow) + "\">" + (images.Edit != string.Empty ? "<img border=0 src=\"" + images.Edit + "\" title=\"" + images.EditHint + "\">" : images.EditHint) + "</a>";
				case Column.ColumnType.Node:
					return s + "<img" + cid + " src=\"" + (DetailStates[ARow] ? images.NodeOpen : images.NodeClose) + "\">";
				case Column.ColumnType.Password:
					return s + "<div" + cid + ">" + new string('*', v.Length) + "</div>";
				case Column.ColumnType.Popup:
					return s + "<div" + cid + ">" + v + "</div>" + GetInputCell(ARow, ACol, v);
				case Column.ColumnType.PopupImage:
				case Column.ColumnType.DynDatePicker:
					return s + GetInputCell(ARow, ACol, v);
				case Column.ColumnType.DynEdit:
				case Column.ColumnType.DynDateEdit:
				case Column.ColumnType.DynTimeEdit:
				case Column.ColumnType.DynLookupEdit:
					return s + "<input type=\"text\"" + cid + " value=\"" + av + "\" style=\"width:100%\"" + edit + ">";
				case Column.ColumnType.DynMemo:
					return s + "<textarea" + cid + " style=\"width:100%\"" + edit + ">" + HttpUtility.HtmlEncode(v) + "</textarea>";
				case Column.ColumnType.DynCombo:
					return s + "<select" + cid + " onChange=\"ComboChange(this," + ARow + "," + ACol + ",''," + id + "Obj,false);\">" + GetComboOptions(ARow, ACol, v) + "</select>";
				case Column.ColumnType.Scroll:
					return s + "<div" + cid + " style=\"overflow:auto;height:" + (RowHeight > 0 ? RowHeight : 18) + "px;\">" + v + "</div>";
			}
			return "<div" + cid + " style=\"" + ALinkStyle + "\">" + v;
		}

		/// <summary>
		/// Closes what BeginRefLink opened.
		/// </summary>
		private string EndRefLink(int ARow, int ACol, string AType)
		{
			if (ARow != EditRow && (AType == "Email" || AType == "URL" || AType == "LinkField" || AType == "LinkRowNumber"))
				return "</a></div>";
			return "</div>";
		}
	}
}

