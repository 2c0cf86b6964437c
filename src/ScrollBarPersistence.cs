/*
 * Keeps the browser's scroll position across postbacks. Script refreshes the rendered hidden input
 * every 500 ms with "top|left". On postback, LoadPostData checks that text and stores both parts
 * in ViewState, and the next render writes them into a startPolling function that scrolls the page
 * back before polling resumes. OnPreRender must register the control for postback data and queue
 * the startPolling call, since without those neither step would run.
 */
using System;
using System.Drawing;
using System.Collections.Specialized;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace BraleTra
{
	[ToolboxData("<{0}:ScrollBarPersistence runat=server></{0}:ScrollBarPersistence>")
	]
	public class ScrollBarPersistence : System.Web.UI.WebControls.WebControl, IPostBackDataHandler
	{

		public ScrollBarPersistence()
		{
			this.ViewState["ScrollTop"] = 0;
			this.ViewState["ScrollLeft"] = 0;
		}

		/// <summary>
		/// LoadPostData always returns true, so this runs on each postback, but no change event is
		/// raised.
		/// </summary>
		void IPostBackDataHandler.RaisePostDataChangedEvent()
		{
		}

		/// <summary>
		/// A posted value of "120|35" stores "120" as ScrollTop and "35" as ScrollLeft. A missing
		/// field, a value without '|', or a part that is not an invariant-culture number leaves the
		/// previous values, initially 0, in place.
		/// </summary>
		bool IPostBackDataHandler.LoadPostData(string postDataKey, NameValueCollection values)
		{
			string st = values[this.UniqueID + "ST"];
			if (st != null && st.Length > 0) 
			{
				string[] scrollpos;
				scrollpos = st.Split(Convert.ToChar("|"));
				double pos;
				if (scrollpos.Length > 1
					&& double.TryParse(scrollpos[0], NumberStyles.Float, CultureInfo.InvariantCulture, out pos)
					&& double.TryParse(scrollpos[1], NumberStyles.Float, CultureInfo.InvariantCulture, out pos))
				{
					// The raw text is stored, not the parsed number; pos only serves to check that
					// both parts parse, and parts after the second are ignored.
					this.ViewState["ScrollTop"] = scrollpos[0];
					this.ViewState["ScrollLeft"] = scrollpos[1];
				}
			}
			return (true);
		}
        

		protected override void Render(HtmlTextWriter output) 
		{
			if (this.Site != null && this.Site.DesignMode) 
			{
				// Since this is at design time, the control
				// may not have any contents. If so, we write
				// some design-time contents to indicate that
				// state.
				output.AddStyleAttribute(HtmlTextWriterStyle.FontFamily, "Verdana");
				output.AddStyleAttribute(HtmlTextWriterStyle.FontSize, "10");
			}
			RenderBeginTag(output);
			this.RenderContents(output);
			RenderEndTag(output);
		}

		protected override void RenderContents(HtmlTextWriter writer) 
		{
			if (this.Site != null) 
			{
				if (this.Site.DesignMode) 
				{
					writer.Write("[ScrollBarPersistence]");
					return;
				}
			} 
			else 
			{
				// we should provide a hidden field to store the 
				//  scrollbar position

				writer.Write("<input type=\"hidden\" style=\"width:100%\" value=\"\" name=\"" + this.UniqueID + "ST\" id=\"" + this.UniqueID + "ST\">");

				writer.WriteLine("<script language=\"javascript\">");
				writer.WriteLine("<!--");
				writer.WriteLine("function " + this.ID + "startPolling(){");
				writer.WriteLine(" if (window.pageYOffset == undefined) {");
				// When pageYOffset is undefined the page is scrolled through document.body;
				// otherwise window.scrollTo is used, which takes left before top.
				writer.WriteLine("  document.body.scrollTop = " + this.ViewState["ScrollTop"].ToString() + ";");
				writer.WriteLine("  document.body.scrollLeft = " + this.ViewState["ScrollLeft"].ToString() + ";");
				writer.WriteLine(" } else {");
				writer.WriteLine("  window.scrollTo(" + this.ViewState["ScrollLeft"].ToString() + ", " + this.ViewState["ScrollTop"].ToString() + ");");
				writer.WriteLine(" }");
				writer.WriteLine("  setInterval(\"" + this.ID + "ScrollPos()\",500)");
				writer.WriteLine(" }");
				writer.WriteLine("");
				// Function names use ID, while the field is found by UniqueID+"ST", the same name
				// LoadPostData reads.
				writer.WriteLine("function " + this.ID + "ScrollPos() {");
				writer.WriteLine(" if (window.pageYOffset == undefined) {");
				writer.WriteLine("	document.getElementById(\"" + this.UniqueID + "ST\").value = document.body.scrollTop;");
				writer.WriteLine("	document.getElementById(\"" + this.UniqueID + "ST\").value += '|' + document.body.scrollLeft;");
				writer.WriteLine("} else {");
				writer.WriteLine("	document.getElementById(\"" + this.UniqueID + "ST\").value = window.pageYOffset;");
				writer.WriteLine("	document.getElementById(\"" + this.UniqueID + "ST\").value += '|' + window.pageXOffset; ");
				writer.WriteLine(" }");
				writer.WriteLine("}");
				writer.WriteLine("-->");
				writer.WriteLine("</script>");
			}
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);

			// The hidden field's name is not the control's UniqueID, so this registration is what
			// makes the page call LoadPostData.
			this.Page.RegisterRequiresPostBack(this);			
			this.Page.RegisterStartupScript(this.ID,
				"<script language=\"JavaScript\">" + this.ID + "startPolling();</script>");
		}


	}
}
