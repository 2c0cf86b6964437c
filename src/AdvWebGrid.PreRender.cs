/*
 * Computes footer totals for the current page of rows on the server, and emits the per-grid
 * JavaScript object plus the shared client libraries before the grid renders. Both methods derive
 * the same page window from ViewState["FStartPage"], RowCount and TotalRows, so rows tsr through
 * ter are the rows shown. OnPreRender serialises column, colour, image and event settings into a
 * constructor function named after the control's UniqueID. When no row is being edited, it also
 * generates a DoCalc routine that re-evaluates formula columns and dynamic footers in the browser.
 * It then registers the grid library and date-picker script, either inline from embedded resources
 * or as external files.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.Design;
using WebControl=System.Web.UI.WebControls.WebControl;
using IPostBackEventHandler=System.Web.UI.IPostBackEventHandler;
namespace BraleTra
{
	public partial class AdvWebGrid : WebControl, IPostBackEventHandler, IPostBackDataHandler {
		/// <summary>
		/// Returns the aggregate selected by the column's FooterType over rows tsr..ter. Example:
		/// FStartPage 3 and RowCount 10 give tsr 20 and ter 29, and TotalRows 25 clips ter to 24.
		/// At design time, or for a FooterType not listed here, the result is 0.
		/// </summary>
		private double ColFooter(int icol) {
			int tsr = ((int)ViewState["FStartPage"]-1)*RowCount;
			int ter = tsr + RowCount -1;
			if (ter > TotalRows-1) ter = TotalRows-1;
			Column col = (Column)Columns[icol];
			string fval = "";
			double totval = 0;
			string et = "";
			// Totals are only computed when there is no site or the site is not in design mode, so
			// the designer always shows 0.
			if (Site==null || !Site.DesignMode) {
				switch (col.FooterType) {
					// Empty cells count as 0. A cell that fails to parse is skipped by the empty
					// catch and adds nothing.
					case Column.Footer.PageSum: {
						for(int i = tsr; i <= ter; i++) {
							et = GetCellValue(i,icol);
							if (et=="") et = "0";
							try {
								// Mode 0 of setseparator is applied before parsing and mode 1 when
								// the total is turned back into text.
								et = setseparator(et,0);
								totval = totval + double.Parse(et);
							}
							catch{};
							totval = totval + 0;
						}
						// Round to the column's DynPrecision so the footer matches the client-side
						// GridFormatNum precision.
						totval = Math.Round(totval,col.DynPrecision);
						fval += setseparator(totval.ToString(),1);
					}
						break;
					// n counts every row in the window, including empty and unparsable ones.
					// Example: cells "4", "" and "x" give a sum of 4 over n = 3, so the average is
					// 1.33 before rounding.
					case Column.Footer.PageAvg: {
						int n = 0;
						for(int i = tsr; i <= ter; i++) {
							et = GetCellValue(i,icol);
							if (et=="") et = "0";
							try {
								et = setseparator(et,0);
								totval = totval + double.Parse(et);
							}
							catch {};
							totval = totval + 0;
							n ++;
						}
						// The n > 0 guard prevents a division by zero when the page window is
						// empty, which happens when tsr exceeds ter.
						if (n > 0) totval = totval / n;
						totval = Math.Round(totval,col.DynPrecision);
						fval += setseparator(totval.ToString(),1);
					}
						break;
					// The first parsable cell seeds the maximum through the seen flag, so negative
					// values work. If no cell parses, the result stays 0.
					case Column.Footer.PageMax: {
						bool seen = false;
						for(int i = tsr; i <= ter; i++) {
							et = GetCellValue(i,icol);
							if (et != "") {
								try {
									double v = double.Parse(setseparator(et,0));
									if (!seen || v > totval) totval = v;
									seen = true;
								}
								catch{};
							}
						}
						totval = Math.Round(totval,col.DynPrecision);
						fval += setseparator(totval.ToString(), 1);
					}
						break;
					case Column.Footer.PageMin: {
						bool seen = false;
						for(int i = tsr; i <= ter; i++) {
							et = GetCellValue(i,icol);
							// The first parsable cell seeds the minimum; empty and unparsable
							// cells are skipped.
							if (et != "") {
								try {
									double v = double.Parse(setseparator(et,0));
									if (!seen || v < totval) totval = v;
									seen = true;
								}
								catch {};
							}
						}
						totval = Math.Round(totval,col.DynPrecision);
						fval += setseparator(totval.ToString(),1);
					}
						break;
				}
			}
			return totval;
		}

		/// <summary>
		/// Runs once per request before rendering and turns the server-side grid state into client
		/// script.
		/// </summary>
		protected override void OnPreRender(EventArgs e) {
			base.OnPreRender (e);
			// Registering for postback makes the page call this control's IPostBackDataHandler
			// methods on the next postback even if no form field carries its UniqueID.
			if (this.Page != null) this.Page.RegisterRequiresPostBack(this);
			// Colons and underscores are removed so uid can prefix JavaScript identifiers such as
			// uidObj and also prefix element ids.
			string uid = this.UniqueID.Replace(":", string.Empty);
			uid = uid.Replace("_", string.Empty);
			int tsr = ((int)ViewState["FStartPage"]-1)*RowCount;
			int ter = tsr + RowCount -1;

			if (ter > TotalRows-1) ter = TotalRows-1;

			// The startup script runs DoCalc once the page has loaded. ASP.NET emits startup
			// scripts near the end of the form, after the client script block that defines the
			// object.
			if (HasDynFunc() && this.Page != null)
				this.Page.RegisterStartupScript(this.UniqueID,"<script language=\"JavaScript\"> " + uid + "Obj.DoCalc(" + uid + "Obj);</script>");
			string gridscript = string.Empty;
			gridscript += "var r = 0;\n";
			gridscript += "var c = 0;\n";
			gridscript += "var s = '';\n";
			int npagecount = 0;
			if (RowCount > 0) {
				// Integer division truncates. For example, 25 rows at 10 per page give a pagecount
				// of 2.
				npagecount = TotalRows/RowCount;
			}
			bool IsRowClick = false;
			// RowClick is true exactly when a RowClick handler is attached.
			if (RowClick != null) {
				IsRowClick = true;
			}
			// Builds the body of a constructor function. Server values are written as JavaScript
			// string or boolean literals, and booleans are lower-cased to match JavaScript syntax.
			// The client event code from clientEvents becomes the body of the prototype functions.
			gridscript += "function " + uid + "Obj(){\n" +
				"  this.id = '" + uid + "';\n" +
				"  this.uniqueid = '" + UniqueID + "';\n" +
				"  this.ucid = '" + UniqueID.Replace(":","_") + "';\n" +
				"  this.pagecount = " + npagecount + ";\n" +
				"  this.StartRow = " + tsr + ";\n" +
				"  this.EndRow = " + ter + ";\n" +
				"  this.RowCount = " + RowCount + ";\n" +
				"  this.RowClick = " + IsRowClick.ToString().ToLower() + ";\n" +
				"  this.ColCount = " + Columns.Count + ";\n" +
				"  this.StartPage = " + StartPage + ";\n" +
				"  this.MouseSelect = '" + MouseSelect.ToString() + "';\n" +
				"  this.ActiveRow = '" + ActiveRow + "';\n" +
				"  this.EditRow = '" + EditRow + "';\n" +
				"  this.EditCol = '-1';\n" +
				"  this.selcol = -1;\n" +
				"  this.selrow = -1;\n" +
				"  this.seledit = '';\n" +
				"  this.origval = '';\n" +
				"  this.fontfamily = '" + Font.Name + "';\n" +
				"  this.fontsize = '" + Font.Size + "';\n" +
				"  this.showselect = " + ShowSelect.ToString().ToLower() + ";\n" +
				"  this.ImgCheckBox = '" + images.ImgCheckBox + "';\n" +
				"  this.ImgCheckBoxHint = '" + images.ImgCheckBoxHint + "';\n" +
				"  this.ImgCheckBoxChecked = '" + images.ImgCheckBoxChecked + "';\n" +
				"  this.ImgCheckBoxCheckedHint = '" + images.ImgCheckBoxCheckedHint + "';\n" +
				"  this.NodeOpen = '" + images.NodeOpen + "';\n" +
				"  this.NodeClose = '" + images.NodeClose + "';\n" +
				"  this.NodeOpenHint = '" + images.NodeOpenHint + "';\n" +
				"  this.NodeCloseHint = '" + images.NodeCloseHint + "';\n" +
				"  this.RCSelect = " + controller.RowCountSelect.ToString().ToLower() + ";\n" +
				"  this.BandsActive = " + bands.Active.ToString().ToLower() + ";\n" +
				"  this.HasDynFunc = " + HasDynFunc().ToString().ToLower() + ";\n" +
				"  this.DetailRowShow = '" + DetailRowShow + "';\n" +
				"  this.kbenabled = " + (controller.KeyboardEnabled).ToString().ToLower() + "\n" +
				"  " + uid + "Obj.prototype.clientCellClick = function(r,c,s) {\n " + clientEvents.CellClick + "\n}\n" + 
				"  " + uid + "Obj.prototype.clientBtnClick = function(ctrl,r,c,s) {\n " + clientEvents.ButtonClick + "\n}\n" +
				"  " + uid + "Obj.prototype.clientNodeClick = function(ctrl,r,c,s) {\n " + clientEvents.NodeClick + "\n}\n" +
				"  " + uid + "Obj.prototype.clientImgClick = function(ctrl,r,c,s) {\n " + clientEvents.ImageClick + "\n}\n" +
				"  " + uid + "Obj.prototype.clientComboChange = function(ctrl,r,c,s) {\n " + clientEvents.ComboChange + "\n}\n" +
				"  " + uid + "Obj.prototype.clientEditDone = function(ctrl,r,c,s) {\n " + clientEvents.EditDone + "\n}\n" +
				"  " + uid + "Obj.prototype.clientGridKeyDown = function(ctrl,r,c,e) {\n " + clientEvents.GridKeyDown + "\n}\n" +
				"  this.ColEditor = new Array();\n" +
				"  this.ColCheckTrue = new Array();\n" +
				"  this.ColCheckFalse = new Array();\n" +
				"  this.ColClickConfirm = new Array();\n" +
				"  this.ColType = new Array();\n" +
				"  this.ColColor = new Array();\n" +
				"  this.ColTextColor = new Array();\n" +
				"  this.ColVisible = new Array();\n" +
				"  this.RowColor = new Array()\n" +
				"  this.Formula = new Array()\n"+
				"  this.DynPrec = new Array()\n"+
				"  this.DynCheckTrue = new Array()\n" +
				"  this.DynCheckFalse = new Array()\n" +
				"  this.FooterType = new Array()\n";
			gridscript += "  this.autospin = true;\n" +
				"  this.advanceonupdown = false;\n" +
				"  this.advanceonreturn = " + AdvanceOnReturn.ToString().ToLower() + ";\n" +
				"  this.editorenabled = true;\n" +
				"  this.focuscolor = '';\n" +
				"  this.selectall = false;\n";
			// The Dyn* handlers are only attached when the grid has dynamic functions, the same
			// condition that triggers the startup DoCalc.
			if (HasDynFunc())
				gridscript +=
					"  " + uid + "Obj.prototype.DynEditDone = function(ctrl,r,c,s) {\n " + clientEvents.DynEditDone + "\n}\n" +
					"  " + uid + "Obj.prototype.DynEditChange = function(ctrl,r,c,s) {\n " + clientEvents.DynEditChange + "\n}\n" +
					"  " + uid + "Obj.prototype.DynComboChange = function(ctrl,r,c,s) {\n " + clientEvents.DynComboChange + "\n}\n" +
					"  " + uid + "Obj.prototype.DynCheckClick = function(ctrl,r,c,s) {\n " + clientEvents.DynCheckClick + "\n}\n";
			// CheckClick, BtnClick and ImgClick all depend on whether a CellClick handler is
			// attached.
			if (CellClick == null)
				gridscript += "  this.CheckClick = false;\n";
			else
				gridscript += "  this.CheckClick = true;\n";
			if (CellClick == null)
				gridscript += "  this.BtnClick = false;\n";
			else
				gridscript += "  this.BtnClick = true;\n";
			if (CellClick == null)
				gridscript += "  this.ImgClick = false;\n";
			else
				gridscript += "  this.ImgClick = true;\n";
			// Colours left as Color.Empty become an empty string, so the client can tell that no
			// colour was set.
			if (ForeColor != Color.Empty)
				gridscript += "  this.ForeColor = '" + RGBtoHex(ForeColor) + "';\n";
			else
				gridscript += "  this.ForeColor = '';\n";
			if (SelectColor != Color.Empty)
				gridscript += "  this.SelectColor = '" + RGBtoHex(SelectColor) + "';\n";
			else
				gridscript += "  this.SelectColor = '';\n";
			if (SelectFontColor != Color.Empty)
				gridscript += "  this.SelectFontColor = '" + RGBtoHex(SelectFontColor) + "';\n";
			else
				gridscript += "  this.SelectFontColor = '';\n";
			if (HoverColor != Color.Empty)
				gridscript += "  this.HoverColor = '" + RGBtoHex(HoverColor) + "';\n";
			else
				gridscript += "  this.HoverColor = '';\n";
			if (HoverFontColor != Color.Empty)
				gridscript += "  this.HoverFontColor = '" + RGBtoHex(HoverFontColor) + "';\n";
			else
				gridscript += "  this.HoverFontColor = '';\n";
			if (ActiveRowColor != Color.Empty)
				gridscript += "  this.ActiveRowColor = '" + RGBtoHex(ActiveRowColor) + "';\n";
			else
				gridscript += "  this.ActiveRowColor = '';\n";
			if (ActiveRowFontColor != Color.Empty)
				gridscript += "  this.ActiveRowFontColor = '" + RGBtoHex(ActiveRowFontColor) + "';\n";
			else
				gridscript += "  this.ActiveRowFontColor = '';\n";
			gridscript += "  this.EditRowColor = '" + (EditRowColor != Color.Empty ? RGBtoHex(EditRowColor) : "") + "';\n";
			gridscript += "  this.EditRowFontColor = '" + (EditRowFontColor != Color.Empty ? RGBtoHex(EditRowFontColor) : "") + "';\n";
			int ci = 0;
			// Each column appends one entry to every per-column array, in column order, so array
			// index i on the client matches column index i.
			foreach (Column col in Columns) {
				Column.ColumnEditor ce = col.Editor;
				CellEditorEventArgs cea = new CellEditorEventArgs(EditRow, ci, ce);
				// Handlers of OnGetCellEditor can replace the editor for the edit row. The editor
				// written to ColEditor is the one left in the event args after the handlers run,
				// not col.Editor.
				OnGetCellEditor(cea);
				gridscript += "  this.ColType[this.ColType.length] = '" + col.Type.ToString() + "';\n";
				gridscript += "  this.ColEditor[this.ColEditor.length] = '" + cea.ColumnEditor.ToString() + "';\n";
				gridscript += "  this.ColCheckTrue[this.ColCheckTrue.length] = '" + col.CheckTrue.ToString() + "';\n";
				gridscript += "  this.ColCheckFalse[this.ColCheckFalse.length] = '" + col.CheckFalse.ToString() + "';\n";
				// ClickConfirm is JavaScript-string-encoded, so quotes or newlines in it cannot
				// end the single-quoted literal.
				gridscript += "  this.ColClickConfirm[this.ColClickConfirm.length] = '" + HttpUtility.JavaScriptStringEncode(col.ClickConfirm) + "';\n";
				if (col.Color != Color.Empty)
					gridscript += "  this.ColColor[this.ColColor.length] = '" + RGBtoHex(col.Color) + "';\n";
				else
					gridscript += "  this.ColColor[this.ColColor.length] = '';\n";
				if (col.ForeColor != Color.Empty)
					gridscript += "  this.ColTextColor[this.ColTextColor.length] = '" + RGBtoHex(col.ForeColor) + "';\n";
				else
					gridscript += "  this.ColTextColor[this.ColTextColor.length] = '';\n";
				gridscript += "  this.ColVisible[this.ColVisible.length] = " + col.Visible.ToString().ToLower() + ";\n";
				gridscript += "  this.DynCheckTrue[this.DynCheckTrue.length] = '" + col.DynCheckTrue + "';\n";
				gridscript += "  this.DynCheckFalse[this.DynCheckFalse.length] = '" + col.DynCheckFalse + "';\n";
				gridscript += "  this.Formula[this.Formula.length] = '" + col.Formula + "';\n";
				gridscript += "  this.DynPrec[this.DynPrec.length] = '" + col.DynPrecision + "';\n";
				gridscript += "  this.FooterType[this.FooterType.length] = '" + col.FooterType + "';\n";
				ci++;
			}
			int icol = 0; int band = 0;
			// Gives each row of the page one RowColor entry, alternating between the primary and
			// secondary colours and starting with the primary colour. When bands are inactive,
			// RowColor stays empty.
			for(int ir=tsr; ir<=ter; ir++) {
				if (bands.Active) {
					if (band == 0) {
						gridscript += "  this.RowColor[this.RowColor.length] = '" + RGBtoHex(bands.PrimaryColor) + "';\n";
						band = 1;
					}
					else {
						gridscript += "  this.RowColor[this.RowColor.length] = '" + RGBtoHex(bands.SecondaryColor) + "';\n";
						band = 0;
					}
				}
			}
			gridscript += "  " + uid + "Obj.prototype.DoCalc = function(obj) {\n";
			// The row-by-row recalculation is only generated when no row is in edit mode. While
			// editing, DoCalc only calls UpdatePostData.
			if (EditRow == -1) {
				int ic = 0;
				// The client loop covers the same page window tsr..ter that the server uses.
				gridscript += "for(r = " + tsr.ToString() + ";r <= " + ter.ToString() + ";r++) {\n";
				foreach (Column col in Columns) {
					if (col.Type == Column.ColumnType.Normal || col.Type == Column.ColumnType.DynText) {
						// Each column's value for row r goes into a variable C0, C1 and so on.
						// Multiplying by 1 converts the text to a number, and replace swaps only
						// the first comma for a dot.
						gridscript += "  C" + ic + " = 1 * document.getElementById(obj.id + 'R' + r + 'C" + ic + "').innerHTML.replace(',','.'); \n";
					}
					if (col.Type == Column.ColumnType.DynEdit) {
						gridscript += "  C" + ic + " = 1 * document.getElementById(obj.id + 'R' + r + 'C" + ic + "').value.replace(',','.'); \n";
					}
					if (col.Type == Column.ColumnType.DynCombo) {
						// An empty combo yields 0 rather than reading selectedIndex on a list with
						// no options.
						gridscript += " if (document.getElementById(obj.id + 'R' + r + 'C" + ic + "').options.length > 0) \n";
						gridscript += "    C" + ic + " = 1 * document.getElementById(obj.id + 'R' + r + 'C" + ic + "').options[document.getElementById(obj.id + 'R' + r + 'C" + ic + "').selectedIndex].value.replace(',','.'); \n";
						gridscript += " else \n";
						gridscript += "    C" + ic + " = 0; \n";
					}
					if (col.Type == Column.ColumnType.DynCheckBox) {
						gridscript += "  if (document.getElementById(obj.id + 'R' + r + 'C" + ic + "').checked) \n";
						// A checkbox column contributes its DynCheckTrue or DynCheckFalse text
						// verbatim as a JavaScript expression.
						gridscript += "   C" + ic + " = " + col.DynCheckTrue + "; \n";
						gridscript += "  else \n";
						gridscript += "   C" + ic + " = " + col.DynCheckFalse + "; \n";
					}
					ic++;
				}
				gridscript += " \n";
				ic=0;
				foreach (Column col in Columns) {
					// A formula is inserted as raw JavaScript and can refer to the C variables set
					// above for the same row. For example, a formula "C0*C1" with C0 = 3 and C1 =
					// 2.5 gives 7.5, which GridFormatNum then formats to the column's
					// DynPrecision.
					if (col.Formula != "" && col.Type == Column.ColumnType.DynText) {
						gridscript += "  var result = GridFormatNum(" + col.Formula + "," + col.DynPrecision + "); \n";
						gridscript += "  document.getElementById(obj.id + 'R' + r + 'C" + ic + "').innerHTML = result; \n";
					}
					ic++;
				}
				gridscript += "\n}\n";
				int k=0; 
				foreach (Column col in Columns) {
					string s = "";
					// Columns other than DynText call the variant of the client helper whose name
					// ends in "E".
					if (col.Type != Column.ColumnType.DynText)
						s = "E";
					int done = 0;
					// The Dyn* footer types are computed in the browser, while the Page* types are
					// computed on the server by ColFooter.
					switch (col.FooterType.ToString()) {
						case "DynSum":
							gridscript += "tot = ColumnSum" + s + "(" + k + ",obj);\n";
							done = 1;
							break;
						case "DynAvg":
							gridscript += "tot = ColumnAvg" + s + "(" + k + ",obj);\n";
							done = 1;
							break;
						case "DynMax":
							gridscript += "tot = ColumnMax" + s + "(" + k + ",obj);\n";
							done = 1;
							break;
						case "DynMin":
							gridscript += "tot = ColumnMin" + s + "(" + k + ",obj);\n";
							done = 1;
							break;
					}
					if (done == 1) {
						// The footer element id uses the value k - 1, so column 3 writes to the
						// element FooterC2.
						icol = k - 1;
						gridscript += " document.getElementById(obj.id + 'FooterC' + " + icol + ").innerHTML = GridFormatNum(tot," + col.DynPrecision.ToString() + ");";
					}
					k++;
				}

			}
			// UpdatePostData is emitted at the end of DoCalc whether or not a row is being edited.
			gridscript += "UpdatePostData(" + uid + "Obj);\n";
			gridscript += "\n}\n";
			gridscript += "  " + uid + "Obj.prototype.IsEditing = function() {\n";
			// IsEditing and GetEditRow return values fixed when the page was rendered. Their
			// answers do not change in the browser.
			if (EditRow != -1) {
				gridscript += " return true;\n";
			}
			else {
				gridscript += " return false;\n";
			}
			gridscript += "}\n";
			gridscript += "  " + uid + "Obj.prototype.GetEditRow = function() {\n";
			gridscript += "  return '" + EditRow + "';\n";
			gridscript += "  return false;\n }\n";
			// The accessors take the column before the row, and address cells by the id pattern
			// uid + 'R' + row + 'C' + column. The Edit variants read and write an input's value,
			// while the Cell variants read and write innerHTML.
			gridscript += "  " + uid + "Obj.prototype.SetEditValue = function(c,r,myval) {\n";
			gridscript += "  document.getElementById('" + uid + "R'+r+'C'+c+'').value = myval;\n";
			gridscript += "  return false; \n}\n";
			gridscript += "  " + uid + "Obj.prototype.GetEditValue = function(c,r) {\n";
			gridscript += "  return document.getElementById('" + uid + "R'+r+'C'+c+'').value;\n";
			gridscript += "}\n";
			gridscript += "  " + uid + "Obj.prototype.GetCellValue = function(c,r) {\n";
			gridscript += "  return document.getElementById('" + uid + "R'+r+'C'+c+'').innerHTML;\n";
			gridscript += "}\n";
			gridscript += "  " + uid + "Obj.prototype.SetCellValue = function(c,r,value) {\n";
			gridscript += "  document.getElementById('" + uid + "R'+r+'C'+c+'').innerHTML = value;\n";
			gridscript += "}\n";
			
			// Closes the constructor and rebinds uidObj from the constructor to its single
			// instance. The global advwebgridObj is overwritten by every grid, so it points to
			// whichever grid's block runs last.
			gridscript += "}\n" + uid + "Obj = new " + uid + "Obj();\nvar advwebgridObj = " + uid + "Obj;\n";
			// These wrappers pass this grid's instance into the shared library functions
			// ImageClick and openallnodes, so markup needs only the grid-specific function name.
			gridscript += "function " + uid + "ImageClick(img,r,c,s) { ImageClick(" + uid + "Obj,img,r,c,s); }\nfunction " + uid + "openallnodes(img) { openallnodes(img," + uid + "Obj); }\n";
			// The block is keyed by uid, so each grid registers its own object once.
			if (this.Page != null) this.Page.RegisterClientScriptBlock(uid, "\n<script>\n" + gridscript + "\n</script>");
			// Without CachedScript, the library is read from the embedded resource and inlined.
			// The shared key "brirenex_advwebgrid" means only the first grid on a page emits it.
			if (!CachedScript) {
				if (!this.Page.IsClientScriptBlockRegistered("brirenex_advwebgrid") && this.Page != null) {
					Stream manifestResourceStream = System.Reflection.Assembly.GetAssembly(GetType()).GetManifestResourceStream("BraleTra.brirenex_advwebgrid.js");
					int len = (int)manifestResourceStream.Length;
					byte[] b = new byte[len];
					char[] c = new char[len];
					manifestResourceStream.Read(b, 0, len);
					// Each byte is widened to one char, one for one.
					for(int i = 0; i < manifestResourceStream.Length; i++)
						c[i] = (char)b[i];
					String tjs = new String(c);
					if (this.Page != null) this.Page.RegisterClientScriptBlock("brirenex_advwebgrid", "\n<script>\n" + tjs + "\n</script>");
				}
			}
			else
				if (!this.Page.IsClientScriptBlockRegistered("brirenex_advwebgrid") && this.Page != null) this.Page.RegisterClientScriptBlock("brirenex_advwebgrid", "\n<script src=\"brirenex_advwebgrid.js\"></script>\n");
			if (this.Page != null && this.Page.Request != null) {
				System.Web.HttpBrowserCapabilities browser = this.Page.Request.Browser;
				// The browser name is stored in the browserName field.
				browserName = browser.Browser;
				if (!CachedScript) {
					// The date-picker script follows the same inline-or-external choice as the
					// grid library. Here the resource is read on every request and only registered
					// when the key "brirenex_griddatepicker" is not yet on the page.
					Stream manifestResourceStream = System.Reflection.Assembly.GetAssembly(GetType()).GetManifestResourceStream("BraleTra.brirenex_griddatepicker.js");
					int len = (int)manifestResourceStream.Length;
					byte[] b = new byte[len];
					char[] c = new char[len];
					manifestResourceStream.Read(b, 0, len);
					for(int i = 0; i < manifestResourceStream.Length; i++)
						c[i] = (char)b[i];
					String tjs = new String(c);
					if (!this.Page.IsClientScriptBlockRegistered("brirenex_griddatepicker") && this.Page != null) this.Page.RegisterClientScriptBlock("brirenex_griddatepicker", "<script>" + tjs + "</script>");
				}
				else
					if (!this.Page.IsClientScriptBlockRegistered("brirenex_griddatepicker") && this.Page != null) this.Page.RegisterClientScriptBlock("brirenex_griddatepicker", "<script src=\"brirenex_griddatepicker.js\"></script>");
			}
		}
	}
}
