/*
 * Renders an img element that swaps its source on mouse events and posts the page back when
 * clicked, raising ImageClick on the server. The three image URLs live in ViewState, seeded with
 * "" so Render's "" checks can fall back to another image. On click, the script from
 * GetPostBackEventReference posts back. The page then calls RaisePostBackEvent, which goes through
 * OnClick to ImageClick subscribers.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace BraleTra
{
    [
    ToolboxData("<{0}:AdvImageButton runat=server></{0}:AdvImageButton>"),
    DefaultProperty("ImageUrl"),
    ParseChildren(true)
    ]
    public class AdvImageButton : WebControl, IPostBackEventHandler
    {
        public AdvImageButton()
        {
            // Empty strings, not null, are the "not set" marker that Render compares against. They
            // also let ToString on these entries succeed.
            this.ViewState["_imageUrl"] = "";
            this.ViewState["_hotImageUrl"] = "";
            this.ViewState["_clickImageUrl"] = "";
        }

        /// <summary>
        /// Gets or sets the ImageUrl
        /// </summary>
        [
            Editor("System.Web.UI.Design.ImageUrlEditor, System.Design", typeof(System.Drawing.Design.UITypeEditor)),
            Browsable(true),
            Category("Images"),
            Description("Default Image.")
        ]
        public string ImageUrl
        {
            get { return (string)this.ViewState["_imageUrl"]; }
            set { this.ViewState["_imageUrl"] = value; }
        }

        /// <summary>
        /// Gets or sets the HotImageUrl
        /// </summary>
        [
            Editor("System.Web.UI.Design.ImageUrlEditor, System.Design", typeof(System.Drawing.Design.UITypeEditor)),
            Browsable(true),
            Category("Images"),
            Description("Image shown onMouseOver.")
        ]
        public string HotImageUrl
        {
            get { return (string)this.ViewState["_hotImageUrl"]; }
            set { this.ViewState["_hotImageUrl"] = value; }
        }

        /// <summary>
        /// Gets or sets the ClickImageUrl
        /// </summary>
        [
            Editor("System.Web.UI.Design.ImageUrlEditor, System.Design", typeof(System.Drawing.Design.UITypeEditor)),
            Browsable(true),
            Category("Images"),
            Description("Image shown onMouseDown/onClick.")
        ]
        public string ClickImageUrl
        {
            get { return (string)this.ViewState["_clickImageUrl"]; }
            set { this.ViewState["_clickImageUrl"] = value; }
        }

        /// <summary>
        /// Raised only through the postback path, with EventArgs.Empty. The post-back argument is
        /// not passed on.
        /// </summary>
        public event EventHandler ImageClick;
        
        [
            Browsable(true),
            Description("Fires when there is a mouseclick on the control.")
        ]
        protected virtual void OnClick(EventArgs e)
        {
            // Are there any listeners for ImageClick?
            if (ImageClick != null)
            {
                ImageClick(this, e);
            }
        }

        // 
        // This is the method that receives primary notification
        // of the event.
        // 
        void IPostBackEventHandler.RaisePostBackEvent(string eventArgument)
        {
            // eventArgument (always "myclick" from Render) is ignored, so every postback for this
            // control counts as a click.
            OnClick(EventArgs.Empty);
        }

        /// <summary>
        /// Makes RenderBeginTag emit an img tag, which takes the attributes added in Render.
        /// </summary>
        protected override HtmlTextWriterTag TagKey                                                    
        {
            get{ return HtmlTextWriterTag.Img; }
        }


        protected override void Render(HtmlTextWriter output)
        {
            // Mouse out brings back the default image, and mouse up brings back the hot image
            // because the pointer is still over the control. An unset hot or click image keeps the
            // image shown.
            string hot = HotImageUrl == "" ? ImageUrl : HotImageUrl;
            output.AddAttribute("src",this.ViewState["_imageUrl"].ToString());
            output.AddAttribute("OnMouseOver","this.src='" + hot + "'");
            output.AddAttribute("OnMouseOut","this.src='" + this.ViewState["_imageUrl"].ToString() + "'");
            output.AddAttribute("OnMouseDown","this.src='" + (ClickImageUrl == "" ? hot : ClickImageUrl) + "'");
            output.AddAttribute("OnMouseUp","this.src='" + hot + "'");
            // GetPostBackEventReference returns script that posts the form back naming this
            // control, so the page routes the postback to RaisePostBackEvent. It needs Page to be
            // set.
            output.AddAttribute("OnClick", Page.GetPostBackEventReference(this, "myclick"));

            RenderBeginTag(output);
            RenderContents(output);
            RenderEndTag(output);
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
        }
    }

}
