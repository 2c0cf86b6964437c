/*
 * Keeps a text input's value in a browser cookie named after its ClientID for one year.
 * OnPreRender registers the shared cookie script once per page. Render captures the base markup,
 * adds color resets and a save call to its OnBlur handler, then writes an inline call that
 * restores the stored value.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.ComponentModel.Design;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.Design;
using System.Resources;
using Microsoft.CSharp;

namespace BraleTra 
{
	[ToolboxData("<{0}:PersistentEdit runat=server></{0}:PersistentEdit>")]
	[DefaultProperty("Text")]
	public class PersistentEdit : AdvEdit
	{
		public PersistentEdit()
		{
		}

		protected override void Render(HtmlTextWriter output) 
		{
			string s1 = "";
			string s2 = "";
			// On blur, the border goes back to BorderColor and the background to BackColor (white
			// if unset), each only when its focus color is set.
			if (this.FocusBorderColor != Color.Empty)
			{
				s2 = "this.style.borderColor='" + ColorTranslator.ToHtml(this.BorderColor) + "';";
			}
			if (this.FocusColor != Color.Empty)
			{
				if (this.BackColor == Color.Empty)
				{
					s1 = "this.style.background='#FFFFFF';";
				}
				else
				{
					s1 = "this.style.background='" + ColorTranslator.ToHtml(this.BackColor) + "';";
				}
			}
			// The cookie name is ClientID; LoadPersistent uses the same string as the cookie name
			// and element id, so both calls must build it the same way. The save goes in front of
			// the OnBlur that base.Render writes, so the input carries a single OnBlur.
			StringWriter sw = new StringWriter();
			base.Render(new HtmlTextWriter(sw));
			// Replace is case-sensitive; if the base markup has no OnBlur=" text, nothing is
			// inserted and the value is never saved.
			output.Write(sw.ToString().Replace("OnBlur=\"", "OnBlur=\"" + s1+ s2 + "SavePersistent('" + this.ClientID +"',this.value);"));
			// Written after the element so getElementById finds it when this runs.
			output.Write("<script>LoadPersistent('" + this.ClientID +"');</script>");
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender (e);
			// getCookieValue turns spaces into '|' so names after "; " still match: "a=1; b=2"
			// splits into "a=1" and "|b=2", whose leading '|' is dropped. An empty result leaves
			// the input unchanged.
			string sScript=@"<script>
function getCookieValue(s,n) {
 s=persistRemoveBlanks(s)
 var pairs=s.split("";"")
 for(var i=0;i<pairs.length;++i) {
 var pairSplit=pairs[i].split(""="")
  su = pairSplit[0];
  if (su.charAt(0) == ""|"")
      su  = su.substring(1,su.length);
  if(su==n) {
  if(pairSplit.length>1) return (pairSplit[1])
  else return """"
   }
  }
 return """"
}
function persistRemoveBlanks(s) {
 var temp=""""
 for(var i=0;i<s.length;++i) {
 var c=s.charAt(i)
  if(c!="" "") temp += c;
  else temp += ""|"";
  }
 return temp
}
function insertBlanks(s) {
 var temp=""""
 for(var i=0;i<s.length;++i) {
 var c=s.charAt(i)
  if(c!=""|"") temp += c;
  else temp += "" "";
  }
 return temp
}
function LoadPersistent(CompName)
 {
  s = document.cookie;
  s = getCookieValue(s,CompName);
  s = insertBlanks(s);
  if (s != """")
  document.getElementById(CompName).value = decodeURIComponent(s)
 }
function SavePersistent(CompName,AValue)
 {
  var d = new Date();
  d.setFullYear(d.getFullYear()+1);
  expirationDate = d.toUTCString();
  s = CompName+""=""+encodeURIComponent(AValue)+"";expires=""+expirationDate;
  document.cookie = s;
 }
</script>";

			// One block under the "PersistEdit" key serves every instance on the page.
			if (this.Page.IsClientScriptBlockRegistered("PersistEdit") == false)
				this.Page.RegisterClientScriptBlock("PersistEdit", sScript);

		}



	}

}
