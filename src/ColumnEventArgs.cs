/*
 * Event data naming one column by its index, with a writable Column property, for handlers
 * matching ColumnEventHandler.
 */
using System;

namespace BraleTra
{
	/// <summary>
	/// Summary description for ColumnEventArgs.
	/// </summary>
	public class ColumnEventArgs : EventArgs
	{
    private int _col;

    public ColumnEventArgs(int Column)
    {
      _col = Column;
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
  }

  public delegate void ColumnEventHandler(object sender, ColumnEventArgs e);
}
