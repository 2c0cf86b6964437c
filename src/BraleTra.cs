/*
 * Provides an ASP.NET text box for card numbers whose settings choose which card kinds it accepts,
 * and which writes client script to check entries in the browser. CreditCardTypes holds eight
 * flags and, through CreditCardTypesConverter, round-trips them as a comma-separated string of
 * eight True/False values in alphabetical order of the flag names. CCNumEdit keeps that string in
 * ViewState: TrackViewState and SaveViewState write it from the flags, LoadViewState reads it back
 * into them, and Render's HasCard reads it to turn each flag into a literal JavaScript condition.
 * The generated script filters key presses, then on blur checks the number's prefix and length and
 * then its Luhn checksum.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.Drawing;

namespace BraleTra
{
	#region CreditCardTypes Object
	/// <summary>
	/// Defaults accept MasterCard, VISA and Amex only; the attached converter lets designers and
	/// LoadFromString/SaveToString turn an instance into its eight-value string and back.
	/// </summary>
	[
		TypeConverter(typeof(CreditCardTypesConverter))
	]
	public class CreditCardTypes
	{
		[
			NotifyParentProperty(true)
		]
		public bool ccMasterCard 
		{
			get
			{
				return FccMasterCard;
			}
			set
			{
				FccMasterCard = value;
			}
		}
		private bool FccMasterCard = true;
		[
			NotifyParentProperty(true)
		]
		public bool ccVISA 
		{
			get
			{
				return FccVISA;
			}
			set
			{
				FccVISA = value;
			}
		}
		private bool FccVISA = true;
		[
			NotifyParentProperty(true)
		]
		public bool ccAmex 
		{
			get
			{
				return FccAmex;
			}
			set
			{
				FccAmex = value;
			}
		}
		private bool FccAmex = true;
		[
			NotifyParentProperty(true)
		]
		public bool ccDinersClub 
		{
			get
			{
				return FccDinersClub;
			}
			set
			{
				FccDinersClub = value;
			}
		}
		private bool FccDinersClub = false;
		[
			NotifyParentProperty(true)
		]
		public bool ccEnRoute
		{
			get
			{
				return FccEnRoute;
			}
			set
			{
				FccEnRoute = value;
			}
		}
		private bool FccEnRoute = false;
		[
			NotifyParentProperty(true)
		]
		public bool ccDiscover 
		{
			get
			{
				return FccDiscover;
			}
			set
			{
				FccDiscover = value;
			}
		}
		private bool FccDiscover = false;
		[
			NotifyParentProperty(true)
		]
		public bool ccJCB 
		{
			get
			{
				return FccJCB;
			}
			set
			{
				FccJCB = value;
			}
		}
		private bool FccJCB = false;
		[
			NotifyParentProperty(true)
		]
		public bool ccUnknown 
		{
			get
			{
				return FccUnknown;
			}
			set
			{
				FccUnknown = value;
			}
		}
		private bool FccUnknown = false;
		/// <summary>
		/// Replaces all eight flags with those parsed from value. An empty string leaves them
		/// unchanged, a null string throws on Length, and a string the converter rejects throws
		/// ArgumentException.
		/// </summary>
		public void LoadFromString(string value) 
		{
			if (value.Length != 0) 
			{
				CreditCardTypes cards = (CreditCardTypes) TypeDescriptor.GetConverter(typeof(CreditCardTypes)).ConvertFromInvariantString(null, value);
				ccMasterCard = cards.ccMasterCard;
				ccVISA = cards.ccVISA;
				ccAmex = cards.ccAmex;
				ccDinersClub = cards.ccDinersClub;
				ccEnRoute = cards.ccEnRoute;
				ccDiscover = cards.ccDiscover;
				ccJCB = cards.ccJCB;
				ccUnknown = cards.ccUnknown;
			}
		}
		public string SaveToString()
		{
			// With the default flags this yields "True,False,False,False,False,True,False,True",
			// in the order Amex, DinersClub, Discover, EnRoute, JCB, MasterCard, Unknown, VISA.
			return TypeDescriptor.GetConverter(typeof(CreditCardTypes)).ConvertToInvariantString(this);
		}
	}
	#endregion CreditCardTypes
	#region CreditCardTypesConverter
	internal class CreditCardTypesConverter : ExpandableObjectConverter 
	{
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type t) 
		{
			if (t == typeof(string))
				return true;
			return base.CanConvertFrom(context, t);
		}
		public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo info, object value) 
		{
			if (value is string) 
			{
				try 
				{
					string s = (string) value;
					// Fields are read by position in alphabetical name order, matching ConvertTo
					// and HasCard. Only the exact text "True" sets a flag, so "true", "False" or
					// an empty field all clear it; ",,,,,,," yields eight empty fields and so all
					// flags false. Fewer than eight fields makes an index throw, which the empty
					// catch turns into the ArgumentException below; fields past the eighth are
					// ignored.
					string[] tmp2 = s.Split(',');
					CreditCardTypes cards = new CreditCardTypes();
					cards.ccAmex = tmp2[0] == "True";
					cards.ccDinersClub = tmp2[1] == "True";
					cards.ccDiscover = tmp2[2] == "True";
					cards.ccEnRoute = tmp2[3] == "True";
					cards.ccJCB = tmp2[4] == "True";
					cards.ccMasterCard = tmp2[5] == "True";
					cards.ccUnknown = tmp2[6] == "True";
					cards.ccVISA = tmp2[7] == "True";
					return cards;
				}
				catch 
				{
				}
				throw new ArgumentException("Can not convert '"+(string) value+"' to type CreditCardType");
			}
			return base.ConvertFrom(context, info, value);
		}
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType) 
		{
			if (destType == typeof(string) && value is CreditCardTypes) 
			{ 
				CreditCardTypes cards = (CreditCardTypes) value;
				// Concatenating a bool gives "True" or "False", which is exactly the text
				// ConvertFrom and HasCard test for.
				return cards.ccAmex + ","+cards.ccDinersClub+","+cards.ccDiscover+","+cards.ccEnRoute+","+cards.ccJCB+","+cards.ccMasterCard+","+cards.ccUnknown+","+cards.ccVISA;
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
	#endregion CreditCardTypesConverter
	#region CCNumEdit Web Control
	[
		ToolboxData("<{0}:CCNumEdit runat=server></{0}:CCNumEdit>"),
		ParseChildren(true)
	]
	public class CCNumEdit :  System.Web.UI.WebControls.TextBox
	{
		public enum CreditCard
		{
			ccMasterCard,
			ccVISA,
			ccAmex,
			ccDinersClub,
			ccEnRoute,
			ccDiscover,
			ccJCB,
			ccUnknown
		}
		/// <summary>
		/// Backing flags; ViewState holds them only in their string form, refreshed from here by
		/// TrackViewState and SaveViewState.
		/// </summary>
		private CreditCardTypes FCreditCardTypes = new CreditCardTypes();

		#region CCNumEdit Constructor
		/// <summary>
		/// These entries are set before view state tracking starts, so they act as defaults and are
		/// not saved with the page. The CreditCardTypes placeholder is overwritten from the flags
		/// by TrackViewState and SaveViewState.
		/// </summary>
		public CCNumEdit() 
		{
			ViewState["FBackgroundColor"] = Color.White;
			ViewState["FText"] = "";
			ViewState["FErrorMessage"] = "Please enter a valid CreditCard Number.";
			ViewState["CreditCardTypes"] = ",,,,,,,";
			ViewState["ForceEntry"] = false;
		}
		#endregion CCNumEdit Constructor

		#region CCNumEdit Properties
		[
			DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
			PersistenceMode(PersistenceMode.InnerProperty),
			Bindable(true),
			NotifyParentProperty(true),
			Category("Appearance")
		]
		public CreditCardTypes CreditCardTypes
		{
			get	{return FCreditCardTypes;}
			set	{FCreditCardTypes = value;}
		}
		[
			Description("Message displayed when user entered an invalid ccnumber."),
			Browsable(true),
			Category("Behavior")
		]
		public string ErrorMessage
		{
			get { return (string) ViewState["FErrorMessage"];}
			set { ViewState["FErrorMessage"] = value; }
		}
		[
			Description("Forces focus back to edit control after wrong entry."),
			Browsable(true),
			Category("Behavior")
		]
		public bool ForceEntry
		{
			get { return (bool) ViewState["ForceEntry"]; }
			set { ViewState["ForceEntry"] = value; }
		}
		[
			Description("Background color of the textbox."),
			Browsable(true),
			Category("Behavior")
		]
		public Color BackgroundColor    
		{        
			get { return (Color)ViewState["FBackgroundColor"]; }        
			set { ViewState["FBackgroundColor"] = value;}    
		}
		[ PersistenceMode(PersistenceMode.Attribute) ] 
		public override string Text {
			get { return base.Text; }       
			set { base.Text = value; }    
		}
		#endregion CCNumEdit Properties

		#region CCNumEdit Methods
		protected override void LoadViewState(object savedState)
		{
			// The base call restores the saved ViewState first; the card string in it then
			// overwrites the flags, so on postback the saved selection replaces any set
			// declaratively.
			base.LoadViewState(savedState);
			string savedCardTypes = null;
			savedCardTypes = (string) ViewState["CreditCardTypes"];
			if (savedCardTypes != null)
			{
				FCreditCardTypes.LoadFromString(savedCardTypes);
			}
		}
		protected override object SaveViewState() 
		{
			if (FCreditCardTypes != null) 
			{
				// Written while tracking is on, so the entry is marked changed and stored with the
				// page for LoadViewState to read back.
				ViewState["CreditCardTypes"] = FCreditCardTypes.SaveToString();
			}
			return base.SaveViewState();
		}
		protected override void TrackViewState() 
		{
			if (FCreditCardTypes != null)
			{
				// Writing before base.TrackViewState puts a current string in ViewState without
				// marking it for saving, so HasCard has a value even if SaveViewState has not run.
				ViewState["CreditCardTypes"] = FCreditCardTypes.SaveToString();
			}
			base.TrackViewState();
		}
		/// <summary>
		/// Turns one flag into a constant JavaScript condition, "1&gt;0" when set and "1&lt;0" when
		/// clear, for splicing into the generated script. It reads the string stored in ViewState
		/// rather than the flags, by the same positional order as the converter; for example
		/// "ccVISA" checks index 7. A name not in the switch returns an empty string.
		/// </summary>
		protected String HasCard(string cc) 
		{
			string[] cards = ViewState["CreditCardTypes"].ToString().Split(',');
			String expression = "";
			switch (cc) 
			{
				case "ccAmex":
					if (cards[0] == "True") 
					{
						expression = "1>0";
					}
					else 
					{
						expression= "1<0";
					}
					break;
				case "ccDinersClub":
					if (cards[1] == "True") 
					{
						expression = "1>0";
					}
					else 
					{
						expression= "1<0";
					}
					break;
				case "ccDiscover":
					if (cards[2] == "True") 
					{
						expression = "1>0";
					}
					else 
					{
						expression = "1<0";
					}
					break;
				case "ccEnRoute":
					if (cards[3] == "True") 
					{
						expression = "1>0";
					}
					else 
					{
						expression="1<0";
					}
					break;
				case "ccJCB":
					if (cards[4] == "True") 
					{
						expression = "1>0";
					}
					else 
					{
						expression = "1<0";
					}
					break;
				case "ccMasterCard":
					if (cards[5] == "True") 
					{
						expression = "1>0";
					}
					else 
					{
						expression = "1<0";
					}
					break;
				case "ccUnknown":
					if (cards[6] == "True") 
					{
						expression= "1>0";
					}
					else 
					{
						expression = "1<0";
					}
					break;
				case "ccVISA":
					if (cards[7] == "True") 
					{
						expression = "1>0";
					}
					else 
					{
						expression = "1<0";
					}
					break;
			}
			return expression;
		}
		protected override void Render(HtmlTextWriter output) 
		{
			// Function names are prefixed with UniqueID minus its colons, so several instances on
			// a page each get their own handlers. removeBlanks is shared and emitted once per
			// instance. The alert takes the focus from the page and so blurs the field again once
			// it has the focus back; that blur, with the page unfocused, does not check again.
			output.AddAttribute("OnBlur", "if (Document.prototype.hasFocus.call(document)) " + this.UniqueID.Replace(":","") + "ValidateCardNumber(this)");
			output.AddAttribute("OnKeyPress", "return " + this.UniqueID.Replace(":","") +"KeyPress(this,event);");
			// validation javascript
			output.WriteLine("<script language=\"JavaScript1.2\">");

			// remove blanks from ccnum
			output.WriteLine("function removeBlanks(s) {");
			output.WriteLine("var temp=\"\"");
			output.WriteLine("for(var i=0;i<s.length;++i) {");
			output.WriteLine("var c=s.charAt(i)");
			output.WriteLine("if(c!=\" \") temp += c");
			output.WriteLine("}");
			output.WriteLine("return temp");
			output.WriteLine("}");
			// validate ccnumber against possible card types
			output.WriteLine("function " + this.UniqueID.Replace(":","") +"IsValidCardType(field)");
			output.WriteLine("{");
			output.WriteLine("strField = field.value;");
			output.WriteLine("strField = removeBlanks(strField);");
			// The branches form an else-if chain, so order matters: a number whose prefix matches
			// a disabled card falls through to later branches. For example, with Diners Club off,
			// "36..." reaches the JCB "3" branch and must then have 16 digits; with JCB off as
			// well it reaches the Unknown branch, which accepts any length.
			output.WriteLine("if ((strField.search(/^(34|37)/) != -1) && ("+ this.HasCard("ccAmex") +")){");
			output.WriteLine("return (strField.length == 15);");
			output.WriteLine("}");
			output.WriteLine("else if ((strField.search(/^(51|52|53|54|55)/) != -1) && ("+ this.HasCard("ccMasterCard") +")){");
			output.WriteLine("return (strField.length ==16);");
			output.WriteLine("}");
			output.WriteLine("else if ((strField.search(/^(4)/) != -1) && ("+ this.HasCard("ccVISA") +")){");
			output.WriteLine("return (strField.length ==13 || strField.length ==16);");
			output.WriteLine("}");
			output.WriteLine("else if ((strField.search(/^(300|301|302|303|304|305|36|38)/) != -1) && ("+ this.HasCard("ccDinersClub") +")) {");
			output.WriteLine("return(strField.length == 14);");
			output.WriteLine("}");
			output.WriteLine("else if ((strField.search(/^(2014|2149)/) != -1) && ("+ this.HasCard("ccEnRoute") +")) {");
			output.WriteLine("return(strField.length == 15);");
			output.WriteLine("}");
			output.WriteLine("else if ((strField.search(/^(6011)/) != -1)  && ("+ this.HasCard("ccDiscover") +")) {");
			output.WriteLine("return(strField.length == 16);");
			output.WriteLine("}");
			output.WriteLine("else if ((strField.search(/^(3)/) != -1) && ("+ this.HasCard("ccJCB") +")) {");
			output.WriteLine("return(strField.length == 16);");
			output.WriteLine("}");
			output.WriteLine("else if ((strField.search(/^(2131|1800)/) != -1)  && ("+ this.HasCard("ccJCB") +")) {");
			output.WriteLine("return(strField.length == 15);");
			output.WriteLine("}");
			output.WriteLine("else if ("+ this.HasCard("ccUnknown") +") {");
			output.WriteLine("return true;");
			output.WriteLine("}");
			output.WriteLine("else {");
			output.WriteLine("return false;");
			output.WriteLine("}");
			output.WriteLine("}");

			// Only Numbers and empty space are allowed to be entered into the textbox
			output.WriteLine("function " + this.UniqueID.Replace(":","") +"KeyPress(ctrl,event) {");
			// Enter moves focus to the next element of the form, wrapping past the last: with 5
			// elements and the box at index 4, (4+1)%5 gives 0. Returning false stops Enter from
			// submitting the form.
			output.WriteLine("if (event.keyCode == 13){");
			output.WriteLine("var i;");
			output.WriteLine("for (i = 0; i < ctrl.form.elements.length; i++)");
			output.WriteLine("if (ctrl == ctrl.form.elements[i])");
			output.WriteLine("break;");
			output.WriteLine("i = (i + 1) % ctrl.form.elements.length;");
			output.WriteLine("ctrl.form.elements[i].focus();");
			output.WriteLine("return false;");
			output.WriteLine("}");
			// Other keys are blocked unless they are digits 0–9 (codes 48–57) or a space (32);
			// blocking goes through event.returnValue, not the function's return value.
			output.WriteLine("  if ((event.keyCode < 48 || event.keyCode > 57) && (event.keyCode != 32))");
			output.WriteLine("event.returnValue = false;");
			output.WriteLine("}");

			// validate against luhn's algorythim
			output.WriteLine("function " + this.UniqueID.Replace(":","") +"ValidateCardNumber(field)");
			output.WriteLine("{");
			output.WriteLine("try {");
			// The Luhn loops below use the value with blanks removed, matching the type check.
			output.WriteLine("strField = removeBlanks(field.value);");
			// bool and strField are assigned without var, so they are page globals shared with
			// IsValidCardType, which sets strField to the same blank-free value.
			output.WriteLine("bool = " + this.UniqueID.Replace(":","") +"IsValidCardType(field);");
			output.WriteLine("if(bool!=true){");
			// exception is not declared here, so evaluating it throws too; either way control goes
			// to the catch block, which alerts and returns false.
			output.WriteLine("throw exception;");
			output.WriteLine("}");
			output.WriteLine("CardLength = strField.length;");
			output.WriteLine("CheckNumbers = new Array();");
			output.WriteLine("j=0;");
			// Collects every second digit from the right, starting one left of the check digit,
			// doubled. For 16 digits i runs 14, 12, ... 0, giving 8 entries.
			output.WriteLine("for(i = CardLength-2; i >= 0; i = i - 2)");
			output.WriteLine("{");
			output.WriteLine("CheckNumbers[j] = (parseInt(strField.charAt(i))*2);");
			output.WriteLine("j = j+1;");
			output.WriteLine("}");

			output.WriteLine("CheckSum = 0;");
			output.WriteLine("for(iCount = 0; iCount <=CheckNumbers.length-1; iCount++) {");
			output.WriteLine("_count = 0;");
			output.WriteLine("_numbers = parseInt(CheckNumbers[iCount]);");
			// Doubled values above 9 contribute the sum of their digits: a 7 doubles to 14, which
			// adds 1+4 = 5.
			output.WriteLine("if (_numbers > 9) { ");
			output.WriteLine("_numLength = _numbers.toString().length;");
			output.WriteLine("for(x = 0; x < _numLength; x++)");
			output.WriteLine("{");
			output.WriteLine(" _temp = parseInt(CheckNumbers[iCount]).toString();");
			output.WriteLine("_count = _count + parseInt(_temp.toString().charAt(x));");
			output.WriteLine("}");
			output.WriteLine("}");
			output.WriteLine("else");
			output.WriteLine("{");
			output.WriteLine("_count = parseInt(CheckNumbers[iCount]);");
			output.WriteLine("}");
			output.WriteLine("CheckSum = CheckSum + _count;");
			output.WriteLine("}");

			output.WriteLine("OriginalSum = 0;");
			// Adds the undoubled digits, starting with the rightmost check digit; for 16 digits y
			// runs 15, 13, ... 1. A non-digit makes parseInt return NaN, so the total fails the
			// test below.
			output.WriteLine("for(y=CardLength-1; y >= 0; y=y-2) {");
			output.WriteLine("OriginalSum = OriginalSum + parseInt(strField.charAt(y).toString());");
			output.WriteLine("}");

			// The number passes Luhn when the doubled and undoubled sums together are a multiple
			// of 10. A failure alerts but still falls through to return true; the OnBlur handler
			// does not use the return value.
			output.WriteLine("if (((OriginalSum+CheckSum)%10)!=00) {");
			// JavaScriptStringEncode escapes quotes and backslashes in ErrorMessage so the message
			// stays inside the JavaScript string literal.
			output.WriteLine(" alert(\""+ System.Web.HttpUtility.JavaScriptStringEncode(ErrorMessage) + "\");");
			// ForceEntry is checked on the server at render time, so the refocus code is in the
			// script only when it is true then.
			if (ForceEntry) 
			{
				output.WriteLine(" field.focus(); field.select()");
			}
			output.WriteLine("}");
			
			output.WriteLine("return true;");
			output.WriteLine("}");
			output.WriteLine("catch(exception) {");
			output.WriteLine(" alert(\"" + System.Web.HttpUtility.JavaScriptStringEncode(ErrorMessage) + "\");");
			if (ForceEntry) 
			{
				output.WriteLine(" field.focus(); field.select()");
			}				
			output.WriteLine("return false");
			output.WriteLine("}");
			output.WriteLine("}");
			output.WriteLine("</script>");
			// The script block is written ahead of the input tag; the OnBlur and OnKeyPress
			// attributes added at the top stay pending on the writer until RenderBeginTag emits
			// them on the tag.
			RenderBeginTag(output);
			RenderContents(output);
			RenderEndTag(output);
		}
		#endregion CCNumEdit Methods
	}
	#endregion CCNumEdit

}
