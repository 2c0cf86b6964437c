/*
 * Extends the TextBox with client-side keystroke filtering by edit type, keyboard focus movement
 * between text inputs, focus colours and a grey hint shown while the box is empty. Every setting
 * lives in ViewState, seeded by the constructor. OnPreRender registers one shared JavaScript block
 * per page. Render then wires the element's event attributes to those script functions, with
 * arguments built from the properties. On postback, LoadPostData turns a posted hint back into an
 * empty Text, so the hint never reaches server code as user data.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing;

namespace BraleTra
{
    [
    ToolboxData("<{0}:AdvEdit runat=server></{0}:AdvEdit>"),
    DefaultProperty("Text"),
    ]
    public class AdvEdit : System.Web.UI.WebControls.TextBox
    {
        public AdvEdit()
        {
            // Each getter casts its ViewState entry directly, so these defaults must exist: a
            // missing bool, int, enum or Color entry would make its getter throw. Color.Empty
            // means "no focus colour", and Render checks for exactly that value.
            this.ViewState["FColor"] = Color.Empty;
            this.ViewState["FBorderColor"] = Color.Empty;
            this.ViewState["UpDown"] = true;
            this.ViewState["AdvanceOnMaxLength"] = false;
            this.ViewState["FSigned"] = true;
            // Zero means the script puts no limit on digits after the decimal point.
            this.ViewState["Precision"] = 0;
            this.ViewState["FReturn"] = false;
            this.ViewState["FAutoFocus"] = false;
            // The script compares this value with the single character just typed, so only a
            // one-character string can ever match.
            this.ViewState["DecP"] = ".";
            // Render turns this enum into the numeric edit type that the script's AEKeyPress
            // checks.
            this.ViewState["type"] = EType.String;
            this.ViewState["HintText"] = string.Empty;
            this.ViewState["TextAlign"] = ETextAlign.Left;
        }

        [
            Category("Appearance"),
            Browsable(true),
            Description("Set backgroundcolor when control has focus.")
        ]
        public Color FocusColor
        {
            get { return (Color)this.ViewState["FColor"]; }
            set { this.ViewState["FColor"] = value; }
        }

        [
            Category("Appearance"),
            Browsable(true),
            Description("Set border color when control has focus.")
        ]
        public Color FocusBorderColor
        {
            get { return (Color)this.ViewState["FBorderColor"]; }
            // A set colour becomes a 1px solid border on focus, and blur restores BorderColor in
            // the same style.
            set { this.ViewState["FBorderColor"] = value; }
        }

        /// <summary>
        /// Automatically receive focus when the mouse is over the control.
        /// </summary>
        [
            Category("Behavior"),
            Browsable(true),
            Description("Automatic focus when mouse is over control")
        ]
        public bool AutoFocus
        {
            get { return (bool)this.ViewState["FAutoFocus"]; }
            set { this.ViewState["FAutoFocus"] = value; }
        }

        /// <summary>
        /// Enable use of up/down arrows to advance to previous / next control.
        /// </summary>
        [
            Category("Behavior"),
            Browsable(true),
            Description("Advance Focus with Up/Down Arrows.")
        ]
        public bool AdvanceOnUpDown
        {
            get { return (bool)this.ViewState["UpDown"]; }
            set
            {
                this.ViewState["UpDown"] = value;
            }
        }

        /// <summary>
        /// Advance Focus when MaxLength is reached
        /// </summary>
        [
            Category("Behavior"),
            Browsable(true),
            Description("Advance Focus when MaxLength is reached.")
        ]
        public bool AdvanceOnMaxLength
        {
            get { return (bool)this.ViewState["AdvanceOnMaxLength"]; }
            set { this.ViewState["AdvanceOnMaxLength"] = value; }
        }

        /// <summary>
        /// Use of a - (minus) sign in Numeric and Float editing.
        /// </summary>
        [
            Category("Behavior"),
            Browsable(true),
            Description("Allow use of minus sign with Numeric and Float type.")
        ]
        public bool Signed
        {
            get { return (bool)this.ViewState["FSigned"]; }
            set { this.ViewState["FSigned"] = value; }
        }

        /// <summary>
        /// Sets precision of decimals beyond the decimal point in Float edit mode
        /// </summary>
        [
            Category("Behavior"),
            Browsable(true),
            Description("Sets the number of decimals in float edit mode. When 0, this setting is ignored")
        ]
        public int Precision
        {
            get { return (int)this.ViewState["Precision"]; }
            // The script counts from the decimal point to the end of the whole value. With 2 and
            // the value "3.1", length 3 minus index 1 gives 2, which is not above 2, so a digit is
            // accepted and gives "3.14". For "3.14", 4 minus 1 gives 3, so the next digit is
            // rejected.
            set { this.ViewState["Precision"] = value; }
        }

        /// <summary>
        /// Enable use of return key to advance to next control
        /// </summary>
        [
            Category("Behavior"),
            Browsable(true),
            Description("Advance Focus with Return button.")
        ]
        public bool AdvanceOnReturn
        {
            get { return (bool)this.ViewState["FReturn"]; }
            set
            {
                this.ViewState["FReturn"] = value;
            }
        }

        /// <summary>
        /// Sets the decimal point character in Flaot edit mode
        /// </summary>
        [
            Category("Behavior"),
            Browsable(true),
            Description("The character used as decimal point with Float type.")
        ]
        public string DecimalPoint
        {
            get { return (string)this.ViewState["DecP"]; }
            set { this.ViewState["DecP"] = value; }
        }

        /// <summary>
        /// Set the control edit type.
        /// </summary>
        [
            Category("Behavior"),
            Browsable(true),
            Description("Select the edit type.")
        ]
        public EType EditType
        {
            get { return (EType)this.ViewState["type"]; }
            set { this.ViewState["type"] = value; }
        }

        /// <summary>
        /// Sets the hint text shown while the control is empty.
        /// </summary>
        [
            Category("Appearance"),
            DefaultValue(""),
            Browsable(true),
            Description("The hint text displayed in the TextBox.")
        ]
        public string HintText
        {
            get { return (string)this.ViewState["HintText"]; }
            set { this.ViewState["HintText"] = value; }
        }

        /// <summary>
        /// Set the alignment of the text.
        /// </summary>
        [
            Category("Behavior"),
            Browsable(true),
            Description("Set the text alignment.")
        ]
        public ETextAlign TextAlign
        {
            get { return (ETextAlign)this.ViewState["TextAlign"]; }
            set { this.ViewState["TextAlign"] = value; }
        }

        /// <summary>
        /// The block is registered here because a script block registered during Render comes too
        /// late to be written to the page.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            // In the script, AEHT handles the hint. On blur (show true) it puts the hint back into
            // an empty box and lifts maxLength so a long hint fits. On focus (show false) it
            // clears the hint and restores the limit ml. In both cases it sets the text colour
            // passed in, and it does nothing once the user has typed other text.
            string script = "";

            // AEKeyPress filters keys using the codes from Render's switch. Type 1 allows only
            // digits 48–57, and 45 (minus) toggles a leading sign through AEHandleMin when signed.
            // Type 2 also allows one decimal point. Type 3 shifts a–z up by 32 to upper case, and
            // type 5 shifts A–Z down by 32 to lower case. Type 6 accepts 0–9, A–F and upper-cases
            // a–f. AEKeyUp moves focus to the next or previous text input on arrow keys 40/38, or
            // forward once maxLength is reached. AEKeyReturn moves forward on Enter (13).
            script =
@"
<script language=""JavaScript1.2"">				
					
function AEHT(ctrl,show,value,color,ml){
  if ((ctrl.value == """") || ((ctrl.value == value)) )
  {
    if (show)
    {
      ctrl.maxLength = ""125000"";
      ctrl.value = value;
    }
    else
    {
      ctrl.maxLength = ml;
      ctrl.value = """";
    }
    
    ctrl.style.color = color;
  }
}

function AEHandleMin(ctrl,sgn){ 
if (sgn){
    s = ctrl.value 
	if (s.indexOf('-') == -1)
	ctrl.value = '-' + s; 
	else
	ctrl.value = s.substring(1);}
}

function AEKeyUp(ctrl,event,updown,aom){ 	    
var isIE = navigator.appName.indexOf(""Microsoft"") != -1;
var key;
if (isIE) key = event.keyCode; else key = event.which;

if ( (ctrl.value.length >= ctrl.maxLength) && (ctrl.maxLength != -1) && (aom) ){
  updown = true;
  key = 40;
}

if (updown == true) {
var i;
if (key == 40){
	for (i = 0; i < ctrl.form.elements.length; i++)
	if (ctrl == ctrl.form.elements[i])
		break; 
  	i = (i + 1) % ctrl.form.elements.length;
	while ((ctrl.form.elements[i].type != 'text') && (i < ctrl.form.elements.length-1))
	i++; 
	if (ctrl.form.elements[i].type == 'text') 
	ctrl.form.elements[i].focus(); 
	return false;}
if (key == 38){
	for (i = 0; i < ctrl.form.elements.length; i++)
	if (ctrl == ctrl.form.elements[i])
		break; 
	i = (i - 1) % ctrl.form.elements.length;
	while ((ctrl.form.elements[i].type != 'text') && (i > 1))
		i--; 
	if (ctrl.form.elements[i].type == 'text') 
	ctrl.form.elements[i].focus();
	return false;}
}
}	

function AEKeyReturn(ctrl){		    
var isIE = navigator.appName.indexOf(""Microsoft"") != -1;
var key;
if (isIE) key = event.keyCode; else key = event.which;
		
var i;
if (key == 13){
	for (i = 0; i < ctrl.form.elements.length; i++)
	if (ctrl == ctrl.form.elements[i])
		break;
	i = (i + 1) % ctrl.form.elements.length;
	while ((ctrl.form.elements[i].type != 'text') && (i < ctrl.form.elements.length-1)) 
  		i++;
	if (ctrl.form.elements[i].type == 'text') 
		ctrl.form.elements[i].focus();
		return false;}                
} 

function AEKeyPress(ctrl,edittype,event,sgn,decp,prec){
var isIE = navigator.appName.indexOf(""Microsoft"") != -1;
var key;
if (isIE) key = event.keyCode; else key = event.which;

if ((key == 8) || (key == 0) || (key == 13))
  return; 

if (edittype == 1){
if (key == 45) AEHandleMin(ctrl,sgn)
if (key < 48 || key > 57){ 
	if (isIE) event.returnValue = false; else return false;}

} 

if (edittype == 2){ 
if (key == 45) AEHandleMin(ctrl,sgn) 
if (key) code = key;
var character = String.fromCharCode(code);
if ((key < 48 || key > 57) && (character != decp)){
	if (isIE) event.returnValue = false; else return false;}

if (character == decp){
  if (ctrl.value.indexOf(decp) != -1){
	if (isIE) event.returnValue = false; else return false;}		
}
if ((key >= 48) && (key <= 57) && (prec > 0) && (ctrl.value.indexOf(decp) != -1)){
  if (ctrl.value.length - ctrl.value.indexOf(decp) > prec) return false;
}

} 
if (edittype == 3){
if (key > 96 && key < 123) {
	if (isIE){
        event.keyCode = key - 32; //event.returnValue = false;
  }
	else{
		document.execCommand('insertText', false, String.fromCharCode(event.which - 32));
		return false;}
	} 
} 
if (edittype == 5)
{ 
  if (key > 64 && key < 91) 
  {
    //key = key + 32;
    if(isIE)
	    event.keyCode = key + 32; 
	  else
	  {
	    document.execCommand('insertText', false, String.fromCharCode(event.which + 32));
	    return false;
	  }
  }
} 
if (edittype == 6){ 
if (((key > 47 && key < 58)) || ((key > 64) && (key < 71)))
	key = key;
	else
	if (key > 96 && key < 103)
		key = key - 32;
	else
		if (isIE) event.returnValue = false; else return false;
	} 
if (edittype == 4){
} 
}
</script>";

            // A null Page check covers use outside a page request. The shared "aescript" key makes
            // several AdvEdit controls on one page emit a single copy of the script.
            if (this.Page != null && !Page.IsClientScriptBlockRegistered("aescript"))
            {
                this.Page.RegisterClientScriptBlock("aescript", script);
            }
        }

        /// <summary>
        /// A box left untouched posts the hint shown in it, which reads as empty.
        /// </summary>
        protected override bool LoadPostData(string postDataKey, System.Collections.Specialized.NameValueCollection postCollection)
        {
            // Text is captured before the base class overwrites it with the posted value. The
            // return value decides whether ASP.NET raises the text-changed event.
            string old = Text;
            base.LoadPostData(postDataKey, postCollection);
            // For example, with hint "Name" and an empty Text, the posted "Name" becomes Text, is
            // reset here to "", and then equals old, so false is returned and no change is
            // reported. A user who types the hint text itself also ends up with an empty Text.
            if ((HintText != string.Empty) && (Text == HintText))
                Text = string.Empty;
            return Text != old;
        }

        protected override void Render(HtmlTextWriter output)
        {
            string hint = string.Empty;
            string hintOnFocus = string.Empty;
            string hintOnBlur = string.Empty;
            string target;
            int type;
            string StyleOnFocus;
            string StyleOnBlur;
            string cf, cb;

            // The hint is shown only when both the text is empty and a hint is configured.
            if ((Text == string.Empty) && (HintText != string.Empty))
            {
                // target is the maxLength that AEHT restores on focus. A MaxLength of 0 (no limit)
                // is replaced by 125000 so the script still gets a large limit.
                target = MaxLength.ToString();

                if (MaxLength == 0)
                    target = "125000";

                // The rendered maxlength is dropped so the hint is not cut off in the browser.
                if (MaxLength > 0)
                    MaxLength = 0;

                this.Attributes.Add("value", HintText);
                this.Style.Add("color", ColorTranslator.ToHtml(Color.Gray));
                hint = HintText;
                // JavaScriptStringEncode keeps quotes in the hint from breaking the single-quoted
                // argument. Focus passes ForeColor so typed text gets the normal colour, while
                // blur passes Gray for the restored hint. With hint "Name" and MaxLength 10, for
                // example, the call is AEHT(this,false,'Name',…,'10').
                hintOnFocus = "AEHT(this,false,'" + HttpUtility.JavaScriptStringEncode(hint) + "','" + ColorTranslator.ToHtml(this.ForeColor) + "','" + target + "')";
                hintOnBlur = "AEHT(this,true,'" + HttpUtility.JavaScriptStringEncode(hint) + "','" + ColorTranslator.ToHtml(Color.Gray) + "','" + target + "')";
            }
            else
            {
                this.Style.Add("color", ColorTranslator.ToHtml(this.ForeColor));
                // In this branch hint holds the real text, because the multi-line body below is
                // written from hint.
                hint = Text;
            }

            // These numbers must match the edittype tests in AEKeyPress. Codes 0 and 4 have no
            // filtering there, and default covers String and any other value.
            switch (EditType)
            {
                case EType.Numeric: type = 1; break;
                case EType.Float: type = 2; break;
                case EType.UpperCase: type = 3; break;
                case EType.MixedCase: type = 4; break;
                case EType.LowerCase: type = 5; break;
                case EType.Hex: type = 6; break;
                default: type = 0; break;
            }

            cf = string.Empty; cb = string.Empty; StyleOnFocus = string.Empty; StyleOnBlur = string.Empty;

            if (FocusBorderColor == Color.Empty)
            {
                cf = string.Empty;
                cb = string.Empty;
            }
            else
            {
                cf = "this.style.border='1px solid " + ColorTranslator.ToHtml(FocusBorderColor) + "';";
                cb = "this.style.border='1px solid " + ColorTranslator.ToHtml(BorderColor) + "';";
            }

            if (FocusColor == Color.Empty)
            {
                StyleOnFocus = "";
                StyleOnBlur = "";
            }
            else
            {
                StyleOnFocus = "this.style.backgroundColor='" + ColorTranslator.ToHtml(FocusColor) + "';";

                // With no BackColor, blur clears the inline background so the normal styling shows
                // again.
                if (BackColor == Color.Empty)
                {
                    StyleOnBlur = "this.style.backgroundColor=\"\";";
                }
                else
                {
                    StyleOnBlur = "this.style.backgroundColor='" + ColorTranslator.ToHtml(BackColor) + "';";
                }
            }

            // Colour scripts come first and the hint call last. Attributes added to the writer
            // here are emitted on the tag that RenderBeginTag writes next.
            output.AddAttribute("OnFocus", StyleOnFocus + cf + hintOnFocus);
            output.AddAttribute("OnBlur", StyleOnBlur + cb + hintOnBlur);

            if (AutoFocus)
                output.AddAttribute("OnMouseOver", "this.focus()");

            // For example, ETextAlign.Left becomes the CSS value "left".
            this.Style.Add("text-align", TextAlign.ToString().ToLower());

            // The booleans are lowercased into JavaScript true/false literals. For example, a
            // signed Float with "." and Precision 2 renders return
            // AEKeyPress(this,2,event,true,'.',2);.
            output.AddAttribute("OnKeyPress", "return AEKeyPress(this," + type + ",event," + Signed.ToString().ToLower() + ",'" + DecimalPoint.ToString() + "'," + Precision.ToString() + ");");

            // aom makes the script act as if down arrow was pressed once the length reaches
            // maxLength, moving focus on.
            output.AddAttribute("OnKeyUp", "return AEKeyUp(this,event," + AdvanceOnUpDown.ToString().ToLower() + "," + AdvanceOnMaxLength.ToString().ToLower() + ");");

            if (AdvanceOnReturn)
                output.AddAttribute("OnKeyDown", "return AEKeyReturn(this);");

           
            // The base pieces are called one by one so the hint can be written as textarea content
            // between the start and end tags.
            RenderBeginTag(output);
            RenderContents(output);

            // A multi-line box has no value attribute, so its text is the HTML-encoded hint:
            // HintText when the box is empty, otherwise Text.
            if (TextMode == TextBoxMode.MultiLine)
                output.Write(HttpUtility.HtmlEncode(hint));

            RenderEndTag(output);
            output.WriteLine("<script>document.title='BRIRENEX ASP.NET Components demo'</script>");
        }
    }
}
