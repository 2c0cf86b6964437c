/*
 * Builds the button, label, script and scroll controls on PageHost pages, renders a GET and, where
 * a control reacts to postbacks, posts back with an event target and argument. Assertions look for
 * fragments of the rendered HTML and client script instead of parsing it, so they depend on exact
 * attribute spelling, quoting and HTML encoding, such as &#39; for a single quote inside an
 * attribute. A Post replays the view state of the previous response, which is what lets values set
 * only on the first request be checked afterwards.
 */
using System.Collections.Specialized;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Web.UI;
using System.Web.UI.WebControls;
using Xunit;

namespace BraleTra.Tests
{
	public class ButtonTests
	{
		[Fact]
		public void AdvImageButtonSwapsImagesAndRaisesImageClick()
		{
			bool clicked = false;
			// The build delegate runs in each request's page OnInit, so the button and its
			// ImageClick handler are created again on the Post, as on a real page.
			PageHost host = new PageHost((page, form) =>
			{
				AdvImageButton b = new AdvImageButton();
				b.ID = "ib"; b.ImageUrl = "a.png"; b.HotImageUrl = "h.png"; b.ClickImageUrl = "c.png";
				b.ImageClick += delegate { clicked = true; };
				form.Controls.Add(b);
			});
			string html = host.Get();
			Assert.Contains("OnMouseOver=\"this.src=&#39;h.png&#39;\"", html);
			Assert.Contains("OnMouseDown=\"this.src=&#39;c.png&#39;\"", html);
			// The image button posts back with its own id as target and "myclick" as argument, and
			// the Post below sends exactly that pair to raise ImageClick.
			Assert.Contains("__doPostBack(&#39;ib&#39;,&#39;myclick&#39;)", html);
			host.Post(new NameValueCollection(), "ib", "myclick");
			Assert.True(clicked);
		}

		[Fact]
		public void AdvImageButtonWithOnlyImageUrlKeepsItOnHoverAndClick()
		{
			// With no HotImageUrl or ClickImageUrl set, both mouse handlers fall back to ImageUrl.
			PageHost host = new PageHost((page, form) => { AdvImageButton b = new AdvImageButton(); b.ImageUrl = "a.png"; form.Controls.Add(b); });
			string html = host.Get();
			Assert.Contains("OnMouseOver=\"this.src=&#39;a.png&#39;\"", html);
			Assert.Contains("OnMouseDown=\"this.src=&#39;a.png&#39;\"", html);
		}

		[Fact]
		public void AdvToolButtonPostsBackByItsOwnIdAndRaisesClick()
		{
			bool clicked = false;
			PageHost host = new PageHost((page, form) =>
			{
				AdvToolButton b = new AdvToolButton();
				// The ClientEvent text is written at the start of a function named from the id
				// plus "cef", as the assertion on "tbcef" shows.
				b.ID = "tb"; b.Text = "Go"; b.ClientEvent = "ran=1;";
				b.Click += delegate { clicked = true; };
				form.Controls.Add(b);
			});
			string html = host.Get();
			Assert.Contains("atb_Create('Go',", html);
			// The id is passed twice among atb_Create's arguments.
			Assert.Contains(",'tb','tb',", html);
			Assert.Contains("function tbcef(clk){\nran=1;", html);
			// the cell's onmouseup passes the id as a string, not as a name the page must define
			Assert.Contains("cef('\" + ses + \"');", html);
			// "btnclick" is the argument the tool button treats as a click; any other argument is
			// not asserted here.
			host.Post(new NameValueCollection(), "tb", "btnclick");
			Assert.True(clicked);
		}

		[Fact]
		public void ClickOnceButtonDisablesThenPostsAndRaisesClick()
		{
			bool clicked = false;
			PageHost host = new PageHost((page, form) =>
			{
				ClickOnceButton b = new ClickOnceButton();
				b.ID = "co"; b.Text = "Send"; b.Font.Bold = true;
				b.Click += delegate { clicked = true; };
				form.Controls.Add(b);
			});
			string html = host.Get();
			Assert.Contains("button.disabled = true;", html);
			// The inline style combines the bold font with a fixed 65px width and an empty height,
			// and the click handler is named from the id and receives the id as a string.
			Assert.Contains("style=\"font-weight:bold;width:65px;height:;\" onclick=\"co_click(this,'co')\" value=\"Send\"", html);
			host.Post(new NameValueCollection(), "co", "btnclick");
			Assert.True(clicked);
		}

		[Fact]
		public void ClickOnceButtonRaisesInitAndEncodesItsText()
		{
			PageHost host = new PageHost((page, form) =>
			{
				ClickOnceButton b = new ClickOnceButton(); b.ID = "co";
				// Text is set in the button's own Init, after it joins the form, so this checks
				// that Init fires and that the value still reaches the value attribute, with its
				// double quotes encoded as &quot;.
				b.Init += delegate { b.Text = "Say \"Hi\""; };
				form.Controls.Add(b);
			});
			Assert.Contains("value=\"Say &quot;Hi&quot;\"", host.Get());
		}

		[Fact]
		public void ClientButtonDateLabelAndClientCodeKeepValuesSetInCodeAcrossPostbacks()
		{
			PageHost host = new PageHost((page, form) =>
			{
				ClientButton b = new ClientButton(); b.ID = "cb"; form.Controls.Add(b);
				DateLabel d = new DateLabel(); d.ID = "dl"; form.Controls.Add(d);
				ClientCode c = new ClientCode(); c.ID = "cc"; form.Controls.Add(c);
				// Values are set only when the page is not a postback. The Post below sends no
				// fields, so what shows up in host.Html afterwards must come back from view state.
				page.Load += delegate
				{
					if (page.IsPostBack) return;
					b.Text = "Hi"; d.DateFormat = DateLabel.LabelDateFormat.USFormat; d.DateSeparator = "-";
					c.CodeType = TCodeType.ctCSS; c.Code.Add(".x{}");
				};
			});
			host.Get();
			host.Post(new NameValueCollection());
			Assert.Contains("value=\"Hi\"", host.Html);
			Assert.Contains("lbl.innerHTML = mo + '-' + da + '-' + ye;", host.Html);
			// The style tag keeps the ClientCode's id.
			Assert.Matches("<style id=\"cc\">\\s*\\.x\\{\\}\\s*</style>", host.Html);
		}

		[Fact]
		public void ClientButtonAndClientCodeWriteAsTheirTypeSays()
		{
			PageHost host = new PageHost((page, form) =>
			{
				ClientButton b = new ClientButton(); b.Text = "Hi"; form.Controls.Add(b);
				// One ClientCode per type: ctScript is wrapped in a script tag, ctCSS in a style
				// tag and ctRaw is written bare. The last assertion places the raw line after the
				// style block and before the form closes, in the order the controls were added.
				foreach (TCodeType t in new[] { TCodeType.ctScript, TCodeType.ctCSS, TCodeType.ctRaw })
				{
					ClientCode c = new ClientCode(); c.CodeType = t; c.Code.Add(t.ToString() + "-line"); form.Controls.Add(c);
				}
			});
			string html = host.Get();
			// A ClientButton without an ID renders no id or name attribute, only the type and the
			// value.
			Assert.Contains("<input type=\"button\" value=\"Hi\" />", html);
			Assert.Matches("<script>\\s*ctScript-line\\s*</script>", html);
			Assert.Matches("<style>\\s*ctCSS-line\\s*</style>", html);
			Assert.Matches("</style>\\s*ctRaw-line\\s*</form>", html);
		}

		[Fact]
		public void ClientDebugOutAndClientWatchBothWorkOnOnePage()
		{
			PageHost host = new PageHost((page, form) =>
			{
				// Both controls share one page, and the assertions check that the debug object and
				// each control's script functions are all present.
				form.Controls.Add(new ClientDebugOut());
				form.Controls.Add(new ClientWatch());
			});
			string html = host.Get();
			Assert.Contains("<OBJECT ID='DebugOut'", html);
			Assert.Contains("function DebugInit()", html);
			Assert.Contains("function OutputDebugRect(id)", html);
			Assert.Contains("DebugInit();", html);
		}

		// In a naming container and without an ID, the script looks up the id the span renders.
		static void AssertLookupMatchesElement(string html, string tick)
		{
			// Group 1 is the prefix of the tick function's name and group 2 is the id passed to
			// getElementById. They must be equal, a span must render with that id, and a script
			// must end by calling the function.
			Match m = Regex.Match(html, "function (\\w+)" + tick + "\\(\\) \\{\\s*lbl = document.getElementById\\('(\\w+)'\\)");
			Assert.True(m.Success);
			Assert.Equal(m.Groups[1].Value, m.Groups[2].Value);
			Assert.Contains("<span id=\"" + m.Groups[2].Value + "\"", html);
			Assert.Contains(m.Groups[1].Value + tick + "();</script>", html);
		}

		[Fact]
		public void ClockTicksTheSpanItRendersInsideANamingContainer()
		{
			PageHost host = new PageHost((page, form) =>
			{
				// UserControl is a naming container, so the clock's client id becomes uc_clk.
				UserControl uc = new UserControl(); uc.ID = "uc"; form.Controls.Add(uc);
				Clock c = new Clock(); c.ID = "clk"; c.ShowSeconds = false; uc.Controls.Add(c);
			});
			string html = host.Get();
			AssertLookupMatchesElement(html, "Tick");
			Assert.Contains("uc_clk", html);
			// With ShowSeconds false, the script line ends after the minutes and has no seconds
			// part.
			Assert.Contains("lbl.innerHTML = now.getHours() + ':' + ms\n", html);
		}

		[Fact]
		public void ClockWithoutIdTicksTheSpanItRenders()
		{
			// With no ID set, the lookup must still match whatever id ASP.NET generates for the
			// span.
			PageHost host = new PageHost((page, form) => form.Controls.Add(new Clock()));
			AssertLookupMatchesElement(host.Get(), "Tick");
		}

		[Fact]
		public void DateLabelFillsTheSpanItRendersInsideANamingContainer()
		{
			PageHost host = new PageHost((page, form) =>
			{
				UserControl uc = new UserControl(); uc.ID = "uc"; form.Controls.Add(uc);
				// USFormat with "-" as separator joins month, day and year with dashes.
				DateLabel d = new DateLabel(); d.ID = "dl"; d.DateFormat = DateLabel.LabelDateFormat.USFormat; d.DateSeparator = "-"; uc.Controls.Add(d);
			});
			string html = host.Get();
			AssertLookupMatchesElement(html, "Tick");
			Assert.Contains("uc_dl", html);
			Assert.Contains("lbl.innerHTML = mo + '-' + da + '-' + ye;", html);
		}

		[Fact]
		public void CalculatingLabelReadsItsInputsAndWritesItsOwnSpan()
		{
			PageHost host = new PageHost((page, form) =>
			{
				UserControl uc = new UserControl(); uc.ID = "uc"; form.Controls.Add(uc);
				TextBox t = new TextBox(); t.ID = "n"; uc.Controls.Add(t);
				// The token N is mapped to "uc_n", the TextBox's client id inside uc. The rendered
				// formula replaces N with that id, giving uc_n*2.
				CalculatingLabel l = new CalculatingLabel(); l.ID = "cl"; l.Formula = "N*2"; l.ForeColor = Color.Blue;
				// Parts are added only on the first request, so the assertion on the Post result
				// checks that they come back from view state.
				if (!page.IsPostBack) { FormulaPart p = new FormulaPart(); p.Token = "N"; p.Control = "uc_n"; l.FormulaParts.Add(p); }
				uc.Controls.Add(l);
			});
			string html = host.Get();
			Assert.Contains("var uc_n = document.getElementById(\"uc_n\").value;", html);
			Assert.Contains("value='uc_n*2'", html);
			// ForeColor is written by its colour name.
			Assert.Contains("document.getElementById(\"uc_cl\").style.color = 'Blue';", html);
			Assert.Contains("document.getElementById(\"uc_cl\").innerHTML = result;", html);
			Assert.Contains("<span id=\"uc_cl\"", html);
			// The input's onchange is hooked so that the label recalculates in the browser.
			Assert.Contains("document.getElementById('uc_n').onchange = ", html);
			Assert.Contains("value='uc_n*2'", host.Post(new NameValueCollection()));
		}

		[Fact]
		public void ScrollBarColorsWritesTheSetColours()
		{
			PageHost host = new PageHost((page, form) =>
			{
				// Red is written as #FF0000 and FromArgb(1, 2, 3) as #010203, two hex digits per
				// channel. A colour left unset writes no rule, which the last assertion checks for
				// the arrow colour.
				ScrollBarColors s = new ScrollBarColors(); s.ScrollbarFaceColor = Color.Red; s.ScrollbarTrackColor = Color.FromArgb(1, 2, 3);
				form.Controls.Add(s);
			});
			string html = host.Get();
			Assert.Contains("scrollbar-face-color: #FF0000;", html);
			Assert.Contains("scrollbar-track-color: #010203;", html);
			Assert.DoesNotContain("scrollbar-arrow-color", html);
		}

		[Fact]
		public void ScrollBarPersistenceRestoresThePostedPosition()
		{
			PageHost host = new PageHost((page, form) => { ScrollBarPersistence s = new ScrollBarPersistence(); s.ID = "sp"; form.Controls.Add(s); });
			// The hidden field is named from the id plus "ST".
			Assert.Contains("name=\"spST\"", host.Get());
			// The posted value is "top|left": "120|30" gives scrollTop 120 and scrollTo(30, 120),
			// with the left value first.
			host.Post(new NameValueCollection { { "spST", "120|30" } });
			// browsers with pageYOffset (standards mode too) restore through scrollTo
			Assert.Matches("if \\(window.pageYOffset == undefined\\) \\{\\s+document.body.scrollTop = 120;", host.Html);
			Assert.Contains("window.scrollTo(30, 120);", host.Html);
			// With an unreadable top value "x", the output still carries 120 from the previous
			// postback.
			host.Post(new NameValueCollection { { "spST", "x|30" } });
			Assert.Contains("window.scrollTo(30, 120);", host.Html);
		}
	}
}
