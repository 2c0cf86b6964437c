/*
 * Event data for writing one cell: row, column and the string Value, each with a setter, so a
 * handler can alter the value or retarget the cell in the shared object.
 */
using System;

namespace BraleTra
{
	/// <summary>
	/// Summary description for SetCellDataEventArgs.
	/// </summary>
	public class SetCellDataEventArgs : EventArgs
	{
    private int _row;
    private int _col;
    private string _value;

    public SetCellDataEventArgs(int Row, int Column, string Value)
    {
      _row = Row;
      _col = Column;
      _value = Value;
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

    public int Column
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

    public string Value
    {
      get
      {
        return _value;
      }
      set
      {
        _value = value;
      }
    }
  }

  public delegate void SetCellDataEventHandler(object sender, SetCellDataEventArgs e);
}
