/*
 * Renders an ASP.NET web control that emits a STYLE block giving BODY the scrollbar-* CSS color
 * properties. Eight Color properties keep their values in ViewState under fixed keys, and the
 * constructor seeds every key with Color.Empty. RenderContents writes one declaration for each
 * property that differs from Color.Empty, converting the color with RGBtoHex. Render wraps the
 * contents in the control's own begin and end tags, and at design time a placeholder label
 * replaces the style block.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Resources;
using System.Web;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;

namespace BraleTra 
{
	[ToolboxData("<{0}:ScrollBarColors runat=server></{0}:ScrollBarColors>")]
	public class ScrollBarColors : System.Web.UI.WebControls.WebControl
	{
		/// <summary>
		/// Every color key must hold a Color before any getter runs, because the getters unbox with
		/// a (Color) cast that throws on a missing entry; Color.Empty here means not set, so
		/// nothing is emitted for it.
		/// </summary>
		public ScrollBarColors()
		{
			this.ViewState["FCode"] = new ListItemCollection();
			this.ViewState["FScrollbar3DLightColor"] = Color.Empty;
			this.ViewState["FScrollbarArrowColor"] = Color.Empty;
			this.ViewState["FScrollbarBaseColor"] = Color.Empty;
			this.ViewState["FScrollbarTrackColor"] = Color.Empty;
			this.ViewState["FScrollbarDarkshadowColor"] = Color.Empty;
			this.ViewState["FScrollbarFaceColor"] = Color.Empty;
			this.ViewState["FScrollbarHighlightColor"] = Color.Empty;
			this.ViewState["FScrollbarShadowColor"] = Color.Empty;
		}

		/// <summary>
		/// Like the seven properties after it, this is a thin wrapper over one ViewState key;
		/// setting Color.Empty removes its line from the rendered style.
		/// </summary>
		[
		DescriptionAttribute("Set scrollbar 3DLightColor."),
		NotifyParentProperty(true)
		]
		public Color Scrollbar3DLightColor
		{
			get{ return ((Color)this.ViewState["FScrollbar3DLightColor"]); }
			set{ this.ViewState["FScrollbar3DLightColor"] = value; }
		}
		
		[
		NotifyParentProperty(true),
		DescriptionAttribute("Set scrollbar ArrowColor.")
		]
		public Color ScrollbarArrowColor
		{
			get{ return ((Color)this.ViewState["FScrollbarArrowColor"]); }
			set{ this.ViewState["FScrollbarArrowColor"] = value; }
		}
		
		[
		NotifyParentProperty(true),
		DescriptionAttribute("Set scrollbar BaseColor.")
		]
		public Color ScrollbarBaseColor
		{
			get{ return ((Color)this.ViewState["FScrollbarBaseColor"]); }
			set{ this.ViewState["FScrollbarBaseColor"] = value; }
		}

		[
		DescriptionAttribute("Set scrollbar TrackColor."),
		NotifyParentProperty(true)
		]
		public Color ScrollbarTrackColor
		{
			get{ return ((Color)this.ViewState["FScrollbarTrackColor"]); }
			set{ this.ViewState["FScrollbarTrackColor"] = value; }
		}
		
		[
		DescriptionAttribute("Set scrollbar DarkshadowColor."),
		NotifyParentProperty(true)
		]
		public Color ScrollbarDarkshadowColor
		{
			get{ return ((Color)this.ViewState["FScrollbarDarkshadowColor"]); }
			set{ this.ViewState["FScrollbarDarkshadowColor"] = value; }
		}
		
		[
		NotifyParentProperty(true),
		DescriptionAttribute("Set scrollbar FaceColor.")
		]
		public Color ScrollbarFaceColor
		{
			get{ return ((Color)this.ViewState["FScrollbarFaceColor"]); }
			set{ this.ViewState["FScrollbarFaceColor"] = value; }
		}
		
		[
		DescriptionAttribute("Set scrollbar HighlightColor."),
		NotifyParentProperty(true)
		]
		public Color ScrollbarHighlightColor
		{
			get{ return ((Color)this.ViewState["FScrollbarHighlightColor"]); }
			set{ this.ViewState["FScrollbarHighlightColor"] = value; }
		}
		
		[
		DescriptionAttribute("Set scrollbar ShadowColor."),
		NotifyParentProperty(true)
		]
		public Color ScrollbarShadowColor
		{
			get{ return ((Color)this.ViewState["FScrollbarShadowColor"]); }
			set{ this.ViewState["FScrollbarShadowColor"] = value; }
		}

		/// <summary>
		/// Turns a color into a six-digit CSS hex string; for example, Color.FromArgb(255, 18, 52,
		/// 86) gives ARGB 0xFF123456, which becomes "#123456".
		/// </summary>
		protected string RGBtoHex(Color myColor) 
		{
			int argb;

			argb = myColor.ToArgb();
			// The mask drops the alpha byte so only red, green and blue remain, and X6 pads with
			// leading zeros, so pure blue 0x0000FF stays "#0000FF".
			string newcolor =  String.Format("#{0:X6}", ( argb & 0x00ffffff ));
			return (newcolor);
		}

		protected override void Render(
			HtmlTextWriter output
			) 
		{
			// Style attributes added here attach to the tag written by the next RenderBeginTag, so
			// they must come before it.
			if (this.Site != null && this.Site.DesignMode) 
			{
				// Since this is at design time, the control
				// may not have any contents. If so, we write
				// some design-time contents to indicate that
				// state.
				output.AddStyleAttribute(HtmlTextWriterStyle.FontFamily, "Verdana");
				output.AddStyleAttribute(HtmlTextWriterStyle.FontSize, "10");
			}
			RenderBeginTag(output);
			this.RenderContents(output);
			RenderEndTag(output);
		}


		protected override void RenderContents(
			HtmlTextWriter writer) 
		{
			// At design time only the bracketed label is written; the style block is produced only
			// when the control has no Site.
			if (this.Site != null) 
			{
				if (this.Site.DesignMode) 
				{
					writer.Write("[ScrollBarColors]");
					return;
				}
			} 
			else 
			{
				writer.WriteLine("<STYLE>");
				writer.WriteLine("BODY {");
				// Each property is tested separately, so any subset may be set; the declarations
				// always come out in this fixed order, with the base color first.
				if (ScrollbarBaseColor != Color.Empty) 
				{
					writer.WriteLine("scrollbar-base-color: " + RGBtoHex(ScrollbarBaseColor) + ";");
				}
				if (Scrollbar3DLightColor != Color.Empty) 
				{
					writer.WriteLine("scrollbar-3dlight-color: " + RGBtoHex(Scrollbar3DLightColor) + ";");
				}
				if (ScrollbarArrowColor != Color.Empty) 
				{
					writer.WriteLine("scrollbar-arrow-color: " + RGBtoHex(ScrollbarArrowColor) + ";");
				}
				if (ScrollbarDarkshadowColor != Color.Empty) 
				{
					writer.WriteLine("scrollbar-darkshadow-color: " + RGBtoHex(ScrollbarDarkshadowColor) + ";");
				}
				if (ScrollbarFaceColor != Color.Empty) 
				{
					writer.WriteLine("scrollbar-face-color: " + RGBtoHex(ScrollbarFaceColor) + ";");
				}
				if (ScrollbarHighlightColor != Color.Empty) 
				{
					writer.WriteLine("scrollbar-highlight-color: " + RGBtoHex(ScrollbarHighlightColor) + ";");
				}
				if (ScrollbarShadowColor != Color.Empty) 
				{
					writer.WriteLine("scrollbar-shadow-color: " + RGBtoHex(ScrollbarShadowColor) + ";");
				}
				if (ScrollbarTrackColor != Color.Empty) 
				{
					writer.WriteLine("scrollbar-track-color: " + RGBtoHex(ScrollbarTrackColor) + ";");
				}
				writer.WriteLine("\t\t}");
				writer.WriteLine("</STYLE>");
			}
		}
	}
}
