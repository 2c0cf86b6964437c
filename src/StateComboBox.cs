/*
 * Fills a drop-down list, derived from CountryComboBox, with a no-selection entry followed by the
 * fifty US state names in alphabetical order.
 */
namespace BraleTra
{
  using System.Web.UI;
  using System.ComponentModel;

  [
    DefaultProperty("Text"),
    ToolboxData("<{0}:StateComboBox runat=server></{0}:StateComboBox>")
  ]
  public class StateComboBox : CountryComboBox
  {
    public StateComboBox()
    {
    }

    /// <summary>
    /// Rebuilds the whole list on each call, so earlier items are dropped rather than duplicated;
    /// the result is 51 entries, with the no-selection text at index 0 and Alabama at index 1.
    /// </summary>
    protected override void InitList()
    {
      Items.Clear();
      // The view state entry must exist before this runs, since ToString is called on it directly.
      AddItem(this.ViewState["FNoSelText"].ToString());
      AddItem("Alabama");
      AddItem("Alaska");
      AddItem("Arizona");
      AddItem("Arkansas");
      AddItem("California");
      AddItem("Colorado");
      AddItem("Connecticut");
      AddItem("Delaware");
      AddItem("Florida");
      AddItem("Georgia");
      AddItem("Hawaii");
      AddItem("Idaho");
      AddItem("Illinois");
      AddItem("Indiana");
      AddItem("Iowa");
      AddItem("Kansas");
      AddItem("Kentucky");
      AddItem("Louisiana");
      AddItem("Maine");
      AddItem("Maryland");
      AddItem("Massachusetts");
      AddItem("Michigan");
      AddItem("Minnesota");
      AddItem("Mississippi");
      AddItem("Missouri");
      AddItem("Montana");
      AddItem("Nebraska");
      AddItem("Nevada");
      AddItem("New Hampshire");
      AddItem("New Jersey");
      AddItem("New Mexico");
      AddItem("New York");
      AddItem("North Carolina");
      AddItem("North Dakota");
      AddItem("Ohio");
      AddItem("Oklahoma");
      AddItem("Oregon");
      AddItem("Pennsylvania");
      AddItem("Rhode Island");
      AddItem("South Carolina");
      AddItem("South Dakota");
      AddItem("Tennessee");
      AddItem("Texas");
      AddItem("Utah");
      AddItem("Vermont");
      AddItem("Virginia");
      AddItem("Washington");
      AddItem("West Virginia");
      AddItem("Wisconsin");
      AddItem("Wyoming");
    }
  }
}
