using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;

namespace BraleTra
{
	//---------------------------------------------------------------------------
	// TClientButton: Button which can be used in ClientScripts because it does
	// not process the onclick event at the server
	//---------------------------------------------------------------------------

	public class ClientButton : WebControl
	{			
	#region Published properties
	[System.ComponentModel.Category("Appearance")]	  
	public string Text {get {return((string)ViewState["FText"]);} set {ViewState["FText"]=value;}}
	#endregion 
	
	/// <summary>
	/// Makes the base begin/end tag calls write an &lt;input&gt; element.
	/// </summary>
	protected override HtmlTextWriterTag TagKey 
	{ 
		get 
		{ 
			return(HtmlTextWriterTag.Input);
		} 
	} 
	
	protected override void Render(HtmlTextWriter output)
	{
		// type="button" never submits the form, so any click handling must be client script.
		output.AddAttribute("type","button");
		output.AddAttribute("value",this.Text);
		
		RenderBeginTag(output);
		RenderContents(output);
		RenderEndTag(output);
	}	
		
	public ClientButton()
	{
	}
	}
}
