using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing;
using System.Drawing.Design;
using Microsoft.Win32;
using System.Xml.Serialization;


namespace BraleTra{
	/// <summary>
	/// An edit control that checks the entered e-mail address on the client.
	/// </summary>
	[ToolboxData("<{0}:EmailEdit runat=server></{0}:EmailEdit>"),DefaultProperty("ErrorMessage")] 
	public class EmailEdit:AdvEdit
	{
        public EmailEdit()
        {
            // Default message, overridable through ErrorMessage; both share the "EMsg" key.
            ViewState["EMsg"] = "Please enter a valid e-mail address.";
            ViewState["EmailRequired"] = false;
        }

        #region Properties
        /// <summary>
        /// Hidden from the designer; the value is passed straight to the base control.
        /// </summary>
        [Browsable(false)]
        public new EType EditType
        {
            set { base.EditType = value; }
            get { return base.EditType; }
        }

        [Browsable(false)]
        public new bool Signed
        {
            set { base.Signed = value; }
            get { return base.Signed; }
        }

        [Browsable(false)]
        public new string DecimalPoint
        {
            set { base.DecimalPoint = value; }
            get { return base.DecimalPoint; }
        }

        /// <summary>
        /// Indicates whether an empty e-mail address is rejected
        /// </summary>
        public bool EmailRequired
        {
            set { ViewState["EmailRequired"] = value; }
            get { return (bool)ViewState["EmailRequired"]; }
        }

        /// <summary>
        /// A string to set the error messages rendered when not validate required to the e-mail address
        /// </summary>
        [Description("Message displayed when the e-mail address is invalid.")]
        [Category("Behavior")]
        [Browsable(true)]
        public string ErrorMessage
        {
            set { ViewState["EMsg"] = value; }
            get { return (string)ViewState["EMsg"]; }
        }
        #endregion


        protected override void Render(System.Web.UI.HtmlTextWriter output)
        {
            output.Write(@"<script language=""JavaScript1.2"">
function " + this.UniqueID.Replace(":", "") + @"CheckEmail(field, msg) {
");
            // When an address is not required, an empty field passes the check without an alert.
            if (EmailRequired == false)
            {
                output.Write(@"if (field.value.length == 0) return;");
            }

            // The alert takes the focus from the page and so blurs the field again once it has the
            // focus back; that blur, with the page unfocused, must not alert again.
            output.Write(@"var goodEmail = field.value.match(/\b(^(\S+@).+((\.com)|(\.net)|(\.edu)|(\.mil)|(\.gov)|(\.org)|(\..{2,2}))$)\b/gi);
if (goodEmail){
} else if (Document.prototype.hasFocus.call(document)) { 
 alert(msg)
 field.focus()
 field.select()
 }
}
</script>");
           

            string focusScript = "";
            string blurScript = "";
            string strFocus = "";
            string strBack = "";
            int iColor;

            // With no focus colour, the focus and blur handlers set no background.
            if (this.FocusColor == Color.Empty)
            {
                focusScript = "";
                blurScript = "";
            }
            else
            {
                Color fc1 = this.FocusColor;
                iColor =fc1.ToArgb();
                // The alpha byte is masked off so the colour is six hex digits. Color.Red gives
                // ARGB 0xFFFF0000 and renders "#FF0000".
                strFocus = String.Format("#{0:X6}", iColor & 0xFFFFFF);

                focusScript = "this.style.background='" + strFocus + "';";

                // With no back colour, blur goes back to white instead of an empty value.
                if (this.BackColor == Color.Empty)
                    blurScript = "this.style.background='#FFFFFF';";
                else
                {
                    fc1 = this.BackColor;
                    iColor = fc1.ToArgb();
                    strBack = String.Format("#{0:X6}", iColor & 0xFFFFFF);
                    blurScript = "this.style.background='" + strBack + "';";
                }
            }


            this.Style.Add("text-align", TextAlign.ToString().ToLower());


            if (AutoFocus == true)
                output.AddAttribute("OnMouseOver", "this.focus();");

            output.AddAttribute("OnFocus", focusScript);
            // The colour reset runs before the check, so the field shows its normal colour while
            // the alert is up.
            output.AddAttribute("OnBlur", blurScript +";"+ this.UniqueID.Replace(":", "") + "CheckEmail(this,'" + HttpUtility.JavaScriptStringEncode(ErrorMessage) + "');");
            // The name lacks ':' to match the prefix used in the script function names.
            output.AddAttribute("name", this.UniqueID.Replace(":", ""));

            this.RenderBeginTag(output);
            this.RenderContents(output);
            this.RenderEndTag(output);
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
             
        }
	}
}	
