/*
 * Event data carrying the display properties of one cell: its text, background and fore colors,
 * alignment and font, all writable so a handler can restyle the cell. The font is held as the
 * FontInfo of a private Style rather than in a field of its own.
 */
using System;
using System.Drawing;
using System.Web.UI.WebControls;

namespace BraleTra
{
	/// <summary>
	/// Summary description for CellPropEventArgs.
	/// </summary>
	public class CellPropEventArgs : EventArgs
	{
    private int _row;
    private int _col;
    private string _celldata;
    private Color _bg;
    private Color _fontcolor;
    private Column.Aligning _alignment;
    /// <summary>
    /// Owns the FontInfo that Font returns; the same instance lasts for the life of this object.
    /// </summary>
    private Style _style = new Style();

    public CellPropEventArgs(int Row, int Column, string CellValue, Color Background, Column.Aligning Alignment, FontInfo Font, Color ForeColor)
    {
      _row = Row;
      _col = Column;
      _celldata = CellValue;
      _bg = Background;
      _fontcolor = ForeColor;
      _alignment = Alignment;
      _style.Font.CopyFrom(Font);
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

    public string CellValue
    {
      get
      {
        return _celldata;
      }
      set
      {
        _celldata = value;
      }
    }

    public Color Background
    {
      get
      {
        return _bg;
      }
      set
      {
        _bg = value;
      }
    }

    public Color ForeColor
    {
      get
      {
        return _fontcolor;
      }
      set
      {
        _fontcolor = value;
      }
    }

     public Column.Aligning Alignment
    {
      get
      {
        return _alignment;
      }
      set
      {
        _alignment = value;
      }
    }

    public FontInfo Font
    {
      get
      {
        return _style.Font;
      }
      set
      {
        // Copies the given font's settings into the owned FontInfo instead of replacing it, so a
        // reference taken earlier from the getter sees the change.
        _style.Font.CopyFrom(value);
      }
    }
	}

  public delegate void CellPropEventHandler(object sender, CellPropEventArgs e);
}
