/*
 * Renders a textarea that the browser keeps within a character limit, with a label that can show
 * the available, maximum and used counts. The constructor seeds ViewState, and every property
 * reads and writes that ViewState directly. OnPreRender registers the control for postback
 * handling and queues a startup call to the counter script. Render emits that script, a hidden
 * remaining-count field, the label and the textarea. LoadPostData reads the posted textarea back
 * into Text. Every script name, element id and form field is prefixed with GetUniqueName, so each
 * instance on a page has its own.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace BraleTra {
	/// ---------------------------------------------------------------------------------
	/// <summary>
	///   Working Textarea limiter.
	///   Limits the number of characters that are allowed to be typed into a textarea.<br/>
	///	  Usage: &lt;{0}:TextAreaLimiter runat=server&gt;&lt;/{0}:TextAreaLimiter&gt;
	/// </summary>
	/// ---------------------------------------------------------------------------------
	[DefaultPropertyAttribute("Text")]
	[ToolboxData("<{0}:TextAreaLimiter runat=server></{0}:TextAreaLimiter>")]
	public class TextAreaLimiter : System.Web.UI.WebControls.WebControl, IPostBackDataHandler {

		/// <summary>
		/// Initializes the ViewState Variables
		/// </summary>
		public TextAreaLimiter() {
			// Every key is seeded here because the property getters cast the stored values without
			// null checks.
			ViewState["FText"]          = "";
			ViewState["FCharacterLimit"] = 300;
			ViewState["FLabelText"] = "{0}";
			ViewState["FLabelPosition"] = ELabelPosition.TopLeft;
		}

		// ---------------------------------------------------------------------------------
		/// <summary>
		/// Textarea value.
		/// </summary>
		/// -------------------------------------------------------------------
		[
		Bindable(true),
		Category("Appearance"),
		Description("Textarea value.")
		]
		public string Text {
			get {return (string) this.ViewState["FText"];}
			set { this.ViewState["FText"] = value;}
		}

		// ---------------------------------------------------------------------------------
		/// <summary>
		/// Maximum number of Characters.
		/// </summary>
		/// -------------------------------------------------------------------
		[
		Bindable(true),
		Category("Behavior"),
		Description("Maximum number of Characters.")
		]
		public int CharacterLimit {
			// This is an unboxing cast, so the stored value must be a boxed int.
			get {return (int) this.ViewState["FCharacterLimit"];}
			set { this.ViewState["FCharacterLimit"] = value;}
		}

		// ---------------------------------------------------------------------------------
		/// <summary>
		/// Label Text. {0} = available chars, {1} = max chars, {2} = used chars
		/// </summary>
		/// -------------------------------------------------------------------
		[
		Bindable(true),
		Category("Appearance"),
		Description("Label Text. {0} = available chars, {1} = max chars, {2} = used chars")
		]
		public string LabelText {
			// Render substitutes the placeholders with string.Replace, not string.Format, so other
			// braces in the label are left as they are.
			get {return (string) this.ViewState["FLabelText"];}
			set { this.ViewState["FLabelText"] = value;}
		}

		// ---------------------------------------------------------------------------------
		/// <summary>
		/// Label Position.
		/// </summary>
		/// -------------------------------------------------------------------
		[
		Browsable(true),
		Category("Appearance"),
		Description("Label Position.")
		]
		public ELabelPosition LabelPosition {
			get {return (ELabelPosition) this.ViewState["FLabelPosition"]; }
			set {this.ViewState["FLabelPosition"] = value;}
		}

		// ------------------------------------------------------------------
		// need to manually handle postback because we render out a textarea
		// do nothing, because of hidden field
		void IPostBackDataHandler.RaisePostDataChangedEvent() {}

		// ------------------------------------------------------------------
		// need to manually handle postback because we render out a textarea
		bool IPostBackDataHandler.LoadPostData(string postDataKey, NameValueCollection values) {
			string newText = string.Empty;
		   
			// The field is looked up by the textarea's own name from Render, not by postDataKey.
			if(values[GetUniqueName() + "textarea"] != null) {
				newText = values[GetUniqueName() + "textarea"];
			}
		   
			// An empty post empties Text; only a missing field leaves the previous Text in place.
			if (values[GetUniqueName() + "textarea"] != null)	{
				this.Text = newText;
				ViewState["FText"] = this.Text;
			}

			// Returning true makes the framework call RaisePostDataChangedEvent on every postback,
			// and that method does nothing here.
			return true;
		}


		private string GetUniqueName()
		{
			// For example, "ctl0:Notes" becomes "ctl0_Notes", which is usable inside the generated
			// script function names.
			return this.UniqueID.Replace(":", "_");
		}


		protected string RGBtoHex(Color myColor)
		{
			int iHex = myColor.ToArgb();
			// ToArgb puts alpha in the high byte, and the mask drops it. For example, opaque red
			// 0xFFFF0000 becomes "#FF0000".
			return string.Format("#{0:X6}", iHex & 0xFFFFFF);
		}

		/// -------------------------------------------------------------------
		/// <summary>
		/// Event fired just before controls are rendered.
		/// Needed for the <br/>
		///   this.Page.RegisterRequiresPostBack(this);<br/>
		/// Command !
		/// </summary>
		/// -------------------------------------------------------------------
		protected override void OnPreRender(EventArgs e) { 
			base.OnPreRender(e);

			// No form field carries this control's UniqueID, so without this registration
			// LoadPostData would not be called.
			this.Page.RegisterRequiresPostBack(this);

			// This runs once after the page loads, so the text is trimmed and the counts are shown
			// before the first keystroke.
			this.Page.RegisterStartupScript(GetUniqueName(),
				"<script>\n"  + GetUniqueName() + "textCounter(document.getElementById(\"" 
				+ GetUniqueName() + "textarea\")," + CharacterLimit.ToString() +") </script> \n" ); 
		} 
		// ------------------------------------------------------------------
		/// <summary>
		/// Renders control to HTML output stream.
		/// </summary>
		/// -------------------------------------------------------------------
		protected override void Render(HtmlTextWriter output) {

			// When the text is over the limit, the function only truncates it. Otherwise it stores
			// the remaining count in the hidden remLen field.
			output.WriteLine("<script>\n function " + GetUniqueName() + "textCounter(field, maxlimit) { \n  if (field.value.length > maxlimit){ \n    field.value = field.value.substring(0, maxlimit); \n  }else  {\n   var  countfield = document.getElementById(\"" + GetUniqueName() + "remLen\"); \n    countfield.value = maxlimit - field.value.length; \n" );
			// Spans are updated only for placeholders the label contains, because otherwise
			// getElementById would find no element.
			if (LabelText.IndexOf("{0}") >= 0) {
				output.WriteLine("document.getElementById(\"" + GetUniqueName() + "availchars\").innerHTML = countfield.value; \n");
			}
			if (LabelText.IndexOf("{2}") >= 0) {
				// The subtraction turns the string countfield.value into a number, giving used =
				// limit minus remaining.
				output.WriteLine("document.getElementById(\"" + GetUniqueName() + "usedchars\").innerHTML = maxlimit - countfield.value; \n");
			}
			output.WriteLine("  }\n } \n");
			output.WriteLine("</script> \n");
			output.WriteLine(" <input readonly type=hidden id=" + GetUniqueName() + "remLen size=3 maxlength=3 value=\"" + CharacterLimit + "\">");

			string lLabel = LabelText;
			// All three spans start with CharacterLimit until the startup call corrects them. The
			// maxchars span is never updated by the script.
			lLabel = lLabel.Replace("{0}", "<span id=\"" + GetUniqueName() + "availchars\">" + CharacterLimit + "</span>");
			lLabel = lLabel.Replace("{1}", "<span id=\"" + GetUniqueName() + "maxchars\">" + CharacterLimit + "</span>");
			lLabel = lLabel.Replace("{2}", "<span id=\"" + GetUniqueName() + "usedchars\">" + CharacterLimit + "</span>");

			string lPosCSS = "left";
			// Only the two Right positions align right. TopLeft, BottomLeft and any other value
			// align left.
			if (LabelPosition == ELabelPosition.BottomRight || LabelPosition == ELabelPosition.TopRight) {
				lPosCSS = "right";
			}
			// The label takes its width, font and colour from the control's own style properties.
			// LabelText is inserted without HTML encoding.
			string lLabelHtml = "<span style=\"width:" + Width + ";text-align:" + lPosCSS + ";font:"+Font.Size+" '" + Font.Name + "';color:" + RGBtoHex(ForeColor) + ";\">" + lLabel + "</span>";

			RenderBeginTag(output);

			if (LabelPosition == ELabelPosition.TopLeft || LabelPosition == ELabelPosition.TopRight) {
				output.WriteLine(lLabelHtml + "<br>");
			}

			string lText = Text;
			// This trims on the server as well. For example, with a limit of 300, a 320-character
			// Text renders Remove(300, 20), which keeps the first 300 characters, while Text
			// itself is unchanged.
			if (Text.Length > CharacterLimit) {
				lText = Text.Remove(CharacterLimit, Text.Length- CharacterLimit);
			} 

			//render textarea
			output.WriteLine("<textarea name=\"" + GetUniqueName() + "textarea\" id=\"" 
				+ GetUniqueName() + "textarea\" style=\"font:"+Font.Size+" '" + Font.Name + "';width:" + Width + ";height:" + Height 
				+ "\"  onKeyDown='" + GetUniqueName() + "textCounter(this," + CharacterLimit + ");'" 
				+ " onKeyUp='" + GetUniqueName() + "textCounter(this," + CharacterLimit + ")'>" 
				+ HttpUtility.HtmlEncode(lText) + "</textarea>");

			if (LabelPosition == ELabelPosition.BottomLeft || LabelPosition == ELabelPosition.BottomRight) {
				output.WriteLine(lLabelHtml);
			}

			// Any child controls are rendered inside the outer tag, after the textarea and any
			// bottom label.
			RenderContents(output);
			RenderEndTag(output);
		}
	}
}
