/*
 * Renders a submit input that guards against a double submit. On click, the input runs page
 * validation when that function exists, disables itself and posts back through __doPostBack.
 * OnInit registers the shared co_click script. Render writes an input that calls co_click with
 * this control's UniqueID. The postback returns through RaisePostBackEvent, which raises Click.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;

namespace BraleTra
{
	//---------------------------------------------------------------------------
	// TClickOnceButton: Button which protects it self against double clicking
	//---------------------------------------------------------------------------
	[System.ComponentModel.DefaultProperty("Click")]
	public class ClickOnceButton: WebControl, IPostBackEventHandler
	{						
	  #region Events
		public event System.EventHandler Click;		
		
		[System.ComponentModel.Description("Fires when the user clicks the button.")]			
		[System.ComponentModel.Browsable(true)]
		protected virtual void OnClick(EventArgs  e) 
		{
			if (Click != null)
				Click(this, e);
		}
		
		void IPostBackEventHandler.RaisePostBackEvent(string eventArgument)
    {
			// The event argument sent by the script is ignored, so every postback aimed at this
			// control raises Click.
			OnClick(new System.EventArgs());			    
    }

	  #endregion
	  
	  #region Inherited	
		protected override void OnInit(EventArgs e)
		{			
			base.OnInit(e);
			// Asking for a postback reference makes the page emit __doPostBack, which co_click
			// calls; the returned string itself is not used.
			this.Page.GetPostBackEventReference(this, "init");

			string script = "<script language='JavaScript'>\n" +
				"function co_click(button,ctrl) {\n" +
				" var returnvalidate = true;\n" +
				" if (typeof(Page_ClientValidate) == 'function') returnvalidate = Page_ClientValidate(); \n" +
				" if (returnvalidate) {\n" +
				"   button.disabled = true;\t\t\n" +
				"   __doPostBack(ctrl,'btnclick');\n" +
				"  }\n" +
				"}\n" +
				"</script>\n";
			// The key is fixed, so several buttons on one page share a single copy of co_click.
			this.Page.RegisterClientScriptBlock("ClickOnce",script);
		}
		
		protected override void Render(HtmlTextWriter output)
		{
			BRIRENEXUtil u = new BRIRENEXUtil();
			
			string s="";
			
			s = u.StyleToString(this.ControlStyle);
			// Width and Height are written with their unit. An unset height gives "height:;", which
			// the browser ignores.
			s+="width:"+Width.ToString()+";";
			s+="height:"+Height.ToString()+";";
			
			this.RenderBeginTag(output);
			this.RenderContents(output);
			
			// The UniqueID passed as the postback target is what routes the event back to this
			// control, and the text is attribute-encoded before it is placed in value.
			output.Write("<INPUT type=\"submit\" style=\"" + s + "\" onclick=\"co_click(this,'" + this.UniqueID + "')\" value=\"" + System.Web.HttpUtility.HtmlAttributeEncode(this.Text) + "\">");
			
			this.RenderEndTag(output);
		}	  
	#endregion
	      
	  #region Published properties
	  [System.ComponentModel.Category("Appearance")]	  
		public string Text 
		{
			get { return((string)ViewState["FText"]); }
			set { ViewState["FText"]=value; }
		}
		#endregion 
	  	
		public ClickOnceButton() : base()
		{
			// The defaults are Text "Button" and a width of 65 pixels.
			ViewState["FText"]="Button";			
			this.Width = Unit.Pixel(65);
		}
											
	}
}
