/*
 * Event data naming a cell by row and column with a free-form Type string; all three are writable
 * and nothing here restricts the Type text.
 */
using System;

namespace BraleTra
{
	/// <summary>
	/// Summary description for ModEventArgs.
	/// </summary>
	public class ModEventArgs : EventArgs
	{
    private int _row;
    private int _col;
    private string _type;

    public ModEventArgs(int Row, int Column, string Type)
    {
      _row = Row;
      _col = Column;
      _type = Type;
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

    public string Type
    {
      get
      {
        return _type;
      }
      set
      {
        _type = value;
      }
    }

  }

  public delegate void ModEventHandler(object sender, ModEventArgs e);
}
