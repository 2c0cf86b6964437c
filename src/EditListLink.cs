/*
 * Links a TextBox and a ListBox that sit beside this control in the same parent, so that text
 * typed or dragged into the box can be moved into the list and selected entries can be removed,
 * all in the browser. During pre-render the control finds the two siblings by UniqueID. It then
 * emits a script block whose function names, globals and hidden input all start with the UniqueID
 * stripped of colons, and a startup script that hooks the buttons and drag events to those
 * functions. Each client change writes the list's texts, joined by '|', into the hidden input and
 * enables it so that it is posted. On postback LoadPostData rebuilds the server ListBox from that
 * field, which relies on the RegisterRequiresPostBack call made in pre-render.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections.Specialized;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing;
using System.Drawing.Design;
using System.Reflection;
using Microsoft.Win32;
using System.Xml.Serialization;
using System.Runtime.InteropServices;

namespace BraleTra{
	/// <summary>
	/// This control manages two fields: an edit field and a listbox. This control has two buttons: One to 
	/// move values from the edit field to the listbox and one to remove values from the list box. The edit 
	/// field and the listbox content can be exchanged into a hidden field.
	/// </summary>
	/// <example>
	/// <code>
	/// [Visual Basic] <br />
	/// To use this class, type the next lines in .aspx file:<br />
    /// &lt;%@ Register TagPrefix="cc1" Namespace="BraleTra" Assembly="BraleTra" %>  <br />
    /// Drag and drop the control in your page
    /// </code>
	/// </example>
	[ToolboxData("<{0}:EditListLink runat=server></{0}:EditListLink>"),ParseChildren(true)]   
    public class EditListLink : System.Web.UI.WebControls.WebControl, IPostBackDataHandler
    {

        /// <summary>
        /// Win32 entry point that sends a string to the output window of an attached debugger.
        /// </summary>
        [DllImport("kernel32.dll")]
        static public extern int OutputDebugString(string str);

        public EditListLink()
        {
            // Every ViewState key read by a property getter gets a value here, because the getters
            // cast directly. A cast to bool on a missing FSort entry would throw, and the empty
            // strings are what OnPreRender and LoadPostData test for "not set".
            ViewState["FButtonDeleteSelectedItem"] = "";
            ViewState["FButtonMoveEditList"] = "";

            ViewState["FLEdit"] = "";
            ViewState["FRList"] = "";
            ViewState["FSort"] = false;
            // The default 30 by 30 pixel size applies to the outer tag that Render writes.
            this.Width = 30;
            this.Height = 30;
        }

        #region IPostBackDataHandler Members
        /// <summary>
        /// ASP.NET calls this after LoadPostData returns true; it does nothing, so a rebuilt list
        /// raises no server event.
        /// </summary>
        void IPostBackDataHandler.RaisePostDataChangedEvent()
        {
        }

        /// <summary>
        /// This runs on postback because OnPreRender registers the control with
        /// RegisterRequiresPostBack, and no posted key equals this control's own UniqueID.
        /// </summary>
        bool IPostBackDataHandler.LoadPostData(string postDataKey, NameValueCollection values)
        {
            // The key matches the name attribute of the hidden input written in OnPreRender: the
            // UniqueID with colons removed, plus HT.
            string s = values[this.UniqueID.Replace(":", "") + "HT"];
            // The hidden field is disabled, so not posted, until BuildLists fills it: an absent key
            // means no change, while an empty value is an emptied list.
            if (s == null)
                return false;
            // With either link unset, OnPreRender attaches no handlers, so there is no client list
            // state to apply.
            if (this.LEdit == "" || this.RList == "")
                return false;
            string s1 = s;
            string s2 = "";
            ListBox l=new ListBox();
            // Only direct siblings are searched, and the type test compares the exact type name,
            // so a ListBox inside another container, or a subclass of ListBox, is not matched.
            foreach (System.Web.UI.Control c in this.Parent.Controls)
            {
               if (c.GetType().ToString() == "System.Web.UI.WebControls.ListBox" && c.UniqueID == this.RList)
               {
                   l = (ListBox)c;
                   break;
               }
            }
            if (l != null)
            {
                // Clearing first makes the posted string the complete list, replacing the items
                // the ListBox restored from ViewState.
                l.Items.Clear();
                // Splits on '|', the separator that BuildLists joins with. For "a|b|c" the loop
                // adds a and b and leaves s1 as "c", which is added below; an empty string adds
                // nothing and leaves the list empty. An entry whose text contains '|' comes back
                // as separate entries.
                while (s1.IndexOf('|')>0)
                {
                    s2 = s1.Substring(0, s1.IndexOf('|'));
                    s1 = s1.Substring(s1.IndexOf('|') + 1);
                    l.Items.Add(s2);
                }

                // Adds the text after the last separator, or the whole string when it held no
                // separator.
                if (s1.Length != 0)
                    l.Items.Add(s1);
            }
            return true;
        }

        #endregion

        #region Properties

        /// <summary>
        /// A string that represents the edit field to copy from
        /// </summary>
        [Description("Set left edit field.")]
        [Category("Behavior")]
        [Editor(typeof(ListEditLinkEditor), typeof(UITypeEditor)), Browsable(true)]
        public string LEdit
        {
            set { ViewState["FLEdit"] = value; }
            get { return (string)ViewState["FLEdit"]; }
        }

        /// <summary>
        /// A string to set the right listbox field
        /// </summary>
        [Description("Set right listbox.")]
        [Category("Behavior")]
        [Editor(typeof(ListLinkEditor), typeof(UITypeEditor)), Browsable(true)]
        public string RList
        {
            set { ViewState["FRList"] = value; }
            get { return (string)ViewState["FRList"]; }
        }

        /// <summary>
        /// A string to set the button to move the content from the edit field to the listbox field
        /// </summary>
        [Description("Button used to move the value from the edit field to the listbox.")]
        [Category("Behavior")]
        [Editor(typeof(ListButtonLinkEditor), typeof(UITypeEditor)), Browsable(true)]
        public string ButtonMoveEditList
        {
            set { ViewState["FButtonMoveEditList"] = value; }
            get { return (string)ViewState["FButtonMoveEditList"]; }
        }
        /// <summary>
        /// A string to set the button to delete an item from the listbox field
        /// </summary>
        [Description("Button used to delete the selected item from the listbox.")]
        [Category("Behavior")]
        [Editor(typeof(ListButtonLinkEditor), typeof(UITypeEditor)), Browsable(true)]
        public string ButtonDeleteSelectedItem
        {
            set { ViewState["FButtonDeleteSelectedItem"] = value; }
            get { return (string)ViewState["FButtonDeleteSelectedItem"]; }
        }

        /// <summary>
        /// When is true, the items in the listbox are sortered
        /// </summary>
        [Description("Sort listbox items.")]
        [Category("Behavior")]
        [Browsable(true)]
        public bool Sort
        {
            set { ViewState["FSort"] = value; }
            get { return (bool)ViewState["FSort"]; }
        }

        #endregion
		
		/// <summary>
		/// In the designer only a placeholder label is drawn; at run time the base renders any
		/// child controls inside the outer tag.
		/// </summary>
		protected override void RenderContents(System.Web.UI.HtmlTextWriter output)
		{			
			if(this.Site!=null && this.Site.DesignMode)
				output.Write("[EditListLink]");
			else
				base.RenderContents (output);
		}

        protected override void Render(System.Web.UI.HtmlTextWriter output)
        {
			// Style attributes added before RenderBeginTag go onto the outer tag it writes, so the
			// designer placeholder gets this font.
			if(this.Site!=null && this.Site.DesignMode)
			{
				output.AddStyleAttribute(HtmlTextWriterStyle.FontFamily,"Verdana");
				output.AddStyleAttribute(HtmlTextWriterStyle.FontSize,"10");				
			}

            RenderBeginTag(output);
            RenderContents(output);
            RenderEndTag(output);
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            string strButtonDeleteSelectedItem = "";
            string strButtonMoveEditList = "";
            string strEditName = "";
            string strListName = "";

            if (this.ButtonDeleteSelectedItem != "")
            {
                // The result is used in the client script as the element id passed to
                // getElementById.
                strButtonDeleteSelectedItem = BRIRENEXUtil.ButtonId(this, this.ButtonDeleteSelectedItem);
            }

            if (this.ButtonMoveEditList != "")
            {
                strButtonMoveEditList = BRIRENEXUtil.ButtonId(this, this.ButtonMoveEditList);
            }

            // Keeps the ClientIDs, the ids the browser sees, of the sibling TextBox whose UniqueID
            // equals LEdit and the sibling ListBox whose UniqueID equals RList; the loop stops
            // once both are known. A link that is not found leaves its name empty.
            foreach (System.Web.UI.Control c in this.Parent.Controls)
            {
                if (c.GetType().ToString() == "System.Web.UI.WebControls.TextBox")
                {
                    if (c.UniqueID == this.LEdit)
                        strEditName = c.ClientID;
                }
                else
                    if (c.GetType().ToString() == "System.Web.UI.WebControls.ListBox" && c.UniqueID == this.RList)
                    strListName = c.ClientID;

                if (strEditName != "" && strListName != "")
                    break;
            }

            // The key and every client name start with the UniqueID stripped of colons, so several
            // EditListLink controls on one page get separate functions, globals and hidden inputs.
            if (this.Page.IsStartupScriptRegistered(this.UniqueID.Replace(":", "") + "scriptEditListLink") == false)
            {
                // The hidden input starts disabled, so the browser leaves it out of the post until
                // BuildLists fills it and enables it. MoveEditList trims spaces from the ends of
                // the text selected at drag start, or of the whole box value when nothing was
                // selected. It skips empty and duplicate texts, appends the rest and cuts the
                // moved text out of the box. Selection capture uses document.selection; where that
                // is absent, selectedText stays empty and the whole value is moved.
                string s=@"<input type=""hidden"" value="""" disabled name=""" + this.UniqueID.Replace(":", "") + @"HT"" + id=""" + this.UniqueID.Replace(":", "") + @"HiddenField"">
<script>
    var " + this.UniqueID.Replace(":", "") + @"selectedText = """";
    var " + this.UniqueID.Replace(":", "") + @"dropExecuted;
    function " + this.UniqueID.Replace(":", "") + @"cancelEvent()
    {
        window.event.returnValue = false;
    }
    function " + this.UniqueID.Replace(":", "") + @"removeBlanksBefore(s)
    {
        var temp = s;
        var i = 0 
        while(s.charAt(i) == "" "") 
        { 
            temp = temp.substring(1,temp.length);
            i++ 
        }
        return temp
    } 
    function " + this.UniqueID.Replace(":", "") + @"removeBlanksAfter(s)
    {
        var temp=s;
        var i = temp.length-1;
        while(s.charAt(i) == "" "")
        {
            temp = temp.substring(0,temp.length-1);
            i--
        }
        return temp 
    }
    function " + this.UniqueID.Replace(":", "") + @"BuildLists() 
    {
        lbT = document.getElementById(""" + strListName + @""");
        st = """";
        for(i=0;i<lbT.options.length;i++) 
        {
            if (i>0) 
                st = st + ""|"" + lbT.options[i].text;
            else 
                st = lbT.options[i].text;
        }
        document.getElementById(""" + this.UniqueID.Replace(":", "") + @"HiddenField"").value = st;
        document.getElementById(""" + this.UniqueID.Replace(":", "") + @"HiddenField"").disabled = false;
    }
    function " + this.UniqueID.Replace(":", "") + @"deleteOption(object,index)
    {
        object.options[index] = null;
    }
    function " + this.UniqueID.Replace(":", "") + @"addOption(object,text,value)
    {
        var defaultSelected = false;
        var selected = false;
        var optionName = new Option(text, value, defaultSelected, selected)
        object.options[object.length] = optionName;
        object.options[object.length-1].selected = false;
    }
    function " + this.UniqueID.Replace(":", "") + @"SortOptions(what) 
    {
        var copyOption = new Array();
        for (var i=0;i<what.options.length;i++)
        copyOption[i] = new Array(what[i].text,what[i].value);
        copyOption.sort();
        for (var i=what.options.length-1;i>-1;i--)
            " + this.UniqueID.Replace(":", "") + @"deleteOption(what,i);
        for (var i=0;i<copyOption.length;i++)
            " + this.UniqueID.Replace(":", "") + @"addOption(what,copyOption[i][0],copyOption[i][1])
    }
    function " + this.UniqueID.Replace(":", "") + @"MoveEditList()
    {
        editF = document.getElementById(""" + strEditName + @""");
        lbT = document.getElementById(""" + strListName + @""");
        trash = new Array();
        var flag = true;
        if(editF.value.length == 0)
        {
            flag = false
        }
        else 
        {
            if ((typeof(" + this.UniqueID.Replace(":", "") + @"selectedText) != ""undefined"") & (" + this.UniqueID.Replace(":", "") + @"selectedText != """"))
            {
                val = " + this.UniqueID.Replace(":", "") + @"selectedText;
                val = " + this.UniqueID.Replace(":", "") + @"removeBlanksBefore(val)
                val = " + this.UniqueID.Replace(":", "") + @"removeBlanksAfter(val)
            }
            else
            {
                var val = " + this.UniqueID.Replace(":", "") + @"removeBlanksBefore(editF.value)
                val = " + this.UniqueID.Replace(":", "") + @"removeBlanksAfter(val)
            }
            for(var j=0;j<lbT.options.length;j++)
            {
                if(val == lbT.options[j].text)
                {
                    flag = false;
	                   break;
                }
            }
        }
        if(flag && val != """")
        {
            var textAfter;
            var posSelection;
            lbT.options[lbT.options.length] = new Option(val,val, false, false);
        }
        lbT.selectedIndex = -1;
        if (" + this.UniqueID.Replace(":", "") + @"selectedText == """")
        {
            editF.value = """";
        }
        else 
        {
            val = editF.value;
            posSelection = val.indexOf(" + this.UniqueID.Replace(":", "") + @"selectedText);
            textAfter = val.substring(0,posSelection);
            textAfter = textAfter + val.substring(posSelection + " + this.UniqueID.Replace(":", "") + @"selectedText.length, val.length);
            editF.value = textAfter;
        }
        " + this.UniqueID.Replace(":", "") + @"setRange()
"        ;
                // Sort is read on the server and built into the script: when true, MoveEditList
                // sorts the options as strings after each addition, before BuildLists records
                // them. Deleting does not re-sort.
                if (bool.Parse(ViewState["FSort"].ToString()) == true)
                {
                    s = s + @"        " + this.UniqueID.Replace(":", "") + @"SortOptions(lbT);
";
                }

                // BuildLists refreshes the hidden input, and dropExecuted tells the next blur of
                // the edit box to put its caret at the start. DeleteSelectedItem walks the options
                // backwards so that removing one does not shift indexes still to be visited; it
                // then selects the first entry and refreshes the hidden input.
                s = s + @"        lbT.focus();
        " + this.UniqueID.Replace(":", "") + @"BuildLists();
        " + this.UniqueID.Replace(":", "") + @"dropExecuted = true;
    }
    function " + this.UniqueID.Replace(":", "") + @"DeleteSelectedItem()
    {
        editF = document.getElementById(""" + strEditName + @""");
        lbT = document.getElementById(""" + strListName + @""");
        trash = new Array();
        var flag = true;
        for(i=lbT.options.length-1;i>=0;i--)
        {
            if (lbT.options[i].selected)
            {
                lbT.options[i] = null;
            }
        }
        lbT.selectedIndex = 0;
        " + this.UniqueID.Replace(":", "") + @"BuildLists();
    }
    function " + this.UniqueID.Replace(":", "") + @"setCaretToBegin(editF)
    {
        if (" + this.UniqueID.Replace(":", "") + @"dropExecuted)
        {
            if (editF.createTextRange)
            {
                var v = editF.value;
                var r = editF.createTextRange();
                r.moveEnd('character', -v.length);
                r.select();
            }
            editF.focus();
            " + this.UniqueID.Replace(":", "") + @"dropExecuted = false;
        }
    }
    function  " + this.UniqueID.Replace(":", "") + @"setRange()
    {
        if (document.selection)
        {
            var range = document.selection.createRange();
            " + this.UniqueID.Replace(":", "") + @"selectedText = range.text;
        }
    }
</script>
";
                // As a client script block, the function definitions are emitted near the start of
                // the form, ahead of the startup script that refers to them.
                this.Page.RegisterClientScriptBlock(this.UniqueID.Replace(":", "") + "scriptEditListLink", s);
            }

            // The wiring script is emitted only when both linked controls were found; otherwise no
            // handlers are attached and the hidden input is never filled.
            if (strEditName != "" && strListName != "")
            {
                string strScript = "";

                strScript = @"<script>
";

                // Each wiring block attaches its handler by client id and shows an alert in the
                // browser if no element has that id.
                if (strButtonMoveEditList != "")
                {
                    strScript = strScript + @"    function " + this.UniqueID.Replace(":", "") + @"fctMoveEditList()
    {
        " + this.UniqueID.Replace(":", "") + @"MoveEditList()
    }
    if (document.getElementById('" + strButtonMoveEditList + @"') != null)
    {
        document.getElementById('" + strButtonMoveEditList + @"').onclick = " + this.UniqueID.Replace(":", "") + @"fctMoveEditList;
    }
    else
    {
        alert(""Button assigned to MoveEditList doesn't exist"")
    }
";
                }

                if (strButtonDeleteSelectedItem != "")
                {
                    strScript = strScript + @"    function " + this.UniqueID.Replace(":", "") + @"fctDeleteSelectedItem()
    {
        " + this.UniqueID.Replace(":", "") + @"DeleteSelectedItem()
    }
    if (document.getElementById('" + strButtonDeleteSelectedItem + @"') != null)
    {
        document.getElementById('" + strButtonDeleteSelectedItem + @"').onclick = " + this.UniqueID.Replace(":", "") + @"fctDeleteSelectedItem;
    }
    else
    {
        alert(""Button assigned to DeleteSelectedItem doesn't exist"")
    }
";
                }

                // Edit box handlers: drag start records the selected text, drag leave cancels the
                // default action, and blur moves the caret to the start after a move.
                if (strEditName != "")
                {
                    strScript = strScript + @"    function " + this.UniqueID.Replace(":", "") + @"fctEditOnDragStart()
    {
        " + this.UniqueID.Replace(":", "") + @"setRange()
    }
    function " + this.UniqueID.Replace(":", "") + @"fctEditOnDragLeave()
    {
        " + this.UniqueID.Replace(":", "") + @"cancelEvent()
    }
    function " + this.UniqueID.Replace(":", "") + @"fctEditOnBlur()
    {
        " + this.UniqueID.Replace(":", "") + @"setCaretToBegin(this)
    }
    if (document.getElementById('" + strEditName + @"') != null)
    {
        document.getElementById('" + strEditName + @"').ondragstart = " + this.UniqueID.Replace(":", "") + @"fctEditOnDragStart;
        document.getElementById('" + strEditName + @"').ondragleave = " + this.UniqueID.Replace(":", "") + @"fctEditOnDragLeave;
        document.getElementById('" + strEditName + @"').onblur = " + this.UniqueID.Replace(":", "") + @"fctEditOnBlur;
    }
    else
    {
        alert(""TextBox assigned to LEdit doesn't exist"")
    }
";
                }

                // Cancelling dragenter and dragover through window.event lets the list accept a
                // drop, so dropping onto it runs MoveEditList with the text captured at drag
                // start.
                if (strListName != "")
                {
                    strScript = strScript + @"    function " + this.UniqueID.Replace(":", "") + @"fctRListOnDragEnter()
    {
        " + this.UniqueID.Replace(":", "") + @"cancelEvent()
    }
    function " + this.UniqueID.Replace(":", "") + @"fctRListOnDragOver()
    {
        " + this.UniqueID.Replace(":", "") + @"cancelEvent()
    }
    function " + this.UniqueID.Replace(":", "") + @"fctRListOnDragLeave()
    {
        " + this.UniqueID.Replace(":", "") + @"cancelEvent()
    }
    function " + this.UniqueID.Replace(":", "") + @"fctRListOnDrop()
    {
        " + this.UniqueID.Replace(":", "") + @"MoveEditList()
    }
    if (document.getElementById('" + strListName + @"') != null)
    {
        document.getElementById('" + strListName + @"').ondragenter = " + this.UniqueID.Replace(":", "") + @"fctRListOnDragEnter;
        document.getElementById('" + strListName + @"').ondragover = " + this.UniqueID.Replace(":", "") + @"fctRListOnDragOver;
        document.getElementById('" + strListName + @"').ondragleave = " + this.UniqueID.Replace(":", "") + @"fctRListOnDragLeave;
        document.getElementById('" + strListName + @"').ondrop = " + this.UniqueID.Replace(":", "") + @"fctRListOnDrop;
    }
    else
    {
        alert(""TextBox assigned to RList doesn't exist"")
    }
";
                }

                strScript = strScript + @"</script>
";
                // As a startup script it is emitted at the end of the form, after the linked
                // elements, so getElementById can find them when it runs.
                this.Page.RegisterStartupScript(this.UniqueID.Replace(":", "") + "scriptEditListLink", strScript);
            }

            // Makes ASP.NET call LoadPostData on the next postback even though the hidden input is
            // not named by this control's UniqueID.
            this.Page.RegisterRequiresPostBack(this);
        }
    }
}
