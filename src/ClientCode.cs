/*
 * Writes user-entered lines as a script or style block. CodeType picks the enclosing tag, and
 * Render wraps the lines in it except for ctRaw. RenderContents writes each list item's text on
 * its own line. The Code list is stored in ViewState from the constructor on. The three view-state
 * overrides save and restore its items next to the control's own state as a Pair. In the designer,
 * a placeholder message replaces the code.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.Drawing.Design;

namespace BraleTra
{
	//---------------------------------------------------------------------------
	// TClientCode: ClientSide Code control
	//---------------------------------------------------------------------------

	[System.Web.UI.ToolboxData("<{0}:ClientCode runat=server></{0}:ClientCode>")]
	public class ClientCode: WebControl
	{
	#region published property
	
	/// <summary>
	/// The collection lives in ViewState. The getter never creates it, so it depends on the
	/// constructor having stored it. Its items are kept across postbacks by the overrides below.
	/// </summary>
	[System.ComponentModel.NotifyParentProperty(true)]	
	[System.ComponentModel.Description("Set clientside code or CSS data for the webpage")]	
	[System.ComponentModel.Editor(typeof(BraleTra.Design.ListItemEditor),typeof(UITypeEditor))]
  [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
	[System.Web.UI.PersistenceMode(System.Web.UI.PersistenceMode.InnerProperty)]
	public ListItemCollection Code 
	{
	 get {return((ListItemCollection)ViewState["FCode"]);}
	}
	
	[System.ComponentModel.Description("Selects the type of code output to the page")]
	public TCodeType CodeType {	get {return((TCodeType)ViewState["FCodeType"]);} set {ViewState["FCodeType"]=value;} }
	#endregion
	
	protected override HtmlTextWriterTag TagKey 
	{ 
		get 
		{ 			
			if ((this.Site!=null) && (this.Site.DesignMode)) 
				return(HtmlTextWriterTag.Script);
				
			// The switch is on the enum's name: ctCSS gives a style tag, and every other value,
			// ctRaw included, gives a script tag.
			switch(CodeType.ToString())
			 {
			  case "ctScript": return(HtmlTextWriterTag.Script); 
			  case "ctCSS": return(HtmlTextWriterTag.Style); 
			  case "ctRaw": return(HtmlTextWriterTag.Script);
			  default: return(HtmlTextWriterTag.Script);
			 }
		} 
	} 
	
	protected override void Render(HtmlTextWriter output)
	{		
	  if ((this.Site != null) && (this.Site.DesignMode)) 
		{
			output.AddStyleAttribute(HtmlTextWriterStyle.FontFamily,"Verdana");
			output.AddStyleAttribute(HtmlTextWriterStyle.FontSize,"10");
		}
		
	  // ctRaw writes the code lines with no enclosing tag.
	  if (CodeType != TCodeType.ctRaw) RenderBeginTag(output);
		RenderContents(output);
	  if (CodeType != TCodeType.ctRaw) RenderEndTag(output);
	}

	protected override void RenderContents(HtmlTextWriter writer)
	{		
		// With a Site, the control writes the placeholder in design mode and nothing otherwise;
		// the code lines are written only when there is no Site.
		if (this.Site!=null)
		 {
		  if (this.Site.DesignMode)
		    writer.Write("<b>[ClientCode]</b><br><font size='1'>Set client-side javascript code in the Code property</font>");
		 }
		else
	   {
		  ListItemCollection l = (ListItemCollection)ViewState["FCode"];
		  foreach(ListItem itm in l)
		    writer.WriteLine(itm.Text);
		  }
	}
	
	/// <summary>
	/// The list must track changes from the same point as the control, or edits made after tracking
	/// starts would not be saved.
	/// </summary>
	protected override void TrackViewState() { base.TrackViewState(); ((IStateManager)Code).TrackViewState(); }
	/// <summary>
	/// The Pair holds the base state first and the list's state second, and LoadViewState reads
	/// them in that order, so the two overrides must stay in step.
	/// </summary>
	protected override object SaveViewState() { return new Pair(base.SaveViewState(), ((IStateManager)Code).SaveViewState()); }
	protected override void LoadViewState(object s) { base.LoadViewState(((Pair)s).First); ((IStateManager)Code).LoadViewState(((Pair)s).Second); }

	public ClientCode()
	{	 
	 ViewState["FCode"]=new ListItemCollection();
	 ViewState["FCodeType"]=TCodeType.ctScript;
	}
	}
}
