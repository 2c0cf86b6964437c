/*
 * Event data for posting a row: the row index and an SQL command text, stored from the
 * constructor's SQL argument and exposed as the writable SQLCommand property.
 */
using System;

namespace BraleTra
{
	/// <summary>
	/// Summary description for RowPostEventArgs.
	/// </summary>
	public class RowPostEventArgs : EventArgs
	{
    private int _row;
    private string _sql;

    public RowPostEventArgs(int Row, string SQL)
    {
      _row = Row;
      _sql = SQL;     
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

    public string SQLCommand
    {
      get
      {
        return _sql;
      }
      set
      {
        _sql = value;
      }
    }
 
  }

  public delegate void RowPostEventHandler(object sender, RowPostEventArgs e);
}
