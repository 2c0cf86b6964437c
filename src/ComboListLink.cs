/*
 * Keeps a server-side DropDownList and ListBox, found by ID among this control's siblings, in step
 * with the moves and copies the browser makes between them. During pre-render it finds the two
 * lists and up to six configured buttons. It registers a client script for this instance that
 * moves or copies options, serializes both lists into a hidden field, and hooks each button's
 * onclick to that script. On postback LoadPostData reads the hidden field and rebuilds both
 * server-side item collections from it. All settings live in ViewState, and every client name is
 * prefixed with UniqueID stripped of colons so several instances on one page do not collide.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime;
using System.Runtime.InteropServices;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace BraleTra
{
    /// <summary>
    /// Outside design time it renders only its outer tag and any child controls; the linking is
    /// done by the script it registers and by LoadPostData. ParseChildren(true) maps nested markup
    /// to properties rather than child controls.
    /// </summary>
    [
    ToolboxData("<{0}:ComboListLink runat=server></{0}:ComboListLink>"),
    ParseChildren(true)
    ]
    public class ComboListLink : WebControl, IPostBackDataHandler
    {
        #region DllImports
        [DllImport("kernel32.dll")]
        public extern static int OutputDebugString(string str);
        #endregion
        #region Constructors
        /// <summary>
        /// Every ViewState key is seeded so the getters never cast a missing entry: the bool cast
        /// in Sort would throw on null, and the string getters would return null instead of the ""
        /// that LoadPostData and OnPreRender compare against. Width and Height of 30 are pixel
        /// units.
        /// </summary>
        public ComboListLink()
        {
            ViewState["FButtonCopyLR"] = "";
            ViewState["FButtonCopyRL"] = "";
            ViewState["FButtonMoveAllLR"] = "";
            ViewState["FButtonMoveAllRL"] = "";
            ViewState["FButtonMoveLR"] = "";
            ViewState["FButtonMoveRL"] = "";
            ViewState["FLCombo"] = "";
            ViewState["FRList"] = "";
            ViewState["FSort"] = false;
            Width = 30;
            Height = 30;
        }
        #endregion
        #region Properties
        /// <summary>
        /// Each button property holds the server ID of a button, not its client ID; OnPreRender
        /// turns it into a client ID through BRIRENEXUtil.ButtonId. A button left as "" is not
        /// wired.
        /// </summary>
        [
            Category("Behavior"),
            Description("Button used to copy the selected item from left to right."),
            Editor(typeof(ListButtonLinkEditor), typeof(System.Drawing.Design.UITypeEditor)),
            Browsable(true)
        ]
        public string ButtonCopyLR
        {
            get
            { return (string)(ViewState["FButtonCopyLR"]); }
            set
            { ViewState["FButtonCopyLR"] = value; }
        }

        [
            Category("Behavior"),
            Description("Button used to copy the selected item from right to left."),
            Editor(typeof(ListButtonLinkEditor), typeof(System.Drawing.Design.UITypeEditor)),
            Browsable(true)
        ]
        public string ButtonCopyRL
        {
            get
            { return (string)(ViewState["FButtonCopyRL"]); }
            set
            { ViewState["FButtonCopyRL"] = value; }
        }

        [
            Category("Behavior"),
            Description("Button used to move all the item from left to right."),
            Editor(typeof(ListButtonLinkEditor), typeof(System.Drawing.Design.UITypeEditor)),
            Browsable(true)
        ]
        public string ButtonMoveAllLR
        {
            get
            { return (string)(ViewState["FButtonMoveAllLR"]); }
            set
            { ViewState["FButtonMoveAllLR"] = value; }
        }

        [
            Category("Behavior"),
            Description("Button used to move all the item from right to left."),
            Editor(typeof(ListButtonLinkEditor), typeof(System.Drawing.Design.UITypeEditor)),
            Browsable(true)
        ]
        public string ButtonMoveAllRL
        {
            get
            { return (string)(ViewState["FButtonMoveAllRL"]); }
            set
            { ViewState["FButtonMoveAllRL"] = value; }
        }

        [
            Category("Behavior"),
            Description("Button used to move the selected item from left to right."),
            Editor(typeof(ListButtonLinkEditor), typeof(System.Drawing.Design.UITypeEditor)),
            Browsable(true)
        ]
        public string ButtonMoveLR
        {
            get
            { return (string)(ViewState["FButtonMoveLR"]); }
            set
            { ViewState["FButtonMoveLR"] = value; }
        }

        [
            Category("Behavior"),
            Description("Button used to move the selected item from right to left."),
            Editor(typeof(ListButtonLinkEditor), typeof(System.Drawing.Design.UITypeEditor)),
            Browsable(true)
        ]
        public string ButtonMoveRL
        {
            get
            { return (string)(ViewState["FButtonMoveRL"]); }
            set
            { ViewState["FButtonMoveRL"] = value; }
        }

        /// <summary>
        /// Server ID of the DropDownList to link. It is matched against direct children of Parent
        /// whose exact type name is DropDownList, so a subclass or a control nested deeper is not
        /// found.
        /// </summary>
        [
            Category("Behavior"),
            Description("Set left dropdownlist."),
            Editor(typeof(ListComboLinkEditor), typeof(System.Drawing.Design.UITypeEditor)),
            Browsable(true)
        ]
        public string LCombo
        {
            get
            { return (string)(ViewState["FLCombo"]); }
            set { ViewState["FLCombo"] = value ; }
        }

        /// <summary>
        /// Server ID of the ListBox to link, matched the same way as LCombo but against controls
        /// whose exact type is ListBox.
        /// </summary>
        [
            Category("Behavior"),
            Description("Set right listbox."),
            Editor(typeof(ListLinkEditor), typeof(System.Drawing.Design.UITypeEditor)),
            Browsable(true)
        ]
        public string RList
        {
            get
            { return (string)(ViewState["FRList"]); }
            set
            { ViewState["FRList"] = value; }
        }

        /// <summary>
        /// When true, the generated script re-sorts the target list after each operation.
        /// OnPreRender reads the flag while building the script, so changing it after pre-render
        /// does not affect the current response.
        /// </summary>
        [
            Category("Behavior"),
            Description("Sort listbox items."),
            Browsable(true)
        ]
        public bool Sort
        {
            get
            { return (bool)(ViewState["FSort"]); }
            set
            { ViewState["FSort"] = value; }
        }
        #endregion
        #region Events
        /// <summary>
        /// Left empty, so returning true from LoadPostData raises no change event; the rebuilt item
        /// collections are the only effect.
        /// </summary>
        void IPostBackDataHandler.RaisePostDataChangedEvent()
        {
        }
        /// <summary>
        /// Runs on every postback because OnPreRender calls RegisterRequiresPostBack. postDataKey
        /// is unused; the data comes from the hidden field instead. Returns false and leaves both
        /// lists as ViewState restored them when the field is empty (as it is until a wired button
        /// runs BuildLists) or when either linked ID is unset.
        /// </summary>
        bool IPostBackDataHandler.LoadPostData(string postDataKey, System.Collections.Specialized.NameValueCollection values)
        {
            // For UniqueID "ctl00:Link1" this reads the form value "ctl00Link1HT", the name
            // OnPreRender gives the hidden input.
            string p = values[UniqueID.Replace(":", "") + "HT"];
            // A value without the caret separator is not in the BuildLists format, so nothing is
            // parsed.
            if (p == null || p.Length == 0 || p.IndexOf('^') < 0)
                return false;
            if ((LCombo == "") || (RList == ""))
                return false;
            string t = "";
            // The text before the first caret holds the combo's items; for "Red,1|Blue,2^Green,3"
            // this is "Red,1|Blue,2". The client encoded each text and value with
            // encodeURIComponent, so commas, pipes and carets inside them do not break these
            // splits.
            string l = p.Substring(0, p.IndexOf('^'));
            // cb starts as a new list not attached to the page, so the null check below always
            // passes; when no sibling matches LCombo, the parsed items fill that unattached list
            // and the page's lists are unchanged.
            DropDownList cb = new DropDownList();
            foreach (Control cp in Parent.Controls)
                if (cp.GetType().ToString() == "System.Web.UI.WebControls.DropDownList")
                    if (cp.ID == LCombo)
                    {
                        cb = (DropDownList)cp;
                        break;
                    }
            if (cb != null)
            {
                // Clearing first makes the posted data replace the list instead of appending to
                // it; an empty left part leaves the combo empty.
                cb.Items.Clear();
                // Each pass cuts off the text before the first pipe: "Red,1|Blue,2" adds "Red,1"
                // and leaves "Blue,2", which has no pipe and is added after the loop. The test is
                // > 0, so a remainder starting with a pipe ends the loop and is added whole as one
                // item.
                while (l.IndexOf('|') > 0)
                {
                    t = l.Substring(0, l.IndexOf('|'));
                    l = l.Substring(l.IndexOf('|') + 1);
                    cb.Items.Add(BRIRENEXUtil.ParseItem(t));
                }
                if (l.Length != 0)
                    cb.Items.Add(BRIRENEXUtil.ParseItem(l));
            }
            // The text after the first caret holds the list's items, parsed the same way; in the
            // example above it is "Green,3".
            l = p.Substring(p.IndexOf('^') + 1);
            // As with cb, this is a fresh ListBox, so the check below always passes and an
            // unmatched RList fills an unattached list.
            ListBox lb = new ListBox();
            foreach (Control cp in Parent.Controls)
                if (cp.GetType().ToString() == "System.Web.UI.WebControls.ListBox")
                    if (cp.ID == RList)
                    {
                        lb = (ListBox)cp;
                        break;
                    }
            if (lb != null)
            {
                lb.Items.Clear();
                while (l.IndexOf('|') > 0)
                {
                    t = l.Substring(0, l.IndexOf('|'));
                    l = l.Substring(l.IndexOf('|') + 1);
                    lb.Items.Add(BRIRENEXUtil.ParseItem(t));
                }
                if (l.Length != 0)
                    lb.Items.Add(BRIRENEXUtil.ParseItem(l));
            }
            // True makes the page framework call RaisePostDataChangedEvent, which does nothing
            // here.
            return true;
        }
        #endregion
        #region methods
        /// <summary>
        /// In the designer the control shows a text placeholder instead of its contents.
        /// </summary>
        protected override void RenderContents(HtmlTextWriter output)
        {
            if (Site != null && Site.DesignMode)
            {
                output.Write("[ComboListLink]");
            }
            else
                base.RenderContents(output);
        }
        protected override void Render(HtmlTextWriter output)
        {
            // Style attributes added before RenderBeginTag go onto the outer tag, so only the
            // design-time placeholder gets Verdana at size 10.
            if (Site != null && Site.DesignMode)
            {
                output.AddStyleAttribute(HtmlTextWriterStyle.FontFamily, "Verdana");
                output.AddStyleAttribute(HtmlTextWriterStyle.FontSize, "10");
            }
            RenderBeginTag(output);
            RenderContents(output);
            RenderEndTag(output);
        }

        /// <summary>
        /// Has to run on each request, because it re-resolves client IDs, registers the scripts and
        /// makes the postback registration that LoadPostData depends on. The base call comes first
        /// so the PreRender event fires before the scripts are built.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            String CopyLR = "";
            String CopyRL = "";
            String MoveAllLR = "";
            String MoveAllRL = "";
            String MoveLR = "";
            String MoveRL = "";
            String IDCombo = "";
            String IDList = "";

            // Only configured buttons are resolved; a local client ID left as "" keeps that
            // button's handler out of the startup script.
            if (ButtonCopyLR != "")
                CopyLR = BRIRENEXUtil.ButtonId(this, ButtonCopyLR);
            if (ButtonCopyRL != "")
                CopyRL = BRIRENEXUtil.ButtonId(this, ButtonCopyRL);
            if (ButtonMoveAllLR != "")
                MoveAllLR = BRIRENEXUtil.ButtonId(this, ButtonMoveAllLR);
            if (ButtonMoveAllRL != "")
                MoveAllRL = BRIRENEXUtil.ButtonId(this, ButtonMoveAllRL);
            if (ButtonMoveLR != "")
                MoveLR = BRIRENEXUtil.ButtonId(this, ButtonMoveLR);
            if (ButtonMoveRL != "")
                MoveRL = BRIRENEXUtil.ButtonId(this, ButtonMoveRL);
            // Scans only direct children of Parent, comparing exact type names, and stops once
            // both client IDs are found. If either list is missing, its ID stays "": the button
            // wiring below is skipped, but the function script is still emitted with the empty ID.
            foreach (Control cp in Parent.Controls)
            {
                if (cp.GetType().ToString() == "System.Web.UI.WebControls.DropDownList")
                {
                    if (cp.ID == LCombo)
                        IDCombo = cp.ClientID;
                }
                else if (cp.GetType().ToString() == "System.Web.UI.WebControls.ListBox")
                    if (cp.ID == RList)
                        IDList = cp.ClientID;
                if ((IDCombo != "") && (IDList != ""))
                    break;
            }
            // The key is per instance, so each ComboListLink on a page gets its own copy of the
            // functions under its own prefix.
            if (Page.IsStartupScriptRegistered(UniqueID.Replace(":", "") + "scriptComboListLink") == false)
            {
                string ss = "";
                // The hidden input starts empty on each render and is named so LoadPostData can
                // find it. BuildLists fills it with encoded text,value pairs joined by pipes, with
                // a caret between combo and list, e.g. "Red,1|Blue,2^Green,3", locating it by the
                // id ending in HiddenField.
                ss += @"<input type=""hidden"" value="""" name=""" + UniqueID.Replace(":", "") + "HT\" + id=\"" + UniqueID.Replace(":", "") + "HiddenField\">\n";
                // Move and Copy do nothing when any selected source option has the same text as an
                // option already in the target. Otherwise they append each selected option, and
                // Move then deletes the moved ones from the last index back, so earlier deletions
                // do not shift later indices. MoveAll appends each source option whose text is not
                // yet in the target, including ones it just appended. SortOptions sorts the
                // text,value pairs by their string form and rebuilds the list.
                ss += @"<script>
    function " + UniqueID.Replace(":", "") + @"BuildLists()
     {
        cbF = document.getElementById(""" + IDCombo + @""");
        lbT = document.getElementById(""" + IDList + @""");
        sf = """";
        st = """";
        for(i=0;i<cbF.options.length;i++)
        {
             if (i>0) 
                 sf = sf + ""|"" + encodeURIComponent(cbF.options[i].text) + "","" + encodeURIComponent(cbF.options[i].value);
             else 
                 sf = encodeURIComponent(cbF.options[i].text) + "","" + encodeURIComponent(cbF.options[i].value);
        }
        for(i=0;i<lbT.options.length;i++)
        {
            if (i>0) 
                st = st + ""|"" + encodeURIComponent(lbT.options[i].text) + "","" + encodeURIComponent(lbT.options[i].value);
            else 
                st = encodeURIComponent(lbT.options[i].text) + "","" + encodeURIComponent(lbT.options[i].value);
        }
        document.getElementById(""" + UniqueID.Replace(":", "") + @"HiddenField"").value = sf + ""^"" + st;
    }
    function " + UniqueID.Replace(":", "") + @"deleteOption(object,index)
    {
        object.options[index] = null;
    }
    function " + UniqueID.Replace(":", "") + @"addOption(object,text,value)
    {
        var defaultSelected = false;
        var selected = false;
        var optionName = new Option(text, value, defaultSelected, selected)
        object.options[object.length] = optionName;
        object.options[object.length-1].selected = false;
    }
    function " + UniqueID.Replace(":", "") + @"SortOptions(what)
    {
        var copyOption = new Array();
        for (var i=0;i<what.options.length;i++)
            copyOption[i] = new Array(what[i].text,what[i].value);
        copyOption.sort();
        for (var i=what.options.length-1;i>-1;i--)
            " + UniqueID.Replace(":", "") + @"deleteOption(what,i);
        for (var i=0;i<copyOption.length;i++)
            " + UniqueID.Replace(":", "") + @"addOption(what,copyOption[i][0],copyOption[i][1])
    }
    function " + UniqueID.Replace(":", "") + @"Move(cb1,lb2)
    {
        trash = new Array();
        var flag = true;
        for(var i=0;i<cb1.options.length;i++)
        {
            for(var j=0;j<lb2.options.length;j++)
            {
                if((cb1.options[i].selected)&&(cb1.options[i].text == lb2.options[j].text))
                {
                    flag = false;
                    break;
                }
            }
            if(!flag)break;
        }
        if(flag)
        {
            for(var i=0;i<cb1.options.length;i++)
            {
                if(cb1.options[i].selected)
                {
                    lb2.options[lb2.options.length] = new Option(cb1.options[i].text,cb1.options[i].value, false, false);
                    trash[trash.length] = i;
                }
            }
            for(var i=trash.length-1;i>-1;i--)
            {
                cb1.options[trash[i]] = null;
            }
        }
        cb1.selectedIndex = -1;
        lb2.selectedIndex = -1;
    }
    function " + UniqueID.Replace(":", "") + @"Copy(cb1,lb2)
    {
        trash = new Array();
        var flag = true;
        for(var i=0;i<cb1.options.length;i++)
        {
            for(var j=0;j<lb2.options.length;j++)
            {
                if((cb1.options[i].selected)&&(cb1.options[i].text == lb2.options[j].text))
                {
                    flag = false;
                    break;
                }
            }
            if(!flag)break;
        }
        if(flag)
        {
            for(var i=0;i<cb1.options.length;i++)
            {
                if(cb1.options[i].selected)
                {
                    lb2.options[lb2.options.length] = new Option(cb1.options[i].text,cb1.options[i].value, false, false);
                    trash[trash.length] = i;
                }
            }
        }
        cb1.selectedIndex = -1;
        lb2.selectedIndex = -1;
    }
    function  " + UniqueID.Replace(":", "") + @"MoveAll(cb1,lb2)
    {
        trash = new Array();
        var flag = true;
        var twice = false;
        for(var i=0;i<lb2.options.length;i++)
        {
            trash[trash.length] = i;
        }
        for(var i=0;i<cb1.options.length;i++)
        {
            twice = false;
            for(var j=0;j<lb2.options.length;j++)
            {
                if (cb1.options[i].text == lb2.options[j].text)
                {
                    twice = true;
				   }
            }
            if(!twice)
            {
	               lb2.options[lb2.options.length] = new Option(cb1.options[i].text,cb1.options[i].value, false, false);
                trash[trash.length] = i;
            }
        }
        for(var i=trash.length-1;i>-1;i--)
        {
            cb1.options[trash[i]] = null;
        }
        cb1.selectedIndex = -1;
        lb2.selectedIndex = -1;
    }
    function " + UniqueID.Replace(":", "") + @"MoveLR(state)
    {
        cbF = document.getElementById(""" + IDCombo + @""");
        lbT = document.getElementById(""" + IDList + @""");
        var status = state
        if (status == ""move"")
        {
            " + UniqueID.Replace(":", "") + @"Move(cbF,lbT);
        }
        else 
        {
             " + UniqueID.Replace(":", "") + @"Copy(cbF,lbT);
        }
";
                // MoveLR sends "move" to Move and anything else to Copy. The sort call is emitted
                // only when Sort is set, and before BuildLists so the hidden field records the
                // sorted order. The blocks below do the same for MoveAllLR, MoveRL and MoveAllRL;
                // the right-to-left ones use the list as source and sort the combo.
                if ((bool)ViewState["FSort"])
                    ss += @"        " + UniqueID.Replace(":", "") + "SortOptions(lbT);\n";
                ss += @"        " + UniqueID.Replace(":", "") + @"BuildLists();
    }
    function " + UniqueID.Replace(":", "") + @"MoveAllLR()
    {
        cbF = document.getElementById(""" + IDCombo + @""");
        lbT = document.getElementById(""" + IDList + @""");
        " + UniqueID.Replace(":", "") + @"MoveAll(cbF,lbT)
";
                if ((bool)ViewState["FSort"])
                    ss += @"        " + UniqueID.Replace(":", "") + "SortOptions(lbT);\n";
                ss += @"        " + UniqueID.Replace(":", "") + @"BuildLists();
    }
    function " + UniqueID.Replace(":", "") + @"MoveRL(state)
    {
        cbT = document.getElementById(""" + IDCombo + @""");
        lbF = document.getElementById(""" + IDList + @""");
        var status = state;
        if (status == ""move"")
        {
            " + UniqueID.Replace(":", "") + @"Move(lbF,cbT);
        }
        else 
        {
             " + UniqueID.Replace(":", "") + @"Copy(lbF,cbT);
        }
";
                if ((bool)ViewState["FSort"])
                    ss += @"        " + UniqueID.Replace(":", "") + "SortOptions(cbT);\n";
                ss += @"       " + UniqueID.Replace(":", "") + @"BuildLists();
    }
    function  " + UniqueID.Replace(":", "") + @"MoveAllRL()
    {
        cbT = document.getElementById(""" + IDCombo + @""");
        lbF = document.getElementById(""" + IDList + @""");
        " + UniqueID.Replace(":", "") + @"MoveAll(lbF,cbT)
";
                if ((bool)ViewState["FSort"])
                    ss += @"        " + UniqueID.Replace(":", "") + "SortOptions(cbT);\n";
                ss += @"       " + UniqueID.Replace(":", "") + @"BuildLists();
    }
</script>
";
                // A client script block is written near the top of the form, so these functions
                // exist before the startup script below refers to them.
                Page.RegisterClientScriptBlock(UniqueID.Replace(":", "") + "scriptComboListLink", ss);
            }
            // Buttons are wired only when both lists were found. Each configured button gets a
            // small handler that calls MoveLR or MoveRL with "copy" or "move", or calls MoveAllLR
            // or MoveAllRL.
            if ((IDCombo != "") && (IDList != ""))
            {
                string sf = "";
                sf = "<script>\n";
                // The handler is assigned only if the button's element exists in the page;
                // otherwise the browser shows an alert naming the property. The other five blocks
                // follow the same pattern.
                if (CopyLR != "")
                    sf += @"    function " + UniqueID.Replace(":", "") + @"fctCopyLR()
    {
        " + UniqueID.Replace(":", "") + @"MoveLR(""copy"")
    }
    if (document.getElementById('" + CopyLR + @"') != null)
    {
        document.getElementById('" + CopyLR + @"').onclick = " + UniqueID.Replace(":", "") + @"fctCopyLR;
    }
    else
    {
        alert(""Button assigned to CopyLR doesn't exist"")
    }
";
                if (CopyRL != "")
                    sf += @"    function " + UniqueID.Replace(":", "") + @"fctCopyRL()
    {
        " + UniqueID.Replace(":", "") + @"MoveRL(""copy"")
    }
    if (document.getElementById('" + CopyRL + @"') != null)
    {
        document.getElementById('" + CopyRL + @"').onclick = " + UniqueID.Replace(":", "") + @"fctCopyRL;
    }
    else
    {
        alert(""Button assigned to CopyRL doesn't exist"")
    }
";
                if (MoveLR != "")
                    sf += @"    function " + UniqueID.Replace(":", "") + @"fctMoveLR()
    {
        " + UniqueID.Replace(":", "") + @"MoveLR(""move"")
    }
    if (document.getElementById('" + MoveLR + @"') != null)
    {
        document.getElementById('" + MoveLR + @"').onclick = " + UniqueID.Replace(":", "") + @"fctMoveLR;
    }
    else
    {
        alert(""Button assigned to MoveLR doesn't exist"")
    }
";
                if (MoveRL != "")
                    sf += @"    function " + UniqueID.Replace(":", "") + @"fctMoveRL()
    {
        " + UniqueID.Replace(":", "") + @"MoveRL(""move"")
    }
    if (document.getElementById('" + MoveRL + @"') != null)
    {
        document.getElementById('" + MoveRL + @"').onclick = " + UniqueID.Replace(":", "") + @"fctMoveRL;
    }
    else
    {
        alert(""Button assigned to MoveRL doesn't exist"")
    }
";
                if (MoveAllLR != "")
                    sf += @"    function " + UniqueID.Replace(":", "") + @"fctMoveAllLR()
    {
        " + UniqueID.Replace(":", "") + @"MoveAllLR()
    }
    if (document.getElementById('" + MoveAllLR + @"') != null)
    {
        document.getElementById('" + MoveAllLR + @"').onclick = " + UniqueID.Replace(":", "") + @"fctMoveAllLR;
    }
    else
    {
        alert(""Button assigned to MoveAllLR doesn't exist"")
    }
";
                if (MoveAllRL != "")
                    sf += @"    function " + UniqueID.Replace(":", "") + @"fctMoveAllRL()
    {
        " + UniqueID.Replace(":", "") + @"MoveAllRL()
    }
    if (document.getElementById('" + MoveAllRL + @"') != null)
    {
        document.getElementById('" + MoveAllRL + @"').onclick = " + UniqueID.Replace(":", "") + @"fctMoveAllRL;
    }
    else
    {
        alert(""Button assigned to MoveAllRL doesn't exist"")
    }
";
                sf += "</script>\n";
                // Startup scripts are written at the end of the form, after the buttons, so
                // getElementById can find them when this runs.
                Page.RegisterStartupScript(UniqueID.Replace(":", "") + "scriptComboListLinkMoveLR", sf);
            }
            // Without this call LoadPostData would run only if a field were posted under this
            // control's UniqueID, and the hidden field uses a different name.
            Page.RegisterRequiresPostBack(this);
        }
        #endregion
    }
}
