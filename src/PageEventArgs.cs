/*
 * Event data holding a single page number in a writable Page property, passed through the
 * PageEventHandler delegate.
 */
using System;

namespace BraleTra
{
	/// <summary>
	/// Summary description for PageEventArgs.
	/// </summary>
	public class PageEventArgs : EventArgs
	{
    private int _page;

    public PageEventArgs(int Page)
    {
      _page = Page;
    }

    public int Page
    {
      get
      {
        return _page;
      }
      set
      {
        _page = value;
      }
    }
  }

  public delegate void PageEventHandler(object sender, PageEventArgs e);
}
