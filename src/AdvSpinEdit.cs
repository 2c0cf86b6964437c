/*
 * Renders a numeric text box with step-up and step-down buttons for ASP.NET pages. Settings live
 * in ViewState and are seeded by the constructor. Render builds a separate AdvEdit from this
 * control's properties through CreateEditor, writes a client script whose per-control ClickProc
 * function does the stepping, and lays out the editor and both buttons in a borderless table. The
 * buttons are either HTML button elements, in two variants switched by a trailing script, or
 * images from CreateButtonImage when BitmappedButtons is set. Every button calls ClickProc with 1
 * for up and 2 for down.
 */
using System.ComponentModel;
using System.Drawing.Design;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace BraleTra
{
    [ToolboxData("<{0}:AdvSpinEdit runat=server></{0}:AdvSpinEdit>")]
    [DefaultProperty("Text")]
    public class AdvSpinEdit : AdvEdit
    {
        /// <summary>
        /// The getters unbox ViewState values directly, so each key must be seeded here with the
        /// matching type. A missing key, or Increment stored as an int instead of 1d, would make
        /// its getter throw.
        /// </summary>
        public AdvSpinEdit()
        {
            ViewState["FButUp"] = "";
            ViewState["FButUpPr"] = "";
            ViewState["FButDo"] = "";
            ViewState["FButDoPr"] = "";
            ViewState["BmpButtons"] = false;
            ViewState["FEdEnabled"] = true;
            ViewState["FSpinButtonWidth"] = 18;
            ViewState["FMin"] = 0;
            ViewState["FMax"] = 100;
            ViewState["Decimals"] = false;
            ViewState["Increment"] = 1d;
            Width = 100;
        }

        /// <summary>
        /// Min is used only inside the emitted ClickProc script, where it blocks a down step once
        /// the value is at or below it.
        /// </summary>
        [Category("Behavior")]
        [Description("Set Minimum Value.")]
        [Browsable(true)]
        public int Min
        {
            get { return (int)ViewState["FMin"]; }
            set { ViewState["FMin"] = value; }
        }

        /// <summary>
        /// In the script, Max pulls back any value above it before a step and blocks up steps once
        /// the value reaches it.
        /// </summary>
        [Browsable(true)]
        [Category("Behavior")]
        [Description("Set Maximum Value.")]
        public int Max
        {
            get { return (int)ViewState["FMax"]; }
            set { ViewState["FMax"] = value; }
        }

        /// <summary>
        /// When false, CreateEditor makes the inner editor read-only. Typing is then blocked, but
        /// the spin buttons, which depend only on this control's ReadOnly, still change the value.
        /// </summary>
        [Description("Enable TextBox editing.")]
        [Browsable(true)]
        [Category("Behavior")]
        public bool EditorEnabled
        {
            get { return (bool)ViewState["FEdEnabled"]; }
            set { ViewState["FEdEnabled"] = value; }
        }

        /// <summary>
        /// Used only when BitmappedButtons is true, as the resting image of the up button;
        /// ButtonUpPressed is shown while the mouse is down.
        /// </summary>
        [Description("The image used for up button.")]
        [Category("SpinButtons")]
        [Browsable(true)]
        [Editor(typeof(BraleTra.Design.ImageUrlEditor), typeof(UITypeEditor))]
        public string ButtonUp
        {
            get { return (string)ViewState["FButUp"]; }
            set { ViewState["FButUp"] = value; }
        }

        [Description("The image used when up button is pressed.")]
        [Browsable(true)]
        [Editor(typeof(BraleTra.Design.ImageUrlEditor), typeof(UITypeEditor))]
        [Category("SpinButtons")]
        public string ButtonUpPressed
        {
            get { return (string)ViewState["FButUpPr"]; }
            set { ViewState["FButUpPr"] = value; }
        }

        [Browsable(true)]
        [Editor(typeof(BraleTra.Design.ImageUrlEditor), typeof(UITypeEditor))]
        [Description("The image used for down button.")]
        [Category("SpinButtons")]
        public string ButtonDown
        {
            get { return (string)ViewState["FButDo"]; }
            set { ViewState["FButDo"] = value; }
        }

        [Browsable(true)]
        [Category("SpinButtons")]
        [Editor(typeof(BraleTra.Design.ImageUrlEditor), typeof(UITypeEditor))]
        [Description("The image used when down button is pressed.")]
        public string ButtonDownPressed
        {
            get { return (string)ViewState["FButDoPr"]; }
            set { ViewState["FButDoPr"] = value; }
        }

        /// <summary>
        /// True selects the image buttons. False selects the HTML button elements and also emits
        /// the trailing script, which is the only place this control's TextAlign is applied.
        /// </summary>
        [Description("Decides if default buttons are used.")]
        [Browsable(true)]
        [Category("SpinButtons")]
        public bool BitmappedButtons
        {
            get { return (bool)ViewState["BmpButtons"]; }
            set { ViewState["BmpButtons"] = value; }
        }

        /// <summary>
        /// Sets only the pixel width of the HTML button elements; image buttons always use a fixed
        /// 18 by 10 size.
        /// </summary>
        [Browsable(true)]
        [Category("SpinButtons")]
        [Description("Sets the width of the spinbuttons.")]
        public int SpinButtonWidth
        {
            get { return (int)ViewState["FSpinButtonWidth"]; }
            set { ViewState["FSpinButtonWidth"] = value; }
        }

        /// <summary>
        /// Picks the inner editor's EditType: Float when true, Numeric otherwise. The number of
        /// decimals left after a click comes from Precision, not from this flag.
        /// </summary>
        [Description("Decides if decimal values are allowed.")]
        [Browsable(true)]
        [Category("Behavior")]
        public bool Decimals
        {
            get { return (bool)ViewState["Decimals"]; }
            set { ViewState["Decimals"] = value; }
        }

        /// <summary>
        /// Written into the script with commas turned into dots, so "0,5" under a decimal-comma
        /// culture becomes 0.5. FormatNum then rounds it to Precision places: with Precision 0, an
        /// Increment of 0.5 rounds to 1, becomes "1.1" and is cut to "1", so each click steps by 1.
        /// </summary>
        [Browsable(true)]
        [Category("Behavior")]
        [Description("Sets the increment value.")]
        public double Increment
        {
            get { return (double)ViewState["Increment"]; }
            set { ViewState["Increment"] = value; }
        }

        /// <summary>
        /// Hidden from the designer; CreateEditor sets the inner editor's type from Decimals and
        /// never reads this value.
        /// </summary>
        [Browsable(false)]
        public new EType EditType
        {
            get { return base.EditType; }
            set { base.EditType = value; }
        }

        /// <summary>
        /// Builds a fresh AdvEdit on every render that copies this control's look and behavior. Its
        /// ID is this control's UniqueID with ClientIDMode.Static, so naming containers do not
        /// change its rendered id.
        /// </summary>
        private AdvEdit CreateEditor()
        {
            AdvEdit editor = new AdvEdit();
            editor.Width = Width;
            editor.Height = Height;
            editor.BackColor = BackColor;
            editor.BorderColor = BorderColor;
            editor.BorderStyle = BorderStyle;
            editor.BorderWidth = BorderWidth;
            editor.Columns = Columns;
            editor.CssClass = CssClass;
            editor.Font.CopyFrom(Font);
            editor.ForeColor = ForeColor;
            editor.Text = Text;
            editor.TabIndex = TabIndex;
            editor.AccessKey = AccessKey;
            editor.AutoPostBack = AutoPostBack;
            editor.Enabled = Enabled;
            editor.EnableViewState = EnableViewState;
            editor.MaxLength = MaxLength;
            editor.ReadOnly = ReadOnly;
            editor.Rows = Rows;
            editor.ToolTip = ToolTip;
            editor.Visible = Visible;
            editor.Wrap = Wrap;
            editor.ID = UniqueID;
            editor.ClientIDMode = ClientIDMode.Static;
            editor.FocusColor = FocusColor;
            editor.FocusBorderColor = FocusBorderColor;
            editor.Signed = Signed;
            editor.AdvanceOnReturn = AdvanceOnReturn;
            editor.AdvanceOnUpDown = AdvanceOnUpDown;
            // The editor itself gets Precision 0; the formatting applied by the spin buttons uses
            // this control's Precision in the emitted script instead.
            editor.Precision = 0;
            editor.TextAlign = ETextAlign.Left;
            editor.Page = Page;
            editor.AutoFocus = AutoFocus;
            if (Decimals)
            {
                editor.EditType = EType.Float;
            }
            else
            {
                editor.EditType = EType.Numeric;
            }
            // This block sets ReadOnly last and replaces the value copied earlier: EditorEnabled
            // false forces it on, otherwise the control's own ReadOnly applies.
            if (!(bool)ViewState["FEdEnabled"])
            {
                editor.ReadOnly = true;
            }
            else
            {
                editor.ReadOnly = ReadOnly;
            }
            return editor;
        }

        /// <summary>
        /// Returns a fixed 18 by 10 image that switches to pressedImageUrl on mouse down and back
        /// on mouse up or out. The click handler is clientId followed by clickScript, so a caller's
        /// "ClickProc('id',1);" becomes a call to the per-control function idClickProc.
        /// </summary>
        private Image CreateButtonImage(string imageUrl, string pressedImageUrl, string clickScript)
        {
            string clientId = UniqueID.Replace(":", "_");
            Image image = new Image();
            image.ImageUrl = imageUrl;
            image.Width = 18;
            image.Height = 10;
            image.BorderWidth = 0;
            image.Attributes["ALIGN"] = "bottom";
            image.Attributes["OnMouseDown"] = "this.src = '" + pressedImageUrl + "'";
            image.Attributes["OnMouseOut"] = "this.src = '" + imageUrl + "'";
            image.Attributes["OnMouseUp"] = "this.src = '" + imageUrl + "'";
            image.Attributes["OnClick"] = clientId + clickScript;
            return image;
        }

        /// <summary>
        /// Each instance writes its own script block. FormatNum is therefore defined again for
        /// every spin edit on the page, while ClickProc is kept apart by the client id prefix.
        /// </summary>
        protected override void Render(HtmlTextWriter output)
        {
            // UniqueID with colons replaced by underscores; it prefixes the function name and
            // button ids and is passed to ClickProc as editctrl.
            string clientId = UniqueID.Replace(":", "_");
            output.WriteLine("<Script Language=\"JavaScript\">");
            // Rounds num to precision places, then moves it 0.1^(precision+1) away from zero so that
            // a decimal point always appears, and truncates after it. For example, FormatNum(2.5,1)
            // gives 2.5 + 0.01 = "2.51", then "2.5"; with precision 0, -1 gives "-1.1", then "-1".
            string formatScript = " \r\n            function FormatNum(num, precision) {\r\n              m = Math.pow(10,precision);\r\n              n = Math.round (num * m) / m;\r\n              m = Math.pow(0.1,precision + 1);\r\n              n = (n < 0 ? n - m : n + m) + \"\";\r\n              if (precision == 0)\r\n                return n.substring(0, n.indexOf(\".\"));\r\n              else\r\n                return n.substring(0, n.indexOf(\".\") + precision+1);\r\n            }\r\n          ";
            output.WriteLine(formatScript);
            output.WriteLine("function " + clientId + "ClickProc(editctrl,ctrl)");
            output.WriteLine("{\t\t\t\t\t\t\t\t\t\t\t\t\t\t");
            // When ReadOnly is set, ClickProc is emitted with an empty body, so the buttons still
            // render but clicking does nothing.
            if (!ReadOnly)
            {
                output.WriteLine("  el = document.getElementById(editctrl)\t\t\t");
                // Before stepping, an empty box counts as 0 and a value above Max is pulled back
                // to Max; values below Min are not raised. For example, with Max 100 and 150
                // typed, an up click sets 100 and then makes no step, because 100 < 100 is false.
                output.WriteLine("if (el.value == '')\t\t\t\t\t\t\t\t");
                output.WriteLine("el.value = '0';\t\t\t\t\t\t\t\t\t");
                output.WriteLine("if (el.value > " + Max + ")\t\t\t\t\t\t\t\t");
                output.WriteLine("el.value = " + Max + ";\t\t\t\t\t\t\t\t\t");
                output.WriteLine(" el.value = FormatNum(el.value," + Precision + "); ");
                output.WriteLine(" increm = FormatNum(" + Increment.ToString().Replace(",", ".") + "," + Precision + "); ");
                // The step is applied only while the value is below Max (up) or above Min (down);
                // the result itself is not clamped, so one step can go past a limit. At a limit the
                // value stays as it is.
                output.WriteLine("  var endres = el.value;");
                output.WriteLine("  if ( (ctrl == 1) && (el.value < " + Max + ") )\t\t");
                // Multiplying by 1 turns both strings into numbers; without it, + would join them,
                // so "5" plus "1" would give "51".
                output.WriteLine("    endres = 1*el.value + 1*increm;\t\t\t");
                output.WriteLine("  else if ( (ctrl != 1) && (el.value > " + Min + ") )\t");
                output.WriteLine("\t  endres = 1*el.value - 1*increm;\t\t\t");
                output.WriteLine(" el.value = FormatNum(endres," + Precision + "); ");
                output.WriteLine("  el.focus();\t\t\t\t\t\t\t\t\t\t");
            }
            output.WriteLine("}");
            output.WriteLine();
            output.WriteLine("</Script>");

            // The editor is created before TabIndex is changed below, so it keeps the control's
            // original TabIndex.
            AdvEdit editor = CreateEditor();
            string buttonWidth = ViewState["FSpinButtonWidth"].ToString();

            // The IE variant of each button starts visible and the NS variant hidden. When
            // BitmappedButtons is false, the closing script swaps them in any browser whose
            // appName lacks "Microsoft". Both variants call ClickProc with the same arguments,
            // return false, and use tabindex -1 so they stay out of the tab order.
            string upButtonIE = "<BUTTON type=\"button\" id=\"" + clientId + "upbtnIE\" tabindex=\"-1\" onClick=\"" + clientId + "ClickProc('" + clientId
                + "',1);return false;\" style=\"display:inline;width:" + buttonWidth
                + "px;height:14px;vertical-align:middle;text-align:center;padding:0px;top:0;position:relative;\"><DIV style=\" font-family:Webdings;font-size:9pt;margin:0px;padding:0px;border:0px;margin-top:-0.4em;margin-right:-0.1em;\"><font face=\"Webdings\">5</font></DIV></BUTTON>";
            string upButtonNS = "<BUTTON type=\"button\" id=\"" + clientId + "upbtnNS\" tabindex=\"-1\" onClick=\"" + clientId + "ClickProc('" + clientId
                + "',1);return false;\" style=\"display:none;width:" + buttonWidth
                + "px;height:14px;vertical-align:middle;text-align:center;padding:0px;top:0;position:relative;\"><DIV style=\" font-family:Webdings;font-size:9pt;margin:-2px;padding:-5px;position:relative;top:0;border:0px;margin-top:-0.4em;margin-right:2em;\"><font face=\"Webdings\">5</font></DIV></BUTTON>";
            string downButtonIE = "<BUTTON type=\"button\" id=\"" + clientId + "dnbtnIE\" tabindex=\"-1\" onClick=\"" + clientId + "ClickProc('" + clientId
                + "',2);return false;\" style=\"display:inline;width:" + buttonWidth
                + "px;height:14px;vertical-align:middle;text-align:center;padding:0px;top:0;position:relative;\"><DIV style=\" font-family:Webdings;font-size:9pt;margin:0px;padding:0px;border:0px;margin-top:-0.4em;margin-right:-0.1em;\"><font face=\"Webdings\">6</font></DIV></BUTTON>";
            string downButtonNS = "<BUTTON type=\"button\" id=\"" + clientId + "dnbtnNS\" tabindex=\"-1\" onClick=\"" + clientId + "ClickProc('" + clientId
                + "',2);return false;\" style=\"display:none;width:" + buttonWidth
                + "px;height:14px;vertical-align:middle;text-align:center;padding:0px;top:0;position:relative;\"><DIV style=\" font-family:Webdings;font-size:9pt;margin:-2px;padding:-5px;position:relative;top:0;border:0px;margin-top:-0.4em;margin-right:2em;\"><font face=\"Webdings\">6</font></DIV></BUTTON>";

            Table table = new Table();
            // Outside design mode, this control's own TabIndex is set to -1 before
            // CopyBaseAttributes copies it, so the wrapper table leaves the tab order while the
            // editor keeps its earlier value.
            if (Site == null || !Site.DesignMode)
            {
                TabIndex = -1;
            }
            table.CopyBaseAttributes(this);
            table.Style.Add("width", Width.ToString());
            table.CellPadding = 0;
            table.CellSpacing = 0;
            table.BorderWidth = 0;
            table.BorderStyle = BorderStyle.None;

            // The editor cell spans both rows. The up button sits in the first row, aligned to the
            // bottom, and the down button in the second row, aligned to the top, so the two stack
            // beside the editor.
            TableRow row = new TableRow();
            TableCell cell = new TableCell();
            cell.Controls.Add(editor);
            cell.RowSpan = 2;
            row.Cells.Add(cell);

            cell = new TableCell();
            cell.RowSpan = 1;
            cell.Style.Add("width", "100%");
            if ((bool)ViewState["BmpButtons"])
            {
                // CreateButtonImage puts the client id in front of this script, which forms the
                // call to this control's ClickProc with 1 for up.
                cell.Controls.Add(CreateButtonImage(ViewState["FButUp"].ToString(), ViewState["FButUpPr"].ToString(), "ClickProc('" + clientId + "',1);"));
            }
            else
            {
                cell.Text = upButtonIE + upButtonNS;
            }
            row.Cells.Add(cell);
            table.Rows.Add(row);
            cell.VerticalAlign = VerticalAlign.Bottom;

            row = new TableRow();
            cell = new TableCell();
            if ((bool)ViewState["BmpButtons"])
            {
                cell.Controls.Add(CreateButtonImage(ViewState["FButDo"].ToString(), ViewState["FButDoPr"].ToString(), "ClickProc('" + clientId + "',2);"));
            }
            else
            {
                cell.Text = downButtonIE + downButtonNS;
            }
            row.Cells.Add(cell);
            cell.VerticalAlign = VerticalAlign.Top;
            table.Rows.Add(row);

            editor.Page = Page;
            table.RenderControl(output);
            table.Rows.Clear();

            // Only for HTML buttons. Besides swapping the button variants, the script sets the
            // element with id clientId to the lowercased TextAlign, so Left becomes "left".
            if (!BitmappedButtons)
            {
                output.WriteLine("<Script>\t\t\t\t\t\t\t\t\t\t\t\t");
                output.WriteLine(
                    "  var isIE = navigator.appName.indexOf(\"Microsoft\") != -1;\n  var key;\n  if (! isIE){\n    document.getElementById(\""
                    + clientId + "upbtnIE\").style.display='none';\n     document.getElementById(\""
                    + clientId + "dnbtnIE\").style.display='none';\n     document.getElementById(\""
                    + clientId + "upbtnNS\").style.display='inline';\n     document.getElementById(\""
                    + clientId + "dnbtnNS\").style.display='inline';\n   } \n    document.getElementById(\""
                    + clientId + "\").style.textAlign='"
                    + TextAlign.ToString().ToLower() + "';\n ");
                output.WriteLine("</Script>\t\t\t\t\t\t\t\t\t\t\t\t");
            }
        }
    }
}
