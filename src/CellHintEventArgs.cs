/*
 * Event data naming a cell by row and column along with hint text; every value is settable after
 * construction.
 */
using System;

namespace BraleTra
{
	public class CellHintEventArgs : EventArgs
	{
		private int _Row;
		private int _Column;
		private string _HintText;
		
		/// <summary>
		/// HintText is stored as given, with no check for null or empty.
		/// </summary>
		public CellHintEventArgs(int Row, int Column, string HintText)
		{
			_Row = Row;
			_Column = Column;
			_HintText = HintText;
		}

		public int Row 
		{
			get { return _Row; }
			set { _Row = value; }
		}
		
		public int Column 
		{
			get { return _Column; }
			set { _Column = value; }
		}

		public string HintText 
		{
			get { return _HintText; }
			set { _HintText = value; }
		}
	}
}
