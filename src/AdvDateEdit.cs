/*
 * Renders an ASP.NET date editor made of day, month and year text inputs with up and down spin
 * buttons, and round-trips the date across postbacks. Every setting and date part lives in
 * ViewState under a string key seeded by the constructor, and each property getter casts that
 * stored value. OnPreRender reads the browser name, asks the page for postback data and registers
 * a shared script block plus a per-control script object named after the UniqueID. Render then
 * writes markup whose event handlers call into that object. On the client the typed values are
 * copied into a hidden input as "day|month|year", and LoadPostData splits that value back into
 * Day, Month, Year and HasDate.
 */
namespace BraleTra {
    using System;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    [ToolboxData("<{0}:AdvDateEdit runat=server></{0}:AdvDateEdit>")]
    public class AdvDateEdit : WebControl, IPostBackDataHandler {
        /// <summary>
        /// Render compares this only with "IE" to decide on width adjustments. It starts as "IE",
        /// so the IE layout is used unless OnPreRender finds a request and overwrites it with
        /// Request.Browser.Browser.
        /// </summary>
        private string browser = "IE";

        /// <summary>
        /// Seeds every ViewState key that a getter casts. Unboxing a missing entry to bool or int
        /// throws NullReferenceException, so any new property needs a default here. These values
        /// are set before view-state tracking starts, so only later changes are saved with the
        /// page.
        /// </summary>
        public AdvDateEdit() {
            // Keys do not all follow the property names. FColor backs FocusColor, UpDown backs
            // AdvanceOnUpDown and BmpButtons backs BitmappedButtons. Render also reads BmpButtons
            // and FSpinButtonWidth directly.
            ViewState["FColor"] = Color.Empty;
            ViewState["UpDown"] = false;
            ViewState["FReturn"] = false;
            ViewState["FButUp"] = "";
            ViewState["FButUpPr"] = "";
            ViewState["FButDo"] = "";
            ViewState["FButDoPr"] = "";
            ViewState["BmpButtons"] = false;
            ViewState["FEdEnabled"] = true;
            // Width in pixels. Render subtracts it from Width for the text area and writes it as
            // the width of each built-in button.
            ViewState["FSpinButtonWidth"] = 18;
            ViewState["FAutoSpin"] = true;
            ViewState["FFocusBorderColor"] = Color.Empty;
            ViewState["FShowYear"] = true;
            ViewState["FDateSeparator"] = "/";
            ViewState["FSelectAll"] = false;
            ViewState["FAutoFocus"] = false;
            ViewState["FDateFormat"] = EDateFormat.DayMonthYear;
            ViewState["FShowDate"] = true;
            ViewState["FHasDate"] = true;
            // The date parts start as the server's current date, so Date and the rendered fields
            // are filled on a first request.
            DateTime sysD = DateTime.Now;
            ViewState["FDay"] = sysD.Day;
            ViewState["FMonth"] = sysD.Month;
            ViewState["FYear"] = sysD.Year;
        }

        #region Settings

        /// <summary>
        /// Sent as selectall in the client object. DEFocus selects a field's text only when the
        /// field itself gets focus, not the surrounding div.
        /// </summary>
        [Description("Select text on focus.")]
        [Category("Behavior")]
        [Browsable(true)]
        public bool SelectAll {
            get { return (bool)ViewState["FSelectAll"]; }
            set { ViewState["FSelectAll"] = value; }
        }

        /// <summary>
        /// When true, Render adds an onmouseover handler to the surrounding div that focuses the
        /// leftmost field for the current DateFormat.
        /// </summary>
        [Description("Set focus on mouseover.")]
        [Category("Behavior")]
        [Browsable(true)]
        public bool AutoFocus {
            get { return (bool)ViewState["FAutoFocus"]; }
            set { ViewState["FAutoFocus"] = value; }
        }

        /// <summary>
        /// Color.Empty sets setbordercolor to false in the client object, so DEFocus leaves borders
        /// unchanged.
        /// </summary>
        [Description("Set bordercolor when control has focus.")]
        [Category("Appearance")]
        [Browsable(true)]
        public Color FocusBorderColor {
            get { return (Color)ViewState["FFocusBorderColor"]; }
            set { ViewState["FFocusBorderColor"] = value; }
        }

        /// <summary>
        /// Written as-is between the fields: once between day and month, and once before or after
        /// the year depending on DateFormat.
        /// </summary>
        [Description("Set Date separator character.")]
        [Category("Appearance")]
        [Browsable(true)]
        [DefaultValue("/")]
        public string DateSeparator {
            get { return (string)ViewState["FDateSeparator"]; }
            set { ViewState["FDateSeparator"] = value; }
        }

        /// <summary>
        /// When false, Render writes no year input and no second separator. The client functions
        /// test for the year element before using it.
        /// </summary>
        [Description("Set if year is displayed.")]
        [Category("Appearance")]
        [Browsable(true)]
        [DefaultValue(true)]
        public bool ShowYear {
            get { return (bool)ViewState["FShowYear"]; }
            set { ViewState["FShowYear"] = value; }
        }

        /// <summary>
        /// Chooses the left-to-right order of the fields, the auto-tab neighbours of each field and
        /// the field that takes first focus.
        /// </summary>
        [Description("Set Date Format")]
        [Category("Appearance")]
        [Browsable(true)]
        [DefaultValue(EDateFormat.DayMonthYear)]
        public EDateFormat DateFormat {
            get { return (EDateFormat)ViewState["FDateFormat"]; }
            set { ViewState["FDateFormat"] = value; }
        }

        /// <summary>
        /// Color.Empty makes setfocuscolor false, so DEFocus keeps the background. Otherwise
        /// DEFocus applies the color to the div and to each field.
        /// </summary>
        [Description("Set Backgroundcolor when control is in Focus.")]
        [Category("Appearance")]
        [Browsable(true)]
        public Color FocusColor {
            get { return (Color)ViewState["FColor"]; }
            set { ViewState["FColor"] = value; }
        }

        /// <summary>
        /// When true, DEKeyUp moves focus to the next or previous text input of the form on the
        /// down or up arrow. When false, those arrows spin the focused field.
        /// </summary>
        [Description("Advance Focus with up/down arrows. Otherwise up/down are used to increment/decrement value.")]
        [Category("Behavior")]
        [Browsable(true)]
        public bool AdvanceOnUpDown {
            get { return (bool)ViewState["UpDown"]; }
            set { ViewState["UpDown"] = value; }
        }

        /// <summary>
        /// When true, DEKeyReturn moves focus to the next text input of the form on Enter (key code
        /// 13).
        /// </summary>
        [Description("Advance Focus with Return button.")]
        [Category("Behavior")]
        [Browsable(true)]
        public bool AdvanceOnReturn {
            get { return (bool)ViewState["FReturn"]; }
            set { ViewState["FReturn"] = value; }
        }

        /// <summary>
        /// When true, holding a spin button repeats the step every 200 ms until DEStopSpin clears
        /// the interval on mouse up or mouse out.
        /// </summary>
        [Description("Enable Autospin while mousebutton is pressed.")]
        [Category("Behavior")]
        [Browsable(true)]
        public bool AutoSpin {
            get { return (bool)ViewState["FAutoSpin"]; }
            set { ViewState["FAutoSpin"] = value; }
        }

        /// <summary>
        /// When false, DEKeyPress cancels every keypress that reports a nonzero key, so only the
        /// spin buttons and arrow keys change the value.
        /// </summary>
        [Description("Enable TextBox editing.")]
        [Category("Behavior")]
        [Browsable(true)]
        public bool EditorEnabled {
            get { return (bool)ViewState["FEdEnabled"]; }
            set { ViewState["FEdEnabled"] = value; }
        }

        /// <summary>
        /// Accepts 1 to 31 or -1, the marker for an unset day. Any other value is dropped silently:
        /// Day = 0 keeps the old day. The day is not checked against the month.
        /// </summary>
        [Description("Day value")]
        [Category("Misc")]
        [Browsable(true)]
        public int Day {
            get { return (int)ViewState["FDay"]; }
            set {
                // The range check happens here, so LoadPostData can reset a part to -1 and let an
                // out-of-range parse leave it there.
                if ((value > 0 && value < 32) || value == -1) {
                    ViewState["FDay"] = value;
                }
            }
        }

        /// <summary>
        /// Accepts 1 to 12 or -1. Any other value keeps the previous month.
        /// </summary>
        [Description("Month value")]
        [Category("Misc")]
        [Browsable(true)]
        public int Month {
            get { return (int)ViewState["FMonth"]; }
            set {
                if ((value > 0 && value < 13) || value == -1) {
                    ViewState["FMonth"] = value;
                }
            }
        }

        /// <summary>
        /// Accepts -1 and any non-negative year, including 0, which DateTime does not accept. The
        /// Date getter therefore throws for Year 0.
        /// </summary>
        [Description("Year value")]
        [Category("Misc")]
        [Browsable(true)]
        public int Year {
            get { return (int)ViewState["FYear"]; }
            set {
                // A year of 0 from a posted value is dropped by this check only when it is
                // negative. 0 itself is stored, and LoadPostData's Year < 1 test then clears
                // HasDate.
                if (value >= -1) {
                    ViewState["FYear"] = value;
                }
            }
        }

        /// <summary>
        /// Clearing sets all three parts to -1, so Render writes empty fields and the hidden value
        /// "-1|-1|-1". Setting it resets the date to today's date rather than restoring the
        /// previous one.
        /// </summary>
        [Description("Shows or hides the date. Manually set at least one of the date values to -1.")]
        [Category("Misc")]
        [Browsable(true)]
        public bool ShowDate {
            get { return (bool)ViewState["FShowDate"]; }
            set {
                if (!value) {
                    Day = -1;
                    Month = -1;
                    Year = -1;
                }
                else {
                    // Setting ShowDate to true always replaces any date already held with the
                    // current server date.
                    DateTime sysD = DateTime.Now;
                    Day = sysD.Day;
                    Month = sysD.Month;
                    Year = sysD.Year;
                }
                // HasDate follows ShowDate, so a hidden date also reports that it has no date.
                ViewState["FShowDate"] = value;
                HasDate = value;
            }
        }

        /// <summary>
        /// Written by the Date setter, ShowDate and LoadPostData. The Date getter does not consult
        /// it, so callers check HasDate before reading Date.
        /// </summary>
        [Description("Decides if the date is set.")]
        [Category("Misc")]
        [Browsable(false)]
        public bool HasDate {
            get { return (bool)ViewState["FHasDate"]; }
            set { ViewState["FHasDate"] = value; }
        }

        /// <summary>
        /// Used only when BitmappedButtons is true. Render turns backslashes into forward slashes
        /// before writing it as the img src.
        /// </summary>
        [Description("The image used for up button.")]
        [Category("SpinButtons")]
        [Browsable(true)]
        [Editor(typeof(BraleTra.Design.ImageUrlEditor), typeof(UITypeEditor))]
        public string ButtonUp {
            get { return (string)ViewState["FButUp"]; }
            set { ViewState["FButUp"] = value; }
        }

        /// <summary>
        /// Swapped in as the img src on mouse down and replaced by ButtonUp again on mouse up or
        /// mouse out.
        /// </summary>
        [Description("The image used when up button is pressed.")]
        [Category("SpinButtons")]
        [Browsable(true)]
        [Editor(typeof(BraleTra.Design.ImageUrlEditor), typeof(UITypeEditor))]
        public string ButtonUpPressed {
            get { return (string)ViewState["FButUpPr"]; }
            set { ViewState["FButUpPr"] = value; }
        }

        [Description("The image used for down button.")]
        [Category("SpinButtons")]
        [Browsable(true)]
        [Editor(typeof(BraleTra.Design.ImageUrlEditor), typeof(UITypeEditor))]
        public string ButtonDown {
            get { return (string)ViewState["FButDo"]; }
            set { ViewState["FButDo"] = value; }
        }

        [Description("The image used when down button is pressed.")]
        [Category("SpinButtons")]
        [Browsable(true)]
        [Editor(typeof(BraleTra.Design.ImageUrlEditor), typeof(UITypeEditor))]
        public string ButtonDownPressed {
            get { return (string)ViewState["FButDoPr"]; }
            set { ViewState["FButDoPr"] = value; }
        }

        /// <summary>
        /// True writes img elements from the four image URLs. False writes the built-in buttons and
        /// the DEshowBtn call that picks the variant for the browser.
        /// </summary>
        [Description("Decides if default buttons are used.")]
        [Category("SpinButtons")]
        [Browsable(true)]
        public bool BitmappedButtons {
            get { return (bool)ViewState["BmpButtons"]; }
            set { ViewState["BmpButtons"] = value; }
        }

        /// <summary>
        /// Stored as an int in ViewState, and Render writes that stored value with a px suffix.
        /// </summary>
        [Description("Sets the width of the spinbuttons.")]
        [Category("SpinButtons")]
        [Browsable(true)]
        public int SpinButtonWidth {
            get { return (int)ViewState["FSpinButtonWidth"]; }
            set { ViewState["FSpinButtonWidth"] = value; }
        }

        #endregion

        #region Code

        // form an clear date
        [Browsable(false)]
        public DateTime Date {
            // Builds a DateTime from the three parts. It throws ArgumentOutOfRangeException when
            // any part is -1, when Year is 0, or when the day is past the end of the month (for
            // example 31, 2, 2024).
            get {
                return new DateTime(Year, Month, Day);
            }
            // Parts from a DateTime always pass the range checks, so all three are stored and
            // HasDate becomes true.
            set {
                Day = value.Day;
                Month = value.Month;
                Year = value.Year;
                HasDate = true;
            }
        }

        /// <summary>
        /// Because LoadPostData returns true, ASP.NET calls this on every postback, but it raises
        /// no event.
        /// </summary>
        void IPostBackDataHandler.RaisePostDataChangedEvent() {
        }

        /// <summary>
        /// Ignores postDataKey and reads the hidden input instead. This runs only because
        /// OnPreRender calls RegisterRequiresPostBack, since no posted field is named after
        /// UniqueID.
        /// </summary>
        bool IPostBackDataHandler.LoadPostData(string postDataKey, NameValueCollection values) {
            // UniqueID with ':' replaced by '_' is the prefix of every element id and the name of
            // the client object. Render and OnPreRender derive it the same way, so all three
            // places must stay in step.
            string keyD = this.UniqueID.Replace(":", "_");

            // The hidden input is named keyD + "DE" in Render, and DEUpdateVal rewrites its value
            // whenever a field blurs or is spun by an arrow key.
            string controlData = values[keyD + "DE"];

            // A missing or empty value leaves the date and HasDate as they came from ViewState.
            if ((controlData != null) && (controlData.Length > 0)) {
                // Parts three and beyond are expected by index. Fewer than three parts raises
                // IndexOutOfRangeException, and a non-numeric part makes int.Parse throw
                // FormatException.
                string[] dateItems = controlData.Split('|');

                // Each part is reset to -1 first, because the setters ignore out-of-range input. A
                // posted day of 40 therefore leaves -1, not the old day. Leading zeros such as
                // "05" parse to 5. Without a year field the script posts 0 as the year, so the
                // year stays as the server has it.
                Day = -1; if (dateItems[0].Length > 0) Day = int.Parse(dateItems[0]);
                Month = -1; if (dateItems[1].Length > 0) Month = int.Parse(dateItems[1]);
                if (ShowYear) { Year = -1; if (dateItems[2].Length > 0) Year = int.Parse(dateItems[2]); }

                // HasDate is true only when all three parts parsed and passed their range checks, the
                // year is one DateTime takes (not 0) and the month has the day (2000 + Year % 400 has
                // Year's leap years).
                if ((Day == -1) || (Month == -1) || (Year < 1) || (Day > DateTime.DaysInMonth(2000 + Year % 400, Month)))
                  HasDate = false;
                else
                  HasDate = true;
            }
            // True tells the page that data changed on every postback, whatever was posted.
            return true;
        }

        #endregion

        #region Rendering

        /// <summary>
        /// Drops the alpha channel and formats the low 24 bits as six hex digits. For example,
        /// Color.FromArgb(255, 0, 128, 255).ToArgb() is 0xFF0080FF, which is masked to 0x0080FF and
        /// gives "#0080FF". Color.Empty yields "#000000", which is why most callers test for Empty
        /// first.
        /// </summary>
        protected string RGBtoHex(Color myColor) {
            int nIntColor = myColor.ToArgb();
            // The mask keeps the value non-negative, so X6 pads to exactly six digits.
            return string.Format("#{0:X6}", nIntColor & 0x00FFFFFF);
        }

        /// <summary>
        /// Writes the control's outer tag and a two-row table inside it. The left cell, spanning
        /// both rows, holds the EDSUR div with the inputs. The right cells hold the up and down
        /// buttons. The hidden value input and the button script follow the end tag.
        /// </summary>
        protected override void Render(HtmlTextWriter output) {
            string keyD = this.UniqueID.Replace(":", "_");

            // strip style settings --> will be moved to div
            Style.Add("background-color", "");
            Style.Add("border", "");

            double tWidth;
           

            // Only non-IE browsers get an explicit width on the outer tag, and only they get
            // border widths subtracted below.
            if (this.browser != "IE")
                Style.Add("width", Width.ToString());

            // here starts the control
            RenderBeginTag(output);

            // Width left for the div of inputs. Width.Value is taken as pixels whatever its unit.
            // For example, Width 120px and SpinButtonWidth 18 give 102. On a non-IE browser with
            // BorderWidth 1px that becomes 100, and with the default border a further 2 is removed
            // to give 98.
            tWidth = Width.Value - SpinButtonWidth;
            if (this.browser != "IE")
                tWidth -= BorderWidth.Value * 2;

            string sDEfocus = string.Empty;
            string sDEblur = string.Empty;
            string sDEBlurBorder = string.Empty;

            if (FocusColor == Color.Empty) {
                sDEfocus = string.Empty;
            }
            else {
                sDEfocus = RGBtoHex(FocusColor);
            }

            // With no BackColor, sDEblur stays empty and the div and inputs get an empty
            // background value.
            if (BackColor != Color.Empty) {
                sDEblur = RGBtoHex(BackColor);
            }

            // With neither a border color nor a border style, a default one-pixel solid border is
            // drawn on the div. OnPreRender gives the client object the same color as bordercolor,
            // so DEBlur restores it.
            if ((BorderColor == Color.Empty) && (BorderStyle == BorderStyle.NotSet)) {
                sDEBlurBorder = "1px solid #7F9DB9";
                if (this.browser != "IE")
                    tWidth -= 2;
            }
            else {
                // When a BorderStyle is set but BorderColor is Empty, RGBtoHex yields "#000000"
                // here.
                sDEBlurBorder = BorderWidth.ToString() + " " + BorderStyle.ToString() + " " + RGBtoHex(BorderColor);
            }

            // Field id suffixes are "ED" for day, "EDMIN" for month and "EDSEC" for year. This one
            // names the leftmost field for the AutoFocus handler.
            string firstField = string.Empty;
            switch (this.DateFormat) {
                case EDateFormat.MonthDayYear: firstField = "EDMIN"; break;
                case EDateFormat.DayMonthYear: firstField = "ED"; break;
                case EDateFormat.YearDayMonth: firstField = "EDSEC"; break;
                case EDateFormat.YearMonthDay: firstField = "EDSEC"; break;
            }

            // primary control container
            output.WriteLine("<table cellspacing=\"0\" cellpadding=\"0\" border=\"0\" style=\"width:" + Width + ";height:" + Height.Value + ";border-collapse: collapse\"><tr>\n" +
                "<td rowspan=\"2\">\n" +
                "<div id=\"" + keyD + "EDSUR\" style=\"width:" + tWidth.ToString() + "px;height:100%;position:relative;border:" + sDEBlurBorder + ";background:" + sDEblur + ";\" onFocus=\"DEFocus(" + keyD + "Obj,this,true);\" onBlur=\"DEBlur(" + keyD + "Obj,this,true);\"");

            // The handler calls DEFocus with false for the div flag, so the field gets focus, is
            // stored as the last-focused field and has its text selected when SelectAll is set.
            if (AutoFocus) {
                output.WriteLine("onmouseover=\"DEFocus(" + keyD + "Obj,document.getElementById('" + keyD + firstField + "'),false);\"");
            }

            output.WriteLine(">\n");

            // check the fieldorder
            string order1 = string.Empty;
            string order2 = string.Empty;

            // order1 is the field that auto-tab moves to and order2 is the field the left arrow
            // goes back to, here for the day input. An empty suffix makes the id equal the control
            // id, which DEautotab treats as no neighbour. With DayMonthYear, the day goes forward
            // to the month and has no previous field.
            switch (this.DateFormat) {
                case EDateFormat.MonthDayYear:
                    order1 = "EDSEC";
                    order2 = "EDMIN";
                    break;
                case EDateFormat.DayMonthYear:
                    order1 = "EDMIN";
                    break;
                case EDateFormat.YearDayMonth:
                    order1 = "EDMIN";
                    order2 = "EDSEC";
                    break;
                case EDateFormat.YearMonthDay:
                    order2 = "EDMIN";
                    break;
            }

            // Day Editfield
            string str = "<input type=\"input\" name=\"" + keyD + "ED\" id=\"" + keyD + "ED\" autocomplete=off maxlength=2 size=1 style=\"width:18;border-style:none;border-width:0px;background:" + sDEblur + "\" value=\"";
            // Values are written only when none of the parts is -1, so a date with any unset part
            // shows all fields empty. Single digits are padded: a day of 5 shows as "05".
            if ((Day != -1 && Month != -1 && Year != -1)) {
                if (Day < 10)
                    str += "0";
                str += Day;
            }
            // Each field passes its neighbours to DEautotab on key up, its keypress goes through
            // DEKeyPress for digit filtering, and its focus and blur events recolor the control.
            str += "\"" +
                "  onKeyPress=\"return DEKeyPress(" + keyD + "Obj,this,1,event);\" style=\"background-color:transparent;\"\n" +
                " onFocus=\"DEFocus(" + keyD + "Obj,this,false);\"\n" +
                " onBlur=\"DEBlur(" + keyD + "Obj,this,false);\" onKeyDown=\"return DEKeyReturn(" + keyD + "Obj,this);\"\n" +
                " onKeyup=\"DEautotab(" + keyD + "Obj,this, '" + keyD + order1 + "', '" + keyD + order2 + "',event);\"\n" +
                ">\n";

            // The values are reset so that a format which sets only one neighbour for the month
            // does not inherit the day's value.
            order1 = string.Empty;
            order2 = string.Empty;

            switch (this.DateFormat) {
                case EDateFormat.MonthDayYear:
                    order1 = "ED";
                    break;
                case EDateFormat.DayMonthYear:
                    order1 = "EDSEC";
                    order2 = "ED";
                    break;
                case EDateFormat.YearDayMonth:
                    order2 = "ED";
                    break;
                case EDateFormat.YearMonthDay:
                    order1 = "ED";
                    order2 = "EDSEC";
                    break;
            }

            // Month Editfield
            string str1 = "<input type=\"input\" name=\"" + keyD + "MIN\" id=\"" + keyD + "EDMIN\" autocomplete=off maxlength=2 size=1 style=\"width:18;border-style:none;border-width:0px;background:" + sDEblur + "\" value=\"";
            // The month input is named keyD + "MIN" but has the id keyD + "EDMIN". The client
            // script finds it by id, and the server reads only the hidden input.
            if ((Day != -1 && Month != -1 && Year != -1)) {
                if (Month < 10)
                    str1 += "0";
                str1 += Month;
            }
            str1 += "\"" +
                "  onKeyPress=\"return DEKeyPress(" + keyD + "Obj,this,1,event);\" style=\"background-color:transparent;\" onFocus=\"DEFocus(" + keyD + "Obj,this,false);\" onBlur=\"DEBlur(" + keyD + "Obj,this,false);\" onKeyDown=\"return DEKeyReturn(" + keyD + "Obj,this);\" onKeyup=\"DEautotab(" + keyD + "Obj,this,'" + keyD + order1 + "','" + keyD + order2 + "',event)\">\n";

            order1 = string.Empty;
            order2 = string.Empty;
            // Neighbours for the year input. With DayMonthYear it is last, so it has no next field
            // and goes back to the month.
            switch (this.DateFormat) {
                case EDateFormat.MonthDayYear:
                    order2 = "ED";
                    break;
                case EDateFormat.DayMonthYear:
                    order2 = "EDMIN";
                    break;
                case EDateFormat.YearDayMonth:
                    order1 = "ED";
                    break;
                case EDateFormat.YearMonthDay:
                    order1 = "EDMIN";
                    break;
            }

            // Year Editfield
            string str2 = string.Empty;

            // maxlength 4 limits typed years to four digits. Padding applies only below 10, so 7
            // shows as "07", not "0007".
            if (ShowYear) {
                str2 = "<input type=\"input\" name=\"" + keyD + "SEC\" id=\"" + keyD + "EDSEC\" autocomplete=off maxlength=4 size=3 style=\"width:36;border-style:none;border-width:0px;background:" + sDEblur + "\" value=\"";
                if ((Day != -1 && Month != -1 && Year != -1)) {
                    if (Year < 10) str2 += "0";
                    str2 += Year;
                }
                str2 += "\"" +
                    "  onKeyPress=\"return DEKeyPress(" + keyD + "Obj,this,1,event)\"; style=\"background-color:transparent;\" onFocus=\"DEFocus(" + keyD + "Obj,this,false);\" onBlur=\"DEBlur(" + keyD + "Obj,this,false);\" onKeyDown=\"return DEKeyReturn(" + keyD + "Obj,this);\" onKeyup=\"DEautotab(" + keyD + "Obj,this,'" + keyD + order1 + "','" + keyD + order2 + "',event)\">\n";

                // In day-first and month-first layouts the separator comes before the year. In
                // year-first layouts it comes after it.
                if ((DateFormat == EDateFormat.DayMonthYear) || (DateFormat == EDateFormat.MonthDayYear))
                    str2 = DateSeparator + "&nbsp;" + str2;
                else
                    str2 += DateSeparator;
            }
            output.WriteLine("&nbsp;");

            // show Editfields in the right order

            switch (DateFormat) {
                // Month first: for 3/5/2024 with "/" this shows 03 / 05 / 2024.
                case EDateFormat.MonthDayYear:
                    output.WriteLine(str1 + DateSeparator + "&nbsp;" + str + str2);
                    break;
                case EDateFormat.YearDayMonth:
                    output.WriteLine(str2 + "&nbsp;" + str + DateSeparator + "&nbsp;" + str1);
                    break;
                case EDateFormat.YearMonthDay:
                    output.WriteLine(str2 + "&nbsp;" + str1 + DateSeparator + "&nbsp;" + str);
                    break;
                default:
                    // DayMonthYear lands here and gives day, separator, month, then the year
                    // string with its own leading separator, for example 05 / 03 / 2024.
                    output.WriteLine(str + DateSeparator + "&nbsp;" + str1 + str2);
                    break;
            }

            // the actual spinbuttons --> are displayed in a specific order to allow correctly vertical alignment
            string strButtonUpIE = "<BUTTON type=\"button\" tabindex=\"-1\" id=\"" + this.UniqueID.Replace(":", "_") + "upbtnIE\" onMouseUp=\"DEStopSpin(" + keyD + "Obj);\" onMouseOut=\"DEStopSpin(" + keyD + "Obj);\" onMouseDown=\"DEClickProc(" + keyD + "Obj,'" + this.UniqueID + "',1);return false;\" style=\"display:inline;width:" + this.ViewState["FSpinButtonWidth"].ToString() + "px;height:14px;vertical-align:middle;text-align:center;padding:0px;top:-3;position:relative;\"><DIV style=\" font-family:Webdings;font-size:9pt;margin:0px;padding:0px;border:0px;margin-top:-0.4em;margin-right:-0.1em;\"><font face=\"Webdings\">5</font></DIV></BUTTON>";
            // Each built-in button is written twice. The IE variant is displayed and the NS
            // variant is hidden, and DEshowBtn swaps them when the browser name does not contain
            // "Microsoft". Mouse down calls DEClickProc with 1 for up or 2 for down, and mouse up
            // or mouse out stops the spin. tabindex -1 keeps the buttons out of the tab order.
            string strButtonUpNS = "<BUTTON type=\"button\" tabindex=\"-1\" id=\"" + this.UniqueID.Replace(":", "_") + "upbtnNS\" onMouseUp=\"DEStopSpin(" + keyD + "Obj);\" onMouseOut=\"DEStopSpin(" + keyD + "Obj);\" onMouseDown=\"DEClickProc(" + keyD + "Obj,'" + this.UniqueID + "',1);return false;\" style=\"display:none;width:" + this.ViewState["FSpinButtonWidth"].ToString() + "px;height:14px;vertical-align:middle;text-align:center;padding:0px;top:-1;position:relative;\"><DIV style=\" font-family:Webdings;font-size:9pt;margin:-2px;padding:-5px;position:relative;top:-5;border:0px;margin-top:-2em;margin-right:2em;\"><font face=\"Webdings\">5</font></DIV></BUTTON>";

            string strButtonDownIE = "<BUTTON type=\"button\" tabindex=\"-1\" id=\"" + this.UniqueID.Replace(":", "_") + "dnbtnIE\" onMouseUp=\"DEStopSpin(" + keyD + "Obj);\" onMouseOut=\"DEStopSpin(" + keyD + "Obj);\" onMouseDown=\"DEClickProc(" + keyD + "Obj,'" + this.UniqueID + "',2);return false;\" style=\"display:inline;width:" + this.ViewState["FSpinButtonWidth"].ToString() + "px;height:14px;vertical-align:middle;text-align:center;padding:0px;top:-3;position:relative;\"><DIV style=\" font-family:Webdings;font-size:9pt;margin:0px;padding:0px;border:0px;margin-top:-0.4em;margin-right:-0.1em;\"><font face=\"Webdings\">6</font></DIV></BUTTON>";
            string strButtonDownNS = "<BUTTON type=\"button\" tabindex=\"-1\" id=\"" + this.UniqueID.Replace(":", "_") + "dnbtnNS\" onMouseUp=\"DEStopSpin(" + keyD + "Obj);\" onMouseOut=\"DEStopSpin(" + keyD + "Obj);\" onMouseDown=\"DEClickProc(" + keyD + "Obj,'" + this.UniqueID + "',2);return false;\" style=\"display:none;width:" + this.ViewState["FSpinButtonWidth"].ToString() + "px;height:14px;vertical-align:middle;text-align:center;padding:0px;top:-1;position:relative;\"><DIV style=\" font-family:Webdings;font-size:9pt;margin:-2px;padding:-5px;position:relative;top:-6;border:0px;margin-top:-0.4em;margin-right:2em;\"><font face=\"Webdings\">6</font></DIV></BUTTON>";

            output.WriteLine("</DIV></TD><td valign=\"bottom\">");
            // Image buttons swap to the pressed image on mouse down and back on mouse up or mouse
            // out, calling the same spin functions as the built-in buttons.
            if ((bool)ViewState["BmpButtons"]) {
                output.WriteLine(" <img src=\"" + ButtonUp.ToString().Replace("\\", "/") +
                    "\" onMouseDown=\"this.src = '" + ButtonUpPressed.ToString().Replace("\\", "/") + "'; DEClickProc(" + keyD + "Obj,'" + this.UniqueID + "',1);\"onMouseOut=\"this.src = '" + ButtonUp.ToString().Replace("\\", "/") + "'; DEStopSpin(" + keyD + "Obj);\"onMouseUp=\"this.src = '" + ButtonUp.ToString().Replace("\\", "/") + "'; DEStopSpin(" + keyD + "Obj);\">");
            }
            else {
                // The 12px wrapper with hidden overflow clips the 14px button so that the up and
                // down buttons fit the two table rows.
                output.WriteLine("<div style=\"height:12px;overflow:hidden;\">" + strButtonUpIE + strButtonUpNS + "</div>");
            }
            output.WriteLine("</div></td></tr><tr><td valign=\"top\">");

            if ((bool)ViewState["BmpButtons"]) {
                output.WriteLine(" <img src=\"" + ButtonDown.ToString().Replace("\\", "/") +
                    "\" onMouseDown=\"this.src = '" + ButtonDownPressed.ToString().Replace("\\", "/") +
                    "'; DEClickProc(" + keyD + "Obj,'" + this.UniqueID + "',2);\"" + "onMouseOut=\"this.src = '" + ButtonDown.ToString().Replace("\\", "/") + "'; DEStopSpin(" + keyD + "Obj);\"" +
                    "onMouseUp=\"this.src = '" + ButtonDown.ToString().Replace("\\", "/") + "'; DEStopSpin(" + keyD + "Obj);\">");
            }
            else {
                output.WriteLine("<div style=\"height:12px;overflow:hidden;\">" + strButtonDownIE + strButtonDownNS + "</div>");
            }
            output.WriteLine("</div></TD></TR></TABLE>");

            // Any child controls render inside the outer tag after the table.
            this.RenderContents(output);
            // The hidden input written next holds the parts unpadded, for example "5|3|2024", or
            // "-1|-1|-1" when ShowDate is false. That value posts back as-is until a field blurs
            // or an arrow key spins it, and then the client rewrites it. The year is included even
            // when ShowYear is false.
            this.RenderEndTag(output);

            // info fields to store all vals
            output.Write("<input type=\"hidden\" style=\"width:100%\" value=\"" + Day + "|" + Month + "|" + Year + "\" name=\"" + keyD + "DE\" id=\"" + keyD + "DE\">");

            // The DEshowBtn call comes after the buttons in the markup so that getElementById
            // finds them. Image buttons have no IE and NS variants to switch.
            if (!BitmappedButtons) {
                output.WriteLine("<Script>\t\t\t\t\t\t\t\t\t\t\t\t");
                output.WriteLine("DEshowBtn(" + keyD + "Obj)" + "\n");
                output.WriteLine("</Script>\t\t\t\t\t\t\t\t\t\t\t\t");
            }
        }
        #endregion


        #region Client & Server Script

        /// <summary>
        /// Runs before Render, so the browser name set here decides the layout of this response.
        /// </summary>
        protected override void OnPreRender(EventArgs e) {
            base.OnPreRender(e);

            if (null != Page && null != Page.Request) {
                HttpBrowserCapabilities browser = Page.Request.Browser;
                this.browser = browser.Browser;
            }

            // Without this registration LoadPostData would not be called, because nothing posted
            // is keyed by the control's UniqueID.
            if (null != Page) {
                Page.RegisterRequiresPostBack(this);
            }

        #region Client
            // Collects one script shared by every date editor on the page. Each function takes the
            // per-control object as obj, and element ids are built as obj.id plus a suffix.
            string init = string.Empty;
            init += "<script language=\"JavaScript1.2\">\n\n";
            // DEUpdateVal resets a day over 31, a month over 12 or a year over 9999 to 1, pads one
            // digit with "0", and rebuilds the hidden value from the three fields, using '0' for a
            // missing year field. For example, a typed day of 40 becomes "01".
            init += "var DEdecrement;\n" +
    "var DEincrement;\n" +
    "function DEUpdateVal(obj,ctrl){\n" +
    " if (ctrl.id == obj.id + \"ED\"){\n" +
    "  if (ctrl.value > 31)\n" +
    "  ctrl.value = 1;\n" +
    " }\n" +
    " if (ctrl.id == obj.id + \"EDMIN\"){\n" +
    "  if (ctrl.value > 12)\n" +
    "  ctrl.value = 1;\n" +
    " }\n" +
    " if (ctrl.id == obj.id + \"EDSEC\"){\n" +
    "  if (ctrl.value > 9999)\n" +
    "  ctrl.value = 1;\n" +
    " }\n" +
    " if (ctrl.value.length == 1)\n" +
    " ctrl.value = \"0\" + ctrl.value;\n\n" +
    " var te = document.getElementById(obj.id + 'DE');\n" +
    " te.value = document.getElementById(obj.id + 'ED').value + '|';\n" +
    " te.value += document.getElementById(obj.id + 'EDMIN').value + '|';\n" +
    " secel = document.getElementById(obj.id + 'EDSEC'); if (secel != null)" +
    "  te.value += document.getElementById(obj.id + 'EDSEC').value;" +
    " else  te.value += '0';}\n" +
    "function DEautotab(obj,original,destination,previous,event){\n" +
    "  var isIE = navigator.appName.indexOf(\"Microsoft\") != -1;\n" +
    "  var key;\n" +
    "  if (isIE) key = event.keyCode; else key = event.which;\n" +
    " if (key == 37){\n" +
    "   if ( (previous != '') && (previous != obj.id) ){\n" +
    "     destination = previous;\n" +
    "     key = 39;\n" +
    "   }\n" +
    " }\n" +
    " if ((key >= 48) && (key < 58) || (key >= 96) && (key < 106) || (key == 39) && (!event.shiftKey) ) {\n" +
    "   if ( (destination != '') && (destination != obj.id) ){\n" +
    "     if ( (original.getAttribute && original.value.length==parseInt(original.getAttribute(\"maxlength\"))) || (key == 39) ) {\n" +
    "       el = document.getElementById(destination);\n" +
    "         if (el != null)  { \n el.focus(); \n el.select(); \n       }\n" +
    "     }\n" +
    "   }\n" +
    " }\n" +
    "if (key == 39)\n" +
    " event.returnValue = false; DEKeyUp(obj,original,event);}\n" +
    "function DEStartSpinUp(el)\n" +
    " {\n" +
    " s = el.value;\n" +
    " if ((s.substr(0,1) == \"0\") && (s.length == 2)) s = s.substr(1,1);\n" +
    " i = parseInt(s);\n" +
    "  if (i < 9999)\n" +
    "   el.value = i + 1;\n" +
    " if (el.value.length == 1)\n" +
    " el.value = \"0\" + el.value;\n}\n" +
    "function DEStartSpinUpM(el)\n" +
    " {\n" +
    " s = el.value;\n" +
    " if ((s.substr(0,1) == \"0\") && (s.length == 2)) s = s.substr(1,1);\n" +
    " i = parseInt(s);\n" +
    "  if (i < 12)\n" +
    "   el.value = i + 1;\n" +
    " if (el.value.length == 1)\n" +
    " el.value = \"0\" + el.value;\n}\n" +
    "function DEStartSpinUpH(el)\n" +
    " {\n" +
    " s = el.value;\n" +
    " if ((s.substr(0,1) == \"0\") && (s.length == 2)) s = s.substr(1,1);\n" +
    " i = parseInt(s);\n" +
    " if (i < 31)\n" +
    "   el.value = i + 1;\n" +
    " if (el.value.length == 1)\n" +
    " el.value = \"0\" + el.value;\n}\n" +
    "function DEStartSpinDown(el)\n" +
    " {\n" +
    " s = el.value;\n" +
    " if ((s.substr(0,1) == \"0\") && (s.length == 2)) s = s.substr(1,1);\n" +
    " i = parseInt(s);\n" +
    " if (i > 1)\n" +
    "   el.value = i - 1;\n" +
    " if (el.value.length == 1)\n" +
    " el.value = \"0\" + el.value;\n}\n" +
    " function DEStopSpin(obj)\n {\n clearInterval(DEincrement);\n clearInterval(DEdecrement);\n if (document.hasFocus){\n" +
    "if ((document.hasFocus.id != obj.id + \"ED\") && (document.hasFocus.id != obj.id + \"EDMIN\") && (document.hasFocus.id != obj.id + \"EDSEC\"))\n" +
    " document.hasFocus=document.getElementById('' + obj.id + obj.firstfocus + '');\n el = document.getElementById(document.hasFocus.id);\n el.focus();\n" +
    " }\n}\n" +
    "function DEClickProc(obj,editctrl,ctrl) {\n" +
    " if (document.hasFocus){\n" +
    "if ((document.hasFocus.id != obj.id + \"ED\") && (document.hasFocus.id != obj.id + \"EDMIN\") && (document.hasFocus.id != obj.id + \"EDSEC\"))\n" +
    " document.hasFocus=document.getElementById('' + obj.id + obj.firstfocus + '');\n" +
    " el = document.getElementById(document.hasFocus.id);\n" +
    "  if (el.value.length == 0)\n" +
    "   el.value = 0;\n" +
    " if (ctrl==1){\n" +
    " if (document.hasFocus.id == obj.id + \"ED\"){\n" +
    " DEStartSpinUpH(el);\n" +
    " if (obj.autospin)   DEincrement = setInterval(\"DEStartSpinUpH(el)\",200);" +
    " } else if (document.hasFocus.id == obj.id + \"EDMIN\"){\n DEStartSpinUpM(el);\n" +
    " if (obj.autospin)   DEincrement = setInterval(\"DEStartSpinUpM(el)\",200);" +
    "  }else{\n DEStartSpinUp(el);\n" +
    " if (obj.autospin)    DEincrement = setInterval(\"DEStartSpinUp(el)\",200);" +
    "  } \n  } else{\n DEStartSpinDown(el);\n" +
    " if (obj.autospin)    DEdecrement = setInterval(\"DEStartSpinDown(el)\",200);" +
    " el.focus();\n}\n}\n";
            // DEKeyUp moves through form.elements on the arrow keys when advanceonupdown is set.
            // Otherwise the up arrow spins the field by its own limit and the down arrow spins it
            // down, followed by DEUpdateVal. DEKeyPress lets key 0 through, blocks everything when
            // the editor is disabled, and otherwise blocks non-digits, using returnValue on
            // Microsoft browsers and a false return elsewhere.
            init += "\t}\n" +
                "function DEKeyUp(obj,ctrl,event){ \n" +
                "if (obj.advanceonupdown) { var i;\n" +
                " if (event.keyCode == 40) {\n" +
                "    for (i = 0; i < ctrl.form.elements.length; i++)\n" +
                "    if (ctrl == ctrl.form.elements[i])\n" +
                "      break;\n" +
                "    i = (i + 1) % ctrl.form.elements.length;\n" +
                " while ((ctrl.form.elements[i].type != 'text') && (i < ctrl.form.elements.length-1)) \ti++; " +
                " if (ctrl.form.elements[i].type == 'text') " +
                "    ctrl.form.elements[i].focus();\n    return false;}\n" +
                " if (event.keyCode == 38) {\n    for (i = 0; i < ctrl.form.elements.length; i++)\n" +
                "    if (ctrl == ctrl.form.elements[i])\n      break;\n" +
                "    i = (i - 1) % ctrl.form.elements.length;\n " +
                "while ((ctrl.form.elements[i].type != 'text') && (i > 1)) \ti--; " +
                " if (ctrl.form.elements[i].type == 'text') " +
                "    ctrl.form.elements[i].focus();\n" +
                "    return false;}\n} else {\n" +
                " if (event.keyCode == 38) {\n" +
                "   if (ctrl.id == obj.id + \"ED\")  DEStartSpinUpH(ctrl); " +
                " if (ctrl.id == obj.id + \"EDMIN\")  DEStartSpinUpM(ctrl); " +
                " if (ctrl.id == obj.id + \"EDSEC\")  DEStartSpinUp(ctrl); " +
                "  DEUpdateVal(obj,ctrl); } if (event.keyCode == 40) {\n" +
                "  DEStartSpinDown(ctrl); " +
                " DEUpdateVal(obj,ctrl); } " +
                " return false;\n }\n}\n" +
            "function DEKeyReturn(obj,ctrl){ \n" +
            " if (obj.advanceonreturn) { var i;\n if (event.keyCode == 13) {\n" +
            "    for (i = 0; i < ctrl.form.elements.length; i++)\n" +
            "    if (ctrl == ctrl.form.elements[i])\n" +
            "      break;\n" +
            "    i = (i + 1) % ctrl.form.elements.length;\n" +
            " while ((ctrl.form.elements[i].type != 'text') && (i < ctrl.form.elements.length-1)) \ti++; " +
            " if (ctrl.form.elements[i].type == 'text') " +
            "    ctrl.form.elements[i].focus();\n" +
            "    return false;}\n" +
            "}}\n" +
            "function DEKeyPress(obj,ctrl,edittype,event){\n" +
            "  var isIE = navigator.appName.indexOf(\"Microsoft\") != -1;\n" +
            "  var key;\n" +
            "  if (isIE) key = event.keyCode; else key = event.which;\n" +
            "  if (key == 0)" +
            "    return;\n" +
            " if (! obj.editorenabled) {\n" +
            "   if (isIE)\n" +
            "    event.returnValue = false;\n" +
            "   else \n" +
            "    return false;\n" +
            " } else {" +
            "  if (key < 48 || key > 57){" +
            "    if (isIE)\n" +
            "    event.returnValue = false;\n" +
            "   else" +
            "    return false;\n" +
            "  }\n" +
            " }\n" +
            " }\n";
            // Restores the blur background and border on the div and the fields. For a field blur
            // (div false) it also calls DEUpdateVal, which is the usual path by which typed values
            // reach the hidden input and so the server.
            init += "function DEBlur(obj,ctrl,div) {\n" +
            "   document.getElementById(obj.id + 'EDSUR').style.backgroundColor = obj.blurcolor;\n" +
            "   document.getElementById(obj.id + 'ED').style.backgroundColor = obj.blurcolor;\n" +
            "   document.getElementById(obj.id + 'EDMIN').style.backgroundColor = obj.blurcolor;\n" +
            "   if (document.getElementById(obj.id + 'EDSEC'))\n" +
            "     document.getElementById(obj.id + 'EDSEC').style.backgroundColor = obj.blurcolor;\n" +
            "   document.getElementById(obj.id + 'EDSUR').style.borderColor = obj.bordercolor;\n" +
            "   document.getElementById(obj.id + 'ED').style.borderColor = obj.bordercolor;\n" +
            "   document.getElementById(obj.id + 'EDMIN').style.borderColor = obj.bordercolor;\n" +
            "   if (document.getElementById(obj.id + 'EDSEC'))\n" +
            "     document.getElementById(obj.id + 'EDSEC').style.borderColor = obj.bordercolor;\n" +
            "  if (!div)\n" +
            "    DEUpdateVal(obj,ctrl);\n" +
            "}\n";
            // Applies the focus colors only when the object's flags are set. A focused field is
            // stored in document.hasFocus so that the spin buttons and DEStopSpin know which field
            // to change and refocus.
            init += "function DEFocus(obj,ctrl,div) {\n" +
            "  if (obj.setfocuscolor){\n" +
            "    document.getElementById(obj.id + 'EDSUR').style.backgroundColor = obj.focuscolor;\n" +
            "   document.getElementById(obj.id + 'ED').style.backgroundColor = obj.focuscolor;\n" +
            "   document.getElementById(obj.id + 'EDMIN').style.backgroundColor = obj.focuscolor;\n" +
            "   if (document.getElementById(obj.id + 'EDSEC'))\n" +
            "     document.getElementById(obj.id + 'EDSEC').style.backgroundColor = obj.focuscolor;\n" +
            "  }\n" +
            "  if (obj.setbordercolor){\n" +
            "    document.getElementById(obj.id + 'EDSUR').style.borderColor = obj.fbordercolor;\n" +
            "   document.getElementById(obj.id + 'ED').style.borderColor = obj.fbordercolor;\n" +
            "   document.getElementById(obj.id + 'EDMIN').style.borderColor = obj.fbordercolor;\n" +
            "   if (document.getElementById(obj.id + 'EDSEC'))\n" +
            "     document.getElementById(obj.id + 'EDSEC').style.borderColor = obj.fbordercolor;\n" +
            "  }\n" +
            "  if (!div) { \n" +
            "    ctrl.focus();\n" +
            "   document.hasFocus=ctrl; }\n" +
            "  if ( (obj.selectall) && (!div) ) {\n" +
            "     ctrl.select();\n" +
            "  }\n}\n";
            // Hides the IE button variants and shows the NS ones when navigator.appName does not
            // contain "Microsoft".
            init += " function DEshowBtn(obj){\n" +
            "  var isIE = navigator.appName.indexOf(\"Microsoft\") != -1;\n" +
            "  var key;\n" +
            "  if (! isIE){\n" +
            "    document.getElementById(obj.id + \"upbtnIE\").style.display='none';\n" +
            "     document.getElementById(obj.id + \"dnbtnIE\").style.display='none';\n" +
            "     document.getElementById(obj.id + \"upbtnNS\").style.display='inline';\n" +
            "     document.getElementById(obj.id + \"dnbtnNS\").style.display='inline';\n" +
            "   }\n" +
            "} \n" +
            "</script>";

            // Registered once per page under a fixed key, so several date editors share one copy
            // of these functions while each gets its own object below.
            if (null != Page && !Page.IsClientScriptBlockRegistered("descript")) {
                Page.RegisterClientScriptBlock("descript", init);
            }

            // str collects a constructor function whose fields carry this control's settings to
            // the shared script.
            string str = String.Empty;
            string firstfocus = String.Empty;

            // firstfocus must name the same field as firstField in Render, the leftmost field for
            // each format.
            switch (DateFormat) {
                case EDateFormat.MonthDayYear:
                    firstfocus = "EDMIN";
                    break;
                case EDateFormat.DayMonthYear:
                    firstfocus = "ED";
                    break;
                case EDateFormat.YearDayMonth:
                    firstfocus = "EDSEC";
                    break;
                case EDateFormat.YearMonthDay:
                    firstfocus = "EDSEC";
                    break;
            }

            // name equals keyD in Render, so the handlers' keyD + "Obj" refers to the object
            // created here.
            string name = UniqueID.Replace(":", "_");

            string focuscolor = String.Empty;
            string blurcolor = String.Empty;
            string bordercolor = String.Empty;
            string focusbordercolor = String.Empty;

            // Unset colors stay as empty strings. An empty blurcolor makes DEBlur clear the inline
            // background instead of setting a color.
            if (FocusColor != Color.Empty) {
                focuscolor = RGBtoHex(FocusColor);
            }
            if (BackColor != Color.Empty) {
                blurcolor = RGBtoHex(BackColor);
            }
            if (BorderColor != Color.Empty) {
                bordercolor = RGBtoHex(BorderColor);
            }
            // Uses the same default border color as Render writes on the div, so a blur restores
            // the rendered border.
            if ((BorderColor == Color.Empty) && (BorderStyle == BorderStyle.NotSet)) {
                bordercolor = "#7F9DB9";
            }
            if (FocusBorderColor != Color.Empty) {
                focusbordercolor = RGBtoHex(FocusBorderColor);
            }

            // trigger --> set variabels for element
            str = str + "function " + name + "Obj(){\n" +
                "  this.id = '" + name + "';\n" +
                "  this.autospin = " + AutoSpin.ToString().ToLower() + ";\n" +
                "  this.advanceonupdown = " + AdvanceOnUpDown.ToString().ToLower() + ";\n" +
                "  this.advanceonreturn = " + AdvanceOnReturn.ToString().ToLower() + ";\n" +
                "  this.editorenabled = " + EditorEnabled.ToString().ToLower() + ";\n" +
                "  this.focuscolor = '" + focuscolor + "';\n" +
                "  this.blurcolor = '" + blurcolor + "';\n" +
                "  this.bordercolor = '" + bordercolor + "';\n" +
                "  this.fbordercolor = '" + focusbordercolor + "';\n" +
                "  this.selectall = " + SelectAll.ToString().ToLower() + ";\n" +
                "  this.firstfocus = '" + firstfocus + "';\n";
            // The flags let DEFocus skip recoloring when no focus color is set, instead of
            // applying an empty string.
            if (FocusColor == Color.Empty) {
                str += "  this.setfocuscolor = false;\n";
            }
            else {
                str += "  this.setfocuscolor = true;\n";
            }
            if (FocusBorderColor == Color.Empty) {
                str += "  this.setbordercolor = false;\n";
            }
            else {
                str += "  this.setbordercolor = true;\n";
            }
            // The constructor's global name is reassigned to its own instance, so later references
            // to name + "Obj" in handlers get the configured object. The block is registered under
            // name, so each control adds it once.
            str = str + "}\n" + name + "Obj = new " + name + "Obj();\n";

            // register the client side script
            Page.RegisterClientScriptBlock(name, "\n<script>\n" + str + "\n</script>");
        #endregion
        }
        #endregion
    }
}
