/*
 * Event data giving a cell's column and row plus a selected index, all settable.
 */
using System;

namespace BraleTra
{
	public class ComboEventArgs : EventArgs
	{
		private int _Row;
		private int _Col;
		private int _SelectedIndex;
		/// <summary>
		/// Takes column before row, unlike CellHintEventArgs, which takes row first.
		/// </summary>
		public ComboEventArgs(int Col, int Row, int SelectedIndex)
		{
			_Row = Row;
			_Col = Col;
			_SelectedIndex = SelectedIndex;
		}

		public int Row
		{
			get {return _Row;}
			set {_Row = value;}
		}
		public int Col
		{
			get {return _Col;}
			set {_Col = value;}
		}
		public int SelectedIndex
		{
			get {return _SelectedIndex;}
			set {_SelectedIndex = value;}
		}

	}
}
