/*
 * Extends AdvEdit into a text box that completes typed text against a list of strings. Render
 * writes a JavaScript function named after the control, then the input tag with focus, blur,
 * key-up and key-press handlers, then a hidden SELECT whose options are the items. On key-up the
 * script selects the first option that starts with the typed text, writes it into the field and
 * highlights the added tail. The items and the case flag live in ViewState. The collection's own
 * state is tracked, saved and loaded as the second half of a Pair, so these three overrides must
 * stay in step.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.Drawing;

namespace BraleTra
{
	#region AdvLUEdit
	/// <summary>
	/// Inner markup of the tag is parsed into the LookupItems property rather than into child
	/// controls.
	/// </summary>
	[ParseChildren(true,"LookupItems")]
	[
		ToolboxData("<{0}:AdvLUEdit runat=server></{0}:AdvLUEdit>"),
		DefaultProperty("LookupItems")
	]
	public class AdvLUEdit : AdvEdit
	{
		public AdvLUEdit():base()
		{
			// The defaults are stored in ViewState so the getters' casts never meet null; the items
			// survive postbacks through SaveViewState below.
			this.ViewState["FCaseSensitive"] = false;
			this.ViewState["FLookupItems"] = new System.Web.UI.WebControls.ListItemCollection();
		}

		[
		Category("Lookup"),
		DefaultValue(false),
		Description("Specifies if the lookup is case sensitive")
		]
		public bool CaseSensitive
		{
			get
			{
				return (bool)this.ViewState["FCaseSensitive"];
			}
			set
			{
				this.ViewState["FCaseSensitive"] = value;
			}
		}

		[
			Category("Lookup"),
			Description("Specifies the lookup items"),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
			PersistenceMode(PersistenceMode.InnerProperty)
		]
		public ListItemCollection LookupItems
		{
			get
			{
				return (ListItemCollection)this.ViewState["FLookupItems"];
			}
		}

		/// <summary>
		/// Hidden from the property browser; it only forwards to the base property.
		/// </summary>
		[Browsable(false)]
		public new bool Signed
		{
			get
			{
				return base.Signed;
			}
			set
			{
				base.Signed = value;
			}
		}

		/// <summary>
		/// The string becomes the item's text, and only Text is rendered later. Duplicates are
		/// kept, and the script picks the first match.
		/// </summary>
		public void AddLookup(string ALookup)
		{
			ListItem Item = new ListItem(ALookup);
			this.LookupItems.Add(Item);
		}

		// The collection is stored before tracking begins, so the StateBag never saves it; its own
		// state travels beside the base state.
		protected override void TrackViewState()
		{
			base.TrackViewState();
			((IStateManager)this.LookupItems).TrackViewState();
		}

		protected override object SaveViewState()
		{
			// Base state comes first and the items second; LoadViewState unpacks them in that
			// order.
			return new Pair(base.SaveViewState(), ((IStateManager)this.LookupItems).SaveViewState());
		}

		protected override void LoadViewState(object savedState)
		{
			base.LoadViewState(((Pair)savedState).First);
			((IStateManager)this.LookupItems).LoadViewState(((Pair)savedState).Second);
		}

		/// <summary>
		/// The id is UniqueID with colons removed. The SELECT gets that id plus "_ID", which the
		/// onKeyUp handler looks up by getElementById.
		/// </summary>
		private void RenderLookup(string id, HtmlTextWriter output)
		{
			output.WriteLine("<SELECT style=\"visibility:hidden;display:none;\" id=\"" + id + "_ID\">");
			foreach(ListItem item in (ListItemCollection)this.ViewState["FLookupItems"])
			{
				// Text fills both the option value, encoded for an attribute, and its label; the
				// script compares against the value.
				output.WriteLine(" <OPTION VALUE=\"" + HttpUtility.HtmlAttributeEncode(item.Text) + "\">" + HttpUtility.HtmlEncode(item.Text));
 			}

			output.WriteLine("</SELECT>");
		}

		protected override void Render(HtmlTextWriter output)
		{
			int etype;

			// Maps EditType to the integer code passed to AEKeyPress; any other type gives 0.
			switch (this.EditType)
			{
				case EType.Numeric : etype = 1; break;
				case EType.Float : etype = 2; break;
				case EType.UpperCase : etype = 3; break;
				case EType.MixedCase : etype = 4; break;
				case EType.LowerCase : etype = 5; break;
				case EType.Hex : etype = 6; break;
				default : etype = 0; break;
			}

			output.WriteLine("<Script Language=\"JavaScript\">						");
			// Stripping colons gives each control its own function name, e.g. "Form1:City" becomes
			// "Form1CityautoComplete".
			output.WriteLine("function " + this.UniqueID.Replace(":","") + "autoComplete(field,select,event)			");
			// Each later match overwrites bw, so an agent containing both "gecko" and "netscape"
			// ends as "netscape". Only "msie" takes the text-range path below.
			output.WriteLine("{\t\n\t\t\t\t\t\t\t\t\t\t\t\t\t  var agent = navigator.userAgent.toLowerCase();\n  var bw;\n  if (agent.indexOf(\"msie\") > 0)\n    bw = \"msie\";\n  if (agent.indexOf(\"gecko\") > 0)\n    bw = \"mozilla\";\n  if (agent.indexOf(\"opera\") > 0)\n    bw = \"opera\";\n  if (agent.indexOf(\"netscape\") > 0)\n    bw = \"netscape\";\n  var isIE = navigator.appName.indexOf(\"Microsoft\") != -1;\n  var key;\n");
			output.WriteLine(" var found = false;\t\t\t\t\t\t\t\t\t");
			output.WriteLine(" var s;											");
			output.WriteLine(" var lookup = new String(\"\");\t\t\t\t\t\t");
			output.WriteLine(" s = field.value;										");

			// Without case sensitivity both sides are upper-cased, so typing "lo" matches
			// "London".
			if (!(bool)this.ViewState["FCaseSensitive"])
			{
				output.WriteLine(" s = s.toUpperCase()									");
			}

			output.WriteLine(" for (var i = 0; i< select.options.length; i++)				");
			output.WriteLine(" {														");
			
			if ((bool)this.ViewState["FCaseSensitive"])
			{
				output.WriteLine("  lookup = select.options[i]['value'];				");
			}
			else
			{
				output.WriteLine("  lookup = select.options[i]['value'].toUpperCase();");
			}
			// A prefix test. An empty field matches the first option.
			output.WriteLine("  if (lookup.indexOf(s) == 0)								");
			output.WriteLine("  {															");
			output.WriteLine("   found = true;											");
			output.WriteLine("   break;													");
			output.WriteLine("  }															");
			output.WriteLine(" }														");
			// i keeps the matched index after the loop because var is function-scoped; the
			// completion code below reads options[i].
			output.WriteLine(" if (found) select.selectedIndex = i;						");
			output.WriteLine(" else       select.selectedIndex = -1;					");
			output.WriteLine("  if (bw == \"msie\"){\n    key = event.keyCode;\n");
			output.WriteLine(" if (field.createTextRange)										");
			output.WriteLine(" {														");
			// Key codes for backspace, delete, arrows, page up/down, end, home and insert.
			// Completion is skipped when key plus ";" appears here, so editing and navigation keys
			// do not refill the field.
			output.WriteLine("  var cursorKeys = \"8;46;37;38;39;40;33;34;35;36;45\";");
			output.WriteLine("  if (cursorKeys.indexOf(key+\";\") == -1)  ");
			output.WriteLine("  {														");
			output.WriteLine("   var r1 = field.createTextRange();						");
			output.WriteLine("   var oldValue = r1.text;								");
			output.WriteLine("   var newValue = found ? select.options[i]['value'] : oldValue;");
			output.WriteLine("   if (newValue != field.value)							");
			output.WriteLine("   {														");
			output.WriteLine("    field.value = newValue;								");
			output.WriteLine("    var rNew = field.createTextRange();					");
			// Selects from the old text length to the end. Typing "Lo" with item "London" leaves
			// "ndon" highlighted, so the next keystroke replaces it.
			output.WriteLine("    rNew.moveStart('character',oldValue.length);			");
			output.WriteLine("    rNew.select();										");
			output.WriteLine("   }														");
			output.WriteLine("  }														");
			output.WriteLine(" }\t\t\t\t\t\t\t\t\t\t\t\t\t  } else {\n    key = event.which;\n");
			output.WriteLine("  var cursorKeys = \"8;46;37;38;39;40;33;34;35;36;45\";");
			output.WriteLine("  if (cursorKeys.indexOf(key+\";\") == -1)  ");
			output.WriteLine("  {														");
			output.WriteLine("   var newValue = found ? select.options[i]['value'] : field.value;");
			output.WriteLine("   if (newValue != field.value)							");
			output.WriteLine("   {														");
			output.WriteLine("    field.value = newValue;								");
			// Same highlight for non-IE browsers. s has the typed length, whether upper-cased or
			// not.
			output.WriteLine("    field.setSelectionRange(s.length, newValue.length);	");
			output.WriteLine("   }														");
			output.WriteLine("  }														");
			output.WriteLine("}															");
			output.WriteLine("}															");
			output.WriteLine("</Script>													");

			string focus = "";
			string losefocus = "";
			string focuscolor = "";
			string losefocuscolor = "";
			
			// Border colours change only when FocusBorderColor is set; blur restores BorderColor.
			if (this.FocusBorderColor == Color.Empty)
			{
				focus = "";
				losefocus = "";
			}
			else
			{			
				focus = "this.style.borderColor='" + System.Drawing.ColorTranslator.ToHtml(this.FocusBorderColor) + "';";
				losefocus = "this.style.borderColor='" + System.Drawing.ColorTranslator.ToHtml(this.BorderColor) + "';";
			}

			if (this.FocusColor == Color.Empty)
			{
				focuscolor = "";
				losefocuscolor = "";
			}
			else
			{			
				focuscolor = "this.style.background='" + System.Drawing.ColorTranslator.ToHtml(this.FocusColor) + "';";
				if (this.BackColor == Color.Empty)
				{
					// With no BackColor, blur falls back to white.
					losefocuscolor = "this.style.background='#FFFFFF';";
				}
				else
				{
					losefocuscolor = "this.style.background='" + System.Drawing.ColorTranslator.ToHtml(this.BackColor) + "';";
				}
			}

			output.AddAttribute("OnFocus",focuscolor+focus);
			output.AddAttribute("OnBlur",losefocuscolor+losefocus);
			if (this.AutoFocus)
			{
				output.AddAttribute("OnMouseOver","this.focus()");
			}
			this.Style.Add("text-align",this.TextAlign.ToString().ToLower());
			output.AddAttribute("onKeyUp","return " + this.UniqueID.Replace(":","") + "autoComplete(this, document.getElementById('" + this.UniqueID.Replace(":","") + "_ID'),event)");
			// Key-press filtering receives the edit type code, sign flag, decimal point and
			// precision.
			output.AddAttribute("OnKeyPress","return AEKeyPress(this," + etype + ",event,"+ this.Signed.ToString().ToLower() + ",'" + this.DecimalPoint + "'," + this.Precision + ");");

			// RenderBeginTag writes the attributes queued above onto the input tag.
			this.RenderBeginTag(output);
			this.RenderContents(output);
			this.RenderEndTag(output);

			// The hidden list is skipped in the designer; at run time Site is null or not in
			// design mode.
			if ((this.Site == null) || (!this.Site.DesignMode))
				this.RenderLookup(this.UniqueID.Replace(":",""),output);
		}

		/// <summary>
		/// Adds nothing beyond the base pre-render.
		/// </summary>
		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
		}
	}

	#endregion AdvLUEdit
}
