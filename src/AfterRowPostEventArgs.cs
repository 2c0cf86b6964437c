/*
 * Event data carrying a row index and a dictionary of that row's values, both settable.
 */
using System;
using System.Collections.Specialized;
namespace BraleTra
{
	public class AfterRowPostEventArgs : EventArgs
	{
		private int _Row;
		private HybridDictionary _RowValues;
		public AfterRowPostEventArgs(int Row, HybridDictionary RowValues)
		{
			_Row = Row;
			// Keeps the given dictionary itself, not a copy.
			_RowValues = RowValues;
		}

		public int Row
		{
			get {return _Row;}
			set {_Row = value;}
		}
		public HybridDictionary RowValues
		{
			get {return _RowValues;}
			set {_RowValues = value;}
		}
	}
}
