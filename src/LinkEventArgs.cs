/*
 * Carries the text and zero-based index of a clicked menu topic, which StaticMenu passes to its
 * TopicClick handlers through the LinkEventHandler delegate.
 */
namespace BraleTra
{
  using System;
  using System.Web.UI;

  public class LinkEventArgs : System.EventArgs 
  {
	  private string FValue;
    private int FIndex;

    public LinkEventArgs(string ClickValue, int ClickIndex)
    {
      FValue = ClickValue;
      FIndex = ClickIndex;
    }

    public string Value
    { get { return FValue; } }

    public int Index
    { get { return FIndex; } }
  }

  public delegate void LinkEventHandler(object sender, LinkEventArgs e);
}
