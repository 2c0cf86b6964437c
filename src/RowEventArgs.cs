/*
 * Event data holding one row index in a writable Row property, for handlers matching
 * RowEventHandler.
 */
using System;

namespace BraleTra
{
	/// <summary>
	/// Summary description for RowEventArgs.
	/// </summary>
	public class RowEventArgs : EventArgs
	{
    private int _row;

    public RowEventArgs(int Row)
    {
      _row = Row;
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
  }

  public delegate void RowEventHandler(object sender, RowEventArgs e);
}
