using System;
using System.Drawing;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace BraleTra
{	
	//---------------------------------------------------------------------------
	// TClock : Serverside Clock Control
	//---------------------------------------------------------------------------
	[System.Web.UI.ToolboxData("<{0}:Clock runat=server></{0}:Clock>")]
	[System.ComponentModel.DefaultProperty("Text")]	
	public class Clock: WebControl
	{ 	
	 	
	/// <summary>
	/// The getter casts ViewState directly. It relies on the constructor seeding a bool.
	/// </summary>
	[System.ComponentModel.Browsable(true)]	
	[System.ComponentModel.Category("Appearance")]
  [System.ComponentModel.Description("Sets the display of seconds in the clock")]			
	public bool ShowSeconds
	{
		get { return((bool)ViewState["FShowSeconds"]);}
		set { ViewState["FShowSeconds"]=value; }
	}
			
	public Clock() : base()
	{		
	 ViewState["FShowSeconds"]=true;
	}
	
	protected string RGBtoHex( Color myColor )
  {			
			int nValue = myColor.ToArgb();                        
      // The mask drops the alpha byte. Opaque red, 0xFFFF0000, becomes "#FF0000".
      return String.Format( "#{0:X6}",  nValue & 0xFFFFFF );
  } 
	
	protected override HtmlTextWriterTag TagKey 
	{ 
		get 
		{ 
			return(HtmlTextWriterTag.Span);
		} 
	} 
	
	protected override void Render(HtmlTextWriter output)
	{
  	RenderBeginTag(output);  	
		
		// The designer shows a static server-time snapshot. Only runtime emits the ticking script.
		if ((this.Site != null) && (this.Site.DesignMode))
		{			   
			string m = "";
			string s = "";
			
			m = DateTime.Now.Minute.ToString();
			s = DateTime.Now.Second.ToString();
			
			if (s.Length==1) s = "0" + s;
			if (m.Length==1) m = "0" + m;

		 if (ShowSeconds)
			  output.WriteLine(DateTime.Now.Hour + ":" + m + ":" + s);
		 else
		    output.WriteLine(DateTime.Now.Hour.ToString() + ":" + m);
		} else
	  { 	  	
  	// The function name and the span lookup are both built from the rendered ClientID.
  	output.Write("\n<script language='JavaScript1.2'> \n  function " + this.ClientID + "Tick() {\n  lbl = document.getElementById('" + this.ClientID + "')\n  var now = new Date()\n  var ms = '' + now.getMinutes()\n  if (ms.length == 1) ms = '0' + ms;\n ");
  	
		if (ShowSeconds)
  	 output.Write(" var ss = '' + now.getSeconds()\n  if (ss.length == 1) ss = '0' + ss;\n  lbl.innerHTML = now.getHours() + ':' + ms + ':' + ss;\n ");
  	else
  	 output.Write(" lbl.innerHTML = now.getHours() + ':' + ms\n ");
  	
  	// Background is set only when one was chosen. ForeColor is always written, so an empty
  	// ForeColor gives "#000000".
  	if (this.BackColor != Color.Empty)
		 output.Write(" lbl.style.background = '"+RGBtoHex(BackColor)+"';\n ");		 
		 
  	// Reschedules itself every 500 ms, so a seconds change shows within half a second.
  	output.Write(" lbl.style.color = '"+RGBtoHex(this.ForeColor)+"';\n  lbl.style.fontFamily = '"+Font.Name+"';\n  setTimeout(\""+this.ClientID+"Tick()\", 500);\n  } \n </script>\n\n");
  	}
		
		RenderContents(output);
		RenderEndTag(output);
	}
	
	protected override void OnPreRender(EventArgs e)
	{	 
	 base.OnPreRender(e);	 
	 	 // The startup script starts the first tick after the span exists. Keying it by the
	 	 // client id gives each clock its own registration; reading ClientID here also gives a
	 	 // clock without an ID the id its span renders.
	 	 this.Page.RegisterStartupScript(this.ClientID,"\n<script language=\"JavaScript\">"+this.ClientID+"Tick();</script>\n");
	}


	}
}
