/*
 * Span control that shows today's date as day, month and year joined by a separator, in European
 * or US order. At design time it writes the server date; at run time it writes a script function,
 * named from its ClientID, that fills the span from the browser clock, and OnPreRender registers a
 * startup call to it.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;


namespace BraleTra
{
	/// <summary>
	/// Displays the current date, filled in on the client.
	/// </summary>
	[ToolboxData("<{0}:DateLabel runat=server></{0}:DateLabel>")]
	public class DateLabel : System.Web.UI.WebControls.WebControl
	{
		/// <summary>
		/// The constructor seeds EuFormat as the default.
		/// </summary>
		public enum LabelDateFormat {EuFormat,USFormat};
		/// <summary>
		/// The getters cast without a null check, so the constructor must seed both keys.
		/// </summary>
		private LabelDateFormat fLabelDateFormat {get {return (LabelDateFormat)ViewState["FDateFormat"];} set {ViewState["FDateFormat"] = value;}}
		private string fDateSeparator {get {return (string)ViewState["FDateSeparator"];} set {ViewState["FDateSeparator"] = value;}}
		public DateLabel()
		{
			fLabelDateFormat = LabelDateFormat.EuFormat;
			fDateSeparator = "/";
		}

		[Category("Appearance")]
			public LabelDateFormat DateFormat
		{
			get {return fLabelDateFormat;}
			set {fLabelDateFormat = value;}
		}
		[Category("Appearance")]
			public string DateSeparator
		{
			get {return fDateSeparator;}
			set {fDateSeparator = value;}
		}
		protected override HtmlTextWriterTag TagKey
		{
			get {return HtmlTextWriterTag.Span;}
		}
		protected override void Render(HtmlTextWriter output)
		{
			this.RenderBeginTag(output);
			if (this.Site != null && this.Site.DesignMode) 
			{
				// Populate static text for design-time user experience.
				DateTime t;
				t=DateTime.Now;            
				// Any value other than EuFormat, here USFormat, gives month-first order.
				if (this.fLabelDateFormat.ToString()=="EuFormat")
					output.Write(t.Day.ToString()+this.fDateSeparator+t.Month+this.fDateSeparator+t.Year);
				else
					output.Write(t.Month.ToString()+this.fDateSeparator+t.Day+this.fDateSeparator+t.Year);					
			} 
			else 
			{	    // Write runtime HTML here.
				output.Write("<script language='JavaScript1.2'> \n");
				output.Write("  function "+this.ClientID+"Tick() {\n");
				output.Write("  lbl = document.getElementById('");
				output.Write(this.ClientID);
				output.Write("')\n");
				output.Write("  var now = new Date()\n");
				output.Write("  var ye = '' + now.getFullYear()\n");
				// getMonth is zero-based, hence +1; nothing is zero-padded, so day 5 of month 3
				// shows as 5/3/ followed by the year.
				output.Write("  var mo = now.getMonth()+1\n");
				output.Write("  var da = '' + now.getDate()\n");
				if (this.fLabelDateFormat.ToString()=="EuFormat")
					output.Write(" lbl.innerHTML = da + '"+this.fDateSeparator+"' + mo + '"+this.fDateSeparator+"' + ye;\n ");
				else
					output.Write(" lbl.innerHTML = mo + '"+this.fDateSeparator+"' + da + '"+this.fDateSeparator+"' + ye;\n ");					
				output.Write(" }  </script>");				
			}
			this.RenderContents(output);
			this.RenderEndTag(output);
		}

		/// <summary>
		/// The registered call invokes the Tick function that Render writes inside the span.
		/// </summary>
		protected override void OnPreRender(System.EventArgs e)
		{
			base.OnPreRender (e);
			// Registered under the client id, so one call is made per label.
			this.Page.RegisterStartupScript(this.ClientID, "<script language=\"JavaScript\">"+this.ClientID+"Tick();</script>");
		}
	}
}
