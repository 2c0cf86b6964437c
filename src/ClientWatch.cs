/*
 * Gives client script a popup watch window for debug messages. OnInit registers, once per page
 * under the key DbgWatch, a script that buffers text, opens or reuses the window and appends
 * timestamped entries to it. Render then writes the wrapper tag and an inline script that starts
 * the buffer and shows the window while the page loads. In the designer only a description of the
 * Output functions is rendered. The Output functions work only after that inline script has run,
 * because they write into the window it stores in DebugWnd.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace BraleTra
{
	public class ClientWatch : WebControl
	{
	 protected override void OnInit(EventArgs e)
	 {	  
	  base.OnInit(e);
	  // DebugWrite buffers a line only while DebugOn is true and starts the buffer on first use.
	  // DebugShowResults opens the window by its fixed name tmsdbgwnd. It rebuilds the window's
	  // page only when the title does not begin with Javascript, then sets the title to Javascript
	  // watch, so a later page load appends to the same window instead of rewriting it. The built
	  // page has an Enable checkbox and a Clear button. The button's clearlist removes body
	  // children from the last one down to index 3, keeping the first three.
	  string script="<script language='JavaScript'> "+
				"\r\n\t\t\t\tvar DebugWindowContents; "+
				"\r\n\t\t\t\tvar DebugOn=true;       "+
				"\r\n\t\t\t\tvar DebugStarted=false; "+
				"\r\n\t\t\t\tvar DebugWnd;"+
				"\r\n\t\t\t\tvar DebugCnt = 0;"+
			  "\r\n \r\n\t\t\t\tfunction DebugShowResults() "+
				"\r\n\t\t\t\t{ "+
			  "\r\n   \t\t\t\tif ((DebugOn!=true) || (DebugStarted==false)) { return; } "+
			  "\r\n\r\n\t\t\t\tvar sOption=\"toolbar=no,location=no,directories=no,menubar=no,resizable=yes,\"; " +
			  "\r\n\t\t\t\tsOption+=\"scrollbars=yes,width=550,height=300,left=100,top=25\"; "+
			  "\r\n\t\t\t\tvar winprint=window.open(\"\",\"tmsdbgwnd\",sOption); "+
			  "\r\n\r\n        var s = winprint.document.title;\r\n\r\n        if (s.indexOf(\"Javascript\") != 0)\r\n        {\r\n"+
				"\t\t\t\twinprint.document.open(); "+
				"\r\n\r\n\t\t\t\twinprint.document.write('<html><body topmargin=\"0\" leftmargin=\"0\">'); "+
				"\r\n\t\t\t\twinprint.document.write(DebugWindowContents.join(' '));           "+
				"\r\n\t\t\t\twinprint.document.write('</body></html>'); "+
				"\r\n\r\n\t\t\t\twinprint.document.write('<script>'); "+
				"\r\n\t\t\t\twinprint.document.write('function clearlist() {');"+
        "\r\n        \r\n\t\t\t\t//winprint.document.write(' el = document.getElementById(\"dbg\");');"+
				"\r\n\t\t\t\t//winprint.document.write(' el.innerHTML = \"\";');\t\t\t\t"+
        "\r\n        \r\n        winprint.document.write(' var num = document.body.childNodes.length;');                        "+
                "\r\n        winprint.document.write(' for(i = num-1; i>=3; i--) {');\r\n        winprint.document.write(' document.body.removeChild(document.body.childNodes[i]);}');\r\n\r\n"+
				"\t\t\t\twinprint.document.write('}');"+
				"\r\n\t\t\t\twinprint.document.write('<');"+
				"\r\n\t\t\t\twinprint.document.write('/script>'); "+
        "\r\n\r\n        winprint.document.write('<style>'); "+
				"\r\n\t\t\t\twinprint.document.write('div {font-family:\"verdana\";font-size:8pt}');"+
        "\r\n        winprint.document.write('</style>'); "+
				
				"\r\n\r\n\t\t\t\twinprint.document.write('<font face=\"verdana\" size=\"1\">');"+
				"\r\n\t\t\t\twinprint.document.write('<table width=\"100%\" style=\"font-family:verdana;font-size:10;background:lightgrey\"><tr><td><input type=\"checkbox\" id=\"dbgchk\" checked>Enable&nbsp;&nbsp;<input type=\"button\" value=\"Clear\" onclick=\"clearlist()\"></tr></table>');"+
				"\r\n\t\t\t\twinprint.document.write('<div id=\"dbg\">');"+
				"\r\n\t\t\t\twinprint.document.title = \"Javascript watch\";\r\n        } "+
				"\r\n\t\t\t\twinprint.focus(); "+
				"\r\n\t\t\t\tDebugWnd = winprint;"+
				"\r\n\t\t\t\t} "+
				"\r\n\r\n\t\t\t\tfunction DebugInit() "+
				"\r\n\t\t\t\t{ "+
				"\r\n\t\t\t\t\tDebugWindowContents=new Array(); "+
				"\r\n\t\t\t\t\tDebugStarted=true; "+
				"\r\n\t\t\t\t} "+
				"\r\n\r\n\t\t\t\tfunction DebugWrite(sVal) "+
				"\r\n\t\t\t\t{ "+
				"\r\n\t\t\t\t\tif (DebugOn!=true) { return; } "+
				"\r\n\t\t\t\t\tif (DebugStarted==false) { DebugInit(); } "+
				"\r\n\t\t\t\t\tDebugWindowContents.push(sVal + \"<br>\"); "+
				"\r\n\t\t\t\t} "+
				"\r\n\r\n\t\t\t\tfunction OutputDebugString(s)"+
				"\r\n\t\t\t\t{"+
				"\r\n\t\t\t\t\tel = DebugWnd.document.getElementById(\"dbgchk\");"+
				"\r\n\t\t\t\t\tif (!el.checked)"+
				"\r\n\t\t\t\t\t\treturn;"+
				"\r\n\t\t\t\t\t\tvar now = new Date();"+
				"\r\n\t\t\t\t\t\tvar ms = \"\" + now.getMinutes();"+
				"\r\n\t\t\t\t\t\tif (ms.length == 1) ms = \"0\" + ms;"+
				"\r\n\t\t\t\t\t\tvar ss = \"\" + now.getSeconds()"+
				"\r\n\t\t\t\t\t\tif (ss.length == 1) ss = \"0\" + ss;"+
				"\r\n\t\t\t\t\t\tDebugCnt++;"+
				"\r\n            p = DebugWnd.document.createElement(\"div\");\r\n\r\n            if (arguments.length > 1)\r\n              p.style.background = arguments[1];\r\n\r\n            p.innerHTML =  \"[\" + DebugCnt + \"] (\" +now.getHours()+\":\"+ms+\":\"+ss+\") \"+s;\r\n            DebugWnd.document.body.appendChild(p); "+
				"\r\n\t\t\t\t}"+
				"\r\n\r\n        function OutputDebugStyle(id)\r\n        {\r\n          el = document.getElementById(id);\r\n          str = \"style element:\"+id+\" (\"+el.tagName+\") \"+ el.style.cssText;\r\n\r\n          if (arguments.length > 1)\r\n            OutputDebugString(str,arguments[1]);\r\n          else\r\n            OutputDebugString(str,\"#FBE1E1\");          \r\n        }\r\n\r\n        function OutputDebugValue(id)\r\n        {\r\n          el = document.getElementById(id);\r\n          str = \"value element:\"+id+\" (\"+el.tagName+\") \"+ el.value;\r\n\r\n          if (arguments.length > 1)\r\n            OutputDebugString(str,arguments[1]);\r\n          else\r\n            OutputDebugString(str,\"#E2FAE2\");          \r\n        }\r\n\r\n        function OutputDebugRect(id)\r\n        {\r\n          el = document.getElementById(id);\r\n          str = \"rect element:\"+id+\" (\"+el.tagName+\") [\"+ el.style.left + \",\" + el.style.top + \",\" + el.offsetWidth +\",\" + el.offsetHeight + \"]\";\r\n\r\n          if (arguments.length > 1)\r\n            OutputDebugString(str,arguments[1]);\r\n          else\r\n            OutputDebugString(str,\"#FAFBC9\");          \r\n        }\r\n\r\n        function OutputDebugEvent(ev)\r\n        {\r\n          str = \"event: \" + ev.type;\r\n\r\n          evstr = ev.type; \r\n          if (evstr.indexOf(\"mouse\") >= 0)\r\n          {\r\n            str = str + \" x: \" + ev.clientX + \" y: \" + ev.clientY + \" src:  \"+ ev.srcElement.tagName;\r\n          } \r\n\r\n          if (evstr.indexOf(\"key\") >= 0)\r\n           {\r\n            var isIE = navigator.appName.indexOf(\"Microsoft\") != -1;\r\n            var key;\r\n            if (isIE) key = event.keyCode; else key = event.which;\r\n\r\n            str = str + \" key code: \" + key;\r\n          } \r\n\r\n          if (arguments.length > 1)\r\n            OutputDebugString(str,arguments[1]);\r\n          else\r\n            OutputDebugString(str,\"#D6E9FC\");          \r\n        }  \r\n\r\n\t\t\t\t</script>";
			  // The registered OutputDebugString returns when Enable is unchecked. Otherwise it
			  // numbers the entry and stamps it with minutes and seconds zero-padded but hours
			  // not, so the third message, sent at 9:05:07, shows as [3] (9:05:07) text. A second
			  // argument sets the entry's background. The Style, Value, Rect and Event helpers
			  // build a line about an element or event and pass their own default colour unless
			  // they are given a second argument. For key events, OutputDebugEvent reads keyCode
			  // on browsers named Microsoft and which elsewhere.
			  this.Page.RegisterClientScriptBlock("DbgWatch",script);
	  }
	  
		protected override void RenderContents(HtmlTextWriter writer)
		{
			if ((this.Site!=null) && (this.Site.DesignMode)) 
			  writer.Write("<b>[ClientWatch]</b><br><font size='1'>Send client-side debug information to window with Javascript<BR><B>OutputDebugString(string),<BR>OutputDebugStyle(id),<BR>OutputDebugRect(id),<BR>OutputDebugValue(id),<BR>OutputDebugEvent(event)</B><BR>methods.</font>");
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
			
			// DebugInit must come first: DebugShowResults returns at once unless DebugStarted is
			// set, and it writes the array that DebugInit creates. This script follows the
			// control's tag inline, so the window opens while the page is still being parsed.
			output.Write("<script>\r\n\t\t\t\tDebugInit();\r\n\t\t\t\tDebugShowResults(); \r\n\t\t\t\t</script>");		
		}
		
	public ClientWatch()
	{
		
	}
	}
}
