/*
 * Event data for a detail cell: the row and column, plus the detail text and its background and
 * text colors, each with a setter.
 */
using System;
using System.Drawing;

namespace BraleTra
{
	/// <summary>
	/// Summary description for DetailEventArgs.
	/// </summary>
	public class DetailEventArgs : EventArgs
	{
    private int _row;
    private int _col;
    private string _detail;
    private Color _background;
    private Color _textcolor;

    public DetailEventArgs(int DetailRow, int DetailColumn)
    {
      _row = DetailRow;
      _col = DetailColumn;
      // Detail starts as an empty string rather than null; Background and TextColor start as
      // Color.Empty, the default of the Color struct, since the constructor leaves them unset.
      _detail = "";     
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

    public string Detail
    {
      get
      {
        return _detail;
      }
      set
      {
        _detail = value;
      }
    }

    public Color Background
    {
      get
      {
        return _background;
      }
      set
      {
        _background = value;
      }
    }

    public Color TextColor
    {
      get
      {
        return _textcolor;
      }
      set
      {
        _textcolor = value;
      }
    }
  }

  public delegate void DetailEventHandler(object sender, DetailEventArgs e);
}
