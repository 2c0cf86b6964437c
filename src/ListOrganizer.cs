/*
 * A WebForms control that lets the user reorder the items of a sibling ListBox in the browser with
 * up and down buttons, then rebuilds the server-side ListBox in that order on postback. During
 * prerender it looks up the client ids of the buttons and the list. It registers a script block
 * holding the move and serialize functions and a hidden input, plus a startup script that wires
 * the buttons' onclick handlers. It also registers itself so LoadPostData runs on postback.
 * LoadPostData parses the hidden input's "value^text|" string and replaces the ListBox items with
 * it.
 */
using System;
using System.Web;
using System.Web.UI;
using System.ComponentModel;
using System.Web.UI.WebControls;
using System.Collections.Specialized;

namespace BraleTra
{
	[DefaultProperty("Text"), ToolboxData("<{0}:ListOrganizer runat=server></{0}:ListOrganizer>")]
	public class ListOrganizer : System.Web.UI.WebControls.WebControl, IPostBackDataHandler
	{
		/// <summary>
		/// Seeding ViewState with empty strings makes the getters return "" instead of null, which
		/// the != "" and == "" checks in OnPreRender and LoadPostData depend on.
		/// </summary>
		public ListOrganizer()
		{
			ViewState["FButtonUp"]   = "";
			ViewState["FButtonDown"] = "";
			ViewState["FList"]       = "";

			Width  = 30;
			Height = 30;
		}
		//button up
		[
		Description("Button used to move the selected item one row up."),
		Category("Behavior"),
		Editor(typeof(BraleTra.ListButtonLinkEditor), typeof(System.Drawing.Design.UITypeEditor)),
		Browsable(true)
		]
		public string ButtonUp
		{
			// In OnPreRender a non-empty value is passed to BRIRENEXUtil.ButtonId, and the result
			// is the element whose onclick gets the move-up handler; an empty value wires no
			// button.
			get{return (string)ViewState["FButtonUp"];}
			set{ViewState["FButtonUp"] = value;}
		}
		//button down
		[
		Description("Button used to move the selected item one row down."),
		Category("Behavior"),
		Editor(typeof(BraleTra.ListButtonLinkEditor), typeof(System.Drawing.Design.UITypeEditor)),
		Browsable(true)
		]
		public string ButtonDown
		{
			// Handled like ButtonUp, but wires the move-down handler.
			get{return (string)ViewState["FButtonDown"];}
			set{ViewState["FButtonDown"] = value;}
		}

		//control list
		[
		Description("Set listbox."),
		Category("Behavior"),
		Editor(typeof(BraleTra.ListLinkEditor), typeof(System.Drawing.Design.UITypeEditor)),
		Browsable(true)
		]
		public string List
		{
			// Must equal the target ListBox's ID; its ClientID is the client element id in the
			// script.
			get{return (string)ViewState["FList"];}
			set{ViewState["FList"] = value;}
		}

		#region IPostBackDataHandler Members
		/// <summary>
		/// Left empty, so a reordered list raises no change event; LoadPostData's return value has
		/// no effect beyond this call.
		/// </summary>
		void IPostBackDataHandler.RaisePostDataChangedEvent()
		{
		}

		/// <summary>
		/// Runs on every postback because OnPreRender calls RegisterRequiresPostBack, even though
		/// no form field is posted under this control's own UniqueID.
		/// </summary>
		bool IPostBackDataHandler.LoadPostData(string postDataKey, System.Collections.Specialized.NameValueCollection values)
		{
			// The key matches the name attribute of the hidden input emitted in OnPreRender's
			// script block.
			string s = values[UniqueID + "HT"];

			// A list emptied on the client serializes to "", which has no '^', so the server list
			// keeps its previous items.
			if (s.Length == 0 || s.IndexOf('^') < 0)
				return false;

			if (List == "")
				return false;

			// For options (a,"Apple") and (b,"Bee") the client sends "a^Apple|b^Bee|", which
			// splits to ["a^Apple","b^Bee",""].
			string[] item  = s.Split ('|');
			ListBox ctr    = new ListBox ();

			//find list control
			foreach (Control c in Parent.Controls)
			{
				// The exact runtime type name is compared, so only a plain ListBox matches and
				// subclasses are skipped; only Parent.Controls is searched, not nested containers.
				if (c.GetType().ToString() == "System.Web.UI.WebControls.ListBox")
				{
					if (c.ID == List)
					{
						ctr = (ListBox) c;
						break;
					}
				}
			}
			if (ctr != null)
			{
				//save positions
				ctr.Items.Clear ();
				// Stopping at Length-1 skips the empty piece after the trailing '|'; the items are
				// added back in the posted order.
				for (int i = 0; i < item.Length-1; i++)
				{
					string[] f  = item[i].Split ('^');
					// Pairs with both parts empty are dropped. A missing value falls back to the
					// text and a missing text falls back to the value, so "^Bee" becomes value
					// "Bee", text "Bee".
					if (f[0].Length>0 || f[1].Length>0)
					{
						ListItem li = new ListItem ();
						if (f[0].Length>0) li.Value = f[0];
						else li.Value = f[1];
						if (f[1].Length>0) li.Text = f[1];
						else li.Text = f[0];
						ctr.Items.Add (li);
					}
				}
			}

			// Reports success whenever the guards pass, even if no ListBox with that ID was found
			// among the siblings.
			return true;
		}
		#endregion

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			
			String mbuttonUp   = "";
			String mbuttonDown = "";
			String mlist       = "";

			if (ButtonUp != "")
			{
				mbuttonUp   = BRIRENEXUtil.ButtonId(this, ButtonUp);
			}
			if (ButtonDown != "")
			{
				mbuttonDown = BRIRENEXUtil.ButtonId(this, ButtonDown);
			}
			// Gets the ClientID of the sibling ListBox whose ID equals List; if none matches,
			// mlist stays "" and no button wiring is emitted.
			foreach (Control c in Parent.Controls)
			{
				if (c.GetType().ToString() == "System.Web.UI.WebControls.ListBox")
				{
					if (c.ID == List)
					{
						mlist = c.ClientID;
					}
					if (mlist != "")
						break;
				}
			}

			//add scripts recognized by the entire form
			if (!Page.IsClientScriptBlockRegistered(this.UniqueID + "scriptListOrganizer"))
			{
				// Move functions swap the value and text of the selected option with its neighbour
				// instead of moving option elements, then shift the selection and re-serialize.
				// Every function name is prefixed with UniqueID, so several organizers can share
				// one page.
				string script = "";
				script = "<input type=\"hidden\" value=\"\" name=\""+this.UniqueID+"HT\" + id=\""+this.UniqueID+"HiddenField\">\n" +
						 "<script>\n" +
						 "function "+this.UniqueID+"MoveUp()\n \n" +
						 "{\n" +
						 "	if (document.getElementById(\""+mlist+"\").selectedIndex > 0)\n" +
                         "	{\n" +
						 "		var mysel = document.getElementById(\""+mlist+"\").options[document.getElementById(\""+mlist+"\").selectedIndex].value;\n" +
						 "		var mytext = document.getElementById(\""+mlist+"\").options[document.getElementById(\""+mlist+"\").selectedIndex].text;\n" +
						 "		var myindex = document.getElementById(\""+mlist+"\").selectedIndex;\n\n"+
						 "		var myselup = document.getElementById(\""+mlist+"\").options[document.getElementById(\""+mlist+"\").selectedIndex-1].value;\n" +
						 "		var mytextup = document.getElementById(\""+mlist+"\").options[document.getElementById(\""+mlist+"\").selectedIndex-1].text;\n" +
						 "		var myindexup = document.getElementById(\""+mlist+"\").selectedIndex-1;\n\n" +
						 "		document.getElementById(\""+mlist+"\").options[document.getElementById(\""+mlist+"\").selectedIndex].value = myselup;\n" +
						 "		document.getElementById(\""+mlist+"\").options[document.getElementById(\""+mlist+"\").selectedIndex].text = mytextup;\n\n" +

						 "		document.getElementById(\""+mlist+"\").options[document.getElementById(\""+mlist+"\").selectedIndex-1].value = mysel;\n" +
						 "		document.getElementById(\""+mlist+"\").options[document.getElementById(\""+mlist+"\").selectedIndex-1].text = mytext;\n\n"+

						 "		document.getElementById(\""+mlist+"\").selectedIndex = document.getElementById(\""+mlist+"\").selectedIndex-1;\n\n" +
                         "      "+this.UniqueID+"setPostBack(); \n" +
						 "	}\n"+
						 "}\n\n"+
                         "    function "+this.UniqueID+"MoveDown()\n" +
                         " 	{\n"+
						 "	  if ((document.getElementById(\""+mlist+"\").selectedIndex >= 0) && (document.getElementById(\""+mlist+"\").selectedIndex < document.getElementById(\""+mlist+"\").options.length-1) )\n" +
						 "	  {\n\n"+
						 "		var mysel = document.getElementById(\""+mlist+"\").options[document.getElementById(\""+mlist+"\").selectedIndex].value;\n" +
						 "		var mytext = document.getElementById(\""+mlist+"\").options[document.getElementById(\""+mlist+"\").selectedIndex].text;\n" +
						 "		var myindex = document.getElementById(\""+mlist+"\").selectedIndex;\n\n"+

						 "		var myseldn = document.getElementById(\""+mlist+"\").options[document.getElementById(\""+mlist+"\").selectedIndex+1].value;\n" +
						 "		var mytextdn = document.getElementById(\""+mlist+"\").options[document.getElementById(\""+mlist+"\").selectedIndex+1].text;\n" +
						 "		var myindexdn = document.getElementById(\""+mlist+"\").selectedIndex+1;\n\n" +

						 "		document.getElementById(\""+mlist+"\").options[document.getElementById(\""+mlist+"\").selectedIndex].value = myseldn;\n" +
						 "		document.getElementById(\""+mlist+"\").options[document.getElementById(\""+mlist+"\").selectedIndex].text = mytextdn;\n\n" +

						 "		document.getElementById(\""+mlist+"\").options[document.getElementById(\""+mlist+"\").selectedIndex+1].value = mysel;\n" +
						 "		document.getElementById(\""+mlist+"\").options[document.getElementById(\""+mlist+"\").selectedIndex+1].text = mytext;\n\n"+

						 "		document.getElementById(\""+mlist+"\").selectedIndex = document.getElementById(\""+mlist+"\").selectedIndex+1;\n\n" +
						 "      "+this.UniqueID+"setPostBack(); \n" +
						 "	  }\n"+
						 "	}\n" +
						 "    function "+this.UniqueID+"setPostBack()\n"+
						 " 	{\n\n"+
						 "	  document.getElementById(\""+this.UniqueID+"HiddenField\").value = \"\";\n\n" +
						 "	  for(var i = 0; i<document.getElementById(\""+mlist+"\").options.length; i++)\n" +
						 "	  {\n" +
						 "	    document.getElementById(\""+this.UniqueID+"HiddenField\").value += "+
						 "document.getElementById(\""+mlist+"\").options[i].value + \"^\";\n" +
						 "		document.getElementById(\""+this.UniqueID+"HiddenField\").value += "+
						 "document.getElementById(\""+mlist+"\").options[i].text + \"|\";\n" +
						 "	  }\n"+
						 "  }\n"+
						 "</script>";


				// The block is emitted at the top of the form, so the functions exist before the
				// startup script calls them.
				Page.RegisterClientScriptBlock(this.UniqueID + "scriptListOrganizer", script);
			}

			//register the control with the onclick event
			if (mlist != "")
			{
				// Wiring happens only when the ListBox was found, because the handlers need its
				// client id.
				String script = "";
				script = "<script>\n";

				if (mbuttonUp != "")
				{
					// The wrapper returns false so the click cancels the button's default action,
					// such as submitting the form, and only reorders on the client.
					script = script +
						"    function "+this.UniqueID+"fctMoveUp()\n"+
						"    {\n"+
						"        "+this.UniqueID+"MoveUp();\n"+
						"        return false;\n"+
						"    }\n"+
						"    if (document.getElementById('"+mbuttonUp+"') != null)\n"+
						"    {\n"+
						"        document.getElementById('"+mbuttonUp+"').onclick = "+this.UniqueID+"fctMoveUp;\n"+
						"    }\n    else\n    {\n"+
						"        alert(\"Button assigned to ButtonUp doesn't exist\")\n"+
						"    }\n";

				}
				if (mbuttonDown != "")
				{
					script = script +
						"    function "+this.UniqueID+"fctMoveDown()\n"+
						"    {\n        "+this.UniqueID+"MoveDown();\n"+
						"        return false;\n"+
						"    }\n"+
						"    if (document.getElementById('"+mbuttonDown+"') != null)\n    {\n"+
						"        document.getElementById('"+mbuttonDown+"').onclick = "+this.UniqueID+"fctMoveDown;\n"+
						"    }\n"+
						"    else\n"+
						"    {\n"+
						"        alert(\"Button assigned to ButtonDown doesn't exist\")\n"+
						"    }\n";
				}

				// Serializing once at page load fills the hidden input with the current order, so
				// a postback without any clicks still rebuilds the list unchanged.
				script = script +"  " +this.UniqueID+"setPostBack(); \n"+
                    "</script>\n";

				// Startup scripts are emitted at the end of the form, after the button elements
				// exist, so getElementById can find them.
				this.Page.RegisterStartupScript(this.UniqueID+"scriptListOrganizerMoveUp",script);
			}
			this.Page.RegisterRequiresPostBack(this);


		}


		protected override void RenderContents(HtmlTextWriter output)
		{
			// At design time a text label stands in for the empty element that is rendered at run
			// time.
			if(base.Site != null && base.Site.DesignMode)
			{//shown in the designer
				output.Write ("ListOrganizer");
			}
			else
			{//displayed on the client
				base.RenderContents(output);
			}
		}
		protected override void Render(HtmlTextWriter output)
		{
			// These styles apply to the begin tag only in the designer, so the placeholder label
			// is readable.
			if (this.Site != null && this.Site.DesignMode)
			{
				output.AddStyleAttribute(HtmlTextWriterStyle.FontFamily, "Verdana");
				output.AddStyleAttribute(HtmlTextWriterStyle.FontSize, "10");
			}

			RenderBeginTag(output);
			RenderContents(output);
			RenderEndTag(output);
		}

	}
}
