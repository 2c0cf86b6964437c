/*
 * Event data for a column move, holding two indexes, From and To, both writable;
 * ColumnMovedEventHandler is the matching delegate signature.
 */
using System;

namespace BraleTra
{
	/// <summary>
	/// Summary description for ColumnMovedEventArgs.
	/// </summary>
	public class ColumnMovedEventArgs : EventArgs
	{
    private int _from;
    private int _to;

    public ColumnMovedEventArgs(int From, int To)
    {
      _from = From;
      _to = To;
    }

    public int From
    {
      get
      {
        return _from;
      }
      set
      {
        _from = value;
      }
    }

    public int To
    {
      get
      {
        return _to;
      }
      set
      {
        _to = value;
      }
    }
  }

  public delegate void ColumnMovedEventHandler(object sender, ColumnMovedEventArgs e);
}
