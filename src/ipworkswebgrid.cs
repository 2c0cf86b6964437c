/*
 * Renders the AdvWebGrid control's HTML and supplies a designer converter that summarizes its
 * Controller setting. Render writes the control's own tag around the post container, grid and
 * controller parts. After that tag it can add column-move helper elements, one hidden editor block
 * per column when mouse selection is in edit mode outside design mode, and a focus script. Every
 * element id and script argument is built from a cleaned form of UniqueID, and handlers reach a
 * client object named by that id plus "Obj", so page script must define the functions those
 * handlers call. PropertyDescriptorComparer orders descriptors by name, and ControllerConverter
 * turns a Controller into a short position label.
 */
using FOrientation = BraleTra.Controller.FOrientation;
using System;
using System.Collections;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Drawing.Design;
using System.Resources;
using System.Globalization;
using System.Drawing;
using System.Security.Permissions;
using System.Design;
using System.Drawing.Text;

#pragma warning disable 1591

namespace BraleTra
{
    public partial class AdvWebGrid : WebControl, IPostBackEventHandler, IPostBackDataHandler
    {
      //--------------------------------------------------------------------------------
      /// <summary>Render HTML</summary>  
      //--------------------------------------------------------------------------------
      protected override void Render(HtmlTextWriter output)
      {  
         // In the editor loop j is set to 0 and k to the column index. Each editor is therefore
         // built for column k with row coordinate 0, and both values feed element ids and handler
         // arguments.
         int i,j,k;
         Column c;
         // sEditorattr builds one column's editor markup and sOut receives it; both are reset for
         // each column. sFontsize and sMaxLength are per-column fragments spliced into style and
         // attribute strings.
         string s, sHTML="", sOut="", sFontsize="", sCellcoordinates="",sEditorattr="",sMaxLength="";
         string sPopupColor="";
         int ii;

         // Colons and then underscores are stripped, so "ctl00:Grid_1" becomes "ctl00Grid_1" and
         // then "ctl00Grid1". Handlers write this value unquoted as webgridid + "Obj", so the
         // script reads it as an identifier.
         string webgridid = UniqueID.Replace(":",string.Empty);
         webgridid = webgridid.Replace("_",string.Empty);


         // focusId is cleared before the grid parts render. The focus script at the end of Render
         // therefore only uses a value that is set during this render.
         focusId = string.Empty;
         // Render all
         RenderBeginTag(output);

         // Post and Control 
         GetPBContainer(output);

         // Grid
         GetGrid(output);

         // Controller
         RenderContents(output);

         // The control's tag is closed here, so the column-move and editor markup below is written
         // after the control element as siblings, not inside it.
         RenderEndTag(output);

            //Column mover - detection line & hemade handles
            if(ColumnMoving){ 
                // The shadow element is emitted hidden, with no display and no width value. Its id
                // carries webgridid, so several grids on one page get distinct elements.
                sHTML = "<div id=\""+webgridid+"_shadow\" style=\"-moz-opacity:0.6;z-index:1500;border:1px solid black;visibility:hidden;display:none;position:absolute;width:\"></div>";
                output.WriteLine(sHTML);
                // Two hidden, absolutely positioned markers, ids webgridid+"mcol1" and
                // webgridid+"mcol2", are colored from MoveIndicatorColor through RGBtoHex. Their
                // z-index of 2000 places them above the shadow's 1500.
                output.WriteLine("<div style='position:absolute;display:none;z-index:2000;' id='"+webgridid+"mcol1'><font face='webdings' color='"+RGBtoHex(MoveIndicatorColor)+"'>6</font></div><div style='position:absolute;display:none;z-index:2000;' id='"+webgridid+"mcol2'><font face='webdings' color='"+RGBtoHex(MoveIndicatorColor)+"'>5</font></div>");
            }

            // Editors are written when the control has no Site, as at run time on a page, or when
            // its Site is not in design mode. In the designer they are left out.
            if ((Site == null || !Site.DesignMode))
            {
               // In edit mode there is one editor block per column, not per cell, because the ids
               // use only the column index k.
               if (MouseSelect == FMouseSelect.Edit)
               {
                  // Columns are walked in collection order, and the position becomes the "C"
                  // suffix in every editor id. Reordering Columns therefore changes which ids
                  // belong to which column.
                  for (i = 0; i < Columns.Count; i++)
                  {
                     j = 0;
                     k = i;
                     sOut = string.Empty;

                     c = (Column)Columns[k];
                     sFontsize = "";

                     // A font size is added only when one is set. For example, 10pt gives
                     // "font-size:10pt;", which is placed directly before "font-family:" in the
                     // style strings, so the trailing semicolon is needed.
                     if (!c.Font.Size.IsEmpty)
                         sFontsize = "font-size:" + c.Font.Size.ToString()+";";

                     // The coordinates are joined as "k,j", so column 3 gives "3,0". This text
                     // becomes two unquoted arguments to UpdDirEdit, CancelDirEdit and
                     // SEUpdateVal. DirKeyDown receives k and j separately, and ComboChange takes
                     // them in j, k order.
                     sCellcoordinates = (k) + "," + (j);

                        // Editors 
                        if (MouseSelect == FMouseSelect.Edit)
                        {
                            sMaxLength = "";
                            // A value of 0 means no maxlength attribute; a value of 20 gives
                            // maxlength="20". The fragment is used only by the input-based
                            // editors, not by Memo, Checkbox, Combo, PopupEdit or DatePicker.
                            if (c.EditMaxLength != 0) sMaxLength = "maxlength=\"" + c.EditMaxLength + "\"";

                            // editorId is the attribute form of "L" + webgridid + "C" + k.
                            // editorName is the bare text, passed as a string to the spin buttons
                            // and used to name the date picker's inner div.
                            string editorId = " id='L" + webgridid + "C" + k +"'";
                            string editorName = "L" + webgridid + "C" + k;

                            string combodata = string.Empty;
                            
                            sEditorattr = "";

                          // A hidden "HE" wrapper is opened only when the column has an editor and
                          // its Type name does not contain "Dyn". The matching close below tests
                          // the same condition, so the two tests must stay identical to keep the
                          // markup balanced.
                          if (c.Editor != Column.ColumnEditor.None && c.Type.ToString().IndexOf("Dyn") < 0)
                              sEditorattr += "<DIV here style='position:absolute;visibility:hidden;display:none;' id='HE" + webgridid + "C" + k + "'>";
                            // Every text-style editor calls UpdDirEdit on blur and DirKeyDown on
                            // keydown. The variants differ in input type, in whether key-up
                            // handlers are attached, and in the character passed to KeyPress along
                            // with DecimalPoint and DynPrecision.
                            switch (c.Editor)
                            {
                                case Column.ColumnEditor.Edit:
                                    // The plain text editor passes '0' to KeyPress and has no
                                    // key-up handler.
                                    sEditorattr += "<input " + editorId + " autocomplete=off type=\"text\" " + sMaxLength + " onBlur=\"UpdDirEdit(" + webgridid + "Obj,this," + sCellcoordinates + ");\" onkeydown='return DirKeyDown(" + webgridid + "Obj,event,this," + k + "," + j + ");'  onkeypress=\"return KeyPress(this,'0',event,'-','" + DecimalPoint + "','" + c.DynPrecision + "');\" value=\"\" style=\"border:0px;background:'';width:100%;" + sFontsize + "font-family:" + c.Font.Name.ToString() + ";\" onFocus=\"this.select()\">";
                                    break;
                                case Column.ColumnEditor.EditNumeric:
                                    // This is the only editor whose key-up attribute uses "return"
                                    // before KeyUp. The other numeric and text variants call KeyUp
                                    // and KeyReturn in sequence.
                                    sEditorattr += "<input " + editorId + " autocomplete=off type=\"text\" " + sMaxLength + " onBlur=\"UpdDirEdit(" + webgridid + "Obj,this," + sCellcoordinates + ");\" onkeypress=\"return KeyPress(this,'1',event,'-','" + DecimalPoint + "','" + c.DynPrecision + "');\" onkeydown='return DirKeyDown(" + webgridid + "Obj,event,this," + k + "," + j + ");'  onKeyUp=\"return KeyUp(this,event);return KeyReturn(this,event);\"  value=\"\" style=\"border:0px;background:'';width:100%;" + sFontsize + "font-family:" + c.Font.Name.ToString() + ";\" onFocus=\"this.select()\">";
                                    break;
                                case Column.ColumnEditor.Password:
                                    // The password editor does not filter keys through KeyPress.
                                    // It only reacts to keydown and blur.
                                    sEditorattr += "<input " + editorId + " autocomplete=off type=\"password\" " + sMaxLength + " onKeyDown=\" return DirKeyDown(" + webgridid + "Obj,event,this," + k + "," + j + ");\" onBlur=\"UpdDirEdit(" + webgridid + "Obj,this," + sCellcoordinates + ");\" value=\"\" style=\"border:0px;background:'';width:100%;" + sFontsize + "font-family:" + c.Font.Name.ToString() + ";\" onFocus=\"this.select()\">";
                                    break;
                                case Column.ColumnEditor.EditFloat:
                                    sEditorattr += "<input " + editorId + " autocomplete=off type=\"text\" " + sMaxLength + " onBlur=\"UpdDirEdit(" + webgridid + "Obj,this," + sCellcoordinates + ");\" onkeypress=\"return KeyPress(this,'2',event,'-','" + DecimalPoint + "','" + c.DynPrecision + "');\" onkeydown='return DirKeyDown(" + webgridid + "Obj,event,this," + k + "," + j + ");'  onKeyUp=\"KeyUp(this,event);KeyReturn(this,event);\"  value=\"\" style=\"border:0px;background:'';width:100%;" + sFontsize + "font-family:" + c.Font.Name.ToString() + ";\" onFocus=\"this.select()\">";
                                    break;
                                case Column.ColumnEditor.EditFloatUnSigned:
                                    sEditorattr += "<input " + editorId + " autocomplete=off type=\"text\" " + sMaxLength + " onBlur=\"UpdDirEdit(" + webgridid + "Obj,this," + sCellcoordinates + ");\" onkeypress=\"return KeyPress(this,'7',event,'-','" + DecimalPoint + "','" + c.DynPrecision + "');\" onkeydown='return DirKeyDown(" + webgridid + "Obj,event,this," + k + "," + j + ");'  onKeyUp=\"KeyUp(this,event);KeyReturn(this,event);\"  value=\"\" style=\"border:0px;background:'';width:100%;" + sFontsize + "font-family:" + c.Font.Name.ToString() + ";\" onFocus=\"this.select()\">";
                                    break;
                                case Column.ColumnEditor.EditNumericUnSigned:
                                    sEditorattr += "<input " + editorId + " autocomplete=off type=\"text\" " + sMaxLength + " onBlur=\"UpdDirEdit(" + webgridid + "Obj,this," + sCellcoordinates + ");\" onkeypress=\"return KeyPress(this,'8',event,'-','" + DecimalPoint + "','" + c.DynPrecision + "');\" onkeydown='return DirKeyDown(" + webgridid + "Obj,event,this," + k + "," + j + ");'  onKeyUp=\"KeyUp(this,event);KeyReturn(this,event);\"  value=\"\" style=\"border:0px;background:'';width:100%;" + sFontsize + "font-family:" + c.Font.Name.ToString() + ";\" onFocus=\"this.select()\">";
                                    break;
                                case Column.ColumnEditor.EditHex:
                                    sEditorattr += "<input " + editorId + " autocomplete=off type=\"text\" " + sMaxLength + " onBlur=\"UpdDirEdit(" + webgridid + "Obj,this," + sCellcoordinates + ");\" onkeypress=\"return KeyPress(this,'6',event,'-','" + DecimalPoint + "','" + c.DynPrecision + "');\" onkeydown='return DirKeyDown(" + webgridid + "Obj,event,this," + k + "," + j + ");'  onKeyUp=\"KeyUp(this,event);KeyReturn(this,event);\" value=\"\" style=\"border:0px;background:'';width:100%;" + sFontsize + "font-family:" + c.Font.Name.ToString() + ";\" onFocus=\"this.select()\">";
                                    break;
                                case Column.ColumnEditor.EditLower:
                                    sEditorattr += "<input " + editorId + " autocomplete=off type=\"text\" " + sMaxLength + " onBlur=\"UpdDirEdit(" + webgridid + "Obj,this," + sCellcoordinates + ");\" onkeypress=\"return KeyPress(this,'5',event,'-','" + DecimalPoint + "','" + c.DynPrecision + "');\" onkeydown='return DirKeyDown(" + webgridid + "Obj,event,this," + k + "," + j + ");'  onKeyUp=\"KeyUp(this,event);KeyReturn(this,event);\"  value=\"\" style=\"border:0px;background:'';width:100%;" + sFontsize + "font-family:" + c.Font.Name.ToString() + ";\" onFocus=\"this.select()\">";
                                    break;
                                case Column.ColumnEditor.EditUpper:
                                    sEditorattr += "<input " + editorId + " autocomplete=off type=\"text\" " + sMaxLength + " onBlur=\"UpdDirEdit(" + webgridid + "Obj,this," + sCellcoordinates + ");\" onkeypress=\"return KeyPress(this,'3',event,'-','" + DecimalPoint + "','" + c.DynPrecision + "');\" onkeydown='return DirKeyDown(" + webgridid + "Obj,event,this," + k + "," + j + ");'  onKeyUp=\"KeyUp(this,event);KeyReturn(this,event);\"  value=\"\" style=\"border:0px;background:'';width:100%;" + sFontsize + "font-family:" + c.Font.Name.ToString() + ";\" onFocus=\"this.select()\">";
                                    break;
                                case Column.ColumnEditor.Memo:
                                    // The textarea's height comes from RowHeight and its width
                                    // from c.Width, both written as raw values. Because the style
                                    // sets width twice, the later width:c.Width declaration is the
                                    // one the browser applies.
                                    sEditorattr += "<textarea " + editorId + " autocomplete=off  onBlur=\"UpdDirEdit(" + webgridid + "Obj,this," + sCellcoordinates + ");\" onkeydown='return DirKeyDown(" + webgridid + "Obj,event,this," + k + "," + j + ");'  style=\"border:0px;background:'';width:100%;"+sFontsize+"font-family:" + c.Font.Name.ToString() + "; height:" + RowHeight + ";width:" + c.Width + ";overflow:auto\"></textarea>";
                                    break;
                                case Column.ColumnEditor.Checkbox:
                                    combodata = "";
                                    // combodata is empty, so the checkbox is rendered unchecked.
                                    // It has no value or checked attribute.
                                    sEditorattr += "<input type=\"checkbox\" " + editorId + combodata + " onBlur=\"UpdDirEdit(" + webgridid + "Obj,this," + sCellcoordinates + ");\" onkeydown='return DirKeyDown(" + webgridid + "Obj,event,this," + k + "," + j + ");' >";
                                    break;
                                case Column.ColumnEditor.Combo:
                                    // On change, ComboChange receives the element, row j, column
                                    // k, the column's ClickConfirm as a quoted string, the grid
                                    // object and true.
                                    sEditorattr += "<select " + editorId + "  onBlur=\"UpdDirEdit(" + webgridid + "Obj,this," + sCellcoordinates + ");\" onkeydown='return DirKeyDown(" + webgridid + "Obj,event,this," + k + "," + j + ");'  onChange=\"ComboChange(this," + j + "," + k + ",'" + c.ClickConfirm + "'," + webgridid + "Obj,true);\"  style=\"width:100%\">";
                                    if (c.ComboItems.Count > 0)
                                    {
                                        // Each ComboItems entry becomes an option whose value and
                                        // label are both item.Text; item.Value is not used. An
                                        // empty list renders an empty select.
                                        foreach (ListItem item in c.ComboItems)
                                        {
                                            combodata = "";
                                            sEditorattr += "<option value=\"" + item.Text + "\" " + combodata + ">" + item.Text + "</option>";
                                        }
                                    }
                                    sEditorattr += "</select>";
                                    break;
                                case Column.ColumnEditor.PopupEdit:
                                    string sClass = string.Empty;
                                    // The grid's CssClass is applied to the popup table only when
                                    // it is non-empty.
                                    if(CssClass != "")
                                        sClass = "class=\""+CssClass+"\"";

                                    string sw = string.Empty, sw1 =string.Empty, sstyle =string.Empty;
                                    // With an absolute width, the display cell gets c.Width - 24
                                    // and the button cell 24; for example, 150 gives 126 and 24. A
                                    // width below 24 gives a negative value. For other width
                                    // types, both widths are omitted.
                                    if (c.WidthType == WType.Absolute)
                                    {
                                        ii = c.Width - 24;
                                        sw = " width=\"" + ii.ToString() + "\"";
                                        sstyle = "width:" + ii.ToString() + ";";

                                        ii = 24;
                                        sw1 = " width=\"" + ii.ToString() + "\"";
                                    }
                                    
                                    sEditorattr += "<div " + editorId + "><table " + sClass + " border=0 cellpadding=0 cellspacing=0 style=\"" + sFontsize + "font-family:" + c.Font.Name.ToString() + ";\"><tr><td" + sw + ">";
                                    // The display area id is webgridid + "popupeditcellC" + k. Its
                                    // height is RowHeight, and overflow is hidden so content is
                                    // clipped to that height.
                                    sEditorattr += "<div id=\"" + webgridid + "popupeditcellC" + k + "\" style=\""+sstyle+"height:" + RowHeight + ";overflow:hidden\"></div>";
                                    sEditorattr += "</td><td" + sw1 + ">";
                                    sEditorattr += "<input type=\"button\" value=\"...\">";
                                    sEditorattr += "</td></tr></table></div>";

                                    string sbk;
                                    sPopupColor = System.Drawing.ColorTranslator.ToHtml(c.PopupColor);

                                   string sAttributes = string.Empty;
                                   // sInfo is written after sAttributes in the popup style, so a
                                   // PopupColor background is always declared. With no end color
                                   // and a set PopupColor, that background appears twice.
                                   string sInfo = "background:" + System.Drawing.ColorTranslator.ToHtml(c.PopupColor) + ";";
                                   int gType = 0;
                                    // When PopupColorTo is empty, the background is a solid
                                    // PopupColor, or nothing if PopupColor is also empty.
                                    // Otherwise a gradient filter runs from PopupColor to
                                    // PopupColorTo, with GradientType 1 for horizontal orientation
                                    // and 0 for any other.
                                    if (c.PopupColorTo == System.Drawing.Color.Empty)
                                    {
                                        if (c.PopupColor != System.Drawing.Color.Empty)
                                        {
                                            sAttributes = "background:" + System.Drawing.ColorTranslator.ToHtml(c.PopupColor) + ";";
                                        }
                                    }
                                    else
                                    {
                                        if (c.PopupGradientOrientation == FOrientation.Horizontal)
                                            gType = 1;

                                        sbk = System.Drawing.ColorTranslator.ToHtml(c.PopupColorTo);
                                        sAttributes = "filter:progid:DXImageTransform.Microsoft.Gradient(GradientType=" + gType.ToString() + ", StartColorStr=" + sPopupColor + ", EndColorStr=" + sbk + ");";
                                    }
                                    // Popup
                                    sEditorattr += "<div style=\"position:absolute;\" ID=\"popupL" + webgridid + "C" + k + "\"><DIV style=\"" + sAttributes + sInfo + "z-index:10;absolute;overflow:hidden;width:" + c.PopupWidth + ";height:" + c.PopupHeight + ";visibility:visible;border-color:#000000;border-width:1px;border-bottom:2 outset;border-right:2 outset;border-style:solid;padding:4px;\" id=\"" + webgridid + "popupeditR" + j + "C" + k + "\">";
                                    sEditorattr += "<textarea ID=\"taL" + webgridid + "C" + k + "\" style=\"border-style:none;border-width:0px;border-color:'';background:'';width:100%;" + sFontsize + "font-family:" + c.Font.Name.ToString() + ";height:70%;\"></textarea><br>";
                                    // OK commits through UpdDirEdit and then passes the click
                                    // event to DirKeyDown. Cancel, on the next line, calls
                                    // CancelDirEdit instead before the same DirKeyDown call.
                                    sEditorattr += "<input type=\"button\" value=\"OK\" onClick=\"UpdDirEdit(" + webgridid + "Obj,this," + sCellcoordinates + ");return DirKeyDown(" + webgridid + "Obj,event,this," + k + "," + j + ");\">";
                                    sEditorattr += "<input type=\"button\" value=\"Cancel\" onClick=\"CancelDirEdit(" + webgridid + "Obj,this," + sCellcoordinates + ");return DirKeyDown(" + webgridid + "Obj,event,this," + k + "," + j + ");\">";
                                    sEditorattr += "</div></div>";
                                    break;
                                case Column.ColumnEditor.SpinEdit:
                                    // There are four buttons: two are displayed inline and two are
                                    // hidden. In each pair, ClickProc receives 1 for the up action
                                    // and 2 for the down action. The inline pair acts on
                                    // mousedown, while the hidden pair calls SEMD on mousedown and
                                    // ClickProc on click. Every button calls SESFocus with
                                    // editorName on mouse up.
                                    string upbtnIEr = "<BUTTON id=\"" + webgridid + "upbtnIEr\" onmouseup=\"SESFocus('" + editorName + "');return false;\" onmousedown=\"ClickProc('" + editorName + "',1);return false;\" style=\"display:inline;width:18px;height:14px;vertical-align:middle;text-align:center;padding:0px;top:0;position:relative;\"><DIV style=\" font-family:Webdings;font-size:9pt;margin:0px;padding:0px;border:0px;margin-top:-0.4em;margin-right:-0.1em;\"><font face=\"Webdings\">5</font></DIV></BUTTON>";
                                    string dnbtnIEr = "<BUTTON id=\"" + webgridid + "dnbtnIEr\" onmouseup=\"SESFocus('" + editorName + "');return false;\" onmousedown=\"ClickProc('" + editorName + "',2);return false;\" style=\"display:inline;width:18px;height:14px;vertical-align:middle;text-align:center;padding:0px;top:0;position:relative;\"><DIV style=\" font-family:Webdings;font-size:9pt;margin:0px;padding:0px;border:0px;margin-top:-0.4em;margin-right:-0.1em;\"><font face=\"Webdings\">6</font></DIV></BUTTON>";
                                    string upbtnNSr = "<BUTTON id=\"" + webgridid + "upbtnNSr\" onmouseup=\"SESFocus('" + editorName + "');return false;\" onmousedown=\"SEMD();return false;\" onclick=\"ClickProc('" + editorName + "',1);return false;\" style=\"display:none;width:18px;height:14px;vertical-align:middle;text-align:center;padding:0px;top:0;position:relative;\"><DIV style=\" font-family:Webdings;font-size:9pt;margin:-2px;padding:-5px;position:relative;top:0;border:0px;margin-top:-0.4em;margin-right:2em;\"><font face=\"Webdings\">5</font></DIV></BUTTON>";
                                    string dnbtnNSr = "<BUTTON id=\"" + webgridid + "dnbtnNSr\" onmouseup=\"SESFocus('" + editorName + "');return false;\" onmousedown=\"SEMD();return false;\" onclick=\"ClickProc('" + editorName + "',2);return false;\" style=\"display:none;width:18px;height:14px;vertical-align:middle;text-align:center;padding:0px;top:0;position:relative;\"><DIV style=\" font-family:Webdings;font-size:9pt;margin:-2px;padding:-5px;position:relative;top:0;border:0px;margin-top:-0.4em;margin-right:2em;\"><font face=\"Webdings\">6</font></DIV></BUTTON>";
                                   
                                    sEditorattr += "<table border=0 cellpadding=0 cellspacing=0 width=100%><tr><td rowspan=2>";
                                    // The spin input commits through SEUpdateVal on blur rather
                                    // than UpdDirEdit, calls SEFocus on focus, and filters keys
                                    // with the same '1' mode as EditNumeric.
                                    sEditorattr += "<input " + editorId + " type=\"text\" " + sMaxLength + "  onBlur=\"SEUpdateVal(" + webgridid + "Obj,this," + sCellcoordinates + ");\" onFocus=\"SEFocus();\" onkeypress=\"return KeyPress(this,'1',event,'-','" + DecimalPoint + "','" + c.DynPrecision + "');\" onkeydown='return DirKeyDown(" + webgridid + "Obj,event,this," + k + "," + j + ");'  onKeyUp=\"KeyUp(this,event);KeyReturn(this,event);\"  value=\"\" style=\"border:0px;background:'';width:100%;" + sFontsize + "font-family:" + c.Font.Name.ToString() + ";\"  id=\"" + webgridid + "spinedit" + j + "\">";
                                    sEditorattr += "</td><td valign=bottom align=right>";
                                    sEditorattr += upbtnIEr + upbtnNSr;
                                    sEditorattr += "</td></tr><td valign=top align=right width=18>";
                                    sEditorattr += dnbtnIEr + dnbtnNSr;
                                    sEditorattr += "</tr></table>";
                                    // The inline script runs when the markup is parsed. It calls
                                    // showBtnSingleLine for the grid's client object.
                                    sEditorattr += "<Script>showBtnSingleLine(" + webgridid + "Obj)</Script>\t\t\t\t\t\t\t\t\t\t\t\t";
                                    break;
                                case Column.ColumnEditor.DatePicker:
                                    // The date picker markup comes from GetDatePicker, called with
                                    // an empty string, column k, row j, editorName, the column
                                    // width, its width type and true. It sits in a relatively
                                    // positioned div at z-index 1000.
                                    sEditorattr += "<div " + editorId + " style=\"position:relative;top:0px;z-index:1000;\"><div id=dp" + editorName + "></div>";
                                    sEditorattr += GetDatePicker("",k,j,editorName,c.Width,c.WidthType,true);
                                    sEditorattr += "</div>";
                                    break;
                            }

                          // This closes the "HE" wrapper under the same condition that opened it.
                          if (c.Editor != Column.ColumnEditor.None && c.Type.ToString().IndexOf("Dyn") < 0)
                              sEditorattr += "</DIV>";

                            sOut += sEditorattr;
                        }
                        // A line is written for every column, including those with no editor,
                        // which produce an empty line.
                        output.WriteLine(sOut);

                  }

               }
            }

         // Render Java functions for post events if focusId is not empty
         if (focusId != string.Empty)
         {
            // Focus is applied only if an element with the id in focusId exists and its visible
            // property is truthy. Otherwise the script does nothing.
            s = "<script>el = document.getElementById('" + focusId + "');if (el != null)  if (el.visible) el.focus();</script>";
            output.Write(s);
         }
      }

      //--------------------------------------------------------------------------------
      /// <summary>Compares property descriptors by name</summary>
      //--------------------------------------------------------------------------------
      private sealed class PropertyDescriptorComparer : IComparer
      {
         /// <summary>
         /// Both arguments are cast to PropertyDescriptor, so any other type throws
         /// InvalidCastException. Names are compared with string.Compare, which is
         /// culture-sensitive and case-sensitive, and a null name sorts before any non-null name.
         /// </summary>
         public int Compare(object x, object y)
         {
            PropertyDescriptor first = (PropertyDescriptor)x;
            PropertyDescriptor second = (PropertyDescriptor)y;
            return string.Compare(first.Name, second.Name);
         }
      }
   }
   
   //--------------------------------------------------------------------------------------------------
   /// <summary>ExpandableObject Converter svp.</summary>
   //--------------------------------------------------------------------------------------------------
   internal class ControllerConverter : ExpandableObjectConverter
   {
      /// <summary>
      /// String is accepted as a target so the Controller property can show a text summary. Every
      /// other target type is left to the base converter.
      /// </summary>
      public override bool CanConvertTo(ITypeDescriptorContext context,
         Type destinationType)
      {
         if (destinationType == typeof(string))
         {
            return true;
         }
         else
         {
            return base.CanConvertTo(context, destinationType);
         }
      }

      public override object ConvertTo(ITypeDescriptorContext context,
         CultureInfo culture,
         object value,
         Type destType)
      {
         // Only a Controller converted to string gets a custom label. Any other value or target
         // type is passed to the base ExpandableObjectConverter.
         if ((destType == typeof(string)) && value is Controller)
         {
            Controller co = (Controller)value;

            string scontroller = string.Empty;

            // Each of the four positions maps to a fixed label; for example, Both gives "Top &
            // bottom position". A Position value outside these cases leaves scontroller empty, so
            // an empty string is returned.
            switch (co.Position)
            {
               case Controller.ControlPos.None:
                  scontroller = "Not visible";
                  break;

               case Controller.ControlPos.Both:
                  scontroller = "Top & bottom position";
                  break;

               case Controller.ControlPos.Top:
                  scontroller = "Top position";
                  break;

               case Controller.ControlPos.Bottom:
                  scontroller = "Bottom position";
                  break;
            }

            return scontroller;
         }
         else
         {
            return base.ConvertTo(context, culture, value, destType);
         }
      }
   }
}
