/*
 * Registers, once per page under the key Dbg, an object tag with id DebugOut and a client
 * OutputDebugString function that writes its argument into that object's Value property. The
 * control itself renders only its wrapper tag, with a ClientDebug label and Verdana styling in the
 * designer.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace BraleTra
{
	public class ClientDebugOut : WebControl
	{
	 protected override void OnInit(EventArgs e)
	 {	  
	  base.OnInit(e);
	  string script="\r\n            <OBJECT ID='DebugOut' CLASSID='CLSID:BBEC0C0E-BB45-405B-94BA-D637F502BE0E' WIDTH='640' HEIGHT='32'>\r\n\t        <PARAM NAME='Value' VALUE=''>\r\n\t\t\t<PARAM NAME='DoubleBuffered' VALUE='0'>\r\n\t\t\t<PARAM NAME='Enabled' VALUE='-1'>\r\n\t\t\t<PARAM NAME='Visible' VALUE='-1'>\r\n\t\t\t</OBJECT>";		
		  script+="\r\n\t\t\t<SCRIPT>\r\n\t\t\tfunction OutputDebugString(s) {\r\n\t\t\tel = document.getElementById('DebugOut');\r\n\t\t\tel.Value = s;\r\n\t\t\t}\r\n\t\t\t</SCRIPT>";		  
		  // The key is fixed, so several instances on a page register the object and function only
		  // once.
		  this.Page.RegisterClientScriptBlock("Dbg",script);
	  }
	  
		protected override void RenderContents(HtmlTextWriter writer)
		{
			if ((this.Site!=null) && (this.Site.DesignMode)) 
			  writer.Write("ClientDebug");
		}			
		
	  protected override void Render(HtmlTextWriter output)
		{
			if ((this.Site != null) && (this.Site.DesignMode)) 
			{
				output.AddStyleAttribute(HtmlTextWriterStyle.FontFamily,"Verdana");
				output.AddStyleAttribute(HtmlTextWriterStyle.FontSize,"10");
			}
			
  		RenderBeginTag(output);  	
			RenderContents(output);
			RenderEndTag(output);			
		}
		
	public ClientDebugOut()
	{
		
	}
	}
}
