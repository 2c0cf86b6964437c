using System;
using System.Collections.Specialized;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;

namespace BraleTra.Tests
{
	/// <summary>
	/// Runs a page through ASP.NET's lifecycle in the test process: a GET, then postbacks that
	/// send the first response's view state back with the fields a browser would post.
	/// </summary>
	public class TestPage : Page
	{
		private readonly Action<TestPage, HtmlForm> build;
		public HtmlForm Form1;

		public TestPage(Action<TestPage, HtmlForm> build) { this.build = build; }

		protected override void OnInit(EventArgs e)
		{
			Form1 = new HtmlForm();
			Form1.ID = "form1";
			Controls.Add(Form1);
			build(this, Form1);
			base.OnInit(e);
		}
	}

	public class PageHost
	{
		static readonly object setup = new object();
		static bool ready;

		public string Html;
		public HttpContext Context;
		readonly Action<TestPage, HtmlForm> build;
		HttpCookieCollection cookies = new HttpCookieCollection();
		/// <summary>Another host's session makes a second page of the same visit; Path names the page.</summary>
		public SessionStateItemCollection Session = new SessionStateItemCollection();
		public string Path = "Default.aspx";
		public TestPage Page;

		public PageHost(Action<TestPage, HtmlForm> build)
		{
			this.build = build;
			lock (setup)
			{
				if (ready) return;
				string dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "braletra-tests") + "/";
				Directory.CreateDirectory(dir);
				AppDomain d = AppDomain.CurrentDomain;
				d.SetData(".appDomain", "*");
				d.SetData(".appPath", dir);
				d.SetData(".appVPath", "/");
				d.SetData(".appId", "braletra");
				d.SetData(".domainId", "braletra");
				d.SetData(".hostingVirtualPath", "/");
				d.SetData(".hostingInstallDir", System.IO.Path.GetDirectoryName(typeof(object).Assembly.Location));
				ready = true;
			}
		}

		/// <summary>The first request.</summary>
		public string Get() { return Run(""); }

		/// <summary>A postback: the view state of the last response and the given fields.</summary>
		public string Post(NameValueCollection fields, string target = "", string argument = "")
		{
			NameValueCollection all = new NameValueCollection();
			all["__VIEWSTATE"] = Field("__VIEWSTATE");
			all["__EVENTTARGET"] = target;
			all["__EVENTARGUMENT"] = argument;
			all.Add(fields);
			string q = "";
			foreach (string k in all.AllKeys)
				q += (q == "" ? "" : "&") + HttpUtility.UrlEncode(k) + "=" + HttpUtility.UrlEncode(all[k] ?? "");
			return Run(q);
		}

		/// <summary>The value of a hidden or text input in the last response.</summary>
		public string Field(string name)
		{
			Match m = Regex.Match(Html, "<input[^>]*name=\"" + Regex.Escape(name) + "\"[^>]*>", RegexOptions.IgnoreCase);
			if (!m.Success) return null;
			Match v = Regex.Match(m.Value, "value=\"([^\"]*)\"", RegexOptions.IgnoreCase);
			return v.Success ? HttpUtility.HtmlDecode(v.Groups[1].Value) : "";
		}

		string Run(string query)
		{
			StringWriter writer = new StringWriter();
			HttpRequest request = new HttpRequest(Path, "http://localhost/" + Path, query);
			foreach (string k in cookies.AllKeys) request.Cookies.Add(cookies[k]);
			HttpResponse response = new HttpResponse(writer);
			Context = new HttpContext(request, response);
			HttpContext.Current = Context;
			SessionStateUtility.AddHttpSessionStateToContext(Context, new HttpSessionStateContainer("test", Session,
				new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
			Page = new TestPage(build);
			Page.ProcessRequest(Context);
			Html = writer.ToString();
			foreach (string k in response.Cookies.AllKeys) cookies.Set(response.Cookies[k]);
			return Html;
		}
	}
}
