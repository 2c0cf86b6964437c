/*
 * Drives ColorPicker, AutoFormFill and HtmlEdit through a PageHost, first with a get and then with
 * posts, and checks the HTML and script they write and the state they keep. The setup delegate
 * runs again for each request. Starting values are set only when IsPostBack is false, so anything
 * that holds after a post must come from the control's own kept state or from the posted
 * id-plus-"HT" field.
 */
using System.Collections.Specialized;
using System.Drawing;
using System.Web.UI.WebControls;
using Xunit;

namespace BraleTra.Tests
{
	public class ColorFormHtmlTests
	{
		[Fact]
		public void ColorPickerPickRaisesColorChangedAndKeepsItsPalette()
		{
			ColorPicker cp = null;
			ColorPickerEventArgs picked = null;
			PageHost host = new PageHost((page, form) =>
			{
				cp = new ColorPicker(); cp.ID = "cp";
				// Color4 is set only on the first request, and it appears as index 3 in the script
				// call. Its colour is written as HTML hex: 10, 20 and 30 give #0A141E.
				if (!page.IsPostBack) cp.Colors.Color4 = Color.FromArgb(10, 20, 30);
				cp.OnColorChanged += (s, e) => picked = e;
				form.Controls.Add(cp);
			});
			Assert.Contains("cpColorChange('#0A141E',3)", host.Get());
			// The post carries "3" in cpHT, with "cp" and "3" as its last two arguments.
			// ColorChanged must then report cell 3 and the colour from the first request, the
			// picker's Color must take that colour, and the palette must render unchanged.
			string html = host.Post(new NameValueCollection { { "cpHT", "3" } }, "cp", "3");
			Assert.Equal(3, picked.Index);
			Assert.Equal(Color.FromArgb(10, 20, 30).ToArgb(), picked.Color.ToArgb());
			Assert.Equal(Color.FromArgb(10, 20, 30).ToArgb(), cp.Color.ToArgb());
			Assert.Contains("cpColorChange('#0A141E',3)", html);
		}

		/// <summary>
		/// The box joins the form before the filler, and the two are linked only by the ControlItem
		/// holding the box's id.
		/// </summary>
		static AutoFormFill AddAutoFormFill(System.Web.UI.Control form, string id, string box)
		{
			TextBox tb = new TextBox(); tb.ID = box;
			form.Controls.Add(tb);
			AutoFormFill aff = new AutoFormFill(); aff.ID = id;
			ControlItem item = new ControlItem(); item.Control = box;
			aff.FormControls.Add(item);
			form.Controls.Add(aff);
			return aff;
		}

		[Fact]
		public void AutoFormFillOffersPresetsAndValuesPostedBefore()
		{
			// The preset "#Anna" reaches the script array as 'Anna', without its leading '#'.
			PageHost host = new PageHost((page, form) => AddAutoFormFill(form, "aff", "tb").PresetValues = "#Anna");
			Assert.Contains("affarValues[affarValues.length] = 'Anna';", host.Get());
			string html = host.Post(new NameValueCollection { { "affHT", "Carl~" } });
			Assert.Contains("affarValues[affarValues.length] = 'Anna';", html);
			Assert.Contains("affarValues[affarValues.length] = 'Carl~';", html);
			// Closing the dropdown gives every form back its own submit handler.
			Assert.Contains("document.forms[i].onsubmit = arSub[i];\n    }\n    arSub = new Array();", html);
		}

		[Fact]
		public void AutoFormFillStoresNothingForABlankPost()
		{
			PageHost host = new PageHost((page, form) => AddAutoFormFill(form, "aff", "tb"));
			host.Get();
			// A post of only "~" counts as blank. The next post must still store "Carl~" and write
			// it whole.
			host.Post(new NameValueCollection { { "affHT", "~" } });
			Assert.Contains("affarValues[affarValues.length] = 'Carl~';", host.Post(new NameValueCollection { { "affHT", "Carl~" } }));
		}

		[Fact]
		public void AutoFormFillInCookieModeGivesEachInstanceItsOwnLoadAndSave()
		{
			PageHost host = new PageHost((page, form) =>
			{
				AddAutoFormFill(form, "aff1", "tb1").PersistMode = AutoFormFill.PersistModes.Cookies;
				AddAutoFormFill(form, "aff2", "tb2").PersistMode = AutoFormFill.PersistModes.Cookies;
				// the same id in two naming containers, as in a user control placed twice
				foreach (string uc in new[] { "u1", "u2" })
				{
					// Each UserControl is a naming container, so both inner fillers with id "aff"
					// get their own client ids, u1_aff and u2_aff. Their load calls, asserted
					// below, carry those prefixes.
					System.Web.UI.UserControl c = new System.Web.UI.UserControl(); c.ID = uc; form.Controls.Add(c);
					AddAutoFormFill(c, "aff", "tb").PersistMode = AutoFormFill.PersistModes.Cookies;
				}
			});
			string html = host.Get();
			Assert.Contains("function aff1LoadPersistent(", html);
			Assert.Contains("function aff1SavePersistent(", html);
			Assert.Contains("function aff2LoadPersistent(", html);
			Assert.Contains("function aff2SavePersistent(", html);
			Assert.Contains("u1_affLoadPersistent('u1_affdd');", html);
			Assert.Contains("u2_affLoadPersistent('u2_affdd');", html);
		}

		[Fact]
		public void HtmlEditShowsLinesInItsTemplateAndTakesThePostedHtml()
		{
			HtmlEdit ed = null;
			PageHost host = new PageHost((page, form) =>
			{
				ed = new HtmlEdit(); ed.ID = "ed";
				form.Controls.Add(ed);
				// Lines are filled only on the first request, so on the postback Lines[0] can come
				// only from the posted edHT text.
				if (!page.IsPostBack) ed.Lines.Add("Hello <b>world</b>");
			});
			string html = host.Get();
			Assert.Contains("function edInitialize()", html);
			Assert.Contains("document.getElementById(\"edmyid\").value =", html);
			Assert.DoesNotContain("<#", html);
			Assert.Contains(">Hello &lt;b&gt;world&lt;/b&gt;</textarea>", html);
			host.Post(new NameValueCollection { { "edHT", "new text" } });
			Assert.Equal("new text", ed.Lines[0].Text);

			// A width in percent gives its own number.
			html = new PageHost((page, form) => { HtmlEdit pct = new HtmlEdit(); pct.ID = "ed"; pct.Width = Unit.Percentage(100); form.Controls.Add(pct); }).Get();
			// A width of Unit.Percentage(100) is written as the bare number 100, without a percent
			// sign.
			Assert.Contains("cellpadding=\"0\" width=\"100\" border", html);
		}

		[Fact]
		public void HtmlEditKeepsBackgroundColorAndEditorEditableOverAPostback()
		{
			PageHost host = new PageHost((page, form) =>
			{
				HtmlEdit ed = new HtmlEdit(); ed.ID = "ed";
				if (!page.IsPostBack) { ed.BackgroundColor = Color.Red; ed.EditorEditable = false; }
				form.Controls.Add(ed);
			});
			host.Get();
			string html = host.Post(new NameValueCollection { { "edHT", "x" } });
			Assert.Contains("bgcolor=\"Red\"", html);
			Assert.Contains("designMode = 'Off'", html);
		}
	}
}
