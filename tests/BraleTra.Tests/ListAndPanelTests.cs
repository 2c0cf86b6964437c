/*
 * Drives list-linking, combo, panel and menu controls through PageHost. Each test builds its
 * controls inside the page's form, sometimes within a UserControl so that ids get a
 * naming-container prefix. It renders a first GET and checks fragments of the emitted HTML and
 * script, then posts fields back and checks the controls' server-side state. Hidden fields named
 * from the control ID plus "HT" carry client-side list contents, and the tests write them by hand
 * instead of running the script. PageHost runs the build lambda again on every request, so the
 * captured locals always hold the controls of the latest request.
 */
using System.Collections.Specialized;
using System.Text.RegularExpressions;
using System.Web.UI;
using System.Web.UI.WebControls;
using Xunit;

namespace BraleTra.Tests
{
	public class ListAndPanelTests
	{
		/// <summary>
		/// Joins the items with commas and adds "=value" only when an item's value differs from its
		/// text, so items ("c","3") and ("a","a") give "c=3,a"; an empty collection gives "".
		/// </summary>
		static string Items(ListItemCollection items)
		{
			string s = "";
			foreach (ListItem i in items) s += (s == "" ? "" : ",") + i.Text + (i.Value != i.Text ? "=" + i.Value : "");
			return s;
		}

		/// <summary>
		/// Each added string becomes both text and value, so Items reports these entries without an
		/// "=" part.
		/// </summary>
		static ListBox List(string id, params string[] items)
		{
			ListBox l = new ListBox();
			l.ID = id;
			foreach (string i in items) l.Items.Add(i);
			return l;
		}

		[Fact]
		public void CountryComboBoxIsFilledAndItsScriptFindsItInANamingContainer()
		{
			CountryComboBox cc = null;
			PageHost host = new PageHost((page, form) =>
			{
				// Nesting in a UserControl with ID "uc" gives the combo the client id "uc_cc" and
				// the posted name "uc$cc", which the script and post below rely on.
				UserControl uc = new UserControl(); uc.ID = "uc"; form.Controls.Add(uc);
				cc = new CountryComboBox(); cc.ID = "cc"; cc.SelectionChanged = "show(val);"; uc.Controls.Add(cc);
			});
			string html = host.Get();
			Assert.Equal("- No Selection -", cc.Items[0].Text);
			Assert.Equal("2", cc.Items.FindByText("ALGERIA").Value);
			Assert.Contains("onchange=\"uc_ccSelectionChanged()\"", html);
			Assert.Contains("function uc_ccSelectionChanged(){\n var idx = document.getElementById('uc_cc').selectedIndex;", html);
			// The value is posted under the UniqueID "uc$cc", and the combo selects the item whose
			// value is 3.
			host.Post(new NameValueCollection { { "uc$cc", "3" } });
			Assert.Equal("AMERICAN OCEANIAN TERRITORIES", cc.SelectedItem.Text);
		}

		[Fact]
		public void StateComboBoxIsFilledWithStatesAndTakesThePostedOne()
		{
			StateComboBox st = null;
			PageHost host = new PageHost((page, form) => { st = new StateComboBox(); st.ID = "st"; form.Controls.Add(st); });
			host.Get();
			// Alabama sits at index 1, so index 0 holds an entry ahead of the states; posting "51"
			// below selects the item with that value.
			Assert.Equal(51, st.Items.Count);
			Assert.Equal("Alabama", st.Items[1].Text);
			host.Post(new NameValueCollection { { "st", "51" } });
			Assert.Equal("Wyoming", st.SelectedItem.Text);
		}

		[Fact]
		public void ListLinkWiresItsButtonsAndRebuildsBothListsFromThePostedState()
		{
			ListBox l = null, r = null;
			PageHost host = new PageHost((page, form) =>
			{
				form.Controls.Add(l = List("L1", "a", "b"));
				form.Controls.Add(r = List("R1", "c"));
				ListLink ll = new ListLink(); ll.ID = "LL"; ll.LList = "L1"; ll.RList = "R1"; ll.ButtonMoveLR = "bml";
				form.Controls.Add(ll);
			});
			string html = host.Get();
			// The hidden state field is named from the control ID plus "HT"; the posts below fill
			// it the way the page's script would.
			Assert.Contains("name=\"LLHT\"", html);
			Assert.Contains("document.getElementById('bml').onclick = LLfctMoveLR;", html);
			// BuildLists runs inside MoveAll; it must not repoint the caller's lbT (MoveAllRL sorts lbT after it).
			Assert.Contains("var lbT = document.getElementById(\"R1\");", html);
			// The state splits at "^" into the left and right lists, with "|" between items, so
			// "b^c|a" leaves L1 with b and R1 with c then a.
			host.Post(new NameValueCollection { { "LLHT", "b^c|a" } });
			Assert.Equal("b", Items(l.Items));
			Assert.Equal("c,a", Items(r.Items));
			// An empty field leaves both lists as they were; R1 still holds c,a rather than being
			// cleared.
			host.Post(new NameValueCollection { { "LLHT", "" } });
			Assert.Equal("c,a", Items(r.Items));
			// An item written as "text,value" keeps a separate value, so "c,3" becomes text c with
			// value 3.
			host.Post(new NameValueCollection { { "LLHT", "b,2^c,3|a,1" } });
			Assert.Equal("c=3,a=1", Items(r.Items));
		}

		[Fact]
		public void ListLinkInAUserControlFindsItsListsAndButtonByID()
		{
			ListBox r = null;
			PageHost host = new PageHost((page, form) =>
			{
				UserControl uc = new UserControl(); uc.ID = "uc"; form.Controls.Add(uc);
				uc.Controls.Add(List("L1", "a")); uc.Controls.Add(r = List("R1"));
				Button b = new Button(); b.ID = "b"; uc.Controls.Add(b);
				ListLink ll = new ListLink(); ll.ID = "LL"; ll.LList = "L1"; ll.RList = "R1"; ll.ButtonMoveLR = "b";
				uc.Controls.Add(ll);
			});
			string html = host.Get();
			// Client ids in the script carry the "uc_" prefix, while the function name uses the
			// UniqueID form "uc$".
			Assert.Contains("var lbF = document.getElementById(\"uc_L1\");", html);
			Assert.Contains("document.getElementById('uc_b').onclick = uc$LLfctMoveLR;", html);
			// The field is posted under the container's UniqueID prefix, and "^a" means an empty
			// left list and a single a on the right.
			host.Post(new NameValueCollection { { "uc$LLHT", "^a" } });
			Assert.Equal("a", Items(r.Items));
		}

		[Fact]
		public void ComboListLinkRebuildsTheDropDownAndTheList()
		{
			DropDownList c = null; ListBox r = null;
			PageHost host = new PageHost((page, form) =>
			{
				c = new DropDownList(); c.ID = "C2"; c.Items.Add("x"); c.Items.Add("y"); form.Controls.Add(c);
				form.Controls.Add(r = List("R2", "w"));
				ComboListLink cl = new ComboListLink(); cl.ID = "CL"; cl.LCombo = "C2"; cl.RList = "R2"; cl.ButtonMoveLR = "go";
				form.Controls.Add(cl);
			});
			string html = host.Get();
			Assert.Contains("document.getElementById('go').onclick = CLfctMoveLR;", html);
			// In the same "^" format, the part before "^" refills the dropdown and the rest
			// refills the list.
			host.Post(new NameValueCollection { { "CLHT", "x^w|y" } });
			Assert.Equal("x", Items(c.Items));
			Assert.Equal("w,y", Items(r.Items));
			host.Post(new NameValueCollection { { "CLHT", "x,1^w,2|y,3" } });
			Assert.Equal("x=1", Items(c.Items));
			Assert.Equal("w=2,y=3", Items(r.Items));
		}

		[Fact]
		public void EditListLinkRebuildsTheListFromThePostedItems()
		{
			ListBox r = null;
			PageHost host = new PageHost((page, form) =>
			{
				TextBox t = new TextBox(); t.ID = "E3"; form.Controls.Add(t);
				form.Controls.Add(r = List("R3", "m"));
				EditListLink el = new EditListLink(); el.ID = "EL"; el.LEdit = "E3"; el.RList = "R3"; el.ButtonMoveEditList = "add";
				form.Controls.Add(el);
			});
			string html = host.Get();
			Assert.Contains("document.getElementById('add').onclick = ELfctMoveEditList;", html);
			// This state has no "^": the whole field is the list's items separated by "|",
			// including the text typed into the edit box.
			host.Post(new NameValueCollection { { "ELHT", "m|typed text" } });
			Assert.Equal("m,typed text", Items(r.Items));
		}

		[Fact]
		public void EditListLinkEmptiesTheListWhenAnEmptiedListIsPosted()
		{
			ListBox r = null;
			PageHost host = new PageHost((page, form) =>
			{
				TextBox t = new TextBox(); t.ID = "E4"; form.Controls.Add(t);
				form.Controls.Add(r = List("R4", "m", "n"));
				EditListLink el = new EditListLink(); el.ID = "EL"; el.LEdit = "E4"; el.RList = "R4";
				form.Controls.Add(el);
			});
			host.Get();
			// With no ELHT field posted the list keeps m,n; only a present but empty field clears
			// it, unlike ListLink, where an empty field changes nothing.
			host.Post(new NameValueCollection());
			Assert.Equal("m,n", Items(r.Items));
			host.Post(new NameValueCollection { { "ELHT", "" } });
			Assert.Equal("", Items(r.Items));
		}

		[Fact]
		public void ListOrganizerKeepsTextsApartFromValuesAndTakesThePostedOrder()
		{
			ListBox o = null;
			PageHost host = new PageHost((page, form) =>
			{
				o = new ListBox(); o.ID = "O1";
				o.Items.Add(new ListItem("one", "1")); o.Items.Add(new ListItem("two", "2"));
				form.Controls.Add(o);
				ListOrganizer lo = new ListOrganizer(); lo.ID = "LO"; lo.List = "O1"; lo.ButtonUp = "up"; lo.ButtonDown = "dn";
				form.Controls.Add(lo);
			});
			string html = host.Get();
			Assert.Contains("document.getElementById('up').onclick = LOfctMoveUp;", html);
			// Moving an item swaps texts with texts, not with the values.
			Assert.DoesNotMatch(@"\.text = mysel", html);
			// Each entry is value "^" text and ends with "|"; the list is rebuilt in the posted
			// order, so two comes first and keeps its value 2.
			host.Post(new NameValueCollection { { "LOHT", "2^two|1^one|" } });
			Assert.Equal("two=2,one=1", Items(o.Items));
		}

		[Fact]
		public void ScrollPanelRendersItsMessagesAndScrollsTheContentItNames()
		{
			PageHost host = new PageHost((page, form) =>
			{
				ScrollPanel sp = new ScrollPanel(); sp.ID = "SC"; sp.Height = Unit.Pixel(120); sp.AutoScroll = true;
				sp.MessageList.Add("line <1>");
				form.Controls.Add(sp);
			});
			string html = host.Get();
			Assert.Contains("<div id=\"contentSC\"", html);
			Assert.Contains("document.getElementById(\"contentSC\")", html);
			// Messages are HTML-encoded, and each one is followed by <br>.
			Assert.Contains("line &lt;1&gt;<br>", html);
			Assert.Contains("id=\"SCdowncell\" onClick=\"SCmovedown()\"", html);
			Assert.Contains("SCmovedownvar=setTimeout(\"realmovedownSC()\", 100);", html);

			// Without a Height the panel still renders, its height counting as 0.
			html = new PageHost((page, form) => { ScrollPanel sp = new ScrollPanel(); sp.ID = "SC"; form.Controls.Add(sp); }).Get();
			// The content height is written as the panel height less 40, so a missing Height gives
			// 0 - 40 = -40.
			Assert.Contains("height:-40;", html);
		}

		[Fact]
		public void SmartPanelKeepsItsMessageListInSessionAcrossPostbacks()
		{
			SmartPanel sp = null;
			PageHost host = new PageHost((page, form) =>
			{
				sp = new SmartPanel(); sp.ID = "SP"; form.Controls.Add(sp);
				// The message is added only on the GET, so the postback assert below shows the
				// panel restoring it from session.
				if (!page.IsPostBack) sp.MessageList.Add("first request only");
			});
			string html = host.Get();
			Assert.Contains("onClick=\"SPexpandlist()\"", html);
			html = host.Post(new NameValueCollection());
			Assert.Equal("first request only", Items(sp.MessageList));
			Assert.Contains("<OPTION VALUE=\"first request only\">", html);

			// A panel with the same id on another page of the same visit keeps its own messages apart.
			new PageHost((page, form) => { SmartPanel other = new SmartPanel(); other.ID = "SP"; form.Controls.Add(other); other.MessageList.Add("other page"); })
				{ Session = host.Session, Path = "Other.aspx" }.Get();
			// Posting to the first page again still shows only its own message, so the stored list
			// is kept per page and not only per control ID.
			host.Post(new NameValueCollection());
			Assert.Equal("first request only", Items(sp.MessageList));
		}

		[Fact]
		public void SmartPanelShowsTheMessagesAddedInLoadOnceOnASecondVisit()
		{
			SmartPanel sp = null;
			PageHost host = new PageHost((page, form) =>
			{
				sp = new SmartPanel(); sp.ID = "SP"; form.Controls.Add(sp);
				page.Load += (s, e) => { if (!page.IsPostBack) sp.MessageList.Add("m"); };
			});
			host.Get();
			// On the second GET the Load handler adds "m" again, and the list must hold it once
			// rather than also keeping the copy from the first visit.
			host.Get();
			Assert.Equal("m", Items(sp.MessageList));
		}

		[Fact]
		public void TickerPanelWritesAWholeScriptThatStartsTheTicker()
		{
			PageHost host = new PageHost((page, form) =>
			{
				TickerPanel tp = new TickerPanel(); tp.ID = "TP"; tp.MessageList.Add("a"); tp.MessageList.Add("b");
				form.Controls.Add(tp);
			});
			string html = host.Get();
			// Takes the body of the first JavaScript1.2 block; the lazy match with Singleline
			// stops at its first closing tag across newlines.
			string script = Regex.Match(html, "<script language=\"JavaScript1.2\">(.*?)</script>", RegexOptions.Singleline).Groups[1].Value;
			Assert.Contains("TPchangetickercontent();", script);
			Assert.Contains("function TPexpandlist(e){", script);
			// Equal counts of "{" and "}" is a rough check that every function in the written
			// script is closed.
			Assert.Equal(Regex.Matches(script, "{").Count, Regex.Matches(script, "}").Count);
		}

		[Fact]
		public void ScrollAndTickerPanelKeepMessagesAddedOnTheFirstRequestOverAPostback()
		{
			PageHost host = new PageHost((page, form) =>
			{
				UserControl uc = new UserControl(); uc.ID = "U"; form.Controls.Add(uc);
				ScrollPanel sp = new ScrollPanel(); sp.ID = "SC"; sp.Height = Unit.Pixel(120); uc.Controls.Add(sp);
				TickerPanel tp = new TickerPanel(); tp.ID = "TP"; form.Controls.Add(tp);
				// Messages are added only on the GET, one of them containing quotes; they must
				// survive the postback, and the quotes come out as &quot; inside the OPTION value.
				page.Load += (s, e) => { if (!page.IsPostBack) { sp.MessageList.Add("scrolled"); tp.MessageList.Add("say \"hi\""); } };
			});
			host.Get();
			string html = host.Post(new NameValueCollection());
			Assert.Contains("scrolled<br>", html);
			Assert.Contains("<OPTION VALUE=\"say &quot;hi&quot;\">", html);
			// The ScrollPanel inside U uses "U_" as the client-id prefix in its script.
			Assert.Contains("document.getElementById('U_SCupcell')", html);
		}

		[Fact]
		public void StaticMenuPostsTheClickedTopicAndRaisesTopicClick()
		{
			StaticMenu sm = null; LinkEventArgs got = null;
			PageHost host = new PageHost((page, form) =>
			{
				sm = new StaticMenu(); sm.ID = "SM"; sm.AddTopic("Home"); sm.AddTopic("News");
				sm.InnerBorder = true; sm.BorderWidth = Unit.Parse("1.5pt");
				sm.TopicClick += (s, e) => got = e;
				form.Controls.Add(sm);
			});
			string html = host.Get();
			Assert.Contains("onmouseover=\"SMmovein(this)\"", html);
			// Each topic posts back with its zero-based index as the argument, so "1" is News.
			Assert.Contains("__doPostBack('SM','1')", html);
			// Sends SM as __EVENTTARGET and 1 as __EVENTARGUMENT, which raises TopicClick with
			// that topic's text and index.
			host.Post(new NameValueCollection(), "SM", "1");
			Assert.Equal("News", got.Value);
			Assert.Equal(1, got.Index);
		}

		[Fact]
		public void StaticMenuKeepsTopicsAddedOnTheFirstRequestOverAPostback()
		{
			LinkEventArgs got = null;
			PageHost host = new PageHost((page, form) =>
			{
				StaticMenu sm = new StaticMenu(); sm.ID = "SM"; sm.TopicClick += (s, e) => got = e;
				form.Controls.Add(sm);
				// Topics are added only in Load on the GET; the postback still renders News and
				// maps index 1 to it, so the topics persist across requests.
				page.Load += (s, e) => { if (!page.IsPostBack) { sm.AddTopic("Home"); sm.AddTopic("News"); } };
			});
			host.Get();
			Assert.Contains(">News</td>", host.Post(new NameValueCollection(), "SM", "1"));
			Assert.Equal("News", got.Value);
		}
	}
}
