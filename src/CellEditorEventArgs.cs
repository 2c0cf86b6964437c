/*
 * Event data naming a cell by row and column together with the editor kind for that column; all
 * three have setters, so a handler can replace the editor in the shared object.
 */
using System;

namespace BraleTra
{
	/// <summary>
	/// Summary description for CellEditorEventArgs.
	/// </summary>
	public class CellEditorEventArgs : EventArgs
	{
    private int _row;
    private int _col;
    private Column.ColumnEditor _ed;

    public CellEditorEventArgs(int Row, int Column, Column.ColumnEditor ColumnEditor)
    {
      _row = Row;
      _col = Column;
      _ed = ColumnEditor;      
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

    public Column.ColumnEditor ColumnEditor
    {
      get
      {
        return _ed;
      }
      set
      {
        _ed = value;
      }
    }

	}

  public delegate void CellEditorEventHandler(object sender, CellEditorEventArgs e);
}
