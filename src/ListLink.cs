/*
 * Links two ListBox controls that sit beside this control in the same parent, so items can be
 * moved or copied between them in the browser and the new contents survive a postback. The lists
 * are named by LList and RList, and the buttons are named by the six Button properties. All of
 * these values live in ViewState. OnPreRender finds the lists' ClientIDs and the buttons' IDs,
 * then writes a hidden input and a script block whose functions are all prefixed with UniqueID
 * minus colons. A startup script then attaches the selected buttons' onclick handlers. Each
 * transfer rewrites the hidden input, and on postback LoadPostData reads it to clear and refill
 * both server-side lists.
 */
using System;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Collections.Specialized;
using System.ComponentModel;

namespace BraleTra{
	/// <summary>
	/// ParseChildren(true) makes nested markup be read as properties rather than child controls,
	/// and ToolboxData gives the tag inserted when the control is dropped from the toolbox.
	/// </summary>
	[ParseChildren(true), 
	ToolboxData("<{0}:ListLink runat=server></{0}:ListLink>")]	
	public class ListLink : WebControl, IPostBackDataHandler
	{
		/// <summary>
		/// Declares the Win32 OutputDebugString entry point, which writes a string to an attached
		/// debugger's output.
		/// </summary>
		[System.Runtime.InteropServices.DllImport ("kernel32.dll")]
		public static extern int OutputDebugString (
			string str
			);
		/// <summary>
		/// Every ViewState key is seeded so that the casts in the property getters never meet a
		/// missing entry. An empty string means a button or list is not set, which is the test
		/// OnPreRender and LoadPostData use. The int 30 converts implicitly to a 30-pixel Unit.
		/// </summary>
		public ListLink() {
			ViewState["FButtonCopyLR"] = "";
			ViewState["FButtonCopyRL"] = "";
			ViewState["FButtonMoveAllLR"] = "";
			ViewState["FButtonMoveAllRL"] = "";
			ViewState["FButtonMoveLR"] = "";
			ViewState["FButtonMoveRL"] = "";
			ViewState["FLList"] = "";
			ViewState["FRList"] = "";
			ViewState["FSort"] = false;
			Width = 30;
			Height = 30;
		}

		#region Properties
		/// <summary>
		/// Holds a button ID that OnPreRender resolves through BRIRENEXUtil.ButtonId. The other
		/// button properties work the same way, and while this one is empty no copy handler is
		/// emitted.
		/// </summary>
		[Category("Behavior"), Browsable(true), Description("Button used to copy the selected item from left to right."), Editor(typeof(ListButtonLinkEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public string ButtonCopyLR {
			get{return (string) ViewState["FButtonCopyLR"];}
			set{ViewState["FButtonCopyLR"] = value;}
		}
		[Category("Behavior"), Browsable(true), Description("Button used to copy the selected item from right to left."), Editor(typeof(ListButtonLinkEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public string ButtonCopyRL {
			get{return (string) ViewState["FButtonCopyRL"];}
			set{ViewState["FButtonCopyRL"] = value;}
		}
		[Category("Behavior"), Browsable(true), Description("Button used to move all the item from left to right."), Editor(typeof(ListButtonLinkEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public string ButtonMoveAllLR {
			get{return (string) ViewState["FButtonMoveAllLR"];}
			set{ViewState["FButtonMoveAllLR"] = value;}
		}
		[Category("Behavior"), Browsable(true), Description("Button used to move all the item from right to left."), Editor(typeof(ListButtonLinkEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public string ButtonMoveAllRL {
			get{return (string) ViewState["FButtonMoveAllRL"];}
			set{ViewState["FButtonMoveAllRL"] = value;}
		}
		[Category("Behavior"), Browsable(true), Description("Button used to move the selected item from left to right."), Editor(typeof(ListButtonLinkEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public string ButtonMoveLR {
			get{return (string) ViewState["FButtonMoveLR"];}
			set{ViewState["FButtonMoveLR"] = value;}
		}
		[Category("Behavior"), Browsable(true), Description("Button used to move the selected item from right to left."), Editor(typeof(ListButtonLinkEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public string ButtonMoveRL {
			get{return (string) ViewState["FButtonMoveRL"];}
			set{ViewState["FButtonMoveRL"] = value;}
		}
		/// <summary>
		/// Matched against Control.ID (not ClientID) of ListBox siblings in Parent.Controls, both
		/// when the script is built and when posted data is loaded.
		/// </summary>
		[Category("Behavior"), Browsable(true), Description("Set left listbox."), Editor(typeof(ListLinkEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public string LList {
			get{return (string) ViewState["FLList"];}
			set{ViewState["FLList"] = value;}
		}
		[Category("Behavior"), Browsable(true), Description("Set right listbox."), Editor(typeof(ListLinkEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public string RList {
			get{return (string) ViewState["FRList"];}
			set{ViewState["FRList"] = value;}
		}
		/// <summary>
		/// Read in OnPreRender, so it decides whether the emitted transfer functions include a sort
		/// call on the destination list.
		/// </summary>
		[Category("Behavior"), Browsable(true), Description("Sort listbox items.")]
		public bool Sort {
			get{return (bool) ViewState["FSort"];}
			set{ViewState["FSort"] = value;}
		}
		#endregion

		#region Default Handlers
		/// <summary>
		/// No change event is raised, so a postback changes only the lists' items.
		/// </summary>
		void IPostBackDataHandler.RaisePostDataChangedEvent( ) {
		}
		/// <summary>
		/// Returns false, leaving both lists alone, when the hidden field is empty, lacks '^', or
		/// either list ID is unset. Otherwise it refills both lists and returns true. For example,
		/// "a,1|b,2^c,3" gives the left list items built from "a,1" and "b,2", and the right list
		/// one item from "c,3".
		/// </summary>
		bool IPostBackDataHandler.LoadPostData(  string postDataKey,  NameValueCollection values ) {
			string v = values[UniqueID.Replace(":","") + "HT"];
			if (v.Length == 0 || v.IndexOf('^') < 0)
			{return false;}
			if (LList == "" || RList =="")
			{return false;}
		
			string s = "";
			// Only the first '^' splits the sides; the script encodes '^', '|' and ',' inside texts
			// and values.
			string vl = v.Substring(0,v.IndexOf('^'));
			// Starts as a detached ListBox, so when no sibling matches, the clearing and adding
			// below land on an object that is not on the page.
			ListBox l2 = new ListBox();
			// Lists are looked up among the sibling controls only, matched by exact type name and
			// ID, so a subclass of ListBox or a list in another container is not found.
			foreach (Control c in 	Parent.Controls)
			{
				if (c.GetType().ToString() == "System.Web.UI.WebControls.ListBox")
				{
					if (c.ID == LList)
					{
						l2 = (ListBox) c;
						break;
					}
				}
			}
			if (l2 != null)
			{
				// Items are rebuilt from the posted texts and values.
				l2.Items.Clear();
				// Each pass cuts off the text before the next '|' and parses it. For "a,1|b,2",
				// one pass adds "a,1" and leaves "b,2" for the tail step below. A '|' at position
				// 0 ends the loop, and the remainder is then passed whole to ParseItem.
				while (vl.IndexOf('|')>0)
				{
					s = vl.Substring(0,vl.IndexOf('|'));
					vl = vl.Substring(vl.IndexOf('|')+1);
					l2.Items.Add(BRIRENEXUtil.ParseItem(s));
				}
				// The last item has no trailing '|'. An empty side adds nothing, which leaves that
				// list cleared.
				if (vl.Length>0){l2.Items.Add(BRIRENEXUtil.ParseItem(vl));}
			}
			// The right side is everything after the first '^', parsed by the same steps into
			// RList.
			vl = v.Substring(v.IndexOf('^')+1);
			l2 = new ListBox();
			foreach (Control c in 	Parent.Controls)
			{
				// Same lookup as for the left list, with both tests in one condition.
				if ((c.GetType().ToString() == "System.Web.UI.WebControls.ListBox") && (c.ID==RList))
				{
					l2 = (ListBox) c;
					break;
				}
			}	
			if (l2 != null)
			{
				l2.Items.Clear();
				while (vl.IndexOf('|')>0)
				{
					s = vl.Substring(0,vl.IndexOf('|'));
					vl = vl.Substring(vl.IndexOf('|')+1);
					l2.Items.Add(BRIRENEXUtil.ParseItem(s));
				}
				if (vl.Length>0){l2.Items.Add(BRIRENEXUtil.ParseItem(vl));}
			}
			return true ;		
		}
		/// <summary>
		/// In the designer a placeholder label is drawn; at run time the base WebControl content is
		/// written.
		/// </summary>
		protected override void RenderContents(HtmlTextWriter output){
			if (Site != null && Site.DesignMode) {
				output.Write("[ListLink]");
			}
			else {
				base.RenderContents( output );
			}
		}
		/// <summary>
		/// The designer-only font styles are added before RenderBeginTag so that they land on the
		/// outer tag's style attribute.
		/// </summary>
		protected override void Render(HtmlTextWriter output ) {
			if (Site != null && Site.DesignMode) {
				output.AddStyleAttribute(HtmlTextWriterStyle.FontFamily, "Verdana");
				output.AddStyleAttribute(HtmlTextWriterStyle.FontSize, "10");
			}
			RenderBeginTag(  output ) ; // Render the beginning tag with style.
			RenderContents(  output ) ; // Render the contents
			RenderEndTag(  output ) ; // Render the end tag.
		}
		#endregion
		/// <summary>
		/// All script is built here because it needs the ClientIDs of the lists and the button ids
		/// as they stand just before rendering.
		/// </summary>
		protected override void OnPreRender(EventArgs e){
			// The base call comes first so that PreRender handlers attached to this control still
			// run.
			base.OnPreRender(e);	
			string wbcl = "";
			string wbcr = "";
			string wbml = "";
			string wbmr = "";
			string wbwl = "";
			string wbwr = "";
			string wlf = "";
			string wrt = "";
			// Only non-empty properties are resolved, so an unset button leaves its id empty and
			// its wiring block below is skipped.
			if (ButtonCopyLR !=""){wbcl = BRIRENEXUtil.ButtonId(this, ButtonCopyLR);}
			if (ButtonCopyRL !=""){wbcr = BRIRENEXUtil.ButtonId(this, ButtonCopyRL);}
			if (ButtonMoveAllLR !=""){wbml = BRIRENEXUtil.ButtonId(this, ButtonMoveAllLR);}
			if (ButtonMoveAllRL !=""){wbmr = BRIRENEXUtil.ButtonId(this, ButtonMoveAllRL);}
			if (ButtonMoveLR !=""){wbwl = BRIRENEXUtil.ButtonId(this, ButtonMoveLR);}
			if (ButtonMoveRL !=""){wbwr = BRIRENEXUtil.ButtonId(this, ButtonMoveRL);}
			// Stops once both ClientIDs are found. If a list is missing, its id stays empty and
			// the startup script below is not emitted.
			foreach (Control c in Parent.Controls)
			{
				if (c.GetType().ToString() == "System.Web.UI.WebControls.ListBox")
				{
					if (c.ID == LList)
					{wlf = c.ClientID;}
					else if(c.ID == RList)
					{wrt = c.ClientID;}
					if (wlf != "" && wrt != ""){break;}
				}
			}
			// The key and every script function name carry the colon-free UniqueID, so several
			// ListLink controls on one page do not overwrite each other's functions.
			if (!Page.IsStartupScriptRegistered(UniqueID.Replace(":","") + "scriptListLink" ))
			{
				string s = "";
				// The hidden input's name is what LoadPostData reads back, and its id is what
				// BuildLists writes to. Move and Copy compare the selected source texts with the
				// target texts and transfer nothing if any one already exists there. Move deletes
				// the copied source options from the highest index down so lower indices stay
				// valid. BuildLists joins each list's encoded text,value pairs with '|' and the
				// two lists with '^'.
				s += @"<input type=""hidden"" value="""" name=""" + UniqueID.Replace(":","") + @"HT"" + id=""" + UniqueID.Replace(":","") + @"HiddenField"">
<script>
    function " + UniqueID.Replace(":","") + @"BuildLists()
     {
        var lbF = document.getElementById(""" + wlf + @""");
        var lbT = document.getElementById(""" + wrt + @""");
        sf = """";
        st = """";
        for(i=0;i<lbF.options.length;i++)
        {
             if (i>0) 
                 sf = sf + ""|"" + encodeURIComponent(lbF.options[i].text) + "","" + encodeURIComponent(lbF.options[i].value);
             else 
                 sf = encodeURIComponent(lbF.options[i].text) + "","" + encodeURIComponent(lbF.options[i].value);
        }
        for(i=0;i<lbT.options.length;i++)
        {
            if (i>0) 
                st = st + ""|"" + encodeURIComponent(lbT.options[i].text) + "","" + encodeURIComponent(lbT.options[i].value);
            else 
                st = encodeURIComponent(lbT.options[i].text) + "","" + encodeURIComponent(lbT.options[i].value);
        }
        document.getElementById(""" + UniqueID.Replace(":","") + @"HiddenField"").value = sf + ""^"" + st;
    }
    function " + UniqueID.Replace(":","") + @"deleteOption(object,index)
    {
        object.options[index] = null;
    }
    function " + UniqueID.Replace(":","") + @"addOption(object,text,value)
    {
        var defaultSelected = false;
        var selected = false;
        var optionName = new Option(text, value, defaultSelected, selected)
        object.options[object.length] = optionName;
        object.options[object.length-1].selected = false;
    }
    function " + UniqueID.Replace(":","") + @"SortOptions(what)
    {
        var copyOption = new Array();
        for (var i=0;i<what.options.length;i++)
            copyOption[i] = new Array(what[i].text,what[i].value);
        copyOption.sort();
        for (var i=what.options.length-1;i>-1;i--)
            " + UniqueID.Replace(":","") + @"deleteOption(what,i);
        for (var i=0;i<copyOption.length;i++){
            " + UniqueID.Replace(":","") + @"addOption(what,copyOption[i][0],copyOption[i][1])
            }    }
    function " + UniqueID.Replace(":","") + @"Move(lb1,lb2)
    {
        trash = new Array();
        var flag = true;
        for(var i=0;i<lb1.options.length;i++)
        {
            for(var j=0;j<lb2.options.length;j++)
            {
                if((lb1.options[i].selected)&&(lb1.options[i].text == lb2.options[j].text))
                {
                    flag = false;
                    break;
                }
            }
            if(!flag)break;
        }
        if(flag)
        {
            for(var i=0;i<lb1.options.length;i++)
            {
                if(lb1.options[i].selected)
                {
                    lb2.options[lb2.options.length] = new Option(lb1.options[i].text,lb1.options[i].value, false, false);
                    trash[trash.length] = i;
                }
            }
            for(var i=trash.length-1;i>-1;i--)
            {
                lb1.options[trash[i]] = null;
            }
        }
        lb1.selectedIndex = -1;
        lb2.selectedIndex = -1;
    }
    function " + UniqueID.Replace(":","") + @"Copy(lb1,lb2)
    {
        trash = new Array();
        var flag = true;
        for(var i=0;i<lb1.options.length;i++)
        {
            for(var j=0;j<lb2.options.length;j++)
            {
                if((lb1.options[i].selected)&&(lb1.options[i].text == lb2.options[j].text))
                {
                    flag = false;
                    break;
                }
            }
            if(!flag)break;
        }
        if(flag)
        {
            for(var i=0;i<lb1.options.length;i++)
            {
                if(lb1.options[i].selected)
                {
                    lb2.options[lb2.options.length] = new Option(lb1.options[i].text,lb1.options[i].value, false, false);
                    trash[trash.length] = i;
                }
            }
        }
        lb1.selectedIndex = -1;
        lb2.selectedIndex = -1;
    }
    function  " + UniqueID.Replace(":","") + @"MoveAll(lb1,lb2)
    {
        trash = new Array();
        var flag = true;
        var twice = false;
        for(var i=0;i<lb2.options.length;i++)
        {
            trash[trash.length] = i;
        }
        for(var i=0;i<lb1.options.length;i++)
        {
            twice = false;
            for(var j=0;j<lb2.options.length;j++)
            {
                if (lb1.options[i].text == lb2.options[j].text)
                {
                    twice = true;
				   }
            }
            if(!twice)
            {
	               lb2.options[lb2.options.length] = new Option(lb1.options[i].text,lb1.options[i].value, false, false);
                trash[trash.length] = i;
            }
        }
        for(var i=trash.length-1;i>-1;i--)
        {
            lb1.options[trash[i]] = null;
        }
        lb1.selectedIndex = -1;
        lb2.selectedIndex = -1;
        " + UniqueID.Replace(":","") + @"BuildLists();
    }
    function " + UniqueID.Replace(":","") + @"MoveLR(state)
    {
        lbF = document.getElementById(""" + wlf + @""");
        lbT = document.getElementById(""" + wrt + @""");
        var status = state
        if (status == ""move"")
        {
            " + UniqueID.Replace(":","") + @"Move(lbF,lbT);
        }
        else 
        {
             " + UniqueID.Replace(":","") + @"Copy(lbF,lbT);
        }
";
				// The sort call is spliced into the script text only when Sort is true at render
				// time, and it sorts only the destination list.
				if (Sort == true){s += "        " + UniqueID.Replace(":","") + @"SortOptions(lbT);
";}					
				// Every transfer ends by rebuilding the hidden field, so a postback carries the
				// lists as the user left them.
				s +=		"        " + UniqueID.Replace(":","") + @"BuildLists();
    }
    function " + UniqueID.Replace(":","") + @"MoveAllLR()
    {
        lbF = document.getElementById(""" + wlf + @""");
        lbT = document.getElementById(""" + wrt + @""");
        " + UniqueID.Replace(":","") + @"MoveAll(lbF,lbT)
";
				// MoveAllLR gets the same optional sort of the right list, followed by the
				// rebuild.
				if (Sort == true){s += "        " + UniqueID.Replace(":","") + @"SortOptions(lbT);
";}					
				s +=		"        " + UniqueID.Replace(":","") + @"BuildLists();
    }
    function " + UniqueID.Replace(":","") + @"MoveRL(state)
    {
        lbT = document.getElementById(""" + wlf + @""");
        lbF = document.getElementById(""" + wrt + @""");
        var status = state;
        if (status == ""move"")
        {
            " + UniqueID.Replace(":","") + @"Move(lbF,lbT);
        }
        else 
        {
             " + UniqueID.Replace(":","") + @"Copy(lbF,lbT);
        }
";
				// Here the sort is applied to lbT, which is the left list in this function.
				if (Sort == true){s += "        " + UniqueID.Replace(":","") + @"SortOptions(lbT);
";}					
				s +=		"       " + UniqueID.Replace(":","") + @"BuildLists();
    }
    function  " + UniqueID.Replace(":","") + @"MoveAllRL()
    {
        lbT = document.getElementById(""" + wlf + @""");
        lbF = document.getElementById(""" + wrt + @""");
        " + UniqueID.Replace(":","") + @"MoveAll(lbF,lbT)
";
				// MoveAllRL also sorts the left list when Sort is set, then rebuilds the hidden
				// field.
				if (Sort == true){s += "        " + UniqueID.Replace(":","") + @"SortOptions(lbT);
";}					
				s +=		"       " + UniqueID.Replace(":","") + @"BuildLists();
    }
</script>
";
				// The functions and the hidden input go out as a client script block, ahead of the
				// startup script that refers to them.
				Page.RegisterClientScriptBlock(UniqueID.Replace(":","") + "scriptListLink" , s);
			}
			// Button wiring is emitted only when both lists were found, since every handler
			// depends on both list ids.
			if (wlf != "" && wrt != "")
			{
				string ss = "";
				ss = @"<script>
";
				if (wbcl != "")
				{
					// Each configured button gets a named wrapper assigned as its onclick. If no
					// element with that id exists when the script runs, an alert names the missing
					// button instead.
					ss += @"    function " + UniqueID.Replace(":","") + @"fctCopyLR()
    {
        " + UniqueID.Replace(":","") + @"MoveLR(""copy"")
    }
    if (document.getElementById('" + wbcl + @"') != null)
    {
        document.getElementById('" + wbcl + @"').onclick = " + UniqueID.Replace(":","") + @"fctCopyLR;
    }
    else
    {
        alert(""Button assigned to CopyLR doesn't exist"")
    }
";
				}
				if (wbcr != "")
				{
					ss += @"    function " + UniqueID.Replace(":","") + @"fctCopyRL()
    {
        " + UniqueID.Replace(":","") + @"MoveRL(""copy"")
    }
    if (document.getElementById('" + wbcr + @"') != null)
    {
        document.getElementById('" + wbcr + @"').onclick = " + UniqueID.Replace(":","") + @"fctCopyRL;
    }
    else
    {
        alert(""Button assigned to CopyRL doesn't exist"")
    }
";
				}
				if (wbwl != "")
				{
					// The move wrapper passes "move", so the selected options leave the source
					// list rather than being duplicated.
					ss += @"    function " + UniqueID.Replace(":","") + @"fctMoveLR()
    {
        " + UniqueID.Replace(":","") + @"MoveLR(""move"")
    }
    if (document.getElementById('" + wbwl + @"') != null)
    {
        document.getElementById('" + wbwl + @"').onclick = " + UniqueID.Replace(":","") + @"fctMoveLR;
    }
    else
    {
        alert(""Button assigned to MoveLR doesn't exist"")
    }
";
				}
				if (wbwr != "")
				{
					ss += @"    function " + UniqueID.Replace(":","") + @"fctMoveRL()
    {
        " + UniqueID.Replace(":","") + @"MoveRL(""move"")
    }
    if (document.getElementById('" + wbwr + @"') != null)
    {
        document.getElementById('" + wbwr + @"').onclick = " + UniqueID.Replace(":","") + @"fctMoveRL;
    }
    else
    {
        alert(""Button assigned to MoveRL doesn't exist"")
    }
";
				}
				// MoveAll ignores selection and transfers every source option whose text is not
				// already in the target.
				if (wbml != "")
				{
					ss += @"    function " + UniqueID.Replace(":","") + @"fctMoveAllLR()
    {
        " + UniqueID.Replace(":","") + @"MoveAllLR()
    }
    if (document.getElementById('" + wbml + @"') != null)
    {
        document.getElementById('" + wbml + @"').onclick = " + UniqueID.Replace(":","") + @"fctMoveAllLR;
    }
    else
    {
        alert(""Button assigned to MoveAllLR doesn't exist"")
    }
";
				}
				if (wbmr != "")
				{
					ss += @"    function " + UniqueID.Replace(":","") + @"fctMoveAllRL()
    {
        " + UniqueID.Replace(":","") + @"MoveAllRL()
    }
    if (document.getElementById('" + wbmr + @"') != null)
    {
        document.getElementById('" + wbmr + @"').onclick = " + UniqueID.Replace(":","") + @"fctMoveAllRL;
    }
    else
    {
        alert(""Button assigned to MoveAllRL doesn't exist"")
    }
";
				}
				ss +=	@"</script>
";
				// This key differs from the block key, so both scripts are registered. A startup
				// script is written near the end of the form, after the button elements it looks
				// up.
				Page.RegisterStartupScript(UniqueID.Replace(":","") + "scriptListLinkMoveLR" ,ss);
			}
			// Because no form field carries this control's UniqueID, this registration is what
			// makes LoadPostData run on postback. LoadPostData ignores postDataKey and reads the
			// hidden field by its own name.
			Page.RegisterRequiresPostBack(this);
		}

	}
}
