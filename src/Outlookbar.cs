/*
 * Renders an Outlook-style bar of stacked panels as a div whose browser side is built from an
 * embedded script template, and turns its postbacks into server events. At run time RenderContents
 * fills the template with settings and one function per panel and item, all prefixed by HtmlID()
 * so several bars can share a page; in the designer RenderDesign draws static tables instead. The
 * active panel lives in view state and is updated first from the hidden "AP" field in
 * LoadPostData, then from CHANGE or ITEMCLICK arguments in RaisePostBackEvent. The panel list is
 * kept in session between requests: SaveViewState stores it and TrackViewState restores it on
 * postback.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.SessionState;
using System.Drawing.Design;
using OutlookBarEventArgs = BraleTra.ExchangeBarEventArgs;


namespace BraleTra
{
    /// <summary>
    /// Outlook style bar control.
    /// </summary>
    /// 
    public class Outlookbar : WebControl, IPostBackEventHandler, IPostBackDataHandler
    {
        #region private control variables
        private string fBackgroundImageURL = null; // The background image to use
        /// <summary>
        /// Only a scratch value for the ActivePanel setter; the value read back comes from view
        /// state, so assigning this field directly has no effect on rendering or postbacks.
        /// </summary>
        private int fActivePanel = 0; // The current panel
        /// <summary>
        /// Sent to the script as _ActiveItem; nothing in this class assigns it, so it stays 0.
        /// </summary>
        private int activeitem = 0; // The current active item
        private System.Drawing.Color fBackColorTo = System.Drawing.Color.Empty; // Second background color if using gradient
        private FGradientDirection fBackgroundGradientDirection = FGradientDirection.gdVertical; // The background gradient direction

        private System.Drawing.Color fButtonColor = System.Drawing.Color.Silver; // Buttem background color
        private System.Drawing.Color fButtonColorTo = System.Drawing.Color.Empty; // Second buttom background color, if using Gradient
        private FGradientDirection fButtonGradientDirection = FGradientDirection.gdVertical; // Button gradient direction
        /// <summary>
        /// Only this Style's Font is used, handed out through ButtonFont; fItemFont below plays the
        /// same role for ItemFont.
        /// </summary>
        private System.Web.UI.WebControls.Style fButtonFont = new Style(); // Style information for the button text
        private System.Drawing.Color fButtonForeColor = System.Drawing.Color.Black; // Button text color
        private int fButtonHeight = 25; // Button height
        private bool fButton3D = true; // Buttons: 3D (true) or Flat (false)

        private System.Drawing.Color fHoverColor = System.Drawing.Color.Blue; // Hover color

        private int fItemPicHeight = 32; // Item picture height
        private int fItemPicMargin = 2; // Item picture margin
        private int fItemPicWidth = 32; // Item picture width

        private System.Web.UI.WebControls.Style fItemFont = new Style(); // Style opf the item
        private System.Drawing.Color fItemForeColor = System.Drawing.Color.Black; // item color
        private int fItemSpacing = 8; // spacing between the items
        private int fLabelMargin = 3; // Margin between the icon and the label
        private int fOpenCloseSpeed = 4; // Open and close speed of the item list
        /// <summary>
        /// Holds OutlookPanel objects, and the renderers and event code cast its entries to that
        /// type. TrackViewState may replace this list with the one stored in session.
        /// </summary>
        private ArrayList fPanels = new ArrayList(); // Collection containing the Outlook panels
        private string fScrollButtonDown = string.Empty; // Scroll arrow down button
        private string fScrollButtonUp = string.Empty;// Scroll arrow up button
        private int fScrollSpeed = 4; // scroll speed

        #endregion

        /// <summary>
        /// Defaults the bar to 500 by 200 and seeds "ActivePanel" in view state, because the
        /// ActivePanel getter casts that entry to int and the cast would fail on a missing entry.
        /// </summary>
        public Outlookbar()
        {
            this.Height = 500;
            this.Width = 200;
            this.ViewState["ActivePanel"] = 0;
        }

        #region new properties

        /// <summary>
        /// Backed by view state, so the value survives postbacks. Only in the designer is it
        /// clamped: with 3 panels, setting 5 stores 2, and with no panels it stores 0. At run time
        /// any value, including one past the last panel, is stored as given.
        /// </summary>
        [Category("Behavior")]
        public int ActivePanel
        {
            get { return (int)this.ViewState["ActivePanel"]; }
            set
            {
                if (this.Site != null)
                {
                    if (this.Site.DesignMode)
                    {
                        if (value < fPanels.Count)
                            fActivePanel = value;
                        else
                            fActivePanel = (fPanels.Count > 0) ? fPanels.Count - 1 : 0;
                    }
                    else
                    {
                        fActivePanel = value;
                    }
                }
                else
                {
                    fActivePanel = value;
                }
                this.ViewState["ActivePanel"] = fActivePanel;
            }
        }

        [Category("Appearance")]
        public System.Drawing.Color BackColorTo
        {
            get { return fBackColorTo; }
            set { fBackColorTo = value; }
        }

        /// <summary>
        /// Emitted as a background-Image url in the _BackgroundImage script setting; the
        /// design-time preview does not use it.
        /// </summary>
        [Category("Appearance"), Editor(typeof(BraleTra.Design.ImageUrlEditor), typeof(UITypeEditor))]
        public string BackgroundImageURL
        {
            get { return fBackgroundImageURL; }
            set { fBackgroundImageURL = value; }
        }

        [Category("Appearance")]
        public FGradientDirection BackgroundGradientDirection
        {
            get { return fBackgroundGradientDirection; }
            set { fBackgroundGradientDirection = value; }
        }

        [Category("Appearance")]
        public System.Drawing.Color ButtonColor
        {
            get { return fButtonColor; }
            set { fButtonColor = value; }
        }

        [Category("Appearance")]
        public System.Drawing.Color ButtonColorTo
        {
            get { return fButtonColorTo; }
            set { fButtonColorTo = value; }
        }

        [Category("Appearance")]
        public FGradientDirection ButtonGradientDirection
        {
            get { return fButtonGradientDirection; }
            set { fButtonGradientDirection = value; }
        }

        /// <summary>
        /// Read-only: callers change the returned FontInfo in place. RenderDesign copies it whole
        /// into button cells, while RenderContents reads only its first name, size, bold, italic
        /// and underline.
        /// </summary>
        [Category("Appearance"), DefaultValue(null),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        NotifyParentProperty(true)]
        public FontInfo ButtonFont
        {
            get { return fButtonFont.Font; }
        }

        [Category("Appearance")]
		public Color ButtonForeColor
        {
            get { return fButtonForeColor; }
            set { fButtonForeColor = value; }
        }

        /// <summary>
        /// Used in both content height calculations, so raising it shrinks the open panel's area by
        /// the change times the panel count.
        /// </summary>
        [Category("Appearance")]
        public int ButtonHeight
        {
            get { return fButtonHeight; }
            set { fButtonHeight = value; }
        }

        /// <summary>
        /// In the designer true draws a 2-pixel white outset border and false a 1-pixel gray solid
        /// one; at run time it is passed on as _Button3D.
        /// </summary>
        [Category("Appearance")]
        public bool Button3D
        {
            get { return fButton3D; }
            set { fButton3D = value; }
        }

        /// <summary>
        /// Sent as _ColorOver through RGBToHex, so its alpha channel is dropped.
        /// </summary>
        [Category("Appearance")]
        public System.Drawing.Color HoverColor
        {
            get { return fHoverColor; }
            set { fHoverColor = value; }
        }

        /// <summary>
        /// Emitted as _ItemPicHeight; the design-time preview ignores it and draws item images in
        /// 16-pixel rows.
        /// </summary>
        [Category("Appearance")]
        public int ImageHeight
        {
            get { return fItemPicHeight; }
            set { fItemPicHeight = value; }
        }

        [Category("Appearance")]
        public int ImageMargin
        {
            get { return fItemPicMargin; }
            set { fItemPicMargin = value; }
        }

        [Category("Appearance")]
        public int ImageWidth
        {
            get { return fItemPicWidth; }
            set { fItemPicWidth = value; }
        }

        [Category("Appearance"), DefaultValue(null),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        NotifyParentProperty(true)]
        public FontInfo ItemFont
        {
            get { return fItemFont.Font; }
        }

        [Category("Appearance")]
        public System.Drawing.Color ItemForeColor
        {
            get { return fItemForeColor; }
            set { fItemForeColor = value; }
        }

        [Category("Appearance")]
        public int ItemSpacing
        {
            get { return fItemSpacing; }
            set { fItemSpacing = value; }
        }

        [Category("Appearance")]
        public int LabelMargin
        {
            get { return fLabelMargin; }
            set { fLabelMargin = value; }
        }

        /// <summary>
        /// Emitted as _tabScrollSpeed, while ScrollSpeed below becomes _itemScrollSpeed.
        /// </summary>
        [Category("Behavior")]
        public int OpenCloseSpeed
        {
            get { return fOpenCloseSpeed; }
            set { fOpenCloseSpeed = value; }
        }

        /// <summary>
        /// Returns the live list, so panels added before rendering are what gets drawn and stored
        /// in session. A reference taken before TrackViewState may no longer be the control's list
        /// on a postback, since that method can swap in the list from session.
        /// </summary>
        [Editor(typeof(BraleTra.OutlookPanelCollectionEditor), typeof(UITypeEditor)), 
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        PersistenceMode(PersistenceMode.InnerProperty), 
        NotifyParentProperty(true)]
        public System.Collections.ArrayList Panels
        {
            get { return fPanels; }
        }

        /// <summary>
        /// Backslashes in the path become forward slashes before use; when empty, a gray box with a
        /// Webdings glyph is drawn instead of an image.
        /// </summary>
        [Category("Appearance"), Description("Sets the image to use for the down scroll button."), Editor(typeof(BraleTra.Design.ImageUrlEditor), typeof(UITypeEditor))]
        public string ScrollButtonDown
        {
            get { return fScrollButtonDown; }
            set { fScrollButtonDown = value; }
        }

        [Category("Appearance"), Description("Sets the image to use for the up scroll button."), Editor(typeof(BraleTra.Design.ImageUrlEditor), typeof(UITypeEditor))]
        public string ScrollButtonUp
        {
            get { return fScrollButtonUp; }
            set { fScrollButtonUp = value; }
        }

        [Category("Behavior")]
        public int ScrollSpeed
        {
            get { return fScrollSpeed; }
            set { fScrollSpeed = value; }
        }
        #endregion

        #region Control inits

        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);
            HttpSessionState session = HttpContext.Current.Session;
        }

        /// <summary>
        /// Runs during the save phase, so the panel list as it stands after any changes made in
        /// this request is what the next postback restores.
        /// </summary>
        protected override object SaveViewState()
        {
            HttpSessionState session = HttpContext.Current.Session;
            // The panel list goes into session under the page's path, the HtmlID() prefix and
            // "Panels". Two bars on one page therefore get separate entries as long as their
            // HtmlID() values differ, and bars with the same id on two pages do too.
            session[Page.Request.Path + this.HtmlID() + "Panels"] = this.fPanels;
            return base.SaveViewState();
        }

        /// <summary>
        /// On a postback, once tracking starts, a panel list found in session for this control
        /// replaces the current fPanels. On a first request, or when there is no entry, the panels
        /// from markup or code stay.
        /// </summary>
        protected override void TrackViewState()
        {
            base.TrackViewState();

            HttpSessionState session = HttpContext.Current.Session;
            ArrayList list = (ArrayList)session[Page.Request.Path + this.HtmlID() + "Panels"];
            // The IsPostBack check keeps a first visit from picking up a list left in session by
            // an earlier visit to the same page, so panels from markup win on a fresh load.
            if (list != null && Page.IsPostBack)
            {
                this.fPanels = list;
            }
        }

        /// <summary>
        /// Nothing to raise: LoadPostData has already applied the posted panel, and its return of
        /// true only leads here.
        /// </summary>
        void IPostBackDataHandler.RaisePostDataChangedEvent()     // Process Postback Data
        {
        }

        /// <summary>
        /// Reads the hidden field that Render writes as HtmlID()+"AP" rather than postDataKey; the
        /// page calls this method because OnPreRender registers the control with
        /// RegisterRequiresPostBack. An empty field leaves the view-state value, while "2" sets
        /// ActivePanel to 2 before RaisePostBackEvent runs and possibly changes it again.
        /// </summary>
        bool IPostBackDataHandler.LoadPostData(string postDataKey, System.Collections.Specialized.NameValueCollection values)      // Update the active panel
        {
            string s = "";

            if (values[this.HtmlID() + "AP"].Length > 0)
            {
                s = values[this.HtmlID() + "AP"];
                this.ActivePanel = int.Parse(s);
            }
            return (true);
        }

        /// <summary>
        /// Makes RenderBeginTag and RenderEndTag in Render emit a div carrying the control's
        /// attributes and the overflow, width and height styles added there.
        /// </summary>
        protected override HtmlTextWriterTag TagKey
        {
            get { return HtmlTextWriterTag.Div; }
        }

        #endregion

        #region Utilities

        /// <summary>
        /// Drops the alpha byte and pads to six hex digits. Color.Blue has ARGB 0xFF0000FF; masking
        /// gives 0x0000FF and the result is "#0000FF", with "X6" keeping the leading zeros.
        /// </summary>
        protected string RGBToHex(System.Drawing.Color myColor)      // Output a Color as a hex color string
        {
            int iColor = myColor.ToArgb();
            string sRet = String.Format("#{0:X6}", iColor & 0xFFFFFF);
            return (sRet);
        }

        #endregion

        #region Events and delegates



        /// <summary>
        /// Raised with 1-based panel and item numbers. Handlers must be attached before
        /// RenderContents runs, because the item functions include the postback call only when this
        /// event has a handler.
        /// </summary>
        [Description("Triggered by the user clicking an item at the active panel.")]
        public event OutlookBarDelegate OnItemClick;

        /// <summary>
        /// Panel functions include their postback call only when this has a handler; its arguments
        /// carry the 1-based panel number and item 0.
        /// </summary>
        [Description("Triggered by the user clicking a panel.")]
        public event OutlookBarDelegate OnPanelChange;

        /// <summary>
        /// Arguments come from the scripts RenderContents builds: "CHANGE" + panel + "#" + number,
        /// or "ITEMCLICK" + panel + "#" + item. "ITEMCLICK1#2" gives p = 1 and i = 2, sets
        /// ActivePanel to 1 and raises OnItemClick with (2, 3); "CHANGE2#0" raises OnPanelChange
        /// with (3, 0). Any other argument is ignored, and neither keyword contains the other, so
        /// the test order does not matter.
        /// </summary>
        void IPostBackEventHandler.RaisePostBackEvent(string eventArgument)
        {
            string arg = eventArgument;
            int p = 0;
            int i = 0;

            if (arg.IndexOf("CHANGE") >= 0)  // raise event for panel change
            {
                // Drops the six letters of "CHANGE"; only the panel index before '#' is read, and
                // the number after it is discarded.
                arg = arg.Substring(6);
                arg = arg.Substring(0, arg.IndexOf('#'));
                p = int.Parse(arg);
                this.ActivePanel = p;
                OutlookBarEventArgs e = new OutlookBarEventArgs(p + 1, 0);
                if (OnPanelChange != null)
                    OnPanelChange(this, e);
            }
            else if (arg.IndexOf("ITEMCLICK") >= 0)  // raise event for item click
            {
                // Drops the nine letters of "ITEMCLICK", then splits at the first '#' into the
                // panel index and the item index.
                arg = arg.Substring(9);
                p = int.Parse(arg.Substring(0, arg.IndexOf('#')));
                arg = arg.Substring(arg.IndexOf('#') + 1);
                i = int.Parse(arg);
                this.ActivePanel = p;
                OutlookBarEventArgs e = new OutlookBarEventArgs(p + 1, i + 1);
                if (OnItemClick != null)
                    OnItemClick(this, e);
            }
        }

        #endregion

        /// <summary>
        /// Adds three placeholder panels, only the first with items. Both renderers call it when
        /// the list is empty, and since it adds to the live list, SaveViewState then stores the
        /// placeholders in session like any other panels.
        /// </summary>
        private void AddDefaultPanels()
        {
            OutlookPanel panel = new OutlookPanel();
            panel.Caption = "Panel 0";
            OutlookItem item = new OutlookItem();
            item.Caption = "Item 0";
            panel.Items.Add(item);
            item = new OutlookItem();
            item.Caption = "Item 1";
            panel.Items.Add(item);
            item = new OutlookItem();
            item.Caption = "Item 2";
            panel.Items.Add(item);
            this.Panels.Add(panel);
            panel = new OutlookPanel();
            panel.Caption = "Panel 1";
            this.Panels.Add(panel);
            panel = new OutlookPanel();
            panel.Caption = "Panel 2";
            this.Panels.Add(panel);
        }

        #region rendering

        /// <summary>
        /// Designer preview built from server tables: a button table for each panel up to and
        /// including the active one, then the active panel's items in a clipped div, then buttons
        /// for the rest, so the open panel sits between its neighbors.
        /// </summary>
        protected void RenderDesign(System.Web.UI.HtmlTextWriter output)
        {
            int iOHeight = (int)this.Height.Value;
            int iHeight = 0;
            int HeightActivePanel = 0;
            int i;
            string s, s1;
            System.Web.UI.WebControls.Table t;
            BraleTra.OutlookPanel o;
            string ButtonGradientType, BackgroundGradientType;

            if (this.Panels.Count == 0)
                AddDefaultPanels();
            System.Web.UI.WebControls.TableRow r;
            System.Web.UI.WebControls.TableCell c;
            i = 0;
            s = "";
            s1 = "";
            // Space left for the open panel after each button takes ButtonHeight plus 2 border
            // pixels: 500 - 3 * (25 + 2) = 419. More panels than fit give a negative number, which
            // is clamped to 0.
            HeightActivePanel = iOHeight - this.Panels.Count * (this.ButtonHeight + 2);
            if (HeightActivePanel < 0)
                HeightActivePanel = 0;
            // The gradient filter only applies when a second color is set. Otherwise the plain
            // ButtonColor is used.
            if (this.ButtonColorTo != Color.Empty)
            {
                // In the filter, GradientType 0 runs vertically and 1 horizontally.
                ButtonGradientType = "0";
                if (this.ButtonGradientDirection == FGradientDirection.gdHorizontal)
                    ButtonGradientType = "1";
                s = "FILTER: progid:DXImageTransform.Microsoft.Gradient(GradientType=" + ButtonGradientType + ",StartColorStr=" + RGBToHex(this.ButtonColor) + ",EndColorStr=" + RGBToHex(this.ButtonColorTo) + ")";
            }

            if (this.BackColorTo != Color.Empty)
            {
                BackgroundGradientType = "0";
                if (this.BackgroundGradientDirection == FGradientDirection.gdHorizontal)
                    BackgroundGradientType = "1";
                s1 = "FILTER: progid:DXImageTransform.Microsoft.Gradient(GradientType=" + BackgroundGradientType + ",StartColorStr=" + RGBToHex(this.BackColor) + ",EndColorStr="
                    + RGBToHex(this.BackColorTo) + ")";
            }

            // Runs to ActivePanel inclusive; the i < Count check keeps a stored value past the
            // last panel from indexing beyond the list, because the run-time setter does not
            // clamp.
            for (i = 0; i <= this.ActivePanel; i++)
            {
                if (i < fPanels.Count)
                {
                    o = (OutlookPanel)fPanels[i];

                    t = new Table();
                    t.Width = this.Width;
                    if (this.Button3D)
                    {
                        t.BorderStyle = BorderStyle.Outset;
                        t.BorderColor = System.Drawing.Color.White;
                        t.BorderWidth = 2;
                    }
                    else
                    {
                        t.BorderStyle = BorderStyle.Solid;
                        t.BorderColor = System.Drawing.Color.Gray;
                        t.BorderWidth = 1;
                    }
                    t.CellPadding = 0;
                    t.CellSpacing = 0;
                    r = new TableRow();
                    r.Height = this.ButtonHeight;

                    c = new TableCell();
                    c.Height = this.ButtonHeight;
                    o = (OutlookPanel)fPanels[i];
                    if (o.ImageURL != null && o.ImageURL != "")
                    {
                        c.Text = "<img align=\"middle\" src=\"" + o.ImageURL + "\">" + "&nbsp;" + o.Caption;
                    }
                    else
                    {
                        c.Text = o.Caption;
                    }
                    c.VerticalAlign = VerticalAlign.Middle;
                    c.HorizontalAlign = HorizontalAlign.Center;
                    c.Font.CopyFrom(this.ButtonFont);
                    c.ForeColor = this.ButtonForeColor;
                    if (this.ButtonColorTo != Color.Empty)
                        c.Attributes["Style"] = s;
                    else
                        c.BackColor = this.ButtonColor;
                    r.Cells.Add(c);
                    t.Rows.Add(r);
                    t.RenderControl(output);
                }
            }

            // When ActivePanel is past the last panel, the first loop has already drawn every
            // button, no content block is drawn, and the loop below draws nothing.
            if (this.ActivePanel < fPanels.Count)
            {
                o = (OutlookPanel)fPanels[this.ActivePanel];
                output.Write("<div style=\"height:" + HeightActivePanel.ToString() + "px;overflow:hidden\">");
                Table t2 = new Table();
                // Unlike HeightActivePanel this ignores borders: 500 - 3 * 25 = 425. The
                // surrounding div clips the table to the smaller height.
                t2.Height = (int)this.Height.Value - (this.Panels.Count * this.ButtonHeight);
                t2.Width = this.Width;
                // iHeight is still 0 here, so this only fails for a bar height of zero or less.
                if (iHeight < (int)this.Height.Value)
                {
                    if (this.BackColorTo != Color.Empty)
                        t2.Attributes["Style"] = s1;
                    else
                        t2.BackColor = this.BackColor;
                    // Each item adds a spacer row of ItemSpacing, an optional 16-pixel image row
                    // and a caption row counted as 12, and the loop stops once the total reaches
                    // the bar height, not HeightActivePanel. With spacing 8 and three captions
                    // without images, iHeight ends at 3 * (8 + 12) = 60.
                    foreach (OutlookItem item in o.Items)
                    {
                        r = new TableRow();
                        c = new TableCell();
                        c.Font.Size = 9;
                        c.Height = this.ItemSpacing;
                        iHeight += this.ItemSpacing;
                        c.Font.Size = 1;
                        c.Text = " ";
                        c.BorderWidth = 0;
                        r.Cells.Add(c);
                        t2.Rows.Add(r);
                        if (item.ImageURL != null && item.ImageURL != "")
                        {
                            r = new TableRow();
                            c = new TableCell();
                            c.Height = 16;
                            c.Text = "<img src=\"" + item.ImageURL + "\">";
                            c.HorizontalAlign = HorizontalAlign.Center;
                            r.Cells.Add(c);
                            t2.Rows.Add(r);
                            iHeight += 16;
                        }
                        r = new TableRow();
                        c = new TableCell();
                        c.HorizontalAlign = HorizontalAlign.Center;
                        c.Text = item.Caption;
                        c.Font.CopyFrom(this.ItemFont);
                        c.ForeColor = this.ItemForeColor;
                        r.Cells.Add(c);
                        iHeight += 12;
                        t2.Rows.Add(r);
                        if (iHeight >= iOHeight)
                            break;
                    }
                    // Pads with one row so the table reaches the bar height: in the example above,
                    // 500 - 60 = 440 pixels.
                    if (iHeight < iOHeight)
                    {
                        r = new TableRow();
                        c = new TableCell();
                        c.Height = iOHeight - iHeight;
                        c.Text = " ";
                        r.Cells.Add(c);
                        t2.Rows.Add(r);
                    }
                    t2.RenderControl(output);
                    output.Write("</div>");
                }
            }

            // Buttons for the panels after the open one; this repeats the button code of the first
            // loop, so style changes must be made in both places.
            for (i = this.ActivePanel + 1; i < fPanels.Count; i++)
            {
                t = new Table();
                t.Width = this.Width;
                if (this.Button3D)
                {
                    t.BorderStyle = BorderStyle.Outset;
                    t.BorderColor = System.Drawing.Color.White;
                    t.BorderWidth = 2;
                }
                else
                {
                    t.BorderStyle = BorderStyle.Solid;
                    t.BorderColor = System.Drawing.Color.Gray;
                    t.BorderWidth = 1;
                }
                t.CellPadding = 0;
                t.CellSpacing = 0;
                r = new TableRow();
                r.Height = this.ButtonHeight;

                c = new TableCell();
                c.Height = this.ButtonHeight;
                o = (OutlookPanel)fPanels[i];
                if (o.ImageURL != null && o.ImageURL != "")
                {
                    c.Text = "<img align=\"middle\" src=\"" + o.ImageURL + "\">" + "&nbsp;" + o.Caption;
                }
                else
                {
                    c.Text = o.Caption;
                }
                c.VerticalAlign = VerticalAlign.Middle;
                c.HorizontalAlign = HorizontalAlign.Center;
                c.Font.CopyFrom(this.ButtonFont);
                c.ForeColor = this.ButtonForeColor;
                if (this.ButtonColorTo != Color.Empty)
                    c.Attributes["Style"] = s;
                else
                    c.BackColor = this.ButtonColor;
                r.Cells.Add(c);
                t.Rows.Add(r);
                t.RenderControl(output);
            }
        }




        /// <summary>
        /// Removes underscores first, then turns ':' into '_'. For example, "ctl0:bar_1" becomes
        /// "ctl0_bar1". The result prefixes every script name and the hidden field, so any change
        /// here must stay in step with the template replacement in RenderContents.
        /// </summary>
        protected string HtmlID()
        {
            string s = this.UniqueID.Replace("_", string.Empty);
            s = s.Replace(":", "_");
            return s;
        }

        /// <summary>
        /// Builds the run-time markup: reads the template, renames its "outlookbar" identifiers to
        /// HtmlID(), puts the generated variable assignments in place of "&lt;#SETTINGS&gt;", then
        /// appends the start call, the scroll hover functions, a function and tab entries per panel
        /// and item, and the closing _end call with "&lt;/script&gt;". Since the appended text is
        /// script that closes a script element, the template has to end inside an open one.
        /// </summary>
        protected override void RenderContents(System.Web.UI.HtmlTextWriter writer)
        {
            string sScript;
            int i;
            int iH, iW, iBW, iHeightContent;

            // The script template is embedded in the assembly under "BraleTra.bar.htm". The stream
            // is null if that resource name does not match.
            System.IO.Stream s = System.Reflection.Assembly.GetAssembly(GetType()).GetManifestResourceStream("BraleTra.bar.htm");

            if (fPanels.Count == 0)             // Add default panels if there are none
                AddDefaultPanels();

            // Reads the whole stream into a buffer and widens each byte to the char with the same
            // code, so the template is taken byte by byte rather than through a text encoding.
            int numBytes1 = (int)s.Length;
            int r;
            r = 0;
            Byte[] bytearray1 = new Byte[numBytes1];
            char[] chararray = new char[numBytes1];
            s.Read(bytearray1, 0, numBytes1);
            for (r = 0; r < s.Length; r++)
                chararray[r] = (char)bytearray1[r];
            string sIn = new string(chararray);

            // Every occurrence is replaced, so all names in the template containing "outlookbar"
            // become specific to this bar, which lets several bars share one page.
            sIn = sIn.Replace("outlookbar", this.HtmlID());

            string sGradientType, sButtonUp, sButtonDown, ImageURL, PanelImageURL;

            iH = (int)Height.Value;             // Outlook bar height
            iW = (int)Width.Value;              // Outlook bar width
            iBW = (int)BorderWidth.Value;       // Outlook bar border width
            // Content height at run time, without the border allowance RenderDesign uses: 500 - 3
            // * 25 = 425.
            iHeightContent = iH - (fPanels.Count * ButtonHeight);  // Height of the panel content

            // Each setting becomes a global script variable named HtmlID() + "_" + name, such as
            // "ctl0_bar1_Height = 500;". _UniqueID keeps underscores and only swaps ':', so
            // "ctl0:bar_1" gives 'ctl0_bar_1', unlike HtmlID().
            sScript = HtmlID() + "_Height = " + iH + ";\n" +
                HtmlID() + "_HeightContent = " + iHeightContent + ";\n" +
                HtmlID() + "_Width = " + iW + ";\n" +
                HtmlID() + "_ActivePanel = " + ActivePanel + ";\n" +
                HtmlID() + "_ActiveItem = " + activeitem + ";\n" +
                HtmlID() + "_UniqueID = '" + this.UniqueID.Replace(":", "_") + "';\n";

            // An unset BackColor is sent as white for the background, but the panel color below
            // uses it unchanged.
            if (this.BackColor == System.Drawing.Color.Empty)
                sScript += HtmlID() + "_BackgroundColor = '" + System.Drawing.ColorTranslator.ToHtml(System.Drawing.Color.White) + "';\n";
            else
                sScript += HtmlID() + "_BackgroundColor = '" + System.Drawing.ColorTranslator.ToHtml(this.BackColor) + "';\n";

            // Without a second color the panel style is a plain background; with one it is a
            // gradient filter whose type follows BackgroundGradientDirection.
            if (this.BackColorTo == System.Drawing.Color.Empty)
                sScript += HtmlID() + "_PanelColor = 'background:" + System.Drawing.ColorTranslator.ToHtml(this.BackColor) + "';\n";
            else
            {
                sGradientType = "0";
                if (this.BackgroundGradientDirection == FGradientDirection.gdHorizontal)
                    sGradientType = "1";
                sScript += HtmlID() + "_PanelColor = 'filter: progid:DXImageTransform.Microsoft.Gradient(GradientType=" + sGradientType + ",StartColorStr=" + RGBToHex(this.BackColor) + ",EndColorStr=" + RGBToHex(this.BackColorTo) + ")';\n";
            }

            if (BackgroundImageURL != string.Empty)
                sScript += HtmlID() + "_BackgroundImage = \";background-Image:url(" + BackgroundImageURL + ")\";";
            else
                sScript += HtmlID() + "_BackgroundImage = \"\";";


            sScript += HtmlID() + "_BorderSize = " + iBW + ";\n" +
                       HtmlID() + "_ButtonHeight = " + fButtonHeight + ";\n" +
                       HtmlID() + "_BorderColor = '" + System.Drawing.ColorTranslator.ToHtml(this.BorderColor) + "';\n";

            if (ButtonColorTo == System.Drawing.Color.Empty)
                sScript += HtmlID() + "_ButtonColor = 'background:" + System.Drawing.ColorTranslator.ToHtml(this.ButtonColor) + "';\n";
            else
            {
                sGradientType = "0";
                if (this.ButtonGradientDirection == FGradientDirection.gdHorizontal)
                    sGradientType = "1";
                // The solid ButtonColor background stays ahead of the filter, so the button keeps
                // that color where the filter is not applied.
                sScript += HtmlID() + "_ButtonColor = 'background:" + System.Drawing.ColorTranslator.ToHtml(ButtonColor) + ";" +
                     "filter: progid:DXImageTransform.Microsoft.Gradient(GradientType=" + sGradientType +
                     ",StartColorStr=" + RGBToHex(ButtonColor) + ",EndColorStr=" + RGBToHex(ButtonColorTo) + ")';\n";
            }

            if (Button3D)
                sScript += HtmlID() + "_Button3D = true;";
            else
                sScript += HtmlID() + "_Button3D = false;";

            // Only the first family name is sent; with none set, the control's own Font.Name is
            // used.
            if (ButtonFont.Names.Length > 0)
                sScript += HtmlID() + "_ButtonFontFamily = '" + ButtonFont.Names[0] + "';\n";
            else
                sScript += HtmlID() + "_ButtonFontFamily = '" + Font.Name + "';\n";

            // A set size goes out quoted with its unit, for example '10pt', while the fallback is
            // the bare number 12, so the script gets a string in one case and a number in the
            // other.
            if (ButtonFont.Size != FontUnit.Empty)
                sScript += HtmlID() + "_ButtonFontSize = '" + ButtonFont.Size + "';\n";
            else
                sScript += HtmlID() + "_ButtonFontSize = 12;\n";

            sScript += HtmlID() + "_ButtonFontColor = '" + System.Drawing.ColorTranslator.ToHtml(ButtonForeColor) + "';\n";

            if (ButtonFont.Bold)
                sScript += HtmlID() + "_ButtonFontBold = true;\n";
            else
                sScript += HtmlID() + "_ButtonFontBold = false;\n";

            if (ButtonFont.Italic)
                sScript += HtmlID() + "_ButtonFontItalic = true;\n";
            else
                sScript += HtmlID() + "_ButtonFontItalic = false;\n";

            if (ButtonFont.Underline)
                sScript += HtmlID() + "_ButtonFontUnderline = true;\n";
            else
                sScript += HtmlID() + "_ButtonFontUnderline = false;\n";

            sScript += HtmlID() + "_ButtonCSSStyle= '';\n" +
                 HtmlID() + "_tabScrollSpeed = " + this.OpenCloseSpeed + ";\n";

            if (ItemFont.Names.Length > 0)
                sScript += HtmlID() + "_LabelFontFamily = '" + ItemFont.Names[0] + "';\n";
            else
                sScript += HtmlID() + "_LabelFontFamily = '" + Font.Name + "';\n";

            if (ItemFont.Size != FontUnit.Empty)
                sScript += HtmlID() + "_LabelFontSize = '" + ItemFont.Size + "';\n";
            else
                sScript += HtmlID() + "_LabelFontSize = 12;\n";

            sScript += HtmlID() + "_LabelFontColor = '" + System.Drawing.ColorTranslator.ToHtml(ItemForeColor) + "';\n";

            if (ItemFont.Bold)
                sScript += HtmlID() + "_LabelFontBold = true;\n";
            else
                sScript += HtmlID() + "_LabelFontBold = false;\n";

            if (ItemFont.Italic)
                sScript += HtmlID() + "_LabelFontItalic = true;\n";
            else
                sScript += HtmlID() + "_LabelFontItalic = false;\n";

            if (ItemFont.Underline)
                sScript += HtmlID() + "_LabelFontUnderline = true;\n";
            else
                sScript += HtmlID() + "_LabelFontUnderline = false;\n";

            // Unlike most colors here, which go through ColorTranslator.ToHtml and can come out as
            // a color name, HoverColor is always sent as a six-digit hex code.
            sScript += HtmlID() + "_LabelCSSStyle = '';\n" +
                HtmlID() + "_ColorOver = '" + RGBToHex(this.HoverColor) + "';\n" +
                   HtmlID() + "_ItemPicHeight = " + fItemPicHeight + ";\n" +
                   HtmlID() + "_ItemPicWidth = " + fItemPicWidth + ";\n" +
                   HtmlID() + "_ItemPicMargin = " + fItemPicMargin + ";\n" +
                   HtmlID() + "_itemSpacing = " + fItemSpacing + ";\n" +
                   HtmlID() + "_LabelMargin = " + fLabelMargin + ";\n" +
                   HtmlID() + "_itemScrollSpeed = " + fScrollSpeed + ";\n";

            // The generated script sets butpos only when the script variable ns is true, copying
            // the top and left of the element with id HtmlID(), or else "_" + HtmlID(), into an
            // absolute-position style for the scroll buttons.
            sScript += "var butpos = ''; \n" +
                "if (ns){\n" +
                "  if (document.getElementById('" + HtmlID() + "')) \n"
                                + "  butpos = 'position:absolute;top:'+document.getElementById('" + HtmlID() + "').style.top+';left:'+document.getElementById('" + HtmlID() + "').style.left+';'; \n"
                                + " else \n"
                + "  butpos = 'position:absolute;top:'+document.getElementById('_" + HtmlID() + "').style.top+';left:'+document.getElementById('_" + HtmlID() + "').style.left+';'; \n"
                + "}\n";

            sButtonUp = this.ScrollButtonUp;
            if (sButtonUp != null && sButtonUp != "")
            {   // Image for scroll button up
                sButtonUp = sButtonUp.Replace('\\', '/');
                // This markup ends up inside a single-quoted script string, so '+butpos+' closes
                // that string, inserts the butpos value and reopens it.
                sButtonUp = "<span style=\"cursor:pointer;cursor:hand;'+butpos+'\">" +
                      "<img src=\"" + sButtonUp + "\" height=\"16\" width=\"16\"" +
                    " onmouseover=\"" + HtmlID() + "scrollMouseOver(this)\";" +
                    " onmouseout=\"" + HtmlID() + "scrollMouseOut(this)\";" +
                    " style=\"border: 2px solid " + this.BackColor + "\";>" +
                      "</span>";
            }
            else
            {
                // Without an image, a 16 by 16 gray box with an outset border in BackColor and a
                // Webdings glyph stands in for the arrow.
                sButtonUp = "<span style=\"cursor:pointer;cursor:hand;'+butpos+'height:16;width:16;background-color:#D3D3D3;" +
                      " border: 2px outset " + RGBToHex(this.BackColor) + "\";" +
                      " onmouseover=\"" + HtmlID() + "scrollMouseOver(this)\";" +
                      " onmouseout=\"" + HtmlID() + "scrollMouseOut(this)\";>" +
                      "<FONT face=\"Webdings\">5</FONT>" +
                      "</span>";
            }
            sButtonDown = this.ScrollButtonDown;
            if (sButtonDown != null && sButtonDown != "")
            {   // Image for scroll button down
                sButtonDown = sButtonDown.Replace('\\', '/');
                sButtonDown = "<span style=\"cursor:pointer;cursor:hand;'+butpos+'\">" +
                      "<img src=\"" + sButtonDown + "\" height=\"16\" width=\"16\"" +
                    " onmouseover=\"" + HtmlID() + "scrollMouseOver(this)\";" +
                    " onmouseout=\"" + HtmlID() + "scrollMouseOut(this)\";" +
                    " style=\"border: 2px solid " + this.BackColor + "\";>" +
                      "</span>";
            }
            else
            {
                sButtonDown = "<span style=\"cursor:pointer;cursor:hand;'+butpos+'height:16;width:16;background-color:#D3D3D3;" +
                      " border: 2px outset " + RGBToHex(this.BackColor) + "\";" +
                      " onmouseover=\"" + HtmlID() + "scrollMouseOver(this)\";" +
                      " onmouseout=\"" + HtmlID() + "scrollMouseOut(this)\";>" +
                      "<FONT face=\"Webdings\">6</FONT>" +
                      "</span>";
            }
            // The button sizes are fixed at 16, matching the height and width written into both
            // button forms above.
            sScript += HtmlID() + "_ScrollButtonHeight = 16;\n" +
                HtmlID() + "_ScrollButtonWidth = 16;\n" +
            HtmlID() + "_ScrollButtonUp = '" + sButtonUp + "';\n" +
            HtmlID() + "_ScrollButtonDown = '" + sButtonDown + "';\n";

            // Only the "<#SETTINGS>" placeholder is filled; everything built from here on is
            // appended after the template text.
            sIn = sIn.Replace("<#SETTINGS>", sScript);

            sScript = HtmlID() + "_start();\n";
            i = 0;
            // The hover functions switch the border to a light outset and back to BackColor; the
            // scroll buttons name them in their onmouseover and onmouseout.
            sScript += "function " + HtmlID() + "scrollMouseOver(el) \n" +
                     " {\n" +
                     "    el.style.border = \"2px outset #eee\";\n" +
                     "}\n" +
                     "function " + HtmlID() + "scrollMouseOut(el) \n" +
                     " {\n" +
                     "    el.style.border = \"2px outset " + RGBToHex(this.BackColor) + "\";\n" +
                     "}\n";
            // i counts panels from 0 in list order, so the index in each function name and
            // postback argument is the panel's position in Panels, the same index
            // RaisePostBackEvent assigns to ActivePanel.
            foreach (BraleTra.OutlookPanel p in fPanels)
            {
                sScript += "function activepanel_" + HtmlID() + "_" + i + "(){\n";
                if (OnPanelChange != null)
                {
                    // The number after '#' is whatever r last held; RaisePostBackEvent discards it
                    // and uses only i.
                    sScript += this.Page.GetPostBackEventReference(this, "CHANGE" + i + "#" + r.ToString() + "");
                    sScript += "\n";
                }

                ImageURL = "";
                if (p.ImageURL != null && p.ImageURL != "")
                {
                    PanelImageURL = p.ImageURL;
                    PanelImageURL = PanelImageURL.Replace('\\', '/');
                    ImageURL = "<img border=\"0\" src=\"" + PanelImageURL + "\" align=\"middle\">" + "&nbsp;";
                }
                // Each panel function sets p to its index and then runs the panel's own Script.
                // Captions escape backslashes before quotes so the backslash added for a quote is
                // not doubled: "it's" becomes "it\'s".
                sScript += "p = " + i + ";\n" +
                     p.Script +
                     "}\n" +
                     "outlooktab_start('" + ImageURL + "','" + p.Caption.Replace("\\", "\\\\").Replace("'", "\\'") + "','JSCRIPT:activepanel_" + HtmlID() + "_" + i + "()');\n";
                // r restarts for each panel, so item function names are unique by panel index and
                // position.
                r = 0;
                foreach (BraleTra.OutlookItem it in p.Items)
                {
                    // Items with an empty caption get no function or entry. r is still incremented
                    // below, so the indexes sent in ITEMCLICK match the item's position in Items.
                    if (it.Caption != "")
                    {
                        sScript += "function itemclick_" + HtmlID() + "_" + i + "_" + r + "(){\n" +
                             "p = " + i + ";\n" +
                             "i = " + r + ";\n" +
                             it.Script;
                        if (OnItemClick != null)
                        {
                            sScript += this.Page.GetPostBackEventReference(this, "ITEMCLICK" + i + "#" + r.ToString() + "");
                        }
                        sScript += "}\n";

                        string picURL = "";
                        picURL = it.ImageURL;
                        string picPresent = "";
                        // picPresent is "1" whenever ImageURL is not null, even for an empty
                        // string; only null sends "0" with a single space as the URL.
                        if (picURL != null)
                        {
                            picPresent = "1";
                            picURL = picURL.Replace('\\', '/');
                        }
                        else
                        {
                            picURL = " ";
                            picPresent = "0";
                        }

                        // Caption and Hint get the same escaping as panel captions; each entry is
                        // added between the panel's outlooktab_start and the outlooktab_end below.
                        sScript += "outlooktab_additem('" + picPresent + "','" + it.Caption.Replace("\\", "\\\\").Replace("'", "\\'") + "','" + it.Link + "','" + picURL + "','" + it.Hint.Replace("\\", "\\\\").Replace("'", "\\'") + "','JScript:itemclick_" + HtmlID() + "_" + i + "_" + r + "()');\n";
                    }
                    r++;
                }
                sScript += "outlooktab_end();\n";
                i++;
            }

            // The bar's _start and _end calls wrap all panel and item registrations.
            sScript += HtmlID() + "_end();</script>\n";
            sIn += sScript;

            writer.Write(sIn);

            string s1 = this.Page.GetPostBackEventReference(this, "");
        }

        /// <summary>
        /// The hidden field goes out before the div so LoadPostData finds HtmlID()+"AP" on
        /// postback. In the designer the preview replaces the script output and the method returns
        /// right after RenderDesign.
        /// </summary>
        protected override void Render(System.Web.UI.HtmlTextWriter output)
        {
            output.Write("<input type=\"hidden\" value=\"\" name=\"" + this.HtmlID() + "AP" + "\" id=\"" + this.HtmlID() + "AP" + "\">");

            // These entries go into the control's own style collection, which RenderBeginTag
            // writes onto the div.
            Style.Add("overflow", "hidden");
            Style.Add("width", this.Width.ToString());
            Style.Add("height", this.Height.ToString());

            RenderBeginTag(output);
            if (this.Site != null && this.Site.DesignMode)
            {
                RenderDesign(output);
                return;
            }
            RenderContents(output);
            RenderEndTag(output);
        }

        #endregion

        /// <summary>
        /// Registers for post data on each render, which is what makes the page call LoadPostData
        /// for the "AP" field, and adds a startup script, once per HtmlID(), that calls the bar's
        /// _init and then _activateTab with the current ActivePanel.
        /// </summary>
        protected override void OnPreRender(System.EventArgs e)
        {
            base.OnPreRender(e);
            this.Page.RegisterRequiresPostBack(this);

            if (this.Page != null)
            {
                string sInitScript = "<script>" + HtmlID() + "_init();\n" + HtmlID() + "_activateTab(" + ActivePanel + ",true);</script>";
                if (!this.Page.IsStartupScriptRegistered(HtmlID() + "os"))
                    this.Page.RegisterStartupScript(HtmlID() + "os", sInitScript);
            }
        }

        /// <summary>
        /// gdHorizontal is sent as GradientType 1 and gdVertical as 0 by both renderers.
        /// </summary>
        public enum FGradientDirection
        {
            gdHorizontal,
            gdVertical
        };

        /// <summary>
        /// Shared by OnItemClick and OnPanelChange; e is ExchangeBarEventArgs under the
        /// OutlookBarEventArgs alias.
        /// </summary>
        public delegate void OutlookBarDelegate(object Sender, OutlookBarEventArgs e);
    }
}
