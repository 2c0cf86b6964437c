/*
 * Gives a group of form fields a shared autocomplete dropdown built from rows entered earlier.
 * OnPreRender writes client script that keeps a per-instance array of rows, lists the rows
 * matching the typed text in a hidden div, and fills every listed field from the chosen row. On
 * blur, the script joins the field values with '~' into a hidden input. In Server mode,
 * LoadPostData appends unseen rows to PresetValues, view state carries them to the next request,
 * and OnPreRender writes them back into the array. In Cookies mode the script loads and saves rows
 * in a cookie named after the dropdown div.
 */
using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing.Design;

namespace BraleTra
{
	[ToolboxData("<{0}:AutoFormFill runat=server></{0}:AutoFormFill>")]
	[ParseChildren(true)]
	public class AutoFormFill : WebControl, IPostBackDataHandler
	{
		/// <summary>
		/// Items whose Control names OnPreRender resolves with FindControl; their order decides
		/// which '~' field each control receives in the generated affc function and in the blur
		/// concatenation.
		/// </summary>
		private ControlItemCollection formControls;
		private PersistModes persistMode;
		/// <summary>
		/// Rows each start with '#' and separate field values with ';'. Text before the first '#'
		/// is ignored because every split loop starts at index 1, so "#Ann;Lee#Bob;Ray" yields the
		/// rows "Ann;Lee" and "Bob;Ray".
		/// </summary>
		private string presetValues;
		private bool presetSort;
		/// <summary>
		/// Created inline so Render and OnPreRender can read its style properties without a null
		/// check, unless the setter assigns null.
		/// </summary>
		private AutoFormFillDropDown dropDown = new AutoFormFillDropDown();

		public enum PersistModes
		{
			Cookies,
			Server
		}

		public AutoFormFill() 
			: base()
		{
			formControls = new ControlItemCollection();
			persistMode = PersistModes.Server;
			presetValues = string.Empty;
			presetSort = false;
			base.Width = 30;
			base.Height = 30;
		}

        /// <summary>
        /// A collection of AutoComplete dropdown properties.
        /// </summary>
		[Description("Properties applicable to the rendering of the dropdown."), 
		BindableAttribute(true), 
		CategoryAttribute("Appearance"),
		DefaultValue(""),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		NotifyParentProperty(true),
		PersistenceMode(PersistenceMode.InnerProperty)]
		public AutoFormFillDropDown DropDown
		{
			get{return dropDown;}
			set{dropDown = value;}
		}

        /// <summary>
        /// Specifies the preset values to search for. Alternatively, the server can make use of these values as well, if the PersistMode property is set to PersistMode.Server.
        /// </summary>
		[Description("Preset the dropdown values."),
		Category("Data"),
		Browsable(true),
		ScriptEventParam("Start each line with '#' and use ';' as a separator for values. (#val1;val2;val3)"),
		EditorAttribute(typeof(BraleTra.Design.StringEditor),typeof(System.Drawing.Design.UITypeEditor))
		]
		public string PresetValues
		{
			get
			{
				return presetValues;
			}
			set
			{
				presetValues = value;
			}
		}

        /// <summary>
        /// This property is set to True whenever you want to sort the values specified by the PresetValues property.
        /// </summary>
		[Description("Sort the PresetValues alphabetically."),
		Category("Behavior"),
		Browsable(true),
		DefaultValue("false")]
		public bool PresetSort
		{
			get
			{
				return presetSort;
			}
			set
			{
				presetSort = value;
			}
		}

        /// <summary>
        /// Specifies how the entered values are persisted.
        /// </summary>
		[Description("Set the type of Persistance."),
		Category("Behavior"), 
		Browsable(true),
		DefaultValue(PersistModes.Server)]
		public PersistModes PersistMode
		{
			get{return persistMode;}
			set{persistMode = value;}
		}

        /// <summary>
        /// This collection contains a set of controls that are part of a specific parent in the Web Page.
        /// </summary>
		[Description("The form collection controls."),
		Category("Misc"),
		Browsable(true),
		DefaultValue(""),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content), 
		PersistenceMode( PersistenceMode.InnerProperty),
		Editor(typeof(BraleTra.ControlItemCollectionEditor), typeof(UITypeEditor))]
		public ControlItemCollection FormControls
		{
			// There is no setter, so designer content serialization fills this same collection
			// instance.
			get { return this.formControls; }
		}

        #region IPostBackDataHandler Members

        /// <summary>
        /// LoadPostData always returns true, so the framework calls this method, but nothing is
        /// raised.
        /// </summary>
        void IPostBackDataHandler.RaisePostDataChangedEvent()
		{
		}

		/// <summary>
		/// Runs because OnPreRender calls RegisterRequiresPostBack. The postDataKey argument is
		/// ignored; the key read is UniqueID without colons plus "HT", which is the name of the
		/// hidden input written by Render.
		/// </summary>
		bool IPostBackDataHandler.LoadPostData(string postDataKey, System.Collections.Specialized.NameValueCollection values)
		{
			if (this.PersistMode == PersistModes.Server)
			{
				string newValue = values[this.UniqueID.Replace(":","") + "HT"];
				// Assumes the hidden field was posted; if the key is absent the value is null and
				// Length throws. A post of blank fields is only '~' separators and stores nothing.
				if (newValue.Trim('~').Length > 0)
				{
					bool found = false;
					// A stored row counts as found when it appears, case-insensitively, anywhere
					// inside the posted text with '~' turned into ';'. For example, stored
					// "#ann;lee" against the post "Ann~Lee~" gives "ann;lee;", which contains
					// "ann;lee", so nothing is appended.
					if (this.PresetValues.IndexOf("#") >= 0)
					{
						string[] arValues = this.PresetValues.Split(new char[] {'#'});
						for (int i = 1; i < arValues.Length; i++)
							if (newValue.ToLower().Replace('~',';').IndexOf(arValues[i].ToLower()) >= 0)
							{
								found = true;
								break;
							}
					}
					// The appended row keeps the trailing separator, so a post of "Bob~Ray~" adds
					// "#Bob;Ray;". The change persists only through SaveViewState.
					if (!found)
						this.PresetValues += "#" + newValue.Replace('~',';');
				}
			}
			// Returns true in both modes, even when nothing was stored.
			return true;
		}

		#endregion

		#region overrides

		protected override void RenderContents(HtmlTextWriter output)
		{
			// Only the designer sees this placeholder text; at run time the base contents are
			// rendered.
			if (this.Site != null && this.Site.DesignMode == true)
			{
				output.Write("[AutoFormFill]");
			}
			else
				base.RenderContents (output);
		}

        /// <summary>
        /// In design mode this sets Owner on items that lack one and adds a font style. At run time
        /// it writes the hidden input and the dropdown div ahead of the control's own tag. Both
        /// paths then render the begin tag, contents and end tag.
        /// </summary>
        protected override void Render(HtmlTextWriter output)
        {
            if (this.Site != null && this.Site.DesignMode == true)
            {
                foreach (ControlItem ctrlItem in this.FormControls)
                {
                    if (ctrlItem.Owner == null)
                    {
                        ctrlItem.Owner = this;
                    }
                }
                output.AddStyleAttribute(System.Web.UI.HtmlTextWriterStyle.FontFamily, "Verdana");
                output.AddStyleAttribute(System.Web.UI.HtmlTextWriterStyle.FontSize, "10");
            }
            else
            {
                // The name (UniqueID without colons + "HT") is the key LoadPostData reads. The id
                // (+ "HiddenField") is the element the generated fctBlur writes into. The value
                // starts empty and only script sets it.
                output.WriteLine("<input type=\"hidden\" value=\"\" name=\"" + this.UniqueID.Replace(":", "") + "HT\" id=\"" + this.UniqueID.Replace(":", "") + "HiddenField\">");
                string sabAttr = string.Empty;
                if (this.Font.Name != string.Empty)
                    sabAttr += "font-family:" + this.Font.Name + ";";
                if (this.Font.Bold)
                    sabAttr += "font-weight:bold;";
                if (this.Font.Italic)
                    sabAttr += "font-style:italic;";
                if (this.Font.Underline)
                    sabAttr += "text-decoration:underline;";
                // font-size is added only when the size's string form is not empty.
                if (this.Font.Size.ToString() != string.Empty)
                    sabAttr += "font-size:" + this.Font.Size + ";";
                // The div starts with display:none and absolute position; affFctChange fills it,
                // positions it under the field and shows it.
                sabAttr += "border:" + this.DropDown.BorderWidth + " " + this.DropDown.BorderStyle + " " + RGBtoHex(this.DropDown.BorderColor) + ";display:none;position:absolute;z-index:9999;background:" + RGBtoHex(this.DropDown.BackColor) + ";color:" + RGBtoHex(this.DropDown.ForeColor) + ";width:auto;height:auto;padding:2px;cursor:pointer;";

                // GradientType is 1 for Horizontal and 0 for anything else. The filter is added
                // only when both BackColor and BackColorTo are set.
                int GradientDirection = 0;
                if (this.DropDown.GradientDirection == BraleTra.GradientDirection.Horizontal)
                    GradientDirection = 1;
                if ((this.DropDown.BackColor != System.Drawing.Color.Empty) && (this.DropDown.BackColorTo != System.Drawing.Color.Empty))
                    sabAttr += "FILTER: progid:DXImageTransform.Microsoft.Gradient(GradientType=" + GradientDirection + ",StartColorStr=" + RGBtoHex(this.DropDown.BackColor) + ",EndColorStr=" + RGBtoHex(this.DropDown.BackColorTo) + ")";

                // The id ClientID + "dd" is what the script fills and hides. In Cookies mode it is
                // also the cookie name.
                output.WriteLine("<div style=\"" + sabAttr + "\" id=\"" + this.ClientID + "dd\">");
                output.WriteLine("</div>");
            }
            this.RenderBeginTag(output);
            this.RenderContents(output);
            this.RenderEndTag(output);
        }

        /// <summary>
        /// Builds one script block in this order: globals and shared helpers, field handlers (only
        /// when at least one field resolved), Server-mode preset rows, then affe/affl/affc, before
        /// registering. It ends with RegisterRequiresPostBack so LoadPostData runs.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            // ClientID prefixes every per-instance global and function so two instances on one
            // page keep separate state. The unprefixed helpers (isIE, arSub, aff*) are redefined
            // by each instance's block.
            string sabCtrl = this.ClientID;
            base.OnPreRender(e);
            System.Collections.Specialized.StringCollection arFormCtrls = new System.Collections.Specialized.StringCollection();
            Control ctrl = null;

            foreach (ControlItem ctrlItem in this.FormControls)
            {
                // Lookup runs in this control's naming container. Names that do not resolve are
                // skipped, so affc field indices count only the resolved controls.
                ctrl = this.FindControl(ctrlItem.Control);
                if (ctrl != null)
                    arFormCtrls.Add(ctrl.ClientID);
            }
            string sabHgl1 = string.Empty, sabHgl2 = string.Empty;
            if (this.DropDown.HighlightStyle.BackColor != System.Drawing.Color.Empty)
                sabHgl1 += "background-color:" + RGBtoHex(this.DropDown.HighlightStyle.BackColor) + ";";
            if (this.DropDown.HighlightStyle.ForeColor != System.Drawing.Color.Empty)
                sabHgl1 += "color:" + RGBtoHex(this.DropDown.HighlightStyle.ForeColor) + ";";
            if (this.DropDown.HighlightStyle.Bold)
                sabHgl1 += "font-weight:bold;";
            if (this.DropDown.HighlightStyle.Italic)
                sabHgl1 += "font-style:italic;";
            if (this.DropDown.HighlightStyle.Underline)
                sabHgl1 += "text-decoration:underline;";
            // The \\' pairs become \' in the script because the span is pasted inside a
            // single-quoted script literal. For example, a red BackColor gives <span
            // style=\'background-color:#FF0000;\'>.
            if (sabHgl1.Length > 0)
            {
                sabHgl1 = "<span style=\\'" + sabHgl1 + "\\'>";
                sabHgl2 = "</span>";
            }

            string scriptGlobVars = string.Empty;
            // si is the highlighted list position and m is the last listed match, with -1 meaning
            // none. arValues holds rows with '~' between fields. firstBlur and firstAValue serve
            // SavePersistent.
            scriptGlobVars += " isIE = navigator.appName.indexOf(\"Microsoft\") != -1;\n" +
                "var " + sabCtrl + "firstBlur = true;\n" +
                "var " + sabCtrl + "firstAValue;\n" +
                "var " + sabCtrl + "si = -1;\n" +
                "var " + sabCtrl + "m = -1;\n" +
                "var " + sabCtrl + "arValues = new Array;\n"; 

            // While the list is open, every form's onsubmit is saved and replaced with one that
            // returns false, so Enter picks a row instead of submitting. The arSub.length check
            // stops a second call from saving the blockers over the originals. Handlers are
            // restored by form index.
            scriptGlobVars += "var arSub = new Array();\n" +
                "function affDisableSubmit()\n" +
                "{\n" +
                "  if (arSub.length == 0)\n" +
                "  {\n" +
                "    for (var i = 0; i < document.forms.length; i++)\n" +
                "    {\n" +
                "      arSub[arSub.length] = document.forms[i].onsubmit;\n" +
                "      document.forms[i].onsubmit = function(){return false;};\n" +
                "    }\n" +
                "  }\n" +
                "}\n" +
                "function affEnableSubmit()\n" +
                "{\n" +
                "  if (arSub.length > 0)\n" +
                "  {\n" +
                "    for (var i = 0; i < arSub.length; i++)\n" +
                "    {\n" +
                "      document.forms[i].onsubmit = arSub[i];\n" +
                "    }\n" +
                "    arSub = new Array();\n" +
                "  }\n" +
                "}\n";
            // Uses attachEvent where it exists, storing a wrapper that passes window.event;
            // otherwise it uses addEventListener.
            scriptGlobVars += "function affAddEvent( obj, type, fn ) {\n" +
                "  if ( obj.attachEvent ) {\n" +
                "    obj['e'+type+fn] = fn;\n" +
                "    obj[type+fn] = function(){obj['e'+type+fn]( window.event );}\n" +
                "    obj.attachEvent( 'on'+type, obj[type+fn] );\n" +
                "  } else\n" +
                "    obj.addEventListener( type, fn, false );\n" +
                "}\n";
            // Row text is encoded before it reaches innerHTML.
            scriptGlobVars += "function affHtmlEncode(s) {\n" +
                "  return String(s).replace(/&/g, '&amp;').replace(/</g, '&lt;').replace(/>/g, '&gt;').replace(/\"/g, '&quot;').replace(/'/g, '&#39;');\n" +
                "}\n";

            if (arFormCtrls.Count > 0)
            {
                // On keyup the list is rebuilt. A row matches when any of its '~' fields starts
                // with the typed text, ignoring case. For example, typing "bo" matches the row
                // "Ann~Bob" through "Bob".
                scriptGlobVars += "\n" +
                    "    function " + sabCtrl + "affFctChange(el, e)\n" +
                    "    {\n" +
                    "      " + this.ClientID + "m = -1;\n" +
                    "      var key;\n" +
                    "      if (isIE) key = event.keyCode; else key = e.which;\n" +
                    "      document.getElementById('" + this.ClientID + "dd').innerHTML = '';\n" +
                    "      var arTemp = " + this.ClientID + "arValues.slice();\n" +
                    "      for (j = 0; j < " + this.ClientID + "arValues.length; j++)\n" +
                    "      {\n" +
                    "        var found = false;\n" +
                    "        var sVal = " + this.ClientID + "arValues[j].split('~');\n" +
                    "        for (var k = 0; k < sVal.length; k++)\n" +
                    "        {\n" +
                    "          if (sVal[k].toLowerCase().indexOf(el.value.toLowerCase()) == 0)\n" +
                    "            found = true;\n" +
                    "        }\n" +
                    "        if (found)\n" +
                    "        {\n" +
                    "          " + this.ClientID + "m++;\n" +
                    "          var myVal = arTemp[j];\n";
                // Highlights the first case-insensitive occurrence within the whole row and
                // encodes each piece around the span. For example, typing "bo" in the row
                // "Ann~Bob" gives tmpVal "Bo" at position 4, so the output is "Ann~", the span
                // holding "Bo", then "b".
                scriptGlobVars += "          var tmpVal = myVal.substring(myVal.toLowerCase().indexOf(el.value.toLowerCase()), myVal.toLowerCase().indexOf(el.value.toLowerCase()) + el.value.length);\n" +
                    "          var tmpPos = myVal.indexOf(tmpVal);\n" +
                    "          if (tmpPos >= 0)\n" +
                    "            myVal = affHtmlEncode(myVal.substring(0, tmpPos)) + '" + sabHgl1 + "' + affHtmlEncode(tmpVal) + '" + sabHgl2 + "' + affHtmlEncode(myVal.substring(tmpPos + tmpVal.length));\n" +
                    "          else\n" +
                    "            myVal = affHtmlEncode(myVal);\n";

                // Without a Format, '~' becomes ', '. With one, each %n is replaced by field n;
                // for example, "%1 (%2)" with "Ann~Bob" gives "Ann (Bob)". Only the first
                // occurrence of each %n is replaced.
                if (this.DropDown.Format == string.Empty)
                {
                    scriptGlobVars += "          myVal = myVal.replace(/~/g, ', ').substring(0, myVal.replace(/~/g, ', ').length)\n";
                }
                else
                {
                    scriptGlobVars += "          sMyVal = myVal.split('~');\n" +
                        "          myVal = '" + this.DropDown.Format + "';\n" +
                        "          for (var n = 0; n < sMyVal.length; n++)\n" +
                        "            myVal = myVal.replace('%' + (n+1) + '', sMyVal[n]);\n";
                }
                // List entries are numbered 0..m, but each hidden myIndex input holds j, the row's
                // position in arValues, which affc reads. The div is placed one pixel above the
                // field's bottom edge by summing offsets up the offsetParent chain. Keys 13 and 27
                // close the list, 40 and 38 move the highlight, and other keys clear it. An empty
                // list or empty field calls fctBlur.
                scriptGlobVars += "          document.getElementById('" + this.ClientID + "dd').innerHTML += '<div id=\\'" + sabCtrl + "mydiv'+" + sabCtrl + "m+'\\' style=\\'width:auto;padding:2px;\\' onmouseover=\\'" + sabCtrl + "affe(' + " + sabCtrl + "m + ')\\' onmouseout=\\'" + sabCtrl + "affl(' + " + sabCtrl + "m + ')\\' onmousedown=\\'" + sabCtrl + "affc(' + j + ', \"' + el.id + '\")\\'><input type=\\'hidden\\' id=\\'" + sabCtrl + "myIndex'+" + sabCtrl + "m+'\\' value=\\''+j+'\\'>' + myVal + '</div>';\n" +
                    "        }\n" +
                    "      }\n" +
                    "     if ((document.getElementById('" + this.ClientID + "dd').innerHTML != '') && (el.value != ''))\n" +
                    "     {\n"+
                    "       affDisableSubmit();\n" +
                    "       var mydiv = document.getElementById('" + this.ClientID + "dd');\n" + 
                    "       var parentLeft = 0;" +
                    "       var parentTop = 0;" +
                    "       var mydiv = document.getElementById('" + sabCtrl + "dd');" +
                    "       mydiv.style.position = 'absolute';" +
                    "       var elParent = el;" +
                    "       do {" +
                    "         parentLeft += elParent.offsetLeft;" +
                    "         parentTop += elParent.offsetTop;" +
                    "       }" +
                    "       while (( elParent = elParent.offsetParent));" +
                    "       mydiv.style.top = (parentTop + el.offsetHeight - 1) + 'px';" +
                    "       mydiv.style.left = (parentLeft) + 'px';" +
                    "       mydiv.style.display = '';\n" +
                    "      if ( (key == 13) || (key == 27) )\n"+
                    "         " + this.ClientID + "fctBlur()\n" +
                    "      else if (key == 40)\n" +
                    "      {\n" +
                    "        if (" + this.ClientID + "si < " + this.ClientID + "m)\n" +
                    "          " + this.ClientID + "affe(" + this.ClientID + "si+1);\n" +
                    "        else\n" +
                    "          " + this.ClientID + "affe(" + this.ClientID + "si);\n" +
                    "      }\n" +
                    "      else if (key == 38) \n" +
                    "      {\n" +
                    "        if (" + this.ClientID + "si > 0) \n" +
                    "          " + this.ClientID + "affe(" + this.ClientID + "si-1);\n" +
                    "        else\n" +
                    "          " + this.ClientID + "si = -1;\n" +
                    "      }\n" +
                    "      else\n" +
                    "        " + this.ClientID + "si = -1;\n" +
                    "     }\n" +
                    "     else\n" +
                    "       " + this.ClientID + "fctBlur();\n" +
                    "    }\n" +
                    "    function " + sabCtrl + "fctBlur()\n" +
                    "   {\n" +
                    "     " + this.ClientID + "m = -1;\n" +
                    "     " + this.ClientID + "si = -1;\n" +
                    "     document.getElementById('" + this.ClientID + "dd').style.display = 'none';\n" +
                    "     document.getElementById('" + this.UniqueID.Replace(":", "") + "HiddenField').value = ''";
                // Each field's value is followed by '~', in arFormCtrls order, so "Ann" and "Lee"
                // become "Ann~Lee~".
                foreach (string cName in arFormCtrls)
                {
                    if (cName.Length > 0)
                        scriptGlobVars += " + document.getElementById('" + cName + "').value + '~'";
                }
                scriptGlobVars += ";\n";
                // In Cookies mode every blur also writes the joined value to the cookie.
                if (this.PersistMode == PersistModes.Cookies)
                {
                    scriptGlobVars += sabCtrl + "SavePersistent('" + this.ClientID + "dd',document.getElementById('" + this.UniqueID.Replace(":", "") + "HiddenField').value);\n";
                }
                scriptGlobVars += "       affEnableSubmit();\n" +
                    "    }\n";

                // For each field: a click keeps focus in the field when a mouseup on a list row
                // leaves focus on the body; keyup runs the match; Enter or Tab with a highlighted
                // row picks it and cancels the default action; blur closes the list. Browser
                // autocomplete is turned off.
                foreach (string cName in arFormCtrls)
                {
                    if (cName.Length > 0)
                    {
                        scriptGlobVars += "    if (document.getElementById('" + cName + "') != null)\n" +
                            "    {\n" +
                            "      affAddEvent(document.getElementById('" + cName + "') , 'click', function (e)\n" +
                            "        {\n" +
                            "          document.onmouseup = function()\n" +
                            "          {\n" +
                            "            if (document.activeElement == document.body) document.getElementById('" + cName + "').focus();\n" +
                            "            document.onmouseup = null;\n" +
                            "          };\n" +
                            "        }\n" +
                            "      );\n"+
                            "      affAddEvent(document.getElementById('" + cName + "') , 'keyup', function (e)\n" +
                            "        {\n" +
                            "          return " + this.ClientID + "affFctChange(document.getElementById('" + cName + "'), e);\n" +
                            "        }\n" +
                            "      );\n" +
                            "      affAddEvent(document.getElementById('" + cName + "') , 'keydown', function (e)\n" +
                            "     {\n" +
                            "       var key;\n" +
                            "       if (isIE) key = event.keyCode; else key = e.which;\n" +
                            "       if ( (key == 13) || (key == 9) )\n" +
                            "        {\n" +
                            "          if (document.getElementById('" + this.ClientID + "myIndex' + " + this.ClientID + "si))\n" +
                            "          {\n" +
                            "            var index = document.getElementById('" + this.ClientID + "myIndex' + " + this.ClientID + "si).value;\n" +
                            "            " + this.ClientID + "affc(index);\n"+
                            "          document.getElementById('" + cName + "').focus();\n" +
                            "            if (isIE) event.returnValue = false; else e.preventDefault();\n" +
                            "          }\n" +
                            "        }\n" +
                            "     }\n" +
                            "      );\n" +
                            "      affAddEvent(document.getElementById('" + cName + "') , 'blur', function ()\n" +
                            "     {\n" +
                            "        " + this.ClientID + "fctBlur();\n" +
                            "     }\n" +
                            "      );\n" +
                            "     document.getElementById('" + cName + "').autocomplete = 'off';\n" +
                            "    }\n" +
                            "    else\n" +
                            "    {\n" +
                            "        alert(\"Control assigned to " + cName + " doesn't exist\")\n" +
                            "    }\n";
                    }
                }
            }

            // Rows are written with newlines removed, ';' turned into '~' and escaped for a
            // single-quoted literal. For example, "#Ann;Lee\r\n#Bob;Ray" gives "Ann~Lee" and
            // "Bob~Ray".
            if (this.PersistMode == PersistModes.Server)
            {
                if (this.PresetValues.IndexOf("#") >= 0)
                {
                    string[] arValues = this.PresetValues.Replace(System.Environment.NewLine, "").Split(new char[] { '#' });
                    for (int i = 1; i < arValues.Length; i++)
                    {
                        scriptGlobVars += "" + sabCtrl + "arValues[" + sabCtrl + "arValues.length] = '" + EscapeScriptString(arValues[i].Replace(';', '~')) + "';\n";
                    }
                    if (this.PresetSort)
                    {
                        scriptGlobVars += "  " + sabCtrl + "arValues.sort();\n";
                    }
                }
            }
            // affl sets si to -1 for every listed entry, so si is assigned only after the loop.
            scriptGlobVars += "function " + sabCtrl + "affe(index)\n" +
                "{\n" +
                "  for (var i = 0; i <= " + this.ClientID + "m; i++)\n" +
                    "    " + this.ClientID + "affl(i);\n" +
                    "  var el = document.getElementById('" + sabCtrl + "mydiv'+index);\n" +
                    "  el.style.backgroundColor = '" + RGBtoHex(this.DropDown.HoverColor) + "';\n" +
                    "  el.style.color = '" + RGBtoHex(this.DropDown.HoverForeColor) + "';\n" +
                    "  " + this.ClientID + "si = index;\n" +
                    "}\n";
            // affc splits the row and assigns field n to the n-th resolved control, counted by
            // iCounter in the same order as the blur concatenation.
            scriptGlobVars += "function " + sabCtrl + "affl(index)\n" +
                "{\n" +
                    "  var el = document.getElementById('" + sabCtrl + "mydiv'+index);\n" +
                    "  el.style.backgroundColor = '';\n" +
                    "  el.style.color = '" + RGBtoHex(this.DropDown.ForeColor) + "';\n" +
                    "  " + this.ClientID + "si = -1;\n" +
                    "}\n"+
                "function " + sabCtrl + "affc(index)\n" +
                "{\n" +
                " var myval = " + sabCtrl + "arValues[parseInt(index)];\n" +
                " sVal = myval.split('~');\n";
            int iCounter = 0;

            foreach (string cName in arFormCtrls)
            {
                scriptGlobVars += "    if (document.getElementById('" + cName + "') != null)\n" +
                    "    {\n" +
                    "        document.getElementById('" + cName + "').value = sVal[" + iCounter + "];\n" +
                    "    }\n";
                iCounter++;
            }
            scriptGlobVars += "}\n";

            // The key includes UniqueID, so each instance registers its block once per page.
            Page.RegisterStartupScript(this.UniqueID.Replace(":", "") + "scriptListLink", "<script>\n" + scriptGlobVars + "\n</script>");
            string scriptPersist = string.Empty;
            // The LoadPersistent call goes out as a startup script, while its definition goes into
            // a client script block that the page emits earlier in the form.
            if (this.PersistMode == PersistModes.Cookies)
            {
                scriptPersist = sabCtrl + "LoadPersistent('" + this.ClientID + "dd');\n";
                Page.RegisterStartupScript(sabCtrl + "PersistAFF", "<script>\n" + scriptPersist + "\n</script>");
                scriptPersist = string.Empty;
                // Spaces become '|' before the cookie string is split on ';' and '='. The '|' left
                // from the space after each ';' is stripped from names, and affInsertBlanks
                // restores the spaces in the value. LoadPersistent appends each '#' row to
                // arValues.
                scriptPersist += "\nfunction affGetCookieValue(s,n) {\n" +
                    " s=affRemoveBlanks(s)\n" +
                    " var pairs=s.split(\";\")\n" +
                    " for(var i=0;i<pairs.length;++i) {\n" +
                    " var pairSplit=pairs[i].split(\"=\")\n" +
                    "  su = pairSplit[0];\n" +
                    "  if (su.charAt(0) == \"|\")\n" +
                    "      su  = su.substring(1,su.length);\n" +
                    "  if(su==n) {\n" +
                    "  if(pairSplit.length>1) return (pairSplit[1])\n" +
                    "  else return \"\"\n" +
                    "   }\n" +
                    "  }\n" +
                    " return \"\"\n" +
                    "}\n" +
                    "function affRemoveBlanks(s) {\n" +
                    " var temp=\"\"\n" +
                    " for(var i=0;i<s.length;++i) {\n" +
                    " var c=s.charAt(i)\n" +
                    "  if(c!=\" \") temp += c;\n" +
                    "  else temp += \"|\";\n" +
                    "  }\n" +
                    " return temp\n" +
                    "}\n" +
                    "function affInsertBlanks(s) {\n" +
                    " var temp=\"\"\n" +
                    " for(var i=0;i<s.length;++i) {\n" +
                    " var c=s.charAt(i)\n" +
                    "  if(c!=\"|\") temp += c;\n" +
                    "  else temp += \" \";\n" +
                    "  }\n" +
                    " return temp\n" +
                    "}\n" +
                    "function " + sabCtrl + "LoadPersistent(CompName)\n" +
                    " {\n" +
                    "  s = document.cookie;\n" +
                    "  s = affGetCookieValue(s,CompName);\n" +
                    "  s = affInsertBlanks(s);\n" +
                    "  var splitS = s.split('#');\n" +
                    "  for (i = 1; i < splitS.length; i++)\n" +
                    "    " + this.ClientID + "arValues[" + this.ClientID + "arValues.length] = splitS[i];\n";
                if (this.PresetSort)
                {
                    scriptPersist += "  " + this.ClientID + "arValues.sort();\n";
                }
                // The first blur caches the cookie in firstAValue. Each save adds '#' plus the new
                // value unless that text is already contained, and later blurs build on the cached
                // value, so a page visit adds only its latest entry. The cookie expires after one
                // year.
                scriptPersist += " }\n" +
                    "function " + sabCtrl + "SavePersistent(CompName,AValue)\n" +
                    " {\n" +
                    "  if (" + this.ClientID + "firstBlur)\n" +
                    "  {\n" +
                    "    p = document.cookie;\n" +
                    "    p = affGetCookieValue(p,CompName);\n" +
                    "    p = affInsertBlanks(p);\n" +
                    "    if (p.indexOf(AValue) < 0)\n" +
                    "      AValue = p + '#' + AValue;\n" +
                    "    else\n" +
                    "      AValue = p;\n" +
                    "    " + this.ClientID + "firstAValue = p;\n" +
                    "    " + this.ClientID + "firstBlur = false;\n" +
                    "  }\n" +
                    "  else\n" +
                    "  {\n" +
                    "    if (" + this.ClientID + "firstAValue.indexOf(AValue) < 0)\n" +
                    "      AValue = " + this.ClientID + "firstAValue + '#' + AValue;\n" +
                    "    else\n" +
                    "      AValue = " + this.ClientID + "firstAValue;\n" +
                    "  }\n" +
                    "  var expDate = new Date();\n" +
                    "  expDate.setFullYear(expDate.getFullYear() + 1);\n" +
                    "  expirationDate = expDate.toUTCString();\n" +
                    "  s = CompName+\"=\"+AValue+\";expires=\"+expirationDate;\n" +
                   "  document.cookie = s;\n" +
                    " }\n";

                // The key holds ClientID, so each instance registers its own Load and Save
                // functions; the shared cookie helpers are repeated in each block.
                Page.RegisterClientScriptBlock(sabCtrl + "AFFCookies", "<script>\n" + scriptPersist + "\n</script>");
            }
            // Without this call, LoadPostData would not run for this control.
            Page.RegisterRequiresPostBack(this);
        }

        /// <summary>
        /// Restores presetValues only when view state holds an entry, so a missing entry leaves the
        /// declared value.
        /// </summary>
        protected void LoadFromViewState()
		{
			string sabCtrl = this.ClientID;
			object presetValuesAUX = ViewState["PresetValues"];
			if(presetValuesAUX != null)
				this.presetValues = (string) presetValuesAUX;
		}

		protected override void LoadViewState( object savedState )
		{
			base.LoadViewState( savedState );
			LoadFromViewState();
		}

		/// <summary>
		/// The value is stored before the base call serializes view state, so rows appended in
		/// LoadPostData survive the round trip.
		/// </summary>
		protected override object SaveViewState()
		{
			ViewState["PresetValues"] = this.PresetValues;
			return base.SaveViewState ();
		}

		/// <summary>
		/// Reads the entry before tracking begins.
		/// </summary>
		protected override void TrackViewState()
		{
			LoadFromViewState();
			base.TrackViewState ();
		}
		#endregion
		
		#region helper functions
		
		/// <summary>
		/// Masks off alpha, so Color.Red (ARGB FFFF0000) gives "#FF0000", and Color.Empty, whose
		/// ARGB is 0, gives "#000000".
		/// </summary>
		protected string RGBtoHex(System.Drawing.Color myColor)
		{
			int myIntColor = myColor.ToArgb();
			string myHexColor = string.Format("#{0:X6}", myIntColor & 0xFFFFFF);
			return myHexColor;
		}

		/// <summary>
		/// Backslashes are doubled first so the added escapes are not doubled again. "&lt;/" is
		/// broken so a row cannot close the script tag. For example, O'Neil becomes O\'Neil.
		/// </summary>
		protected string EscapeScriptString(string text)
		{
			if (text == null)
				return string.Empty;
			return text.Replace("\\", "\\\\").Replace("'", "\\'").Replace("</", "<\\/");
		}

        #endregion
    }
}
