/*
 * Event data holding one cell position. The constructor takes the column before the row, the
 * reverse of the other cell argument classes here.
 */
using System;

namespace BraleTra
{
	public class CellEventArgs : EventArgs
	{
    private int _row;
    private int _col;

    public CellEventArgs(int Col, int Row)
    {
      _row = Row;
      _col = Col;
    }

    public int Row
    {
      get
      {
        return _row;  
      }
      set
      {
        _row = value;
      }
    }

    public int Col
    {
      get
      {
        return _col;  
      }
      set
      {
        _col = value;
      }
    }
  }

  public delegate void CellEventHandler(object sender, CellEventArgs e);
}
