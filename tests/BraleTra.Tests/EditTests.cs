/*
 * Renders the edit controls on PageHost pages and checks both the client script they write and the
 * values they read from posted fields. Box is a Panel marked INamingContainer, so a control that
 * Boxed places in it gets a "box"-prefixed client id and posted name. Several tests use this to
 * check that script names and field lookups follow that prefix. Posted field names are chosen to
 * match what each control renders, such as the id, the id plus "DE", or the id plus "textarea".
 */
using System.Collections.Specialized;
using System.Web.UI;
using System.Web.UI.WebControls;
using Xunit;

namespace BraleTra.Tests
{
	public class EditTests
	{
		class Box : Panel, INamingContainer { }

		static Box Boxed(System.Web.UI.HtmlControls.HtmlForm form, Control c)
		{
			Box box = new Box(); box.ID = "box";
			form.Controls.Add(box);
			box.Controls.Add(c);
			return box;
		}

		[Theory]
		[InlineData(EType.String, 0)]
		[InlineData(EType.Numeric, 1)]
		[InlineData(EType.Float, 2)]
		[InlineData(EType.UpperCase, 3)]
		[InlineData(EType.MixedCase, 4)]
		[InlineData(EType.LowerCase, 5)]
		[InlineData(EType.Hex, 6)]
		public void AdvEditPassesTheETypeCodeToItsKeyFilter(EType type, int code)
		{
			// Each EType reaches AEKeyPress as its numeric code, from 0 for String to 6 for Hex.
			PageHost host = new PageHost((page, form) => { AdvEdit e = new AdvEdit(); e.ID = "ed"; e.EditType = type; form.Controls.Add(e); });
			Assert.Contains("AEKeyPress(this," + code + ",event", host.Get());
		}

		[Fact]
		public void AdvEditReadsAPostedHintAsEmptyAndShowsTheHintAgain()
		{
			AdvEdit edit = null;
			PageHost host = new PageHost((page, form) => { edit = new AdvEdit(); edit.ID = "ed"; edit.HintText = "Your name"; form.Controls.Add(edit); });
			host.Get();
			// Posting the hint text itself reads back as an empty Text, and the hint handler is
			// rendered again.
			string html = host.Post(new NameValueCollection { { "ed", "Your name" } });
			Assert.Equal("", edit.Text);
			Assert.Contains("OnFocus=\"AEHT(this,false,&#39;Your name&#39;", html);
		}

		[Fact]
		public void EmailEditInAContainerChecksOnBlurAndTakesItsPostedText()
		{
			EmailEdit edit = null;
			PageHost host = new PageHost((page, form) => { edit = new EmailEdit(); edit.ID = "em"; Boxed(form, edit); });
			string html = host.Get();
			// The check function's name is built from the posted name "box$em" plus CheckEmail,
			// and the field posts under that same name.
			Assert.Contains("function box$emCheckEmail(field, msg)", html);
			Assert.Contains("box$emCheckEmail(this,", html);
			host.Post(new NameValueCollection { { "box$em", "a@b.com" } });
			Assert.Equal("a@b.com", edit.Text);
		}

		[Fact]
		public void AdvLUEditKeepsAddedLookupItemsOverAPostback()
		{
			AdvLUEdit edit = null;
			PageHost host = new PageHost((page, form) =>
			{
				edit = new AdvLUEdit(); edit.ID = "lu"; form.Controls.Add(edit);
				// Lookups are added only on the first request. After the post, both come back
				// through view state and render as OPTION elements.
				page.Load += (s, e) => { if (!page.IsPostBack) { edit.AddLookup("Apple"); edit.AddLookup("Banana"); } };
			});
			// The autocomplete call looks up a companion element whose id is the control id plus
			// "_ID".
			Assert.Contains("luautoComplete(this, document.getElementById(&#39;lu_ID&#39;),event)", host.Get());
			string html = host.Post(new NameValueCollection { { "lu", "Apple" } });
			Assert.Equal("Apple", edit.Text);
			Assert.Equal(2, edit.LookupItems.Count);
			Assert.Contains("<OPTION VALUE=\"Banana\">", html);
		}

		[Fact]
		public void AdvSpinEditInAContainerStepsTheInnerEditAndTakesItsPostedValue()
		{
			AdvSpinEdit spin = null;
			PageHost host = new PageHost((page, form) => { spin = new AdvSpinEdit(); spin.ID = "sp"; spin.Max = 5; Boxed(form, spin); });
			string html = host.Get();
			// the buttons call box$spClickProc('box$sp',..), which looks up the inner edit by that id
			Assert.Contains("name=\"box$sp\" id=\"box$sp\"", html);
			Assert.Contains("<BUTTON type=\"button\" id=\"box$spupbtnIE\" tabindex=\"-1\" onClick=\"box$spClickProc('box$sp',1);", html);
			Assert.Contains("function box$spClickProc(editctrl,ctrl)", html);
			// The value posted under box$sp, which is the name and id of the inner edit, becomes
			// the spin edit's Text.
			host.Post(new NameValueCollection { { "box$sp", "3" } });
			Assert.Equal("3", spin.Text);
		}

		[Fact]
		public void PersistentEditInAContainerSavesOnItsOneBlurAndLoadsByItsId()
		{
			PersistentEdit edit = null;
			PageHost host = new PageHost((page, form) => { edit = new PersistentEdit(); edit.ID = "pe"; edit.HintText = "hint"; Boxed(form, edit); });
			string html = host.Get();
			// The element id uses an underscore (box_pe), while the posted name below is box$pe.
			Assert.Contains("id=\"box_pe\"", html);
			Assert.Contains("<script>LoadPersistent('box_pe');</script>", html);
			// Exactly one OnBlur attribute is allowed, so saving and restoring the hint share it.
			Assert.Single(System.Text.RegularExpressions.Regex.Matches(html, "OnBlur="));
			// the save runs before the hint comes back
			Assert.Matches("OnBlur=\"SavePersistent\\('box_pe',this.value\\);[^\"]*AEHT\\(this,true", html);
			Assert.Contains("s=persistRemoveBlanks(s)", html);
			// no saved cookie leaves the server's text (or hint) in place
			Assert.Contains("s = insertBlanks(s);\n  if (s != \"\")\n  document.getElementById(CompName).value = decodeURIComponent(s)", html.Replace("\r\n", "\n"));
			host.Post(new NameValueCollection { { "box$pe", "kept" } });
			Assert.Equal("kept", edit.Text);
		}

		[Fact]
		public void CCNumEditChecksTheCardTypesKeptOverAPostbackAndTakesItsNumber()
		{
			CCNumEdit edit = null;
			PageHost host = new PageHost((page, form) =>
			{
				edit = new CCNumEdit(); edit.ID = "cc"; form.Controls.Add(edit);
				// VISA is turned off only on the first request. After the post, the check for a
				// leading 4 is ANDed with (1<0), which is always false, while the 34/37 check
				// keeps (1>0). This shows the flags came back from view state.
				page.Load += (s, e) => { if (!page.IsPostBack) edit.CreditCardTypes.ccVISA = false; };
			});
			Assert.Contains("OnKeyPress=\"return ccKeyPress(this,event);\"", host.Get());
			string html = host.Post(new NameValueCollection { { "cc", "4111111111111111" } });
			Assert.Equal("4111111111111111", edit.Text);
			Assert.Contains("(strField.search(/^(4)/) != -1) && (1<0)", html);
			Assert.Contains("(strField.search(/^(34|37)/) != -1) && (1>0)", html);
			// The Luhn check reads the number without the blanks that typing may put in it.
			Assert.Contains("ValidateCardNumber(field)\n{\ntry {\nstrField = removeBlanks(field.value);", html.Replace("\r", ""));
		}

		[Fact]
		public void AdvDateEditAdvancesOnReturnAndTakesItsPostedDate()
		{
			AdvDateEdit edit = null;
			// With AdvanceOnReturn, three inputs carry the DEKeyReturn handler. With ShowDate
			// false, HasDate starts out false.
			PageHost host = new PageHost((page, form) => { edit = new AdvDateEdit(); edit.ID = "de"; edit.AdvanceOnReturn = true; edit.ShowDate = false; form.Controls.Add(edit); });
			string html = host.Get();
			Assert.False(edit.HasDate);
			Assert.Equal(3, System.Text.RegularExpressions.Regex.Matches(html, "onKeyDown=\"return DEKeyReturn\\(deObj,this\\);\"").Count);
			Assert.Contains("this.advanceonreturn = true;", html);
			// The date posts in one field, the id plus "DE", as day|month|year. "05|03|2024"
			// becomes 5 March 2024 and is written back without leading zeros as "5|3|2024".
			host.Post(new NameValueCollection { { "deDE", "05|03|2024" } });
			Assert.Equal(new System.DateTime(2024, 3, 5), edit.Date);
			Assert.True(edit.HasDate);
			Assert.Equal("5|3|2024", host.Field("deDE"));
		}

		[Theory]
		[InlineData("|3|2024", -1, 3, 2024, false)]
		[InlineData("40|3|2024", -1, 3, 2024, false)]
		[InlineData("31|13|0", 31, -1, 0, false)]
		[InlineData("31|02|2024", 31, 2, 2024, false)]
		[InlineData("", 1, 2, 2000, true)]
		[InlineData("5|3|0", 5, 3, 0, false)]
		[InlineData("10|07|0", 10, 7, 2000, true, false)]
		public void AdvDateEditReadsDayMonthYearFromItsDEField(string posted, int day, int month, int year, bool hasDate, bool showYear = true)
		{
			AdvDateEdit edit = null;
			PageHost host = new PageHost((page, form) =>
			{
				edit = new AdvDateEdit(); edit.ID = "de"; edit.ShowYear = showYear; form.Controls.Add(edit);
				page.Load += (s, e) => { if (!page.IsPostBack) edit.Date = new System.DateTime(2000, 2, 1); };
			});
			host.Get();
			host.Post(new NameValueCollection { { "deDE", posted } });
			Assert.Equal(new[] { day, month, year }, new[] { edit.Day, edit.Month, edit.Year });
			Assert.Equal(hasDate, edit.HasDate);
		}

		[Fact]
		public void TextAreaLimiterCountsAndTakesItsPostedTextEvenWhenEmptied()
		{
			TextAreaLimiter limiter = null;
			// CharacterLimit 10 is the counter's second argument, both in the keydown handler and
			// in the first call on the textarea.
			PageHost host = new PageHost((page, form) => { limiter = new TextAreaLimiter(); limiter.ID = "tl"; limiter.CharacterLimit = 10; form.Controls.Add(limiter); });
			string html = host.Get();
			Assert.Contains("onKeyDown='tltextCounter(this,10);'", html);
			Assert.Contains("tltextCounter(document.getElementById(\"tltextarea\"),10)", html);
			// The textarea posts under the id plus "textarea", and its text is rendered again
			// inside the element.
			html = host.Post(new NameValueCollection { { "tltextarea", "some text" } });
			Assert.Equal("some text", limiter.Text);
			Assert.Contains(">some text</textarea>", html);
			// An empty posted value clears Text instead of keeping "some text".
			host.Post(new NameValueCollection { { "tltextarea", "" } });
			Assert.Equal("", limiter.Text);
		}
	}
}
