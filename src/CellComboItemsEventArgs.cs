using System;
using System.Web.UI.WebControls;

namespace BraleTra
{
	/// <summary>
	/// Summary description for CellComboItemsEventArgs.
	/// </summary>
	public class CellComboItemsEventArgs : EventArgs
	{
    /// <summary>
    /// Row and column of a combo cell with its list items; the handler gets a copy of the column's
    /// items for this cell and may fill or replace it.
    /// </summary>
    private int _row;
    private int _col;
    private ListItemCollection _comboitems;

    public CellComboItemsEventArgs(int Row, int Column, ListItemCollection ComboItems)
    {
      _row = Row;
      _col = Column;
      _comboitems = ComboItems;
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

    public ListItemCollection ComboItems
    {
      get
      {
        return _comboitems;
      }
      set
      {
        _comboitems = value;
      }
    }
	}

  public delegate void CellComboItemsEventHandler(object sender, CellComboItemsEventArgs e);
}
