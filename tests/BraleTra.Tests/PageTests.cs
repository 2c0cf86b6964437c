/*
 * Checks that an AdvEdit added through the page-building callback renders "ed" as its field name
 * and takes the text posted under that name.
 */
using System.Collections.Specialized;
using Xunit;

namespace BraleTra.Tests
{
	public class PageTests
	{
		[Fact]
		public void AdvEditRendersAndTakesItsPostedText()
		{
			// The lambda captures this variable so the later assertion can read the control that
			// the callback created.
			AdvEdit edit = null;
			PageHost host = new PageHost((page, form) => { edit = new AdvEdit(); edit.ID = "ed"; form.Controls.Add(edit); });
			string html = host.Get();
			Assert.Contains("name=\"ed\"", html);
			host.Post(new NameValueCollection { { "ed", "typed" } });
			Assert.Equal("typed", edit.Text);
		}
	}
}
